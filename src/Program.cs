using System;
using System.Windows.Forms;

namespace Jalberia.Hippocrates.LiveUpdate
{
    static class Program
    {
        /// <summary>
        /// The update package: the first command-line argument, or the one chosen in step 1.
        /// </summary>
        public static string ZIP_File = String.Empty;

        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
                ZIP_File = args[0];
            Application.Run(new LiveUpdateForm());
        }
    }
}
