/*
 * Card dex set classification: main set or master set.
 */
namespace SharedLogicUtils.source.CardDex
{
    public enum CardDexClassification
    {
        MainSet,
        MasterSet
    }
}
