/*
 * Holds one numeric error code and message; ToString prints both, with the message quoted.
 */
using Newtonsoft.Json;

namespace SharedLogicUtils.DataTypes
{
    public class ServiceError
    {
        public int code;
        public string message;
        public override string ToString()
        {
            return $"{nameof(code)}: {code}, {nameof(message)}: \"{message}\"";
        }
    }
}
