namespace SharedLogicUtils.source.Utils
{
    /// <summary>
    /// This is just a data holder to pass parameters
    /// </summary>
    public interface IRainierClientAppFactoryInputProvider
    {
        /// <summary>
        /// Sleep interval times MaxNumSleeps limits how long to wait for unzipping; for example,
        /// 500 times 20 gives 10000 units.
        /// </summary>
        public string UnityClientDirectory { get; }
        public string UnzipUnityClientCommandFile { get; }
        public int UnzippingFileCheckSleepInterval { get; }
        public int MaxNumSleeps { get; }
    }
}
