/*
 * Serializable booster entry holding a list of drop table chances.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.Booster
{
    [Serializable]
    public struct BoosterEntry
    {
        public List<DropTableChance> dropTables;
    }
}
