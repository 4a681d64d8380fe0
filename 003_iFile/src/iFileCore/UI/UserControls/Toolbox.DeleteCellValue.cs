/*
 * Toolbox button handlers that work on the active Excel cell, chiefly clearing its value. The
 * delete handler takes one of three paths: annexture projects, a cell inside a placeholder table
 * layout, or a currency column to the right of a Section C layout 1 table. Any other cell is
 * refused with a message. Before writing, sheets are unlocked through Startup, and they are locked
 * again afterwards. Footnote removal sets PasteSpecial.IsCtrlDelPressed to true around the
 * ActionToolMenu call and resets it to false afterwards. The remaining handlers open prior year
 * data, show the return instruction document, and reset picture boxes when the mouse leaves the
 * control.
 */
using FilingInformation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.Classes;
using Microsoft.Office.Interop.Excel;
using _Excel = Microsoft.Office.Interop.Excel;
using CommonData = iFile.iFileCore.Classes.CommonData;
using Constant = iFile.iFileCustom.Classes.Constant;
using LngLbl = iFile.iFileCore.Classes.LngLbl;
namespace iFile.iFileCore.UI.UserControls
{
    public partial class Toolbox : UserControl
    {
        
        /// <summary>
        /// Reads the active sheet, row and column, then picks the first matching path: annexture
        /// project, placeholder table cell, or Section C currency cell. The column number is turned
        /// into its string form by Chr and back by Asc wherever a number is needed.
        /// </summary>
        public void btndeletcell_Click(object sender, EventArgs e)
        {
            _Excel.Worksheet objActiveSheet = (((_Excel._Application)CommonData._WORKBOOK.Application).ActiveSheet) as Worksheet;
            int actRow = objActiveSheet.Application.ActiveCell.Row;
            string actCol = objActiveSheet.Application.ActiveCell.Column.Chr();

            // Both are filled through ref by GetPlaceholderLayoutForActiveCell. curLayout may
            // instead be filled by IsCurrencyCellInSectionCLayout1, and the later branches rely on
            // those values.
            Placeholder phCurChildTable = null;
            LayoutDetails curLayout = null;

            if (CommonData._PROJECTCONFIG.IsAnnexture)
            {
                var currentCell = objActiveSheet.Application.ActiveCell;
                var currentColName = currentCell.Column.Chr();
                var currentRowNo = currentCell.Row;
                Range objCurrentCell = objActiveSheet.Cells[currentRowNo, currentColName];
                // Protection is lifted before the write, and every exit from this branch locks the
                // sheets again.
                Startup.UnlockAllSheets(objActiveSheet.Name);
                List<string> List_AnnextureCell = new List<string>();
                List<CellBlockItem> Lstonlyannexture = new List<CellBlockItem>();
                // Only a cell between the annexture's start and last rows, outside its first
                // (serial number) column, may be cleared; any other cell is refused after the
                // sheets are locked again.
                if (currentRowNo >= CommonData.getAnnextureStartRowNo() && currentRowNo <= CommonData._AnnextureLastRowNo && currentColName != CommonData._AnnextureFirstColumnname)
                {
                    objCurrentCell.Value = "";
                }
                else
                {
                    Startup.LockAllSheets(objActiveSheet.Name);
                    MessageBox.Show(LngLbl.Get("Invalid cell to Delete Cell Value", CommonData._ToolLanguage));
                    return;
                }
                // Collects the child columns of every cell block whose parent is the cleared
                // column. For each, the same row is unlocked: clearing C12 with block children E
                // and F unlocks E12 and F12.
                Lstonlyannexture.AddRange(validationAnnexture._CellBlockList.FindAll(x => x.ParentCol == currentColName));
                foreach (var values in Lstonlyannexture)
                {
                    foreach (var x in values.ChildItem)
                    {
                        List_AnnextureCell.Add(x.ColNo);
                    }
                }
                for (int i = 0; i < List_AnnextureCell.Count; i++)
                {
                    var actCol_ = List_AnnextureCell[i];
                    // The column letter and row number are joined into an A1 address such as
                    // "E12".
                    Range objcell = objActiveSheet.Range[actCol_ + actRow];
                    CommonData.AnnextureUnLockRange(objcell);
                }

                Startup.LockAllSheets(objActiveSheet.Name);

            }
            else if (GetPlaceholderLayoutForActiveCell(ref actCol, ref actRow, ref phCurChildTable, ref curLayout))
            {

                // Placeholder table path: this branch is reached only when a layout and
                // placeholder were found for the active cell.
                ActionToolMenu actionToolMenu = new ActionToolMenu();
                Range activeCell = objActiveSheet.Application.ActiveCell;

                // Only single-cell deletes are handled, because every later check and write
                // targets the active cell alone.
                if ((activeCell.Application.Selection as Range).Cells.Count > 1)
                {
                    MsgBox.Show("Please select only one cell at a time", MessageBoxIcon.Asterisk);
                    return;
                }
                if (objActiveSheet.Name == Constant.ControlsUI.GeneralInfoSheet)
                {
                    MsgBox.Show(MessageResource.BP03_07_EM07, MessageBoxIcon.Asterisk);
                    return;
                }
                #region Delete cell value
                // May return null. Later uses guard against that, either with a null check or with
                // the ?. operator.
                PrimaryElement selectedpe = GetPlaceholderValue.GetPrimaryElementForCell(Convert.ToString(actCol), actRow, ref objActiveSheet, ref curLayout, phCurChildTable, true);
                // A locked cell is refused only if its element id is a key in the filing
                // information data and the cell holds a value. A locked empty cell falls through
                // to the "No data to clear" message.
                if (Convert.ToBoolean(activeCell.Locked))
                {
                    if (selectedpe != null)
                    {
                        var QNameData = FilingInformationElementData.GetData();
                        if (QNameData.Keys.Contains((selectedpe.ElHref.ElementId())))
                        {
                            string locked = Convert.ToString(activeCell.Value2);
                            if (!string.IsNullOrEmpty(locked))
                            {
                                MsgBox.Show(MessageResource.BP06_10_EM36, MessageBoxIcon.Error);
                                return;
                            }

                        }
                    }
                }
                // An empty cell has nothing to clear, but any footnote attached to it is still
                // removed.
                var isvalue = Convert.ToString(activeCell.Value2);
                if (string.IsNullOrEmpty(isvalue))
                {
                    MsgBox.Show("No data to clear", MessageBoxIcon.Asterisk);
                    PasteSpecial.IsCtrlDelPressed = true;
                    actionToolMenu.PerformAction("DeleteSelectedFootnote");
                    PasteSpecial.IsCtrlDelPressed = false;
                }
                else
                {
                    #endregion
                    //Dropdown validations: delete cell LOCKED validation
                    if ((phCurChildTable == null) || (curLayout == null) || (phCurChildTable.PlaceholderId != "#TABLE#"))
                    {
                        // Reached when the cell is not inside a "#TABLE#" placeholder or no layout
                        // was resolved. Those values are needed by the filter and dropdown checks
                        // below.
                        MsgBox.Show(MessageResource.BP03_07_EM08, MessageBoxIcon.Asterisk);
                        return;
                    }
                    string curQId = string.Empty;
                    try
                    {
                        curQId = activeCell.Formula.ToString();
                    }
                    catch { }
                    // The checks run in order: formula cells, text blocks, filter-criteria cells,
                    // then plain values. The first match decides, so a formula cell is refused
                    // even if it is also a text block.
                    if (CheckPrimaryElement.IsCurrentCellFormula(actCol, actRow, ref objActiveSheet))
                    {
                        MsgBox.Show(MessageResource.BP03_07_EM10, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else if (CheckPrimaryElement.IsCurrentCellTextBlock(actCol, actRow, ref objActiveSheet))
                    {
                        // A text block is cleared through the ClearRichText action instead of
                        // Value2. This path returns before the shared footnote-and-lock steps,
                        // having done its own footnote removal.
                        PasteSpecial.IsCtrlDelPressed = true;
                        actionToolMenu.PerformAction("ClearRichText");
                        actionToolMenu.PerformAction("DeleteSelectedFootnote");
                        PasteSpecial.IsCtrlDelPressed = false;
                        return;
                    }
                    else if (SheetCustomization.IsFilterCriteriaUsedInChildTable(objActiveSheet.Name, curLayout.LayoutName, actCol, actRow))
                    {
                        MsgBox.Show(MessageResource.BP03_07_EM05, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else
                    {
                        // Sheets stay unlocked from here on; the lock at the end of the branch
                        // restores them, and the dropdown refusal locks them itself before returning.
                        Startup.UnlockAllSheets(objActiveSheet.Name);
                        // A date cell is emptied and its stored date set to an empty string, with
                        // Asc giving the numeric column that SetDateValue expects.
                        if (CheckPrimaryElement.IsCurrentCellDate(actCol, actRow, ref objActiveSheet))
                        {
                            activeCell.Value2 = null;
                            DateCustomization.SetDateValue(string.Empty, actRow, actCol.Asc(), objActiveSheet);
                        }
                        else if (CheckPrimaryElement.IsCurrentCellTextDropDown(actCol, actRow, ref objActiveSheet))
                        {
                            // When CanDeleteDropdownValue denies the delete, the sheets are
                            // relocked here, because the return skips the lock at the end of the
                            // branch.
                            if (DropdownCustomizations.CanDeleteDropdownValue(objActiveSheet, actCol, actRow, curLayout))
                            {
                                activeCell.Value2 = null;
                            }
                            else
                            {
                                MsgBox.Show("Cannot delete as cell dropdown is locked", MessageBoxIcon.Asterisk);
                                Startup.LockAllSheets(objActiveSheet.Name);
                                return;
                            }

                            // Dependent child dropdown values are cleaned up only when the element
                            // has a non-empty href.
                            if (!string.IsNullOrEmpty(selectedpe?.ElHref))
                                DropdownCustomizations.CheckAndDeleteChildDropdownValue(selectedpe.ElHref.ElementId(), curLayout, Convert.ToString(actCol), actRow, objActiveSheet);

                            // After child cleanup the cell is written null again, and its dropdown
                            // lock is set to false.
                            activeCell.Value2 = null;
                            DropdownCustomizations.SetDropdownCellLock(curLayout, Convert.ToString(actCol), actRow, objActiveSheet, false);
                        }
                        else
                        {
                            // A non-empty result means another cell uses this value as a parent,
                            // so it is refused. In that case, and in the copy-column case, the
                            // cell keeps its value, but the footnote and lock steps below still
                            // run.
                            string isParentCellValueInUse = SheetCustomization.IsParentCellValueInUse(actCol, Convert.ToString(activeCell.Value2), objActiveSheet.Name, curLayout.LayoutName);
                            if (!string.IsNullOrEmpty(isParentCellValueInUse))
                            {
                                MsgBox.Show(MessageResource.BP03_07_EM05, MessageBoxIcon.Asterisk);
                            }
                            else if (SheetCustomization.IsChildCopyColumnCheck(objActiveSheet.Name, curLayout.LayoutName, actCol))
                            {
                                MsgBox.Show(MessageResource.BP03_07_EM06, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                activeCell.Value2 = null;
                            }
                        }
                    }
                    // Runs after every path above that did not return, including the two refusals,
                    // so the sheets are always relocked.
                    PasteSpecial.IsCtrlDelPressed = true;
                    actionToolMenu.PerformAction("DeleteSelectedFootnote");
                    PasteSpecial.IsCtrlDelPressed = false;
                    Startup.LockAllSheets(objActiveSheet.Name);
                }
            }

            else if (CommonData.IsCurrencyCellInSectionCLayout1(actRow, actCol, ref curLayout))
            {
                // Currency path: curLayout was supplied by IsCurrencyCellInSectionCLayout1.
                ActionToolMenu actionToolMenu = new ActionToolMenu();
                Range activeCell = objActiveSheet.Application.ActiveCell;
                if ((activeCell.Application.Selection as Range).Cells.Count > 1)
                {
                    MsgBox.Show("Please select only one cell at a time", MessageBoxIcon.Asterisk);
                    return;
                }
                // The currency block starts just right of the layout's actual end column. If Asc
                // maps that column to 8, startColNo is 9. The block runs through the last currency
                // column, limited to the table placeholder's rows.
                int startColNo = curLayout.GetActualEndCol().Asc() + 1;
                int lastColNo = CommonData.getLastColumnOfCurrencyForSectionCLayout1(curLayout, objActiveSheet);
                int startRow = curLayout.TablePlaceholder.StartRow;
                int endRow = curLayout.TablePlaceholder.EndRow;
                // Row and column must both lie inside that block, or else the BP03_07_EM08 message
                // is shown.
                if ((actRow >= startRow && actRow <= endRow) && (actCol.Asc() >= startColNo) && (actCol.Asc() <= lastColNo))
                {
                    string isvalue = Convert.ToString(activeCell.Value2);
                    if (string.IsNullOrEmpty(isvalue))
                    {
                        MsgBox.Show("No data to clear", MessageBoxIcon.Asterisk);
                        PasteSpecial.IsCtrlDelPressed = true;
                        actionToolMenu.PerformAction("DeleteSelectedFootnote");
                        PasteSpecial.IsCtrlDelPressed = false;
                    }
                    else
                    {
                        // The lock call runs only here, after a value was actually cleared. The
                        // empty-cell case only removes the footnote.
                        activeCell.Value2 = null;
                        PasteSpecial.IsCtrlDelPressed = true;
                        actionToolMenu.PerformAction("DeleteSelectedFootnote");
                        PasteSpecial.IsCtrlDelPressed = false;
                        Startup.LockAllSheets(objActiveSheet.Name);
                    }
                }
                else
                {
                    MsgBox.Show(MessageResource.BP03_07_EM08, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                // Reached when the cell is neither annexture, placeholder table nor Section C
                // currency.
                MsgBox.Show("Cannot delete value of the selected cell as it is disabled or locked", MessageBoxIcon.Asterisk);
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            ActionToolMenu actionToolMenu = new ActionToolMenu();
            // Opens prior year data through ActionToolMenu, passing false.
            actionToolMenu.PriorYearData(false);

        }

        private void pbxReturnInfo_Click(object sender, EventArgs e)
        {
            // The instruction document is looked up under the ValidationWindow folder of
            // iFileFolder and shown modally at 800 by 600.
            string _ReturnInstructionFile = CommonData.iFileFolder + "\\ValidationWindow\\Return_Instruction.docx";
            HtmlToolTipWindow window = new HtmlToolTipWindow(null, _ReturnInstructionFile, 800, 600);
            window.ShowDialog();
        }

        private void Toolbox_MouseLeave(object sender, EventArgs e)
        {
            // Every picture box on this control is reset once the pointer leaves it.
            ResetPictureBox(this);
        }
    }
}
