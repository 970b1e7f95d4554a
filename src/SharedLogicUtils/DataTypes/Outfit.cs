/*
 * Converts an avatar outfit between two forms: a dictionary from slot type to item id, and the
 * stored CollectionData form. In the stored form, equipped items become item keys with count 1,
 * while colors, animations and catchphrases travel in a JSON metadata string. ToData writes the
 * stored form and throws on a repeated item id. FromData reads it into a new Outfit: it maps ids
 * to slots through ItemToCustomizationType, fills absent slots with "none", upgrades older
 * metadata step by step to version 4, then copies metadata values over the matching slots.
 * FromData reports failures through onError and returns null. TryConstructDefaultOutfit builds an
 * outfit from a cached config document once every item it names resolves in the compendium.
 */
using SharedSDKUtils;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using SharedLogicUtils.Utils;
using SharedLogicUtils.Config;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.Logging;
using RainierCompendium;

namespace SharedLogicUtils.DataTypes
{
    /// <summary>
    /// This class is a mirror of the data that is stored in the avatar-outfits CollectionStore.
    /// 
    /// Instances of this class should only contain data in a format that is agnostic to customization/card database tech
    ///     (i.e. don't be trying to store unity-specific structs, colors, etc.)
    /// </summary>
    public class Outfit : ICollectionObject
    {
        /// <summary>
        /// Name and key of the config document that TryConstructDefaultOutfit reads its per-look
        /// default slot maps from.
        /// </summary>
        public const string DEFAULT_OUTFIT_CONFIG_NAME = "default-avatar-outfit_0.0";
        public const string DEFAULT_OUTFIT_CONFIG_KEY = "defaultavatar";

        /// <summary>
        /// Id assigned to outfits built by TryConstructDefaultOutfit.
        /// </summary>
        private const string DEFAULT_ID = "default";
        
        [JsonProperty]
        public string id;
        [JsonProperty]
        public AvatarLookType look;

        public static readonly AvatarCustomizationType[] REQUIRED_CUSTOMIZATION_TYPES =
        {
            AvatarCustomizationType.Bottoms,
            AvatarCustomizationType.Face,
            AvatarCustomizationType.Tops,
            AvatarCustomizationType.Eyes
        };

        /// <summary>
        /// Marks an empty slot. ToData leaves such slots out of the items, FromData gives it to
        /// every expected slot the items did not fill, and the version 4 upgrade puts it in place
        /// of a null or empty animation or catchphrase.
        /// </summary>
        public const string ITEM_NONE = "none";
        /// <summary>
        /// ToData writes this as the metadata tag. FromData treats a stored metadata string that
        /// starts with this text as the old comma-separated version 1 format rather than JSON.
        /// </summary>
        public const string METADATA_TAG = "outfit";

        /// <summary>
        /// Item ids are split on '_' and their first token is matched against the body, eye, hair,
        /// hat, upper, lower, shoe, phrase and glasses prefixes. The intro, victory and outro
        /// values are matched against later tokens, so the two "intro" constants do not clash.
        /// </summary>
        private const string CUSTOMIZE_OPTION_BODY = "avatar";
        private const string CUSTOMIZE_OPTION_EYE_COLOR = "eyes";
        private const string CUSTOMIZE_OPTION_HAIR = "hair";
        private const string CUSTOMIZE_OPTION_HAT = "hat";
        private const string CUSTOMIZE_OPTION_UPPER = "upper";
        private const string CUSTOMIZE_OPTION_LOWER = "lower";
        private const string CUSTOMIZE_OPTION_SHOES = "shoe";
        private const string CUSTOMIZE_OPTION_PHRASE = "phrase";
        private const string CUSTOMIZE_OPTION_PHRASE_INTRO = "intro";
        private const string CUSTOMIZE_OPTION_PHRASE_VICTORY = "victory";
        private const string CUSTOMIZE_OPTION_ANIM_INTRO = "intro";
        private const string CUSTOMIZE_OPTION_ANIM_VICTORY = "outro";
        private const string CUSTOMIZE_OPTION_GLASSES = "glasses";

        // ReSharper disable once InconsistentNaming
        public string metadataTag => METADATA_TAG;

        /// <summary>
        /// Besides item ids, the HairColor and GlassesFrameColor slots hold the formatted strings
        /// of HairData and FrameData, which ToData parses back into metadata objects.
        /// </summary>
        [JsonProperty]
        public Dictionary<AvatarCustomizationType, string> customizations = new Dictionary<AvatarCustomizationType, string>();

