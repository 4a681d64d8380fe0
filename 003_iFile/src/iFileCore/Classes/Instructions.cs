/*
 * Loads per-sheet instruction messages from Instructions.xml in the common directory into the
 * shared CommonData.ElementInstruction list, then writes them into Excel. getInstructionDetails
 * has to run before processAndResetInstruction, which filters that shared list by sheet id.
 * ProcessAndSetInstruction turns a message's simple markup into cell text with underlined runs.
 * Both Excel methods set the affected columns to width 80.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
namespace iFile.iFileCore.Classes
{

	internal partial class Instructions
	{
		private string _instId;

		public string InstId
		{
			get
			{
				return this._instId;
			}
			set
			{
				this._instId = value;
			}
		}

		private string _sheetId;

		public string SheetId
		{
			get
			{
				return this._sheetId;
			}
			set
			{
				this._sheetId = value;
			}
		}

		private string _instType;

		public string InstType
		{
			get
			{
				return this._instType;
			}
			set
			{
				this._instType = value;
			}
		}

		private string _viewMode;

		public string ViewMode
		{
			get
			{
				return this._viewMode;
			}
			set
			{
				this._viewMode = value;
			}
		}

		private string _entryPoint;

		public string EntryPoint
		{
			get
			{
				return this._entryPoint;
			}
			set
			{
				this._entryPoint = value;
			}
		}

		private string _instMsg;

		public string InstMsg
		{
			get
			{
				return this._instMsg;
			}
			set
			{
				this._instMsg = value;
			}
		}

		/// <summary>
		/// A missing file gives an empty list rather than null, so later FindAll calls still work.
		/// Only InstId, SheetId and InstMsg are filled, and every Element needs elId and sheetId
		/// attributes because .Value is read directly on each.
		/// </summary>
		public static void getInstructionDetails()
		{
			if (!File.Exists(FilingInformation.Constant.CommonDir + @"\Instructions.xml"))
			{
				CommonData.ElementInstruction = new List<Instructions>();
			}
			else
			{
				XDocument xDocument = XDocument.Load(FilingInformation.Constant.CommonDir + @"\Instructions.xml");
				List<XElement> list = (from xele in xDocument.Root.Elements("Element")
				select xele).ToList<XElement>();
				List<Instructions> list2 = new List<Instructions>();
				foreach (XElement xElement in list)
				{
					list2.Add(new Instructions
					{
						InstId = xElement.Attribute("elId").Value,
						SheetId = xElement.Attribute("sheetId").Value,
						InstMsg = xElement.Value
					});
				}
				CommonData.ElementInstruction = list2;
			}
		}

		internal static void ProcessAndSetInstruction(Microsoft.Office.Interop.Excel.Range oRng, string msg)
		{
			// <br/> is replaced first, so the underline offsets below are counted in the final
			// text, newline characters included.
			string text = msg.Replace("<br/>", Environment.NewLine);
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			// Each pass strips one <b>...</b> pair and records its start and length. For
			// "ab<b>cd</b>e" that is start 2 and length 7-2-3=2, and the text becomes "abcde". A
			// <b> with no closing tag ends the loop and stays in the text.
			for (int num = text.IndexOf("<b>"); num >= 0; num = text.IndexOf("<b>"))
			{
				int num2 = text.IndexOf("</b>", num);
				if (num2 >= 0)
				{
					dictionary.Add(num, num2 - num - 3);
					text = text.Remove(num, 3);
					text = text.Remove(num2 - 3, 4);
				}
				else
				{
					break;
				}
			}
			oRng.Value2 = text;
			oRng.Font.ColorIndex = ExcelColor2003.DarkRed;
			foreach (int num3 in dictionary.Keys)
			{
				// Characters is 1-based, hence the +1: start 2 becomes 3, which underlines "cd".
				oRng.Characters[num3 + 1, dictionary[num3]].Font.Underline = true;
			}
			oRng.EntireColumn.ColumnWidth = 80;
		}

		internal static void processAndResetInstruction(LayoutDetails lytDet, string shtname, ref Microsoft.Office.Interop.Excel.Worksheet ws)
		{
			List<Instructions> list = CommonData.ElementInstruction.FindAll((Instructions p) => p.SheetId == shtname);
			if (list.Count > 0)
			{
				ws.Select(Type.Missing);
				Placeholder precedencePlaceholder = lytDet.GetPrecedencePlaceholder("#PRIM#");
				if (lytDet.IsPlaceholderHorizontal(precedencePlaceholder))
				{
					// Runs only when the sheet has instructions and the #PRIM# placeholder is
					// horizontal. It checks just the row above the table's start row, and columns
					// whose cell there is empty keep their width.
					for (int i = lytDet.TablePlaceholder.StartCol.Asc(); i <= lytDet.TablePlaceholder.EndCol.Asc(); i++)
					{
						Microsoft.Office.Interop.Excel.Range range = (Microsoft.Office.Interop.Excel.Range)ws.get_Range(i.Chr() + (lytDet.TablePlaceholder.StartRow - 1).ToString(), Type.Missing);
						if (range.Value2 != null)
						{
							range.EntireColumn.ColumnWidth = 80;
						}
					}
				}
			}
		}
	}
}
