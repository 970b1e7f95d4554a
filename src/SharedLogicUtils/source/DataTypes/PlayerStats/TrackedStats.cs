using System;
using System.Collections.Generic;
using System.Text;
using MatchLogic;
using TimeProvider.source;

namespace SharedLogicUtils.source.DataTypes.PlayerStats
{
    /// <summary>
    /// Match statistics stored as boxed values. The stored type per stat must match what GetStat
    /// and Equals read back.
    /// </summary>
    [Serializable]
    public class TrackedStats
    {
        public static GameplayType GAMEPLAY_TYPE_FOR_OVERALL_STATS;
        public static GameMode GAMEMODE_FOR_OVERALL_STATS;

        /// <summary>
        /// Combines both values with an underscore as "{gameplayType}_{gameMode}".
        /// </summary>
        public static string GetKey(GameplayType gameplayType, GameMode gameMode)
        {
            return $"{gameplayType}_{gameMode}";
        } // GetKey

        public Dictionary<TrackedStatType, object> statistics = new();

        public TrackedStats() { } // TrackedStats
        
        /// <summary>
        /// Constructor for safe copies.
        /// </summary>
        /// <param name="copy"></param>
        public TrackedStats(TrackedStats copy)
        {
            statistics = new Dictionary<TrackedStatType, object>(copy.statistics);
        } // TrackedStats copy
        
        /// <summary>
        /// Constructor for newly processed TrackedStats from match results.
        /// </summary>
        /// <param name="player">The player to process the stats for.</param>
        /// <param name="won">Whether the player won or not.</param>
        public TrackedStats(PlayerEntity player, bool won)
        {

            // Continuous variables.
            statistics.Add(TrackedStatType.TotalPrizesTaken, player.GetMetaData<int>(MetaDataKey.GENERATED_PRIZE_COUNT));
            statistics.Add(TrackedStatType.TotalCardsPlayed, player.GetTotalCardsPlayed());
            statistics.Add(TrackedStatType.TotalDaldedorPlaced, player.GetMatchBattleFlagData(MatchBattleFlag.NUM_PLAY_DALDEDOR));
            statistics.Add(TrackedStatType.TotalTurnsPlayed, player.GetMatchBattleFlagData(MatchBattleFlag.NUM_TURNS_PLAYED));
            statistics.Add(TrackedStatType.TotalDamageDealt, player.GetMatchBattleFlagData(MatchBattleFlag.DAMAGE));
            statistics.Add(TrackedStatType.TotalKnockouts, player.GetMatchBattleFlagData(MatchBattleFlag.TAKEN_KO));
            
            // Other variables that need to be present for the first game played.
            DateTime todaysAbsoluteDate = DateTimeProvider.UtcNowTimeTraveled.Date;
            statistics.Add(TrackedStatType.TotalMatchesPlayed, 1);
            statistics.Add(TrackedStatType.FirstGameOfDay, todaysAbsoluteDate);
            statistics.Add(TrackedStatType.DailyGamesPlayed, 1); // Guaranteed 1 because they just played a game.
            statistics.Add(TrackedStatType.DailyCardsPlayed, player.GetTotalCardsPlayed());
            statistics.Add(TrackedStatType.DailyTurns, player.GetMatchBattleFlagData(MatchBattleFlag.NUM_TURNS_PLAYED));
            if(won)
            {
                statistics.Add(TrackedStatType.TotalWins, 1);
                statistics.Add(TrackedStatType.TotalLosses, 0);
                statistics.Add(TrackedStatType.FirstWinOfDay, todaysAbsoluteDate); // Guaranteed to be first win of day because they've never won.
                statistics.Add(TrackedStatType.DailyWins, 1);
                statistics.Add(TrackedStatType.CurrentWinStreak, 1);
                statistics.Add(TrackedStatType.HighestWinStreak, 1);
            } // if
            else
            {
                statistics.Add(TrackedStatType.TotalWins, 0);
                statistics.Add(TrackedStatType.TotalLosses, 1);
            }
        } // TrackedStats
        