        /// <summary>
        /// Metadata version that ToData writes; FromData upgrades anything older to this before
        /// use.
        /// </summary>
        public int version => 4;

        /// <summary>
        /// Copied to and from CollectionData.version by ToData and FromData.
        /// </summary>
        public long collectionVersion { get; set; }

        /// <summary>
        /// Another name for id, used through the collection interface.
        /// </summary>
        public string collectionID
        {
            get => id;
            set => id = value;
        }


        /// <summary>
        /// This is hella important.  Don't accidentally pass your outfit by reference, use this function to make a copy if needed.
        /// </summary>
        /// <param name="sourceOutfit"></param>
        /// <returns></returns>
        public static Outfit DeepClone(Outfit sourceOutfit)
        {
            if (sourceOutfit == null)
                return null;
            // The dictionary is copied into a new one, so changing a slot on the clone leaves the
            // source alone. The other fields are a string, an enum and a number, so plain
            // assignment is enough for them.
            return new Outfit
            {
                customizations = new Dictionary<AvatarCustomizationType, string>(sourceOutfit.customizations),
                id = sourceOutfit.id,
                look = sourceOutfit.look,
                collectionVersion = sourceOutfit.collectionVersion
            };
        }

        /// <summary>
        /// Builds the stored form. Hair and frame colors, animations and catchphrases go into the
        /// metadata JSON, and the item loop below decides which slots become item keys.
        /// </summary>
        public CollectionData ToData()
        {
            OutfitCollectionMetadata metadata = new OutfitCollectionMetadata
            {
                version = version,
                look = look,
                tag = METADATA_TAG
            };

            // Each of these slots is optional here; a missing hair, frame, animation or
            // catchphrase slot leaves that metadata field at its initial value.
            if (customizations.TryGetValue(AvatarCustomizationType.HairColor, out string hairString))
            {
                metadata.hair = HairData.FromFormattedString(hairString);
            }
            if (customizations.TryGetValue(AvatarCustomizationType.GlassesFrameColor, out string frameString))
            {
                metadata.frame = FrameData.FromFormattedString(frameString);
            }

            //anims and catchphrases
            if (customizations.TryGetValue(AvatarCustomizationType.AnimIntro, out string animIntro))
            {
                metadata.animIntro = animIntro;
            }

            if (customizations.TryGetValue(AvatarCustomizationType.AnimVictory, out string animVictory))
            {
                metadata.animVictory = animVictory;
            }

            if (customizations.TryGetValue(AvatarCustomizationType.CatchphraseIntro, out string catchphraseIntro))
            {
                metadata.catchphraseIntro = catchphraseIntro;
            }

            if (customizations.TryGetValue(AvatarCustomizationType.CatchphraseVictory, out string catchphraseVictory))
            {
                metadata.catchphraseVictory = catchphraseVictory;
            }
            //anims and catchphrases

            string serializedMetadata = JsonConvert.SerializeObject(metadata);

            // The name embeds the look, for example "outfit Female", and the items map starts
            // empty for the loop below.
            CollectionData data = new CollectionData
            {
                id = id,
                metadata = serializedMetadata,
                name = $"outfit {look}",
                items = new ConcurrentDictionary<string, int>(),
                version = collectionVersion
            };

            // Metadata-only slots and empty slots are skipped, so the items map holds only
            // equipped item ids.
            foreach (KeyValuePair<AvatarCustomizationType, string> kvp in customizations)
            {
                //these keywords are used in hair recoloring and have no tangible meaning for user facing outfit data
                if (kvp.Key == AvatarCustomizationType.HairColorRed    ||
                    kvp.Key == AvatarCustomizationType.HairColorGreen  ||
                    kvp.Key == AvatarCustomizationType.HairColorBlue   ||
                    kvp.Key == AvatarCustomizationType.HairColor       ||
                    kvp.Key == AvatarCustomizationType.GlassesFrameColor      ||
                    kvp.Key == AvatarCustomizationType.GlassesLensColor       ||
                    kvp.Key == AvatarCustomizationType.AnimIntro       ||
                    kvp.Key == AvatarCustomizationType.AnimVictory     ||
                    kvp.Key == AvatarCustomizationType.CatchphraseIntro ||
                    kvp.Key == AvatarCustomizationType.CatchphraseVictory||
                    kvp.Value == ITEM_NONE)
                    continue;

                // Items are keyed by id, so two slots holding the same id (Tops and Bottoms both
                // set to one id, say) could not both be stored; this throws instead of merging
                // them.
                if (data.items.ContainsKey(kvp.Value))
                    throw new ArgumentException("cannot have two outfit items of the same name (" + kvp.Value + ") in different slots!");

                // Each equipped item is stored with a count of 1.
                data.items.TryAdd(kvp.Value, 1);
            }

            return data;
        }

