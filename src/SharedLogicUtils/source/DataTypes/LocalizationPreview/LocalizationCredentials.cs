/*
 * Serializable connection values for a localization preview service: a URL, an endpoint, an API
 * key and a view id, all held as strings.
 */
using System;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.DataTypes.LocalizationPreview
{
    [Serializable]
    public class LocalizationCredentials
    {
        [JsonProperty]
        public string url;

        [JsonProperty]
        public string endpoint;

        [JsonProperty]
        public string apiKey;

        [JsonProperty]
        public string viewId;
    }
}