        /// <summary>
        /// Applies the delta to this <see cref="TrackedStats"/>. Make sure the delta was generated correctly from <see cref="TrackedStats"/>.
        /// </summary>
        /// <param name="delta">The delta to be applied. Must not be null.</param>
        public void ApplyDelta(TrackedStats delta)
        {
            // A delta must come from the match constructor. Its flags below depend on which keys
            // it holds.
            bool isNewDay = false;
            bool isFirstWinOfDay = false;
            bool wonGame = false;
            foreach (KeyValuePair<TrackedStatType,object> keyValuePair in delta.statistics)
            {
                // Daily stats (DailyGamesPlayed, DailyCardsPlayed, DailyTurns, DailyWins) as well as
                // CurrentWinStreak and HighestWinStreak are handled later.
                switch (keyValuePair.Key)
                {
                    // These need handling pre-modifying.
                    case TrackedStatType.FirstGameOfDay:
                        // Returns true when the date changed or was first added, which marks a new
                        // day.
                        isNewDay = ModifyStat(keyValuePair.Key, keyValuePair.Value);
                        break;
                    case TrackedStatType.FirstWinOfDay:
                        isFirstWinOfDay = ModifyStat(keyValuePair.Key, keyValuePair.Value);
                        break;
                    case TrackedStatType.TotalWins:
                        // The delta holds 1 for a win and 0 for a loss. A loss can still add a
                        // missing key, so the delta's value decides the flag.
                        wonGame = ModifyStat(keyValuePair.Key, keyValuePair.Value) && delta.GetStat<int>(keyValuePair.Key) != 0;
                        break;

                    // These do not and can be ignored safely.
                    case TrackedStatType.TotalMatchesPlayed:
                    case TrackedStatType.TotalLosses:
                    case TrackedStatType.TotalPrizesTaken:
                    case TrackedStatType.TotalTurnsPlayed:
                    case TrackedStatType.TotalDamageDealt:
                    case TrackedStatType.TotalKnockouts:
                    case TrackedStatType.TotalDaldedorPlaced:
                    case TrackedStatType.TotalCardsPlayed:
                        ModifyStat(keyValuePair.Key, keyValuePair.Value);
                        break;
                }
            } // foreach
            
            // Post modification.
            ModifyStat(TrackedStatType.DailyGamesPlayed, 1, isNewDay);
            ModifyStat(TrackedStatType.DailyCardsPlayed, delta.GetStat<int>(TrackedStatType.TotalCardsPlayed), isNewDay);
            ModifyStat(TrackedStatType.DailyTurns, delta.GetStat<int>(TrackedStatType.TotalTurnsPlayed), isNewDay);
            
            if (isFirstWinOfDay)
            {
                // The first win of a day resets DailyWins to 1.
                ModifyStat(TrackedStatType.DailyWins, 1, true);
            }
            else if(wonGame)
            {
                ModifyStat(TrackedStatType.DailyWins, 1, false);
            } // if-else
            
            // Calculate and modify current and highest win streak.
            if(wonGame)
            {
                ModifyStat(TrackedStatType.CurrentWinStreak, 1);
                int newWinStreak = GetStat<int>(TrackedStatType.CurrentWinStreak);
                if(newWinStreak > GetStat<int>(TrackedStatType.HighestWinStreak))
                {
                    ModifyStat(TrackedStatType.HighestWinStreak, newWinStreak, true);
                }
            }
            else
            {
                // A non-winning match resets the streak to 0.
                ModifyStat(TrackedStatType.CurrentWinStreak, 0, true);
            }
        } // ApplyDelta
        
