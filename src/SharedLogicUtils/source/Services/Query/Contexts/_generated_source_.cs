using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using MatchLogic;
using Newtonsoft.Json;
using SharedLogicUtils.Config;
using SharedLogicUtils.Config.Models;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.Loading;
using SharedLogicUtils.source.Attributes;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Analytics;
using SharedLogicUtils.source.DataTypes.ServerAnalytics;
using SharedLogicUtils.source.LearningLab;
using SharedLogicUtils.source.LocalizationDebug;
using SharedLogicUtils.source.Logging;
using SharedLogicUtils.source.Logging.Implementations;
using SharedLogicUtils.source.Permissions;
using SharedLogicUtils.source.Services.Query.Contexts;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class ItemGrantContext : RainierContext
    {
        public const string SETUP_GRANT_NEW_ACCOUNT_ITEMS = "account-setup-grant-new-account-items";

        /// <summary>
        /// Lists start empty instead of null so a payload with no sets or decks still serializes as
        /// an empty array.
        /// </summary>
        [DefaultValueObject(typeof(List<string>))]
        public List<string> setNames = new List<string>();

        [DefaultValueObject(typeof(List<string>))]
        public List<string> deckConfigs = new List<string>();

        public ItemGrantContext()
        {
        }

        public ItemGrantContext(string query)
            : base(query, RainierContextType.ACCOUNT)
        {
        }
    }

    public class LearningLabContext : RainierContext
    {
        public const string GET_LESSON_PROGRESS = "get-lesson-progress";

        public const string SET_LESSON_PROGRESS = "set-lesson-progress";

        public List<string> LessonKeys;

        public string LessonKey;

        public LessonStatus LessonStatus;

        public LearningLabContext()
        {
        }

        public LearningLabContext(string query)
            : base(query, RainierContextType.LEARNING_LAB)
        {
        }
    }

    public class LocalizationDebugCredentialsContext : RainierContext
    {
        public const string GET_LOCALIZATION_REALTIME_UPDATE_KEY = "get-localization-realtime-update-key";

        public LocalizationDebugCredentialsContext()
        {
        }

        public LocalizationDebugCredentialsContext(string pQuery)
            : base(pQuery, RainierContextType.LOCALIZATION_DEBUG_CREDENTIALS)
        {
        }
    }

    public class MatchmakingContext : RainierContext
    {
        public GameplayType gameplayType = GameplayType.OneV1;

        public GameMode gameMode = GameMode.StandardUnlimited;

        public string lobbyCode = "";

        public string outfitID = "";

        public string deckID = "";

        public string inviteGuid = "";

        public List<string> sets;

        public List<string> cardDatabaseConfigs;

        /// <summary>
        /// Default match length used when the sender does not override it; the unit is whatever the
        /// match code reads.
        /// </summary>
        public float matchTime = 1500f;

        public bool useAutoSelect = true;

        public bool useMatchTimer = true;

        public bool useOperationTimer = true;

        [Obsolete("not used as of version 3.3.x")]
        public uint currentSeason;

        public string cardDataVersion = "";

        public MatchmakingContext()
        {
        }

        public MatchmakingContext(string query)
            : base(query, RainierContextType.MATCHMAKING)
        {
        }

        /// <summary>
        /// Null set and config lists print as empty, not as an error; every field is placed on its
        /// own line after the base text.
        /// </summary>
        public override string ToString()
        {
            string arg = "";
            if (sets != null)
            {
                arg = string.Join(", ", sets);
            }
            string arg2 = "";
            if (cardDatabaseConfigs != null)
            {
                arg2 = string.Join(", ", cardDatabaseConfigs);
            }
            return base.ToString() + "\n" + $"{"gameplayType"}:{gameplayType}\n" + $"{"gameMode"}:{gameMode}\n" + "lobbyCode:" + lobbyCode + "\noutfitID:" + outfitID + "\ndeckID:" + deckID + "\ninviteGuid:" + inviteGuid + "\nsets:" + arg + "\ncardDatabaseConfigs:" + arg2 + "\n" + $"{"matchTime"}:{matchTime}\n" + $"{"useAutoSelect"}:{useAutoSelect}\n" + $"{"useMatchTimer"}:{useMatchTimer}\n" + $"{"useOperationTimer"}:{useOperationTimer}\n" + $"{"currentSeason"}:{currentSeason}\n" + "cardDataVersion:" + cardDataVersion + "\n";
        }
    }

    public class MatchOperationUpdateContext : RainierContext
    {
        public int expDelta;

        public int prizeCardsTaken;

        public uint playedTurnsThisGame;

        public uint playedTurns;

        public uint totalDamage;

        public uint cardsPlayed;

        public bool win;

        public MatchOperationUpdateContext()
        {
        }

        public MatchOperationUpdateContext(string query)
            : base(query, RainierContextType.PRESTIGE)
        {
        }
    }

    public class MatchSharedContext
    {
        public GameMode gameMode;

        public GameplayType gameplayType;

        public float matchTime;

        public bool useAutoSelect;

        public bool useMatchTimer;

        public bool useOperationTimer;

        /// <summary>
        /// Encoding and FromBytes must stay symmetric: UTF-8 JSON of the public fields, which both
        /// ends must share.
        /// </summary>
        public byte[] ToBytes()
        {
            string value = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(value);
        }

        /// <summary>
        /// Newtonsoft returns null for the JSON literal null, and GetString throws on a null array.
        /// </summary>
        public static MatchSharedContext FromBytes(byte[] data)
        {
            return JsonConvert.DeserializeObject<MatchSharedContext>(Encoding.UTF8.GetString(data));
        }
    }

    public class OfflineMatchContext : RainierContext
    {
        public const string OFFLINE_GET_AI_CUSTOMIZATIONS = "offline-get-ai-customizations";

        [DefaultValue(default(GameMode))]
        public GameMode gameMode;

        public OfflineMatchContext()
        {
        }

        public OfflineMatchContext(string query)
            : base(query, RainierContextType.OFFLINE_MATCH)
        {
        }
    }

    public class PlayerContext : RainierContext
    {
        public const string SETUP_SET_ACTIVE_DECK = "player-setup-set-active-deck";

        public const string UNSET_ACTIVE_DECK = "player-unset-active-deck";

        public const string SETUP_SET_FTUE_CHECKPOINT = "player-setup-set-ftue-checkpoint";

        public const string SETUP_SET_FTUE_CHECKPOINT_AND_QUEST = "player-setup-set-ftue-checkpoint-and-quest";

        public const string SETUP_GET_FTUE_VERSION = "player-setup-get-ftue-version";

        public const string SET_PREFERRED_LOCALE = "set-preferred-locale";

        [DefaultValue(default(GameMode))]
        public GameMode gameModeForDeck;

        [DefaultValue(null)]
        public string deckToSetActive;

        [DefaultValue(0)]
        public int checkpointToSetFTUE;

        [DefaultValue(0)]
        public int addTimeInFTUE;

        /// <summary>
        /// Newer clients send the list form; the single-dictionary field below stays only so older
        /// payloads still deserialize.
        /// </summary>
        [DefaultValue(null)]
        public List<Dictionary<string, object>> analyticsKeys_V_5_6_0;

        [DefaultValue(null)]
        [Obsolete("Keep for backwards compatibility prior to 5.6.0")]
        public Dictionary<string, object> analyticsKeys;

        [DefaultValue(null)]
        public string localeToSet;

        /// <summary>
        /// The initializer and attribute agree on "1.0" so omitting the field in JSON keeps the
        /// same value as sending it.
        /// </summary>
        [DefaultValue("1.0")]
        public string playerFtueVersion = "1.0";

        public PlayerContext()
        {
        }

        public PlayerContext(string query)
            : base(query, RainierContextType.PLAYER)
        {
        }
    }

    public class PlayerStatsContext : RainierContext
    {
        public const string QUERY_READ_PLAYER_STATS = "test-read-player-stats";

        public const string VIEW_PENDING_MATCH_CURRENCY = "view-pending-match-currency";

        public const string GRANT_PENDING_STATS_CURRENCY = "grant-pending-stats-currency";

        public const string READ_PLAYER_STATS = "read-player-stats";

        public const string READ_ALL_PLAYER_STATS = "read-all-player-stats";

        [DefaultValue(default(GameplayType))]
        public GameplayType gameplayType;

        [DefaultValue(default(GameMode))]
        public GameMode gameMode;

        public PlayerStatsContext()
        {
        }

        public PlayerStatsContext(string query)
            : base(query, RainierContextType.PLAYER_STATS)
        {
        }
    }

    public class PrestigeContext : RainierContext
    {
        public const string SETUP_GET_INFO = "prestige-setup-get-info";

        public const string SETUP_CALCULATE_EXPERIENCE_AND_REWARDS = "prestige-calculate-experience-and-rewards";

        public const string SETUP_FINALIZE_PRESTIGE_UPDATE = "prestige-finalize-prestige-update";

        public const string UPDATE_PRESTIGE_PROFILE = "prestige-update-profile";

        [DefaultValue(0)]
        public int expToAdd;

        [DefaultValue(0)]
        public int expForPreviousMatch;

        [DefaultValue(0)]
        public int prizeCardsAwarded;

        [DefaultValue(0)]
        public int opponentPrizeCardsAwarded;

        [DefaultValue(0)]
        public uint playedTurns;

        [DefaultValue(0)]
        public uint totalDamage;

        [DefaultValue(0)]
        public uint cardsPlayed;

        [DefaultValue(null)]
        public string gameEndReason;

        [DefaultValue(false)]
        public bool completedMatch;

        [DefaultValue(false)]
        public bool wonMatch;

        [DefaultValue(0)]
        public int previousWinStreak;

        [DefaultValue(default(GameplayType))]
        public GameplayType gameplayType;

        public PrestigeContext()
        {
        }

        public PrestigeContext(string query)
            : base(query, RainierContextType.PRESTIGE)
        {
        }

        /// <summary>
        /// Prints only a subset of fields and, unlike the base, omits query and queryType.
        /// </summary>
        public override string ToString()
        {
            return "PrestigeContextServer:\n" + $"expToAdd: {expToAdd}\n" + $"prizeCardsAwarded: {prizeCardsAwarded}\n" + $"playedTurns: {playedTurns}\n" + $"totalDamage: {totalDamage}\n" + $"cardsPlayed: {cardsPlayed}\n" + $"completedMatch: {completedMatch}\n" + $"wonMatch: {wonMatch}\n";
        }
    }

    public class ProfileSetupContext
    {
        public ProfileSetupType type;
    }

    public class RainierContext
    {
        public enum RainierContextType
        {
            NONE,
            INVENTORY,
            QUEST,
            MATCHMAKING,
            SEASON_RANK,
            ACCOUNT,
            BOOSTER,
            PRESTIGE,
            CARD,
            GAME,
            EXPANSION_CHALLENGE,
            COMMERCE,
            PLAYER,
            DUST,
            CONSENT,
            ELO,
            PLAYER_STATS,
            CLIENT_ANALYTICS,
            OFFLINE_MATCH,
            BATTLE_BOX,
            INBOX,
            ENDGAMEUPDATE,
            GIFT,
            LOCALIZATION_DEBUG_CREDENTIALS,
            CARD_DEX,
            FTUE_RESET,
            LEARNING_LAB,
            DECK_STATS,
            BUILD_AND_BATTLE,
            LEADERBOARD,
            COUNT
        }

        /// <summary>
        /// The backing field is private, so only the public contextVersion property is written by
        /// the JSON serializer, which triggers the lazy fill above on serialization.
        /// </summary>
        [DefaultValue(null)]
        private SemVer ver;

        [DefaultValue(null)]
        public string query;

        [DefaultValue(null)]
        public string meta;

        /// <summary>
        /// -1 marks that no key version was chosen; the attribute matches the field's initial value
        /// so default-omitting serializers treat both alike.
        /// </summary>
        [DefaultValue(-1)]
        public int keyVersion = -1;

        [DefaultValue(RainierContextType.NONE)]
        public RainierContextType queryType;

        [DefaultValue(ActionGroupType.None)]
        public ActionGroupType actionGroupType;

        public SemVer contextVersion
        {
            get
            {
                if (ver != null)
                {
                    return ver;
                }
                // A negative component such as an unset Build of -1 would wrap to a huge value on
                // the uint cast.
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                ver = new SemVer((uint)version.Major, (uint)version.Minor, (uint)version.Build);
                return ver;
            }
            set
            {
                ver = value;
            }
        }

        public RainierContext()
        {
        }

        public RainierContext(string query, RainierContextType queryType)
        {
            this.query = query;
            this.queryType = queryType;
        }

        /// <summary>
        /// The payload is the JSON of the runtime type, so subclass fields are included; the
        /// receiver must deserialize into the matching subclass to read them back.
        /// </summary>
        public byte[] ToByteArray()
        {
            string value = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(value);
        }

        public override string ToString()
        {
            return "query: '" + query + "'\n" + $"queryType: '{queryType}'\n" + "meta: '" + meta + "'";
        }
    }

    public class RainierContext<T> : RainierContext
        where T : class
    {
        [DefaultValue(null)]
        public T Value;

        /// <summary>
        /// The typed wrapper always sends queryType NONE, so the receiver must route it by the
        /// query id alone.
        /// </summary>
        public RainierContext(string queryId, T value)
            : base(queryId, RainierContextType.NONE)
        {
            Value = value;
        }

        public RainierContext()
        {
        }
    }

    public class SeasonRankContext : RainierContext
    {
        public const string SETUP_CLAIM_REWARDS_V_1_0 = "season-rank-setup-claim-rewards-v-1-0";

        public const string SELECT_DEV_UPDATE_SEASON_KEY = "season-rank-select-dev-update-season-key";

        public const string SELECT_DEV_UPDATE_SEASON_KEY_V_1_0 = "season-rank-select-dev-update-season-key-v-1-0";

        public const string SELECT_SEASON_REWARDS_V_1_0 = "season-rewards-get-v-1-0";

        public const string CLEAR_PREVIOUS_MATCH_EXP_DELTA = "season-rank-clear-previous-match-exp-delta";

        public const string GET_SEASON_RANK_INFO = "season-rank-get-season-rank-info";

        public const string RESET_SEASON_PROGRESSION = "season-rank-progression-reset";

        public int expDelta;

        public bool setExp;

        public bool setHighestExp;

        public uint expSetAmount;

        public bool setPreviousMatchExpDelta;

        public int previousMatchExpDeltaSetAmount;

        public int winsDelta;

        public bool setWins;

        public uint winSetAmount;

        public int lossesDelta;

        public bool setLosses;

        public uint lossSetAmount;

        public bool setSeasonMatches;

        public uint seasonMatchAmount;

        public bool setPreviousWin;

        public bool incrementSeason;

        public bool setSeason;

        public uint seasonSetAmount;

        public bool setClaimedExp;

        /// <summary>
        /// Older clients send numeric claimed-prize ids; the _V_1_0 list carries string ids for
        /// newer queries.
        /// </summary>
        public List<uint> claimedPrizesSetAmount = new List<uint>();

        public List<string> claimedPrizesSetAmount_V_1_0 = new List<string>();

        public bool devCompletedMatch;

        public bool devWonMatch;

        public uint devConsecutiveWins;

        public uint currentSeason;

        public ProgressionSource progressionSource;

        public GameplayType gameplayType;

        public string gameMode = string.Empty;

        public SeasonRankContext()
        {
        }

        public SeasonRankContext(string query)
            : base(query, RainierContextType.SEASON_RANK)
        {
        }

        /// <summary>
        /// Sets the season the query applies to; the single-argument constructor leaves it 0.
        /// </summary>
        public SeasonRankContext(string query, uint season)
            : base(query, RainierContextType.SEASON_RANK)
        {
            currentSeason = season;
        }
    }

    [Obsolete]
    public class SetupMatchmakingQueryContext : RainierContext
    {
        public List<string> profileKeys = new List<string>();

        public List<string> collectionIds = new List<string>();

        public List<string> configKeys = new List<string>();
    }
}

