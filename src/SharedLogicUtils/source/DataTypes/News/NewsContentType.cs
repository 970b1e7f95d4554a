/*
 * News content layouts; Count is 2, the number of members before it.
 */
namespace SharedLogicUtils.source.DataTypes.News
{
    public enum NewsContentType
    {
        TitleBody,
        DeckGrid,
        Count,
    }
}
