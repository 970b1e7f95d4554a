/*
 * Result of completing a quest, adding a status code, the currency granted and the updated
 * expansion challenge profile to the quest lists. The status values are spaced apart, with 0 for
 * success and failures at 500 and 1000. CopyFrom copies field references from another response and
 * does nothing when given null. It does not copy dataType, so the receiver keeps its own value.
 */
using System.Collections.Generic;
using SharedLogicUtils.DataTypes.Quest;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.ExpansionChallenge;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class CompleteQuestResponse : BaseQuestResponse
    {
        public enum Status
        {
            Success = 0,

            Failure_Unknown = 500,
            /// <summary>
            /// Will Indicate that the expansion challenge Id in quest completion response has diverged from server's
            /// </summary>
            Failure_InvalidCurrentExpansionChallengeId = 1000,
        }
        
        public Status status;
        public Dictionary<CurrencyType, long> currencyGranted;
        public ExpansionChallengeProfileData expansionChallengeProfileData;
        
        // OTL use only
        public void CopyFrom(CompleteQuestResponse other)
        {
            if (other != null)
            {
                this.status = other.status;
                this.message = other.message;
                this.updatedQuests = other.updatedQuests;
                this.updatedQuestSlots = other.updatedQuestSlots;
                this.currencyGranted = other.currencyGranted;
                this.expansionChallengeProfileData = other.expansionChallengeProfileData;
            }
        }
    }
}
