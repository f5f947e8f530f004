/*
 * Builds the grid data for the matching-chord list. It clears the current selection and the images
 * registered as MatchingChords, then draws one image per entry of Framework.MatchingChordsList and
 * registers each new image. It returns a table of image and chord number.
 */
using System.Collections.Generic;
using System.Data;
using Tool;
using System.Windows.Forms;
using System.Drawing;

namespace Chords
{
    class MatchingChords
    {
        public static Framework.Chords CurrentChord = null;

        public static DataTable GetTable()
        {
            CurrentChord = null;

            DisplayImages.DestroyAll(DisplayImages.ImageTypes.MatchingChords);
            DataTable table = new DataTable();

            table.Columns.Add("Chord", typeof(Image));
            table.Columns.Add("Number", typeof(string));

            Cursor.Current = Cursors.WaitCursor;

            // Rows follow the dictionary's enumeration order, and only the values are used.
            foreach (KeyValuePair<string, Framework.Chords> pair in Framework.MatchingChordsList)
            {
                Framework.Chords chord = pair.Value;
                Image image = Framework.DrawMatchingChordImage(chord.chordNumber);
                table.Rows.Add(image, chord.chordNumber);
                DisplayImages.Add(DisplayImages.ImageTypes.MatchingChords, image);
            }

            Cursor.Current = Cursors.Default;

            return table;
        }
    }
}
