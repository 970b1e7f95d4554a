/*
 * Holds ranked Elo per game mode with a fallback: any mode missing from the map yields
 * rankedCompetitiveEloDefault, so an empty map returns the default for every mode.
 */
using System.Collections.Generic;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class CompetitiveEloResponse : RainierResponse
    {
        public Dictionary<GameMode, uint> rankedCompetitiveLeagueElo = new Dictionary<GameMode, uint>();
        
        public uint rankedCompetitiveEloDefault;

        public uint GetCompetitiveEloForGameMode(GameMode gameMode)
        {
            return this.rankedCompetitiveLeagueElo.GetValueOrDefault(gameMode, this.rankedCompetitiveEloDefault);
        }
    }
}
