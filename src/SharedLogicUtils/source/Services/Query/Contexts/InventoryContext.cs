using System;
using System.Collections.Generic;
using SharedLogicUtils.source.Attributes;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class InventoryContext : RainierContext
    {
        public const string SETUP_REPAIR_ITEM_GUIDS = "inventory-setup-repair-item-guids";
        public const string SETUP_CONVERT_SOFTCURRENCY = "inventory-setup-convert-softcurrency";

        /// <summary>
        /// pass in a Dictionary<string, int> of item guids and amounts
        /// </summary>
        [DefaultValueObject(typeof(Dictionary<string, int>))]
        public Dictionary<string, int> itemsToRepair = new Dictionary<string, int>();

        /**
        * Empty constructor needed for object serialization.
        */
        public InventoryContext() : base() {}

        public InventoryContext(String query) : base(query, RainierContext.RainierContextType.INVENTORY) {}
    }
}
