// Stand-in for the product's Platform.Sdk assembly (the platform services' client models): only
// the models and fields SharedLogicUtils reads.
using System.Collections.Generic;

namespace Platform.Sdk.Models
{
    public class Error
    {
        public int code;
        public string message;
    }

    public class ErrorResponse
    {
        public List<Error> errors;
    }
}

namespace Platform.Sdk.Models.Commerce
{
    public class RedeemCouponsResponse { }

    public class VerifyCouponsResponse { }

    public class CouponRedeemData { }

    public class InvoiceInfo { }

    public class CouponStatusData
    {
        public string validationStatus;
    }
}

namespace Platform.Sdk.Models.Inbox
{
    public class InboxMessageInfo
    {
        /// <summary>Epoch milliseconds.</summary>
        public long createdOn;

        /// <summary>Epoch milliseconds.</summary>
        public long expiresOn;

        public Dictionary<string, string> data;
    }
}

namespace Platform.Sdk.Models.Inventory
{
    public class CountedItem
    {
        public long hi;
        public long lo;
        public int count;
    }
}
