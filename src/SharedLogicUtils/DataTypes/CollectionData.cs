/*
 * Holds one collection's metadata and its card counts, keyed by item key, and can repair entries
 * whose keys did not resolve. TryRepairingCollectionData looks up each missing key in the mismatch
 * loader to get a compendium GUID. It maps that GUID to a canonical key through the compendium and
 * merges the count into items. It then reports which old keys were remapped and which were not.
 * IsDeckCollection classifies the collection by the start of its metadata string, and ToString
 * renders every field for logging.
 */
using System;
using System.Net.Http.Headers;
using System.Text;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using SharedLogicUtils.CompendiumLoader;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.DataTypes
{
    /// <summary>
    /// Metadata about a Collection as well as all card items in a collection.
    /// </summary>
    public struct CollectionData
    {
        public string id;
        public string name;
        public string metadata;
        public string serverAuthoritativeMetadata;
        /// <summary>
        /// Because CollectionData is a struct, copies share this same dictionary reference, so a
        /// repair made through any copy changes the counts seen by all of them.
        /// </summary>
        public ConcurrentDictionary<string, int> items;
        public long version;


        /// <summary>
        /// Returns true when every missing key was remapped, or when there was nothing to repair;
        /// with either loader null, all keys go to failures and items is left untouched.
        /// </summary>
        public bool TryRepairingCollectionData(
            Dictionary<string, int> missingItems, 
            ICompendiumLoader compendium, 
            ICompendiumMismatchLoader compendiumMismatches,
            out List<string> failures,
            out Dictionary<string, string> successes)
        {
            successes = new Dictionary<string, string>();
            if (missingItems == null || missingItems.Count == 0)
            {
                failures = new List<string>();
                return true;
            }

            if (compendium == null || compendiumMismatches == null)
            {
                failures = missingItems.Keys.ToList();
                return false;
            }

            // For each missing item in collection, attempt to resolve it
            failures = new List<string>();
            foreach (var invalidItem in missingItems)
            {
                if (compendiumMismatches.TryGetValue(invalidItem.Key, out CompendiumMismatchItem itemMismatchData) &&
                    compendium.TryGetKey(itemMismatchData.compendiumGuid, out string canonicalItemKey))
                {
                    // Counts add rather than replace: an existing count of 2 plus a missing count
                    // of 3 gives 5, and two missing keys resolving to the same canonical key also
                    // accumulate.
                    items.AddOrUpdate(canonicalItemKey, invalidItem.Value, (_, itemCount) => itemCount + invalidItem.Value);
                    // Keys of missingItems come from a Dictionary and are unique, so this Add
                    // cannot meet a duplicate key.
                    successes.Add(invalidItem.Key, canonicalItemKey);
                    continue;
                }
                        
                failures.Add(invalidItem.Key);
            }

            return failures.Count == 0;
        }

        public bool IsDeckCollection()
        {
            if (string.IsNullOrEmpty(metadata))
            {
                return false;
            }
            
            // Ordinal, case-sensitive prefix test: "deckA" matches, while "Deck" and "mydeck" do
            // not.
            return metadata.IndexOf("deck", StringComparison.Ordinal) == 0;
        }

        public override string ToString()
        {
            // The header goes into the constructor without a newline, so the first AppendLine
            // continues it on the same line as "CollectionData:id: '...'".
            var builder = new StringBuilder("CollectionData:");
            builder.AppendLine($"id: '{id}'");
            builder.AppendLine($"name: '{name}'");
            builder.AppendLine($"metadata: '{metadata}'");
            builder.AppendLine($"serverAuthoritativeMetadata: '{serverAuthoritativeMetadata}'");
            builder.AppendLine($"items:");
            if (items != null)
            {
                foreach (var item in items)
                {
                    builder.AppendLine($"\t{item.Key}: {item.Value}");
                }
            }
            builder.AppendLine($"version: '{version}'");

            return builder.ToString();
        }
    }
}
