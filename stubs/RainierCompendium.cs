// Stand-in for the product's RainierCompendium assembly: a compendium is a table from item keys
// to the guids the services store them under.
using System.Collections.Generic;

namespace RainierCompendium
{
    public class Compendium
    {
        private readonly Dictionary<string, string> guidsByKey;

        public Compendium(IDictionary<string, string> guidsByKey)
        {
            this.guidsByKey = new Dictionary<string, string>(guidsByKey);
        }

        public bool TryGetGuid(string key, out string guid)
        {
            guid = null;
            return key != null && guidsByKey.TryGetValue(key, out guid);
        }
    }
}
