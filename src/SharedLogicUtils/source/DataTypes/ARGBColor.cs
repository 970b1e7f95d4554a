/*
 * Holds a colour as four float channels in alpha, red, green, blue order. Json.NET writes and
 * reads the private fields and skips the public properties. Setting a property clamps it into 0 to
 * 1, but the constructor and deserialization store values as given. Equality compares each channel
 * within a tolerance of 0.001.
 */
using System;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.DataTypes
{
    [Serializable]
    public struct ARGBColor
    {
        /// <summary>
        /// JsonProperty lets Json.NET read and write these fields even though they are private.
        /// Values from JSON are stored as they arrive, with no clamping.
        /// </summary>
        [JsonProperty]
        private float _a;
        [JsonProperty]
        private float _r;
        [JsonProperty]
        private float _g;
        [JsonProperty]
        private float _b;

        /// <summary>
        /// Each preset builds a new value with full alpha. The constructor's first argument is
        /// alpha, not red.
        /// </summary>
        public static ARGBColor white => new ARGBColor(1, 1.0f, 1.0f, 1.0f);
        public static ARGBColor black => new ARGBColor(1, 0, 0, 0);
        public static ARGBColor red => new ARGBColor(1, 1.0f, 0, 0);
        public static ARGBColor green => new ARGBColor(1, 0, 1.0f, 0);
        public static ARGBColor blue => new ARGBColor(1, 0, 0, 1.0f);

        public ARGBColor(float a, float r, float g, float b)
        {
            _a = a;
            _r = r;
            _g = g;
            _b = b;
        }

        /// <summary>
        /// Out-of-range input is pinned rather than rejected: setting -0.2 stores 0 and setting 1.5
        /// stores 1.0. The r, g and b setters follow the same rule.
        /// </summary>
        [JsonIgnore]
        public float a
        {
            get => _a;
            set
            {
                _a = value;
                if (_a < 0)
                    _a = 0;
                else if (_a > 1.0f)
                    _a = 1.0f;
            }
        }

        [JsonIgnore]
        public float r
        {
            get => _r;
            set
            {
                _r = value;

                if (_r < 0)
                    _r = 0;
                else if (_r > 1.0f)
                    _r = 1.0f;
            }
        }

        [JsonIgnore]
        public float g
        {
            get => _g;
            set
            {
                _g = value;

                if (_g < 0)
                    _g = 0;
                else if (_g > 1.0f)
                    _g = 1.0f;
            }
        }
        
        [JsonIgnore]
        public float b
        {
            get => _b;
            set
            {
                _b = value;

                if (_b < 0)
                    _b = 0;
                else if (_b > 1.0f)
                    _b = 1.0f;
            }
        }

        /// <summary>
        /// Two colours are equal when every channel differs by less than 0.001, so 0.5 and 0.5009
        /// match but 0.5 and 0.502 do not.
        /// </summary>
        public static bool operator ==(ARGBColor self, ARGBColor other) {
            bool aEquals = Math.Abs(self.a - other.a) < 0.001f;
            bool rEquals = Math.Abs(self.r - other.r) < 0.001f;
            bool gEquals = Math.Abs(self.g - other.g) < 0.001f;
            bool bEquals = Math.Abs(self.b - other.b) < 0.001f;
            return aEquals && rEquals && gEquals && bEquals;
        }

        /// <summary>
        /// Runs the same per-channel tolerance test and negates it, so it always gives the opposite
        /// of ==.
        /// </summary>
        public static bool operator !=(ARGBColor self, ARGBColor other) {
            bool aEquals = Math.Abs(self.a - other.a) < 0.001f;
            bool rEquals = Math.Abs(self.r - other.r) < 0.001f;
            bool gEquals = Math.Abs(self.g - other.g) < 0.001f;
            bool bEquals = Math.Abs(self.b - other.b) < 0.001f;
            return !(aEquals && rEquals && gEquals && bEquals);
        }
    }
}
