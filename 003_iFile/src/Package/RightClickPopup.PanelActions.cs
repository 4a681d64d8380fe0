/*
 * Click handlers for the right-click popup's panels act on the Excel workbook held in
 * CommonData._WORKBOOK. Most handlers first locate the layout under the active cell, through
 * CommonData.CheckLayout or GetPlaceholderLayoutForActiveCell. Those calls fill the shared fields
 * _ws, _actRng, _LytDt and _plc by ref, and the later steps of the same handler read those fields.
 * Each handler then either opens a form or calls LayoutEditorBL and SetPlaceHolderValue to add or
 * remove placeholders identified by ids such as "#TABLE#" or "#SERIAL#". Taxonomy-dependent
 * actions stop early when TaxonomyManaging._DTS is null, and sheet deletion unprotects the
 * workbook with the project's SecurityCode before changing its structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;
using TaxonomyLoader;
using System.Xml;
using ZenvaNia.Classes;
using System.IO;
using iFile.Package.DigitalSignature;
using iFile.ProjectCreator;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package
{
    #region "RightClickPopup"

    public partial class RightClickPopup : UserControl
    {
        #region "Form Controls Operations"
        /// <summary>
        /// Gives panels 1 to 6 accordion behaviour by collapsing every one of them whose Name
        /// differs from the sender's, so the sender is left as it is. Panels are matched by Name
        /// rather than by reference, and xpPanel7 is never touched here.
        /// </summary>
        private void ToggleStates(object sender)
        {
            if ((sender as UIComponents.XPPanel).Name != xpPanel1.Name)
                xpPanel1.PanelState = UIComponents.XPPanelState.Collapsed;
            if ((sender as UIComponents.XPPanel).Name != xpPanel2.Name)
                xpPanel2.PanelState = UIComponents.XPPanelState.Collapsed;
            if ((sender as UIComponents.XPPanel).Name != xpPanel3.Name)
                xpPanel3.PanelState = UIComponents.XPPanelState.Collapsed;
            if ((sender as UIComponents.XPPanel).Name != xpPanel4.Name)
                xpPanel4.PanelState = UIComponents.XPPanelState.Collapsed;
            if ((sender as UIComponents.XPPanel).Name != xpPanel5.Name)
                xpPanel5.PanelState = UIComponents.XPPanelState.Collapsed;
            if ((sender as UIComponents.XPPanel).Name != xpPanel6.Name)
                xpPanel6.PanelState = UIComponents.XPPanelState.Collapsed;
        }

        private void xpPanel2_Expanded(object sender, EventArgs e)
        {
            if ((sender as UIComponents.XPPanel).PanelState == UIComponents.XPPanelState.Collapsed)
            {
            }
        }

        private void xpPanel3_Expanded(object sender, EventArgs e)
        {
            if ((sender as UIComponents.XPPanel).PanelState == UIComponents.XPPanelState.Collapsed)
            {
            }
        }

        private void xpPanel5_Expanded(object sender, EventArgs e)
        {
            if ((sender as UIComponents.XPPanel).PanelState == UIComponents.XPPanelState.Collapsed)
            {
            }
        }

        private void xpPanel6_Expanded(object sender, EventArgs e)
        {
            if ((sender as UIComponents.XPPanel).PanelState == UIComponents.XPPanelState.Collapsed)
            {
            }
        }

        private void xpPanel4_Expanded(object sender, EventArgs e)
        {
            if ((sender as UIComponents.XPPanel).PanelState == UIComponents.XPPanelState.Collapsed)
            {
            }
        }

        #endregion

        private void xpPanel7_Expanded(object sender, EventArgs e)
        {
            if ((sender as UIComponents.XPPanel).PanelState == UIComponents.XPPanelState.Collapsed)
            {
            }
        }

        #region "Set Element"

        /// <summary>
        /// Asks for an orientation, then, for "Entire Row", "Entire Col" or "Current Cell", checks
        /// that the active sheet holds a layout with a "#TABLE#" placeholder. If so, it shows the
        /// AddPrimaryTag form obtained with a key naming that orientation. Any other answer from
        /// the prompt matches no case and does nothing.
        /// </summary>
        private void btnSetPrimaryTag_Click(object sender, EventArgs e)
        {
            Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string Col = ws.Application.ActiveCell.Column.Chr();
            int Row = ws.Application.ActiveCell.Row;
            LayoutDetails lytDet = null;
            Placeholder Plc = null;
            SelectOrientation sel = new SelectOrientation("Primary Tag");
            string ListType = sel.GetPrompt();
            if (ListType != "" || ListType != null)
                switch (ListType)
                {
                    case "Entire Row":
                        // LayoutAndTableValidations fills Plc and lytDet by ref, and lytDet is
                        // handed to the form only when the validation returns true.
                        if (CommonData.LayoutAndTableValidations(ws.Name, ref Plc, ref lytDet, "#TABLE#"))
                        {
                            AddPrimaryTag SetPrElRow = AddPrimaryTag.GetInstance("SetPrElRow", lytDet);
                            SetPrElRow.Show();
                        }
                        break;
                    case "Entire Col":
                        if (CommonData.LayoutAndTableValidations(ws.Name, ref Plc, ref lytDet, "#TABLE#"))
                        {
                            AddPrimaryTag SetPrElCol = AddPrimaryTag.GetInstance("SetPrElCol", lytDet);
                            SetPrElCol.Show();
                        }
                        break;
                    case "Current Cell":
                        if (CommonData.LayoutAndTableValidations(ws.Name, ref Plc, ref lytDet, "#TABLE#"))
                        {
                            AddPrimaryTag SetPrElCell = AddPrimaryTag.GetInstance("SetPrElCell", lytDet);
                            SetPrElCell.Show();
                        }
                        break;
                }
        }

        /// <summary>
        /// Follows the same steps as btnSetPrimaryTag_Click but opens Add_Domain_Combinations. Only
        /// "Entire Row" and "Entire Col" are handled, so a "Current Cell" answer falls through the
        /// switch without opening anything.
        /// </summary>
        private void btnSetDimensionTag_Click(object sender, EventArgs e)
        {
            Worksheet ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string Col = ws.Application.ActiveCell.Column.Chr();
            int Row = ws.Application.ActiveCell.Row;
            LayoutDetails lytDet = null;
            Placeholder Plc = null;
            SelectOrientation sel = new SelectOrientation("Dimension Tag");
            string ListType = sel.GetPrompt();
            if (ListType != "" || ListType != null)
                switch (ListType)
                {
                    case "Entire Row":
                        if (CommonData.LayoutAndTableValidations(ws.Name, ref Plc, ref lytDet, "#TABLE#"))
                        {
                            Add_Domain_Combinations SetDomRow = Add_Domain_Combinations.GetInstance("SetDomRow", lytDet);
                            SetDomRow.Show();
                        }
                        break;
                    case "Entire Col":
                        if (CommonData.LayoutAndTableValidations(ws.Name, ref Plc, ref lytDet, "#TABLE#"))
                        {
                            Add_Domain_Combinations SetDomCol = Add_Domain_Combinations.GetInstance("SetDomCol", lytDet);
                            SetDomCol.Show();
                        }
                        break;
                }
        }

        #region "Set Segment ,Pc,Unit,PrEntCik,Scenario"

        /// <summary>
        /// Unlike the tag handlers, the scale, date and unit handlers do no layout validation. The
        /// orientation text from the prompt goes straight into the form's constructor.
        /// </summary>
        private void btnSetScale_Click(object sender, EventArgs e)
        {
            SelectOrientation sel = new SelectOrientation("Scale");
            string ListType = sel.GetPrompt();
            // Both conditions must hold, so an empty or null answer from the prompt opens no form.
            if (ListType != "" && ListType != null)
            {
                SetScale Scl = new SetScale(ListType);
                Scl.Show();
            }
        }

        private void btnSetDate_Click(object sender, EventArgs e)
        {
            SelectOrientation sel = new SelectOrientation("Date");
            string ListType = sel.GetPrompt();
            if (ListType != "" && ListType != null)
            {
                SetDate date = new SetDate(ListType);
                date.Show();
            }
        }

        private void btnSetUnit_Click(object sender, EventArgs e)
        {
            SelectOrientation sel = new SelectOrientation("Unit");
            string ListType = sel.GetPrompt();
            if (ListType != "" && ListType != null)
            {
                SetUnit Unt = new SetUnit(ListType);
                Unt.Show();
            }
        }


        #endregion
        #endregion

        #region "Set Properties"

        /// <summary>
        /// Each picture-box handler forwards its sender and arguments to the matching button
        /// handler, so both controls behave identically.
        /// </summary>
        private void pxbPriEle_Click(object sender, EventArgs e)
        {
            btnSetPrimaryTag_Click(sender,e);
        }

        private void pxbDimEle_Click(object sender, EventArgs e)
        {
            btnSetDimensionTag_Click(sender,e);
        }

        private void pxbSetDate_Click(object sender, EventArgs e)
        {
            btnSetDate_Click(sender,e);
        }

        private void pxbSetScale_Click(object sender, EventArgs e)
        {
            btnSetScale_Click(sender,e);
        }

        private void pxbSetUnt_Click(object sender, EventArgs e)
        {
            btnSetUnit_Click(sender,e);
        }

        #endregion

        #region "Sheet Management"

        /// <summary>
        /// Stores the active sheet in _ws. Layouts can be added only to sheets that
        /// SheetEditorBL.IsiFileSheet recognises, and only while a taxonomy is loaded.
        /// </summary>
        private void pxbAddLyt_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            if (!SheetEditorBL.IsiFileSheet(_ws.Name))
            {
                MessageBox.Show("Cannot add layouts to the current sheet as it is not added through sheet management option in iFile menu", "Invalid Sheet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {                
                if(TaxonomyManaging._DTS==null)
                {
                    MessageBox.Show("No Taxonomy Loaded!!!!!");
                    return;
                }

                // Passes null as the layout, whereas pxbEditLyt_Click passes the layout found
                // under the cursor.
                AddLayout addLyt = AddLayout.GetInstance(_ws.Name, null);
                addLyt.Show();
            }
        }

        /// <summary>
        /// CheckLayout refreshes _ws, _actRng and _LytDt from the active cell. Deletion runs only
        /// after the user confirms, and the success message appears only when DeleteLayoutFromSheet
        /// returns true; a false result shows nothing.
        /// </summary>
        private void pxbDelLyt_Click(object sender, EventArgs e)
        {
            LayoutEditorBL LytBl = new LayoutEditorBL();
            if (CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                if (MessageBox.Show("Do you want to delete Layout?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (LytBl.DeleteLayoutFromSheet(_LytDt, _ws.Name))
                        MessageBox.Show("Layout deleted Successfully");
                }
            }
        }

        private void pxbEditLyt_Click(object sender, EventArgs e)
        {
            if (CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                if (TaxonomyManaging._DTS == null)
                {
                    MessageBox.Show("No Taxonomy Loaded!!!!!");
                    return;
                }
                AddLayout addLyt = AddLayout.GetInstance(_ws.Name, _LytDt);
                addLyt.Show();
            }
        }

        /// <summary>
        /// The tooltip text of pxbAddSht is handed to the AddSheet constructor, and the form is
        /// shown modally.
        /// </summary>
        private void pxbAddSht_Click(object sender, EventArgs e)
        {
            AddSheet addSheet = new AddSheet(toolTip1.GetToolTip(pxbAddSht));
            addSheet.ShowDialog(); 
        }

        /// <summary>
        /// Sheets that IsiFileSheet does not recognise are refused before the confirmation prompt
        /// appears.
        /// </summary>
        private void pxbDelSht_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            if (!SheetEditorBL.IsiFileSheet(_ws.Name))
            {
                MessageBox.Show("This option is not available for Startup Sheet");
                return;
            }

            if (MessageBox.Show("Do you want to delete Sheet " + _ws.Name + " ?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Excel's Workbook.Protect with Structure set to true blocks sheet deletion, so
                // the workbook is unprotected with SecurityCode first. It is then protected again
                // with structure and windows both locked.
                CommonData._WORKBOOK.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
                _ws.Delete();
                CommonData._WORKBOOK.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, true);
            }
        }

        #endregion

        #region "Editor Items"

        /// <summary>
        /// Each placeholder button returns silently when the active cell is not inside a layout,
        /// then asks SetPlaceHolderValue to add the given id on the top or left side of the sheet's
        /// layout.
        /// </summary>
        private void pxbScaleTop_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            if (!SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Top, "#SCL#"))
                MessageBox.Show("Could not add Scale Placeholder");
        }

        private void pxbScaleLft_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            if (!SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Left, "#SCL#"))
                MessageBox.Show("Could not add Scale Placeholder");
        }

        private void pxbUntTop_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            if (!SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Top, "#UN#"))
                MessageBox.Show("Could not add Unit Placeholder");
        }

        private void pxbUntLft_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            if (!SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Left, "#UN#"))
                MessageBox.Show("Could not add Unit Placeholder");
        }

        private void pxbDateTop_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            // The && short-circuits. If "#ENDT#" fails, "#STDT#" is never attempted. If "#ENDT#"
            // succeeds and "#STDT#" fails, the end-date placeholder stays added even though the
            // failure message is shown.
            if (!(SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Top, "#ENDT#") && SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Top, "#STDT#")))
                MessageBox.Show("Could not add Date Placeholders");
        }

        private void pxbDateLft_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            if (!(SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Left, "#ENDT#") && SetPlaceHolderValue.AddNewPlaceholder(_ws.Name, PlaceholderType.Left, "#STDT#")))
                MessageBox.Show("Could not add Date Placeholders");
        }

        /// <summary>
        /// RowsTo asks how many custom placeholders to add, and its Count is read after the dialog
        /// closes. Each loop pass adds one "#CustPlc#" at the active cell on the top side; for
        /// example, a Count of 3 makes three calls and a Count of 0 makes none.
        /// </summary>
        private void pxbCustTop_Click(object sender, EventArgs e)
        {
            if (CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                LayoutEditorBL LytBl = new LayoutEditorBL();
                RowsTo row = new RowsTo(false, false, true);
                row.ShowDialog();
                for (int count = 1; count <= row.Count; count++)
                {
                    LytBl.AddPlaceholderToLayout("#CustPlc#", true, ref _LytDt, ref _ws, _actRng.Row, _actRng.Column.Chr(), PlaceholderType.Top);
                }
            }

        }

        /// <summary>
        /// Same as pxbCustTop_Click, but the placeholders are added on the left side.
        /// </summary>
        private void pxbCustLft_Click(object sender, EventArgs e)
        {
            if (CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                LayoutEditorBL LytBl = new LayoutEditorBL();
                RowsTo row = new RowsTo(false, false, true);
                row.ShowDialog();
                for (int count = 1; count <= row.Count; count++)
                {
                    LytBl.AddPlaceholderToLayout("#CustPlc#", true, ref _LytDt, ref _ws, _actRng.Row, _actRng.Column.Chr(), PlaceholderType.Left);
                }
            }
        }

        /// <summary>
        /// Requires both a layout under the cursor and a loaded taxonomy. The layout's StartCol is
        /// passed to ListOfDimensions as the search value.
        /// </summary>
        private void pxbDynDomAdd_Click(object sender, EventArgs e)
        {
            if (CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                if (TaxonomyManaging._DTS == null)
                {
                    MessageBox.Show("NO Taxonomy Loaded !!!!");
                    return;
                }

                String searchDim = _LytDt.StartCol;

                ListOfDimensions lod = new ListOfDimensions(_LytDt, searchDim, false);
                lod.ShowDialog();
            }
        }

        /// <summary>
        /// Col and Row are taken from the active cell before CheckLayout runs. They are later
        /// passed by ref to GetPlaceholderLayoutForActiveCell to find the placeholder at that
        /// position.
        /// </summary>
        private void pxbTypedDomAdd_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            string Col = ((Worksheet)_ws.Application.ActiveCell.Worksheet).Application.ActiveCell.Column.Chr();
            int Row = ((Worksheet)_ws.Application.ActiveCell.Worksheet).Application.ActiveCell.Row;
            if (CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                LayoutEditorBL LytBl = new LayoutEditorBL();
                // The taxonomy check comes only after "#TYPDIM#" has been added. When no taxonomy
                // is loaded, the placeholder therefore stays in the layout and the typed-dimension
                // form is not shown.
                if (LytBl.AddPlaceholderToLayout("#TYPDIM#", true, ref _LytDt, ref _ws, _actRng.Row, _actRng.Column.Chr(), PlaceholderType.Left))
                {
                    if (TaxonomyManaging._DTS == null)
                    {
                        MessageBox.Show("Please load a Taxonomy");
                        return;
                    }

                    if (GetPlaceholderLayoutForActiveCell(ref Col, ref Row, ref _plc, ref _LytDt))
                    {
                        if (_plc.PlaceholderId == "#TYPDIM#")
                        {
                            // Setting ControlBox to false removes the title-bar close button, and
                            // btnCancel is hidden as well, so this modal dialog offers no close or
                            // cancel control.
                            SetTypDim typDim = new SetTypDim();
                            typDim.ControlBox = false;
                            typDim.btnCancel.Visible = false;
                            typDim.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show("Please select a Valid Placeholder Cell");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select a Valid Layout or Cell");
                    }
                }
            }
        }

        /// <summary>
        /// Finds any existing "#SERIAL#" in the layout's placeholder list and refuses to add a
        /// second one.
        /// </summary>
        private void pxbSerialAdd_Click(object sender, EventArgs e)
        {
            if (CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
            {
                Placeholder pl = _LytDt.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
                if (pl != null)
                {
                    MessageBox.Show("Only single serial placeholder is allow per layout.");
                    return;
                }

                // Assigns the LytBl field instead of declaring a local like the other handlers do.
                LytBl = new LayoutEditorBL();
                LytBl.AddPlaceholderToLayout("#SERIAL#", true, ref _LytDt, ref _ws, _actRng.Row, _actRng.Column.Chr(), PlaceholderType.Left);
                if (MessageBox.Show("Do you want to add serial numbers to placeholder?", "Add Serial Numbers", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Re-reads the left "#SERIAL#" placeholder from the layout, returning early if
                    // none is found.
                    var lstPlc = _LytDt.GetPlaceholderOfType("#SERIAL#", PlaceholderType.Left);
                    if (lstPlc == null || lstPlc.Count == 0) return;
                    Placeholder plc = lstPlc.First();
                    // r1 walks the placeholder's rows while i counts from 1. For example, with
                    // StartCol "B", StartRow 5 and EndRow 7, B5, B6 and B7 receive "1", "2" and
                    // "3". The cell address is built by joining the column letters and the row
                    // number.
                    for (int r1 = plc.StartRow, i = 1; r1 <= plc.EndRow; r1++, i++)
                    {
                        Range rng = _ws.get_Range(plc.StartCol + r1);
                        rng.Value2 = i.ToString();                        
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the placeholder and layout at the active cell into _plc and _LytDt, and refuses
        /// on the startup sheet, which is matched by name against the project configuration.
        /// </summary>
        private void pxbDelSelectedPlc_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            string Col = ((Worksheet)_ws.Application.ActiveCell.Worksheet).Application.ActiveCell.Column.Chr();
            int Row = ((Worksheet)_ws.Application.ActiveCell.Worksheet).Application.ActiveCell.Row;
            if (_ws.Name != CommonData._PROJECTCONFIG.StartupSheet)
            {
                if (!GetPlaceholderLayoutForActiveCell(ref Col, ref Row, ref _plc, ref _LytDt))
                {
                    MessageBox.Show("Invalid Cell or Sheet");
                    return;
                }

                if (MessageBox.Show("Do you want to delete this Placeholder?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    LayoutEditorBL LytBl = new LayoutEditorBL();
                    // DeletePlaceholderFromLayout takes no arguments, and the text it returns is
                    // shown to the user as is.
                    MessageBox.Show(LytBl.DeletePlaceholderFromLayout());
                }
            }
            else
                MessageBox.Show("This option is not available for Startup Sheet");
        }

        /// <summary>
        /// Opens MoveCol only when the active cell lies inside a layout.
        /// </summary>
        private void pxbMovPlc_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            MoveCol mov = new MoveCol();
            mov.ShowDialog();
        }

        /// <summary>
        /// After confirmation, loads the exchange-rate element details into CommonData.lstEleDet
        /// before GenerateFormat.Format runs. If Format returns false, only an error message is
        /// shown and none of the later steps run.
        /// </summary>
        private void pxbFmtSht_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to Generate Template ? ", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //declare method object
                ExchangeRates bo = new ExchangeRates();
                //decalre variables
                var elementDetails = new List<ElementDetailsForDecimal>();
                //assign term details by calling method
                elementDetails = bo.GetExchangeRateElementsForDecimal();
                //assign values to global variables
                CommonData.lstEleDet = elementDetails;
                AutoGenerate.GenerateFormat GenFmt = new AutoGenerate.GenerateFormat();
                if (!GenFmt.Format(null))
                {
                    MessageBox.Show("Formatting encountered an Error");
                }
                else
                {
                    // On success the steps run in this order: footnote formatting, unprotecting,
                    // unlocking all sheets, formatting table headers, locking dynamic and typed
                    // domain cells, and setting column widths. After that the save dialog is
                    // shown.
                    GenFmt.SetFormatForFootnoteElements();
                    
                    Startup.UnProtect();
                    st.UnlockAllSheets("");
                    st.FormatTableHeader();
                    st.LockDynamicanTypedDomainCell();
                    st.SetColumnWitdh();                    
                    SaveFileDialog diag = new SaveFileDialog();
                    diag.FileName = CommonData._PROJECTCONFIG.PackageName;
                    diag.Filter = "EXCEL File(*.xlsx)|*.xlsx";
                    if (diag.ShowDialog() == DialogResult.OK)
                    {
                        // Saves as .xlsx under the name the user picked, with exclusive access
                        // mode. If the dialog is cancelled, the formatting stays applied but the
                        // workbook is not saved.
                        CommonData._WORKBOOK.SaveAs(diag.FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);                        
                    }
                }
            }
        }

        #endregion

        #region "Project"

        /// <summary>
        /// Shows the project configuration form modally.
        /// </summary>
        private void pxbGetTableXml_Click(object sender, EventArgs e)
        {
            ProjectConfiguration Pc = new ProjectConfiguration();
            Pc.ShowDialog();
        }

        #endregion

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }

        #region "Analyze"
        /// <summary>
        /// When no taxonomy is loaded, asks for an .xsd schema and writes its path into the project
        /// configuration before loading it into the download folder.
        /// </summary>
        private void pxbTxmViewer_Click(object sender, EventArgs e)
        {
            if (TaxonomyManaging._DTS == null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Title = "Please select a XBRL schema file";
                ofd.Filter = "(Schema Files)|*.xsd";
                DialogResult result = ofd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    var fileName = ofd.FileName;
                    CommonData._PROJECTCONFIG.TaxonomyPath = fileName;
                    CommonData._PROJECTCONFIG.WriteProjectConfig();
                    TaxonomyViewer.TaxonomyHelper txHelper = new TaxonomyViewer.TaxonomyHelper();
                    txHelper.LoadTaxonomy(fileName, CommonData.GetPath("Download"), null, true);
                }
                else
                {
                    MessageBox.Show("NO Taxonomy Loaded !!");
                }
                // Returns even after a successful load, so the viewer opens only on a later click.
                return;
            }

            // Gets the viewer form from GetTaxonomyViewerForm, shows it and activates it so it
            // comes to the front.
            iFile.iFileCore.UI.Forms.TaxonomyViewerForm tv = iFile.iFileCore.UI.Forms.TaxonomyViewerForm.GetTaxonomyViewerForm();
            tv.Show();
            tv.Activate();
        }

        /// <summary>
        /// Requires a layout under the cursor and opens XBRLDetails only when isXBRLDetailsOpen
        /// finds none already open.
        /// </summary>
        private void pxbXbrlDet_Click(object sender, EventArgs e)
        {
            if (!CommonData.CheckLayout(ref _ws, ref _actRng, ref _LytDt))
                return;
            if (!isXBRLDetailsOpen())
            {
                ProjectCreator.XBRLDetails xbrl = new ProjectCreator.XBRLDetails();
                xbrl.Show();
            }
        }

        /// <summary>
        /// Scans Application.OpenForms for a form whose runtime type is exactly XBRLDetails;
        /// derived types do not match.
        /// </summary>
        private bool isXBRLDetailsOpen()
        {
            foreach (Form frm in System.Windows.Forms.Application.OpenForms)
            {
                if (frm.GetType() == typeof(ProjectCreator.XBRLDetails))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region "Package"

        /// <summary>
        /// Accepts an XML file only if it contains at least one element named "xbrl" in the XBRL
        /// 2003 instance namespace. Such an element anywhere in the document is enough, not only at
        /// the root.
        /// </summary>
        private void pxbEncIns_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = ("XML File(*.xml)|*.xml");
            string InstanceContents = "";
            if (open.ShowDialog() == DialogResult.OK)
            {
                if (open.FileName != "" || open.FileName != string.Empty)
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        // With XmlResolver set to null, external DTDs and entities referenced by
                        // the file are not fetched while loading.
                        doc.XmlResolver = null;
                        doc.Load(open.FileName);
                        XmlNodeList nl = doc.GetElementsByTagName("xbrl", "http://www.xbrl.org/2003/instance");
                        if (nl == null || nl.Count == 0)
                        {
                            MessageBox.Show("Instance file is not valid.");
                            return;
                        }
                        // The file is read a second time as raw text, so EncryptionMethod receives
                        // the original file contents rather than a re-serialised XmlDocument. Any
                        // parse or IO error is shown in a message box.
                        InstanceContents = File.ReadAllText(open.FileName);
                        DigitalSignature.EncryptionMethod em = new EncryptionMethod(InstanceContents);
                        em.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the first open FilingInformation form found, then opens a fresh modal one with
        /// its control box enabled.
        /// </summary>
        private void pxbChgFilDet_Click(object sender, EventArgs e)
        {
            foreach (Form frm in System.Windows.Forms.Application.OpenForms)
            {
                if (frm.GetType() == typeof(FilingInformation))
                {
                    frm.Close();
                    // Break exits right after Close, because closing the form removes it from
                    // OpenForms while that collection is being enumerated.
                    break;
                }
            }

            FilingInformation fi = new FilingInformation();
            fi.ControlBox = true;
            fi.ShowDialog();
        }
        #endregion

        #region "Modify"
        /// <summary>
        /// Sets _ws and _actRng directly from the active cell rather than through CheckLayout. A
        /// row may be inserted only when the cell's placeholder is "#TABLE#", "#DYNDOM#" or
        /// "#TYPDIM#".
        /// </summary>
        private void pxbAddTypedRows_Click(object sender, EventArgs e)
        {
            _ws = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;
            _actRng = (Range)CommonData._WORKBOOK.Application.ActiveCell;
            string Col = _actRng.Column.Chr();
            int Row = _actRng.Row;
            if (_ws.Name != CommonData._PROJECTCONFIG.StartupSheet)
            {
                if (GetPlaceholderLayoutForActiveCell(ref Col, ref Row, ref _plc, ref _LytDt))
                {
                    if (!(_plc.PlaceholderId == "#TABLE#" || _plc.PlaceholderId == "#DYNDOM#" || _plc.PlaceholderId == "#TYPDIM#"))
                    {
                        MessageBox.Show("Cannot Insert the row at this location");
                        return;
                    }

                    // The layout's left "#TYPDIM#" placeholders are handed to AddRowBelow together
                    // with the sheet, the active cell and the layout.
                    var lstPlc = _LytDt.GetPlaceholderOfType("#TYPDIM#", PlaceholderType.Left);
                    AddDeleteRow aRd = new AddDeleteRow();
                    aRd.AddRowBelow(ref _ws, _actRng, _LytDt, lstPlc);
                }
                else
                    MessageBox.Show("Invalid Cell or Sheet");
            }
            else
                MessageBox.Show("This option is not available for Startup Sheet");
        }
        #endregion
    }
    #endregion
}
