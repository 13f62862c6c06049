/*
 * Parses three or four command-line arguments, loads the sub-module the way the game would, and
 * prints the influence its clan politics model charges to override a kingdom decision.
 * SubModule.xml beside the executable names the DLL and the class to create, and then
 * OnSubModuleLoad and OnGameStart run in that order. The first model handed to the starter is then
 * asked to price an override between two outcomes. The kingdom in that decision is ruled by the
 * player clan or by another clan, and can have Royal Privilege active.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Election;
using TaleWorlds.CampaignSystem.SandBox.GameComponents;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

namespace ReducedVetoCostForKings.Example
{
    public static class Program
    {
        // The example's own influence costs of SlightlyFavor, StronglyFavor and FullyPush.
        private static readonly int[] InfluenceCosts = { 50, 100, 150 };

        public static int Main(string[] args)
        {
            float popularPoints = 0f, overridingPoints = 0f;
            // Exits with 1 on a wrong argument count, unparsable points, a ruler word other than
            // player or other, or a fourth argument other than royal-privilege.
            if (args.Length < 3 || args.Length > 4
                || !float.TryParse(args[0], out popularPoints) || !float.TryParse(args[1], out overridingPoints)
                || (args[2] != "player" && args[2] != "other")
                || (args.Length == 4 && args[3] != "royal-privilege"))
            {
                Console.Error.WriteLine("Usage: <popular support points> <overriding support points> player|other [royal-privilege]");
                return 1;
            }

            // As the game does: create the class that SubModule.xml names, load it, start a game.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Only the first SubModule element is read.
            XElement subModule = XDocument.Load(Path.Combine(folder, "SubModule.xml")).Root.Element("SubModules").Element("SubModule");
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, subModule.Element("DLLName").Attribute("value").Value));
            var module = (MBSubModuleBase)Activator.CreateInstance(
                assembly.GetType(subModule.Element("SubModuleClassType").Attribute("value").Value));
            module.OnSubModuleLoad();
            var starter = new GameStarter();
            module.OnGameStart(new Game(), starter);
            // Casting fails if the first model the module added is not a DefaultClanPoliticsModel.
            var model = (DefaultClanPoliticsModel)starter.Models[0];

            Clan.PlayerClan = new Clan();
            // "player" makes the ruling clan the very Clan.PlayerClan instance set above, while
            // "other" gives a fresh clan distinct from it.
            var kingdom = new Kingdom { RulingClan = args[2] == "player" ? Clan.PlayerClan : new Clan() };
            if (args.Length == 4)
            {
                kingdom.ActivePolicies.Add(DefaultPolicies.RoyalPrivilege);
            }

            int influence = model.GetInfluenceRequiredToOverrideKingdomDecision(
                new DecisionOutcome { TotalSupportPoints = popularPoints },
                new DecisionOutcome { TotalSupportPoints = overridingPoints },
                new KingdomDecision(kingdom, InfluenceCosts));
            Console.WriteLine("Influence cost of SlightlyFavor, StronglyFavor, FullyPush: " + string.Join(", ", InfluenceCosts));
            // Read after loading, so it shows the percentage in force for the price printed below.
            Console.WriteLine("Adjustment percentage: " + SubModule.InfluenceRequiredAdjustmentPercentage);
            Console.WriteLine("Influence required: " + influence);
            return 0;
        }
    }
}
