/*
 * Checks that Engine.getChordName turns a dash-separated chord number into a chord name, using the
 * chord's first number as its root. Test parallelization is turned off for the whole assembly
 * because the tests write static Framework fields that concurrent tests would overwrite.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Chords.Tests
{
    public class EngineTests
    {
        [Theory]
        [InlineData("1-5-8", "Maj ")]
        [InlineData("3-6-10-13", "min 7")]
        [InlineData("1-5-8-12", "Maj 7")]
        [InlineData("8-12-15-18", "7")]
        [InlineData("1-4-7", "dim")]
        [InlineData("1-4-7-10", "dim 7")]
        [InlineData("1-6-8", "sus")]
        [InlineData("1-8", "5")]
        [InlineData("1-5-8-11-15", "9")]
        [InlineData("1-5-8-11-15-22", "13")]
        [InlineData("1-5-8-15", "Maj  add 9")]
        [InlineData("1-2-3-8", "5 add 9 b9")]
        public void NamesChordsOfEveryKind(string chordNumber, string name)
        {
            // The root is the first number, so "8-12-15-18" is named from 8.
            Assert.Equal(name, Engine.getChordName(int.Parse(chordNumber.Split('-')[0]), chordNumber));
        }

        [Fact]
        public void NamesNoNotesAsEmpty()
        {
            // An empty chord string yields an empty name.
            Assert.Equal("", Engine.getChordName(1, ""));
        }
    }
}
