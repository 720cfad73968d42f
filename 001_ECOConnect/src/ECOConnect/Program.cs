/*
 * Entry point: turns on visual styles and GDI text rendering before any window exists, then runs
 * FormMain until it closes.
 */
using System;
using System.Windows.Forms;

namespace ECOConnect
{
    internal static class Program
    {
        /// <summary>
        /// Starts ECOConnect's main window.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
