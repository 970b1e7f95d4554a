/*
 * Response for inbox claims that extends ItemGrantResponse with a record for each claim. Each
 * ClaimResponseData links an inbox id to the item it was expected to grant and to what was
 * actually granted, as ItemData, counted items and collection info. The success property reads the
 * inherited error code against Status.SUCCESS. The ToString methods build one-line summaries for
 * logs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    /// <summary>
    /// Inbox can handle multiple claims at once
    /// </summary>
    public class InboxServiceResponse : ItemGrantResponse
    {
        /// <summary>
        /// The status of the Inbox service being used.
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// These values match the error field: 0 means success, and 400 and 500 split client
            /// and server errors.
            /// </summary>
            SUCCESS                             = 0,
            CLIENT_ERROR                        = 400,
            SERVER_ERROR                        = 500,
        }

        /// <summary>
        /// A guid with a long count, so it can hold counts beyond int range.
        /// </summary>
        [Serializable]
        public class CountedItem
        {
            public long   count;
            public string guid;

            /// <summary>
            /// Prints, for example, "[CountedItem guid:g1, count:3]".
            /// </summary>
            public override string ToString()
            {
                return $"[CountedItem guid:{guid}, count:{count}]";
            }
        }
        
        [Serializable]
        public class CollectionInfo
        {
            /// <summary>
            /// A named collection with its own counted items; the list starts empty, not null.
            /// </summary>
            public string          name;
            public string          metadata;
            public string          id;
            public List<CountedItem> countedItems = new List<CountedItem>();

            public override string ToString()
            {
                return $"[CollectionInfo name:{name}, metadata:{metadata}, id:{id}, " +
                    $"countedItems:{countedItems}]";
            }
        }

        [Serializable]
        public class ClaimResponseData
        {
            /// <summary>
            /// inboxId names the claimed message, and expectedClaimItem is what the claim was meant
            /// to grant.
            /// </summary>
            public string                 inboxId;
            public string                 expectedClaimItem;

            /// <summary>
            /// DO NOT USE THIS MEMBER
            /// <para>This is no longer used as of Inbox query handler 2.4.0. Use the grantedItemData instead</para>
            /// </summary>
            [Obsolete(
                "This is no longer used as of Inbox query handler 2.4.0.  Use List<ItemData> grantedItemData instead")]
            public ItemData               actualClaimItemData;

            /// <summary>
            /// Starts empty; filled only when a claim touches collections.
            /// </summary>
            public List<CollectionInfo> collectionInfo = new List<CollectionInfo>();

            /// <summary>
            /// The alternative to <see cref="ClaimResponseData.actualClaimItemData"/>
            /// There may be more than one item that this granted
            /// </summary>
            public List<ItemData>       grantedItemData       = new List<ItemData>();

            /// <summary>
            /// Starts empty, like grantedItemData, so readers can loop without a null check.
            /// </summary>
            public List<CountedItem> grantedCountedItems = new List<CountedItem>();

            /// <summary>
            /// Joins each granted item as clientId:amount. For two items, "c1" with 2 and "c2" with
            /// 5, the result ends with "grantedItemDataClientIds:[c1:2, c2:5]]".
            /// </summary>
            public override string ToString()
            {
                StringBuilder idStrings = new StringBuilder();

                foreach (var itemData in grantedItemData)
                {
                    // A separator goes in only before the second and later items, so no comma
                    // leads or trails.
                    if (idStrings.Length > 0)
                    {
                        idStrings.Append(", ");
                    }
                    
                    idStrings
                        .Append(itemData.clientId)
                        .Append(":")
                        .Append(itemData.amount);
                }
                
                return $"[{nameof(ClaimResponseData)} inboxId:{inboxId}, " +
                    $"expectedClaimItem:{expectedClaimItem}, " +
                    $"grantedItemDataClientIds:[{idStrings}]]";
            }
        }

        /// <summary>
        /// One entry per claimed inbox message.
        /// </summary>
        public List<ClaimResponseData> redeemedItemData = new List<ClaimResponseData>();

        [Obsolete("No longer used as of InboxContext v 1.0.0")]
        public List<ClaimResponseData> failedItemData   = new List<ClaimResponseData>();

        /// <summary>
        /// True only when error is exactly 0; any other code, including one not in Status, reads as
        /// failure.
        /// </summary>
        public bool success
        {
            get { return error == (int) Status.SUCCESS;}
        }
        /// <summary>
        /// Starts empty; a list of strings returned alongside the claims.
        /// </summary>
        public List<String> emptyActionData = new List<string>();
        
        public override string ToString()
        {
            return String.Format("[InboxServiceResponse error:{0}, message:{1}, redeemedItemData:{2}]", error, message, redeemedItemData.ToString());
        }
    }

}
