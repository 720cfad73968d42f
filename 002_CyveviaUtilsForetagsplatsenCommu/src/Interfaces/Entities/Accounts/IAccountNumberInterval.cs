/*
 * COM-visible contract for a range of account numbers. Start and End are strings, so nothing here
 * makes Start come before End.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Entities.Accounts
{
    [ComVisible(true), Guid("7778e15b-5f63-4dde-aaa8-69cac7acd455")]
    public interface IAccountNumberInterval
    {
        [DispId(1)]
        string Start { get; set; }

        [DispId(2)]
        string End { get; set; }
    }
}
