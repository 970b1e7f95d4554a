/*
 * Carries the input for booster queries: pack names mapped to amounts, plus three optional lists
 * of config names, all tagged as BOOSTER through the base constructor. The parameterless
 * constructor serves serialization, and the string constructor takes a query name such as
 * SETUP_OPEN_BOOSTER.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharedLogicUtils.source.Attributes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class BoosterContext : RainierContext
    {
        /// <summary>
        /// pass in a Dictionary<string, int> of pack names and amounts
        /// </summary>
        [DefaultValueObject(typeof(Dictionary<string, int>))]
        public Dictionary<string, int> packQuantity = new Dictionary<string, int>();

        /// <summary>
        /// Unlike packQuantity, these lists have no initializer and stay null until set, so readers
        /// must check for null.
        /// </summary>
        [DefaultValue(null)]
        public List<string> cardDbConfigs;
        [DefaultValue(null)]
        public List<string> dropTableConfigs;
        [DefaultValue(null)]
        public List<string> compendiumConfigs;

        public const string SETUP_OPEN_BOOSTER = "booster-setup-open-booster";

        /**
         * Empty constructor needed for object serialization.
         */
        public BoosterContext() : base() {}

        public BoosterContext(String query) : base(query, RainierContext.RainierContextType.BOOSTER) {}
    }
}
