/*
 * Reports the first-time user experience version and checkpoint; only the two-argument constructor
 * sets them, and the other leaves null and 0.
 */
namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class FTUEVersionResponse : RainierResponse
    {
        public string ftueVersion;
        public int ftueCheckpoint;

        public FTUEVersionResponse ()
        {
        }

        public FTUEVersionResponse (string version, int checkpoint)
        {
            ftueVersion = version;
            ftueCheckpoint = checkpoint;
        }
    }
}
