/*
 * Converts a service log level, a bit set, into the LogFlag set that the loggers filter by.
 */
using MatchLogic;

namespace SharedLogicUtils.source.Logging
{
    public static class LogFlagExtensions
    {
        public static LogFlag ToLogFlag(this RainierServiceLogger.LogLevel level)
        {
            // HasFlag is true only when every AllLevels bit is set, and such a level maps straight
            // to Any.
            if (level.HasFlag(RainierServiceLogger.LogLevel.AllLevels))
            {
                return LogFlag.Any;
            }
            // Otherwise each set level bit adds its matching flag. For example, Warning plus Error
            // gives Warning | Error, and a level with none of these bits gives None.
            LogFlag logFlag = LogFlag.None;
            if ((level & RainierServiceLogger.LogLevel.Log) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Log;
            }
            if ((level & RainierServiceLogger.LogLevel.Warning) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Warning;
            }
            if ((level & RainierServiceLogger.LogLevel.Error) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Error;
            }
            if ((level & RainierServiceLogger.LogLevel.AIBot) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.AIBot;
            }
            if ((level & RainierServiceLogger.LogLevel.PerfDash) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.PerfDash;
            }
            // MatchNetworkingDebug maps to Info, the one level whose flag name differs from its
            // level name.
            if ((level & RainierServiceLogger.LogLevel.MatchNetworkingDebug) > RainierServiceLogger.LogLevel.None)
            {
                logFlag |= LogFlag.Info;
            }
            return logFlag;
        }
    }
}
