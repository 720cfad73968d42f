/*
 * Exposes one shared Windows code page 1252 encoding as a static field.
 */
namespace ECOConnect
{
    public class Encodings
    {
        public static System.Text.Encoding DelphiEncoding = System.Text.Encoding.GetEncoding(1252);
    }
}
