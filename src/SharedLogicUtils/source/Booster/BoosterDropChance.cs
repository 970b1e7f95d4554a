/*
 * Pairs a chance value with the id of a booster definition.
 */
namespace SharedLogicUtils.source.Booster
{
    public struct BoosterDropChance
    {
        public double chance;
        public string boosterDefinitionId;
    }
}
