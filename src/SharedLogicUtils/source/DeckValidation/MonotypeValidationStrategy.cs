/*
 * Checks that every card for which IsDaldedorCard holds shares at least one type with the others,
 * treating each character of CardTyping as one type. On failure it yields a single error. That
 * error points at the rule's valid cards, carries the rule's fail reason and counts the total
 * quantity of all given cards.
 */
using System.Collections.Generic;
using System.Linq;
using CardDatabase.DataAccess;
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
    public class MonotypeValidationStrategy : IValidationStrategy
    {
        private readonly DeckRule _deckRule;
            
        public MonotypeValidationStrategy(DeckRule deckRule)
        {
            _deckRule = deckRule;
        }
            
        public IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards)
        {
            // Materialized once because the cards are enumerated twice.
            var theList = validCards.ToList();
            var offendingCount = GetOffendingCount(theList);
            if (!DoAllDaldedorInDeckShareType(theList))
            {
                var deckErrorEntry = new DeckErrorEntry
                {
                    archetypeIdCollection = new DeckErrorArchetypeIdCollection(_deckRule.validCardsByArchetype),
                    offendingCount = offendingCount,
                    error = _deckRule.failReason
                };
                yield return deckErrorEntry;
            }
        }
        
        private int GetOffendingCount(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards)
        {
            return validCards.Sum(entry => entry.Value);
        }
        
        /// <summary>
        /// Keeps a running intersection of characters. Typings "AB", "BC", then "C" shrink it to
        /// "B" and then to empty, returning false at the third card. A first matching card with
        /// empty typing also returns false. Null and non-matching cards are skipped, and with none
        /// left the result is true.
        /// </summary>
        private static bool DoAllDaldedorInDeckShareType(IEnumerable<KeyValuePair<ICardDataRow, int>> deckCards)
        {
            var sharedTypes = string.Empty;
            foreach (var kvp in deckCards)
            {
                var card = kvp.Key;
                
                if (card == null || !card.IsDaldedorCard())
                    continue;
                
                var typeIsect = card.CardTyping;

                if (string.IsNullOrEmpty(sharedTypes))
                {
                    sharedTypes = typeIsect;
                }
                else
                {
                    var intersect = sharedTypes.Intersect(typeIsect);
                    sharedTypes = string.Join("", intersect);
                }

                if (string.IsNullOrEmpty(sharedTypes))
                    return false;
            }

            return true;
        }
    }
}
