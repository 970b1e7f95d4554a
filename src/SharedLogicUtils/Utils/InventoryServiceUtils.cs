/*
 * Gathers shared inventory error codes and helpers for three jobs: converting between GUID strings
 * and the two 64-bit halves stored in a CountedItem, loading the set-manifest document into a set
 * of names, and building or translating ErrorResponse objects. The GUID helpers are inverses.
 * GuidToCountedItem and SetItemFromGuid split a GUID's 16-byte form into hi (first 8 bytes) and lo
 * (last 8), and GuidStringFromHiLo joins them back into a string. Errors go through
 * GetErrorResponse, which appends a ServiceError carrying one of the codes below to a new or
 * existing response. GetSetManifestAsync uses it to report a manifest that lacks its key.
 */
using Platform.Sdk;
using Platform.Sdk.Models.Inventory;
using SharedLogicUtils.Config;
using SharedLogicUtils.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SharedLogicUtils.Utils
{
   /// <summary>
   /// The constants are plain int codes. GetErrorResponse stores the code it is given in
   /// ServiceError.code, so a changed value changes what ends up in error responses.
   /// </summary>
   public static class InventoryServiceUtils
    {
        // Common Errors
        public const int ERROR_NOT_INITIALIZED = 44000;
        public const int ERROR_CONFIG_DOCUMENT_NOT_FOUND = 44001;
        public const int ERROR_CONFIG_KEY_NOT_FOUND = 44002;
        /// <summary>
        /// Private, unlike its neighbours; GetSetManifestAsync is the one user shown here.
        /// </summary>
        private const int ERROR_INVALID_SET_MANIFEST = 42003;
        public const int ERROR_ITEM_NOT_IN_COMPENDIUM = 42004;
        public const int ERROR_NO_COLLECTION_WITH_METADATA = 42005;
        public const int ERROR_INCORRECT_METADATA = 42006;
        public const int ERROR_GET_COLLECTION = 42007;
        public const int ERROR_COLLECTION_CACHE = 42008;
        public const int ERROR_NOT_IMPLEMENTED = 42009;
        public const int ERROR_DECK_DOES_NOT_EXIST = 42010;
        public const int ERROR_INVALID_DECK_METADATA = 42011;
        public const int ERROR_ACCESS_VIOLATION = 42012;
        public const int ERROR_IO_EXCEPTION = 42013;
        public const int ERROR_DO_NOT_OWN_ITEM = 42014;
        public const int ERROR_FAILED_TO_GET_OWNED_ITEMS = 42015;
        public const int ERROR_NO_COLLECTION_ID = 42016;
        public const int ERROR_NULL_ITEM_COLLECTION = 42017;
        public const int ERROR_EMPTY_COLLECTION_ID = 42018;
        public const int ERROR_DUPLICATE_OUTFIT_LOOK = 42019;
        public const int ERROR_NULL_COLLECTION_ID = 42020;
        public const int ERROR_DUPLICATE_DECK = 42021;
        public const int ERROR_FAILED_TO_CONNECT_TO_SERVICE = 42022;
        public const int ERROR_FAILED_TO_CONNECT_TO_MOCK = 42023;
        public const int ERROR_PLATFORM_EXCEPTION = 42024;
        public const int ERROR_MALFORMED_OUTFIT_COLLECTION = 42025;
        public const int ERROR_DUPLICATE_OWNED_ITEM = 42026;
        public const int ERROR_MALFORMED_DECK_COLLECTION = 42026;
        public const int ERROR_MALFORMED_OUTFIT_COLLECTION_ENTRIES = 45098;
        public const int ERROR_MISMATCH_COLLECTION_TYPE = 45099;
        public const int ERROR_NULL_RESPONSE = 42027;
        public const int ERROR_INVALID_CONTEXT = 42028;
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

        //Friendship
        public const int ERROR_FRIEND_PROFILE_DUPLICATE = 42046;

        //IAP
        public const int ERROR_FAILED_IAP_FULFILLMENT = 42047;

        public const int ERROR_SERVICE_UNAVAILABLE = 42048;
        public const int ERROR_NO_DIRECT_MATCH_REQUEST = 42049;
        public const int ERROR_DIRECT_MATCH_DESERIALIZE = 42050;

        //season direct matchmaking errors
        public const int ERROR_SEASON_WIN_STREAK_BONUS = 42051;
        public const int ERROR_SEASON_WIN_VALUE = 42052;
        public const int ERROR_SEASON_LOSS_VALUE = 42053;

        //matchmaking errors
        public const int ERROR_MATCHMAKE_INVALID_DECK = 42054;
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

        public const int ERROR_EXPANSIONCHALLENGE_TIER_DOESNT_EXIST = 42067;
        public const int ERROR_EXPANSIONCHALLENGE_TIER_ALREADY_REDEEMED = 42068;
        public const int ERROR_EXPANSIONCHALLENGE_EMPTY_TIER_REWARD = 42069;
        public const int ERROR_EXPANSIONCHALLENGE_TIER_REWARD_ITEM_RETRIEVE_FAIL = 42070;
        public const int ERROR_EXPANSIONCHALLENGE_NO_ACTIVE_ENTRY_IN_ARCHIVE = 42071;
        public const int ERROR_EXPANSIONCHALLENGE_NO_PROFILE = 42072;
        public const int ERROR_EXPANSIONCHALLENGE_NO_CONTEXT = 42073;
        public const int ERROR_EXPANSIONCHALLENGE_PROFILE_DATA_DESERIALIZE_FAILED = 42073;
        public const int ERROR_CONFIG_SERIALIZATION = 42074;
        public const int ERROR_CONFIG_NO_DATA = 42075;

        public const int ERROR_SERVICE_RESPONSE = 50000;

        public static string ToGuidString(this CountedItem item)
        {
            // Reads the item's hi and lo as the first and second 8 bytes of the GUID's byte form;
            // see GuidStringFromHiLo for the layout.
            return GuidStringFromHiLo(item.hi, item.lo);
        }

        public static string GuidStringFromHiLo(long hi, long lo)
        {
            // Bytes 0-7 hold hi and bytes 8-15 hold lo, each in BitConverter's machine byte order.
            // GuidToCountedItem and SetItemFromGuid read the halves back at the same offsets, so
            // changing the layout here without changing them would make a round trip produce a
            // different GUID.
            byte[] guidBytes = new byte[16];

            BitConverter.GetBytes(hi).CopyTo(guidBytes, 0);
            BitConverter.GetBytes(lo).CopyTo(guidBytes, 8);

            // The Guid(byte[]) constructor and Guid.ToByteArray are inverses, so hi/lo taken from
            // GuidToCountedItem turn back into the same GUID. The string comes out in
            // Guid.ToString's default lowercase hyphenated form.
            System.Guid guid = new System.Guid(guidBytes);

            return guid.ToString();
        }

        /// <summary>
        /// Inverse of GuidStringFromHiLo for well-formed input. Guid.Parse throws a FormatException
        /// on malformed text instead of returning false, so use SetItemFromGuid when the string may
        /// be bad. count is stored as given.
        /// </summary>
        public static CountedItem GuidToCountedItem(string guidString, int count)
        {
            Guid guid = Guid.Parse(guidString);
            byte[] bytes = guid.ToByteArray();

            return new CountedItem
            {
                hi = BitConverter.ToInt64(bytes, 0),
                lo = BitConverter.ToInt64(bytes, 8),
                count = count
            };
        }

        public static bool SetItemFromGuid(this CountedItem item, string guidString)
        {
            Guid guid;
            // Malformed input is written to stderr and reported by the false return. hi and lo are
            // not assigned in that case.
            if (!Guid.TryParse(guidString, out guid))
            {
                Console.Error.WriteLine($"Could not parse guid string '{guidString}'");
                return false;
            }

            // Same offsets as GuidToCountedItem; count is not touched.
            byte[] bytes = guid.ToByteArray();

            item.hi = BitConverter.ToInt64(bytes, 0);
            item.lo = BitConverter.ToInt64(bytes, 8);

            return true;
        }

        /// <summary>
        /// Returns the set names listed under the "sets" key as a HashSet, so duplicate names
        /// collapse to one entry. Any failure returns null, so callers must check for null rather
        /// than for an empty set. An empty array under the key gives an empty set, not null.
        /// </summary>
        public static async Task<HashSet<string>> GetSetManifestAsync(IConfigLoader loader, System.Action<ErrorResponse> onError)
        {
            const string manifestDocumentName = "set-manifest";
            const string manifestKey = "sets";

            // onError is handed to the loader, so any reporting of a load failure happens inside
            // it. A null result makes this method return null without calling onError itself.
            Dictionary<string, string[]> manifestValue = await loader.GetValueAsync<Dictionary<string, string[]>>(manifestDocumentName, "0.0", "manifest", onError);
            if (manifestValue == null)
            {
                return null;
            }

            string[] availableSets;
            // A document that loads but lacks the key is the one failure reported from this
            // method, using the private set-manifest code.
            if (!manifestValue.TryGetValue(manifestKey, out availableSets))
            {
                onError?.Invoke(GetErrorResponse(ERROR_INVALID_SET_MANIFEST, $"failed to get {manifestKey} from document {manifestDocumentName}", null));
                return null;
            }

            HashSet<string> availableSetsSet = new HashSet<string>();
            foreach (string set in availableSets)
            {
                availableSetsSet.Add(set);
            }

            return availableSetsSet;
        }

        /// <summary>
        /// A helper function to build error responses given error codes and messages.
        /// </summary>
        /// <param name="code">the code of the error response being constructed.</param>
        /// <param name="message">the message of the error response.</param>
        /// <param name="error">the original error response.</param>
        /// <returns>the output error response.</returns>
        public static ErrorResponse GetErrorResponse(int code, string message, ErrorResponse error = null)
        {
            // Passing an existing response appends to it and returns that same instance, so
            // chained calls build a list in the order the errors were added. Example: calling with
            // ERROR_INVALID_SET_MANIFEST and no response, then with ERROR_NULL_ITEM_COLLECTION and
            // that response, gives errors [ERROR_INVALID_SET_MANIFEST,
            // ERROR_NULL_ITEM_COLLECTION]. Passing null starts a fresh response.
            if (error == null)
            {
                error = new ErrorResponse { errors = new List<ServiceError>() };
            }

            // Covers a response whose errors list was never set, so the Add below has a list to
            // add to.
            if (error.errors == null)
            {
                error.errors = new List<ServiceError>();
            }

            error.errors.Add(new ServiceError() { code = code, message = message });

            return error;
        }

        /// <summary>
        /// Converts an error response object defined in the platform sdk
        /// to an error response defined in SharedLogicUtils/DataTypes.cs.
        /// </summary>
        /// <param name="response">the incoming response object to be converted.</param>
        /// <returns>the newly built converted error response object.</returns>
        public static ErrorResponse ToShared(this Platform.Sdk.Models.ErrorResponse response)
        {
            // Builds a new shared-type response and leaves the SDK object untouched. Only the code
            // and message of each error are carried over, in the same order.
            ErrorResponse newResponse = new ErrorResponse { errors = new List<ServiceError>() };

            foreach (var error in response.errors)
            {
                newResponse.errors.Add(new ServiceError() { code = error.code, message = error.message });
            }

            return newResponse;
        }
    }
}
