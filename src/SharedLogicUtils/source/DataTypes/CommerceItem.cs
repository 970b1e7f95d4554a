/*
 * Serializable commerce item with creator, game entity and item ids, a name, and a free-form
 * string-to-string data map.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes
{
    /// <summary>
    /// Mirrored from CommerceItemTypes
    /// </summary>
    [Serializable]
    public struct CommerceItem
    {
        public string creatorId;
        public Dictionary<string, string> data;
        public string gameEntityId;
        public string itemId;
        public string name;
    }
}
