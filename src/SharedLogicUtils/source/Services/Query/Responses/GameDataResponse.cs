/*
 * Returns game data as a string that starts empty rather than null.
 */
namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class GameDataResponse : RainierResponse
    {
        public string gameData = "";
    }
}
