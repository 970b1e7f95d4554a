/*
 * Query context of the COMMERCE type with no fields of its own; only the query name and type reach
 * RainierContext.
 */
using System;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class CommerceContext : RainierContext
    {
        /**
         * Empty constructor needed for object serialization.
         */
        public CommerceContext() : base()
        {
        }

        public CommerceContext(String query) : base(query, RainierContext.RainierContextType.COMMERCE)
        {
        }
    }
}
