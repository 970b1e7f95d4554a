/*
 * Represents one player deck: a map of card IDs to copy counts, plus cosmetic choices (deck box,
 * sleeve, coin) and per-game-mode starred, valid and last-played state. ToData turns the deck into
 * a CollectionData for storage. ExportMetadata packs the cosmetics, flags, timestamps and lineage
 * fields into that record as a comma-separated string, and FromData rebuilds a deck through
 * ImportMetadata, using the MetadataProperties enum as the position of each field. Separately,
 * GetExportString writes a 'format:card,card,...' text that TryImportDeckString reads back, and a
 * JSON form serves debugging. Static Comparison delegates, picked by game mode, sort deck lists,
 * and the two equality methods compare decks either fully or by contents and cosmetics only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.Logging;
using TimeProvider.source;


namespace SharedSDKUtils
{
    /// <summary>
    /// Json.NET writes fields marked [JsonProperty] even when they are private, which is how the
    /// JSON debug export captures the private lineage fields. ServerAuthoritativeMetadata has no
    /// attribute but is a public field, which Json.NET serializes by default.
    /// </summary>
    [Serializable]
    public class DeckInfo : IEquatable<DeckInfo>, ICollectionObject
    {
        /// <summary>
        /// Maps card ID to number of copies. The import paths build it by counting repeated IDs,
        /// and GetSetIDs treats the text before the first underscore of each key as a set ID.
        /// </summary>
        [JsonProperty]
        public Dictionary<string, int> cards = new Dictionary<string, int>();
        [JsonProperty]
        public string deckName = "";
        [JsonProperty]
        public string deckDefinitionID = "";
        [JsonProperty]
        public string deckBox = "";
        [JsonProperty]
        public string coin = "";
        [JsonProperty]
        public string sleeve = "";
        /// <summary>
        /// Travels as its own JSON string in CollectionData rather than inside the comma-separated
        /// metadata. FromData substitutes an empty dictionary when that string is null or empty.
        /// </summary>
        public Dictionary<string, string> ServerAuthoritativeMetadata = new Dictionary<string, string>();

        /// <summary>
        /// Standard mode uses the unsuffixed field; IsStarred and SetStarred map each GameMode to
        /// the matching field.
        /// </summary>
        [JsonProperty]
        public bool starred;

        [JsonProperty]
        public bool starredExpanded;

        [JsonProperty]
        public bool starredCustomMatch;

        /// <summary>
        /// The valid flags are not written by ExportMetadata, so a deck rebuilt by FromData has
        /// them all false until SetValid runs. validBuildAndBattle is the flag the Casual mode
        /// reads and writes.
        /// </summary>
        [JsonProperty]
        public bool valid;

        [JsonProperty]
        public bool validExpanded;

        [JsonProperty]
        public bool validCustomMatch;

        [JsonProperty]
        public bool validBuildAndBattle;

        /// <summary>
        /// Stored in metadata in the round-trip 'o' format. An unset value is DateTime.MinValue and
        /// exports as 0001-01-01T00:00:00.0000000.
        /// </summary>
        [JsonProperty]
        public DateTime lastPlayed;

        [JsonProperty]
        public DateTime lastPlayedExpanded;

        [JsonProperty]
        public DateTime lastPlayedCustomMatch;

        /// <summary>
        /// Collection ID. Copy, FromDeckRecipe and both card-list import paths leave it empty.
        /// </summary>
        [JsonProperty]
        public string id = "";

        public const string SERVER_METADATA_WINS_KEY = "wins";
        public const string SERVER_METADATA_LOSSES_KEY = "losses";

        /// <summary>
        /// These private lineage fields sit at metadata positions 11 to 15. A null value appends
        /// nothing in ExportMetadata and comes back from ImportMetadata as an empty string, or as 0
        /// for iterationCount.
        /// </summary>
        [JsonProperty]
        private string visibilityTag;

        [JsonProperty]
        private string deckGuid;

        [JsonProperty]
        private string creationSource;

        [JsonProperty]
        private int iterationCount;

        [JsonProperty]
        private string parentCollectionId;

        /// <summary>
        /// Total card count including duplicates, recomputed on every read: {A:3, B:1} gives 4, and
        /// an empty deck gives 0.
        /// </summary>
        public int size
        {
            get
            {
                int total = 0;
                foreach (var cardsKvp in this.cards)
                {
                    total = total + cardsKvp.Value;
                }
                return total;
            }
        }

        /// <summary>
        /// Casual has no starred field and always reads as false. Any mode not listed is logged as
        /// an error and also reads false.
        /// </summary>
        public bool IsStarred(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    return this.starred;
                case MatchLogic.GameMode.Expanded:
                    return this.starredExpanded;
                case MatchLogic.GameMode.CustomMatch:
                    return this.starredCustomMatch;
                case MatchLogic.GameMode.Casual:
                    return false;
                default:
                    optLogger?.Log($"Attempted to check IsStarred for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    return false;
            }
        }

        /// <summary>
        /// Only Standard, Expanded and CustomMatch store a value. Casual falls to the default
        /// branch, so setting it logs an error and changes nothing.
        /// </summary>
        public void SetStarred(bool state, MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    this.starred = state;
                    break;
                case MatchLogic.GameMode.Expanded:
                    this.starredExpanded = state;
                    break;
                case MatchLogic.GameMode.CustomMatch:
                    this.starredCustomMatch = state;
                    break;
                default:
                    optLogger?.Log($"Attempted to SetStarred for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    break;
            }
        }

        /// <summary>
        /// Unlike starring, Casual has its own flag here, validBuildAndBattle.
        /// </summary>
        public bool IsValid(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    return this.valid;
                case MatchLogic.GameMode.Expanded:
                    return this.validExpanded;
                case MatchLogic.GameMode.CustomMatch:
                    return this.validCustomMatch;
                case MatchLogic.GameMode.Casual:
                    return this.validBuildAndBattle;
                default:
                    optLogger?.Log($"Attempted to check IsValid for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    return false;
            }
        }

        /// <summary>
        /// Covers the same four modes as IsValid; other modes are logged and ignored.
        /// </summary>
        public void SetValid(bool state, MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    this.valid = state;
                    break;
                case MatchLogic.GameMode.Expanded:
                    this.validExpanded = state;
                    break;
                case MatchLogic.GameMode.CustomMatch:
                    this.validCustomMatch = state;
                    break;
                case MatchLogic.GameMode.Casual:
                    this.validBuildAndBattle = state;
                    break;
                default:
                    optLogger?.Log($"Attempted to SetValid for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    break;
            }
        }

        /// <summary>
        /// Casual keeps no timestamp, so Casual and any unknown mode report the current time from
        /// DateTimeProvider instead of a stored value.
        /// </summary>
        public DateTime GetLastPlayed(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    return this.lastPlayed;
                case MatchLogic.GameMode.Expanded:
                    return this.lastPlayedExpanded;
                case MatchLogic.GameMode.CustomMatch:
                    return this.lastPlayedCustomMatch;
                case MatchLogic.GameMode.Casual:
                    return DateTimeProvider.UtcNowTimeTraveled;
                default:
                    optLogger?.Log($"Attempted to GetLastPlayed for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    return DateTimeProvider.UtcNowTimeTraveled;
            }
        }

        /// <summary>
        /// Stamps the chosen mode with the current time. Casual is not a case here, so it goes to
        /// the error log and nothing is stored.
        /// </summary>
        public void SetLastPlayed(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    this.lastPlayed = DateTimeProvider.UtcNowTimeTraveled;
                    break;
                case MatchLogic.GameMode.Expanded:
                    this.lastPlayedExpanded = DateTimeProvider.UtcNowTimeTraveled;
                    break;
                case MatchLogic.GameMode.CustomMatch:
                    this.lastPlayedCustomMatch = DateTimeProvider.UtcNowTimeTraveled;
                    break;
                default:
                    optLogger?.Log($"Attempted to SetLastPlayed for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    break;
            }
        }

        /// <summary>
        /// Stamps all three stored modes, reading DateTimeProvider.UtcNowTimeTraveled separately
        /// for each field.
        /// </summary>
        public void SetAllLastPlayed()
        {
            this.lastPlayed = DateTimeProvider.UtcNowTimeTraveled;
            this.lastPlayedExpanded = DateTimeProvider.UtcNowTimeTraveled;
            this.lastPlayedCustomMatch = DateTimeProvider.UtcNowTimeTraveled;
        }

        /// <summary>
        /// Alias of id. ToData and FromData move the same value through CollectionData.id.
        /// </summary>
        public string collectionID
        {
            get { return id; }
            set { id = value; }
        }

        public string VisibilityTag
        {
            get { return visibilityTag; }
            set { visibilityTag = value; }
        }

        public string DeckGuid
        {
            get { return deckGuid; }
            set { deckGuid = value; }
        }

        public string CreationSource
        {
            get { return creationSource; }
            set { creationSource = value; }
        }

        public int IterationCount
        {
            get { return iterationCount; }
            set { iterationCount = value; }
        }

        public string ParentCollectionId
        {
            get { return parentCollectionId; }
            set { parentCollectionId = value; }
        }

        /// <summary>
        /// Always returns "deck", the same text ExportMetadata writes as the first metadata field.
        /// </summary>
        public string metadataTag { get => METADATA_TAG; }
        public int version { get => 1; }
        /// <summary>
        /// Kept out of the metadata string; it travels through CollectionData.version in ToData and
        /// FromData.
        /// </summary>
        public long collectionVersion { get; set; }

        /// <summary>
        /// Builds the stored form. Cards are copied entry by entry into a fresh
        /// ConcurrentDictionary, cosmetics and per-mode state go into the metadata string, and
        /// ServerAuthoritativeMetadata is serialized to JSON.
        /// </summary>
        public CollectionData ToData()
        {
            var data = new CollectionData
            {
                id = this.id,
                name = this.deckName,
                metadata = ExportMetadata(this, METADATA_TAG),
                serverAuthoritativeMetadata = JsonConvert.SerializeObject(this.ServerAuthoritativeMetadata),
                items = new System.Collections.Concurrent.ConcurrentDictionary<string, int>(),
                version = this.collectionVersion
            };

            foreach (var kvp in this.cards)
            {
                // Keys come from a Dictionary and are unique, so each TryAdd into the new map
                // succeeds.
                data.items.TryAdd(kvp.Key, kvp.Value);
            }

            return data;
        }

        /// <summary>
        /// Returns a new DeckInfo and leaves this instance untouched, so any instance can serve as
        /// the factory. The metadata string must follow the ExportMetadata layout; positions
        /// missing from a shorter string fall back to the Parse* defaults.
        /// </summary>
        public ICollectionObject FromData(CollectionData data, Action<ErrorResponse> onError, ILogger optLogger = null)
        {
            var deck = new DeckInfo
            {
                id = data.id,
                deckName = data.name,
                cards = new Dictionary<string, int>(),
                collectionVersion = data.version
            };

            foreach (var kvp in data.items)
            {
                deck.cards.Add(kvp.Key, kvp.Value);
            }

            // Runs after the cards are copied. It fills only the cosmetic, flag, timestamp and
            // lineage fields, never cards, id or name.
            ImportMetadata(deck, data.metadata, optLogger);

            if (!string.IsNullOrEmpty(data.serverAuthoritativeMetadata))
            {
                deck.ServerAuthoritativeMetadata =
                    JsonConvert.DeserializeObject<Dictionary<string, string>>(data.serverAuthoritativeMetadata);
            }
            else
            {
                deck.ServerAuthoritativeMetadata = new Dictionary<string, string>();
            }

            return deck;
        }

        /// <summary>
        /// Each member's numeric value is that field's index in the comma-separated metadata
        /// string. The members must therefore stay in the same order as the Append calls in
        /// ExportMetadata, and a new field has to be added at the end of both. NUM_PROPERTIES
        /// follows the last field and equals the field count, 16.
        /// </summary>
        private enum MetadataProperties
        {
            /// <summary>
            /// Index 0 holds METADATA_TAG, which ImportMetadata does not read.
            /// </summary>
            Tag,
            DeckBox,
            Sleeve,
            Coin,
            Starred,
            LastPlayed,

            StarredExpanded,
            LastPlayedExpanded,
            DeckDefinitionID,

            StarredCustomMatch,
            LastPlayedCustomMatch,

            VisibilityTag,

            DeckGuid,

            CreationSource,

            IterationCount,

            ParentCollectionId,

            NUM_PROPERTIES
        }

        public const string METADATA_TAG = "deck";

        private static void ImportMetadata(DeckInfo deck, string metadata, ILogger optLogger = null)
        {
            // Values are positional and unescaped, so a value containing a comma would shift every
            // later field. ElementAtOrDefault returns null past the end, so a shorter string still
            // imports, with the missing fields at their defaults.
            string[] metadataParts = metadata.Split(',');

            // Example: 'deck,boxA,sleeveB,coinC,True' sets the three cosmetics and starred.
            // LastPlayed (index 5) then arrives as null, fails to parse and becomes the current
            // time.
            deck.ParseDeckBox(metadataParts.ElementAtOrDefault((int)MetadataProperties.DeckBox), optLogger);
            deck.ParseSleeve(metadataParts.ElementAtOrDefault((int)MetadataProperties.Sleeve), optLogger);
            deck.ParseCoin(metadataParts.ElementAtOrDefault((int)MetadataProperties.Coin), optLogger);
            deck.ParseStarred(metadataParts.ElementAtOrDefault((int)MetadataProperties.Starred), optLogger);
            deck.ParseLastPlayed(metadataParts.ElementAtOrDefault((int)MetadataProperties.LastPlayed), optLogger);
            deck.ParseStarredExpanded(metadataParts.ElementAtOrDefault((int)MetadataProperties.StarredExpanded), optLogger);
            deck.ParseLastPlayedExpanded(metadataParts.ElementAtOrDefault((int)MetadataProperties.LastPlayedExpanded), optLogger);
            deck.ParseDeckDefinitionID(metadataParts.ElementAtOrDefault((int)MetadataProperties.DeckDefinitionID), optLogger);
            deck.ParseStarredCustomMatch(metadataParts.ElementAtOrDefault((int)MetadataProperties.StarredCustomMatch), optLogger);
            deck.ParseLastPlayedCustomMatch(metadataParts.ElementAtOrDefault((int)MetadataProperties.LastPlayedCustomMatch), optLogger);
            // The lineage parsers take no logger. They only turn null into an empty string, except
            // IterationCount, which goes through ParseInt and becomes 0 when missing or
            // non-numeric.
            deck.ParseVisibilityTag(metadataParts.ElementAtOrDefault((int)MetadataProperties.VisibilityTag));
            deck.ParseDeckGuid(metadataParts.ElementAtOrDefault((int)MetadataProperties.DeckGuid));
            deck.ParseCreationSource(metadataParts.ElementAtOrDefault((int)MetadataProperties.CreationSource));
            deck.ParseIterationCount(metadataParts.ElementAtOrDefault((int)MetadataProperties.IterationCount));
            deck.ParseParentCollectionId(metadataParts.ElementAtOrDefault((int)MetadataProperties.ParentCollectionId));
        }

        /// <summary>
        /// Writes 16 comma-separated fields in MetadataProperties order. Booleans go through
        /// bool.ToString as "True" or "False", which bool.TryParse reads back. Timestamps use the
        /// invariant round-trip format so ParseDateTime can recover them.
        /// </summary>
        private static string ExportMetadata(DeckInfo deck, string metadataTag)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(metadataTag);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.deckBox);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.sleeve);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.coin);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.starred);
            stringBuilder.Append(",");
            // The 'o' format keeps the DateTimeKind: a UTC value ends in Z, a local one carries
            // its offset, and an unspecified one has neither.
            stringBuilder.Append(deck.lastPlayed.ToString("o", System.Globalization.CultureInfo.InvariantCulture));
            stringBuilder.Append(",");
            stringBuilder.Append(deck.starredExpanded);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.lastPlayedExpanded.ToString("o", System.Globalization.CultureInfo.InvariantCulture));
            stringBuilder.Append(",");
            stringBuilder.Append(deck.deckDefinitionID);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.starredCustomMatch);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.lastPlayedCustomMatch.ToString("o", System.Globalization.CultureInfo.InvariantCulture));
            stringBuilder.Append(",");
            stringBuilder.Append(deck.visibilityTag);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.deckGuid);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.creationSource);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.iterationCount);
            stringBuilder.Append(",");
            stringBuilder.Append(deck.parentCollectionId);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reads the 'format:card,card,...' text that GetExportString produces. Checks run cheapest
        /// first: raw length and separators, then entry count, then the format name; each failure
        /// reports its own error type and leaves deck null. Example: 'F:A,B,A' splits into [F, A,
        /// B, A], and if F names a DeckFormat the cards become {A:2, B:1}. The parsed format only
        /// decides success.
        /// </summary>
        public static bool TryImportDeckString(string importedString, out DeckInfo deck, Action<ErrorMessage.ErrorMessageType> onError = null, ILogger optLogger = null)
        {
            deck = null;

            if (!IsImportStringValid(importedString))
            {
                onError?.Invoke(ErrorMessage.ErrorMessageType.InvalidDeckString);
                return false;
            }

            // Both separators split the same way and empty entries are dropped, so 'F:A,,B' and
            // 'F::A,B' both give [F, A, B]. A colon after the first entry acts like a comma.
            var splitString = importedString.Split(new[] { ':', ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (!IsSplitImportListValid(splitString))
            {
                onError?.Invoke(ErrorMessage.ErrorMessageType.InvalidDeckStringSplit);
                return false;
            }

            // Enum.TryParse is case-sensitive here. It also accepts a numeric string, which parses
            // even when it matches no defined member.
            if (!Enum.TryParse<DeckFormat>(splitString[0], out DeckFormat format))
            {
                onError?.Invoke(ErrorMessage.ErrorMessageType.DeckImportFailed);
                return false;
            }

            // Counts repeats: each occurrence of an ID adds one copy, starting after the format
            // entry.
            var cards = new Dictionary<string, int>();
            for (var i = 1; i < splitString.Length; i++)
            {
                if (!cards.ContainsKey(splitString[i]))
                {
                    cards.Add(splitString[i], 0);
                }

                cards[splitString[i]]++;
            }

            // An imported deck gets a fixed name and default cosmetics. Its id stays empty, and
            // every per-mode flag and timestamp keeps its default.
            deck = new DeckInfo();
            deck.cards = cards;
            deck.deckName = "Imported Deck";
            deck.starred = false;
            deck.starredExpanded = false;
            deck.deckBox = "DeckBox_Pokeballs";
            deck.coin = "Coins_Foil_Reshiram_Zekrom";
            deck.sleeve = "sleeve_Default";
            return true;
        }

        /// <summary>
        /// Takes a bare comma-separated card list with no format prefix and skips the length and
        /// separator checks. deck is assigned before validation, so it is non-null even when false
        /// is returned. IsSplitImportListValid limits the list to 1 to 61 card IDs, and an empty or
        /// all-comma string gives zero entries and fails.
        /// </summary>
        public static bool TryImportDeckEditorCardsString(string importedString, out DeckInfo deck, Action<ErrorMessage.ErrorMessageType> onError = null, ILogger optLogger = null)
        {
            deck = new DeckInfo();

            var splitString = importedString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            if (!IsSplitImportListValid(splitString))
            {
                onError?.Invoke(ErrorMessage.ErrorMessageType.InvalidDeckStringSplit);
                return false;
            }

            var cards = new Dictionary<string, int>();
            // Starts at 0 because there is no format entry to skip.
            for (var i = 0; i < splitString.Length; i++)
            {
                if (!cards.ContainsKey(splitString[i]))
                {
                    cards.Add(splitString[i], 0);
                }

                cards[splitString[i]]++;
            }

            deck.cards = cards;
            deck.deckName = "Imported Deck";
            deck.starred = false;
            deck.starredExpanded = false;
            // Uses a different default cosmetic set from TryImportDeckString.
            deck.deckBox = "db_tcgl-default_redblue";
            deck.coin = "cn_tcgl-default_redblue_mtl";
            deck.sleeve = "cs_tcgl-default_redblue";
            return true;
        }

        /// <summary>
        /// Cheap pre-check before any splitting. The limit is 13 * 60 + 20 = 800 characters, and
        /// both ':' and ',' must appear, so a single-card string such as 'F:A' is rejected.
        /// </summary>
        private static bool IsImportStringValid(string importString, ILogger optLogger = null)
        {
            const int MAX_NUM_CARDS_PER_DECK = 13;
            const int CARD_STRING_LEN_ESTIMATE = 60;
            const int STATIC_LEN_ESTIMATE = 20;
            const int MAX_IMPORTABLE_STRING_LEN = MAX_NUM_CARDS_PER_DECK * CARD_STRING_LEN_ESTIMATE + STATIC_LEN_ESTIMATE;
            if (importString.Length > MAX_IMPORTABLE_STRING_LEN)
            {
                return false;
            }

            return importString.Contains(":") && importString.Contains(",");
        }

        /// <summary>
        /// Accepts 1 to 61 entries inclusive: 61 passes, while 0 and 62 fail. In
        /// TryImportDeckString the first entry is the format, which leaves room for 0 to 60 card
        /// IDs.
        /// </summary>
        private static bool IsSplitImportListValid(IReadOnlyCollection<string> splitString, ILogger optLogger = null)
        {
            const int MIN_DECK_SIZE_PLUS_FORMAT = 1;
            const int MAX_DECK_SIZE_PLUS_FORMAT = 60 + 1;

            if (splitString.Count < MIN_DECK_SIZE_PLUS_FORMAT || splitString.Count > MAX_DECK_SIZE_PLUS_FORMAT)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each Parse* method fills one metadata position; a missing position arrives as null and
        /// becomes an empty string.
        /// </summary>
        private void ParseDeckBox(string data, ILogger optLogger = null)
        {
            deckBox = data ?? "";
        }

        private void ParseSleeve(string data, ILogger optLogger = null)
        {
            sleeve = data ?? "";
        }

        private void ParseCoin(string data, ILogger optLogger = null)
        {
            coin = data ?? "";
        }

        private void ParseStarred(string data, ILogger optLogger = null)
        {
            starred = ParseBool(data, optLogger);
        }

        private void ParseStarredExpanded(string data, ILogger optLogger = null)
        {
            starredExpanded = ParseBool(data, optLogger);
        }

        private void ParseStarredCustomMatch(string data, ILogger optLogger = null)
        {
            starredCustomMatch = ParseBool(data, optLogger);
        }

        /// <summary>
        /// bool.TryParse accepts 'True' or 'False' in any letter case, with surrounding white
        /// space. Anything else, including null or empty, logs a warning and yields false.
        /// </summary>
        private bool ParseBool(string data, ILogger optLogger = null)
        {
            if (!bool.TryParse(data, out var result))
            {
                optLogger?.Log($"Failed to parse {data} as bool. Defaulting to false.", LogFlag.Warning);
                return false;
            }
            return result;
        }

        /// <summary>
        /// Missing or non-numeric text, or a value outside int range, logs a warning and yields 0.
        /// ExportMetadata writes iterationCount as plain digits, so its own output parses back.
        /// </summary>
        private int ParseInt(string data, ILogger optLogger = null)
        {
            if (!int.TryParse(data, out var result))
            {
                optLogger?.Log($"Failed to parse {data} as int. Defaulting to 0.", LogFlag.Warning);
                return 0;
            }
            return result;
        }

        private void ParseDeckDefinitionID(string data, ILogger optLogger = null)
        {
            deckDefinitionID = data ?? "";
        }

        private void ParseLastPlayed(string data, ILogger optLogger = null)
        {
            lastPlayed = ParseDateTime(data, optLogger);
        }

        private void ParseLastPlayedExpanded(string data, ILogger optLogger = null)
        {
            lastPlayedExpanded = ParseDateTime(data, optLogger);
        }

        private void ParseLastPlayedCustomMatch(string data, ILogger optLogger = null)
        {
            lastPlayedCustomMatch = ParseDateTime(data, optLogger);
        }

        /// <summary>
        /// A missing or unreadable timestamp becomes the current time rather than
        /// DateTime.MinValue, so such a deck sorts as just played under DeckLastPlayedComparison.
        /// </summary>
        private DateTime ParseDateTime(string data, ILogger optLogger = null)
        {
            // timestamps in ISO 8601, can handle TimeZone offsets or the 'Z' suffix or neither
            if (!DateTime.TryParse(data, System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime result))
            {
                optLogger?.Log($"Failed to parse {data} as DateTime. Defaulting to Now.", LogFlag.Warning);
                return DateTimeProvider.UtcNowTimeTraveled;
            }
            return result;
        }

        /// <summary>
        /// This parser and the lineage ones after it never fail: null becomes an empty string.
        /// </summary>
        private void ParseVisibilityTag(string tag)
        {
            visibilityTag = tag ?? string.Empty;
        }

        private void ParseDeckGuid(string guid)
        {
            deckGuid = guid ?? string.Empty;
        }

        private void ParseCreationSource(string data)
        {
            creationSource = data ?? string.Empty;
        }

        private void ParseIterationCount(string data, ILogger optLogger = null)
        {
            iterationCount = ParseInt(data, optLogger);
        }

        private void ParseParentCollectionId(string parentGuid)
        {
            parentCollectionId = parentGuid ?? string.Empty;
        }

        /// <summary>
        /// Writes the format text, a colon, then each card ID once per copy, separated by commas.
        /// For example, {A:2, B:1} with format F gives 'F:A,A,B', in the dictionary's enumeration
        /// order. TryImportDeckString reads it back by counting the repeats into the same map.
        /// </summary>
        public string GetExportString(string format)
        {
            var exportString = new StringBuilder();
            exportString.Append(format).Append(":");
            foreach (var card in this.cards)
            {
                for (int i = 0; i < card.Value; i++)
                {
                    exportString.Append(card.Key);
                    exportString.Append(',');
                }
            }
            //Remove the trailing comma
            if (this.cards.Count > 0)
            {
                // Drops the comma left after the last ID. The step is skipped for an empty deck,
                // whose result is just 'F:'.
                exportString = exportString.Remove(exportString.Length - 1, 1);
            }
            return exportString.ToString();
        }

        //If adding new things to the debug deck string, add a mechanism to make sure those things are handled in the IM
        public static string ExportDeckStringDebug(DeckInfo deck)
        {
            // Indented Json.NET output of every serialized member, including the private
            // [JsonProperty] fields; TryImportDeckStringDebug reverses it.
            var exportString = new StringBuilder();
            exportString.Append(JsonConvert.SerializeObject(deck, Formatting.Indented));
            return exportString.ToString();
        }

        /// <summary>
        /// Only Json.NET reader and serialization exceptions are turned into an ErrorResponse for
        /// onError. In those cases info stays null and false is returned; any other exception
        /// propagates to the caller.
        /// </summary>
        public static bool TryImportDeckStringDebug(string debugDeckString, out DeckInfo info, Action<SharedLogicUtils.DataTypes.ErrorResponse> onError)
        {
            info = null;
            try
            {
                info = JsonConvert.DeserializeObject<DeckInfo>(debugDeckString);
                return true;
            }
            catch (JsonReaderException e)
            {
                InvokeError(e);
            }
            catch (JsonSerializationException e)
            {
                InvokeError(e);
            }
            return false;

            // A local function, so both catch blocks build the same error shape. The message
            // embeds the exception text and the full input string.
            void InvokeError(Exception e)
            {
                var errorResponse = new SharedLogicUtils.DataTypes.ErrorResponse();
                errorResponse.errors.Add(new SharedLogicUtils.DataTypes.ServiceError
                {
                    code = 42026,
                    message = $"failed to import deck string because '{e}'\n" +
                      $"deck string was: \n" +
                      $"{debugDeckString}"
                });

                onError?.Invoke(errorResponse);
            }
        }

        /// <summary>
        /// bool.CompareTo orders false before true, so these ascending comparisons put unstarred
        /// decks first.
        /// </summary>
        public static Comparison<DeckInfo> DeckStarredStandardComparison = (a, b) => a.starred.CompareTo(b.starred);
        public static Comparison<DeckInfo> DeckStarredExpandedComparison = (a, b) => a.starredExpanded.CompareTo(b.starredExpanded);
        public static Comparison<DeckInfo> DeckStarredCustomMatchComparison = (a, b) => a.starredCustomMatch.CompareTo(b.starredCustomMatch);

        /// <summary>
        /// Picks the starred comparison for a mode. Casual and unknown modes are logged and fall
        /// back to the Standard comparison.
        /// </summary>
        public static Comparison<DeckInfo> DeckStarredComparison(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    return DeckStarredStandardComparison;
                case MatchLogic.GameMode.Expanded:
                    return DeckStarredExpandedComparison;
                case MatchLogic.GameMode.CustomMatch:
                    return DeckStarredCustomMatchComparison;
                default:
                    optLogger?.Log($"Attempted to make DeckStarredComparison for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    return DeckStarredStandardComparison;
            }
        }

        /// <summary>
        /// Null names sort first. A null name against a non-null one gives -1, two nulls give 0,
        /// and a non-null name against null gets a positive result from string.CompareTo. Non-null
        /// names compare culture-sensitively.
        /// </summary>
        public static Comparison<DeckInfo> DeckNameComparison = (a, b) =>
        {
            if (a.deckName != null)
            {
                return a.deckName.CompareTo(b.deckName);
            }
            else
            {
                return b.deckName == null ? 0 : -1;
            }
        };

        /// <summary>
        /// Orders by starred state first, unstarred before starred, then by name within each group.
        /// </summary>
        public static Comparison<DeckInfo> DeckStarredStandardNameComparison = (a, b) =>
        {
            return a.starred == b.starred ? a.deckName.CompareTo(b.deckName) : a.starred.CompareTo(b.starred);
        };

        public static Comparison<DeckInfo> DeckStarredExpandedNameComparison = (a, b) =>
        {
            return a.starredExpanded == b.starredExpanded ? a.deckName.CompareTo(b.deckName) : a.starredExpanded.CompareTo(b.starredExpanded);
        };

        public static Comparison<DeckInfo> DeckStarredCustomMatchNameComparison = (a, b) =>
        {
            return a.starredCustomMatch == b.starredCustomMatch ? a.deckName.CompareTo(b.deckName) : a.starredCustomMatch.CompareTo(b.starredCustomMatch);
        };

        public static Comparison<DeckInfo> DeckStarredNameComparison(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    return DeckStarredStandardNameComparison;
                case MatchLogic.GameMode.Expanded:
                    return DeckStarredExpandedNameComparison;
                case MatchLogic.GameMode.CustomMatch:
                    return DeckStarredCustomMatchNameComparison;
                default:
                    optLogger?.Log($"Attempted to make DeckStarredNameComparison for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    return DeckStarredStandardNameComparison;
            }
        }

        /// <summary>
        /// Only the starred order is inverted, because the flag comparison swaps a and b; names
        /// still sort ascending within each group. Example: starred 'B' comes before unstarred 'A',
        /// while two starred decks 'A' and 'B' stay in the order A, B.
        /// </summary>
        public static Comparison<DeckInfo> DeckStarredStandardNameComparisonInverse = (a, b) =>
        {
            return a.starred == b.starred ? a.deckName.CompareTo(b.deckName) : b.starred.CompareTo(a.starred);
        };

        public static Comparison<DeckInfo> DeckStarredExpandedNameComparisonInverse = (a, b) =>
        {
            return a.starredExpanded == b.starredExpanded ? a.deckName.CompareTo(b.deckName) : b.starredExpanded.CompareTo(a.starredExpanded);
        };

        public static Comparison<DeckInfo> DeckStarredCustomMatchNameComparisonInverse = (a, b) =>
        {
            return a.starredCustomMatch == b.starredCustomMatch ? a.deckName.CompareTo(b.deckName) : b.starredCustomMatch.CompareTo(a.starredCustomMatch);
        };

        /// <summary>
        /// Casual and unknown modes are logged and fall back to the Standard inverse comparison.
        /// </summary>
        public static Comparison<DeckInfo> DeckStarredNameComparisonInverse(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    return DeckStarredStandardNameComparisonInverse;
                case MatchLogic.GameMode.Expanded:
                    return DeckStarredExpandedNameComparisonInverse;
                case MatchLogic.GameMode.CustomMatch:
                    return DeckStarredCustomMatchNameComparisonInverse;
                default:
                    optLogger?.Log($"Attempted to make DeckStarredNameComparisonInverse for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    return DeckStarredStandardNameComparisonInverse;
            }
        }

        /// <summary>
        /// The arguments are swapped so that the most recently played deck sorts first.
        /// </summary>
        public static Comparison<DeckInfo> DeckLastPlayedStandardComparison = (a, b) => b.lastPlayed.CompareTo(a.lastPlayed);
        public static Comparison<DeckInfo> DeckLastPlayedExpandedComparison = (a, b) => b.lastPlayedExpanded.CompareTo(a.lastPlayedExpanded);
        public static Comparison<DeckInfo> DeckLastPlayedCustomMatchComparison = (a, b) => b.lastPlayedCustomMatch.CompareTo(a.lastPlayedCustomMatch);

        /// <summary>
        /// Casual and unknown modes are logged and fall back to the Standard comparison.
        /// </summary>
        public static Comparison<DeckInfo> DeckLastPlayedComparison(MatchLogic.GameMode gameMode, ILogger optLogger = null)
        {
            switch (gameMode)
            {
                case MatchLogic.GameMode.Standard:
                    return DeckLastPlayedStandardComparison;
                case MatchLogic.GameMode.Expanded:
                    return DeckLastPlayedExpandedComparison;
                case MatchLogic.GameMode.CustomMatch:
                    return DeckLastPlayedCustomMatchComparison;
                default:
                    optLogger?.Log($"Attempted to make DeckLastPlayedComparison for an unsupported GameMode: {gameMode}", LogFlag.Error);
                    return DeckLastPlayedStandardComparison;
            }
        }

        /// <summary>
        /// Copies the cards entry by entry into a new dictionary, along with the name, cosmetics
        /// and starred flags. id is cleared, and the valid flags, last-played times, server
        /// metadata and lineage fields keep their defaults. The copy therefore differs from its
        /// source under Equals whenever the source has an id or timestamps set.
        /// </summary>
        public static DeckInfo Copy(DeckInfo source)
        {
            var copy = new DeckInfo
            {
                cards = new Dictionary<string, int>(),
                coin = source.coin,
                sleeve = source.sleeve,
                starred = source.starred,
                starredExpanded = source.starredExpanded,
                starredCustomMatch = source.starredCustomMatch,
                deckBox = source.deckBox,
                deckName = source.deckName,
                deckDefinitionID = source.deckDefinitionID,
                id = ""
            };

            foreach (var card in source.cards)
            {
                copy.cards.Add(card.Key, card.Value);
            }

            return copy;
        }

        /// <summary>
        /// The recipe's id becomes the deck name, and the deck's own id stays empty. cards is
        /// assigned directly rather than rebuilt entry by entry as in Copy.
        /// </summary>
        public static DeckInfo FromDeckRecipe(DeckRecipe deckRecipe)
        {
            var deckInfo = new DeckInfo
            {
                cards = deckRecipe.cards,
                coin = deckRecipe.coinId,
                sleeve = deckRecipe.sleeveId,
                deckBox = deckRecipe.deckBoxId,
                deckName = deckRecipe.id,
                id = ""
            };

            return deckInfo;
        }

        /// <summary>
        /// Cards match when both maps have the same count and every key of this map appears in the
        /// other with the same number of copies, in any order. Beyond the cards, it compares name,
        /// cosmetics, id, starred flags, last-played times and deckDefinitionID. The valid flags,
        /// server metadata, lineage fields and collectionVersion are not compared.
        /// </summary>
        public bool Equals(DeckInfo other)
        {

            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            var eq = this.cards.Count == other.cards.Count;
            if (eq)
            {
                foreach (var kvp in this.cards)
                {
                    if (!other.cards.ContainsKey(kvp.Key))
                    {
                        eq = false;
                        break;
                    }
                    if (other.cards[kvp.Key] != kvp.Value)
                    {
                        eq = false;
                        break;
                    }
                }
            }

            return eq &&
                (this.deckName == other.deckName) &&
                (this.deckBox == other.deckBox) &&
                (this.coin == other.coin) &&
                (this.sleeve == other.sleeve) &&
                (this.id == other.id) &&
                (this.starred == other.starred) &&
                (this.starredExpanded == other.starredExpanded) &&
                (this.starredCustomMatch == other.starredCustomMatch) &&
                (this.lastPlayed == other.lastPlayed) &&
                (this.lastPlayedExpanded == other.lastPlayedExpanded) &&
                (this.lastPlayedCustomMatch == other.lastPlayedCustomMatch) &&
                (this.deckDefinitionID == other.deckDefinitionID);
        }

        /// <summary>
        /// Uses the same card check as Equals, but beyond it compares only deck box, coin, sleeve
        /// and deckDefinitionID. Decks that differ only in name, id, starring or play times
        /// therefore compare equal.
        /// </summary>
        public bool CustomizationEquals(DeckInfo other)
        {

            if (other is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            var eq = this.cards.Count == other.cards.Count;
            if (eq)
            {
                foreach (var kvp in this.cards)
                {
                    if (!other.cards.ContainsKey(kvp.Key))
                    {
                        eq = false;
                        break;
                    }
                    if (other.cards[kvp.Key] != kvp.Value)
                    {
                        eq = false;
                        break;
                    }
                }
            }

            return eq &&
                   (this.deckBox == other.deckBox) &&
                   (this.coin == other.coin) &&
                   (this.sleeve == other.sleeve) &&
                   (this.deckDefinitionID == other.deckDefinitionID);
        }

        /// <summary>
        /// Requires the exact runtime type, so a subclass instance never equals a plain DeckInfo
        /// here; otherwise it defers to the typed Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((DeckInfo)obj);
        }

        /// <summary>
        /// Returns distinct set prefixes in first-seen order: the text before the first '_' of each
        /// card ID, or the whole ID when it has no underscore. Example: keys 'x_1', 'x_2' and 'y_5'
        /// give [x, y].
        /// </summary>
        public List<string> GetSetIDs()
        {
            List<string> setIds = new List<string>();
            foreach (var cardId in this.cards.Keys)
            {
                var cardIdComponents = cardId.Split('_');
                if (!setIds.Contains(cardIdComponents[0]))
                {
                    setIds.Add(cardIdComponents[0]);
                }
            }

            return setIds;
        }
    }
}
