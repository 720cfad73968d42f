/*
 * COM-visible, read-only indexed collection of agencies. Its members have no DispId, so COM
 * interop assigns their dispatch numbers.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("C784C33B-8D28-4602-8DF1-04BF779625E4")]
    public interface IAgencies
    {
        int Count { get; }
        IAgency this[int index] { get; }
    }
}
