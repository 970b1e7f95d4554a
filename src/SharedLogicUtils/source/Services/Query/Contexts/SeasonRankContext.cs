/*
 * Carries the arguments of one season-rank query: a constructor passes the query name, normally
 * one of the string constants below, to RainierContext with the SEASON_RANK context type, and
 * callers fill the public fields. The fields mix signed deltas with bool flags that each pair with
 * an unsigned amount, plus claimed-prize lists, dev match results and the match's source, type and
 * mode.
 */
using System.Collections.Generic;
using MatchLogic;
using SharedLogicUtils.source.DataTypes.ServerAnalytics;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class SeasonRankContext : RainierContext
    {
        public const string SETUP_CLAIM_REWARDS_V_1_0 = "season-rank-setup-claim-rewards-v-1-0";

        public const string SELECT_DEV_UPDATE_SEASON_KEY = "season-rank-select-dev-update-season-key";

        public const string SELECT_DEV_UPDATE_SEASON_KEY_V_1_0 = "season-rank-select-dev-update-season-key-v-1-0";

        public const string SELECT_SEASON_REWARDS_V_1_0 = "season-rewards-get-v-1-0";

        public const string CLEAR_PREVIOUS_MATCH_EXP_DELTA = "season-rank-clear-previous-match-exp-delta";

        public const string GET_SEASON_RANK_INFO = "season-rank-get-season-rank-info";

        public const string RESET_SEASON_PROGRESSION = "season-rank-progression-reset";

        /// <summary>
        /// Deltas are int so they can go down, while the absolute amounts paired with set flags are
        /// uint.
        /// </summary>
        public int expDelta;

        public bool setExp;

        public bool setHighestExp;

        public uint expSetAmount;

        public bool setPreviousMatchExpDelta;

        /// <summary>
        /// Unlike the other set amounts this one is int, so a negative previous-match delta can be
        /// stored.
        /// </summary>
        public int previousMatchExpDeltaSetAmount;

        public int winsDelta;

        public bool setWins;

        public uint winSetAmount;

        public int lossesDelta;

        public bool setLosses;

        public uint lossSetAmount;

        public bool setSeasonMatches;

        public uint seasonMatchAmount;

        public bool setPreviousWin;

        public bool incrementSeason;

        public bool setSeason;

        public uint seasonSetAmount;

        public bool setClaimedExp;

        /// <summary>
        /// Both prize lists start empty; one holds uint values and the other strings.
        /// </summary>
        public List<uint> claimedPrizesSetAmount = new List<uint>();

        public List<string> claimedPrizesSetAmount_V_1_0 = new List<string>();

        public bool devCompletedMatch;

        public bool devWonMatch;

        public uint devConsecutiveWins;

        public uint currentSeason;

        public ProgressionSource progressionSource;

        public GameplayType gameplayType;

        public string gameMode = string.Empty;

        /// <summary>
        /// Passes nothing to the base, so no query name or context type is set here.
        /// </summary>
        public SeasonRankContext()
        {
        }

        public SeasonRankContext(string query)
            : base(query, RainierContextType.SEASON_RANK)
        {
        }

        /// <summary>
        /// currentSeason is set only here; the other constructors leave it 0.
        /// </summary>
        public SeasonRankContext(string query, uint season)
            : base(query, RainierContextType.SEASON_RANK)
        {
            currentSeason = season;
        }
    }
}
