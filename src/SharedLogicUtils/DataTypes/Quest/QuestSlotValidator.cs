/*
 * Checks quest slot lists loaded from config and reports problems as a combined
 * QuestSlotValidatorResult flag value, optionally writing one readable line per problem to a
 * StringBuilder. IsListOfSlotsValid runs IsSlotValid on each slot, which checks the metadata and
 * then each quest and its goal conditions. Flags from every level are ORed together, so one call
 * can report several problems, while null or empty containers return early.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SharedLogicUtils.DataTypes.Quest
{
	public class QuestSlotValidator
	{
		/// <summary>
		/// Validates json parsable data from the config dev tool
		/// </summary>
		public QuestSlotValidatorResult IsListOfSlotsValid(IList<QuestSlotDefinition> pSlots, StringBuilder pStringBuilder = null, string pOptIndent = "")
		{
			QuestSlotValidatorResult result = QuestSlotValidatorResult.IsValid;
			if (pSlots == null)
			{
				result |= QuestSlotValidatorResult.SlotListIsNull;
				
				pStringBuilder?.Append(pOptIndent).AppendLine("Slot List is Null");
				return result;
			}

			if (pSlots.Count == 0)
			{
				result |= QuestSlotValidatorResult.SlotListIsEmpty;
				
				pStringBuilder?.Append(pOptIndent).AppendLine("Slot List is Empty");
				return result;
			}

			// Used as a set of seen ordinals; the byte value is never read. The first slot with an
			// ordinal is kept, and each later slot with the same ordinal adds
			// SlotListHasDuplicateOrdinals and a message naming its index.
			var duplicateOrdinalChecker = new Dictionary<int, byte>();
			for (int i = 0; i < pSlots.Count; i++)
			{
				QuestSlotDefinition pQuestSlotDefinition = pSlots[i];
				// The index goes into the prefix so each message names its slot.
				QuestSlotValidatorResult slotResult = IsSlotValid(pQuestSlotDefinition, pStringBuilder,$"{pOptIndent}Slot at index {i} : ");
				result |= slotResult;
				// This tests this slot's own flags, so a null slot or null metadata skips only
				// that slot's duplicate check.
				const QuestSlotValidatorResult resultsThatIndicateBadMetadataObjectToTestFor = 
					QuestSlotValidatorResult.SlotIsNull |
					QuestSlotValidatorResult.MetadataIsNull;

				//if valid we can safely test it for duplicates
				if ((slotResult & resultsThatIndicateBadMetadataObjectToTestFor) == 0)
				{
					// A slot whose guid is empty still has metadata, so it is checked for
					// duplicates too. E.g. ordinals 1, 2, 1 at indexes 0 to 2 report index 2.
					if (duplicateOrdinalChecker.ContainsKey(pQuestSlotDefinition.questSlotMetadataId.ordinal))
					{
						pStringBuilder?.Append(pOptIndent).AppendLine($"Duplicate ordinal {pQuestSlotDefinition.questSlotMetadataId.ordinal} found at slot index {i}");
						result |= QuestSlotValidatorResult.SlotListHasDuplicateOrdinals;
					}
					else
					{
						duplicateOrdinalChecker[pQuestSlotDefinition.questSlotMetadataId.ordinal] = 1;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// validates that the single normal quest slot is valid and contains metadata
		/// </summary>
		public  QuestSlotValidatorResult IsSlotValid(QuestSlotDefinition pQuestSlotDefinition, StringBuilder pStringBuilder = null, string pOptIndent = "")
		{
			// The sub-checks below get a fixed two-space indent rather than pOptIndent, so their
			// lines lack the slot index prefix. Metadata and the quest list are both checked even
			// when the metadata fails, so both sets of flags can appear.
			QuestSlotValidatorResult result = QuestSlotValidatorResult.IsValid;
			if (pQuestSlotDefinition == null)
			{
				// Assigned rather than ORed, so a null slot reports only SlotIsNull.
				result = QuestSlotValidatorResult.SlotIsNull;
				pStringBuilder?.Append(pOptIndent).AppendLine("Slot Definition is null");
				return result;
			}

			//validate metadata
			result |= IsMetadataValid(pQuestSlotDefinition.questSlotMetadataId, pStringBuilder, "  ");

			//verify each quest data entry
			result |= IsQuestListValid(pQuestSlotDefinition.quests, pStringBuilder, "  ");
			
			return result;
		}

		/// <summary>
		/// Null and empty lists return a single flag at once; otherwise each entry's flags are
		/// ORed, with the entry index in each message prefix.
		/// </summary>
		private QuestSlotValidatorResult IsQuestListValid(List<BaseQuestData> pQuests, StringBuilder pStringBuilder = null, string pOptIndent = "")
		{
			if (pQuests == null)
			{
				pStringBuilder?.Append(pOptIndent).AppendLine("Quest List Is Null");
				return QuestSlotValidatorResult.QuestListIsNull;
			}
			
			if (pQuests.Count == 0)
			{
				pStringBuilder?.Append(pOptIndent).AppendLine("Quest List Is Empty");
				return QuestSlotValidatorResult.QuestListIsEmpty;
			}

			QuestSlotValidatorResult result = QuestSlotValidatorResult.IsValid;
			for (int i = 0; i < pQuests.Count; i++)
			{
				BaseQuestData baseQuestData = pQuests[i];
				result |= IsBaseQuestDataValid(baseQuestData,pStringBuilder, $"{pOptIndent}Base Quest Data at index {i} : ");
			}
			
			return result;
		}

		/// <summary>
		/// validates that a given base quest data meets specs
		/// </summary>
		public QuestSlotValidatorResult IsBaseQuestDataValid(BaseQuestData baseQuestData, StringBuilder pStringBuilder = null, string pOptIndent = "")
		{
			if (baseQuestData == null)
			{
				pStringBuilder?.Append(pOptIndent).AppendLine("Base Quest Data Is Null");
				return QuestSlotValidatorResult.QuestListContainsNullEntry;
			}
			
			if (baseQuestData.questGoalConditions == null)
			{
				pStringBuilder?.Append(pOptIndent).AppendLine("Base Quest Data Has Null Conditions");
				return QuestSlotValidatorResult.QuestEntryHasNullGoalConditions;
			}
			
			//quests must have at least 1 goal condition
			if (baseQuestData.questGoalConditions.Count == 0)
			{
				pStringBuilder?.Append(pOptIndent).AppendLine("Base Quest Data Has Empty Conditions");
				return QuestSlotValidatorResult.QuestEntryHasEmptyGoalConditions;
			}

			// Only null entries are passed to IsGoalConditionValid, so the result gains
			// QuestEntryGoalConditionsListHasNullEntry when any entry is null, with one text line
			// per null entry; non-null conditions are not inspected.
			QuestSlotValidatorResult result = QuestSlotValidatorResult.IsValid;
			for (int i = 0; i < baseQuestData.questGoalConditions.Count; i++)
			{
				QuestGoalCondition questGoalCondition = baseQuestData.questGoalConditions[i];
				if (questGoalCondition == null)
				{
					result |= IsGoalConditionValid(questGoalCondition, pStringBuilder, $"{pOptIndent}goal condition at index {i} : ");
				}
			}

			return result;
		}

		/// <summary>
		/// The default indent is null, which StringBuilder.Append treats as nothing, so the line
		/// starts unindented.
		/// </summary>
		public QuestSlotValidatorResult IsGoalConditionValid(QuestGoalCondition pQuestGoalCondition, StringBuilder pStringBuilder = null, string pOptIndent = null)
		{
			if (pQuestGoalCondition == null)
			{
				pStringBuilder?.Append(pOptIndent).AppendLine("Quest Goal Condition Was Null");
				return QuestSlotValidatorResult.QuestEntryGoalConditionsListHasNullEntry;
			}

			return QuestSlotValidatorResult.IsValid;
		}

		/// <summary>
		/// validates that metadata is present with a non null empty guid
		/// </summary>
		public QuestSlotValidatorResult IsMetadataValid(QuestSlotMetadata pQuestSlotMetadataId, StringBuilder pStringBuilder = null, string pOptIndent = "")
		{
			if (pQuestSlotMetadataId == null)
			{
				pStringBuilder?.Append(pOptIndent).AppendLine("Slot Metadata Is Null");
				return QuestSlotValidatorResult.MetadataIsNull;
			}
			// Both a null and an empty guid are reported; a null guid appends nothing after the "=
			// " text.
			if (string.IsNullOrEmpty(pQuestSlotMetadataId.guid))
			{
				pStringBuilder?.Append(pOptIndent).Append("Slot Metadata Guid is invalid = ").AppendLine(pQuestSlotMetadataId.guid);
				return QuestSlotValidatorResult.MetadataGuidIsNullOrEmpty;
			}

			return QuestSlotValidatorResult.IsValid;
		}
	}
}
