/*
 * Carries out template-specific actions on the Excel workbook held in CommonData: adding a
 * hyperlink outside any layout, copying a sheet, finding another sheet with the same sheet ID, and
 * resetting a sheet's tables. ClearSheet works layout by layout. It blanks typed-dimension and
 * dynamic-domain placeholder ranges and collapses repeated row groups through
 * AddDeleteMultipleRows. It then reloads the sheet details and blanks the editable table cells.
 * Links holds hyperlink texts and tooltips, and the remaining classes describe custom validation
 * rules as a sheet, a layout number and rules with left and right operands.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.Classes;
using iFile.Package;
using Excel = Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Template_Specific_Data
{
    public class CustomizationToAddSheets
    {
        private SheetEditorBL shtBl = new SheetEditorBL();

        /// <summary>
        /// Adds the hyperlink only when the active cell lies in none of the sheet's layouts. The
        /// link has an empty address and the Add Country text and tooltip; otherwise the user gets
        /// a message.
        /// </summary>
        public void AddLinksInSheet(Excel.Worksheet CurrWs, Excel.Range ActiveRange)
        {
            LayoutEditorBL lytEdBl = new LayoutEditorBL();

            SheetDetails SheetDetail = shtBl.GetSheetDetails(CurrWs.Name, true, false);
            LayoutDetails LytDetail = lytEdBl.GetLayoutForCell(ActiveRange.Column.Chr(), ActiveRange.Row, ref SheetDetail.Layouts);

            if (LytDetail == null)
            {
                // Rebuilt from the top-left column letter and row, so a multi-cell selection still
                // gets the link on a single cell.
                ActiveRange = CurrWs.Range[ActiveRange.Column.Chr() + ActiveRange.Row, Type.Missing];
                ActiveRange.Hyperlinks.Add(
                    ActiveRange, string.Empty, Type.Missing,
                    "Click to add another Country", "Add Country");
            }
            else
            {
                MessageBox.Show("Cannot add hyperlinks at this location.");
            }
        }

        /// <summary>
        /// Places a copy of the named sheet directly after the original. It returns the same
        /// SheetDetails object with SheetName changed to the copy's name, so the caller's instance
        /// changes too.
        /// </summary>
        public SheetDetails CopySheet(SheetDetails SheetDetail)
        {
            var Sheet1 = CommonData._WORKBOOK.Sheets[SheetDetail.SheetName] as Excel.Worksheet;
            // Workbook protection has to be lifted for a sheet to be added, and it is restored
            // with the same security code afterwards.
            CommonData._WORKBOOK.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
            Sheet1.Copy(Type.Missing, Sheet1);
            // Excel activates the new copy, so the active sheet here is the copy, not the
            // original.
            Sheet1 = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            SheetDetail.SheetName = Sheet1.Name;
            CommonData._WORKBOOK.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, true);
            return SheetDetail;
        }

        /// <summary>
        /// Returns true when some other iFile sheet, one with a different name, has the same
        /// SheetID. Sheets that are not iFile sheets are never read.
        /// </summary>
        public bool IsSheetPresent(SheetDetails SheetDetail)
        {
            foreach (Excel.Worksheet Sheet1 in CommonData._WORKBOOK.Worksheets)
            {
                if (SheetEditorBL.IsiFileSheet(Sheet1.Name))
                {
                    if (Sheet1.Name != SheetDetail.SheetName)
                    {
                        SheetDetails tempSheetDetail = shtBl.GetSheetDetails(Sheet1.Name, false, false);
                        if (tempSheetDetail.SheetID == SheetDetail.SheetID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// SheetDetails is passed by ref because it is reloaded after rows are removed. The caller
        /// receives the reloaded object.
        /// </summary>
        public void ClearSheet(ref SheetDetails SheetDetails)
        {
            Excel.Worksheet Sheet = CommonData._WORKBOOK.Sheets[SheetDetails.SheetName] as Excel.Worksheet;
            SheetEditorBL SheetEditor = new SheetEditorBL();

            for (int i = 0; i < SheetDetails.Layouts.Count; i++)
            {
                LayoutDetails LytDetail = SheetDetails.Layouts[i];
                List<string> lstDynAxes = new List<string>();

                AddDeleteRow AddDelObj = new AddDeleteRow();
                AddDeleteMultipleRows AddDelMultRows = new AddDeleteMultipleRows();

                // Despite its name, minSpan ends as the largest merge height among visible
                // typed-dimension cells, and tempCol as the column where that height was found.
                // Hidden columns never set either.
                int minSpan = 0;
                string tempCol = "";

                string StrLeftDom = "";
                int Int32LeftDom = 0;
                Placeholder objLeftDomPlHolder = null;

                //Get rows which are typeDim and set as blank
                List<Placeholder> typdimPlaceholders = LytDetail.GetPlaceholderOfType("#TYPDIM#", "");

                List<Placeholder> dyndomPlaceholders = LytDetail.Placeholders.FindAll(
                    p => (p.PlaceholderId == "#DYNDOM#")
                );

                foreach (Placeholder objPlaceHolder in typdimPlaceholders)
                {
                    var PlArea = Sheet.Range[objPlaceHolder.StartCol + objPlaceHolder.StartRow, objPlaceHolder.EndCol + objPlaceHolder.EndRow];
                    PlArea.Value2 = "";

                    var oWs = Sheet.Range[objPlaceHolder.StartCol.ToString() + objPlaceHolder.StartRow.ToString(), Type.Missing];
                    if (!Convert.ToBoolean(oWs.EntireColumn.Hidden))
                    {
                        int minCount = oWs.MergeArea.Rows.Count;
                        if (minCount > minSpan)
                        {
                            minSpan = minCount;
                            tempCol = objPlaceHolder.StartCol;
                        }
                    }
                }

                // tempCol is set only when a merge height exceeded zero, so minSpan is at least 1
                // and the division never divides by zero. The count is the number of row groups
                // beyond the first: a table on rows 10 to 21 with minSpan 3 gives 12 / 3 - 1 = 3.
                if (!string.IsNullOrEmpty(tempCol))
                {
                    Sheet.Range[tempCol + LytDetail.TablePlaceholder.StartRow.ToString(), Type.Missing].Activate();
                    var ar = CommonData._WORKBOOK.Application.ActiveCell;
                    AddDelMultRows.AddDeleteRows(false, (LytDetail.TablePlaceholder.EndRow - LytDetail.TablePlaceholder.StartRow + 1) / minSpan - 1, ar, LytDetail, dyndomPlaceholders);
                    // Reloaded because removing rows shifts the cell addresses. Later loop
                    // iterations index into this new Layouts list.
                    SheetDetails = SheetEditor.GetSheetDetails(Sheet.Name, true, true);
                }
                else
                {
                    // One of the two branches must activate a cell, because
                    // GetPlaceholderLayoutForActiveCell below works from the active cell.
                    Sheet.Range[LytDetail.TablePlaceholder.StartCol + LytDetail.TablePlaceholder.StartRow, Type.Missing].Activate();
                }

                // Resolves the placeholder layout again from the active cell, and LytDetail may be
                // replaced through the ref argument. If no layout is found there, nothing further
                // is cleared for this layout.
                if (RightClickPopup.GetPlaceholderLayoutForActiveCell(ref StrLeftDom, ref Int32LeftDom, ref objLeftDomPlHolder, ref LytDetail))
                {
                    foreach (Placeholder objPlaceHolder in dyndomPlaceholders)
                    {
                        var PlArea = Sheet.Range[objPlaceHolder.StartCol + objPlaceHolder.StartRow, objPlaceHolder.EndCol + objPlaceHolder.EndRow];
                        PlArea.Value2 = "";
                    }

                    // Walks every table row and every column from the left primary column to the
                    // layout's end column, turning column letters into numbers with Asc and back
                    // with Chr.
                    for (int k = LytDetail.TablePlaceholder.StartRow; k <= LytDetail.TablePlaceholder.EndRow; k++)
                    {
                        for (int j = LytDetail.GetLeftPrimaryCol().Asc(); j <= LytDetail.EndCol.Asc(); j++)
                        {
                            // In the left domain column, a row that has dynamic domains gets its
                            // domain string rewritten without the dynamic axes. lstDynAxes builds
                            // up across all rows of this layout.
                            if (j.Chr() == LytDetail.GetLeftDomainCol())
                            {
                                List<DomainElement> lstLeftDimComb = Project.GetPlaceholderValue.GetLeftDimensionDomainForCell(j.Chr(), k, ref Sheet, ref LytDetail);
                                if (AddDelObj.GetPresentDynamicDomainInRow(lstLeftDimComb, k, ref lstDynAxes, dyndomPlaceholders, LytDetail, Sheet))
                                {
                                    if (lstLeftDimComb != null)
                                    {
                                        List<DomainElement> lstLeftDimComb1 = AddDelObj.GetLeftDimDomWithoutDynDim(lstLeftDimComb, lstDynAxes);
                                        Sheet.Range[j.Chr() + k, Type.Missing].Value2 = DomainElement.GetDomainString(lstLeftDimComb1);
                                    }
                                }
                            }

                            // Inside the table columns, a cell is blanked unless its column is
                            // hidden (checked at the table's start row), the cell is locked, or it
                            // holds a formula.
                            if (j >= LytDetail.TablePlaceholder.StartCol.Asc() && j <= LytDetail.TablePlaceholder.EndCol.Asc())
                            {
                                if (Convert.ToBoolean(Sheet.Range[j.Chr() + LytDetail.TablePlaceholder.StartRow, Type.Missing].EntireColumn.Hidden))
                                {
                                    continue;
                                }
                                var objXlCell = Sheet.Range[j.Chr() + k, Type.Missing];
                                AutoGenerate.GenerateFormat ObjGenFormat = new AutoGenerate.GenerateFormat();
                                if (ObjGenFormat.LockCells(objXlCell))
                                {
                                    continue;
                                }
                                if (objXlCell.Formula.ToString().StartsWith("="))
                                {
                                    continue;
                                }
                                objXlCell.Value2 = "";
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fixed display texts and tooltips for the hyperlinks placed in sheets.
    /// </summary>
    public class Links
    {
        public const string AddCurrencyText = "Add Currency";
        public const string AddCountryText = "Add Country";
        public const string AddRowText = "Add Row";
        public const string DeleteRowText = "Delete Row";
        public const string AddCurrencyToolTip = "Click to add another Currency";
        public const string AddRowToolTip = "Click to add another Row";
        public const string AddCountryToolTip = "Click to add another Country";
    }

    /// <summary>
    /// Ties a list of validation rules to one layout, identified by sheet name and layout number.
    /// </summary>
    public class CustomVaidation
    {
        public string SheetName { get; set; }
        public int LayoutNo { get; set; }
        public List<Rules> RuleLst = new List<Rules>();
    }

    /// <summary>
    /// Compares a left operand set with a right one by Operation. Both sides are created in the
    /// constructor, so they are not null on a new instance.
    /// </summary>
    public class Rules
    {
        public string Operation { get; set; }
        public LeftOperands LeftOperands { get; set; }
        public RightOperands RightOperands { get; set; }
        public Rules()
        {
            LeftOperands = new LeftOperands();
            RightOperands = new RightOperands();
        }
    }

    /// <summary>
    /// One side of a rule as lists of row and column references, both empty at first. OpOperation
    /// starts as null.
    /// </summary>
    public class LeftOperands
    {
        public List<string> Rows { get; set; }
        public List<string> Columns { get; set; }
        public string OpOperation { get; set; }
        public LeftOperands()
        {
            OpOperation = null;
            Rows = new List<string>();
            Columns = new List<string>();
        }
    }

    /// <summary>
    /// Has the same shape and starting values as LeftOperands, for the right side of a rule.
    /// </summary>
    public class RightOperands
    {
        public List<string> Rows { get; set; }
        public List<string> Columns { get; set; }
        public string OpOperation { get; set; }
        public RightOperands()
        {
            OpOperation = null;
            Rows = new List<string>();
            Columns = new List<string>();
        }
    }
}
