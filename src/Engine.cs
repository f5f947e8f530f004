/*
 * Names a chord from a bass note and a dash-separated list of note numbers. getChordName turns
 * each number into a semitone count 1..12 above the bass, kept as strings in Notes, which the
 * handlers consume, and in NotesOriginal, a snapshot they consult. FindGaps picks the missing
 * interval, then the handlers run in a fixed order, each removing the intervals it accounts for
 * and appending text to the quality, degree, alterations and addnotes lists. Later handlers test
 * what earlier ones wrote, so the order matters, and since all state is static, calls must not
 * overlap.
 */
using System;
using System.Collections;

namespace Chords
{
	/// <summary>
	/// Summary description for Engine.
	/// </summary>
	internal class Engine
	{
		#region CONST
		 /// <summary>
		 /// Each value is a semitone count above the bass, stored as a string to match the Notes
		 /// entries; 12 is the octave, the bass itself.
		 /// </summary>
		 public const string ROOT  = "12";
		 
		 public const string FLAT9 = "1";
		 public const string NINE  = "2";
		 
		 /// <summary>
		 /// Equal values are one interval under two names, so testing MINOR or SNINE checks the
		 /// same entry.
		 /// </summary>
		 public const string MINOR = "3";
		 public const string SNINE = "3";
		 
		 public const string THIRD  = "4";
		 public const string FOURTH = "5";
		 public const string ELEVENTH = "5";
		 
		 public const string FLAT5 = "6";
		 public const string FIVE  = "7";
		 public const string SHARP5= "8";
		 
		 public const string SIX    = "9";
		 public const string THIRTEENTH = "9";

		 public const string SEVENTH= "10";
		 public const string MAJSEVENTH="11";
		 #endregion
		 #region DISPLAY - What appears in the chords name
		 /// <summary>
		 /// D_Maj ends in a space because getChordName joins quality, degree and alterations with
		 /// no separator.
		 /// </summary>
		 public const string D_Maj  = "Maj ";
		 public const string D_Sixth = "6";
		 public const string D_Seventh = "7";
		 public const string D_Ninth = "9";
		 public const string D_SNinth = "#9";
		 public const string D_11 = "11";
		 public const string D_13 = "13";
		 #endregion
		 #region PROPERTIES

		 /// <summary>
		 /// Set by FindGaps: gap holds the interval taken as missing, or stays empty; a THIRD gap
		 /// sends most extensions to the add list.
		 /// </summary>
		 static bool hasgaps = false;
		 static string gap = "";
		 
		 /// <summary>
		 /// Name pieces for one call, reset by Initialize and joined at the end of getChordName.
		 /// </summary>
		 static ArrayList degree = new ArrayList();
		 static ArrayList quality= new ArrayList();
		 static ArrayList alterations= new ArrayList();
		 static ArrayList addnotes = new ArrayList();

		 /// <summary>
		 /// Working notes list (Updated by each chord type)
		 /// </summary>
		 static ArrayList Notes = new ArrayList();
		 /// <summary>
		 /// Original notes list (should remain constant per type)
		 /// </summary>
		 static ArrayList NotesOriginal = new ArrayList();
		 #endregion
	
		#region HandleNotes
		/// <summary>
		/// At most one gap is chosen and the first match wins: no 3, 4 or 5 gives THIRD; a 9, 4th
		/// or 6 without any seventh gives SEVENTH; otherwise a 4th or 6 without a 9 gives NINE.
		/// Example: intervals 4, 7, 2 have a third and a 9 but no seventh, so gap is SEVENTH.
		/// </summary>
		private static void FindGaps()
		{
			if(!Notes.Contains(THIRD) && !Notes.Contains(MINOR) && !Notes.Contains(FOURTH))
			{
				hasgaps = true;
				gap = THIRD;
				return;
			}
			bool hasSeventh = Notes.Contains(SEVENTH) || Notes.Contains(MAJSEVENTH);
			// check for a 2nd gap
			if(Notes.Contains(NINE) || Notes.Contains(FOURTH) || Notes.Contains(SIX))
			{
				if(!hasSeventh)
				{
					hasgaps = true;
					gap = SEVENTH;
					return;
				}
			}
			// only do this if we dont already have a gap.
			if(Notes.Contains(FOURTH) || Notes.Contains(SIX))
			{
				if(!Notes.Contains(NINE))
				{
					hasgaps = true;
					gap = NINE;
				}
			}
		}

