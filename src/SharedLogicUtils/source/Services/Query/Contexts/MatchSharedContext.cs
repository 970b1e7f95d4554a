/*
 * Match settings passed as bytes: ToBytes writes the object as JSON and then encodes it as UTF-8,
 * and FromBytes reverses both steps.
 */
using System.Text;
using MatchLogic;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class MatchSharedContext
    {
        public GameMode gameMode;

        public GameplayType gameplayType;

        public float matchTime;

        public bool useAutoSelect;

        public bool useMatchTimer;

        public bool useOperationTimer;

        public byte[] ToBytes()
        {
            string value = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(value);
        }

        /// <summary>
        /// Expects UTF-8 JSON like ToBytes writes; fields missing from the JSON keep their
        /// defaults.
        /// </summary>
        public static MatchSharedContext FromBytes(byte[] data)
        {
            return JsonConvert.DeserializeObject<MatchSharedContext>(Encoding.UTF8.GetString(data));
        }
    }
}
