/*
 * COM-visible contract for an account interval group that carries only an Id, at dispatch ID 1.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts
{
    [ComVisible(true), Guid("a2001201-5259-40cc-a284-2d1b1697a13c")]
    public interface IAccountIntervalGroup
    {
        [DispId(1)]
        string Id { get; set; }
    }
}