namespace SharedLogicUtils.source.Permissions
{
    public class ConfigPermissionsService : PermissionsService
    {
        private readonly IConfigLoader _configLoader;

        private readonly List<string> _permissionsMaps;

        public static List<string> DefaultPermissionMaps = new List<string> { "DefaultPermissionsMap", "AModePermissionsMap", "BModePermissionsMap" };

        public ConfigPermissionsService(IConfigLoader configLoader, ILogger logger, List<string> permissionsMaps)
            : base(logger)
        {
            _configLoader = configLoader;
            _permissionsMaps = permissionsMaps;
        }

        /// <summary>
        /// Every configured map name always ends up with an entry: the config value when it is
        /// found, otherwise an empty map plus an error, so HasPermission later returns false
        /// instead of failing on a missing map.
        /// </summary>
        public override async Task DownloadPermissionsAsync(Action<ErrorResponse> onError = null)
        {
            try
            {
                // The cast throws when the loader does not also implement IAsyncConfigDocLoader;
                // the catch below then sets every map empty and reports one error per map.
                ConfigDocument value = await ((IAsyncConfigDocLoader)_configLoader).GetDocumentAsync("permissions_0.0", onError);
                foreach (string permissionsMap in _permissionsMaps)
                {
                    if (!value.TryGetValue<Dictionary<string, bool>>(permissionsMap, out var value2, onError))
                    {
                        SetPermissionsFromConfigValue(permissionsMap, null, onError);
                    }
                    else
                    {
                        SetPermissionsFromConfigValue(permissionsMap, value2, onError);
                    }
                }
            }
            catch (Exception arg)
            {
                foreach (string permissionsMap2 in _permissionsMaps)
                {
                    string arg2 = $"Failed to deserialize PermissionsMap from config doc async:\n{arg}";
                    SetPermissionsOnError(permissionsMap2, onError, arg2);
                }
            }
        }

