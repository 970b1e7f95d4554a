/*
 * Converts an avatar's ten appearance fields to and from one colon-separated string. FromString
 * splits on ':' and assigns the parts by position, while FromOutfit writes the fields back in that
 * same order, so the two methods must keep matching field orders.
 */
using System;
using System.Text;

namespace RainierClientSDK
{
    public struct AvatarOutfit
    {
        public string face;
        public string eyes;
        public string hair;
        public string hat;
        public string top;
        public string bottom;
        public string shoes;
        public string pose;
        public string catchphraseIntro;
        public string catchphraseVictory;

        public static AvatarOutfit FromString(string outfit)
        {
            // Split keeps empty entries, so "a::b" yields three parts; a field value that contains
            // ':' adds a part and makes the count miss ten.
            string[] splits = outfit.Split(':');
            if (splits.Length != 10)
            {
                Console.Error.WriteLine("Could not create outfit because string does not have 10 entries.");
                // Bad input is logged and yields a default outfit with every field null, not an
                // exception.
                return default;
            }

            return new AvatarOutfit
            {
                face = splits[0],
                eyes = splits[1],
                hair = splits[2],
                hat = splits[3],
                top = splits[4],
                bottom = splits[5],
                shoes = splits[6],
                pose = splits[7],
                catchphraseIntro = splits[8],
                catchphraseVictory = splits[9]
            };
        }

        public static string FromOutfit(AvatarOutfit outfit)
        {
            StringBuilder sb = new StringBuilder(256);
            // Null or empty fields are written as "none" so no slot is blank; FromString keeps
            // "none" as a literal string rather than turning it back into null.
            sb.Append(string.IsNullOrEmpty(outfit.face) ? "none" : outfit.face);
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.eyes) ? "none" : outfit.eyes);
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.hair) ? "none" : outfit.hair );
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.hat) ? "none" : outfit.hat);
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.top) ? "none" : outfit.top);
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.bottom) ? "none" : outfit.bottom );
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.shoes) ? "none" : outfit.shoes);
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.pose) ? "none" : outfit.pose);
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.catchphraseIntro) ? "none" : outfit.catchphraseIntro);
            sb.Append(":");
            sb.Append(string.IsNullOrEmpty(outfit.catchphraseVictory) ? "none" : outfit.catchphraseVictory);
            return sb.ToString();
        }
    }
}
