using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

using iFile.iFileCustom.Utility;
using iFile.iFileCustom.UI.UserControls;

using iFile.iFileCore.Classes;
using iFile.iFileCore.Utility;
using iFile.iFileCore.UI.Forms;
namespace iFile.iFileCore.UI.UserControls
{
    /// <summary>
    /// User control to select the template sheets to generate in the workbook.
    /// </summary>
    public partial class SelectSheetCntrl : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance. It is true only while GenerateSelectedSheet
        /// runs the XbrlToolBox command near its end. While it is true, LoadTree keeps existing
        /// iFile sheets checked even when the previous and current taxonomy versions differ.
        /// </summary>
        private static Boolean callFrmGenSht = false;
        /// <summary>
        /// LoadTree sets this tag on nodes whose sheet is in ScopingShowHide.GetSheetsToDelete. The
        /// check handler forces such nodes back to unchecked, select-all and undo skip them, and
        /// GenerateSelectedSheet deletes their sheets without asking.
        /// </summary>
        public const string UncheckedTag = "Unchecked";
        /// <summary>
        /// LoadTree sets this tag on mandatory sheets and on sheets with minimum tagging in their
        /// extended link. NoClickTreeFunction re-checks these nodes whenever they are unchecked.
        /// </summary>
        public const string MandatoryTag = "Mandatory";
        /// <summary>
        /// Filled in the constructor before LoadTree runs. Every lookup from node text to sheet
        /// entry in this control searches this list, so it stays null if the table XML load throws.
        /// </summary>
        List<TableXmlSheet> shtTypLst = null;
        /// <summary>
        /// True only for the length of btnSelAllSheets_Click. While it is set, NoClickTreeFunction
        /// shows no message boxes and the check handler skips its AllNotesNodeChecked refresh, so
        /// bulk checking runs quietly.
        /// </summary>
        bool IsSelectAllCheck = false;
        /// <summary>
        /// Texts of the nodes that were checked before Select All ran. Undo leaves these nodes
        /// checked and unchecks the rest. Entries are node texts, not sheet names, so two nodes
        /// with the same text share one entry.
        /// </summary>
        List<string> checkedSheets = new List<string>();
        bool checkingShts = false;
        /// <summary>
        /// Re-entrancy guard. Setting TreeNode.Checked inside the AfterCheck handler raises
        /// AfterCheck again, so every forced change sets this flag first, and the handler returns
        /// at once while it is true.
        /// </summary>
        bool isAfterCheck = false;

