/*
 * Unpacks a Unity client from a zip file that sits next to its directory when the zip is newer
 * than the directory, then waits for the unpacking to finish. The directory path comes from the
 * current directory and the provider's relative path, and the zip path is that directory plus
 * ".zip". Unpacking runs as an external process, so the method polls for a done.txt marker inside
 * the directory, sleeping between checks, and deletes the marker once it appears. File access,
 * process start and sleeping all go through injected interfaces.
 */
using System.IO.Abstractions;
using IFileSystem = System.IO.Abstractions.IFileSystem;

namespace SharedLogicUtils.source.Utils
{
    public class RainierClientAppFileFactory : IRainierClientAppFileFactory
    {
        private const string ZipFileExtension = ".zip";
        private const string DoneTextFileName = "done.txt";

        private readonly IFileSystem fileSystem;
        private readonly IProcessStarter processStarter;
        private readonly ISleeper sleeper;

        public RainierClientAppFileFactory(
            IFileSystem fileSystem, 
            IProcessStarter processStarter, 
            ISleeper sleeper)
        {
            this.fileSystem = fileSystem;
            this.processStarter = processStarter;
            this.sleeper = sleeper;
        }

        public void CreateRainierClientApp(IRainierClientAppFactoryInputProvider factoryInputProvider)
        {
            var pathForCurrentDirectory = fileSystem.Path.Combine(
                fileSystem.Directory.GetCurrentDirectory(),
                factoryInputProvider.UnityClientDirectory);

            // Removing trailing slash on directory string since FileInfo FullName does not use trailing slash.
            var unityClientDirectoryPath = fileSystem.DirectoryInfo.New(pathForCurrentDirectory).FullName
                .TrimEnd(fileSystem.Path.DirectorySeparatorChar, fileSystem.Path.AltDirectorySeparatorChar);
            var unityClientZipFilePath = unityClientDirectoryPath + ZipFileExtension;

            // Creation times decide the work: a zip created after the directory marks the
            // directory stale. When there is no zip, or the zip is older, nothing happens.
            if (fileSystem.File.Exists(unityClientZipFilePath) &&
                fileSystem.Directory.GetCreationTimeUtc(unityClientDirectoryPath) < fileSystem.File.GetCreationTimeUtc(unityClientZipFilePath))
            {
                if (fileSystem.Directory.Exists(unityClientDirectoryPath))
                {
                    // The recursive delete removes the old client first, so old files cannot mix
                    // with the new ones and an old done.txt cannot end the wait early.
                    fileSystem.Directory.Delete(unityClientDirectoryPath, true);
                }
            
                processStarter.StartProcess(factoryInputProvider.UnzipUnityClientCommandFile);

                // Looping to keep checking for that the file is successfully unzipped for maximum waiting time, if so delete it. 
                // This gives bufferzone for different machines to unzip
                // fragments of Unity Player since it can take a while.
                var unzipMarkerFilePath = fileSystem.Path.Combine(unityClientDirectoryPath, DoneTextFileName);
                var maxNumbSleeps = factoryInputProvider.MaxNumSleeps;
                // The marker is checked before each sleep, so the wait stops as soon as it
                // appears. It lasts at most MaxNumSleeps intervals, for example 20 sleeps of 500
                // each. If the marker never appears, the method returns without error.
                for (var i = 0; !fileSystem.File.Exists(unzipMarkerFilePath) && i < maxNumbSleeps; ++i)
                {
                    sleeper.Sleep(factoryInputProvider.UnzippingFileCheckSleepInterval);
                }

                if (fileSystem.File.Exists(unzipMarkerFilePath))
                {
                    fileSystem.File.Delete(unzipMarkerFilePath);
                }
            }
        }
    }
}
