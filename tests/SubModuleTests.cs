using System;
using System.IO;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Election;
using TaleWorlds.CampaignSystem.SandBox.GameComponents;
using TaleWorlds.Core;
using Xunit;

// The adjustment percentage is static and shared: the tests run one at a time, and each puts it back.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReducedVetoCostForKings.Tests
{
    public class SubModuleTests : IDisposable
    {
        public void Dispose()
        {
            SubModule.InfluenceRequiredAdjustmentPercentage = 10;
        }

        // Loads the module as the game does, with these settings beside its DLL (no file when null),
        // then starts a game and returns the one model handed on.
        private static GameModel StartGame(string settings)
        {
            string settingsPath = Path.Combine(
                Path.GetDirectoryName(typeof(SubModule).Assembly.Location), "ReducedVetoCostForKings.txt");
            File.Delete(settingsPath);
            if (settings != null)
            {
                File.WriteAllText(settingsPath, settings);
            }

            var module = new SubModule();
            module.OnSubModuleLoad();
            var starter = new GameStarter();
            module.OnGameStart(new Game(), starter);
            return Assert.Single(starter.Models);
        }

        [Theory]
        [InlineData("# Reduced veto cost\nOther=5\nInfluenceRequiredAdjustmentPercentage = 25", 25)]
        [InlineData("InfluenceRequiredAdjustmentPercentage=100", 30)]
        [InlineData("InfluenceRequiredAdjustmentPercentage=ten", 30)]
        [InlineData(null, 30)]
        public void LoadTakesOnlyAPercentageFrom1To99(string settings, int expected)
        {
            SubModule.InfluenceRequiredAdjustmentPercentage = 30;
            StartGame(settings);
            Assert.Equal(expected, SubModule.InfluenceRequiredAdjustmentPercentage);
        }

        [Fact]
        public void GameStartHandsTheStarterOneClanPoliticsModel()
        {
            Assert.IsAssignableFrom<DefaultClanPoliticsModel>(StartGame(null));
        }

        // Costs 150, 300, 500. The player rules: gap 1 costs 150, gap 2 300, gap 5 500 + 2 * 500, with
        // Royal Privilege 500 + 1000 * 0.8. Another clan: 5 * 500 * 0.8. No gap: 0, floored to 10.
        // Gap 0.375: 187.5, whose tenth is cast to 18.
        [Theory]
        [InlineData(6f, 5f, true, false, 10, 15)]
        [InlineData(7f, 5f, true, false, 10, 30)]
        [InlineData(10f, 5f, true, false, 10, 150)]
        [InlineData(10f, 5f, true, true, 10, 130)]
        [InlineData(10f, 5f, false, false, 10, 200)]
        [InlineData(6f, 5f, true, false, 50, 75)]
        [InlineData(5f, 5f, true, false, 10, 10)]
        [InlineData(5.375f, 5f, true, false, 10, 18)]
        public void OverridePriceFollowsTheRules(
            float popularPoints, float overridingPoints, bool playerRules, bool royalPrivilege, int percentage, int expected)
        {
            var model = (DefaultClanPoliticsModel)StartGame("InfluenceRequiredAdjustmentPercentage=" + percentage);
            Clan.PlayerClan = new Clan();
            var kingdom = new Kingdom { RulingClan = playerRules ? Clan.PlayerClan : new Clan() };
            if (royalPrivilege)
            {
                kingdom.ActivePolicies.Add(DefaultPolicies.RoyalPrivilege);
            }

            Assert.Equal(expected, model.GetInfluenceRequiredToOverrideKingdomDecision(
                new DecisionOutcome { TotalSupportPoints = popularPoints },
                new DecisionOutcome { TotalSupportPoints = overridingPoints },
                new KingdomDecision(kingdom, 150, 300, 500)));
        }
    }
}
