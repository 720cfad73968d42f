/*
 * COM-visible result codes with implicit values: Success is 0, AuthorizationFailed 1 and
 * UnknownError 2. Reordering the members changes what COM clients receive.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Model.Enum
{
    [ComVisible(true), Guid("6C95766D-62A8-494B-9F62-0CD57CB9F968")]
    public enum InitReuseResultEnum
    {
        Success,
        AuthorizationFailed,
        UnknownError
    }
}
