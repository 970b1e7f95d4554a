using System;
using System.IO;
using System.IO.Abstractions;
using SharedLogicUtils.Config;
using TimeProvider.source;
using Xunit;

// Some tests move the shared time-travelled clock.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SharedLogicUtils.Tests
{
    /// <summary>
    /// Paths of the test data and loaders over them, as a caller builds them.
    /// </summary>
    internal static class TestData
    {
        public static string Folder(string name) => Path.Combine(AppContext.BaseDirectory, "Data", name);

        public static LocalFileConfigLoader Loader(string name = "config") =>
            LocalFileConfigLoader.CreateWithoutTimeTraveling(new FileSystem(), Folder(name));

        public static string NewTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "slu-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    internal class FixedClock : ITimeProvider
    {
        public FixedClock(DateTime utcNow) => UtcNowTimeTraveled = utcNow;

        public DateTime UtcNowTimeTraveled { get; }
    }
}
