/*
 * Response with player info: active deck IDs by key, the FTUE checkpoint and version ("1.0" by
 * default), and the active and last completed match IDs, which start empty.
 */
using System.Collections.Generic;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
	public class PlayerInfoQueryResponse : RainierResponse
	{
		public Dictionary<string, string> 	activeDeckIDs 			= new Dictionary<string, string>();
		public int 							ftueCheckpoint;
		public string 						ftueVersion 			= "1.0";
		public string 						activeMatchID 			= "";
		public string 						lastCompletedMatchID 	= "";
		public string 						locale;
	}
}
