using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    // Query Type Implementations should only store data unique to that Query Type
    // Be sure to document types returned especially for generic query types
    [System.Serializable]
    public struct BoosterPack
    {
        public string boosterId;
        public string[] cards;
    }
    
    /// <summary>
    /// Result of turning duplicate items to dust; errorMessage carries the failure text, and the
    /// counts describe what was converted.
    /// </summary>
    public struct DustResult
    {
        public string clientId;
        public CurrencyType currencyType;
        public int currencyRewarded;
        public int howManyTurnedToDust;
        public int maximumOwnedItems;
        public int currentOwned;
        public string errorMessage;
    }
}
