/*
 * Turns platform inbox messages into game-side data and carries the result of an inbox request.
 * The extension methods turn a message's createdOn and expiresOn epoch milliseconds into DateTime
 * ticks, and copy known keys from its string data table into an InboxDataPayload. InboxResponse
 * holds a status, an optional error, the message list and a pagination key, which is only handed
 * back for GET_LATEST_MESSAGES responses. Copy moves all of these into another instance.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Platform.Sdk.Models.Inbox;
using Platform.Sdk.Models;

namespace SharedLogicUtils.source.DataTypes.Inbox
{
    public static class InboxMessageDataExtensions
    {
        /// <summary>
        /// Converts the epoch to a point in logical ticks.
        /// </summary>
        /// <param name="self"></param>
        /// <returns>The logical ticks since <see cref="System.DateTime.MinValue"/>.</returns>
        public static long ConvertCreatedOnFromEpochToTicks(this InboxMessageInfo self)
        {
            // The epoch DateTime has unspecified kind, and the result is plain ticks counted from
            // 0001-01-01, so time zone handling is left to the caller. Example: createdOn 1000
            // gives 621355968000000000 + 10000000 = 621355968010000000 ticks, one second after
            // 1970-01-01.
            System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0);
            epoch = epoch.AddMilliseconds(self.createdOn);

            return epoch.Ticks;
        }

        /// <summary>
        /// Converts the epoch to a point in logical ticks.
        /// </summary>
        /// <param name="self"></param>
        /// <returns>The logical ticks since <see cref="System.DateTime.MinValue"/>.</returns>
        public static long ConvertExpiresOnFromEpochToTicks(this InboxMessageInfo self)
        {
            // Same conversion as ConvertCreatedOnFromEpochToTicks, applied to expiresOn.
            System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0);
            epoch = epoch.AddMilliseconds(self.expiresOn);

            return epoch.Ticks;
        }

        /// <summary>
        /// Attempts to convert the opaque data string hash table to a string data payload.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="payload"></param>
        /// <returns>false if the message data or the payload is missing.</returns>
        public static bool ConvertDataToPayload(this InboxMessageInfo self, ref InboxDataPayload payload)
        {
            // Returns false only when the message has no data table or no payload is given.
            // Otherwise it returns true, even if some or all keys are missing or fail to parse.
            if (self.data != null && payload != null)
            {
                string bodyTextId;
                // The keys are the payload's field names via nameof, so renaming a field of
                // InboxDataPayload changes the key looked up here. A missing key leaves that field
                // as it was.
                if (self.data.TryGetValue(nameof(InboxDataPayload.bodyTextId), out bodyTextId))
                {
                    payload.bodyTextId = bodyTextId;                    
                }

                string imageId;
                if (self.data.TryGetValue(nameof(InboxDataPayload.imageId), out imageId))
                {
                    payload.imageId = imageId;                    
                }

                string headerTextId;
                if (self.data.TryGetValue(nameof(InboxDataPayload.headerTextId), out headerTextId))
                {
                    payload.headerTextId = headerTextId;                    
                }

                string expiration;
                if (self.data.TryGetValue(nameof(InboxDataPayload.expiration), out expiration))
                {
                    long exp;
                    // A non-numeric expiration is stored as 0 rather than left unchanged. For
                    // example, "1700" sets 1700 and "soon" sets 0.
                    if (long.TryParse(expiration, out exp))
                    {
                        payload.expiration = exp;
                    }
                    else
                    {
                        payload.expiration = 0;
                    }                    
                }

                string action;
                if (self.data.TryGetValue(nameof(InboxDataPayload.action), out action))
                {
                    // The action value is a JSON string. If it fails to deserialize, the exception
                    // is written to the console and payload.action keeps its previous value; the
                    // return value is not affected.
                    try
                    {
                        InboxDataPayloadAction res = JsonConvert.DeserializeObject<InboxDataPayloadAction>(action);
                        payload.action = res;                        
                    }
                    catch (System.Exception e)
                    {
                        System.Console.WriteLine(e);
                    }
                }

                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Class container for storing data related to the response from inbox get messages.
    /// </summary>
    public class InboxResponse
    {
        /// <summary>
        /// Starts as UNINITIALIZED, so success stays false until a caller sets status to SUCCESS.
        /// </summary>
        public Status status = Status.UNINITIALIZED;
        public string message;
        public ErrorResponse errorResponse;

        public ResponseType responseType { get; set; }
        /// <summary>
        /// Starts as an empty list. SetInboxData, AddInboxData and Copy reuse this instance while
        /// it is non-null instead of replacing it.
        /// </summary>
        private List<InboxMessageInfo> _inboxData = new List<Platform.Sdk.Models.Inbox.InboxMessageInfo>();
        /// <summary>
        /// Holds the pagination key; GetPaginationKey returns it only for GET_LATEST_MESSAGES
        /// responses.
        /// </summary>
        private string _metaData = "";

        public InboxResponse()
        {
            // A response built without a type reports UNDEFINED, so GetPaginationKey returns an
            // empty string for it.
            responseType = ResponseType.UNDEFINED;
        }

        public InboxResponse(ResponseType responseType)
        {
            this.responseType = responseType;
        }

        public bool success
        {
            get
            {
                return this.status == Status.SUCCESS;
            }
        }

        public List<InboxMessageInfo> GetInboxData()
        {
            // Returns the internal list itself, not a copy, so changes made by the caller show up
            // in this response.
            return _inboxData;
        }

        public void AddInboxData(List<InboxMessageInfo> range)
        {
            // range must be non-null, since List.AddRange and the List constructor both reject
            // null. New messages are appended after any already held.
            if(_inboxData != null)
            {
                _inboxData.AddRange(range);
            }
            else
            {
                _inboxData = new List<InboxMessageInfo>(range);
            }
        }

        public void SetInboxData(List<InboxMessageInfo> list)
        {
            // A null list is ignored and the current messages stay. Otherwise the contents are
            // replaced in place, so a list returned earlier by GetInboxData sees the new messages.
            if(list != null)
            {
                if (_inboxData == null)
                {
                    _inboxData = new List<InboxMessageInfo>();
                }

                _inboxData.Clear();
                _inboxData.AddRange(list);
            }
        }

        public void SetPaginationKey(string paginationKey)
        {
            _metaData = paginationKey;
        }

        public string GetPaginationKey()
        {
            // Other response types get an empty string even when a key was set through
            // SetPaginationKey.
            if(responseType == ResponseType.GET_LATEST_MESSAGES)
            {
                return _metaData;
            }
            return "";
        }

        public void Copy(InboxResponse dest)
        {
            // The message entries copied into dest are the same InboxMessageInfo objects, and
            // errorResponse is shared by reference. dest keeps its own list instance, which must
            // be non-null for Clear to succeed.
            dest.status = this.status;
            dest.message = this.message;
            dest._inboxData.Clear();
            dest._inboxData.AddRange(this._inboxData);
            dest._metaData = this._metaData;
            dest.responseType = this.responseType;
            dest.errorResponse = this.errorResponse;
        }
    }
}
