/*
 * Quest difficulty levels spaced 250 apart, with Undefined as zero.
 */
namespace SharedLogicUtils.DataTypes.Quest
{ 
    public enum QuestDifficulty
    {
        Undefined = 0,
        Easy   = 250,
        Medium = 500,
        Hard   = 750
    }
}
