/*
 * Holds one quest as serialized data and works out its timing, reroll eligibility and completion.
 * Timing rests on CalculateEndOfTimePeriodForTime, which rounds a base date up to the end of the
 * fixed-length period it falls in. GetEndTime and GetUpdateTime choose the base date (the claim
 * date for one-time quests, the offer date otherwise) and return DateTime.MaxValue or MinValue
 * where no period applies. Completion and progress are read from the goal conditions, and Equals
 * compares every serialized field and each condition in order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using SharedLogicUtils.source.Logging;
using TimeProvider.source;
using Newtonsoft.Json;

namespace SharedLogicUtils.DataTypes.Quest
{
    [Serializable]
    public class BaseQuestData
    {
        [JsonProperty]
        public string questEntryId;
        [JsonProperty]
        public string questDefinitionId;
        [JsonProperty]
        public string questName;
        [JsonProperty]
        public string questDescription;
        [JsonProperty]
        public QuestFrequency questFrequency;
        [JsonProperty]
        public QuestGoalScope questScope;
        [JsonProperty]
        public List<QuestGoalCondition> questGoalConditions = new List<QuestGoalCondition>();
        [JsonProperty]
        public bool allowRerolls = true;
        [JsonProperty]
        public QuestSlotType slotType = QuestSlotType.Daily;
        [JsonProperty]
        public QuestDifficulty questDifficulty = QuestDifficulty.Easy;
        [JsonProperty]
        public bool isReroll = false;
        // ReSharper disable once InconsistentNaming
        [JsonProperty] 
        public bool isClaimed = false;
        /// <summary>
        /// Dates are stored as strings; the timing methods parse them with the invariant culture
        /// and adjust them to UTC.
        /// </summary>
        [JsonProperty]
        public string questAvailableFrom;
        [JsonProperty]
        public string questAvailableUntil;
        /// <summary>
        /// 86400000 ms is 24 hours. This is the length of each time period, and a value of 0 or
        /// less turns period timing off.
        /// </summary>
        [JsonProperty]
        [DefaultValue(86400000)]
        public int questTimeLimitInMilliseconds = 86400000;
        [JsonProperty]
        public string questOfferedDate;
        [JsonProperty]
        public string questClaimedDate;
        [JsonProperty]
        public string questRewardItemSetId;
        [JsonProperty]
        [DefaultValue(500)]
        public int expansionChallengeExpReward = 500;
        
        /// <summary>
        /// Same check with no logging.
        /// </summary>
        [Obsolete("Use BaseQuestDataUtils.GetRerollableStatus().  This function will first be made internal, then deleted.")]
        public bool GetIsRerollable()
        {
            return GetIsRerollable(null);
        }

        /// <summary>
        ///     Returns true if rerolls are allowed and this is not a reroll. A reroll becomes rerollable again once its time period has ended. Time heals reroll.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Use BaseQuestDataUtils.GetRerollableStatus().  This function will first be made internal, then deleted.")]
        [SuppressMessage("ReSharper", "MemberCanBeMadeStatic.Global")]
        public bool GetIsRerollable(ILogger logger)
        {
            // Checks run in order: rerolls disabled gives false, a non-reroll gives true, and only
            // a reroll goes on to the time check.
            if (!allowRerolls)
            {
                logger?.Log($"{this}.{nameof(GetIsRerollable)}() {nameof(allowRerolls)}=false");
                return false;
            }
            if (!isReroll)
            {
                return true;
            }
            
            logger?.Log($"{this}.{nameof(GetIsRerollable)}() {nameof(isReroll)}=true");

            // A reroll with no time limit or an unreadable offer date is treated as rerollable again.
            if (questTimeLimitInMilliseconds <= 0 || !DateTime.TryParse(questOfferedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime offerTime))
            {
                return true;
            }

            // A reroll becomes rerollable once DateTimeProvider.UtcNowTimeTraveled reaches the end
            // of the period containing its offer date.
            DateTime endTime = CalculateEndOfTimePeriodForTime(offerTime);
            return (endTime - DateTimeProvider.UtcNowTimeTraveled).Ticks <= 0;
        }

        /// <summary>
        /// Returns true once the quest's end time has been reached.
        /// </summary>
        /// <returns></returns>
        [Obsolete("Use BaseQuestDataUtils.GetIsExpired().  This function will first be made internal, then deleted.")]
        [SuppressMessage("ReSharper", "MemberCanBeMadeStatic.Global")]
        public bool GetIsExpired()
        {
            // A MinValue end time, from no time limit or an unreadable offer date, counts as
            // expired; a MaxValue end time never expires.
            return (GetEndTime() - DateTimeProvider.UtcNowTimeTraveled).Ticks <= 0;
        }

        /// <summary>
        /// Differs from GetEndTime only in the progress checks. An unclaimed non-reroll with
        /// progress never updates, while an unclaimed reroll with progress keeps its period end
        /// until that passes and then gets MaxValue.
        /// </summary>
        public DateTime GetUpdateTime()
        {
            if (questTimeLimitInMilliseconds <= 0)
            {
                return DateTime.MinValue;
            } 
            
            DateTime baseTime;
            if (questFrequency == QuestFrequency.OneTime)
            {
                // One-time quests count from the claim date; until the quest is claimed, or if
                // that date does not parse, the result is MaxValue.
                if (!isClaimed || !DateTime.TryParse(questClaimedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out baseTime))
                {
                    return DateTime.MaxValue;
                }
            }
            else
            {
                if (!isReroll && !isClaimed && DoesQuestHaveProgress())
                {
                    return DateTime.MaxValue;
                }
                // An unreadable offer date gives MinValue, which reads as already due.
                if (!DateTime.TryParse(questOfferedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out baseTime))
                {
                    return DateTime.MinValue;
                }
            }

            DateTime endTime = CalculateEndOfTimePeriodForTime(baseTime);

            if (isReroll && !isClaimed && DoesQuestHaveProgress() && DateTimeProvider.UtcNowTimeTraveled > endTime)
            {
                return DateTime.MaxValue;
            }
            
            return endTime;
        }
        
        [Obsolete("Use BaseQuestDataUtils.TryGetEndTime().  This function will first be made internal, then deleted.")]
        public DateTime GetEndTime()
        {
            if (questTimeLimitInMilliseconds <= 0)
            {
                return DateTime.MinValue;
            } 
            
            DateTime baseTime;
            if (questFrequency == QuestFrequency.OneTime)
            {
                if (!isClaimed || !DateTime.TryParse(questClaimedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out baseTime))
                {
                    return DateTime.MaxValue;
                }
            }
            else
            {
                // Here any unclaimed quest with progress, reroll or not, has no end.
                if (!isClaimed && DoesQuestHaveProgress())
                {
                    return DateTime.MaxValue;
                }
                if (!DateTime.TryParse(questOfferedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out baseTime))
                {
                    return DateTime.MinValue;
                }
            }

            return CalculateEndOfTimePeriodForTime(baseTime);
        }

        private DateTime CalculateEndOfTimePeriodForTime(DateTime baseTime)
        {
            // Callers return early when the limit is 0 or less, so the modulo below never divides
            // by zero. The int limit times the long ticks per millisecond is computed as a long.
            long ticksInLimit = questTimeLimitInMilliseconds * TimeSpan.TicksPerMillisecond;
            long baseTicks = baseTime.Ticks + OFFSET_TICKS;    //baseline from what day a 24 hour period should start from.
            // The result is the next multiple of the limit above base plus OFFSET_TICKS, shifted
            // back by OFFSET_TICKS, so period boundaries fall at multiples of the limit minus the
            // offset. A base already on a boundary has 0 ticks past it, so its end is one full
            // period later, not the same instant.
            long ticksPastLimit = baseTicks % ticksInLimit;
            long ticksUntilLimit = ticksInLimit - ticksPastLimit;
            long endTime = baseTicks + ticksUntilLimit - OFFSET_TICKS;
            DateTime endDateTime = new DateTime(endTime);
            return endDateTime;
        }
        
        /// <summary>
        /// Added before the modulo and subtracted after it, so it moves where period boundaries
        /// fall without shifting the returned time itself.
        /// </summary>
        internal const long OFFSET_TICKS = 252000000000L;


        /// <summary>
        /// Returns true if ALL conditions are met.
        /// </summary>
        /// <returns></returns>
        public bool GetIsQuestComplete()
        {
            return GetIsQuestComplete(null);
        }

        /// <summary>
        /// Returns true if ALL conditions are met.
        /// </summary>
        /// <returns></returns>
        public bool GetIsQuestComplete(ILogger logger)
        {
            // An empty condition list counts as complete.
            bool thisIsComplete = true;
            foreach (QuestGoalCondition condition in questGoalConditions)
            {
                // GetIsComplete is called first, so it runs for each visited condition even after
                // one has failed.
                thisIsComplete = condition.GetIsComplete() && thisIsComplete;
                
                // With a logger, every condition is visited and logged; without one, the loop
                // stops at the first incomplete condition.
                if (logger != null)
                {
                    logger.Log($"{this}.{nameof(GetIsQuestComplete)}() {questName} - {condition.conditionLabel} - trackedAmount({condition.trackedAmount}) + trackedAmountTotal({condition.trackedAmountTotal}) >= goalAmount({condition.goalAmount})");
                }
                else if (!thisIsComplete)
                {
                    break;
                }
            }

            return thisIsComplete;
        }

        public bool DoesQuestHaveProgress()
        {
            foreach (QuestGoalCondition goalCondition in questGoalConditions)
            {
                // Progress is the tracked amount plus the running total; an empty list has none.
                if (goalCondition.trackedAmountTotal + goalCondition.trackedAmount > 0)
                {
                    return true;
                }
            }
            
            return false;
        }
        
        public override bool Equals(object obj)
        {
            if (!(obj is BaseQuestData otherQuestData))
                return false;
            
            // Conditions are compared pairwise by index with each condition's Equals, so the same
            // conditions in another order are unequal.
            if (questGoalConditions != null && otherQuestData.questGoalConditions == null)
                return false;
            
            if (questGoalConditions != null)
            {
                if (questGoalConditions.Count != otherQuestData.questGoalConditions.Count)
                    return false;
                
                // ReSharper disable once LoopCanBeConvertedToQuery
                for (int i = 0; i < questGoalConditions.Count; i++)
                {
                    if (!questGoalConditions[i].Equals(otherQuestData.questGoalConditions[i]))
                        return false;
                }
            }

            // All other serialized fields must match as well; strings compare by value.
            return questEntryId == otherQuestData.questEntryId &&
                   questDefinitionId == otherQuestData.questDefinitionId && questName == otherQuestData.questName &&
                   questDescription == otherQuestData.questDescription &&
                   questFrequency == otherQuestData.questFrequency && questScope == otherQuestData.questScope &&
                   allowRerolls == otherQuestData.allowRerolls && slotType == otherQuestData.slotType &&
                   questDifficulty == otherQuestData.questDifficulty &&
                   isReroll == otherQuestData.isReroll && isClaimed == otherQuestData.isClaimed &&
                   questAvailableFrom == otherQuestData.questAvailableFrom &&
                   questAvailableUntil == otherQuestData.questAvailableUntil &&
                   questTimeLimitInMilliseconds == otherQuestData.questTimeLimitInMilliseconds &&
                   questOfferedDate == otherQuestData.questOfferedDate &&
                   questClaimedDate == otherQuestData.questClaimedDate &&
                   questRewardItemSetId == otherQuestData.questRewardItemSetId &&
                   expansionChallengeExpReward == otherQuestData.expansionChallengeExpReward;
        }
    }
}
