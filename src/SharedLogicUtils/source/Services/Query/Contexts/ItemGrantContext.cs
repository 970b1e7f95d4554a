/*
 * A request context for account item grants, carrying set names and deck config names; the query
 * constructor tags it as an ACCOUNT query.
 */
using System.Collections.Generic;
using SharedLogicUtils.source.Attributes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class ItemGrantContext : RainierContext
    {
        public const string SETUP_GRANT_NEW_ACCOUNT_ITEMS = "account-setup-grant-new-account-items";

        /// <summary>
        /// Both lists start empty rather than null, so a context built without them still holds
        /// lists.
        /// </summary>
        [DefaultValueObject(typeof(List<string>))]
        public List<string> setNames = new List<string>();

        [DefaultValueObject(typeof(List<string>))]
        public List<string> deckConfigs = new List<string>();

        public ItemGrantContext()
        {
        }

        public ItemGrantContext(string query)
            : base(query, RainierContextType.ACCOUNT)
        {
        }
    }
}
