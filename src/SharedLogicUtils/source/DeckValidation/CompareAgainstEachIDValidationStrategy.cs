/*
 * Checks one DeckRule against each card row on its own. The rule's comparator tests each card's
 * deck count, and each card that violates it yields one error entry naming that card and the gap
 * between its count and the rule's count.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using CardDatabase.DataAccess;
    using SharedSDKUtils.DeckValidation;
    using System.Collections.Generic;

    public class CompareAgainstEachIDValidationStrategy : IValidationStrategy
    {
        private readonly DeckRule _deckRule;
        private readonly IValidationComparator _validationComparator;

        public CompareAgainstEachIDValidationStrategy(DeckRule deckRule)
        {
            _deckRule = deckRule;
            _validationComparator = new ValidationComparatorFactory()
                .CreateValidationComparator(deckRule);
        }

        public IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards)
        {
            foreach (var card in validCards)
            {
                var deckCardCount = card.Value;
                if (_validationComparator.ViolatesDeckCount(deckCardCount))
                {
                    // offendingCount is the card's count minus the rule's count. For example, 5
                    // copies against a count of 3 gives 2. It is negative whenever the rule's
                    // count is larger.
                    yield return new DeckErrorEntry(_deckRule)
                    {
                        archetypeIdCollection = new DeckErrorArchetypeIdCollection(card.Key),
                        offendingCount = card.Value - _deckRule.count
                    };
                }
            }
        }
    }
}
