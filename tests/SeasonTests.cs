/*
 * Checks the season-rank ladders and the match statistics that feed rewards. The same two-league,
 * four-rank ladder is loaded into the `Ranking`, `Season` and `RankProgression` types, and each is
 * asked the same questions: rank and league for a given exp, the capped top rank, end-of-season
 * rank loss and bonus, and league floors. Further tests cover win, loss and streak exp looked up
 * by league name, `TrackedStats` gathering per-match statistics into running and daily totals and
 * paying soft currency from the difference between two snapshots, expansion challenge progress
 * kept per challenge id, and value equality on level rewards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MatchLogic;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;
using SharedLogicUtils.source.DataTypes.PlayerStats;
using SharedLogicUtils.source.DataTypes.Prestige;
using SharedLogicUtils.source.SeasonRank;
using TimeProvider.source;
using Xunit;
using Progression = SharedLogicUtils.source.DataTypes.RankProgression;
using Ranking = SharedLogicUtils.source.DataTypes.Ranking;
using Season = SharedLogicUtils.source.DataTypes.Season;

namespace SharedLogicUtils.Tests
{
    public class SeasonTests
    {
        // Two leagues of two ranks each; a rank's limit is the top of its exp range.
        private static readonly (string league, string rank, uint limit, uint loss, uint bonus)[] Ladder =
        {
            ("bronze", "bronze-1", 100, 0, 0), ("bronze", "bronze-2", 200, 0, 0),
            ("silver", "silver-1", 300, 1, 5), ("silver", "silver-2", 400, 2, 10),
        };

        /// <summary>
        /// Groups the ladder by league in its listed order, so bronze comes before silver and each
        /// league's ranks stay in ascending exp order.
        /// </summary>
        private static List<Season.LeagueData> SeasonLeagues() => Ladder.GroupBy(r => r.league).Select(g => new Season.LeagueData
        {
            leagueName = g.Key,
            rankData = g.Select(r => new Season.RankData { rankName = r.rank, expLimit = r.limit, seasonEndRankLoss = r.loss, seasonEndRankExpBonus = r.bonus }).ToList(),
        }).ToList();

        /// <summary>
        /// Same ladder for the progression types; each rank gets a reward named after it, which
        /// lets a test tell which rank a lookup returned.
        /// </summary>
        private static List<Progression.DataObjects.LeagueData> ProgressionLeagues() => Ladder.GroupBy(r => r.league).Select(g => new Progression.DataObjects.LeagueData(g.Key,
            g.Select(r => new Progression.DataObjects.RankData
            {
                rankName = r.rank, expLimit = r.limit, seasonEndRankLoss = r.loss, seasonEndRankExpBonus = r.bonus,
                reward = new Progression.ConfigContent.RewardEntries { name = r.rank + "-chest" },
            }).ToList())).ToList();

        [Fact]
        public void RankingSeasonDataLadder()
        {
            var season = new Ranking.SeasonData
            {
                leagueData = SeasonLeagues().Select(l => new Ranking.LeagueData { leagueName = l.leagueName, rankData = l.rankData.ToArray() }).ToArray(),
                prizes = new Dictionary<uint, string[]> { { 1, new[] { "defont-1" } } },
            };

            // 350 lies in (300, 400], so silver-2; 500 is past the top limit and is held at the
            // highest rank instead of failing.
            Assert.Equal("silver-2", season.GetRankByEXP(350).rankName);
            Assert.Equal("silver-2", season.GetRankByEXP(500).rankName);
            Assert.Equal("bronze", season.GetLeagueByEXP(150));
            // silver-2 loses 2 ranks and lands on bronze-2, whose range starts at 100; adding
            // silver-2's bonus of 10 gives 110.
            Assert.Equal(110u, season.GetNewSeasonExp(350));
            Assert.Equal(2u, season.GetSeasonEndRankLoss(350));
            // 150 falls in bronze-2, and the returned pair is that rank's range, from the limit of
            // the rank below (100) up to its own limit (200).
            Assert.Equal(Tuple.Create(100u, 200u), season.GetLeagueFloorCeilingByEXP(150));
            // The floor of silver, the league holding 350, is bronze-2's limit of 200.
            Assert.Equal(200u, season.GetMinEXPForLeague(350));
            Assert.Equal(400u, season.ExpLimit);
            // The league-name lookup ignores case.
            Assert.Equal("silver", season.GetLeagueData("SILVER").leagueName);
        }

        [Fact]
        public void SeasonDataTypesLadderAndRewards()
        {
            var content = new Season.SeasonConfigContent(7) { leagueRankContent = new Season.LeagueRankConfigContent { leagueData = SeasonLeagues() } };
            content.seasonEndRewardsContent.seasonRewards["silver"] = new List<Season.PrizeInfo> { new Season.PrizeInfo(Season.PrizeInfo.PRIZETYPE.LEAGUE_REWARD, "silver-chest") };
            // The second content is built from the first with a new season id; the test reads
            // ladder and rewards only through the copy.
            var next = new Season.SeasonConfigContent(content, 8);
            var ladder = next.leagueRankContent;

            Assert.Equal("silver-2", ladder.GetRankByEXP(350).rankName);
            Assert.Equal("silver-2", ladder.GetRankByEXP(500).rankName);
            // Tiers count ranks from 1 across all leagues, so silver-2 is tier 4.
            Assert.Equal(4u, ladder.GetLeagueTierByEXP(350));
            Assert.Equal(110u, ladder.GetNewSeasonExp(350));
            // bronze-2 has no loss and no bonus, so 150 resets to its own floor of 100.
            Assert.Equal(100u, ladder.GetNewSeasonExp(150));
            Assert.Equal(200u, ladder.GetLeagueMinExp("silver"));
            // The league found for 350 is the key that picks that league's end-of-season rewards.
            Assert.Equal("silver-chest", next.seasonEndRewardsContent.seasonRewards[ladder.GetLeagueByEXP(350)].Single().prizeID);
            Assert.Equal(8u, next.seasonID);
        }

        [Fact]
        public void RankProgressionSeasonDataLadderAndRewards()
        {
            var season = new Progression.DataObjects.SeasonData { leagueData = ProgressionLeagues().ToArray() };

            Assert.Equal("silver-2-chest", season.GetRankByEXP(350).reward.name);
            Assert.Equal("silver-2-chest", season.GetRankByEXP(500).reward.name);
            Assert.Equal("silver", season.GetLeagueByEXP(350));
            Assert.Equal(110u, season.GetNewSeasonExp(350));
            // 250 falls in silver-1, whose loss is 1.
            Assert.Equal(1u, season.GetSeasonEndRankLoss(250));
        }

        [Fact]
        public void LeagueConfigContentLadderScalesLastSeasonExp()
        {
            // Built through the copy constructor, so these checks also cover the copied ladder.
            var content = new Progression.ConfigContent.LeagueConfigContent(new Progression.ConfigContent.LeagueConfigContent { leagueData = ProgressionLeagues() });

            Assert.Equal("silver-2-chest", content.GetRankByEXP(350).reward.name);
            Assert.Equal("silver-2-chest", content.GetRankByEXP(500).reward.name);
            Assert.Equal("silver", content.GetLeagueDataByEXP(350).leagueName);
            Assert.Equal(110u, content.GetNewSeasonExp(350, 0));
            Assert.Equal(131u, content.DetermineExpScaling(350, 800));
            Assert.Equal(100u, content.GetNewSeasonExp(350, 800));
            // Of the two leagues on this ladder, silver counts as competitive and bronze does not.
            Assert.True(content.IsCompetitiveLeague(content.GetLeagueData("silver")));
            Assert.False(content.IsCompetitiveLeague(content.GetLeagueData("bronze")));
            // An empty config has no league to match, so the lookup gives an empty string rather
            // than null.
            Assert.Equal(string.Empty, new Progression.ConfigContent.LeagueConfigContent().GetLeagueByEXP(10));
        }

        [Fact]
        public void WinLossAndStreakExpByLeague()
        {
            // The copy constructor is used here as well, so the reward entries must carry over
            // from the source.
            var progression = new Progression.ConfigContent.RankConfigContent(new Progression.ConfigContent.RankConfigContent
            {
                rankRewardEntries = { new Progression.ConfigContent.RewardEntries { name = "silver", winValue = 30, lossValue = -10, winStreakBonus = 5 } },
            });
            var season = new Season.RankConfigContent { rewardEntries = { new Season.RewardEntries { name = "silver", winValue = 20, lossValue = -5, winStreakBonus = 2 } } };
            var exp = new SeasonRankExp { rewardEntries = new[] { new RankRewardEntry { name = "silver", winValue = 10, lossValue = -1, winStreakBonus = 1 } } };

            // Lookups by league name ignore case on both config types ("SILVER", "Silver"); a
            // league with no entry returns false.
            Assert.True(progression.TryGetWinValueByLeagueName("SILVER", out int win) && win == 30);
            Assert.True(progression.TryGetLossValueByLeagueName("silver", out int loss) && loss == -10);
            Assert.True(progression.TryGetWinStreakBonusByLeagueName("silver", out int streak) && streak == 5);
            Assert.False(progression.TryGetWinValueByLeagueName("gold", out win));
            Assert.True(season.TryGetWinValueByLeagueName("Silver", out win) && win == 20);
            Assert.True(season.TryGetLossValueByLeagueName("silver", out loss) && loss == -5);
            Assert.True(season.TryGetWinStreakBonusByLeagueName("silver", out streak) && streak == 2);
            Assert.True(exp.TryGetWinValueByLeagueName("silver", out win) && win == 10);
            Assert.True(exp.TryGetLossValueByLeagueName("silver", out loss) && loss == -1);
            Assert.False(exp.TryGetWinStreakBonusByLeagueName("bronze", out streak));
        }

        /// <summary>
        /// A fake player who played `cards` copies of one card over `turns` turns, took 3 prizes
        /// and dealt 120 damage; only the card and turn counts change between calls.
        /// </summary>
        private static PlayerEntity Player(int cards, int turns) => new PlayerEntity
        {
            cardsPlayed = Enumerable.Repeat("fire-1", cards).ToList(),
            metaData = { { MetaDataKey.GENERATED_PRIZE_COUNT, 3 } },
            battleFlags = { { MatchBattleFlag.NUM_TURNS_PLAYED, turns }, { MatchBattleFlag.DAMAGE, 120 } },
        };

        [Fact]
        public void TrackedStatsAccumulateMatchesAndPaySoftCurrency()
        {
            // The prize count and the damage come straight from the player's metadata and battle
            // flags.
            var first = new TrackedStats(Player(30, 20), won: true);
            Assert.Equal(3, first.GetStat<int>(TrackedStatType.TotalPrizesTaken));
            Assert.Equal(120, first.GetStat<int>(TrackedStatType.TotalDamageDealt));
            // First match and first win of the day: 1 + 4 + 2 + 25.
            Assert.Equal(32, TrackedStats.CalculateSoftCurrency(null, first, true));

            // Copies `first` so the snapshot kept in `first` does not change when the delta is
            // applied.
            var stats = new TrackedStats(first);
            stats.ApplyDelta(new TrackedStats(Player(25, 12), won: true));
            Assert.Equal(2, stats.GetStat<int>(TrackedStatType.DailyWins));
            Assert.Equal(2, stats.GetStat<int>(TrackedStatType.CurrentWinStreak));
            // 30 cards from the first match plus 25 from the second.
            Assert.Equal(55, stats.GetStat<int>(TrackedStatType.DailyCardsPlayed));
            // Second win crosses 30 turns and 50 cards: 1 + 4 + 5 + 5 + 2 + 10.
            Assert.Equal(27, TrackedStats.CalculateSoftCurrency(first, stats, true));

            var beforeLoss = new TrackedStats(stats);
            // A loss resets the current win streak to 0 but leaves the highest streak at 2.
            stats.ApplyDelta(new TrackedStats(Player(1, 1), won: false));
            Assert.Equal(0, stats.GetStat<int>(TrackedStatType.CurrentWinStreak));
            Assert.Equal(2, stats.GetStat<long>(TrackedStatType.HighestWinStreak));
            Assert.Equal(1, stats.GetStat<int>(TrackedStatType.TotalLosses));
            // A loss still pays soft currency; this one comes to 5.
            Assert.Equal(5, TrackedStats.CalculateSoftCurrency(beforeLoss, stats, false));
            var fresh = new TrackedStats();
            fresh.ApplyDelta(new TrackedStats(Player(1, 1), won: false));
            Assert.Equal(0, fresh.GetStat<int>(TrackedStatType.CurrentWinStreak));
            // The loss changed `stats`, so it no longer equals the snapshot taken before it, while
            // a fresh copy of `stats` compares equal by value.
            Assert.NotEqual(beforeLoss, stats);
            Assert.Equal(stats, new TrackedStats(stats));

            // Moves the clock a day ahead so daily counters start over; it is reset in the
            // `finally` block.
            DateTimeProvider.TimeTravelOffset = TimeSpan.FromDays(1);
            try
            {
                var nextDay = new TrackedStats(stats);
                nextDay.ApplyDelta(new TrackedStats(Player(2, 2), won: false));
                // Only the next-day match is counted: 1 game and 2 turns, not the earlier day's
                // totals.
                Assert.Equal(1, nextDay.GetStat<int>(TrackedStatType.DailyGamesPlayed));
                Assert.Equal(2, nextDay.GetStat<int>(TrackedStatType.DailyTurns));
            }
            finally
            {
                DateTimeProvider.TimeTravelOffset = TimeSpan.Zero;
            }

            Assert.True(stats.ModifyStat(TrackedStatType.TotalKnockouts, 2));
            // A change of zero reports false.
            Assert.False(stats.ModifyStat(TrackedStatType.TotalKnockouts, 0));
            Assert.Equal("Standard_Casual", TrackedStats.GetKey(GameplayType.Standard, GameMode.Casual));
        }

        [Fact]
        public void ExpansionChallengeProfileTracksProgressPerChallenge()
        {
            var profile = new ExpansionChallengeProfileData();
            // Progress is kept per challenge id; `Initialize` makes ec-1 current, and the tier set
            // just after it belongs to ec-1.
            profile.Initialize("ec-1");
            profile.hasChallengePass = true;
            profile.GetCurrentRewardsProgress().currentUnlockedTier = 4;
            profile.StartExpansionChallenge("ec-2");
            var copy = Newtonsoft.Json.JsonConvert.DeserializeObject<ExpansionChallengeProfileData>(Newtonsoft.Json.JsonConvert.SerializeObject(profile));

            Assert.False(profile.hasChallengePass);
            Assert.Equal(4, profile.GetRewardsProgressById("ec-1").currentUnlockedTier);
            Assert.Null(profile.GetRewardsProgressById("ec-3"));
            // A newly started challenge has claimed no free tier yet, marked by -1.
            Assert.Equal(-1, profile.GetCurrentRewardsProgress().claimedFreeTier);
            // Equality is by value, so a JSON round trip compares equal until the profile changes.
            Assert.Equal(profile, copy);
            // Restarting ec-1 with clearing resets its unlocked tier to 0.
            profile.StartExpansionChallenge("ec-1", clearExistingProgress: true);
            Assert.Equal(0, profile.GetCurrentRewardsProgress().currentUnlockedTier);
            Assert.NotEqual(profile, copy);
            Assert.StartsWith("[ExpansionChallengeProfileData {\"currentExpansionChallengeId\":\"ec-1\"", profile.ToString());
            // The default of 1000 exp per tier shows up in the text, and null reward ids are
            // printed as "null".
            Assert.Equal("[ExpansionTier xpToNextTier:1000, freeTierRewardId:[free-1], paidTierRewardId:[null, paid-1]]",
                new ExpansionTier { freeTierRewardIds = { "free-1" }, paidTierRewardIds = { null, "paid-1" } }.ToString());
        }

        [Fact]
        public void LevelRewardsCompareByItemSet()
        {
            var reward = new LevelRewards { ItemSetId = "set-1" };

            // Level rewards compare equal when their item set ids match.
            Assert.Equal(reward, new LevelRewards { ItemSetId = "set-1" });
            Assert.NotEqual(reward, new LevelRewards { ItemSetId = "set-2" });
            Assert.EndsWith("ItemSetId: set-1", reward.ToString());
        }
    }
}
