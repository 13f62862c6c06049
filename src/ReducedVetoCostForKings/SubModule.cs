/*
 * Replaces the game's clan politics model so that the influence needed to override a kingdom
 * decision comes from its own formula, then scales that cost by a percentage that can be set in a
 * text file beside the assembly. SubModule reads the file once in OnSubModuleLoad, and registers
 * the model in OnGameStart. The static percentage field is the state they share: the model reads
 * it on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaleWorlds.CampaignSystem;
using TaleWorlds.CampaignSystem.Election;
using TaleWorlds.CampaignSystem.SandBox.GameComponents;
using TaleWorlds.Core;
using TaleWorlds.MountAndBlade;

namespace ReducedVetoCostForKings
{
    internal class ReducedVetoCostModel : DefaultClanPoliticsModel
    {
        /// <summary>
        /// Prices the support-point gap between the popular option and the overriding option, then
        /// keeps only the configured percentage of that price, with a floor of 10.
        /// </summary>
        public override int GetInfluenceRequiredToOverrideKingdomDecision(
            DecisionOutcome popularOption,
            DecisionOutcome overridingOption,
            KingdomDecision decision)
        {
            float popularPoints = popularOption.TotalSupportPoints;
            float overridingPoints = overridingOption.TotalSupportPoints;
            float requiredInfluence = 0f;

            // 玩家是当前王国统治者时的特例处理：
            // 按票数差距，以对应支持力度的代价先补足覆盖票数。
            if (decision.Kingdom.RulingClan == Clan.PlayerClan)
            {
                // When the player rules, the first part of the gap is bought at a flat price. With
                // popular 5 and overriding 4, the SlightlyFavor cost closes the gap, so the
                // per-point step below adds nothing. A gap of 2 uses StronglyFavor. A larger gap
                // buys 3 points at the FullyPush cost and leaves the rest for the per-point step.
                if (popularPoints == overridingPoints + 1f)
                {
                    overridingPoints += 1f;
                    requiredInfluence += decision.GetInfluenceCostOfSupport(Supporter.SupportWeights.SlightlyFavor);
                }
                else if (popularPoints == overridingPoints + 2f)
                {
                    overridingPoints += 2f;
                    requiredInfluence += decision.GetInfluenceCostOfSupport(Supporter.SupportWeights.StronglyFavor);
                }
                else if (popularPoints > overridingPoints + 2f)
                {
                    overridingPoints += 3f;
                    requiredInfluence += decision.GetInfluenceCostOfSupport(Supporter.SupportWeights.FullyPush);
                }
            }

            // 剩余每差1票的覆盖成本
            if (popularPoints > overridingPoints)
            {
                // Each remaining point costs the full FullyPush price. RoyalPrivilege and a
                // non-player ruler each take 20% off, so both together give 0.64 of the price.
                float influenceCost =
                    (popularPoints - overridingPoints) *
                    decision.GetInfluenceCostOfSupport(Supporter.SupportWeights.FullyPush);

                if (decision.Kingdom.ActivePolicies.Contains(DefaultPolicies.RoyalPrivilege))
                {
                    influenceCost *= 0.8f;
                }

                // 统治者不是玩家时，额外打8折
                if (decision.Kingdom.RulingClan != Clan.PlayerClan)
                {
                    influenceCost *= 0.8f;
                }

                requiredInfluence += influenceCost;
            }

            // With the default of 10, adjustFactor is 90 and adjustedInfluence is 10% of
            // requiredInfluence, so 200 becomes 20. A zero gap still costs 10.
            float adjustFactor = 100 - SubModule.InfluenceRequiredAdjustmentPercentage;
            float adjustedInfluence = requiredInfluence - (requiredInfluence * adjustFactor / 100.0f);
            if (adjustedInfluence < 10f) adjustedInfluence = 10f;

            // The cast truncates any fraction.
            return (int)adjustedInfluence;
        }
    }

    public class SubModule : MBSubModuleBase
    {
        private static readonly string ConfigFilePath = Path.Combine(
            Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
            "ReducedVetoCostForKings.txt");

        /// <summary>
        /// Default value; LoadConfig replaces it only with a parsed value from 1 to 99.
        /// </summary>
        public static int InfluenceRequiredAdjustmentPercentage = 10;

        protected override void OnGameStart(Game game, IGameStarter starterObject)
        {
            base.OnGameStart(game, starterObject);
            starterObject.AddModel(new ReducedVetoCostModel());
        }

        protected override void OnSubModuleLoad()
        {
            base.OnSubModuleLoad();
            // Runs before any game start, so the model sees the loaded value.
            LoadConfig();
        }

        private static void LoadConfig()
        {
            if (!File.Exists(ConfigFilePath))
            {
                // 配置文件不存在时直接走默认值，避免未捕获异常在游戏加载阶段触发弹窗
            }
            else
            {
                try
                {
                    var settings = File.ReadAllLines(ConfigFilePath).ToList();
                    string valueStr = GetElementFromList(settings, "InfluenceRequiredAdjustmentPercentage");
                    if (valueStr != "")
                    {
                        // Non-numeric text throws here; the catch keeps the default.
                        int percentage = Convert.ToInt32(valueStr);
                        if (percentage > 0 && percentage < 100) InfluenceRequiredAdjustmentPercentage = percentage;
                    }
                }
                catch
                {
                    // 配置文件内容异常时，忽略错误并继续使用默认值，避免加载弹窗
                }
            }
        }

        /// <summary>
        /// Returns the trimmed text after the last '=' on the first line whose trimmed text before
        /// the first '=' equals the name, so "InfluenceRequiredAdjustmentPercentage = 25" yields
        /// "25". Returns "" when no line matches.
        /// </summary>
        private static string GetElementFromList(List<string> stringlist, string elementname)
        {
            if (elementname == "") return "";

            foreach (var str in stringlist)
            {
                if (!str.Contains("=")) continue;

                string foundname = str.Split('=').First().Trim();
                if (foundname != elementname) continue;

                return str.Split('=').Last().Trim();
            }

            return "";
        }
    }
}
