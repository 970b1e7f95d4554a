/*
 * Checks a deck rule against the summed quantity of all cards it applies to, yielding at most one
 * error. That error lists the involved card IDs grouped by archetype, with an offending count
 * measured according to the count type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardDatabase.DataAccess;
using SharedSDKUtils.DeckValidation;

namespace SharedLogicUtils.source.DeckValidation
{
  public class CompareAgainstTotalValidationStrategy : IValidationStrategy
  {
    private readonly DeckRule _deckRule;
    private readonly IValidationComparator _validationComparator;

    public CompareAgainstTotalValidationStrategy(DeckRule deckRule)
    {
      _deckRule = deckRule;
      _validationComparator = new ValidationComparatorFactory().CreateValidationComparator(deckRule);
    }

    public IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> cardsApplicableForRule)
    {
      var total = 0;
      var cardsForRule = new List<ICardDataRow>();
      foreach (var cardPair in cardsApplicableForRule)
      {
        total += cardPair.Value;
        cardsForRule.Add(cardPair.Key);
      }

      var archetypeIdSets = BuildArchetypeIdSets(cardsForRule);

      if (_validationComparator.ViolatesDeckCount(total))
      {
        var offendingCount = AdjustOffendingCountForCountType(total);
        var deckErrorEntry = new DeckErrorEntry(_deckRule)
        {
          archetypeIdCollection = new DeckErrorArchetypeIdCollection(archetypeIdSets),
          offendingCount = offendingCount
        };
        yield return deckErrorEntry;
      }
    }

    private Dictionary<int, HashSet<string>> BuildArchetypeIdSets(IReadOnlyList<ICardDataRow> cards)
    {
      // With no cards, the rule's own archetype map is returned as it is, so the error points at
      // the rule's valid cards.
      if (!cards.Any())
        return _deckRule.validCardsByArchetype;

      var archetypeIdSets = new Dictionary<int, HashSet<string>>();
      foreach (var card in cards)
      {
        // Each archetype ID gets one set, and repeated card IDs within an archetype collapse into
        // it.
        if (!archetypeIdSets.TryGetValue(card.ArchetypeID, out var cardIds))
        {
          cardIds = new HashSet<string>();
          archetypeIdSets[card.ArchetypeID] = cardIds;
        }

        cardIds.Add(card.CardID);
      }

      return archetypeIdSets;
    }

    /// <summary>
    /// Min gives the shortfall, Max the excess and Exact the raw total. Count 40 with total 35
    /// gives 5 for Min, count 3 with total 5 gives 2 for Max, and total 38 stays 38 for Exact.
    /// Other count types throw ArgumentOutOfRangeException.
    /// </summary>
    private int AdjustOffendingCountForCountType(int total)
    {
      switch (_deckRule.countType)
      {
        case CountType.Min:
          return _deckRule.count - total;
        case CountType.Max:
          return total - _deckRule.count;
        case CountType.Exact:
          return total;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