        /// <summary>
        /// Reads the same permissions_0.0 document from cache without waiting; only maps the cache
        /// returns are set here, so a name absent from the result keeps whatever entry it had
        /// before, or none.
        /// </summary>
        public override void LoadPermissionsImmediately(Action<ErrorResponse> onError = null)
        {
            try
            {
                foreach (KeyValuePair<string, Dictionary<string, bool>> cachedValue in _configLoader.GetCachedValues<Dictionary<string, bool>>("permissions_0.0", _permissionsMaps, onError))
                {
                    SetPermissionsFromConfigValue(cachedValue.Key, cachedValue.Value, onError);
                }
            }
            catch (Exception arg)
            {
                foreach (string permissionsMap in _permissionsMaps)
                {
                    string arg2 = $"Failed to deserialize PermissionsMap from cache:\n{arg}";
                    SetPermissionsOnError(permissionsMap, onError, arg2);
                }
            }
        }

        /// <summary>
        /// A null value counts as a failure: the map is replaced with an empty one and error 42075
        /// is raised, never left untouched.
        /// </summary>
        private void SetPermissionsFromConfigValue(string configKey, Dictionary<string, bool> configValues, Action<ErrorResponse> onError)
        {
            if (configValues != null)
            {
                base.PermissionsMap[configKey] = configValues;
                // Logs every loaded map, not just the one set here, so each successive load
                // repeats the earlier maps' contents.
                _logger?.Log("Loaded Permissions:\n" + string.Join("\n", base.PermissionsMap.Select((KeyValuePair<string, IReadOnlyDictionary<string, bool>> pair) => pair.Key + ": {\n" + string.Join("\n", pair.Value.Select((KeyValuePair<string, bool> p) => $"{p.Key}: {p.Value}")) + "\n}")), LogFlag.Log);
                return;
            }
            string message = "Unable to get PermissionsMap data from config doc";
            SetPermissionsOnError(configKey, onError, message);
        }

