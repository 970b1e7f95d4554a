using System;

namespace SharedLogicUtils.source.DataTypes.Prestige
{
    [Serializable]
    public class RequiredExperienceData
    {
        /// <summary>
        /// The level where this required exp amount will activate
        /// </summary>
        public int StartingLevel;

        /// <summary>
        /// Amount of experience required to reach next level from this level. 
        /// </summary>
        public int ExperienceRequired;
    }
}
