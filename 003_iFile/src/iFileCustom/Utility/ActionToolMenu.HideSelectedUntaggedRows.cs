/*
 * Hides rows in the selected part of each layout table on the active sheet when they hold nothing
 * that counts as data, and writes "BCH" three column codes past the layout's EndCol on every row
 * it hides. For each layout it first maps each column (horizontal layouts) or row (vertical
 * layouts) to the related references of its formula, then scans the selected, still visible table
 * rows cell by cell. Vertical layouts get a second pass over rows whose primary element is
 * abstract, and such a row stays only while its group below still shows something. When every
 * table row ends up hidden, the layout's top placeholder rows and the row above the table are
 * hidden too. All of this runs between Startup.UnlockAllSheets and Startup.LockAllSheets for the
 * sheet.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.iFileCore;
using iFile.iFileCore.Classes;
using TaxonomyLoader;
using static iFile.iFileCore.Classes.ExtensionMethods;
using ExtensionMethods = iFile.iFileCore.Classes.ExtensionMethods;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        /// <summary>
        /// Works only on the active window's current selection, and reads and writes cells through
        /// Excel interop one range at a time, so each cell check is a separate interop call.
        /// </summary>
        private void HideSelectedUntaggedRows()
        {
            // Assumes the active sheet is a worksheet, because excelSheet.Name is read on the next
            // line without a null check.
            Worksheet excelSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            // A null or empty list skips all hiding work, but the sheets are still unlocked and
            // relocked.
            List<LayoutDetails> lstLayoutDetails = layoutEditorBL.GetLayoutDetailsFromSheet(excelSheet.Name, true);
            // Used below to look up element details by href, so that cells and rows whose primary
            // element is abstract can be recognised.
            TaxonomyManaging tm = new TaxonomyManaging();
            SheetDetails sheetDetails = new SheetDetails(excelSheet.Name);
            if (sheetDetails != null)
            {
                // Unlocked first because the loop below writes marker values and changes row
                // visibility; the matching LockAllSheets at the end runs only if nothing throws in
                // between.
                Startup.UnlockAllSheets(excelSheet.Name);
                bool _selected = false;
                bool _isMinTag = false;
                // _isMinTag becomes true when the SheetMinTag item list is empty or has an item
                // whose ExtLink matches this sheet's extended link; a null SheetMinTag or Items
                // leaves it false.
                if (CommonData.SheetMinTag != null && CommonData.SheetMinTag.Items != null && CommonData.SheetMinTag.Items.Count == 0)
                {
                    _isMinTag = true;
                }
                else if (CommonData.SheetMinTag != null && CommonData.SheetMinTag.Items != null && CommonData.SheetMinTag.Items.Count > 0)
                {
                    foreach (var ct in CommonData.SheetMinTag.Items)
                    {
                        if (ct.ExtLink == sheetDetails.ExtendedLink)
                        {
                            _isMinTag = true;
                            break;
                        }
                    }
                }
                if (lstLayoutDetails != null && lstLayoutDetails.Count > 0)
                {
                    for (int p = 0; p < lstLayoutDetails.Count; p++)
                    {
                        LayoutDetails layout = lstLayoutDetails[p];
                        // The "#PRIM#" placeholder decides orientation: when it is horizontal,
                        // formDict is keyed by column letter, otherwise by row number as text.
                        Placeholder layoutPrimElLabel = layout.GetPrecedencePlaceholder("#PRIM#");
                        bool isHorizontal = layout.IsPlaceholderHorizontal(layoutPrimElLabel);


                        // formDict stays empty for sheets listed in CommonData.ListFixSheets, so
                        // the zero-formula check below then finds no related references and relies
                        // only on CheckIfChildCellContains0.
                        Dictionary<string, List<string>> formDict = new Dictionary<string, List<string>>();

                        if (!CommonData.ListFixSheets.Contains(excelSheet.Name))
                        {
                            Microsoft.Office.Interop.Excel.Range rngVal = null;
                            if (isHorizontal)
                            {
                                // Only the table's first row is read for each column. Child and
                                // child-copy columns are left out of formDict, so a zero-valued
                                // formula in such a column later finds no key and gets an empty
                                // list.
                                for (int j = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); j++)
                                {
                                    if (SheetCustomization.IsChildColumnCheck(sheetDetails.SheetName, layout.LayoutName, ExtensionMethods.Chr(j)) || SheetCustomization.IsChildCopyColumnCheck(sheetDetails.SheetName, layout.LayoutName, ExtensionMethods.Chr(j)))
                                    {
                                        continue;
                                    }
                                    rngVal = excelSheet.Range[ExtensionMethods.Chr(j) + layout.TablePlaceholder.StartRow];

                                    List<string> lstFormula = new List<string>();
                                    string _formula = ZeroFormulaCalculation.GetFormulaForCell(ref rngVal);
                                    if (_formula != "" && _formula != null)
                                    {
                                        // Drops the first character before the text is passed on;
                                        // for a formula text like "=B5+B6" this leaves "B5+B6".
                                        _formula = _formula.Substring(1);
                                        ZeroFormulaCalculation.GetRelatedFormula(_formula, excelSheet, ref lstFormula, isHorizontal, layout.TablePlaceholder.StartRow.ToString());
                                    }
                                    formDict.Add(ExtensionMethods.Chr(j), lstFormula);
                                }
                            }
                            else
                            {
                                // In vertical layouts every table row contributes its StartCol
                                // cell, keyed by the row number as text, such as "12".
                                for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                                {
                                    rngVal = excelSheet.Range[layout.TablePlaceholder.StartCol + i];

                                    List<string> lstFormula = new List<string>();
                                    string _formula = ZeroFormulaCalculation.GetFormulaForCell(ref rngVal);
                                    if (_formula != "" && _formula != null)
                                    {
                                        _formula = _formula.Substring(1);
                                        ZeroFormulaCalculation.GetRelatedFormula(_formula, excelSheet, ref lstFormula, isHorizontal, layout.TablePlaceholder.StartCol);
                                    }
                                    formDict.Add(i.ToString(), lstFormula);

                                }
                            }
                        }
                        int k = 0;
                        Range tmpRange = null;

                        // Rows come from the active window's selection, not from the layout, so
                        // only the part of the table the user selected is considered.
                        Range rngselection = CommonData._WORKBOOK.Application.ActiveWindow.RangeSelection;

                        // ss and se are the first and last selected rows, clamped to the table:
                        // selecting rows 5 to 20 on a table spanning rows 8 to 15 gives 8 and 15.
                        // A selection wholly above or below the table leaves ss greater than se
                        // (rows 1 to 3 give 8 and 3), and both row loops then do nothing.
                        int ss = rngselection.Row;
                        int se = rngselection.Row - 1 + rngselection.Rows.Count;

                        if (ss <= layout.TablePlaceholder.StartRow)
                        {
                            ss = layout.TablePlaceholder.StartRow;
                        }

                        if (se >= layout.TablePlaceholder.EndRow)
                        {
                            se = layout.TablePlaceholder.EndRow;
                        }

                        // First pass: a visible row is kept once any cell counts as data; a row
                        // that leaves the column loop with _selected still false is marked and
                        // hidden. Rows that are already hidden are skipped and left as they are.
                        for (int i = ss; i <= se; i++)
                        {
                            _selected = false;
                            tmpRange = excelSheet.Range[layout.TablePlaceholder.StartCol + i];

                            if (Convert.ToBoolean(tmpRange.EntireRow.Hidden))
                            {
                                k = k + 1;
                                continue;
                            }



                            for (int j = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); j++)
                            {
                                string _strChr = ExtensionMethods.Chr(j);
                                // A cell whose primary element is abstract keeps the row, and the
                                // scan carries on to the next column, since _selected is never
                                // reset inside the column loop.
                                PrimaryElement primElContext = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(j), i, ref excelSheet, ref layout, layoutPrimElLabel, true);

                                if (primElContext != null)
                                {

                                    XsdElement xsdElBal = tm.GetElementDetailByHref(primElContext.ElHref);
                                    if (xsdElBal.IsAbstract)
                                    {
                                        _selected = true;
                                        continue;
                                    }
                                }
                                tmpRange = excelSheet.Range[ExtensionMethods.Chr(j) + i];

                                // Constant cells keep the row when they are non-empty; empty ones
                                // let the scan move on to the next column.
                                if (Convert.ToBoolean(tmpRange.HasFormula) == false)
                                {
                                    if (!string.IsNullOrEmpty(Convert.ToString(tmpRange.Value2)))
                                    {
                                        _selected = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    string _value = "";
                                    // A failure while reading Formula is ignored and leaves _value
                                    // empty, which sends the cell to the plain non-empty value
                                    // check in the last else branch.
                                    try
                                    {
                                        _value = Convert.ToString(tmpRange.Formula);
                                    }
                                    catch
                                    {

                                    }
                                    // Formulas that reach another sheet ("!"), contain the literal
                                    // text "if(", take a range (":") or use absolute references
                                    // ("$") keep the row without their value being looked at.
                                    if (_value.Contains("!") || _value.Contains("if(") || _value.Contains(":") || _value.Contains("$"))
                                    {
                                        _selected = true;
                                        continue;
                                    }
                                    else if (_value.StartsWith("=") && Convert.ToBoolean(tmpRange.Locked))
                                    {
                                        // A locked formula showing exactly "0" is the only formula
                                        // case that can still let the row be hidden; any other
                                        // value, including an empty one, keeps the row.
                                        if (!string.IsNullOrEmpty(Convert.ToString(tmpRange.Value2)) && Convert.ToString(tmpRange.Value2) == "0")
                                        {
                                            //Formula calculation
                                            List<string> lstFormula = new List<string>();
                                            // _Row holds the other axis for
                                            // CheckIfChildCellContains0: the row number in
                                            // horizontal layouts and the column letter in vertical
                                            // ones. lstFormula is taken from formDict under the
                                            // column letter or the row number respectively.
                                            string _Row = "";
                                            if (isHorizontal)
                                            {
                                                if (formDict.ContainsKey(_strChr))
                                                {
                                                    lstFormula = formDict[_strChr];
                                                }
                                                _Row = i.ToString();

                                            }
                                            else
                                            {

                                                if (formDict.ContainsKey(i.ToString()))
                                                {
                                                    lstFormula = formDict[i.ToString()];
                                                }
                                                _Row = _strChr;

                                            }
                                            bool _lstformula = true;
                                            // Each related entry without "!" is read as a row
                                            // number. If that row is visible but lies outside
                                            // ss..se, the row is kept: with ss 8 and se 15, a
                                            // visible row 20 keeps it. Hidden referenced rows and
                                            // rows inside the selection do not block hiding. A
                                            // non-numeric entry makes Convert.ToInt32 throw, and
                                            // the exception is rethrown and ends the method.
                                            for (int m = 0; m < lstFormula.Count; m++)
                                            {
                                                if (lstFormula[m].Contains("!"))
                                                {
                                                    continue;
                                                }
                                                try
                                                {
                                                    int c = Convert.ToInt32(lstFormula[m]);
                                                    if (!Convert.ToBoolean(excelSheet.Range[layout.TablePlaceholder.StartCol + c].EntireRow.Hidden))
                                                    {
                                                        if (c >= ss && c <= se)
                                                        {

                                                        }
                                                        else
                                                        {
                                                            _lstformula = false;
                                                            break;
                                                        }

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    throw ex;
                                                }

                                            }

                                            if (_lstformula)
                                            {
                                                // Only when every referenced row qualifies does
                                                // CheckIfChildCellContains0 decide: true keeps the
                                                // row, and false lets the scan go on to the next
                                                // column.
                                                bool _continue = ZeroFormulaCalculation.CheckIfChildCellContains0(excelSheet, lstFormula, _Row, isHorizontal);
                                                if (_continue)
                                                {
                                                    _selected = true;
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                _selected = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            _selected = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A formula that is not locked, or whose text does not
                                        // start with "=", keeps the row when it shows any value.
                                        if (!string.IsNullOrEmpty(Convert.ToString(tmpRange.Value2)))
                                        {
                                            _selected = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (!_selected)
                            {
                                // The "BCH" marker goes three column codes past layout.EndCol on
                                // the same row and is written before the row is hidden.
                                excelSheet.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(layout.EndCol) + 3) + i].Value2 = "BCH";
                                excelSheet.Range[layout.TablePlaceholder.StartCol + i].EntireRow.Hidden = true;
                                k = k + 1;
                            }



                        }
                        tmpRange = null;
                        // Second pass, vertical layouts only, over rows still visible after the
                        // first pass. Rows whose StartCol primary element is not abstract are left
                        // alone, and abstract rows are checked against the rows of their group.
                        if (!isHorizontal)
                        {

                            for (int i = ss; i <= se; i++)
                            {
                                _selected = false;
                                tmpRange = excelSheet.Range[layout.TablePlaceholder.StartCol + i];
                                if (Convert.ToBoolean(tmpRange.EntireRow.Hidden))
                                {
                                    continue;
                                }
                                PrimaryElement primeEl = GetPlaceholderValue.GetPrimaryElementForCell(layout.TablePlaceholder.StartCol, i, ref excelSheet, ref layout, layoutPrimElLabel, true);

                                if (primeEl != null)
                                {
                                    XsdElement xsdEl1 = tm.GetElementDetailByHref(primeEl.ElHref);
                                    if (!xsdEl1.IsAbstract)
                                    {
                                        continue;
                                    }

                                    // The group's end comes from the same-level list under the
                                    // sheet's extended link: parent is the entry with the header's
                                    // href, and endel.Row after GetExpansionOfElement is used as
                                    // the last row of the group.
                                    LayoutTaxonomy lt = new LayoutTaxonomy(layout);
                                    var prelst = lt.GetLeftPrimaryElements(ref excelSheet, layoutPrimElLabel);
                                    List<PrimaryElement> prel1 = new List<PrimaryElement>();
                                    PrimaryElement tmpel = new PrimaryElement();
                                    PrimaryElement endel = new PrimaryElement();
                                    GetSameLevelElementList(prelst, primeEl, ref prel1, sheetDetails.ExtendedLink);
                                    PrimaryElement parent = prel1.Find(hp => hp.ElHref == primeEl.ElHref);
                                    GetExpansionOfElement(parent, ref endel);

                                    for (int j = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); j++)
                                    {
                                        // When the header row and the group's last row both fall
                                        // inside the selection, the header stays only if some
                                        // visible cell in this column between them, the header row
                                        // included, is non-empty.
                                        if (primeEl.Row >= ss && endel.Row <= se)
                                        {
                                            for (int y = primeEl.Row; y <= endel.Row; y++)
                                            {


                                                tmpRange = excelSheet.Range[ExtensionMethods.Chr(j) + y];
                                                if (Convert.ToBoolean(tmpRange.EntireRow.Hidden))
                                                {
                                                    continue;
                                                }

                                                if (!string.IsNullOrEmpty(Convert.ToString(tmpRange.Value2)))
                                                {
                                                    _selected = true;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // When the group reaches outside the selection, the
                                            // header stays if any row below it up to endel.Row is
                                            // visible. For a header on row 10 whose group ends at
                                            // row 18 with a selection of 8 to 15, rows 11 to 18
                                            // are checked. Visibility is per row, so every column
                                            // gives the same answer.
                                            bool _loop = false;

                                            for (int y = primeEl.Row + 1; y <= endel.Row; y++)
                                            {
                                                tmpRange = excelSheet.Range[ExtensionMethods.Chr(j) + y];
                                                if (!Convert.ToBoolean(tmpRange.EntireRow.Hidden))
                                                {
                                                    _loop = true;
                                                    break;
                                                }
                                            }
                                            if (_loop)
                                            {
                                                _selected = true;
                                                break;
                                            }
                                            else
                                            {

                                                continue;
                                            }

                                        }
                                        if (_selected)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // A header that no column kept is marked and hidden the same way
                                // as in the first pass.
                                if (!_selected)
                                {
                                    excelSheet.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(layout.EndCol) + 3) + i].Value2 = "BCH";
                                    excelSheet.Range[layout.TablePlaceholder.StartCol + i].EntireRow.Hidden = true;

                                    k = k + 1;
                                }
                                tmpRange = null;
                            }

                        }

                        //Check if total row hidden than Hide top placeholder row completely
                        k = 0;
                        // The count covers the whole table, not just the selection, so rows hidden
                        // earlier by any means count too; a table on rows 10 to 14 needs k to
                        // reach 5.
                        for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                        {

                            tmpRange = excelSheet.Range[layout.TablePlaceholder.StartCol + i];
                            if (Convert.ToBoolean(tmpRange.EntireRow.Hidden) == true)
                            {
                                k = k + 1;
                            }

                        }
                        if (k == (layout.TablePlaceholder.EndRow - layout.TablePlaceholder.StartRow) + 1)
                        {
                            // Each top placeholder row that is still visible is marked with "BCH"
                            // and hidden. The row directly above the table start, such as row 9
                            // for a table starting at row 10, is then hidden without a marker.
                            foreach (Placeholder toppH in layout.TopPlaceholders())
                            {
                                tmpRange = excelSheet.Range[toppH.StartCol + toppH.StartRow];
                                if (Convert.ToBoolean(tmpRange.EntireRow.Hidden) == true)
                                {
                                    continue;
                                }
                                excelSheet.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(layout.EndCol) + 3) + toppH.StartRow].Value2 = "BCH";
                                tmpRange.EntireRow.Hidden = true;
                            }
                            Microsoft.Office.Interop.Excel.Range rng = excelSheet.Range[layout.TablePlaceholder.StartCol + (layout.TablePlaceholder.StartRow - 1)];
                            rng.EntireRow.Hidden = true;

                        }

                    }

                    // Moves the selection to A1 after the rows are hidden; this runs only when the
                    // sheet has layout details.
                    excelSheet.Range["A1"].Select();
                }



                // Relocks the sheets unlocked at the start, after all layouts have been handled.
                Startup.LockAllSheets(excelSheet.Name);
            }
        }
    }
}
