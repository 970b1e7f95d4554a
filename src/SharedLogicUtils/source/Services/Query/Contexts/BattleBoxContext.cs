using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharedLogicUtils.source.Attributes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class BattleBoxContext : RainierContext
    {
        /// <summary>
        /// pass in a Dictionary<string, int> of box names and amounts
        /// </summary>
        [DefaultValueObject(typeof(Dictionary<string, int>))]
        public Dictionary<string, int> boxes = new Dictionary<string, int>();

        /// <summary>
        /// A null here means the field is left out of serialization and nothing overrides the
        /// configs.
        /// </summary>
        [DefaultValue(null)]
        public List<string> compendiumConfigs;
        [DefaultValue(null)]
        public List<string> battleBoxConfigs;

        public const string SETUP_OPEN_BATTLE_BOX = "booster-setup-open-battle-box";

        /**
         * Empty constructor needed for object serialization.
         */
        public BattleBoxContext() : base() {}

        public BattleBoxContext(String query) : base(query, RainierContext.RainierContextType.BATTLE_BOX) {}
    }
}
