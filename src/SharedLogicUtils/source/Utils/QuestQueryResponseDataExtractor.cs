/*
 * Reads quest data out of a response in whichever form the caller asks for, converting between the
 * flat legacy list and slot definitions according to the response's dataType. Both methods clear
 * the caller's list, when there is one, before filling it. They return false on null input or an
 * unlisted data type, which leaves the list empty. The logger is optional: the parameterless
 * constructor leaves it null and all logging is then skipped.
 */
using System;
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.Logging;
using SharedLogicUtils.source.Services.Query.Responses;

namespace SharedLogicUtils.source.Utils
{
    public class QuestQueryResponseDataExtractor
    {
        /// <summary>
        /// Placeholder loc id given to every slot built from a legacy quest.
        /// </summary>
        internal const string Default_Loc_Id_For_Slot = "some_loc_id_for_slots";

        private ILogger _logger;

        public QuestQueryResponseDataExtractor()
        {
        }

        public QuestQueryResponseDataExtractor(ILogger pLogger)
        {
            _logger = pLogger;
        }

        /// <summary>
        /// Flattens to quests. A slot list contributes every quest of every slot in slot order, so
        /// two slots holding 2 and 3 quests give 5 entries. Unlike the slot method, this one never
        /// logs.
        /// </summary>
        public bool TryGetBaseQuestDataList(IQuestDataResponse pResponse, List<BaseQuestData> pOutput)
        {
            if (pOutput == null || pResponse == null)
            {
                pOutput?.Clear();
                return false;
            }

            pOutput.Clear();

            switch (pResponse.dataType)
            {
                case QuestQueryResponseDataType.BaseQuestDataList:
                    pOutput.AddRange(pResponse.GetBaseQuestDataList());
                    return true;
                
                case QuestQueryResponseDataType.BaseQuestSlotList:
                    foreach (QuestSlotDefinition questSlot in pResponse.GetQuestSlotList())
                    {
                        pOutput.AddRange(questSlot.quests);
                    }
                    return true;
            }

            return false;
        }

        public bool TryGetQuestSlotDefinitions(IQuestDataResponse pResponse, List<QuestSlotDefinition> pOutput)
        {
            if (pOutput == null || pResponse == null)
            {
                _logger?.Log($"{this}.{nameof(TryGetQuestSlotDefinitions)}() {nameof(pResponse)}={pResponse} {nameof(pOutput)}={pOutput}", LogFlag.Error);
                pOutput?.Clear();
                return false;
            }

            pOutput.Clear();

            _logger?.Log($"{this}.{nameof(TryGetQuestSlotDefinitions)}() {nameof(pResponse.dataType)}={pResponse.dataType}");
            switch (pResponse.dataType)
            {
                // Each legacy quest is wrapped in its own Daily slot whose ordinal is its index,
                // so three quests give ordinals 0, 1 and 2. The slot guid is the quest's entry id.
                // A null quest still gets a slot, with Guid.Empty's string as its guid and a quest
                // list holding null.
                case QuestQueryResponseDataType.BaseQuestDataList:
                    IReadOnlyList<BaseQuestData> baseQuestDataList = pResponse.GetBaseQuestDataList();
                    _logger?.Log($"{this}.{nameof(TryGetQuestSlotDefinitions)}() support legacy quests {baseQuestDataList} count={baseQuestDataList.Count}");
                    for (int i = 0; i < baseQuestDataList.Count; i++)
                    {
                        BaseQuestData baseQuestData = baseQuestDataList[i];
                        _logger?.Log($"{this}.{nameof(TryGetQuestSlotDefinitions)}() [{i}] quest is {nameof(baseQuestData)}={baseQuestData}");
                        var slot = new QuestSlotDefinition()
                        {
                            questSlotMetadataId = new QuestSlotMetadata()
                            {
                                locName = Default_Loc_Id_For_Slot,
                                slotType = QuestSlotType.Daily,
                                ordinal = i,
                                guid = baseQuestData?.questEntryId ?? Guid.Empty.ToString(),
                            },
                            quests = new List<BaseQuestData>() { baseQuestData },
                        };
                        _logger?.Log($"{this}.{nameof(TryGetQuestSlotDefinitions)}() {nameof(slot)} = {slot}");
                        pOutput.Add(slot);
                    }
                    _logger?.Log($"{nameof(pOutput)} count = {pOutput.Count}");
                    return true;

                // Slot lists are passed through unchanged.
                case QuestQueryResponseDataType.BaseQuestSlotList:
                    pOutput.AddRange(pResponse.GetQuestSlotList());
                    return true;
            }

            return false;
        }
    }
}
