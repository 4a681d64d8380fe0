using Microsoft.Office.Interop.Excel;
using System;
using iFile.iFileCore.Classes;

namespace iFile.iFileCustom.Utility
{
	public partial class ActionAutoTag
	{
		/// <summary>
		/// Returns true only when the matching cell is unlocked and holds non-blank text; a null
		/// placeholder, locked cell or any failure gives false.
		/// </summary>
		private bool CheckIfDataExists(Worksheet ws, LayoutDetails lytMaster, Range range, Placeholder plcHld)
		{
			try
			{
				if (plcHld != null && lytMaster.IsPlaceholderVertical(plcHld))
				{
					// Locked cells are skipped, and whitespace-only values count as empty after
					// Trim.
					if (!(bool)ws.Range[plcHld.StartCol + "" + range.Row, Type.Missing].Locked && !string.IsNullOrEmpty(Convert.ToString(ws.Range[plcHld.StartCol + "" + range.Row, Type.Missing].Value2)) && !string.IsNullOrEmpty(Convert.ToString(ws.Range[plcHld.StartCol + "" + range.Row, Type.Missing].Value2).Trim()))
					{
						return true;
					}
				}
				else
				{
					if (plcHld != null)
					{
						// Horizontal layout reads the placeholder's start row at the range's
						// column, converted to a letter by Chr.
						if (!(bool)ws.Range[ExtensionMethods.Chr(range.Column) + "" + plcHld.StartRow, Type.Missing].Locked && !string.IsNullOrEmpty(Convert.ToString(ws.Range[ExtensionMethods.Chr(range.Column) + "" + plcHld.StartRow, Type.Missing].Value2)) && !string.IsNullOrEmpty(Convert.ToString(ws.Range[ExtensionMethods.Chr(range.Column) + "" + plcHld.StartRow, Type.Missing].Value2).Trim()))
						{
							return true;
						}
					}
				}

			}
			catch
			{
			}
			return false;
		}
	}
}