		private static void FindAddNotes(ref ArrayList list)
		{
			if(!hasgaps) return;
			if(gap == SEVENTH)
			{
				if(Notes.Contains(FLAT9))
				{
					Notes.Remove(FLAT9);
					addnotes.Add("b9");
				}
				if(Notes.Contains(NINE))
				{
					Notes.Remove(NINE);
					addnotes.Add("9");
				}
				if(Notes.Contains(FOURTH) && !Notes.Contains(THIRD))
				{
					Notes.Remove(FOURTH);
					addnotes.Add("11");
				}
				if(Notes.Contains(SIX))
				{
					Notes.Remove(SIX);
					addnotes.Add("6");
				}
			}
			if(gap == NINE)
			{
				if(Notes.Contains(FOURTH) && !Notes.Contains(THIRD))
				{
					Notes.Remove(FOURTH);
					addnotes.Add("11");
				}
				if(Notes.Contains(SIX))
				{
					Notes.Remove(SIX);
					addnotes.Add("6");
				}
			}
		}
		#endregion	
		#region Hard Coded chords
		/// <summary>
		/// ROOT is removed first so the counts cover only intervals above the bass; Remove drops
		/// just one entry, so a repeated note still counts. A true return makes getChordName skip
		/// every other handler.
		/// </summary>
		private static bool HandleHardCodedChords()
		{
			Notes.Remove(ROOT);
			if(Notes.Count == 2 &&
				Notes.Contains(MINOR) &&
				Notes.Contains(FLAT5))
			{
				// b5+m3  = dim
				quality.Add("dim");
				return true;
			}
			if(Notes.Count == 3 &&
				Notes.Contains(MINOR) && // no D major type b9+#9
				Notes.Contains(FLAT5) && // no Dbb5
				Notes.Contains(SIX))
			{
				// b5+m3+6  = dim 7
				quality.Add("dim 7");
				return true;
			}
			return false;
		}
		#endregion
		#region Create Degree
		/// <summary>
		/// A 6 becomes 13 only with a seventh and a 9 or b9; SIX is removed so Handle6 ignores it,
		/// and the D_13 entry stops Handle11, Handle9 and Handle7 from naming what it implies.
		/// </summary>
		private static void Handle13()
		{
			// can only be a 13
			if(!Notes.Contains(SIX)) return;
			if(Notes.Contains(SEVENTH) || Notes.Contains(MAJSEVENTH))
			{
				// we have a 7 or maj 7
				if(Notes.Contains(NINE) || Notes.Contains(FLAT9))
				{
					// we have a 9 or b 9
					Notes.Remove(SIX);
					degree.Add(D_13);
				}
			}
		}

