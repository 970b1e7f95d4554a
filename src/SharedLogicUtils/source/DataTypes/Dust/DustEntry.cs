/*
 * Plain value holders for dust: a value with a card cap, and a config-backed type that also lists
 * ignored items and can be copied.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.Dust
{
   public class DustEntry
    {
        public int dustValue;
        public int maxCards;
    }


    [Serializable]
    public class DustValueType
    {
        public const string CONFIG_ID = "dust-value-type_0.0";
        public const string CONFIG_KEY = "item";
        
        public int dustValue;
        public int max;
        
        public List<string> ignoredItems = new List<string>();
        public DustValueType()
        {
        }

        /// <summary>
        /// The ignored items are copied into this instance's own list, so later changes to either
        /// list do not affect the other.
        /// </summary>
        public DustValueType(DustValueType copy)
        {
            dustValue = copy.dustValue;
            max = copy.max;
            ignoredItems.AddRange(copy.ignoredItems);
        }
        
        /// <summary>
        /// Replaces ignoredItems with the copy's entries.
        /// </summary>
        public void CopyFrom(DustValueType copy)
        {
            dustValue = copy.dustValue;
            max = copy.max;
            // Without Clear, AddRange would append. For example, a list [a] copied from [b] would
            // become [a, b] instead of [b].
            ignoredItems.Clear();
            ignoredItems.AddRange(copy.ignoredItems);
        }
    }
}
