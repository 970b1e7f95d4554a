/*
 * Validation strategy that ignores the cards it is given and yields exactly one error entry whose
 * state is UnknownError.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using CardDatabase.DataAccess;
    using System.Collections.Generic;
    using static SharedSDKUtils.DeckValidation.DeckValidationService;

    public class AlwaysFailsValidationStrategy : IValidationStrategy
    {
        public IEnumerable<DeckErrorEntry> Validate(IEnumerable<KeyValuePair<ICardDataRow, int>> validCards)
        {
            // The entry is built without a DeckRule, so its counts stay zero and its card
            // collection stays null.
            yield return new DeckErrorEntry
            {
                error = DeckValidState.UnknownError
            };
        }
    }
}
