/*
 * Query context of the GIFT type with a selected gift and a list of claimed gifts, used by the
 * setup-claim and clear-profile-key queries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharedLogicUtils.source.Attributes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class GiftContext : RainierContext
    {
        [DefaultValue(null)]
        public string selectedGift = null;

        /// <summary>
        /// Starts as an empty list, not null, unlike selectedGift.
        /// </summary>
        [DefaultValueObject(typeof(List<string>))]
        public List<string> claimedGiftsSetAmount_V_1_0 = new List<string>();

        public const string SETUP_CLAIM_GIFTS_V_1_0 = "gift-setup-claim-v-1-0";

        public const string CLEAR_GIFTS_FROM_PROFILE_KEY = "clear-gift-profile-from-profile-key";

        /**
         * Empty constructor needed for object serialization.
         */
        public GiftContext()
            : base()
        {
        }

        public GiftContext(String query)
            : base(query, RainierContext.RainierContextType.GIFT)
        {
        }

        /// <summary>
        /// The gift comes first and the query second, and both are strings, so swapping them still
        /// compiles.
        /// </summary>
        public GiftContext(String gift, String query)
            : base(query, RainierContext.RainierContextType.GIFT)
        {
            selectedGift = gift;
        }
    }
}