        private void SetPermissionsOnError(string configKey, Action<ErrorResponse> onError, string message)
        {
            // An empty map instead of a removed key lets HasPermission find the map and fall back
            // to the default map for each permission.
            base.PermissionsMap[configKey] = new Dictionary<string, bool>();
            onError?.Invoke(new ErrorResponse(42075, message));
            _logger?.Log(message, LogFlag.Error);
        }
    }

    public class MockPermissionsService : PermissionsService
    {
        private IReadOnlyDictionary<string, bool> _defaultFeatureMap = new Dictionary<string, bool>
        {
            {
                "PurchasePromoItems",
                false
            },
            {
                "NewsPages",
                false
            },
            {
                "CustomerSupport",
                false
            },
            {
                "VisitForum",
                false
            },
            {
                "AcceptTOS",
                false
            },
            {
                "DaldedorWebsite",
                false
            },
            {
                "RankedMatchmaking",
                false
            },
            {
                "FileBugReport",
                false
            }
        };

        /// <summary>
        /// A null argument uses the built-in map in which every feature is off; the map is stored
        /// as the default map, which HasPermission reads.
        /// </summary>
        public MockPermissionsService(Dictionary<string, bool> overrideDefaultMap = null)
            : base(new ConsoleLogger())
        {
            Dictionary<string, IReadOnlyDictionary<string, bool>> permissionsMap = base.PermissionsMap;
            string key = "DefaultPermissionsMap";
            IReadOnlyDictionary<string, bool> overrideMap = overrideDefaultMap;
            permissionsMap.Add(key, overrideMap ?? _defaultFeatureMap);
        }

