using CardDatabase.DataTypes.BattleBox;
using CardDatabase.DataTypes.Booster;
using CardDatabase.DataTypes.League;
using CardDatabase.DataTypes.MatchFormat;
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Campaign;
using SharedLogicUtils.source.DataTypes.Prestige;
using SharedLogicUtils.source.DataTypes.RankProgression.DataObjects;
using SharedLogicUtils.source.PartyUtils;
using SharedSDKUtils;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    /// <summary>
    /// Carries the player settings back for an offline match; none of the other imported types are
    /// used by this class.
    /// </summary>
    public class OfflineMatchResponse : RainierResponse
    {
        public PlayerSettings customization;
    }

}
