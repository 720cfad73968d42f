/*
 * COM-visible agency with a settable Name and Id. It also acts as a read-only indexed collection
 * of its companies through Count and the indexer.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities
{
    [ComVisible(true), Guid("9E94CFAD-E672-4AB5-B7BA-DD62AF4AA699")]
    public interface IAgency
    {
        string Name { get; set; }
        string Id { get; set; }
        int Count { get; }
        ICompany this[int index] { get; }
    }
}
