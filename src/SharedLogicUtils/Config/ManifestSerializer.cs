/*
 * Builds the JSON shape written for a config document: GenericConfigData carries a document name,
 * a version and a sequence of ConfigEntry values, and ConfigDataContractResolver rewrites those
 * members as Json.NET builds each property contract. The resolver turns documentName into an "id"
 * property whose value IDValueProvider computes, hides version, name and hideFlags, and omits a
 * dates block when both of its ends are empty. The id comes from the name and version the resolver
 * was constructed with, not from the instance being written, so a resolver must be built per
 * document with matching values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SharedLogicUtils.Config.Models;

namespace SharedLogicUtils.Config
{
    public static class ManifestSerializer
    {
        /// <summary>
        /// Joins with a single underscore, e.g. "localization_en" and "v3" give
        /// "localization_en_v3"; a null part concatenates as an empty string, so two nulls give
        /// "_".
        /// </summary>
        public static string GetDocumentID(string documentName, string version)
        {
            return documentName + "_" + version;
        }

        /// <summary>
        /// The Order values fix the written key order as keyName, dates, content within each entry.
        /// </summary>
        [Serializable]
        public class ConfigEntry<T>
        {
            [JsonProperty(Order = 1)]
            // Must match token 'keyName' in ConfigDoc.json
            public string keyName;

            [JsonProperty(Order = 2)]
            // Must match token 'dates' in ConfigDoc.json
            public DateEntry dates;

            [JsonProperty(Order = 3)]
            // Must match token 'content' in ConfigDoc.json
            public T content;
        }

        [Serializable]
        public struct GenericConfigData<T>
        {
            /// <summary>
            /// Order -3 puts this ahead of type (-2); the resolver swaps this member for an "id"
            /// property that keeps the same order, so the id is written first.
            /// </summary>
            [JsonProperty(Order= -3)]
            // Handled by ConfigDataContractResolver
            //Must match token 'documentName' in ConfigDoc.json
            public string documentName;

            [JsonProperty(Order= -3)]
            // Handled by ConfigDataContractResolver
            //Must match token 'version' in ConfigDoc.json
            public string version;

            /// <summary>
            /// Getter-only, so it is written as "configdoc" for every instance and has no setter
            /// for a reader to fill.
            /// </summary>
            [JsonProperty(Order= - 2)]
            // Must match token 'type' in ConfigDoc.json
            public string type { get => "configdoc"; }
            public GenericConfigData(string documentName,
                string version,
                IEnumerable<ConfigEntry<T>> values)
            {
                this.documentName = documentName;
                this.version = version;
                this.values = values;
            }
        
            // Must match token 'values' in ConfigDoc.json
            public IEnumerable<ConfigEntry<T>> values;
        }

        /// <summary>
        /// Property contracts are built once per member type and then reused, so the documentName
        /// and version fields here apply to every object this resolver serializes.
        /// </summary>
        public class ConfigDataContractResolver : DefaultContractResolver
        {
            public string documentName;
            public string version;

            public ConfigDataContractResolver() : base()
            {
            }

            public ConfigDataContractResolver(string documentName, string version) : base()
            {
                this.documentName = documentName;
                this.version = version;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);

                try {
                    // Matches only a member named "dates" of type DateEntry; a differently named
                    // DateEntry member is always written.
                    if (property.PropertyType == typeof(DateEntry) && property.PropertyName == "dates") {
                        // Skip the date entry if it's not specified
                        property.ShouldSerialize = (instance) => {
                            // Looked up as a field by name on the runtime type; if no such field
                            // exists the dates are written unconditionally.
                            var datesField = instance.GetType().GetField("dates");

                            if (datesField == null) {
                                return true;
                            }

                            var dates = datesField.GetValue(instance);
                            if (dates is DateEntry dateEntry) {
                                var hasFrom = !string.IsNullOrEmpty(dateEntry.from);
                                if (hasFrom)
                                {
                                    // Only ISO 8601 date time format is supported so verify that the string format is accurate 
                                    DateTime.TryParse(dateEntry.from, null, DateTimeStyles.RoundtripKind, out var isoDateTime);
                                    // TryParse leaves MinValue when parsing fails, which is what
                                    // this test detects; the outcome is only logged and never
                                    // stops the dates from being written.
                                    if (isoDateTime == DateTime.MinValue) {
                                        Console.WriteLine($"Invalid from date time format. Expecting ISO 8601 standard. Input was '{dateEntry.from}'");
                                    }
                                }
                                
                                var hasTo = !string.IsNullOrEmpty(dateEntry.to);
                                if (hasTo)
                                {
                                    // Only ISO 8601 date time format is supported so verify that the string format is accurate 
                                    DateTime.TryParse(dateEntry.to, null, DateTimeStyles.RoundtripKind, out var isoDateTime);
                                    if (isoDateTime == DateTime.MinValue) {
                                        Console.WriteLine($"Invalid to date time format. Expecting ISO 8601 standard. Input was '{dateEntry.to}'");
                                    }
                                }
                            
                                // With from set and to empty the block is written; with both null
                                // or empty it is left out, so entries without a date range carry
                                // no dates key.
                                return hasFrom || hasTo;
                            }

                            return true;
                        };
                    }
                
                    switch (property.PropertyName)
                    {

                        case "documentName":
                        {
                            // Replaces the contract outright; Writable false and a value provider
                            // that rejects SetValue mean "id" is output-only and is never read
                            // back into documentName.
                            property = new JsonProperty
                            {
                                PropertyName = "id",
                                PropertyType = typeof(string),
                                ValueProvider = new IDValueProvider(documentName, version),
                                ShouldSerialize = instance => true,
                                Readable = true,
                                Writable = false,
                                Order = -3
                            };
                            break;
                        }
                        case "version":
                        {
                            // Hidden because the version is already part of the id value.
                            property.ShouldSerialize = instance => {
                                // version is folded into the id
                                return false;
                            }; 
                            break;
                        } 
                        // Suppressed for any serialized type that exposes members with these
                        // names.
                        case "name":
                        case "hideFlags":
                        {
                            property.ShouldSerialize = instance => false;
                            break;
                        }
                    }

                    return property;
                }
                catch (Exception e) {
                    Console.WriteLine(string.Format("ConfigDataContractResolver caught exception '{0}'", e));
                    // Any failure while building a contract is logged and rethrown as a
                    // JsonSerializationException carrying the original exception text.
                    throw new JsonSerializationException(string.Format("exception on ConfigDataContractResolver: '{0}'", e));
                }
            }
        }

        public class IDValueProvider : IValueProvider
        {
            private string documentName;
            private string version;

            public IDValueProvider(string documentName, string version)
            {
                this.documentName = documentName;
                this.version = version;
            }

            public void SetValue(object target, object value)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Ignores target and returns the same id for every object, built from the values given
            /// to the constructor.
            /// </summary>
            public object GetValue(object target)
            {
                return GetDocumentID(documentName, version);
            }
        }
    }
}
