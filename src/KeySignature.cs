/*
 * Supplies the key-signature picker: GetTable lists twelve keys in chromatic order from C to B,
 * and GetImageForRow draws one key's cell from the picture in Framework.KeySignatureImages plus
 * its note letter. Both use the same 0-based key position.
 */
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

using System.Data;

namespace Chords
{
    class KeySignature
    {
        public static Image GetImageKeySignature(int number)
        {
            string filename;
            Image image;

            filename = Framework.KeySignatureImages[number];

            image = Image.FromFile(Application.StartupPath + "/Images/" +  filename);

            return image;

        }   // END public static Image GetImageKeySignature(int number) 

        /// <summary>
        /// The index is 0-based here, while the letter lookup receives index + 1. There is no
        /// try/catch, so a missing image file throws to the caller; the canvas is returned for the
        /// caller to own and dispose.
        /// </summary>
        public static Image GetImageForRow(int index)
        {
            Font noteFont = new Font("Arial", 32);
            SolidBrush noteBrush = new SolidBrush(Color.Black);

            Bitmap canvas = new Bitmap(560, 145);

             using (Graphics g = Graphics.FromImage(canvas)) 
             {
                 Image image = GetImageKeySignature(index);

                 g.DrawImage(image, new Rectangle(0, 21, image.Width, image.Height));
                 image.Dispose();

                 g.DrawString(Framework.ToneToNoteLetterRaw(index + 1), noteFont, noteBrush, 300, 40);
            }

             noteBrush.Dispose();
             noteFont.Dispose();

                return canvas;

        }   // END public static Image GetImageForRow(int index) 

        public static DataTable GetTable()
        {
            DataTable table;

            table = new DataTable();

            table.Columns.Add("Key", typeof(string));

            // Each row holds a file name as a string rather than an image, with one row per key
            // signature from C to B.
            table.Rows.Add("C.png");
            table.Rows.Add("Db.png");
            table.Rows.Add("D.png");
            table.Rows.Add("Eb.png");
            table.Rows.Add("E.png");
            table.Rows.Add("F.png");
            table.Rows.Add("Gb.png");
            table.Rows.Add("G.png");
            table.Rows.Add("Ab.png");
            table.Rows.Add("A.png");
            table.Rows.Add("Bb.png");
            table.Rows.Add("B.png");

            return table;

        }   // END public static DataTable GetTable()

    }     // END C# class KeySignature
}   // END C# namespace Chords  
