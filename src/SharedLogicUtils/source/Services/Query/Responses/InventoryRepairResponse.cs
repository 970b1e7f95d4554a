/*
 * Response for inventory repair that maps item guids to counts, split into remapped and failed
 * items.
 */
using System.Collections.Generic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class InventoryRepairResponse : RainierResponse
    {
        public Dictionary<string, int> remappedItems = new Dictionary<string, int>();
        public Dictionary<string, int> failedItems = new Dictionary<string, int>();

        /// <summary>
        /// Adds count to any total already held for the guid, so repeated calls add up: ("g",2)
        /// then ("g",3) leaves 5. A null or empty guid is ignored.
        /// </summary>
        public void AddOrUpdateRemappedItem(string guid, int count)
        {
            if (string.IsNullOrEmpty(guid))
                return;
            
            if (remappedItems.TryGetValue(guid, out var previousCount))
            {
                remappedItems[guid] = previousCount + count;
            }
            else
            {
                remappedItems.Add(guid, count);
            }
        }
    }
}
