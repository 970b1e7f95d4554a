/*
 * Checks a deck rule against the number of distinct English card names. Cards are grouped by name
 * in order of first appearance. Each card in the k-th group is tested with count k and, when k
 * violates the rule, is reported with its own quantity.
 */
using System.Collections.Generic;
using System.Linq;
using CardDatabase.DataAccess;
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
    public class CompareAgainstTotalNameValidationStrategy : IValidationStrategy
    {
        private readonly DeckRule _deckRule;
        private readonly IValidationComparator _validationComparator;
            
        public CompareAgainstTotalNameValidationStrategy(DeckRule deckRule)
        {
            _deckRule = deckRule;
            _validationComparator = new ValidationComparatorFactory()
                .CreateValidationComparator(deckRule);
        }
            
        /// <summary>
        /// Errors are produced lazily, only as the caller enumerates the result.
        /// </summary>
        public IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards)
        {
            var nameBuckets = BucketDeckCardsByName(validCards);
            var nameCount = 0;
            // Example with a Max rule of 2 and names A, B and C: groups A and B test 1 and 2 and
            // pass. Every card named C tests 3 and yields an error carrying its own quantity.
            foreach (var bucket in nameBuckets)
            {
                nameCount++;
                foreach (var validCard in bucket.Value)
                {
                    var offendingCardCount = nameCount;
                    if (!_validationComparator.ViolatesDeckCount(offendingCardCount))
                        continue;
                        
                    var deckErrorEntry = new DeckErrorEntry(_deckRule)
                    {
                        archetypeIdCollection = new DeckErrorArchetypeIdCollection(validCard.Key),
                        offendingCount = validCard.Value
                    };
                    yield return deckErrorEntry;
                }
            }
        }
        
        private IEnumerable<KeyValuePair<string, IEnumerable<KeyValuePair<ICardDataRow, int>>>> BucketDeckCardsByName(
            IEnumerable<KeyValuePair<ICardDataRow, int>> deckCards)
        {
            return deckCards.GroupBy(
                pair => pair.Key.EnglishCardName,
                (name, collection) => new KeyValuePair<string, IEnumerable<KeyValuePair<ICardDataRow, int>>>(name, collection)
            );
        }
    }
}
