/*
 * Kinds of reward a quest can grant, numbered implicitly from zero.
 */
namespace SharedLogicUtils.DataTypes.Quest
{
    public enum QuestRewardType
    {
        HardCurrency,
        SoftCurrency,
        BoosterPack,
        Deck,
        Card
    }
}
