/*
 * A feature flag check that reports every feature as disabled.
 */
namespace SharedLogicUtils.source.FeatureFlags
{
    public class AllFeatureFlagsDisabled : IFeatureFlagIsEnabled
    {
        public bool IsFeatureEnabled(string featureName)
        {
            return false;
        }
    }
}
