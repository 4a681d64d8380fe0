/*
 * Hosts the tool panel inside the Excel workbook's actions pane: a row of buttons at the bottom
 * and a content panel (PanelContainer) above it. Each button's Tag is a command string, and a
 * click passes it to ExecuteCommand. ExecuteCommand first tears down the view that is currently
 * shown, which it identifies by PanelContainer.Tag. It then resets the task pane width, and either
 * swaps a new child into PanelContainer or runs an action through ActionToolMenu. Finally it
 * refreshes which buttons are visible. GetStandardToolbox finds or creates the single instance in
 * the actions pane, and timerInterval_Tick autosaves the workbook under certain conditions.
 */
using iFile.iFileCore.UI.UserControls;
using System;
using System.Windows.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;

namespace iFile.iFileCustom.UI.UserControls
{
    /// <summary>
    /// UserContol to show the Button control required to instantiate new 
    /// ToolBox specific to the tool
    /// </summary>
    public partial class StandardToolBox : UserControl
    {
        /// <summary>
        /// Widths applied to the Excel "Task Pane" command bar. ExecuteCommand always sets
        /// TaskPaneWidth first, and some commands then override it. For example, "Help" sets 400,
        /// and a later "XbrlToolBox" sets the width back to 350.
        /// </summary>
        public static int TaskPaneWidth = 350;
        public static int TaskPaneValidtorWidth = 500;
        public static int TaskPaneHelpWidth = 400;
        public static int TaskPaneFnPrevWidth = 400;
        public static int TaskPaneSrcDocWidth = 400;

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor to initialize StandardToolbox with default setting
        /// </summary>
        public StandardToolBox()
        {
            // InitializeComponent must run first: SourceDocumentAnnexture uses btnSrcDoc,
            // btnValidate and toolTip1, which are only created here.
            InitializeComponent();
            iFileCustom.UI.Forms.BaseForm.IntializeValuesCommon(this);
            SourceDocumentAnnexture();
        }

        /// <summary>
        /// Constructor to initialize StandardToolbox model according to parameter
        /// passed
        /// </summary>
        /// <param name="toolBx">Parameter to determine which ToolBox is to be 
        /// instantiated</param>
        public StandardToolBox(string toolBx)
        {
            InitializeComponent();
            iFileCustom.UI.Forms.BaseForm.IntializeValuesCommon(this);
            SourceDocumentAnnexture();
            // Runs after the full setup so that the buttons and PanelContainer already exist; the
            // bool result is ignored.
            this.ExecuteCommand(toolBx);
        }

        /// <summary>
        /// In annexture projects this hides the Source Document button and retags btnValidate as
        /// "ButtonAnnexture". Its click then reaches the ValidateTXT case instead of
        /// ValidateInstance. RemoveAll drops the tooltips of every button, so only btnValidate gets
        /// a tooltip again.
        /// </summary>
        private void SourceDocumentAnnexture()
        {
            if (CommonData._PROJECTCONFIG.IsAnnexture)
            {
                btnSrcDoc.Visible = false;
                btnValidate.Text = "Generate txt";
                btnValidate.Tag = "ButtonAnnexture";
                toolTip1.RemoveAll();
                string _strToolTip = "To save excel statements in TXT format";
                toolTip1.SetToolTip(this.btnValidate, _strToolTip);
            }
        }
        

		#endregion

