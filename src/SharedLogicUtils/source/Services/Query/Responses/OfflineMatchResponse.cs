/*
 * Response for an offline match that carries the player's customization settings.
 */
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Prestige;
using SharedLogicUtils.source.DataTypes.RankProgression.DataObjects;
using SharedSDKUtils;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class OfflineMatchResponse : RainierResponse
    {
        public PlayerSettings customization;
    }

}
