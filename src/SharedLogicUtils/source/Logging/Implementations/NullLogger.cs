/*
 * A logger that discards every message it is given.
 */
namespace SharedLogicUtils.source.Logging.Implementations
{
    public class NullLogger : ILogger
    {
        public void Log(string message, LogFlag flags = LogFlag.None)
        {
        }
    }
}