		#region EVENTS
		/// <summary>
		/// Event handler on Button Click for Tool Button to Exec the command.
		/// </summary>
		private void ToolButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The sender is one of the three designer buttons, all wired to this handler. A
                // null sender or a null Tag throws here and is handled by the catch below.
                Button btn = sender as Button;
                ExecuteCommand(btn.Tag.ToString());
                this.hidden.Focus();
            }
            catch (Exception exception)
            {
                ApplicationLog.WriteLog(exception);
                MsgBox.Show(MessageResource.GEN_02, exception);
            }
			// This sits outside the try, so the help window is hidden after both successful and
			// failed commands.
			CommonUtil.HideFrmHelpWindow();
		}
        #endregion

        #region FUNCTIONS

        /// <summary>
        /// Activates the functionality named by the command in the ToolBox container
        /// and adjusts the task pane width and the visibility of the buttons.
        /// </summary>
        /// <param name="Command">Context parameter to the functionality to be activated on the 
        /// ToolBox container</param>
        public bool ExecuteCommand(string Command)
        {
            // flag becomes true only for a confirmed "SwitchValidationUserControl" command. Every
            // other command returns false, even when it succeeds.
            bool flag = false;

            var confirmSwitchValidation = false;
            if (Command == "SwitchValidationUserControl")
            {
                // If the user declines, the method returns before any teardown, so the current
                // view, its Tag and the pane width stay untouched.
                confirmSwitchValidation = SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow();
                if (!confirmSwitchValidation)
                {
                    return confirmSwitchValidation;

                }
                else
                {
                    flag = true;
                }
            }
            try
            {
                // Teardown of the previous view runs for every command that gets this far,
                // including action commands that leave the panel content in place. If notes
                // preview was shown, the text of its control is saved first.
                if (PanelContainer.Tag != null && PanelContainer.Tag.ToString() == "NotesPreview")
                {
                    if (PanelContainer.Controls.Count > 0)
                    {

                        NotesPreview notesPreview = PanelContainer.Controls[0] as NotesPreview;
                        if (notesPreview != null)
                        {                            
                                notesPreview.SaveText();                            
                        }
                    }
                }
                // DeregisterEvent is called on the NotesPreview singleton whatever the current
                // view is. The empty catch keeps a teardown failure from blocking the switch.
                NotesPreview.GetNotePreview().DeregisterEvent();
            }
            catch { }
            try
            {
                // Help events are only deregistered when Help was the view recorded in the Tag.
                if (PanelContainer.Tag != null && PanelContainer.Tag.ToString() == "Help")
                {

                    FrmHelpWindow.GetInstance().DeregisterEvent();
                
                }
            }
            catch { }

            try
            {
                try
                {
                    // The width is reset before the dispatch so that a wider width from the
                    // previous view does not carry over. A failure here is only logged.
                    CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = TaskPaneWidth;
                }
                catch (Exception exception)
                {
                    ApplicationLog.WriteLog(exception);
                }
                // View cases record their name in PanelContainer.Tag, and the next call reads it
                // for teardown. "SwitchValidationUserControl", "UsefulLinks" and the action cases
                // leave the Tag unchanged, so the previous view's name remains. An unknown command
                // changes nothing here, but the teardown, width reset and button refresh still
                // run.
                switch (Command)
                {
                    case "SelectSheetCntrl":
                        PanelContainer.Tag = "SelectSheetCntrl";
                        ViewSheetSelector();
                        break;
                    case "NotesPreview":
                        PanelContainer.Tag = "NotesPreview";
                        ViewNotesPreview(false);
                        try
                        {
                            CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = TaskPaneFnPrevWidth;
                        }
                        catch (Exception exception)
                        {
                            ApplicationLog.WriteLog(exception);
                        }
                        break;
                    case "PreviewFootNotes":
                        PanelContainer.Tag = "NotesPreview";
                        ViewNotesPreview(true);
                        try
                        {
                            CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = TaskPaneFnPrevWidth;
                        }
                        catch (Exception exception)
                        {
                            ApplicationLog.WriteLog(exception);
                        }
                        break;
                    case "XbrlToolBox":
                        PanelContainer.Tag = "XbrlToolBox";
                        ViewXbrlToolBox();
                        break;
                    case "ElementList":
                        PanelContainer.Tag = "ElementList";
                        ViewElementList();
                        break;
                    case "Help":
                        PanelContainer.Tag = "Help";
                        ViewElementHelp();
                        try
                        {
                            CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = TaskPaneHelpWidth;
                        }
                        catch (Exception exception)
                        {
                            ApplicationLog.WriteLog(exception);
                        }
                        break;
                    case "TaxonomyViewer":
                        PanelContainer.Tag = "TaxonomyViewer";
                        ViewTaxonomyViewer();
                        break;
                    case "SwitchValidationUserControl":
                        ViewSwitchValidation();
                        break;
                    case "UsefulLinks":
						ViewUsefulLinksControl();
						break;
                    case "ButtonValidate":
                        ValidateInstance();
                        break;
                    case "ButtonAnnexture":
                        ValidateTXT();
                        break;
                    case "ButtonSearch":
                        Search();
                        break;
                    case "ButtonSourceDocument":
                        SourceDocument();
                        try
                        {
                            CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = TaskPaneSrcDocWidth;
                        }
                        catch (Exception exception)
                        {
                            ApplicationLog.WriteLog(exception);
                        }
                        break;
                    // Shows the same Toolbox control as "XbrlToolBox", but records a different
                    // Tag.
                    case "ButtonToolBox":
						PanelContainer.Tag = "ButtonToolBox";
						ViewXbrlToolBox();
						break;
					default:
						break;
				}

                // Every button in the bottom row is made visible again, then the Source Document
                // rule below is applied. If a view method throws, control jumps to the catch and
                // this refresh is skipped. Example: with package "AR" and Command "ButtonToolBox",
                // the tag "ButtonSourceDocument" differs from the command, so that button is
                // hidden. With Command "ButtonSourceDocument" it stays visible.
                foreach (var obj in TableLayoutPanelButtons.Controls)
                {
                    if (obj.GetType() == typeof(Button))
                    {
                        if (!((Button)obj).Visible)
                        {
                            ((Button)obj).Visible = true;
                        }

                        // Hide the Source Document button for these packages and for annexture projects
                        if ((((Button)obj).Tag == null || ((Button)obj).Tag.ToString() != Command) &&
                            (CommonData._PackageName == "EA" ||
                            CommonData._PackageName == "AR1965" ||
                            CommonData._PackageName == "AR" ||
                            CommonData._PROJECTCONFIG.IsAnnexture))
                        {
                            // Matches the Source Document button by the Tag string set in the
                            // designer.
                            if (((Button)obj).Tag == "ButtonSourceDocument")
                            {
                                ((Button)obj).Visible = false;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ApplicationLog.WriteLog(exception);
                MsgBox.Show(MessageResource.GEN_02, exception);
                // On failure the current flag is returned, so a confirmed switch that later fails
                // still returns true.
                return flag;
            }
			return flag;
		}


        /// <summary>
        /// Delegates to ActionToolMenu. ExecuteCommand then widens the pane to TaskPaneSrcDocWidth.
        /// </summary>
        private void SourceDocument()
        {
            var actMenu = new ActionToolMenu();
            actMenu.PerformAction("SourceDocument");
        }
        /// <summary>
        /// Opens the Taxonomy Viewer
        /// </summary>
        private void Search()
        {
            var actMenu = new ActionToolMenu();
            actMenu.PerformAction("TaxonmyViewer");
        }

        /// <summary>
        /// Runs the instance documrnt validation
        /// </summary>
        public static void ValidateInstance()
        {
            // The action runs only when the user answers Yes, and the help window singleton is
            // hidden afterwards. The method is static, so it can be called without a toolbox
            // instance.
            if (iFileCustom.Utility.MsgBox.Show("Do you want to generate XBRL instance document?", System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                {
                var actMenu = new ActionToolMenu();
                actMenu.PerformAction("ValidateInstance");
                iFileCustom.UI.Forms.FrmHelpWindow.GetInstance().Hide();
			}
        }
        /// <summary>
        /// Runs the TXT annexture validation
        /// </summary>
        public static void ValidateTXT()
        {
            // Same confirmation pattern as ValidateInstance, but it runs the "ValidateTXT" action.
            // It is reached through the "ButtonAnnexture" tag that SourceDocumentAnnexture
            // assigns.
            if (iFileCustom.Utility.MsgBox.Show("Do you want to generate  TXT document?", System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                {
                var actMenu = new ActionToolMenu();
                actMenu.PerformAction("ValidateTXT");
                iFileCustom.UI.Forms.FrmHelpWindow.GetInstance().Hide();
			}
        }
		private void ViewUsefulLinksControl()
		{
			// The panel is cleared first, so the new control is always at index 0.
			ClearToolBox();
			PanelContainer.Controls.Add(new UsefulLinks());
			PanelContainer.Controls[0].Dock = DockStyle.Fill;
			PanelContainer.Controls[0].BringToFront();
		}

		/// <summary>
		/// Show the form in TaskPane
		/// </summary>
		public void EditorFormAttach(Form frmEditor)
		{
			// TopLevel must be false before a Form can be added as a child control; WinForms
			// rejects adding a top-level control. The panel is not cleared, so the form is stacked
			// on top of the existing children. It is addressed by the last index and brought to
			// the front so that it covers them.
			frmEditor.TopLevel = false;
			PanelContainer.Controls.Add(frmEditor);
			PanelContainer.Controls[PanelContainer.Controls.Count - 1].Dock = DockStyle.Fill;
			PanelContainer.Controls[PanelContainer.Controls.Count - 1].BringToFront();
			frmEditor.Show();
		}
		/// <summary>
		/// Show the form in TaskPane
		/// </summary>
		public void ValidationWindowFormAttach(Form frmEditor)
		{
			// Same steps as EditorFormAttach: a non-top-level form is stacked over the current
			// panel content.
			frmEditor.TopLevel = false;
			PanelContainer.Controls.Add(frmEditor);
			PanelContainer.Controls[PanelContainer.Controls.Count - 1].Dock = DockStyle.Fill;
			PanelContainer.Controls[PanelContainer.Controls.Count - 1].BringToFront();
			frmEditor.Show();
		}

		public void ViewElementHelp()
        {
            FrmHelpWindow frmHelp = FrmHelpWindow.GetInstance();
            // When the help form is already visible, nothing changes here, though ExecuteCommand
            // has still set the Tag to "Help" and the width to TaskPaneHelpWidth.
            if (!FrmHelpWindow.IsControlVisibleToUser(frmHelp))
            {               
                // Show runs after TopLevel is set to false (Mono hides a shown form that stops being
                // top-level), and the details are loaded both before and after the form is placed in
                // the panel.
                frmHelp.LoadElementDetails();
                frmHelp.TopLevel = false;                
                frmHelp.Show();
                ClearToolBox();
                PanelContainer.Controls.Add(frmHelp);
                PanelContainer.Controls[0].Dock = DockStyle.Fill;
                frmHelp.LoadElementDetails();
                // The form's countLoad counter is reset after the second LoadElementDetails call.
                frmHelp.countLoad = 0;
            }                                                       
        }

        private void ViewElementList()
        {
            // Only clears the panel and adds nothing, so PanelContainer is left empty.
            ClearToolBox();
        }

        internal void ClearToolBox()
        {
            // ControlCollection.Clear removes children without disposing them, so singletons such
            // as NotesPreview and FrmHelpWindow can be added again later. It also removes the
            // designer's hidden button.
            if (PanelContainer != null && PanelContainer.Controls.Count > 0) 
            {
                PanelContainer.Controls.Clear();
            }
        }

        private void ViewXbrlToolBox()
        {
            ClearToolBox();
            PanelContainer.Controls.Add(new Toolbox());
            PanelContainer.Controls[0].Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Show the notes preview control for instant preview
        /// </summary>
        private void ViewNotesPreview(bool ForFootNote)
        {
            ClearToolBox();

            // Footnote mode stores TextBlockText on the toggle button's Tag, and text block mode
            // stores FootNoteText.
            if (ForFootNote)
            {
                NotesPreview.GetNotePreview().btnTextToggle.Tag = Constant.NotesPreview.TextBlockText;
            }
            else
            {
                NotesPreview.GetNotePreview().btnTextToggle.Tag = Constant.NotesPreview.FootNoteText;
            }
            // Pairs with the DeregisterEvent call in ExecuteCommand's teardown, which runs on the
            // next command.
            NotesPreview.GetNotePreview().RegisterEvent();
            PanelContainer.Controls.Add(NotesPreview.GetNotePreview());
            // The lookup is by name, so the NotesPreview control's Name must be "NotesPreview" or
            // this line throws.
            PanelContainer.Controls["NotesPreview"].Dock = DockStyle.Fill;
            
            //Function to load the NotesPreview with Note Information
            CommonData._WORKBOOK.App_SheetChange(CommonData._WORKBOOK.ActiveSheet);            
        }

        /// <summary>
        /// Show the Taxonomy Viewer Control for Element Search
        /// </summary>
        private void ViewTaxonomyViewer()
        {
            ClearToolBox();
            // The taxonomy search control comes from TaxonomyViewerForm and is then found again by
            // its own Name.
            TaxonomySearchUserControl taxSearchControl = TaxonomyViewerForm.GetTaxonomyViewerUC();
            PanelContainer.Controls.Add(taxSearchControl);
            PanelContainer.Controls[taxSearchControl.Name].Dock = DockStyle.Fill;
           
            //Function to load the TaxonomySearch with Relevant information
           CommonData._WORKBOOK.App_SheetChange(CommonData._WORKBOOK.ActiveSheet);   
        }

        private void ViewSwitchValidation()
        {
            ClearToolBox();
            if (SwitchValidationUserControl.FoundErrorOnContinue)
            {
                if (PanelContainer.Controls.Count > 1)
                {
                    for (int i = 0; i < PanelContainer.Controls.Count; i++)
                    {
                        if (PanelContainer.Controls[i].GetType() == typeof(SwitchValidationUserControl))
                        {
                            PanelContainer.Controls.RemoveAt(i);
                            // After a RemoveAt, i is stepped back so that the item shifted into
                            // this index is checked too.
                            i--;
                        }
                    }
                }
            }
            // A fresh SwitchValidationUserControl is created on every switch.
            PanelContainer.Controls.Add(new SwitchValidationUserControl());
            if (PanelContainer.Controls.Count > 1)
            {
                PanelContainer.Controls[PanelContainer.Controls.Count - 1].Dock = DockStyle.Fill;
                PanelContainer.Controls[PanelContainer.Controls.Count - 1].BringToFront();
            }
        }

        private void ViewSheetSelector()
        {
            ClearToolBox();
            PanelContainer.Controls.Add(new SelectSheetCntrl());
            PanelContainer.Controls[0].Dock = DockStyle.Fill;
            PanelContainer.Controls[0].BringToFront();
        }

        /// <summary>
        /// Function to get the existing Standard Toolbox or if not creates new one.
        /// </summary>
        /// <returns>Standard Toolbox control</returns>
        public static StandardToolBox GetStandardToolbox()
        {            
            // The task pane bar is hidden, the actions pane is hidden and shown again with
            // DisplayDocumentActionTaskPane enabled, and then the bar is shown.
            CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible = false;            
            CommonData._WORKBOOK.ActionsPane.Hide();
            CommonData._WORKBOOK.ActionsPane.Visible = true;
            CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
            CommonData._WORKBOOK.ActionsPane.Show();
			CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Visible = true;
			// Both branches dock the pane on the right, so the result is the same for every
			// _ToolLanguage value.
			if (CommonData._ToolLanguage == "ms")
            {
                CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = Microsoft.Office.Core.MsoBarPosition.msoBarRight;
            }
            else
            {
                CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Position = Microsoft.Office.Core.MsoBarPosition.msoBarRight;
            }
            try
            {
                CommonData._WORKBOOK.Application.CommandBars["Task Pane"].Width = TaskPaneWidth;
            }
            catch (Exception exception)
            {
                ApplicationLog.WriteLog(exception);
            }
            StandardToolBox stdToolBx = null;
            // An existing toolbox is reused only when it is the first actions pane child.
            // Otherwise the pane is cleared of any other control and a new toolbox is added. The
            // new toolbox uses the parameterless constructor, so no command runs until the caller
            // invokes ExecuteCommand.
            if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
            {
                stdToolBx = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
            }
            if (stdToolBx == null)
            {
                CommonData._WORKBOOK.ActionsPane.Controls.Clear();
                stdToolBx = new StandardToolBox();
                CommonData._WORKBOOK.ActionsPane.Controls.Add(stdToolBx);
                CommonData._WORKBOOK.ActionsPane.Controls[0].Dock = DockStyle.Fill;
            }
            return stdToolBx;
        }

        //function to keep auto save entire workbook
        public static void saveAllSheet()
        {
            // Thin wrapper over CommonData.SaveThisExcelFile, used by the timer tick below.
            CommonData.SaveThisExcelFile();
        }

        public static void timerInterval_Tick(object sender, EventArgs e)
        {
            try
            {
                // The workbook timer is off while this tick runs, so a slow save cannot overlap
                // the next tick. The finally turns it back on on every path, including the early
                // return for an unregistered user.
                CommonData._WORKBOOK.timer.Enabled = false;
                // Saving happens only when no ActionToolMenu action is running and ScreenUpdating
                // is on (an action turns it off while it runs).
                if (!ActionToolMenu.flagIsStart && CommonData._WORKBOOK.Application.ScreenUpdating)
                {
                    // Annexture projects save unconditionally. Other projects also need a
                    // registration ID value and more than one visible sheet.
                    if (CommonData._PROJECTCONFIG.IsAnnexture)
                    {
                        saveAllSheet();
                    }
                    else
                    {
                        //Skip saving as user has not registered
                        if (string.IsNullOrEmpty(FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement)))
                        {
                            return;
                        }

                        int count = 0;

                        foreach (Microsoft.Office.Interop.Excel.Worksheet sheet in CommonData._WORKBOOK.Sheets)
                        {
                            if(sheet.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                            {
                                count++;
                            }
                        }

                        // Example: one visible sheet and two hidden ones gives count 1, so no save
                        // happens.
                        if(count > 1)
                        {
                            saveAllSheet();
                        }
                    }
                }
            }
            catch (Exception expt)
            {
                ApplicationLog.WriteLog(expt);
                // The error is logged and shown, and the timer is restarted so that autosave keeps
                // trying on later ticks.
                MsgBox.Show(MessageResource.GEN_02, expt);
                CommonData._WORKBOOK.timer.Enabled = true;
            }
            finally
            {
                CommonData._WORKBOOK.timer.Enabled = true;
            }
        }
        #endregion
    }
}
