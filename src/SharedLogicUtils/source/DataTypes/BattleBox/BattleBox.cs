/*
 * Config identifiers and the serialized shape of battle box data. Each entry holds a promo card,
 * guaranteed cards, random card pools and trainer tips, and the outer object adds a pick count.
 */
using System;
using System.Collections.Generic;
using SharedLogicUtils.Config;

namespace SharedLogicUtils.source.DataTypes.BattleBox
{
    public static class BattleBoxConfig
    {
        public const string CONFIG_KEY = "battlebox";
        public const string CONFIG_VER = "0.0";

        public const string COMPENDIUM_NAME = "battle-box-compendium";
        public const string COMPENDIUM_VER = "0.0";
        public const string COMPENDIUM_KEY = "compendium";
        
        /// <summary>
        /// The compendium document id, built once from the name and version when the type is
        /// initialized.
        /// </summary>
        public static readonly string DOC_COMPENDIUM = ConfigUtils.GetDocumentID(COMPENDIUM_NAME, COMPENDIUM_VER);
    }
    
    [Serializable]
    public class BattleBox
    {
        [Serializable]
        public class BattleBoxEntry
        {
            public string promoCard;
            public List<string> guaranteedCards = new List<string>();
            /// <summary>
            /// Each inner list is a separate pool. The lists start empty, so data that leaves them
            /// out gives no pools rather than null.
            /// </summary>
            public List<List<string>> randomCardPools = new List<List<string>>();
            public List<TrainerTipIds> trainerTips = new List<TrainerTipIds>();
        }

        public List<BattleBox.BattleBoxEntry> battleBoxes;
        public int numPicks;
    }
}
