/*
 * Comparator for exact rules: any value other than the rule's count violates it, so with count 40
 * both 39 and 41 fail.
 */
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
  public class ExactValidationComparator : IValidationComparator
  {
    private readonly DeckRule _deckRule;
    
    public ExactValidationComparator(DeckRule deckRule)
    {
      _deckRule = deckRule;
    }
    
    public bool ViolatesDeckCount(int checkValue)
    {
      return checkValue != _deckRule.count;
    }
  }
}
