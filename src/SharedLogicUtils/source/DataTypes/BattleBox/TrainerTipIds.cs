/*
 * Serializable pair of string ids for a trainer tip's card source and tip text, both defaulting to
 * empty.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.DataTypes.BattleBox
{
    [Serializable]
    public struct TrainerTipIds
    {
        [JsonProperty] [DefaultValue( "" )] public string cardSourceId;

        [JsonProperty] [DefaultValue( "" )] public string tipTextLocId;
    }
}
