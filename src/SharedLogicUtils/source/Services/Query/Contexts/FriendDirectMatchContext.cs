using MatchLogic;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.BattleBox;
using SharedLogicUtils.source.Services.Query.Responses;
using SharedSDKUtils;

namespace SharedLogicUtils.source.Services.Query.Contexts
{    
	/// <summary>
	/// Class to hold extra optional data for this query
	/// </summary>
	public class FriendDirectMatchContext : MatchmakingContext
	{
		/// <summary>
		/// Empty constructor needed for object serialization.
		/// </summary>
		public FriendDirectMatchContext() : base() {}
	}

}
