/*
 * Query context of the CARD type carrying card IDs. The list starts empty rather than null, and
 * CARD_GET_CARDDATA is the query name it pairs with.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class CardInfoContext : RainierContext
    {
        public List<string> cardIDs = new List<string>();

        public const string CARD_GET_CARDDATA = "card-get-carddata";

        /**
         * Empty constructor needed for object serialization.
         */
        public CardInfoContext() : base()
        {
        }

        public CardInfoContext(String query) : base(query, RainierContext.RainierContextType.CARD)
        {
        }
    }
}
