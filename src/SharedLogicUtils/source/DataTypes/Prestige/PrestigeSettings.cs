using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.Prestige
{
    [Serializable]
    public class PrestigeSettings
    {
        /// <summary>
        /// Identifiers under which these settings are stored and looked up.
        /// </summary>
        public const string DOC_ID = "prestige-level-data_0.0";
        public const string KEY_ID = "Primary";
        
        public uint MaxPrestigeTier; // Amount of times user can prestige past max tier
        public List<PrestigeLevelData> PrestigeLevelData = new List<PrestigeLevelData>();
    }
}
