using System;
using System.Windows.Forms;

namespace DorroLio
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Blocks until the main window closes, so the process lives exactly as long as
            // MainStatus.
            Application.Run(new MainStatus());
        }
    }
}
