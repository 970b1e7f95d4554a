/*
 * Progression source values for analytics, numbered implicitly from zero.
 */
namespace SharedLogicUtils.source.DataTypes.ServerAnalytics
{
    public enum ProgressionSource
    {
        None,
        Debug,
        QuestRedeemed,
        SeasonRank,
        MatchBattle,
    }
}