        public override Task DownloadPermissionsAsync(Action<ErrorResponse> onError = null)
        {
            return Task.CompletedTask;
        }

        public override void LoadPermissionsImmediately(Action<ErrorResponse> onError = null)
        {
        }
    }

    public abstract class PermissionsService : IService
    {
        protected readonly ILogger _logger;

        public Dictionary<string, IReadOnlyDictionary<string, bool>> PermissionsMap { get; protected set; }

        protected PermissionsService(ILogger logger)
        {
            PermissionsMap = new Dictionary<string, IReadOnlyDictionary<string, bool>>();
            _logger = logger;
        }

        public abstract Task DownloadPermissionsAsync(Action<ErrorResponse> onError = null);

        public abstract void LoadPermissionsImmediately(Action<ErrorResponse> onError = null);

        /// <summary>
        /// Lookup order is the named map first, then DefaultPermissionsMap, then false. Example:
        /// HasPermission("NewsPages", "AModePermissionsMap") with no NewsPages entry in that map
        /// returns the default map's value, and if the default map lacks it too the result is false
        /// with an error logged.
        /// </summary>
        public bool HasPermission(string permission, string mapName = "DefaultPermissionsMap")
        {
            if (PermissionsMap == null)
            {
                _logger?.Log("PermissionsMap has not been initialized", LogFlag.Error);
                return false;
            }
            // A missing map name returns false at once and does not fall back to the default map;
            // only a missing permission inside an existing map does.
            if (!PermissionsMap.TryGetValue(mapName, out var value))
            {
                _logger?.Log("PermissionsMap does not contain a map name of " + mapName, LogFlag.Error);
                return false;
            }
            if (value.TryGetValue(permission, out var value2))
            {
                return value2;
            }
            // The recursion stops after one step because the fallback call passes the default map
            // name, which takes the final branch on a second miss.
            if (mapName != "DefaultPermissionsMap")
            {
                return HasPermission(permission, "DefaultPermissionsMap");
            }
            _logger?.Log("Unknown permission " + permission + " requested. Returning false.", LogFlag.Error);
            return false;
        }
    }
}

