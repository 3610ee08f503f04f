/*
 * Runs the launcher form on an STA thread with visual styles, handing it the command-line
 * arguments so that a path given there becomes the project.
 */
using System;
using System.Windows.Forms;

namespace eaLauncher
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FLauncher(args));
        }
    }
}
