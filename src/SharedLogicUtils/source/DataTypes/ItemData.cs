using System;

namespace SharedLogicUtils.source.DataTypes
{
    /// <summary>
    /// One granted or offered item: its type, its ids in the client and in the services, and how
    /// many.
    /// </summary>
    [Serializable]
    public class ItemData
    {
        public enum ItemType
        {
            None,
            Currency,
            Coin,
            DeckBox,
            Sleeve,
            Avatar,
            BattleBox,
            Booster,
            Card,
        }

        public ItemType itemType;
        public string clientId;
        public string serviceId;
        public string assetId;
        public string contentLocId;
        public int amount;

        public ItemData() { }

        public ItemData(ItemData copy)
        {
            itemType = copy.itemType;
            clientId = copy.clientId;
            serviceId = copy.serviceId;
            assetId = copy.assetId;
            contentLocId = copy.contentLocId;
            amount = copy.amount;
        }
    }
}
