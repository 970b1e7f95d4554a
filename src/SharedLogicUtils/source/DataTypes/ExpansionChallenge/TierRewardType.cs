/*
 * Flag bits for tier rewards; Free | Paid is 3, meaning both.
 */
using System;

namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    [Flags]
    [Serializable]
    public enum TierRewardType
    {
        None = 0,
        Free = 1 << 0,
        Paid = 1 << 1
    }
}
