using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    /// <summary>
    /// profileData has no default, while grantedData starts empty.
    /// </summary>
    [Serializable]
    public class ExpansionChallengeProfileResponse : RainierResponse
    {
        [JsonProperty]
        public ExpansionChallengeProfileData profileData;

        // we also provide the current specific grants granted by the operation
        public Dictionary<string, long> grantedData = new Dictionary<string, long>();
    }
}
