// Stand-in for DevDefined.OAuth (its one type the callers use, DevDefined.OAuth.Storage.Basic.AccessToken),
// written from its callers in 002_CyveviaUtilsForetagsplatsenCommu. Not the published library.
namespace DevDefined.OAuth.Storage.Basic
{
    /// <summary>
    /// An OAuth access token: the token and the secret that goes with it.
    /// </summary>
    public class AccessToken
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }
}
