/*
 * Carries the opened booster packs together with an error response field.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [Serializable]
    public class BoosterOpenResponse : RainierResponse
    {
        public List<BoosterPack> boosters;
        public SharedLogicUtils.DataTypes.ErrorResponse errorResponse;
    }
}
