/*
 * Lists avatar looks; NumTypes is 2, the number of looks before it.
 */
namespace SharedSDKUtils
{
    public enum AvatarLookType
    {
        None = -1,
        Male = 0,
        Female,
        NumTypes
    }
}
