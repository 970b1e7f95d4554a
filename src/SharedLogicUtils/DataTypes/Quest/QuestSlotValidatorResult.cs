/*
 * Flags that a slot validation can report. Several can combine in one value, and IsValid is zero,
 * meaning no flag is set.
 */
using System;

namespace SharedLogicUtils.DataTypes.Quest
{ 
    [Flags]
    public enum QuestSlotValidatorResult
    {
        IsValid = 0,
        /// <summary>
        /// Bits start at 1 &lt;&lt; 1, so bit 0, bit 7 and bits 11 to 15 are not assigned. For
        /// example, SlotListIsNull | QuestListIsNull is 2 + 256 = 258.
        /// </summary>
        SlotListIsNull = 1 << 1,
        SlotListIsEmpty = 1 << 2,
        SlotListHasDuplicateOrdinals = 1 << 3,
        SlotIsNull = 1 << 4,
        MetadataIsNull = 1 << 5,
        MetadataGuidIsNullOrEmpty = 1 << 6,
        QuestListIsNull = 1 << 8,
        QuestListIsEmpty = 1 << 9,
        QuestListContainsNullEntry = 1 << 10,
        QuestEntryHasNullGoalConditions = 1 << 16,
        QuestEntryHasEmptyGoalConditions = 1 << 17,
        QuestEntryGoalConditionsListHasNullEntry = 1 << 18
    } 
}
