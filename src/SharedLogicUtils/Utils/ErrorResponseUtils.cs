/*
 * Defines the integer error codes placed in ErrorResponse entries and two helpers over
 * ErrorResponse. GetErrorResponse appends one ServiceError to a given response, or to a new one
 * when none is passed, so callers can add several errors to one response. HasErrorCode scans that
 * list for a code. NO_ERROR is 0, and the other codes fall in the 42000, 44000, 45000 and 50000
 * ranges.
 */
using System.Collections.Generic;
using SharedLogicUtils.DataTypes;

namespace SharedLogicUtils.Utils
{
    public static class ErrorResponseUtils
    {
        /// <summary>
        /// Zero marks no error; every other code in this class is positive.
        /// </summary>
        public const int NO_ERROR = 0;

        /// <summary>
        /// The first three codes use the 44000 range; the 42000 sequence starts at 42003, below
        /// them.
        /// </summary>
        public const int ERROR_NOT_INITIALIZED                                = 44000;
        public const int ERROR_CONFIG_DOCUMENT_NOT_FOUND                = 44001;
        public const int ERROR_CONFIG_KEY_NOT_FOUND                        = 44002;
        /// <summary>
        /// Values here are not assigned in one running order, so the number alone does not show
        /// where a code is declared.
        /// </summary>
        public const int ERROR_INVALID_SET_MANIFEST                        = 42003;
        public const int ERROR_ITEM_NOT_IN_COMPENDIUM                        = 42004;
        public const int ERROR_NO_COLLECTION_WITH_METADATA                = 42005;
        public const int ERROR_INCORRECT_METADATA                        = 42006;
        public const int ERROR_GET_COLLECTION                                = 42007;
        public const int ERROR_COLLECTION_CACHE                                = 42008;
        public const int ERROR_NOT_IMPLEMENTED                                = 42009;
        public const int ERROR_DECK_DOES_NOT_EXIST                        = 42010;
        public const int ERROR_INVALID_DECK_METADATA                        = 42011;
        public const int ERROR_ACCESS_VIOLATION                                = 42012;
        public const int ERROR_IO_EXCEPTION                                        = 42013;
        public const int ERROR_DO_NOT_OWN_ITEM                                = 42014;

        public const int ERROR_FAILED_TO_GET_OWNED_ITEMS                = 42015;
        public const int ERROR_NO_COLLECTION_ID                                = 42016;
        public const int ERROR_NULL_ITEM_COLLECTION                        = 42017;
        public const int ERROR_EMPTY_COLLECTION_ID                        = 42018;
        public const int ERROR_DUPLICATE_OUTFIT_LOOK                        = 42019;
        public const int ERROR_NULL_COLLECTION_ID                        = 42020;

        public const int ERROR_DUPLICATE_DECK                                = 42021;
        public const int ERROR_FAILED_TO_CONNECT_TO_SERVICE        = 42022;
        public const int ERROR_FAILED_TO_CONNECT_TO_MOCK        = 42023;

        public const int ERROR_PLATFORM_EXCEPTION                        = 42024;

        public const int ERROR_MALFORMED_OUTFIT_COLLECTION                        = 42025;

        public const int ERROR_DUPLICATE_OWNED_ITEM                                = 42026;
        public const int ERROR_MALFORMED_DECK_COLLECTION = 42026;
        /// <summary>
        /// 45098 and 45099 sit apart from the 42000 sequence used by their neighbours.
        /// </summary>
        public const int ERROR_MALFORMED_OUTFIT_COLLECTION_ENTRIES = 45098;
        
        public const int ERROR_MISMATCH_COLLECTION_TYPE                       = 45099;

        public const int ERROR_NULL_RESPONSE                                = 42027;

        public const int ERROR_INVALID_CONTEXT                                = 42028;
        public const int ERROR_UINT_OVERFLOW = 42029;
        public const int ERROR_INVENTORY_SETUP = 42030;
        public const int ERROR_BAD_SETUP = 42031;

        public const int ERROR_QUEST_EMPTY = 42032;

        public const int ERROR_SHOP_OFFERING_DOES_NOT_EXIST = 42033;

        public const int ERROR_INVALID_CONFIG_JSON = 42034;

        public const int ERROR_UNKNOWN_CURRENCY = 42035;
        public const int ERROR_FAILED_PURCHASED = 42036;

        public const int ERROR_USER_DATA_DESERIALIZE = 42037;

        public const int ERROR_BAD_GUID = 42038;

        public const int ERROR_MATCHMAKE_TIMEOUT = 42039;
        public const int ERROR_MATCH = 42040;

        public const int ERROR_INVALID_PLAYER_INFO_JSON = 42041;

        public const int ERROR_FAILED_TO_WRITE_FILE = 42042;

        public const int ERROR_DUST = 42043;
        public const int ERROR_DECK_DEFINITION = 42044;

        public const int ERROR_PROFILE_DATA_DESERIALIZE = 42045;

        public const int ERROR_FRIEND_PROFILE_DUPLICATE = 42046;

        public const int ERROR_FAILED_IAP_FULFILLMENT = 42047;
        public const int ERROR_SERVICE_UNAVAILABLE = 42048;
        public const int ERROR_NO_DIRECT_MATCH_REQUEST = 42049;                // No direct match request was found
        public const int ERROR_DIRECT_MATCH_DESERIALIZE = 42050;                // failed to deserialize DirectMatchContext

