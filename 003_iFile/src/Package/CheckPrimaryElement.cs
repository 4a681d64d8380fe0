/*
 * Classifies worksheet cells by their fill and border formatting, decides whether scoping answers
 * hide a layout, removes inserted line items from a table, and decides whether an element's data
 * type allows a unit scale change. The cell checks each read one cell through the Excel interop
 * Range. They return false when a COM property read throws, so callers get a plain yes or no.
 * DeleteIfNewLineItem works on the active sheet and active cell. It finds the layout and the
 * orientation of its primary placeholder, rewrites the table's '+'-joined formulas to drop the
 * item, and only then deletes the row or column. All sheets are unlocked around that edit.
 */
using System;
using System.Collections.Generic;
using iFile.Classes;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using ZenvaNia.Classes;
using iFile.TaxonomyViewer;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package
{
    class CheckPrimaryElement
    {
        #region Check Cell Type - On Sheet

        /// <summary>
        /// True only for fill pattern 11 with pattern colour index 15 and colour index 2. The
        /// address is the column letters joined to the row, so col "C" and row 12 give "C12".
        /// get_Range runs outside the try, so a malformed address throws to the caller instead of
        /// returning false.
        /// </summary>
        public static bool IsCurrentCellTextBlock(string col, int row, ref Worksheet ws)
        {
            Range cellRange = ws.get_Range(col + row, Type.Missing);
            try
            {
                if (cellRange.Interior.Pattern == 11 && cellRange.Interior.PatternColorIndex == 15 && cellRange.Interior.ColorIndex == 2)
                {
                    return true;
                }
            }
            catch
            { }

            return false;
        }

        /// <summary>
        /// Uses the same colour test as IsCurrentCellTextBlock but also accepts pattern 14, so
        /// every cell that passes IsCurrentCellTextBlock passes this check too.
        /// </summary>
        public static bool IsCurrentCellText(string col, int row, ref Worksheet ws)
        {
            Range cellRange = ws.get_Range(col + row, Type.Missing);
            try
            {
                if ((cellRange.Interior.Pattern == 11 || cellRange.Interior.Pattern == 14) && cellRange.Interior.PatternColorIndex == 15 && cellRange.Interior.ColorIndex == 2)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Has the same pattern and pattern colour as a text block and differs only in colour index
        /// 36 instead of 2.
        /// </summary>
        public static bool IsCurrentCellTextDropDown(string col, int row, ref Worksheet ws)
        {
            Range cellRange = ws.get_Range(col + row, Type.Missing);
            try
            {
                if (cellRange.Interior.Pattern == 11 && cellRange.Interior.PatternColorIndex == 15 && cellRange.Interior.ColorIndex == 36)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Looks at colour index 15 alone; pattern and pattern colour are ignored.
        /// </summary>
        public static bool IsCurrentCellGrayout(string col, int row, ref Worksheet ws)
        {
            Range cellRange = ws.get_Range(col + row, Type.Missing);
            try
            {
                if (cellRange.Interior.ColorIndex == 15)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Both conditions are needed: formula text starting with "=" and colour index 37. A
        /// constant such as 5 has formula text "5" and fails the first test whatever its colour.
        /// </summary>
        public static bool IsCurrentCellFormulaCell(string col, int row, ref Worksheet ws)
        {
            Range cellRange = ws.get_Range(col + row, Type.Missing);
            try
            {
                bool IsFormula = false;
                string formula = string.Empty;
                // If reading the formula throws, the text stays empty, so the cell counts as not a
                // formula instead of aborting the check.
                try
                {
                    formula = Convert.ToString(cellRange.Formula);
                }
                catch
                { }

                if (formula.StartsWith("="))
                {
                    IsFormula = true;
                }
                if (IsFormula && cellRange.Interior.ColorIndex == 37)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Colour index 19 alone marks a default-value cell.
        /// </summary>
        public static bool IsCurrentCellWithDefaultValue(string col, int row, ref Worksheet ws)
        {
            Range cellRange = ws.get_Range(col + row, Type.Missing);
            try
            {
                if (cellRange.Interior.ColorIndex == 19)
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }


        /// <summary>
        /// This overload takes a full address such as "D7". Unlike the column-and-row overload, the
        /// range lookup is inside the try, so a bad address returns false instead of throwing.
        /// </summary>
        public static bool IsCurrentCellWithDefaultValue(string cellRef, Worksheet objSheet)
        {
            bool res = false;
            try
            {
                Range cell = objSheet.get_Range(cellRef, Type.Missing);
                if (cell.Interior.ColorIndex == 19)
                {
                    return true;
                }
            }
            catch { }
            return res;
        }

        #endregion Check Cell Type

        /// <summary>
        /// A cell counts as disabled when its diagonal-down border is a continuous line or its
        /// colour index is 15; either one is enough. Any COM error yields false.
        /// </summary>
        public static bool IsCellDisable(int row, string col, Worksheet objSheet)
        {
            bool res = false;
            try
            {
                Range cell = objSheet.get_Range(col + row, Type.Missing);

                if (Convert.ToInt32(cell.Borders[XlBordersIndex.xlDiagonalDown].LineStyle) == (int)XlLineStyle.xlContinuous || cell.Interior.ColorIndex == 15)
                {
                    res = true;
                }
            }
            catch { }

            return res;
        }

        /// <summary>
        /// This address-string overload tests only the diagonal-down border. A cell with colour
        /// index 15 and no diagonal is disabled under the other overload but not here.
        /// </summary>
        public static bool IsCellDisable(string cellRef, Worksheet objSheet)
        {
            bool res = false;
            try
            {
                Range cell = objSheet.get_Range(cellRef, Type.Missing);

                if (Convert.ToInt32(cell.Borders[XlBordersIndex.xlDiagonalDown].LineStyle) == (int)XlLineStyle.xlContinuous)
                {
                    res = true;
                }
            }
            catch { }
            return res;
        }

        #region Disable Layout Check

        /// <summary>
        /// Returns true when any scoping question hides, on this sheet, a whole layout (IsCell
        /// false) whose name equals lytDet.LayoutName. Find takes only the first hide entry for the
        /// sheet in each question, so later entries for the same sheet in that question are not
        /// looked at. A null or empty list, or any exception, gives false.
        /// </summary>
        public static bool IsLayoutDisable(Worksheet objSheet, LayoutDetails lytDet)
        {
            bool res = false;
            try
            {
                ScopingShowHide scopesh = new ScopingShowHide();
                List<ScopingQuestionForShowHide> lstScopeSH = scopesh.CheckScopingQuestForShowHide();
                if (lstScopeSH != null && lstScopeSH.Count > 0)
                {
                    foreach (ScopingQuestionForShowHide SQSH in lstScopeSH)
                    {
                        if (SQSH != null)
                        {
                            if (SQSH.lstSheetRowColToHide != null && SQSH.lstSheetRowColToHide.Count > 0)
                            {
                                SheetRowsColumnsToHide CheckIsCell = SQSH.lstSheetRowColToHide.Find(p => p.Sheetname == objSheet.Name);
                                if (CheckIsCell != null)
                                {
                                    if (!String.IsNullOrEmpty(CheckIsCell.Layoutname) && !String.IsNullOrEmpty(CheckIsCell.Sheetname) && CheckIsCell.IsCell == false)
                                    {
                                        if (lytDet.LayoutName == CheckIsCell.Layoutname)
                                        {
                                            res = true;
                                            // The break leaves the loop over questions, because
                                            // one match settles the answer.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
            return res;
        }
        #endregion Disable Layout Check

        /// <summary>
        /// Everything is derived from the active sheet and active cell, so it must run with a cell
        /// of the line item selected.
        /// </summary>
        public static void DeleteIfNewLineItem()
        {
            Worksheet ws = (Worksheet)Classes.CommonData._WORKBOOK.ActiveSheet;
            Range cr = (Range)Classes.CommonData._WORKBOOK.Application.ActiveCell;
            string col = cr.Column.Chr();
            int row = cr.Row;
            SheetEditorBL objSEBL = new SheetEditorBL();
            SheetDetails sd = objSEBL.GetSheetDetails(ws.Name, true, true);
            // Returns silently when the sheet has no details or the cell lies in no layout.
            if (sd == null) return;
            LayoutEditorBL objLEBL = new LayoutEditorBL();
            LayoutDetails layDet = objLEBL.GetLayoutForCell(col, row, ref sd.Layouts);
            if (layDet == null) return;
            Placeholder phPrim = layDet.GetPrecedencePlaceholder("#PRIM#");
            PrimaryElement priEl = Project.GetPlaceholderValue.GetPrimaryElementForCell(col, row, ref ws, ref layDet, phPrim);
            bool isnewitm = false;
            string cellvalue;
            // The "#INSNEWEL#" marker sits just outside the layout. For a horizontal primary
            // placeholder it is one row below EndRow in the active column; for a vertical one it
            // is in the column just past EndCol on the active row. Only items carrying the marker
            // may be deleted.
            if (layDet.IsPlaceholderHorizontal(phPrim))
            {
                cellvalue = ((Range)ws.get_Range(col + (layDet.EndRow + 1), Type.Missing)).Value2.ToNullString();
                if (cellvalue == "#INSNEWEL#") isnewitm = true;
            }
            else if (layDet.IsPlaceholderVertical(phPrim))
            {
                cellvalue = ((Range)ws.get_Range(((layDet.EndCol.Asc() + 1).Chr()) + row, Type.Missing)).Value2.ToNullString();
                if (cellvalue == "#INSNEWEL#") isnewitm = true;
            }
            if (isnewitm)
            {
                if (MessageBox.Show("Confirm delete of this new line item", "Confirm Delete", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    Startup objstp = new Startup();
                    // Sheets are unlocked before the formulas and table structure change, and
                    // relocked at the end of the confirmed branch.
                    objstp.UnlockAllSheets(ws.Name);
                    if (layDet.IsPlaceholderHorizontal(phPrim))
                    {
                        // In the horizontal case, each cell across the table placeholder's start
                        // row is checked for a formula. Terms whose column is the active column
                        // are dropped and the rest rejoined with '+'.
                        for (int coli = layDet.TablePlaceholder.StartCol.Asc(); coli <= layDet.TablePlaceholder.EndCol.Asc(); coli++)
                        {
                            Range contRange = (Range)ws.get_Range(coli.Chr() + layDet.TablePlaceholder.StartRow, Type.Missing);
                            string conForm = "";
                            try { conForm = Convert.ToString(contRange.Formula); }
                            catch { }
                            if (conForm.StartsWith("="))
                            {
                                // For example, with active column C, "=B5+C5+D5" splits into
                                // "=B5", "C5" and "D5", and dropping C5 gives "=B5+D5". If the
                                // first term is dropped, as in "=C5+D5", the next kept term gets
                                // the "=" prefix, giving "=D5".
                                string[] forms = conForm.Split('+');
                                string newformula = "";
                                bool IsMatch = false;
                                foreach (string form in forms)
                                {
                                    if (col == form.GetColumnFromCellAddress())
                                    {
                                        IsMatch = true;
                                    }
                                    else
                                    {
                                        if (newformula == "") newformula = form.StartsWith("=") ? form : "=" + form;
                                        else
                                            newformula += "+" + form;
                                    }
                                }

                                // Only cells whose formula referenced the item are rewritten. When
                                // no term is left, the cell is written empty and reformatted as a
                                // Decimal cell with no formula.
                                if (IsMatch)
                                {
                                    contRange.Value2 = newformula;
                                    if (newformula == "")
                                    {
                                        TableCell tc = new TableCell();
                                        tc.Formula = "";
                                        tc.TableFormat = "Decimal";
                                        LayoutTaxonomy LTCNew = new LayoutTaxonomy(layDet);
                                        LTCNew.FormatRange(tc, ref contRange, false);
                                    }
                                }
                            }
                        }
                        // Formulas are rewritten before the column is deleted, so the totals no
                        // longer point at cells that are about to be removed.
                        objLEBL.DeleteColumnsFromTable(1, ref ws, row, col, true);
                    }
                    else if (layDet.IsPlaceholderVertical(phPrim))
                    {
                        // The vertical case mirrors the horizontal one: it walks the start-column
                        // cells down the placeholder's rows and matches terms by row instead of
                        // column.
                        for (int rowi = layDet.TablePlaceholder.StartRow; rowi <= layDet.TablePlaceholder.EndRow; rowi++)
                        {
                            Range contRange = (Range)ws.get_Range(layDet.TablePlaceholder.StartCol + rowi, Type.Missing);
                            string conForm = "";
                            try { conForm = Convert.ToString(contRange.Formula); }
                            catch { }
                            if (conForm.StartsWith("="))
                            {
                                string[] forms = conForm.Split('+');
                                string newformula = "";
                                bool IsMatch = false;
                                foreach (string form in forms)
                                {
                                    if (row == form.GetRowFromCellAddress())
                                    {
                                        IsMatch = true;
                                    }
                                    else
                                    {
                                        if (newformula == "") newformula = form.StartsWith("=") ? form : "=" + form;
                                        else
                                            newformula += "+" + form;
                                    }
                                }

                                if (IsMatch)
                                {
                                    contRange.Value2 = newformula;
                                    if (newformula == "")
                                    {
                                        TableCell tc = new TableCell();
                                        tc.Formula = "";
                                        tc.TableFormat = "Decimal";
                                        LayoutTaxonomy LTCNew = new LayoutTaxonomy(layDet);
                                        LTCNew.FormatRange(tc, ref contRange, true);
                                    }
                                }
                            }
                        }
                        // As in the horizontal case, the row is removed only after the totals stop
                        // referencing it.
                        objLEBL.DeleteRowsFromTable(1, ref ws, row, col, true);
                    }
                    objstp.LockAllSheets(ws.Name);
                }
            }
            else
            {
                // Reached when the marker is absent; nothing on the sheet is changed.
                MessageBox.Show("This line item is not added in Package Mode", "BRADENO iFile");
            }
        }

        /// <summary>
        /// Looks up the cell's element by href, first in the loaded taxonomy and otherwise through
        /// NewElementRep, and passes its type back through datatype. String types give false. Only
        /// the six listed XBRL numeric item types (decimal, monetary, percent, per-share, pure,
        /// shares) give true, and any other type gives false.
        /// </summary>
        public static bool CanChangeUnitScale(string col, int row, ref Worksheet ws, ref LayoutDetails lytDet,ref string datatype)
        {
            Classes.PrimaryElement pe = Project.GetPlaceholderValue.GetPrimaryElementForCell(col, row, ref ws, ref lytDet, null);
            TaxonomyLoader.TaxonomyManaging tMgmt = new TaxonomyLoader.TaxonomyManaging();
            // datatype is cleared before the lookups, so the caller never keeps a value from an
            // earlier call.
            datatype = "";
            TaxonomyLoader.XsdElement xl = tMgmt.GetElementDetailByHref(pe.ElHref);
            if (xl == null)
            {
                NewElementRep el = new NewElementRep();
                NewElement ne = el.GetNewElementDetailsByHref(pe.ElHref);                
                datatype = ne.DataType;
            }
            else
            {
                datatype = xl.Type;                
            }

            if (TaxonomyLoader.XbrlType.IsStringType(datatype)) return false;
            else if (datatype == "http://www.xbrl.org/2003/instance:decimalItemType"
                    || datatype == "http://www.xbrl.org/2003/instance:monetaryItemType"
                    || datatype == "http://www.xbrl.org/dtr/type/numeric:percentItemType"
                    || datatype == "http://www.xbrl.org/dtr/type/numeric:perShareItemType"
                    || datatype == "http://www.xbrl.org/2003/instance:pureItemType"
                    || datatype == "http://www.xbrl.org/2003/instance:sharesItemType"
                )
            {
                return true;
            }
            else return false;
        }
        
        /// <summary>
        /// ShowDialog is modal, so the caller waits until a date is picked or the popup is closed.
        /// The popup writes the chosen date into Target itself.
        /// </summary>
        public void ShowDatePopup(Worksheet ws, Range Target)
        {
            DatePopup dp = new DatePopup(ws,Target);
            dp.ShowDialog();
            dp.Activate();
        }
    }
}
