/*
 * Builds the bass-note grid: GetTable fills a one-column DataTable with thirteen images, a header
 * row followed by one row per semitone of the current key. GetImageForRow builds each row image
 * from a key signature picture, a staff-note picture and a keyboard picture, all loaded from the
 * Images folder under the startup path, then adds the note letter and number as text. The pictures
 * are chosen by Framework.gKeySignature together with the semitone number. The static tables are
 * twelve rows by twelve columns, so gKeySignature must stay within 0..11.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Data;

namespace Chords
{
    class BassNote
    {
        /// <summary>
        /// Keyboard pictures in chromatic order from C at index 0 to B at index 11;
        /// GetImageKeyboard picks one by adding the semitone offset to the current key and wrapping
        /// at 12.
        /// </summary>
        private static string[] KeyboardImage = new string[] {"Note-C.png", "Note-Db.png", 
            "Note-D.png", "Note-Eb.png", "Note-E.png", "Note-F.png", "Note-Gb.png", 
            "Note-G.png", "Note-Ab.png", "Note-A.png", "Note-Bb.png", "Note-B.png"};

        /// <summary>
        /// Rows are key signatures and columns are semitone offsets from that key's root, so column
        /// 0 of each row is the key itself; for example, row 2, column 1 gives D#.
        /// </summary>
        private static string[,] NoteNames = new string[,] {

            {"C",  "Db", "D", "Eb", "E", "F", "Gb", "G", "Ab", "A", "Bb", "B"},
            {"Db", "D",  "Eb", "E",  "F", "Gb", "G", "Ab", "A", "Bb", "B", "C"},
            {"D", "D#",   "E", "F", "F#",  "G", "G#", "A", "A#", "B", "C", "C#"},
            {"Eb", "E", "F",  "Gb", "G", "Ab",  "A", "Bb", "B", "C", "Db", "D"},
            {"E", "F", "F#", "G", "G#", "A",  "A#", "B", "C", "C#", "D", "D#"},
            {"F", "Gb", "G", "Ab", "A", "Bb",   "B", "C", "Db", "D", "Eb", "E"},
            {"Gb", "G", "Ab", "A", "Bb", "B",  "C", "Db", "D", "Eb", "E", "F"},
            {"G", "G#", "A", "A#", "B", "C",  "C#", "D", "D#", "E", "F", "F#"},
            {"Ab", "A", "Bb", "B", "C", "Db",   "D", "Eb", "E", "F", "Gb", "G"},
            {"A", "A#", "B", "C", "C#", "D",  "D#", "E", "F", "F#", "G", "G#"},
            {"Bb", "B", "C", "Db", "D", "Eb",  "E", "F", "Gb", "G", "Ab", "A"},
            {"B", "C", "C#", "D", "D#", "E",  "F", "F#", "G", "G#", "A", "A#"}

            };

        /// <summary>
        /// Staff-note picture names laid out like NoteNames, with one row per key signature and one
        /// column per semitone above the root; GetImage reads column number - 1.
        /// </summary>
        private static string[,] StaffNoteImage = new string[,] 
        {
            {"SN-C.png", "SN-DF.png", "SN-D.png", "SN-EF.png", "SN-E.png", "SN-F.png", 
                 "SN-GF.png", "SN-G.png", "SN-AF.png", "SN-A.png", "SN-BF.png", "SN-B.png"},
            {"SN-D.png", "SN-DN.png", "SN-E.png", "SN-EN.png", "SN-F.png", "SN-G.png", 
                "SN-GN.png", "SN-A.png", "SN-AN.png", "SN-B.png", "SN-BN.png", "SN-C.png"},
            {"SN-D.png", "SN-DS.png", "SN-E.png", "SN-FN.png", "SN-F.png", "SN-G.png", 
                "SN-GS.png", "SN-A.png", "SN-AS.png", "SN-B.png", "SN-C.png", "SN-CS.png"},
            {"SN-E.png", "SN-EN.png", "SN-F.png", "SN-GF.png", "SN-G.png", "SN-A.png", 
                 "SN-AN.png", "SN-BF.png", "SN-BN.png", "SN-C.png", "SN-DF.png", "SN-D.png"},
            {"SN-E.png", "SN-FN.png", "SN-F.png", "SN-GN.png", "SN-G.png", "SN-A.png", 
                 "SN-AS.png", "SN-B.png", "SN-CN.png", "SN-C.png", "SN-DN.png", "SN-D.png"},
            {"SN-F.png", "SN-GF.png", "SN-G.png", "SN-AF.png", "SN-A.png", "SN-B.png",
                 "SN-BN.png", "SN-C.png", "SN-DF.png", "SN-D.png", "SN-EF.png", "SN-E.png"},
            {"SN-G.png", "SN-GN.png", "SN-A.png", "SN-AN.png", "SN-B.png", "SN-BN.png", 
                 "SN-CN.png", "SN-D.png", "SN-DN.png", "SN-E.png", "SN-EN.png", "SN-F.png"},
            {"SN-G.png", "SN-GS.png", "SN-A.png", "SN-AS.png", "SN-B.png", "SN-C.png", 
                 "SN-CS.png", "SN-D.png", "SN-DS.png", "SN-E.png", "SN-FN.png", "SN-F.png"},
            {"SN-A.png", "SN-AN.png", "SN-B.png", "SN-BN.png", "SN-C.png", "SN-D.png", 
                 "SN-DN.png", "SN-E.png", "SN-EN.png", "SN-F.png", "SN-G.png", "SN-GN.png"},
            {"SN-A.png", "SN-AS.png", "SN-B.png", "SN-CN.png", "SN-C.png", "SN-D.png", 
                 "SN-DS.png", "SN-E.png", "SN-FN.png", "SN-F.png", "SN-GN.png", "SN-G.png"},
            {"SN-B.png", "SN-BN.png", "SN-C.png", "SN-DF.png", "SN-D.png", "SN-E.png", 
                 "SN-EN.png", "SN-F.png", "SN-GF.png", "SN-G.png", "SN-AF.png", "SN-A.png"},
            {"SN-B.png", "SN-CN.png", "SN-C.png", "SN-DN.png", "SN-D.png", "SN-E.png", 
                 "SN-FN.png", "SN-F.png", "SN-GN.png", "SN-G.png", "SN-AN.png", "SN-A.png"}
        };
            
        /// <summary>
        /// Renders one 560x145 grid cell; index 0 is the header text and 1 to 12 are semitones
        /// above the key root. The returned bitmap belongs to the caller, while the font and brush
        /// are released here.
        /// </summary>
        public static Image GetImageForRow(int index)
        {
            Font noteFont = new Font("Arial", 32);
            SolidBrush noteBrush = new SolidBrush(Color.Black);

            Bitmap canvas = new Bitmap(560, 145);

            // Any exception, such as a missing image file, is swallowed, so the caller still gets
            // the canvas with whatever was drawn before the failure.
            try
            {
                using (Graphics g = Graphics.FromImage(canvas)) 
                 {
                     if (index == 0)
                     {
                         g.DrawString("All Bass Notes", noteFont, noteBrush, 130, 50);
                     }
                     else
                     {
                         Image image = GetImageKeySignature(Framework.gKeySignature);
                         Image note = GetImage(index);
                         Image keyboard = GetImageKeyboard(index);

                         g.DrawImage(image, new Rectangle(0, 21, image.Width, image.Height));

                         // Pictures are laid out left to right: the staff note starts where the
                         // key signature ends, and the keyboard follows after a 10-pixel gap.
                         g.DrawImage(note, new Rectangle(image.Width, 0, note.Width, note.Height));

                         g.DrawImage(keyboard, new Rectangle(image.Width + note.Width + 10, 0, keyboard.Width, keyboard.Height));

                         // The source pictures are released once drawn, because Image.FromFile
                         // keeps their files open until they are disposed.
                         image.Dispose();
                         note.Dispose();
                         keyboard.Dispose();

                         g.DrawString(Framework.ToneToNoteLetter(index), noteFont, noteBrush, 
                             400, 0);
                     
                         g.DrawString(Framework.ToneToNoteNumber(index), noteFont, noteBrush, 
                             400, 50);
                     }

                }
            }

            catch 
            {
            }


            noteBrush.Dispose();
            noteFont.Dispose();

            return canvas;

        }   // END  public static Image GetImageForRow(int index) 

        public static Image GetImage(int number)
        {
            string filename;
            Image image;

            // The number is 1-based: number 1 reads column 0, the key root, and 0 or 13 would fall
            // outside the array and throw.
            filename = StaffNoteImage[Framework.gKeySignature, number - 1];

            image = Image.FromFile(Application.StartupPath + "/Images/" + filename);

            return image;
        }

        public static Image GetImageKeySignature(int number)
        {
            string filename;
            Image image;

            filename = Framework.KeySignatureImages[number];

            image = Image.FromFile(Application.StartupPath + "/Images/" + filename);

            return image;

        }   // END public static Image GetImageKeySignature(int number) 

        public static Image GetImageKeyboard(int number)
        {
            string filename;
            Image image;

            // Shifts the offset by the key's root and wraps at 12; with key 11 and number 3, (3 +
            // 11 - 1) % 12 = 1, which selects Note-Db.png.
            filename = KeyboardImage[(number + Framework.gKeySignature - 1) % 12];

            image = Image.FromFile(Application.StartupPath + "/Images/" + filename);

            return image;
        }

        public static string GetNoteName(int number)
        {
            string noteName;

            // Unlike GetImage, the column here is the number itself, so 0 returns the key root and
            // valid values run from 0 to 11.
            noteName = NoteNames[Framework.gKeySignature, number];

            return noteName;
        }


        public static DataTable GetTable()
        {
            DataTable table;

            table = new DataTable();

            table.Columns.Add("BassNote", typeof(Image));

            DisplayImages.DestroyAll(DisplayImages.ImageTypes.BassTone);

            // Thirteen rows are added: row 0 is the header cell and rows 1 to 12 cover each
            // semitone of the current key, in order.
            table.Rows.Add(GetImageForRow(0));
            table.Rows.Add(GetImageForRow(1));
            table.Rows.Add(GetImageForRow(2));
            table.Rows.Add(GetImageForRow(3));
            table.Rows.Add(GetImageForRow(4));
            table.Rows.Add(GetImageForRow(5));
            table.Rows.Add(GetImageForRow(6));
            table.Rows.Add(GetImageForRow(7));
            table.Rows.Add(GetImageForRow(8));
            table.Rows.Add(GetImageForRow(9));
            table.Rows.Add(GetImageForRow(10));
            table.Rows.Add(GetImageForRow(11));
            table.Rows.Add(GetImageForRow(12));

            return table;

        }   // END public static DataTable GetTable()

    }   // END class BassNote
}   // END namespace Chords
