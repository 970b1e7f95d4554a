/*
 * Writes messages to the console when their flags pass the filter given at construction.
 */
using System;

namespace SharedLogicUtils.source.Logging.Implementations
{
    public class ConsoleLogger : ILogger
    {
        private readonly LogFlag enabledFlags;

        public ConsoleLogger(LogFlag enabledFlags = LogFlag.Any)
        {
            this.enabledFlags = enabledFlags;
        }

        public void Log(string message, LogFlag flags = LogFlag.Any)
        {
            // Zero on either side prints nothing; otherwise any shared flag, or Any on either
            // side, prints the message.
            if (enabledFlags != 0 && flags != 0 && (((enabledFlags & flags) > LogFlag.None) || enabledFlags == LogFlag.Any || flags == LogFlag.Any))
            {
                Console.WriteLine(message);
            }
        }
    }
}