namespace SharedLogicUtils.source.Logging
{
    public static class LogFlagExtensions
    {
        public static LogFlag ToLogFlag(this RainierServiceLogger.LogLevel level)
        {
            // HasFlag is true only when every AllLevels bit is set, so a level with just some of
            // those bits falls through to the per-bit mapping below instead of becoming Any.
            if (level.HasFlag(RainierServiceLogger.LogLevel.AllLevels))
            {
                return LogFlag.Any;
            }
            LogFlag logFlag = LogFlag.None;
            if ((level & RainierServiceLogger.LogLevel.Log) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Log;
            }
            if ((level & RainierServiceLogger.LogLevel.Warning) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Warning;
            }
            if ((level & RainierServiceLogger.LogLevel.Error) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Error;
            }
            if ((level & RainierServiceLogger.LogLevel.AIBot) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.AIBot;
            }
            if ((level & RainierServiceLogger.LogLevel.PerfDash) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.PerfDash;
            }
            // MatchNetworkingDebug has no flag of its own and is reported as Info; a level holding
            // none of the listed bits maps to LogFlag.None.
            if ((level & RainierServiceLogger.LogLevel.MatchNetworkingDebug) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Info;
            }
            return logFlag;
        }
    }
}

namespace SharedLogicUtils.source.Logging.Implementations
{
    public class ConsoleLogger : ILogger
    {
        private readonly LogFlag enabledFlags;

