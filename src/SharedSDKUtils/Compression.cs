/*
 * Converts a string to gzip-compressed UTF-8 bytes and back; ServerMessage uses it to shrink its
 * JSON payloads.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace SharedSDKUtils
{
    public static class Compression
    {
        public static byte[] Zip(string str)
        {
            using var srcMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(str));
            using var dstMemoryStream = new MemoryStream();
            // The gzip stream is disposed before ToArray so its final block and trailer reach the
            // destination; reading the destination earlier would return truncated output.
            using (var zipStream = new GZipStream(dstMemoryStream, CompressionMode.Compress))
                srcMemoryStream.CopyTo(zipStream, 4096);
            return dstMemoryStream.ToArray();
        }

        public static string Unzip(byte[] bytes)
        {
            using var srcMemoryStream = new MemoryStream(bytes);
            using var dstMemoryStream = new MemoryStream();
            using (var unZipStream = new GZipStream(srcMemoryStream, CompressionMode.Decompress))
                unZipStream.CopyTo(dstMemoryStream, 4096);
            // Decoding assumes the bytes were UTF-8 text, as Zip writes them.
            return Encoding.UTF8.GetString(dstMemoryStream.ToArray());
        }
    }
}
