/*
 * A request context for player setup queries: setting or unsetting the active deck, setting FTUE
 * checkpoints and quests, getting the FTUE version and setting the preferred locale. It carries
 * the values each query needs and is tagged PLAYER.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class PlayerContext : RainierContext
    {
        public const string SETUP_SET_ACTIVE_DECK = "player-setup-set-active-deck";

        public const string UNSET_ACTIVE_DECK = "player-unset-active-deck";

        public const string SETUP_SET_FTUE_CHECKPOINT = "player-setup-set-ftue-checkpoint";

        public const string SETUP_SET_FTUE_CHECKPOINT_AND_QUEST = "player-setup-set-ftue-checkpoint-and-quest";

        public const string SETUP_GET_FTUE_VERSION = "player-setup-get-ftue-version";

        public const string SET_PREFERRED_LOCALE = "set-preferred-locale";

        [DefaultValue(default(GameMode))]
        public GameMode gameModeForDeck;

        [DefaultValue(null)]
        public string deckToSetActive;

        [DefaultValue(0)]
        public int checkpointToSetFTUE;

        [DefaultValue(0)]
        public int addTimeInFTUE;

        /// <summary>
        /// Holds a list of analytics key dictionaries, while the field below holds a single
        /// dictionary.
        /// </summary>
        [DefaultValue(null)]
        public List<Dictionary<string, object>> analyticsKeys_V_5_6_0;

        [DefaultValue(null)]
        [Obsolete("Keep for backwards compatibility prior to 5.6.0")]
        public Dictionary<string, object> analyticsKeys;

        [DefaultValue(null)]
        public string localeToSet;

        /// <summary>
        /// The DefaultValue attribute and the initializer both give "1.0", so the field and its
        /// declared default agree.
        /// </summary>
        [DefaultValue("1.0")]
        public string playerFtueVersion = "1.0";

        public PlayerContext()
        {
        }

        public PlayerContext(string query)
            : base(query, RainierContextType.PLAYER)
        {
        }
    }
}
