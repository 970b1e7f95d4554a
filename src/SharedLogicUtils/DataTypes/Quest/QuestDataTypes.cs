/*
 * Json.NET-serializable quest config model: a root holding slot definitions, each slot pairing
 * metadata with a list of quests, plus the goal conditions that quests track. The slot, metadata
 * and goal condition types override Equals to compare field by field, and the slot and metadata
 * types implement ICloneable. Quest objects themselves are compared through BaseQuestData's own
 * Equals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Newtonsoft.Json;

namespace SharedLogicUtils.DataTypes.Quest
{
	[Serializable]
	public class QuestConfigFormat_EconV1
	{
		/// <summary>
		/// The list starts empty, so a root built in code rather than from JSON has no null list.
		/// </summary>
		[JsonProperty]
		public List<QuestSlotDefinition> questSlotDefinitions = new List<QuestSlotDefinition>();
	}

	[Serializable]
	public class QuestGoalCondition
	{
		[JsonProperty]
		public QuestGoalAction questGoalAction;

		[JsonProperty]
		public QuestGoalScope questGoalScope;

		[JsonProperty]
		public QuestWinOrLoss questWinOrLoss;

		[JsonProperty]
		public int trackedAmount;

		[JsonProperty]
		public int trackedAmountTotal;

		/// <summary>
		/// Defaults to 1, so a new condition with nothing tracked is incomplete; a goal of 0 counts
		/// as complete from the start.
		/// </summary>
		[JsonProperty]
		[DefaultValue(1)]
		public int goalAmount = 1;

		[JsonProperty]
		public string conditionLabel;

		[JsonProperty]
		public string secondaryConditionLabel;

		[JsonProperty]
		public string conditionMetadata;

		[JsonProperty]
		public string conditionAmountLabel;

		[JsonProperty]
		public int conditionAmount;

		[JsonProperty]
		public QuestGoalConditionVariable goalConditionVariable;

		[JsonProperty]
		public QuestGoalConditionVariable secondaryConditionVariable;

		/// <summary>
		/// Both tracked counters are added, e.g. 2 tracked plus 3 total against a goal of 5 is
		/// complete.
		/// </summary>
		public bool GetIsComplete()
		{
			return trackedAmount + trackedAmountTotal >= goalAmount;
		}

        public override bool Equals(object obj)
        {
            QuestGoalCondition other = obj as QuestGoalCondition;
            if (other == null)
            {
                return false;
            }
            else
            {
                // Every serialized field takes part, and strings compare by value with ==.
                return (
                questGoalAction == other.questGoalAction &&
                questGoalScope == other.questGoalScope &&
                questWinOrLoss == other.questWinOrLoss &&
                trackedAmount == other.trackedAmount &&
                trackedAmountTotal == other.trackedAmountTotal &&
                goalAmount == other.goalAmount &&
                conditionLabel == other.conditionLabel &&
                secondaryConditionLabel == other.secondaryConditionLabel &&
                conditionMetadata == other.conditionMetadata &&
                conditionAmountLabel == other.conditionAmountLabel &&
                conditionAmount == other.conditionAmount &&
                goalConditionVariable == other.goalConditionVariable &&
                secondaryConditionVariable == other.secondaryConditionVariable);
            }
        }
    }

	[Serializable]
	public class QuestSlotDefinition : ICloneable
	{
		[JsonProperty]
		public QuestSlotMetadata questSlotMetadataId;
		
		[JsonProperty]
		public List<BaseQuestData> quests;

		/// <summary>
		/// Reused by ToString and cleared at each call, so repeated calls on one slot reuse the
		/// same builder.
		/// </summary>
		private StringBuilder _cacheStringBuilder = null;

        public override string ToString()
        {
	        if (_cacheStringBuilder == null)
	        {
		        _cacheStringBuilder = new StringBuilder();
	        }
	        _cacheStringBuilder.Clear();

	        _cacheStringBuilder
		        .Append("[")
		        .Append(nameof(QuestSlotDefinition)).Append(" ")
		        .Append("questSlotMetadataId")
		        .Append(":")
		        .AppendLine(questSlotMetadataId?.ToString() ?? "null");
	        // Each quest name then goes on its own line, indented four spaces under this header.
	        _cacheStringBuilder.Append("  ").Append("quests").AppendLine("[]");
	        if (quests != null)
	        {
		        foreach (BaseQuestData quest in quests)
		        {
			        _cacheStringBuilder
				        .Append("    ")
				        .AppendLine(quest!.questName);
		        }
	        }
	        else
	        {
		        _cacheStringBuilder.Append("    null");
	        }

	        return _cacheStringBuilder.ToString();
        }
        /// <summary>
        /// Metadata is cloned into a new object, but the new quest list holds the same
        /// BaseQuestData objects, so edits to a quest show through both copies. A null list clones
        /// to an empty one.
        /// </summary>
        public object Clone()
        {
            return new QuestSlotDefinition {
	            questSlotMetadataId = questSlotMetadataId?.Clone() as QuestSlotMetadata,
                quests = quests != null ? new List<BaseQuestData>(quests) : new List<BaseQuestData>()
            };
        }

        public override bool Equals(object obj)
        {
            QuestSlotDefinition other = obj as QuestSlotDefinition;
            if (other == null)
            {
                return false;
            }
            else if (other == this)
            {
                return true;
            }
            else
            {
                // Metadata counts as equal when both sides are null, or when both are present and
                // equal by QuestSlotMetadata.Equals.
                bool equalMetadataId = true;
                if ((questSlotMetadataId == null && other.questSlotMetadataId != null) || (questSlotMetadataId != null && other.questSlotMetadataId == null))
                {
                    equalMetadataId = false;
                }
                else if (questSlotMetadataId != null)
                {
                    equalMetadataId = questSlotMetadataId.Equals(other.questSlotMetadataId);
                }

                bool equalQuestLists = CompareQuestLists(quests, other.quests);

                return (equalMetadataId && equalQuestLists);
            }
        }

        /// <summary>
        /// Lists match when both are null, or when they have the same count and pairwise-equal
        /// quests in the same order; a null list and an empty list do not match.
        /// </summary>
        private bool CompareQuestLists(List<BaseQuestData> myList, List<BaseQuestData> otherList)
        {
            if (myList == null && otherList == null)
            {
                return true;
            }
            else if (myList == null || otherList == null)
            {
                return false;
            }

            if (myList.Count != otherList.Count)
            {
                return false;
            }

            for (int i = 0; i < myList.Count; i++)
            {
                if (!myList[i].Equals(otherList[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }

	[Serializable]
	public class QuestSlotMetadata : ICloneable
	{
		[JsonProperty]
		public string locName;

		[JsonProperty]
		public QuestSlotType slotType;

		[JsonProperty]
		public string guid;

		[JsonProperty]
		public string friendlyName;

		[JsonProperty]
		public int ordinal;

		/// <summary>
		/// The config document key for a slot is its friendlyName.
		/// </summary>
		public string GetConfigDocKey()
		{
			return friendlyName;
		}

        public override string ToString()
        {
	        // ordinal is left out of this text, though Equals and Clone use it.
	        return $"[{nameof(QuestSlotMetadata)} " +
	               $"{nameof(locName)}={locName} " +
	               $"{nameof(slotType)}={slotType} " +
	               $"{nameof(guid)}={guid} " +
	               $"{nameof(friendlyName)}={friendlyName}]";
        }

        public object Clone()
        {
            return new QuestSlotMetadata {
                locName = locName,
                slotType = slotType,
                guid = guid,
                ordinal = ordinal,
                friendlyName = friendlyName
            };
        }

        public override bool Equals(object obj)
        {
            QuestSlotMetadata other = obj as QuestSlotMetadata;
            if (other == null)
            {
                return false;
            }
            else if (other == this)
            {
                return true;
            }
            // All five fields must match, ordinal included.
            return (slotType == other.slotType && 
                    guid == other.guid &&
                    locName == other.locName &&
                    ordinal == other.ordinal &&
                    friendlyName == other.friendlyName);
        }
    }
}