        // ReSharper disable once UnusedMethodReturnValue.Global
        /// <param name="data"></param>
        /// <param name="optLogger">extra trace logging for debugging</param>
        /// <returns>this object, now mutated to equal the provided data</returns>
        public ICollectionObject FromData(CollectionData data, Action<ErrorResponse> onError, ILogger optLogger = null)
        {
            // Results go into a new Outfit, which is returned; this instance is not changed. look
            // is set only at the end, from metadata.
            Outfit tempOutfit = new Outfit
            {
                id = data.id,
                customizations = new Dictionary<AvatarCustomizationType, string>(),
                collectionVersion = data.version,
            };

            foreach (KeyValuePair<string, int> kvp in data.items)
            {
                string itemId = kvp.Key;
                // Ids whose prefix maps to None, such as an unknown prefix, are dropped without
                // error.
                AvatarCustomizationType customizationType = ItemToCustomizationType(itemId);

                if (customizationType != AvatarCustomizationType.None)
                {
                    // Two items mapping to one slot make the collection malformed; the error goes
                    // to onError and the whole read returns null.
                    if (tempOutfit.customizations.ContainsKey(customizationType))
                    {
                        var errorResponse = new ErrorResponse();
                        errorResponse.errors.Add(new ServiceError
                        {
                            code = ErrorResponseUtils.ERROR_MALFORMED_OUTFIT_COLLECTION_ENTRIES,
                            message = $"outfit has more than one item of type '{customizationType}'. collection is malformed."
                        });
                        onError?.Invoke(errorResponse);
                        return null;
                    }
                    tempOutfit.customizations.Add(customizationType, itemId);
                }
            }

            // attempt to set missing keys to default, in case a new customization type has been added to outfit
            // NOTE: these should be ordered in the order that customization is displayed in the UI.
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.Hair,              ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.Hats,              ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.Glasses,           ITEM_NONE);
            // The animation and catchphrase defaults only feed the version 3 to 4 upgrade below.
            // The final values for these slots come from the metadata at the end.
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.AnimIntro,         ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.AnimVictory,       ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.CatchphraseIntro,  ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.CatchphraseVictory,ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.Face,              ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.Tops,              ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.Bottoms,           ITEM_NONE);
            tempOutfit.customizations.TryAdd(AvatarCustomizationType.Shoes,             ITEM_NONE);

            
            OutfitCollectionMetadata metadata;
            // JSON metadata starts with a brace, so a string that starts with the tag is version 1
            // and runs through all three upgrades in turn. The version 1 hair bytes do not
            // survive, because the version 2 to 3 step keeps only the look and gives fixed default
            // colors.
            if (data.metadata.StartsWith(METADATA_TAG))
            {
                //v2 metadata used the old comma separated things
                if (!TryUpdateMetadataFromVersion1To2(data.metadata, out OutfitCollectionMetadataV2 v2Metadata, onError))
                {
                    return null;
                }
            
                //v3 metadata was mashed-potato json, but didn't have anims and catchphrases
                if (!TryUpdateMetadataFromVersion2To3(JsonConvert.SerializeObject(v2Metadata), out metadata, onError))
                {
                    return null;
                }

                //v4 metadata has anims and catchphrases, but some of the field names changed
                string animIntro, animVictory, catchphraseIntro, catchphraseVictory;
                // For upgraded metadata, the animation and catchphrase values come from the slots
                // filled above: either an item id mapped from the items, or none.
                tempOutfit.customizations.TryGetValue(AvatarCustomizationType.AnimIntro, out animIntro);
                tempOutfit.customizations.TryGetValue(AvatarCustomizationType.AnimVictory, out animVictory);
                tempOutfit.customizations.TryGetValue(AvatarCustomizationType.CatchphraseIntro, out catchphraseIntro);
                tempOutfit.customizations.TryGetValue(AvatarCustomizationType.CatchphraseVictory, out catchphraseVictory);

                if (!TryUpdateMetadataFromVersion3To4(
                    animIntro,
                    animVictory,
                    catchphraseIntro,
                    catchphraseVictory,
                    ref metadata, onError))
                {
                    return null;
                }
            }
            else
            {
                try
                {
                    // The version checks chain: version 2 data is raised to 3, and the next check
                    // then sees 3 and raises it to 4. Version 4 metadata passes through both
                    // checks untouched.
                    metadata = JsonConvert.DeserializeObject<OutfitCollectionMetadata>(data.metadata);
                    if (metadata.version == 2)
                    {
                        if (!TryUpdateMetadataFromVersion2To3(data.metadata, out metadata, onError))
                        {
                            return null;
                        }
                    }
                    if (metadata.version == 3)
                    {
                        string animIntro, animVictory, catchphraseIntro, catchphraseVictory;
                        tempOutfit.customizations.TryGetValue(AvatarCustomizationType.AnimIntro, out animIntro);
                        tempOutfit.customizations.TryGetValue(AvatarCustomizationType.AnimVictory, out animVictory);
                        tempOutfit.customizations.TryGetValue(AvatarCustomizationType.CatchphraseIntro, out catchphraseIntro);
                        tempOutfit.customizations.TryGetValue(AvatarCustomizationType.CatchphraseVictory, out catchphraseVictory);

                        if (!TryUpdateMetadataFromVersion3To4(
                            animIntro,
                            animVictory,
                            catchphraseIntro,
                            catchphraseVictory,
                            ref metadata, onError))
                        {
                            return null;
                        }
                    }


                }
                catch (JsonReaderException ex)
                {
                    // Metadata that is not outfit JSON is reported as a collection type mismatch.
                    onError?.Invoke(
                        ErrorResponseUtils.GetErrorResponse(
                        ErrorResponseUtils.ERROR_MISMATCH_COLLECTION_TYPE, ex.Message));
                    return null;
                }
                catch (JsonSerializationException ex)
                {
                    onError?.Invoke(
                        ErrorResponseUtils.GetErrorResponse(
                        ErrorResponseUtils.ERROR_MISMATCH_COLLECTION_TYPE, ex.Message));
                    return null;
                }
            }

