namespace iFile.iFileCustom.UI.Forms {
    public partial class FrmHtmlEditor : BaseForm {
        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof (global::iFile.iFileCustom.UI.Forms.FrmHtmlEditor));
            this.ContextMenuEditor = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuCut = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuCopy = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuPaste = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuChar = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new global::System.Windows.Forms.ToolStripSeparator();
            this.splitCellsToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.mergeCellsToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ContextAutoFit = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuTablePropties = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tableToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.columnToTheLeftToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.columnToTheLeftToolStripMenuItem1 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.rowsAboveToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.rowsBelowToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuDeleteTable = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tableToolStripMenuItem2 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.columnToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.rowToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.EditorMenuStrip = new global::System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuNew = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuSave = new global::System.Windows.Forms.ToolStripMenuItem();
            this.saveFileAsToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.StripMenuPageSetup = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuPrintPreview = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuPrint = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new global::System.Windows.Forms.ToolStripSeparator();
            this.StripMenuExit = new global::System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuUndo = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuRedo = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new global::System.Windows.Forms.ToolStripSeparator();
            this.StripMenuCut = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuCopy = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuPaste = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuDelete = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
            this.StripMenuSelectAll = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new global::System.Windows.Forms.ToolStripSeparator();
            this.StripMenuFind = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuReplace = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuJumpToPage = new global::System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuFormat = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuZoom = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenu25 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenu50 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenu75 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenu100 = new global::System.Windows.Forms.ToolStripMenuItem();
            this.stripMenuHorizontal = new global::System.Windows.Forms.ToolStripMenuItem();
            this.stripMenuVertical = new global::System.Windows.Forms.ToolStripMenuItem();
            this.formatToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuFont = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuPara = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuTextColor = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuTextBg = new global::System.Windows.Forms.ToolStripMenuItem();
            this.sampleToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuIncIndent = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuDecIndent = new global::System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new global::System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuBreak = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuPortrait = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuLandscape = new global::System.Windows.Forms.ToolStripMenuItem();
            this.tableToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.insertTableToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuInsertTable = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuColumnLeft = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuColumnRight = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuRowAbove = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuRowBelow = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuDeleteTable = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuInsTable = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuInsCols = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuInsRows = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuMergeCells = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuSplitCells = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuTablePropert = new global::System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuAutoFit = new global::System.Windows.Forms.ToolStripMenuItem();
            this.legendToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.taggedDataToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.untaggedDataToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.unprocessedDataToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.EditorControl = new global::TXTextControl.TextControl();
            this.FormatBar = new global::TXTextControl.ButtonBar();
            this.RulerBarTop = new global::TXTextControl.RulerBar();
            this.RulerBarLeft = new global::TXTextControl.RulerBar();
            this.chkBoxNoteColumn = new global::System.Windows.Forms.CheckBox();
            this.buttonAutoTag = new global::System.Windows.Forms.Button();
            this.btnAttachDetach = new global::System.Windows.Forms.Button();
            this.panel1 = new global::System.Windows.Forms.Panel();
            this.pbSearch = new global::System.Windows.Forms.PictureBox();
            this.txtSearchRich = new global::System.Windows.Forms.RichTextBox();
            this.chkBoxRowWise = new global::System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
            this.formatPainter = new global::System.Windows.Forms.Button();
            this.flowLayoutPanel = new global::System.Windows.Forms.FlowLayoutPanel();
            this.progressBar = new global::System.Windows.Forms.ProgressBar();
            this.labelWait = new global::System.Windows.Forms.Label();
            this.zoomControl1 = new global::iFile.iFileCustom.UI.UserControls.ZoomControl();
            this.draftCopy = new global::System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1 = new global::System.Windows.Forms.FlowLayoutPanel();
            this.btnSave = new global::System.Windows.Forms.Button();
            this.FillerPanelForFlowLayout = new global::System.Windows.Forms.Panel();
            this.contextMenuImageRightClick = new global::System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuEditor.SuspendLayout();
            this.EditorMenuStrip.SuspendLayout();
            this.panel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize) (this.pbSearch)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.contextMenuImageRightClick.SuspendLayout();
            this.SuspendLayout();
            //
            // ContextMenuEditor
            //
            this.ContextMenuEditor.Items.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.ContextMenuCut,
                    this.ContextMenuCopy,
                    this.ContextMenuPaste,
                    this.ContextMenuChar,
                    this.toolStripSeparator6,
                    this.splitCellsToolStripMenuItem,
                    this.mergeCellsToolStripMenuItem,
                    this.ContextAutoFit,
                    this.ContextMenuTablePropties,
                    this.tableToolStripMenuItem1,
                    this.ContextMenuDeleteTable});
            this.ContextMenuEditor.Name = "ContextMenuEditor";
            this.ContextMenuEditor.Size = new global::System.Drawing.Size(158, 230);
            this.ContextMenuEditor.Opening +=
                new global::System.ComponentModel.CancelEventHandler(this.ContextMenuEditor_Opening);
            //
            // ContextMenuCut
            //
            this.ContextMenuCut.Name = "ContextMenuCut";
            this.ContextMenuCut.Size = new global::System.Drawing.Size(157, 22);
            this.ContextMenuCut.Tag = "Cut";
            this.ContextMenuCut.Text = "Cut";
            this.ContextMenuCut.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // ContextMenuCopy
            //
            this.ContextMenuCopy.Name = "ContextMenuCopy";
            this.ContextMenuCopy.Size = new global::System.Drawing.Size(157, 22);
            this.ContextMenuCopy.Tag = "Copy";
            this.ContextMenuCopy.Text = "Copy";
            this.ContextMenuCopy.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // ContextMenuPaste
            //
            this.ContextMenuPaste.Name = "ContextMenuPaste";
            this.ContextMenuPaste.Size = new global::System.Drawing.Size(157, 22);
            this.ContextMenuPaste.Tag = "Paste";
            this.ContextMenuPaste.Text = "Paste";
            this.ContextMenuPaste.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // ContextMenuChar
            //
            this.ContextMenuChar.Name = "ContextMenuChar";
            this.ContextMenuChar.Size = new global::System.Drawing.Size(157, 22);
            this.ContextMenuChar.Tag = "FontDlg";
            this.ContextMenuChar.Text = "Character";
            this.ContextMenuChar.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // toolStripSeparator6
            //
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new global::System.Drawing.Size(154, 6);
            //
            // splitCellsToolStripMenuItem
            //
            this.splitCellsToolStripMenuItem.Name = "splitCellsToolStripMenuItem";
            this.splitCellsToolStripMenuItem.Size = new global::System.Drawing.Size(157, 22);
            this.splitCellsToolStripMenuItem.Tag = "SplitCells";
            this.splitCellsToolStripMenuItem.Text = "Split Cells";
            this.splitCellsToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // mergeCellsToolStripMenuItem
            //
            this.mergeCellsToolStripMenuItem.Name = "mergeCellsToolStripMenuItem";
            this.mergeCellsToolStripMenuItem.Size = new global::System.Drawing.Size(157, 22);
            this.mergeCellsToolStripMenuItem.Tag = "MergeCells";
            this.mergeCellsToolStripMenuItem.Text = "Merge Cells";
            this.mergeCellsToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // ContextAutoFit
            //
            this.ContextAutoFit.Name = "ContextAutoFit";
            this.ContextAutoFit.Size = new global::System.Drawing.Size(157, 22);
            this.ContextAutoFit.Tag = "AutoFitSingleTable";
            this.ContextAutoFit.Text = "Autofit To Page";
            this.ContextAutoFit.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // ContextMenuTablePropties
            //
            this.ContextMenuTablePropties.Name = "ContextMenuTablePropties";
            this.ContextMenuTablePropties.Size = new global::System.Drawing.Size(157, 22);
            this.ContextMenuTablePropties.Tag = "TableProp";
            this.ContextMenuTablePropties.Text = "Table Properties";
            this.ContextMenuTablePropties.Visible = false;
            this.ContextMenuTablePropties.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // tableToolStripMenuItem1
            //
            this.tableToolStripMenuItem1.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.insertToolStripMenuItem,
                    this.columnToTheLeftToolStripMenuItem,
                    this.columnToTheLeftToolStripMenuItem1,
                    this.rowsAboveToolStripMenuItem,
                    this.rowsBelowToolStripMenuItem});
            this.tableToolStripMenuItem1.Name = "tableToolStripMenuItem1";
            this.tableToolStripMenuItem1.Size = new global::System.Drawing.Size(157, 22);
            this.tableToolStripMenuItem1.Text = "Table";
            this.tableToolStripMenuItem1.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // insertToolStripMenuItem
            //
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.Size = new global::System.Drawing.Size(185, 22);
            this.insertToolStripMenuItem.Tag = "InsTable";
            this.insertToolStripMenuItem.Text = "Insert";
            this.insertToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // columnToTheLeftToolStripMenuItem
            //
            this.columnToTheLeftToolStripMenuItem.Name = "columnToTheLeftToolStripMenuItem";
            this.columnToTheLeftToolStripMenuItem.Size = new global::System.Drawing.Size(185, 22);
            this.columnToTheLeftToolStripMenuItem.Tag = "ColumnLeft";
            this.columnToTheLeftToolStripMenuItem.Text = "Column To The Left";
            this.columnToTheLeftToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // columnToTheLeftToolStripMenuItem1
            //
            this.columnToTheLeftToolStripMenuItem1.Name = "columnToTheLeftToolStripMenuItem1";
            this.columnToTheLeftToolStripMenuItem1.Size = new global::System.Drawing.Size(185, 22);
            this.columnToTheLeftToolStripMenuItem1.Tag = "ColRight";
            this.columnToTheLeftToolStripMenuItem1.Text = "Column To The Right";
            this.columnToTheLeftToolStripMenuItem1.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // rowsAboveToolStripMenuItem
            //
            this.rowsAboveToolStripMenuItem.Name = "rowsAboveToolStripMenuItem";
            this.rowsAboveToolStripMenuItem.Size = new global::System.Drawing.Size(185, 22);
            this.rowsAboveToolStripMenuItem.Tag = "RowAbove";
            this.rowsAboveToolStripMenuItem.Text = "Rows Above";
            this.rowsAboveToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // rowsBelowToolStripMenuItem
            //
            this.rowsBelowToolStripMenuItem.Name = "rowsBelowToolStripMenuItem";
            this.rowsBelowToolStripMenuItem.Size = new global::System.Drawing.Size(185, 22);
            this.rowsBelowToolStripMenuItem.Tag = "RowBelow";
            this.rowsBelowToolStripMenuItem.Text = "Rows Below";
            this.rowsBelowToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // ContextMenuDeleteTable
            //
            this.ContextMenuDeleteTable.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.tableToolStripMenuItem2,
                    this.columnToolStripMenuItem,
                    this.rowToolStripMenuItem});
            this.ContextMenuDeleteTable.Name = "ContextMenuDeleteTable";
            this.ContextMenuDeleteTable.Size = new global::System.Drawing.Size(157, 22);
            this.ContextMenuDeleteTable.Text = "Delete";
            this.ContextMenuDeleteTable.Visible = false;
            //
            // tableToolStripMenuItem2
            //
            this.tableToolStripMenuItem2.Name = "tableToolStripMenuItem2";
            this.tableToolStripMenuItem2.Size = new global::System.Drawing.Size(117, 22);
            this.tableToolStripMenuItem2.Tag = "DelTable";
            this.tableToolStripMenuItem2.Text = "Table";
            this.tableToolStripMenuItem2.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // columnToolStripMenuItem
            //
            this.columnToolStripMenuItem.Name = "columnToolStripMenuItem";
            this.columnToolStripMenuItem.Size = new global::System.Drawing.Size(117, 22);
            this.columnToolStripMenuItem.Tag = "DeleteCol";
            this.columnToolStripMenuItem.Text = "Column";
            this.columnToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // rowToolStripMenuItem
            //
            this.rowToolStripMenuItem.Name = "rowToolStripMenuItem";
            this.rowToolStripMenuItem.Size = new global::System.Drawing.Size(117, 22);
            this.rowToolStripMenuItem.Tag = "DelRow";
            this.rowToolStripMenuItem.Text = "Row";
            this.rowToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // EditorMenuStrip
            //
            this.EditorMenuStrip.BackColor = global::System.Drawing.Color.Transparent;
            this.EditorMenuStrip.Items.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.FileToolStripMenuItem,
                    this.editToolStripMenuItem,
                    this.viewToolStripMenuItem,
                    this.formatToolStripMenuItem,
                    this.tableToolStripMenuItem,
                    this.legendToolStripMenuItem});
            this.EditorMenuStrip.Location = new global::System.Drawing.Point(0, 0);
            this.EditorMenuStrip.Name = "EditorMenuStrip";
            this.EditorMenuStrip.Size = new global::System.Drawing.Size(919, 24);
            this.EditorMenuStrip.TabIndex = 4;
            this.EditorMenuStrip.Text = "Editor Menu Strip";
            //
            // FileToolStripMenuItem
            //
            this.FileToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.StripMenuNew,
                    this.StripMenuSave,
                    this.saveFileAsToolStripMenuItem,
                    this.toolStripSeparator1,
                    this.StripMenuPageSetup,
                    this.StripMenuPrintPreview,
                    this.StripMenuPrint,
                    this.toolStripSeparator9,
                    this.StripMenuExit});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new global::System.Drawing.Size(37, 20);
            this.FileToolStripMenuItem.Text = "&File";
            //
            // StripMenuNew
            //
            this.StripMenuNew.Name = "StripMenuNew";
            this.StripMenuNew.ShortcutKeyDisplayString = "Ctrl+O";
            this.StripMenuNew.ShortcutKeys =
                ((global::System.Windows.Forms.Keys) ((global::System.Windows.Forms.Keys.O | global::System.Windows.Forms.Keys.Control)));
            this.StripMenuNew.Size = new global::System.Drawing.Size(167, 22);
            this.StripMenuNew.Tag = "OpenFile";
            this.StripMenuNew.Text = "Open File";
            this.StripMenuNew.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuSave
            //
            this.StripMenuSave.Name = "StripMenuSave";
            this.StripMenuSave.ShortcutKeyDisplayString = "Ctrl+S";
            this.StripMenuSave.ShortcutKeys =
                ((global::System.Windows.Forms.Keys) ((global::System.Windows.Forms.Keys.S | global::System.Windows.Forms.Keys.Control)));
            this.StripMenuSave.Size = new global::System.Drawing.Size(167, 22);
            this.StripMenuSave.Tag = "SaveText";
            this.StripMenuSave.Text = "Save Text";
            this.StripMenuSave.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // saveFileAsToolStripMenuItem
            //
            this.saveFileAsToolStripMenuItem.Name = "saveFileAsToolStripMenuItem";
            this.saveFileAsToolStripMenuItem.Size = new global::System.Drawing.Size(167, 22);
            this.saveFileAsToolStripMenuItem.Tag = "SaveFileAs";
            this.saveFileAsToolStripMenuItem.Text = "Save File As";
            this.saveFileAsToolStripMenuItem.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new global::System.Drawing.Size(164, 6);
            //
            // StripMenuPageSetup
            //
            this.StripMenuPageSetup.Name = "StripMenuPageSetup";
            this.StripMenuPageSetup.Size = new global::System.Drawing.Size(167, 22);
            this.StripMenuPageSetup.Tag = "PageSetup";
            this.StripMenuPageSetup.Text = "Page Setup";
            this.StripMenuPageSetup.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuPrintPreview
            //
            this.StripMenuPrintPreview.Name = "StripMenuPrintPreview";
            this.StripMenuPrintPreview.Size = new global::System.Drawing.Size(167, 22);
            this.StripMenuPrintPreview.Tag = "PrintPrev";
            this.StripMenuPrintPreview.Text = "Print Preview";
            this.StripMenuPrintPreview.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuPrint
            //
            this.StripMenuPrint.Name = "StripMenuPrint";
            this.StripMenuPrint.ShortcutKeyDisplayString = "Ctrl+P";
            this.StripMenuPrint.ShortcutKeys =
                ((global::System.Windows.Forms.Keys) ((global::System.Windows.Forms.Keys.P | global::System.Windows.Forms.Keys.Control)));
            this.StripMenuPrint.Size = new global::System.Drawing.Size(167, 22);
            this.StripMenuPrint.Tag = "Print";
            this.StripMenuPrint.Text = "Print";
            this.StripMenuPrint.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // toolStripSeparator9
            //
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new global::System.Drawing.Size(164, 6);
            //
            // StripMenuExit
            //
            this.StripMenuExit.Name = "StripMenuExit";
            this.StripMenuExit.ShortcutKeyDisplayString = "";
            this.StripMenuExit.ShortcutKeys =
                ((global::System.Windows.Forms.Keys) ((global::System.Windows.Forms.Keys.F4 | global::System.Windows.Forms.Keys.Alt)));
            this.StripMenuExit.Size = new global::System.Drawing.Size(167, 22);
            this.StripMenuExit.Tag = "Exit";
            this.StripMenuExit.Text = "E&xit";
            this.StripMenuExit.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // editToolStripMenuItem
            //
            this.editToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.StripMenuUndo,
                    this.StripMenuRedo,
                    this.toolStripSeparator5,
                    this.StripMenuCut,
                    this.StripMenuCopy,
                    this.StripMenuPaste,
                    this.StripMenuDelete,
                    this.toolStripSeparator3,
                    this.StripMenuSelectAll,
                    this.toolStripSeparator4,
                    this.StripMenuFind,
                    this.StripMenuReplace,
                    this.StripMenuJumpToPage});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new global::System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            //
            // StripMenuUndo
            //
            this.StripMenuUndo.Name = "StripMenuUndo";
            this.StripMenuUndo.ShortcutKeyDisplayString = "Ctrl+Z";
            this.StripMenuUndo.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuUndo.Tag = "Undo";
            this.StripMenuUndo.Text = "Undo";
            this.StripMenuUndo.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuRedo
            //
            this.StripMenuRedo.Name = "StripMenuRedo";
            this.StripMenuRedo.ShortcutKeyDisplayString = "Ctrl+Y";
            this.StripMenuRedo.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuRedo.Tag = "Redo";
            this.StripMenuRedo.Text = "Redo";
            this.StripMenuRedo.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // toolStripSeparator5
            //
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new global::System.Drawing.Size(186, 6);
            //
            // StripMenuCut
            //
            this.StripMenuCut.Name = "StripMenuCut";
            this.StripMenuCut.ShortcutKeyDisplayString = "Ctrl+X";
            this.StripMenuCut.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuCut.Tag = "Cut";
            this.StripMenuCut.Text = "Cut";
            this.StripMenuCut.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuCopy
            //
            this.StripMenuCopy.Name = "StripMenuCopy";
            this.StripMenuCopy.ShortcutKeyDisplayString = "Ctrl+C";
            this.StripMenuCopy.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuCopy.Tag = "Copy";
            this.StripMenuCopy.Text = "Copy";
            this.StripMenuCopy.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuPaste
            //
            this.StripMenuPaste.Name = "StripMenuPaste";
            this.StripMenuPaste.ShortcutKeyDisplayString = "Ctrl+V";
            this.StripMenuPaste.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuPaste.Tag = "Paste";
            this.StripMenuPaste.Text = "Paste";
            this.StripMenuPaste.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuDelete
            //
            this.StripMenuDelete.Name = "StripMenuDelete";
            this.StripMenuDelete.ShortcutKeyDisplayString = "Del";
            this.StripMenuDelete.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuDelete.Tag = "Delete";
            this.StripMenuDelete.Text = "Delete";
            this.StripMenuDelete.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new global::System.Drawing.Size(186, 6);
            //
            // StripMenuSelectAll
            //
            this.StripMenuSelectAll.Name = "StripMenuSelectAll";
            this.StripMenuSelectAll.ShortcutKeyDisplayString = "Ctrl+A";
            this.StripMenuSelectAll.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuSelectAll.Tag = "SelectAll";
            this.StripMenuSelectAll.Text = "Select All";
            this.StripMenuSelectAll.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // toolStripSeparator4
            //
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new global::System.Drawing.Size(186, 6);
            //
            // StripMenuFind
            //
            this.StripMenuFind.Name = "StripMenuFind";
            this.StripMenuFind.ShortcutKeyDisplayString = "Ctrl+F";
            this.StripMenuFind.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuFind.Tag = "Find";
            this.StripMenuFind.Text = "Find";
            this.StripMenuFind.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuReplace
            //
            this.StripMenuReplace.Name = "StripMenuReplace";
            this.StripMenuReplace.ShortcutKeyDisplayString = "Ctrl+R";
            this.StripMenuReplace.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuReplace.Tag = "Replace";
            this.StripMenuReplace.Text = "Replace";
            this.StripMenuReplace.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuJumpToPage
            //
            this.StripMenuJumpToPage.Name = "StripMenuJumpToPage";
            this.StripMenuJumpToPage.ShortcutKeyDisplayString = "Ctrl+G";
            this.StripMenuJumpToPage.Size = new global::System.Drawing.Size(189, 22);
            this.StripMenuJumpToPage.Tag = "JumptoPage";
            this.StripMenuJumpToPage.Text = "Jump To Page";
            this.StripMenuJumpToPage.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // viewToolStripMenuItem
            //
            this.viewToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.StripMenuFormat,
                    this.StripMenuZoom,
                    this.stripMenuHorizontal,
                    this.stripMenuVertical});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new global::System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            //
            // StripMenuFormat
            //
            this.StripMenuFormat.Name = "StripMenuFormat";
            this.StripMenuFormat.Size = new global::System.Drawing.Size(159, 22);
            this.StripMenuFormat.Tag = "FormatBr";
            this.StripMenuFormat.Text = "Format Bar";
            this.StripMenuFormat.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuZoom
            //
            this.StripMenuZoom.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {this.StripMenu25, this.StripMenu50, this.StripMenu75, this.StripMenu100});
            this.StripMenuZoom.Name = "StripMenuZoom";
            this.StripMenuZoom.Size = new global::System.Drawing.Size(159, 22);
            this.StripMenuZoom.Text = "Zoom";
            //
            // StripMenu25
            //
            this.StripMenu25.Name = "StripMenu25";
            this.StripMenu25.Size = new global::System.Drawing.Size(102, 22);
            this.StripMenu25.Tag = "25%";
            this.StripMenu25.Text = "25%";
            this.StripMenu25.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenu50
            //
            this.StripMenu50.Name = "StripMenu50";
            this.StripMenu50.Size = new global::System.Drawing.Size(102, 22);
            this.StripMenu50.Tag = "50%";
            this.StripMenu50.Text = "50%";
            this.StripMenu50.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenu75
            //
            this.StripMenu75.Name = "StripMenu75";
            this.StripMenu75.Size = new global::System.Drawing.Size(102, 22);
            this.StripMenu75.Tag = "75%";
            this.StripMenu75.Text = "75%";
            this.StripMenu75.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenu100
            //
            this.StripMenu100.Name = "StripMenu100";
            this.StripMenu100.Size = new global::System.Drawing.Size(102, 22);
            this.StripMenu100.Tag = "100%";
            this.StripMenu100.Text = "100%";
            this.StripMenu100.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // stripMenuHorizontal
            //
            this.stripMenuHorizontal.Name = "stripMenuHorizontal";
            this.stripMenuHorizontal.Size = new global::System.Drawing.Size(159, 22);
            this.stripMenuHorizontal.Tag = "horizontalRuler";
            this.stripMenuHorizontal.Text = "Horizontal Ruler";
            this.stripMenuHorizontal.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // stripMenuVertical
            //
            this.stripMenuVertical.Name = "stripMenuVertical";
            this.stripMenuVertical.Size = new global::System.Drawing.Size(159, 22);
            this.stripMenuVertical.Tag = "verticalRuler";
            this.stripMenuVertical.Text = "Vertical Ruler";
            this.stripMenuVertical.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // formatToolStripMenuItem
            //
            this.formatToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.StripMenuFont,
                    this.StripMenuPara,
                    this.StripMenuTextColor,
                    this.StripMenuTextBg,
                    this.sampleToolStripMenuItem,
                    this.toolStripSeparator10,
                    this.toolStripMenuBreak,
                    this.StripMenuPortrait,
                    this.StripMenuLandscape});
            this.formatToolStripMenuItem.Name = "formatToolStripMenuItem";
            this.formatToolStripMenuItem.Size = new global::System.Drawing.Size(57, 20);
            this.formatToolStripMenuItem.Text = "F&ormat";
            //
            // StripMenuFont
            //
            this.StripMenuFont.Name = "StripMenuFont";
            this.StripMenuFont.Size = new global::System.Drawing.Size(194, 22);
            this.StripMenuFont.Tag = "FontDlg";
            this.StripMenuFont.Text = "Character";
            this.StripMenuFont.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuPara
            //
            this.StripMenuPara.Name = "StripMenuPara";
            this.StripMenuPara.Size = new global::System.Drawing.Size(194, 22);
            this.StripMenuPara.Tag = "Para";
            this.StripMenuPara.Text = "Paragraph";
            this.StripMenuPara.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuTextColor
            //
            this.StripMenuTextColor.Name = "StripMenuTextColor";
            this.StripMenuTextColor.Size = new global::System.Drawing.Size(194, 22);
            this.StripMenuTextColor.Tag = "TextColor";
            this.StripMenuTextColor.Text = "Text Color";
            this.StripMenuTextColor.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuTextBg
            //
            this.StripMenuTextBg.Name = "StripMenuTextBg";
            this.StripMenuTextBg.Size = new global::System.Drawing.Size(194, 22);
            this.StripMenuTextBg.Tag = "TextBgColor";
            this.StripMenuTextBg.Text = "Text Background Color";
            this.StripMenuTextBg.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // sampleToolStripMenuItem
            //
            this.sampleToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {this.StripMenuIncIndent, this.StripMenuDecIndent});
            this.sampleToolStripMenuItem.Name = "sampleToolStripMenuItem";
            this.sampleToolStripMenuItem.Size = new global::System.Drawing.Size(194, 22);
            this.sampleToolStripMenuItem.Text = "Indent";
            //
            // StripMenuIncIndent
            //
            this.StripMenuIncIndent.Name = "StripMenuIncIndent";
            this.StripMenuIncIndent.Size = new global::System.Drawing.Size(158, 22);
            this.StripMenuIncIndent.Tag = "IncIndent";
            this.StripMenuIncIndent.Text = "Increase Indent";
            this.StripMenuIncIndent.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuDecIndent
            //
            this.StripMenuDecIndent.Name = "StripMenuDecIndent";
            this.StripMenuDecIndent.Size = new global::System.Drawing.Size(158, 22);
            this.StripMenuDecIndent.Tag = "DecIndent";
            this.StripMenuDecIndent.Text = "Decrease Indent";
            this.StripMenuDecIndent.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // toolStripSeparator10
            //
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new global::System.Drawing.Size(191, 6);
            //
            // toolStripMenuBreak
            //
            this.toolStripMenuBreak.Name = "toolStripMenuBreak";
            this.toolStripMenuBreak.Size = new global::System.Drawing.Size(194, 22);
            this.toolStripMenuBreak.Tag = "SectionBreak";
            this.toolStripMenuBreak.Text = "Insert Break";
            this.toolStripMenuBreak.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuPortrait
            //
            this.StripMenuPortrait.Name = "StripMenuPortrait";
            this.StripMenuPortrait.Size = new global::System.Drawing.Size(194, 22);
            this.StripMenuPortrait.Tag = "Portrait";
            this.StripMenuPortrait.Text = "Add Page";
            this.StripMenuPortrait.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuLandscape
            //
            this.StripMenuLandscape.Name = "StripMenuLandscape";
            this.StripMenuLandscape.Size = new global::System.Drawing.Size(194, 22);
            this.StripMenuLandscape.Tag = "LandScape";
            this.StripMenuLandscape.Text = "Add Landscape page";
            this.StripMenuLandscape.Visible = false;
            this.StripMenuLandscape.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // tableToolStripMenuItem
            //
            this.tableToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.insertTableToolStripMenuItem,
                    this.StripMenuDeleteTable,
                    this.StripMenuMergeCells,
                    this.StripMenuSplitCells,
                    this.StripMenuTablePropert,
                    this.StripMenuAutoFit});
            this.tableToolStripMenuItem.Name = "tableToolStripMenuItem";
            this.tableToolStripMenuItem.Size = new global::System.Drawing.Size(46, 20);
            this.tableToolStripMenuItem.Text = "&Table";
            this.tableToolStripMenuItem.DropDownOpened += new global::System.EventHandler(this.MenuTable_Popup);
            //
            // insertTableToolStripMenuItem
            //
            this.insertTableToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.StripMenuInsertTable,
                    this.StripMenuColumnLeft,
                    this.StripMenuColumnRight,
                    this.StripMenuRowAbove,
                    this.StripMenuRowBelow});
            this.insertTableToolStripMenuItem.Name = "insertTableToolStripMenuItem";
            this.insertTableToolStripMenuItem.Size = new global::System.Drawing.Size(163, 22);
            this.insertTableToolStripMenuItem.Text = "Insert";
            //
            // StripMenuInsertTable
            //
            this.StripMenuInsertTable.Name = "StripMenuInsertTable";
            this.StripMenuInsertTable.Size = new global::System.Drawing.Size(185, 22);
            this.StripMenuInsertTable.Tag = "InsTable";
            this.StripMenuInsertTable.Text = "Table";
            this.StripMenuInsertTable.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuColumnLeft
            //
            this.StripMenuColumnLeft.Name = "StripMenuColumnLeft";
            this.StripMenuColumnLeft.Size = new global::System.Drawing.Size(185, 22);
            this.StripMenuColumnLeft.Tag = "ColumnLeft";
            this.StripMenuColumnLeft.Text = "Column To The Left";
            this.StripMenuColumnLeft.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuColumnRight
            //
            this.StripMenuColumnRight.Name = "StripMenuColumnRight";
            this.StripMenuColumnRight.Size = new global::System.Drawing.Size(185, 22);
            this.StripMenuColumnRight.Tag = "ColRight";
            this.StripMenuColumnRight.Text = "Column To The Right";
            this.StripMenuColumnRight.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuRowAbove
            //
            this.StripMenuRowAbove.Name = "StripMenuRowAbove";
            this.StripMenuRowAbove.Size = new global::System.Drawing.Size(185, 22);
            this.StripMenuRowAbove.Tag = "RowAbove";
            this.StripMenuRowAbove.Text = "Row Above";
            this.StripMenuRowAbove.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuRowBelow
            //
            this.StripMenuRowBelow.Name = "StripMenuRowBelow";
            this.StripMenuRowBelow.Size = new global::System.Drawing.Size(185, 22);
            this.StripMenuRowBelow.Tag = "RowBelow";
            this.StripMenuRowBelow.Text = "Row Below";
            this.StripMenuRowBelow.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuDeleteTable
            //
            this.StripMenuDeleteTable.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {this.StripMenuInsTable, this.StripMenuInsCols, this.StripMenuInsRows});
            this.StripMenuDeleteTable.Name = "StripMenuDeleteTable";
            this.StripMenuDeleteTable.Size = new global::System.Drawing.Size(163, 22);
            this.StripMenuDeleteTable.Text = "Delete";
            //
            // StripMenuInsTable
            //
            this.StripMenuInsTable.Name = "StripMenuInsTable";
            this.StripMenuInsTable.Size = new global::System.Drawing.Size(122, 22);
            this.StripMenuInsTable.Tag = "DelTable";
            this.StripMenuInsTable.Text = "Table";
            this.StripMenuInsTable.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuInsCols
            //
            this.StripMenuInsCols.Name = "StripMenuInsCols";
            this.StripMenuInsCols.Size = new global::System.Drawing.Size(122, 22);
            this.StripMenuInsCols.Tag = "DeleteCol";
            this.StripMenuInsCols.Text = "Columns";
            this.StripMenuInsCols.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuInsRows
            //
            this.StripMenuInsRows.Name = "StripMenuInsRows";
            this.StripMenuInsRows.Size = new global::System.Drawing.Size(122, 22);
            this.StripMenuInsRows.Tag = "DelRow";
            this.StripMenuInsRows.Text = "Rows";
            this.StripMenuInsRows.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuMergeCells
            //
            this.StripMenuMergeCells.Name = "StripMenuMergeCells";
            this.StripMenuMergeCells.Size = new global::System.Drawing.Size(163, 22);
            this.StripMenuMergeCells.Tag = "MergeCells";
            this.StripMenuMergeCells.Text = "Merge Cells";
            this.StripMenuMergeCells.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuSplitCells
            //
            this.StripMenuSplitCells.Name = "StripMenuSplitCells";
            this.StripMenuSplitCells.Size = new global::System.Drawing.Size(163, 22);
            this.StripMenuSplitCells.Tag = "SplitCells";
            this.StripMenuSplitCells.Text = "Split Cells";
            this.StripMenuSplitCells.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuTablePropert
            //
            this.StripMenuTablePropert.Name = "StripMenuTablePropert";
            this.StripMenuTablePropert.Size = new global::System.Drawing.Size(163, 22);
            this.StripMenuTablePropert.Tag = "TableProp";
            this.StripMenuTablePropert.Text = "Properties";
            this.StripMenuTablePropert.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // StripMenuAutoFit
            //
            this.StripMenuAutoFit.Name = "StripMenuAutoFit";
            this.StripMenuAutoFit.Size = new global::System.Drawing.Size(163, 22);
            this.StripMenuAutoFit.Tag = "AutoFitTable";
            this.StripMenuAutoFit.Text = "Autofit All Tables";
            this.StripMenuAutoFit.Click += new global::System.EventHandler(this.Menu_Click);
            //
            // legendToolStripMenuItem
            //
            this.legendToolStripMenuItem.DropDownItems.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {
                    this.taggedDataToolStripMenuItem,
                    this.untaggedDataToolStripMenuItem,
                    this.unprocessedDataToolStripMenuItem});
            this.legendToolStripMenuItem.Name = "legendToolStripMenuItem";
            this.legendToolStripMenuItem.Size = new global::System.Drawing.Size(58, 20);
            this.legendToolStripMenuItem.Text = "Legend";
            this.legendToolStripMenuItem.Visible = false;
            //
            // taggedDataToolStripMenuItem
            //
            this.taggedDataToolStripMenuItem.BackgroundImage =
                ((global::System.Drawing.Image) (resources.GetObject("taggedDataToolStripMenuItem.BackgroundImage")));
            this.taggedDataToolStripMenuItem.Image =
                ((global::System.Drawing.Image) (resources.GetObject("taggedDataToolStripMenuItem.Image")));
            this.taggedDataToolStripMenuItem.Name = "taggedDataToolStripMenuItem";
            this.taggedDataToolStripMenuItem.Size = new global::System.Drawing.Size(168, 22);
            this.taggedDataToolStripMenuItem.Text = "Tagged data";
            //
            // untaggedDataToolStripMenuItem
            //
            this.untaggedDataToolStripMenuItem.BackgroundImage = global::iFile.Properties.Resources.Untagged;
            this.untaggedDataToolStripMenuItem.Image = global::iFile.Properties.Resources.Untagged;
            this.untaggedDataToolStripMenuItem.Name = "untaggedDataToolStripMenuItem";
            this.untaggedDataToolStripMenuItem.Size = new global::System.Drawing.Size(168, 22);
            this.untaggedDataToolStripMenuItem.Text = "Untagged data";
            //
            // unprocessedDataToolStripMenuItem
            //
            this.unprocessedDataToolStripMenuItem.BackgroundImage = global::iFile.Properties.Resources.Unprocessed;
            this.unprocessedDataToolStripMenuItem.Image = global::iFile.Properties.Resources.Unprocessed;
            this.unprocessedDataToolStripMenuItem.Name = "unprocessedDataToolStripMenuItem";
            this.unprocessedDataToolStripMenuItem.Size = new global::System.Drawing.Size(168, 22);
            this.unprocessedDataToolStripMenuItem.Text = "Unprocessed data";
            //
            // EditorControl
            //
            this.EditorControl.AllowDrag = true;
            this.EditorControl.AllowDrop = true;
            this.EditorControl.BackColor = global::System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))),
                ((int) (((byte) (255)))));
            this.EditorControl.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.EditorControl.BackgroundStyle = global::TXTextControl.BackgroundStyle.Printable;
            this.EditorControl.ButtonBar = this.FormatBar;
            this.EditorControl.ContextMenuStrip = this.ContextMenuEditor;
            this.EditorControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.EditorControl.Font = new global::System.Drawing.Font("Times New Roman", 12F, global::System.Drawing.FontStyle.Regular,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.EditorControl.HideSelection = false;
            this.EditorControl.IsSpellCheckingEnabled = true;
            this.EditorControl.Location = new global::System.Drawing.Point(25, 148);
            this.EditorControl.Name = "EditorControl";
            this.EditorControl.RulerBar = this.RulerBarTop;
            this.EditorControl.Size = new global::System.Drawing.Size(894, 400);
            this.EditorControl.TabIndex = 0;
            this.EditorControl.TextBackColor = global::System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (255)))),
                ((int) (((byte) (255)))));
            this.EditorControl.UserNames = null;
            this.EditorControl.VerticalRulerBar = this.RulerBarLeft;
            this.EditorControl.Changed += new global::System.EventHandler(this.EditorControl_Changed);
            this.EditorControl.Zoomed += new global::System.EventHandler(this.EditorControl_Zoomed);
            this.EditorControl.ImageRightClicked += new global::TXTextControl.ImageEventHandler(this.EditorControl_ImageRightClicked);
            this.EditorControl.DragDrop += new global::System.Windows.Forms.DragEventHandler(this.EditorControl_DragDrop);
            this.EditorControl.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.EditorControl_KeyDown);
            this.EditorControl.KeyUp += new global::System.Windows.Forms.KeyEventHandler(this.EditorControl_KeyUp);
            this.EditorControl.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.EditorControl_MouseDown);
            this.EditorControl.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.EditorControl_MouseUp);
            //
            // FormatBar
            //
            this.FormatBar.BackColor = global::System.Drawing.Color.White;
            this.FormatBar.Location = new global::System.Drawing.Point(3, 3);
            this.FormatBar.Name = "FormatBar";
            this.FormatBar.Size = new global::System.Drawing.Size(864, 29);
            this.FormatBar.TabIndex = 6;
            //
            // RulerBarTop
            //
            this.RulerBarTop.BackColor = global::System.Drawing.Color.White;
            this.RulerBarTop.DisplayColors.BackColor = global::System.Drawing.SystemColors.Control;
            this.RulerBarTop.DisplayColors.GradientBackColor = global::System.Drawing.SystemColors.Control;
            this.RulerBarTop.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.RulerBarTop.Location = new global::System.Drawing.Point(0, 123);
            this.RulerBarTop.Name = "RulerBarTop";
            this.RulerBarTop.Size = new global::System.Drawing.Size(919, 25);
            this.RulerBarTop.TabIndex = 1;
            this.RulerBarTop.Text = "Top Ruler";
            this.RulerBarTop.Visible = false;
            //
            // RulerBarLeft
            //
            this.RulerBarLeft.Alignment = global::TXTextControl.RulerBarAlignment.TopLeft;
            this.RulerBarLeft.BackColor = global::System.Drawing.Color.White;
            this.RulerBarLeft.DisplayColors.BackColor = global::System.Drawing.SystemColors.Control;
            this.RulerBarLeft.DisplayColors.GradientBackColor = global::System.Drawing.SystemColors.Control;
            this.RulerBarLeft.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.RulerBarLeft.Location = new global::System.Drawing.Point(0, 148);
            this.RulerBarLeft.Name = "RulerBarLeft";
            this.RulerBarLeft.Size = new global::System.Drawing.Size(25, 400);
            this.RulerBarLeft.TabIndex = 7;
            this.RulerBarLeft.Text = "Ruler Left";
            this.RulerBarLeft.Visible = false;
            //
            // chkBoxNoteColumn
            //
            this.chkBoxNoteColumn.AutoSize = true;
            this.chkBoxNoteColumn.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75F, global::System.Drawing.FontStyle.Regular,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.chkBoxNoteColumn.Location = new global::System.Drawing.Point(558, 8);
            this.chkBoxNoteColumn.Margin = new global::System.Windows.Forms.Padding(3, 8, 3, 3);
            this.chkBoxNoteColumn.Name = "chkBoxNoteColumn";
            this.chkBoxNoteColumn.Size = new global::System.Drawing.Size(150, 20);
            this.chkBoxNoteColumn.TabIndex = 9;
            this.chkBoxNoteColumn.Text = "Note number column";
            this.chkBoxNoteColumn.UseVisualStyleBackColor = true;
            //
            // buttonAutoTag
            //
            this.buttonAutoTag.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75F, global::System.Drawing.FontStyle.Regular,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.buttonAutoTag.Location = new global::System.Drawing.Point(71, 3);
            this.buttonAutoTag.Name = "buttonAutoTag";
            this.buttonAutoTag.Size = new global::System.Drawing.Size(73, 24);
            this.buttonAutoTag.TabIndex = 11;
            this.buttonAutoTag.Text = "Auto Tag";
            this.buttonAutoTag.UseVisualStyleBackColor = true;
            this.buttonAutoTag.Click += new global::System.EventHandler(this.buttonAutoTag_Click);
            //
            // btnAttachDetach
            //
            this.btnAttachDetach.BackColor = global::System.Drawing.Color.FromArgb(((int) (((byte) (191)))), ((int) (((byte) (161)))),
                ((int) (((byte) (47)))));
            this.btnAttachDetach.Font = new global::System.Drawing.Font("Verdana", 9F, global::System.Drawing.FontStyle.Bold,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnAttachDetach.ForeColor = global::System.Drawing.Color.White;
            this.btnAttachDetach.Location = new global::System.Drawing.Point(3, 3);
            this.btnAttachDetach.Name = "btnAttachDetach";
            this.btnAttachDetach.Size = new global::System.Drawing.Size(62, 24);
            this.btnAttachDetach.TabIndex = 12;
            this.btnAttachDetach.Text = "Attach";
            this.btnAttachDetach.UseVisualStyleBackColor = false;
            this.btnAttachDetach.Click += new global::System.EventHandler(this.btnAttachDetach_Click);
            //
            // panel1
            //
            this.panel1.Anchor = ((global::System.Windows.Forms.AnchorStyles) (((global::System.Windows.Forms.AnchorStyles.Top |
                                                                                  global::System.Windows.Forms.AnchorStyles.Left) |
                                                                                 global::System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.pbSearch);
            this.panel1.Controls.Add(this.txtSearchRich);
            this.panel1.Location = new global::System.Drawing.Point(233, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing.Size(139, 27);
            this.panel1.TabIndex = 15;
            //
            // pbSearch
            //
            this.pbSearch.Anchor = ((global::System.Windows.Forms.AnchorStyles) ((global::System.Windows.Forms.AnchorStyles.Bottom |
                                                                                   global::System.Windows.Forms.AnchorStyles.Right)));
            this.pbSearch.Image = global::iFile.Properties.Resources.search_icon_mini;
            this.pbSearch.Location = new global::System.Drawing.Point(114, 1);
            this.pbSearch.Name = "pbSearch";
            this.pbSearch.Size = new global::System.Drawing.Size(22, 22);
            this.pbSearch.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSearch.TabIndex = 7;
            this.pbSearch.TabStop = false;
            this.pbSearch.Click += new global::System.EventHandler(this.pbSearch_Click);
            this.pbSearch.Paint += new global::System.Windows.Forms.PaintEventHandler(this.pbSearch_Paint);
            //
            // txtSearchRich
            //
            this.txtSearchRich.Anchor = ((global::System.Windows.Forms.AnchorStyles) (((global::System.Windows.Forms.AnchorStyles.Top |
                                                                                         global::System.Windows.Forms.AnchorStyles.Left) |
                                                                                        global::System.Windows.Forms.AnchorStyles.Right)));
            this.txtSearchRich.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtSearchRich.Location = new global::System.Drawing.Point(3, 1);
            this.txtSearchRich.MaxLength = 40;
            this.txtSearchRich.Multiline = false;
            this.txtSearchRich.Name = "txtSearchRich";
            this.txtSearchRich.Size = new global::System.Drawing.Size(111, 22);
            this.txtSearchRich.TabIndex = 20;
            this.txtSearchRich.Text = "";
            this.txtSearchRich.Enter += new global::System.EventHandler(this.txtSearchRich_Enter);
            this.txtSearchRich.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.txtSearchRich_KeyDown);
            this.txtSearchRich.Leave += new global::System.EventHandler(this.txtSearchRich_Leave);
            //
            // chkBoxRowWise
            //
            this.chkBoxRowWise.AutoSize = true;
            this.chkBoxRowWise.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75F, global::System.Drawing.FontStyle.Regular,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.chkBoxRowWise.Location = new global::System.Drawing.Point(378, 8);
            this.chkBoxRowWise.Margin = new global::System.Windows.Forms.Padding(3, 8, 3, 3);
            this.chkBoxRowWise.Name = "chkBoxRowWise";
            this.chkBoxRowWise.Size = new global::System.Drawing.Size(174, 20);
            this.chkBoxRowWise.TabIndex = 14;
            this.chkBoxRowWise.Text = "Table selection row wise";
            this.chkBoxRowWise.UseVisualStyleBackColor = true;
            this.chkBoxRowWise.Visible = false;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.FormatBar, 0, 0);
            this.tableLayoutPanel1.Location = new global::System.Drawing.Point(3, 36);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new global::System.Drawing.Size(889, 31);
            this.tableLayoutPanel1.TabIndex = 17;
            //
            // formatPainter
            //
            this.formatPainter.BackColor = global::System.Drawing.Color.FromArgb(((int) (((byte) (191)))), ((int) (((byte) (161)))),
                ((int) (((byte) (47)))));
            this.formatPainter.Font = new global::System.Drawing.Font("Verdana", 9F, global::System.Drawing.FontStyle.Bold,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.formatPainter.ForeColor = global::System.Drawing.Color.White;
            this.formatPainter.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.formatPainter.Location = new global::System.Drawing.Point(149, 2);
            this.formatPainter.Margin = new global::System.Windows.Forms.Padding(2);
            this.formatPainter.Name = "formatPainter";
            this.formatPainter.Size = new global::System.Drawing.Size(79, 24);
            this.formatPainter.TabIndex = 15;
            this.formatPainter.Text = "Format";
            this.formatPainter.UseVisualStyleBackColor = false;
            this.formatPainter.Visible = false;
            this.formatPainter.Click += new global::System.EventHandler(this.formatPainter_Click);
            //
            // flowLayoutPanel
            //
            this.flowLayoutPanel.Controls.Add(this.progressBar);
            this.flowLayoutPanel.Controls.Add(this.labelWait);
            this.flowLayoutPanel.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel.FlowDirection = global::System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel.Location = new global::System.Drawing.Point(0, 548);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new global::System.Drawing.Size(919, 27);
            this.flowLayoutPanel.TabIndex = 14;
            //
            // progressBar
            //
            this.progressBar.Location = new global::System.Drawing.Point(664, 3);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new global::System.Drawing.Size(252, 23);
            this.progressBar.TabIndex = 1;
            this.progressBar.Visible = false;
            //
            // labelWait
            //
            this.labelWait.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9F, global::System.Drawing.FontStyle.Regular,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.labelWait.Location = new global::System.Drawing.Point(563, 0);
            this.labelWait.Name = "labelWait";
            this.labelWait.Size = new global::System.Drawing.Size(95, 23);
            this.labelWait.TabIndex = 0;
            this.labelWait.Text = "Please wait...";
            this.labelWait.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.labelWait.Visible = false;
            //
            // zoomControl1
            //
            this.zoomControl1.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
            this.zoomControl1.Dock = global::System.Windows.Forms.DockStyle.Left;
            this.zoomControl1.Font = new global::System.Drawing.Font("Verdana", 9F);
            this.zoomControl1.Location = new global::System.Drawing.Point(305, 3);
            this.zoomControl1.Margin = new global::System.Windows.Forms.Padding(4, 3, 4, 3);
            this.zoomControl1.MinimumSize = new global::System.Drawing.Size(149, 21);
            this.zoomControl1.Name = "zoomControl1";
            this.zoomControl1.RightToLeft = global::System.Windows.Forms.RightToLeft.No;
            this.zoomControl1.Size = new global::System.Drawing.Size(252, 23);
            this.zoomControl1.TabIndex = 9;
            this.zoomControl1.Value = 10;
            this.zoomControl1.ValueChanged += new global::System.EventHandler(this.zoomControl1_ValueChanged);
            //
            // draftCopy
            //
            this.draftCopy.AutoSize = true;
            this.draftCopy.BackColor = global::System.Drawing.Color.Transparent;
            this.draftCopy.Location = new global::System.Drawing.Point(304, 4);
            this.draftCopy.Name = "draftCopy";
            this.draftCopy.Size = new global::System.Drawing.Size(76, 17);
            this.draftCopy.TabIndex = 5;
            this.draftCopy.Text = "Draft Copy";
            this.draftCopy.TextAlign = global::System.Drawing.ContentAlignment.TopCenter;
            this.draftCopy.UseVisualStyleBackColor = false;
            this.draftCopy.Visible = false;
            this.draftCopy.CheckedChanged += new global::System.EventHandler(this.draftCopy_CheckedChanged_1);
            //
            // flowLayoutPanel1
            //
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.btnAttachDetach);
            this.flowLayoutPanel1.Controls.Add(this.buttonAutoTag);
            this.flowLayoutPanel1.Controls.Add(this.formatPainter);
            this.flowLayoutPanel1.Controls.Add(this.panel1);
            this.flowLayoutPanel1.Controls.Add(this.chkBoxRowWise);
            this.flowLayoutPanel1.Controls.Add(this.chkBoxNoteColumn);
            this.flowLayoutPanel1.Controls.Add(this.btnSave);
            this.flowLayoutPanel1.Controls.Add(this.tableLayoutPanel1);
            this.flowLayoutPanel1.Controls.Add(this.FillerPanelForFlowLayout);
            this.flowLayoutPanel1.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new global::System.Drawing.Point(0, 24);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new global::System.Drawing.Size(919, 99);
            this.flowLayoutPanel1.TabIndex = 18;
            //
            // btnSave
            //
            this.btnSave.BackColor = global::System.Drawing.Color.FromArgb(((int) (((byte) (191)))), ((int) (((byte) (161)))),
                ((int) (((byte) (47)))));
            this.btnSave.Font = new global::System.Drawing.Font("Verdana", 9F, global::System.Drawing.FontStyle.Bold,
                global::System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnSave.ForeColor = global::System.Drawing.Color.White;
            this.btnSave.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new global::System.Drawing.Point(713, 2);
            this.btnSave.Margin = new global::System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new global::System.Drawing.Size(79, 24);
            this.btnSave.TabIndex = 19;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new global::System.EventHandler(this.btnSave_Click);
            //
            // FillerPanelForFlowLayout
            //
            this.FillerPanelForFlowLayout.Location = new global::System.Drawing.Point(3, 73);
            this.FillerPanelForFlowLayout.Name = "FillerPanelForFlowLayout";
            this.FillerPanelForFlowLayout.Size = new global::System.Drawing.Size(49, 23);
            this.FillerPanelForFlowLayout.TabIndex = 18;
            //
            // contextMenuImageRightClick
            //
            this.contextMenuImageRightClick.Items.AddRange(
                new global::System.Windows.Forms.ToolStripItem[] {this.cutToolStripMenuItem, this.copyToolStripMenuItem, this.pasteToolStripMenuItem});
            this.contextMenuImageRightClick.Name = "contextMenuImageRightClick";
            this.contextMenuImageRightClick.Size = new global::System.Drawing.Size(103, 70);
            //
            // cutToolStripMenuItem
            //
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new global::System.Drawing.Size(102, 22);
            this.cutToolStripMenuItem.Tag = "Cut";
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // copyToolStripMenuItem
            //
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new global::System.Drawing.Size(102, 22);
            this.copyToolStripMenuItem.Tag = "Copy";
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // pasteToolStripMenuItem
            //
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new global::System.Drawing.Size(102, 22);
            this.pasteToolStripMenuItem.Tag = "Paste";
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new global::System.EventHandler(this.ContextMenu_Click);
            //
            // FrmHtmlEditor
            //
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
            this.BackgroundImage = ((global::System.Drawing.Image) (resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new global::System.Drawing.Size(919, 575);
            this.Controls.Add(this.EditorControl);
            this.Controls.Add(this.draftCopy);
            this.Controls.Add(this.RulerBarLeft);
            this.Controls.Add(this.RulerBarTop);
            this.Controls.Add(this.flowLayoutPanel);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.EditorMenuStrip);
            this.Name = "FrmHtmlEditor";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing +=
                new global::System.Windows.Forms.FormClosingEventHandler(this.FrmHtmlEditor_FormClosing);
            this.Load += new global::System.EventHandler(this.FrmHtmlEditor_Load);
            this.ContextMenuEditor.ResumeLayout(false);
            this.EditorMenuStrip.ResumeLayout(false);
            this.EditorMenuStrip.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize) (this.pbSearch)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.contextMenuImageRightClick.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
