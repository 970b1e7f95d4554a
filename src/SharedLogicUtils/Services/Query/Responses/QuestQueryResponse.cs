/*
 * Response holding quest data and slot definitions as arrays. It implements IQuestDataResponse by
 * handing out a fresh List copy of each array, or an empty list when the array is null.
 */
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.Services.Query.Responses;
using SharedLogicUtils.source.Utils;

namespace SharedLogicUtils.Services.Query.Responses
{
    [System.Serializable]
    public class QuestQueryResponse : RainierResponse, IQuestDataResponse 
    {
        public QuestQueryResponseDataType dataType { get; set; }
        public BaseQuestData[] questDataCollection;
        public QuestSlotDefinition[] questSlotDefinitionCollection;

        public override string ToString()
        {
            // -1 marks a null array so the log tells it apart from an empty one, which prints 0.
            int questDataCollectionLen = questDataCollection?.Length ?? -1; 
            return $"[QuestQueryResponse result: {error}, message: {message}, questCount: {questDataCollectionLen}]";
        }

        public IReadOnlyList<BaseQuestData> GetBaseQuestDataList()
        {
            if (questDataCollection != null)
            {
                // A new list each call, so callers cannot alter the response's array through the
                // returned list.
                return new List<BaseQuestData>(questDataCollection);
            }
            
            return new List<BaseQuestData>();
        }

        public IReadOnlyList<QuestSlotDefinition> GetQuestSlotList()
        {
            if (questSlotDefinitionCollection != null)
            {
                return new List<QuestSlotDefinition>(questSlotDefinitionCollection);
            }
            return new List<QuestSlotDefinition>();
        }
    }
}
