/*
 * A request context for prestige queries: getting info, calculating experience and rewards,
 * finalizing an update and updating the profile. It carries experience, prize card, turn, damage
 * and card counts, the end reason, the match outcome, the win streak and the gameplay type.
 */
using System.ComponentModel;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class PrestigeContext : RainierContext
    {
        public const string SETUP_GET_INFO = "prestige-setup-get-info";

        public const string SETUP_CALCULATE_EXPERIENCE_AND_REWARDS = "prestige-calculate-experience-and-rewards";

        public const string SETUP_FINALIZE_PRESTIGE_UPDATE = "prestige-finalize-prestige-update";

        public const string UPDATE_PRESTIGE_PROFILE = "prestige-update-profile";

        [DefaultValue(0)]
        public int expToAdd;

        [DefaultValue(0)]
        public int expForPreviousMatch;

        [DefaultValue(0)]
        public int prizeCardsAwarded;

        [DefaultValue(0)]
        public int opponentPrizeCardsAwarded;

        [DefaultValue(0)]
        public uint playedTurns;

        [DefaultValue(0)]
        public uint totalDamage;

        [DefaultValue(0)]
        public uint cardsPlayed;

        [DefaultValue(null)]
        public string gameEndReason;

        [DefaultValue(false)]
        public bool completedMatch;

        [DefaultValue(false)]
        public bool wonMatch;

        [DefaultValue(0)]
        public int previousWinStreak;

        [DefaultValue(default(GameplayType))]
        public GameplayType gameplayType;

        public PrestigeContext()
        {
        }

        /// <summary>
        /// Tagged as a PRESTIGE query, the same type MatchOperationUpdateContext uses.
        /// </summary>
        public PrestigeContext(string query)
            : base(query, RainierContextType.PRESTIGE)
        {
        }

        /// <summary>
        /// Prints only some fields: expForPreviousMatch, opponentPrizeCardsAwarded, gameEndReason,
        /// previousWinStreak and gameplayType are left out, and the base query fields are not
        /// included.
        /// </summary>
        public override string ToString()
        {
            return "PrestigeContextServer:\n" + $"expToAdd: {expToAdd}\n" + $"prizeCardsAwarded: {prizeCardsAwarded}\n" + $"playedTurns: {playedTurns}\n" + $"totalDamage: {totalDamage}\n" + $"cardsPlayed: {cardsPlayed}\n" + $"completedMatch: {completedMatch}\n" + $"wonMatch: {wonMatch}\n";
        }
    }
}
