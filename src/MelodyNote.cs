/*
 * Renders the melody-note picker as a table of thirteen image rows: row 0 is a caption and rows 1
 * to 12 each show one tone. Each tone row is composed from three picture files under Images,
 * chosen by the tone number and the shared Framework.gKeySignature. The tone's letter and number
 * text are drawn beside them. The lookup tables below use the key signature as their first index
 * and have twelve columns, so gKeySignature must lie between 0 and 11.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Tool;

namespace Chords
{
    class MelodyNote
    {
        /// <summary>
        /// Keyboard pictures, one per pitch class starting at C; GetImageKeyboard picks one by
        /// adding the key signature to the tone and wrapping at 12.
        /// </summary>
        static string[] KeyboardImage ={ "Note-C.png",  
                     "Note-Db.png", 
                     "Note-D.png",  
                     "Note-Eb.png", 
                     "Note-E.png",  
                     "Note-F.png",  
                     "Note-Gb.png", 
                     "Note-G.png",  
                     "Note-Ab.png", 
                     "Note-A.png",  
                     "Note-Bb.png", 
                     "Note-B.png"  };

        /// <summary>
        /// Note spellings. The row is the key signature and the column is the tone counted from
        /// that row's first note, so each row starts one semitone above the previous row.
        /// GetNoteName reads the column directly, so it expects 0 to 11.
        /// </summary>
        static string[,] NoteNames ={ { "C",  "Db",  "D",  "Eb",  "E",  "F",  "Gb",  "G",  "Ab",  "A",  "Bb",  "B" }, 
                            { "Db", "D",   "Eb", "E",   "F",  "Gb", "G",   "Ab", "A",   "Bb", "B",   "C" },
                            { "D",  "D#",  "E",  "F",   "F#", "G",  "G#",  "A",  "A#",  "B",  "C",   "C#" },
                            { "Eb", "E",   "F",  "Gb",  "G",  "Ab", "A",   "Bb", "B",   "C",  "Db",  "D" },
                            { "E",  "F",   "F#", "G",   "G#", "A",  "A#",  "B",  "C",   "C#", "D",   "D#" },
                            { "F",  "Gb",  "G",  "Ab",  "A",  "Bb", "B",   "C",  "Db",  "D",  "Eb",  "E" },
                            { "Gb", "G",   "Ab", "A",   "Bb", "B",  "C",   "Db", "D",   "Eb", "E",   "F" },
                            { "G",  "G#",  "A",  "A#",  "B",  "C",  "C#",  "D",  "D#",  "E",  "F",   "F#" },
                            { "Ab", "A",   "Bb", "B",   "C",  "Db", "D",   "Eb", "E",   "F",  "Gb",  "G" },
                            { "A",  "A#",  "B",  "C",   "C#", "D",  "D#",  "E",  "F",   "F#", "G",   "G#" },
                            { "Bb", "B",   "C",  "Db",  "D",  "Eb", "E",   "F",  "Gb",  "G",  "Ab",  "A" },
                            { "B",  "C",   "C#", "D",   "D#", "E",  "F",   "F#", "G",   "G#", "A",   "A#" }};

        /// <summary>
        /// Staff-note picture names, indexed like NoteNames, but GetImage reads them with number -
        /// 1, so tone 1 maps to column 0.
        /// </summary>
        static string[,] StaffNoteImage = { {"SN-C.png", "SN-DF.png", "SN-D.png", "SN-EF.png", "SN-E.png", "SN-F.png", "SN-GF.png", "SN-G.png", "SN-AF.png", "SN-A.png", "SN-BF.png", "SN-B.png"}, 
                    {"SN-D.png", "SN-DN.png", "SN-E.png", "SN-EN.png", "SN-F.png", "SN-G.png", "SN-GN.png", "SN-A.png", "SN-AN.png", "SN-B.png", "SN-BN.png", "SN-C.png"},
                    {"SN-D.png", "SN-DS.png", "SN-E.png", "SN-FN.png", "SN-F.png", "SN-G.png", "SN-GS.png", "SN-A.png", "SN-AS.png", "SN-B.png", "SN-C.png", "SN-CS.png"},
                    {"SN-E.png", "SN-EN.png", "SN-F.png", "SN-GF.png", "SN-G.png", "SN-A.png", "SN-AN.png", "SN-BF.png", "SN-BN.png", "SN-C.png", "SN-DF.png", "SN-D.png"},
                    {"SN-E.png", "SN-FN.png", "SN-F.png", "SN-GN.png", "SN-G.png", "SN-A.png", "SN-AS.png", "SN-B.png", "SN-CN.png", "SN-C.png", "SN-DN.png", "SN-D.png"},
                    {"SN-F.png", "SN-GF.png", "SN-G.png", "SN-AF.png", "SN-A.png", "SN-B.png", "SN-BN.png", "SN-C.png", "SN-DF.png", "SN-D.png", "SN-EF.png", "SN-E.png"},
                    {"SN-G.png", "SN-GN.png", "SN-A.png", "SN-AN.png", "SN-B.png", "SN-BN.png", "SN-CN.png", "SN-D.png", "SN-DN.png", "SN-E.png", "SN-EN.png", "SN-F.png"},
                    {"SN-G.png", "SN-GS.png", "SN-A.png", "SN-AS.png", "SN-B.png", "SN-C.png", "SN-CS.png", "SN-D.png", "SN-DS.png", "SN-E.png", "SN-FN.png", "SN-F.png"},
                    {"SN-A.png", "SN-AN.png", "SN-B.png", "SN-BN.png", "SN-C.png", "SN-D.png", "SN-DN.png", "SN-E.png", "SN-EN.png", "SN-F.png", "SN-G.png", "SN-GN.png"},
                    {"SN-A.png", "SN-AS.png", "SN-B.png", "SN-CN.png", "SN-C.png", "SN-D.png", "SN-DS.png", "SN-E.png", "SN-FN.png", "SN-F.png", "SN-GN.png", "SN-G.png"},
                    {"SN-B.png", "SN-BN.png", "SN-C.png", "SN-DF.png", "SN-D.png", "SN-E.png", "SN-EN.png", "SN-F.png", "SN-GF.png", "SN-G.png", "SN-AF.png", "SN-A.png"},
                    {"SN-B.png", "SN-CN.png", "SN-C.png", "SN-DN.png", "SN-D.png", "SN-E.png", "SN-FN.png", "SN-F.png", "SN-GN.png", "SN-G.png", "SN-AN.png", "SN-A.png"}};


        /// <summary>
        /// Draws one 560 by 145 pixel row picture; the caller owns the returned bitmap. Index 0
        /// yields only the caption. Any other index lays out, left to right, the key signature
        /// shifted down 21 pixels, the staff note, a 10 pixel gap and the keyboard, then writes the
        /// tone letter and number at x 400.
        /// </summary>
        public static Image GetImageForRow(int index)
        {
            Font font = new Font("Arial", 32);
            SolidBrush brush = new SolidBrush(Color.Black);

            Bitmap image = new Bitmap(560, 145);

            // An exception from loading or drawing is swallowed, and the bitmap is returned with
            // whatever was drawn before it, possibly blank.
            try
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    if (index == 0)
                    {
                        g.DrawString("All Melody Notes", font, brush, 130, 50);
                    }
                    else
                    {
                        Image imageKeySignature = GetImageKeySignature(Framework.gKeySignature);
                        Image imageNote = GetImage(index);
                        Image imageKeyboard = GetImageKeyboard(index);

                        // Each picture's x position is the sum of the widths before it, so a wider
                        // key signature pushes the note and keyboard right.
                        g.DrawImage(imageKeySignature,
                            new Rectangle(0, 21, imageKeySignature.Width, imageKeySignature.Height));
                        g.DrawImage(imageNote,
                            new Rectangle(imageKeySignature.Width, 0, imageNote.Width, imageNote.Height));
                        g.DrawImage(imageKeyboard,
                            new Rectangle(imageKeySignature.Width + imageNote.Width + 10, 0, imageKeyboard.Width, imageKeyboard.Height));
                        // The loaded pictures are only needed for drawing, so they are disposed
                        // once drawn into the bitmap.
                        imageKeySignature.Dispose();
                        imageNote.Dispose();
                        imageKeyboard.Dispose();

                        g.DrawString(Framework.ToneToNoteLetter(index), font, brush, 400, 0);
                        g.DrawString(Framework.ToneToNoteNumber(index), font, brush, 400, 50);
                    }
                }
            }
            catch
            {
            }

            // These are released after the try block, so they are disposed whether or not drawing
            // failed.
            brush.Dispose();
            font.Dispose();

            return image;
        }

        /// <summary>
        /// Loads the staff-note picture for a tone from 1 to 12 in the current key; for example,
        /// key 0 and tone 2 read column 1, SN-DF.png.
        /// </summary>
        public static Image GetImage(int number)
        {
            string imagename = StaffNoteImage[Framework.gKeySignature, number - 1];

            Image image = Image.FromFile(Application.StartupPath + @"/Images/" + imagename);

            return image;
        }

        public static Image GetImageKeySignature(int number)
        {
            string imagename = Framework.KeySignatureImages[number];

            Image image = Image.FromFile(Application.StartupPath + @"/Images/" + imagename);

            return image;
        }

        /// <summary>
        /// Loads the keyboard picture for a tone shifted by the key signature. Tone 1 in key 0
        /// gives (1 + 0 - 1) % 12 = 0, Note-C.png, and tone 12 in key 11 gives 22 % 12 = 10,
        /// Note-Bb.png.
        /// </summary>
        public static Image GetImageKeyboard(int number)
        {
            string imagename = KeyboardImage[(number + Framework.gKeySignature - 1) % 12];
            
            Image image = Image.FromFile(Application.StartupPath + @"/Images/" + imagename);

            return image;
        }

        /// <summary>
        /// Returns a tone's spelling in the current key, with number as a zero-based column; for
        /// example, key 2 and number 1 give D#.
        /// </summary>
        public static string GetNoteName(int number)
        {
            string noteName = NoteNames[Framework.gKeySignature, number];

            return noteName;
        }

        /// <summary>
        /// Row 0 is the caption and rows 1 to 12 are the tones, so a row's position equals the tone
        /// number passed to GetImageForRow.
        /// </summary>
        public static DataTable GetTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("MelodyNote", typeof(Image));

            DisplayImages.DestroyAll(DisplayImages.ImageTypes.MelodyTone);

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
        }
    }
}
