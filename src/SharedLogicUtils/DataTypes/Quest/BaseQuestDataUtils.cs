/*
 * Answers time and progress questions about BaseQuestData and finds quests by id in slot lists.
 * Date checks parse the string date fields on every call and fall back to DateTime.MinValue, the
 * Unix epoch or the calendar's MaxSupportedDateTime when parsing fails. End times come from
 * snapping a base date to a boundary grid in CalculateEndOfTimePeriodForTime, which TryGetEndTime,
 * TryGetIsExpired and GetIsRerollable build on. No state is kept beyond an optional logger and a
 * calendar.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SharedLogicUtils.source.Logging;
using TimeProvider.source;

namespace SharedLogicUtils.DataTypes.Quest
{
	public class BaseQuestDataUtils : IBaseQuestDataUtils
	{
		//used for quest datetime calculations
		internal const long OFFSET_TICKS = 252000000000L;

		private readonly ILogger _logger;
		private readonly System.Globalization.Calendar _calendar = new GregorianCalendar();

		public BaseQuestDataUtils(ILogger logger = null)
		{
			_logger = logger;
		}

		/// <summary>
		/// Sums each condition's goalAmount into the total, and trackedAmount plus
		/// trackedAmountTotal into the progress. E.g. conditions (goal 5, tracked 3+4) and (goal 2,
		/// tracked 1) give 6 of 7 with clamping and 8 of 7 without. Null entries are skipped but
		/// still count as success, so a list of only nulls yields true with 0 of 0.
		/// </summary>
		public bool TryGetActualProgress(BaseQuestData pData, out int outProgress, out int outTotalGoalAmount, bool pClampProgressToGoalAmountPerCondition)
		{
			outProgress = 0;
			outTotalGoalAmount = 0;

			if (pData == null)
			{
				_logger?.Log($"{this}.{nameof(TryGetActualProgress)}() {nameof(pData)}=null");
				return false;
			}

			if (pData.questGoalConditions == null)
			{
				_logger?.Log($"{this}.{nameof(TryGetActualProgress)}() {nameof(pData.questGoalConditions)}=null");
				return false;
			}

			if (pData.questGoalConditions.Count == 0)
			{
				_logger?.Log($"{this}.{nameof(TryGetActualProgress)}() {nameof(pData.questGoalConditions)}.Count=0");
				return false;
			}

			for (int i = 0; i < pData.questGoalConditions.Count; i++)
			{
				QuestGoalCondition condition = pData.questGoalConditions[i];

				if (condition == null)
				{
					_logger?.Log($"{this}.{nameof(TryGetActualProgress)}() goalCondition[{i}]=null");
					continue;
				}

				outTotalGoalAmount += condition.goalAmount;

				int conditionProgress = condition.trackedAmount + condition.trackedAmountTotal;
				if (pClampProgressToGoalAmountPerCondition)
				{
					// This also raises negative progress to 0; Math.Clamp throws if goalAmount is
					// below zero, since the range would be inverted.
					int adjustedConditionProgress = Math.Clamp(conditionProgress, 0, condition.goalAmount);
					if (adjustedConditionProgress != conditionProgress)
					{
						_logger?.Log($"{this}.{nameof(TryGetActualProgress)}() goalCondition[{i}] {conditionProgress} exceeds {condition.goalAmount}, sanitizing to {adjustedConditionProgress}");
					}
					outProgress += adjustedConditionProgress;
				}
				else
				{
					outProgress += conditionProgress;
				}
			}

			return true;
		}

		/// <summary>
		/// Checks run in order: null data, then rerolls disallowed. After that only a quest that is
		/// itself a reroll can be held back, until the end of the time period containing its
		/// offered date has passed; any other quest is rerollable once rerolls are allowed.
		/// </summary>
		public QuestIsRerollableStatus GetIsRerollable(BaseQuestData pData)
		{
			if (pData == null)
			{
				return QuestIsRerollableStatus.QuestIsNull;
			}
			if (!pData.allowRerolls)
			{
				return QuestIsRerollableStatus.QuestIsNotRerollable;
			}
			if (pData.isReroll)
			{
				// No time limit or an unparsable offered date allows the reroll rather than blocking it.
				if (pData.questTimeLimitInMilliseconds <= 0 || !DateTime.TryParse(pData.questOfferedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime date))
				{
					return QuestIsRerollableStatus.IsRerollable;
				}

				// Positive ticks mean the period boundary is still ahead of DateTimeProvider's
				// current UTC time.
				if ((CalculateEndOfTimePeriodForTime(pData, date) - DateTimeProvider.UtcNowTimeTraveled).Ticks > 0L)
				{
                    return QuestIsRerollableStatus.QuestIsNotReadyToBeRerolled;
				}
				return QuestIsRerollableStatus.IsRerollable;
			}
			return QuestIsRerollableStatus.IsRerollable;
		}

		/// <summary>
		/// Expired means TryGetEndTime's end is at or before now. Its MinValue results (no time
		/// limit, unparsable offered date) therefore read as expired, and its MaxSupportedDateTime
		/// results never do.
		/// </summary>
		public bool TryGetIsExpired(BaseQuestData pData, out bool outIsExpired)
		{
			outIsExpired = false;
			if (pData == null)
			{
				return false;
			}
			if (!TryGetEndTime(pData, out DateTime endTime))
			{
				return false;
			}
			TimeSpan timeSpan = endTime - DateTimeProvider.UtcNowTimeTraveled;
			outIsExpired = (timeSpan.Ticks <= 0L);
			return true;
		}

		/// <summary>
		/// Checks if the provided date is between the questAvailableFrom time and the QuestAvailableUntil time.
		/// If quest AvailableFrom/Until is invalid (not parsable), it completely ignores that value and just uses the other one.
		/// So if neither available From nor Until are set, it always returns true, because At Any Time is not a valid check either.
		/// </summary>
		public bool TryGetIsDateWithinAvailableTime(BaseQuestData pData, DateTime pCurrentDate, out bool pResult)
		{
			pResult = false;
			if (pData == null)
			{
				return false;
			}
			bool availableFromParsed = DateTime.TryParse(pData.questAvailableFrom, out DateTime availableFrom);
			bool availableUntilParsed = DateTime.TryParse(pData.questAvailableUntil, out DateTime availableUntil);

			availableFrom = availableFromParsed ? availableFrom : DateTime.UnixEpoch;
			availableUntil = availableUntilParsed ? availableUntil : _calendar.MaxSupportedDateTime;
			
			// The range is half-open, so a date equal to availableUntil is outside. With neither
			// bound parsed, any date from the Unix epoch on matches and earlier dates do not.
			pResult = (pCurrentDate >= availableFrom) && (pCurrentDate < availableUntil);
			return true;
		}

		/// <summary>
		/// Checks if the provided date is between the questOfferedDate and the questOfferedDate + QuestTimeLimit. (TimeLimit==how long the quest instance is available for, resets with rerolls)
		/// Returns false if data object is null, or there is an invalid entry for questOfferedDate
		/// </summary>
		public bool TryGetIsDateWithinQuestInstanceLifetime(BaseQuestData pData, DateTime pCurrentDate, out bool pResult)
		{
			pResult = false;
			if (pData == null)
			{
				_logger?.Log($"{this}.{nameof(TryGetIsDateWithinQuestInstanceLifetime)}() {nameof(pData)} is null, has no DateTime", LogFlag.Error);
				return false;
			}
			if (!DateTime.TryParse(pData.questOfferedDate, out DateTime questOfferedDate))
			{
				_logger?.Log($"{this}.{nameof(TryGetIsDateWithinQuestInstanceLifetime)}() failed to parse {pData.questName}'s offeredDate {pData.questOfferedDate} to a DateTime", LogFlag.Warning);
				return false;
			}

			// Rebuilding from Ticks yields a DateTime of unspecified kind. E.g. offered at 10:00
			// with a limit of 3,600,000 ms gives [10:00, 11:00); a limit of zero or below leaves
			// an empty window, so pResult stays false.
			DateTime questOfferedDateEnd = new DateTime(questOfferedDate.Ticks);
			questOfferedDateEnd = questOfferedDateEnd.AddMilliseconds(pData.questTimeLimitInMilliseconds);

			pResult = (pCurrentDate >= questOfferedDate) && (pCurrentDate < questOfferedDateEnd);

			_logger?.Log($"{this}.{nameof(TryGetIsDateWithinQuestInstanceLifetime)}() from:{questOfferedDate} to:{questOfferedDateEnd} -- {nameof(pCurrentDate)}:{pCurrentDate} is in range? {pResult}");
			return true;
		}

		/// <summary>
		/// Returns false only for null data. No time limit gives MinValue. A OneTime quest ends
		/// after the period containing its claim date, or never (MaxSupportedDateTime) while
		/// unclaimed or with an unparsable claim date. Other frequencies never end while unclaimed
		/// with progress, give MinValue for an unparsable offered date, and otherwise end after the
		/// period containing the offered date.
		/// </summary>
		public bool TryGetEndTime(BaseQuestData pData, out DateTime outEndTime)
		{
			if (pData == null)
			{
				outEndTime = DateTime.MinValue;
				return false;
			}
			if (pData.questTimeLimitInMilliseconds <= 0)
			{
				outEndTime = DateTime.MinValue;
				return true;
			}
			DateTime dt;
			if (pData.questFrequency == QuestFrequency.OneTime)
			{
				if (!pData.isClaimed || !DateTime.TryParse(pData.questClaimedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt))
				{
					outEndTime = _calendar.MaxSupportedDateTime;
					return true;
				}
			}
			else
			{
				if (!pData.isClaimed && pData.DoesQuestHaveProgress())
				{
					outEndTime = _calendar.MaxSupportedDateTime;
					return true;
				}
				if (!DateTime.TryParse(pData.questOfferedDate, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dt))
				{
					outEndTime = DateTime.MinValue;
					return true;
				}
			}
			outEndTime = CalculateEndOfTimePeriodForTime(pData, dt);
			return true;
		}

		public bool TryGetIsQuestComplete(BaseQuestData pData, out bool isComplete)
		{
			isComplete = false;
			if (pData == null)
			{
				return false;
			}
			isComplete = pData.GetIsQuestComplete();
			return true;
		}

		/// <summary>
		/// Returns the first boundary strictly after pBaseTime on a grid of period-long steps
		/// shifted back by OFFSET_TICKS. E.g. with a 10-tick period and a 3-tick offset the
		/// boundaries are 7, 17 and 27: base 14 shifts to 17, rounds down to 10, adds 10 and
		/// subtracts 3 to give 17, while base 17 gives 27. A zero period would divide by zero, so
		/// both callers here first check that the limit is positive.
		/// </summary>
		public DateTime CalculateEndOfTimePeriodForTime(BaseQuestData pData, DateTime pBaseTime)
		{
			long periodTicks = pData.questTimeLimitInMilliseconds * TimeSpan.TicksPerMillisecond;
			long shiftedTicks = pBaseTime.Ticks + OFFSET_TICKS;
			return new DateTime(shiftedTicks - shiftedTicks % periodTicks + periodTicks - OFFSET_TICKS);
		}

		/// <summary>
		/// Removes the quest with the given entry id and creates a list of all the quests
		/// that are within their respective available times
		/// </summary>
		public bool TryGetAllQuestsFromSlotThatAreValidForUTCDate(DateTime utcNow, string questIdToExclude, IList<BaseQuestData> baseQuestDataList, out List<BaseQuestData> outList)
		{
			// A fresh list is returned even on false. Null entries are skipped, and so is any
			// entry whose questEntryId equals questIdToExclude (a null id excludes entries with
			// null ids). A null baseQuestDataList throws in the foreach.
			outList = new List<BaseQuestData>();

			DateTime AVAILABLE_AT_ANY_DATETIME = DateTime.UnixEpoch;
			DateTime AVAILABLE_UNTIL_ANY_DATETIME = _calendar.MaxSupportedDateTime;

			foreach (BaseQuestData baseQuestData in baseQuestDataList)
			{
				if (baseQuestData == null || baseQuestData.questEntryId == questIdToExclude)
				{
					continue;
				}

				if (!DateTime.TryParse(baseQuestData.questAvailableFrom, out DateTime availableFrom))
				{
					availableFrom = AVAILABLE_AT_ANY_DATETIME;
				}

				if (!DateTime.TryParse(baseQuestData.questAvailableUntil, out DateTime availableUntil))
				{
					availableUntil = AVAILABLE_UNTIL_ANY_DATETIME;
				}

				//add questdata to list if valid
				if (availableFrom <= utcNow && availableUntil > utcNow)
				{
					outList.Add(baseQuestData);
				}
			}

			return (outList.Count > 0);
		}

		/// <summary>
		/// Takes at most one quest per slot, the first match in that slot's list, and adds matches
		/// in slot order. A slot with a null quests list is passed on and simply yields no match.
		/// </summary>
		public bool TryFindQuestByIdInSlots(string questEntryId, IList<QuestSlotDefinition> sourceSlots, IList<BaseQuestData> resultBaseQuestData)
		{
			string logCache = "";
			if (_logger != null) logCache = $"{this}.{nameof(TryFindQuestByIdInSlots)}()";
			if (questEntryId == null)
			{
				_logger?.Log($"{logCache} {nameof(questEntryId)}=null");
				return false;
			}

			if (resultBaseQuestData == null)
			{
				_logger?.Log($"{logCache} {nameof(resultBaseQuestData)}=null");
				return false;
			}
			
			// The list is cleared before the slot checks, so a null or empty sourceSlots leaves
			// the caller's list empty rather than holding old results.
			resultBaseQuestData.Clear();
			
			if (sourceSlots == null)
			{
				_logger?.Log($"{logCache} {nameof(sourceSlots)}=null");
				return false;
			}

			if (sourceSlots.Count == 0)
			{
				_logger?.Log($"{logCache} {nameof(sourceSlots)} count = 0");
				return false;
			}

			for (int i = 0;  i < sourceSlots.Count; i++)
			{
				QuestSlotDefinition slot = sourceSlots[i];
				if (slot == null)
				{
					_logger?.Log($"{logCache} {nameof(sourceSlots)}[{i}]=null");
					continue;
				}

				if (TryFindQuestByIdInList(questEntryId, slot.quests, out BaseQuestData foundQuest))
				{
					resultBaseQuestData.Add(foundQuest);
				}
			}

			return (resultBaseQuestData.Count > 0);
		}

		public bool TryFindQuestByIdInList(string questEntryId, IList<BaseQuestData> sourceQuests, out BaseQuestData outBaseQuestData)
		{
			string logCache = "";
			if (_logger != null) logCache = $"{this}.{nameof(TryFindQuestByIdInList)}()";
			outBaseQuestData = null;

			if (questEntryId == null)
			{
				_logger?.Log($"{logCache} {nameof(questEntryId)}=null");
				return false;
			}

			if (sourceQuests == null)
			{
				_logger?.Log($"{logCache} {nameof(sourceQuests)}=null");
				return false;
			}

			for (int i = 0; i < sourceQuests.Count; i++)
			{
				outBaseQuestData = sourceQuests[i];

				if (outBaseQuestData == null)
				{
					_logger?.Log($"{logCache} {nameof(sourceQuests)}[{i}]=null");
					continue;
				}

				if (outBaseQuestData.questEntryId == questEntryId)
				{
					return true;
				}
			}

			// outBaseQuestData doubles as the loop variable, so it is reset here; otherwise a miss
			// would leave the last entry in it.
			outBaseQuestData = null;
			return false;
		}
	}
}
