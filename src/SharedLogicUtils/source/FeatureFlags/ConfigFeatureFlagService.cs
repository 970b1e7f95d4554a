/*
 * Loads the feature flag map through an IConfigLoader, either by awaiting a download or by reading
 * the loader's cache without waiting. Both paths fetch the same nested dictionary and hand it to
 * SetFeatureFlagFromConfigValue, or send any thrown exception to SetFeatureFlagOnException. Either
 * helper ends by assigning the inherited FeatureMap, so IsFeatureEnabled in the base class reads
 * whichever load ran last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SharedLogicUtils.Config;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Logging;
using SharedLogicUtils.source.Logging.Implementations;
using SharedLogicUtils.Utils;

namespace SharedLogicUtils.source.FeatureFlags
{
    public class ConfigFeatureFlagService : FeatureFlagService
    {
        private readonly IConfigLoader _configLoader;

        public ConfigFeatureFlagService(IConfigLoader configLoader, ILogger logger)
            : base(logger)
        {
            _configLoader = configLoader;
        }

        /// <summary>
        /// Convenience overload that logs to a ConsoleLogger built with its default LogFlag.Any, so
        /// every message this service logs is printed.
        /// </summary>
        public ConfigFeatureFlagService(IConfigLoader configLoader)
            : this(configLoader, new ConsoleLogger())
        {
        }

        public override async Task DownloadFeatureFlagsAsync(Action<ErrorResponse> onError = null)
        {
            try
            {
                // Exceptions thrown by the loader are caught below and reported through onError,
                // not thrown to the caller, as long as onError itself does not throw.
                Dictionary<string, Dictionary<string, bool>> configValue = await _configLoader.GetValueAsync<Dictionary<string, Dictionary<string, bool>>>(FeatureFlag.FeatureFlagId, FeatureFlag.FeatureFlagKey);
                SetFeatureFlagFromConfigValue(configValue, onError);
            }
            catch (Exception exception)
            {
                SetFeatureFlagOnException(exception, onError);
            }
        }

        public override void LoadFeatureFlagsImmediately(Action<ErrorResponse> onError = null)
        {
            try
            {
                // Reads only what the loader already holds in its cache, so the result depends on
                // an earlier fetch; an empty cache ends in the same empty-map error path.
                Dictionary<string, Dictionary<string, bool>> configValue = _configLoader.GetCachedValue<Dictionary<string, Dictionary<string, bool>>>(FeatureFlag.FeatureFlagId, FeatureFlag.FeatureFlagKey);
                SetFeatureFlagFromConfigValue(configValue, onError);
            }
            catch (Exception exception)
            {
                SetFeatureFlagOnException(exception, onError);
            }
        }

        /// <summary>
        /// The config value is itself keyed by "featureMap", so the lookup unwraps one nested
        /// level: {"featureMap": {"NewsPages": true}} yields a map with NewsPages enabled.
        /// </summary>
        private void SetFeatureFlagFromConfigValue(Dictionary<string, Dictionary<string, bool>> configValue, Action<ErrorResponse> onError)
        {
            if (configValue != null && configValue.TryGetValue(FeatureFlag.FeatureFlagKey, out var featureMap))
            {
                // Replaces the whole map rather than merging it, so a flag that was present in an
                // earlier load but is missing now reads as disabled.
                FeatureMap = featureMap;
                // Each flag is logged on its own line as "Name: True" or "Name: False".
                _logger?.Log("Loaded Feature Flags:\n" + string.Join("\n", FeatureMap.Select(pair => $"{pair.Key}: {pair.Value}")), LogFlag.Log);
                return;
            }
            // Any failure leaves an empty map instead of null, so later IsFeatureEnabled calls
            // return false quietly instead of logging "not initialized".
            FeatureMap = new Dictionary<string, bool>();
            // Error 42075 goes to the caller's callback before it is logged; a null callback only
            // skips that step.
            onError?.Invoke(new ErrorResponse(ErrorResponseUtils.ERROR_CONFIG_NO_DATA, "Unable to get FeatureMap data from config doc"));
            _logger?.Log("Unable to get FeatureMap data from config doc", LogFlag.Error);
        }

        /// <summary>
        /// The same cache-worded message is used for download failures too, since both load paths
        /// route their exceptions here.
        /// </summary>
        private void SetFeatureFlagOnException(Exception exception, Action<ErrorResponse> onError)
        {
            FeatureMap = new Dictionary<string, bool>();
            onError?.Invoke(new ErrorResponse(ErrorResponseUtils.ERROR_CONFIG_NO_DATA, $"Failed to deserialize featureMap from cache:\n{exception}"));
            _logger?.Log($"Failed to deserialize featureMap from cache:\n{exception}", LogFlag.Error);
        }
    }
}
