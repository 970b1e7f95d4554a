/*
 * Base for feature flag services: subclasses download or load flags and set FeatureMap, and
 * IsFeatureEnabled answers from that map.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Logging;

namespace SharedLogicUtils.source.FeatureFlags
{
    public abstract class FeatureFlagService : IFeatureFlagIsEnabled, ILoadFeatureFlags, ILoadFeatureFlagsAsync
    {
        protected readonly ILogger _logger;

        public IReadOnlyDictionary<string, bool> FeatureMap { get; protected set; }

        protected FeatureFlagService(ILogger logger)
        {
            _logger = logger;
        }

        public abstract Task DownloadFeatureFlagsAsync(Action<ErrorResponse> onError = null);

        public abstract void LoadFeatureFlagsImmediately(Action<ErrorResponse> onError = null);

        /// <summary>
        /// Answers false and logs both when FeatureMap is still null and when the name has no
        /// entry. An unset map is logged as an error, and an unknown name only at Log level.
        /// </summary>
        public bool IsFeatureEnabled(string featureName)
        {
            if (FeatureMap == null)
            {
                _logger?.Log("FeatureMap has not been initialized", LogFlag.Error);
                return false;
            }
            if (FeatureMap.TryGetValue(featureName, out var isEnabled))
            {
                return isEnabled;
            }
            _logger?.Log("Feature flag does not exist for " + featureName, LogFlag.Log);
            return false;
        }
    }
}
