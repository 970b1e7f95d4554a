/*
 * Supplies rule and validation document ids per deck format from a manifest read out of a config
 * loader's cache, under the rules-manifest document id and the manifest key. Each format maps to a
 * list holding the rule doc id first and the validation doc id second. The per-format getters
 * check that the manifest exists, contains the format and has exactly two entries for it; when any
 * check fails they log an error and return null. The GetAll methods flatten every format's list at
 * one index.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using SharedLogicUtils.Config;
    using SharedLogicUtils.source.Logging;
    using SharedSDKUtils;
    using System;
    using System.Collections.Generic;

    public class RulesManifestIdProvider : IRulesDocIdProvider
    {
        public const string ConfigId = "rules-manifest";
        public const string ConfigVer = "0.0";
        public const string ConfigKey = "manifest";

        public const int RuleDocIndex = 0;
        public const int ValidationDocIndex = 1;

        /// <summary>
        /// Computed on every access from the fixed id and version through ConfigUtils.
        /// </summary>
        public static string ManifestDocId
        {
            get
            {
                return SharedLogicUtils.Config.ConfigUtils.GetDocumentID(ConfigId, ConfigVer);
            }
        }

        private readonly IConfigLoader configLoader;
        private readonly ILogger log;

        /// <summary>
        /// While the singleton is withing SDK, we currently need to load our own instance. Just passing through the RuleMeta object was less productive 
        /// because it would require any consuming class to need the information. It's easier to have the class do it once and isntead expose an inteface.
        /// It has caching built in, so all we have to worry about is calling it quickly and often.
        /// </summary>
        public RulesManifestIdProvider(IConfigLoader configLoader, ILogger log)
        {
            this.configLoader = configLoader ?? throw new ArgumentNullException(nameof(configLoader));
            this.log = log ?? throw new ArgumentNullException(nameof(log));
        }

        /// <summary>
        /// Reads the cached value on every call; this object holds no manifest of its own. The
        /// error callback logs the loader's response.
        /// </summary>
        private Dictionary<DeckFormat, List<string>> LoadCachedManifest(DeckFormat deckFormat)
        {
            var manifest = configLoader.GetCachedValue<Dictionary<DeckFormat, List<string>>>(ManifestDocId, ConfigKey, response => { log.Log(response.ToString(), LogFlag.Error); });
            if (manifest == null)
            {
                log.Log($"Requesting {ManifestDocId} returned a null object.", LogFlag.Error);
                return null;
            }

            if (!manifest.ContainsKey(deckFormat))
            {
                log.Log($"There are no docs for {deckFormat} in the manifest.", LogFlag.Error);
                return null;
            }

            // Requiring exactly two entries guarantees that both index 0 and index 1 exist for the
            // getters below.
            if (manifest[deckFormat].Count != 2)
            {
                log.Log($"The manifest for {deckFormat} should always contain only 2 entries. Detected {manifest[deckFormat].Count} entries.", LogFlag.Error);
                return null;
            }

            return manifest;
        }

        public string GetRuleDocId(DeckFormat deckFormat)
        {
            // The null-conditional returns null when any check failed; otherwise it returns the
            // format's first entry.
            return LoadCachedManifest(deckFormat)?[deckFormat][RuleDocIndex];
        }

        public string GetValidationDocId(DeckFormat deckFormat)
        {
            return LoadCachedManifest(deckFormat)?[deckFormat][ValidationDocIndex];
        }

        /// <summary>
        /// Unlike LoadCachedManifest, this checks only for null, so formats whose lists have other
        /// lengths pass through.
        /// </summary>
        public Dictionary<DeckFormat, List<string>> GetManifest()
        {
            var manifest = configLoader.GetCachedValue<Dictionary<DeckFormat, List<string>>>(ManifestDocId, ConfigKey, response => { log.Log(response.ToString(), LogFlag.Error); });
            if (manifest == null)
            {
                log.Log($"Requesting {ManifestDocId} returned a null object.", LogFlag.Error);
                return null;
            }

            return manifest;
        }

        /// <summary>
        /// Each list is indexed without a length check, so any list lacking the index throws while
        /// the manifest is collapsed.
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
