/*
 * How often a quest recurs: daily, weekly, once, or FTUE.
 */
namespace SharedLogicUtils.DataTypes.Quest
{
	public enum QuestFrequency
	{
		Daily = 0,
		OneTime = 1,
		Weekly = 2,
		FTUE = 3,
	}
	}
