/*
 * Hosts a TX Text Control editor in a Windows Forms window that works alongside an Excel workbook
 * through Office interop. Its constructors set up four uses: a read-only final report, a note
 * editor tied to a worksheet row and column, a source-document import view with autotagging, and a
 * review or AGM copy built from supplied text. Drag-over handling and the selection helpers
 * compare the editor selection with table cell start positions to decide whether one cell or
 * several tables are covered. Window-message and resize handling keep the form and the Excel
 * window in step, and a save/load pair buffers the document as HTML with its scroll and selection.
 * DisposeGlobalResource releases the spell checker and clears instance and static references.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TXTextControl;
using File = System.IO.File;
using TableCell = TXTextControl.TableCell;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        #region variables

        public bool isNewTextWindow = false;
        /// <summary>
        /// Checked by Close after the base close returns; when it is true Close reports false.
        /// </summary>
        public bool isClosingCancelled = false;
        public bool IsDocumentDirty = false;
        public FormWindowState frmWindowState;
        public int ROW;
        public string COL;
        bool toAdd;
        public bool FootNoteFlag;
        /// <summary>
        /// Static, so the worksheet stored by the worksheet constructor is shared by every editor
        /// instance, and DisposeGlobalResource clears it for all of them.
        /// </summary>
        internal static Worksheet curWk;
        internal static string hRO;
        private string RTF;
        System.Text.StringBuilder TextNotes = new System.Text.StringBuilder();
        public Microsoft.Office.Interop.Excel.Worksheet ws = null;
        FootNotes note = null;
        bool isFinalReport = false;
        string HeadLine = string.Empty;
        internal static int storedZoomFactor;
        public bool flagLoadDocument = false;
        /// <summary>
        /// Holds the editor content as HTML between SaveDelegateEditorBody and
        /// LoadDelegateEditorBody; LoadDelegateEditorBody empties it again after loading.
        /// </summary>
        string OnMinimizeRTFData = string.Empty;
        InputPosition TempInputPosition = null;
        /// <summary>
        /// Scroll position and selection captured by SaveDelegateEditorBody and reapplied by
        /// LoadDelegateEditorBody.
        /// </summary>
        private System.Drawing.Point scrollLocation;
        private Size formSize;
        private Selection inputSelection;
        private string dragDropText = null;

        public bool isFrmClosing = false;
        private FormWindowState frmStoreWindowState = FormWindowState.Maximized;

        bool formatPressed = false;

        System.Collections.ArrayList myFormatAL = new System.Collections.ArrayList();

        Selection sel = new TXTextControl.Selection();
        private List<Int32> pageNumberList = new List<Int32>();

        private System.ComponentModel.IContainer components = null;
        private bool formDisposing = false;

        #region Import variables

        public int dragDropTableColumnCount = 0;
        public int dragDropTableRowCount = 0;
        /// <summary>
        /// Static backing fields, so TableRows and TableCols hold one value shared by all editor
        /// instances rather than one per form.
        /// </summary>
        private static int tableRows;
        private static int tableCols;
        public bool isImportDocuments = false;

        private string dragDropTextNonTab = null;
        private bool isDragDropEventFired = false;
        private string cellSelectedValue = null;

        private double progressValue = 0;
        private double progressStepValue = 0;
        private double calcProgVal = 0;

        /// <summary>
        /// Static filters for placeholder lists; each one keeps only placeholders whose
        /// PlaceholderId equals a single PlaceholderType.
        /// </summary>
        private readonly static Predicate<Placeholder> textBox = p => p.PlaceholderId == PlaceholderType.Text;
        private readonly static Predicate<Placeholder> imagePredicate = p => p.PlaceholderId == PlaceholderType.Image;
        /// <summary>
        /// Matches a non-null cell whose Start lies between TempStart and TempEnd, both ends
        /// included: with TempStart 10 and TempEnd 25, cells starting at 10 or 25 match and one
        /// starting at 26 does not. The bounds are read each time the predicate runs, so they must
        /// be set before it is used.
        /// </summary>
        private readonly static Predicate<TableCell> CheckForTableCellPredicate = (cells) => (cells != null) && ((cells.Start >= TempStart) && (cells.Start <= TempEnd));          
        private readonly static Predicate<Placeholder> tablePredicate = p => p.PlaceholderId == PlaceholderType.Table;
        private readonly static Predicate<Placeholder> bulletPredicate = p => p.PlaceholderId == PlaceholderType.Bullet;
        private readonly static Predicate<Placeholder> indentPredicate = p => p.PlaceholderId == PlaceholderType.Indent;
        private readonly static Predicate<Placeholder> hyperlinkPredicate = p => p.PlaceholderId == PlaceholderType.Hyperlink;

        #endregion

        #endregion

        #region Controls

        private MenuStrip EditorMenuStrip;
        private ToolStripMenuItem FileToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem formatToolStripMenuItem;
        private ToolStripMenuItem tableToolStripMenuItem;
        private ToolStripMenuItem StripMenuNew;
        private ToolStripMenuItem StripMenuSave;
        private ToolStripMenuItem StripMenuPageSetup;
        private ToolStripMenuItem StripMenuPrintPreview;
        private ToolStripMenuItem StripMenuPrint;
        private ToolStripMenuItem StripMenuExit;
        private ToolStripMenuItem StripMenuUndo;
        private ToolStripMenuItem StripMenuRedo;
        private ToolStripMenuItem StripMenuCut;
        private ToolStripMenuItem StripMenuCopy;
        private ToolStripMenuItem StripMenuPaste;
        private ToolStripMenuItem StripMenuDelete;
        private ToolStripMenuItem StripMenuSelectAll;
        private ToolStripMenuItem StripMenuFind;
        private ToolStripMenuItem StripMenuReplace;
        private ToolStripMenuItem StripMenuFormat;
        private ToolStripMenuItem StripMenuZoom;
        private ToolStripMenuItem StripMenu25;
        private ToolStripMenuItem StripMenu50;
        private ToolStripMenuItem StripMenu75;
        private ToolStripMenuItem StripMenu100;
        private ToolStripMenuItem StripMenuFont;
        private ToolStripMenuItem StripMenuPara;
        private ToolStripMenuItem StripMenuTextColor;
        private ToolStripMenuItem StripMenuTextBg;
        private ToolStripMenuItem insertTableToolStripMenuItem;
        private ToolStripMenuItem StripMenuInsertTable;
        private ToolStripMenuItem StripMenuColumnLeft;
        private ToolStripMenuItem StripMenuColumnRight;
        private ToolStripMenuItem StripMenuRowAbove;
        private ToolStripMenuItem StripMenuRowBelow;
        private ToolStripMenuItem StripMenuDeleteTable;
        private ToolStripMenuItem StripMenuInsTable;
        private ToolStripMenuItem StripMenuInsCols;
        private ToolStripMenuItem StripMenuInsRows;
        private ToolStripMenuItem StripMenuMergeCells;
        private ToolStripMenuItem StripMenuSplitCells;
        private ToolStripMenuItem StripMenuTablePropert;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem sampleToolStripMenuItem;
        private ToolStripMenuItem StripMenuIncIndent;
        private ToolStripMenuItem StripMenuDecIndent;
        private ContextMenuStrip ContextMenuEditor;
        private ToolStripMenuItem ContextMenuCut;
        private ToolStripMenuItem ContextMenuCopy;
        private ToolStripMenuItem ContextMenuPaste;
        private ToolStripMenuItem ContextMenuChar;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem ContextMenuTablePropties;
        private ToolStripMenuItem saveFileAsToolStripMenuItem;
        private System.Windows.Forms.CheckBox chkBoxNoteColumn;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem StripMenuPortrait;
        private ToolStripMenuItem StripMenuLandscape;
        public TXTextControl.TextControl EditorControl;
        private System.Windows.Forms.Button buttonAutoTag;
        internal System.Windows.Forms.Button btnAttachDetach;
        private FlowLayoutPanel flowLayoutPanel;
        private ProgressBar progressBar;
        private System.Windows.Forms.Label labelWait;
        private ZoomControl zoomControl1;
        private System.Windows.Forms.CheckBox draftCopy;
        private System.Windows.Forms.CheckBox chkBoxRowWise;
        private TXTextControl.RulerBar RulerBarTop;
        private TXTextControl.RulerBar RulerBarLeft;
        private ToolStripMenuItem splitCellsToolStripMenuItem;
        private ToolStripMenuItem mergeCellsToolStripMenuItem;
        private ToolStripMenuItem StripMenuJumpToPage;
        private ToolStripMenuItem legendToolStripMenuItem;
        private ToolStripMenuItem taggedDataToolStripMenuItem;
        private ToolStripMenuItem untaggedDataToolStripMenuItem;
        private ToolStripMenuItem unprocessedDataToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private PictureBox pbSearch;
        private ToolStripMenuItem tableToolStripMenuItem1;
        private ToolStripMenuItem insertToolStripMenuItem;
        private ToolStripMenuItem columnToTheLeftToolStripMenuItem;
        private ToolStripMenuItem columnToTheLeftToolStripMenuItem1;
        private ToolStripMenuItem rowsAboveToolStripMenuItem;
        private ToolStripMenuItem rowsBelowToolStripMenuItem;
        private ToolStripMenuItem ContextMenuDeleteTable;
        private ToolStripMenuItem tableToolStripMenuItem2;
        private ToolStripMenuItem columnToolStripMenuItem;
        private ToolStripMenuItem rowToolStripMenuItem;
        private System.Windows.Forms.Button formatPainter;
        private TXTextControl.ButtonBar FormatBar;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel FillerPanelForFlowLayout;
        private ToolStripMenuItem stripMenuHorizontal;
        private ToolStripMenuItem stripMenuVertical;
        private ToolStripMenuItem toolStripMenuBreak;
        private ContextMenuStrip contextMenuImageRightClick;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem StripMenuAutoFit;
        private ToolStripMenuItem ContextAutoFit;
        private RichTextBox txtSearchRich;
        private System.Windows.Forms.Button btnSave;

        #endregion

        #region Properties

        public static int TableRows
        {
            get { return tableRows; }
            set { tableRows = value; }
        }

        public static int TableCols
        {
            get { return tableCols; }
            set { tableCols = value; }
        }

        #endregion

        #region Declared Delegates for CommandClass
        /// <summary>
        /// Raised with dropped text; the bool result is whatever the last subscriber returns.
        /// </summary>
        public delegate bool DragDropTextEditor(string text);
        public event DragDropTextEditor DragDropAutoMap;

        public delegate void AutoMapTextEditor(bool isNotes, DataTable table);
        public event AutoMapTextEditor AutoMap;

        public delegate void AutoMapDimensionTextEditor(bool isNotes, List<DimensionDataAutoTag> dimensionDataAutoTag);
        public event AutoMapDimensionTextEditor AutoMapDimension;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for default report type
        /// </summary>
        public FrmHtmlEditor()
        {
            InitializeComponent();
            this.IntializeValuesCommon();
            flowLayoutPanel.Controls.Add(zoomControl1);
            // The final-report flag together with DisableAutotaging leaves this instance showing
            // content that can be selected but not edited.
            this.isFinalReport = true;
            DisableAutotaging();
        }

        /// <summary>
        /// Releases the spell checker and drops references so the form's data can be collected.
        /// Disposal errors are swallowed so that the remaining fields are still cleared.
        /// </summary>
        public void DisposeGlobalResource()
        {
            if (EditorControl != null && EditorControl.SpellChecker != null)
            {
                try
                {
                    EditorControl.SpellChecker.Dispose();
                }
                catch
                {
                }
                // Detached even if Dispose threw, so the control no longer points at the disposed
                // checker.
                EditorControl.SpellChecker = null;
            }

            ignoreWords = null;
            TextNotes = null;
            ws = null;
            note = null;
            dragDropText = null;
            dragDropTextNonTab = null;
            // Assigning null from inside the class removes every subscriber of these events.
            DragDropAutoMap = null;
            AutoMap = null;
            COL = null;
            RTF = null;
            HeadLine = null;
            // After this, code that touches EditorControl must check it for null, as
            // FrmHtmlEditor_Resize does.
            EditorControl = null;
            // curWk and hRO are static, so clearing them here affects every open editor instance.
            curWk = null;
            hRO = null;
            OnMinimizeRTFData = null;
            TempInputPosition = null;
            inputSelection = null;
            myFormatAL = null;
            sel = null;
            pageNumberList = null;
            AutoMapDimension = null;
        }

        public FrmHtmlEditor(bool footNoteFlag, int row, string col, string headline, Microsoft.Office.Interop.Excel.Worksheet wk)
        {
            try
            {
                // Stored in the static field first, so it stays set for all instances even if a
                // later step throws.
                FrmHtmlEditor.curWk = wk;
                InitializeComponent();
                this.IntializeValuesCommon();
                flowLayoutPanel.Controls.Add(zoomControl1);
                // Links the ruler and format bar to this editor so they act on its text.
                EditorControl.RulerBar = RulerBarTop;
                EditorControl.ButtonBar = FormatBar;
                string wkName = wk.Name;
                this.isFinalReport = false;
                ROW = row;
                COL = col;
                // ws takes the passed worksheet only when CommonData holds a workbook.
                if (CommonData._WORKBOOK != null)
                {
                    ws = wk;
                }
                wkName = ws.Name;
                this.FootNoteFlag = footNoteFlag;
                this.HeadLine = headline;
                DisableAutotaging();
            }
            catch (TargetInvocationException ab)
            {
                throw ab.InnerException;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the import view: rules are loaded, inputs are stored, the editor is made editable
        /// with autotagging, a source file is chosen and loaded, and the resize handler is wired
        /// last.
        /// </summary>
        public FrmHtmlEditor(string formCaption, DataSet dsInput, string companyRegNo, string extendedLinkID, string[] delimitersForLabelSplitCheck, int ignoreCharacterDifferenceOf)
        {
            try
            {
                InitializeComponent();
                this.IntializeValuesCommon();
                flowLayoutPanel.Controls.Add(zoomControl1);
                CommonUtil.LoadRules();
                // The import view has no save button; its content comes from the opened document.
                this.btnSave.Visible = false;
                this.Name = "ImportSourceDocument";
                this.isImportDocuments = true;
                this.Text = formCaption;
                EditorControl.RulerBar = RulerBarTop;
                EditorControl.ButtonBar = FormatBar;
                IsDocumentChanged = false;
                // Inputs go into static DataStructure members, so other code reading DataStructure
                // sees them, and the next import replaces them.
                DataStructure.InputDataSet = dsInput;
                DataStructure.CompanyRegistrationNo = companyRegNo;
                DataStructure.ExtendedLinkID = extendedLinkID;
                DataStructure.DelimitersForLabelSplitCheck = delimitersForLabelSplitCheck;
                DataStructure.IgnoreCharacterDifferenceOf = ignoreCharacterDifferenceOf;
                // Creates the editor's window before FileOpenDialogBox runs, so the control exists
                // when content is loaded into it.
                EditorControl.CreateControl();
                EditorControl.CreateGraphics();
                EnableAutotaging();

                FileOpenDialogBox();
                // Read after the dialog, so ws is whichever sheet is active once loading has
                // finished.
                ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;

                LoadEvents();

                this.Text = "  ";
            }
            catch (Exception ex)
            {
                // Failures are only logged, so the constructor still returns a form that may be
                // only partly set up.
                ApplicationLog.WriteLog(ex);
            }
        }

        /// <summary>
        /// Removing the handler before adding it keeps FrmHtmlEditor_Resize subscribed at most
        /// once, even if LoadEvents runs more than once.
        /// </summary>
        private void LoadEvents()
        {
            this.Resize -= FrmHtmlEditor_Resize;
            this.Resize += FrmHtmlEditor_Resize;
        }

        /// <summary>
        /// Intercepts system-menu commands to keep Excel visible, to record the window state before
        /// minimizing, and to block moving while the attach button reads Detach.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            const int WM_SYSCOMMAND = 0x0112;
            const int SC_MOVE = 0xF010;
            const int SC_MINIMIZE = 0xF020;

            if (message.Msg == WM_SYSCOMMAND)
            {
                // The low four bits of a WM_SYSCOMMAND wParam are used by Windows itself, so they
                // are masked off before comparing with SC_ values; for example 0xF012 becomes
                // 0xF010, which is SC_MOVE.
                int intWparam = (int)(message.WParam.ToInt32() & 0xFFF0);
                // When a command arrives while this form is minimized and Excel is minimized too,
                // Excel is maximized again.
                if (this.WindowState == FormWindowState.Minimized)
                {
                    if (iFileCore.Classes.CommonData._WORKBOOK.Windows.Application.WindowState == XlWindowState.xlMinimized)
                    {
                        iFileCore.Classes.CommonData._WORKBOOK.Windows.Application.WindowState = XlWindowState.xlMaximized;
                    }
                }

                if (intWparam == SC_MINIMIZE)
                {
                    // Saves the state the form had just before minimizing; the resize handler
                    // skips updating it while the form is minimized.
                    this.frmWindowState = this.WindowState;
                }
                if (intWparam == SC_MOVE)
                {
                    string setDetachCap = LngLbl.Get("Detach", CommonData._ToolLanguage);
                    // Compares without case against both the English caption and its localized
                    // text, so the check works in any tool language.
                    if (this.btnAttachDetach.Text.ToLower().Equals("Detach".ToLower()) || this.btnAttachDetach.Text.ToLower().Equals(setDetachCap.ToLower()))
                    {
                        // Returning before base.WndProc drops the move command, so the window
                        // cannot be moved while the button shows Detach.
                        return;
                    }
                }
            }

            base.WndProc(ref message);
        }

        /// <summary>
        /// Tracks the last non-minimized window state and nudges the zoom so the editor redraws for
        /// the new size.
        /// </summary>
        private void FrmHtmlEditor_Resize(object sender, EventArgs e)
        {
            try
            {
                if (WindowState != FormWindowState.Minimized)
                {
                    this.frmWindowState = WindowState;
                }
                // Only runs when ZoomFactor is above 10. Stepping down one and back up leaves the
                // zoom unchanged (100 becomes 99, then 100) while making the control lay out
                // again.
                if (EditorControl != null && EditorControl.ZoomFactor - 10 > 0)
                {
                    EditorControl.ZoomFactor = EditorControl.ZoomFactor - 1;
                    EditorControl.ZoomFactor = EditorControl.ZoomFactor + 1;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Reloads the HTML buffered by SaveDelegateEditorBody, clears the buffer, and restores the
        /// caret, scroll and selection.
        /// </summary>
        private void LoadDelegateEditorBody()
        {
            // Errors are ignored, so the steps after a failing one are skipped and the editor
            // keeps whatever state it reached.
            try
            {
                this.EditorControl.Load(this.OnMinimizeRTFData, TXTextControl.StringStreamType.HTMLFormat);
                this.OnMinimizeRTFData = string.Empty;
                this.EditorControl.InputPosition = this.TempInputPosition;
                // The vertical scroll is restored 100 units lower than the saved position; for a
                // saved point (0, 400) the editor scrolls to (0, 500).
                this.EditorControl.ScrollLocation = new System.Drawing.Point(this.scrollLocation.X, this.scrollLocation.Y + 100);
                this.EditorControl.Selection.Start = this.inputSelection.Start;
                this.EditorControl.Selection.Length = this.inputSelection.Length;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Captures the scroll position and selection, then saves the whole document as HTML into
        /// OnMinimizeRTFData for LoadDelegateEditorBody. Errors are ignored and leave any earlier
        /// buffer in place.
        /// </summary>
        private void SaveDelegateEditorBody()
        {
            try
            {
                this.scrollLocation = this.EditorControl.ScrollLocation;
                this.inputSelection = this.EditorControl.Selection;
                this.EditorControl.Save(out this.OnMinimizeRTFData, TXTextControl.StringStreamType.HTMLFormat);
            }
            catch
            {
            }
        }

        private void FrmHtmlEditor_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Declared with the same signature as Form.Close, so only calls made through an
        /// FrmHtmlEditor reference reach this version and receive its result.
        /// </summary>
        public bool Close()
        {
            base.Close();
            // The closing handlers must set isClosingCancelled during base.Close for this result
            // to report a cancelled close.
            if (this.isClosingCancelled)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Drag and Drop Events

        /// <summary>
        /// Always allows a copy drop; the dragged text is passed to DragItem only while the current
        /// selection covers at most one table cell.
        /// </summary>
        private void EditorControl_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.Copy;
                if (CheckIfSingleCellData())
                {
                    DragItem(Convert.ToString(e.Data.GetData(DataFormats.Text)));
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Treats a null list or a list of at most one cell as single-cell data; a list of three
        /// cells gives false.
        /// </summary>
        private bool CheckIfSingleCellData(List<TableCell> cells)
        {
            if (cells == null || cells.Count <= 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as the list overload, using the cells of the table at the caret. With no table
        /// there, the list is empty and the result is true.
        /// </summary>
        private bool CheckIfSingleCellData()
        {
            List<TableCell> cells = GetMultipleSelectedCells(EditorControl.Tables.GetItem());
            if (cells == null || cells.Count <= 1)
                return true;
            return false;
        }
        /// <summary>
        /// With the caret outside any table, returns true if the selection reaches cells of any
        /// table; otherwise it shows a message and returns false. With the caret inside a table,
        /// returns true only when some text is selected, and gives no message.
        /// </summary>
        private bool IsTableSelected()
        {
            if (EditorControl.Tables.GetItem() == null)
            {
                if (CheckMultipleTablesSelected())
                {
                    return true;
                }
                else
                {
                    MsgBox.Show(MessageResource.BP02_03_EM04, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(EditorControl.Selection.Text))
                {
                    return false;
                }
                else
                {
                    if (EditorControl.Tables.GetItem() != null)
                    {

                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Collects the cells of tbl whose start position falls inside the shifted selection
        /// window; a null table gives an empty list, not null.
        /// </summary>
        private List<TableCell> GetMultipleSelectedCells(Table tbl)
        {
            string selectedText = EditorControl.Selection.Text;
            // The window runs from Selection.Start + 1 up to, but not including, that value plus
            // the length: Start 9 and Length 20 give cells starting at 10 through 29, while a cell
            // at 30 is left out. An empty selection matches no cell.
            long selectionStart = EditorControl.Selection.Start + 1;
            long selectionLen = EditorControl.Selection.Length;

            List<TableCell> cells = new List<TableCell>();

            if (tbl != null)
            {
                foreach (TableCell tableCell in tbl.Cells)
                {
                    if ((tableCell.Start >= selectionStart && (tableCell.Start < (selectionStart + selectionLen))))
                    {
                        cells.Add(tableCell);
                    }
                }
            }
            return cells;
        }

        /// <summary>
        /// Returns each table with at least one cell starting in the selection window. The break
        /// stops after the first match, so each table appears at most once.
        /// </summary>
        private List<TXTextControl.Table> GetMultipleSelectedTables()
        {
            string selectedText = EditorControl.Selection.Text;
            long selectionStart = EditorControl.Selection.Start + 1;
            long selectionLen = EditorControl.Selection.Length;

            List<TXTextControl.Table> tables = new List<TXTextControl.Table>();

            foreach (TXTextControl.Table tbl in EditorControl.Tables)
            {
                if (tbl != null)
                {
                    foreach (TableCell tableCell in tbl.Cells) 
                    {
                        // Unlike GetMultipleSelectedCells, the upper end is included: Start 9 and
                        // Length 20 accept a cell starting at 30.
                        if ((tableCell.Start >= selectionStart && (tableCell.Start <= (selectionStart + selectionLen))))
                        {
                            tables.Add(tbl);
                            break;
                        }
                    }
                }
            }
            return tables;
        }

        /// <summary>
        /// Uses the same inclusive window as GetMultipleSelectedTables but returns on the first
        /// matching cell in any table, without building a list.
        /// </summary>
        private bool CheckMultipleTablesSelected()
        {
            long selectionStart = EditorControl.Selection.Start + 1;
            long selectionLen = EditorControl.Selection.Length;

            foreach (TXTextControl.Table tbl in EditorControl.Tables)
            {
                if (tbl != null && tbl.Cells.Count > 0)
                {
                    foreach (TableCell tableCell in tbl.Cells)
                    {
                        if ((tableCell != null && tableCell.Start >= selectionStart && (tableCell.Start <= (selectionStart + selectionLen))))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion

        #region Constructor for Report Type
        /// <summary>
        /// Builds a read-only output view from the given text; the form name marks it as either a
        /// review copy or an AGM copy.
        /// </summary>
        public FrmHtmlEditor(System.Text.StringBuilder rtf, bool isReviewCopy)
        {
            InitializeComponent();
            this.IntializeValuesCommon();
            flowLayoutPanel.Controls.Add(zoomControl1);
            this.btnSave.Visible = false;
            // The builder's content is stored as a string.
            this.RTF = rtf.ToString();
            this.isFinalReport = true;
            this.Text = "Human Readable Output";
            if (isReviewCopy)
            {
                this.Name = "frmReviewCopy";
            }
            else
            {
                this.Name = "frmAGMCopy";
            }
            DisableAutotaging();
            // Brings the new form to the front once setup is complete.
            this.Activate();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Hides the autotag, note-column and attach controls and turns on Save. The editor is set
        /// to ReadAndSelect, so text can be selected and copied but not changed.
        /// </summary>
        private void DisableAutotaging()
        {
            this.buttonAutoTag.Visible = false;
            this.chkBoxNoteColumn.Visible = false;
            this.btnAttachDetach.Visible = false;
            this.StripMenuSave.Enabled = true;
            EditorControl.EditMode = EditMode.ReadAndSelect;
        }

        #endregion
    }
}
