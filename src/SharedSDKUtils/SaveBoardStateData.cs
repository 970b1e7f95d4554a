/*
 * Names a board state to save by case name or raw JSON, with local and moves-back options.
 */
namespace SharedSDKUtils
{
    public struct SaveBoardStateData
    {
        public string caseName;
        public bool isLocal;
        public int movesBack;
        public string stateJson;

        public bool HasRequiredData
        {
            get
            {
                // isLocal and movesBack play no part; a default struct has both strings null and
                // fails.
                if (!string.IsNullOrEmpty(caseName) || !string.IsNullOrEmpty(stateJson))
                    return true;

                return false;
            }
        }
    }
}
