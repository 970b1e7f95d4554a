/*
 * An empty class with no fields or behaviour of its own.
 */
namespace SharedLogicUtils.source.LocalizationDebug
{
    public class LocalizationDebugData
    {
    }
}
