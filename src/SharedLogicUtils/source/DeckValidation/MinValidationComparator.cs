/*
 * Comparator for minimum rules: only values below the rule's count violate it, so count 40 rejects
 * 39 and allows 40 or more.
 */
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
  public class MinValidationComparator : IValidationComparator
  {
    private readonly DeckRule _deckRule;
    
    public MinValidationComparator(DeckRule deckRule)
    {
      _deckRule = deckRule;
    }
    
    public bool ViolatesDeckCount(int checkValue)
    {
      return checkValue < _deckRule.count;
    }
  }
}
