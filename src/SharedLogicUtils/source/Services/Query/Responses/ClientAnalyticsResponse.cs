/*
 * Wraps a single ClientAnalyticsData payload as a query response.
 */
using System;
using SharedLogicUtils.DataTypes.ClientAnalytics;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [Serializable]
    public class ClientAnalyticsResponse : RainierResponse
    {
        public ClientAnalyticsData clientAnalyticsData;
    }
}
