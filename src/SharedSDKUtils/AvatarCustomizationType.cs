/*
 * Lists avatar customization slots; None is -1 and NumTypes closes the range.
 */
namespace SharedSDKUtils
{
    public enum AvatarCustomizationType
    {
        None = -1,
        Face = 0,
        Eyes,
        Hair,
        Hats,
        Tops,
        Bottoms,
        Shoes,
        Pose,
        CatchphraseIntro,
        CatchphraseVictory,
        AnimIntro,
        /// <summary>
        /// Set to 12, so 11 is skipped and NumTypes ends at 20.
        /// </summary>
        AnimVictory = 12,
        HairColorRed,
        HairColorGreen,
        HairColorBlue,
        Glasses,
        GlassesFrameColor,
        GlassesLensColor,
        HairColor,
        NumTypes
    }
}
