/*
 * Stores one outfit per look type plus the selected look; only those two fields are serialized,
 * and the current outfit is looked up from them on read.
 */
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes;
using System;
using System.Collections.Generic;

namespace SharedSDKUtils
{
    [Serializable]
    public struct AvatarInfo
    {
        [JsonProperty]
        public Dictionary<AvatarLookType, Outfit> customizations; // per look customizations

        [JsonProperty]
        public AvatarLookType currentLook;

        [JsonIgnore]
        public Outfit currentOutfit
        {
            get
            {
                // Returns null when there is no dictionary or the selected look has no entry.
                if (customizations == null)
                {
                    return null;
                }

                if (!customizations.ContainsKey(currentLook))
                {
                    return null;
                }

                return customizations[currentLook];
            }
        }
    }
}
