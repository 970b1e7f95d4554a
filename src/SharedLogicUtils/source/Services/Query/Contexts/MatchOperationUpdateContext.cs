/*
 * A request context reporting one match's results: experience change, prize cards taken, turn,
 * damage and card counts, and whether the match was won.
 */
namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class MatchOperationUpdateContext : RainierContext
    {
        public int expDelta;

        public int prizeCardsTaken;

        public uint playedTurnsThisGame;

        public uint playedTurns;

        public uint totalDamage;

        public uint cardsPlayed;

        public bool win;

        public MatchOperationUpdateContext()
        {
        }

        /// <summary>
        /// The query constructor tags it as a PRESTIGE query.
        /// </summary>
        public MatchOperationUpdateContext(string query)
            : base(query, RainierContextType.PRESTIGE)
        {
        }
    }
}
