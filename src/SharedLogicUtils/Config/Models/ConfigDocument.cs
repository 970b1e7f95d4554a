/*
 * Holds one configuration document as a map from keys to ConfigData and reads entries out as raw
 * strings, raw bytes or typed objects. The typed read branches on the entry's binary flag. Binary
 * content is deserialized by BinaryFormatter, with a binder that limits it to the requested type
 * and the types reachable from it. Text content is parsed as JSON in several accepted shapes. The
 * failures it catches are reported through an optional callback rather than thrown. Equality
 * compares id, revision and every entry, and the upload structs at the end define their own
 * field-by-field equality.
 */
using SharedLogicUtils.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLogicUtils.DataTypes;
using Newtonsoft.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;

namespace SharedLogicUtils.Config.Models
{
    public struct ConfigDocument : IEquatable<ConfigDocument>
    {
        public string id;
        public string revision;
        public Dictionary<string, ConfigData> keys;

        /// <summary>
        /// Returns the entry's contentString whether or not the entry is binary; a miss is logged
        /// to the console and yields false with value null.
        /// </summary>
        public bool TryGetValue(string key, out string value)
        {
            value = null;
            if (keys == null)
            {
                Console.WriteLine($"failed to get key '{key}' because no keys exist in the document.");
                return false;
            }

            if (!keys.TryGetValue(key, out var data))
            {
                Console.WriteLine($"failed to get key '{key}' because it doesn't exist in the document.");
                return false;
            }

            value = data.contentString;
            return true;
        }

        /// <summary>
        /// Unlike TryGetValue, this refuses non-binary entries; a binary entry whose contentBinary
        /// is null still returns true, with null bytes.
        /// </summary>
        public bool TryGetBytes(string key, out byte[] bytes)
        {
            bytes = null;
            if (keys == null)
            {
                Console.WriteLine($"failed to get key '{key}' because no keys exist in the document.");
                return false;
            }

            if (!keys.TryGetValue(key, out var data))
            {
                Console.WriteLine($"failed to get key '{key}' because it doesn't exist in the document.");
                return false;
            }

            if (!data.isBinary)
            {
                Console.WriteLine("not a binary config doc");
                return false;
            }

            bytes = data.contentBinary;
            return true;
        }

        /// <summary>
        /// Every failure path leaves value null and returns false; errors reach only onError, so
        /// without a callback a failure shows only as the false return.
        /// </summary>
        public bool TryGetValue<T>(string key, out T value, Action<ErrorResponse> onError = null) where T : class
        {
            value = null;
            if (keys == null)
            {
                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_KEY_NOT_FOUND,
                    $"failed to get key '{key}' because no keys exist in the document '{id}'."));
                return false;
            }

