/*
 * Wraps any object as a message: the constructor serializes it to JSON, gzips it into
 * compressedValue and logs the header, while GetValue and TryGetValue reverse both steps to read
 * it back as a chosen type. The whole message, routing fields included, travels as UTF-8 JSON
 * through GetJsonBytes and GetServerMessage. Writing uses SerializeResolver.settings and reading
 * DeserializeResolver.settings, so both ends must agree on these.
 */
using System;
using System.ComponentModel;
using System.Text;
using MatchLogic;
using Newtonsoft.Json;
using SharedSDKUtils;

namespace SharedSDKUtils
{
    [Serializable]
    public class ServerMessage
    {
        [JsonProperty] public string messageID;
        /// <summary>
        /// Newtonsoft writes a byte array as a base64 string, so the gzipped payload survives the
        /// outer JSON.
        /// </summary>
        [JsonProperty] public byte[] compressedValue;
        
        [JsonProperty]
        [DefaultValue(0)]
        public int messageIndex = 0;

        [JsonProperty]
        [DefaultValue(MessageType.MatchOperation)]
        public MessageType messageType = MessageType.MatchOperation;
        
        [JsonProperty] public string matchID = "";
        [JsonProperty] public string accountID = "";
        [JsonProperty] public string operationID = "";

        [JsonConstructor]
        public ServerMessage()
        {
            // Each new or deserialized instance first gets a fresh id; a messageID present in the
            // JSON then overwrites it.
            messageID = Guid.NewGuid().ToString();
        }

        public ServerMessage(MessageType messageType, object obj, string accountID, string operationID,
            string matchID, int messageIndex = 0) : this()
        {
            // Chaining to this() has already given the message its id before the payload is built.
            this.messageType = messageType;
            this.accountID = accountID;
            this.operationID = operationID;
            this.matchID = matchID;
            this.messageIndex = messageIndex;
            var value = JsonConvert.SerializeObject(obj, SerializeResolver.settings);
            compressedValue = Compression.Zip(value);

            RainierServiceLogger.Log(Print());
            RainierServiceLogger.Log($"accountID: {accountID}, Server Message: {messageType}, matchID: {matchID},",
                RainierServiceLogger.LogLevel.DungeonAI | RainierServiceLogger.LogLevel.Warning);
            RainierServiceLogger.Flush();
        }

        public T GetValue<T>()
        {
            // Throws if compressedValue is null or not gzip, or if the JSON does not fit T.
            var result = JsonConvert.DeserializeObject<T>(Compression.Unzip(compressedValue), DeserializeResolver.settings);
            return result;
        }

        public bool TryGetValue<T>(out T result)
        {
            result = default;

            // Decompression runs before the try, so null or non-gzip bytes throw to the caller
            // instead of returning false.
            string decompressed = Compression.Unzip(compressedValue);
            
            try
            {
                result = JsonConvert.DeserializeObject<T>(decompressed, DeserializeResolver.settings);

                // A payload that is the JSON literal null deserializes to null and counts as
                // failure.
                if (result == null)
                    return false;

                return true;
            }
            catch (JsonSerializationException err)
            {
                // Only JsonSerializationException is caught and logged here; other read errors
                // still propagate.
                RainierServiceLogger.Log($"failed to convert value '{decompressed}' to type '{typeof(T)}'\n{err}", RainierServiceLogger.LogLevel.Error);
                RainierServiceLogger.Flush();
                return false;
            }
        }

        public static byte[] GetJsonBytes(ServerMessage serverMessage)
        {
            var convertedStr = JsonConvert.SerializeObject(serverMessage, SerializeResolver.settings);
            return Encoding.UTF8.GetBytes(convertedStr);
        }

        public static ServerMessage GetServerMessage(byte[] bytes)
        {
            var resultStr = Encoding.UTF8.GetString(bytes);
            return JsonConvert.DeserializeObject<ServerMessage>(resultStr, DeserializeResolver.settings);
        }

        public string Print()
        {
            // The null-conditional leaves BodySize blank when no payload is set.
            return "Server Message \n" +
                   "MsgID:" + messageID + "\n" +
                   "MatchID:" + matchID + "\n" +
                   "OperationID:" + operationID + "\n" +
                   "PlayerID:" + accountID + "\n" +
                   $"MsgType:{messageType}\n" +
                   $"BodySize:{compressedValue?.Length}\n" +
                   $"MessageIndex:{messageIndex}\n";
        }
        
        public void OverwriteDataWithNewObject(object obj)
        {
            var newData = JsonConvert.SerializeObject(obj, SerializeResolver.settings);
            // Replaces only the payload; id, type, routing fields and index stay as they were, and
            // nothing is logged.
            compressedValue = Compression.Zip(newData);
        }
    }
}
