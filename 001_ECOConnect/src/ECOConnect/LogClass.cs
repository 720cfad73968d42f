/*
 * Appends timestamped lines to a log file whose path comes from FormMain's Vars: output directory,
 * user name and Pn. A four-line header is written only when the file does not exist yet. Each call
 * opens, writes and closes the file.
 */
using System;
using System.IO;

namespace ECOConnect
{
    public class LogClass
    {
        private readonly FormMain _formMain;

        public LogClass(FormMain formMain)
        {
            _formMain = formMain;
        }

        public void Logger(string lines)
        {
            var logfirstline = false;
            // The path is built by plain concatenation, so OutputDirectory must already end with a
            // directory separator.
            if (!File.Exists(_formMain.Vars.OutputDirectory + _formMain.Vars.UserName + "_" + _formMain.Vars.Pn + ".log"))
            {
                logfirstline = true;
            }
            var logfile = new StreamWriter(_formMain.Vars.OutputDirectory + _formMain.Vars.UserName + "_" + _formMain.Vars.Pn + ".log", true);
            if (logfirstline)
            {
                logfile.WriteLine("------------------------------------------------");
                logfile.WriteLine(" " + _formMain.Vars.Pn + " connector Log");
                logfile.WriteLine(" Working directory : {0}", _formMain.Vars.OutputDirectory);
                logfile.WriteLine("------------------------------------------------");
            }
            // Each entry shows ImportRunNumber in brackets, then the local time, then the text.
            logfile.WriteLine("({0})  {1} - {2}", _formMain.Vars.ImportRunNumber, DateTime.Now, lines);
            logfile.Close();
        }
    }
}
