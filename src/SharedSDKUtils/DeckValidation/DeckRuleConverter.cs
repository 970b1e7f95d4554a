/*
 * Serializes DeckRule by hand through reflection over its public fields and rebuilds it on read
 * from a fixed list of named keys. On write, null filteredCards and validCardsByArchetype are
 * first replaced on the rule object itself with empty collections, filteredCards is then left out
 * of the JSON, CardProperty values go out as names and string sets as arrays. On read, strings,
 * flags and lists are pulled straight from the object and each enum is parsed from its string,
 * keeping DeckRule's default when parsing fails.
 */
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes;
using SharedSDKUtils;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SharedSDKUtils.DeckValidation
{
    public class DeckRuleConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var deckRule = (DeckRule)value;
            // These assignments change the caller's DeckRule, not a copy.
            if (deckRule.filteredCards == null)
            {
                deckRule.filteredCards = new List<List<string>>();
            }
            if (deckRule.validCardsByArchetype == null)
            {
                deckRule.validCardsByArchetype = new Dictionary<int, HashSet<string>>();
            }

            JObject jsonObject = new JObject();

            // Only public fields are written; properties of DeckRule do not appear in the output.
            foreach (var field in typeof(DeckRule).GetFields())
            {
                // Check if the field should be excluded from serialization
                if (field.Name == nameof(deckRule.filteredCards))
                    continue;

                object propertyValue = field.GetValue(deckRule);

                // Convert enum fields to their string representation
                if (field.FieldType == typeof(CardProperty))
                {
                    // Written as the member name, which the Enum.TryParse for propertyFilter in
                    // ReadJson accepts.
                    propertyValue = ((CardProperty)propertyValue).ToString();
                }

                // Convert HashSet of string to a List of string 
                if (field.FieldType == typeof(HashSet<string>)) 
                {
                    // Each HashSet<string> field must be non-null here, since the loop enumerates
                    // it.
                    var setToConvert = (HashSet<string>)propertyValue;
                    var converted = new List<string>();
                    foreach (var item in setToConvert)
                    {
                        converted.Add(item);
                    } 
                    propertyValue = converted;
                }

                // Null field values become explicit JSON nulls, so every written field is present
                // as a key.
                JToken jToken = propertyValue == null ? JValue.CreateNull() : JToken.FromObject(propertyValue);
                jsonObject.Add(field.Name, jToken);
            }

            jsonObject.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jObject = JObject.Load(reader);
            DeckRule deckRule = new DeckRule();

            // Directly access the properties from the JObject
            deckRule.ruleLocID = jObject.Value<string>(nameof(DeckRule.ruleLocID));
            deckRule.displayNameLocId = jObject.Value<string>(nameof(DeckRule.displayNameLocId));
            deckRule.cardFormatLocId = jObject.Value<string>(nameof(DeckRule.cardFormatLocId));
            // Value<T> gives the type default when the key is missing, so an absent popupVisible
            // reads as false and an absent count as 0.
            deckRule.popupVisible = jObject.Value<bool>(nameof(DeckRule.popupVisible));
            deckRule.count = jObject.Value<int>(nameof(DeckRule.count));

            // Deserialize arrays if necessary
            var idFiltersArray = jObject.Value<JArray>(nameof(DeckRule.idFilters));
            // A missing key leaves idFilters and idMask null rather than empty.
            deckRule.idFilters = idFiltersArray?.Values<string>()?.ToList();
            deckRule.idMask = jObject.Value<JArray>(nameof(DeckRule.idMask))?.Values<string>()?.ToList();

            var filteredCardsArray = jObject.Value<JArray>(nameof(DeckRule.filteredCards));
            // WriteJson never writes filteredCards, so output of this converter reads back with
            // filteredCards null.
            deckRule.filteredCards = filteredCardsArray?.ToObject<List<List<string>>>();

            // For enum types, parse them from their string representation
            if (Enum.TryParse(jObject.Value<string>(nameof(DeckRule.cardFilter)), out CardFilterType cardFilter))
            {
                // Enum.TryParse accepts a member name or a numeric string; a missing key gives
                // null, which fails the parse and keeps the default.
                deckRule.cardFilter = cardFilter;
            }

            if (Enum.TryParse(jObject.Value<string>(nameof(DeckRule.cardMask)), out CardFilterType cardMask))
            {
                deckRule.cardMask = cardMask;
            }

            if (Enum.TryParse(jObject.Value<string>(nameof(DeckRule.comparisonType)), out ComparisonType comparisonType))
            {
                deckRule.comparisonType = comparisonType;
            }

            if (Enum.TryParse(jObject.Value<string>(nameof(DeckRule.propertyFilter)), out CardProperty propertyFilter))
            {
                deckRule.propertyFilter = propertyFilter;
            }

            if (Enum.TryParse(jObject.Value<string>(nameof(DeckRule.countType)), out CountType countType))
            {
                deckRule.countType = countType;
            }

            if (Enum.TryParse(jObject.Value<string>(nameof(DeckRule.failReason)), out DeckValidationService.DeckValidState failReason))
            {
                deckRule.failReason = failReason;
            }

            // Fields not read here, such as validCardsByArchetype, keep whatever new DeckRule()
            // gives them.
            deckRule.validCardsQuery = jObject.Value<string>(nameof(DeckRule.validCardsQuery));
            return deckRule;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DeckRule);
        }
    }

}
