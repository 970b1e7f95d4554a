/*
 * Covers the shared service plumbing. It checks that query contexts, server messages and match
 * contexts survive a round trip through bytes or JSON, and what the default-value attributes
 * return on each read. It checks how responses merge, compare and print, feature flags and
 * permissions loaded through a config loader or replaced by mocks, the mapping from log levels to
 * flags and console filtering, and inbox payload parsing and pagination. Smaller tests cover
 * colours, ban lists, news pages, hashing, HTTP log text and client unpacking. Tests that change
 * shared process state, such as the time-travel offset or `Console.Out`, put it back in a
 * `finally` block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using MatchLogic;
using Newtonsoft.Json;
using Platform.Sdk.Models.Commerce;
using Platform.Sdk.Models.Inbox;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Attributes;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.CodeCardRedemption;
using SharedLogicUtils.source.DataTypes.Inbox;
using SharedLogicUtils.source.DataTypes.News;
using SharedLogicUtils.source.FeatureFlags;
using SharedLogicUtils.source.Logging;
using SharedLogicUtils.source.Logging.Implementations;
using SharedLogicUtils.source.Permissions;
using SharedLogicUtils.source.Services.Query.Contexts;
using SharedLogicUtils.source.Services.Query.Responses;
using SharedLogicUtils.source.Utils;
using SharedLogicUtils.Utils;
using SharedSDKUtils;
using TimeProvider.source;
using Xunit;

namespace SharedLogicUtils.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void ContextsTravelAsBytesAndText()
        {
            // Builds a redemption context whose items are paired by index with inbox ids.
            var context = new InboxContext(InboxContext.REDEEM_INBOX_ITEM) { meta = "m" };
            context.AddInboxItem("inbox-1", "reward-1");
            context.AddInboxItem("inbox-1", "again");
            context.AddInboxItem("", "none");
            context.AddInboxItem("inbox-2", "reward-2");

            // The context travels as UTF-8 JSON, so decoding the bytes and deserializing restores
            // it.
            var back = JsonConvert.DeserializeObject<InboxContext>(Encoding.UTF8.GetString(context.ToByteArray()));
            var typed = JsonConvert.DeserializeObject<RainierContext<ItemData>>(Encoding.UTF8.GetString(new RainierContext<ItemData>("grant", new ItemData { clientId = "db_red" }).ToByteArray()));
            var shared = MatchSharedContext.FromBytes(new MatchSharedContext { gameMode = GameMode.Expanded, matchTime = 90 }.ToBytes());
            var version = typeof(RainierContext).Assembly.GetName().Version;

            Assert.Equal(new[] { "inbox-1", "inbox-2" }, back.inboxIds);
            Assert.Equal(new[] { "reward-1", "reward-2" }, back.redemptionItems);
            Assert.Equal(RainierContext.RainierContextType.INBOX, back.queryType);
            // The context version printed in the JSON matches the major, minor and build of the
            // assembly defining `RainierContext`.
            Assert.Equal($"{version.Major}.{version.Minor}.{version.Build}", back.contextVersion.ToString());
            // Only query, query type and meta are printed, each on its own line.
            Assert.Equal("query: 'redeem-inbox-item'\nqueryType: 'INBOX'\nmeta: 'm'", context.ToString());
            Assert.Equal("db_red", typed.Value.clientId);
            Assert.Equal(GameMode.Expanded, shared.gameMode);
            Assert.Equal(90, shared.matchTime);
            Assert.Contains("gameMode:", new MatchmakingContext("mm") { sets = new List<string> { "sv1" } }.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void DefaultValueAttributesGiveTheirValues()
        {
            // Reads the attribute that gives `inboxIds` its default.
            var objectDefault = typeof(InboxContext).GetField(nameof(InboxContext.inboxIds)).GetCustomAttribute<DefaultValueObjectAttribute>();
            var arrayDefault = typeof(ExpansionChallengeContext).GetFields().Select(f => f.GetCustomAttribute<DefaultValueArrayAttribute>()).First(a => a != null);

            Assert.NotSame(objectDefault.Value, objectDefault.Value);
            Assert.Empty((List<string>)objectDefault.Value);
            Assert.Same(arrayDefault.Value, arrayDefault.Value);
            Assert.Empty((string[])arrayDefault.Value);
            // The constructor arguments are passed to the given type's constructor, here building
            // version 1.2.3.
            Assert.Equal("1.2.3", new DefaultValueNewAttribute(typeof(SemVer), 1u, 2u, 3u).Value.ToString());
            // The static member is found by its name, so a property is reached through its `get_`
            // accessor.
            Assert.Equal(0f, ((ARGBColor)new DefaultValueCallStaticAttribute(typeof(ARGBColor), "get_black").Value).r);
            // An open generic type cannot be built, and an unknown member name cannot be called;
            // both fail when the attribute is constructed, not when `Value` is read.
            Assert.Throws<ArgumentException>(() => new DefaultValueObjectAttribute(typeof(List<>)));
            Assert.Throws<ArgumentException>(() => new DefaultValueCallStaticAttribute(typeof(ARGBColor), "nothing"));
        }

        [Fact]
        public void ResponsesPrintCompareAndMerge()
        {
            // Elo is kept per game mode, with a default for modes that have no entry.
            var elo = new CompetitiveEloResponse { rankedCompetitiveEloDefault = 1000, rankedCompetitiveLeagueElo = { { GameMode.Expanded, 1200 } } };
            var repair = new InventoryRepairResponse();
            repair.AddOrUpdateRemappedItem("g1", 2);
            // Remapping the same guid again adds to its count (2 + 3 = 5), and an empty guid is
            // ignored.
            repair.AddOrUpdateRemappedItem("g1", 3);
            repair.AddOrUpdateRemappedItem("", 1);
            var completed = new CompleteQuestResponse();
            // `CopyFrom` takes status, message and granted currency from the other response.
            completed.CopyFrom(new CompleteQuestResponse { status = CompleteQuestResponse.Status.Failure_Unknown, message = "m", currencyGranted = new Dictionary<CurrencyType, long> { { CurrencyType.SpiritSoft, 5 } } });
            var rank = new SeasonRankQueryResponse { exp = 10, competitiveElo = { { GameMode.Standard, 900 } } };

            Assert.Equal(1200u, elo.GetCompetitiveEloForGameMode(GameMode.Expanded));
            Assert.Equal(1000u, elo.GetCompetitiveEloForGameMode(GameMode.Standard));
            Assert.Equal(new Dictionary<string, int> { { "g1", 5 } }, repair.remappedItems);
            Assert.Equal(CompleteQuestResponse.Status.Failure_Unknown, completed.status);
            Assert.Equal(5, completed.currencyGranted[CurrencyType.SpiritSoft]);
            Assert.Equal("7: bad", new RainierResponse { error = 7, message = "bad" }.ToString());
            Assert.Equal(rank, JsonConvert.DeserializeObject<SeasonRankQueryResponse>(JsonConvert.SerializeObject(rank)));
            Assert.NotEqual(rank, new SeasonRankQueryResponse { exp = 10 });
            Assert.NotEqual(new SeasonRankQueryResponse { exp = 10 }, rank);
            Assert.StartsWith("exp:10\n", rank.ToString());
            // List fields compare by contents, and `ToString` joins the values with commas.
            Assert.Equal(new GiftQueryResponse { claimedGiftValues_V_1_0 = new List<string> { "a" } }, new GiftQueryResponse { claimedGiftValues_V_1_0 = new List<string> { "a" } });
            Assert.Equal("claimedGiftValues_V_1_0:a,b", new GiftQueryResponse { claimedGiftValues_V_1_0 = new List<string> { "a", "b" } }.ToString());
            var claim = new InboxServiceResponse.ClaimResponseData { inboxId = "i1", grantedItemData = { new ItemData { clientId = "a", amount = 1 }, new ItemData { clientId = "b", amount = 2 } } };
            Assert.Contains("grantedItemDataClientIds:[a:1, b:2]", claim.ToString());
        }

        [Fact]
        public async Task FeatureFlagsLoadFromConfig()
        {
            // `TestData.Loader()` supplies the config the services read; the third service points
            // at a folder that does not exist.
            var loader = TestData.Loader();
            var service = new ConfigFeatureFlagService(loader, new NullLogger());
            var cached = new ConfigFeatureFlagService(loader, new NullLogger());
            var missing = new ConfigFeatureFlagService(TestData.Loader("no-such-folder"), new NullLogger());
            var errors = new List<int>();

            // Nothing is known before a download, so every flag reads as off.
            Assert.False(service.IsFeatureEnabled("NewsPages"));
            await service.DownloadFeatureFlagsAsync();
            // The second service shares the loader and loads without waiting, and still sees the
            // flags the first one downloaded.
            cached.LoadFeatureFlagsImmediately();
            // A failed load reports through the callback and leaves every flag off.
            await missing.DownloadFeatureFlagsAsync(e => errors.Add(e.FirstError.code));

            Assert.True(service.IsFeatureEnabled("NewsPages"));
            Assert.False(service.IsFeatureEnabled("RankedMatchmaking"));
            Assert.True(cached.IsFeatureEnabled("NewsPages"));
            Assert.False(missing.IsFeatureEnabled("NewsPages"));
            Assert.Equal(new[] { 42075 }, errors);
            Assert.False(new AllFeatureFlagsDisabled().IsFeatureEnabled("NewsPages"));
            // Held as the base `FeatureFlagService` type so the mock runs through the same
            // download-then-query calls as the real service.
            FeatureFlagService mock = new MockFeatureFlagService(new Dictionary<string, bool> { { "X", true } });
            await mock.DownloadFeatureFlagsAsync();
            Assert.True(mock.IsFeatureEnabled("X"));

            var validator = new GameModeFeatureFlagValidator(new Dictionary<GameMode, HashSet<string>> { { GameMode.Expanded, new HashSet<string> { "NewsPages", "RankedMatchmaking" } } });
            Assert.Equal((false, "missing required feature flag 'RankedMatchmaking' for mode Expanded"), validator.ValidateRequiredFeatureFlagsAreSetForMode(GameMode.Expanded, service));
            Assert.True(validator.ValidateRequiredFeatureFlagsAreSetForMode(GameMode.Standard, service).Valid);
        }

        [Fact]
        public async Task PermissionsFallBackToTheDefaultMap()
        {
            var loader = TestData.Loader();
            // Loads every default permission map; one of them fails, and its error code arrives in
            // the callback.
            var service = new ConfigPermissionsService(loader, new NullLogger(), ConfigPermissionsService.DefaultPermissionMaps);
            var errors = new List<int>();

            await service.DownloadPermissionsAsync(e => errors.Add(e.FirstError.code));
            var cached = new ConfigPermissionsService(loader, new NullLogger(), new List<string> { "AModePermissionsMap" });
            cached.LoadPermissionsImmediately();

            Assert.True(service.HasPermission("VisitForum", "AModePermissionsMap"));
            Assert.True(service.HasPermission("NewsPages", "AModePermissionsMap"));
            Assert.True(service.HasPermission("NewsPages", "BModePermissionsMap"));
            Assert.False(service.HasPermission("VisitForum"));
            Assert.False(service.HasPermission("Unknown"));
            Assert.Contains(42075, errors);
            // This service loaded only AModePermissionsMap, and asked with no map name it does not
            // grant VisitForum either.
            Assert.False(cached.HasPermission("VisitForum"));
            PermissionsService mock = new MockPermissionsService(new Dictionary<string, bool> { { "NewsPages", true } });
            await mock.DownloadPermissionsAsync();
            Assert.True(mock.HasPermission("NewsPages"));
            // A mock built without a dictionary grants nothing.
            Assert.False(new MockPermissionsService().HasPermission("NewsPages"));
        }

        [Fact]
        public void LogLevelsMapToFlagsAndConsoleLoggerFilters()
        {
            // Levels with no flag of their own map to `Info` or to `None`, and combined levels map
            // to combined flags.
            Assert.Equal(LogFlag.Any, RainierServiceLogger.LogLevel.AllLevels.ToLogFlag());
            Assert.Equal(LogFlag.Warning | LogFlag.Error, (RainierServiceLogger.LogLevel.Warning | RainierServiceLogger.LogLevel.Error).ToLogFlag());
            Assert.Equal(LogFlag.Info, RainierServiceLogger.LogLevel.MatchNetworkingDebug.ToLogFlag());
            Assert.Equal(LogFlag.AIBot | LogFlag.PerfDash | LogFlag.Log, (RainierServiceLogger.LogLevel.AIBot | RainierServiceLogger.LogLevel.PerfDash | RainierServiceLogger.LogLevel.Log).ToLogFlag());
            Assert.Equal(LogFlag.None, RainierServiceLogger.LogLevel.DungeonAI.ToLogFlag());

            var output = new StringWriter();
            var original = Console.Out;
            // Sends console output to a buffer so the test can read what the loggers wrote; the
            // original writer is restored in the `finally` block.
            Console.SetOut(output);
            try
            {
                var errorsOnly = new ConsoleLogger(LogFlag.Error);
                // An error-only logger prints Error and Any messages and drops Warning; a logger
                // set to `None` prints nothing, not even Any.
                errorsOnly.Log("shown", LogFlag.Error);
                errorsOnly.Log("hidden", LogFlag.Warning);
                errorsOnly.Log("any", LogFlag.Any);
                new ConsoleLogger(LogFlag.None).Log("silenced", LogFlag.Any);
                new NullLogger().Log("nothing");
            }
            finally
            {
                Console.SetOut(original);
            }
            // Only the two messages that passed the filter reach the console, one per line.
            Assert.Equal(new[] { "shown", "any" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void InboxMessagesAndResponses()
        {
            var message = new InboxMessageInfo
            {
                createdOn = 86_400_000,
                expiresOn = 172_800_000,
                data = new Dictionary<string, string> { { "bodyTextId", "body" }, { "expiration", "oops" }, { "action", "{not json" } },
            };
            // Starts at 9 to show the unparsable expiration overwrites it with 0 instead of
            // leaving it alone.
            var payload = new InboxDataPayload { expiration = 9 };
            var latest = new InboxResponse(ResponseType.GET_LATEST_MESSAGES) { status = SharedLogicUtils.source.DataTypes.Inbox.Status.SUCCESS };
            latest.AddInboxData(new List<InboxMessageInfo> { message });
            latest.SetPaginationKey("page-2");
            var copy = new InboxResponse();
            // `Copy` writes into the given response: pagination key, success status and the same
            // message instance.
            latest.Copy(copy);

            Assert.Equal(new DateTime(1970, 1, 2).Ticks, message.ConvertCreatedOnFromEpochToTicks());
            Assert.Equal(new DateTime(1970, 1, 3).Ticks, message.ConvertExpiresOnFromEpochToTicks());
            Assert.True(message.ConvertDataToPayload(ref payload));
            Assert.Equal("body", payload.bodyTextId);
            Assert.Equal(0, payload.expiration);
            // A message with no data has nothing to convert, so it returns false.
            Assert.False(new InboxMessageInfo().ConvertDataToPayload(ref payload));
            Assert.Equal("page-2", copy.GetPaginationKey());
            Assert.True(copy.success);
            Assert.Same(message, copy.GetInboxData().Single());
            // A response that never had a pagination key set returns an empty string.
            Assert.Equal("", new InboxResponse(ResponseType.MARK_SEEN).GetPaginationKey());
            latest.SetInboxData(new List<InboxMessageInfo>());
            Assert.Empty(latest.GetInboxData());
        }

        [Fact]
        public void CouponStatusIsReadIgnoringCase()
        {
            var response = new VerifyResponse();

            // Status text is matched ignoring case; "noOfferAssigned" maps to `NotAssigned`, and a
            // missing status gives `Unknown`.
            Assert.Equal(VerifyResponse.Validation.Valid, response.GetValidationStatus(new CouponStatusData { validationStatus = "VALID" }));
            Assert.Equal(VerifyResponse.Validation.Consumed, response.GetValidationStatus(new CouponStatusData { validationStatus = "consumed" }));
            Assert.Equal(VerifyResponse.Validation.NotAssigned, response.GetValidationStatus(new CouponStatusData { validationStatus = "noOfferAssigned" }));
            Assert.Equal(VerifyResponse.Validation.Unknown, response.GetValidationStatus(new CouponStatusData()));
        }

        [Fact]
        public void ServerMessagesTravelCompressed()
        {
            var message = new ServerMessage(MessageType.MatchOperation, new Dictionary<string, int> { { "turn", 3 } }, "account-1", "op-1", "match-1", 4);

            // `GetJsonBytes` and `GetServerMessage` are inverses; the test checks that the id and
            // the payload survive the trip.
            var back = ServerMessage.GetServerMessage(ServerMessage.GetJsonBytes(message));

            Assert.Equal(message.messageID, back.messageID);
            Assert.Equal(3, back.GetValue<Dictionary<string, int>>()["turn"]);
            Assert.True(back.TryGetValue(out Dictionary<string, int> value) && value["turn"] == 3);
            // Asking for the payload as the wrong type returns false rather than throwing.
            Assert.False(back.TryGetValue(out List<int> _));
            Assert.Contains("MatchID:match-1\n", back.Print());
            // Replacing the payload changes what later `GetValue` calls return.
            back.OverwriteDataWithNewObject("replaced");
            Assert.Equal("replaced", back.GetValue<string>());
            // Zip and Unzip round-trip text that includes a non-ASCII character.
            Assert.Equal("héllo", Compression.Unzip(Compression.Zip("héllo")));
        }

        [Fact]
        public void GameAndMatchState()
        {
            var state = new GameState { matchId = "match-1", CurrentOperation = new MatchOperation() };
            state.playerInfos[0].settings = new PlayerSettings { useMatchTimer = false };
            state.playerInfos[1].settings = new PlayerSettings();
            state.playerInfos[1].playerID = "p2";
            state.playerInfos[1].seasonLeagueNumber = (uint)LeagueType.SingleStar;
            state.playerInfos[1].elo = 1500;
            state.playerInfos[1].settings.deckInfo.deckName = "deck";

            // `CopyState` copies the player infos rather than sharing them, so the copy can change
            // without touching the original.
            var copy = state.CopyState();
            Assert.Equal("p2", copy.playerInfos[1].playerID);
            Assert.NotSame(state.playerInfos[1], copy.playerInfos[1]);
            Assert.False(state.CanUseDebug);
            Assert.False(state.DisableGameReap);
            // Debug is allowed for the game, and game reaping is then turned off, as soon as a
            // single player can debug.
            state.playerInfos[0].canUseDebug = true;
            Assert.True(state.CanUseDebug);
            Assert.True(state.DisableGameReap);
            // Time settings are locked in the default gameplay type and open in sandbox games.
            Assert.False(state.playerInfos[1].CheckCanAdjustTimeSettings(state));
            state.gameplayType = GameplayType.SandBox;
            Assert.True(state.playerInfos[1].CheckCanAdjustTimeSettings(state));

            // The first player has an elo; the second was given none, and the optional third
            // argument sets its deck size to 40.
            var competitive = new PlayerDetails(state.playerInfos[1], "entity-2");
            var casual = new PlayerDetails(state.playerInfos[0], "entity-1", 40);
            Assert.Equal(1500u, competitive.competitiveElo);
            Assert.Equal("deck", competitive.deckInfo.deckName);
            Assert.Equal(0u, casual.competitiveElo);
            Assert.Equal(40, casual.deckSize);
            Assert.Contains("Player2ID:p2\n", new MatchCreated { players = new[] { casual, competitive }, matchId = "match-1" }.Print());

            var queued = new PlayerMMObj("p1", "one", new MatchmakingContext("mm"));
            // With the clock an hour ahead, `UpdateTime` stamps the time-travelled time, so the
            // stamp is more than half an hour past the real clock.
            DateTimeProvider.TimeTravelOffset = TimeSpan.FromHours(1);
            try
            {
                queued.UpdateTime();
                Assert.True(queued.dateTime > DateTime.UtcNow.AddMinutes(30));
            }
            finally
            {
                DateTimeProvider.TimeTravelOffset = TimeSpan.Zero;
            }

            // Loading needs a case name and saving needs the state JSON.
            Assert.True(new LoadBoardStateData { caseName = "case" }.HasRequiredData);
            Assert.False(new LoadBoardStateData().HasRequiredData);
            Assert.True(new SaveBoardStateData { stateJson = "{}" }.HasRequiredData);
            Assert.False(new SaveBoardStateData().HasRequiredData);
        }

        [Fact]
        public void ColoursClampAndCompareWithTolerance()
        {
            var colour = ARGBColor.red;
            // Channel setters clamp to [0, 1], so 1.5 is stored as 1 and -0.2 as 0.
            colour.g = 1.5f;
            colour.b = -0.2f;

            Assert.Equal(1f, colour.g);
            Assert.Equal(0f, colour.b);
            // Equality allows a small difference per channel, so an alpha of 0.9995 still equals
            // 1.
            Assert.True(new ARGBColor(1, 1, 1, 1) == new ARGBColor(1, 1, 1, 0.9995f));
            Assert.True(ARGBColor.white != ARGBColor.black);
            // Channels are serialized under the underscored field names in a, r, g, b order.
            Assert.Equal("{\"_a\":1.0,\"_r\":0.0,\"_g\":0.0,\"_b\":1.0}", JsonConvert.SerializeObject(ARGBColor.blue));
            Assert.True(JsonConvert.DeserializeObject<ARGBColor>("{\"_a\":1,\"_r\":0,\"_g\":1,\"_b\":0}") == ARGBColor.green);
        }

        [Fact]
        public void BanListsCompareAsSets()
        {
            // The format arrives as its number, and the repeated "a" collapses because the ban
            // list is a set.
            var ban = JsonConvert.DeserializeObject<BanInfo>("{\"format\":2,\"banList\":[\"a\",\"b\",\"a\"]}");

            // Ban infos are equal when format and set contents match, whatever the order.
            Assert.Equal(new BanInfo { format = MatchFormatType.Standard, banList = new HashSet<string> { "b", "a" } }, ban);
            Assert.NotEqual(new BanInfo { format = MatchFormatType.Expanded, banList = new HashSet<string> { "a", "b" } }, ban);
            Assert.Equal(ban, JsonConvert.DeserializeObject<BanInfo>(JsonConvert.SerializeObject(ban)));
            // A non-string entry or a ban list that is not an array is rejected with a
            // `JsonException`.
            Assert.Throws<JsonException>(() => JsonConvert.DeserializeObject<BanInfo>("{\"banList\":[1]}"));
            Assert.Throws<JsonException>(() => JsonConvert.DeserializeObject<BanInfo>("{\"banList\":\"a\"}"));
        }

        [Fact]
        public void NewsPagesCollectEntries()
        {
            var news = new NewsConfigData();
            Assert.False(news.HasData);

            // `AddContentEntry` returns the page, so entries can be chained.
            news.news_pages.Add(new NewsPageData("header", "banner").AddContentEntry(new NewsContentEntryData("title", "body")).AddContentEntry(new NewsContentEntryData("decks", new List<string> { "d1" })));

            Assert.True(news.HasData);
            Assert.Equal("banner", news.news_pages[0].FirstBannerAsset);
            // The content type follows the constructor used: title and body give `TitleBody`, and
            // a list gives `DeckGrid`.
            Assert.Equal(new[] { NewsContentType.TitleBody, NewsContentType.DeckGrid }, news.news_pages[0].entriesInPage.Select(e => e.NewsContentType));
            // A page with no banner list returns an empty string as its first banner.
            Assert.Equal("", new NewsPageData("header", (List<string>)null).FirstBannerAsset);
            // An entry built with no arguments reports `Count` as its type.
            Assert.Equal(NewsContentType.Count, new NewsContentEntryData().NewsContentType);
        }

        [Fact]
        public void HashAndHttpLogText()
        {
            var response = new HttpResponseMessage(HttpStatusCode.NotFound)
            {
                ReasonPhrase = "Missing",
                RequestMessage = new HttpRequestMessage(HttpMethod.Get, "http://localhost/config"),
            };

            // The digest is lowercase hex with no separators.
            Assert.Equal("2cf24dba5fb0a30e26e83b2ac5b9e29e1b161e5c1fa7425e73043362938b9824", Hashing.GetSHA256("hello"));
            Assert.StartsWith("FormatHttpResponse - Response: status:NotFound reason:Missing", LogFormat.FormatHttpResponse(response));
            Assert.Contains("uri:http://localhost/config", LogFormat.FormatHttpResponse(response));
            // A null response still yields a log line.
            Assert.Equal("FormatHttpResponse - Response: null", LogFormat.FormatHttpResponse(null));
        }

        /// <summary>
        /// Stands in for both the process starter and the sleeper, so the test controls when the
        /// unzip "finishes".
        /// </summary>
        private class Unzipper : IProcessStarter, ISleeper
        {
            public string directory;
            public List<string> started = new List<string>();
            public int sleeps;

            /// <summary>
            /// Records each command and creates the target folder, as a real unzip would.
            /// </summary>
            public void StartProcess(string processPath)
            {
                started.Add(processPath);
                Directory.CreateDirectory(directory);
            }

            /// <summary>
            /// Writes the marker file on the second wait, so the factory polls twice before it sees
            /// the unzip as complete.
            /// </summary>
            public void Sleep(int timeToSleep)
            {
                // The unzip finishes while the factory waits for its second check.
                if (++sleeps == 2)
                {
                    File.WriteAllText(Path.Combine(directory, "done.txt"), "");
                }
            }
        }

        private class Inputs : IRainierClientAppFactoryInputProvider
        {
            public string UnityClientDirectory { get; set; }
            public string UnzipUnityClientCommandFile => "unzip-client.sh";
            /// <summary>
            /// Polls every 10 ms, up to 5 times.
            /// </summary>
            public int UnzippingFileCheckSleepInterval => 10;
            public int MaxNumSleeps => 5;
        }

        [Fact]
        public void ClientAppIsUnpackedWhenTheZipIsNewer()
        {
            string folder = TestData.NewTempFolder();
            string client = Path.Combine(folder, "client");
            File.WriteAllText(client + ".zip", "zip");
            var unzipper = new Unzipper { directory = client };
            // The real file system is used on a fresh temp folder, while the process and the
            // waiting are faked.
            var factory = new RainierClientAppFileFactory(new FileSystem(), unzipper, unzipper);

            // A trailing separator names the same folder as without one.
            factory.CreateRainierClientApp(new Inputs { UnityClientDirectory = client + Path.DirectorySeparatorChar });

            // One unzip command was started, and the factory stopped polling once the marker file
            // appeared.
            Assert.Equal(new[] { "unzip-client.sh" }, unzipper.started);
            Assert.Equal(2, unzipper.sleeps);
            Assert.True(Directory.Exists(client));
            // The marker file is gone once the unpack has finished.
            Assert.False(File.Exists(Path.Combine(client, "done.txt")));

            factory.CreateRainierClientApp(new Inputs { UnityClientDirectory = client });
            // The folder is now present and the zip is no newer, so the second call starts no
            // unzip.
            Assert.Single(unzipper.started);
        }
    }
}
