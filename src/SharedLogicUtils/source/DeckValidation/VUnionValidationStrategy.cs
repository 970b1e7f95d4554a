/*
 * Requires all cards for the rule to share the first card's GroupID. Each later card with a
 * different group yields its own error, carrying that card's quantity and the rule's fail reason.
 */
using System.Collections.Generic;
using System.Linq;
using CardDatabase.DataAccess;
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
    public class VUnionValidationStrategy : IValidationStrategy
    {
        private readonly DeckRule _deckRule;
            
        public VUnionValidationStrategy(DeckRule deckRule)
        {
            _deckRule = deckRule;
        }
            
        public IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards)
        {
            var cardsForRule = validCards.ToList();
            if (cardsForRule.Count > 0)
            {
                var firstCard = cardsForRule[0];
                // The first card is never reported. Groups 1, 1, 2, 3 give errors for the third
                // and fourth cards, and an empty or one-card list gives none.
                for (var i = 1; i < cardsForRule.Count; i++)
                {
                    var card = cardsForRule[i];
                    if (firstCard.Key.GroupID != card.Key.GroupID)
                    {
                        var deckErrorEntry = new DeckErrorEntry
                        {
                            archetypeIdCollection = new DeckErrorArchetypeIdCollection(card.Key),
                            offendingCount = card.Value,
                            error = _deckRule.failReason
                        };
                        yield return deckErrorEntry;
                    }
                }
            }
        }
    }
}
