/*
 * Query context of the GAME type that carries a board entity for the GAME_GET_GAMEDATA query.
 */
using MatchLogic;
using System;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
	public class GameContext : RainierContext
	{
        public const string GAME_GET_GAMEDATA = "game-get-gamedata";

        /// <summary>
        /// No initializer, so it is null until the caller assigns a board.
        /// </summary>
        public BoardEntity board;

        /// <summary>
        /// Empty constructor needed for object serialization.
        /// </summary>
        public GameContext() : base()
		{
		}

		public GameContext(String query) : base(query, RainierContext.RainierContextType.GAME)
		{
		}
	}
}
