/*
 * Chooses the comparator for a rule's count type: minimum, maximum or exact, with
 * AlwaysFailsValidationComparator for any other value.
 */
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
    public class ValidationComparatorFactory
    {
        public IValidationComparator CreateValidationComparator(DeckRule deckRule)
        {
            switch (deckRule.countType)
            {
                case CountType.Min:
                    return new MinValidationComparator(deckRule);
                case CountType.Max:
                    return new MaxValidationComparator(deckRule);
                case CountType.Exact:
                    return new ExactValidationComparator(deckRule);
                // Unrecognized count types fall here instead of throwing.
                default:
                    return new AlwaysFailsValidationComparator();
            }
        }
    }
}
