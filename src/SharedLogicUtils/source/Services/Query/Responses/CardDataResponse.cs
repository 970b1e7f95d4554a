using System;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    /// <summary>
    /// Card data with in base64 format. 
    /// </summary>
    [Serializable]
    public class CardDataResponse : RainierResponse
    {
        /// <summary>
        /// Encoded text rather than bytes, so decode it before treating it as card data.
        /// </summary>
        public string cardData;
    }
}
