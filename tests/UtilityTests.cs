/*
 * Checks that the prize count is a tenth of the deck rounded up, and that SemVer lookups return
 * false when there is no exact match but still hand back a nearest supported version.
 */
using System;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.Utils.PrizeCount;
using Xunit;

namespace SharedLogicUtils.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void PrizeCountIsATenthOfTheDeckRoundedUp()
        {
            Assert.Equal(6, new PrizeCountAsTenthOfDeckCount(60).GetPrizeCount());
            // 61 cards gives 6.1, which rounds up to 7.
            Assert.Equal(7, new PrizeCountAsTenthOfDeckCount(61).GetPrizeCount());
        }

        [Fact]
        public void SemVerPicksTheBestSupportedVersion()
        {
            var supported = new[] { new SemVer(2, 0, 0), new SemVer(1, 0, 0), new SemVer(1, 2, 10) };

            Assert.True(SemVer.TryGetBestSupportedVersion(supported, new SemVer(1, 2, 10), out var exact));
            Assert.Equal("1.2.10", exact.ToString());
            // 1.5.0 is not supported, so the call fails but still yields 1.2.10.
            Assert.False(SemVer.TryGetBestSupportedVersion(supported, new SemVer(1, 5, 0), out var lower));
            Assert.Equal("1.2.10", lower.ToString());
            // Below every supported version, the lowest one, 1.0.0, is returned.
            Assert.False(SemVer.TryGetBestSupportedVersion(supported, new SemVer(0, 5, 0), out var lowest));
            Assert.Equal("1.0.0", lowest.ToString());
            // Parts compare as numbers, not text, so 9 sorts before 10.
            Assert.True(new SemVer(1, 2, 9).CompareTo(new SemVer(1, 2, 10)) < 0);
            Assert.Throws<ArgumentOutOfRangeException>(() => SemVer.TryGetBestSupportedVersion(new SemVer[0], null, out _));
        }

        [Fact]
        public void SemVerDictionaryReturnsTheNearestElement()
        {
            var handlers = new SemVerDictionary<string>()
                .RegisterVersion(new SemVer(1, 0, 0), "v1")
                .RegisterVersion(new SemVer(2, 0, 0), "v2");

            // With 2.1.0 unregistered, the lookup fails but returns the v2 handler.
            Assert.False(handlers.TryGetVersion(new SemVer(2, 1, 0), out var element, out var version));
            Assert.Equal("v2", element);
            Assert.Equal("2.0.0", version.ToString());
            // Registering an existing version a second time throws.
            Assert.Throws<InvalidOperationException>(() => handlers.RegisterVersion(new SemVer(1, 0, 0), "again"));
        }
    }
}
