/*
 * Exercises the static Framework state: respelling in a new key, the matching-chord list built
 * from bass note, melody note and toggled chord groups, and chord tagging. The constructor resets
 * the key, selected groups and tagged chords. xUnit builds a new instance for each test, so every
 * test starts from that reset state rather than from whatever an earlier test left behind.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace Chords.Tests
{
    public class FrameworkTests
    {
        public FrameworkTests()
        {
            Framework.gKeySignature = 0;
            Framework.SelectedGroups.Clear();
            Framework.TaggedChordsList.Clear();
        }

        /// <summary>
        /// Reads the tagged-chord table in row order as "Number:Tag" strings, so the assertions
        /// check order as well as content.
        /// </summary>
        static string[] Tagged()
        {
            return TaggedChords.GetTable().Rows.Cast<DataRow>()
                .Select(r => r["Number"] + ":" + r["Tag"]).ToArray();
        }

        [Fact]
        public void NewKeyRespellsNotesAndChords()
        {
            Assert.Equal("Db", Framework.ToneToNoteLetter(2));
            Assert.Equal("Eb Maj ", Framework.ChordName("4-8-11"));

            Framework.gKeySignature = 2;    // D

            // Key 2 changes how tone 2 is spelled, and ChordName follows the same respelling for
            // its root.
            Assert.Equal("D#", Framework.ToneToNoteLetter(2));
            Assert.Equal("D#", MelodyNote.GetNoteName(1));
            Assert.Equal("4", Framework.ToneToNoteNumber(2));
            Assert.Equal("D# Maj ", Framework.ChordName("4-8-11"));
        }

        [Fact]
        public void MatchingChordsFitBassAndMelodyOfGroupsOn()
        {
            Framework.gBassNote = 1;        // C
            Framework.gMelodyNote = 8;      // G
            Framework.ToggleGroup("Triads");
            // With bass 1 and melody 8, only Triads chords holding both tones are kept, in file
            // order.
            Assert.Equal(new[] { "1-5-8", "1-4-8", "1-6-8", "1-8" }, Framework.MatchingChordsList.Keys);

            // The melody G is found an octave up too.
            Framework.ToggleGroup("Extended");
            // The Extended chord matches only because melody 8 is also looked for twelve steps up,
            // at 20.
            Assert.Equal(new[] { "1-5-8", "1-4-8", "1-6-8", "1-8", "1-11-17-20" }, Framework.MatchingChordsList.Keys);

            // "All" takes every chord, once although G Maj stands in both files.
            Framework.gBassNote = 0;
            Framework.gMelodyNote = 0;
            // Zero bass and melody remove the filter, and BuildMatchingChords is called directly
            // because setting the fields alone does not rebuild the list.
            Framework.BuildMatchingChords();
            Assert.Equal(15, Framework.MatchingChordsList.Count);
            // The table is built from the same list, so its row count matches.
            Assert.Equal(15, MatchingChords.GetTable().Rows.Count);

            // Toggling a group that is already on turns it off, leaving only Extended chords.
            Framework.ToggleGroup("Triads");
            Assert.Equal(9, Framework.MatchingChordsList.Count);
        }

        [Fact]
        public void TagThenUntag()
        {
            Framework.TagChord("1-5-8");
            Assert.Equal(new[] { "1-5-8:1" }, Tagged());

            Framework.UntagChord("1-5-8");
            Assert.Empty(Tagged());
        }

        [Fact]
        public void TagsAreOnceAndTheLowestFree()
        {
            Framework.TagChord("1-5-8");
            Framework.TagChord("1-4-8");
            // Tagging a chord that is already tagged changes nothing.
            Framework.TagChord("1-5-8");
            Assert.Equal(new[] { "1-5-8:1", "1-4-8:2" }, Tagged());

            Framework.UntagChord("1-5-8");
            // The freed tag 1 is reused as the lowest free tag, but the new row is appended after
            // the existing one.
            Framework.TagChord("1-8");
            Assert.Equal(new[] { "1-4-8:2", "1-8:1" }, Tagged());
        }
    }
}
