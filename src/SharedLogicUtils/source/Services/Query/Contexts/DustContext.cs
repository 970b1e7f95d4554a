/*
 * Query context of the DUST type that carries item IDs for the setup and dusting queries named by
 * its four constants, which come in a setup and versioned pair for single and all items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class DustContext : RainierContext
    {
        public const string SETUP_DUST_ITEMS = "dust-setup-dust-items";
        public const string DUST_ITEMS_V_0_1 = "dust-items-v-0-1";
        
        public const string SETUP_DUST_ALL_ITEMS = "dust-setup-dust-all-items";
        public const string DUST_ALL_ITEMS_V_0_1 = "dust-all-items-v-0-1";
        
        /// <summary>
        /// Stays null until set, so an empty list and no list are different states.
        /// </summary>
        [DefaultValue(null)]
        public List<string> itemIds;
        
        /// <summary>
        /// Builds a new empty list on each call, so no two callers share one instance.
        /// </summary>
        private static List<string> DefaultListString()
        {
            return new List<string>();
        }

        /**
        * Empty constructor needed for object serialization.
        */
        public DustContext() : base() {}

        public DustContext(String query) : base(query, RainierContext.RainierContextType.DUST) {}
    }
}
