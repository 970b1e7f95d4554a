/*
 * Supplies rule and validation document ids per deck format from a manifest dictionary given at
 * construction. Each format maps to a list whose index 0 is the rule doc id and index 1 the
 * validation doc id. A lookup for a format not in the manifest logs an error and returns null. The
 * GetAll methods flatten the manifest into one id per format at either index.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using SharedLogicUtils.source.Logging;
    using SharedSDKUtils;
    using System;
    using System.Collections.Generic;

    public class DictionaryRulesDocIdProvider : IRulesDocIdProvider
    {
        public const int RuleDocIndex = 0;
        public const int ValidationDocIndex = 1;

        private readonly Dictionary<DeckFormat, List<string>> manifest;
        private readonly ILogger log;

        public DictionaryRulesDocIdProvider(Dictionary<DeckFormat, List<string>> manifest, ILogger log)
        {
            // Both arguments are required; a null one throws ArgumentNullException here rather
            // than failing at the first lookup.
            this.manifest = manifest ?? throw new ArgumentNullException(nameof(manifest));
            this.log = log ?? throw new ArgumentNullException(nameof(log));
        }

        public string GetRuleDocId(DeckFormat deckFormat)
        {
            if (manifest.TryGetValue(deckFormat, out var docId))
            {
                // List length is not checked here; a list without the needed index throws
                // ArgumentOutOfRangeException.
                return docId[RuleDocIndex];
            }

            log.Log($"There are no docs for {deckFormat} in the manifest.", LogFlag.Error);
            return null;
        }

        public string GetValidationDocId(DeckFormat deckFormat)
        {
            if (manifest.TryGetValue(deckFormat, out var docId))
            {
                return docId[ValidationDocIndex];
            }

            log.Log($"There are no docs for {deckFormat} in the manifest.", LogFlag.Error);
            return null;
        }

        public Dictionary<DeckFormat, List<string>> GetManifest()
        {
            return manifest;
        }

        /// <summary>
        /// Builds a new map from each format to its entry at index. For example, RuleDocIndex 0
        /// picks each list's first id.
        /// </summary>
        private Dictionary<DeckFormat, string> CollapseManifest(int index)
        {
            var m = GetManifest();
            if (m == null) return null;

            Dictionary<DeckFormat, string> allRuleDocIDs = new Dictionary<DeckFormat, string>();
            foreach (var kvp in m)
            {
                allRuleDocIDs.Add(kvp.Key, kvp.Value[index]);
            }

            return allRuleDocIDs;
        }

        public Dictionary<DeckFormat, string> GetAllRuleDocIds()
        {
            return CollapseManifest(RuleDocIndex);
        }

        public Dictionary<DeckFormat, string> GetAllValidationDocIds()
        {
            return CollapseManifest(ValidationDocIndex);
        }
    }
}