            // Metadata values overwrite whatever the item loop or the defaults put into these six
            // slots, so the hair and frame strings round-trip with ToData.
            tempOutfit.customizations[AvatarCustomizationType.HairColor] = metadata.hair.ToFormattedString();
            tempOutfit.customizations[AvatarCustomizationType.GlassesFrameColor] = metadata.frame.ToFormattedString();
            tempOutfit.customizations[AvatarCustomizationType.AnimIntro] = metadata.animIntro;
            tempOutfit.customizations[AvatarCustomizationType.AnimVictory] = metadata.animVictory;
            tempOutfit.customizations[AvatarCustomizationType.CatchphraseIntro] = metadata.catchphraseIntro;
            tempOutfit.customizations[AvatarCustomizationType.CatchphraseVictory] = metadata.catchphraseVictory;

            // look comes only from metadata, never from the items.
            tempOutfit.look = metadata.look;

            return tempOutfit;
        }

        /// <summary>
        /// Copies the useful data from the metadata string of version 1 (a comma separated list of values)
        /// into an object of type OutfitCollectionMetadataV2 and returns it as an out parameter.
        /// The intention is to be able to deserialize the metadata into the current expected format.
        /// Subsequent steps (can) take OutfitCollectionMetadataV2 to the previous OutfitCollectionMetadata.
        /// </summary>
        /// <param name="v1Metadata"></param>
        /// <param name="v2Metadata"></param>
        /// <returns></returns>
        private bool TryUpdateMetadataFromVersion1To2(string v1Metadata, out OutfitCollectionMetadataV2 v2Metadata, Action<ErrorResponse> onError)
        {
            // Tag and version are fixed here, whatever the input says.
            v2Metadata = new OutfitCollectionMetadataV2
            {
                tag = METADATA_TAG,
                version = 2
            };
            string[] segments = v1Metadata.Split(',');

            // Exactly five segments are required. Segment 1 is the look and segments 2 to 4 are
            // the hair channels; segment 0 is not read.
            if (segments.Length != 5)
            {
                ErrorResponse errorResponse = new ErrorResponse();
                errorResponse.errors.Add(new ServiceError
                {
                    code = ErrorResponseUtils.ERROR_MALFORMED_OUTFIT_COLLECTION,
                    message = $"expected 5 comma separated values in outfit metadata but got {segments.Length}"
                });
                onError?.Invoke(errorResponse);
                return false;
            }


            // The TryParse results are ignored, so a segment that fails to parse leaves look at
            // the enum's default value and that hair channel at 0.
            Enum.TryParse(segments[1], out AvatarLookType lookType);
            v2Metadata.look = lookType;
            byte.TryParse(segments[2], out v2Metadata.hair.r);
            byte.TryParse(segments[3], out v2Metadata.hair.g);
            byte.TryParse(segments[4], out v2Metadata.hair.b);

            return true;
        }

        private bool TryUpdateMetadataFromVersion2To3(string v2Metadata, out OutfitCollectionMetadata v3Metadata, Action<ErrorResponse> onError)
        {
            // Only look is carried over from the version 2 data. Hair and frame are always set to
            // the fixed defaults below, and animations and catchphrases are left for the version 3
            // to 4 step.
            v3Metadata = new OutfitCollectionMetadata
            {
                tag = METADATA_TAG,
                version = 3
            };
            try
            {
                OutfitCollectionMetadataV2 v2Data = JsonConvert.DeserializeObject<OutfitCollectionMetadataV2>(v2Metadata);
                v3Metadata.look = v2Data.look;
                //v3 additions - prepopulate with default data since we're updating from a version that doesn't have it.
                v3Metadata.hair = new HairData
                {
                    r = 0.458f, g = 0.341f, b = 0.137f, id = "hair_colors_001", variant="003", slider = 0.919f
                };
                v3Metadata.frame = new FrameData
                {
                    frameR = 0.086f, frameG = 0.047f, frameB = 0.047f, frameSlider = 1.0f,
                    lensR = 0.086f, lensG = 0.047f, lensB = 0.047f, lensA = 0.064f, lensSlider = 1.0f, lensASlider = 0.064f
                };
            }
            catch (JsonReaderException ex)
            {
                // Only JsonReaderException is caught here, and the reported message is the full
                // exception text.
                onError?.Invoke(
                    ErrorResponseUtils.GetErrorResponse(
                    ErrorResponseUtils.ERROR_MALFORMED_OUTFIT_COLLECTION, $"{ex}"));
                return false;
            }

            return true;
        }

        private bool TryUpdateMetadataFromVersion3To4(
            string animIntro,
            string animVictory,
            string catchphraseIntro,
            string catchphraseVictory,
            ref OutfitCollectionMetadata v4,
            Action<ErrorResponse> onError)
        {
            // Updates the metadata in place through ref and always returns true. Each null or
            // empty value becomes none, and the version is raised to 4.
            if (string.IsNullOrEmpty(animIntro))
                animIntro = ITEM_NONE;
            v4.animIntro = animIntro;

            if (string.IsNullOrEmpty(animVictory))
                animVictory = ITEM_NONE;
            v4.animVictory = animVictory;

            if (string.IsNullOrEmpty(catchphraseIntro))
                catchphraseIntro = ITEM_NONE;
            v4.catchphraseIntro = catchphraseIntro;

            if (string.IsNullOrEmpty(catchphraseVictory))
                catchphraseVictory = ITEM_NONE;
            v4.catchphraseVictory = catchphraseVictory;

            v4.version = 4;
            
            return true;
        }

        public static AvatarCustomizationType ItemToCustomizationType(string itemID)
        {
            // Worked examples: "upper_x" gives Tops, "avatar_x_outro" gives AnimVictory,
            // "avatar_x" gives Face, "phrase_victory_x" gives CatchphraseVictory, and an unknown
            // prefix gives None.
            string[] tokens = itemID.Split('_');
            switch (tokens[0])
            {
                case CUSTOMIZE_OPTION_BODY:
                    // Every token, the first included, is checked, and intro is tested before
                    // outro within each token, so the earliest matching token decides. An avatar
                    // id with neither is the face.
                    for (int i = 0; i < tokens.Length; ++i)
                    {
                        if (tokens[i] == CUSTOMIZE_OPTION_ANIM_INTRO)
                            return AvatarCustomizationType.AnimIntro;
                        if (tokens[i] == CUSTOMIZE_OPTION_ANIM_VICTORY)
                            return AvatarCustomizationType.AnimVictory;
                    }
                    return AvatarCustomizationType.Face;
                case CUSTOMIZE_OPTION_EYE_COLOR:
                    return AvatarCustomizationType.Eyes;
                case CUSTOMIZE_OPTION_HAIR:
                    return AvatarCustomizationType.Hair;
                case CUSTOMIZE_OPTION_HAT:
                    return AvatarCustomizationType.Hats;
                case CUSTOMIZE_OPTION_UPPER:
                    return AvatarCustomizationType.Tops;
                case CUSTOMIZE_OPTION_LOWER:
                    return AvatarCustomizationType.Bottoms;
                case CUSTOMIZE_OPTION_SHOES:
                    return AvatarCustomizationType.Shoes;
                case CUSTOMIZE_OPTION_PHRASE:
                    // Phrase ids need a second token naming intro or victory; any other second
                    // token falls through to None.
                    if (tokens[1] == CUSTOMIZE_OPTION_PHRASE_INTRO)
                        return AvatarCustomizationType.CatchphraseIntro;
                    if (tokens[1] == CUSTOMIZE_OPTION_PHRASE_VICTORY)
                        return AvatarCustomizationType.CatchphraseVictory;
                    break;
                case CUSTOMIZE_OPTION_GLASSES:
                    return AvatarCustomizationType.Glasses;
            }

            return AvatarCustomizationType.None;
        }

        public static AvatarLookType ItemToAvatarLookType(string item)
        {
            // The look is read from the second token, so "avatar_m_x" gives Male and an id without
            // an underscore gives None.
            string[] tokens = item.Split('_');

            if (tokens.Length < 2)
                return AvatarLookType.None;

            switch (tokens[1])
            {
                case "f":
                    return AvatarLookType.Female;
                case "m":
                    return AvatarLookType.Male;
                default:
                    return AvatarLookType.None;
            }
        }

        public static bool TryConstructDefaultOutfit(
            AvatarLookType lookType,
            Compendium compendium,
            IConfigLoader configLoader,
            out Outfit outfit)
        {
            // outfit is always assigned, so on a false return the caller gets an empty Outfit with
            // no id.
            outfit = new Outfit();
            if (compendium == null)
            {
                return false;
            }

            if (lookType == AvatarLookType.None)
            {
                // Next(0, 2) returns 0 or 1, so a None look is replaced by Female or Male with
                // even odds.
                lookType = new Random().Next(0, 2) == 0 ? AvatarLookType.Female : AvatarLookType.Male;
            }

            bool failedToRetrieveDefaultAvatarDoc = false;

            // The error callback only sets a flag, and the flag is read after GetCachedValue
            // returns, so only an error reported before then blocks the config.
            Dictionary<AvatarLookType, Dictionary<AvatarCustomizationType, string>> dict = configLoader.GetCachedValue<Dictionary<AvatarLookType, Dictionary<AvatarCustomizationType, string>>>(
                DEFAULT_OUTFIT_CONFIG_NAME,
                DEFAULT_OUTFIT_CONFIG_KEY,
                errorResponse =>
                {
                    failedToRetrieveDefaultAvatarDoc = true;
                }
            );

            // A reported error, a null result or a config without an entry for this look all lead
            // to false.
            if (!failedToRetrieveDefaultAvatarDoc
                && dict != null
                && dict.TryGetValue(lookType, out Dictionary<AvatarCustomizationType, string> defaultOutfitDict))
            {
                //config loaded, now confirm that compendium knows about everything it's referencing
                foreach (KeyValuePair<AvatarCustomizationType, string> kvp in defaultOutfitDict)
                {
                    // Every value must resolve to a compendium guid; one unknown item makes the
                    // whole default outfit fail. The guid itself is not used.
                    if (!compendium.TryGetGuid(kvp.Value, out string guid))
                    {
                        return false;
                    }
                }

                outfit.look = lookType;
                // The config's dictionary is assigned without copying, so changing this outfit's
                // slots changes the dictionary GetCachedValue returned; use DeepClone before
                // editing.
                outfit.customizations = defaultOutfitDict;
                outfit.id = DEFAULT_ID;
                return true;
            }

            return false;
        }

        public override string ToString()
        {
            // Produces the id and look, followed by one "Slot:value" line per slot in dictionary
            // order.
            StringBuilder custString = new StringBuilder();

            foreach (KeyValuePair<AvatarCustomizationType,string> kvp in customizations)
            {
                custString.AppendLine($"{kvp.Key}:{kvp.Value}");
            }

            return $"id: {id} look: {look} \n{custString}";
        }
    }
}
