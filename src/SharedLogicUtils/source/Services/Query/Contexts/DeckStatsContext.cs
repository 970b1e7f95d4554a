using System.ComponentModel;
using SharedLogicUtils.source.Attributes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public sealed class DeckStatsContext : RainierContext
    {
        public enum MatchResult
        {
            /// <summary>
            /// Unset is the default, so a context built without a result has neither Win nor Loss
            /// set.
            /// </summary>
            Unset,
            Win,
            Loss
        }

        /// <summary>
        /// GUID for the deck formatted as 'friendly guid', ie 47a556cf-9abd-4f46-ab34-54f823135996
        /// </summary>
        [DefaultValue("")]
        public string deckCollectionId = string.Empty;

        /// <summary>
        /// Used by <see cref="UPDATE_WINS_LOSSES"/> to advance the win/loss stat for the given deck collection Id.
        /// </summary>
        [DefaultValue(MatchResult.Unset)]
        public MatchResult matchResult;

        public const string UPDATE_WINS_LOSSES = "deck-stats-update-wins-losses";
        public const string RESET_WINS_LOSSES = "deck-stats-reset-wins-losses";

        /// <summary>
        /// Upper bound for the per-deck win/loss counters.
        /// </summary>
        public const int MAX_VALUE = 999;

        /// <summary>
        /// Empty constructor needed for object serialization.
        /// </summary>
        public DeckStatsContext() : base() { }

        /// <summary>
        /// Just the typical simple constructor.
        /// </summary>
        /// <param name="query"></param>
        public DeckStatsContext(string query) : base(query, RainierContextType.DECK_STATS) { }

    }
}
