/*
 * COM-visible choice of which years a chart-of-accounts connection covers. Its explicit values 0
 * to 2 are the numbers that COM clients pass.
 */
using System.Runtime.InteropServices;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Source.Interfaces.Enum
{
    [ComVisible(true), Guid("76C7F707-EA9C-4900-BC99-ADA0C6216F13")]
    public enum ConnectChartsOfAccountsEnum
    {
        OnlyForNewYears = 0,
        LastYear = 1,
        AllYears = 2
    }
}
