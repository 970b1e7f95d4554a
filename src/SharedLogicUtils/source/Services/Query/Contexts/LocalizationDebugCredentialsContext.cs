/*
 * A request context with no fields of its own that names one query; its query constructor tags it
 * as a LOCALIZATION_DEBUG_CREDENTIALS query.
 */
namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class LocalizationDebugCredentialsContext : RainierContext
    {
        public const string GET_LOCALIZATION_REALTIME_UPDATE_KEY = "get-localization-realtime-update-key";

        public LocalizationDebugCredentialsContext()
        {
        }

        public LocalizationDebugCredentialsContext(string pQuery)
            : base(pQuery, RainierContextType.LOCALIZATION_DEBUG_CREDENTIALS)
        {
        }
    }
}
