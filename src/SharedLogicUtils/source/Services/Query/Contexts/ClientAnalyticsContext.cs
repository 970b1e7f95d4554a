using System.Collections.Generic;
using SharedLogicUtils.DataTypes.ClientAnalytics;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class ClientAnalyticsContext : RainierContext
    {
        public const string UPDATE_PARAMETERS	= "update-parameters";	// updates the Json
        public const string UPDATE_MISC_DATA	= "update-misc-data";	// updates other keys as sidecars
        public const string SEND_ANALYTICS		= "send-analytics";		// send abalytics
        public const string SEND_FTUE_ANALYTICS	= "send-ftue-analytics";// send ftue analytics

        // Data to set the prefixes and credentials when the service tests a request
        public ClientAnalyticsData clientAnalyticsData;

        // Data to send through analytics
        public Dictionary<AnalyticsTrackingData, object>			  miscAnalyticsData;
        public List<Dictionary<string, object>>						  listOfKeysToAdd;
        public string                                                 eventType;
        /// <summary>
        /// eventType and value are free-form and read only by the analytics query that uses them.
        /// </summary>
        public int                                                    value;

        /// <summary>
        /// Empty constructor needed for object serialization.
        /// </summary>
        public ClientAnalyticsContext() : base() {}

        public ClientAnalyticsContext(string query) : base(query, RainierContext.RainierContextType.CLIENT_ANALYTICS) {}
    }
}
