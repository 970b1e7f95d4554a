/*
 * Tests item typing, collection repair, dust conversion, inventory and error helpers, and shop
 * data, all over in-memory compendium tables. TableCompendiumLoader answers key-to-guid and
 * guid-to-key lookups from fixed dictionaries. TableMismatchLoader maps stale guids to corrected
 * ones. CollectionRepairMovesMismatchedItemsToCanonicalKeys uses both together: the mismatch table
 * turns a stale guid into a known guid, and the loader turns that guid back into a key. Members
 * these tests do not need throw NotSupportedException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Platform.Sdk.Models.Inventory;
using RainierCompendium;
using SharedLogicUtils.CompendiumLoader;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.BattleBox;
using SharedLogicUtils.source.DataTypes.Dust;
using SharedLogicUtils.source.Dust;
using SharedLogicUtils.Utils;
using Xunit;

namespace SharedLogicUtils.Tests
{
    /// <summary>
    /// A caller's compendium loader over fixed tables: compendium name to (key, guid) pairs.
    /// </summary>
    internal class TableCompendiumLoader : ICompendiumLoader
    {
        /// <summary>
        /// Outer key is the compendium name; inner dictionary maps item key to guid.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> compendiums;

        public TableCompendiumLoader(Dictionary<string, Dictionary<string, string>> compendiums) => this.compendiums = compendiums;

        public bool isLoaded => true;
        public Task<bool> LoadCompendiums(bool forceUpdate, Action<ErrorResponse> onError) => Task.FromResult(true);
        /// <summary>
        /// Searches the compendiums in enumeration order and uses the first one that holds the key.
        /// If none does, it looks in a compendium named "", which fails unless such a table exists.
        /// </summary>
        public bool TryGetGuid(string key, out string guid) => TryGetGuid(compendiums.Keys.FirstOrDefault(n => compendiums[n].ContainsKey(key)) ?? "", key, out guid);
        public bool TryGetGuid(string compendiumName, string key, out string guid)
        {
            guid = null;
            return compendiums.TryGetValue(compendiumName, out var table) && table.TryGetValue(key, out guid);
        }
        public bool TryGetKey(string guid, out string key)
        {
            // Reverse lookup across every table. When no guid matches, FirstOrDefault yields a
            // default pair with a null Key, so the method returns false.
            key = compendiums.Values.SelectMany(t => t).FirstOrDefault(kv => kv.Value == guid).Key;
            return key != null;
        }
        /// <summary>
        /// The lookups below are unsupported here and throw if called.
        /// </summary>
        public bool TryGetKey(string compendiumName, string guid, out string key) => throw new NotSupportedException();
        public bool TryGetCompendium(string compendiumName, out Compendium compendium) => throw new NotSupportedException();
        public Dictionary<string, string> ToClientServiceDictionary(string compendiumName) => throw new NotSupportedException();
        public Compendium ToSingleCompendium() => throw new NotSupportedException();
    }

    /// <summary>
    /// Resolves a stale guid to its mismatch entry from a fixed table. Loading completes at once.
    /// </summary>
    internal class TableMismatchLoader : ICompendiumMismatchLoader
    {
        private readonly Dictionary<string, CompendiumMismatchItem> mismatches;

        public TableMismatchLoader(Dictionary<string, CompendiumMismatchItem> mismatches) => this.mismatches = mismatches;

        public Task LoadMismatchDictionaryIfNecessary() => Task.CompletedTask;
        public bool TryGetValue(string badGuid, out CompendiumMismatchItem item) => mismatches.TryGetValue(badGuid, out item);
    }

    public class ItemTests
    {
        private const string BoxGuid = "0f8fad5b-d9cb-469f-a165-70867728950e";
        private const string CardGuid = "7c9e6679-7425-40de-944b-e07fc1f90ae7";

        /// <summary>
        /// Shared across facts. Each item kind (deck box, battle box, card) has one entry in its
        /// own compendium, which is what CreateItemData types them by.
        /// </summary>
        private static readonly TableCompendiumLoader Loader = new TableCompendiumLoader(new Dictionary<string, Dictionary<string, string>>
        {
            { "deck-customization-compendium_0.0", new Dictionary<string, string> { { "db_red", BoxGuid } } },
            { BattleBoxConfig.DOC_COMPENDIUM, new Dictionary<string, string> { { "bb_fire", "guid-bb" } } },
            { "card-compendium", new Dictionary<string, string> { { "fire-1", CardGuid } } },
        });

        [Fact]
        public void ItemDataIsTypedFromItsClientId()
        {
            // SpiritSoft is in none of the tables yet comes back typed as currency, with the
            // amount kept.
            var currency = Loader.CreateItemData("SpiritSoft", 50);
            var box = Loader.CreateItemData("db_red", 1);

            Assert.Equal(ItemData.ItemType.Currency, currency.itemType);
            Assert.Equal(50, currency.amount);
            Assert.Equal(ItemData.ItemType.DeckBox, box.itemType);
            Assert.Equal(BoxGuid, box.serviceId);
            Assert.Equal(ItemData.ItemType.BattleBox, Loader.CreateItemData("bb_fire", 1).itemType);
            Assert.Equal(ItemData.ItemType.Card, Loader.CreateItemData("fire-1", 1).itemType);
            // A key unknown to every table yields ItemType.None.
            Assert.Equal(ItemData.ItemType.None, Loader.CreateItemData("unknown", 1).itemType);
        }

        [Fact]
        public void CollectionRepairMovesMismatchedItemsToCanonicalKeys()
        {
            // The collection already holds one fire-1, so repaired copies are added to it.
            var collection = new CollectionData { items = new ConcurrentDictionary<string, int>(new Dictionary<string, int> { { "fire-1", 1 } }), metadata = "outfit" };
            var mismatches = new TableMismatchLoader(new Dictionary<string, CompendiumMismatchItem> { { "old-fire", new CompendiumMismatchItem { compendiumGuid = CardGuid } } });

            // "old-fire" is resolved through the mismatch table to CardGuid, then through the
            // loader back to "fire-1". Its 2 copies are added to the existing 1 to give 3. "lost"
            // resolves nowhere, so it lands in failures and the method returns false.
            bool repaired = collection.TryRepairingCollectionData(new Dictionary<string, int> { { "old-fire", 2 }, { "lost", 1 } }, Loader, mismatches, out var failures, out var successes);

            Assert.False(repaired);
            Assert.Equal(3, collection.items["fire-1"]);
            Assert.Equal("fire-1", successes["old-fire"]);
            Assert.Equal(new[] { "lost" }, failures);
            Assert.False(collection.IsDeckCollection());
            Assert.Contains("\tfire-1: 3", collection.ToString());
            // With a null compendium loader nothing can resolve, so every item is listed as a
            // failure.
            Assert.False(collection.TryRepairingCollectionData(new Dictionary<string, int> { { "x", 1 } }, null, mismatches, out failures, out _));
            Assert.Equal(new[] { "x" }, failures);
        }

        [Fact]
        public void SurplusCopiesTurnIntoCurrency()
        {
            // water-2 has an entry in the card compendium but has no dust entry.
            var cards = new Compendium(new Dictionary<string, string> { { "fire-1", CardGuid }, { "water-2", "not-a-guid" } });
            var items = new Compendium(new Dictionary<string, string> { { "db_red", BoxGuid } });
            var dustEntries = new ConcurrentDictionary<string, DustEntry>(new Dictionary<string, DustEntry> { { "fire-1", new DustEntry { maxCards = 4, dustValue = 10 } } });
            // Built through the copy constructor. Items keep at most 1 copy and give 5 currency
            // per surplus copy.
            var itemValue = new DustValueType(new DustValueType { max = 1, dustValue = 5 });
            var owned = new Dictionary<string, int> { { CardGuid, 6 }, { BoxGuid, 3 } };

            // FIRE-1: 6 owned minus max 4 = 2 surplus × 10 = 20, leaving 4 owned. db_red: 3 owned
            // minus max 1 = 2 surplus × 5 = 10.
            var results = DustUtils.ConvertItemsToTraderCurrency(new List<string> { "FIRE-1", "db_red", "water-2", "fire-1", "db_red" }, cards, items, dustEntries, itemValue, owned);

            // Repeats, in any case, are dusted once.
            Assert.Equal(3, results.Count);
            // Keys keep the first spelling seen, in input order.
            Assert.Equal(new[] { "FIRE-1", "db_red", "water-2" }, results.Keys);
            Assert.Equal(20, results["FIRE-1"].currencyRewarded);
            Assert.Equal(4, results["FIRE-1"].currentOwned);
            Assert.Equal(2, results["db_red"].howManyTurnedToDust);
            Assert.Equal(10, results["db_red"].currencyRewarded);
            Assert.Equal(0, results["water-2"].currencyRewarded);
            Assert.Contains("could not get dust entry", results["water-2"].errorMessage);
            // A null items compendium throws even when there are no ids to convert.
            Assert.Throws<NullReferenceException>(() => DustUtils.ConvertItemsToTraderCurrency(new List<string>(), cards, null, dustEntries, itemValue, owned));
        }

        [Fact]
        public async Task InventoryHelpersConvertGuidsErrorsAndSets()
        {
            // Builds a counted item from a guid string with amount 2. ToGuidString below recovers
            // the same string.
            var item = InventoryServiceUtils.GuidToCountedItem(CardGuid, 2);
            var other = new CountedItem();

            Assert.Equal(CardGuid, item.ToGuidString());
            // The guid is split into hi and lo halves, and GuidStringFromHiLo rebuilds the
            // original text. Text that does not parse as a guid returns false.
            Assert.True(other.SetItemFromGuid(BoxGuid));
            Assert.Equal(BoxGuid, InventoryServiceUtils.GuidStringFromHiLo(other.hi, other.lo));
            Assert.False(other.SetItemFromGuid("nope"));

            var platformError = new Platform.Sdk.Models.ErrorResponse { errors = new List<Platform.Sdk.Models.Error> { new Platform.Sdk.Models.Error { code = 404, message = "gone" } } };
            // ToShared converts the platform error model to the shared one and keeps the code.
            Assert.Equal(404, platformError.ToShared().FirstError.code);

            var errors = new List<ErrorResponse>();
            var loader = TestData.Loader();
            // Reads the set ids from the test config.
            Assert.Equal(new HashSet<string> { "sv1", "sv2" }, await InventoryServiceUtils.GetSetManifestAsync(loader, errors.Add));
            // A loader over a missing folder yields null. Across both calls the callback collects
            // exactly the two codes asserted next.
            Assert.Null(await InventoryServiceUtils.GetSetManifestAsync(TestData.Loader("no-such-folder"), errors.Add));
            Assert.Equal(new[] { 44001, 44002 }, errors.Select(e => e.FirstError.code));
        }

        [Fact]
        public void ErrorResponsesCollectAndReportCodes()
        {
            var response = ErrorResponseUtils.GetErrorResponse(42034, "bad file");
            // Passing an existing response appends to it instead of creating a new one, so
            // FirstError stays 42034.
            ErrorResponseUtils.GetErrorResponse(44002, "no key", response);

            Assert.Equal(42034, response.FirstError.code);
            Assert.True(ErrorResponseUtils.HasErrorCode(response, 44002));
            Assert.False(ErrorResponseUtils.HasErrorCode(new ErrorResponse(1, "one"), 2));
            // Entries are printed in insertion order and joined with a newline and a space. An
            // empty response prints only the prefix.
            Assert.Equal("errors: <code: 42034, message: \"bad file\">\n <code: 44002, message: \"no key\">", response.ToString());
            Assert.Equal("errors: ", new ErrorResponse().ToString());
        }

        [Fact]
        public void ShopDataIsCopiedAndParsedLazily()
        {
            var set = new ItemSet
            {
                itemSetId = "set-1",
                costs = new ItemCost { currencies = new Dictionary<CurrencyType, long> { { CurrencyType.SpiritSoft, 100 } } },
                itemSet = new List<ItemData> { new ItemData { clientId = "db_red", amount = 1 } },
            };
            var offering = new RainierShopOffering
            {
                priceData = "{\"SpiritSoft\": \"100\"}",
                offeringData = "{\"items\": {\"db_red\": 1}, \"keys\": {}, \"currencies\": {\"SpiritSoft\": 5}}",
            };

            // The copy constructor duplicates the item list entries and the currency map. The
            // changes below to the copy leave the original's amount at 1 and its price at 100.
            var copy = new ItemSet(set);
            copy.itemSet[0].amount = 2;
            copy.costs.currencies[CurrencyType.SpiritSoft] = 1;

            Assert.Equal(1, set.itemSet[0].amount);
            Assert.Equal(100, set.costs.currencies[CurrencyType.SpiritSoft]);
            Assert.Equal("set-1", copy.itemSetId);
            // PriceEntry parses priceData into string values. Entry parses offeringData into items
            // and currencies.
            Assert.Equal("100", offering.PriceEntry[CurrencyType.SpiritSoft]);
            Assert.Equal(5, offering.Entry.currencies[CurrencyType.SpiritSoft]);
            Assert.Equal(1, offering.Entry.items["db_red"]);
        }
    }
}
