/*
 * Declares a logger that takes a message plus LogFlag bits; each named flag is one bit, so flags
 * can be ORed together.
 */
using System;

namespace SharedLogicUtils.source.Logging
{
    public interface ILogger
    {
        void Log(string message, LogFlag flags = LogFlag.Log);
    }

    [Flags]
    public enum LogFlag
    {
        None = 0,
        Log = 1 << 0,
        Warning = 1 << 1,
        Error = 1 << 2,
        Performance = 1 << 3,
        Progress = 1 << 4,
        AIBot = 1 << 5,
        PerfDash = 1 << 6,
        Info = 1 << 8,
        /// <summary>
        /// ~0 sets every bit, so Any matches all flags, named or not.
        /// </summary>
        Any = ~0
    }
}
