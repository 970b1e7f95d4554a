/*
 * Loads card data from a JSON file through the base provider, then overlays a second JSON string
 * whose cards replace or add to the file's cards by key.
 */
using CardDatabase.DataAccess;
using MatchLogic;
using SharedLogicUtils.source.Utils;

namespace SharedLogicUtils.source.CardData
{
    public class CombineJsonCardDataProvider : JsonCardDataProvider
    {
        string replaceJson;

        public CombineJsonCardDataProvider(string replaceJson, string filePath, IJsonSerializer jsonSerializer = null) : base(filePath, jsonSerializer)
        {
            this.replaceJson = replaceJson;
        }

        protected override MatchLogic.CardData DeserializeCardData()
        {
            var replacementCardData = jsonSerializer.DeserializeObject<MatchLogic.CardData>(replaceJson);
            var cardData = jsonSerializer.DeserializeObject<MatchLogic.CardData>(jsonText);

            var cardDictionary = cardData.GetCardDictionary();

            // Same keys are overwritten and new keys are added. For example, file keys A and B
            // plus replacement keys B' and C give A, B' and C. The merge only reaches the returned
            // object if GetCardDictionary exposes cardData's own dictionary.
            foreach (var card in replacementCardData.GetCardDictionary())
            {
                cardDictionary[card.Key] = card.Value;
            }

            return cardData;
        }
    }

}
