/*
 * Serializable named entry holding win, loss and win-streak bonus integers for a rank.
 */
namespace SharedLogicUtils.source.SeasonRank
{
    [System.Serializable]
    public struct RankRewardEntry
    {
        public string name;
        
        public int winValue;
        
        public int lossValue;
        
        public int winStreakBonus;
    }
}
