using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Chords
{
    /// <summary>
    /// The main window: one tab per table (key signature, bass note, melody note, matching
    /// chords, tagged chords and chord group databases), and the state those tables are built
    /// from.
    /// </summary>
    public partial class Framework : Form
    {
        /// <summary>
        /// One chord; tag is set once the chord is tagged.
        /// </summary>
        public class Chords
        {
            public string chordNumber;
            public int tag;
        }

        public const string CHORD_GROUPS = "CHORD_GROUPS";

        /// <summary>
        /// The current key, 0 = C to 11 = B; the row of the note tables.
        /// </summary>
        public static int gKeySignature = 0;

        /// <summary>
        /// The chosen bass and melody notes: 0 takes any, 1 to 12 the tone counted up from the
        /// key's root.
        /// </summary>
        public static int gBassNote = 0;
        public static int gMelodyNote = 0;

        /// <summary>
        /// Key signature pictures in the order of KeySignature.GetTable.
        /// </summary>
        public static string[] KeySignatureImages = { "C.png", "Db.png", "D.png", "Eb.png", "E.png",
            "F.png", "Gb.png", "G.png", "Ab.png", "A.png", "Bb.png", "B.png" };

        /// <summary>
        /// The groups switched ON in the Databases tab.
        /// </summary>
        public static List<string> SelectedGroups = new List<string>();

        /// <summary>
        /// The chords that fit the chosen bass and melody notes, keyed by chord number.
        /// </summary>
        public static Dictionary<string, Chords> MatchingChordsList = new Dictionary<string, Chords>();
        public static List<Chords> TaggedChordsList = new List<Chords>();
        public static string LastTaggedChordNumberClicked = "";

        DataGridView keySignatureGrid, bassNoteGrid, melodyNoteGrid, matchingChordsGrid,
            taggedChordsGrid, databasesGrid;
        TabControl tabs = new TabControl();

        public Framework()
        {
            Text = "Chords";
            ClientSize = new Size(800, 600);
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);

            keySignatureGrid = AddTab("Key Signature", KeySignature_Click, null);
            bassNoteGrid = AddTab("Bass Note", BassNote_Click, null);
            melodyNoteGrid = AddTab("Melody Note", MelodyNote_Click, null);
            matchingChordsGrid = AddTab("Matching Chords", MatchingChords_Click, MatchingChords_DoubleClick);
            taggedChordsGrid = AddTab("Tagged Chords", TaggedChords_Click, TaggedChords_DoubleClick);
            databasesGrid = AddTab("Databases", Databases_Click, null);
            databasesGrid.RowTemplate.Height = 22;

            Load += delegate
            {
                savePosition.Restore(this);
                Bind(databasesGrid, Databases.GetTable());
                ShowKeySignatures();
                ShowInKey();
            };
            FormClosing += delegate { savePosition.Save(this); };
        }

        DataGridView AddTab(string title, DataGridViewCellEventHandler click,
            DataGridViewCellEventHandler doubleClick)
        {
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.RowTemplate.Height = 145;
            grid.AutoGenerateColumns = false;

            // A click on a column header gives row -1 and is passed over.
            grid.CellClick += (sender, e) => { if (e.RowIndex >= 0) click(sender, e); };
            if (doubleClick != null)
                grid.CellDoubleClick += (sender, e) => { if (e.RowIndex >= 0) doubleClick(sender, e); };

            TabPage page = new TabPage(title);
            page.Controls.Add(grid);
            tabs.TabPages.Add(page);
            return grid;
        }

        void ShowKeySignatures()
        {
            DataTable table = KeySignature.GetTable();
            table.Columns.Add("Signature", typeof(Image));
            for (int row = 0; row < table.Rows.Count; row++)
                table.Rows[row]["Signature"] = KeySignature.GetImageForRow(row);
            Bind(keySignatureGrid, table);
        }

        /// <summary>
        /// Draws every table spelled in the current key: notes and chords.
        /// </summary>
        void ShowInKey()
        {
            Bind(bassNoteGrid, BassNote.GetTable());
            Bind(melodyNoteGrid, MelodyNote.GetTable());
            ShowMatchingChords();
            Bind(taggedChordsGrid, TaggedChords.GetTable());
        }

        void ShowMatchingChords()
        {
            BuildMatchingChords();
            Bind(matchingChordsGrid, MatchingChords.GetTable());
        }

        /// <summary>
        /// Shows a table in a grid. The columns are laid out here, since Mono's grid lays out a
        /// column of pictures as text. The grid lets go of its table first, whose pictures
        /// GetTable has disposed.
        /// </summary>
        static void Bind(DataGridView grid, DataTable table)
        {
            grid.DataSource = null;
            grid.Columns.Clear();
            foreach (DataColumn column in table.Columns)
            {
                DataGridViewColumn view = column.DataType == typeof(Image)
                    ? new DataGridViewImageColumn { Width = 560 } : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                view.DataPropertyName = view.Name = view.HeaderText = column.ColumnName;
                grid.Columns.Add(view);
            }
            grid.DataSource = table;
        }

        static string RowNumber(DataGridView grid, int row)
        {
            return (string)grid.Rows[row].Cells["Number"].Value;
        }

        void KeySignature_Click(object sender, DataGridViewCellEventArgs e)
        {
            gKeySignature = e.RowIndex;
            ShowInKey();
        }

        void BassNote_Click(object sender, DataGridViewCellEventArgs e)
        {
            gBassNote = e.RowIndex;
            ShowMatchingChords();
        }

        void MelodyNote_Click(object sender, DataGridViewCellEventArgs e)
        {
            gMelodyNote = e.RowIndex;
            ShowMatchingChords();
        }

        void Databases_Click(object sender, DataGridViewCellEventArgs e)
        {
            ToggleGroup((string)databasesGrid.Rows[e.RowIndex].Cells["Group"].Value);
            Bind(databasesGrid, Databases.GetTable());
            Bind(matchingChordsGrid, MatchingChords.GetTable());
        }

        void MatchingChords_Click(object sender, DataGridViewCellEventArgs e)
        {
            MatchingChords.CurrentChord = MatchingChordsList[RowNumber(matchingChordsGrid, e.RowIndex)];
        }

        void MatchingChords_DoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            TagChord(MatchingChords.CurrentChord.chordNumber);
            Bind(taggedChordsGrid, TaggedChords.GetTable());
        }

        void TaggedChords_Click(object sender, DataGridViewCellEventArgs e)
        {
            LastTaggedChordNumberClicked = RowNumber(taggedChordsGrid, e.RowIndex);
            TaggedChords.CurrentChord = TaggedChordsList.Find(c => c.chordNumber == LastTaggedChordNumberClicked);
        }

        void TaggedChords_DoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            UntagChord(LastTaggedChordNumberClicked);
            Bind(taggedChordsGrid, TaggedChords.GetTable());
        }

        /// <summary>
        /// Switches a group ON or OFF and rebuilds the matching chords.
        /// </summary>
        public static void ToggleGroup(string group)
        {
            if (!SelectedGroups.Remove(group))
                SelectedGroups.Add(group);
            BuildMatchingChords();
        }

        /// <summary>
        /// Fills MatchingChordsList from the .db file of every group that is ON, keeping the
        /// chords whose bass (first note) and melody (last note) are the chosen ones.
        /// </summary>
        public static void BuildMatchingChords()
        {
            MatchingChordsList.Clear();

            foreach (DataRow group in Databases.GetTable().Rows)
            {
                if ((string)group["Selected"] != "ON")
                    continue;

                string file = Application.StartupPath + "/Databases/" + group["Database"] + ".db";
                foreach (string line in File.ReadAllLines(file))
                {
                    string chordNumber = line.Trim();
                    if (chordNumber.Length == 0 || MatchingChordsList.ContainsKey(chordNumber))
                        continue;

                    string[] notes = chordNumber.Split('-');
                    if (Fits(notes[0], gBassNote) && Fits(notes[notes.Length - 1], gMelodyNote))
                        MatchingChordsList.Add(chordNumber, new Chords { chordNumber = chordNumber });
                }   // END foreach (string line in File.ReadAllLines(file))
            }   // END foreach (DataRow group in Databases.GetTable().Rows)
        }   // END public static void BuildMatchingChords()

        /// <summary>
        /// True when the note, taken modulo 12, is the chosen tone; tone 0 takes any note.
        /// </summary>
        static bool Fits(string note, int tone)
        {
            return tone == 0 || int.Parse(note) % 12 == int.Parse(ToneToNoteNumber(tone)) % 12;
        }

        /// <summary>
        /// Tags a chord with the lowest tag not in use; a chord already tagged keeps its tag.
        /// </summary>
        public static void TagChord(string chordNumber)
        {
            if (TaggedChordsList.Exists(c => c.chordNumber == chordNumber))
                return;

            int tag = 1;
            while (TaggedChordsList.Exists(c => c.tag == tag))
                tag++;
            TaggedChordsList.Add(new Chords { chordNumber = chordNumber, tag = tag });
        }

        public static void UntagChord(string chordNumber)
        {
            TaggedChordsList.RemoveAll(c => c.chordNumber == chordNumber);
        }

        /// <summary>
        /// The letter, in the current key, of tone 1 to 12 counted up from the key's root.
        /// </summary>
        public static string ToneToNoteLetter(int tone)
        {
            return BassNote.GetNoteName(tone - 1);
        }

        /// <summary>
        /// The letter of tone 1 to 12 counted up from C, whatever the key.
        /// </summary>
        public static string ToneToNoteLetterRaw(int tone)
        {
            return Path.GetFileNameWithoutExtension(KeySignatureImages[tone - 1]);
        }

        /// <summary>
        /// The number a chord number writes tone 1 to 12 with: 1 = C to 12 = B.
        /// </summary>
        public static string ToneToNoteNumber(int tone)
        {
            return ((tone - 1 + gKeySignature) % 12 + 1).ToString();
        }

        /// <summary>
        /// The letter, in the current key, of a note of a chord number (1 = C, 13 = the C above).
        /// </summary>
        static string NoteLetter(string note)
        {
            return ToneToNoteLetter((int.Parse(note) - 1 - gKeySignature + 24) % 12 + 1);
        }

        /// <summary>
        /// The chord's name spelled in the current key: its bass note's letter, then the name
        /// Engine gives it over that bass.
        /// </summary>
        public static string ChordName(string chordNumber)
        {
            string bass = chordNumber.Split('-')[0];
            return NoteLetter(bass) + " " + Engine.getChordName(int.Parse(bass), chordNumber);
        }

        /// <summary>
        /// A 560 x 145 picture of the chord's name above its notes' letters.
        /// </summary>
        public static Image DrawMatchingChordImage(string chordNumber)
        {
            Bitmap canvas = new Bitmap(560, 145);

            using (Graphics g = Graphics.FromImage(canvas))
            using (Font font = new Font("Arial", 32))
            {
                g.DrawString(ChordName(chordNumber), font, Brushes.Black, 0, 10);
                g.DrawString(string.Join(" ", Array.ConvertAll(chordNumber.Split('-'), NoteLetter)),
                    font, Brushes.Black, 0, 80);
            }

            return canvas;
        }   // END public static Image DrawMatchingChordImage(string chordNumber)

        public static Image DrawTaggedChordImage(int tag)
        {
            return DrawMatchingChordImage(TaggedChordsList.Find(c => c.tag == tag).chordNumber);
        }

        /// <summary>
        /// The "name=group" lines of a section of an INI file, in order; lines stays null where
        /// the file or the section is missing.
        /// </summary>
        public static void GetPrivateProfileSection(string section, string file, out string[] lines)
        {
            lines = null;
            if (!File.Exists(file))
                return;

            List<string> found = null;
            bool inSection = false;
            foreach (string line in File.ReadAllLines(file))
            {
                string s = line.Trim();
                if (s.StartsWith("["))
                {
                    inSection = string.Equals(s, "[" + section + "]", StringComparison.OrdinalIgnoreCase);
                    if (inSection && found == null)
                        found = new List<string>();
                }
                else if (inSection && s.Length > 0 && !s.StartsWith(";"))
                    found.Add(s);
            }   // END foreach (string line in File.ReadAllLines(file))

            if (found != null)
                lines = found.ToArray();
        }   // END public static void GetPrivateProfileSection(...)

    }   // END class Framework
}   // END namespace Chords
