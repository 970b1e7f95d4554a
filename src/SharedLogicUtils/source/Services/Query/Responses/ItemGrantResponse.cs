/*
 * Base response for grants, keyed by item id, currency type, deck and item set. All four
 * collections start empty, so derived responses can add to them at once.
 */
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
	/// <summary>
	/// data structure for all responses for granting items/currency/sets/decks/cosmetics etc.
	/// </summary>
	public class ItemGrantResponse : RainierResponse
	{
		public Dictionary<string, int> grantedItems = new Dictionary<string, int>();
		public Dictionary<CurrencyType, long> grantedCurrencies = new Dictionary<CurrencyType, long>();
		public List<string> grantedDecks = new List<string>();
		public List<string> grantedItemSets = new List<string>();
	}

}
