using SharedLogicUtils.source.DataTypes.Matchmaking;

namespace SharedSDKUtils
{
    /// <summary>
    /// League numbers as a player's season league holds them.
    /// </summary>
    public enum LeagueType : uint
    {
        /// <summary>
        /// The competitive league, whose players carry an Elo rating.
        /// </summary>
        SingleStar = CompetitiveLeagueInfo.LeagueNumber,
    }
}
