/*
 * Maps versions to values in a SortedDictionary ordered by SemVer's comparison, and looks up the
 * value for the best supported version of a requested one.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes
{
    public class SemVerDictionary<T>
    {
        protected readonly SortedDictionary<SemVer, T> versions = new SortedDictionary<SemVer, T>();

        /// <summary>
        /// Throws on a null version or one already registered, and returns this so calls can be
        /// chained.
        /// </summary>
        public SemVerDictionary<T> RegisterVersion(SemVer ver, T element)
        {
            if (ver == null)
                throw new ArgumentNullException(nameof(ver));
            if (versions.ContainsKey(ver))
                throw new InvalidOperationException($"SemVerDictionary already contains an element for version {ver}");
            versions.Add(ver, element);
            return this;    // Allow chaining.
        }

        public bool TryGetVersion(SemVer currentVer, out T bestSupportedElement, out SemVer bestSupportedVer)
        {
            if (versions.Count == 0)
                throw new InvalidOperationException("SemVerDictionary.GetBest has been called but it is empty (no supported versions)");

            // The chosen version is always one of the keys, so the indexer cannot miss. The result
            // is true only on an exact match.
            var result = SemVer.TryGetBestSupportedVersion(versions.Keys, currentVer, out var bestVer);
            bestSupportedVer = bestVer;
            bestSupportedElement = versions[bestSupportedVer];
            return result;
        }
    }
}
