/*
 * Reads the user labels typed into a worksheet's layouts and ties each label to the element it
 * labels. Both methods load the sheet's layouts through SheetEditorBL, find user-label
 * placeholders by id, and address cells by joining a column string with a row number.
 * GetUserDefPrimLabel pairs each label cell with the primary element on the same row or column.
 * GetuserDefDomLabel splits each label cell on AddUserLabel.s_Lbl and groups the labelled domain
 * elements by DimHref; this is the same slot format that UserLabelsBL.SetUserLabel writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace iFile.Project.UsrLabelPlc
{
    class UserLabels
    {
        /// <summary>
        /// It returns the list of primary elements with the user labels defined by user for the worksheet.        
        /// </summary>
        /// <param name="ws">Worksheet: worksheet whose layouts are read.</param>
public List<PrimaryElement> GetUserDefPrimLabel(ref Worksheet ws)
{
	List<PrimaryElement> lbls = new List<PrimaryElement>();
	LayoutEditorBL lytBl = new LayoutEditorBL();
	SheetEditorBL sheetBl = new SheetEditorBL();
	// Layouts come from the sheet details found by the worksheet name. Each layout is scanned on
	// its own, and the results from all layouts go into one list.
	SheetDetails sheetDet = sheetBl.GetSheetDetails(ws.Name, true, true);
	for (int i = 0; i < sheetDet.Layouts.Count; i++)
	{
		LayoutDetails lytDet = sheetDet.Layouts[i];
		Placeholder usrLblPlc = lytDet.Placeholders.Find(delegate(Placeholder p)
		{
			return p.PlaceholderId == "#PRMUSRLBL#";
		});
		Placeholder primPlc = lytDet.Placeholders.Find(delegate(Placeholder p)
		{
			return p.PlaceholderId == "#PRIM#";
		});
		// A layout without a #PRMUSRLBL# placeholder adds nothing. The #PRIM# placeholder is used
		// for the element lookup only after a user-label placeholder is found.
		if (usrLblPlc != null)
		{
			// Vertical case: there is one label per row of the placeholder. The primary element is
			// read from the #PRIM# start column on that row, and the label from the user-label
			// start column.
			if (lytDet.IsPlaceholderVertical(usrLblPlc))
			{
				string col = primPlc.StartCol;
				for (int y = usrLblPlc.StartRow; y <= usrLblPlc.EndRow; y++)
				{
					PrimaryElement primEle = GetPlaceholderValue.GetPrimaryElementForCell(col, y, ref ws, ref lytDet, primPlc);
					string val = ws.get_Range(usrLblPlc.StartCol + y).Value2.ToNullString();
					primEle.UserLabel = val;
					
					// The label is set on the element before this test, but only elements whose
					// label cell gives a non-null string are returned.
					if (val!=null)
					lbls.Add(primEle);
				}
			}
			else
			{
				// Horizontal case: columns are walked by stepping the value Asc gives for the
				// start and end columns and turning each value back into a column string with Chr.
				// The element comes from the #PRIM# start row and the label from the user-label
				// start row of the same column.
				int row = primPlc.StartRow;
				for (int x = ExtensionMethods.Asc(usrLblPlc.StartCol); x <= ExtensionMethods.Asc(usrLblPlc.EndCol); x++)
				{
					PrimaryElement primEle = GetPlaceholderValue.GetPrimaryElementForCell((x).Chr().ToString(), row, ref ws, ref lytDet, primPlc);
					string val = ws.get_Range(((x).Chr()) + usrLblPlc.StartRow).Value2.ToNullString();
					primEle.UserLabel = val;

					if (val != null)
						lbls.Add(primEle);
				}
			}
		}
	}
	return lbls;
}

        /// <summary>
        /// It returns the domain elements with user labels defined by user, grouped by dimension, for the worksheet.        
        /// </summary>
        /// <param name="ws">Worksheet: worksheet whose layouts are read.</param>
public Dictionary<string, List<DomainElement>> GetuserDefDomLabel(ref Worksheet ws)
{
	// Keyed by DimHref. Within one list a DomHref appears at most once, because later cells that
	// carry the same domain element are skipped.
	Dictionary<string, List<DomainElement>> lbls = new Dictionary<string, List<DomainElement>>();
	LayoutEditorBL lytBl = new LayoutEditorBL();
	SheetEditorBL sheetBl = new SheetEditorBL();
	SheetDetails sheetDet = sheetBl.GetSheetDetails(ws.Name, true, true);
	for (int i = 0; i < sheetDet.Layouts.Count; i++)
	{
		LayoutDetails lytDet = sheetDet.Layouts[i];
		int domainCnt = 0;
		Placeholder leftPlc = null;
		Placeholder topPlc = null;

		// The same id is looked up among both the left and the top placeholders, so a layout can
		// carry labels on both axes and both loops below may run.
		Placeholder usrLblPlc = lytDet.LeftPlaceholders().Find(delegate(Placeholder p)
		{
			return p.PlaceholderId == "#DIMUSRLBL#";
		});
		if (usrLblPlc != null)
		{
			leftPlc = usrLblPlc;
		}
		usrLblPlc = lytDet.TopPlaceholders().Find(delegate(Placeholder p)
		{
			return p.PlaceholderId == "#DIMUSRLBL#";
		});
		if (usrLblPlc != null)
		{
			topPlc = usrLblPlc;
		}

		if (leftPlc != null)
		{
			// Left axis: there is one label cell per table row, in the column just before the
			// table's start column. It holds segments for every left domain element of that row.
			for (int y = lytDet.TablePlaceholder.StartRow; y <= lytDet.TablePlaceholder.EndRow; y++)
			{
				
				List<DomainElement> domEles = GetPlaceholderValue.GetLeftDimensionDomainForCell(lytDet.TablePlaceholder.StartCol, y, ref ws, ref lytDet);
				string val = null;
				val = ws.get_Range((ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) - 1)) + y).Value2.ToNullString();
				List<Placeholder> domPlcs = lytDet.LeftPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == "#DOM#"; });
				if (domPlcs != null)
				{
					// Sorting the #DOM# placeholders by StartCol pairs index dimCnt with
					// domEles[dimCnt] in the loop below.
					domPlcs.Sort(delegate(Placeholder x, Placeholder y1) { return x.StartCol.CompareTo(y1.StartCol); });
				}
				domainCnt = domPlcs.Count;
				for (int dimCnt = 0; dimCnt < domainCnt; dimCnt++)
				{
					// LabelValue is read from the #DOM# placeholder's own column on this row and
					// is left unchanged when that cell is empty.
					var lblObj = ws.get_Range((domPlcs[dimCnt].StartCol + y)).Value2;
					if (lblObj != null)
						domEles[dimCnt].LabelValue = lblObj.ToString();
				}

				string[] vals = null;
				if (val != null)
				{
					// Segment i of the split cell belongs to domain element i. Elements beyond the
					// number of segments in the cell get no user label.
					vals = val.Split(AddUserLabel.s_Lbl);
					Predicate<DomainElement> dimMatchExp = null;
					for (int eleIndx = 0; eleIndx < domEles.Count && eleIndx < vals.Length; eleIndx++)
					{
						if (vals[eleIndx] != null && vals[eleIndx] != "")
						{
							domEles[eleIndx].UserLabel = vals[eleIndx];
							if (lbls.Keys.Contains(domEles[eleIndx].DimHref))
							{
								// The delegate is built once per cell, but it captures the
								// variable eleIndx itself. Each Find therefore compares against
								// the DomHref of the current element.
								if (dimMatchExp == null) dimMatchExp = delegate(DomainElement p) { return p.DomHref == domEles[eleIndx].DomHref; };
								if (lbls[domEles[eleIndx].DimHref].Find(dimMatchExp) == null)
									lbls[domEles[eleIndx].DimHref].Add(domEles[eleIndx]);
							}
							else
							{
								// The first labelled element of a dimension starts that
								// dimension's list.
								List<DomainElement> temp = new List<DomainElement>();
								temp.Add(domEles[eleIndx]);
								lbls.Add(domEles[eleIndx].DimHref, temp);
							}
						}
					}
				}
			}
		}



		if (topPlc != null)
		{
			// Top axis: there is one label cell per table column, two rows above the table's start
			// row. The column expression Chr(Asc(StartCol) + (x - Asc(StartCol))) reduces to
			// Chr(x).
			for (int x = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); x <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); x++)
			{
				List<DomainElement> domEles = GetPlaceholderValue.GetTopDimensionDomainForCell((ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) + (x - ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol)))), lytDet.TablePlaceholder.StartRow, ref ws, ref lytDet);
				string val = null;
				val = ws.get_Range((ExtensionMethods.Chr(ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol) + (x - ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol)))) + (lytDet.TablePlaceholder.StartRow - 2)).Value2.ToNullString();
				List<Placeholder> domPlcs = lytDet.TopPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == "#DOM#"; });
				if (domPlcs != null)
				{
					// Top #DOM# placeholders are ordered by StartRow, so the topmost domain row
					// pairs with domEles[0].
					domPlcs.Sort(delegate(Placeholder xp, Placeholder yp) { return xp.StartRow.CompareTo(yp.StartRow); });
				}

				domainCnt = domPlcs.Count;
				for (int dimCnt = 0; dimCnt < domainCnt; dimCnt++)
				{
					// Each domain row's label sits in the column at the same offset from that
					// placeholder's StartCol as x is from the table's StartCol. For example, with
					// the table starting in C and x at E, a placeholder starting in C is read at E
					// on its own StartRow.
					var lblObj = ws.get_Range((ExtensionMethods.Chr(ExtensionMethods.Asc(domPlcs[dimCnt].StartCol) + (x - ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol)))) + (domPlcs[dimCnt].StartRow)).Value2;
					if (lblObj != null)
						domEles[dimCnt].LabelValue = lblObj.ToString();
				}


				string[] vals = null;
				if (val != null)
				{
					vals = val.Split(AddUserLabel.s_Lbl);
					Predicate<DomainElement> dimMatchExp = null;
					// As on the left axis, a non-empty segment i becomes the user label of domain
					// element i.
					for (int eleIndx = 0; eleIndx < domEles.Count; eleIndx++)
					{
						if (vals[eleIndx] != null && vals[eleIndx] != "")
						{
							domEles[eleIndx].UserLabel = vals[eleIndx];
							if (lbls.Keys.Contains(domEles[eleIndx].DimHref))
							{
								if (dimMatchExp == null) dimMatchExp = delegate(DomainElement p) { return p.DomHref == domEles[eleIndx].DomHref; };
								if (lbls[domEles[eleIndx].DimHref].Find(dimMatchExp) == null)
									lbls[domEles[eleIndx].DimHref].Add(domEles[eleIndx]);
							}
							else
							{
								List<DomainElement> temp = new List<DomainElement>();
								temp.Add(domEles[eleIndx]);
								lbls.Add(domEles[eleIndx].DimHref, temp);
							}
						}
					}
				}
			}
		}
	}
	return lbls;
}
    }
}
