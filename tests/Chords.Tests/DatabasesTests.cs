using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Chords.Tests
{
    public class DatabasesTests
    {
        static string[][] Rows(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r.ItemArray.Cast<string>().ToArray()).ToArray();
        }

        /// <summary>
        /// Reads the Databases table with another CONFIG.INI in place of the shipped one.
        /// </summary>
        static DataTable WithConfig(string text)
        {
            string config = Application.StartupPath + "/CONFIG.INI";
            string shipped = File.ReadAllText(config);
            try
            {
                File.WriteAllText(config, text);
                return Databases.GetTable();
            }
            finally
            {
                File.WriteAllText(config, shipped);
            }
        }

        [Fact]
        public void ListsEachGroupOnOrOff()
        {
            Framework.SelectedGroups.Clear();
            Framework.SelectedGroups.Add("Extended");

            Assert.Equal(new[] { new[] { "OFF", "Basic", "Triads" }, new[] { "ON", "Jazz", "Extended" } },
                Rows(Databases.GetTable()));
        }

        [Fact]
        public void BadConfigEntriesAreLeftOut()
        {
            Framework.SelectedGroups.Clear();

            // An entry without "=" whose .db is there ends the table.
            Assert.Equal(new[] { new[] { "OFF", "Jazz", "Extended" } },
                Rows(WithConfig("[CHORD_GROUPS]\nJazz=Extended\nBasic\nBasic=Triads\n")));
            // An entry whose .db is missing is passed over.
            Assert.Equal(new[] { new[] { "OFF", "Jazz", "Extended" } },
                Rows(WithConfig("[CHORD_GROUPS]\nLost=Missing\nJazz=Extended\n")));
            // A missing section gives the columns and no rows.
            DataTable none = WithConfig("[OTHER]\nBasic=Triads\n");
            Assert.Equal(3, none.Columns.Count);
            Assert.Empty(none.Rows);
        }
    }
}
