/*
 * Two analytics values to track: the latest match id and game type.
 */
namespace SharedLogicUtils.DataTypes.ClientAnalytics
{
	public enum AnalyticsTrackingData
	{
		LatestMatchId,
		LatestGameType,
	}
}
