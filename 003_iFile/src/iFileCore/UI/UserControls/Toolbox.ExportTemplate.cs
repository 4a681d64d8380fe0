/*
 * Toolbar click handlers that pass most work to other classes and dialogs, plus an export of the
 * active sheet's layouts into a new workbook. The export path runs from pictureBox7_Click through
 * exportCurrentTemplate, which uses CopyPasteRangeData for the header and ReleaseObject for
 * cleanup. It starts a separate Excel application, copies a header row and then one value block
 * and one format block per horizontal layout through the clipboard, offers a save dialog, and
 * quits and releases that application. Handlers share state through the static CommonData
 * workbook, the system clipboard and both applications' DisplayAlerts flags, which the export
 * turns off while pasting and turns back on afterwards.
 */
using FilingInformation;

using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Utility;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
using CommonData = iFile.iFileCore.Classes.CommonData;
using LngLbl = iFile.iFileCore.Classes.LngLbl;

namespace iFile.iFileCore.UI.UserControls
{
    public partial class Toolbox : UserControl
    {
        private void pbxUpdate_Click(object sender, EventArgs e)
        {
            // The static flag is set before the background form is built, so the version-check
            // delegate it runs already sees it.
            VersionChecking.showLatestMsg = true;

            // background status form and update
            BackgroundForm bgForm = new BackgroundForm(new BackgroundForm.VoidDelegate(VersionChecking.DoVersionCheckAndRunInstaller), LngLbl.Get(MessageResource.VerChk_07, CommonData._ToolLanguage));
            bgForm.RunBackgroundForm();
        }

        private void pbxTstConn_Click(object sender, EventArgs e)
        {

            // background status form and update
            BackgroundForm bgForm = new BackgroundForm(new BackgroundForm.VoidDelegate(VersionChecking.Testconnection), LngLbl.Get(MessageResource.VerChk_08, CommonData._ToolLanguage));
            bgForm.RunBackgroundForm();
        }