        public ConsoleLogger(LogFlag enabledFlags = LogFlag.Any)
        {
            this.enabledFlags = enabledFlags;
        }

        public void Log(string message, LogFlag flags = LogFlag.Any)
        {
            // A message prints when either side is Any or the two flag sets share a bit, but never
            // when either side is zero, so LogFlag.None as the enabled set silences everything,
            // Any included.
            if (enabledFlags != 0 && flags != 0 && (((enabledFlags & flags) > LogFlag.None) || enabledFlags == LogFlag.Any || flags == LogFlag.Any))
            {
                Console.WriteLine(message);
            }
        }
    }

    public class NullLogger : ILogger
    {
        public void Log(string message, LogFlag flags = LogFlag.None)
        {
        }
    }
}

namespace SharedLogicUtils.source.LocalizationDebug
{
    public class LocalizationDebugData
    {
    }
}

namespace SharedLogicUtils.source.LearningLab
{
    [Serializable]
    [JsonObject]
    public class LearningLabData
    {
        public string ConfigBuilderID;

        public string NameLocId;

        public string DescriptionLocId;

        public string StartDateRange;

        public string EndDateRange;

        public bool isClassroom;

        public string LearningLabKey;

        public int LessonType;

        public string LessonControllerName;

        public LessonStatus LessonStatus;

        public string ProfessorDialogueLocId;

        public string ProfessorGestureKey;

        public int Difficulty;

        public string BackgroundAssetName;
    }
}

namespace SharedLogicUtils.source.FeatureFlags
{
    public class AllFeatureFlagsDisabled : IFeatureFlagIsEnabled
    {
        public bool IsFeatureEnabled(string featureName)
        {
            return false;
        }
    }

    public class ConfigFeatureFlagService : FeatureFlagService
    {
        private readonly IConfigLoader _configLoader;

        public ConfigFeatureFlagService(IConfigLoader configLoader, ILogger logger)
            : base(logger)
        {
            _configLoader = configLoader;
        }

