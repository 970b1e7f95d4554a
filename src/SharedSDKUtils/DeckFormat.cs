/*
 * Lists deck formats; NUM_FORMATS is 7, the number of formats before it.
 */
namespace SharedSDKUtils
{
    public enum DeckFormat
    {
        STANDARD,
        EXPANDED,
        THEME,
        SPEED,
        DEV,
        TRAINER_TRIALS,
        BUILD_AND_BATTLE,
        NUM_FORMATS
    }
}
