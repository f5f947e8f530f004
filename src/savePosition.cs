/*
 * Holds a desktop.ini path in the startup folder, beside form Save and Restore entry points.
 */
using System.Windows.Forms;

namespace Chords
{
    class savePosition
    {
        static string settings = Application.StartupPath + @"\desktop.ini";

        public static void Save(Form frm)
        {
        }

        public static void Restore(Form frm)
        {
        }
    }
}
