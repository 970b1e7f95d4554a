/*
 * Response for rerolling a quest that adds nothing to BaseQuestResponse.
 */
namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class RerollQuestResponse : BaseQuestResponse
    {
    }
}
