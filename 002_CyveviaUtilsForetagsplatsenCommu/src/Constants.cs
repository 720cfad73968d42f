/*
 * Holds the API key, the secret and the base address. BaseUrl prefers the text of
 * AddressOverride.ovr in the current working directory and falls back to the static baseUrl field
 * when that file is missing or any step throws.
 */
using System;
using System.IO;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source
{
    public static class Constants
    {
        public static string baseUrl = "";
        public const string Key = "YOUR_CONSUMER_KEY";
        public const string Secret = "YOUR_CONSUMER_SECRET";
        
        private const string AddressOverrideOvr = "AddressOverride.ovr";
        public static string BaseUrl
        {
            get
            {
                try
                {
                    var currentPath = Environment.CurrentDirectory;
                    // Adds a backslash only when one is missing, so C:\App becomes
                    // C:\App\AddressOverride.ovr.
                    currentPath = (currentPath.EndsWith(@"\") ? currentPath : currentPath + @"\") + AddressOverrideOvr;
                    if (File.Exists(currentPath))
                    {
                        // The file text is returned as is, with any trailing newline kept.
                        return File.ReadAllText(currentPath);
                    }
                    return baseUrl;
                }
                catch
                {
                    return baseUrl;
                }
            }
        }
    }

}
