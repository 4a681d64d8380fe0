/*
 * Holds a note number, text block and element as strings, and sorts lists of these records or of
 * note-number strings in place by text comparison.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TXTextControl;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCustom.Utility
{
	public partial class ActionReportGenerator
	{
	}

	public class NoteTextBlock
	{
		private string noteNumValue;

		private string textBlockValue;

		private string elementValue;

		public string noteNum
		{
			get
			{
				string result = noteNumValue;
				return result;
			}
			set
			{
				noteNumValue = value;
			}
		}

		public string textBlock
		{
			get
			{
				string result = textBlockValue;
				return result;
			}
			set
			{
				textBlockValue = value;
			}
		}

		public string element
		{
			get
			{
				string result = elementValue;
				return result;
			}
			set
			{
				elementValue = value;
			}
		}

		public static List<NoteTextBlock> SortNoteTextBlock(List<NoteTextBlock> list)
		{
			List<NoteTextBlock> result;
			List<NoteTextBlock> list2 = list;
			List<string> list3 = Enumerable.ToList(Enumerable.Select(list2, x => x.noteNum));
			list3 = SortSerialNotes(list3);
			// Note numbers are compared as text, so "10" comes before "9"; OrderBy is stable, so
			// records with equal numbers keep their input order.
			List<NoteTextBlock> sorted = Enumerable.ToList(Enumerable.OrderBy(list2, x => x.noteNum, Comparer<string>.Default));
			// Clearing and refilling changes the caller's list, so the list returned is the same
			// instance that was passed in.
			list.Clear();
			list.AddRange(sorted);
			result = list;
			return result;
		}

		public static List<string> SortSerialNotes(List<string> list)
		{
			List<string> list3 = new List<string>();
			foreach (string item in list)
			{
				list3.Add(item);
			}
			// The copy is sorted and then written back into the caller's list.
			list3.Sort();
			list.Clear();
			list.AddRange(list3);
			return list;
		}
	}
}
