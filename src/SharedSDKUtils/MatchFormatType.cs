using System;
using SharedLogicUtils.source.DataTypes;

namespace SharedSDKUtils
{
    [Serializable]
    public enum MatchFormatType
    {
        NONE = 0,
        Debug,
        Standard,
		Expanded
    }
#if !CLIENT_CODE
    public enum LoadBoardStateLocation
    {
        S3 = 0,
        GameStateFolder = 1,
        SavedOperationFolder = 2
    }
#endif
}
