/*
 * Writes saved typed-dimension data back into a worksheet laid out by a LayoutDetails, then runs
 * follow-up sheet steps. SetDataInLayout builds a comma-joined domain key for each table row (left
 * layouts) or table column (top layouts) from worksheet cells. It looks up the first
 * TypedDimLayoutData whose strDom equals that key and writes that entry's company label and
 * PrimaryData values into the matching cells. Footnotes are set whatever the cell's lock state,
 * unlocked cells take values directly, and locked cells accept only text blocks, dropdown values
 * or formulas. Afterwards, serial numbers are refreshed for numeric typed domains in certain AR
 * layouts, each table column goes to CheckAndCopyColumn, and child tables are linked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;


namespace iFile.iFileCore.Classes
{
    partial class TypedMembers
    {
        /// <summary>
        /// dimPos selects the orientation: PlaceholderType.Left walks table rows and
        /// PlaceholderType.Top walks table columns. Any other value, null included, skips all
        /// writing and goes straight to the post-processing steps. The method returns true on every
        /// path that does not throw.
        /// </summary>
        public static bool SetDataInLayout(List<TypedDimLayoutData> lytdata, Worksheet ws, LayoutDetails lyt, string dimPos)
        {
            // Stays empty when dimPos is null or empty, so GetPlaceholderInRegion is never called
            // with such a region.
            List<Placeholder> domPlaceholders = new List<Placeholder>();

            if ((!(dimPos == null)) && (!(dimPos == String.Empty)))
            {
                domPlaceholders = lyt.GetPlaceholderInRegion("#DOM#", (dimPos));
            }
            // Date placeholders are always taken from the top region. Both branches read them by
            // row, so the dates sit in header rows above each data column.
            List<Placeholder> startDatePlaceholders = lyt.GetPlaceholderInRegion("#STDT#", PlaceholderType.Top);
            List<Placeholder> endDatePlaceholders = lyt.GetPlaceholderInRegion("#ENDT#", PlaceholderType.Top);
            // Null when the layout has no company placeholder, and then no company label is
            // written in either branch.
            Placeholder ph = lyt.Placeholders.Find(ph1 => ph1.PlaceholderId == PlaceholderIdentifier.Company);

            if (dimPos == PlaceholderType.Left)
            {
                // Left layout: each table row is one typed member, identified by the values in its
                // #DOM# columns.
                for (int rowindex = lyt.TablePlaceholder.StartRow; rowindex <= lyt.TablePlaceholder.EndRow; rowindex++)
                {
                    string domval1 = string.Empty;
                    if ((domPlaceholders.Count > 0))
                    {
                        foreach (Placeholder ph1 in domPlaceholders)
                        {
                            // Each domain column's cell in this row is appended with a leading
                            // comma. For DOM columns B and C holding X and Y, this gives ",X,Y",
                            // which is trimmed below to "X,Y".
                            domval1 = domval1 + "," + Convert.ToString(ws.Range[string.Concat(ph1.StartCol, rowindex), Type.Missing].Value2);
                        }
                        // TrimStart removes every leading comma, so empty leading cells vanish. If
                        // B is empty and C holds Y, ",,Y" becomes "Y"; if all cells are empty the
                        // key is "" and the row is skipped.
                        domval1 = domval1.TrimStart(",".ToCharArray());
                    }
                    if ((domval1 != string.Empty))
                    {

                        foreach (TypedDimLayoutData typlytdata in lytdata)
                        {
                            // The match against the saved key is exact and case-sensitive. Because
                            // of the break below, only the first matching entry is applied.
                            if (domval1 == typlytdata.strDom)
                            {
                                if (ph != null)
                                {
                                    Range rangeComp = ws.Range[string.Concat(ph.StartCol, rowindex), Type.Missing];
                                    rangeComp.Value2 = typlytdata.compLabel;
                                }
                                int k = 0;
                                // j walks the table columns by character code while k indexes
                                // primData by position. primData must therefore hold one entry for
                                // each table column from StartCol on, and k advances even when a
                                // column is skipped.
                                int j = lyt.TablePlaceholder.StartCol.Asc();
                                for (j = j; j <= lyt.TablePlaceholder.EndCol.Asc(); j++)
                                {
                                    PrimaryData objprimdata = typlytdata.primData[k];
                                    // The column's primary element reference comes from the
                                    // layout's top primary row; columns with no reference are
                                    // skipped.
                                    string strPrimaryHref = Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(j), lyt.GetTopPrimaryRow()), Type.Missing].Value2);
                                    if ((!string.IsNullOrEmpty(strPrimaryHref)) && (objprimdata != null))
                                    {
                                        string strstartDate = null;
                                        string strenddate = null;

                                        if (startDatePlaceholders.Count > 0)
                                        {
                                            // Dates come from the first start-date and end-date
                                            // placeholder rows of this column. Without start-date
                                            // placeholders both stay null, and the saved dates
                                            // must then be null too to match.
                                            strstartDate = Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(j), startDatePlaceholders[0].StartRow), Type.Missing].Value2);
                                            strenddate = Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(j), endDatePlaceholders[0].StartRow), Type.Missing].Value2);
                                        }
                                        // A value is written only when the href, the column letter
                                        // (compared case-insensitively), the start date and the
                                        // end date all equal what was saved. A moved column or a
                                        // changed date therefore leaves the cell untouched.
                                        if (((((strPrimaryHref == objprimdata.primaryHref) && (objprimdata.strCol.ToLower() == ExtensionMethods.Chr(j).ToLower())) && (objprimdata.starDate == strstartDate)) && (objprimdata.endDate == strenddate)))
                                        {
                                            Range formula = ws.Range[string.Concat(ExtensionMethods.Chr(j), rowindex), Type.Missing];

                                            if (objprimdata.IsFootNote)
                                            {
                                                FootNotesBL footNote = new FootNotesBL(true);

                                                // The footnote is set between UnlockAllSheets and
                                                // LockAllSheets for this sheet. Because this happens
                                                // before the lock check below, it is written
                                                // whatever the cell's lock state.
                                                Startup.UnlockAllSheets(ws.Name);
                                                footNote.SetFootNote(ws, objprimdata.footNote, formula.Row, ExtensionMethods.Chr(formula.Column));
                                                Startup.LockAllSheets(ws.Name);

                                                footNote = null;
                                            }

                                            // Unlocked cells take the saved value as it is; locked
                                            // cells fall through to the narrower cases below.
                                            if (Convert.ToBoolean(formula.Locked) == false)
                                            {
                                                formula.Value2 = objprimdata.strVal;
                                            }
                                            else
                                            {
                                                if (objprimdata.IsTextBlock)
                                                {
                                                    FootNotesBL fn = new FootNotesBL(false);
                                                    // Text blocks go through a FootNotesBL constructed
                                                    // with false instead of being written into the cell
                                                    // value.
                                                    fn.SetTextBlock(ws, objprimdata.textBlock, formula.Row, ExtensionMethods.Chr(formula.Column));
                                                    fn = null;
                                                }
                                                else
                                                {
                                                    // Added for Dropdown in datainitialize before applyng Formula
                                                    if (CheckPrimaryElement.IsCurrentCellTextDropDown(ExtensionMethods.Chr(formula.Column), formula.Row, ref ws))
                                                    {
                                                        formula.Value2 = objprimdata.strVal;
                                                        // After the dropdown value is written, the cell's
                                                        // lock is set through SetDropdownCellLock with
                                                        // false.
                                                        DropdownCustomizations.SetDropdownCellLock(lyt, ExtensionMethods.Chr(formula.Column), formula.Row, ws, false);
                                                    }
                                                    else
                                                    {
                                                        // A locked cell that is not a dropdown receives a
                                                        // non-empty value only when its current content is
                                                        // recognised as a formula; other locked cells keep
                                                        // their content.
                                                        if ((!string.IsNullOrEmpty(objprimdata.strVal)) && CheckPrimaryElement.IsCurrentCellFormula(ExtensionMethods.Chr(formula.Column), formula.Row, ref ws))
                                                        {
                                                            formula.Value2 = objprimdata.strVal;
                                                        }
                                                    }
                                                }
                                            }


                                        }
                                    }
                                    k = k + 1;
                                }
                                // Stops at the first matching entry, so a duplicate key in lytdata
                                // cannot write the same row twice.
                                break;
                            }
                        }
                    }
                }
            }
            else if (dimPos == PlaceholderType.Top)
            {

                // Top layout: each table column is one typed member, and its key is built from
                // cells in that column.
                for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                {

                    string strdom = string.Empty;

                    if ((domPlaceholders.Count > 0))
                    {
                        string strdom1 = string.Empty;

                        // The top domain row leads the key when a company placeholder or a
                        // restated domain is present, as GetDataFromLayout builds the saved key.
                        if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, ws, out strdom1) || CustomDateEditor.IsRestatedDomainPresentInLayout(lyt, ws, out strdom1))
                        {
                            strdom = strdom + "," + Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(i), lyt.GetTopDomainRow()), Type.Missing].Value2);
                        }
                        foreach (Placeholder ph1 in domPlaceholders)
                        {
                            // A #DOM# row contributes only when the cell in the left domain column
                            // of that row passes isValidDim.
                            if (isValidDim(Convert.ToString(ws.Range[string.Concat(lyt.GetLeftDomainCol(), ph1.StartRow), Type.Missing].Value2)))
                                strdom = strdom + "," + Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(i), ph1.StartRow), Type.Missing].Value2);
                        }

                        // Unlike the left branch, the start and end date values become part of the
                        // key itself, after the domain values.
                        if (startDatePlaceholders != null && startDatePlaceholders.Count > 0)
                            strdom = strdom + "," + Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(i), startDatePlaceholders[0].StartRow), Type.Missing].Value2);

                        if (endDatePlaceholders != null && endDatePlaceholders.Count > 0)
                            strdom = strdom + "," + Convert.ToString(ws.Range[string.Concat(ExtensionMethods.Chr(i), endDatePlaceholders[0].StartRow), Type.Missing].Value2);

                        // With a top domain of A, one valid #DOM# row holding M, and dates D1 and
                        // D2, the trimmed key is "A,M,D1,D2".
                        strdom = strdom.TrimStart(",".ToCharArray());
                    }

                    if ((strdom != string.Empty))
                    {
                        foreach (TypedDimLayoutData typlytdata in lytdata)
                        {
                            if (strdom == typlytdata.strDom)
                            {
                                if (ph != null)
                                {
                                    // The company label goes into the company placeholder's row
                                    // within this column.
                                    Range rangePhStartCol = ws.Range[string.Concat(ExtensionMethods.Chr(i), ph.StartRow), Type.Missing];
                                    rangePhStartCol.Value2 = typlytdata.compLabel;
                                }
                                int k = 0;
                                int j = lyt.TablePlaceholder.StartRow;

                                for (j = j; j <= lyt.TablePlaceholder.EndRow; j++)
                                {
                                    // k indexes primData by position as j walks the table rows, so
                                    // primData needs one entry for each table row from StartRow
                                    // on.
                                    PrimaryData objprimdata = typlytdata.primData[k];
                                    string strPrimaryHref = Convert.ToString(ws.Range[string.Concat(lyt.GetLeftPrimaryCol(), j), Type.Missing].Value2);
                                    if ((!string.IsNullOrEmpty(strPrimaryHref)) && (objprimdata != null))
                                    {
                                        // Matching here uses only the href and the saved row
                                        // number, because the dates were already checked through
                                        // the key.
                                        if (((strPrimaryHref == objprimdata.primaryHref) && (objprimdata.Row == j)))
                                        {

                                            Range formula = ws.Range[string.Concat(ExtensionMethods.Chr(i), j), Type.Missing];

                                            if (objprimdata.IsFootNote)
                                            {
                                                FootNotesBL footNote = new FootNotesBL(true);

                                                Startup.UnlockAllSheets(ws.Name);
                                                footNote.SetFootNote(ws, objprimdata.footNote, formula.Row, ExtensionMethods.Chr(formula.Column));
                                                footNote = null;
                                                // The footnote is applied before the lock check
                                                // below, so it is set whatever the cell's lock
                                                // state.
                                                Startup.LockAllSheets(ws.Name);
                                            }

                                            if (Convert.ToBoolean(formula.Locked) == false)
                                            {
                                                formula.Value2 = objprimdata.strVal;
                                            }
                                            else
                                            {
                                                if (objprimdata.IsTextBlock)
                                                {
                                                    FootNotesBL fn = new FootNotesBL(false);
                                                    fn.SetTextBlock(ws, objprimdata.textBlock, formula.Row, ExtensionMethods.Chr(formula.Column));
                                                    fn = null;
                                                }
                                                else
                                                {
                                                    // Added for Dropdown in datainitialize before applyng Formula
                                                    if (CheckPrimaryElement.IsCurrentCellTextDropDown(ExtensionMethods.Chr(formula.Column), formula.Row, ref ws))
                                                    {
                                                        formula.Value2 = objprimdata.strVal;
                                                        DropdownCustomizations.SetDropdownCellLock(lyt, ExtensionMethods.Chr(formula.Column), formula.Row, ws, false);
                                                    }
                                                    else
                                                    {
                                                        // Unlike the left branch, this fallback tests the
                                                        // saved value itself: only text starting with = is
                                                        // written, whatever the cell currently holds.
                                                        if (!string.IsNullOrEmpty(objprimdata.strVal) && (objprimdata.strVal.StartsWith("=")))
                                                        {
                                                            formula.Value2 = objprimdata.strVal;
                                                        }
                                                    }
                                                }
                                            }


                                        }
                                    }
                                    k = k + 1;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // For each left #DOM# placeholder, the typed domain reference is read from the top
            // domain row of its column and looked up in the taxonomy.
            foreach (Placeholder Pholder in lyt.LeftPlaceholders())
            {
                if (Pholder.PlaceholderId == "#DOM#")
                {
                    string typeddomain = Convert.ToString(ws.Range[string.Concat(Pholder.StartCol, lyt.GetTopDomainRow()), Type.Missing].Value2);

                    TaxonomyLoader.CustomItemType customItems = new TaxonomyLoader.CustomItemType();
                    var taxnMang = new TaxonomyLoader.TaxonomyManaging();
                    var xsdElement = taxnMang.GetElementDetailByHref(typeddomain);
                    if (xsdElement != null)
                    {
                        // Serial numbers are refreshed only for numeric typed domains, and only in
                        // the four AR layouts tested here. The call runs once for each qualifying
                        // placeholder.
                        if (IsNumericTypeTypedMember(xsdElement.TypedDomainRef, ref customItems) && (CommonData.IsARIndebtednessLayout2(lyt) || CommonData.isARSectionE_ii(lyt) || CommonData.IsARIndebtednessLayout1(lyt) || CommonData.IsARSectionBLayout1(lyt)))
                        {
                            UpdateSerialNumbersInLayout(ws, lyt);
                        }
                    }
                }
            }
            for (int colIndex = lyt.TablePlaceholder.StartCol.Asc(); colIndex <= lyt.TablePlaceholder.EndCol.Asc(); colIndex++)
            {
                // Each table column letter is passed to CheckAndCopyColumn together with the sheet
                // name and the layout name.
                SheetCustomization.CheckAndCopyColumn(ws.Name, lyt.LayoutName, ExtensionMethods.Chr(colIndex));
            }
            // Child table linking is skipped only for the layout recognised by
            // IsARIndebtednessLayout2.
            if (!CommonData.IsARIndebtednessLayout2(lyt))
            {
                SheetCustomization.CheckAndLinkChildTable(ws.Name);
            }
            // Nothing here returns false; failures surface as exceptions from the worksheet or
            // helper calls.
            return true;
        }

    }
}
