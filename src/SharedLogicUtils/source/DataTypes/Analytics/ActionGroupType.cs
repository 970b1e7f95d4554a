/*
 * Analytics action group categories. None is 0 and later members count up from it, so Quest is 1
 * and BuildAndBattleStartRun is 29. Inserting a member mid-list renumbers all the members that
 * follow it.
 */
namespace SharedLogicUtils.source.DataTypes.Analytics
{
    public enum ActionGroupType
    {
        None = 0,
        Quest,
        Shop,
        Trader,
        CodeRedeem,
        Login,
        SeasonRank,
        SeasonEnd,
        ExpansionChallenge,
        Prestige,
        Debug,
        MainMenu,
        LevelUp,
        Inbox,
        DeckCustomization,
        Profile,
        Booster,
        MatchBattle,
        FTUE,
        BuildAndBattleBox,
        Gift,
        CoinsRemoved,
        CrystalsGranted,
        Conversion,
        SeasonalStarterGift,
        CardDex,
        CraftAllUnowned,
        BuildAndBattleCards,
        BuildAndBattleRewards,
        BuildAndBattleStartRun,
    }
}
