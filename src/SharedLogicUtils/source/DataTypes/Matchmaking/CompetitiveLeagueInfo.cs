/*
 * Constants that give the competitive league's name and number.
 */
namespace SharedLogicUtils.source.DataTypes.Matchmaking
{
    public class CompetitiveLeagueInfo
    {
        public const string LeagueName = "arceus_league";
        public const uint LeagueNumber = 5;
    }
}
