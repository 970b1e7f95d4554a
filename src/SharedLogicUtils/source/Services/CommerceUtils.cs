namespace SharedLogicUtils.source.Services
{
    public static class CommerceUtils
    {
        //matches the enum used in the commerce lambda for storing cost type
        public const string COST_TYPE_SOFT = "soft"; //currently referred to as coin
        /// <summary>
        /// These values must match the strings the commerce backend stores, so they cannot be
        /// changed here alone.
        /// </summary>
        public const string COST_TYPE_HARD = "hard"; //curency refered to as gem
    }
}
