/*
 * Query context of the ACCOUNT type that adds no fields; its query constructor passes only the
 * query name and ACCOUNT to RainierContext.
 */
using System;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class AccountContext : RainierContext
    {
        /**
        * Empty constructor needed for object serialization.
        */
        public AccountContext() : base() {}

        public AccountContext(String query) : base(query, RainierContext.RainierContextType.ACCOUNT) {}
    }
}