        /// <summary>
        /// Helper method to get a stat out of the <see cref="statistics"/> dictionary.
        /// </summary>
        /// <param name="statType">The type of stat to grab.</param>
        /// <typeparam name="T">The type of stat the caller expects to receive, based on knowing what <see cref="TrackedStatType"/>s are stored as which data type</typeparam>
        /// <returns>If the dictionary contains the stat, the stat. Otherwise default(T).</returns>
        /// <exception cref="InvalidCastException">If the stat in the dictionary can't be casted to T, throws this exception.</exception>
        public T GetStat<T>(TrackedStatType statType)
        {
            if (statistics.ContainsKey(statType))
            {
                return (T) Convert.ChangeType(statistics[statType], typeof(T));
            } // if

            return default(T);
        } // GetStat
        
        /// <summary>
        /// Helper method to modify the dictionary.
        /// </summary>
        /// <param name="statType">The type of stat to modify</param>
        /// <param name="value">The value to modify the stat by. If the stat doesn't currently exist, it will just be set to value.</param>
        /// <param name="overwrite">If true, instead of adding to the existing stat, the stat will overwrite, regardless of whether it exists or not.</param>
        /// <returns>True if the stat was modified, and false if the stat was not.</returns>
        public bool ModifyStat(TrackedStatType statType, object value, bool overwrite = false)
        {
            // Stat doesn't exist yet, so it is simply added.
            if (!statistics.ContainsKey(statType))
            {
                statistics.Add(statType, value);
                return true;
            } // if

            // Stat already exists. Handle it.
            if (overwrite)
            {
                statistics[statType] = value;
                return true;
            } // if
            
            // So we aren't supposed to overwrite whatever's in the stat, and we need to add. Let's do that.
            if (value is int intValue)
            {
                if (intValue == 0)
                {
                    return false;
                } // if
                
                // The stored value is read as int before adding, so a stat stored as long is
                // narrowed here.
                int existingValue = GetStat<int>(statType);
                statistics[statType] = existingValue + intValue;
                return true;
            } // if
            if (value is uint uintValue)
            {
                if (uintValue == 0)
                {
                    return false;
                } // if
                
                uint existingValue = GetStat<uint>(statType);
                statistics[statType] = existingValue + uintValue;
                return true;
            } // if
            if (value is long longValue)
            {
                if (longValue == 0)
                {
                    return false;
                } // if
                
                long existingValue = GetStat<long>(statType);
                statistics[statType] = existingValue + longValue;
                return true;
            } // if

            if (value is DateTime dateTime)
            {
                // No adding for DateTimes. Only overwrite.
                DateTime existingValue = GetStat<DateTime>(statType);
                if (existingValue != dateTime)
                {
                    statistics[statType] = dateTime;
                    return true;
                }

                return false;
            } // if

            return false; // We didn't do anything.
        } // ModifyStat

