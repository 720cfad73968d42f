/*
 * Groups the RootObject results of several response classes with an Accounts dictionary of
 * SaldoClass entries, so one export's data can be passed around as a single object.
 */
using System.Collections.Generic;

namespace ECOConnect
{
    public class ExportDataClass
    {
        public ECOConnectvars.ClassRegnskabsoplysninger.RootObject StamData{ get; set; }
        public ECOConnectvars.ClassSaldoitems.RootObject SaldoData { get; set; }
        public ClassSaldoItemTotal.RootObject SaldoTotalData { get; set; }
        public ClassAccountingYear.RootObject SaldoACyearData { get; set; }
        public ClassPosteringerRest.RootObject PosteringData { get; set; }

        /// <summary>
        /// Keys are plain strings, and each maps to one SaldoClass entry.
        /// </summary>
        public Dictionary<string,SaldoClass> Accounts { get; set; }
    }
}
