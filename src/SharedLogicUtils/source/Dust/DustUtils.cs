/*
 * For each requested item id, works out how many owned copies exceed the item's ownership cap and
 * how much soft currency they convert into. Cards take their cap and dust value from the per-card
 * dust entries. Other items found in the item compendium use the shared dust value type unless
 * they are listed as ignored. Owned counts are looked up by the item's GUID string. Results are
 * keyed case-insensitively, so a repeated id is processed once.
 */
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Dust;
using SharedLogicUtils.source.Services.Query.Responses;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CurrencyType = SharedLogicUtils.source.DataTypes.CurrencyType;
using DustResult = SharedLogicUtils.source.Services.Query.Responses.DustResult;

namespace SharedLogicUtils.source.Dust
{
    public static class DustUtils
    { 
        public static Dictionary<string, DustResult> ConvertItemsToTraderCurrency(List<string> itemsToDust, RainierCompendium.Compendium cardCompendium, RainierCompendium.Compendium itemCompendium, ConcurrentDictionary<string, DustEntry> dustEntries, DustValueType dustValueType, Dictionary<string, int> ownedItems)
        {
            // Every input is required; a null one throws NullReferenceException with a message
            // naming it.
            if (itemsToDust == null) throw new NullReferenceException("missing items to dust");
            if (cardCompendium == null) throw new NullReferenceException("missing card compendium");
            if (itemCompendium == null) throw new NullReferenceException("missing items compendium");
            if (dustEntries == null) throw new NullReferenceException("missing dust entries");
            if (dustValueType == null) throw new NullReferenceException("missing dust value type");
            if (ownedItems == null) throw new NullReferenceException("missing owned items");

            Dictionary<string, DustResult> dustResults = new Dictionary<string, DustResult>(StringComparer.OrdinalIgnoreCase);

            // go through sell request items
            foreach (string itemCardID in itemsToDust)
            {
                string lowerId = itemCardID.ToLower();
                // Because the result map ignores case, an id that differs only in case from an
                // earlier one is skipped here.
                if (dustResults.ContainsKey(lowerId))
                    continue;

                // Setup default dust result
                DustResult newResult = new DustResult() { clientId = lowerId };

                newResult.clientId = lowerId;
                newResult.currencyRewarded = 0;
                newResult.howManyTurnedToDust = 0;
                newResult.currencyType = CurrencyType.SpiritSoft;
                newResult.maximumOwnedItems = 0;
                newResult.currentOwned = 0;

                // Default to unlimited, no value given
                int maxCards = -1;
                int dustValue = 0;
                int howManyOwned = 0;
                bool notACard = false;

                // get number owned
                bool isCard = cardCompendium.TryGetGuid(lowerId, out string guid);
                if (!isCard)
                {
                    notACard = itemCompendium.TryGetGuid(lowerId, out guid);
                }

                // Parsing and reformatting puts the GUID in the standard lower-case hyphenated
                // form for the owned-items lookup. A missing or unparsable GUID leaves the owned
                // count at 0.
                if (Guid.TryParse(guid, out Guid itemGuid))
                {
                    string itemGuidString = itemGuid.ToString();
                    ownedItems.TryGetValue(itemGuidString, out howManyOwned);
                }

                if (isCard) // override with cards
                {
                    if (dustEntries.TryGetValue(lowerId, out DustEntry cardDustEntry))
                    {
                        maxCards = cardDustEntry.maxCards;
                        dustValue = cardDustEntry.dustValue;
                    }
                    else
                    {
                        newResult.errorMessage = "Item (" + lowerId + ") is a card (" + guid + ") but could not get dust entry. Config file dust-table_0.1.json is likely stale";
                    }
                }
                else if (notACard)
                {
                    // A null ignoredItems list ignores nothing. Ignored items keep the -1 cap and
                    // so are never dusted.
                    if (dustValueType.ignoredItems?.Contains(lowerId) != true)
                    {
                        maxCards = dustValueType.max;
                        dustValue = dustValueType.dustValue;
                    }
                }

                // Example: cap 3, 5 owned and dust value 10 give 2 dusted, 20 currency and 3 left
                // owned.
                if (maxCards >= 0 && howManyOwned > maxCards)
                {
                    int amountToDust = howManyOwned - maxCards;
                    int dustGainAmount = dustValue * amountToDust;

                    newResult.clientId = lowerId;
                    newResult.currencyRewarded = dustGainAmount;
                    newResult.howManyTurnedToDust = amountToDust;
                    newResult.currencyType = CurrencyType.SpiritSoft;
                    newResult.maximumOwnedItems = maxCards;
                    newResult.currentOwned = howManyOwned - amountToDust;
                }
                else
                {
                    newResult.maximumOwnedItems = maxCards;
                    newResult.currentOwned = howManyOwned;
                }

                // The result is keyed by the id as given, not the lower-cased one, while clientId
                // holds the lower-cased form.
                dustResults.Add(itemCardID, newResult);
            }
            return dustResults;
        }
    }
}
