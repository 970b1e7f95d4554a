/*
 * A currency's name and hard-currency flag; CURRENCY_VERSION is a mutable static shared by all
 * values.
 */
namespace SharedLogicUtils.source.DataTypes
{
    public struct CurrencyInfo
    {
        public string name;
        public bool hardCurrency;

        public static int CURRENCY_VERSION = 1;
    }
}