        /// <summary>
        /// Initializes the components in Select Sheet Control.
        /// </summary>
        public SelectSheetCntrl()
        {
            // A failure in loading or building the tree is logged and shown but does not stop
            // construction. The AfterCheck handler below is still attached, even if shtTypLst was
            // never set.
            try
            {
                InitializeComponent();
                iFile.iFileCustom.UI.Forms.BaseForm.IntializeValuesCommon(this);
                // The label descriptions must be loaded before LoadTree, which uses them to
                // replace English titles with ArLabel text when the tool language is "ms".
                CommonData._LABELDESC = ArabicExtendedLinks.GetGenericLabelDescription();
                TableXml table = TableXml.GetTableXml(iFile.iFileCustom.Classes.DataStructure.TableXMLFilePath);
                shtTypLst = UtilSheetXml.GetTableXmlSheets(table);
                // LoadTree must run before AllNotesNodeChecked, because the latter counts the
                // child nodes and reads their colours to set the buttons.
                LoadTree();
                AllNotesNodeChecked();
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
            // Attached only after LoadTree, so the Checked values set while building the tree do
            // not trigger the handler or its message boxes.
            treeViewSheets.AfterCheck += new TreeViewEventHandler(treeViewSheets_AfterCheck);
        }

        /// <summary>
        /// Recomputes the button row from the second-level nodes only, so group nodes are never
        /// counted. It is called after construction, after each user check, and at the end of sheet
        /// reconciliation.
        /// </summary>
        private void AllNotesNodeChecked()
        {
            // Used only in the second pass, to ask whether a grey node's extended link has minimum
            // tagging.
            MinimumTaggingBL minBo = new MinimumTaggingBL();
            bool isShowFullView = false;
            #region Check If All Sheets Checked
            // Example: with 12 sheet nodes, all checked and all LightGray, totalCount,
            // checkedCount and minSheetCount are each 12 and uncheckedCount is 0, so the button
            // row is hidden below. If one node were white and checked, minSheetCount would be 11
            // and the row would show.
            int totalCount = 0;
            int checkedCount = 0, uncheckedCount = 0, minSheetCount = 0;
            foreach (TreeNode node in treeViewSheets.Nodes)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Checked)
                    {
                        checkedCount++;
                    }
                    else
                    {
                        uncheckedCount++;
                    }

                    // LightGray marks nodes that LoadTree made mandatory or minimum-tagged. The
                    // user cannot change these.
                    if (child.BackColor == Color.LightGray)
                    {
                        minSheetCount++;
                    }

                    totalCount++;
                }
            }

            #region Chk any FullVw Sheets
            // The break leaves only the inner loop, so the outer loop goes on to other groups.
            // isShowFullView stays true once it is set, and later hits do not change it.
            foreach (TreeNode node in treeViewSheets.Nodes)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.BackColor == Color.LightGray)
                    {
                        TableXmlSheet shtEntry = shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(child.Text));
                        if (shtEntry != null)
                        {
                            MinimumTagSheetsMinimumTagSheet extLnkEntry = null;
                            if (minBo.IsMinimumTaggingPresentInExtLink(shtEntry.LinkName, ref extLnkEntry))
                            {
                                isShowFullView = true;
                                break;
                            }
                        }
                    }
                }
            }
            #endregion
            #endregion
            // The button caption is always English, while label2 holds the localized text.
            // btnSelAllSheets_Click compares label2.Text, not the button caption, to decide
            // between select-all and undo.
            if (checkedCount == totalCount)
            {
                btnSelAllSheets.Text = "Deselect All Templates";
                label2.Text = LngLbl.Get("Undo", CommonData._ToolLanguage);
            }
            else
            {
                btnSelAllSheets.Text = "Select All Templates";
                label2.Text = LngLbl.Get("Select All Templates", CommonData._ToolLanguage);
            }
            // When every sheet node is grey and checked, nothing in the tree can be changed, so
            // the whole button row is hidden. A single non-grey or unchecked node makes all three
            // controls visible again.
            if ((minSheetCount == totalCount) && (minSheetCount == checkedCount) && (uncheckedCount == 0))
            {
                btnSelAllSheets.Visible = false;
                btnApply.Visible = false;
                TableLayoutPanelBtns.Visible = false;
            }
            else
            {
                btnSelAllSheets.Visible = true;
                btnApply.Visible = true;
                TableLayoutPanelBtns.Visible = true;
            }

            // The Switch View button shows only if the second pass found a grey node whose sheet
            // has minimum tagging in its extended link.
            if (!isShowFullView)
            {
                btnSwitchView.Visible = false;
            }
            else
            {
                btnSwitchView.Visible = true;
            }
        }

        #region Apis
        /// <summary>
        /// Gets the Tag Sheets listed in Tree View.
        /// </summary>
        public List<string> TreeNodeSheets()
        {
            // Despite the list's name, a sheet name is added for every child node, checked or not,
            // in tree order. Nodes whose text maps to no sheet entry are skipped.
            List<string> lstCheckedSheets = new List<string>();
            foreach (TreeNode node in treeViewSheets.Nodes)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    // Maps the displayed node text back to a sheet entry through
                    // LngLbl.GetExtendedLinkTittle. This is the same lookup the other handlers
                    // use.
                    TableXmlSheet shtEntry = shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(child.Text));
                    if (shtEntry != null)
                    {
                        lstCheckedSheets.Add(shtEntry.SheetName);
                    }
                }
            }
            return lstCheckedSheets;
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Called from the AfterCheck handler for grey nodes and for top-level group nodes. It puts
        /// back the check state the user changed. Mandatory-tagged nodes, and any node whose text
        /// maps to a sheet entry, are forced to checked. Group nodes are forced to unchecked.
        /// </summary>
        private void NoClickTreeFunction(TreeNode tn)
        {
            if (tn != null)
            {
                if ((tn.Tag != null) && Convert.ToString(tn.Tag).Equals(MandatoryTag))
                {
                    // Message boxes appear only for single user clicks. During select-all the
                    // revert happens silently.
                    if (!IsSelectAllCheck)
                        MsgBox.Show("This sheet is mandatory, hence cannot be unchecked", MessageBoxIcon.Information);
                    // The flag is raised around the assignment so the AfterCheck event it raises
                    // returns at once instead of calling back into this method.
                    isAfterCheck = true;
                    tn.Checked = true;
                    isAfterCheck = false;
                }
                else
                {
                    // A grey node may lack MandatoryTag, for example when the deletion list
                    // replaced the tag. A successful lookup still means a sheet node, so it too is
                    // kept checked.
                    TableXmlSheet shtEntry = shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(tn.Text));
                    if (shtEntry != null)
                    {
                        if (!IsSelectAllCheck)
                            MsgBox.Show("This sheet is mandatory, hence cannot be unchecked", MessageBoxIcon.Information);
                        isAfterCheck = true;
                        tn.Checked = true;
                        isAfterCheck = false;
                    }
                    else
                    {
                        // A node reaching this point maps to no sheet entry. It is treated as a
                        // group header if it has more than one child or its text is one of the
                        // four group names, in English or in their "ms" labels. A header that
                        // matches neither keeps whatever check state the user gave it.
                        if ((tn != null && tn.Nodes.Count > 1) || (tn.Text == "General" || tn.Text == "Disclosures" || tn.Text == "Statements" || tn.Text == "Notes" || tn.Text == LngLbl.Get("General", "ms") || tn.Text == LngLbl.Get("Disclosures", "ms") || tn.Text == LngLbl.Get("Statements", "ms") || tn.Text == LngLbl.Get("Notes", "ms")))
                        {
                            if (!IsSelectAllCheck)
                                MsgBox.Show(MessageResource.BP06_01_EM01, MessageBoxIcon.Information);
                            isAfterCheck = true;
                            tn.Checked = false;
                            isAfterCheck = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the two-level tree from shtTypLst. Later rules override earlier ones: mandatory,
        /// then existing iFile sheet, then minimum tagging, then the deletion list, which always
        /// wins. Example: a mandatory sheet that is also in the deletion list ends up unchecked,
        /// tagged Unchecked and still LightGray.
        /// </summary>
        public void LoadTree()
        {
            ScopingShowHide sc = new ScopingShowHide();
            // Sheet names that scoping marks for deletion. They are applied last, at the end of
            // each child's setup.
            List<string> temp = sc.GetSheetsToDelete();
            MinimumTaggingBL minBo = new MinimumTaggingBL();

            TreeNode tn = new TreeNode();
            // Holds the distinct groups in the order they are first seen, so the top-level nodes
            // follow the order of shtTypLst.
            List<string> lstGrp = new List<string>();
            foreach (TableXmlSheet ele in shtTypLst)
            {
                if (!lstGrp.Contains(ele.Group))
                {
                    lstGrp.Add(ele.Group);
                }
            }
            TreeNode trn = null;
            foreach (string csg in lstGrp)
            {
                string nwcsg = csg;
                // The group text is translated only for "ms". Child nodes are still matched by the
                // original group name csg, not by the translated text.
                if (CommonData._ToolLanguage == "ms")
                {
                    nwcsg = LngLbl.Get(csg, "ms");
                }
                trn = new TreeNode(nwcsg);
                treeViewSheets.Nodes.Add(trn);
                // Called once per group, so each call expands the groups added so far. After the
                // last group the whole tree is expanded.
                treeViewSheets.ExpandAll();
                foreach (TableXmlSheet sht in shtTypLst)
                {
                    if (sht.Group == csg)
                    {
                        TreeNode trn2 = new TreeNode();
                        // The English title is the default. In "ms" it is replaced by the ArLabel
                        // of the label description whose EngLabel equals the title, if there is
                        // one.
                        trn2.Text = sht.SheetTitle;
                        if (CommonData._ToolLanguage == "ms")
                        {
                            if (CommonData._LABELDESC != null && CommonData._LABELDESC.Count > 0)
                            {
                                LabelDescripttion lbl = CommonData._LABELDESC.Find(p => p.EngLabel == sht.SheetTitle);
                                if (lbl != null)
                                {
                                    trn2.Text = lbl.ArLabel;
                                }
                            }
                        }
                        // Mandatory sheets are checked, grey and tagged Mandatory. The else-if
                        // means a mandatory sheet is never tested for being an existing iFile
                        // sheet.
                        if (Convert.ToBoolean(sht.IsMandatory))
                        {
                            trn2.Tag = MandatoryTag;
                            trn2.Checked = true;
                            trn2.BackColor = System.Drawing.Color.LightGray;
                        }
                        else if (SheetEditorBL.IsiFileSheet(sht.SheetName))
                        {
                            // The flag becomes false only when this is not a rebuild from
                            // GenerateSelectedSheet and a previous taxonomy version is recorded
                            // that differs from the current one. GenerateSelectedSheet deletes the
                            // existing sheets in that same case, so they are not pre-checked.
                            bool flag = true;
                            if (!callFrmGenSht)
                            {
                                if (!string.IsNullOrEmpty(CommonData._PrevTaxonomyVersion))
                                {
                                    if (CommonData._PrevTaxonomyVersion != CommonData._CurrTaxonomyVersion)
                                    {
                                        flag = false;
                                    }
                                }
                            }
                            if (flag)
                            {
                                trn2.Checked = true;
                                trn2.BackColor = System.Drawing.Color.LightCyan;
                            }
                        }

                        MinimumTagSheetsMinimumTagSheet extLnkEntry = null;
                        // Minimum tagging overrides the iFile-sheet colour. It needs both the
                        // method's true result and a non-null entry returned through the ref
                        // argument.
                        if (minBo.IsMinimumTaggingPresentInExtLink(sht.LinkName, ref extLnkEntry))
                        {
                            if (extLnkEntry != null)
                            {
                                trn2.Checked = true;
                                trn2.BackColor = System.Drawing.Color.LightGray;
                                trn2.Tag = MandatoryTag;
                            }
                        }
                        // Applied last, so a sheet marked for deletion ends unchecked even if an
                        // earlier rule checked it. Only the tag is replaced and the back colour is
                        // left as it was.
                        if (temp.Contains(sht.SheetName))
                        {
                            trn2.Checked = false;
                            trn2.Tag = UncheckedTag;
                        }
                        trn.Nodes.Add(trn2);
                    }
                }
            }
        }

        /// <summary>
        /// Toggles between Select All and Undo according to label2.Text. Every Checked assignment
        /// here raises AfterCheck, which still runs ApplyColor or NoClickTreeFunction but skips
        /// messages and the button refresh while IsSelectAllCheck is set. If label2.Text matches
        /// neither localized string, nothing changes apart from the flags.
        /// </summary>
        private void btnSelAllSheets_Click(object sender, EventArgs e)
        {
            checkingShts = true;
            IsSelectAllCheck = true;
            if (label2.Text == LngLbl.Get("Select All Templates", CommonData._ToolLanguage))
            {
                // Snapshot of the current selection, taken before anything is checked, so Undo can
                // restore it.
                checkedSheets.Clear();
                foreach (TreeNode node in treeViewSheets.Nodes)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (child.Checked)
                        {
                            checkedSheets.Add(child.Text);
                        }
                    }
                }

                foreach (TreeNode node in treeViewSheets.Nodes)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        bool flag = true;
                        // Unchecked-tagged nodes are skipped. The handler would uncheck them again
                        // and show a message.
                        if (Convert.ToString(child.Tag) == UncheckedTag)
                        {
                            flag = false;
                        }
                        if (flag)
                        {
                            child.Checked = true;
                            // Grey nodes keep their colour. Every other node turns LightCyan to
                            // match its checked state.
                            if (child.BackColor != Color.LightGray)
                            {
                                child.BackColor = System.Drawing.Color.LightCyan;
                            }
                        }
                    }
                }
                // Set here directly, because the handler skips AllNotesNodeChecked while
                // IsSelectAllCheck is true.
                btnSelAllSheets.Text = "Deselect All Templates";
                label2.Text = LngLbl.Get("Undo", CommonData._ToolLanguage);
            }
            else
            {
                if (label2.Text == LngLbl.Get("Undo", CommonData._ToolLanguage))
                {
                    foreach (TreeNode node in treeViewSheets.Nodes)
                    {
                        foreach (TreeNode child in node.Nodes)
                        {
                            // Only nodes that were not in the snapshot are unchecked.
                            // Unchecked-tagged and grey nodes are never touched, so mandatory
                            // sheets stay checked.
                            if (!checkedSheets.Contains(child.Text))
                            {
                                if (Convert.ToString(child.Tag) != UncheckedTag && child.BackColor != Color.LightGray)
                                {
                                    child.Checked = false;
                                    child.BackColor = Color.White;
                                }
                            }
                        }
                        node.Expand();
                    }
                    // The snapshot is emptied once it is used, so a later Undo cannot restore an
                    // old selection.
                    checkedSheets.Clear();
                    btnSelAllSheets.Text = "Select All Templates";
                    label2.Text = LngLbl.Get("Select All Templates", CommonData._ToolLanguage);
                }
            }
            checkingShts = false;
            IsSelectAllCheck = false;
        }

        /// <summary>
        /// Runs after every check change, whether from the user or from code. isAfterCheck makes
        /// forced changes return at once. Otherwise one of three routes applies: deletion-marked
        /// nodes are unchecked, grey and top-level nodes are reverted, and other nodes are
        /// recoloured. Then the button row is refreshed unless select-all is running.
        /// </summary>
        private void treeViewSheets_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (isAfterCheck)
                return;

            TreeNode tn = e.Node;
            if (tn == null) return;

            // Sheets marked as unchecked cannot be selected
            if (Convert.ToString(tn.Tag) == UncheckedTag)
            {
                // Forces the node back to unchecked under the guard. It returns before the
                // refresh, because the tree ends up as it was.
                isAfterCheck = true;
                tn.Checked = false;
                isAfterCheck = false;
                MsgBox.Show(MessageResource.BP06_10_EM28, MessageBoxIcon.Information);
                return;
            }
            else if (tn.BackColor == Color.LightGray || tn.Parent == null)
            {
                // Grey nodes and group headers, the nodes with no Parent, are not the user's to
                // change. NoClickTreeFunction puts their state back.
                NoClickTreeFunction(e.Node);
            }
            else
            {
                ApplyColor(e.Node);
            }

            if (!IsSelectAllCheck)
            {
                AllNotesNodeChecked();
            }
        }

        /// <summary>
        /// Colours a normal sheet node by its state: LightCyan when checked, White when not. Grey
        /// nodes and nodes whose text maps to no sheet entry keep their colour.
        /// </summary>
        private void ApplyColor(TreeNode tn)
        {
            if (tn == null) return;

            if (tn.BackColor != Color.LightGray)
            {
                TableXmlSheet shtEntry = shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(tn.Text));
                if (shtEntry != null)
                {
                    if (tn.Checked)
                    {
                        tn.BackColor = Color.LightCyan;
                    }
                    else
                    {
                        tn.BackColor = Color.White;
                    }
                }
            }
        }

        //Generate Selected Sheet
        public void btnApply_Click(object sender, EventArgs e)
        {
            // A null sender marks a call from code rather than a click, and skips the reset of the
            // previous status flags. Every path ends in the finally block, which re-protects the
            // workbook and restores the settings.
            try
            {
                if (sender != null)
                {
                    Startup start = new Startup();
                    start.ResetPreviousStatusFlags();
                }
                // The flag is raised only around LoadOptimizedSettings and then lowered. The
                // finally block raises it again before RestoreSettings, so the two calls always
                // come in pairs.
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.LoadOptimizedSettings();
                CommonData.ApplyLoadRestoreSettings = false;
                // The progress form runs GenerateSelectedSheet. That method wraps its tree reads
                // and workbook changes in this.Invoke, so that part runs on the control's thread.
                ProgressForm prgForm = new ProgressForm(GenerateSelectedSheet, "Generating Templates", "Generating Templates, Please Wait", string.Empty, "Generating Templates");
                prgForm.RunProgressForm();
                // After generation, the first control on the workbook's actions pane is cast to
                // StandardToolBox and asked to run the XbrlToolBox command.
                StandardToolBox std = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                std.ExecuteCommand("XbrlToolBox");
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                // The exception is logged and then passed on to the caller, after the finally
                // block has re-protected the workbook.
                throw ex;
            }
            finally
            {
                // Runs whether generation succeeded or not. The workbook is protected again with
                // the decoded project security code.
                CommonData._WORKBOOK.Protect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode), true, false);

                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.RestoreSettings();
            }
        }

        //Generate Selected Sheet
        public void GenerateSelectedSheet()
        {

            // Outer try: an exception from either Invoke block reaches this catch, because
            // Control.Invoke passes exceptions from the delegate back to the caller. It is logged
            // and shown, and not rethrown to the progress form.
            try
            {
                CommonData.ApplyLoadRestoreSettings = false;
                // Reset at the start, so a LoadTree run during this generation applies the
                // taxonomy-version check unless the toolbox step at the end sets it again.
                callFrmGenSht = false;
                TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
                ScopingShowHide showHide = new ScopingShowHide();
                NotAllHypercubes notall = new NotAllHypercubes();
                // Declared outside the lambda so the second phase can read the names that the
                // first, invoked phase collects.
                List<string> Addsheets = new List<string>();
                GenerateFixedFormat gmFix = new GenerateFixedFormat();
                // First phase: everything that reads the tree, the prompt to the user, and the
                // reconciliation of existing sheets runs inside this delegate.
                this.Invoke(new System.Action(() =>
                {
                    try
                    {
                        ProgressForm pf = ProgressForm.ActiveInstance();
                        pf.SetActionName("Adding Fixed Sheets", true);
                        pf.ReportProgress(5, 10, 30);
                        gmFix.CopyPasteWorksheet(false);
                        Startup.IssAppRun = true;
                        CommonData.LoadOptimizedSettings();
                        CommonData._WORKBOOK.ActionsPane.Visible = false;
                        CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = false;

                        // The workbook must be unprotected before sheets are deleted or hidden
                        // below.
                        CommonData._WORKBOOK.Unprotect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode));

                        #region Remove Sheets with Prev Taxonomy Version
                        // When a previous taxonomy version is recorded and differs from the
                        // current one, every sheet with a SheetID is deleted, except fixed sheets
                        // and sheets whose Visible value is 0 (xlSheetHidden). Very hidden sheets
                        // are deleted as well.
                        if (!string.IsNullOrEmpty(CommonData._PrevTaxonomyVersion))
                        {
                            if (CommonData._PrevTaxonomyVersion != CommonData._CurrTaxonomyVersion)
                            {
                                foreach (Microsoft.Office.Interop.Excel.Worksheet workSheet in CommonData._WORKBOOK.Sheets)
                                {
                                    SheetDetails sheetDetails = new SheetDetails(workSheet.Name);
                                    if (sheetDetails.SheetID != null && sheetDetails.SheetID != string.Empty)
                                    {
                                        if (!((Int32)workSheet.Visible == 0 || CommonData.ListFixSheets.Contains(workSheet.Name)))
                                        {
                                            SheetEditorBL sheetEditor = new SheetEditorBL();
                                            sheetEditor.DeleteWorksheet(workSheet.Name);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                        Addsheets = new List<string>();
                        List<string> Removesheets = new List<string>();
                        // Runs only when no fixed sheets are recorded yet and the package is "AR".
                        // It generates the table linkbase sheets and writes the comma-joined
                        // fixed-sheet list into the cell that the FixedSheets setting names, as
                        // "Sheet!Cell".
                        if (CommonData.ListFixSheets.Count == 0)
                        {
                            if (CommonData._PackageName == "AR")
                            {
                                //fixedsheets
                                GenTableLinkbaseSheet genTableLinkbase = new GenTableLinkbaseSheet();
                                genTableLinkbase.GenerateTableLinkbaseSheets();
                                string[] fxSht = CommonData._APPCONFIG.FixedSheets.Split('!');
                                if (fxSht != null)
                                {
                                    Microsoft.Office.Interop.Excel.Range rng = ((Microsoft.Office.Interop.Excel.Worksheet)CommonData._WORKBOOK.Sheets[fxSht[0]]).Range[fxSht[1]];
                                    rng.Value2 = String.Join(",", CommonData.ListFixSheets.ToArray());
                                }
                            }
                        }

                        // For an imported instance, checked nodes become full-view candidates and
                        // unchecked nodes become deletion candidates. The prior-year helper may
                        // change the candidate list through ref, and the result is stored in
                        // EditXbrlData.MinSheetsToFull for the second phase.
                        if (CommonData.IsImportInstance)
                        {
                            List<TableXmlSheet> ToBeDelSheets = new List<TableXmlSheet>();
                            List<TableXmlSheet> MinimmumTagSheetNeedsFullView = new List<TableXmlSheet>();
                            foreach (TreeNode node in this.treeViewSheets.Nodes)
                            {
                                foreach (TreeNode child in node.Nodes)
                                {
                                    TableXmlSheet tagFound = this.shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(child.Text));
                                    if (!child.Checked)
                                    {
                                        ToBeDelSheets.Add(tagFound);
                                    }
                                    else
                                    {
                                        MinimmumTagSheetNeedsFullView.Add(tagFound);
                                    }
                                }
                            }
                            TaxonomyLoader.InstanceData instanceData = EditXbrlData.InsData;

                            GroupDate GpDate = new GroupDate();
                            GpDate.CurrentStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
                            GpDate.CurrentEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
                            GpDate.PreviousStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
                            GpDate.PreviousEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
                            PriorYearDataHelper pydhelper = new PriorYearDataHelper();
                            // Adjusts the loaded instance data in place using the four global
                            // period dates and the stored old date.
                            pydhelper.InstanceModifyByStartup(ref instanceData, false, EditXbrlData.oldDate, GpDate);
                            bool check = ImportExtensionPresentation.IsPresentationLoaded();

                            // The candidates are filtered against the instance by one of two
                            // helper methods, chosen by whether an extension presentation is
                            // loaded.
                            if (!check)
                            {
                                ToBeDelSheets = pydhelper.GetPossibleSheets(ref MinimmumTagSheetNeedsFullView, ToBeDelSheets, instanceData);
                            }
                            else
                            {
                                ToBeDelSheets = pydhelper.GetPossibleSheetsFromPresentation(ref MinimmumTagSheetNeedsFullView, ToBeDelSheets, instanceData);
                            }

                            EditXbrlData.MinSheetsToFull = MinimmumTagSheetNeedsFullView;
                        }
                        // Both lists start as the sheet names of every checked node. Removesheets
                        // grows below to become the full selection, and Addsheets is later cut
                        // down to the sheets that do not exist yet.
                        foreach (TreeNode node in this.treeViewSheets.Nodes)
                        {
                            foreach (TreeNode child in node.Nodes)
                            {
                                if (child.Checked)
                                {
                                    TableXmlSheet shtTag = this.shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(child.Text));
                                    if (shtTag != null)
                                    {
                                        Addsheets.Add(shtTag.SheetName);
                                        Removesheets.Add(shtTag.SheetName);
                                    }
                                }
                            }
                        }
                        // Each fixed sheet that has a table entry and is not marked for deletion
                        // follows its tree node. If the node is checked, the sheet is made
                        // visible, reformatted and retitled. If not, a visible sheet is cleared
                        // and made very hidden.
                        if (CommonData.ListFixSheets != null && CommonData.ListFixSheets.Count > 0)
                        {
                            GenerateFormat gf = new GenerateFormat();
                            SheetEditorBL editor = new SheetEditorBL();
                            List<string> ShtUntagged = null;
                            ShtUntagged = showHide.GetSheetsToDelete();
                            Microsoft.Office.Interop.Excel.Worksheet sheet;
                            pf.SetActionName("Formatting Fixed Sheets", true);
                            pf.ReportProgress(10, 20, 30);
                            foreach (string sheetnm in CommonData.ListFixSheets)
                            {
                                // Getting the table sheet from the fix sheet name
                                TableXmlSheet shtX = shtTypLst.Find(p => p.SheetName == sheetnm);

                                if (shtX != null && !ShtUntagged.Contains(sheetnm))
                                {
                                    bool chkd = false;
                                    foreach (TreeNode node in this.treeViewSheets.Nodes)
                                    {
                                        foreach (TreeNode child in node.Nodes)
                                        {
                                            // In "ms" the node is matched by ArLabel and the loop
                                            // does not break, so the last matching node decides.
                                            // In other languages the node is matched by LngLbl.Get
                                            // of the title, and the break stops at the first match
                                            // in that group.
                                            if (CommonData._ToolLanguage == "ms")
                                            {
                                                if (CommonData._LABELDESC != null && CommonData._LABELDESC.Count > 0)
                                                {
                                                    LabelDescripttion lbl = CommonData._LABELDESC.Find(p => p.EngLabel == shtX.SheetTitle);
                                                    if (lbl != null && lbl.ArLabel == child.Text)
                                                    {
                                                        chkd = child.Checked;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (child.Text == LngLbl.Get(shtX.SheetTitle, CommonData._ToolLanguage))
                                                {
                                                    chkd = child.Checked;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    sheet = CommonData._WORKBOOK.Sheets[sheetnm] as Microsoft.Office.Interop.Excel.Worksheet;
                                    if (chkd)
                                    {
                                        // Set the visibility of the fixed Sheets True.
                                        sheet.Visible = XlSheetVisibility.xlSheetVisible;
                                        string temp = string.Empty;
                                        if (string.IsNullOrEmpty(temp))
                                        {
                                            Startup.UnlockAllSheets(sheetnm);
                                            gmFix.FormatSheetAfterCopy(sheet);
                                            gf.InsertSheetTitle(sheet, shtX.SheetTitle);
                                            Startup.LockAllSheets(sheetnm);
                                        }
                                    }
                                    else
                                    {
                                        // Only a visible unchecked fixed sheet is cleared and very
                                        // hidden. One that is already hidden is left alone.
                                        if (sheet.Visible == XlSheetVisibility.xlSheetVisible || chkd)
                                        {
                                            ActionToolMenu act = new ActionToolMenu();
                                            act.ClearSheetData(false, sheet);
                                            sheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
                                        }
                                    }
                                    // Fixed sheets count as selected, so the removal scan below
                                    // never offers them for deletion.
                                    if (!Removesheets.Contains(sheetnm))
                                    {
                                        Removesheets.Add(sheetnm);
                                    }
                                }
                            }
                            CommonData.GcCollect();
                        }

                        // Removing obsolete sheets not taken by the current selection.
                        if (Removesheets.Count != 0)
                        {
                            List<string> toBeRemovedSheets = new List<string>();
                            string checkString = string.Empty;
                            List<string> NewTagSheet = new List<string>();
                            foreach (Worksheet wsht in CommonData._WORKBOOK.Sheets)
                            {
                                SheetDetails wshtDetails = new SheetDetails(wsht.Name);
                                if (wshtDetails.SheetID == null || wshtDetails.SheetID == string.Empty)
                                {
                                    continue;
                                }

                                TableXmlSheet shtXml = shtTypLst.Find(p => p.SheetName == wsht.Name);

                                if (shtXml == null)
                                {
                                    NewTagSheet.Add(wsht.Name);
                                    continue;
                                }

                                if (!Removesheets.Contains(wsht.Name) && wsht.Visible == XlSheetVisibility.xlSheetVisible)
                                {
                                    foreach (TreeNode node in this.treeViewSheets.Nodes)
                                    {
                                        foreach (TreeNode child in node.Nodes)
                                        {
                                            string sheetTtl = shtXml.SheetTitle;

                                            // Builds the same display text that LoadTree gives the
                                            // node, so it can be compared with child.Text.
                                            if (CommonData._ToolLanguage == "ms")
                                            {
                                                if (CommonData._LABELDESC != null && CommonData._LABELDESC.Count > 0)
                                                {
                                                    LabelDescripttion lbl = CommonData._LABELDESC.Find(p => p.EngLabel == shtXml.SheetTitle);
                                                    if (lbl != null)
                                                    {
                                                        sheetTtl = lbl.ArLabel;
                                                    }
                                                }
                                            }

                                            if (!child.Checked && sheetTtl == child.Text)
                                            {
                                                if (Convert.ToString(child.Tag) == UncheckedTag)
                                                {
                                                    NewTagSheet.Add(shtXml.SheetName);
                                                }
                                                else
                                                {
                                                    // Keeps the text after the first "]". Example: "[A]
                                                    // Cash" gives " Cash", and checkString grows by "
                                                    // Cash , ". With no "]", IndexOf returns -1, so the
                                                    // whole title is kept.
                                                    string x = sheetTtl.Substring(sheetTtl.IndexOf("]") + 1);
                                                    checkString = checkString + x + " , ";
                                                    toBeRemovedSheets.Add(shtXml.SheetName);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (Removesheets.Contains(wsht.Name))
                                {
                                    // This sheet is already in the workbook, so only the sheets
                                    // that remain in Addsheets are generated later.
                                    Addsheets.Remove(wsht.Name);
                                }
                            }

                            // These sheets are removed without asking. A fixed sheet is made very
                            // hidden instead of being deleted.
                            if (NewTagSheet.Count != 0)
                            {
                                SheetEditorBL editor = new SheetEditorBL();
                                foreach (string sht in NewTagSheet)
                                {
                                    if (CommonData.ListFixSheets != null)
                                    {
                                        if (CommonData.ListFixSheets.Contains(sht))
                                        {
                                            CommonData._WORKBOOK.Sheets[sht].Visible = XlSheetVisibility.xlSheetVeryHidden;
                                            continue;
                                        }
                                    }
                                    editor.DeleteWorksheet(sht);
                                }
                            }

                            if (toBeRemovedSheets.Count != 0)
                            {
                                // Asks once about all queued sheets together, listing their
                                // titles. Yes deletes them, or very-hides the fixed ones. Any
                                // other answer re-checks their nodes instead.
                                DialogResult answer =  MsgBox.Show(MessageResource.BP02_01_EM29, MessageBoxIcon.Question , checkString.TrimStart(','));
                                if (answer == DialogResult.Yes)
                                {
                                    SheetEditorBL editor = new SheetEditorBL();
                                    foreach (string sht in toBeRemovedSheets)
                                    {
                                        if (CommonData.ListFixSheets != null)
                                        {
                                            if (CommonData.ListFixSheets.Contains(sht))
                                            {
                                                CommonData._WORKBOOK.Sheets[sht].Visible = XlSheetVisibility.xlSheetVeryHidden;
                                                continue;
                                            }
                                        }
                                        editor.DeleteWorksheet(sht);
                                    }
                                }
                                else
                                {
                                    // The guard stops each re-check from starting the handler.
                                    // Only the group whose text is exactly "Notes" is searched,
                                    // matched by the title of the sheet's extended link.
                                    isAfterCheck = true;
                                    foreach (string sht in toBeRemovedSheets)
                                    {
                                        string minTagExtLnk = new SheetDetails(sht).ExtendedLink;
                                        string preLbl = txm.GetExtendedLinkByPresRoleUri(minTagExtLnk).Title;
                                        foreach (TreeNode tNode in this.treeViewSheets.Nodes)
                                        {
                                            if (tNode.Text == "Notes")
                                            {
                                                foreach (TreeNode child in tNode.Nodes)
                                                {
                                                    if (child.Text == preLbl)
                                                    {
                                                        child.Checked = true;
                                                        child.BackColor = System.Drawing.Color.LightCyan;
                                                    }
                                                }
                                            }
                                        }

                                    }
                                    isAfterCheck = false;
                                }
                            }
                            // Passes the full selection, checked plus fixed sheets, to
                            // GenerateTemplate. It then refreshes the buttons, since nodes may
                            // have been re-checked.
                            GenerateTemplate.selsheet = Removesheets;
                            AllNotesNodeChecked();
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.WriteLog(ex);
                        throw ex;
                    }
                }));

                // Removes full-view entries whose sheet is not being added. The i-- keeps the
                // index on the element that moved into the removed slot. Example: [A,B,C] with
                // only B in Addsheets removes A, keeps B, then removes C.
                if (EditXbrlData.MinSheetsToFull != null && EditXbrlData.MinSheetsToFull.Count > 0)
                {
                    for (int i = 0; i < EditXbrlData.MinSheetsToFull.Count; i++)
                    {
                        if (!Addsheets.Contains(EditXbrlData.MinSheetsToFull[i].SheetName))
                        {
                            EditXbrlData.MinSheetsToFull.RemoveAt(i);
                            i--;
                        }
                    }
                }

                // Ask which full view sheets of the edited instance are to be kept
                if (EditXbrlData.InstancePath && !EditXbrlData.EditDataTxChange && !EditXbrlData.EditDataStChange)
                {
                    List<GridCheck> gridChecks = new List<GridCheck>();
                    TaxonomyLoader.TaxonomyManaging taxonomy = new TaxonomyLoader.TaxonomyManaging();
                    foreach (Worksheet workSheet in CommonData._WORKBOOK.Sheets)
                    {
                        if (workSheet.Visible != XlSheetVisibility.xlSheetVisible)
                        {
                            continue;
                        }
                        SheetDetails details = new SheetDetails(workSheet.Name);
                        if (details == null)
                        {
                            continue;
                        }
                        if (details.MinimumTagStatus == "FullView")
                        {
                            if (details.ExtendedLink == null)
                            {
                                continue;
                            }
                            bool addSheet = true;
                            TaxonomyLoader.TaxonomyManaging.ExtendedLink extLink = taxonomy.GetExtendedLinkByPresRoleUri(details.ExtendedLink);
                            if (extLink == null)
                            {
                                continue;
                            }
                            string title = extLink.Title;
                            if (EditXbrlData.MinSheetsToFull != null)
                            {
                                foreach (TableXmlSheet minSheet in EditXbrlData.MinSheetsToFull)
                                {
                                    if (minSheet.SheetName == title)
                                    {
                                        addSheet = false;
                                        break;
                                    }
                                }
                            }
                            if (addSheet)
                            {
                                GridCheck grid = new GridCheck();
                                grid.id = 0;
                                grid.shtx = null;
                                // Keeps the text after the first "]" of the title, so the title
                                // must contain "]". Without one, indexing [1] throws, and the
                                // outer catch reports the error.
                                grid.SheetName = title.Split(']')[1].Trim();
                                grid.Check = false;
                                gridChecks.Add(grid);
                            }
                        }
                    }

                    // The dialog opens if either list has entries. A MinSheetsToFull that was null
                    // stays null afterwards, and otherwise the dialog's OutputList replaces it.
                    if ((EditXbrlData.MinSheetsToFull != null && EditXbrlData.MinSheetsToFull.Count > 0) || gridChecks.Count > 0)
                    {
                        bool noMinSheets = EditXbrlData.MinSheetsToFull == null;
                        InstanceFullViewSheet fullViewForm = new InstanceFullViewSheet(EditXbrlData.MinSheetsToFull, gridChecks);
                        fullViewForm.ShowDialog();
                        if (noMinSheets)
                        {
                            EditXbrlData.MinSheetsToFull = null;
                        }
                        else
                        {
                            EditXbrlData.MinSheetsToFull = fullViewForm.OutputList;
                        }
                    }
                }

                // Only sheets not yet in the workbook are generated. Each gets true, or false when
                // it is listed in MinSheetsToFull. Example: Addsheets [S1,S2] with S2 listed gives
                // {S1:true, S2:false}. Dictionary.Add throws if a name appears twice.
                GenerateTemplate genTemplate = new GenerateTemplate();
                if (Addsheets.Count != 0)
                {
                    Dictionary<string, bool> sheetViews = new Dictionary<string, bool>();
                    foreach (string shtnam in Addsheets)
                    {
                        if (EditXbrlData.MinSheetsToFull != null && EditXbrlData.MinSheetsToFull.Count > 0)
                        {
                            if (EditXbrlData.MinSheetsToFull.Find(p => p.SheetName == shtnam) != null)
                            {
                                sheetViews.Add(shtnam, false);
                            }
                            else
                            {
                                sheetViews.Add(shtnam, true);
                            }
                        }
                        else
                        {
                            sheetViews.Add(shtnam, true);
                        }
                    }
                    genTemplate.GenerateSelectedTemplate(Addsheets, sheetViews, false);
                }
                // The edit-instance state is cleared once it has been used.
                EditXbrlData.MinSheetsToFull = null;
                EditXbrlData.InstancePath = false;
                EditXbrlData.oldDate = null;

                ProgressForm progress = ProgressForm.ActiveInstance();
                progress.SetActionName("Creating Content Page", true);
                progress.ReportProgress(75, 80, 10);
                // The workbook is unprotected again after template generation, before the
                // navigator sheet is reloaded and the sheets are adjusted below.
                CommonData._WORKBOOK.Unprotect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode));
                Startup startup = new Startup();
                startup.ReloadNavigatorSheet();
                int sheetCount = Addsheets.Count;
                SelectSheetCtrlHelper helper = new SelectSheetCtrlHelper();
                // Set to the number of sheets being added.
                helper.apprxTime = sheetCount;
                // Compares the stored first-year IPO state with the current flag as lower-case
                // strings. The helper runs only when a state is stored and it differs.
                if (CommonData._IsPrevIPOState != string.Empty)
                {
                    if (CommonData._IsPrevIPOState.ToLower() != CommonData._IsFirstyrIPO.ToString().ToLower())
                    {
                        helper.HandleFirstYearIPO();
                    }
                }
                Startup.UnlockAllSheets(string.Empty);
                // Restated content is applied to the whole workbook (null) when the restated flag
                // changed, otherwise only to newly added sheets. The company step below follows
                // the same pattern for the nature of report, compared without regard to case.
                if (CommonData._Restated != CommonData._PrevRestated)
                {
                    helper.AddRemoveRestated(null);
                }
                else if (Addsheets.Count != 0)
                {
                    helper.AddRemoveRestated(Addsheets);
                }
                Startup.UnlockAllSheets(string.Empty);
                if (CommonData._PrevNatureofReport.ToUpper() != CommonData._NatureofReport.ToUpper())
                {
                    helper.AddRemoveCompany(false, null);
                }
                else if (Addsheets.Count != 0)
                {
                    helper.AddRemoveCompany(false, Addsheets);
                }
                progress.ReportProgress(88, 90, sheetCount);

                // Rewrite the date formulas when the reporting periods changed
                bool datesChanged = false;
                string currentYear = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy") + "-" + GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");
                string previousYear = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy") + "-" + GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");
                if (!string.IsNullOrEmpty(CommonData._CurrentYear) && currentYear != CommonData._CurrentYear)
                {
                    datesChanged = true;
                }
                if (!string.IsNullOrEmpty(CommonData._PreviousYear) && previousYear != CommonData._PreviousYear)
                {
                    datesChanged = true;
                }
                if (datesChanged)
                {
                    Startup.UnlockAllSheets(string.Empty);
                    GenerateFormat format = new GenerateFormat();
                    format.WriteCombimeDateformulaToAllsheets();
                }
                // All sheets are locked again before the scoping step applies show and hide to
                // rows and columns.
                Startup.LockAllSheets(string.Empty);
                ScopingShowHide scoping = new ScopingShowHide();
                scoping.SetAllShowHideSheetRowColumns(string.Empty);

                // A language change relabels the whole workbook. With no change, only added sheets
                // are relabelled, and only for a language other than "en". With no previous
                // language recorded, any language other than "en" relabels everything.
                if (!string.IsNullOrEmpty(CommonData._PrevToolLanguage))
                {
                    if (CommonData._PrevToolLanguage.ToUpper() != CommonData._ToolLanguage.ToUpper())
                    {
                        helper.ChangeLabelsForLanguage(CommonData._ToolLanguage, false, null);
                    }
                    else if (Addsheets.Count != 0 && CommonData._ToolLanguage != "en")
                    {
                        helper.ChangeLabelsForLanguage(CommonData._ToolLanguage, false, Addsheets);
                    }
                }
                else if (CommonData._ToolLanguage != "en")
                {
                    helper.ChangeLabelsForLanguage(CommonData._ToolLanguage, false, null);
                }

                // Second phase, run on the control's thread. callFrmGenSht is true only while the
                // XbrlToolBox command runs, so a LoadTree run during it keeps the iFile sheets
                // checked. Exceptions in this block are ignored.
                this.Invoke(new System.Action(() =>
                {
                    try
                    {
                        callFrmGenSht = true;
                        StandardToolBox toolBox = StandardToolBox.GetStandardToolbox();
                        toolBox.ExecuteCommand("XbrlToolBox");
                        callFrmGenSht = false;
                        CommonData._WORKBOOK.LoadEvents();
                        Startup.IssAppRun = false;
                        LoadNewPresentation();
                    }
                    catch
                    {
                    }
                }));

                // Clear the prior period dates for a first year IPO
                if (CommonData._IsFirstyrIPO)
                {
                    string[] dateCells = new string[]
                    {
                        CommonData._APPCONFIG.PreviousStartDate,
                        CommonData._APPCONFIG.PreviousEndDate,
                        CommonData._APPCONFIG.PrevToPrevEndDate,
                        CommonData._APPCONFIG.PrevToPrevStartDate
                    };
                    foreach (string dateCell in dateCells)
                    {
                        string[] cellRef = dateCell.Split('!');
                        if (cellRef != null)
                        {
                            Microsoft.Office.Interop.Excel.Range dateRange = (CommonData._WORKBOOK.Sheets[cellRef[0]] as Microsoft.Office.Interop.Excel.Worksheet).Range[cellRef[1]];
                            dateRange.Value2 = null;
                        }
                    }
                }

                // Cash-and-cash-equivalent formulas are set only on sheets named exactly
                // "SOCF-Direct" or "SOCF-Indirect".
                CommonData.SetCustomFormula();
                foreach (Worksheet cashSheet in CommonData._WORKBOOK.Sheets)
                {
                    if (cashSheet.Name == "SOCF-Direct" || cashSheet.Name == "SOCF-Indirect")
                    {
                        CommonData.SetCustomFormulaForCashAndCashEqui(cashSheet);
                    }
                }
                CMSExcelFormula.SetCustomExcelFormula();
                DateCustomization.ResetCustomizedDateCell();
                notall.ApplyNotAllToSheets();
                // A visible Introduction sheet is hidden after unprotecting. A missing sheet or
                // any other error is ignored, so the Content Page is still selected.
                try
                {
                    Worksheet introSheet = CommonData._WORKBOOK.Sheets["Introduction"] as Worksheet;
                    if (introSheet.Visible == XlSheetVisibility.xlSheetVisible)
                    {
                        startup.UnProtect();
                        introSheet.Visible = XlSheetVisibility.xlSheetHidden;
                    }
                }
                catch
                {
                }
                (CommonData._WORKBOOK.Worksheets["Content Page"] as Worksheet).Select();
                CommonData.ApplyLoadRestoreSettings = true;
            }
            catch (Exception ex)
            {
                // Errors from either phase end up here. They are logged and shown with the full
                // exception text, and the method returns normally.
                ApplicationLog.WriteLog(ex);
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02 + "Error in Generating Sheets" + Environment.NewLine + ex.ToString(), ex);
            }
        }
        #endregion

        #region Standard FX Functions
        /// <summary>
        /// Loads the presentation links of the generated sheets into the taxonomy viewer.
        /// </summary>
        public static void LoadNewPresentation()
        {


            // Collects the extended link of every iFile sheet, skipping sheets in
            // _LOCKEDSHEETNAMES. That set is checked with the upper-cased sheet name, so it must
            // hold upper-case names.
            List<string> presentationDef = new List<string>();
            SheetEditorBL sblHelper = new SheetEditorBL();

            // Excel's Sheets collection is 1-based, hence the loop runs from 1 to Count.
            for (int i = 1; i <= CommonData._WORKBOOK.Sheets.Count; i++)
            {
                Worksheet ws = (Worksheet)CommonData._WORKBOOK.Sheets[i];
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) continue;
                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                {
                    continue;
                }
                SheetDetails details = sblHelper.GetSheetDetails(ws.Name, true, true);

                if (!string.IsNullOrEmpty(details.ExtendedLink))
                    presentationDef.Add(details.ExtendedLink);
            }

            TaxonomyLoader.TaxonomyManaging x_txm = new TaxonomyLoader.TaxonomyManaging();
            // Starts from all presentation extended links in the taxonomy and keeps only those
            // whose RoleUri was collected above. The i-- keeps the index right after each
            // RemoveAt.
            List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> x_extendedLinks = x_txm.GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");
            for (int i = 0; i < x_extendedLinks.Count; i++)
            {
                TaxonomyLoader.TaxonomyManaging.ExtendedLink x_extLink = x_extendedLinks[i];
                if (!presentationDef.Contains(x_extLink.RoleUri))
                {
                    x_extendedLinks.RemoveAt(i);
                    i--;
                }
            }


            // The taxonomy search control that the task pane shows.
            TaxonomySearchUserControl ctrl = TaxonomyViewerForm.GetTaxonomyViewerUC();
            // The filtered links are passed to the control that the taxonomy viewer form returns.
            ctrl.LoadNewPresentation(x_extendedLinks);
        }
        #endregion

        /// <summary>
        /// Opens the switch view dialog for the sheets with minimum tagging.
        /// </summary>
        private void btnSwitchView_Click(object sender, EventArgs e)
        {
            // Captured before the dialog, so the finally block can select the sheet that was
            // active when the button was clicked.
            Worksheet CurrSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;

            try
            {
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.LoadOptimizedSettings();
                CommonData.ApplyLoadRestoreSettings = false;
                List<TableXmlSheet> shtTypLstFull = new List<TableXmlSheet>();
                List<TableXmlSheet> shtTypLstAll = new List<TableXmlSheet>();
                List<TableXmlSheet> shtTypLstDel = new List<TableXmlSheet>();
                // Only grey nodes are looked at. A sheet whose MinimumTagStatus is "MinView" goes
                // into the Del list and a "FullView" sheet into the Full list, and both also go
                // into All. Any other status is skipped.
                foreach (TreeNode node in this.treeViewSheets.Nodes)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (child.BackColor == Color.LightGray)
                        {
                            TableXmlSheet shtEntry = shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(child.Text));
                            if (shtEntry != null)
                            {
                                SheetDetails details = new SheetDetails(shtEntry.SheetName);
                                if (details != null)
                                {
                                    if (details.MinimumTagStatus != "None")
                                    {
                                        if (details.MinimumTagStatus == "MinView")
                                        {
                                            shtTypLstDel.Add(shtEntry);
                                            shtTypLstAll.Add(shtEntry);
                                        }
                                        else if (details.MinimumTagStatus == "FullView")
                                        {
                                            shtTypLstFull.Add(shtEntry);
                                            shtTypLstAll.Add(shtEntry);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The dialog gets all three lists. Any exception here is ignored, and the finally
                // block still restores the selection and the settings.
                SwitchViewOption frm = new SwitchViewOption(shtTypLstAll, shtTypLstDel, shtTypLstFull);

                frm.ShowDialog();
            }
            catch
            {

            }
            finally
            {
                try
                {
                    if (CurrSheet != null)
                    {
                        (CommonData._WORKBOOK.Worksheets[CurrSheet.Name] as Worksheet).Select();
                    }
                }
                catch
                { }
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.RestoreSettings();
            }
        }
        /// <summary>
        /// Checks whether there are Sheets for quick switch view or not.
        /// </summary>
        public bool isFullViewCheck()
        {
            // Uses the same grey-node classification as btnSwitchView_Click. It returns false on
            // error or when nothing needs switching, and the settings are restored in finally.
            Worksheet CurrSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            bool label1Vis = false;
            try
            {
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.LoadOptimizedSettings();
                CommonData.ApplyLoadRestoreSettings = false;
                List<TableXmlSheet> shtTypLstDel = new List<TableXmlSheet>();
                List<TableXmlSheet> shtTypLstFull = new List<TableXmlSheet>();
                List<TableXmlSheet> shtTypLstAll = new List<TableXmlSheet>();
                #region
                foreach (TreeNode node in this.treeViewSheets.Nodes)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        if (child.BackColor == Color.LightGray)
                        {
                            TableXmlSheet shtEntry = shtTypLst.Find(p => p.SheetTitle == LngLbl.GetExtendedLinkTittle(child.Text));
                            if (shtEntry != null)
                            {
                                SheetDetails details = new SheetDetails(shtEntry.SheetName);
                                if (details != null)
                                {
                                    if (details.MinimumTagStatus != "None")
                                    {
                                        if (details.MinimumTagStatus == "MinView")
                                        {
                                            shtTypLstDel.Add(shtEntry);
                                            shtTypLstAll.Add(shtEntry);
                                        }
                                        else if (details.MinimumTagStatus == "FullView")
                                        {
                                            shtTypLstFull.Add(shtEntry);
                                            shtTypLstAll.Add(shtEntry);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                // False when no sheet is in MinView and every classified sheet is FullView,
                // including the case of none at all. Examples: Del 0, Full 3, All 3 gives false.
                // Del 1, Full 2, All 3 gives true.
                if (!(shtTypLstDel.Count == 0 && shtTypLstFull.Count == shtTypLstAll.Count))
                {
                    label1Vis = true;
                }
            }
            catch
            {

            }
            finally
            {
                CommonData.ApplyLoadRestoreSettings = true;
                CommonData.RestoreSettings();
            }
            return label1Vis;
        }
    }
}
