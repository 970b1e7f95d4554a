/*
 * Response carrying the current season ID as an unsigned number.
 */
namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class SeasonCurrentResponse : RainierResponse
    {
        public uint seasonID;
    }
}
