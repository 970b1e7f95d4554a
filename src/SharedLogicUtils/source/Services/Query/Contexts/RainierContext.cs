/*
 * A base request context: a query name and type, optional meta text, a key version, an action
 * group, and a version that defaults to the executing assembly's. Subclasses add their own fields
 * and pass query and type through the two-argument constructor. ToByteArray writes the object as
 * JSON and then as UTF-8 bytes. The generic form adds one typed Value under the NONE type.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Analytics;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class RainierContext
    {
        public enum RainierContextType
        {
            NONE,
            INVENTORY,
            QUEST,
            MATCHMAKING,
            SEASON_RANK,
            ACCOUNT,
            BOOSTER,
            PRESTIGE,
            CARD,
            GAME,
            EXPANSION_CHALLENGE,
            COMMERCE,
            PLAYER,
            DUST,
            CONSENT,
            ELO,
            PLAYER_STATS,
            CLIENT_ANALYTICS,
            OFFLINE_MATCH,
            BATTLE_BOX,
            INBOX,
            ENDGAMEUPDATE,
            GIFT,
            LOCALIZATION_DEBUG_CREDENTIALS,
            CARD_DEX,
            FTUE_RESET,
            LEARNING_LAB,
            DECK_STATS,
            BUILD_AND_BATTLE,
            LEADERBOARD,
            /// <summary>
            /// COUNT follows the last type, so its value equals the number of types before it.
            /// </summary>
            COUNT
        }

        /// <summary>
        /// This private field backs contextVersion. Newtonsoft does not write private fields by
        /// default, so only the public property is serialized.
        /// </summary>
        [DefaultValue(null)]
        private SemVer ver;

        [DefaultValue(null)]
        public string query;

        [DefaultValue(null)]
        public string meta;

        [DefaultValue(-1)]
        public int keyVersion = -1;

        [DefaultValue(RainierContextType.NONE)]
        public RainierContextType queryType;

        [DefaultValue(ActionGroupType.None)]
        public ActionGroupType actionGroupType;

        public SemVer contextVersion
        {
            get
            {
                if (ver != null)
                {
                    return ver;
                }
                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                ver = new SemVer((uint)version.Major, (uint)version.Minor, (uint)version.Build);
                return ver;
            }
            set
            {
                ver = value;
            }
        }

        public RainierContext()
        {
        }

        public RainierContext(string query, RainierContextType queryType)
        {
            this.query = query;
            this.queryType = queryType;
        }

        public byte[] ToByteArray()
        {
            string value = JsonConvert.SerializeObject(this);
            return Encoding.UTF8.GetBytes(value);
        }

        public override string ToString()
        {
            return "query: '" + query + "'\n" + $"queryType: '{queryType}'\n" + "meta: '" + meta + "'";
        }
    }

    public class RainierContext<T> : RainierContext
        where T : class
    {
        [DefaultValue(null)]
        public T Value;

        /// <summary>
        /// The generic context is always typed NONE, so the query id and the value are its only
        /// inputs.
        /// </summary>
        public RainierContext(string queryId, T value)
            : base(queryId, RainierContextType.NONE)
        {
            Value = value;
        }

        public RainierContext()
        {
        }
    }
}
