/*
 * A tool box panel for an Excel workbook add-in, built from picture-box buttons grouped in panels,
 * where nearly every click sends a fixed command string to one shared ActionToolMenu instance. The
 * constructor first picks which panels are visible from CommonData._PackageName and then, when the
 * project is an annexure, applies a second layout on top of it. After that it sets tool tips from
 * each control's Tag, recolours labels and gives the visible panels alternating backgrounds.
 * Hovering a picture box gives it a 3D border and clears every other one. Static helpers read
 * Excel's active sheet and cell, and two layout helpers move sibling panels when one is hidden or
 * shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Concurrent;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;

namespace iFile.iFileCore.UI.UserControls
{
    public partial class Toolbox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Designer-declared controls; the show/hide methods below switch these panels and picture
        /// boxes by name, and any non-empty Tag text on them becomes a tool tip in SetToolTip.
        /// </summary>
        private System.Windows.Forms.Panel pnlEditRepository;
        private System.Windows.Forms.PictureBox btnEditRuleRepository;
        private System.Windows.Forms.PictureBox pbImportRuleRepository;
        private System.Windows.Forms.PictureBox pbExportRuleRepository;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Panel pnlCompanyOption;
        private System.Windows.Forms.PictureBox btnDeleteConsolidated;
        private System.Windows.Forms.PictureBox btnAddConsolidate;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Panel pnlCustomDate;
        private System.Windows.Forms.PictureBox btnDateAdd;
        private System.Windows.Forms.PictureBox btnDateDelete;
        private System.Windows.Forms.PictureBox btnDateEdit;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel pnlReorder;
        private System.Windows.Forms.PictureBox btnMovedown;
        private System.Windows.Forms.PictureBox btnMoveup;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox btnFn;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox btnRtx;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox btnHideSerPlc;
        private System.Windows.Forms.PictureBox btnShowSerPlc;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox btnHideUsrLbl;
        private System.Windows.Forms.PictureBox btnShowUsrLbl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.PictureBox btnSet;
        private System.Windows.Forms.PictureBox btnClear;
        private System.Windows.Forms.Panel pnlRestatedOption;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.PictureBox pbShowUntagRow;
        private System.Windows.Forms.PictureBox pbHideUntagRow;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pbDeleteSelectedFootnote;
        private System.Windows.Forms.PictureBox pbIncDecimal;
        private System.Windows.Forms.PictureBox pbDecDecimal;
        private System.Windows.Forms.Panel pnlDecimal;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.PictureBox pbClearTemplateData;
        private System.Windows.Forms.PictureBox pbViewTemplates;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.PictureBox pbSaveAgmCopy;
        private System.Windows.Forms.PictureBox pbGenerateXbrlDocument;
        private System.Windows.Forms.PictureBox pbTaxonomySearch;
        private System.Windows.Forms.PictureBox pbReviewCopy;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlAutoSave;
        private System.Windows.Forms.PictureBox pbAddAutoSave;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox pbHideSelectedRange;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.PictureBox pbCalcParaDom;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.PictureBox pbChangeLang;
        private System.Windows.Forms.Label lblChangeLang;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.PictureBox pbxEditFiling;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.PictureBox btnClrRtx;
        private System.Windows.Forms.PictureBox pbxTxbPrv;
        private System.Windows.Forms.PictureBox pbxFnPrv;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox btndeletcell;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel pnlTxVw;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.PictureBox pbUnfreeze;
        private System.Windows.Forms.PictureBox pbFreezePane;
        private System.Windows.Forms.PictureBox pbImportXbrlDocument;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pbxReturnInfo;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.PictureBox pbxUpdate;
        private System.Windows.Forms.PictureBox pbxProxSet;
        private System.Windows.Forms.PictureBox pbxTstConn;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.PictureBox pictureBoxannexture;
        private System.Windows.Forms.PictureBox pictureBoxdeleteann;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.PictureBox pictureBoxAnex9;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.PictureBox FetchMaster_Btnbox;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.PictureBox pbDeleteSelected;
        private System.Windows.Forms.PictureBox pbPrintTemplate;
        private System.Windows.Forms.Panel pnlDomain;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.PictureBox btnDelCurrDom;
        private System.Windows.Forms.PictureBox btnSaveDomComb;
        private System.Windows.Forms.PictureBox btnTupleDelete;
        #region Fields
        Startup st = new Startup();
        /// <summary>
        /// One ActionToolMenu shared by all click handlers, so every command string goes through
        /// the same instance, with the exception of pbImportPriorYearData_Click.
        /// </summary>
        iFileCustom.Utility.ActionToolMenu insAction = new iFileCustom.Utility.ActionToolMenu();
        #endregion
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The order of steps matters: layout first, then tags, then tool tips and colours, because
        /// the later steps read the visibility and Tag values that the earlier ones set.
        /// </summary>
        public Toolbox()
        {
            InitializeComponent();
            // Sets the base panel layout from the package name; the annexure block below can
            // override any panel this call touched.
            ShowHidePanelAsPerPackageName();
            if (CommonData._PROJECTCONFIG.IsAnnexture)
            {
                showHidePanelInAnnexture();
                // Set before SetToolTip runs, so this Tag text, not the designer value, becomes
                // label23's tool tip.
                label23.Tag = "Delete Cell Value";
            }
            // If AppVersion is missing from the app settings, the lookup returns null and the
            // concatenation gives just "Tool Box v".
            lblTitle.Text = "Tool Box v" + System.Configuration.ConfigurationManager.AppSettings["AppVersion"];
            // Walks the whole control tree from the tool box itself, so tags changed by the layout
            // methods above are already in place.
            SetToolTip(this);
            lblTitle.BackColor = BaseForm.Ctrl_BackColor;
            // Only goes one level down: labels sitting directly inside a top-level child get the
            // colour, while labels nested deeper or placed directly on the tool box keep theirs.
            foreach (Control con in this.Controls)
            {
                foreach (Control colControls in con.Controls)
                {
                    if (colControls as System.Windows.Forms.Label != null)
                    {
                        (colControls as System.Windows.Forms.Label).ForeColor = BaseForm.Ctrl_BackColor;
                    }
                }
            }
            // Alternates backgrounds over visible panels in the order of this.Controls, not by
            // their position on screen. With count starting at 1, the first visible panel is
            // transparent, the second gray, the third transparent, and hidden panels do not
            // advance the count.
            int count = 1;
            foreach (Control panel in this.Controls)
            {
                // An exact type match, so controls of a class derived from Panel are skipped.
                if (panel.GetType() == typeof(Panel))
                {

                    if (panel.Visible == true)
                    {
                        if (count % 2 == 0)
                            panel.BackColor = System.Drawing.Color.FromArgb(232, 231, 231);
                        else
                            panel.BackColor = System.Drawing.Color.Transparent;
                        count++;
                    }
                }

            }
        }

        /// <summary>
        /// Recursively visits ctrl and all its descendants. It turns a non-empty Tag into a tool
        /// tip and hooks the hover handlers onto each PictureBox. Every call subscribes the hover
        /// handlers again on each picture box it reaches.
        /// </summary>
        public void SetToolTip(Control ctrl)
        {
            if (ctrl.Tag != null)
            {
                if (!string.IsNullOrEmpty(Convert.ToString(ctrl.Tag)))
                {
                    toolTip.SetToolTip(ctrl, Convert.ToString(ctrl.Tag));
                }
            }
            // Hooking the hover handlers here means every picture box in the tree gets the border
            // highlight without wiring each one in the designer.
            PictureBox pb = ctrl as PictureBox;
            if (pb != null)
            {
                pb.MouseEnter += pbx1_MouseEnter;
                pb.MouseLeave += pbx1_MouseLeave;
            }
            if (ctrl.Controls != null && ctrl.Controls.Count > 0)
            {
                foreach (Control control in ctrl.Controls)
                {
                    this.SetToolTip(control);
                }
            }
        }

        /// <summary>
        /// Recursively clears the border of every PictureBox under ctrl, so that only one button
        /// can stay highlighted.
        /// </summary>
        private void ResetPictureBox(Control ctrl)
        {
            PictureBox pb = ctrl as PictureBox;
            if (pb != null)
            {
                pb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            if (ctrl.Controls != null && ctrl.Controls.Count > 0)
            {
                foreach (Control control in ctrl.Controls)
                {
                    this.ResetPictureBox(control);
                }
            }
        }
        /// <summary>
        /// Leaving any picture box clears the borders on the whole tool box, not just on the
        /// sender.
        /// </summary>
        private void pbx1_MouseLeave(object sender, EventArgs e)
        {
            this.ResetPictureBox(this);
        }
        /// <summary>
        /// Clears all borders first and then raises the sender, so moving straight from one button
        /// to another never leaves two highlighted.
        /// </summary>
        private void pbx1_MouseEnter(object sender, EventArgs e)
        {
            this.ResetPictureBox(this);
            (sender as PictureBox).BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        }
        #region showpanelaspackage

        /// <summary>
        /// Layout for annexure projects. Many panels are hidden or shown more than once, and only
        /// the last call for each one decides its state. Traced through, it ends with panel18,
        /// panel19, panel5, panel14 and pnlAutoSave visible, pbImportXbrlDocument and
        /// pbViewTemplates hidden, and every other panel named here hidden. Panels it never
        /// mentions keep whatever state the package layout gave them.
        /// </summary>
        public void showHidePanelInAnnexture()
        {
            // The same label2 caption and tool tip text that ShowHidePanelAsPerPackageName sets
            // for several packages.
            if (CommonData._PROJECTCONFIG.IsAnnexture)
            {
                label2.Text = "Clear Template Data";
                label2.Tag = "Clear all the contents in a statement";
            }
            panel18.Show();
            panel19.Show();
            pbImportXbrlDocument.Visible = false;
            panel1.Hide();
            panel12.Hide();
            panel13.Hide();
            panel8.Hide();
            pnlDecimal.Hide();
            pnlRestatedOption.Hide();
            pnlCompanyOption.Hide();
            pnlCustomDate.Hide();
            pnlReorder.Hide();
            panel2.Hide();
            panel7.Hide();
            panel5.Show();
            pnlEditRepository.Hide();
            panel1.Hide();
            panel6.Hide();
            panel4.Hide();
            panel3.Hide();
            panel14.Show();
            panel15.Hide();
            pnlAutoSave.Show();
            pbViewTemplates.Hide();
            panel9.Hide();
            panel10.Hide();
            panel16.Visible = false;
            panel11.Hide();
            panel17.Visible = false;
            panel16.Hide();
            panel3.Hide();
            panel7.Hide();
            panel16.Hide();
            panel7.Hide();
            panel11.Hide();
            panel17.Hide();
            pbImportXbrlDocument.Visible = false;
            pnlTxVw.Hide();
            panel7.Hide();
            pbViewTemplates.Hide();
            panel5.Show();
            panel16.Hide();
            // panel4 is shown here but hidden again further down, so under the annexure layout it
            // ends hidden.
            panel4.Show();
            panel3.Hide();
            panel1.Hide();
            panel11.Hide();
            panel17.Hide();
            pnlEditRepository.Hide();
            pnlTxVw.Hide();
            panel7.Hide();
            panel16.Hide();
            panel3.Hide();
            pbImportXbrlDocument.Visible = false;
            panel1.Hide();
            pnlDecimal.Hide();
            pnlRestatedOption.Hide();
            pnlCompanyOption.Hide();
            pnlCustomDate.Hide();
            pnlReorder.Hide();
            panel2.Hide();
            panel13.Hide();
            panel7.Hide();
            pnlEditRepository.Hide();
            panel1.Hide();
            panel6.Hide();
            pnlAutoSave.Show();
            panel9.Hide();
            panel11.Hide();
            panel4.Hide();
            panel3.Hide();
            panel5.Show();
            panel14.Show();
            panel15.Hide();
            pbViewTemplates.Hide();
            panel10.Hide();
            panel11.Hide();
            panel17.Hide();
            panel16.Hide();
        }

        /// <summary>
        /// Picks the visible panels from CommonData._PackageName. The four listed names share a
        /// base layout that a per-name branch then adjusts, and any other value, null included,
        /// takes the last branch, which shows most panels.
        /// </summary>
        public void ShowHidePanelAsPerPackageName()
        {
            // Base layout for the four listed packages; the branches after it re-show or re-hide
            // some of these panels, so the final state is whatever the branch leaves.
            if (CommonData._PackageName == "EA" || CommonData._PackageName == "AR" || CommonData._PackageName == "AR1965" || CommonData._PackageName == "FS1965")
            {
                pbImportXbrlDocument.Visible = false;
                panel1.Hide();
                panel13.Hide();
                pnlDecimal.Hide();
                pnlRestatedOption.Hide();
                pnlCompanyOption.Hide();
                pnlCustomDate.Hide();
                pnlReorder.Hide();
                panel2.Hide();
                panel7.Hide();
                panel5.Show();
                pnlEditRepository.Hide();
                panel1.Hide();
                panel6.Hide();
                panel4.Hide();
                panel3.Show();
                panel14.Show();
                panel15.Show();
                pnlAutoSave.Show();
                pbViewTemplates.Hide();
                panel9.Show();
                panel10.Hide();
                panel16.Visible = false;
                if (CommonData._PackageName == "AR1965")
                {
                    // Only the "AR1965" branch hides panel3 and panel11, and it turns off panel16
                    // and panel17 while panel7 stays visible.
                    label2.Text = "Clear Template Data";
                    label2.Tag = "Clear all the contents in a statement";
                    panel11.Hide();
                    panel17.Visible = false;
                    panel16.Hide();
                    panel3.Hide();
                    panel7.Show();
                }
                else if (CommonData._PackageName == "EA")
                {
                    // For "EA", panel16 stays hidden while panel7, panel11 and panel17 are shown
                    // on top of the base layout.
                    label2.Text = "Clear Template Data";
                    label2.Tag = "Clear all the contents in a statement";
                    panel16.Hide();
                    panel7.Show();
                    panel11.Show();
                    panel17.Show();
                }
                else if (CommonData._PackageName == "FS1965")
                {
                    // "FS1965" undoes much of the base layout: it re-shows panel1, panel4,
                    // pnlEditRepository, pnlTxVw and the import and view-templates buttons, and
                    // hides panel3. Unlike the other three names, it leaves label2's text
                    // unchanged.
                    pbImportXbrlDocument.Visible = true;
                    pnlTxVw.Show();
                    panel7.Show();
                    pbViewTemplates.Show();
                    panel5.Show();
                    panel16.Show();
                    panel4.Show();
                    panel3.Hide();
                    panel1.Show();
                    panel11.Hide();
                    panel17.Hide();
                    pnlEditRepository.Show();

                }
                else
                {
                    // Reached only for "AR", the one listed name not handled by the branches
                    // above.
                    label2.Text = "Clear Template Data";
                    label2.Tag = "Clear all the contents in a statement";
                    pnlTxVw.Hide();
                    panel7.Show();
                    panel16.Show();
                    panel3.Show();
                    // pictureBox7 is shown only for "AR"; in every other layout it keeps its
                    // designer visibility.
                    if(CommonData._PackageName=="AR")
                    pictureBox7.Show();
                }
            }

            else
            {
                // Default layout for any other package name. It hides panel18, while panel12,
                // panel8 and panel19 are not touched here.
                pbImportXbrlDocument.Visible = true;
                panel1.Show();
                pnlDecimal.Hide();
                pnlRestatedOption.Hide();
                pnlCompanyOption.Hide();
                pnlCustomDate.Hide();
                pnlReorder.Hide();
                panel2.Hide();
                panel13.Hide();
                panel7.Show();
                pnlEditRepository.Show();
                panel1.Show();
                panel6.Show();
                pnlAutoSave.Show();
                panel9.Show();
                panel11.Show();
                panel4.Show();
                panel3.Show();
                panel5.Show();
                panel14.Show();
                panel15.Show();
                pbViewTemplates.Show();
                panel10.Show();
                panel11.Show();
                panel17.Show();
                panel16.Show();
                panel18.Hide();
            }
        }
        #endregion
        /// <summary>
        /// Closes the gap left by a hidden panel: every sibling of the exact Panel type below it
        /// moves up by its height plus one pixel. The panel must have a parent. It does not check
        /// whether the panel is already hidden, so each call shifts the panels below once more.
        /// </summary>
        public void HidePanel(Panel pnlToHide)
        {
            foreach (Control cntrl in pnlToHide.Parent.Controls)
            {
                if (cntrl.GetType() == typeof(Panel))
                {
                    // Example: hiding a panel at Top 100 with Height 40 moves a sibling at Top 150
                    // to 150 - 40 - 1 = 109. Hidden siblings below move too.
                    if (cntrl.Top > pnlToHide.Top)
                    {
                        cntrl.Top = cntrl.Top - pnlToHide.Height - 1;
                    }
                }
            }
            pnlToHide.Visible = false;
        }
        /// <summary>
        /// Opposite of HidePanel: it pushes every sibling Panel below the shown one down by its
        /// height plus one pixel, then makes it visible.
        /// </summary>
        public void ShowPanel(Panel pnlToShow)
        {
            // Skips the shift when the panel is already visible, so calling it twice does not open
            // a second gap.
            if (!pnlToShow.Visible)
            {
                foreach (Control cntrl in pnlToShow.Parent.Controls)
                {
                    if (cntrl.GetType() == typeof(Panel))
                    {
                        if (cntrl.Top > pnlToShow.Top)
                        {
                            cntrl.Top = cntrl.Top + pnlToShow.Height + 1;

                        }
                    }
                }
                pnlToShow.Visible = true;
            }
        }
        /// <summary>
        /// Returns true only if the active sheet of the workbook's Excel application can be
        /// selected. Any exception turns into false instead of leaving the method, for example a
        /// null workbook, or an active sheet that is not a Worksheet, where the `as` cast gives
        /// null.
        /// </summary>
        public static bool CheckDoubleClick()
        {
            bool SingleClick = false;
            try
            {
                _Worksheet activeSheet = (iFileCore.Classes.CommonData._WORKBOOK.Application.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet);
                // Type.Missing leaves Select's optional Replace argument at its default.
                activeSheet.Select(System.Type.Missing);
                SingleClick = true;
            }
            catch 
            {

                SingleClick = false;
            }
            return SingleClick;
        }
        /// <summary>
        /// Gets placeholder and layout for active excel cell. Column name and row number is also taken as out parameters.
        /// </summary>
        /// <param name="colName">Column Name for Excel Active Cell.</param>
        /// <param name="rowNo">Row Number for Excel Active Cell (Row Index + 1 = Row No).</param>
        /// <param name="plc">Placeholder at Excel Active Cell.</param>
        /// <param name="lyt">Layout containing the Placeholder.</param>
        public static bool GetPlaceholderLayoutForActiveCell(ref string colName, ref int rowNo, ref iFile.iFileCore.Classes.Placeholder plc, ref iFile.iFileCore.Classes.LayoutDetails lyt)
        {
            // Works only when the Excel application's active workbook has the same name as
            // CommonData._WORKBOOK; otherwise all four ref values are left untouched and it
            // returns false.
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return false;

            _Worksheet activeSheet = (CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet);
            int colNo = CommonData._WORKBOOK.Application.ActiveCell.Column;
            // Excel's Row and Column are 1-based, so rowNo comes back as the Excel row number and
            // not as an index.
            int selRowNo = CommonData._WORKBOOK.Application.ActiveCell.Row;

            // colName and rowNo are set before the sheet and layout checks, so the caller gets
            // them even when the method later returns false.
            colName = colNo.Chr();
            rowNo = selRowNo;
            iFile.iFileCore.Classes.SheetEditorBL bl = new iFile.iFileCore.Classes.SheetEditorBL();
            // The sheet must be known to SheetEditorBL and active, and it must have at least one
            // layout; failing any of these returns false with lyt and plc unchanged.
            iFile.iFileCore.Classes.SheetDetails sheetDtl = bl.GetSheetDetails(activeSheet.Name, true, true);
            if (sheetDtl == null || !sheetDtl.IsActive)
                return false;
            List<iFile.iFileCore.Classes.LayoutDetails> layouts = sheetDtl.Layouts;
            if (layouts == null || layouts.Count == 0)
                return false;
            iFile.iFileCore.Classes.LayoutEditorBL layStuff = new iFile.iFileCore.Classes.LayoutEditorBL();

            // lyt is overwritten even when no layout covers the cell, so on this false return the
            // caller's lyt is null.
            lyt = layStuff.GetLayoutForCell(colNo.Chr(), selRowNo, ref layouts);
            if (lyt == null)
                return false;


            // Likewise plc becomes null when the layout has no placeholder at the cell. A true
            // result means both lyt and plc are non-null.
            plc = layStuff.GetPlaceholderForCell(colNo.Chr(), selRowNo, ref lyt);
            if (plc == null)
            return false;
            return true;
        }
        /// <summary>
        /// Each click handler below passes a fixed command string to the shared insAction. The
        /// string, with its exact spelling, is the only thing that selects the action, so a
        /// handler's name and its string must be read together.
        /// </summary>
        public void btnFn_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ShowFootNoteEditor");
        }
        private void pbDeleteSelectedFootnote_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DeleteSelectedFootnote");
        }
        public void btnRtx_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ShowRichTextEditor");
        }
        public void btnClrRtx_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ClearRichText");
        }
        public void btnAddDom_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("AddDom");
        }
        public void btnDelCurrDom_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DeleteCurrentDomain");
        }
        public void btnShwHidDom_Click(object sender, EventArgs e)
        {
            ShowHideDomain();
        }
        private void ShowHideDomain()
        {



        }
        private void btnSaveDomComb_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("SaveDomainCombination");
        }
        private void btnXbrlDetails_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ShowXbrlDetails");

        }
        private void btnMoveup_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("MoveUpElements");
        }

        private void btnMovedown_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("MoveDownElements");
        }
        private void btnDateAdd_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("AddCustomDate");
        }
        private void btnDateDelete_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DeleteCustomDate");
        }
        private void btnDateEdit_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("EditCustomDate");
        }
        private void btnSet_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("SetRestatedDomain");
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ClearRestatedDomain");
        }
        private void btnAdd_Click(object sender, EventArgs e)
        {

        }

        private void btnDelete_Click(object sender, EventArgs e)
        {

        }

        private void btnSetConsolidate_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("SetConsolidatedDomain");
        }
        private void btnAddConsolidate_Click(object sender, EventArgs e)
        {
            // The string is sent exactly as written, spelling included, and has to stay that way
            // for this button to keep reaching the same action.
            insAction.PerformAction("AddConsoilidatedDomain");
        }
        private void btnDeleteConsolidated_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DeleteConsolidatedDomain");
        }
        private void btnSetStandalone_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("SetStandaloneDomain");
        }

        private void btnAddStandalone_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("AddStandaloneDomain");
        }

        private void btnDeleteStandalone_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DeleteStandaloneDomain");
        }
        private void btnTupleAdd_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("AddTuple");
        }

        private void btnTupleDelete_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DeleteTuple");
        }

        private void btnShowUsrLbl_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ShowUserLabel");
        }

        private void btnHideUsrLbl_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("HideUserLabel");
        }

        private void btnShowSerPlc_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ShowSerialToNote");

        }

        private void btnHideSerPlc_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("HideSerialToNote");
        }
        /// <summary>
        /// Sends the same "IncDecimal" command as pbIncreaseDecimal_Click, so the two buttons act
        /// alike.
        /// </summary>
        private void btnIncDecimal_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("IncDecimal");
        }

        /// <summary>
        /// Sends the same "DecDecimal" command as pbDecreaseDecimal_Click.
        /// </summary>
        private void btnDecDecimal_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DecDecimal");
        }

        private void pbAgmFsCopy_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ViewAGMReport");
        }

        private void pbReviewCopy_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ViewReport");
        }
        private void pbIncreaseDecimal_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("IncDecimal");

        }

        private void pbDecreaseDecimal_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DecDecimal");

        }

        private void pbGenerateInstance_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("GenerateDocument");

        }

        /// <summary>
        /// The only handler that does not use the shared insAction or PerformAction. It builds its
        /// own ActionToolMenu, shadowing the field, and calls PriorYearData(true) directly.
        /// </summary>
        private void pbImportPriorYearData_Click(object sender, EventArgs e)
        {
            iFile.iFileCustom.Utility.ActionToolMenu insAction = new iFile.iFileCustom.Utility.ActionToolMenu();
            insAction.PriorYearData(true);
        }

        private void pbImportSourceDocument_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("SourceDocument");
        }

        /// <summary>
        /// Same command as pictureBox3_Click; both buttons open the same view.
        /// </summary>
        private void pbTaxonomySearch_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("TaxonmyViewer");
        }

        /// <summary>
        /// Same command as pbxTxbPrv_Click.
        /// </summary>
        private void pbPreviewNotes_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("PreviewNotes");
        }

        private void pbValidatebtn_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ValidateInstance");
        }

        /// <summary>
        /// Both cursor handlers cast the sender to PictureBox, so they assume they are attached
        /// only to picture boxes.
        /// </summary>
        private void ToolMenu_MouseEnter(object sender, EventArgs e)
        {
            if (sender != null)
                (sender as PictureBox).Cursor = System.Windows.Forms.Cursors.Hand;
        }

        private void ToolMenu_MouseLeave(object sender, EventArgs e)
        {
            if (sender != null)
                (sender as PictureBox).Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void pbCleardata_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ClearSheetData");
        }

        private void pbShowUntagRow_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ShowUntaggedRows");
        }

        private void pbHideUntagRow_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("HideUntaggedRows");
        }

        private void pbDeleteSelected_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("DeleteUserLabel");
        }



        private void btnEditRuleRepository_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("EditRuleRepository");
        }

        private void pbExportRuleRepository_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ExportRuleRepo");
        }

        private void pbImportRuleRepository_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ImportRuleRepo");
        }

        private void pbPrintTemplate_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("Print");
        }

        /// <summary>
        /// Runs its command through the workbook's actions pane and not through insAction. It
        /// expects the first control in ActionsPane to be a StandardToolBox, because the `as` cast
        /// gives null for any other type.
        /// </summary>
        private void pbViewTemplates_Click(object sender, EventArgs e)
        {
            iFileCustom.UI.UserControls.StandardToolBox _toolcntrl = iFileCore.Classes.CommonData._WORKBOOK.ActionsPane.Controls[0] as iFileCustom.UI.UserControls.StandardToolBox;
            _toolcntrl.ExecuteCommand("SelectSheetCntrl");
        }

        private void pbAddAutoSave_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("AutoSaveWorkBook");
        }
        /// <summary>
        /// Public, like btnUnfreezePane_Click, so other code can trigger freezing the same way a
        /// click does.
        /// </summary>
        public void btnFreezePanes_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("FreezePane");
        }

        public void btnUnfreezePane_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("UnfreezePane");
        }

        private void btnHideSelectedUntaggedRows_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("HideSelectedUntaggedRows");
        }

        private void pbCalcParaDom_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("AddParentDom");
        }

        private void pbChangeLang_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("ChangeLanguage");
        }

        private void pbxEditFiling_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("EditFiling");
        }

        private void pbxTxbPrv_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("PreviewNotes");
        }

        private void pbxFnPrv_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("PreviewFootNotes");
        }
        /// <summary>
        /// Sends the same "TaxonmyViewer" command as pbTaxonomySearch_Click.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            insAction.PerformAction("TaxonmyViewer");
        }
    }
}
