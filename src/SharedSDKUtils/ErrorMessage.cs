/*
 * Holds error codes as an enum nested in a static class. NONE is zero, and the named errors run
 * from 24001 to 24023, with 24012 left out.
 */
namespace SharedSDKUtils
{
    public static class ErrorMessage
    {
        public enum ErrorMessageType
        {
            /// <summary>
            /// Zero means no error and is the default value.
            /// </summary>
            NONE = 0,

            NotConnected = 24001,
            InventoryDoesNotExist = 24002,
            InvalidDeckID = 24003,
            InventoryAccessViolation = 24004,
            CorruptedInventory = 24005,
            DoNotOwnOutfitItem = 24006,
            DeckDoesNotExist = 24007,
            InventoryNotPulled = 24008,
            AccountDoesNotExist = 24009,
            BanListNotPulled = 24010,
            ServiceError = 24011,
            /// <summary>
            /// Jumps from 24011 to 24013; casting 24012 to this enum gives an unnamed value.
            /// </summary>
            CollectionAlreadyExists = 24013,
            CollectionDoesNotExist = 24014,
            InvalidMessageData = 24015,
            KeyNotInCompendium = 24016,
            CompendiumHasInvalidGUID = 24017,
            InvalidDeckString = 24018,
            InvalidDeckStringSplit = 24019,
            DeckImportFailed = 24020,
            DeckDoesNotHaveCard = 24021,
            ItemDoesNotExist = 24022,
            InvalidDeckMetadata = 24023
        }
    }
}
