/*
 * Feature flag service that never downloads anything: both load methods do nothing, and the flag
 * map is set in the constructor from either the caller's map or a built-in default map.
 */
namespace SharedLogicUtils.source.FeatureFlags
{
    using SharedLogicUtils.DataTypes;
    using Logging;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class MockFeatureFlagService : FeatureFlagService
    {
        /// <summary>
        /// This is an instance field, so each mock gets its own default dictionary. With no
        /// override, FeatureMap is this same dictionary object.
        /// </summary>
        public Dictionary<string, bool> DefaultFeatureMap = new Dictionary<string, bool>
        {
            { "QuestSaveOnMatchOperation", false },
            { "PrestigeSaveOnMatchOperation", false },
            { "RuleChanges2023", true },
            { "UseFullActionNameNotPartial", true },
            { "BoardResync", true },
            { "BattleLog", true },
            { "UsePassiveEffectsStoredOnCardEntity", true },
            { "CollectionGuidRemapping", true },
            { "UseAccountPermissions", false},
            { "NetworkMatchController_VerboseInsights", false},
            { "ConvertSoftCurrencyToHardCurrency", true},
            { "Analytics_SendMatchOperationEvent", false},
            { "Analytics_SendMatchOperationJson", false},
            { "FilteredSerializedMatchOperationResultEntityProvider", true},
        };

        public override Task DownloadFeatureFlagsAsync(Action<ErrorResponse> onError = null)
        {
            return Task.CompletedTask;
        }
        public override void LoadFeatureFlagsImmediately(Action<ErrorResponse> onError = null)
        {
        }

        /// <summary>
        /// The base is given a ConsoleLogger with LogFlag.Any. Field initializers run before this
        /// body, so DefaultFeatureMap is already filled when it is used.
        /// </summary>
        public MockFeatureFlagService(Dictionary<string, bool> overrideDefaultMap = null) : base(new Logging.Implementations.ConsoleLogger(LogFlag.Any))
        {
            FeatureMap = overrideDefaultMap ?? DefaultFeatureMap;
        }
    }
}
