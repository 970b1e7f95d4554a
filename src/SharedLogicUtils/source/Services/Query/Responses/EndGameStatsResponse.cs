/*
 * Bundles end-of-match results: pending soft currency plus the season rank, expansion challenge
 * and prestige responses. ToString prints them only when correctMatch is set. Otherwise it returns
 * "Incorrect matchID" whatever the other fields hold.
 */
using SharedLogicUtils.source.Services.Query.Responses;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class EndGameStatsResponse : RainierResponse
    {
        public bool correctMatch;
        public int pendingMatchSoftCurrency;
        public SeasonRankQueryResponse seasonRankResponse = null;
        public ExpansionChallengeProfileResponse expansionChallengeResponse;
        public PrestigeQueryResponse prestigeResponse;
        
        public override string ToString()
        {
            if (correctMatch)
                return
                    $"MatchSoftCurrency: {pendingMatchSoftCurrency}\n" +
                    $"SeasonRank:\n   {seasonRankResponse}\n" +
                    $"ExpansionChallenge:\n   {expansionChallengeResponse}\n" +
                    $"Prestige:\n   {prestigeResponse}";

            return $"Incorrect matchID";
        }
    }
}
