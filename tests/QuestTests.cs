/*
 * Exercises the quest helpers and the quest query plumbing through small, hand-built quests and
 * slots. The tests cover progress and completion summed over goal conditions, end times, rerolls
 * and expiry driven by the offered date and the time-travel clock, and availability windows and id
 * lookups across slots. They also cover the flags the slot validator raises for each malformed
 * slot, and how the response extractor turns a flat quest list into slots and slots back into a
 * flat list. Tests that shift `DateTimeProvider.TimeTravelOffset` reset it in a `finally` block so
 * later tests read the real clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.Services.Query.Contexts;
using SharedLogicUtils.Services.Query.Responses;
using SharedLogicUtils.source.Services.Query.Responses;
using SharedLogicUtils.source.Utils;
using TimeProvider.source;
using Xunit;

namespace SharedLogicUtils.Tests
{
    public class QuestTests
    {
        /// <summary>
        /// One helper instance serves every test; each test passes in the quests it builds itself.
        /// </summary>
        private static readonly BaseQuestDataUtils Utils = new BaseQuestDataUtils();

        /// <summary>
        /// Builds a quest whose entry id and name are both `id`, with a single goal condition; the
        /// defaults of 0 tracked out of 3 give a quest with no progress that is not complete.
        /// </summary>
        private static BaseQuestData Quest(string id, int tracked = 0, int goal = 3) => new BaseQuestData
        {
            questEntryId = id,
            questName = id,
            questGoalConditions = new List<QuestGoalCondition> { new QuestGoalCondition { trackedAmount = tracked, goalAmount = goal } },
        };

        /// <summary>
        /// The slot guid is built from the ordinal, so two slots with different ordinals never
        /// share a guid here.
        /// </summary>
        private static QuestSlotDefinition Slot(int ordinal, params BaseQuestData[] quests) => new QuestSlotDefinition
        {
            questSlotMetadataId = new QuestSlotMetadata { guid = "slot-" + ordinal, ordinal = ordinal },
            quests = quests.ToList(),
        };

        [Fact]
        public void ProgressAndCompletionSumTheConditions()
        {
            var quest = Quest("q1", tracked: 2);
            // A second condition that is over its goal (4 of 2) and also carries a separate
            // `trackedAmountTotal`, so the clamped and raw sums differ.
            quest.questGoalConditions.Add(new QuestGoalCondition { trackedAmount = 4, trackedAmountTotal = 1, goalAmount = 2 });

            // The last argument picks clamped (true) or raw (false) progress; both calls read the
            // same two conditions.
            Assert.True(Utils.TryGetActualProgress(quest, out int clamped, out int goal, true));
            Assert.True(Utils.TryGetActualProgress(quest, out int raw, out _, false));
            Assert.True(Utils.TryGetIsQuestComplete(quest, out bool complete));

            // Clamped sums each condition capped at its goal, min(2,3) + min(4,2) = 4; raw adds
            // everything, 2 + 4 + 1 = 7; the goal is 3 + 2 = 5.
            Assert.Equal((4, 7, 5), (clamped, raw, goal));
            // The quest as a whole is incomplete because the first condition stands at 2 of 3,
            // even though the second is past its goal.
            Assert.False(complete);
            Assert.True(quest.DoesQuestHaveProgress());
            Assert.True(quest.questGoalConditions[1].GetIsComplete());
            Assert.True(Quest("q2", tracked: 3).GetIsQuestComplete());
            Assert.False(Quest("q3").DoesQuestHaveProgress());
            // A quest with no goal conditions yields no progress at all, so the try-method reports
            // failure rather than zero.
            Assert.False(Utils.TryGetActualProgress(new BaseQuestData(), out _, out _, true));
        }

        [Fact]
        public void EndTimesRerollsAndExpiry()
        {
            var offered = Quest("q1");
            offered.questOfferedDate = "2026-03-01T12:00:00Z";
            var reroll = Quest("q2");
            reroll.isReroll = true;
            // The reroll quest is stamped with the time-travelled "now" in round-trip format, so
            // it was offered only moments before the checks run.
            reroll.questOfferedDate = DateTimeProvider.UtcNowTimeTraveled.ToString("o");
            var oneTime = Quest("q3");
            oneTime.questFrequency = QuestFrequency.OneTime;

            // A day's period ends at 17:00 UTC.
            Assert.Equal(new DateTime(2026, 3, 1, 17, 0, 0), Utils.CalculateEndOfTimePeriodForTime(offered, new DateTime(2026, 3, 1, 12, 0, 0)));
            // Past 17:00 the period rolls over, so an offer made at 18:00 runs until 17:00 the
            // next day.
            Assert.Equal(new DateTime(2026, 3, 2, 17, 0, 0), Utils.CalculateEndOfTimePeriodForTime(offered, new DateTime(2026, 3, 1, 18, 0, 0)));
            Assert.True(Utils.TryGetEndTime(offered, out var end));
            Assert.Equal(new DateTime(2026, 3, 1, 17, 0, 0), end);
            Assert.True(Utils.TryGetIsExpired(offered, out bool expired) && expired);
            Assert.True(Utils.TryGetEndTime(oneTime, out var never));
            Assert.True(never > new DateTime(9999, 1, 1));
            // A reroll offered just now is still inside its time limit, while a plain offered
            // quest can be rerolled at once; a null quest gets its own status instead of throwing.
            Assert.Equal(QuestIsRerollableStatus.QuestIsNotReadyToBeRerolled, Utils.GetIsRerollable(reroll));
            Assert.Equal(QuestIsRerollableStatus.IsRerollable, Utils.GetIsRerollable(offered));
            Assert.Equal(QuestIsRerollableStatus.QuestIsNull, Utils.GetIsRerollable(null));

            // Moves the clock two days ahead, past the reroll's time limit; the `finally` block
            // puts it back so no other test sees shifted time.
            DateTimeProvider.TimeTravelOffset = TimeSpan.FromDays(2);
            try
            {
                Assert.Equal(QuestIsRerollableStatus.IsRerollable, Utils.GetIsRerollable(reroll));
#pragma warning disable CS0618
                Assert.True(reroll.GetIsRerollable());
                Assert.True(reroll.GetIsExpired());
                Assert.Equal(end, offered.GetEndTime());
#pragma warning restore CS0618
            }
            finally
            {
                DateTimeProvider.TimeTravelOffset = TimeSpan.Zero;
            }

            // With a time limit of zero there is nothing to wait for, so the reroll becomes
            // rerollable at the real current time as well.
            reroll.questTimeLimitInMilliseconds = 0;
            Assert.Equal(QuestIsRerollableStatus.IsRerollable, Utils.GetIsRerollable(reroll));
#pragma warning disable CS0618
            Assert.True(reroll.GetIsRerollable());
#pragma warning restore CS0618
        }

        [Fact]
        public void AvailabilityAndLookupById()
        {
            var early = Quest("early");
            early.questAvailableUntil = "2026-01-01";
            var late = Quest("late");
            late.questAvailableFrom = "2026-01-01";
            var always = Quest("always");
            always.questOfferedDate = "2026-02-01T00:00:00";
            var now = new DateTime(2026, 2, 1, 12, 0, 0);

            // `late` becomes available before `now` and `early` stops being available before it,
            // so only `late` passes the window check.
            Assert.True(Utils.TryGetIsDateWithinAvailableTime(late, now, out bool lateOk) && lateOk);
            Assert.True(Utils.TryGetIsDateWithinAvailableTime(early, now, out bool earlyOk) && !earlyOk);
            // The instance lifetime runs from the offered time: noon on the offered day is inside
            // it, and the same time a day later is outside.
            Assert.True(Utils.TryGetIsDateWithinQuestInstanceLifetime(always, now, out bool alive) && alive);
            Assert.True(Utils.TryGetIsDateWithinQuestInstanceLifetime(always, now.AddDays(1), out bool dead) && !dead);
            // The filter drops the null entry, the quest whose id is passed as the excluded id
            // ("always"), and `early`, whose window has closed, leaving only `late`.
            Assert.True(Utils.TryGetAllQuestsFromSlotThatAreValidForUTCDate(now, "always", new List<BaseQuestData> { early, late, always, null }, out var valid));
            Assert.Equal(new[] { late }, valid);

            var found = new List<BaseQuestData>();
            // The null slot is skipped without failing the search, and the match found in the
            // second slot is appended to the caller's list.
            Assert.True(Utils.TryFindQuestByIdInSlots("late", new List<QuestSlotDefinition> { Slot(0, early), null, Slot(1, always, late) }, found));
            Assert.Same(late, found.Single());
            // On a miss the method returns false and sets the out quest to null.
            Assert.False(Utils.TryFindQuestByIdInList("missing", new List<BaseQuestData> { early }, out var none));
            Assert.Null(none);
        }

        [Fact]
        public void SlotListValidatorFlagsEachProblem()
        {
            var validator = new QuestSlotValidator();
            var report = new StringBuilder();
            var noConditions = Quest("q");
            noConditions.questGoalConditions.Clear();
            var nullCondition = Quest("n");
            nullCondition.questGoalConditions.Add(null);

            Assert.Equal(QuestSlotValidatorResult.IsValid, validator.IsListOfSlotsValid(new List<QuestSlotDefinition> { Slot(0, Quest("a")), Slot(1, Quest("b")) }));
            // Every faulty slot adds its own flag to one combined result: the repeated ordinal 0,
            // the empty condition list, the null condition, the empty guid and the empty quest
            // list on the last slot.
            var result = validator.IsListOfSlotsValid(new List<QuestSlotDefinition>
            {
                Slot(0, Quest("a")), Slot(0, noConditions), Slot(2, nullCondition), new QuestSlotDefinition { questSlotMetadataId = new QuestSlotMetadata { ordinal = 3 }, quests = new List<BaseQuestData>() },
            }, report);

            Assert.Equal(QuestSlotValidatorResult.SlotListHasDuplicateOrdinals | QuestSlotValidatorResult.QuestEntryHasEmptyGoalConditions
                | QuestSlotValidatorResult.QuestEntryGoalConditionsListHasNullEntry | QuestSlotValidatorResult.MetadataGuidIsNullOrEmpty
                | QuestSlotValidatorResult.QuestListIsEmpty, result);
            // When a `StringBuilder` is passed, the validator also writes a readable line for each
            // problem, naming the ordinal and the slot index.
            Assert.Contains("Duplicate ordinal 0 found at slot index 1", report.ToString());
            Assert.Equal(QuestSlotValidatorResult.SlotIsNull, validator.IsListOfSlotsValid(new List<QuestSlotDefinition> { null }));
            // A slot with neither metadata nor a quest list reports both faults together rather
            // than stopping at the first.
            Assert.Equal(QuestSlotValidatorResult.MetadataIsNull | QuestSlotValidatorResult.QuestListIsNull, validator.IsSlotValid(new QuestSlotDefinition()));
            Assert.Equal(QuestSlotValidatorResult.SlotListIsEmpty, validator.IsListOfSlotsValid(new List<QuestSlotDefinition>()));
        }

        [Fact]
        public void QuestsAndSlotsComeOutOfResponsesAndContexts()
        {
            var extractor = new QuestQueryResponseDataExtractor();
            var quests = new List<BaseQuestData>();
            var slots = new List<QuestSlotDefinition>();
            // The legacy response carries a bare quest array, not slots.
            var legacy = new QuestQueryResponse { dataType = QuestQueryResponseDataType.BaseQuestDataList, questDataCollection = new[] { Quest("a"), Quest("b") } };
            var slotted = new BaseQuestResponse { dataType = QuestQueryResponseDataType.BaseQuestSlotList, updatedQuestSlots = new List<QuestSlotDefinition> { Slot(0, Quest("c"), Quest("d")) } };
            var context = new QuestContext(QuestContext.SETUP_GET_ACTIVE_QUESTS) { dataType = QuestQueryResponseDataType.BaseQuestSlotList, questSlotDefinitions = slotted.updatedQuestSlots };

            // Each legacy quest is wrapped in its own slot whose guid is the quest's entry id and
            // whose ordinal is its position in the array (the second one gets ordinal 1).
            Assert.True(extractor.TryGetQuestSlotDefinitions(legacy, slots));
            Assert.Equal(new[] { "a", "b" }, slots.Select(s => s.questSlotMetadataId.guid));
            Assert.Equal(1, slots[1].questSlotMetadataId.ordinal);
            // Flattening runs the other way, collecting the quests of every slot in order.
            Assert.True(extractor.TryGetBaseQuestDataList(slotted, quests));
            Assert.Equal(new[] { "c", "d" }, quests.Select(q => q.questEntryId));
            // The count is 2 rather than 4 because the target list is replaced, not appended to.
            Assert.True(extractor.TryGetBaseQuestDataList(legacy, quests));
            Assert.Equal(2, quests.Count);
            Assert.True(extractor.TryGetQuestSlotDefinitions(context, slots));
            Assert.Equal(slotted.updatedQuestSlots, slots);
            // An empty response returns false and leaves the target list empty.
            Assert.False(extractor.TryGetBaseQuestDataList(new QuestQueryResponse(), quests));
            Assert.Empty(quests);
            Assert.Contains("questCount: 2", legacy.ToString());
        }
    }
}
