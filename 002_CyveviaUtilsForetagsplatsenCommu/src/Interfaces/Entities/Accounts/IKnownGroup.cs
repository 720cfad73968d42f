/*
 * COM-visible contract for a known group, exposing Id and Name at fixed dispatch IDs 1 and 2.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts
{
    [ComVisible(true), Guid("e8f3a9cd-3695-46db-bae0-5ed412bd6459")]
    public interface IKnownGroup
    {
        [DispId(1)]
        string Id { get; set; }

        [DispId(2)]
        string Name { get; set; }
    }
}
