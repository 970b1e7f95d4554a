/*
 * Response that maps a mission key to the list of items that mission granted.
 */
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class ResearchMissionsRewardResponse : RainierResponse
    {
        public Dictionary<string, List<ItemData>> completedMissionRewards = new Dictionary<string, List<ItemData>>();
    }
}
