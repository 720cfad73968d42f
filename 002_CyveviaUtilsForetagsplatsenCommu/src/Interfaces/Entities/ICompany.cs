/*
 * COM-visible company record with an Id, a name and a business identity code. All three are
 * settable strings without fixed dispatch IDs.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("A0FA4D12-CAF9-4519-A705-2436DFE87434")]
    public interface ICompany
    {
        string Id { get; set; }
        string BusinessIdentityCode { get; set; }
        string Name { get; set; }
    }
}
