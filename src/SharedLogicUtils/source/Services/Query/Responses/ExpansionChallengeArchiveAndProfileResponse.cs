/*
 * Carries the expansion challenge profile together with the active config and the archived
 * configs, each given as a string; the archive list starts empty.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [Serializable]
    public class ExpansionChallengeArchiveAndProfileResponse : RainierResponse
    {
        [JsonProperty]
        public ExpansionChallengeProfileData profileData;
        
        [JsonProperty]
        public List<string> archivedConfigs = new List<string>();
        
        [JsonProperty]
        public string activeConfig;
    }
}
