/*
 * A user control for an Excel workbook whose handlers act on the active cell: viewing and clearing
 * footnotes and rich text, and adding new or existing line items. Each handler first calls
 * CheckDoubleClick and then rejects the startup sheet. It then resolves the cell's layout and
 * placeholder through GetPlaceholderLayoutForActiveCell, which reads the sheet's layouts through
 * SheetEditorBL and LayoutEditorBL. Value-cell actions require the "#TABLE#" placeholder and
 * line-item actions require "#PRIM#" before a form opens or stored data changes. Cell and comment
 * changes on locked sheets are wrapped in UnlockAllSheets and LockAllSheets calls on the shared
 * Startup instance. The constructor chooses the visible panels from the project mode held in
 * CommonData.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using iFile.Classes;
using System.Web;
using ZenvaNia;
using System.Data;
using ICSharpCode.SharpZipLib.Core;
using ZenvaNia.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace iFile.Package
{
    public partial class RightClickPopup : UserControl
    {
        #region Controls
        /// <summary>
        /// Six collapsible XP panels hold the non-package options; the constructor toggles each one
        /// and hides all of them in Package mode.
        /// </summary>
        private UIComponents.XPPanel xpPanel1;
        private UIComponents.XPPanel xpPanel2;
        private UIComponents.XPPanel xpPanel3;
        private UIComponents.XPPanel xpPanel4;
        private UIComponents.XPPanel xpPanel5;
        private UIComponents.XPPanel xpPanel6;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.PictureBox pxbDelSht;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pxbEditLyt;
        private System.Windows.Forms.PictureBox pxbDelLyt;
        private System.Windows.Forms.PictureBox pxbAddLyt;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pxbScaleLft;
        private System.Windows.Forms.PictureBox pxbScaleTop;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.PictureBox pxbTypedDomAdd;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.PictureBox pxbDynDomAdd;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.PictureBox pxbCustLft;
        private System.Windows.Forms.PictureBox pxbCustTop;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pxbDateLft;
        private System.Windows.Forms.PictureBox pxbDateTop;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.PictureBox pxbUntLft;
        private System.Windows.Forms.PictureBox pxbUntTop;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.PictureBox pxbMovPlc;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.PictureBox pxbDelSelectedPlc;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.PictureBox pxbSerialAdd;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.PictureBox pxbFmtSht;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.PictureBox pxbGetTableXml;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.PictureBox pxbXbrlDet;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel21;
        private System.Windows.Forms.PictureBox pxbSetUnt;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.PictureBox pxbSetScale;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.PictureBox pxbSetDate;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.PictureBox pxbDimEle;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Panel pxbPriTag;
        private System.Windows.Forms.PictureBox pxbPriEle;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panel23;
        private System.Windows.Forms.PictureBox pxbGenIns;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel panel25;
        private System.Windows.Forms.PictureBox pxbChgFilDet;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.PictureBox pbxEditTypedDimen;
        private System.Windows.Forms.PictureBox pxbEdtDynDom;
        public System.Windows.Forms.PictureBox pxbAddSht;
        public System.Windows.Forms.ToolTip toolTip1;
        public System.Windows.Forms.PictureBox PxbEditSt;
        /// <summary>
        /// Container for the package-mode options; the constructor hides it unless the project mode
        /// is Package.
        /// </summary>
        private System.Windows.Forms.Panel PanelPackage;
        private System.Windows.Forms.Panel panel22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Panel pnlAddDeleteRow;
        private System.Windows.Forms.PictureBox pxbDeleteRow;
        private System.Windows.Forms.PictureBox pxbAddRow;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.PictureBox pxbTxmViewer;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.PictureBox pxbDelTextblock;
        private System.Windows.Forms.PictureBox pxbAddTextblock;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Panel pnlDeleteVal;
        private System.Windows.Forms.PictureBox pxbDelDate;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Panel pnlFootnote;
        private System.Windows.Forms.PictureBox pxbDeleteFootnote;
        private System.Windows.Forms.PictureBox pxbAddFootnote;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Panel panel24;
        private System.Windows.Forms.PictureBox pbxDeletetable;
        private System.Windows.Forms.PictureBox pbxCopyTable;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Panel panel26;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.PictureBox pxbEditTblHeader;
        private System.Windows.Forms.Panel panel27;
        private System.Windows.Forms.Label label_Paste;
        private System.Windows.Forms.Panel panel28;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label lbl_chkconnection;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// Used by the clear handlers to unlock a sheet before changing a cell or its comment; each
        /// unlock here is followed by a lock on the same sheet name.
        /// </summary>
        Startup st = new Startup();
        #region Variables
        Excel.Worksheet _ws = null;
        Excel.Range _actRng = null;
        LayoutDetails _LytDt = null;
        Placeholder _plc = null;
        LayoutEditorBL LytBl = null;
        #endregion
        public RightClickPopup()
        {
            InitializeComponent();
            // Each of the six XP panels has its state toggled once, right after creation and
            // before visibility is chosen below.
            xpPanel1.TogglePanelState();
            xpPanel2.TogglePanelState();
            xpPanel3.TogglePanelState();
            xpPanel4.TogglePanelState();
            xpPanel5.TogglePanelState();
            xpPanel6.TogglePanelState();
            // Package mode hides the six XP panels and keeps PanelPackage; any other mode hides
            // PanelPackage, so only one of the two sets stays visible.
            if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Package)
            {
                xpPanel1.Visible = false;
                xpPanel2.Visible = false;
                xpPanel3.Visible = false;
                xpPanel4.Visible = false;
                xpPanel5.Visible = false;
                xpPanel6.Visible = false;
            }
            else
            {
                PanelPackage.Visible = false;
            }
            // With a VersionNo of "3.1" the header reads "Package v3.1 Options".
            this.label23.Text = "Package v" + CommonData._PROJECTCONFIG.VersionNo + " Options";
            // Publishes label30's fore colour through the shared CommonData.labelcolor, captured
            // after InitializeComponent has set it.
            CommonData.labelcolor = label30.ForeColor;
            // Called last, once every panel and label above has been set up.
            ChkConenction();
        }

        #region Functions
        /// <summary>
        /// this method used to get selected column name, row no and placeholder from current selected cell
        /// </summary>
        /// <param name="colName">Selected column name</param>
        /// <param name="rowNo">Selected row no.</param>
        /// <param name="plc">Selected Placeholder</param>
        /// <param name="lyt">Selected layout</param>
        /// <returns>False if validation or processing failed True if data is retrieved</returns>
        public static bool GetPlaceholderLayoutForActiveCell(ref string colName, ref int rowNo, ref Placeholder plc
            , ref LayoutDetails lyt)
        {
            // The workbooks are compared by name only; when another workbook is active, the method
            // returns false before any ref argument is touched.
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return false;
            Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            // Column and row come from the application's active cell, so the result describes
            // whatever cell Excel has selected at the time of the call.
            int colNo = CommonData._WORKBOOK.Application.ActiveCell.Column;
            int rNo = CommonData._WORKBOOK.Application.ActiveCell.Row;
            SheetEditorBL shtBL = new SheetEditorBL();
            // Sheet details are looked up by the active sheet's name; a missing record, or one
            // whose IsActive is false, ends the lookup with false.
            SheetDetails sht = shtBL.GetSheetDetails(actSht.Name, true, true);
            if (sht == null || !sht.IsActive)
                return false;
            List<LayoutDetails> lytLst = sht.Layouts;
            // A sheet with a null or empty Layouts list cannot contain the cell, so the lookup
            // stops here.
            if (lytLst == null || lytLst.Count == 0)
                return false;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            // lyt is assigned before the placeholder check, so a false return can leave the
            // caller's lyt holding the found layout while plc is null.
            lyt = lytBl.GetLayoutForCell(colNo.Chr(), rNo, ref lytLst);
            if (lyt == null)
                return false;
            plc = lytBl.GetPlaceholderForCell(colNo.Chr(), rNo, ref lyt);
            if (plc == null)
                return false;
            // colName and rowNo are written only on success; on any false return they keep the
            // caller's starting values, such as "" and 0.
            colName = colNo.Chr();
            rowNo = rNo;
            return true;
        }
        /// <summary>
        /// Runs the same chain of checks as GetPlaceholderLayoutForActiveCell, with the same
        /// partial assignment of lyt on failure, but returns only the placeholder and layout, not
        /// the column name and row.
        /// </summary>
        public static bool CheckPlaceholderLayoutForActiveCell(ref Placeholder plc, ref LayoutDetails lyt)
        {
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return false;
            Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            int colNo = CommonData._WORKBOOK.Application.ActiveCell.Column;
            int rNo = CommonData._WORKBOOK.Application.ActiveCell.Row;
            SheetEditorBL shtBL = new SheetEditorBL();
            SheetDetails sht = shtBL.GetSheetDetails(actSht.Name, true, true);
            if (sht == null || !sht.IsActive)
                return false;
            List<LayoutDetails> lytLst = sht.Layouts;
            if (lytLst == null || lytLst.Count == 0)
                return false;
            LayoutEditorBL lytBl = new LayoutEditorBL();
            lyt = lytBl.GetLayoutForCell(colNo.Chr(), rNo, ref lytLst);
            if (lyt == null)
                return false;
            plc = lytBl.GetPlaceholderForCell(colNo.Chr(), rNo, ref lyt);
            if (plc == null)
                return false;
            return true;
        }
        #endregion
        #region Events
        /// <summary>
        /// Selecting the active sheet serves as a probe: any exception from Select is reported as
        /// the worksheet being in edit mode and returns false. Every handler below stops on that
        /// result.
        /// </summary>
        public bool CheckDoubleClick()
        {
            try
            {
                (CommonData._WORKBOOK.Application.ActiveSheet as Excel.Worksheet).Select();
                return true;
            }
            catch
            {
                MessageBox.Show(LngLbl.Get("Worksheet is in edit-mode. Press Esc and then click any iFile Menu"), "BRADENO iFile");
                return false;
            }
        }
        /// <summary>
        /// this method used to  view footnote
        /// </summary>
        /// <param name="sender">default event parameter</param>
        /// <param name="e">default event parameter</param>
        public void btnFn_Click(object sender, EventArgs e)
        {
       
            // Every check in this handler returns before the editor opens, so an unsuitable cell
            // leaves the workbook unchanged.
            if (CheckDoubleClick() == false) return;
            // The workbook test is repeated here, so a different active workbook returns silently
            // instead of reaching the "Invalid Cell or Sheet" message that the lookup's own test
            // would produce.
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return;
            Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            // The startup sheet is recognised by comparing the active sheet's name with the
            // configured StartupSheet.
            if (actSht.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for Startup Sheet"));
                return;
            }
           
            string colName = "";
            int rowNo = 0;
            Placeholder plc = null;
            LayoutDetails lyt = null;
            if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            // Footnotes are handled only for cells in the "#TABLE#" placeholder.
            if (plc.PlaceholderId != "#TABLE#")
            {
                MessageBox.Show(LngLbl.Get("This option is available only for the value cells.") + Environment.NewLine + LngLbl.Get("Please select a value cell"));
                return;
            }
            // The editor opens only when the cell has a value, with true as its first argument;
            // btnRtx_Click passes false for rich text.
            if(actSht.Range[colName + rowNo].Value2!=null)
            { 
            HtmlEditor editForm = new HtmlEditor(true,rowNo,colName);
            editForm.ShowDialog();
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Please enter the value to view the footnote"));
                return;
            }
          
        }
            /// <summary>
            /// this method used to clear footnote
            /// </summary>
            /// <param name="sender">default event parameter</param>
            /// <param name="e">default event parameter</param>
            public void btnClrFn_Click(object sender, EventArgs e)
        {
            if (CheckDoubleClick() == false) return;
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return;
            Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            if (actSht.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for Startup Sheet"));
                return;
            }
            string colName = "";
            int rowNo = 0;
            Placeholder plc = null;
            LayoutDetails lyt = null;
            if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            // Only "#TABLE#" value cells can carry a footnote to clear.
            if (plc.PlaceholderId != "#TABLE#")
            {
                MessageBox.Show(LngLbl.Get("This option is available only for the value cells.") + Environment.NewLine + LngLbl.Get("Please select a value cell"));
                return;
            }

            // ActiveCell and the colName plus rowNo range are the same cell, because the lookup
            // derived both from the active cell.
            object cellValue = CommonData._WORKBOOK.Application.ActiveCell.Value2;
            //Get cell with the value
            Excel.Range range = actSht.Range[colName + rowNo];

            // Confirmation is asked only when the cell has a value and a footnote comment; an
            // empty cell with the comment skips the prompt and goes straight to deletion, a cell
            // without the comment gets the warning below.
            if (cellValue != null && cellValue.ToString() != "" && CommentData.HasFootnoteComment(ref range))
            {
                if (MessageBox.Show(LngLbl.Get("Do you want to delete footnote for this cell?"), LngLbl.Get("Confirm Delete"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;
            }
            
            // Without a footnote comment there is nothing to clear: warn and leave the cell and the
            // stored data as they are.
            if (!CommentData.HasFootnoteComment(ref range))
            {
                MessageBox.Show(LngLbl.Get("Cannot clear footnote because no footnote data is entered"));
                return;
            }
            // Stored footnote data is deleted before the comment; a failed delete shows a message,
            // but the comment is still removed below.
            if (!FootNotesBL.DeleteFootnote(rowNo, colName, ref actSht))
            {
                MessageBox.Show(LngLbl.Get("Clearing footnote failed"));
            }
            // The comment is removed while the sheet is unlocked, and the lock is restored right
            // after, using the active sheet's name.
            st.UnlockAllSheets(actSht.Name);
            // A fresh range for the same cell is fetched to pass by ref to DeleteFootnoteComment.
            Excel.Range rangeDelFot = actSht.Range[colName + rowNo];
            CommentData.DeleteFootnoteComment(ref rangeDelFot);
            st.LockAllSheets(actSht.Name);
        }
        /// <summary>
        /// this method used to view richtext
        /// </summary>
        /// <param name="sender">default event parameter</param>
        /// <param name="e">default event parameter</param>
        public void btnRtx_Click(object sender, EventArgs e)
        {                   
            if (CheckDoubleClick() == false) return;
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return;
            Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            if (actSht.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for Startup Sheet"));
                return;
            }
            string colName = "";
            int rowNo = 0;
            Placeholder plc = null;
            LayoutDetails lyt = null;
            if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            if (plc.PlaceholderId != "#TABLE#")
            {
                MessageBox.Show(LngLbl.Get("This option is available only for the value cells.") + Environment.NewLine + LngLbl.Get("Please select a value cell"));
                return;
            }
            // Rich text is offered only when CheckPrimaryElement reports the cell's row as text;
            // other rows get the String-Item message.
            if (CheckPrimaryElement.IsCurrentCellText(colName, rowNo, ref actSht))
            {
                object cellValue = actSht.Range[colName + rowNo].Value2;
                
                // A cell holding plain text rather than the rich-text key has its stored data
                // deleted by DeleteFootnote and its text written back as a string. An empty cell,
                // or one already holding the key, goes straight to the editor.
                if (cellValue != null && cellValue.ToString()!= TextData.RichTextKey)
                {
                    if (!FootNotesBL.DeleteFootnote(rowNo, colName, ref actSht))
                    {
                        MessageBox.Show(LngLbl.Get("Clearing Rich Text failed"));
                    }
                    actSht.Range[colName + rowNo].Value2 = cellValue.ToString();
                }
                // The editor opens in both cases, with false as its first argument.
                HtmlEditor editForm = new HtmlEditor(false, rowNo, colName);
                editForm.ShowDialog();
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Selected row is not String-Item type. Please Select a row which is String-Item Type"));
            }
        }
            /// <summary>
            /// this method used to clear richtext
            /// </summary>
            /// <param name="sender">default event parameter</param>
            /// <param name="e">default event parameter</param>
            public void btnClrRtx_Click(object sender, EventArgs e)
        {
            if (CheckDoubleClick() == false) return;
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
                return;
            Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            if (actSht.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for Startup Sheet"));
                return;
            }
            string colName = "";
            int rowNo = 0;
            Placeholder plc = null;
            LayoutDetails lyt = null;
            if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            // Like footnotes, rich text is cleared only in "#TABLE#" value cells.
            if (plc.PlaceholderId != "#TABLE#")
            {
                MessageBox.Show(LngLbl.Get("This option is available only for the value cells.") + Environment.NewLine + LngLbl.Get("Please select a value cell"));
                return;
            }
            // The text-row check comes after the placeholder check, so a cell outside "#TABLE#"
            // gets the value-cell message first.
            if (CheckPrimaryElement.IsCurrentCellText(colName, rowNo, ref actSht))
            {
                // The value is read through ActiveCell, which is the cell the lookup resolved.
                object cellValue = CommonData._WORKBOOK.Application.ActiveCell.Value2;

                // Confirmation is asked only when the cell holds exactly the rich-text key; Cancel
                // returns before anything changes.
                if (cellValue != null && cellValue.ToString() == TextData.RichTextKey)
                {
                    if (MessageBox.Show(LngLbl.Get("Do you want to delete rich-text for this cell?"), LngLbl.Get("Confirm Delete"), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    { return; }
                }

                // Plain text or an empty cell has no rich text to clear: warn and leave the cell
                // and the stored data as they are.
                if (cellValue == null || cellValue.ToString() != TextData.RichTextKey)
                {
                    MessageBox.Show(LngLbl.Get("Cannot clear richtext because no richtext data is entered"));
                    return;
                }

                // Stored rich-text data is removed through DeleteFootnote, the same call that
                // clears footnotes; a failure shows a message, and the cell is still blanked
                // below.
                if (!FootNotesBL.DeleteFootnote(rowNo, colName, ref actSht))
                {
                    MessageBox.Show(LngLbl.Get("Clearing Rich Text failed"));
                }

                // Only the rich-text key gets here, so the else branch blanks the cell.
                if (cellValue != null && cellValue.ToString() != TextData.RichTextKey)
                {
                    
                        actSht.Range[colName + rowNo].Value2 = cellValue.ToString();
                }
                else
                {
                    // The sheet is unlocked first, so the cell can be emptied while it is locked.
                    st.UnlockAllSheets(actSht.Name);
                    actSht.Range[colName + rowNo].Value2 = "";
                    // After blanking, the cell is left unlocked, so it can take new input once the
                    // sheets are locked again.
                    actSht.Range[colName + rowNo].Locked = false;
                    st.LockAllSheets(actSht.Name);
                }
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Selected row is not String-Item type. Please Select a row which is String-Item Type"));
            }
        }
        
        /// <summary>
        /// this method is used to add new line-item
        /// </summary>
        /// <param name="sender">default event parameter</param>
        /// <param name="e">default event parameter</param>
         public void btnAddItm_Click(object sender, EventArgs e)
        {
            if (CheckDoubleClick() == false) return;
            // No separate workbook test comes first; the lookup below returns false for another
            // workbook, so that case ends with the "Invalid Cell or Sheet" message.
            Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
            if (actSht.Name == CommonData._PROJECTCONFIG.StartupSheet)
            {
                MessageBox.Show(LngLbl.Get("This option is not available for ") + " Startup Sheet");
                return;
            }
            string colName = "";
            int rowNo = 0;
            Placeholder plc = null;
            LayoutDetails lyt = null;
            if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet"));
                return;
            }
            if (rowNo == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout"));
                return;
            }
                
            // Line items are added only from the "#PRIM#" placeholder, whose cell supplies the
            // primary value passed to the form.
            if (plc.PlaceholderId != "#PRIM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in Primary placeholder only"));
                return;
            }
            object primVal = actSht.Range[colName + rowNo].Value2;
            // An empty primary cell ends the handler with no message.
            if (primVal == null)
                return;
            string primValStr = primVal.ToString();
            // Answering No ends the handler; Yes opens NewLineItem as a modal dialog with the
            // primary value's text, so a cell holding 42 passes "42".
            if (MessageBox.Show(LngLbl.Get("Do you want to add Child or Sibling for Lineitem '") + primValStr + "'?"
                , LngLbl.Get("Confirm Add Lineitem"), MessageBoxButtons.YesNo) == DialogResult.No)
                return;
            AddItem.NewLineItem frmAdd = new AddItem.NewLineItem(primValStr);
            frmAdd.ShowDialog();
        }
          
         /// <summary>
         /// Runs the same checks and confirmation as btnAddItm_Click but opens ExistingLineItem;
         /// its messages go to MessageBox as written, without LngLbl.
         /// </summary>
         private void btnAddExst_Click(object sender, EventArgs e)
         {
             if (CheckDoubleClick() == false) return;
             Excel.Worksheet actSht = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
             if (actSht.Name == CommonData._PROJECTCONFIG.StartupSheet)
             {
                 MessageBox.Show("This option is not available for Startup Sheet");
                 return;
             }
             string colName = "";
             int rowNo = 0;
             Placeholder plc = null;
             LayoutDetails lyt = null;
             if (!GetPlaceholderLayoutForActiveCell(ref colName, ref rowNo, ref plc, ref lyt))
             {
                 MessageBox.Show("Invalid Cell or Sheet");
                 return;
             }
             if (rowNo == 0)
             {
                 MessageBox.Show("Please select a Cell that is part of layout");
                 return;
             }

             if (plc.PlaceholderId != "#PRIM#")
             {
                 MessageBox.Show("Please select a Cell in Primary placeholder only");
                 return;
             }
             object primVal = actSht.Range[colName + rowNo].Value2;
             // As in btnAddItm_Click, an empty primary cell returns without a message or dialog.
             if (primVal == null)
                 return;
             string primValStr = primVal.ToString();
             if (MessageBox.Show("Do you want to add Child or Sibling for Lineitem " + "'" + primValStr + "'?"
                 , "Confirm Add Lineitem", MessageBoxButtons.YesNo) == DialogResult.No)
                 return;
             AddItem.ExistingLineItem frmAdd = new AddItem.ExistingLineItem(primValStr);
             frmAdd.ShowDialog();
         }

                        
        #endregion
    }
}
