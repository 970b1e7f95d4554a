/*
 * Reroll check outcomes; QuestIsNull is int.MaxValue, well apart from the others.
 */
namespace SharedLogicUtils.DataTypes.Quest
{
	public enum QuestIsRerollableStatus
	{
		IsRerollable = 0,
		QuestIsNotReadyToBeRerolled = 1,
		QuestIsNotRerollable = 2,
		QuestIsNull = int.MaxValue,
	}
}
