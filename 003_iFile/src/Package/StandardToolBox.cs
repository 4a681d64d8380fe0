/*
 * Hosts one swappable view at a time inside a workbook's document actions pane. ExecuteCommand
 * maps a command string to a view: it clears PanelContainer, then adds a RightClickPopup, the
 * shared HelpWindow or a TaxonomyViewerUserControl docked to fill. The designer buttons reach the
 * same dispatch through their Tag values. The static helpers show Excel's task pane and put a
 * StandardToolBox in the actions pane, and GetStandardToolbox reuses one that is already there.
 * Each view reads PanelContainer.Controls[0] as the control it just added, which holds only
 * because the panel is cleared first.
 */
using System;
using System.Windows.Forms;
using ZenvaNia.Package;
using iFile.Classes;

namespace iFile.Package
{
    public partial class StandardToolBox : UserControl
    {
        #region methods
        public StandardToolBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent must run first because ExecuteCommand uses PanelContainer. The
        /// static helpers pass "StandardToolBox", which matches no case, so the panel starts empty.
        /// </summary>
        public StandardToolBox(string toolBx)
        {
            this.InitializeComponent();
            ExecuteCommand(toolBx);
        }

        private void ToolButton_Click(object sender, EventArgs e)
        {
            

            // An attached validation window is detached before the view changes.
            ValidationWindow newvalWindow = (ValidationWindow)CommonData.newvalWindow;

            if (newvalWindow != null && ValidationWindow.IsAttach)
            {
                newvalWindow.DetachForMoreOptions();
            }
            // The Tag picks the view: "XbrlToolBox" and "Help" match the ControlsUI keys of the
            // same value.
            Button _btn = sender as Button;
            ExecuteCommand(_btn.Tag.ToString());
        }

        public void ExecuteCommand(string Command)
        {
            // A command with no matching case does nothing and throws nothing.
            switch (Command)
            {
                case ControlsUI.XbrlToolBox:
                    ViewXbrlToolBox();
                    break;

                // ViewElementList only clears the panel, so this command leaves the panel empty.
                case ControlsUI.ElementList:
                    this.ViewElementList();
                    break;

                case ControlsUI.Help:
                    ViewElementHelp();
                    break;

                case ControlsUI.TaxonomyViewer:
                    ClearToolBox();
                    PanelContainer.Controls.Add(new iFile.iFileCore.UI.UserControls.TaxonomyViewerUserControl());
                    // Index 0 is the viewer added on the previous line, because the panel was just
                    // cleared.
                    PanelContainer.Controls[0].Dock = DockStyle.Fill;
                    break;
            }
        }

        private void ViewElementHelp()
        {
            HelpWindow _objHelp = HelpWindow.GetInstance() as HelpWindow;
            // A Form can only be added to another control's Controls once TopLevel is false;
            // otherwise WinForms throws.
            _objHelp.TopLevel = false;
            ClearToolBox();
            PanelContainer.Controls.Add(_objHelp);
            PanelContainer.Controls[0].Dock = DockStyle.Fill;
            // A child form stays hidden until Show is called, and its details are loaded only
            // after it is displayed.
            _objHelp.Show();
            _objHelp.LoadElementDetails();
        }

        private void ViewElementList()
        {
            ClearToolBox();            
             
        }

        private void ClearToolBox()
        {
            PanelContainer.Controls.Clear();
        }

        private void ViewXbrlToolBox()
        {
            ClearToolBox();             

            // A new RightClickPopup is built on each call; the cleared one is not reused.
            PanelContainer.Controls.Add(new RightClickPopup());             

            PanelContainer.Controls[0].Dock = DockStyle.Fill;
            PanelContainer.Controls[0].BringToFront();
        }

        public static void AddStandardToolbox()
        {
            // Makes the actions pane visible and docks Excel's task pane bar on the right at 350
            // wide.
            CommonData._WORKBOOK.ActionsPane.Visible = true;
            CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
            CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Visible = true;
            CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Position = Microsoft.Office.Core.MsoBarPosition.msoBarRight;
            CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Width = 350;
        }

