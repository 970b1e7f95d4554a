using System;
using System.Collections.Generic;
namespace SharedLogicUtils.source.DataTypes.Gifts
{
    /// <summary>
    /// Wrapper for the serialized gift config shape: content, then set data, then a list of gifts.
    /// </summary>
    public class GiftsData
    {
        #region serilized classes

        [Serializable]
        public class GiftsConfigContent
        {
            public GiftSetConfigData giftSetConfigData = new GiftSetConfigData();
        }

        [Serializable]
        public class GiftSetConfigData
        {
            /// <summary>
            /// Starts as an empty list, so a config with no gifts gives zero entries instead of
            /// null.
            /// </summary>
            public List<GiftSetData> gifts = new List<GiftSetData>();
        }

        #endregion serilized classes
    }


    /// <summary>
    /// Every string defaults to string.Empty, so fields missing from the config are never null.
    /// </summary>
    [Serializable]
    public class GiftSetData
    {
        // ID of the:
        // 1. ItemSet which Inbox should Claim,
        // 2. Collectibles or Itemized Sets which go to the initial LastViewed list.
        public string itemSetName = string.Empty;

        public string backgroundLandscape = string.Empty;                // Recommended image dimensions: 1400 x 2400 px
        public string splashImageLandscape = string.Empty;               // Recommended image dimensions: 1400 x 2400 px
        public string backgroundPortrait = string.Empty;                 // Recommended image dimensions: 1400 x 2400 px, or 720 x 1280 px
        public string splashImagePortrait = string.Empty;                // Recommended image dimensions: 1400 x 2400 px
        public string backgroundImage = string.Empty;
        public string splashImage = string.Empty;

        // Loc tags
        public string superTitleLocTag = string.Empty;
        public string titleLocTag = string.Empty;
        public string bodyLocTag = string.Empty;
        public string buttonLocTag = string.Empty;

        // What to do after the Gift has been claimed
        public string screenToOpenAfterClaim = string.Empty;
    }
}
