/*
 * Handles the popup's table and clipboard actions on the active Excel worksheet: deleting a copied
 * table, editing a copied table's currency header, pasting one column of clipboard text into a
 * table, and showing server connection status. The table actions read the active cell and run
 * their own checks. They resolve the cell's placeholder and layout through
 * GetPlaceholderLayoutForActiveCell and stop with an information message when the cell, sheet or
 * layout does not qualify. Shared state lives in CommonData: the open workbook, the tblcpydetails
 * list of copied tables, the custom sheet details and the currency picked in the header dialog.
 * Protection is lifted around edits, by UnlockAllSheets/LockAllSheets for deletion and by
 * Unprotect/Protect with the project security code for pasting.
 */
#region "Using"

#region Using Directives

using ICSharpCode.SharpZipLib.Zip;
using iFile.Classes;
using iFile.Project;
using ZenvaNia.Classes;
using ZenvaNia.Package;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Web.UI;
using System.Linq;

using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

#endregion

#endregion

namespace iFile.Package
{
    public partial class RightClickPopup : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Deletes a copied table under the active cell. It checks four things in turn: a
        /// copied-table record exists whose cell_kstart equals the active column, the sheet is not
        /// FilingInfo, the record's isfromScoping is not "true", and the layout is not in its
        /// skipLayout list. Any exception is written to AppLog and no message is shown.
        /// </summary>
        private void pbxDeletetable_Click(object sender, EventArgs e)
        {
            try
            {
                Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
                int row = wSheet.Application.ActiveCell.Row;
                string clmltr = wSheet.Application.ActiveCell.Column.Chr();
                // With no copied tables recorded there is nothing that can be deleted, and the
                // Find calls below would return null.
                if (CommonData.tblcpydetails.Count == 0)
                {
                    MessageBox.Show("Invalid Cell or Sheet for Deletion of Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (CommonData.tblcpydetails.Where(range => range.cell_kstart == clmltr).Count() == 0)
                {
                    MessageBox.Show("Invalid Cell or Sheet for Deletion of Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // isfromScoping is compared as the string "true", not a bool, so any other value
                // (including null) lets deletion continue.
                string isCopiedLayout = CommonData.tblcpydetails.Find(range => range.cell_kstart == clmltr).isfromScoping;
                if (wSheet.Name == "FilingInfo" || isCopiedLayout == "true")
                {
                    MessageBox.Show("Invalid Cell or Sheet for Deletion of Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                Placeholder currentPlaceholder = null;
                LayoutDetails currentLayout = null;
                // clmltr and row are passed by ref, so the Find and the layout query below use
                // whatever values the lookup leaves in them.
                GetPlaceholderLayoutForActiveCell(ref clmltr, ref row, ref currentPlaceholder, ref currentLayout);
                if (currentPlaceholder == null || currentLayout == null)
                {
                    MessageBox.Show("Invalid Cell or Sheet for Deletion of Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    CopyTable copdetail = CommonData.tblcpydetails.Find(range => range.cell_kstart == clmltr);
                    if (copdetail.skipLayout != null && copdetail.skipLayout.Contains(currentLayout.LayoutName))
                    {
                        MessageBox.Show("Invalid Layout for Deletion of Table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // An empty result is the case of the table that was not copied; the else branch
                // reports it as a default table that cannot be deleted.
                List<LayoutDetails> layoutsToDelete = CopyTable.getlayouttoDelete(wSheet, row, clmltr, currentLayout);
                if (layoutsToDelete.Count > 0)
                {
                    LayoutDetails firstLayout = null, lastLayout = null;
                    firstLayout = layoutsToDelete[0];
                    lastLayout = layoutsToDelete[layoutsToDelete.Count - 1];
                    // The range reaches five rows past the last layout's end, so those extra rows
                    // go with the tables. For example, a first layout starting at B10 and a last
                    // layout ending at F20 give the range B10:F25.
                    int lastRow = lastLayout.GetActualEndRow() + 5;
                    Microsoft.Office.Interop.Excel.Range rangeToDelete = wSheet.Range[firstLayout.GetActualStartCol() + firstLayout.GetActualStartRow(), lastLayout.GetActualEndCol() + (lastRow)];
                    Startup _startup = new Startup();
                    // The sheet is unlocked first because Delete on protected cells would fail and
                    // fall into the catch, leaving the table in place.
                    _startup.UnlockAllSheets(wSheet.Name);

                    // Shifting up closes the gap, so rows below the deleted tables move up rather
                    // than leaving blank rows.
                    rangeToDelete.Delete(XlDeleteShiftDirection.xlShiftUp);

                    // The cell mappings are removed after the cells so that the mapping data
                    // matches the sheet. The sheet is relocked only on this success path.
                    CopyTable.DeleteCellWiseMapping(wSheet, layoutsToDelete);
                    _startup.LockAllSheets(wSheet.Name);
                }
                else
                {
                    if (currentLayout != null && layoutsToDelete.Count == 0)
                    {
                        MessageBox.Show("Default Table cannot be Deleted", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.AddtoExceptionLog(ex);
            }
        }

        /// <summary>
        /// Opens the currency header dialog for a copied table on the CAR0110 or FIM1100 sheets. It
        /// then applies the chosen currency to every layout in that table's copy group. Layout1 and
        /// all other sheets are refused.
        /// </summary>
        private void pxbEditTblHeader_Click(object sender, EventArgs e)
        {
            Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            int row = wSheet.Application.ActiveCell.Row;
            string clmltr = wSheet.Application.ActiveCell.Column.Chr();
            if (CommonData.tblcpydetails.Count == 0)
            {
                MessageBox.Show("Edit Table Header is not allowed for current sheet", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (wSheet.Name == "CAR0110" || wSheet.Name == "FIM1100")
            {
                Placeholder currentPlaceholder = null;
                LayoutDetails currentLayoutDetails = null;
                GetPlaceholderLayoutForActiveCell(ref clmltr, ref row, ref currentPlaceholder, ref currentLayoutDetails);
                if (currentPlaceholder == null || currentLayoutDetails == null)
                {
                    MessageBox.Show("Invalid Cell or Sheet for Edit Table Header", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else if (currentLayoutDetails.LayoutName == "Layout1")
                {
                    MessageBox.Show("Edit Table Header is not allowed for current table", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    // The shared currency is cleared before the dialog so that any value present
                    // afterwards is the one the modal dialog stored.
                    CommonData.CurrencyName = string.Empty;
                    var lstCurrency = CopyTable.GetCurrencyDetails();
                    if (wSheet.Name == "FIM1100")
                    {
                        // On FIM1100 the "MUR" entry is removed from the offered currencies; the
                        // other sheet gets the full list.
                        lstCurrency.Remove("MUR");
                    }
                    AddEnumerationValue addEnumerationValue = new AddEnumerationValue(clmltr, row, currentLayoutDetails, false, string.Empty, string.Empty, lstCurrency, true, false);
                    // ShowDialog blocks until the dialog closes, so the code below runs after the
                    // user has picked a currency or cancelled.
                    addEnumerationValue.ShowDialog();
                    addEnumerationValue.Activate();


                    #region Apply Default Currency to Currency dimension combination
                    SheetEditorBL sheetEditorBL = new SheetEditorBL();
                    // The sheet details are reloaded here so that the Layouts list includes the
                    // copied layouts the group names refer to.
                    SheetDetails currentSheetDetails = sheetEditorBL.GetSheetDetails(wSheet.Name, true, true);
                    List<string> lstLayoutGroup = CopyTable.GetCopyLayoutsGroup(currentLayoutDetails, wSheet);
                    if (lstLayoutGroup != null && lstLayoutGroup.Count > 0 && currentSheetDetails.Layouts != null && currentSheetDetails.Layouts.Count > 0)
                    {
                        // The dialog's choice is copied out and the shared field is cleared again,
                        // so a later dialog starts empty. An empty choice is still passed to
                        // SetTableHeader for each layout in the group.
                        string defaultCurrency = CommonData.CurrencyName;
                        CommonData.CurrencyName = string.Empty;
                        for (int i = 0; i < lstLayoutGroup.Count; i++)
                        {
                            LayoutDetails currentCopyLayout = currentSheetDetails.Layouts.Find(cpLayout => cpLayout.LayoutName == lstLayoutGroup[i]);
                            CopyTable.SetTableHeader(currentCopyLayout, wSheet, defaultCurrency);
                        }
                    }
                    #endregion
                }
            }
            else
            {
                MessageBox.Show("Edit Table Header is not allowed for current sheet", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }

        /// <summary>
        /// Tests the server address from iFileConstants.DomainDetailsxmlURL and shows the result in
        /// lbl_chkconnection: the normal label colour when connected, red otherwise.
        /// </summary>
        public void ChkConenction()
        {
            GetDetailsFromService getdetailsFromService = new GetDetailsFromService();
            if (getdetailsFromService.Testconnection(iFileConstants.DomainDetailsxmlURL, "Connecting to server..."))
            {
                lbl_chkconnection.Text = "Connected to BRADENO Server";
                lbl_chkconnection.ForeColor = CommonData.labelcolor;
            }
            else
            {
                lbl_chkconnection.Text = "Not Connected to BRADENO Server";
                lbl_chkconnection.ForeColor = System.Drawing.Color.Red;

            }

        }


        /// <summary>
        /// Writes clipboard text, one value per line, into the active table column, starting at the
        /// active cell and moving down. It stops at the table's last row. Each line goes through
        /// the cell's rules: dynamic dropdown, date, text block, typed-dimension tagging, master
        /// data list, or a plain write. The clipboard is cleared on every exit path except the "No
        /// data to paste" case.
        /// </summary>
        public void PasteData()
        {
            Worksheet wSheet = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            int row = wSheet.Application.ActiveCell.Row;
            string clmltr = wSheet.Application.ActiveCell.Column.Chr();
            // FilingInfo is never a paste target, whatever the cell holds.
            if (wSheet.Name == "FilingInfo")
            {
                MessageBox.Show("Invalid Cell or Sheet for Copy-Paste option", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Clipboard.Clear();
                return;
            }
            Project.FormA.StartUpMetaData startUpmetadata = new Project.FormA.StartUpMetaData();
            startUpmetadata.ReadStartUpDetails();
            Placeholder currentPlaceholder = null;
            LayoutDetails currentLayout = null;
            GetPlaceholderLayoutForActiveCell(ref clmltr, ref row, ref currentPlaceholder, ref currentLayout);
            if (currentPlaceholder == null || currentLayout == null)
            {
                MessageBox.Show("Invalid Cell or Sheet for Copy-Paste option", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Clipboard.Clear();
                return;
            }
            // Only cells in the table placeholder accept pastes; other placeholders on the same
            // sheet are refused.
            if (currentPlaceholder.PlaceholderId != "#TABLE#")
            {
                MessageBox.Show("Invalid Cell or Sheet for Copy-Paste option", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Clipboard.Clear();
                return;
            }
            if (CheckPrimaryElement.IsLayoutDisable(wSheet, currentLayout))
            {
                MessageBox.Show("Can not Copy-Paste data on disable layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Clipboard.Clear();
                return;
            }
            // The start position is copied after the lookup, which receives clmltr and row by ref.
            // rowid then moves down while clmltr keeps the original column for the tagging checks.
            int rowid = row;
            string clmnid = clmltr;
            // The starting cell must be writable. Cells further down that fail these checks are
            // skipped silently inside the loop.
            if (CheckPrimaryElement.IsCurrentCellFormulaCell(clmnid, rowid, ref wSheet) || CheckPrimaryElement.IsCurrentCellWithDefaultValue(clmnid + rowid, wSheet)
                || CheckPrimaryElement.IsCellDisable(rowid, clmnid, wSheet))
            {
                MessageBox.Show("Can not paste data on this column", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Clipboard.Clear();
                return;
            }
            // GetData returns null when the clipboard holds no text, for example after an earlier
            // paste cleared it.
            object x1 = Clipboard.GetData(DataFormats.Text);

            if (x1 == null)
            {
                MessageBox.Show("No data to paste", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            else
            {
                bool isAreaCopy = false;//to stop copy paste for more than one column and more than one rows.
                string excelData = x1.ToString();
                // Excel separates rows with CR LF. Removing LF first and splitting on CR gives one
                // entry per row. For example, "a\r\nb\r\n" becomes ["a", "b", ""].
                excelData = excelData.Replace("\n", string.Empty);//remove new line character 
                                                                  //split by carriage return Charater.
                List<string> lstString = excelData.Split('\r').ToList();
                if (lstString != null && lstString.Count > 0)
                {
                    foreach (string rowdata in lstString)
                    {
                        string colData = rowdata;
                        List<string> lstColdata = colData.Split("\t".ToCharArray()).ToList();
                        // A tab in any row means several columns were copied. For example, "a\tb"
                        // splits into two parts and the whole paste is refused.
                        if (lstColdata != null && lstColdata.Count > 1)
                        {
                            isAreaCopy = true;
                            break;
                        }
                    }
                }
                if (isAreaCopy)
                {
                    MessageBox.Show("Please copy data for only one column", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Clipboard.Clear();
                    return;
                }
                TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();
                // The DynamicDim sheet details are looked up once here; the dynamic-cell branch
                // uses them to find the axis for the column.
                var currentDS = CommonData.listCustomSheetDetails.Find(p => p.Type == "DynamicDim");
                Microsoft.Office.Interop.Excel.Range rng = wSheet.get_Range(clmnid + rowid, Type.Missing);
                // These flags are worked out once for the starting cell and then applied to every
                // row below it. The column is assumed to keep the same cell kind all the way down.
                bool isDynamicCell = CheckPrimaryElement.IsCurrentCellTextDropDown(clmnid, rowid, ref wSheet);
                bool isdatecell = CommentData.HasDateComment(ref rng);
                bool istaggingenable = false;

                bool istextblock = CheckPrimaryElement.IsCurrentCellTextBlock(clmnid, rowid, ref wSheet);
                List<ParentChildRelations> lstparentdata = null;
                ParentChildRelations pcRelations = new ParentChildRelations();
                // Tagging is only considered for cells that are neither dynamic dropdowns nor
                // dates. A range flagged TypedValueCell "Yes" takes priority. Otherwise a "member"
                // range applies, and only for layouts that are the third entry of a copied-table
                // set.
                if (!isDynamicCell && !isdatecell)
                {
                    var currentTDS = CommonData.listCustomSheetDetails.Find(p => p.Type == "TypeDim");
                    CustomSheetDetails csd = currentTDS.listSheetRange.Find(ranges => ranges.TypedValueCell == "Yes");
                    if (csd != null)
                    {
                        if (csd.TypedValueColName == clmltr)
                        {
                            istaggingenable = true;
                            // The parent layout's rows are loaded once so that the tagging branch
                            // can match each pasted row by ElementRowNo.
                            lstparentdata = pcRelations.GetDataFromParentLayout(ref wSheet, currentLayout);
                        }
                    }
                    else
                    {
                        CustomSheetDetails csd1 = currentTDS.listSheetRange.Find(ranges => ranges.layouttype == "member");
                        if (csd1 != null)
                        {
                            List<CopyTable> lstcopytable = CopyTable.getlaoutset(wSheet);
                            for (int i = 0; i < lstcopytable.Count; i++)
                            {
                                CopyTable copy = lstcopytable[i];
                                if (copy.layouts[2] == currentLayout.LayoutName)
                                {
                                    if (csd1.TypedValueColName == clmltr)
                                    {
                                        istaggingenable = true;
                                        lstparentdata = pcRelations.GetDataFromParentLayout(ref wSheet, currentLayout);
                                    }
                                }
                            }
                        }
                    }

                }
                if (lstString != null && lstString.Count > 0)
                {
                    // Protection is lifted with the project security code so that locked cells can
                    // be written. Protect below restores it after the loop.
                    wSheet.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
                    // Excel's clipboard text ends every row with a line break, so after splitting
                    // on '\r' the last entry is the empty piece after the final break; dropping it
                    // stops a blank value being written one row past the data. On a clipboard
                    // without a trailing break the last entry is a real value and is kept.
                    if (lstString[lstString.Count - 1] == string.Empty)
                        lstString.RemoveAt(lstString.Count - 1);
                    for (int i = 0; i < lstString.Count; i++)
                    {
                        string singlerow = lstString[i];
                        // Values past the table's EndRow are dropped. For example, five lines
                        // pasted at row 18 of a table ending at row 20 write only three.
                        if (rowid > currentLayout.TablePlaceholder.EndRow)
                        {
                            break;
                        }
                        // A hidden row is skipped and i is stepped back, so the same clipboard
                        // value moves to the next visible row. For example, with row 12 hidden,
                        // the value meant for it lands in row 13.
                        if (Convert.ToBoolean(wSheet.get_Range(currentLayout.TablePlaceholder.StartCol + rowid, Type.Missing).EntireRow.Hidden))
                        {
                            rowid += 1;
                            i--;
                            continue;
                        }
                        List<string> coldata = singlerow.Split("\t".ToCharArray()).ToList();
                        if (coldata != null && coldata.Count > 0)
                        {
                            //remove quote at start and end.
                            coldata[0] = coldata[0].TrimStart('"').TrimEnd('"');
                            #region CheckforPrimaryElement
                            // Formula, default-value, disabled and greyed-out cells keep their
                            // content. rowid still advances, so the clipboard row meant for them
                            // is discarded.
                            if (!CheckPrimaryElement.IsCurrentCellFormulaCell(clmnid, rowid, ref wSheet) && !CheckPrimaryElement.IsCurrentCellWithDefaultValue(clmnid + rowid, wSheet) && !CheckPrimaryElement.IsCellDisable(rowid, clmnid, wSheet)
                        && !CheckPrimaryElement.IsCurrentCellGrayout(clmnid, rowid, ref wSheet))
                            {
                                // Cells with no primary element, or whose element href is not in
                                // the taxonomy, are skipped without a message.
                                PrimaryElement prel = iFile.Project.GetPlaceholderValue.GetPrimaryElementForCell(clmnid, rowid, ref wSheet, ref currentLayout, null);
                                if (prel != null)
                                {
                                    var element = tm.GetElementDetailByHref(prel.ElHref);
                                    if (element != null)
                                    {
                                        Microsoft.Office.Interop.Excel.Range rngx = wSheet.get_Range(clmnid + rowid, Type.Missing);
                                        // Locked cells are the ones managed through the special
                                        // handlers below. An unlocked cell gets the raw text
                                        // written straight in.
                                        if (Convert.ToBoolean(rngx.Locked))
                                        {
                                            if (isDynamicCell)
                                            {
                                                List<string> lstTypeval = new List<string>();
                                                bool isaxis = false;
                                                string axis = string.Empty;
                                                // The axis is found by matching the column letter
                                                // against the DynamicDim ranges; isaxis tells
                                                // SetDataInSheet whether one was found.
                                                var axisDS = currentDS.listSheetRange.Find(p => p.DimensionCellAddress == clmnid && p.Type == "DynamicDim");
                                                if (axisDS != null && element != null)
                                                {
                                                    axis = tm.GetHrefById(axisDS.DimensionAxis);
                                                    isaxis = true;
                                                }
                                                string type = element.Type;
                                                // Boolean items accept only YES or NO. Other types
                                                // take their allowed values from the type's simple
                                                // restriction enumerations, or an empty list if the
                                                // type has none.
                                                if (type == "http://www.xbrl.org/2003/instance:booleanItemType")
                                                {
                                                    lstTypeval.Add("YES");
                                                    lstTypeval.Add("NO");
                                                }
                                                else
                                                {
                                                    TaxonomyLoader.SimpleRestriction simpleRestrictionObj = CopyPasteData.GetSimpleData(type);
                                                    if (simpleRestrictionObj != null)
                                                    {
                                                        lstTypeval = simpleRestrictionObj.Enumerations;
                                                    }
                                                }
                                                CopyPasteData.SetDataInSheet(coldata[0], rowid, clmnid, isaxis, axis, lstTypeval, currentLayout, ref wSheet);

                                            }
                                            else if (isdatecell)
                                            {
                                                try
                                                {
                                                    DateTime oDate = new DateTime();
                                                    // TryParse leaves oDate at DateTime.MinValue on
                                                    // failure, so text that is not a date leaves the
                                                    // cell unchanged. A parsed date is written as a
                                                    // two-digit day, two-digit month and four-digit
                                                    // year, separated by hyphens.
                                                    DateTime.TryParse(coldata[0], out oDate);
                                                    if (oDate != DateTime.MinValue)
                                                        rngx.Value2 = oDate.ToString("dd'-'MM'-'yyyy");
                                                }
                                                catch
                                                {

                                                }
                                                finally
                                                {
                                                    // The cell is relocked whether or not the write
                                                    // succeeded, so a cell that was locked stays locked.
                                                    rngx.Locked = true;
                                                }
                                            }
                                            else if (istextblock)
                                            {
                                                // Empty lines leave text block cells as they are.
                                                // Non-empty text is passed through CleanHtml before
                                                // it is stored.
                                                if (!string.IsNullOrEmpty(coldata[0]))
                                                {
                                                    iFile.Classes.CleanHtml cmNew = new iFile.Classes.CleanHtml();
                                                    cmNew.InputString = coldata[0];
                                                    cmNew.Clean();
                                                    TextblockText tbData = new TextblockText();
                                                    tbData.TextblockValue = cmNew.OutputString;
                                                    TextblockText currentTxtBlock = new TextblockText()
                                                    {
                                                        CellAddress = "=\"" + clmnid + "\"&ROW('" + wSheet.Name + "'!$" + clmnid + "$" + rowid + ")",
                                                        SheetName = wSheet.Name,
                                                        TextblockValue = tbData.TextblockValue
                                                    };
                                                    bool isAdded = LayoutData.AddTextblockText(currentTxtBlock);
                                                    if (isAdded)
                                                    {
                                                        // The cell itself only holds the RichTextKey marker;
                                                        // the text is kept in the stored text block entry.
                                                        // The marker is written only when that entry was
                                                        // added.
                                                        rngx.Value2 = TextData.RichTextKey;
                                                        rngx.Locked = true;


                                                    }

                                                }
                                            }
                                            else if (istaggingenable)
                                            {
                                                if (lstparentdata != null && lstparentdata.Count > 0)
                                                {
                                                    // Tagging cells ignore the pasted text and take
                                                    // their data from the parent layout row with the
                                                    // same row number. Rows with no match stay
                                                    // unchanged.
                                                    ParentChildRelations cprel = lstparentdata.Find(p => p.ElementRowNo == rowid);
                                                    if (cprel != null)
                                                    {
                                                        CopyPasteData.SetParentChildData(cprel, rowid, currentLayout.LayoutName, ref wSheet);
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                // Cells backed by a master data list accept only
                                                // values found in that list. Any other value, or a
                                                // cell with no list, leaves the cell unchanged.
                                                List<string> lstEnumForCell = CopyPasteData.GetMasterDataListForCell(element, wSheet);
                                                if (lstEnumForCell != null && lstEnumForCell.Count > 0)
                                                {
                                                    if (lstEnumForCell.Contains(coldata[0]))
                                                    {
                                                        rngx.Value2 = coldata[0];
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            rngx.Value2 = coldata[0];
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        // rowid advances once per clipboard row, including rows skipped by the
                        // checks above, so pasted values stay aligned with their source positions.
                        rowid += 1;
                    }
                    // Protection is restored with the same security code once all rows are
                    // written.
                    wSheet.Protect(CommonData._PROJECTCONFIG.SecurityCode, Type.Missing, Type.Missing, Type.Missing,
                   Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                   Type.Missing);
                }

                // The clipboard is emptied after a paste so the same data is not pasted again by a
                // later click.
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Re-runs the server connection test on demand and refreshes the status label.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            ChkConenction();
        }

        /// <summary>
        /// Pasting overwrites existing values, so the user confirms first. Declining clears the
        /// clipboard, which also discards the copied data.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {

            if (MessageBox.Show("Copy-pasting data will overwrite the existing values in the template.Do you want to continue?",
               "BRADENO iFile", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                           System.Windows.Forms.DialogResult.Yes)
            {
                PasteData();
            }
            else
            {
                Clipboard.Clear();
            }

        }

        #region "Component Designer generated code"

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only on an explicit Dispose, not during
            // finalisation.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

    }
}
