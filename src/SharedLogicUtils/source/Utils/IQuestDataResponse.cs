/*
 * Describes a quest query response whose dataType tells which payload it holds, base quest data or
 * quest slots, each read through its own getter.
 */
using System.Collections.Generic;

using SharedLogicUtils.DataTypes.Quest;

namespace SharedLogicUtils.source.Utils
{
    public interface IQuestDataResponse
    {
        QuestQueryResponseDataType dataType { get; set; }
        IReadOnlyList<BaseQuestData> GetBaseQuestDataList();
        IReadOnlyList<QuestSlotDefinition> GetQuestSlotList();
    }

    public enum QuestQueryResponseDataType
    {
        /// <summary>
        /// Zero, so a response whose dataType is never set reads as Undefined.
        /// </summary>
        Undefined,
        BaseQuestDataList,
        BaseQuestSlotList
    }
}
