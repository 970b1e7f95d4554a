using System;
using Newtonsoft.Json;

namespace SharedSDKUtils
{

    [Serializable]
    public class OperationRequest
    {
        /// <summary>
        /// if sending this request to the client, you can ignore as the client is the source of this setting
        /// </summary>
        [JsonProperty] public bool includeBaseOperation = false;
        /// <summary>
        /// Both data flags default to false, so game and card data are asked for only when set.
        /// </summary>
        [JsonProperty] public bool getGameData = false;
        [JsonProperty] public bool getCardData = false;

        [JsonProperty] public string operationID = "";
        
        [JsonConstructor]
        public OperationRequest()
        {
        }
        
    }
}
