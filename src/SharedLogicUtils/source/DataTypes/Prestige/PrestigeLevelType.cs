/*
 * Obsolete prestige tiers numbered 0 to 7, from Copper to Diamond.
 */
using System;

namespace SharedLogicUtils.source.DataTypes.Prestige
{
    [Obsolete]
    public enum PrestigeLevelType
    {
        Copper = 0,
        Silver = 1,
        Gold = 2,
        Platinum = 3,
        Emerald = 4,
        Sapphire = 5,
        Ruby = 6,
        Diamond = 7
    }
}
