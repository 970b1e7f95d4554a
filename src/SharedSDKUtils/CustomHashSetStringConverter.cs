/*
 * Writes a string hash set as a JSON array and reads it back, rejecting anything but an array
 * whose every element is a string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SharedSDKUtils
{
    public class CustomHashSetStringConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // The cast throws if the value is not a HashSet<string>.
            JArray jsonArray = new ((HashSet<string>)value);
            jsonArray.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            HashSet<string> result = new ();
            JToken token = JToken.Load(reader);
            // A JSON object or scalar here raises JsonException rather than yielding an empty set.
            if (token.Type != JTokenType.Array)
            {
                throw new JsonException($"expect token to be an array but it's a {token.Type}");
            }
            
            foreach (var childToken in token.Children())
            {
                if (childToken.Type == JTokenType.String)
                {
                    // Duplicates in the array collapse silently, so ["a","a"] yields a one-element
                    // set.
                    result.Add(childToken.Value<string>());
                }
                else
                {
                    // A number, null or nested array element stops the read with JsonException.
                    throw new JsonException($"expect child to be a string but it's a {childToken.Type}");
                }
                
            }

            return result;
            
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(HashSet<string>);
        }
    }
}
