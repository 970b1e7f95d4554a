/*
 * Exercises deck validation and the deck data types through xUnit facts. LoadStandardFormat builds
 * an in-memory card database from the test config, resolves the STANDARD rules document through
 * the manifest and prepares its validation data. Each deck-level test starts from that pair and
 * calls the statically imported ValidateDeck or ValidateDeckIgnoreUnowned. Other facts drive
 * single rule strategies over hand-built card rows. The rest cover doc-id providers, JSON and byte
 * round trips, collection-data and share-string conversion, per-mode flags and sort comparisons,
 * copy helpers and build-and-battle pool merging. PerModeFlagsAndSortOrders changes the static
 * time-travel offset and resets it before asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CardDatabase.DataAccess;
using MatchLogic;
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.BuildAndBattle;
using SharedLogicUtils.source.CardData;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DeckValidation;
using SharedLogicUtils.source.Logging.Implementations;
using SharedSDKUtils;
using SharedSDKUtils.DeckValidation;
using TimeProvider.source;
using Xunit;
using static SharedSDKUtils.DeckValidation.DeckValidationService;

namespace SharedLogicUtils.Tests
{
    public class DeckTests
    {
        /// <summary>
        /// Builds the format and database that the deck-level facts validate against. The order
        /// matters: card tables must be loaded before the database is built, and the database must
        /// exist before BuildDataForValidationAsync uses it.
        /// </summary>
        private static async Task<(RulesFormat format, IQueryableCardDatabase database)> LoadStandardFormat()
        {
            var loader = TestData.Loader();
            // Reads the card data tables in English, using the default config settings. NullLogger
            // discards log output.
            var tables = new ConfigCardDataTablesProvider(ConfigCardDataTablesProvider.DefaultConfigSettings, loader, "en", new NullLogger());
            await tables.LoadCardDataTablesFromConfig();
            var database = new InMemoryCardDatabase(tables.GetCardDataTables());

            // The manifest document is fetched before the id provider is built.
            // RulesDocIdsComeFromTheManifest shows that a provider over a fresh loader that never
            // fetched it returns null for STANDARD.
            await loader.GetDocumentAsync(RulesManifestIdProvider.ManifestDocId);
            var ids = new RulesManifestIdProvider(loader, new NullLogger());
            // RULES_KEY comes from the static import of DeckValidationService and selects the
            // value inside the rules document.
            var format = await loader.GetValueAsync<RulesFormat>(ids.GetRuleDocId(DeckFormat.STANDARD), RULES_KEY);
            // Without this step ValidateDeck throws InvalidOperationException, as
            // FormatRefusesUnbuiltOrMismatchedValidationData checks.
            await format.BuildDataForValidationAsync(database, loader, ids);
            return (format, database);
        }

        /// <summary>
        /// Turns (id, count) pairs into a deck named "test". ToDictionary throws if the same id is
        /// passed twice, so each id may appear only once per call.
        /// </summary>
        private static DeckInfo Deck(params (string id, int count)[] cards) =>
            new DeckInfo { deckName = "test", cards = cards.ToDictionary(c => c.id, c => c.count) };

        [Fact]
        public async Task DecksAreValidatedAgainstAFormatFromConfig()
        {
            var (format, database) = await LoadStandardFormat();
            // The owned collection. fire-1b has only one copy, and ghost-9 is absent, so decks
            // that use more of them trigger ownership errors.
            var owned = new Dictionary<string, int> { { "fire-1", 4 }, { "fire-1b", 1 }, { "water-2", 1 }, { "potion-3", 3 }, { "banned-4", 1 } };

            // This deck holds 3 + 1 + 2 = 6 cards, all within the owned counts, and must pass with
            // no entries.
            var good = ValidateDeck(format, owned, Deck(("fire-1", 3), ("fire-1b", 1), ("potion-3", 2)), database);
            // For fire-1b the deck asks for 2 copies but only 1 is owned, giving the
            // NotEnoughOwned entry with offendingCount 1. banned-4 is the card the format rejects.
            var bad = ValidateDeck(format, owned, Deck(("fire-1", 3), ("fire-1b", 2), ("water-2", 1), ("potion-3", 3), ("banned-4", 1)), database);
            // ghost-9 is neither owned nor known to the format, so it raises both CardNotOwned and
            // CardNotAllowedInFormat. With 7 cards, this deck draws no IncorrectDeckSize error.
            var unknown = ValidateDeck(format, owned, Deck(("fire-1", 4), ("potion-3", 2), ("ghost-9", 1)), database);
            // A deck with no potion-3 at all checks how a group rule reports a group that is
            // absent from the deck.
            var noPotion = ValidateDeck(format, owned, Deck(("fire-1", 4)), database);

            // Building the validation data records which validation document it came from.
            Assert.Equal("rules-standard-validation_0.0", format.ValidationDocId);
            Assert.True(good.isValid, good.ToString());
            // A valid result prints as the empty string, so its text is used as the assertion
            // message.
            Assert.Equal("", good.ToString());
            // The entries are sorted by the DeckValidState enum value, so the expected list below
            // follows the enum's declaration order, not the order the rules ran in.
            var errors = bad.entries.Select(e => (e.error, e.offendingCount)).OrderBy(e => e.error).ToList();
            Assert.Equal(new List<(DeckValidState, int)>
            {
                (DeckValidState.MoreThanFourOfSameCard, 5),
                (DeckValidState.NotEnoughOwned, 1),
                (DeckValidState.CardNotAllowedInFormat, 1),
                (DeckValidState.IncorrectDeckSize, 9),
                (DeckValidState.MoreThanOneDaldedorEnergyType, 6),
                (DeckValidState.IncorrectQuantityOfCardGroup, 3),
            }, errors);
            // Each entry's text names the offending count, the card id and the error name.
            Assert.Contains("'1' card of id 'banned-4' caused the error 'CardNotAllowedInFormat'", bad.ToString());
            Assert.True(unknown.hasError(DeckValidState.CardNotAllowedInFormat));
            Assert.True(unknown.hasError(DeckValidState.CardNotOwned));
            // hasError reports whether any entry carries the given state.
            Assert.False(unknown.hasError(DeckValidState.IncorrectDeckSize));
            // With no card of the group in the deck, the error names the group's cards found by the card database.
            Assert.Equal(new[] { "potion-3" }, noPotion.entries.Single(e => e.error == DeckValidState.IncorrectQuantityOfCardGroup).archetypeIdCollection.CardIdList);
        }

        /// <summary>
        /// Without an owned collection, only rules about the deck itself can fail. The fire-1 ×4,
        /// potion-3 ×3 deck reports just the size and card-group errors, and no ownership error.
        /// </summary>
        [Fact]
        public async Task IgnoringUnownedDropsOnlyOwnershipErrors()
        {
            var (format, database) = await LoadStandardFormat();

            var result = ValidateDeckIgnoreUnowned(format, Deck(("fire-1", 4), ("potion-3", 3)), database);

            Assert.Equal(new[] { DeckValidState.IncorrectDeckSize, DeckValidState.IncorrectQuantityOfCardGroup }, result.entries.Select(e => e.error).OrderBy(e => e));
        }

        [Fact]
        public void FormatRefusesUnbuiltOrMismatchedValidationData()
        {
            // The format holds one rule but has never had validation data built for it.
            var format = new RulesFormat { deckRules = new List<DeckRule> { new DeckRule() } };
            var database = new InMemoryCardDatabase(new CardDataTable[0]);

            // Validating before validation data exists is refused with an exception rather than an
            // empty result.
            Assert.Throws<InvalidOperationException>(() => ValidateDeck(format, new Dictionary<string, int>(), Deck(), database));
            // The supplied data has zero per-rule sets for a format with one rule. The mismatch
            // throws.
            Assert.Throws<InvalidOperationException>(() => format.BuildValidationData(database, new RulesFormatValidationData.ValidationData
            {
                validForFormat = new HashSet<int>(),
                validForRules = new List<HashSet<int>>(),
            }));
            // Null validation data is refused the same way.
            Assert.Throws<InvalidOperationException>(() => format.BuildValidationData(database, null));
        }

        /// <summary>
        /// Ember and EmberAlt share the name "Ember Pup", archetype 1 and group "a" but differ in
        /// id and typing. Tide differs in all of these, which lets each strategy tell them apart.
        /// </summary>
        private static readonly CardDataRow Ember = new CardDataRow { CardID = "fire-1", ArchetypeID = 1, EnglishCardName = "Ember Pup", CardTyping = "RG", GroupID = "a", IsDaldedor = true };
        private static readonly CardDataRow EmberAlt = new CardDataRow { CardID = "fire-1b", ArchetypeID = 1, EnglishCardName = "Ember Pup", CardTyping = "R", GroupID = "a", IsDaldedor = true };
        private static readonly CardDataRow Tide = new CardDataRow { CardID = "water-2", ArchetypeID = 2, EnglishCardName = "Tide Cub", CardTyping = "WG", GroupID = "b", IsDaldedor = true };

        /// <summary>
        /// The factory picks a strategy from the rule's fields. The strategy receives row/count
        /// pairs and its lazy result is materialised into a list.
        /// </summary>
        private static List<DeckErrorEntry> Validate(DeckRule rule, params (ICardDataRow row, int count)[] cards) =>
            new ValidationStrategyFactory().CreateValidationStrategy(rule)
                .Validate(cards.Select(c => new KeyValuePair<ICardDataRow, int>(c.row, c.count))).ToList();

        /// <summary>
        /// Every rule built here uses TooManyCards as its fail reason, so the tests assert counts
        /// and ids rather than states.
        /// </summary>
        private static DeckRule Rule(ComparisonType comparison, CountType countType, int count) =>
            new DeckRule { comparisonType = comparison, countType = countType, count = count, failReason = DeckValidState.TooManyCards };

        [Fact]
        public void EachStrategyAndComparatorReportsItsViolations()
        {
            // Total: Min reports the shortfall, Max the excess.
            Assert.Equal(2, Validate(Rule(ComparisonType.Total, CountType.Min, 5), (Ember, 3)).Single().offendingCount);
            // Total Max 4 over 3 + 2 = 5 cards reports an excess of 1.
            Assert.Equal(1, Validate(Rule(ComparisonType.Total, CountType.Max, 4), (Ember, 3), (Tide, 2)).Single().offendingCount);
            // 3 + 2 = 5 meets Exact 5, so there are no entries.
            Assert.Empty(Validate(Rule(ComparisonType.Total, CountType.Exact, 5), (Ember, 3), (Tide, 2)));
            // EachID: every id is checked on its own.
            Assert.Equal("water-2", Validate(Rule(ComparisonType.EachID, CountType.Max, 2), (Ember, 2), (Tide, 3)).Single().archetypeIdCollection.SingleCardId);
            // EachName: copies sharing a name are summed.
            Assert.Equal(5, Validate(Rule(ComparisonType.EachName, CountType.Max, 4), (Ember, 3), (EmberAlt, 2), (Tide, 4)).Single().offendingCount);
            // TotalName: the number of distinct names counts.
            Assert.Single(Validate(Rule(ComparisonType.TotalName, CountType.Max, 1), (Ember, 1), (Tide, 1)));
            // VUnionSet: cards outside the first card's group are reported.
            Assert.Equal("water-2", Validate(Rule(ComparisonType.VUnionSet, CountType.Max, 0), (Ember, 1), (EmberAlt, 1), (Tide, 1)).Single().archetypeIdCollection.SingleCardId);
            // Monotype: "RG" and "WG" share G; adding "R" leaves nothing shared.
            var monotype = new DeckRule { ruleLocID = MONOTYPE_RULE, failReason = DeckValidState.MoreThanOneDaldedorEnergyType };
            Assert.Empty(Validate(monotype, (Ember, 1), (Tide, 1)));
            Assert.Single(Validate(monotype, (Ember, 1), (Tide, 1), (EmberAlt, 1)));
            // An unset comparison type or count type always fails.
            Assert.Equal(DeckValidState.UnknownError, Validate(new DeckRule(), (Ember, 1)).Single().error);
            Assert.Single(Validate(new DeckRule { comparisonType = ComparisonType.EachID }, (Ember, 1)));
        }

        [Fact]
        public void RulesDocIdsComeFromTheManifest()
        {
            // Each format maps to a list whose first entry is the rules doc id and whose second is
            // the validation doc id, as the assertions below read them.
            var manifest = new Dictionary<DeckFormat, List<string>> { { DeckFormat.EXPANDED, new List<string> { "rules-expanded_0.0", "rules-expanded-validation_0.0" } } };
            var ids = new DictionaryRulesDocIdProvider(manifest, new NullLogger());

            Assert.Equal("rules-expanded-validation_0.0", ids.GetValidationDocId(DeckFormat.EXPANDED));
            // A format missing from the manifest yields null rather than throwing.
            Assert.Null(ids.GetRuleDocId(DeckFormat.STANDARD));
            Assert.Equal("rules-expanded_0.0", ids.GetAllRuleDocIds()[DeckFormat.EXPANDED]);
            // A fresh loader that has not fetched the manifest document yields null for STANDARD.
            Assert.Null(new RulesManifestIdProvider(TestData.Loader(), new NullLogger()).GetRuleDocId(DeckFormat.STANDARD));
#pragma warning disable CS0612
            // CS0612 is the warning for using an obsolete member. It is suppressed only around
            // this static lookup, which derives the validation doc id from the format alone.
            Assert.Equal("rules-standard-validation_0.0", RulesFormatValidationDoc.GetConfigDocID(DeckFormat.STANDARD));
#pragma warning restore CS0612
        }

        [Fact]
        public void DeckRuleJsonRoundTrips()
        {
            // Enum fields are read from their names, and filteredCards is a list of lists of ids.
            var rule = JsonConvert.DeserializeObject<DeckRule>("{\"ruleLocID\":\"max_two\",\"comparisonType\":\"EachID\",\"countType\":\"Max\",\"count\":2,\"idFilters\":[\"fire-1\"],\"idMask\":[\"water-2\"],\"failReason\":\"TooManyCards\",\"propertyFilter\":\"None\",\"cardFilter\":\"AceSpec\",\"filteredCards\":[[\"sv1_001\",\"sv1_001p\"],[\"sv2_001\"]]}");

            // Serialising and parsing again must keep every field, including the enums and the id
            // arrays checked below.
            var again = JsonConvert.DeserializeObject<DeckRule>(JsonConvert.SerializeObject(rule));

            Assert.Equal(new List<List<string>> { new List<string> { "sv1_001", "sv1_001p" }, new List<string> { "sv2_001" } }, rule.filteredCards);
            Assert.Equal(ComparisonType.EachID, again.comparisonType);
            Assert.Equal(CountType.Max, again.countType);
            Assert.Equal(CardFilterType.AceSpec, again.cardFilter);
            Assert.Equal(DeckValidState.TooManyCards, again.failReason);
            Assert.Equal(new[] { "fire-1" }, again.idFilters);
            Assert.Equal(new[] { "water-2" }, again.idMask);
            Assert.Equal("max_two", again.ruleLocID);
            Assert.Equal(2, again.count);
        }

        [Fact]
        public void ValidationDataBytesReadBack()
        {
            // The empty middle set checks that an empty per-rule set survives, and that rule order
            // is kept through the bytes.
            var data = new RulesFormatValidationData.ValidationData
            {
                validForFormat = new HashSet<int> { 1, 2, 3 },
                validForRules = new List<HashSet<int>> { new HashSet<int> { 1 }, new HashSet<int>(), new HashSet<int> { 2, 3 } },
            };
            var stream = new MemoryStream();

            // The stream is passed by ref. Its bytes are then read back with ToArray.
            RulesFormatValidationData.WriteValidationToMemStream(data, ref stream);
            var read = RulesFormatValidationData.GetValidationDataFromBytes(stream.ToArray());

            Assert.Equal(data.validForFormat, read.validForFormat);
            Assert.Equal(data.validForRules, read.validForRules);
        }

        [Fact]
        public void DeckRoundTripsThroughCollectionData()
        {
            // Each customisation set below must survive ToData and FromData.
            var deck = Deck(("fire-1", 2), ("potion-3", 1));
            deck.deckBox = "db_red";
            // Starred and last-played are stored per game mode.
            deck.SetStarred(true, GameMode.Expanded);
            deck.SetLastPlayed(GameMode.Standard);
            deck.IterationCount = 3;
            // SERVER_METADATA_WINS_KEY is read back below as the literal key "wins".
            deck.ServerAuthoritativeMetadata[DeckInfo.SERVER_METADATA_WINS_KEY] = "7";
            deck.collectionVersion = 12;

            var data = deck.ToData();
            // FromData returns the base type, so the result is cast. No error callback is passed.
            var back = (DeckInfo)new DeckInfo().FromData(data, null);

            // The metadata string begins with a "deck" tag followed by the deck box.
            // IsDeckCollection below recognises the result as a deck.
            Assert.StartsWith("deck,db_red,", data.metadata);
            // Equality on DeckInfo must hold across the round trip. IterationCount, the server
            // metadata and collectionVersion are also checked one by one.
            Assert.Equal(deck, back);
            Assert.Equal(3, back.IterationCount);
            Assert.Equal("7", back.ServerAuthoritativeMetadata["wins"]);
            Assert.Equal(12, back.collectionVersion);
            Assert.True(data.IsDeckCollection());
        }

        [Fact]
        public void ShareStringsExportAndImport()
        {
            var deck = Deck(("fire-1", 2), ("potion-3", 1));
            var errors = new List<ErrorMessage.ErrorMessageType>();

            // The format name comes first, then a colon, then one id per copy separated by commas.
            string shared = deck.GetExportString("STANDARD");
            Assert.True(DeckInfo.TryImportDeckString(shared, out var imported));
            // The editor form has no format prefix; it is just one id per copy.
            Assert.True(DeckInfo.TryImportDeckEditorCardsString("fire-1,fire-1,potion-3", out var edited));
            Assert.True(DeckInfo.TryImportDeckStringDebug(DeckInfo.ExportDeckStringDebug(deck), out var debug, null));
            // A mixed-case format name is rejected. This call and the next each report one error
            // through the callback, in call order.
            Assert.False(DeckInfo.TryImportDeckString("Standard:fire-1,potion-3", out _, errors.Add));
            Assert.False(DeckInfo.TryImportDeckString("no separators", out _, errors.Add));
            // Malformed debug text fails. A null callback is accepted.
            Assert.False(DeckInfo.TryImportDeckStringDebug("{", out _, null));

            Assert.Equal("STANDARD:fire-1,fire-1,potion-3", shared);
            Assert.Equal(deck.cards, imported.cards);
            Assert.Equal(deck.cards, edited.cards);
            Assert.Equal(deck, debug);
            // The first rejected string reports DeckImportFailed and the second InvalidDeckString.
            Assert.Equal(new[] { ErrorMessage.ErrorMessageType.DeckImportFailed, ErrorMessage.ErrorMessageType.InvalidDeckString }, errors);
        }

        [Fact]
        public void PerModeFlagsAndSortOrders()
        {
            var older = Deck(("fire-1", 1));
            older.deckName = "b";
            // Stamps the current time into every mode's last-played slot.
            older.SetAllLastPlayed();
            // Shifting the static clock offset by a day makes newer's CustomMatch timestamp later
            // than older's.
            DateTimeProvider.TimeTravelOffset = TimeSpan.FromDays(1);
            var newer = Deck(("fire-1", 1));
            newer.deckName = "a";
            newer.SetLastPlayed(GameMode.CustomMatch);
            // The offset is static shared state, so it is reset straight away to keep it from
            // leaking into the stamps below and into other tests.
            DateTimeProvider.TimeTravelOffset = TimeSpan.Zero;
            older.SetStarred(true, GameMode.Standard);
            older.SetValid(true, GameMode.Casual);

            Assert.True(older.IsStarred(GameMode.Standard));
            Assert.False(older.IsStarred(GameMode.Casual));
            Assert.True(older.IsValid(GameMode.Casual));
            Assert.False(older.IsValid(GameMode.MatchMaking));
            Assert.True(newer.GetLastPlayed(GameMode.CustomMatch) > older.GetLastPlayed(GameMode.CustomMatch));

            var decks = new List<DeckInfo> { older, newer };
            // Sorts most recently played first, so newer leads.
            decks.Sort(DeckInfo.DeckLastPlayedComparison(GameMode.CustomMatch));
            Assert.Same(newer, decks[0]);
            // These assertions pin the current behaviour. With this comparison newer ("a") still
            // sorts first although only older is starred in Standard. The inverse comparison puts
            // older first.
            decks.Sort(DeckInfo.DeckStarredNameComparison(GameMode.Standard));
            Assert.Same(newer, decks[0]);
            decks.Sort(DeckInfo.DeckStarredNameComparisonInverse(GameMode.Standard));
            Assert.Same(older, decks[0]);
            // Sorts by name, so "a" (newer) comes before "b".
            decks.Sort(DeckInfo.DeckNameComparison);
            Assert.Same(newer, decks[0]);
            // Neither deck is starred in Expanded, so the comparison sees them as equal.
            Assert.Equal(0, DeckInfo.DeckStarredComparison(GameMode.Expanded)(older, newer));
        }

        [Fact]
        public void DeckHelpersCopyCompareAndSummarise()
        {
            // The card ids carry a set prefix before the underscore. GetSetIDs below returns the
            // distinct prefixes, sv1 and sv2.
            var deck = Deck(("sv1_fire-1", 2), ("sv2_potion-3", 1), ("sv1_water-2", 1));
            deck.coin = "cn_gold";
            deck.id = "deck-1";

            // The copy gets an empty id, so it is not equal to the deck. Its customisation still
            // matches until a card count changes.
            var copy = DeckInfo.Copy(deck);
            // A recipe becomes a deck named after its id, and its customisation matches the source
            // deck.
            var recipe = DeckInfo.FromDeckRecipe(new DeckRecipe { id = "starter", coinId = "cn_gold", deckBoxId = "", sleeveId = "", cards = deck.cards });
            var brief = new DeckBrief(deck);

            // size sums the copies: 2 + 1 + 1 = 4.
            Assert.Equal(4, deck.size);
            Assert.Equal(new List<string> { "sv1", "sv2" }, deck.GetSetIDs());
            Assert.Equal("", copy.id);
            Assert.NotEqual(deck, copy);
            Assert.True(deck.CustomizationEquals(copy));
            copy.cards["sv1_fire-1"] = 3;
            Assert.False(deck.CustomizationEquals(copy));
            Assert.Equal("starter", recipe.deckName);
            Assert.True(recipe.CustomizationEquals(deck));
            Assert.Equal("cn_gold", brief.coin);
        }

        [Fact]
        public void BuildAndBattlePoolSumsItsSources()
        {
            var seed = new[] { new Dictionary<string, int> { { "fire-1", 2 } } };
            var boosters = new[] { new Dictionary<string, int> { { "fire-1", 1 }, { "water-2", 1 } }, new Dictionary<string, int> { { "water-2", 2 } } };

            // Counts for the same id are summed across every source dictionary: fire-1 is 2 + 1 =
            // 3, water-2 is 1 + 2 = 3, and potion-3 is 1.
            var pool = BnbUtils.MergeDictionaries(seed, boosters, new Dictionary<string, int> { { "potion-3", 1 } });

            Assert.Equal(new Dictionary<string, int> { { "fire-1", 3 }, { "water-2", 3 }, { "potion-3", 1 } }, pool);
        }
    }
}
