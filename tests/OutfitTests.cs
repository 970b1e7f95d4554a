/*
 * Tests Outfit conversion to and from CollectionData, together with the related avatar text and
 * colour formats. FullOutfit fills every customisation slot. Stored builds raw collection data so
 * that FromData can be fed the current format, older metadata versions and malformed input. Other
 * facts cover the id-to-slot and id-to-look mapping, the default outfit built from a config
 * document plus a compendium, the colon-separated AvatarOutfit text, and the dash-separated hair,
 * frame and colour strings.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using RainierClientSDK;
using RainierCompendium;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.DataTypes;
using SharedSDKUtils;
using Xunit;

namespace SharedLogicUtils.Tests
{
    public class OutfitTests
    {
        /// <summary>
        /// Every customisation slot is set. Hats uses ITEM_NONE, so the round trip must keep an
        /// empty slot.
        /// </summary>
        private static Outfit FullOutfit() => new Outfit
        {
            id = "outfit-1",
            look = AvatarLookType.Female,
            customizations = new Dictionary<AvatarCustomizationType, string>
            {
                { AvatarCustomizationType.Face, "avatar_f_face1" },
                { AvatarCustomizationType.Eyes, "eyes_f_1" },
                { AvatarCustomizationType.Hair, "hair_f_1" },
                { AvatarCustomizationType.Hats, Outfit.ITEM_NONE },
                { AvatarCustomizationType.Glasses, "glasses_f_1" },
                { AvatarCustomizationType.Tops, "upper_f_1" },
                { AvatarCustomizationType.Bottoms, "lower_f_1" },
                { AvatarCustomizationType.Shoes, "shoe_f_1" },
                { AvatarCustomizationType.AnimIntro, "avatar_intro_1" },
                { AvatarCustomizationType.AnimVictory, "avatar_outro_1" },
                { AvatarCustomizationType.CatchphraseIntro, "phrase_intro_1" },
                { AvatarCustomizationType.CatchphraseVictory, "phrase_victory_1" },
                { AvatarCustomizationType.HairColor, "0.5-0.25-0.125-hair_colors_001-003-0.919" },
                { AvatarCustomizationType.GlassesFrameColor, "0.1-0.2-0.3-1.000-0.4-0.5-0.6-1.000-0.7-0.800" },
            },
        };

        /// <summary>
        /// Each listed item is stored with a count of 1. The metadata string is passed through
        /// unchanged so that any version of it can be tested.
        /// </summary>
        private static CollectionData Stored(string metadata, params string[] items)
        {
            var data = new CollectionData { id = "outfit-1", metadata = metadata, items = new ConcurrentDictionary<string, int>() };
            foreach (var item in items)
            {
                data.items[item] = 1;
            }
            return data;
        }

        [Fact]
        public void OutfitRoundTripsThroughCollectionData()
        {
            var outfit = FullOutfit();

            var data = outfit.ToData();
            // The version set on the data is carried into collectionVersion, as the clone shows
            // below.
            data.version = 5;
            var back = (Outfit)new Outfit().FromData(data, null);
            // The clone's Hats slot is changed, and the assertion on back's Hats slot below shows
            // the two do not share their customisation map.
            var clone = Outfit.DeepClone(back);
            clone.customizations[AvatarCustomizationType.Hats] = "hat_f_1";

            Assert.Equal("outfit Female", data.name);
            Assert.Equal(7, data.items.Count);
            Assert.Equal(AvatarLookType.Female, back.look);
            Assert.Equal(outfit.customizations, back.customizations);
            Assert.Equal(Outfit.ITEM_NONE, back.customizations[AvatarCustomizationType.Hats]);
            Assert.Equal(5, clone.collectionVersion);
        }

        [Fact]
        public void OlderMetadataIsUpgraded()
        {
            // The oldest form is comma-separated metadata that starts with the tag and the look.
            // Stored items fill their slots, and a hair colour string is produced.
            var v1 = (Outfit)new Outfit().FromData(Stored("outfit,Female,10,20,30", "upper_f_1"), null);
            // Version 2 JSON stores look as a number; 0 reads as Male. Slots it lacks come back as
            // ITEM_NONE.
            var v2 = (Outfit)new Outfit().FromData(Stored("{\"tag\":\"outfit\",\"version\":2,\"look\":0}"), null);
            // A version 3 hair object becomes the dash-separated colour string: missing channels
            // become 0 and the slider gets three decimals.
            var v3 = (Outfit)new Outfit().FromData(Stored("{\"tag\":\"outfit\",\"version\":3,\"look\":1,\"hair\":{\"r\":0.5,\"id\":\"h\",\"variant\":\"v\",\"slider\":1}}"), null);

            Assert.Equal(AvatarLookType.Female, v1.look);
            Assert.Equal("upper_f_1", v1.customizations[AvatarCustomizationType.Tops]);
            Assert.Equal("0.458-0.341-0.137-hair_colors_001-003-0.919", v1.customizations[AvatarCustomizationType.HairColor]);
            Assert.Equal(AvatarLookType.Male, v2.look);
            Assert.Equal(Outfit.ITEM_NONE, v2.customizations[AvatarCustomizationType.AnimIntro]);
            Assert.Equal("0.5-0-0-h-v-1.000", v3.customizations[AvatarCustomizationType.HairColor]);
            Assert.Equal(Outfit.ITEM_NONE, v3.customizations[AvatarCustomizationType.CatchphraseVictory]);
        }

        [Fact]
        public void MalformedStoredOutfitsReportErrors()
        {
            var codes = new List<int>();

            // Each malformed input returns null and reports one error code through the callback,
            // giving the four codes asserted below in call order.
            Assert.Null(new Outfit().FromData(Stored("{\"version\":4}", "upper_f_1", "upper_f_2"), e => codes.Add(e.FirstError.code)));
            Assert.Null(new Outfit().FromData(Stored("outfit,Female"), e => codes.Add(e.FirstError.code)));
            Assert.Null(new Outfit().FromData(Stored("{not json"), e => codes.Add(e.FirstError.code)));
            Assert.Null(new Outfit().FromData(Stored("{\"version\":2,\"lens\":{\"r\":\"abc\"}}"), e => codes.Add(e.FirstError.code)));
            // The same bad input with a null callback still returns null rather than throwing.
            Assert.Null(new Outfit().FromData(Stored("{\"version\":2,\"lens\":{\"r\":\"abc\"}}"), null));

            Assert.Equal(new[] { 45098, 42025, 45099, 42025 }, codes);
        }

        [Fact]
        public void ItemIdsMapToSlotsAndLooks()
        {
            Assert.Equal(AvatarCustomizationType.AnimVictory, Outfit.ItemToCustomizationType("avatar_f_outro"));
            Assert.Equal(AvatarCustomizationType.Face, Outfit.ItemToCustomizationType("avatar_f_face1"));
            Assert.Equal(AvatarCustomizationType.CatchphraseIntro, Outfit.ItemToCustomizationType("phrase_intro_1"));
            Assert.Equal(AvatarCustomizationType.None, Outfit.ItemToCustomizationType("sleeve_1"));
            Assert.Equal(AvatarLookType.Male, Outfit.ItemToAvatarLookType("upper_m_1"));
            Assert.Equal(AvatarLookType.None, Outfit.ItemToAvatarLookType("upper"));
        }

        [Fact]
        public async Task DefaultOutfitComesFromConfigAndCompendium()
        {
            var loader = TestData.Loader();
            // The default outfit config must be fetched before TryConstructDefaultOutfit reads it.
            await loader.GetDocumentAsync(Outfit.DEFAULT_OUTFIT_CONFIG_NAME);
            var known = new Dictionary<string, string> { { "avatar_f_face1", "g1" }, { "upper_f_1", "g2" }, { "lower_f_1", "g3" }, { "eyes_f_1", "g4" } };

            // The female defaults resolve against this compendium. The male ones do not, and the
            // refused outfit is still returned, with no customisations.
            Assert.True(Outfit.TryConstructDefaultOutfit(AvatarLookType.Female, new Compendium(known), loader, out var outfit));
            Assert.False(Outfit.TryConstructDefaultOutfit(AvatarLookType.Male, new Compendium(known), loader, out var refused));

            Assert.Equal("upper_f_1", outfit.customizations[AvatarCustomizationType.Tops]);
            Assert.Equal("default", outfit.id);
            Assert.Empty(refused.customizations);
        }

        [Fact]
        public void AvatarOutfitTextRoundTrips()
        {
            var avatar = new AvatarOutfit { face = "f", eyes = "e", hair = "h", top = "t", bottom = "b", shoes = "s", pose = "p", catchphraseIntro = "ci", catchphraseVictory = "cv" };

            string text = AvatarOutfit.FromOutfit(avatar);

            // Fields are joined with colons. The unset hat field is written as "none".
            Assert.Equal("f:e:h:none:t:b:s:p:ci:cv", text);
            Assert.Equal("p", AvatarOutfit.FromString(text).pose);
            // Text with too few fields leaves face null.
            Assert.Null(AvatarOutfit.FromString("a:b").face);
        }

        [Fact]
        public void ColourStringsFormatAndParse()
        {
            var hair = HairData.FromFormattedString("0.5-0.25-0.125-hair_01-002-0.9");
            var frame = new FrameData { frameR = 0.5f, lensSlider = 1 };
            var colour = ColorData.FromRGBString("10-20-300");

            // The format is r-g-b-id-variant-slider, and the slider is written with three
            // decimals.
            Assert.Equal("0.5-0.25-0.125-hair_01-002-0.900", hair.ToFormattedString());
            // A string with too few parts leaves id null. FrameData likewise falls back to 0
            // below.
            Assert.Null(HairData.FromFormattedString("1-2").id);
            Assert.Equal(0.5f, FrameData.FromFormattedString(frame.ToFormattedString()).frameR);
            Assert.Equal(0, FrameData.FromFormattedString("1-2-3").frameR);
            // The 300 channel comes back as 0, and the missing alpha defaults to 255. Converting
            // RGBA text to RGB drops the alpha.
            Assert.Equal("10-20-0-255", colour.ToRGBAString());
            Assert.Equal("1-2-3", ColorData.FromRGBAString("1-2-3-4").ToRGBString());
        }
    }
}
