/*
 * Whether a quest goal counts progress across matches or within one match.
 */
namespace SharedLogicUtils.DataTypes.Quest
{
	

	public enum QuestGoalScope
	{
		AcrossMultipleMatches = 0,
		
		InASingleMatch = 1,
	}
}
