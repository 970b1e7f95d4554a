using System;
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Consent;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class ConsentContext : RainierContext
    {
        public const string GET_CONSENT = "get-consent";
        public const string UPDATE_CONSENT = "update-consent";

        /// <summary>
        /// Starts empty; for UPDATE_CONSENT it holds the entries to store.
        /// </summary>
        public List<ConsentData> consent = new List<ConsentData>();

        /// <summary>
        /// Empty constructor needed for object serialization.
        /// </summary>
        public ConsentContext() : base()
        {
        }
        
        /// <summary>
        /// Just the typical simple constructor.
        /// </summary>
        /// <param name="query"></param>
        public ConsentContext(String query) : base(query, RainierContext.RainierContextType.CONSENT) {}
    }
}
