/*
 * Obsolete prestige reward kinds numbered from zero; any use raises a compiler warning.
 */
using System;

namespace SharedLogicUtils.source.DataTypes.Prestige
{
    [Obsolete]
    public enum LevelRewardType
    {
        HardCurrency,
        SoftCurrency,
        TradeCurrency,
        BoosterPack,
        Coin,
        Ceremony,
        DeckBox,
        CardSleeve,
        Avatar
    }
}
