/*
 * A three-part version number kept in a private uint array and serialized through it, ordered by
 * major, then minor, then patch. TryGetBestSupportedVersion sorts a set of versions by this
 * ordering and binary-searches it for the nearest version at or below a given one.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.DataTypes
{
    [Serializable]
    public class SemVer : IComparer<SemVer>, IComparable<SemVer>
    {
        [JsonProperty]
        private readonly uint[] ver;

        [JsonIgnore]
        public uint Major => ver[0];
        
        [JsonIgnore]
        public uint Minor => ver[1];
        
        [JsonIgnore]
        public uint Patch => ver[2];
        
        // For json serialization.
        private SemVer() {}

        public SemVer(uint major, uint minor, uint patch)
        {
            ver = new[]
            {
                major,
                minor,
                patch
            };
        }

        /// <summary>
        /// Compares each part numerically, so 1.10.0 sorts after 1.9.5. Both arguments must be
        /// non-null.
        /// </summary>
        public int Compare(SemVer x, SemVer y)
        {
            var majorComparison = x.Major.CompareTo(y.Major);
            if (majorComparison != 0)
                return majorComparison;
            var minorComparison = x.Minor.CompareTo(y.Minor);
            return minorComparison != 0 ? 
                minorComparison : 
                x.Patch.CompareTo(y.Patch);
        }

        public int CompareTo(SemVer other)
        {
            return Compare(this, other);
        }

        public override string ToString()
        {
            return $"{Major}.{Minor}.{Patch}";
        }
        
        public static bool TryGetBestSupportedVersion(IReadOnlyCollection<SemVer> supportedVers, SemVer currentVer, out SemVer bestSupportedVer)
        {
            currentVer = currentVer ?? new SemVer(0, 0, 0);
            if (supportedVers == null)
                throw new ArgumentNullException(nameof(supportedVers));
            var numSupportedVersions = supportedVers.Count;
            if (numSupportedVersions == 0)
                throw new ArgumentOutOfRangeException(nameof(supportedVers));

            // Create sorted list of supported versions.
            var sortedSupportedVersions = new List<SemVer>
            {
                Capacity = numSupportedVersions
            };
            sortedSupportedVersions.AddRange(supportedVers);
            sortedSupportedVersions.Sort();

            // BinarySearch returns the index of an equal version, or the bitwise complement of the
            // index where it would be inserted.
            var result = sortedSupportedVersions.BinarySearch(currentVer);
            if (result >= 0)
            {
                bestSupportedVer = sortedSupportedVersions[result];
                return true;
            }
            
            // Without an exact match, the version just below the insertion point is picked, or the
            // lowest if none is lower. With 1.0.0, 2.0.0 and 3.0.0: 2.5.0 gives ~2 and picks
            // 2.0.0, 0.5.0 gives ~0 and picks 1.0.0, and 4.0.0 gives ~3 and picks 3.0.0. All of
            // these return false.
            var complement = ~result; 
            bestSupportedVer = sortedSupportedVersions[complement == 0 ? complement : complement - 1];
            return false;
        }
    }
}
