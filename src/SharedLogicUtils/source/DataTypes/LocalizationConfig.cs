/*
 * A dictionary from string keys to entries that each hold one localized string, with constants for
 * a document ID and seven locale keys. ALL_LOCALES gathers those seven keys into a set for
 * membership checks.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes
{
    [Serializable]
    public class LocalizationConfig : Dictionary<string, LocalizationConfigEntry>
    {
        public const string DOC_ID = "localization-config_0.0";
    
        public const string KEY_EN = "en";
        public const string KEY_FR = "fr";
        public const string KEY_ES = "es";
        public const string KEY_IT = "it";
        public const string KEY_DE = "de";
        public const string KEY_PTBR = "ptbr";
        public const string KEY_ESLA = "es_la";
        
        public static readonly HashSet<string> ALL_LOCALES = new HashSet<string>()
    {
            KEY_EN, KEY_FR, KEY_ES, KEY_IT, KEY_DE, KEY_PTBR, KEY_ESLA
        };
    }
    
    [Serializable]
    public class LocalizationConfigEntry
    {
        public string locString;
    }
}
