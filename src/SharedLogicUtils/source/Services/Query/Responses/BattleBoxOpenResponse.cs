/*
 * Returns the boxes opened by a battle box request, each with its id, an optional claimed promo
 * card, its cards and its trainer tips. ToString puts the promo first only when it is non-empty:
 * id "b1" with promo "p" and cards ["c1"] gives "b1:p,c1". A null card list gives "null boxCards"
 * whatever the promo is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLogicUtils.source.DataTypes.BattleBox;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [Serializable]
    public class BattleBoxOpenResponse : RainierResponse
    {
        [Serializable]
        public struct BattleBox
        {
            public string battleBoxId;
            public string claimedPromoCard;
            public List<string> boxCards;
            public List<TrainerTipIds> trainerTips;

            public override string ToString()
            {
                if (boxCards != null)
                {
                    var allCards = new List<string>(boxCards.Count+1);
                    if (!string.IsNullOrEmpty(claimedPromoCard))
                    {
                        allCards.Add(claimedPromoCard);
                    }
                    
                    allCards.AddRange(boxCards);
                    return battleBoxId + ":" + string.Join(",", allCards);

                }

                return "null boxCards";
            }
        }

        public List<BattleBox> battleBoxes = new List<BattleBox>();
    }
}
