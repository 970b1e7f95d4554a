/*
 * Purchase response listing the funds, items and keys that were missing, along with the purchase
 * status, invalid offerings and invoice id; the three missing maps start empty.
 */
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
	public class RainierPurchaseShopOfferingsResponse : RainierResponse
	{
		public Dictionary<CurrencyType, long> missingFunds = new Dictionary<CurrencyType, long>();
		public Dictionary<string, int> missingItems = new Dictionary<string, int>();
		public Dictionary<string, string> missingKeys = new Dictionary<string, string>();
		public string purchaseStatus;
		public List<string> invalidShopOfferings;
		public string invoiceId;
	}
}
