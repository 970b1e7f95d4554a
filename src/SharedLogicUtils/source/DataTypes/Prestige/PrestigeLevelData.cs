using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.Prestige
{
    /// <summary>
    /// Level and experience settings for one prestige stage.
    /// </summary>
    [Serializable]
    public class PrestigeLevelData
    {
        /// <summary>
        /// This is the level cap before prestige. Users level is reset to next level after prestige
        /// </summary>
        public int PrestigeSettingsBaseLevel;
        /// <summary>
        /// This is the level cap. If user prestiges levels will start scaling from here
        /// </summary>
        public int LevelCap;
        /// <summary>
        /// Each entry applies from its StartingLevel onward.
        /// </summary>
        public List<RequiredExperienceData> RequiredExperienceCadence = new List<RequiredExperienceData>();
        public List<LevelRewardData> RewardCadence = new List<LevelRewardData>();
    }
}
