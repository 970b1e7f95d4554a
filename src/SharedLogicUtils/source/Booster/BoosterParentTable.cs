/*
 * A named table with an expansion id and a list of BoosterDropChance entries.
 */
using System.Collections.Generic;

namespace SharedLogicUtils.source.Booster
{
    public class BoosterParentTable
    {
        public string displayName;
        public string expansionId;
        public List<BoosterDropChance> entries;
    }
}
