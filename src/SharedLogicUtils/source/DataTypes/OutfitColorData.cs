/*
 * Defines three colour records and their dash-separated text forms. HairData and FrameData write
 * floats, rounding the sliders to three decimals, and read them back by splitting on '-'.
 * ColorData does the same with byte channels. Parsing never throws: a wrong segment count returns
 * the all-default value, and a segment that fails to parse leaves that field at zero.
 */
using RainierCompendium;
using SharedSDKUtils;

namespace SharedLogicUtils.source.DataTypes
{
    public struct HairData
    {
        public float r;
        public float g;
        public float b;

        public string id;
        public string variant;
        public float slider;

        /// <summary>
        /// Writes six fields in the order r, g, b, id, variant, slider. For example, r=0.5, g=0.25,
        /// b=1, id "h1", variant "v" and slider 0.3333 give "0.5-0.25-1-h1-v-0.333".
        /// </summary>
        public string ToFormattedString()
        {
            return $"{r}-{g}-{b}-{id}-{variant}-{slider:0.000}";
        }

        public static HairData FromFormattedString(string hairString)
        {
            HairData data = new HairData();
            // A negative number, or an id or variant containing '-', adds segments, and the count
            // check then returns the default value.
            string[] segments = hairString.Split('-');
            if (segments.Length != 6)
                return data;
            
            // TryParse results are ignored; a failed parse sets the field to 0 and parsing
            // continues.
            float.TryParse(segments[0], out data.r);
            float.TryParse(segments[1], out data.g);
            float.TryParse(segments[2], out data.b);

            data.id = segments[3];
            data.variant = segments[4];
            float.TryParse(segments[5], out data.slider);
            
            return data;
        }
    }
    
    public struct FrameData
    {
        public float frameR;
        public float frameG;
        public float frameB;
        public float frameSlider;

        public float lensR;
        public float lensG;
        public float lensB;
        public float lensSlider;
        
        public float lensA;
        public float lensASlider;

        /// <summary>
        /// Writes ten fields: frame RGB and slider, lens RGB and slider, then lens alpha and its
        /// slider. Only the three sliders are rounded to three decimals.
        /// </summary>
        public string ToFormattedString()
        {
            return $"{frameR}-{frameG}-{frameB}-{frameSlider:0.000}" +
                   $"-{lensR}-{lensG}-{lensB}-{lensSlider:0.000}-{lensA}-{lensASlider:0.000}";
        }

        public static FrameData FromFormattedString(string frameString)
        {
            FrameData data = new FrameData();
            string[] segments = frameString.Split('-');
            if (segments.Length != 10)
                return data;
            
            float.TryParse(segments[0], out data.frameR);
            float.TryParse(segments[1], out data.frameG);
            float.TryParse(segments[2], out data.frameB);
            float.TryParse(segments[3], out data.frameSlider);

            float.TryParse(segments[4], out data.lensR);
            float.TryParse(segments[5], out data.lensG);
            float.TryParse(segments[6], out data.lensB);
            float.TryParse(segments[7], out data.lensSlider);
            float.TryParse(segments[8], out data.lensA);
            float.TryParse(segments[9], out data.lensASlider);

            return data;
        }
    }

    [System.Serializable]
    public struct ColorData
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public string ToRGBString()
        {
            return $"{r}-{g}-{b}";
        }
        
        public string ToRGBAString()
        {
            return $"{r}-{g}-{b}-{a}";
        }
        
        /// <summary>
        /// Alpha is appended as 255, so colours read from an RGB string are fully opaque.
        /// </summary>
        public static ColorData FromRGBString(string rgbString)
        {
            // A string that already has four segments becomes five here, so it yields the all-zero
            // value.
            return FromRGBAString($"{rgbString}-255");
        }

        /// <summary>
        /// Expects exactly four segments in r-g-b-a order, so "10-20-30-128" gives alpha 128. A
        /// segment outside 0 to 255 or not numeric fails to parse and becomes 0.
        /// </summary>
        public static ColorData FromRGBAString(string rgbString)
        {
            ColorData data = new ColorData();
            string[] segments = rgbString.Split('-');
            if (segments.Length != 4)
                return data;

            byte.TryParse(segments[0], out data.r);
            byte.TryParse(segments[1], out data.g);
            byte.TryParse(segments[2], out data.b);
            byte.TryParse(segments[3], out data.a);

            return data;
        }
    }
}
