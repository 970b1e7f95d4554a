/*
 * A query context that tags a request with the FTUE_RESET context type and the given query id.
 */
using SharedLogicUtils.source.Services.Query.Contexts;

namespace SharedLogicUtils.source.Ftue
{
    public class ResetFTUEContext : RainierContext
    {
        public const string RESET_FTUE_QUERY_ID = "reset-ftue";

        public ResetFTUEContext ()
        {
        }

        public ResetFTUEContext (string queryId) : base(queryId, RainierContext.RainierContextType.FTUE_RESET)
        {
        }
    }
}
