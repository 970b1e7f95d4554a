/*
 * Resolves a client id to an item type and a service guid, then builds an ItemData from them. The
 * lookup tries a currency name first and then a series of compendium documents in a fixed order,
 * and the first match wins. The guid is passed back as an out value alongside the returned type.
 */
using System;
using SharedLogicUtils.Config;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.BattleBox;

namespace SharedLogicUtils.CompendiumLoader
{
    public static class CompendiumLoaderUtils
    {
        public const string CoinPrefix = "cn";
        public const string DeckBoxPrefix = "db";
        public const string SleevePrefix = "cs";
        
        private static ItemData.ItemType GetItemTypeFromClientId(
            this ICompendiumLoader compendiumLoader, 
            string clientId, 
            out string guid
        )
        {
            // Currency ids have no compendium guid, so a match on the currency check returns with
            // the guid still empty.
            guid = String.Empty;
            
            if (
                Enum.TryParse(clientId, out CurrencyType currencyType) && 
                CurrencyConversion.ItemTypeForCurrency.TryGetValue(currencyType, out ItemData.ItemType itemType)
            )
                return itemType;

            // For deck customization ids, the lowercased first two characters pick the type; for
            // example "CS_x" gives "cs", which maps to Sleeve. A matching id with none of the
            // three prefixes falls through to the later document lookups.
            if (compendiumLoader.TryGetGuid(ConfigUtils.DOC_COMPENDIUM_DECK_CUSTOMIZATION, clientId, out guid))
            {
                switch (clientId.ToLower().Substring(0,2))
                {
                    case CoinPrefix: return ItemData.ItemType.Coin;
                    case DeckBoxPrefix: return ItemData.ItemType.DeckBox;
                    case SleevePrefix: return ItemData.ItemType.Sleeve;
                }
            }
            if (compendiumLoader.TryGetGuid(ConfigUtils.DOC_COMPENDIUM_AVATAR, clientId, out guid))
                return ItemData.ItemType.Avatar;
            if (compendiumLoader.TryGetGuid(BattleBoxConfig.DOC_COMPENDIUM, clientId, out guid)) 
                return ItemData.ItemType.BattleBox;
            if (compendiumLoader.TryGetGuid(ConfigUtils.DOC_COMPENDIUM_BOOSTER, clientId, out guid))
                return ItemData.ItemType.Booster;
            if (compendiumLoader.TryGetGuid(ConfigUtils.DOC_COMPENDIUM_CARD, clientId, out guid))
                return ItemData.ItemType.Card;

            // None is returned only when no currency and no document matches the id.
            return ItemData.ItemType.None;
        }

        public static ItemData CreateItemData(this ICompendiumLoader compendiumLoader, string clientId, int amount)
        {
            // The same client id fills clientId, assetId and contentLocId; only serviceId comes
            // from the lookup.
            var itemType = compendiumLoader.GetItemTypeFromClientId(clientId, out var guid);
            return new ItemData()
            {
                itemType = itemType,
                clientId = clientId,
                serviceId = guid,
                assetId = clientId,
                contentLocId = clientId,
                amount = amount,
            };
        }
    }
}
