/*
 * Creates the client app from the settings an input provider supplies.
 */
namespace SharedLogicUtils.source.Utils
{
    public interface IRainierClientAppFileFactory
    {
        void CreateRainierClientApp(IRainierClientAppFactoryInputProvider factoryInputProvider);
    }
}
