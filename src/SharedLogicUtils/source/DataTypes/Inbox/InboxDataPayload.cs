/*
 * Serializable inbox message holding text and image ids, an expiration value, and an action made
 * of a kind and a metadata string.
 */
using System;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.DataTypes.Inbox
{
    [Serializable]
    public class InboxDataPayload
    {
        public string headerTextId;
        public string bodyTextId;
        public string imageId;

        public InboxDataPayloadAction action;
        public long expiration;
    }

    [Serializable]
    public class InboxDataPayloadAction
    {
        /// <summary>
        /// Undefined is the first member, so an action that is never set defaults to it.
        /// </summary>
        public enum Action
        {
            Undefined,
            Claim_RawItemSet,
            Claim_ItemSetById
        }

        public Action action;
        public string metadata;
    }
}
