/*
 * Active quests use the base quest response shape with nothing added.
 */
namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class GetActiveQuestsResponse : BaseQuestResponse
    {

    }
}
