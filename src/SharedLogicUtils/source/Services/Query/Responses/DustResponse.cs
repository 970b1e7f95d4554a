/*
 * Returns dust results in a list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class DustResponse : RainierResponse
    {
        public List<DustResult> results = new List<DustResult>();
    }
}
