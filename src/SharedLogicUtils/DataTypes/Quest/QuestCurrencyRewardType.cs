/*
 * Kinds of currency a quest reward can grant; Unknown is the zero default.
 */
namespace SharedLogicUtils.DataTypes.Quest
{
    public enum QuestCurrencyRewardType
    {
        Unknown,
        Soft,
        Hard,
        Trader
    }
}
