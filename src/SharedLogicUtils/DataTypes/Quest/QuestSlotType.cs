/*
 * Serializable quest slot kinds, spaced 250 apart like QuestDifficulty.
 */
using System;

namespace SharedLogicUtils.DataTypes.Quest
{ 
    [Serializable]
    public enum QuestSlotType
    {
        Undefined = 0,
        Daily   = 250,
        Weekly = 500,
        Event = 750
    }
}
