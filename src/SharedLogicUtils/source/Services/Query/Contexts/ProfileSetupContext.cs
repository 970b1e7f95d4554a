/*
 * Holds one profile setup type and does not extend RainierContext.
 */
namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class ProfileSetupContext
    {
        public ProfileSetupType type;
    }
}
