/*
 * Builds the tagged-chord grid. It clears the current selection, the last clicked tagged chord
 * number and the images registered as TaggedChords. It then adds one row of image, chord number
 * and tag text per entry of Framework.TaggedChordsList.
 */
using System.Data;
using System.Drawing;

using Tool;

namespace Chords
{
    class TaggedChords
    {
        public static Framework.Chords CurrentChord = null;

        public static DataTable GetTable()
        {
            CurrentChord = null;

            DisplayImages.DestroyAll(DisplayImages.ImageTypes.TaggedChords);
            DataTable table = new DataTable();

            table.Columns.Add("Chord", typeof(Image));
            table.Columns.Add("Number", typeof(string));
            table.Columns.Add("Tag", typeof(string));

            Framework.LastTaggedChordNumberClicked = "";

            foreach (Framework.Chords chord in Framework.TaggedChordsList)
            {
                // The picture is drawn from the chord's tag rather than its number, and is
                // registered so the next call can clear it.
                Image image = Framework.DrawTaggedChordImage(chord.tag);
                DisplayImages.Add(DisplayImages.ImageTypes.TaggedChords, image);
               
                table.Rows.Add(image, chord.chordNumber, chord.tag.ToString());
            }

            return table;
        }
    }
}
