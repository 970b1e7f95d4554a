using Newtonsoft.Json;

namespace SharedSDKUtils
{
#if !CLIENT_CODE
    public class LoadBoardStateData
    {
        public LoadBoardStateLocation location;
        public string caseName;
        public string stateJson;

        public bool HasRequiredData
        {
            get
            {
                // Either a case name or raw state JSON is enough. Only both empty fails.
                if (!string.IsNullOrEmpty(caseName) || !string.IsNullOrEmpty(stateJson))
                    return true;

                return false;
            }
        }

        public override string ToString()
        {
            // stateJson is printed whole, so the result can be long.
            var result = $"{nameof(location)}" + $": {location}\n" +
                         $"{nameof(caseName)}" + ": " + caseName + ":\n" +
                         $"{nameof(stateJson)}" + ": " + stateJson;
            return result;
        }
    }
#endif
}
