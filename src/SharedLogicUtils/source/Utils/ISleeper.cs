/*
 * Pauses for the given length of time, behind an interface.
 */
namespace SharedLogicUtils.source.Utils
{
    public interface ISleeper
    {
        void Sleep(int timeToSleep);
    }
}
