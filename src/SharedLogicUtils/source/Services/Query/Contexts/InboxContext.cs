/*
 * Query context of the INBOX type for redeeming inbox items. AddInboxItem fills inboxIds and
 * redemptionItems in step, so the same index in both lists refers to one claim. Further fields
 * carry set names, deck configs, a verbose flag and what to do with a message once it is claimed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharedLogicUtils.source.Attributes;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class InboxContext : RainierContext
    {
        /**
		 * Empty constructor needed for object serialization.
		 */
        public InboxContext() : base()
        {
        }

        public InboxContext(String query) : base(query, RainierContext.RainierContextType.INBOX)
        {
        }

        [DefaultValue(false)]
        public bool verbose = false;

        /// <summary>
        /// List of Ids.
        /// </summary>
        [DefaultValueObject(typeof(List<string>))]
        public List<string> inboxIds = new List<string>();

        /// <summary>
        /// List of item guids
        /// </summary>
        [DefaultValueObject(typeof(List<string>))]
        public List<string> redemptionItems = new List<string>();

        /// <summary>
        /// Both stay null by default, unlike the two id lists above.
        /// </summary>
        [DefaultValue(null)]
        public string[] setNames;

        [DefaultValue(null)]
        public List<string> deckDefinitionConfigs;

        public const string REDEEM_INBOX_ITEM = "redeem-inbox-item";

        /// <summary>
        /// Bit flags, so values combine: MarkSeen | Delete is 1 | 4 = 5.
        /// </summary>
        [Flags]
        public enum UpdateInboxMessageAfterClaim
        {
            None        = 0,
            MarkSeen    = 1 << 0,
            MarkRecieved= 1 << 1,
            Delete      = 1 << 2,
        };

        /// <summary>
        /// By default a claimed message is deleted, and it is not marked seen or received.
        /// </summary>
        [DefaultValue(UpdateInboxMessageAfterClaim.Delete)]
        public UpdateInboxMessageAfterClaim updateInboxMessageAfterClaim = UpdateInboxMessageAfterClaim.Delete;
        
        /// <summary>
        /// Keeps the two lists parallel by index. An empty or null id, or one already present, is
        /// skipped without touching either list. For example, Add("a","x") then Add("a","y") leaves
        /// inboxIds ["a"] and redemptionItems ["x"]. The reward itself is not checked and may be
        /// null.
        /// </summary>
        public void AddInboxItem(string id, string reward)
        {
            if (string.IsNullOrEmpty(id) || inboxIds.Contains(id))
                return;

            inboxIds.Add(id);
            redemptionItems.Add(reward);
        }
    }
}
