/*
 * Holds the outcome of a coupon redemption: a status, plus the platform's success payload or its
 * error response.
 */
using Platform.Sdk.Models.Commerce;
using Platform.Sdk.Models;

namespace SharedLogicUtils.source.DataTypes.CodeCardRedemption
{
    public class RedeemResponse
    {
        public Status status;
        public RedeemCouponsResponse successResponse;
        public ErrorResponse errorResponse;

        public class InvoiceDetails
        {
        }

        public InvoiceInfo InvoiceInfoFromRedeemResponse(CouponRedeemData couponRedeemData)
        {
            return null;
        }
    }
}
