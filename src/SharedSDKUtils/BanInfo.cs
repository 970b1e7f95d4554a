/*
 * Pairs a match format with a set of banned identifiers and gives them value equality, so two
 * instances with the same format and the same set members compare equal whatever the set order.
 * The set is written and read as a plain JSON string array through CustomHashSetStringConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using SharedSDKUtils;

namespace SharedSDKUtils
{
    [Serializable]
    public class BanInfo : IEquatable<BanInfo>
    {
        [JsonProperty]
        [DefaultValue(MatchFormatType.Standard)]
        public MatchFormatType format;

        [JsonConverter(typeof(CustomHashSetStringConverter))]
        public HashSet<string> banList { get; set; }

        public bool Equals(BanInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Two null sets are equal, but a null set never equals a non-null one.
            if (banList == null || other.banList == null)
                return banList == other.banList && format == other.format;

            if (banList.Count != other.banList.Count)
                return false;

            foreach (var ban in banList)
            {
                if (!other.banList.Contains(ban))
                    return false;
            }
            
            return format == other.format;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((BanInfo) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes only the format and the set size, which stays consistent with Equals
                // because equal instances share both; every instance with the same format and
                // three bans gets the same hash.
                return ((int)format * 397) ^ (banList != null ? banList.Count : 0);
            }
        }
    }
}
