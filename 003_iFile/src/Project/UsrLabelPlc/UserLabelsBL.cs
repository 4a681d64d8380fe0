/*
 * Writes one domain element's user label into the sheet by rewriting the delimited label cells
 * that UserLabels reads. For a horizontal user-label placeholder it scans every table column, and
 * for a vertical one every table row. For each column or row it asks GetPlaceholderValue for the
 * domain elements there and rewrites the label cell of every one that holds the given DomHref. The
 * other segments keep their positions, and a placeholder that is neither horizontal nor vertical
 * leaves the sheet untouched.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace iFile.Project.UsrLabelPlc
{
    class UserLabelsBL
    {
        /// <summary>
        /// It updates the appropiate cell with the provided user label.       
        /// </summary>        
        /// <param name="ws">Worksheet: workbook worksheet with name of sheet.</param>
        /// <param name="lytDet">LayoutDetails: Layout where selected domain is present.</param>   
        /// <param name="DomHref">string: Domain element identifier.</param>
        /// <param name="UserLabel">string: User label to be assigned for the provided domain element</param>
        /// <param name="usrLblPlc">User label placeholder: used to get the location in the sheet so that it will be updated.</param>
public bool SetUserLabel(Worksheet ws, LayoutDetails lytDet, string DomHref, string UserLabel, Placeholder usrLblPlc)
{
	if (lytDet.IsPlaceholderHorizontal(usrLblPlc))
	{
		for (int x = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); x <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); x++)
		{
			List<DomainElement> domEles = GetPlaceholderValue.GetTopDimensionDomainForCell((ExtensionMethods.Chr(x)), lytDet.TablePlaceholder.StartRow, ref ws, ref lytDet);
			if (domEles != null)
			{
				DomainElement dimDomEle = domEles.Find(delegate(DomainElement p) { return p.DomHref == DomHref; });
				if (dimDomEle != null)
				{
					// matchIndx is the slot for the new label. totalCnt sets how many slots the
					// rebuilt cell has, however many segments the old cell held.
					int matchIndx = domEles.IndexOf(dimDomEle);
					int totalCnt = domEles.Count;
					string[] vals = null;
					// The label cell is in this table column, on the user-label placeholder's
					// start row. An empty cell leaves vals null, so every other slot is rebuilt
					// empty.
					var cellvalue = ws.get_Range((ExtensionMethods.Chr(x)) + usrLblPlc.StartRow).Value2.ToNullString();
					if (!string.IsNullOrEmpty(cellvalue))
					{
						vals = cellvalue.Split(AddUserLabel.s_Lbl);
					}
					cellvalue = string.Empty;
					// Rebuilds the cell slot by slot, with s_Lbl after every slot but the last.
					// With three elements, the match at index 1, old segments a, b, c and new
					// label n, the result is a, n, c joined by s_Lbl. Starting from an empty cell,
					// it is s_Lbl, n, s_Lbl.
					for (int i = 0; i < totalCnt; i++)
					{
						if (i == matchIndx)
						{
							if (i == totalCnt - 1)
							{
								cellvalue = cellvalue + UserLabel;
							}
							else
							{
								cellvalue = cellvalue + UserLabel + AddUserLabel.s_Lbl.ToString();
							}
						}
						else
						{
							if (i == totalCnt - 1)
							{
								if (vals != null && i < vals.Length)
									cellvalue = cellvalue + vals[i];
							}
							else
							{
								if (vals != null && i < vals.Length)
								{
									cellvalue = cellvalue + vals[i] + AddUserLabel.s_Lbl.ToString();
								}
								else
								{
									// A missing old segment still emits its separator, so later
									// slots keep their positions.
									cellvalue = cellvalue + AddUserLabel.s_Lbl.ToString();
								}
							}
						}
					}

					// check for all delimiter.
					string cellEmptyValue = string.Empty;
					int domCnt = domEles.Count;
					for (int domCntIndx = 0; domCntIndx < domCnt - 1; domCntIndx++)
					{
						cellEmptyValue += AddUserLabel.s_Lbl.ToString();
					}

					// When every slot is empty the value is just domCnt - 1 separators (two for
					// three elements), and the cell is cleared instead.
					if (cellvalue == cellEmptyValue)
					{
						cellvalue = string.Empty;
					}
					ws.get_Range((ExtensionMethods.Chr(x)) + usrLblPlc.StartRow).Value2 = cellvalue;
				}
			}
		}
	}
	else if (lytDet.IsPlaceholderVertical(usrLblPlc))
	{
		for (int y = lytDet.TablePlaceholder.StartRow; y <= lytDet.TablePlaceholder.EndRow; y++)
		{
			List<DomainElement> domEles = GetPlaceholderValue.GetLeftDimensionDomainForCell(lytDet.TablePlaceholder.StartCol, y, ref ws, ref lytDet);
			if (domEles != null)
			{
				DomainElement dimDomEle = domEles.Find(delegate(DomainElement p) { return p.DomHref == DomHref; });
				if (dimDomEle != null)
				{
					int matchIndx = domEles.IndexOf(dimDomEle);
					int totalCnt = domEles.Count;
					string[] vals = null;
					// Same rebuild as the horizontal case, with the label cell in the user-label
					// placeholder's start column on this table row.
					string cellvalue = ws.get_Range((usrLblPlc.StartCol) + y).Value2.ToNullString();
					if (!string.IsNullOrEmpty(cellvalue))
					{
						vals = cellvalue.Split(AddUserLabel.s_Lbl);
					}
					cellvalue = string.Empty;
					for (int i = 0; i < totalCnt; i++)
					{
						if (i == matchIndx)
						{
							if (i == totalCnt - 1)
							{
								cellvalue = cellvalue + UserLabel;
							}
							else
							{
								cellvalue = cellvalue + UserLabel + AddUserLabel.s_Lbl.ToString();
							}
						}
						else
						{
							if (i == totalCnt - 1)
							{
								if (vals != null && i < vals.Length)
								{
									cellvalue = cellvalue + vals[i];
								}
							}
							else
							{
								if (vals != null && i < vals.Length)
								{
									cellvalue = cellvalue + vals[i] + AddUserLabel.s_Lbl.ToString();
								}
								else
								{
									cellvalue = cellvalue + AddUserLabel.s_Lbl.ToString();
								}
							}
						}
					}


					// check for all delimiter.
					string cellEmptyValue = string.Empty;
					int domCnt = domEles.Count;
					for (int domCntIndx = 0; domCntIndx < domCnt - 1; domCntIndx++)
					{
						cellEmptyValue += AddUserLabel.s_Lbl.ToString();
					}

					if (cellvalue == cellEmptyValue)
					{
						cellvalue = string.Empty;
					}

					ws.get_Range((usrLblPlc.StartCol) + y).Value2 = cellvalue;
				}
			}
		}
	}
	// True is returned whether or not any cell held the element.
	return true;
}
    }
}
