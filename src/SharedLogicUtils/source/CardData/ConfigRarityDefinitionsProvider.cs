using System.Collections.Generic;
using CardDatabase.DataAccess;


namespace SharedLogicUtils.source.CardData
{
    /// <summary>
    /// A <see cref="IRarityDefinitionsProvider"/> that pulls from a provided structure containing the relevant data.
    /// </summary>
    /// <remarks>
    /// This class exclusively marks the data as HIDDEN due to lacking any usage for it anymore. Games should determine their own use cases for this.
    /// </remarks>
    public class ConfigRarityDefinitionsProvider : IRarityDefinitionsProvider
    {
        private List<RarityManifestEntry_Config> rarityDefinitions;

        public ConfigRarityDefinitionsProvider(List<RarityManifestEntry_Config> rarityDefinitions)
        {
            this.rarityDefinitions = rarityDefinitions;
        }
        
        /// <summary>
        /// Every definition gets DisplayRarityType.HIDDEN and 0 as the last argument, whatever the
        /// config says. rarityDefinitions must not be null.
        /// </summary>
        public IEnumerable<RarityDefinition> GetRarityDefinitions()
        {
            foreach (RarityManifestEntry_Config rarityManifestConfig in rarityDefinitions)
            {
                yield return new RarityDefinition(
                    rarityManifestConfig.RarityCode,
                    rarityManifestConfig.InternalRarityName,
                    rarityManifestConfig.RaritySortValue,
                    DisplayRarityType.HIDDEN,
                    0);
            }
        }
    }
    
    public class RarityManifestConfig
    {
        /// <summary>
        /// The JSON key uses the hyphenated name "rarity-definitions".
        /// </summary>
        [Newtonsoft.Json.JsonProperty("rarity-definitions")]
        public List<RarityManifestEntry_Config> RarityDefinitions;
    }

    public class RarityManifestEntry_Config
    {
        public string RarityCode;
        public string InternalRarityName;
        public int RaritySortValue;
    }
}
