/*
 * Returns a prize count as an integer from some source.
 */
namespace SharedLogicUtils.source.Utils.PrizeCount
{
    public interface IPrizeCountProvider
    {
        int GetPrizeCount();
    }
}
