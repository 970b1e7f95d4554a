/*
 * Describes an item set with its IDs, asset, limit, date, costs, item list, meta text,
 * localization IDs and permission flag, and offers a copy constructor.
 */
using System;
using System.Collections.Generic;
using SharedLogicUtils.Config.Models;

namespace SharedLogicUtils.source.DataTypes
{
    [Serializable]
    public struct ItemSet
    {
        public string itemSetId;
        public string assetId;
        public int limited;
        public DateEntry date;
        public ItemCost costs;
        public List<ItemData> itemSet;
        public string meta;
        public string nameLocId;
        public string descriptionLocId;
        public string permissionsFlag;

        /// <summary>
        /// Builds a new ItemCost, a new list and a new ItemData for each entry through their copy
        /// constructors, and assigns the other fields directly. copy.itemSet must not be null,
        /// since foreach over null throws NullReferenceException.
        /// </summary>
        public ItemSet(ItemSet copy)
        {
            itemSetId = copy.itemSetId;
            assetId = copy.assetId;
            limited = copy.limited;
            date = copy.date;
            costs = new ItemCost(copy.costs);
            itemSet = new List<ItemData>();
            foreach (var itemData in copy.itemSet)
            {
                itemSet.Add(new ItemData(itemData));
            }
            meta = copy.meta;
            nameLocId = copy.nameLocId;
            descriptionLocId = copy.descriptionLocId;
            permissionsFlag = copy.permissionsFlag;
        }
    }
}
