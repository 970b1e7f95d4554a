/*
 * Query context of the CARD_DEX type that names a card set and a classification; its two constants
 * are query names for the string constructor.
 */
using SharedLogicUtils.source.CardDex;
using System;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class CardDexCompletedContext : RainierContext
    {
        public string SetId;
        /// <summary>
        /// Has no initializer, so it keeps the enum's default value unless set.
        /// </summary>
        public CardDexClassification ClassificationToUpdateHasInteracted;

        public const string HAS_INTERACTED_WITH_COMPLETED_EXPANSION = "has-interacted-with-completed-expansion";
        public const string CLEAR_PROGRESS_PER_CARD_SET = "clear-progress-per-card-set";

        public CardDexCompletedContext() : base() { }

        public CardDexCompletedContext(String query) : base(query, RainierContextType.CARD_DEX) { }
    }
}
