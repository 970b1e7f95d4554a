/*
 * Match outcome for a quest: Win is 0, Loss is 1.
 */
namespace SharedLogicUtils.DataTypes.Quest
{
	public enum QuestWinOrLoss
	{
		Win = 0,
		          Loss = 1,
	}
}
