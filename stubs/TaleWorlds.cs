// Stand-in for the game's assemblies (TaleWorlds.*), which cannot be had on these machines: only
// the members that the module calls, so that it builds and runs with the example or the tests.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

// They call the sub-module's load and start as the game does.
[assembly: InternalsVisibleTo("ReducedVetoCostForKings.Example")]
[assembly: InternalsVisibleTo("ReducedVetoCostForKings.Tests")]

namespace TaleWorlds.Core
{
    public class Game
    {
    }

    public abstract class GameModel
    {
    }

    public interface IGameStarter
    {
        void AddModel(GameModel model);
    }

    // Keeps the models it is handed, in order, for the host to read.
    public class GameStarter : IGameStarter
    {
        public List<GameModel> Models { get; } = new List<GameModel>();

        public void AddModel(GameModel model)
        {
            Models.Add(model);
        }
    }
}

namespace TaleWorlds.MountAndBlade
{
    public abstract class MBSubModuleBase
    {
        protected internal virtual void OnSubModuleLoad()
        {
        }

        protected internal virtual void OnGameStart(TaleWorlds.Core.Game game, TaleWorlds.Core.IGameStarter gameStarterObject)
        {
        }
    }
}

namespace TaleWorlds.CampaignSystem
{
    public class Clan
    {
        public static Clan PlayerClan { get; set; }
    }

    public class PolicyObject
    {
    }

    public static class DefaultPolicies
    {
        public static PolicyObject RoyalPrivilege { get; } = new PolicyObject();
    }

    public class Kingdom
    {
        public Clan RulingClan { get; set; }

        public List<PolicyObject> ActivePolicies { get; } = new List<PolicyObject>();
    }
}

namespace TaleWorlds.CampaignSystem.Election
{
    public class DecisionOutcome
    {
        public float TotalSupportPoints { get; set; }
    }

    public class Supporter
    {
        public enum SupportWeights
        {
            SlightlyFavor,
            StronglyFavor,
            FullyPush
        }
    }

    public class KingdomDecision
    {
        private readonly int[] _influenceCosts;

        // Whoever creates a decision gives the influence cost of each weight, in the enum's order.
        public KingdomDecision(Kingdom kingdom, params int[] influenceCosts)
        {
            Kingdom = kingdom;
            _influenceCosts = influenceCosts;
        }

        public Kingdom Kingdom { get; }

        public int GetInfluenceCostOfSupport(Supporter.SupportWeights supportWeight)
        {
            return _influenceCosts[(int)supportWeight];
        }
    }
}

namespace TaleWorlds.CampaignSystem.SandBox.GameComponents
{
    using TaleWorlds.CampaignSystem.Election;

    // The game's own pricing is never called here, so it stays abstract.
    public abstract class DefaultClanPoliticsModel : TaleWorlds.Core.GameModel
    {
        public abstract int GetInfluenceRequiredToOverrideKingdomDecision(
            DecisionOutcome popularOption,
            DecisionOutcome overridingOption,
            KingdomDecision decision);
    }
}
