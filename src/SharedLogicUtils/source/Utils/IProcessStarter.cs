/*
 * Starts an external process from the given path, behind an interface.
 */
namespace SharedLogicUtils.source.Utils
{
    public interface IProcessStarter
    {
        void StartProcess(string processPath);
    }
}
