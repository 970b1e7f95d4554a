/*
 * Looks up a game mode's required flag names in a map given at construction, checks each one with
 * the caller's flag checker and returns a pass flag together with a readable reason.
 */
namespace SharedLogicUtils.source.FeatureFlags
{
    using System.Collections.Generic;
    using MatchLogic;

    /// <summary>
    /// Validates that feature flags are set when a game mode
    /// has required feature flags
    /// </summary>
    public class GameModeFeatureFlagValidator
    {
        private readonly IReadOnlyDictionary<GameMode, HashSet<string>> _requiredFeatureFlagsForGameMode;

        public GameModeFeatureFlagValidator(IReadOnlyDictionary<GameMode, HashSet<string>> requiredFeatureFlagsForGameMode)
        {
            _requiredFeatureFlagsForGameMode = requiredFeatureFlagsForGameMode;
        }

        /// <summary>
        /// Stops at the first disabled flag and names it; a mode absent from the map passes. Flags
        /// are checked in HashSet enumeration order, so when several are off, which one gets
        /// reported is not fixed.
        /// </summary>
        public (bool Valid, string Reason) ValidateRequiredFeatureFlagsAreSetForMode(GameMode checkMode, IFeatureFlagIsEnabled featureFlagCheck)
        {
            if (_requiredFeatureFlagsForGameMode.TryGetValue(checkMode, out var flags))
            {
                foreach (var flag in flags)
                {
                    if (!featureFlagCheck.IsFeatureEnabled(flag))
                    {
                        return (false, $"missing required feature flag '{flag}' for mode {checkMode}");
                    }
                }
                return (true, $"all {flags.Count} required flags for mode '{checkMode}' are set");
            }

            return (true, $"no flags are required for mode {checkMode}");
        }
    }
}
