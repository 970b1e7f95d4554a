/*
 * Deck validation contracts: a strategy turns card rows with counts into deck errors, and a
 * comparator tests whether a count violates its rule.
 */
using System.Collections.Generic;
using CardDatabase.DataAccess;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.DeckValidation
{
    public interface IValidationStrategy
    {
        IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards);
    }

    public interface IValidationComparator
    {
        bool ViolatesDeckCount(int checkValue);
    }
}
