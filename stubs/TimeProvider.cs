// Stand-in for the product's TimeProvider assembly: the clock SharedLogicUtils reads, which a
// caller can move forward or back ("time travel") for testing dated content.
using System;

namespace TimeProvider.source
{
    public interface ITimeProvider
    {
        DateTime UtcNowTimeTraveled { get; }
    }

    public static class DateTimeProvider
    {
        /// <summary>
        /// How far the time-travelled clock stands from the real UTC clock.
        /// </summary>
        public static TimeSpan TimeTravelOffset { get; set; } = TimeSpan.Zero;

        public static DateTime UtcNowTimeTraveled => DateTime.UtcNow + TimeTravelOffset;
    }
}
