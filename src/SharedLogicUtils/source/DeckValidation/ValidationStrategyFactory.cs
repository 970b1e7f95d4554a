/*
 * Chooses a validation strategy for a deck rule, first by its localization ID and otherwise by its
 * comparison type, falling back to AlwaysFailsValidationStrategy.
 */
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
    public class ValidationStrategyFactory
    {
        private const string MONOTYPE_RULE = "monotype_rule";
        
        public IValidationStrategy CreateValidationStrategy(DeckRule deckRule)
        {
            // A rule whose ruleLocID matches MONOTYPE_RULE gets the monotype strategy whatever its
            // comparison type.
            if (deckRule.ruleLocID == MONOTYPE_RULE)
            {
                return new MonotypeValidationStrategy(deckRule);
            }
            
            // Each comparison type maps to one strategy class; an unknown type gets the
            // always-fails strategy rather than an exception.
            switch (deckRule.comparisonType)
            {
                case ComparisonType.Total:
                    return new CompareAgainstTotalValidationStrategy(deckRule);
                case ComparisonType.EachID:
                    return new CompareAgainstEachIDValidationStrategy(deckRule);
                case ComparisonType.TotalName:
                    return new CompareAgainstTotalNameValidationStrategy(deckRule);
                case ComparisonType.EachName:
                    return new CompareAgainstEachNameValidationStrategy(deckRule);
                case ComparisonType.VUnionSet:
                    return new VUnionValidationStrategy(deckRule);
                default:
                    return new AlwaysFailsValidationStrategy();
            }
        }
    }
}
