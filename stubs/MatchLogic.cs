// Stand-in for the product's MatchLogic assembly (the match engine): only the types and members
// SharedLogicUtils calls. A match fills a PlayerEntity; card data is read from JSON.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MatchLogic
{
    public enum GameMode { Standard, Expanded, CustomMatch, Casual, MatchMaking, StandardUnlimited }

    public enum GameplayType { OneV1, Standard, SandBox }

    public enum MatchMode { PvP }

    public enum MatchEventType { }

    public enum MetaDataKey { GENERATED_PRIZE_COUNT }

    public enum MatchBattleFlag { NUM_PLAY_DALDEDOR, NUM_TURNS_PLAYED, DAMAGE, TAKEN_KO }

    /// <summary>
    /// One player's side of a match, holding what the match recorded for that player.
    /// </summary>
    public class PlayerEntity
    {
        public Dictionary<MetaDataKey, object> metaData = new Dictionary<MetaDataKey, object>();
        public Dictionary<MatchBattleFlag, int> battleFlags = new Dictionary<MatchBattleFlag, int>();
        public List<string> cardsPlayed = new List<string>();

        public T GetMetaData<T>(MetaDataKey key)
        {
            return metaData.TryGetValue(key, out object value) ? (T)value : default;
        }

        public int GetTotalCardsPlayed()
        {
            return cardsPlayed.Count;
        }

        public int GetMatchBattleFlagData(MatchBattleFlag flag)
        {
            return battleFlags.TryGetValue(flag, out int value) ? value : 0;
        }
    }

    public class BoardEntity { }

    public class MatchOperation { }

    /// <summary>
    /// The card definitions a match runs on, keyed by card id.
    /// </summary>
    public class CardData
    {
        public string CardDataReleaseDate;

        [JsonProperty]
        private Dictionary<string, JObject> cards = new Dictionary<string, JObject>();

        public Dictionary<string, JObject> GetCardDictionary()
        {
            return cards;
        }
    }

    public static class DeserializeResolver
    {
        public static JsonSerializerSettings settings = new JsonSerializerSettings();
    }

    public static class SerializeResolver
    {
        public static JsonSerializerSettings settings = new JsonSerializerSettings();
    }

    /// <summary>
    /// Buffers log lines and writes them to the console on Flush.
    /// </summary>
    public static class RainierServiceLogger
    {
        [Flags]
        public enum LogLevel
        {
            None = 0,
            Log = 1,
            Warning = 2,
            Error = 4,
            AIBot = 8,
            PerfDash = 16,
            MatchNetworkingDebug = 32,
            DungeonAI = 64,
            AllLevels = Log | Warning | Error | AIBot | PerfDash | MatchNetworkingDebug | DungeonAI,
        }

        private static readonly StringBuilder buffer = new StringBuilder();

        public static void Log(string message, LogLevel level = LogLevel.Log)
        {
            lock (buffer)
            {
                buffer.AppendLine($"[{level}] {message}");
            }
        }

        public static void Flush()
        {
            lock (buffer)
            {
                Console.Write(buffer.ToString());
                buffer.Clear();
            }
        }
    }
}
