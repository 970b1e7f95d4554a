/*
 * Merges count dictionaries from seed decks, boosters and one specific-cards map into a single new
 * string-keyed dictionary that sums counts per key. None of the inputs is modified.
 */
using System.Collections.Generic;

namespace SharedLogicUtils.source.BuildAndBattle
{
    public static class BnbUtils
    {
        public static Dictionary<string, int> MergeDictionaries(IEnumerable<IReadOnlyDictionary<string, int>> seedDeck, 
            IEnumerable<IReadOnlyDictionary<string, int>> boosters,
            IReadOnlyDictionary<string, int> specificCards) 
        {
            var inputDictionaries = new List<IReadOnlyDictionary<string, int>>();
            inputDictionaries.AddRange(seedDeck);
            inputDictionaries.AddRange(boosters);
            inputDictionaries.Add(specificCards);
            
            var outputDictionary = new Dictionary<string, int>();
            foreach(var dict in inputDictionaries)
            {
                foreach(var kvp in dict)
                {
                    // A key found in several sources gets the sum of their counts; for example, 2
                    // from a seed deck plus 1 from a booster gives 3. A null argument or a null
                    // dictionary inside a sequence makes the merge throw.
                    if(!outputDictionary.ContainsKey(kvp.Key))
                    {
                        outputDictionary.Add(kvp.Key, kvp.Value);
                    }
                    else
                    {
                        outputDictionary[kvp.Key] += kvp.Value;
                    }
                }
            }

            return outputDictionary;
        }
    }
}
