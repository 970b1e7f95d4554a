/*
 * Holds the serializable state of one match: identifiers, mode, two player slots, the current and
 * past operations, feature flags and the last message type seen. CopyState produces an independent
 * deep copy by a JSON round trip with automatic type names, so subtypes stored under a base-typed
 * member keep their runtime type. The debug-related properties scan the player slots and report
 * true as soon as one player qualifies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using MatchLogic;
using SharedLogicUtils.DataTypes;
using SharedSDKUtils;

namespace SharedSDKUtils
{

    [Serializable]
    public class GameState
    {
        [JsonProperty] public string matchId = "";

        [JsonProperty]
        [DefaultValue(MatchLogic.GameMode.MatchMaking)]
        public MatchLogic.GameMode gameMode = MatchLogic.GameMode.MatchMaking;

        [JsonProperty]
        [DefaultValue(MatchLogic.GameplayType.Standard)]
        public MatchLogic.GameplayType gameplayType = MatchLogic.GameplayType.Standard;
        
        /// <summary>
        /// The private setter still receives values on deserialization because of JsonProperty;
        /// other code changes it only through SetLastMessageTypeReceived.
        /// </summary>
        [JsonProperty]
        [DefaultValue(MessageType.MatchOperation)]
        public MessageType lastMatchMessageTypeReceived { get; private set; } = MessageType.MatchOperation;
        
        [JsonProperty] public long matchStartTime;
        [JsonProperty] public string inviteGuid = "";
        [JsonProperty] public PlayerInfo[] playerInfos = new PlayerInfo[2];
        [JsonProperty] public MatchOperation CurrentOperation;
        [JsonProperty] public List<MatchOperation> PreviousOperations = new List<MatchOperation>();
        [JsonProperty] public Dictionary<string, bool> featureFlags = new Dictionary<string, bool>();

        [NonSerialized]
        private JsonSerializerSettings settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto
        };

        [JsonConstructor]
        public GameState()
        {
            // Both slots are filled so CanUseDebug and DisableGameReap can read canUseDebug
            // without a null check on a fresh state.
            playerInfos[0] = new PlayerInfo();
            playerInfos[1] = new PlayerInfo();
            PreviousOperations = new List<MatchOperation>();
        }

        public GameState CopyState()
        {
            // TypeNameHandling.Auto writes a type name only where the runtime type differs from
            // the declared one, and the same settings are needed to read it back.
            return JsonConvert.DeserializeObject<GameState>(JsonConvert.SerializeObject(this, settings), settings);
        }

        public bool CanUseDebug
        {
            get
            {
                foreach (var pi in playerInfos)
                {
                    if (pi.canUseDebug)
                        return true;
                }

                return false;
            }
        }
        
        [JsonIgnore]
        public bool DisableGameReap
        {
            get
            {
                // if any player has debug privilege and has the match timer disabled ignore game reap
                foreach (var pi in playerInfos)
                {
                    // Short-circuiting means settings is read only for players with canUseDebug.
                    if (pi.canUseDebug && pi.settings.useMatchTimer == false)
                        return true;
                }

                return false;
            }
        }

        public void SetLastMessageTypeReceived(MessageType messageType)
        {
                lastMatchMessageTypeReceived = messageType;
        }
    }
}
