/*
 * Checks the picture tables for bass notes, melody notes and key signatures, treating each cell as
 * a Bitmap whose pixel is drawn when its alpha is nonzero. The note tables have 13 rows: row 0 is
 * blank at the probed point and rows 1 to 12 hold one picture per tone. Reflection reads the
 * private StaffNoteImage grid, indexed by key and tone.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Chords.Tests
{
    public class NoteTests
    {
        /// <summary>
        /// A picture drawn into a row leaves the canvas opaque where it lies.
        /// </summary>
        static bool Drawn(object row, int x, int y)
        {
            return ((Bitmap)row).GetPixel(x, y).A != 0;
        }

        [Fact]
        public void BassAndMelodyRowsAreDrawnInTheKey()
        {
            // In key 5, tone 1 is spelled F and tone 7 is spelled B.
            Framework.gKeySignature = 5;    // F

            Assert.Equal("F", Framework.ToneToNoteLetter(1));
            Assert.Equal("B", Framework.ToneToNoteLetter(7));
            Assert.Equal("12", Framework.ToneToNoteNumber(7));

            foreach (DataTable table in new[] { BassNote.GetTable(), MelodyNote.GetTable() })
            {
                Assert.Equal(13, table.Rows.Count);
                // Row 0 is blank where the key signature would start.
                Assert.False(Drawn(table.Rows[0][0], 5, 30));
                for (int tone = 1; tone <= 12; tone++)
                {
                    // Key signature, staff note and keyboard, each only where its picture opens.
                    Assert.True(Drawn(table.Rows[tone][0], 5, 30));
                    Assert.True(Drawn(table.Rows[tone][0], 130, 10));
                    Assert.True(Drawn(table.Rows[tone][0], 240, 10));
                }
            }
        }

        [Fact]
        public void EveryToneOfAKeyHasItsOwnStaffNote()
        {
            foreach (var type in new[] { typeof(BassNote), typeof(MelodyNote) })
            {
                var names = (string[,])type.GetField("StaffNoteImage", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                for (int key = 0; key < 12; key++)
                {
                    // Within one key, the 12 tones map to 12 distinct image names.
                    Assert.Equal(12, Enumerable.Range(0, 12).Select(tone => names[key, tone]).Distinct().Count());
                }
            }
        }

        [Fact]
        public void KeySignatureRowsNameEveryKeyFromC()
        {
            DataTable table = KeySignature.GetTable();

            Assert.Equal(12, table.Rows.Count);
            for (int key = 0; key < 12; key++)
            {
                // Rows run in key order, so row k holds KeySignatureImages[k].
                Assert.Equal(Framework.KeySignatureImages[key], table.Rows[key][0]);
                Assert.True(Drawn(KeySignature.GetImageForRow(key), 5, 30));
            }
            Assert.Equal("B", Framework.ToneToNoteLetterRaw(12));
        }
    }
}
