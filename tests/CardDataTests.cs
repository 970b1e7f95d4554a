/*
 * Drives ConfigCardDataTablesProvider through both load paths and its failure cases, then checks
 * the action-table provider and the two JSON card-data providers against files in the test data
 * folders. A missing manifest fails the load, while a missing table or rarity manifest only leaves
 * the table list empty.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CardDatabase.DataAccess;
using SharedLogicUtils.source.CardData;
using SharedLogicUtils.source.Logging.Implementations;
using Xunit;

namespace SharedLogicUtils.Tests
{
    public class CardDataTests
    {
        [Fact]
        public async Task SequentialLoadReadsJsonTables()
        {
            // The language is passed as "EN", yet the required table is card-database-base_en: the
            // manifest entry base_{0} is filled with the language in lower case.
            var provider = new ConfigCardDataTablesProvider(ConfigCardDataTablesProvider.DefaultConfigSettings, TestData.Loader(), "EN", new NullLogger());

            Assert.True(await provider.LoadCardDataTablesFromConfig());
            var rows = provider.GetCardDataTables().Single().rows;

            Assert.Equal(new[] { "card-databases-manifest", "card-database-base_en" }, provider.GetAllRequiredConfigs());
            Assert.Equal(new[] { "fire-1", "fire-1b", "water-2", "potion-3", "banned-4" }, rows.Select(row => row.CardID));
            Assert.Equal("Tide Cub", rows[2].EnglishCardName);
            Assert.Equal(2, rows[2].ArchetypeID);

            // With the table key pointing nowhere, the load still reports success but yields no
            // tables.
            var otherKey = ConfigCardDataTablesProvider.DefaultConfigSettings;
            otherKey.cardDataTableConfigKey = "absent";
            var keyed = new ConfigCardDataTablesProvider(otherKey, TestData.Loader(), "en", new NullLogger());
            Assert.True(await keyed.LoadCardDataTablesFromConfig());
            Assert.Empty(keyed.GetCardDataTables());
        }

        [Fact]
        public async Task BatchLoadDecodesBinaryTablesWithTheRarityManifest()
        {
            var settings = ConfigCardDataTablesProvider.DefaultConfigSettings;
            // With batching on, tables are decoded from binary configs and checked against the
            // rarity manifest; the batch folder's table holds only fire-1 and potion-3.
            settings.batchDownloadConfigs = true;
            var provider = new ConfigCardDataTablesProvider(settings, TestData.Loader("config-batch"), "en", new NullLogger());

            Assert.True(await provider.LoadCardDataTablesFromConfig());
            var rows = provider.GetCardDataTables().Single().rows;

            Assert.Equal(new[] { "fire-1", "potion-3" }, rows.Select(row => row.CardID));
            Assert.Equal("Ember Pup", rows[0].EnglishCardName);

            // No table exists for "fr", and the second provider's rarity manifest key is absent;
            // both loads return true with empty results.
            var missingTable = new ConfigCardDataTablesProvider(settings, TestData.Loader("config-batch"), "fr", new NullLogger());
            settings.rarityManifestConfigKey = "absent";
            var missingRarities = new ConfigCardDataTablesProvider(settings, TestData.Loader("config-batch"), "en", new NullLogger());
            Assert.True(await missingTable.LoadCardDataTablesFromConfig());
            Assert.True(await missingRarities.LoadCardDataTablesFromConfig());
            Assert.Empty(missingTable.GetCardDataTables());
            Assert.Empty(missingRarities.GetCardDataTables());
        }

        [Fact]
        public async Task MissingManifestFailsTheLoad()
        {
            // Without the manifest the provider has nothing to list, so the load returns false.
            var provider = new ConfigCardDataTablesProvider(ConfigCardDataTablesProvider.DefaultConfigSettings, TestData.Loader("no-such-folder"), "en", new NullLogger());

            Assert.False(await provider.LoadCardDataTablesFromConfig());
            Assert.Empty(provider.GetCardDataTables());
        }

        [Fact]
        public async Task ActionTableComesFromTheBinaryConfig()
        {
            var loader = TestData.Loader();
            var tables = new ConfigCardDataTablesProvider(ConfigCardDataTablesProvider.DefaultConfigSettings, loader, "en", new NullLogger());
            await tables.LoadCardDataTablesFromConfig();
            // The card database is built from the tables loaded just above, so loading must finish
            // first.
            var provider = new ConfigCardActionTableProvider(loader, new InMemoryCardDatabase(tables.GetCardDataTables()), "en");

            Assert.True(await provider.LoadCardActionTableFromConfig());

            Assert.Equal(new[] { "attack", "retreat" }, provider.GetCardActionTable().actionsByCardId["fire-1"]);
        }

        [Fact]
        public void JsonCardDataIsReadAndOverlaid()
        {
            string path = Path.Combine(TestData.Folder(""), "cards.json");
            var plain = new JsonCardDataProvider(path);
            // The overlay's water-2 entry supplies hp 90 and leaf-5 is new, so the file's 2 cards
            // become 3.
            var combined = new CombineJsonCardDataProvider("{\"cards\": {\"water-2\": {\"name\": \"Tide Cub\", \"hp\": 90}, \"leaf-5\": {\"name\": \"Sprout\"}}}", path);

            Assert.Equal(2, plain.GetCardData().GetCardDictionary().Count);
            Assert.Equal("3/7/2024 2:05:09 PM", plain.SourceBuildDate);
            Assert.Equal(90, (int)combined.GetCardData().GetCardDictionary()["water-2"]["hp"]);
            Assert.Equal(3, combined.GetCardData().GetCardDictionary().Count);
        }
    }
}
