/*
 * Console example that signs in with the given user and password and imports a SIE file with
 * currency and chart-of-accounts settings. It then lists the user's agencies and companies and
 * uploads a document to the company listed last. Each step's result is printed. The exit code is 2
 * for wrong arguments, 1 for a refused sign-in or failed upload, and 0 for success.
 */
using System;
using System.IO;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses;
using Cyvevia.Utils.Foretagsplatsen.Communication.Source.CoClasses.Entities;

namespace Cyvevia.Utils.Foretagsplatsen.Communication.Example
{
    /// <summary>
    /// Does the host program's part: signs in, imports a SIE file and uploads a document to the
    /// imported company. Arguments: user password sieFile documentFile.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("usage: Example user password sieFile documentFile");
                return (2);
            }
            var communicator = new CommunicatorClass();
            Console.WriteLine("SetLanguage: " + communicator.SetLanguage("SE"));
            // InitNew returns null when sign-in is refused.
            var token = communicator.InitNew(args[0], args[1]);
            Console.WriteLine("InitNew: " + (token ?? "refused"));
            if (token == null)
            {
                return (1);
            }
            // An empty agency id is used here. Import errors are printed with their line numbers
            // but do not stop the run.
            var result = communicator.SieImport("", new ImportDataClass() { Currency = "SEK", ChartOfAccountsId = "BAS" }, args[2]);
            Console.WriteLine("SieImport: success " + result.Success);
            foreach (var error in result.Errors)
            {
                Console.WriteLine("  line " + error.LineNo + ": " + error.Explanation);
            }
            string code = null;
            var agencies = communicator.GetAgencies();
            for (var i = 0; i < agencies.Count; i++)
            {
                Console.WriteLine("Agency: " + agencies[i].Id + " " + agencies[i].Name);
                for (var j = 0; j < agencies[i].Count; j++)
                {
                    // Overwritten for each company, so the upload goes to the last company listed;
                    // with no companies it stays null.
                    code = agencies[i][j].BusinessIdentityCode;
                    Console.WriteLine("  Company: " + code + " " + agencies[i][j].Name);
                }
            }
            // True lets an existing file of that name be replaced, and an empty message means
            // success.
            var message = communicator.UploadDocumentPath("", code, "/" + Path.GetFileName(args[3]), args[3], true);
            Console.WriteLine("UploadDocumentPath: " + (message == "" ? "ok" : message));
            return (message == "" ? 0 : 1);
        }
    }
}
