/*
 * Gives each message kind an explicit number, so moving members around keeps their numbers, but
 * editing a value changes what that number stands for. Source order and numeric order differ.
 */
namespace SharedSDKUtils
{
    public enum MessageType
    {
        Connect = 0,
        SaveProfile = 1,
        MatchMake = 2,
        ListQueue = 3,
        MatchRequest = 4,
        MatchApprove = 5,
        JoinGame = 6,
        CardCache = 7,
        GameData = 8,
        MatchCreated = 9,
        MatchOperation = 10,
        MatchInput = 11,
        /// <summary>
        /// 43 sits beside MatchInput in the source, but by number it comes after Query (42).
        /// </summary>
        MatchInputUpdate = 43,
        MatchError = 12,
        MatchEnd = 13,
        Error = 14,
        Echo = 15,
        OPMatchInput = 16,
        UpdatePlayerCustomizations = 17,
        RequestPlayerCustomizations = 18,
        GetOperations = 19,
        SaveOperation = 20,
        FakeOperation = 21,
        SaveGameState = 22,
        LoadGamestate = 23,
        /// <summary>
        /// Jumps from 23 to 33, so 24 through 32 are unassigned.
        /// </summary>
        Disconnect = 33,
        ChangeCoinState = 34,
        UpdateCardCount = 35,
        /// <summary>
        /// 49 is placed out of order here, and 48 is unassigned.
        /// </summary>
        ChangeDeckOrder = 49,
        SendEmote = 36,
        PlayerPing = 37,
        OpponentCheck = 38,
        OpponentOperationTimeOut = 39,
        OpponentMatchTimeOut= 40,
        CancelMatchmake = 41,
        Query = 42,
        MatchRequestReady = 44,
        MatchSendReady = 45,
        MatchReadyTimeOut = 46,
        MatchCatchUp = 47,
        OrderedMessageGroup = 50,
        ReloadCardData = 51,
        MuteOpponentAvatarEmote = 52,
        MuteMyAvatarEmote = 53,
    }
}
