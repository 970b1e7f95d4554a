/*
 * Base for quest query responses, holding quests either as a flat legacy list or as slot
 * definitions. dataType tells readers such as QuestQueryResponseDataExtractor which list to use,
 * and the getters return the lists as stored.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.Utils;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class BaseQuestResponse : RainierResponse, IQuestDataResponse
    {
        [JsonProperty]
        [Obsolete]
        public List<BaseQuestData> updatedQuests;
        
        [JsonProperty]
        public List<QuestSlotDefinition> updatedQuestSlots;

        public QuestQueryResponseDataType dataType { get; set; }

        public IReadOnlyList<BaseQuestData> GetBaseQuestDataList()
        {
            return updatedQuests;
        }

        public IReadOnlyList<QuestSlotDefinition> GetQuestSlotList()
        {
            return updatedQuestSlots;
        }
    }
}
