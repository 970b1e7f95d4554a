/*
 * Response with a player's season rank data: experience, wins and losses, match counts, streaks,
 * Elo per game mode, and claimed prizes. ToString gives a line-per-field dump. Equals compares the
 * data fields and the two collections, but does not look at the inherited error or message.
 */
using System;
using System.Collections.Generic;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class SeasonRankQueryResponse : RainierResponse
    {
        public uint exp;
        public uint highestExp;
        public uint wins;
        public uint losses;
        public uint seasonMatches;
        public int consecutiveWins;
        public int previousMatchExpDelta;
        public uint competitiveEloDefault;
        public Dictionary<GameMode, uint> competitiveElo = new Dictionary<GameMode, uint>();
        public List<string> claimedPrizeValues_V_1_0 = new List<string>();
        public uint currentSeason;

        /// <summary>
        /// highestExp is left out, though Equals compares it.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(exp)}:{exp}\n" +
                $"{nameof(currentSeason)}:{currentSeason}\n" +
                $"{nameof(wins)}:{wins}\n" +
                $"{nameof(losses)}:{losses}\n" +
                $"{nameof(seasonMatches)}:{seasonMatches}\n" +
                $"{nameof(consecutiveWins)}:{consecutiveWins}\n" +
                $"{nameof(claimedPrizeValues_V_1_0)}: {string.Join(",", claimedPrizeValues_V_1_0)}\n" +
                $"{nameof(previousMatchExpDelta)}:{previousMatchExpDelta}\n" +
                $"{nameof(competitiveElo)}:{string.Join(",", competitiveElo)}\n" +
                $"{nameof(competitiveEloDefault)}:{competitiveEloDefault}";
        }

        /// <summary>
        /// Checks the collections first, so a mismatch there returns before any scalar is read.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as SeasonRankQueryResponse;

            // Also returns false for null and for any object that is not a
            // SeasonRankQueryResponse.
            if (other == null) { return false; }
            // Exactly one side being null means unequal; both null counts as equal here.
            if ((claimedPrizeValues_V_1_0 == null) != (other.claimedPrizeValues_V_1_0 == null)) { return false; }
            if (claimedPrizeValues_V_1_0 != null)
            {
                // The comparison depends on order: ["a","b"] and ["b","a"] have the same count but
                // differ at index 0, so they are unequal.
                if (claimedPrizeValues_V_1_0.Count != other.claimedPrizeValues_V_1_0.Count) { return false; }
                for (int i = 0; i < claimedPrizeValues_V_1_0.Count; i++)
                {
                    if (claimedPrizeValues_V_1_0[i] != other.claimedPrizeValues_V_1_0[i])
                    {
                        return false;
                    }
                }
            }
            // Same null rule as for the prize list: a null map only equals a null map.
            if (((competitiveElo == null) && (other.competitiveElo != null))
                || ((competitiveElo != null) && (other.competitiveElo == null)))
            { return false; }
            if ((competitiveElo != null) && (other.competitiveElo != null))
            {
                if (competitiveElo.Count != other.competitiveElo.Count) { return false; }
                // Order-free: each key must exist in the other map with the same value, and the
                // equal counts rule out extra keys there.
                foreach (KeyValuePair<GameMode, uint> kvp in competitiveElo)
                {
                    if (!other.competitiveElo.TryGetValue(kvp.Key, out var value) || (kvp.Value != value))
                    {
                        return false;
                    }
                }
            }

            // The last step compares every scalar field, including highestExp and
            // competitiveEloDefault.
            return ((exp == other.exp)
            && (highestExp == other.highestExp)
            && (wins == other.wins)
            && (losses == other.losses)
            && (seasonMatches == other.seasonMatches)
            && (consecutiveWins == other.consecutiveWins)
            && (previousMatchExpDelta == other.previousMatchExpDelta)
            && (currentSeason == other.currentSeason)
            && (competitiveEloDefault == other.competitiveEloDefault));
        }
    }
}
