/*
 * Holds one resolved config value, as JSON text or as raw bytes plus a content type, with value
 * equality. DefaultValue("json") only informs serializers; default(ConfigData) still has a null
 * contentType.
 */
using System;
using System.ComponentModel;

namespace SharedLogicUtils.Config.Models
{
    // ReSharper disable once InconsistentNaming
    public struct ConfigData : IEquatable<ConfigData>
    {
        [DefaultValue("json")]
        public string contentType;
        
        public string contentString;
        public byte[] contentBinary;
        public bool isBinary;

        public bool Equals(ConfigData other)
        {
            // Equals on arrays compares references, so identical bytes held in separate arrays are
            // unequal; GetHashCode likewise hashes the array reference.
            return contentType == other.contentType && contentString == other.contentString && isBinary == other.isBinary && Equals(contentBinary, other.contentBinary);
        }

        public override bool Equals(object obj)
        {
            return obj is ConfigData other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ((
                        (contentType != null ? contentType.GetHashCode() : 0) * 397 ^ (contentString != null ? contentString.GetHashCode() : 0)) * 397 ^ 
                        isBinary.GetHashCode()) * 397 ^ (contentBinary != null ? contentBinary.GetHashCode() : 0);
        }
    }
}
