/*
 * Holds the result of a coupon verification call: a Status value, a success payload and an error
 * payload, and turns each coupon's validation text into a Validation value by comparing it,
 * ignoring case, against four known strings.
 */
using System;
using Newtonsoft.Json;
using Platform.Sdk.Models;
using Platform.Sdk.Models.Commerce;

namespace SharedLogicUtils.source.DataTypes.CodeCardRedemption
{
	public enum Status
	{
		Success,
		Fail_InvalidInput,
		Fail_ErrorResponse,
		Fail_NoResponse
	}
	
	public class VerifyResponse
	{
		[Serializable]
		public enum Validation
		{
			[JsonProperty]
			Valid,
			[JsonProperty]
			Invalid,
			[JsonProperty]
			Consumed,
			[JsonProperty]
			NotAssigned,
			/// <summary>
			/// Set to int.MaxValue, so Valid, not Unknown, is the zero default.
			/// </summary>
			[JsonProperty]
			Unknown = int.MaxValue,
		}
		
		public Status status;
		public VerifyCouponsResponse successResponse;
		public ErrorResponse errorResponse;

		/// <summary>
		/// Null or any unmatched text falls through to Unknown; for example "CONSUMED" gives
		/// Consumed, while "used" gives Unknown.
		/// </summary>
		public Validation GetValidationStatus(CouponStatusData couponStatusData)
		{
			string status = couponStatusData.validationStatus;
			if (string.Equals(status, "valid", StringComparison.OrdinalIgnoreCase))
			{
				return Validation.Valid;
			}
			else if (string.Equals(status, "invalid", StringComparison.OrdinalIgnoreCase))
			{
				return Validation.Invalid;
			}
			else if (string.Equals(status, "consumed", StringComparison.OrdinalIgnoreCase))
			{
				return Validation.Consumed;
			}
			else if (string.Equals(status, "noOfferAssigned", StringComparison.OrdinalIgnoreCase))
			{
				return Validation.NotAssigned;
			}
			else
			{
				return Validation.Unknown;
			}
		}
	}
}
