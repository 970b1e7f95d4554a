/*
 * Two versions of a dust table row, each with a dust value, a maxCards limit and a filter, plus
 * const config id and key names. Version 0.0 holds the filter as a dictionary of string sets;
 * version 0.1 replaces it with a single string.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.Dust
{
    // version 0.0 : kept for retro-compatibility
    public struct DustTable
    {
        public const string CONFIG_ID = "dust-table_0.0";
        public const string CONFIG_KEY = "tables";
        public const string FILTER_KEY = "cards";
        
        public int dustValue;
        public int maxCards;

        [Obsolete( "only used in v0.0" )]
        public Dictionary<string, HashSet<string>> filter;
    }

    // version 0.1
    public struct DustTable_V_0_1
    {
        public const string CONFIG_ID = "dust-table_0.1";
        public const string CONFIG_KEY = "tables";
        public const string FILTER_KEY = "cards";
        
        public int dustValue;
        public int maxCards;
        public string filter;
    }
}
