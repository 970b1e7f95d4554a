/*
 * Gives the rules and validation document ids for each DeckFormat, one format at a time or all at
 * once, plus a manifest listing several ids per format.
 */
using System.Collections.Generic;
using SharedSDKUtils;

namespace SharedLogicUtils.source.DeckValidation
{
    public interface IRulesDocIdProvider
    {
        string GetRuleDocId(DeckFormat deckFormat);
        
        string GetValidationDocId(DeckFormat deckFormat);

        Dictionary<DeckFormat, List<string>> GetManifest();

        Dictionary<DeckFormat, string> GetAllRuleDocIds();

        Dictionary<DeckFormat, string> GetAllValidationDocIds();
    }
}
