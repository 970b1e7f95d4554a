using System;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Contexts
{    

	/// <summary>
	/// Class to hold extra optional data for this query
	/// </summary>
	public class EndGameUpdateContext : RainierContext
	{
		/// <summary>
		/// Defaults to empty rather than null; a query that needs a match sets it.
		/// </summary>
		public string matchID = "";

		public const string GET_END_GAME_STATS = "get-end-game-stats";
		public const string GET_ACTIVE_MATCH_ID = "get-active-match-id";

		public EndGameUpdateContext() : base() {}

		public EndGameUpdateContext(String query) : base(query, RainierContext.RainierContextType.ENDGAMEUPDATE) {}
	}

}