        public static void AddToolbox()
        {
            // The pane is set up only when its command bar is hidden, so a width the user has
            // changed is kept.
            if ( !CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Visible)
            {
                AddStandardToolbox();
            }
            StandardToolBox toolbox = new StandardToolBox(ControlsUI.StandardToolBox);
            CommonData._WORKBOOK.ActionsPane.Controls.Clear();
            // Searches child controls by the designer's Name "PanelContainer"; index 0 is the
            // single match. The steps that follow repeat ViewXbrlToolBox from outside the
            // instance.
            System.Windows.Forms.Control[] _controlContainer = toolbox.Controls.Find(ControlsUI.PanelContainer, true);
            _controlContainer[0].Controls.Clear();
            _controlContainer[0].Controls.Add(new RightClickPopup());
            _controlContainer[0].Controls[0].Dock = DockStyle.Fill;
            _controlContainer[0].Controls[0].BringToFront();
            CommonData._WORKBOOK.ActionsPane.Controls.Add(toolbox);
            // Index 0 is the toolbox, because the actions pane was cleared earlier in this method.
            CommonData._WORKBOOK.ActionsPane.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
            CommonData._WORKBOOK.ActionsPane.Controls[0].BringToFront();
        }

        public static void AddTaxonomyViewer()
        {
            if (!CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Visible)
            {
                AddStandardToolbox();
            }
            // The pane is cleared before the add, so Controls[0] is the new toolbox when it gets
            // docked.
            CommonData._WORKBOOK.ActionsPane.Controls.Clear();
            StandardToolBox toolbox = new StandardToolBox(ControlsUI.StandardToolBox);
            CommonData._WORKBOOK.ActionsPane.Controls.Add(toolbox);
            CommonData._WORKBOOK.ActionsPane.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
            toolbox.ExecuteCommand(ControlsUI.TaxonomyViewer);
        }

        /// <summary>
        /// Both branches show the pane, and only the hidden-bar branch moves it to the right. An
        /// existing first control is reused only if it is a StandardToolBox; anything else in the
        /// pane is cleared and replaced by an empty toolbox.
        /// </summary>
        public static StandardToolBox GetStandardToolbox()
        {
            if (!CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Visible)
            {
                CommonData._WORKBOOK.ActionsPane.Visible = true;
                CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
                CommonData._WORKBOOK.ActionsPane.Show();
                CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Visible = true;
                CommonData._WORKBOOK.Application.CommandBars[ControlsUI.ExcelTaskPane].Position = Microsoft.Office.Core.MsoBarPosition.msoBarRight;
            }
            else
            {
                CommonData._WORKBOOK.ActionsPane.Visible = true;
                CommonData._WORKBOOK.Application.DisplayDocumentActionTaskPane = true;
                CommonData._WORKBOOK.ActionsPane.Show();
            }

            StandardToolBox toolbox = null;

            if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
            {
                toolbox = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
            }

            if (toolbox == null)
            {
                CommonData._WORKBOOK.ActionsPane.Controls.Clear();
                toolbox = new StandardToolBox();
                CommonData._WORKBOOK.ActionsPane.Controls.Add(toolbox);
                CommonData._WORKBOOK.ActionsPane.Controls[0].Dock = System.Windows.Forms.DockStyle.Fill;
            }

            return toolbox;
        }

        #endregion

        #region Keys

        /// <summary>
        /// String keys shared across views. XbrlToolBox and Help equal the button Tags,
        /// PanelContainer equals the designer Name, and ExcelTaskPane is the Excel command bar
        /// name.
        /// </summary>
        public struct ControlsUI
        {
            public const string PanelContainer = "PanelContainer";
            public const string StandardToolBox = "StandardToolBox";
            public const string PreviewNotes = "NotesPreview";
            public const string SheetSelector = "SelectSheetCntrl";
            public const string XbrlToolBox = "XbrlToolBox";
            public const string SynonymsBox = "SynonymsToElements";
            public const string ElementList = "ElementList";
            public const string TskPane = "KeyTaskPane";
            public const int DeafaultSheets = 6;
            public const string TagPageElementList = "EleList";
            public const string ExcelTaskPane = "Task Pane";
            public const string MoreOptions = "More Options";
            public const string Help = "Help";
            public const string SheetNavigator = "Navigator";
            public const string GeneralInfoSheet = "DeclarationForm";
            public const string DataSheet = "Data";
            public const string TaxonomyViewer = "TaxonomyViewer";
            public const string Attach = "Attach";
            public const string Detach = "Detach";
        }
        #endregion

        /// <summary>
        /// Unlike the views in ExecuteCommand, this does not clear the panel. It appends the form,
        /// so Count - 1 indexes it, and BringToFront places it over the views already there.
        /// </summary>
        public void ValidationWindowFormAttach(Form frmEditor)
        {
            frmEditor.TopLevel = false;            
            PanelContainer.Controls.Add(frmEditor);
            PanelContainer.Controls[PanelContainer.Controls.Count-1].Dock = DockStyle.Fill;
            PanelContainer.Controls[PanelContainer.Controls.Count - 1].BringToFront();
            frmEditor.Show();
        }
    }
}
