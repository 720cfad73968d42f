// Stand-in for the Företagsplatsen API client library (Foretagsplatsen.Api2): its exceptions, written
// from their callers in 002_CyveviaUtilsForetagsplatsenCommu. Not the published library.
using System;

namespace Foretagsplatsen.Api2.Exceptions
{
    /// <summary>
    /// An error answer from the service. TypeOfError names it: "NotFound", "Forbidden" or "Conflict".
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(string typeOfError, string message)
            : base(message)
        {
            TypeOfError = typeOfError;
        }

        public string TypeOfError { get; private set; }
    }

    /// <summary>
    /// The consumer key or secret was rejected.
    /// </summary>
    public class OAuthConsumerException : Exception
    {
        public OAuthConsumerException(string message)
            : base(message) { }
    }

    /// <summary>
    /// The user's credentials or access token were rejected.
    /// </summary>
    public class OAuthAuthorizationException : Exception
    {
        public OAuthAuthorizationException(string message)
            : base(message) { }
    }
}
