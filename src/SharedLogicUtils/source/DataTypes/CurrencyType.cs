namespace SharedLogicUtils.source.DataTypes
{
    /// <summary>
    /// Currencies a player holds. The member names are the currencies' client ids and JSON keys.
    /// </summary>
    public enum CurrencyType
    {
        SpiritSoft,
    }
}