        public const int ERROR_SEASON_WIN_STREAK_BONUS = 42051;
        public const int ERROR_SEASON_WIN_VALUE = 42052;
        public const int ERROR_SEASON_LOSS_VALUE = 42053;

        // Matchmaking and MatchOperations
        public const int ERROR_MATCHMAKE_INVALID_DECK = 42054;
        /// <summary>
        /// Matchmaking codes run from 42054 to 42066 and then continue at 42076 to 42078, after the
        /// expansion challenge and config codes.
        /// </summary>
        public const int ERROR_MATCHMAKE_NOT_ALLOWED = 42055;
        public const int ERROR_MATCHMAKE_NO_DECK_SETS = 42056;
        public const int ERROR_MATCHMAKE_NO_PROFILE = 42057;
        public const int ERROR_MATCHMAKE_COMPENDIUM = 42058;
        public const int ERROR_MATCHMAKE_OUTFIT = 42059;
        public const int ERROR_MATCHMAKE_NO_ACTIVE_DECK = 42060;
        public const int ERROR_MATCHMAKE_CONFIG = 42061;
        public const int ERROR_MATCHMAKE_COLLECTION = 42062;
        public const int ERROR_MATCHMAKE_INVENTORY = 42063;
        public const int ERROR_MATCHMAKE_ALREADY_MATCHMAKING = 42064;
        public const int ERROR_MATCHMAKE_NOT_MATCHMAKING = 42065;
        public const int ERROR_MATCHMAKE_CANCELLED = 42066;
        public const int ERROR_MATCHMAKE_CARDDATA_MISMATCH = 42076;
        public const int ERROR_MATCHMAKE_UNAUTHORIZED_GAME_MODE = 42077;
        public const int ERROR_MATCHMAKE_NO_DECK_DATA = 42078;

        // Expansion Challenge Codes

        public const int ERROR_EXPANSIONCHALLENGE_TIER_DOESNT_EXIST = 42067;             // The tier to redeem does not exist
        /// <summary>
        /// Expansion challenge codes occupy 42067 to 42073 and also 42080, further along.
        /// </summary>
        public const int ERROR_EXPANSIONCHALLENGE_TIER_ALREADY_REDEEMED = 42068;    // Tier already redeemed
        public const int ERROR_EXPANSIONCHALLENGE_EMPTY_TIER_REWARD = 42069;        // The tier has no rewards to redeem for
        public const int ERROR_EXPANSIONCHALLENGE_TIER_REWARD_ITEM_RETRIEVE_FAIL = 42070;        // Failed to retrieve the reward for the tier
        public const int ERROR_EXPANSIONCHALLENGE_NO_ACTIVE_ENTRY_IN_ARCHIVE = 42071;
        public const int ERROR_EXPANSIONCHALLENGE_NO_PROFILE = 42072;                    // Shouldn't happen
        public const int ERROR_EXPANSIONCHALLENGE_NO_CONTEXT = 42073;                    // Shouldn't happen
        public const int ERROR_EXPANSIONCHALLENGE_PROFILE_DATA_DESERIALIZE_FAILED = 42073;    // 	failed to deserialize the ProfileSetContext
        /// <summary>
        /// 42080 lies beyond the config and compendium codes declared below it.
        /// </summary>
        public const int ERROR_EXPANSIONCHALLENGE_SEASONAL_STARTER_GIFT = 42080;

        public const int ERROR_CONFIG_SERIALIZATION = 42074;
        public const int ERROR_CONFIG_NO_DATA = 42075;

        /// <summary>
        /// From here the values skip: 42079, 42081, 42085 and 42090 are used, and the numbers
        /// between them are not declared in this class.
        /// </summary>
        public const int ERROR_COMPENDIUM_NOT_LOADED = 42079;

        public const int ERROR_CARD_DEX_ENTRIES_NOT_LOADED = 42081;

        public const int ERROR_PROFILE_KEY_NOT_FOUND = 42085;

        public const int ERROR_FAILED_TO_ACQUIRE_DEPENDENCIES = 42090;

        /// <summary>
        /// The only code in the 50000 range.
        /// </summary>
        public const int ERROR_SERVICE_RESPONSE                                 = 50000;

        /// <summary>
        /// When a response is passed, it is changed in place and returned, so the caller's object
        /// gains the entry. For example, two calls with 42027 and then 42048 on one response leave
        /// two errors in that order.
        /// </summary>
        public static ErrorResponse GetErrorResponse(int code, string message, ErrorResponse error = null)
        {
            // Replaces only a null argument; a passed response is used as it is, not copied.
            error ??= new ErrorResponse { errors = new List<ServiceError>() };

            // A passed response whose errors list is null gets a fresh list before the add.
            if (error.errors == null) error.errors = new List<ServiceError>();

            error.errors.Add(
                new ServiceError { code = code, message = message });

            return error;
        }

        /// <summary>
        /// Determines if an error response contains a particular code
        /// </summary>
        public static bool HasErrorCode(ErrorResponse response, int errorCode)
        {
            // Throws NullReferenceException if response or its errors list is null; unlike
            // GetErrorResponse, it does not replace a null list. It returns on the first match.
            foreach (var e in response.errors)
            {
                if (e.code == errorCode) return true;
            }

            return false;
        }
    }
}
