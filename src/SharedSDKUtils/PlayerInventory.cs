/*
 * Describes a player's owned content: avatar, decks keyed by string, card collection entries and
 * outfit identifiers; each collection starts empty so callers need no null checks, while
 * avatarInfo starts null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using CardDatabase.DataAccess.Models;
using SharedSDKUtils;

namespace SharedSDKUtils
{
    [Serializable]
    public class PlayerInventory
    {
        [JsonProperty] public AvatarInfo avatarInfo;

        [JsonProperty] public Dictionary<string, DeckInfo> decks = new Dictionary<string, DeckInfo>();

        [JsonProperty] public CardCollectionEntry[] collection = Array.Empty<CardCollectionEntry>();

        [JsonProperty] public HashSet<string> outfits = new HashSet<string>();
    }
}
