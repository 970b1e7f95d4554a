/*
 * Declares quest helpers that evaluate a BaseQuestData. They cover rerollability, expiry, whether
 * a date falls within the quest's available time or instance lifetime, its end time and whether it
 * is complete. Most members return a bool and put the answer in an out parameter. Slot helpers
 * filter the quests valid for a UTC date and search slots for a quest id.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.DataTypes.Quest
{
    public interface IBaseQuestDataUtils {
        public QuestIsRerollableStatus GetIsRerollable(BaseQuestData pData);

        public bool TryGetIsExpired(BaseQuestData pData, out bool outIsExpired);

        public bool TryGetIsDateWithinAvailableTime(BaseQuestData pData, DateTime pCurrentDate, out bool pResult);
        public bool TryGetIsDateWithinQuestInstanceLifetime(BaseQuestData pData, DateTime pCurrentDate, out bool pResult);

        public bool TryGetEndTime(BaseQuestData pData, out DateTime outEndTime);

        public bool TryGetIsQuestComplete(BaseQuestData pData, out bool isComplete);

        public DateTime CalculateEndOfTimePeriodForTime(BaseQuestData pData, DateTime pBaseTime);

        public bool TryGetAllQuestsFromSlotThatAreValidForUTCDate(DateTime utcNow, string questIdToExclude,
            IList<BaseQuestData> baseQuestDataList, out List<BaseQuestData> outList);

        /// <summary>
        /// Writes matches into the caller's resultBaseQuestData list instead of returning a new
        /// list.
        /// </summary>
        public bool TryFindQuestByIdInSlots(string questEntryId, IList<QuestSlotDefinition> sourceSlots,
            IList<BaseQuestData> resultBaseQuestData);
    }
}
