/*
 * Pairs an integer season progress with the time left in the season.
 */
using System;

namespace SharedSDKUtils
{
    [Serializable]
    public struct SeasonData
    {
        public int seasonProgress;
        public TimeSpan seasonTimeRemaining;
    }
}
