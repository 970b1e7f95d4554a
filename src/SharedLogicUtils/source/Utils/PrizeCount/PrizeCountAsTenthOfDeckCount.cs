/*
 * Gives one prize per ten deck cards, rounding up: adding 9 before the integer division turns 60
 * into 6 and 61 into 7.
 */
namespace SharedLogicUtils.source.Utils.PrizeCount
{
    public class PrizeCountAsTenthOfDeckCount : IPrizeCountProvider
    {
        private readonly int _deckCount;
        private const int _divisor = 10;

        public PrizeCountAsTenthOfDeckCount(int deckCount)
        {
            _deckCount = deckCount;
        }

        public int GetPrizeCount()
        {
            return (_deckCount + (_divisor - 1)) / _divisor;
        }
    }
}
