/*
 * Carries a quest query's parameters and result data in public fields. Through IQuestDataResponse,
 * callers can read quest lists from it the same way as from QuestQueryResponse. The query
 * constructor tags the base context with RainierContextType.QUEST, and the class also declares
 * string constants that begin with "quest-". ToString serializes the whole object to JSON for
 * logging.
 */
using System;
using System.Collections.Generic;
using MatchLogic;
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.Services.Query.Contexts;
using SharedLogicUtils.source.Utils;

namespace SharedLogicUtils.Services.Query.Contexts
{
    public class QuestContext : RainierContext, IQuestDataResponse
    {
        public const string SETUP_COMPLETE_QUEST = "quest-setup-complete";

        public string questEntryId;
        public string matchOperationJson;
        
        public bool usePlayer1;

        public int intValue;

        public string stringValue;

        public GameplayType gameplayType;

        /// <summary>
        /// Backing field for the dataType property, which both IQuestDataResponse implementers
        /// expose.
        /// </summary>
        private QuestQueryResponseDataType _dataType;

        public QuestQueryResponseDataType dataType
        {
            get => _dataType;
            set => _dataType = value;
        }

        public const string SETUP_GET_ACTIVE_QUESTS = "quest-setup-get-active-quests";
        public const string SETUP_GET_ALL_QUESTS = "quest-setup-get-all-quests";

        [Obsolete("In the econ v1 rework we want to use slot definitions instead of bare active quests")]
        public List<BaseQuestData> activeQuests = new List<BaseQuestData>();

        public List<QuestSlotDefinition> questSlotDefinitions = new List<QuestSlotDefinition>();

        public const string SETUP_REROLL_QUEST = "quest-setup-reroll-quest";

        public const string PROFILE_SET_QUESTS = "quest-profile-set-quests";

        public const string SETUP_PROGRESS_QUEST = "quest-setup-progress-quest";

        public QuestContext()
        {
        }
        
        public QuestContext(string query) 
            : base(query, RainierContextType.QUEST)
        { }

        public override string ToString()
        {
            // SerializeObject walks every public field and property, including both quest lists,
            // so the log line grows with the quest data.
            return "[QuestsContext " + Newtonsoft.Json.JsonConvert.SerializeObject(this) + "]";
        }

        public IReadOnlyList<BaseQuestData> GetBaseQuestDataList()
        {
            // Returns the live list rather than a copy, so a caller holding it sees later changes;
            // QuestQueryResponse copies instead.
            return activeQuests;
        }

        public IReadOnlyList<QuestSlotDefinition> GetQuestSlotList()
        {
            return questSlotDefinitions;
        }
    }
}
