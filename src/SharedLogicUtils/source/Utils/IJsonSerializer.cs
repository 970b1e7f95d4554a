/*
 * Turns JSON text into an object of the type T that the caller picks.
 */
namespace SharedLogicUtils.source.Utils
{
    public interface IJsonSerializer
    {
        T DeserializeObject<T>(string jsonText);
    }
}
