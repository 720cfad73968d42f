/*
 * Holds the process-wide ApiClient in a static property and turns an OAuth access token into a
 * single storage string and back. The two parts are concatenated when stored and split at a fixed
 * width when parsed.
 */
using Foretagsplatsen.Api2;
using DevDefined.OAuth.Storage.Basic;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Implementations.Services
{
        public static class CurrentApiClient
        {
            /// <summary>
            /// Static, so one client is shared by all callers in the process.
            /// </summary>
            public static ApiClient Client { get; set; }
        }
    public static class TokenParser
    {
        /// <summary>
        /// Joins token and secret with no separator. Parsing only recovers them when each part is
        /// exactly 36 characters long.
        /// </summary>
        public static string BuildStorageString(AccessToken token)
        {
            return token.Token + token.TokenSecret;
        }

        /// <summary>
        /// Accepts only a string of exactly 72 characters and returns null for any other length.
        /// Characters 0 to 35 become Token and characters 36 to 71 become TokenSecret. A null
        /// string throws on the Length check.
        /// </summary>
        public static AccessToken ParseStorageString(string accessTokenStorageString)
        {
            const int storageStringLength = 72;
            if (accessTokenStorageString.Length != storageStringLength)
                return null;
            const int partLength = 36;

            return new AccessToken
            {
                Token = accessTokenStorageString.Substring(0, partLength),
                TokenSecret = accessTokenStorageString.Substring(partLength, partLength)
            };
        }
    }
}