		/// <summary>
		/// With a seventh and a 9 the fourth becomes the 11 degree; otherwise it is an added 11
		/// only beside a major third, and without one it stays for HandleSUS.
		/// </summary>
		private static void Handle11()
		{
			if(!Notes.Contains(FOURTH)) return;
			// Exit Early
			if(degree.Contains(D_13)) return;
			if(Notes.Contains(SEVENTH) || Notes.Contains(MAJSEVENTH))
			{
				// we have a 7 or maj 7
				if(Notes.Contains(NINE) || Notes.Contains(FLAT9))
				{
					// we have a 9 or b 9
					Notes.Remove(FOURTH);
					degree.Add(D_11);
					return;
				}
			}

			if(!((Notes.Contains(SEVENTH) || Notes.Contains(MAJSEVENTH)) && (Notes.Contains(NINE) || Notes.Contains(FLAT9))))
			{
				// Both 7 and 9 are not in this chord.
				if(Notes.Contains(THIRD))
				{
					Notes.Remove(FOURTH);
					addnotes.Add(D_11);
				}
			}
		}
		#endregion	
		#region Create Alterations
		/// <summary>
		/// When both the minor and the major third are present, the 3-semitone note is read as #9
		/// and removed, leaving the major third for Handle3.
		/// </summary>
		private static void HandleS9()
		{
			if(!Notes.Contains(MINOR)) return;
			if(!Notes.Contains(THIRD)) return;

			// Minor and Third
			Notes.Remove(MINOR);
			alterations.Add(D_SNinth);
		}
		/// <summary>
		/// With a THIRD gap, 9 and b9 are add notes. With a seventh, a natural 9 becomes the degree
		/// unless an 11 or 13 already covers it, and b9 becomes an alteration; without a seventh
		/// both are add notes.
		/// </summary>
		private static void Handle9()
		{
			// if neither are there then exit early
			if(!Notes.Contains(NINE) && !Notes.Contains(FLAT9)) return;

			if(gap == THIRD)
			{
				if(Notes.Contains(NINE))
				{
					Notes.Remove(NINE);
					addnotes.Add("9");
				}
				if(Notes.Contains(FLAT9))
				{
					Notes.Remove(FLAT9);
					addnotes.Add("b9");
				}
				return;
			}


			if(Notes.Contains(SEVENTH) || Notes.Contains(MAJSEVENTH))
			{
				if(Notes.Contains(NINE))
				{
					Notes.Remove(NINE);
					if(!degree.Contains(D_11) && !degree.Contains(D_13))
					{
						degree.Add(D_Ninth);
					}
				}
				if(Notes.Contains(FLAT9))
				{
					Notes.Remove(FLAT9);
					alterations.Add("b9");
				}
			}
			else if(!Notes.Contains(SEVENTH) && !Notes.Contains(MAJSEVENTH))
			{
				if(Notes.Contains(NINE))
				{
					Notes.Remove(NINE);
					addnotes.Add("9");
				}
				if(Notes.Contains(FLAT9))
				{
					Notes.Remove(FLAT9);
					addnotes.Add("b9");
				}
			}
		}
		/// <summary>
		/// Reads degree for names set by Handle13, Handle11 and Handle9, and NotesOriginal for
		/// notes already removed, so it must run after them.
		/// </summary>
		private static void Handle7()
		{
			// have no 7-able notes
			if(!Notes.Contains(SEVENTH) && !Notes.Contains(MAJSEVENTH))
			{
				return;
			}

			// A 13 already implies the minor seventh, which is dropped silently; a major seventh
			// stays in Notes.
			if(degree.Contains(D_13))
			{
				Notes.Remove(SEVENTH);
				return;
			}

			if(gap == THIRD)
			{
				if(Notes.Contains(SEVENTH))
				{
					Notes.Remove(SEVENTH);
					addnotes.Add("7");
				}
				if(Notes.Contains(MAJSEVENTH))
				{
					Notes.Remove(MAJSEVENTH);
					addnotes.Add("Maj7");
					return;
				}
			}

			// With an 11 named, a major seventh sets the Maj quality and a minor seventh is
			// dropped, or becomes add 7 when both sevenths were in the input; leftover sevenths
			// are then cleared.
			if(degree.Contains(D_11))
			{
				if(Notes.Contains(MAJSEVENTH))
				{
					Notes.Remove(MAJSEVENTH);
					quality.Add(D_Maj);
				}
				if(Notes.Contains(SEVENTH))
				{
					if(NotesOriginal.Contains(MAJSEVENTH))
					{
						Notes.Remove(SEVENTH);
						addnotes.Add("7");
					}
					else
					{
						Notes.Remove(SEVENTH);
					}
				}
				if(Notes.Contains(SEVENTH)) Notes.Remove(SEVENTH);
				if(Notes.Contains(MAJSEVENTH)) Notes.Remove(MAJSEVENTH);
				return;
			}

			// With a 9 in the input and no 11 or 13, Handle9 has named the 9 as the degree, so the
			// minor seventh is dropped without text. Example: intervals 4, 7, 10, 2 end as just 9.
			if(NotesOriginal.Contains(NINE))
			{
				if(Notes.Contains(SEVENTH))
				{
					Notes.Remove(SEVENTH);
					if(Notes.Contains(MAJSEVENTH))
					{
						addnotes.Add("7");
					}
				}
				// A major seventh with a minor third and no fourth sets Maj; with the later min
				// quality this becomes min Maj in getChordName.
				if(Notes.Contains(MAJSEVENTH))
				{
					Notes.Remove(MAJSEVENTH);
					if(!Notes.Contains(FOURTH))
					{
						if(Notes.Contains(MINOR))
						{
							quality.Add(D_Maj); 
							return;
						}
					}
				}
			}

			// Example: intervals 4, 7, 11 reach the major-third branch, giving quality Maj and
			// degree 7; Handle3 then finds Maj present and does not repeat it, so the name is Maj
			// 7.
			if(Notes.Contains(SEVENTH) || Notes.Contains(MAJSEVENTH))
			{
				if(Notes.Contains(THIRD))
				{
					if(Notes.Contains(MAJSEVENTH))
					{
						Notes.Remove(MAJSEVENTH);
						quality.Add(D_Maj); // Dmaj
						degree.Add(D_Seventh);
					}
					if(Notes.Contains(SEVENTH))
					{
						if(NotesOriginal.Contains(MAJSEVENTH))
						{
							Notes.Remove(SEVENTH);
							addnotes.Add(D_Seventh);
							return;
						}
						else
						{
							Notes.Remove(SEVENTH);
							degree.Add(D_Seventh);
							return;
						}
					}
				}
				else if(Notes.Contains(MINOR) && !Notes.Contains(THIRD))
				{
					// Minor third only: the major seventh goes to the add list, and the minor
					// seventh becomes degree 7 unless a 9 is already named.
					if(Notes.Contains(MAJSEVENTH))
					{
						Notes.Remove(MAJSEVENTH);
						addnotes.Add("Maj 7");
					}
					if(Notes.Contains(SEVENTH))
					{
						if(NotesOriginal.Contains(MAJSEVENTH))
						{
							Notes.Remove(SEVENTH);
							addnotes.Add("7");
							return;
						}
						else
						{
							Notes.Remove(SEVENTH);
							if(!degree.Contains(D_Ninth))
							{
								degree.Add("7");
								return;
							}
						}
					}
				}
				else
				{
					// No third at all: a major seventh sets Maj, and a minor seventh becomes
					// degree 7 unless a 9 is named.
					if(Notes.Contains(MAJSEVENTH))
					{
						Notes.Remove(MAJSEVENTH);
						quality.Add(D_Maj);
					}
					if(Notes.Contains(SEVENTH))
					{
						if(NotesOriginal.Contains(MAJSEVENTH))
						{
							Notes.Remove(SEVENTH);
							addnotes.Add("7");
							return;
						}
						else
						{
							Notes.Remove(SEVENTH);
							if(!degree.Contains(D_Ninth))
							{
								degree.Add("7");
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Judged mostly on the input snapshot: a THIRD gap or a seventh without a 9 gives add 6; a
		/// 9 without any seventh gives degree 6; a 6 with neither gives degree 6 beside a third and
		/// add 6 without one.
		/// </summary>
		private static void Handle6()
		{
			if(!Notes.Contains(SIX)) return;

			if(gap == THIRD)
			{
				addnotes.Add(D_Sixth);
				Notes.Remove(SIX);
				return;
			}
			
			// We already have a 7 or maj7
			if(NotesOriginal.Contains(SEVENTH) || NotesOriginal.Contains(MAJSEVENTH))
			{
				if(!NotesOriginal.Contains(NINE))
				{
					addnotes.Add(D_Sixth);
					Notes.Remove(SIX);
					return;
				}
			}
			if(!NotesOriginal.Contains(SEVENTH) && !NotesOriginal.Contains(MAJSEVENTH) && NotesOriginal.Contains(NINE))
			{
				degree.Add(D_Sixth);
				Notes.Remove(SIX);
				return;
			}
			if(NotesOriginal.Contains(SEVENTH) || NotesOriginal.Contains(MAJSEVENTH) || !NotesOriginal.Contains(NINE))
			{
				if(degree.Contains(D_Ninth))
				{
					degree.Remove(D_Ninth);
					degree.Add(D_13);
					Notes.Remove(SIX);
					return;
				}
			}
			if(NotesOriginal.Contains(SEVENTH) || NotesOriginal.Contains(NINE) || NotesOriginal.Contains(MAJSEVENTH))
			{
				Notes.Remove(SIX);
				addnotes.Add(D_Sixth);
				return;
			}
				
			if(Notes.Contains(THIRD) || Notes.Contains(MINOR))
			{
				Notes.Remove(SIX);
				degree.Add(D_Sixth);
				return;
			}
			if(!Notes.Contains(THIRD)  && !Notes.Contains(MINOR))
			{
				Notes.Remove(SIX);
				addnotes.Add(D_Sixth);
				return;
			}
			return;
		}	
		
		/// <summary>
		/// A #5 is an alteration only when no perfect fifth is present; beside a fifth, or with a
		/// THIRD gap, it is an add note.
		/// </summary>
		private static void HandleS5()
		{
			if(!Notes.Contains(SHARP5)) return;

			if(gap == THIRD)
			{
				Notes.Remove(SHARP5);
				addnotes.Add("#5");
				return;
			}

			if(Notes.Contains(FIVE))
			{
				Notes.Remove(SHARP5);
				addnotes.Add("#5");
			}
			else
			{
				Notes.Remove(SHARP5);
				alterations.Add("#5");
			}
		}

		/// <summary>
		/// The fifth is named only under a THIRD gap, so intervals 12 and 7 yield just 5; otherwise
		/// it is implied and removed.
		/// </summary>
		private static void Handle5()
		{
			if(!Notes.Contains(FIVE)) return;
			if(gap == THIRD)
			{
				degree.Add("5");
			}
			else
			{
				Notes.Remove(FIVE);
			}
		}

		/// <summary>
		/// Like HandleS5, but the fifth is looked up in NotesOriginal because Handle5 has already
		/// removed it from Notes.
		/// </summary>
		private static void HandleF5()
		{
			if(!Notes.Contains(FLAT5)) return;

			if(gap == THIRD)
			{
				Notes.Remove(FLAT5);
				addnotes.Add("b5");
				return;
			}
			
			if(NotesOriginal.Contains(FIVE))
			{
				Notes.Remove(FLAT5);
				addnotes.Add("b5");
			}
			else
			{
				Notes.Remove(FLAT5);
				alterations.Add("b5");
			}
		}
		#endregion
		#region Create Quality and Degree
		/// <summary>
		/// A major third gives quality Maj when the input has a major seventh (not repeated if
		/// Handle7 added it) or no seventh at all; with only a minor seventh it adds nothing, so
		/// the name reads 7 or 9.
		/// </summary>
		private static void Handle3()
		{
			if(!(Notes.Contains(THIRD) || Notes.Contains(MINOR))) return;
			if(Notes.Contains(THIRD))
			{
				if(NotesOriginal.Contains(MAJSEVENTH))
				{
					Notes.Remove(THIRD);
					if(!quality.Contains(D_Maj))
					{
						quality.Add(D_Maj);
					}
					return;
				}
				if(NotesOriginal.Contains(SEVENTH))
				{
					Notes.Remove(THIRD);
					if(quality.Contains(SEVENTH))
					{
						quality.Remove(D_Seventh);
						alterations.Add(D_Seventh);
					}
					return;
				}
				if(!quality.Contains(D_Maj))
				{
					quality.Add(D_Maj);
				}
				Notes.Remove(THIRD);
			}
		}

		/// <summary>
		/// Whether or not the input has a flat fifth, the minor third is removed and quality min
		/// added; both thirds together are left alone.
		/// </summary>
		private static void HandleMin3()
		{
			if(!Notes.Contains(MINOR))  return;
			if(Notes.Contains(THIRD) && Notes.Contains(MINOR))  return; // Jump out if both thirds
			
			if(Notes.Contains(MINOR))
			{
				if(NotesOriginal.Contains(FLAT5))
				{
					Notes.Remove(MINOR);
					quality.Add("min ");
				}
				else if(!NotesOriginal.Contains(FLAT5))
				{
					Notes.Remove(MINOR);
					quality.Add("min ");
				}
			}
		}
		/// <summary>
		/// A fourth is sus only when the input has no major third and the fourth was not made the
		/// 11 degree.
		/// </summary>
		private static void HandleSUS()
		{
			// no 3rd
			if(NotesOriginal.Contains(THIRD)) return;

			if(Notes.Contains(FOURTH))
			{
				if(degree.Contains(D_11))
				{
					return;
				}
					
				Notes.Remove(FOURTH);
				alterations.Add("sus");
			}
		}
		#endregion

		/// <summary>
		/// Only the name pieces and gap are reset here; getChordName clears Notes and NotesOriginal
		/// itself before parsing.
		/// </summary>
		private static void Initialize()
		{
			degree = new ArrayList();
			quality = new ArrayList();
			alterations = new ArrayList();
			addnotes = new ArrayList();
					
			hasgaps = false;
			gap = "";
		}

		/// <summary>
		/// Example: bass 5 and note 9 give 9 + 12 = 21, minus 5 is 16, folded to 4, a major third;
		/// note 5 gives 17 - 5 = 12, the root. A piece that is not an integer makes int.Parse throw
		/// out of this method.
		/// </summary>
		public static string getChordName(int bass, string strNotes)
		{
			// Folds the bass down by octaves so it is at most 12.
			while(bass >= 13)
			{
				bass -= 12;
			}
			if(strNotes.Length < 1) return "";  // no values!
			Notes.Clear();
			NotesOriginal.Clear();
			string[] notes = strNotes.Split("-".ToCharArray());
			foreach(string check in notes)
			{
				int t = int.Parse(check);
				// For notes 1..24 and a bass of 1..12, lifting low notes an octave keeps the
				// difference positive, and the folds below bring it into 1..12.
				if(t < 13) t += 12;
				while(t > 24)
				{
					t -= 12;
				}
				t -= bass;
				while(t > 12)
				{
					t -= 12;
				}
				Notes.Add(t.ToString());
				NotesOriginal.Add(t.ToString());
			}

			if(Notes.Count == 0) return "";

			Initialize();
			FindGaps();
			if(!HandleHardCodedChords())
			{
				// Create
				Handle13();
				Handle11();

				// Alter
				HandleS9();
				Handle9();

				Handle7();
				Handle6();

				HandleS5();
				Handle5();
				HandleF5();

				Handle3();
				HandleMin3();
				HandleSUS();
			}

			Notes.Remove(FOURTH);
			Notes.Remove(ROOT);
			// Both Maj and min mean a minor third with a major seventh, merged into min Maj.
			// Example: intervals 3, 7, 11, 2 get degree 9 from Handle9 and Maj from Handle7,
			// giving min Maj9.
			if(quality.Contains(D_Maj) && quality.Contains("min "))
			{
				quality.Clear();
				quality.Add("min Maj");
			}
			// ToArray with the String type needs every entry to be a string; pieces within one
			// list are joined with spaces.
			string _degrees = string.Join(" ", (string[]) degree.ToArray(System.Type.GetType("System.String")));
			string _quality = string.Join(" ", (string[]) quality.ToArray(System.Type.GetType("System.String")));
			string _alters  = string.Join(" ", (string[]) alterations.ToArray(System.Type.GetType("System.String")));
			string _addnotes= string.Join(" ", (string[]) addnotes.ToArray(System.Type.GetType("System.String")));
			// Parts are concatenated without separators, relying on the trailing spaces in Maj and
			// min.
			string _final = _quality + _degrees + _alters;
			if(addnotes.Count > 0)
			{
                _final += " add " + _addnotes;
			}

			return _final;
		}
	}
}
