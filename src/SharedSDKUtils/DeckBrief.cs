/*
 * Carries a deck's display fields (name, box, coin, sleeve) plus a free metaData string as JSON,
 * each starting empty rather than null.
 */
using System;
using Newtonsoft.Json;

namespace SharedSDKUtils
{
    [Serializable]
    public class DeckBrief
    {
        [JsonProperty] public string deckName = "";
        [JsonProperty] public string deckBox = "";
        [JsonProperty] public string coin = "";
        [JsonProperty] public string sleeve = "";
        [JsonProperty] public string metaData = "";

        public DeckBrief() { }

        /// <summary>
        /// Copies four fields from DeckInfo; metaData is not copied and stays empty.
        /// </summary>
        public DeckBrief(DeckInfo deckInfo)
        {
            this.deckName = deckInfo.deckName;
            this.deckBox = deckInfo.deckBox;
            this.coin = deckInfo.coin;
            this.sleeve = deckInfo.sleeve;
        }
    
    }
}
