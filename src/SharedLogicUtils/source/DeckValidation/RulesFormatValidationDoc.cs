/*
 * Shape of a config document listing rule files. Its type is fixed to configdoc, and each entry
 * names a file with a key that defaults to "rules" and a binary flag that defaults to true.
 */
namespace SharedLogicUtils.source.DeckValidation
{
    using SharedLogicUtils.Config;
    using SharedSDKUtils;
    using System;
    using System.Collections.Generic;

    public class RulesFormatValidationDoc
    {
        public class RulesFormatValidationConfigEntry
        {
            public string file;
            public string keyName = "rules";
            public bool isBinary = true;
        }

        public readonly string type = "configdoc";
        public const string KEY = "rules";
        public string id;
        public List<RulesFormatValidationConfigEntry> values;

        [Obsolete]
        public static string GetConfigDocID(DeckFormat format)
        {
            // The format name is lower-cased inside the id text, which is paired with version 0.0.
            return ConfigUtils.GetDocumentID($"rules-{format.ToString().ToLower()}-validation", "0.0");
        }
    }
}
