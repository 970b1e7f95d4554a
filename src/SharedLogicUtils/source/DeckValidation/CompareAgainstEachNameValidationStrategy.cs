/*
 * Checks one DeckRule against cards grouped by English card name, so rows sharing a name count
 * together. Validate groups the rows, sums each group's deck counts and asks the rule's comparator
 * whether that sum violates the rule. Each violating name yields one error entry carrying the
 * group's first row and the total count, not the difference from the rule.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using CardDatabase.DataAccess;
    using SharedSDKUtils.DeckValidation;
    using System.Collections.Generic;
    using System.Linq;

    public class CompareAgainstEachNameValidationStrategy : IValidationStrategy
    {
        private readonly DeckRule _deckRule;
        private readonly IValidationComparator _validationComparator;

        public CompareAgainstEachNameValidationStrategy(DeckRule deckRule)
        {
            _deckRule = deckRule;
            _validationComparator = new ValidationComparatorFactory()
                .CreateValidationComparator(deckRule);
        }

        public IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards)
        {
            var bucketedByName = BucketDeckCardsByName(validCards);
            foreach (var bucket in bucketedByName)
            {
                var sumDeckCardCount = 0;
                KeyValuePair<ICardDataRow, int> firstValidCard = default;
                foreach (var card in bucket.Value)
                {
                    // For example, two rows with the same name and counts 2 and 3 give a sum of 5
                    // for that name.
                    sumDeckCardCount += card.Value;
                }

                // Only the group's first row is recorded in the error, so the other rows with that
                // name are not listed in its card collection.
                firstValidCard = bucket.Value.FirstOrDefault();
                if (_validationComparator.ViolatesDeckCount(sumDeckCardCount))
                {
                    yield return new DeckErrorEntry(_deckRule)
                    {
                        archetypeIdCollection = new DeckErrorArchetypeIdCollection(firstValidCard.Key),
                        offendingCount = sumDeckCardCount
                    };
                }
            }
        }

        /// <summary>
        /// GroupBy keeps the groups in the order in which each name first appears, which sets the
        /// order of the yielded errors.
        /// </summary>
        private IEnumerable<KeyValuePair<string, IEnumerable<KeyValuePair<ICardDataRow, int>>>> BucketDeckCardsByName(
            IEnumerable<KeyValuePair<ICardDataRow, int>> deckCards)
        {
            return deckCards
                .GroupBy(pair => pair.Key.EnglishCardName, (name, collection) => new KeyValuePair<string, IEnumerable<KeyValuePair<ICardDataRow, int>>>(name, collection));
        }
    }
}
