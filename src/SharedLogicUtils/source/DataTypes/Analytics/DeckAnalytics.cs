/*
 * String constants for deck analytics: property names in lower snake case, followed by PascalCase
 * values for deck creation source and deck format.
 */
namespace SharedLogicUtils.source.DataTypes.Analytics
{
    public static class DeckAnalytics
    {
        /// <summary>
        /// Being const, these strings are copied into calling assemblies at compile time. Changing
        /// one takes effect only after every caller is rebuilt.
        /// </summary>
        public const string DECK_GUID_PROPERTY = "deck_guid";
        public const string DECK_NAME_PROPERTY = "deck_name";
        public const string DECK_SOURCE_PROPERTY = "deck_source";
        public const string DECK_IS_VALID_PROPERTY = "is_valid";
        public const string DECK_IS_LOCKED_PROPERTY = "is_locked";
        public const string DECK_PRODUCT_ID_PROPERTY = "deck_product_id";
        public const string DECK_PARENT_GUID_PROPERTY = "deck_parent_guid";
        public const string DECKS_IN_INVENTORY_PROPERTY = "decks_in_inventory";
        public const string DECK_ITERATION_NUMBER_PROPERTY = "iteration_number";
        public const string DECK_INITIAL_DECK_FORMAT_PROPERTY = "initial_deck_format";

        /// <summary>
        /// ImportUnowned and ImportRarest are separate strings from Import, so an equality check
        /// for Import does not match them.
        /// </summary>
        public const string DECK_CREATION_SOURCE_NEW = "New";
        public const string DECK_CREATION_SOURCE_COPY = "Copy";
        public const string DECK_CREATION_SOURCE_IMPORT = "Import";
        public const string DECK_CREATION_SOURCE_IMPORT_UNOWNED = "ImportUnowned";
        public const string DECK_CREATION_SOURCE_IMPORT_RAREST = "ImportRarest";
        public const string DECK_CREATION_SOURCE_PURCHASE = "Purchase";

        public const string DECK_FORMAT_STANDARD = "Standard";
        public const string DECK_FORMAT_EXPANDED = "Expanded";
        public const string DECK_FORMAT_TRAINERTRIALS = "TrainerTrials";
    }
}
