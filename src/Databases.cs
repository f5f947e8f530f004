using System;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace Chords
{
    /// <summary>
    /// Static helpers for the chord group databases under the Databases folder next to the
    /// executable.
    /// </summary>
    class Databases
    {
        //*****************************************************************************************
        //*
        //*  Name: ShowAllDatabase
        //*
        //*  Description: Enumerate all databases in the Databases sub-directory, ending with .db.
        //*  
        //*  Parameters:  None
        //*                     
        //*  Returns:  None
        //*
        //*****************************************************************************************
        public static void ShowAllDatabase()
        {
            string folder;

            folder = Application.StartupPath;
            folder += "\\Databases";

            try
            {
                // A missing Databases folder throws here and is swallowed, so the method returns
                // without reporting anything.
                string[] dirListing = Directory.GetFiles(folder, "*.db");

                foreach (string file in dirListing)
                {

                }      // END foreach (string file in dirListing)
            }

            catch (Exception e)
            {
                string NotUsed;

                NotUsed = e.Message.ToString();
            }

        }   // END public static void ShowAllDatabase() 

        //*****************************************************************************************
        //*
        //*  Name: GetTable
        //*
        //*  Description: Get all the elements of the databases table and return them in a data
        //*  table.
        //*  
        //*  Parameters:  None
        //*                     
        //*  Returns:  The data table
        //*
        //*****************************************************************************************
        public static DataTable GetTable()
        {
            string[] chord_group = null;
            DataTable table;
            string file;
            string path;
            string database;

            // When the section is missing, chord_group stays null and the returned table has
            // columns but no rows.
            Framework.GetPrivateProfileSection(Framework.CHORD_GROUPS, Application.StartupPath + "/CONFIG.INI", out chord_group);

             table = new DataTable();

             // Any failure after the columns are added returns the table with the rows built so
             // far, possibly none.
             try     // Guards again no config file
             {
                 table.Columns.Add("Selected", typeof(string));
                 table.Columns.Add("Database", typeof(string));
                 table.Columns.Add("Group", typeof(string));

                 if (chord_group != null)
                 {
                     foreach (string s in chord_group)
                     {
                         // Each entry is expected as "name=group"; the part before the "=" names
                         // the .db file and the part after is matched against the selected groups.
                         // An entry with no "=" leaves array[1] out of range, which the catch
                         // below swallows, ending the table early.
                         string[] array = s.Split(new string[] { "=" }, StringSplitOptions.None);

                         path = Application.StartupPath;
                         path += "//Databases";
                         file = path + "//" + array[0] + ".db";

                         // Groups listed in the config whose database file is absent are skipped,
                         // so the table holds only groups that can actually be loaded.
                         if (File.Exists(file))
                         {
                             if (Framework.SelectedGroups.Contains(array[1]))
                                table.Rows.Add("ON", array[0], array[1]);
                             else
                                 table.Rows.Add("OFF", array[0], array[1]);
                         }   // END if (File.Exists(file))

                     }      // END foreach (string s in chord_group) 
                   }   // END  if (chord_group != null)
           }

           catch
           {
           }

        return table;

        }   // END  public static DataTable GetTable()

    }   // END class Databases
}   // END namespace Chords
