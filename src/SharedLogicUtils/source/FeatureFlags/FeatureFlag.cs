using System;
using System.Threading.Tasks;
using SharedLogicUtils.DataTypes;

namespace SharedLogicUtils.source.FeatureFlags
{
    /// <summary>
    /// Stores provider-agnostic naming for FeatureFlag service.
    /// This allows us to keep more context when referencing feature flag usage.
    /// Eg. When searching or replacing string usages.
    /// These strings are of type const and guaranteed to be true constants. (Unlike 'readonly')
    /// See https://stackoverflow.com/a/568471 for details.
    /// </summary>
    public static class FeatureFlag
    {
        // Service Id - Used to identify this service; Not an actual Flag
        public const string FeatureFlagId = "feature-flags_0.0";
        // Flag Key - Used to interact with service / provider; This is a literal string ID used to request flag-data.
        public const string FeatureFlagKey = "featureMap";

        /*
         *  If we see that a feature should be disabled.
         *  Remove the feature from activeFlagList in Launchdarkly
         *  Do not remove the old key, so we can check if they are still used downstream
         */
        // Active Flags
        public const string QuestSaveOnMatchOperation = "QuestSaveOnMatchOperation";
        /// <summary>
        /// Flag names are matched as exact strings by the provider, so renaming a constant's value
        /// silently turns that feature off.
        /// </summary>
        public const string PrestigeSaveOnMatchOperation = "PrestigeSaveOnMatchOperation";
        public const string RuleChanges2023 = "RuleChanges2023";
        public const string UseFullActionNameNotPartial = "UseFullActionNameNotPartial";
        public const string BoardResync = "BoardResync";
        public const string BattleLog = "BattleLog";
        public const string UsePassiveEffectsStoredOnCardEntity = "UsePassiveEffectsStoredOnCardEntity";
        public const string CollectionGuidRemapping = "CollectionGuidRemapping";
        public const string UseAccountPermissions = "UseAccountPermissions";
        public const string NetworkMatchController_VerboseInsights = "NetworkMatchController_VerboseInsights";
        public const string EnableEconUpdate_Relabel_Tiers_Starting_From_One = "EnableEconUpdate_Relabel_Tiers_Starting_From_One";
        public const string ConvertSoftCurrencyToHardCurrency = "ConvertSoftCurrencyToHardCurrency";
        public const string RateTheApp = "RateTheApp"; // Controls whether pre match popup is shown
        public const string DynamicallyLoadLocalizedSpriteFonts = "DynamicallyLoadLocalizedSpriteFonts";
        public const string EnableEconUpdate_QuestUpdate_V1 = "EnableEconUpdate_QuestUpdate_V1"; 
        public const string CanAccessCardDexScreen = "CanAccessCardDexScreen";
        public const string Analytics_SendMatchOperationEvent = "Analytics_SendMatchOperationEvent";
        public const string Analytics_SendMatchOperationJson = "Analytics_SendMatchOperationJson";
        public const string ReleaseLearningLab = "ReleaseLearningLab";
        public const string CanAccessLearningLabScreen = "CanAccessLearningLabScreen";
        public const string FilteredSerializedMatchOperationResultEntityProvider = "FilteredSerializedMatchOperationResultEntityProvider";
    }

    /// <summary>
    /// Fetches switch values over the network; failures go to onError rather than being thrown, and
    /// the callback may be left null.
    /// </summary>
    public interface ILoadFeatureFlagsAsync
    {
        Task DownloadFeatureFlagsAsync(Action<ErrorResponse> onError = null);
    }

    /// <summary>
    /// Synchronous counterpart of the async loader; callers block until the switches are in place.
    /// </summary>
    public interface ILoadFeatureFlags
    {
        void LoadFeatureFlagsImmediately(Action<ErrorResponse> onError = null);
    }

    /// <summary>
    /// Callers pass one of the FeatureFlag constants; a name the provider does not know is a
    /// separate case from a disabled one.
    /// </summary>
    public interface IFeatureFlagIsEnabled
    {
        bool IsFeatureEnabled(string featureName);
    }
}
