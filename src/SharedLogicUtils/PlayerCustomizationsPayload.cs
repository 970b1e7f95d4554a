using SharedSDKUtils;

namespace SharedLogicUtils
{
    /// <summary>
    /// A class for payload containing the Player's customization that will be
    /// stored in PlayerData file.
    /// </summary>
    public class PlayerCustomizationsPayload
    {
        /// <summary>
        /// Fields only. Holds no logic of its own.
        /// </summary>
        public PlayerSettings PlayerSettings;
        public string BoardState;
    }
}
