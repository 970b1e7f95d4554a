/*
 * Comparator that reports a deck-count violation for every count it receives, so any rule using it
 * always fails.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using SharedSDKUtils.DeckValidation;
    using static SharedSDKUtils.DeckValidation.DeckValidationService;

    public class AlwaysFailsValidationComparator : IValidationComparator
    {
        public bool ViolatesDeckCount(int checkValue)
        {
            return true;
        }
    }
}
