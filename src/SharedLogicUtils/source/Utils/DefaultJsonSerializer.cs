/*
 * Implements IJsonSerializer by deserializing with the shared settings held by
 * DeserializeResolver.
 */
using Newtonsoft.Json;
using MatchLogic;

namespace SharedLogicUtils.source.Utils
{
    public class DefaultJsonSerializer : IJsonSerializer
    {
        public T DeserializeObject<T>(string jsonText)
        {
            return JsonConvert.DeserializeObject<T>(jsonText, DeserializeResolver.settings);
        }
    }
}