            if (!keys.TryGetValue(key, out var data))
            {
                Console.WriteLine();
                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_KEY_NOT_FOUND,
                    $"failed to get key '{key}' because it doesn't exist in the document '{id}'.\nAvailable keys: {string.Join(", ", keys.Keys)}"));
                return false;
            }

            if (data.isBinary)
            {
                // BinaryFormatter requires the target type to be serializable, so T is checked
                // before any bytes are read.
                if (!typeof(T).IsSerializable)
                {
                    onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_SERIALIZATION,
                        $"failed to get key '{key}' because it is binary but not serializable."));
                    return false;
                }

                if (data.contentBinary == null)
                {
                    onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_NO_DATA,
                        $"failed to get key '{key}' because there is no binary content."));
                    return false;
                }

                // The binder is built on each call from typeof(T). A payload that names any type
                // outside that set makes Deserialize throw a SerializationException, which is
                // caught below.
                BinaryFormatter bf = new BinaryFormatter { Binder = new ExpectedTypesBinder(typeof(T)) };
                try
                {
                    using (var ms = new MemoryStream(data.contentBinary))
                    {
                        // An InvalidCastException here means the bytes held an allowed type other
                        // than T, such as one of T's field types at the root.
                        value = (T)bf.Deserialize(ms);
                    }
                }
                catch (Exception e) when (e is SerializationException || e is InvalidCastException)
                {
                    onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_SERIALIZATION,
                        $"failed to deserialize key '{key}' into type '{typeof(T)}' \n{e.Message}"));
                    return false;
                }

                return true;
            }

            try
            {
                // JObject.Parse throws JsonReaderException when the text is not an object, for
                // example a top-level array, which sends control to the array fallback below.
                var jsonObject = JObject.Parse(data.contentString);

                // The shapes are tried in order. A string under the key is parsed again as JSON:
                // with key "k", {"k":"{\"a\":1}"} yields T from {"a":1}. An array under the key is
                // used directly, and anything else deserializes the whole object.
                if (jsonObject.ContainsKey(key) && jsonObject[key].Type == JTokenType.String)
                {
                    //this is the neat shortcut aka string value
                    value = DeserializeJsonObject<T>(jsonObject[key].Value<string>());
                }
                //some data types used to store data without the outer key so we need to still try and support that
                else if (jsonObject.ContainsKey(key) && jsonObject[key].Type == JTokenType.Array)
                {
                    value = DeserializeJsonObject<T>(jsonObject[key].ToString());
                }
                else
                {
                    // Here the key maps to an object or is absent, so the outer wrapper stays and
                    // T must match the whole document's shape.
                    value = DeserializeJsonObject<T>(data.contentString);

                }

                return true;
            }
            catch (JsonReaderException e)
            {
                // Top-level arrays land here. A non-empty array is deserialized whole as T, while
                // "[]" or text that is not JSON falls through to the error callback with the
                // original parse message.
                try
                {
                    var array = JArray.Parse(data.contentString);
                    if (array.HasValues)
                    {
                        value = DeserializeJsonObject<T>(data.contentString);
                        return true;
                    }
                }
                catch (JsonException)
                {
                }

                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_SERIALIZATION,
                    $"failed to deserialize value '{data.contentString}' into type '{typeof(T)}' \n{e.Message}"));
            }
            catch (JsonSerializationException e)
            {
                // Raised when the JSON is well-formed but does not fit T; other exception types
                // are not caught here.
                onError?.Invoke(ErrorResponseUtils.GetErrorResponse(ErrorResponseUtils.ERROR_CONFIG_SERIALIZATION,
                    $"failed to deserialize value '{data.contentString}' into type '{typeof(T)}' \n{e.Message}"));
            }

            return false;
        }

        /// <summary>
        /// Entries are matched by key lookup, so dictionary order does not matter. Null keys on
        /// both sides count as equal, and null on one side only counts as unequal.
        /// </summary>
        public bool Equals(ConfigDocument other)
        {
            if (id != other.id || revision != other.revision)
            {
                return false;
            }

            if (keys == null && other.keys != null ||
                keys != null && other.keys == null)
                return false;

            if (keys != null &&
                other.keys != null)
            {
                if (keys.Count != other.keys.Count)
                {
                    return false;
                }

                foreach (string key in keys.Keys)
                {
                    if (!other.keys.TryGetValue(key, out var otherData) || !keys[key].Equals(otherData))
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        public override bool Equals(object obj)
        {
            if (obj is ConfigDocument other)
            {
                return Equals(other);
            }
            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (id != null ? id.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (revision != null ? revision.GetHashCode() : 0);
                // Only the key count enters the hash, so documents that differ only in entry
                // values share a hash code yet still compare unequal.
                hashCode = (hashCode*397) ^ (keys != null ? keys.Count : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Builds a document with one entry whose contentString is data as JSON; with key "k" and
        /// data {x=1}, the entry holds {"x":1}. The revision is left null.
        /// </summary>
        public static ConfigDocument CreateConfigDocument(string id, string key, object data)
        {
            return new ConfigDocument()
            {
                id = id, keys = new Dictionary<string, ConfigData>()
                {
                    {key, new ConfigData() {contentString = JsonConvert.SerializeObject(data)}}
                },
            };
        }

        /// <summary>
        /// With TypeNameHandling.None the serializer does not use type names in the JSON to choose
        /// types, so text can only produce T and the types its members declare.
        /// </summary>
        private static JsonSerializerSettings customDeserializerSettings = new JsonSerializerSettings()
        {
            TypeNameHandling = TypeNameHandling.None
        };

        private T DeserializeJsonObject<T>(string jsonContent)
        {
            return JsonConvert.DeserializeObject<T>(jsonContent, customDeserializerSettings);
        }

        /// <summary>
        /// Lets binary content name only the requested type, the types its fields hold, and the
        /// generic collection helpers (comparers, key-value pairs) over those types, so the bytes
        /// cannot create any other object.
        /// </summary>
        private sealed class ExpectedTypesBinder : SerializationBinder
        {
            private readonly HashSet<Type> expectedTypes = new HashSet<Type>();

            public ExpectedTypesBinder(Type type)
            {
                AddExpectedType(type);
            }

            /// <summary>
            /// Walks T recursively through array element types, generic arguments and every
            /// instance field type, public or not. Add returns false for a type already seen, which
            /// stops the walk and ends cycles such as a class holding a field of its own type.
            /// </summary>
            private void AddExpectedType(Type type)
            {
                if (type == null || !expectedTypes.Add(type))
                    return;

                AddExpectedType(type.GetElementType());
                foreach (Type argument in type.GetGenericArguments())
                    AddExpectedType(argument);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    AddExpectedType(field.FieldType);
            }

            /// <summary>
            /// A name that does not resolve to a type, or resolves to one neither in the set nor an
            /// allowed generic collection helper, throws SerializationException, and the caller
            /// reports it as a deserialization error.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType($"{typeName}, {assemblyName}");
                bool isCollectionHelper = type != null && type.IsGenericType && type.Namespace == "System.Collections.Generic" &&
                                          type.GetGenericArguments().All(expectedTypes.Contains);
                if (type == null || !expectedTypes.Contains(type) && !isCollectionHelper)
                    throw new SerializationException($"type '{typeName}' is not expected in this content");
                return type;
            }
        }
    }

#region Structs for uploading a document of data

    [Serializable]
    public struct DateEntry
    {
        public string from;
        public string to;

        public override bool Equals(object obj)
        {
            if (!(obj is DateEntry de))
            {
                return false;
            }

            return from == de.from &&
                   to == de.to;
        }
    }

    /// <summary>
    /// Data being uploaded generally has a document id, a type, and the values that will be set in that document.
    /// The values have a key name, an object to set that key, and an optional date range encoded as a string for when
    /// the data is valid or not This optional date range is used for lookup. Need to use a string for dates because the
    /// json cannot represent nonexistent time ranges which are valid if one of the dates in the range is an empty
    /// string, meaning it is unbounded.
    /// </summary>
    public struct UploadDocument
    {
        public string id;
        public string type;
        public UploadDocumentEntry[] values;

        /// <summary>
        /// Entries are compared pairwise by position, so the same entries in another order make the
        /// documents unequal; a null values array equals only another null array.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is UploadDocument ud))
            {
                return false;
            }

            if (values == null && ud.values != null)
            {
                return false;
            }

            if (values != null && ud.values == null)
            {
                return false;
            }

            if (values != null && ud.values != null)
            {
                if (values.Length != ud.values.Length)
                {
                    return false;
                }

                for (int i = 0; i < values.Length; i++)
                {
                    UploadDocumentEntry entry1 = values[i];
                    UploadDocumentEntry entry2 = ud.values[i];
                    if (!entry1.Equals(entry2))
                    {
                        return false;
                    }
                }
            }


            return id == ud.id && type == ud.type;
        }
    }

    public struct UploadDocumentEntry
    {
        public DateEntry dates;
        public string keyName;
        public Dictionary<string, System.Object> content;
        public byte[] contentBinary;
        public bool isBinary;
        public string contentType;

        public override bool Equals(object obj)
        {
            if (!(obj is UploadDocumentEntry ude))
            {
                return false;
            }

            // Byte arrays are compared element by element, so two separate arrays holding the same
            // bytes count as equal.
            if (contentBinary == null && ude.contentBinary != null)
            {
                return false;
            }

            if (contentBinary != null && ude.contentBinary == null)
            {
                return false;
            }

            if (contentBinary != null && ude.contentBinary != null)
            {
                if (contentBinary.Length != ude.contentBinary.Length)
                {
                    return false;
                }

                for (int i = 0; i < contentBinary.Length; i++)
                {
                    if (contentBinary[i] != ude.contentBinary[i])
                    {
                        return false;
                    }
                }
            }

            // Content maps are converted to JSON tokens and deep-compared, so two separate
            // dictionaries each holding {"a":1} are equal.
            return (content == null ? ude.content == null : ude.content != null && JToken.DeepEquals(JToken.FromObject(content), JToken.FromObject(ude.content))) &&
                   isBinary == ude.isBinary &&
                   contentType == ude.contentType &&
                   keyName == ude.keyName &&
                   dates.Equals(ude.dates);
        }
    }

#endregion
}
