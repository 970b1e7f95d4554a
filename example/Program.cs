// Validates two decks against the STANDARD format, with the card tables and the format's rules
// read from the config folder beside this program.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using CardDatabase.DataAccess;
using SharedLogicUtils.Config;
using SharedLogicUtils.source.CardData;
using SharedLogicUtils.source.DeckValidation;
using SharedLogicUtils.source.Logging.Implementations;
using SharedSDKUtils;
using SharedSDKUtils.DeckValidation;

// The loader reads config documents from a "config" folder under the program's base directory, and
// every later step reads its rules and card data through it.
var loader = LocalFileConfigLoader.CreateWithoutTimeTraveling(new FileSystem(), Path.Combine(AppContext.BaseDirectory, "config"));
var logger = new ConsoleLogger();

var tables = new ConfigCardDataTablesProvider(ConfigCardDataTablesProvider.DefaultConfigSettings, loader, "en", logger);
// The tables are loaded before GetCardDataTables is read, so the in-memory database is built from
// the loaded data.
await tables.LoadCardDataTablesFromConfig();
var cardDatabase = new InMemoryCardDatabase(tables.GetCardDataTables());

// The manifest document is fetched before the id provider is built and asked for the STANDARD
// rules document id.
await loader.GetDocumentAsync(RulesManifestIdProvider.ManifestDocId);
var rulesDocIds = new RulesManifestIdProvider(loader, logger);
var format = await loader.GetValueAsync<RulesFormat>(rulesDocIds.GetRuleDocId(DeckFormat.STANDARD), DeckValidationService.RULES_KEY);
// The format builds its validation data against the card database before any deck is validated.
await format.BuildDataForValidationAsync(cardDatabase, loader, rulesDocIds);

// These are the card counts the player owns, keyed by card id, and each deck is validated against
// them.
var owned = new Dictionary<string, int> { { "fire-1", 4 }, { "fire-1b", 2 }, { "water-2", 2 }, { "potion-3", 4 } };
var decks = new[]
{
    new DeckInfo { deckName = "Ember rush", cards = { { "fire-1", 3 }, { "fire-1b", 1 }, { "potion-3", 2 } } },
    new DeckInfo { deckName = "Mixed bag", cards = { { "fire-1", 4 }, { "water-2", 2 }, { "potion-3", 3 } } },
};

foreach (var deck in decks)
{
    // Each deck's verdict and its result text are printed in turn.
    var result = DeckValidationService.ValidateDeck(format, owned, deck, cardDatabase);
    Console.WriteLine($"{deck.deckName}: {(result.isValid ? "valid" : "invalid")}");
    Console.Write(result.ToString());
}
