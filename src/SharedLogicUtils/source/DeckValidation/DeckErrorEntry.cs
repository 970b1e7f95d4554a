/*
 * Describes one deck-validation failure. The expected count, count type, cardFormatLocId and fail
 * reason are copied from a DeckRule, alongside the offending count and the cards involved.
 * ToString picks one of three message forms according to the card collection.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using SharedSDKUtils.DeckValidation;
    using System.Text;
    using static SharedSDKUtils.DeckValidation.DeckValidationService;

    public struct DeckErrorEntry
    {
        public int offendingCount;
        public int ruleExpectedCount;
        public CountType ruleCountType;
        public DeckErrorArchetypeIdCollection archetypeIdCollection;
        public string cardFormatLocId;
        public DeckValidState error;

        /// <summary>
        /// Copies only the rule's fields. The card collection starts as null and offendingCount as
        /// zero, for the caller to set.
        /// </summary>
        public DeckErrorEntry(DeckRule deckRule)
        {
            ruleExpectedCount = deckRule.count;
            ruleCountType = deckRule.countType;
            cardFormatLocId = deckRule.cardFormatLocId;
            error = deckRule.failReason;
            archetypeIdCollection = null;
            offendingCount = 0;
        }

        public override string ToString()
        {
            // Plural suffix: 1 gives "card", while 0 or 2 give "cards".
            var s = offendingCount != 1 ? "s" : "";
            if (archetypeIdCollection == null || archetypeIdCollection.IsEmpty)
            {
                return $"{offendingCount} card{s} caused the error {error}";
            }

            if (archetypeIdCollection.IsSingleCard)
            {
                var cardId = archetypeIdCollection.SingleCardId;
                return $"'{offendingCount}' card{s} of id '{cardId}' caused the error '{error}'";
            }

            // Multi-card form writes one line per archetype set, with its ids joined by spaces
            // inside braces, for example {a b}.
            var builder = new StringBuilder();
            builder.Append($"{offendingCount} card{s} of the following CardID Groups\n");
            foreach (var collection in archetypeIdCollection)
            {
                var grouprep = string.Join(" ", collection);
                builder.AppendLine("{" + grouprep + "}");
            }

            builder.Append($"caused the error '{error}'");

            return builder.ToString();
        }
    }
}
