/*
 * Player stat identifiers grouped by explicit numbers: daily stats from 0, streaks from 20 and
 * lifetime totals from 30. The gaps leave room to add members to each group without changing
 * existing values.
 */
namespace SharedLogicUtils.source.DataTypes.PlayerStats
{
    public enum TrackedStatType
    {
        // daily
        FirstGameOfDay       = 0,
        DailyGamesPlayed     = 1,
        DailyCardsPlayed     = 2,
        DailyTurns           = 3,
        FirstWinOfDay        = 4,
        DailyWins            = 5,
        
        // consecutive
        CurrentWinStreak     = 20,
        HighestWinStreak     = 21,
        
        // lifetime
        TotalMatchesPlayed   = 30,
        TotalWins            = 31,
        TotalLosses          = 32,
        TotalPrizesTaken     = 33,
        TotalTurnsPlayed     = 34,
        TotalDamageDealt     = 35,
        TotalKnockouts       = 36,
        TotalDaldedorPlaced   = 37,
        TotalCardsPlayed     = 38,
    }
}
