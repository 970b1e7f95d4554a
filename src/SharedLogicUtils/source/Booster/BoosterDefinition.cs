/*
 * Serializable booster definition: a display name, expansion id and list of BoosterEntry items.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.Booster
{
    [Serializable]
    public class BoosterDefinition
    {
        public string displayName;
        public string expansionId;
        public List<BoosterEntry> entries;
    }
}
