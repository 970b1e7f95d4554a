/*
 * Builds the IDs and lookup keys for versioned config documents and keeps a local cache of those
 * documents on disk. An ID is a document name joined to a version by an underscore, and
 * SplitDocumentNameAndVersion reverses this at the last underscore. UpdateCache decides whether a
 * fetched document replaces the cached one by comparing revision strings. LoadAllConfigsFromDisk
 * reads one JSON file per document from a folder, and SaveConfigToDisk writes each document as its
 * id plus ".json" into that folder. Card database IDs are derived from entries in a manifest
 * document fetched through an IConfigLoader.
 */
using MatchLogic;
using Newtonsoft.Json;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.Loading;
using SharedLogicUtils.source.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace SharedLogicUtils.Config
{
	public static class ConfigUtils
	{
		public const string CACHE_FILE_NAME = "config-cache.json";

		/// <summary>
		/// Unlike most DOC_ constants, this one has no version suffix.
		/// </summary>
		public const string DOC_COMPENDIUM_CARD = "card-compendium";

		public const string DOC_COMPENDIUM_AVATAR = "avatar-compendium_0.0";

		public const string DOC_COMPENDIUM_DECK_CUSTOMIZATION = "deck-customization-compendium_0.0";

		public const string DOC_COMPENDIUM_BOOSTER = "booster-compendium_0.0";

		public const string DOC_BUILD_BATTLE_BOX = "battle-box-compendium_0.0";

		public const string DOC_SET_MANIFEST = "set-manifest_0.0";

		public const string DOC_DECK_DEFINITION_MANIFEST = "deck-definition-manifest_0.0";

		/// <summary>
		/// VERSION_ values are appended after an underscore by GetDocumentID to form a full
		/// document ID.
		/// </summary>
		public const string VERSION_COMPENDIUM_SET = "0.0";

		public const string VERSION_COMPENDIUM_BOOSTER = "0.0";

		/// <summary>
		/// KEY_ values name a field inside a document and are passed together with a DOC_ id, as in
		/// GetENCardDatabaseConfigNames; several keys share "decks" because each is read from a
		/// different document.
		/// </summary>
		public const string KEY_SET_MANIFEST = "manifest";

		public const string KEY_SET_ARRAY = "sets";

		public const string KEY_COMPENDIUM = "compendium";

		public const string KEY_BOOSTER_DEFINITION = "booster";

		public const string KEY_BOOSTERPARENT_DEFINITION = "boosterparent";

		public const string KEY_CDT = "cards";

		public const string KEY_DECK_DEFINITION_MANIFEST = "decks";

		public const string DOC_SEASON_RANKING = "seasons_0.0";

		public const string KEY_SEASON_RANKING = "seasons";

		public const string KEY_SEASON_CURRENT = "season";

		public const string DOC_SEASON_CURRENT = "season_current_0.0";

		public const string KEY_LEAGUE_RANKS = "league-ranks";

		public const string DOC_LEAGUE_RANKS = "league-ranks_0.0";

		public const string DOC_ITEM_SET_DATABASE = "item-set-database_0.0";

		public const string KEY_ITEM_SET_DATABASE = "itemsets";

		public const string DOC_AI_DECKS = "ai-decks_0.0";

		public const string KEY_AI_DECKS = "decks";

		public const string DOC_FTUE_DECKS = "ftue-decks_0.0";

		public const string KEY_FTUE_DECKS = "decks";

		public const string DOC_FTUE_VERSION = "ftue-current_0.0";

		public const string KEY_FTUE_VERSION = "ftue";

		public const string DOC_EXPANSION_CHALLENGE_ARCHIVE = "expansion-challenge-archive_0.0";

		public const string KEY_EXPANSION_CHALLENGE_DATA = "data";

		public const string DOC_SEASON_EXP = "season-exp_0.0";

		public const string KEY_SEASON_EXP = "exp";

		public const string DOC_CARD_DATABASE_MANIFEST = "card-databases-manifest_0.0";

		public const string KEY_CARD_DATABASE_MANIFEST = "card-databases-manifest";

		public const string VERSION_CARD_DATABASE = "0.0";

		public const string DOC_GIFTS = "gifts";

		public const string VERSION_GIFTS = "0.0";

		public const string KEY_GIFTS = "gifts";

		public const string DOC_ELO_CALCULATION_BY_LEAGUE_DEFAULT = "elo-calculation-by-league-default_0.0";

		public const string DOC_ELO_CALCULATION_BY_LEAGUE_RANKED = "elo-calculation-by-league-ranked_0.0";

		public const string KEY_ELO_CALCULATION_BY_LEAGUE = "eloCalculationByLeague";

		public const string DOC_ELO_RESET_BY_LEAGUE_CASUAL = "elo-reset-by-league-casual_0.0";

		public const string DOC_ELO_RESET_BY_LEAGUE_RANKED = "elo-reset-by-league-ranked_0.0";

		public const string DOC_ELO_RESET_BY_LEAGUE_COMPETITIVE = "elo-reset-by-league-competitive_0.0";

		public const string KEY_ELO_RESET_BY_LEAGUE = "eloResetByLeague";

		public const string QUEUE_RULES = "queueRules";

		public const string MATCHMAKING_EXPANSION_RULES_CASUAL = "matchmaking-expansion-rules-casual_0.0";

		public const string MATCHMAKING_EXPANSION_RULES_COMPETITIVE = "matchmaking-expansion-rules-competitive_0.0";

		public const string MATCHMAKING_EXPANSION_RULES_RANKED = "matchmaking-expansion-rules-ranked_0.0";

		public const string DOC_FRONTEND_CAROUSEL_CUSTOMIZATIONS = "front-end-customizations-casual-carousel_0.0";

		public const string KEY_FRONTEND_CAROUSEL_CUSTOMIZATIONS = "customizations";

		public const string VERSION_FRONTEND_CAROUSEL_CUSTOMIZATIONS = "0.0";

		private const string JSON_FILE_EXTENSION = ".json";

		private const string JSON_FILE_WILDCARD = "*.json";

		/// <summary>
		/// Evaluates to "gifts_0.0".
		/// </summary>
		public static string VersionedGiftsDoc => GetDocumentID(DOC_GIFTS, VERSION_GIFTS);

		public static Tuple<string, string> SplitDocumentNameAndVersion(string documentNameAndVersion)
		{
			// Splitting at the last underscore keeps underscores inside the name intact, for
			// example "card-database-abc_0_en_0.0" gives ("card-database-abc_0_en", "0.0").
			int separatorIndex = documentNameAndVersion.LastIndexOf('_');
			// With no underscore, or one at the very end, the whole string is the name and "0.0"
			// is the version, so "gifts" gives ("gifts", "0.0") and "gifts_" gives ("gifts_",
			// "0.0").
			if (separatorIndex > -1 && separatorIndex + 1 < documentNameAndVersion.Length)
			{
				return new Tuple<string, string>(documentNameAndVersion.Substring(0, separatorIndex), documentNameAndVersion.Substring(separatorIndex + 1));
			}
			return new Tuple<string, string>(documentNameAndVersion, "0.0");
		}

		public static string GetDocumentID(string documentName, string version)
		{
			return documentName + "_" + version;
		}

		public static string GetSetCompendiumID(string set)
		{
			// For set "abc" this gives "abc-compendium_0.0".
			return GetDocumentID(set + "-compendium", VERSION_COMPENDIUM_SET);
		}

		public static string GetCardDatabaseID(string set, string locale)
		{
			// For set "abc" and locale "en" this gives "card-database-abc_0_en_0.0";
			// GetCardDatabaseName builds the same string without the "_0.0" suffix.
			return GetDocumentID("card-database-" + set + "_0_" + locale, VERSION_CARD_DATABASE);
		}

		public static string GetSeasonKey(uint season)
		{
			return $"season{season}";
		}

		public static string GetSeasonDocID_V_2_0(uint season)
		{
			// Pads the season to four digits and uses version 0.2, so season 7 gives
			// "season_0007_0.2"; seasons above 9999 print all their digits.
			return $"season_{season:0000}_0.2";
		}

		public static string GetCardDatabaseName(string set, string locale)
		{
			return "card-database-" + set + "_0_" + locale;
		}

		public static string GetCardDatabaseIDFromManifestEntry(string entry)
		{
			// The entry is used as a composite format string with "en" at {0}, so "abc_0_{0}"
			// gives "card-database-abc_0_en"; an entry with stray braces makes string.Format throw
			// FormatException.
			return "card-database-" + string.Format(entry, "en");
		}

		public static async Task<List<string>> GetENCardDatabaseConfigNames(IConfigLoader configLoader)
		{
			List<string> names = new List<string>();
			List<string> cdt = await configLoader.GetValueAsync<List<string>>(DOC_CARD_DATABASE_MANIFEST, KEY_CARD_DATABASE_MANIFEST, null);
			// A null manifest value yields an empty list rather than null.
			if (cdt == null)
			{
				return names;
			}
			foreach (string entry in cdt)
			{
				names.Add(GetCardDatabaseIDFromManifestEntry(entry));
			}
			return names;
		}

		public static async Task<string> GetCardDatabaseManifestRevision(IConfigLoader configLoader)
		{
			// Requires the loader to also implement IAsyncConfigDocLoader, or the cast throws
			// InvalidCastException. The fetch is awaited first so the cached copy read next
			// reflects it, and both error callbacks are empty, so errors are not reported here.
			await ((IAsyncConfigDocLoader)configLoader).GetDocumentAsync(DOC_CARD_DATABASE_MANIFEST, delegate(ErrorResponse response)
			{
			});
			return configLoader.GetCachedDocument(DOC_CARD_DATABASE_MANIFEST, delegate(ErrorResponse response)
			{
			}).revision;
		}

		public static string GetCachedRevision(ConfigDocumentList cachedDocuments, string id)
		{
			// An id that is not cached yields an empty string rather than null.
			string revision = "";
			if (cachedDocuments.documents.TryGetValue(id, out var cachedDoc))
			{
				revision = cachedDoc.revision;
			}
			return revision;
		}

		/// <summary>
		/// Returns true when the document was added or its revision differs from the cached one,
		/// and false when the revisions match, leaving the cache untouched. Revisions are compared
		/// only for equality, so any differing revision replaces the cached document, older or
		/// newer.
		/// </summary>
		public static bool UpdateCache(ref ConfigDocumentList cachedDocuments, ConfigDocument newDocument)
		{
			if (cachedDocuments.documents.TryGetValue(newDocument.id, out var cachedDoc))
			{
				if (cachedDoc.revision == newDocument.revision)
				{
					return false;
				}
				cachedDocuments.documents[newDocument.id] = newDocument;
			}
			else
			{
				cachedDocuments.documents.Add(newDocument.id, newDocument);
			}
			return true;
		}

		public static ConfigDocumentList LoadAllConfigsFromDisk(string configCacheFolder, ILogger logger)
		{
			Dictionary<string, ConfigDocument> configCache = new Dictionary<string, ConfigDocument>();
			if (Directory.Exists(configCacheFolder))
			{
				// Only *.json files directly inside the folder are read, not those in subfolders.
				string[] files = Directory.GetFiles(configCacheFolder, JSON_FILE_WILDCARD);
				foreach (string file in files)
				{
					try
					{
						ConfigDocument doc = JsonConvert.DeserializeObject<ConfigDocument>(File.ReadAllText(file), DeserializeResolver.settings);
						// Documents with a null or empty id are skipped without logging.
						if (!string.IsNullOrEmpty(doc.id))
						{
							// Add throws on a duplicate id, which the catch below logs, so the
							// first file read for an id is kept.
							configCache.Add(doc.id, doc);
						}
					}
					catch (Exception exception)
					{
						// A bad file is logged and skipped so the remaining files still load; the
						// logger may be null.
						logger?.Log("failed to deserialize data at path '" + file + "' exception: '" + exception.Message + "'", LogFlag.Error);
					}
				}
			}
			// A missing folder produces a list with an empty dictionary.
			return new ConfigDocumentList
			{
				documents = configCache
			};
		}

		public static void SaveConfigToDisk(string configCacheFolder, ConfigDocument config, ILogger logger)
		{
			try
			{
				string json = JsonConvert.SerializeObject(config, SerializeResolver.settings);
				// The file name comes from the document id, so a later save of the same id
				// overwrites it. The folder must already exist; otherwise the write throws and the
				// error is only logged.
				File.WriteAllText(Path.Combine(configCacheFolder, config.id + JSON_FILE_EXTENSION), json);
			}
			catch (Exception exception)
			{
				logger?.Log("failed to save config document '" + config.id + "' to disk because of exception '" + exception.Message + "'", LogFlag.Error);
			}
		}

		[Obsolete("We no longer will load from a combined config cache doc")]
		public static ConfigDocumentList LoadFromDisk(string file)
		{
			// A missing file produces a list with an empty dictionary instead of an error.
			if (!File.Exists(file))
			{
				Console.WriteLine("Creating new config document list because none exists at '" + file + "'.");
				ConfigDocumentList configDocumentList = default(ConfigDocumentList);
				configDocumentList.documents = new Dictionary<string, ConfigDocument>();
				return configDocumentList;
			}
			try
			{
				string json = File.ReadAllText(file);
				Console.WriteLine("reading json for '" + file + "'");
				ConfigDocumentList configDocumentList = JsonConvert.DeserializeObject<ConfigDocumentList>(json);
				// JSON that lacks a documents field leaves the dictionary null, so it is replaced
				// with an empty one.
				if (configDocumentList.documents == null)
				{
					configDocumentList.documents = new Dictionary<string, ConfigDocument>();
				}
				return configDocumentList;
			}
			catch (JsonSerializationException ex)
			{
				Console.WriteLine("failed to deserialize data at path '" + file + "' exception: '" + ex.Message + "'");
				// On failure the default value is returned, whose documents dictionary is null,
				// unlike the missing-file case.
				return default(ConfigDocumentList);
			}
			catch (Exception exception)
			{
				Console.WriteLine($"failed to deserialized to to unexpected exception: {exception}");
				return default(ConfigDocumentList);
			}
		}

		[Obsolete("We no longer will load from a combined config cache doc")]
		public static bool SaveToDisk(string filePath, ConfigDocumentList documents)
		{
			if (!Directory.Exists(Path.GetDirectoryName(filePath)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(filePath));
			}
			// Serialization runs outside the try, so its exceptions reach the caller; only
			// IOException from the write is turned into a false result.
			string json = JsonConvert.SerializeObject(documents);
			try
			{
				File.WriteAllText(filePath, json);
			}
			catch (IOException ex)
			{
				Console.WriteLine("failed to save config documents to disk because of exception '" + ex.Message + "'");
				return false;
			}
			return true;
		}
	}
}