        private void pbxProxSet_Click(object sender, EventArgs e)
        {
            ProxyForm proxyForm = new ProxyForm();
            proxyForm.ShowDialog();
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            Excel.Range _selection = CommonData._WORKBOOK.Application.Selection as Excel.Range;
            // Only a single-row selection is accepted; a selection spanning two or more rows shows
            // Ws_Msg5 and stops before any lookup.
            if (_selection.Rows.Count > 1)
            {
                iFileCustom.Utility.MsgBox.Show(MessageResource.Ws_Msg5, MessageBoxIcon.Exclamation);
                return;
            }

            Excel.Range _cell = CommonData._WORKBOOK.Application.ActiveCell;

            string pName = string.Empty;
            int aRow = 0;
            LayoutDetails _layout = null;
            Placeholder _child_as_aRow = null;
            // All four values come back through ref; a null _layout afterwards is treated as the
            // active cell lying outside any layout.
            GetPlaceholderLayoutForActiveCell(ref pName, ref aRow, ref _child_as_aRow, ref _layout);

            if (_layout != null)
            {
                // The row-wise customization, looked up by the row number as a string, takes
                // priority; the placeholder-name lookup below is only tried when it returns null.
                WebserviceCustomizationRowWise _wsNew = SheetCustomization.GetWebServiceChildRowWise(aRow.ToString(), _cell.Worksheet.Name, _layout.LayoutName);
                if (_wsNew != null)
                {
                    SheetCustomization.GetAndSetDataRowWise(pName, _wsNew);
                }
                else
                {
                    WebserviceCustomization _ws = SheetCustomization.GetWebServiceChild(pName, _cell.Worksheet.Name, _layout.LayoutName);
                    if (_ws != null)
                    {
                        // The two branches pass the values the other way round: row-wise lookup by
                        // row and fill by name, per-placeholder lookup by name and fill by row.
                        SheetCustomization.GetAndSetData(aRow, _ws);
                    }
                    else
                    {
                        iFileCustom.Utility.MsgBox.Show(MessageResource.Ws_Msg4, MessageBoxIcon.Exclamation);
                    }
                }
            }
            else
            {
                iFileCustom.Utility.MsgBox.Show(MessageResource.Ws_Msg4, MessageBoxIcon.Exclamation);
            }
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {
            ActionToolMenu.AddTypeDomainNew();
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            ActionToolMenu.DeleteTypeDomainNew();
        }

        private void panel18_Paint(object sender, PaintEventArgs e)
        {

        }

        private void Toolbox_Load(object sender, EventArgs e)
        {

        }

        private void label29_Click(object sender, EventArgs e)
        {

        }

        private void pictureBoxannexture_Click(object sender, EventArgs e)
        {
            Excel.Worksheet xlsWorksheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            Excel.Range xlsSel = xlsWorksheet.Application.Selection as Excel.Range;
            int currentRow = xlsSel.Row;
            // The last annexure row is recomputed on every click and kept in shared CommonData
            // before the range check.
            CommonData._AnnextureLastRowNo = CommonData.GetLastRowOFAnnexture(ref xlsWorksheet);
            int serchLastRow = CommonData._AnnextureLastRowNo;
            // Valid rows run from the annexure start row to the last row, both inclusive; for
            // example, with start 10 and last 25, rows 9 and 26 are rejected.
            if (currentRow > serchLastRow || currentRow < CommonData.getAnnextureStartRowNo())
            {
                MessageBox.Show(LngLbl.Get("Invalid cell to add rows", CommonData._ToolLanguage));
                return;
            }


            AddAnnextureForm annextureform = new AddAnnextureForm();
            annextureform.ShowDialog();
            return;
        }

        private void pictureBoxdeleteann_Click(object sender, EventArgs e)
        {
            Excel.Worksheet xlsWorksheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            Excel.Range xlsSel = xlsWorksheet.Application.Selection as Excel.Range;
            int currentRow = xlsSel.Row;

            // Same bounds rule as the add handler, with the last row refreshed from the active
            // sheet first.
            CommonData._AnnextureLastRowNo = CommonData.GetLastRowOFAnnexture(ref xlsWorksheet);

            if (currentRow > CommonData._AnnextureLastRowNo || currentRow < CommonData.getAnnextureStartRowNo())
            {
                MessageBox.Show(LngLbl.Get("Invalid cell to Delete rows", CommonData._ToolLanguage));
                return;
            }

            Excel.Worksheet xlsactiveWorkSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;

            DeleteAnnextureForm Annexureform = new DeleteAnnextureForm();
            Annexureform.ShowDialog();
            return;
        }

        private void pictureBoxAnex9_Click(object sender, EventArgs e)
        {
            // Add Import csv form

            ImportCsvForm importCsvForm = new ImportCsvForm();
            importCsvForm.ShowDialog();

        }

        private void pictureBox7_Click(object sender, EventArgs e)
        {
            string sheetname = (CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet).Name;
            string reportname = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            // The export is offered only when customized validation applies to this sheet name and
            // the report name taken from the filing information.
            bool iscuststarndardvalidationapplicable = CommonData.ISCustomizedValidationApplicable(sheetname, reportname);

            if (iscuststarndardvalidationapplicable == true)
            {
                exportCurrentTemplate();
            }
            else
            {
                MessageBox.Show(LngLbl.Get("This feature is not available for this sheet", CommonData._ToolLanguage));
            }

        }

        private void exportCurrentTemplate()
        {
            // A separate Excel instance holds the exported workbook, so it must be closed, quit
            // and released at the end of this method whatever the outcome.
            Excel.Application oXls = new Excel.Application();

            Excel.Workbook newXLS = oXls.Workbooks.Add(Type.Missing);
            Excel.Worksheet _Newsheet = (Excel.Worksheet)newXLS.Worksheets[1];

            oXls.DisplayAlerts = false;
            bool proceed = false;
            Excel.Worksheet exportingsheet = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;

            //Disabling Excel DisplayGridlines
            newXLS.Application.ActiveWindow.DisplayGridlines = false;
            try
            {
                SheetEditorBL _bl = new SheetEditorBL();
                SheetDetails sheetDetails = _bl.GetSheetDetails(exportingsheet.Name, true, true);
                // Row 2 of the source, starting at column D, lands in row 2 of the new sheet
                // starting at column A, so the three leading columns are dropped.
                Excel.Range header_copyingRange = exportingsheet.Range["D2", ExtensionMethods.Chr(53) + 2];
                Excel.Range header_destinationRange = _Newsheet.Range["A2", ExtensionMethods.Chr(50) + 2];
                CopyPasteRangeData(header_copyingRange, header_destinationRange);

                header_destinationRange.EntireRow.RowHeight = 25;

                // RowIndex is the next free destination row; blocks start at row 4 and each block
                // moves it forward.
                int RowIndex = 4;
                _Newsheet.Name = sheetDetails.SheetName;
                foreach (LayoutDetails _details in sheetDetails.Layouts)
                {
                    int startrow = _details.StartRow;
                    int endrow = 0;
                    string startcol = "";

                    string endcol = (ExtensionMethods.Chr(ExtensionMethods.Asc(_details.EndCol) - 1)); // - 1 because we dont want to take last column from sheet because it is repeated.
                    List<Placeholder> leftPH = _details.LeftPlaceholders();

                    List<Placeholder> topPH = _details.TopPlaceholders();

                    // Only layouts whose "#PRIM#" precedence placeholder is horizontal are
                    // exported; any other layout is skipped and leaves RowIndex unchanged.
                    Placeholder _child_as_aRow = _details.GetPrecedencePlaceholder("#PRIM#");
                    bool isHorizontal = _details.IsPlaceholderHorizontal(_child_as_aRow);

                    if (isHorizontal)
                    {
                        endrow = _child_as_aRow.EndRow;

                        foreach (Placeholder _ph in topPH)
                        {
                            // endrow becomes the largest of the primary placeholder's EndRow and
                            // each top placeholder's StartRow; for example, EndRow 12 with top
                            // StartRows 8 and 14 gives 14.
                            endrow = endrow < _ph.StartRow ? _ph.StartRow : endrow;
                        }

                        foreach (Placeholder _ph in leftPH)
                        {
                            // The first left placeholder seeds startcol, and each later one
                            // replaces it only when its column compares lower, so the leftmost
                            // column wins.
                            startcol = !string.IsNullOrEmpty(startcol) ? (startcol.Asc() >= _ph.StartCol.Asc() ? startcol : _ph.StartCol) : _ph.StartCol;
                        }



                        string autiocselectionstartcol = startcol;
                        string autiocselectionendcol = endcol;

                        int autiocselectionstartrow = _details.TablePlaceholder.StartRow;
                        int autiocselectionendrow = _details.TablePlaceholder.EndRow;

                        // Example: startrow 5 and endrow 14 give 10 rows, so with RowIndex 4 the
                        // value block fills destination rows 4 to 13.
                        int calculatedrows = endrow - startrow + 1;
                        int calculatedcols = endcol.Asc() - startcol.Asc() + 1;
                        int calculatedrows_forsheet = autiocselectionendrow - autiocselectionstartrow + 1;

                        // The value block runs from the leftmost left-placeholder column at the
                        // layout's start row to the column before EndCol at endrow.
                        Excel.Range copyingRange = exportingsheet.Range[startcol + startrow, endcol + endrow];

                        string destiantionstartcol = "A";

                        int startingrow = RowIndex;
                        string destinationendcol = (ExtensionMethods.Chr(destiantionstartcol.Asc() + calculatedcols - 1));
                        int destinationendrow = startingrow + calculatedrows - 1;

                        Excel.Range destinationRange = _Newsheet.Range[destiantionstartcol + startingrow, destinationendcol + destinationendrow];

                        // For layouts matched by isAR1SectionE_i_layout2 the value block is not
                        // written and RowIndex does not move, so the format block starts at the
                        // current row.
                        if (!CommonData.isAR1SectionE_i_layout2(_details))
                        {
                            oXls.DisplayAlerts = false;
                            copyingRange.Copy(Missing.Value);
                            destinationRange.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                            // Widths are copied for columns 1 up to Count - 1, pairing each source
                            // column with the one at the same position in the destination.
                            for (int i = 1; i < copyingRange.Columns.Count; i++)
                            {
                                destinationRange.Columns[i].ColumnWidth = copyingRange.Columns[i].ColumnWidth;
                            }
                            destinationRange.EntireRow.RowHeight = 20;
                            RowIndex = destinationendrow + 1;
                        }

                        // The second block spans the table placeholder's rows with the same column
                        // span and is pasted as formats only, starting in column A.
                        copyingRange = exportingsheet.Range[autiocselectionstartcol + autiocselectionstartrow, autiocselectionendcol + autiocselectionendrow];

                        startingrow = RowIndex;
                        destinationendrow = startingrow + calculatedrows_forsheet - 1;

                        destinationRange = _Newsheet.Range[destiantionstartcol + startingrow, destiantionstartcol + destinationendrow];

                        CommonData._WORKBOOK.Application.DisplayAlerts = false;
                        oXls.DisplayAlerts = false;

                        copyingRange.Copy(Missing.Value);
                        destinationRange.PasteSpecial(Excel.XlPasteType.xlPasteFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                        // Layouts not matched by isAr1SectionE_i_Layout1 leave two blank rows
                        // before the next block; for example, a block ending at row 30 moves
                        // RowIndex to 33 rather than 31.
                        if (!CommonData.isAr1SectionE_i_Layout1(_details))
                        {
                            RowIndex = destinationendrow + 3;
                        }
                        else
                        {
                            RowIndex = destinationendrow + 1;
                        }
                    }
                }
                // proceed becomes true only when every layout was handled without an exception; it
                // alone decides whether the save dialog is shown.
                proceed = true;
            }
            catch (Exception ex)
            {
                proceed = false;
                ApplicationLog.WriteLog(ex);
                MessageBox.Show("Unable to export excel \n" + ex.StackTrace.ToString());
            }
            finally
            {
                // Every paste goes through the clipboard, so it is emptied here, and DisplayAlerts
                // is restored on both applications whether or not the copy succeeded.
                Clipboard.Clear();
                CommonData._WORKBOOK.Application.DisplayAlerts = true;
                oXls.DisplayAlerts = true;
            }

            if (proceed)
            {
                // The .xls filter matches the xlWorkbookNormal format used by SaveAs, and the
                // default name is the source sheet name followed by "_Export".
                SaveFileDialog _savedialogue = new SaveFileDialog()
                {
                    Filter = "Excel Files(*.xls)|*.xls",
                    FileName = exportingsheet.Name + "_Export",
                    Title = "Save File"
                };

                try
                {
                    // Any exception from raising the window is swallowed, so the dialog still
                    // opens.
                    BringExcelToFront.BringWindowToFront(_savedialogue.Title);
                }
                catch { }

                if (_savedialogue.ShowDialog() == DialogResult.OK)
                {
                    // An existing file is deleted before saving; if the delete throws, an error is
                    // shown and the method returns at once, before the Close, Quit and release
                    // calls below.
                    if (File.Exists(_savedialogue.FileName))
                    {
                        try
                        {
                            File.Delete(_savedialogue.FileName);
                        }
                        catch
                        {
                            MsgBox.Show(MessageResource.BP06_02_EM04, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    oXls.DisplayAlerts = false;
                    newXLS.SaveAs(_savedialogue.FileName,
                        Excel.XlFileFormat.xlWorkbookNormal, Missing.Value, Missing.Value, Missing.Value, Missing.Value,
                        Excel.XlSaveAsAccessMode.xlExclusive, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                    // The workbook is saved already, so closing with true does not prompt again.
                    newXLS.Close(true, Missing.Value, Missing.Value);

                    oXls.DisplayAlerts = true;
                }
                else
                {
                    oXls.DisplayAlerts = false;
                    // The workbook is discarded without saving when the user cancels the dialog.
                    newXLS.Close(false, Missing.Value, Missing.Value);
                    oXls.DisplayAlerts = true;
                }
            }
            else
            {
                // After a failed export the half-built workbook is discarded and no save dialog is
                // shown.
                oXls.DisplayAlerts = false;
                newXLS.Close(false, Missing.Value, Missing.Value);
                oXls.DisplayAlerts = true;
            }

            oXls.Quit();

            // References are released from child to parent: sheet, then workbook, then
            // application, each followed by a forced collection inside ReleaseObject.
            ReleaseObject(_Newsheet);
            ReleaseObject(newXLS);
            ReleaseObject(oXls);
        }

        /// <summary>
        /// Copies the source and pastes only values into the destination, leaving the data on the
        /// clipboard for the caller to clear.
        /// </summary>
        private void CopyPasteRangeData(Excel.Range srcRange, Excel.Range destRange)
        {
            srcRange.Copy(Missing.Value);
            destRange.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
        }

        private void ReleaseObject(object obj)
        {
            try
            {
                // Any exception from the release is swallowed; setting obj to null changes only
                // this parameter, not the caller's variable.
                Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch
            {
                obj = null;
            }
            finally
            {
                // A full collection runs after every release, including one whose release threw.
                GC.Collect();
            }
        }

        private void FetchMaster_Btnbox_Click(object sender, EventArgs e)
        {
            // The master-data fetch runs through the background form before the dropdown
            // definitions below are reloaded.
            BackgroundForm bgForm = new BackgroundForm(new BackgroundForm.VoidDelegate(MasterData.getMasterDataFromService), LngLbl.Get(MessageResource.MasterDataChk_1, FilingInformation.LauncherScreen.ToolLanguage));
            bgForm.RunBackgroundForm();
            // The true argument is passed to both reads before any master data is applied, so the
            // writes further down save the freshly read definitions.
            CustomDropdown.ReadCustomDropdown(true);
            DynamicDropDownCustomization.GetDynamicDropdownCustomizationsFromXml(true);
            // With fetched master data the dropdowns are rebuilt from it; otherwise the MSIC code
            // list is read instead.
            if (MasterDataDropdown.HasFetchMasterData)
            {
                CustomDropdown.ChangeCustomDropdownFromMasterData();
                DynamicDropDownCustomization.ChangeDynamicDropdownCustomizationFromMasterData();
            }
            else
            {
                DynamicDropDownCustomization.ReadMSICCodeList(true);
            }
            // The MSIC data and both dropdown stores are written back whichever branch ran above.
            DynamicDropDownCustomization.WriteMSICDataFromMasterData();
            CustomDropdown.WriteCustomDropdown();
            DynamicDropDownCustomization.WriteDynamicDropDownCustomizationForXml();
            if (MasterDataDropdown.HasFetchMasterData)
            {
                // The success message appears only when master data was actually fetched;
                // otherwise the handler finishes without a message.
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.FetchMasterData_1, LauncherScreen.ToolLanguage));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization, and
            // only when it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
