/*
 * Exercises LocalFileConfigLoader against the config test folders: value and document reads in
 * both id forms, the cache, dated entries under a fixed clock, error codes, binary entries, and
 * ConfigDocDataLoader. It also round-trips ManifestSerializer output through the loader and checks
 * the ConfigUtils id builders and the on-disk cache. Temporary folders hold files the tests write
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SharedLogicUtils.Config;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.Loading;
using SharedLogicUtils.source.DataTypes;
using Xunit;

namespace SharedLogicUtils.Tests
{
    /// <summary>
    /// Plain target type for reading config values as JSON objects.
    /// </summary>
    public class Greeting
    {
        public string text;
        public int count;
    }

    public class ConfigTests
    {
        [Fact]
        public async Task LoaderReadsEachFileShapeAndCachesDocuments()
        {
            var loader = TestData.Loader();

            // A document can be named by name and version or by the joined id, so "greetings",
            // "0.0" reads greetings_0.0.
            var welcome = await loader.GetValueAsync<Greeting>("greetings", "0.0", "welcome");
            var motd = await loader.GetValueAsync<Greeting>("strings_0.0", "motd");
            var manifest = await loader.GetValueAsync<List<string>>("card-databases-manifest_0.0", "card-databases-manifest");
            // actionsTable is a binary entry whose bytes are UTF-8 JSON, read back with
            // TryGetBytes below.
            var actions = await loader.GetDocumentAsync("actionsTable_0.0");

            // This loader's clock is past the point where the dated welcome entry takes over, as
            // the next test shows.
            Assert.Equal("happy new year", welcome.text);
            Assert.Equal(4, motd.count);
            Assert.Equal(new List<string> { "base_{0}" }, manifest);
            Assert.True(actions.TryGetBytes("actionsTable", out var bytes));
            Assert.StartsWith("{\"fire-1\"", System.Text.Encoding.UTF8.GetString(bytes));

            // Each dictionary pair is a document id and a key; results are keyed by document id,
            // and null is passed for the error callback.
            var values = await loader.GetValuesAsync<Greeting>(new Dictionary<string, string> { { "greetings_0.0", "farewell" }, { "strings_0.0", "motd" } }, null);
            Assert.Equal("goodbye", values["greetings_0.0"].text);

            // Cached reads do not load; greetings_0.0 is cached because the calls above loaded it.
            Assert.Equal(3, loader.GetCachedValue<Greeting>("greetings_0.0", "farewell").count);
            // Three keys give two entries: the missing key maps to null and the empty key gets no
            // entry.
            var cached = loader.GetCachedValues<Greeting>("greetings_0.0", new[] { "welcome", "missing", "" });
            Assert.Equal(2, cached.Count);
            Assert.Null(cached["missing"]);
            Assert.Equal(loader.GetCachedDocument("greetings", "0.0").revision, (await loader.GetDocumentAsync("greetings_0.0")).revision);
            Assert.Contains("card-databases-manifest_0.0", loader.GetCachedConfigList());

            var docs = new List<ConfigDocument>();
            // A missing document still adds an entry, with null keys, so the list has one item per
            // id.
            await loader.GetDocumentsNonAllocAsync(new List<string> { "greetings_0.0", "nothing_0.0" }, docs);
            Assert.Equal(2, docs.Count);
            Assert.Null(docs[1].keys);

            loader.ClearCache();
            Assert.Empty(loader.GetCachedConfigList());
        }

        [Fact]
        public async Task DatedEntriesFollowTheTimeTravelledClock()
        {
            // The two clocks fall on either side of the moment the dated welcome entry starts, and
            // both the factory and the constructor take the clock.
            var before = LocalFileConfigLoader.CreateWithTimeTraveling(new FileSystem(), TestData.Folder("config"), new FixedClock(new DateTime(2029, 12, 31)));
            var after = new LocalFileConfigLoader(new FileSystem(), TestData.Folder("config"), new FixedClock(new DateTime(2030, 1, 2)));

            Assert.Equal("hello", (await before.GetValueAsync<Greeting>("greetings_0.0", "welcome")).text);
            Assert.Equal("happy new year", (await after.GetValueAsync<Greeting>("greetings_0.0", "welcome")).text);
        }

        [Fact]
        public async Task LoaderReportsMissingFolderMalformedFileAndMissingKey()
        {
            var errors = new List<int>();
            // Codes are collected in call order, so the final list checks each failure's code.
            Action<ErrorResponse> onError = e => errors.Add(e.FirstError.code);

            // An absent folder gives 44001, yet a document with null keys is still returned.
            var nowhere = LocalFileConfigLoader.CreateWithoutTimeTraveling(new FileSystem(), Path.Combine(TestData.Folder("config"), "no-such-folder"));
            var doc = await nowhere.GetDocumentAsync("greetings_0.0", onError);
            // A malformed file gives 42034; an absent key in a good document gives 44002.
            await TestData.Loader().GetDocumentAsync("broken_0.0", onError);
            await TestData.Loader().GetValueAsync<Greeting>("greetings_0.0", "absent", onError);
            // Reading greetings_0.0 from the cache of a loader that has not loaded it also gives
            // 44001, the same code as an absent folder.
            TestData.Loader().GetCachedDocument("greetings_0.0", onError);
            // Neither entry converts: plain words are not JSON, and an empty JSON array counts as
            // a failure too; both report 42074.
            var raw = new ConfigDocument { id = "raw", keys = new Dictionary<string, ConfigData> { { "text", new ConfigData { contentString = "plain words" } }, { "empty", new ConfigData { contentString = "[]" } } } };

            Assert.False(raw.TryGetValue("text", out Greeting _, onError));
            Assert.False(raw.TryGetValue("empty", out List<Greeting> _, onError));
            Assert.Null(doc.keys);
            Assert.Equal(new List<int> { 44001, 42034, 44002, 44001, 42074, 42074 }, errors);
        }

        [Fact]
        public async Task BinaryEntryReadsBackAsSerializableType()
        {
            string folder = TestData.NewTempFolder();
#pragma warning disable SYSLIB0011
            using (var file = File.Create(Path.Combine(folder, "version.bin")))
            {
                new BinaryFormatter().Serialize(file, new SemVer(2, 4, 6));
            }
            using (var file = File.Create(Path.Combine(folder, "names.bin")))
            {
                new BinaryFormatter().Serialize(file, new List<string> { "a" });
            }
            using (var file = File.Create(Path.Combine(folder, "text.bin")))
            {
                new BinaryFormatter().Serialize(file, "a");
            }
#pragma warning restore SYSLIB0011
            // Entries marked isBinary name a file in the same folder that holds the serialized
            // value.
            File.WriteAllText(Path.Combine(folder, "versions_0.0.json"),
                "{\"id\":\"versions_0.0\",\"values\":[{\"keyName\":\"current\",\"dates\":{\"from\":\"\"},\"isBinary\":true,\"file\":\"version.bin\"}," +
                "{\"keyName\":\"names\",\"dates\":{\"from\":\"\"},\"isBinary\":true,\"file\":\"names.bin\"}," +
                "{\"keyName\":\"text\",\"dates\":{\"from\":\"\"},\"isBinary\":true,\"file\":\"text.bin\"}]}");
            var loader = LocalFileConfigLoader.CreateWithoutTimeTraveling(new FileSystem(), folder);

            var doc = await loader.GetDocumentAsync("versions_0.0");

            // The stored SemVer comes back intact and prints as 2.4.6.
            Assert.True(doc.TryGetValue("current", out SemVer version));
            Assert.Equal("2.4.6", version.ToString());
            int code = 0;
            // Asking for any type other than the stored one fails with 42074: Greeting from a
            // SemVer, or SemVer from a list or a string.
            Assert.False(doc.TryGetValue("current", out Greeting _, e => code = e.FirstError.code));
            Assert.Equal(42074, code);
            code = 0;
            Assert.False(doc.TryGetValue("names", out SemVer _, e => code = e.FirstError.code));
            Assert.Equal(42074, code);
            code = 0;
            Assert.False(doc.TryGetValue("text", out SemVer _, e => code = e.FirstError.code));
            Assert.Equal(42074, code);
        }

        [Fact]
        public async Task DocDataLoaderReturnsTheValueOrThrows()
        {
            var loader = TestData.Loader();

            // The loader is built from a name and version and reads one key of that document.
            var greeting = await new ConfigDocDataLoader<Greeting>(loader, "greetings", "0.0").LoadDataAsync("farewell");

            Assert.Equal("goodbye", greeting.text);
            // A missing document throws DataSourceUnavailableException; an absent key in a found
            // document throws ValueExtractionFailureException.
            await Assert.ThrowsAsync<DataSourceUnavailableException>(() => new ConfigDocDataLoader<Greeting>(loader, "nothing", "0.0").LoadDataAsync());
            await Assert.ThrowsAsync<ValueExtractionFailureException>(() => new ConfigDocDataLoader<Greeting>(loader, "greetings", "0.0").LoadDataAsync("absent"));
        }

        [Fact]
        public async Task ManifestSerializerOutputLoadsBack()
        {
            string folder = TestData.NewTempFolder();
            // Both entries share the key welcome; the second carries a start date, and the loader
            // returns its content.
            var data = new ManifestSerializer.GenericConfigData<Greeting>("uploaded", "1.0", new[]
            {
                new ManifestSerializer.ConfigEntry<Greeting> { keyName = "welcome", content = new Greeting { text = "old", count = 1 } },
                new ManifestSerializer.ConfigEntry<Greeting> { keyName = "welcome", dates = new DateEntry { from = "2020-01-01T00:00:00Z" }, content = new Greeting { text = "new", count = 2 } },
            });
            // The resolver takes the document name and version, and the output opens with id
            // uploaded_1.0 and type configdoc.
            var settings = new JsonSerializerSettings { ContractResolver = new ManifestSerializer.ConfigDataContractResolver("uploaded", "1.0") };
            string json = JsonConvert.SerializeObject(data, settings);
            // The file is named after the document id, as versions_0.0.json is above, so the
            // loader finds it by id.
            File.WriteAllText(Path.Combine(folder, "uploaded_1.0.json"), json);

            var loaded = await LocalFileConfigLoader.CreateWithoutTimeTraveling(new FileSystem(), folder).GetValueAsync<Greeting>("uploaded_1.0", "welcome");

            Assert.StartsWith("{\"id\":\"uploaded_1.0\",\"type\":\"configdoc\"", json);
            Assert.Equal("new", loaded.text);
            // Two separately built entries with the same key and content dictionary compare equal.
            Assert.Equal(new UploadDocumentEntry { keyName = "welcome", content = new Dictionary<string, object> { { "text", "new" } } },
                new UploadDocumentEntry { keyName = "welcome", content = new Dictionary<string, object> { { "text", "new" } } });
        }

        [Fact]
        public async Task ConfigUtilsBuildsDocumentIds()
        {
            // The split is at the last underscore before the version: season_current_0.0 gives
            // season_current and 0.0, while gifts_, with nothing after it, keeps its name whole
            // and gets version 0.0.
            Assert.Equal(Tuple.Create("season_current", "0.0"), ConfigUtils.SplitDocumentNameAndVersion("season_current_0.0"));
            Assert.Equal(Tuple.Create("gifts_", "0.0"), ConfigUtils.SplitDocumentNameAndVersion("gifts_"));
            Assert.Equal("core-compendium_0.0", ConfigUtils.GetSetCompendiumID("core"));
            // The database name is card-database-, the set, _0_ and the language; the id adds _0.0
            // to it.
            Assert.Equal("card-database-core_0_en_0.0", ConfigUtils.GetCardDatabaseID("core", "en"));
            Assert.Equal("card-database-core_0_en", ConfigUtils.GetCardDatabaseName("core", "en"));
            Assert.Equal("season7", ConfigUtils.GetSeasonKey(7));
            // The V_2_0 id pads the season to four digits, so 7 becomes 0007, and uses version
            // 0.2.
            Assert.Equal("season_0007_0.2", ConfigUtils.GetSeasonDocID_V_2_0(7));
            Assert.Equal("gifts_0.0", ConfigUtils.VersionedGiftsDoc);

            var loader = TestData.Loader();
            // The manifest's base_{0} entry becomes card-database-base_en.
            Assert.Equal(new List<string> { "card-database-base_en" }, await ConfigUtils.GetENCardDatabaseConfigNames(loader));
            Assert.False(string.IsNullOrEmpty(await ConfigUtils.GetCardDatabaseManifestRevision(loader)));
        }

        [Fact]
        public async Task ConfigCacheOnDiskRoundTrips()
        {
            string folder = TestData.NewTempFolder();
            var doc = await TestData.Loader().GetDocumentAsync("greetings_0.0");

            ConfigUtils.SaveConfigToDisk(folder, doc, null);
            // The corrupt file is skipped on load, so only the saved document is cached.
            File.WriteAllText(Path.Combine(folder, "corrupt.json"), "{");
            var cache = ConfigUtils.LoadAllConfigsFromDisk(folder, null);

            // The reloaded document hashes the same as the one saved.
            Assert.Equal(doc.GetHashCode(), cache.documents["greetings_0.0"].GetHashCode());
            Assert.Single(cache.documents);
            Assert.True(cache.documents["greetings_0.0"].TryGetValue("farewell", out Greeting farewell));
            Assert.Equal("goodbye", farewell.text);
            Assert.Equal(doc.revision, ConfigUtils.GetCachedRevision(cache, "greetings_0.0"));
            // UpdateCache reports false for an unchanged revision and true once it differs,
            // storing the new revision.
            Assert.False(ConfigUtils.UpdateCache(ref cache, doc));
            doc.revision = "next";
            Assert.True(ConfigUtils.UpdateCache(ref cache, doc));
            Assert.Equal("next", ConfigUtils.GetCachedRevision(cache, "greetings_0.0"));
            Assert.Equal("", ConfigUtils.GetCachedRevision(cache, "unknown"));

#pragma warning disable CS0618
            // The test does not create the combined subfolder beforehand, yet SaveToDisk returns
            // true.
            string combined = Path.Combine(folder, "combined", ConfigUtils.CACHE_FILE_NAME);
            Assert.True(ConfigUtils.SaveToDisk(combined, cache));
            Assert.Equal("next", ConfigUtils.LoadFromDisk(combined).documents["greetings_0.0"].revision);
            // A file that is not there loads as an empty cache rather than failing.
            Assert.Empty(ConfigUtils.LoadFromDisk(Path.Combine(folder, "none.json")).documents);
#pragma warning restore CS0618
        }
    }
}
