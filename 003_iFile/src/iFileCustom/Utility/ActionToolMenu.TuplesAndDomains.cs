/*
 * Handlers for actions on the active worksheet of the shared _WORKBOOK: adding and deleting tuple
 * rows, showing or hiding user labels and serial-to-note marks, changing decimal places on
 * selected cells, adding and deleting typed domain members, and clearing sheet data. Most handlers
 * first pass the CheckDoubleClick gate. They then resolve the active cell to a placeholder and
 * layout through by-ref lookups, check the result, and open a modal form. Steps that change the
 * sheet are wrapped in Startup.UnlockAllSheets and LockAllSheets for that sheet's name. When the
 * show/hide calls return false, the message shown depends on whether the sheet holds exactly one
 * layout of type "LytTxb".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.CompilerServices;

using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;

using static iFile.iFileCore.Classes.CommonData;
using static iFile.iFileCore.Classes.ExtensionMethods;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        /// <summary>
        /// Opens the AddTupleChild dialog for a table cell in a tuple layout. It reads the tuple
        /// relation row of the current layout in the active column, splits that text on ':' and
        /// reverses the parts, so "A:B:C" reaches the dialog as C, B, A.
        /// </summary>
        public static void AddTuple() {
            // A false result from CheckDoubleClick ends the action without any message.
            if (CheckDoubleClick()==false) return;
            var worksheet = _WORKBOOK.ActiveSheet as Worksheet;
            // The startup sheet is excluded by name; the braces that follow only open a scope for
            // the lookup variables.
            if (worksheet.Name == _PROJECTCONFIG.StartupSheet) { MessageBox.Show("This option is not available for  Startup Sheet"); return; }
            {                
                string sActiveColumn = "";
                int iActiveRow = 0;
                Placeholder objPlaceholder = null;
                LayoutDetails objCurrentLayout = null;

                // The lookup fills all four ref variables; a false result means the active cell
                // resolves to no placeholder or layout, and the code after this check depends on
                // both being set.
                if (GetPlaceholderLayoutForActiveCell(ref sActiveColumn, ref iActiveRow, ref objPlaceholder, ref objCurrentLayout) == false)
                {
                    MessageBox.Show("Invalid Cell or Sheet");
                    return;
                }

                // Only the "#TABLE#" placeholder of a layout that reports itself as a tuple layout
                // qualifies; any other placeholder gets the generic message.
                if (objPlaceholder.PlaceholderId == "#TABLE#" && objCurrentLayout.isTupleLayout())
                {
                    var objTupleRelation = new TupleRelation();
                    // The cell is addressed as active column letter plus the layout's tuple
                    // relation row number, so the column comes from the user's cell and the row
                    // from the layout.
                    string[] TupleValues = Regex.Split(worksheet.Range[sActiveColumn + objCurrentLayout.GetTupleRelationRow()].Value2.ToString(), ":");
                    TupleValues = TupleValues.Reverse().ToArray();
                    List < string > DimensionList = new List<string>();
                    TaxonomyLoader.TaxonomyManaging taxonomy = new TaxonomyLoader.TaxonomyManaging();

                    // ShowDialog blocks until the form closes, so the handler finishes only after
                    // the user is done with it.
                    var frmImEx = new AddTupleChild(TupleValues.ToList(), worksheet);
                    frmImEx.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Invalid Table Placeholder");                    
                }
            }
        }

        /// <summary>
        /// Removes the tuple row under the active cell. If the table placeholder spans more than
        /// one row, the whole worksheet row is deleted after a Yes/No confirmation. If it spans one
        /// row (for example StartRow 10, EndRow 10, a difference of 0), the row's cells are blanked
        /// instead, so the table keeps one row.
        /// </summary>
        private void DeleteTuple()
        {
            if (CheckDoubleClick() == false) return;
            var worksheet = _WORKBOOK.ActiveSheet as Worksheet;
            // The entire row of the active cell is captured before any checks run; this is the row
            // deleted later.
            var activeRow = worksheet.Application.ActiveCell.EntireRow;
            if (worksheet.Name == _PROJECTCONFIG.StartupSheet) { MessageBox.Show("This option is not available for  Startup Sheet"); return; }
            {                
                string sActiveColumn = "";
                int iActiveRow = 0;
                Placeholder objPlaceholder = null;
                LayoutDetails objCurrentLayout = null;

                if (GetPlaceholderLayoutForActiveCell(ref sActiveColumn, ref iActiveRow, ref objPlaceholder, ref objCurrentLayout) == false)
                {
                    MessageBox.Show("Invalid Cell or Sheet");
                    return;
                }
                // A row of 0 from the lookup means the cell lies outside the layout's rows.
                if (iActiveRow == 0)
                {
                    MessageBox.Show("Please select a Cell that is part of layout");
                    return;
                }
                if (objPlaceholder.PlaceholderId == "#TABLE#" && objCurrentLayout.isTupleLayout())
                {
                    if (objCurrentLayout.TablePlaceholder.EndRow - objCurrentLayout.TablePlaceholder.StartRow > 0)
                    {
                        if (MessageBox.Show("Do you want to Delete the Tuple?","Confirm Delete?",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
                        {
                            if (activeRow != null)
                            {
                                // Deletion is done only between unlocking and relocking the sheet
                                // by name, and rows below shift up to close the gap.
                                Startup.UnlockAllSheets(worksheet.Name);
                                activeRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                                Startup.LockAllSheets(worksheet.Name);                                
                            }                            
                        }
                    }
                    else
                    {
                        // Asc and Chr convert between the column letter and a number so the
                        // columns can be stepped through. With StartCol "B" and EndCol "D", cells
                        // B, C and D of the active row are set to an empty string.
                        var iStartCol = objCurrentLayout.TablePlaceholder.StartCol.Asc();
                        var iEndCol = objCurrentLayout.TablePlaceholder.EndCol.Asc();
                        for (var iCol = iStartCol; iCol <= iEndCol; iCol++)
                        {
                            Range rg = worksheet.Range[iCol.Chr() + iActiveRow];
                            rg.Value2 = "";
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select a Cell in Table Placeholder of tuple layout");
                    return;
                }
            }
        }

        /// <summary>
        /// Asks UserLabelsBL to show user labels on the active sheet. On false, it reports EM31 as
        /// an error when the sheet's only layout is of type "LytTxb", and EM19 as information
        /// otherwise.
        /// </summary>
        private void ShowUserLabel()
        {
            var worksheet = _WORKBOOK.ActiveSheet as Worksheet;
            var objUserLabelsBL = new UserLabelsBL();
            if (objUserLabelsBL.ShowUserLabel(worksheet as Worksheet, false) == false)
            {
                var objLayoutBL = new LayoutEditorBL();
                var arrLayoutsInSheet = objLayoutBL.GetLayoutDetailsFromSheet(worksheet.Name, false);
                if (arrLayoutsInSheet.Count == 1 && arrLayoutsInSheet[0].LayoutType == "LytTxb")
                {
                    MsgBox.Show(MessageResource.BP06_10_EM31, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    MsgBox.Show(MessageResource.BP06_10_EM19, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Mirror of ShowUserLabel using HideUserLabel and EM20. The whole action is skipped when
        /// the active sheet is not a Worksheet, because the as-cast then yields null.
        /// </summary>
        private void HideUserLabel()
        {
            if ((_WORKBOOK.ActiveSheet as Worksheet) != null)
            {
                var objUserLabelsBL = new UserLabelsBL();
                if (objUserLabelsBL.HideUserLabel((_WORKBOOK.ActiveSheet as Worksheet), false) == false)
                {
                    var objLayoutBL = new LayoutEditorBL();
                    var arrLayoutsInSheet = objLayoutBL.GetLayoutDetailsFromSheet((_WORKBOOK.ActiveSheet as Worksheet).Name, false);
                    if (arrLayoutsInSheet.Count == 1 && arrLayoutsInSheet[0].LayoutType == "LytTxb")
                    {
                        MsgBox.Show(MessageResource.BP06_10_EM31, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        MsgBox.Show(MessageResource.BP06_10_EM20, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as ShowUserLabel but through SerialToNotesBL.ShowSerialToNote, with EM21
        /// for the non-"LytTxb" case.
        /// </summary>
        public void ShowSerialToNote()
        {
            var objSerialToNotesBL = new SerialToNotesBL();
            var worksheet = _WORKBOOK.ActiveSheet as Worksheet;

            if (objSerialToNotesBL.ShowSerialToNote(worksheet, false) == false)
            {
                var objLayoutBL = new LayoutEditorBL();
                var arrLayoutsInSheet = objLayoutBL.GetLayoutDetailsFromSheet(worksheet.Name, false);
                if (arrLayoutsInSheet.Count == 1 && arrLayoutsInSheet[0].LayoutType == "LytTxb")
                {
                    MsgBox.Show(MessageResource.BP06_10_EM31, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    MsgBox.Show(MessageResource.BP06_10_EM21, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Hides serial-to-note marks through SerialToNotesBL, with EM22 as the fallback
        /// information message.
        /// </summary>
        private void HideSerialToNote()
        {
            var objSerialToNotesBL = new SerialToNotesBL();
            var worksheet = _WORKBOOK.ActiveSheet as Worksheet;

            if (objSerialToNotesBL.HideSerialToNote(worksheet, false) == false)
            {
                var objLayoutBL = new LayoutEditorBL();
                var arrLayoutsInSheet = objLayoutBL.GetLayoutDetailsFromSheet(worksheet.Name, false);
                if (arrLayoutsInSheet.Count == 1 && arrLayoutsInSheet[0].LayoutType == "LytTxb")
                {
                    MsgBox.Show(MessageResource.BP06_10_EM31, System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    MsgBox.Show(MessageResource.BP06_10_EM22, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Applies GenerateFormat.IncDecimal to each non-empty cell returned by the selection
        /// filter; empty cells are left untouched.
        /// </summary>
        private void IncDecimal()
        {
            bool IsAllBlank = false;
            Range selection = _WORKBOOK.Application.Selection as Range;
            GenerateFormat fm = new GenerateFormat();
            Worksheet CurrentWorksheet = _WORKBOOK.ActiveSheet as Worksheet;
            List<Range> rdList = GetValidSelectedCellsForIncDecDecimal(selection, CurrentWorksheet, out IsAllBlank);
            foreach (Range rd in rdList)
            {
                fm.IncDecimal(rd);
            }
        }
        /// <summary>
        /// Same as IncDecimal but calls GenerateFormat.DecDecimal on each returned cell.
        /// </summary>
        private void DecDecimal()
        {
            bool IsAllBlank = false;
            Range selection = _WORKBOOK.Application.Selection as Range;
            GenerateFormat fm = new GenerateFormat();
            Worksheet CurrentWorksheet = _WORKBOOK.ActiveSheet as Worksheet;
            List<Range> rdList = GetValidSelectedCellsForIncDecDecimal(selection, CurrentWorksheet, out IsAllBlank);
            foreach (Range rd in rdList)
            {
                fm.DecDecimal(rd);
            }
        }
        /// <summary>
        /// Filters the current selection down to cells whose Value2 is not null. Selecting the
        /// whole sheet throws an Exception carrying BP03_05_EM03, and that exception propagates to
        /// the caller.
        /// </summary>
        private List<Range> GetValidSelectedCellsForIncDecDecimal(Range selection, Worksheet ws, out bool IsAllBlank)
        {          
            LayoutEditorBL leObj = new LayoutEditorBL();

            bool checkSheetSelection = leObj.isWholeSheetSelected();
            List<Range> rdCellList = new List<Range>();
            IsAllBlank = false;
            int cntBlankCells = 0;
            int cntActualCells = 0;
            if (checkSheetSelection == false)
            {
                // Selections of 1000 cells or more return an empty list without a message. A
                // 999-cell selection is scanned, while a 1000-cell one leaves Inc/DecDecimal with
                // nothing to format.
                if (selection.Cells.Count < 1000)
                {
                    foreach (object cell in selection.Cells)
                    {
                        Range rdCell = cell as Range;
                        object value = rdCell.Value2;
                        // Value2 is null for empty cells, so only cells holding a value are
                        // collected.
                        if (value != null)
                        {
                            rdCellList.Add(rdCell);
                        }
                        else
                        {
                            cntBlankCells += 1;
                        }
                        cntActualCells += 1;
                        if (cntActualCells != 0 && cntActualCells == cntBlankCells)
                        {
                            IsAllBlank = true;
                        }
                    }
                }
            }
            else
            {                
                throw new Exception(MessageResource.BP03_05_EM03);
            }
            return rdCellList;
        }
                
        /// <summary>
        /// Opens the AddTypeDomainNew form for a cell inside a layout that has a left-region
        /// "#DOM#" placeholder and typed members. On the indebtedness sheet, the layout is looked
        /// up from column D of the active row; on other sheets it is looked up from the active
        /// cell's own column and row.
        /// </summary>
        public static void AddTypeDomainNew() {
            if (CheckDoubleClick() == false) return;

            var worksheet = _WORKBOOK.ActiveSheet as Worksheet;
            string sActiveColumn = string.Empty;
            int iActiveRow = 0;
            Placeholder objPlaceholder = null;
            LayoutDetails objCurrentLayout = null;

            string sheetName = worksheet.Name;
            string column = string.Empty;
            int iRow = 0;

            if (CommonData.IsARIndebtednessSheet(sheetName)) 
            {
                column = ((_Application)_WORKBOOK.Application).ActiveCell.Column.Chr();
                iRow = ((_Application)_WORKBOOK.Application).ActiveCell.Row;
                // The lookup takes no cell argument, so selecting column D of the same row first
                // changes which cell it resolves.
                worksheet.Range[@"D" + iRow].Select();
                GetPlaceholderLayoutForActiveCell(ref sActiveColumn, ref iActiveRow, ref objPlaceholder, ref objCurrentLayout);
                // This reselects the user's original column on the row returned by the lookup. If
                // iActiveRow is 0, the lookup failed, and the user's original row is reselected.
                worksheet.Range[column + (iActiveRow == 0 ? iRow : iActiveRow)].Select();
                // The column from the lookup is replaced by the user's original column, so the
                // later column range check tests where the user actually clicked.
                sActiveColumn = column;
            }
            else
            {                
                // On other sheets the active cell's column and row are passed in explicitly,
                // together with an empty SheetDetails reference for the lookup to fill.
                sActiveColumn = ((_Application)_WORKBOOK.Application).ActiveCell.Column.Chr();
                iActiveRow = ((_Application)_WORKBOOK.Application).ActiveCell.Row;
                SheetDetails objSheetDetails = null;
                GetPlaceholderLayoutForCell(ref sActiveColumn, ref iActiveRow, ref objPlaceholder, ref objCurrentLayout, ref objSheetDetails);
            }
                        
            // Each check that follows shows the same message and returns: no layout, the Section B
            // layout 1 case, no left-region "#DOM#" placeholder, or row 0.
            if (objCurrentLayout == null)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell to add Domain member", _ToolLanguage));
                return;
            }
            if (CommonData.IsARSectionBLayout1(objCurrentLayout))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell to add Domain member", _ToolLanguage));
                return;
            }
            var CheckPlaceholderDOM = objCurrentLayout.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
            if (CheckPlaceholderDOM == null || CheckPlaceholderDOM.Count == 0)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell to add Domain member", _ToolLanguage));
                return;
            }
            if (iActiveRow == 0)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell to add Domain member", _ToolLanguage));
                return;
            }

            List<TaxonomyLoader.XsdElement> arrRow6 = new List<TaxonomyLoader.XsdElement>();
            // The bounds check and form run only when the layout has typed members; arrRow6 is
            // filled by reference but not read afterwards.
            if (TypedMembers.IsTypedMemberPresentInLayout(worksheet, objCurrentLayout, ref arrRow6))
            {
                // The allowed area is rows StartRow..EndRow of the table placeholder and columns
                // from the layout's StartCol to the table's EndCol. For example, rows 10–20 shrink
                // to 11–20 for indebtedness layout 1, which also takes its last column from the
                // currency-column helper, and to 10–19 for Section E_ii.
                int iFirstRow = objCurrentLayout.TablePlaceholder.StartRow;
                int iLastRow = objCurrentLayout.TablePlaceholder.EndRow;
                int iFirstCol = objCurrentLayout.StartCol.Asc();
                int iLastCol = objCurrentLayout.TablePlaceholder.EndCol.Asc();

                if (CommonData.IsARIndebtednessLayout1(objCurrentLayout))
                {
                    iLastCol = CommonData.getLastColumnOfCurrencyForSectionCLayout1(objCurrentLayout, worksheet); ;
                    iFirstRow = iFirstRow + 1; 
                }               

                if (CommonData.isARSectionE_ii(objCurrentLayout))
                {                    
                    iLastRow = iLastRow - 1;
                }

                // A cell outside the computed rectangle on any side is rejected before the sheet
                // is unlocked.
                if ((sActiveColumn.Asc() < iFirstCol) || (sActiveColumn.Asc() > iLastCol) || (iActiveRow < iFirstRow) || (iActiveRow > iLastRow))
                {
                    MessageBox.Show(LngLbl.Get("Invalid Cell to add Domain member", _ToolLanguage));
                    return;
                }

                // The form receives the worksheet and layout by reference and runs while the sheet
                // is unlocked; the sheet is locked again after the dialog closes.
                Startup.UnlockAllSheets(worksheet.Name);
                var objtaxonomy = new TaxonomyLoader.TaxonomyManaging();
                var frm = new AddTypeDomainNew(ref worksheet, ref objCurrentLayout);
                frm.ShowDialog();
                Startup.LockAllSheets(worksheet.Name);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(LngLbl.Get("Invalid Cell to add Domain member", _ToolLanguage));
                return;
            }
        }
        /// <summary>
        /// Counterpart of AddTypeDomainNew that opens DeleteTypedDomainForm. It differs in a few
        /// ways: other sheets use the active-cell lookup, a "#DOM#" placeholder anywhere in the
        /// layout is enough, a row of 0 returns without a message, and a layout without typed
        /// members ends with no message.
        /// </summary>
        public static void DeleteTypeDomainNew() {
            if (CheckDoubleClick() == false) return;

            var worksheet = _WORKBOOK.ActiveSheet as Worksheet;
            string sActiveColumn = string.Empty;
            int iActiveRow = 0;
            Placeholder objPlaceholder = null;
            LayoutDetails objCurrentLayout = null;

            string sheetName = worksheet.Name;
            string column = string.Empty;
            int iRow = 0;

            if (CommonData.IsARIndebtednessSheet(sheetName))
            {
                column = ((_Application)_WORKBOOK.Application).ActiveCell.Column.Chr();
                iRow = ((_Application)_WORKBOOK.Application).ActiveCell.Row;
                worksheet.Range[@"D" + iRow].Select();
                GetPlaceholderLayoutForActiveCell(ref sActiveColumn, ref iActiveRow, ref objPlaceholder, ref objCurrentLayout);
                // The user's original column is reselected on the row the lookup returned, or on
                // the user's own row when the lookup gave 0.
                worksheet.Range[column + (iActiveRow == 0 ? iRow : iActiveRow)].Select();
                sActiveColumn = column;
            }
            else 
            {
                GetPlaceholderLayoutForActiveCell(ref sActiveColumn, ref iActiveRow, ref objPlaceholder, ref objCurrentLayout);
            }
            
            if (objCurrentLayout == null)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell to delete Domain member", _ToolLanguage));
                return;
            }
            if (CommonData.IsARSectionBLayout1(objCurrentLayout))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell to delete Domain member", _ToolLanguage));
                return;
            }
            if (objCurrentLayout != null)
            {
                // Find returns the first placeholder with id "#DOM#", or null if none exists, and
                // it replaces whatever placeholder the cell lookup produced.
                objPlaceholder = objCurrentLayout.Placeholders.Find(
                    delegate(Placeholder o) { return o.PlaceholderId == "#DOM#"; });
            }
            if (objPlaceholder == null)
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell to delete Domain member", _ToolLanguage));
                return;
            }
            if (iActiveRow == 0)
            {
                return;
            }
            List<TaxonomyLoader.XsdElement> arrRow6 = new List<TaxonomyLoader.XsdElement>();
            if (TypedMembers.IsTypedMemberPresentInLayout(worksheet, objCurrentLayout, ref arrRow6))
            {
                int iFirstRow = objCurrentLayout.TablePlaceholder.StartRow;
                int iLastRow = objCurrentLayout.TablePlaceholder.EndRow;
                int iFirstCol = objCurrentLayout.StartCol.Asc();
                int iLastCol = objCurrentLayout.TablePlaceholder.EndCol.Asc();

                if (CommonData.IsARIndebtednessLayout1(objCurrentLayout))
                {
                    iLastCol = CommonData.getLastColumnOfCurrencyForSectionCLayout1(objCurrentLayout,worksheet); ;
                    iFirstRow = iFirstRow + 1;
                }
                                                
                if (CommonData.isARSectionE_ii(objCurrentLayout))
                {
                    iLastRow = iLastRow - 1;
                }

                // The same rectangle as in AddTypeDomainNew, with the same indebtedness and
                // Section E_ii adjustments, limits where deletion may start.
                if ((sActiveColumn.Asc() < iFirstCol) || (sActiveColumn.Asc() > iLastCol) || (iActiveRow < iFirstRow) || (iActiveRow > iLastRow))
                {
                    MessageBox.Show(LngLbl.Get("Invalid Cell to delete Domain member", _ToolLanguage));
                    return;
                }

                Startup.UnlockAllSheets(worksheet.Name);
                var taxonomy = new TaxonomyLoader.TaxonomyManaging();
                var frm = new DeleteTypedDomainForm(ref worksheet, ref objCurrentLayout);
                frm.ShowDialog();
                Startup.LockAllSheets(worksheet.Name);
            }
        }
        /// <summary>
        /// Clears the active sheet's data through the overload, then reloads its SheetDetails and
        /// rewrites the sheet's instructions. The instructions are written between unlocking and
        /// relocking the sheet, after the clear, so they are set again on the emptied sheet.
        /// </summary>
        private void ClearSheetData()
        {
            var objWorksheet = _WORKBOOK.ActiveSheet as Worksheet;
            ClearSheetData(false, objWorksheet);
            var objSheetEditorBL = new SheetEditorBL();
            SheetDetails objSheetDetails = objSheetEditorBL.GetSheetDetails(objWorksheet.Name, true, true);
            Startup.UnlockAllSheets(objWorksheet.Name);
            Instructions objInstructions = new Instructions();
            objInstructions.SetInstruction(objWorksheet, objSheetDetails);
            Startup.LockAllSheets(objWorksheet.Name);
        }
    }
}
