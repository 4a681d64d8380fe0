/*
 * Handles the right-click popup's actions for typed-dimension and dynamic-domain rows, taxonomy
 * loading, domain placeholders and XBRL instance generation on the active Excel sheet. Most
 * handlers read the active sheet and cell, then call GetPlaceholderLayoutForActiveCell to find the
 * placeholder and layout under that cell, and reject the action with a message box when the sheet,
 * layout or placeholder does not qualify. Several handlers write the shared fields _ws, _actRng,
 * _plc and _LytDt, so later code that reads them sees the last handler's values. The add-row and
 * delete-row handlers wrap their work in LoadOptimizedSettings and RestoreSettings and re-lock the
 * sheets in finally blocks. A static helper finds the typed-dimension layout that starts nearest
 * below a given row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Timers;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using iFile.ProjectCreator;
using iFile.Classes;
using iFile.Project;
using iFile.TaxonomyViewer;
using iFile.Package.InsGen;
using TaxonomyLoader;
using Microsoft.Office.Core;
using ZenvaNia.Classes;
using Excel = Microsoft.Office.Interop.Excel;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using TaxonomyViewerForm = iFile.iFileCore.UI.Forms.TaxonomyViewerForm;
namespace iFile.Package
{
    public partial class RightClickPopup : UserControl
    {
        /// <summary>
        /// Deletes the active row from a typed-dimension or dynamic-domain table after a
        /// confirmation prompt. The checks run in order: the sheet must not be the startup sheet, a
        /// placeholder and layout must exist for the cell, and the placeholder must be #TYPDIM#,
        /// #TABLE# or #DYNDOM#.
        /// </summary>
        private void pxbDelTypedRows_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            _actRng = _ws.Application.ActiveCell;
            string strActiveColumn = _ws.Application.ActiveCell.Column.Chr();
            int iActiveRow = _ws.Application.ActiveCell.Row;
            if (_ws.Name != CommonData._PROJECTCONFIG.StartupSheet)
            {
                // Fills _plc and _LytDt through ref arguments, so the shared fields change even
                // when a later check rejects the action.
                if (GetPlaceholderLayoutForActiveCell(ref strActiveColumn, ref iActiveRow, ref _plc, ref _LytDt))
                {
                    if (_plc.PlaceholderId == "#TYPDIM#" || _plc.PlaceholderId == "#TABLE#" || _plc.PlaceholderId == "#DYNDOM#")
                    {
                        List<Placeholder> dynDomPlc =
                            _LytDt.GetPlaceholderOfType("#DYNDOM#", PlaceholderType.Left);
                        // A #TABLE# or #DYNDOM# cell qualifies only when the layout has at least
                        // one Left #DYNDOM# placeholder; a #TYPDIM# cell qualifies on its own.
                        if (_plc.PlaceholderId == "#TYPDIM#" || dynDomPlc.Count != 0)
                        {
                            // When the table's start row equals its end row the table has one row
                            // left, and that row is kept.
                            if (_LytDt.TablePlaceholder.StartRow == _LytDt.TablePlaceholder.EndRow)
                            {
                                MessageBox.Show("Cannot Delete as one row is Compulsory.");
                                return;
                            }
                            if (MessageBox.Show("Do you want to delete the Row " + _actRng.Row + "?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                AddDeleteRow row = new AddDeleteRow();
                                // The Left #DYNDOM# placeholders found above are passed along with
                                // the sheet, cell and layout, so the deletion can take
                                // dynamic-domain columns into account.
                                row.DeleteSelectedRow(ref _ws, _actRng, _LytDt, dynDomPlc);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Cannot delete the row");
                        }
                    }
                    else MessageBox.Show("Cannot delete the row");
                }
                else MessageBox.Show("Invalid Cell or Sheet");
            }
            else MessageBox.Show("This option is not available for Startup Sheet");
        }

        /// <summary>
        /// Loads a taxonomy when none is loaded, and otherwise opens the taxonomy viewer.
        /// </summary>
        private void pictureBox16_Click(object sender, EventArgs e)
        {
            if (TaxonomyManaging._DTS == null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = "Please select a XBRL schema file";
                ofd.Filter = "(Schema Files)|*.xsd";
                DialogResult dr = ofd.ShowDialog();

                if (dr == DialogResult.OK)
                {
                    string xbrlEntry = ofd.FileName;
                    // Saves the chosen schema path to the project config and writes the config to
                    // disk before loading, so the path is stored even if loading fails.
                    CommonData._PROJECTCONFIG.TaxonomyPath = xbrlEntry;
                    CommonData._PROJECTCONFIG.WriteProjectConfig();
                    TaxonomyHelper txHelper = new TaxonomyHelper();
                    // The Download path from CommonData is passed to LoadTaxonomy together with
                    // the chosen schema file.
                    txHelper.LoadTaxonomy(xbrlEntry, CommonData.GetPath("Download"), null, true);
                }
                else
                {
                    MessageBox.Show("No Taxonomy Loaded!");
                }
            }
            else
            {
                TaxonomyViewerForm taxonomyViewerForm = TaxonomyViewerForm.GetTaxonomyViewerForm();
                // Activate is called after Show so that an already open viewer window comes to the
                // front.
                taxonomyViewerForm.Show();
                taxonomyViewerForm.Activate();
            }
        }

        /// <summary>
        /// Opens the typed-dimension editor for a #TYPDIM# cell. The placeholder lookup runs first
        /// and its return value is not used; the checks below go by the results it placed in the
        /// local variables.
        /// </summary>
        private void pbxEditTypedDimen_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            _actRng = _ws.Application.ActiveCell;
            string strActiveColumn = _ws.Application.ActiveCell.Column.Chr();
            int iActiveRow = _ws.Application.ActiveCell.Row;
            LayoutDetails layoutDetails = null;
            Placeholder currentPlaceholder = null;
            GetPlaceholderLayoutForActiveCell(ref strActiveColumn, ref iActiveRow, ref currentPlaceholder, ref layoutDetails);
            // Checks run in order: a valid iFile sheet, a layout for the cell, a loaded taxonomy,
            // then a placeholder. A cell inside a layout but on no placeholder reaches the last
            // else.
            if (!SheetEditorBL.IsiFileSheet(_ws.Name))
                MessageBox.Show("Please select a valid iFile Sheet");
            else if (layoutDetails == null)
                MessageBox.Show("Please select a valid Layout");
            else if (TaxonomyManaging._DTS == null)
                MessageBox.Show("Please load a Taxonomy");
            else if (currentPlaceholder != null && layoutDetails != null)
            {
                if (currentPlaceholder.PlaceholderId == "#TYPDIM#")
                {
                    SetTypDim s = new SetTypDim();
                    // Shows the Cancel button and the window control box, so the user can close
                    // the dialog without saving.
                    s.btnCancel.Visible = true;
                    s.ControlBox = true;
                    s.ShowDialog();
                }
                else MessageBox.Show("Please select a Valid Placeholder Cell");
            }
            else
                MessageBox.Show("Please select a Valid Layout or Cell");
        }

        /// <summary>
        /// Opens the dimension list for a #DYNDOM# cell. Unlike the typed-dimension editor, it
        /// rejects the startup sheet before the placeholder lookup runs.
        /// </summary>
        private void pxbEdtDynDom_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;
            _actRng = _ws.Application.ActiveCell;
            string strActiveColumn = _ws.Application.ActiveCell.Column.Chr();
            int iActiveRow = _ws.Application.ActiveCell.Row;
            LayoutDetails layoutDetails = null;
            Placeholder currentPlaceholder = null;
            if (_ws.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show("This option is not available for Startup Sheet");
                return;
            }

            if (GetPlaceholderLayoutForActiveCell(ref strActiveColumn, ref iActiveRow, ref currentPlaceholder, ref layoutDetails))
            {
                if (TaxonomyManaging._DTS == null)
                {
                    MessageBox.Show("NO Taxonomy Loaded !!!!");
                    return;
                }
                else if (currentPlaceholder.PlaceholderId != "#DYNDOM#")
                {
                    MessageBox.Show("This option is not valid for this placeholder.");
                }
                else
                {
                    // Passes the layout and the active column letter, with true as the third
                    // argument, to ListOfDimensions.
                    ListOfDimensions l = new ListOfDimensions(layoutDetails, strActiveColumn, true);
                    l.ShowDialog();
                }
            }
            else MessageBox.Show("Invalid Cell or Sheet");
        }

        private void PxbEditSt_Click(object sender, EventArgs e)
        {
            // AddSheet receives the text of the tooltip shown on PxbEditSt, not a sheet name read
            // from the workbook.
            AddSheet getValue = new AddSheet(toolTip1.GetToolTip(PxbEditSt));
            getValue.ShowDialog();
        }

        /// <summary>
        /// Adds a Left #DOM# placeholder to the active sheet once CheckLayout confirms the active
        /// cell is in a layout.
        /// </summary>
        private void pbxDomLeft_Click(object sender, EventArgs e)
        {
            // CheckLayout refreshes _ws, _actRng and _LytDt through ref arguments, and returns
            // false when the cell is not in a usable layout, which ends the handler with nothing
            // added.
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                return;
            }
            else if (!SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Left, "#DOM#"))
            {
                MessageBox.Show("Could not add Domain Placeholder");
            }
        }

        /// <summary>
        /// Same as pbxDomLeft_Click, except that the #DOM# placeholder is added with type Top.
        /// </summary>
        private void pbxDomTop_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                return;
            }
            else if (!SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Top, "#DOM#"))
            {
                MessageBox.Show("Could not add Domain Placeholder");
            }

        }

        private void PxbEditScoping_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Generates the XBRL instance after the user accepts the validation note, running the
        /// generation behind a progress form.
        /// </summary>
        private void pxbGenIns_Click(object sender, EventArgs e)
        {
            try
            {
                ZenvaNia.Package.ValidationNote v = new ZenvaNia.Package.ValidationNote();
                v.ShowDialog();
                // When the note is closed without continuing, the handler returns, but the finally
                // block still re-locks the sheets and turns screen updating back on.
                if (!v.toContinue)
                {
                    MessageBox.Show("Generation of XBRL Instance has been cancelled by the user", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (TaxonomyManaging._DTS != null)
                {
                    // SetCellAddress is called before generation and GetCellAddress after it, so
                    // the selection is handled around the run; an exception thrown during
                    // generation skips GetCellAddress.
                    CommonData.SetCellAddress();
                    // Clears the validate-only flag before generation starts.
                    CommonData.isOnlyValidate = false;
                    ZenvaNia.Package.ValidationWindow.CloseExistingWindows();
                    GenerateInstance genInst = new GenerateInstance(false);
                    // BackgroundForm runs genInst.CreateInstance through a VoidDelegate and shows
                    // the caption while it works.
                    BackgroundForm backGroundForm = new BackgroundForm(new BackgroundForm.VoidDelegate(genInst.CreateInstance), "Generating XBRL Instance");
                    backGroundForm.RunBackgroundForm();
                    CommonData.GetCellAddress();
                }
                else
                {
                    MessageBox.Show("Please browse the Taxonomy");
                    return;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Instance Generation has failed", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit path, including the early returns. It locks all sheets with
                // an empty name argument and turns screen updating back on, which later code may
                // rely on.
                Startup st = new Startup();
                st.LockAllSheets("");
                CommonData._WORKBOOK.Application.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Works out which kind of row-adding applies to the layout under the active cell and opens
        /// MultipleAddRow with that kind. The result is "TypeDim", "DynamicDim" or
        /// "TypeDim:DynamicDim"; if it stays empty the action is refused.
        /// </summary>
        private void pxbAddRow_Click(object sender, EventArgs e)
        {
            Worksheet ws = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;

            try
            {
                // Paired with RestoreSettings in the finally block, so the settings change lasts
                // only for this action.
                CommonData.LoadOptimizedSettings();

                int currRow = ws.Application.ActiveCell.Row;
                string strActiveColumn = ws.Application.ActiveCell.Column.Chr();
                Placeholder plc = null;
                LayoutDetails layoutDetails = new LayoutDetails();
                string strPltype = string.Empty;
                SheetEditorBL sheetEditorBL = new SheetEditorBL();
                SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, false);

                if (GetPlaceholderLayoutForActiveCell(ref strActiveColumn, ref currRow, ref plc, ref layoutDetails))
                {
                    if (CheckPrimaryElement.IsLayoutDisable(ws, layoutDetails))
                    {
                        MessageBox.Show("Invalid Cell or Sheet for Deletion of Rows from layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        // A #CustPlc# placeholder skips the classification, leaves strPltype empty
                        // and so ends at the invalid-cell message.
                        if (plc.PlaceholderId != "#CustPlc#")
                        {
                            List<CustomSheetDetails> _lsSd = CommonData.listCustomSheetDetails.Find(item=>item.Type == "TypeDim").listSheetRange;
                            // Each entry here has exactly the active layout's name, so the
                            // branches below test the active layout name itself.
                            List<CustomSheetDetails> lTypie = _lsSd.FindAll(r => r.LayoutName == layoutDetails.LayoutName);
                            if (lTypie != null)
                            {
                                foreach (CustomSheetDetails sl in lTypie)
                                {
                                    //Only For Even
                                    if (sl.LayoutName.Contains("Even"))
                                    {
                                        // Strips "Layout" and "Even" and parses what is left. For
                                        // example, "Layout4Even" gives 4, which is positive and
                                        // even, so the type is TypeDim, while "Layout3Even" gives
                                        // 3 and sets nothing. Text that is not a number makes
                                        // Convert.ToInt32 throw, and the catch block logs it and
                                        // shows the error message.
                                        string strsl = layoutDetails.LayoutName.Replace("Layout", string.Empty).Replace("Even", string.Empty);
                                        Int32 il = Convert.ToInt32(strsl);
                                        if ((il > 0) && (il % 2 == 0))
                                        {
                                            strPltype = "TypeDim";
                                        }
                                    }
                                    //for copying 2 Layouts
                                    else if (sl.LayoutName.Contains("+"))
                                    {
                                        // For a name containing "+", the layout counts as
                                        // typed-dimension when any layout set on the sheet holds
                                        // its name at index 1 or 2.
                                        List<CopyTable> _lct = CopyTable.getlaoutset(ws);
                                        for (int i = 0; i < _lct.Count; i++)
                                        {
                                            CopyTable _tc = _lct[i];
                                            if (_tc.layouts[1] == layoutDetails.LayoutName)
                                            {
                                                strPltype = "TypeDim";
                                                break;
                                            }
                                            else if (_tc.layouts[2] == layoutDetails.LayoutName)
                                            {
                                                strPltype = "TypeDim";
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (sl.LayoutName == layoutDetails.LayoutName)
                                        {
                                            strPltype = "TypeDim";
                                        }
                                    }
                                }
                            }
                            // Dynamic-dimension membership is checked separately and combined with
                            // the typed result. A layout in both lists becomes
                            // "TypeDim:DynamicDim".
                            List<CustomSheetDetails> _lsSdar = CommonData.listCustomSheetDetails.Find(item => item.Type == "DynamicDim").listSheetRange;
                            if (_lsSdar.Find(r => r.LayoutName == layoutDetails.LayoutName) != null)
                            {
                                if (string.IsNullOrEmpty(strPltype))
                                {
                                    strPltype = "DynamicDim";
                                }
                                else
                                {
                                    strPltype += ":DynamicDim";
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(strPltype))
                        {
                            ZenvaNia.Package.MultipleAddRow mAddRow = new ZenvaNia.Package.MultipleAddRow(layoutDetails, ref ws, strPltype);
                            mAddRow.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show("Invalid Cell or Sheet for Addition of Rows to layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Cell or Sheet for Addition of Rows to layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception eX)
            {
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(eX);
                MessageBox.Show("A technical error has occured, please retry the action you had performed", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Re-locks the sheets, passing the active sheet's name, and restores the settings
                // changed at the start, even after an error.
                st.LockAllSheets(ws.Name);
                CommonData.RestoreSettings();
            }

        }

        /// <summary>
        /// Mirrors pxbAddRow_Click with the same layout classification, but opens MultipleAddRow in
        /// delete mode. Any change to the classification rules in one handler needs the same change
        /// in the other.
        /// </summary>
        private void pxbDeleteRow_Click(object sender, EventArgs e)
        {
            Worksheet ws = CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet;

            try
            {
                CommonData.LoadOptimizedSettings();

                int currRow = ws.Application.ActiveCell.Row;
                string strActiveColumn = ws.Application.ActiveCell.Column.Chr();
                Range currentRange = ws.Application.ActiveCell;

                Placeholder plc = null;
                LayoutDetails layoutDetails = new LayoutDetails();
                string strPltype = string.Empty;
                SheetEditorBL sheetEditorBL = new SheetEditorBL();
                SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, false);

                if (GetPlaceholderLayoutForActiveCell(ref strActiveColumn, ref currRow, ref plc, ref layoutDetails))
                {
                    if (CheckPrimaryElement.IsLayoutDisable(ws, layoutDetails))
                    {
                        MessageBox.Show("Invalid Cell or Sheet for Deletion of Rows from layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        if (plc.PlaceholderId != "#CustPlc#")
                        {
                            List<CustomSheetDetails> _lsSd = CommonData.listCustomSheetDetails.Find(item => item.Type == "TypeDim").listSheetRange;
                            List<CustomSheetDetails> lTypie = _lsSd.FindAll(r => r.LayoutName == layoutDetails.LayoutName);
                            if (lTypie != null)
                            {
                                foreach (CustomSheetDetails sl in lTypie)
                                {
                                    //Only For Even
                                    if (sl.LayoutName.Contains("Even"))
                                    {
                                        // Same parsing as in the add handler. For example,
                                        // "Layout6Even" gives 6 and the type TypeDim; text that is
                                        // not a number makes the parse throw, and the catch block
                                        // handles it.
                                        string strsl = layoutDetails.LayoutName.Replace("Layout", string.Empty).Replace("Even", string.Empty);
                                        Int32 il = Convert.ToInt32(strsl);
                                        if ((il > 0) && (il % 2 == 0))
                                        {
                                            strPltype = "TypeDim";
                                        }
                                    }
                                    //for copying 2 Layouts
                                    else if (sl.LayoutName.Contains("+"))
                                    {
                                        List<CopyTable> _lct = CopyTable.getlaoutset(ws);
                                        for (int i = 0; i < _lct.Count; i++)
                                        {
                                            CopyTable _tc = _lct[i];
                                            if (_tc.layouts[1] == layoutDetails.LayoutName)
                                            {
                                                strPltype = "TypeDim";
                                                break;
                                            }
                                            else if (_tc.layouts[2] == layoutDetails.LayoutName)
                                            {
                                                strPltype = "TypeDim";
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (sl.LayoutName == layoutDetails.LayoutName)
                                        {
                                            strPltype = "TypeDim";
                                        }
                                    }
                                }
                            }

                            // Also appends ":DynamicDim" when the layout is in the DynamicDim list
                            // and was already typed.
                            List<CustomSheetDetails> _lsSdar = CommonData.listCustomSheetDetails.Find(item => item.Type == "DynamicDim").listSheetRange;
                            if (_lsSdar.Find(r => r.LayoutName == layoutDetails.LayoutName) != null)
                            {
                                if (string.IsNullOrEmpty(strPltype))
                                {
                                    strPltype = "DynamicDim";
                                }
                                else
                                {
                                    strPltype += ":DynamicDim";
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(strPltype))
                        {
                            ZenvaNia.Package.MultipleAddRow mAddRow = new ZenvaNia.Package.MultipleAddRow(layoutDetails, ref ws, strPltype);
                            // The same dialog that adds rows is used here; only the button caption
                            // is changed to "Delete" before it is shown.
                            mAddRow.btnAdd.Text = "Delete";
                            mAddRow.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show("Invalid Cell or Sheet for Deletion of Rows from layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Invalid Cell or Sheet for Deletion of Rows from layout", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch (Exception eX)
            {
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(eX);
                MessageBox.Show("A technical error has occured, please retry the action you had performed", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                st.LockAllSheets(ws.Name);
                CommonData.RestoreSettings();
            }

        }

        /// <summary>
        /// Returns the layout with a #TYPDIM# placeholder whose table starts nearest below currRow,
        /// or null when there is none. The start row must be strictly greater, so a layout starting
        /// on currRow is skipped. For example, with currRow 10 and tables starting at 10, 12 and
        /// 30, the result is the layout at 12.
        /// </summary>
        public static LayoutDetails GetTypedDimensionLayoutForHyperlink(ref Worksheet ws, int currRow)
        {
            LayoutEditorBL l = new LayoutEditorBL();
            List<LayoutDetails> layouts = l.GetLayoutDetailsFromSheet(ws.Name, true);
            List<LayoutDetails> layoutDetails = new List<LayoutDetails>();
            foreach (LayoutDetails ld in layouts)
            {
                if (ld.Placeholders.Exists(p => p.PlaceholderId == "#TYPDIM#") && ld.TablePlaceholder.StartRow > currRow)
                    layoutDetails.Add(ld);
            }
            if (layoutDetails.Any())
            {
                // OrderBy is a stable sort, so when two layouts share a start row the first one in
                // the sheet's layout list is returned.
                layoutDetails = layoutDetails.OrderBy(p => p.TablePlaceholder.StartRow).ToList();
                return layoutDetails[0];
            }
            return null;
        }
    }
}
