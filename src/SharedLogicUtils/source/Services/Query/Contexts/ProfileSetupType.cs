/*
 * Lists profile setup kinds; none is zero, the default value.
 */
namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public enum ProfileSetupType
    {
        none,
        season_rank ,
        player_stats,
    }
}