        public ConfigFeatureFlagService(IConfigLoader configLoader)
            : this(configLoader, new ConsoleLogger())
        {
        }

        public override async Task DownloadFeatureFlagsAsync(Action<ErrorResponse> onError = null)
        {
            try
            {
                Dictionary<string, Dictionary<string, bool>> configValue = await _configLoader.GetValueAsync<Dictionary<string, Dictionary<string, bool>>>("feature-flags_0.0", "featureMap");
                SetFeatureFlagFromConfigValue(configValue, onError);
            }
            catch (Exception exception)
            {
                SetFeatureFlagOnException(exception, onError);
            }
        }

        public override void LoadFeatureFlagsImmediately(Action<ErrorResponse> onError = null)
        {
            try
            {
                Dictionary<string, Dictionary<string, bool>> configValue = _configLoader.GetCachedValue<Dictionary<string, Dictionary<string, bool>>>("feature-flags_0.0", "featureMap");
                SetFeatureFlagFromConfigValue(configValue, onError);
            }
            catch (Exception exception)
            {
                SetFeatureFlagOnException(exception, onError);
            }
        }

        /// <summary>
        /// The config value is itself keyed by "featureMap", so the lookup unwraps one nested
        /// level: {"featureMap": {"NewsPages": true}} yields a map with NewsPages enabled.
        /// </summary>
        private void SetFeatureFlagFromConfigValue(Dictionary<string, Dictionary<string, bool>> configValue, Action<ErrorResponse> onError)
        {
            if (configValue != null && configValue.TryGetValue("featureMap", out var value))
            {
                FeatureMap = value;
                _logger?.Log("Loaded Feature Flags:\n" + string.Join("\n", FeatureMap.Select((KeyValuePair<string, bool> pair) => $"{pair.Key}: {pair.Value}")), LogFlag.Log);
                return;
            }
            // Any failure leaves an empty map instead of null, so later IsFeatureEnabled calls
            // return false quietly instead of logging "not initialized".
            FeatureMap = new Dictionary<string, bool>();
            onError?.Invoke(new ErrorResponse(42075, "Unable to get FeatureMap data from config doc"));
            _logger?.Log("Unable to get FeatureMap data from config doc", LogFlag.Error);
        }

        /// <summary>
        /// The same cache-worded message is used for download failures too, since both load paths
        /// route their exceptions here.
        /// </summary>
        private void SetFeatureFlagOnException(Exception exception, Action<ErrorResponse> onError)
        {
            FeatureMap = new Dictionary<string, bool>();
            onError?.Invoke(new ErrorResponse(42075, $"Failed to deserialize featureMap from cache:\n{exception}"));
            _logger?.Log($"Failed to deserialize featureMap from cache:\n{exception}", LogFlag.Error);
        }
    }

    public abstract class FeatureFlagService : IFeatureFlagIsEnabled, ILoadFeatureFlags, ILoadFeatureFlagsAsync
    {
        protected readonly ILogger _logger;

        public IReadOnlyDictionary<string, bool> FeatureMap { get; protected set; }

        protected FeatureFlagService(ILogger logger)
        {
            _logger = logger;
        }

        public abstract Task DownloadFeatureFlagsAsync(Action<ErrorResponse> onError = null);

        public abstract void LoadFeatureFlagsImmediately(Action<ErrorResponse> onError = null);

        /// <summary>
        /// FeatureMap stays null until one of the load methods runs; before that every feature
        /// reads as disabled. Unknown names are logged at Log level, not Error, and also return
        /// false.
        /// </summary>
        public bool IsFeatureEnabled(string featureName)
        {
            if (FeatureMap == null)
            {
                _logger?.Log("FeatureMap has not been initialized", LogFlag.Error);
                return false;
            }
            if (FeatureMap.TryGetValue(featureName, out var value))
            {
                return value;
            }
            _logger?.Log("Feature flag does not exist for " + featureName, LogFlag.Log);
            return false;
        }
    }
}
