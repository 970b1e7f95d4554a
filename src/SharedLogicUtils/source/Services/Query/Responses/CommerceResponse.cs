/*
 * A response type that adds no fields to RainierResponse.
 */
namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class CommerceResponse : RainierResponse
    {
    }
}
