using System;
using System.Windows.Forms;

namespace Chords
{
    static class Program
    {
        /// <summary>
        /// Starts the program with its main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Framework());
        }
    }   // END class Program
}   // END namespace Chords
