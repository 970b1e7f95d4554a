/*
 * Obsolete context carrying profile keys, collection ids and config keys for a matchmaking setup
 * query; each list starts empty.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    [Obsolete]
    public class SetupMatchmakingQueryContext : RainierContext
    {
        public List<string> profileKeys = new List<string>();

        public List<string> collectionIds = new List<string>();

        public List<string> configKeys = new List<string>();
    }
}