        /// <summary>
        /// Soft currency for one match, computed from the stats after the delta is applied. A first
        /// win of a new day with no streak gives 1 + 4 + 2 + 25 = 32.
        /// </summary>
        public static int CalculateSoftCurrency(TrackedStats? oldStats, TrackedStats updatedStats, bool winner)
        {
            // Base value, reward 1 soft currency per action.
            int total = 1;

            // +4 for each of the first 5 games of the day, +2 for games 6 to 10. Just +1 afterwards.
            int dailyGamesPlayed = updatedStats.GetStat<int>(TrackedStatType.DailyGamesPlayed);
            if (dailyGamesPlayed >= 1 && dailyGamesPlayed <= 5)
            {
                total += 4;
            } // if
            else if(dailyGamesPlayed >= 6 && dailyGamesPlayed <= 10)
            {
                total += 2;
            } // else if
            
            // +5 for each time the threshold is crossed in the day. New day (threshold = 0)
            bool newDay = oldStats == null || oldStats.GetStat<DateTime>(TrackedStatType.FirstGameOfDay) < updatedStats.GetStat<DateTime>(TrackedStatType.FirstGameOfDay);
            // Pays only on the match that crosses 30 daily turns, not on later matches.
            if (newDay || oldStats.GetStat<int>(TrackedStatType.DailyTurns) < 30)
            {
                if (updatedStats.GetStat<int>(TrackedStatType.DailyTurns) >= 30)
                {
                    total += 5;
                } // if
            } // if
            if (newDay || oldStats.GetStat<int>(TrackedStatType.DailyCardsPlayed) < 50)
            {
                if (updatedStats.GetStat<int>(TrackedStatType.DailyCardsPlayed) >= 50)
                {
                    total += 5;
                } // if
            } // if
            
            // Win specific additions
            if (winner)
            {
                // +2 for a win
                total += 2;
                
                // +25 for your 1st win of the day. New day (threshold = 0)
                if(oldStats == null || oldStats.GetStat<DateTime>(TrackedStatType.FirstWinOfDay) < updatedStats.GetStat<DateTime>(TrackedStatType.FirstWinOfDay))
                {
                    total += 25;
                } // if

                // +10 for each of the 2nd to 5th wins of the day.
                int dailyWins = updatedStats.GetStat<int>(TrackedStatType.DailyWins);
                if (dailyWins >= 2 && dailyWins <= 5)
                {
                    total += 10;
                } // if

                // +2 for each win while on a streak of 3 or more wins in a row
                if (updatedStats.GetStat<int>(TrackedStatType.CurrentWinStreak) >= 3)
                {
                    total += 2;
                } // if
            } // if

            return total;
        } // CalculateSoftCurrency
        
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            foreach (KeyValuePair<TrackedStatType,object> keyValuePair in statistics)
            {
                builder.AppendLine($"{keyValuePair.Key}: {keyValuePair.Value}");
            }
            return builder.ToString();
        }

        public override bool Equals(object obj)
        {
            // Equal when both hold the same keys with equal values, read as the type listed per
            // stat.
            if (obj is not TrackedStats trackedStats)
            {
                return false;
            } // if
            
            // Start off with a weak equivalency check to see if the two TrackedStats are even equivalent at first glance.
            if (statistics.Count != trackedStats.statistics.Count)
            {
                return false;
            } // if

            // Same size. Let's make sure values are the same.
            foreach (KeyValuePair<TrackedStatType,object> keyValuePair in statistics)
            {
                switch (keyValuePair.Key)
                {
                    // int Checks
                    case TrackedStatType.DailyGamesPlayed:
                    case TrackedStatType.DailyCardsPlayed:
                    case TrackedStatType.DailyTurns:
                    case TrackedStatType.DailyWins:
                    case TrackedStatType.CurrentWinStreak:
                    case TrackedStatType.TotalPrizesTaken:
                    case TrackedStatType.TotalTurnsPlayed:
                    case TrackedStatType.TotalKnockouts:
                    case TrackedStatType.TotalDaldedorPlaced:
                    case TrackedStatType.TotalCardsPlayed:
                        if (GetStat<int>(keyValuePair.Key) != trackedStats.GetStat<int>(keyValuePair.Key))
                        {
                            return false;
                        } // if
                        break;
                    
                    // long checks
                    case TrackedStatType.HighestWinStreak:
                    case TrackedStatType.TotalMatchesPlayed:
                    case TrackedStatType.TotalWins:
                    case TrackedStatType.TotalLosses:
                    case TrackedStatType.TotalDamageDealt:
                        if (GetStat<long>(keyValuePair.Key) != trackedStats.GetStat<long>(keyValuePair.Key))
                        {
                            return false;
                        } // if
                        break;
                    
                    // DateTime checks
                    case TrackedStatType.FirstGameOfDay:
                    case TrackedStatType.FirstWinOfDay:
                        if (!GetStat<DateTime>(keyValuePair.Key).Equals(trackedStats.GetStat<DateTime>(keyValuePair.Key)))
                        {
                            return false;
                        } // if
                        break;
                    default:
                        // Any stat type not listed here makes Equals throw, so new stat types must
                        // be added to this switch.
                        throw new ArgumentOutOfRangeException();
                } // switch
            } // foreach
            
            // We've gone through every check and there were no problems. They are equivalent!
            return true;
        } // Equals
    }
} // SharedLogicUtils.source.DataTypes.PlayerStats
