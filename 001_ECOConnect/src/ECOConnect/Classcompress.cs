/*
 * Turns text into gzipped Base64 and back. Compress encodes the string as UTF-16, gzips it and
 * returns Base64. ClassDecompress undoes those steps in reverse, so its input must be Base64 of
 * gzipped UTF-16 text, such as Compress returns.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ECOConnect
{
    public class Classcompress
    {

        public static string Compress(string s)
        {
            var bytes = Encoding.Unicode.GetBytes(s);
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The GZip stream is closed before mso.ToArray so its last block and trailer are
                // flushed into mso; reading earlier would give truncated output.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                }

                return Convert.ToBase64String(mso.ToArray());
            }
        }

        public static string ClassDecompress(string s)
        {
            var bytes = Convert.FromBase64String(s);
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }

                return Encoding.Unicode.GetString(mso.ToArray());
            }
        }
    }
}
