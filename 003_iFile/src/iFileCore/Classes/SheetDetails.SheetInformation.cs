/*
 * Stores a sheet's metadata as one text value in cell A1 and reads it back. WriteSheetInformation
 * joins SheetID, MandatoryOption, IsActive, the XML-serialized Customization, ExtendedLink and
 * MinimumTagStatus with ":~:". ReadSheetInformation splits the cell on the same separator and
 * reads the parts by position, so both must keep this field order. The constructors find a sheet
 * by name, in a given workbook or in CommonData._WORKBOOK, and read its A1 text.
 */
using iFile.iFileCustom.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace iFile.iFileCore.Classes
{
	public class SheetDetails
	{
		public const string SheetDetailCell = "A1";

		private string _sheetID;

		private string _sheetName;

		private string _mandatoryOption;

		private bool _isActive;

		private string _extendedLink;

		private Customization _shtCustomization;

		private string _minimumTagStatus;

		public List<LayoutDetails> Layouts;

		public string SheetID
		{
			get
			{
				return this._sheetID;
			}
			set
			{
				this._sheetID = value;
			}
		}

		public string SheetName
		{
			get
			{
				return this._sheetName;
			}
			set
			{
				this._sheetName = value;
			}
		}

		public string MandatoryOption
		{
			get
			{
				return this._mandatoryOption;
			}
			set
			{
				this._mandatoryOption = value;
			}
		}

		public bool IsActive
		{
			get
			{
				return this._isActive;
			}
			set
			{
				this._isActive = value;
			}
		}

		public string ExtendedLink
		{
			get
			{
				return this._extendedLink;
			}
			set
			{
				this._extendedLink = value;
			}
		}

		public Customization shtCustomization
		{
			get
			{
				return this._shtCustomization;
			}
			set
			{
				this._shtCustomization = value;
			}
		}

		public string MinimumTagStatus
		{
			get
			{
				return this._minimumTagStatus;
			}
			set
			{
				this._minimumTagStatus = value;
			}
		}

		public SheetDetails()
		{
			this.Layouts = new List<LayoutDetails>();
		}

		/// <summary>
		/// Exceptions are swallowed, so a missing sheet leaves SheetID null; Layouts is assigned
		/// first and is set even then.
		/// </summary>
		public SheetDetails(string sheetName, Microsoft.Office.Interop.Excel.Workbook wrkBook)
		{
			try
			{
				this.Layouts = new List<LayoutDetails>();
				Microsoft.Office.Interop.Excel.Worksheet worksheet = wrkBook.Sheets[sheetName] as Microsoft.Office.Interop.Excel.Worksheet;
				this.ReadSheetInformation(ref worksheet);
			}
			catch
			{
			}
		}

		public SheetDetails(string sheetName)
		{
			try
			{
				this.Layouts = new List<LayoutDetails>();
				Microsoft.Office.Interop.Excel.Worksheet worksheet = CommonData._WORKBOOK.Sheets[sheetName] as Microsoft.Office.Interop.Excel.Worksheet;
				this.ReadSheetInformation(ref worksheet);
			}
			catch
			{
			}
		}

		public void WriteSheetInformation(ref Microsoft.Office.Interop.Excel.Worksheet currWs, bool isMigration)
		{
			string str = ActionXMLSerializer<Customization>.Save(this.shtCustomization);
			string[] sheetID = new string[] { this.SheetID, ":~:", this.MandatoryOption, ":~:", null, null, null, null, null, null, null };
			// bool.ToString writes "True" or "False", which bool.Parse accepts when the cell is
			// read back.
			sheetID[4] = this.IsActive.ToString();
			sheetID[5] = ":~:";
			sheetID[6] = str;
			sheetID[7] = ":~:";
			sheetID[8] = this.ExtendedLink;
			sheetID[9] = ":~:";
			sheetID[10] = this.MinimumTagStatus;
			string str1 = string.Concat(sheetID);
			Microsoft.Office.Interop.Excel.Range item = (Microsoft.Office.Interop.Excel.Range)currWs.Range["A1", Type.Missing];
			item.Value2 = str1;
			if (!isMigration)
			{
				item.RowHeight = 15;
			}
			item.ShrinkToFit = true;
			item.Font.
				ColorIndex
				 = ExcelColor2003.White;
		}

		/// <summary>
		/// Sheets listed in CommonData._LOCKEDSHEETNAMES (matched trimmed and upper-cased) and any
		/// parse failure leave SheetID empty. An empty A1 leaves every field unset. SheetName comes
		/// from the worksheet itself, not the cell text.
		/// </summary>
		private void ReadSheetInformation(ref Microsoft.Office.Interop.Excel.Worksheet currWs)
		{
			if (!CommonData._LOCKEDSHEETNAMES.Contains(currWs.Name.Trim().ToUpper()))
			{
				try
				{
					object value2 = currWs.Range["A1", Type.Missing].Value2;
					if (value2 != null)
					{
						string[] strArrays = Regex.Split(value2.ToString(), ":~:");
						this.SheetID = strArrays[0];
						this.SheetName = currWs.Name;
						this.MandatoryOption = strArrays[1];
						this.IsActive = bool.Parse(strArrays[2]);
						// An empty customization part leaves shtCustomization unchanged.
						if (!string.IsNullOrEmpty(strArrays[3]))
						{
							this.shtCustomization = ActionXMLSerializer<Customization>.Load(strArrays[3]);
						}
						this.ExtendedLink = strArrays[4];
						// MinimumTagStatus is read only when exactly six parts are found. Fewer
						// than five parts throw at the index above, and fields assigned before
						// that point keep their values.
						if (((int)strArrays.Length) == 6)
						{
							this.MinimumTagStatus = strArrays[5];
						}
					}
				}
				catch
				{
					this.SheetID = string.Empty;
				}
			}
			else
			{
				this.SheetID = string.Empty;
			}
		}
	}
}
