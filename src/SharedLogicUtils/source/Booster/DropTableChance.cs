/*
 * Serializable drop table entry: a chance plus locId, assetId, dropTableID and rarityCode strings.
 */
using System;

namespace SharedLogicUtils.source.Booster
{
    [Serializable]
    public struct DropTableChance
    {
        public double chance;
        public string locId;
        public string assetId;
        public string dropTableID;
        public string rarityCode;
    }
}
