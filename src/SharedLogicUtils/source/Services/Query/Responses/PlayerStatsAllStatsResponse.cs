/*
 * Response that holds tracked stats for each game type and mode key, and can print all of them in
 * one text dump.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.PlayerStats;
using PlayerStats = SharedLogicUtils.source.DataTypes.PlayerStats;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [System.Serializable]
    public class PlayerStatsAllStatsResponse : RainierResponse
    {
        public Dictionary<string, TrackedStats> gameTypeAndModeStats = new Dictionary<string, TrackedStats>();

        /// <summary>
        /// Writes a header, then one block per key with one "type: value" line for each statistic.
        /// For example, key "ranked" with Wins 3 gives "------  ranked  ------" and then "Wins: 3".
        /// An empty map yields only the header line.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine($"Tracked Stats:");

            foreach (KeyValuePair<string, TrackedStats> kvp in gameTypeAndModeStats)
            {
                sb.AppendLine($"------  {kvp.Key}  ------");

                foreach (KeyValuePair<PlayerStats.TrackedStatType, object> statistic in kvp.Value.statistics)
                {
                    sb.AppendLine($"{statistic.Key}: {statistic.Value}");
                }
            }

            return sb.ToString();
        }
    }
}
