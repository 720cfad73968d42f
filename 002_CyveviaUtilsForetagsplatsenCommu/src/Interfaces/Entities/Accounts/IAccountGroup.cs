/*
 * COM-visible contract for a named account group, exposing Name and Id at fixed dispatch IDs 1 and
 * 2.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts
{
    [ComVisible(true), Guid("728904f5-0aca-499f-8de7-b2f9a0697301")]
    public interface IAccountGroup
    {
        [DispId(1)]
        string Name { get; set; }

        [DispId(2)]
        string Id { get; set; }
    }
}
