/*
 * Lists consent records; ToString wraps the JSON-serialized response in brackets, as
 * "[ConsentResponse {...}]".
 */
using System;
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Consent;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [Serializable]
    public class ConsentResponse : RainierResponse
    {
        public List<ConsentData> consentDataCollection = new List<ConsentData>();

        public override string ToString()
        {
            return $"[{nameof(ConsentResponse)} {JsonConvert.SerializeObject(this)}]";
        }
    }
}
