/*
 * Defines the data for a deck validation rule and the enums it uses, all read through Newtonsoft
 * JSON. DeckRule names its own DeckRuleConverter, so that converter decides how a rule is read and
 * written. Each enum declared here is tagged with StringEnumConverter, so by default it is written
 * as its member name rather than its number, and renaming a member changes the JSON text.
 */
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SharedSDKUtils.DeckValidation
{
    [System.Serializable]
    [JsonConverter(typeof(DeckRuleConverter))]
    public struct DeckRule
    {
        public string ruleLocID;//this is the rule description text
        public string displayNameLocId;
        public bool popupVisible;
        /// <summary>
        /// The field-level converter makes CardProperty read and write as names, whatever
        /// CardProperty's own declaration says.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public CardProperty propertyFilter;
        public CardFilterType cardFilter;
        public CardFilterType cardMask;
        public List<string> idFilters;
        public List<string> idMask;
        public int count;
        public ComparisonType comparisonType;
        public CountType countType;
        public DeckValidationService.DeckValidState failReason;
        public string cardFormatLocId;
        public List<List<string>> filteredCards;
        public Dictionary<int, HashSet<string>> validCardsByArchetype;
        public string validCardsQuery;
    }

    [System.Serializable]
    public struct BSPRestriction
    {
        public int bspSet; // 0x00: BSP_C, 0x01: BSP_D
        public int min;
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum RegulationMarkType
    {
        None,
        A,
        B,
        C,
        D,
        E,
        F,
        WIP,
        BW,
        XY,
        SM,
        G,
        H,
        I,
        J,
        /// <summary>
        /// Count is 15, the number of members before it, None included.
        /// </summary>
        Count
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum CardFilterType
    {
        None,
        BasicDaldedor, //this filter exists to make sure a deck has a card
        BasicEnergy, //no limits in a deck
        AceSpec, //limited to 1 in a deck
        Count
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum ComparisonType
    {
        /// <summary>
        /// Starts at 1, so a zero default matches no named comparison.
        /// </summary>
        Total = 1,
        EachID,
        TotalName,
        EachName,
        VUnionSet
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum CountType
    {
        /// <summary>
        /// Starts at 1, so a zero default matches no named count type.
        /// </summary>
        Min = 1,
        Max,
        MinOwned,
        Exact
    }
}
