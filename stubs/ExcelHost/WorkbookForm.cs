// Stand-in for Excel as the host of the iFile workbook customization (Excel and its VSTO runtime): the one window. It
// shows the active sheet of the workbook as a grid (cell text, back colour, column widths, hidden rows and columns),
// the visible sheets as tabs, the customization's ActionsPane at the side and a File menu. What the user does raises
// the Excel events: a cell edit writes the cell (SheetChange), selection, right-click (then the "Cell" command bar as
// the context menu), double-click (then in-cell editing, or the cell's validation list), a click on a hyperlink, a
// click on a picture (runs its OnAction), save (BeforeSave) and close (BeforeClose, then the customization's Shutdown).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    class WorkbookForm : Form
    {
        const int MarginRows = 20, MarginColumns = 5, MinRows = 50, MinColumns = 15;

        readonly Excel.ApplicationClass app;
        readonly Excel.Workbook workbook;
        readonly DataGridView grid = new DataGridView();
        readonly ToolStrip tabs = new ToolStrip();
        readonly Timer timer = new Timer();
        Excel.Worksheet shown;
        // The workbook of the running customization (null when none runs): the first, or one opened later.
        Excel.Workbook customized;
        string shownTabs = "";
        bool syncing, shutDown, editOnDoubleClick, selectionPending;

        public WorkbookForm(Excel.Application app, Excel.Workbook workbook)
        {
            this.app = (Excel.ApplicationClass)app;
            this.workbook = workbook;
            Size = new Size(1200, 800);

            grid.Dock = DockStyle.Fill;
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.RowHeadersWidth = 60;
            grid.BackgroundColor = Color.White;
            grid.CellValueNeeded += Grid_CellValueNeeded;
            grid.CellValuePushed += Grid_CellValuePushed;
            grid.CellFormatting += Grid_CellFormatting;
            grid.CellBeginEdit += Grid_CellBeginEdit;
            grid.SelectionChanged += Grid_SelectionChanged;
            grid.CellMouseDown += Grid_CellMouseDown;
            grid.CellDoubleClick += Grid_CellDoubleClick;
            grid.CellClick += Grid_CellClick;
            grid.RowPostPaint += Grid_RowPostPaint;
            grid.Scroll += delegate { ShowPictures(); };

            tabs.Dock = DockStyle.Bottom;
            tabs.GripStyle = ToolStripGripStyle.Hidden;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("&Open...", null, delegate { OpenWorkbook(); });
            fileMenu.DropDownItems.Add("&Save", null, delegate { SaveWorkbook(false); });
            fileMenu.DropDownItems.Add("Save &As...", null, delegate { SaveWorkbook(true); });
            fileMenu.DropDownItems.Add("&Close", null, delegate { Close(); });
            menu.Items.Add(fileMenu);

            // Docking goes from the last control added to the first: the grid takes what is left.
            Controls.Add(grid);
            Controls.Add(tabs);
            Controls.Add(menu);
            MainMenuStrip = menu;

            timer.Interval = 1000;
            // Shows what the add-in changed from its pane; not while one of its dialogs is up or a cell is being edited.
            timer.Tick += delegate
            {
                if (customized != null && !app.Workbooks.Cast<Excel.Workbook>().Contains(customized)) ShutDownCustomization();
                if (ActiveForm == this && !grid.IsCurrentCellInEditMode) RefreshView();
            };
            RefreshView();
        }

        // Files given after the first on the command line: opened once the customization has started.
        public string[] MoreFiles { get; set; }

        // The customization's host item, or null while none has been made (the host makes one, in one AppDomain).
        public IEntryPoint Customization { get; set; }

        public void AddActionsPane(HostActionsPane pane)
        {
            // Laid out after the menu, before the sheet tabs and the grid: the pane takes the side under the menu.
            Controls.Add(pane);
            Controls.SetChildIndex(pane, 2);
            // As in Excel, the pane is the "Task Pane" command bar: it takes the bar's width and visibility when they are set.
            CommandBar bar = app.CommandBars["Task Pane"];
            bar.WidthChanged += delegate { pane.Width = bar.Width; };
            bar.VisibleChanged += delegate { pane.Visible = bar.Visible; };
        }

        // Excel shows the workbook, then the VSTO runtime starts the customization: Initialize, data bindings, Startup.
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Customization != null) StartCustomization(workbook);
            foreach (string file in MoreFiles ?? new string[0]) Open(file);
            RefreshView();
            timer.Start();
        }

        void StartCustomization(Excel.Workbook book)
        {
            customized = book;
            try
            {
                Customization.Initialize(null);
                Customization.InitializeDataBindings();
                Customization.FinishInitialization();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ExcelHost: the customization failed to start: " + ex);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (shutDown || !IsOpen) { ShutDown(); return; }
            bool save = false;
            if (!workbook.Saved)
            {
                DialogResult answer = MessageBox.Show(this, "Do you want to save the changes you made to '" + workbook.Name + "'?",
                    Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (answer == DialogResult.Cancel) { e.Cancel = true; return; }
                save = answer == DialogResult.Yes;
                if (save && workbook.Path.Length == 0)
                {
                    if (!SaveWorkbook(true)) { e.Cancel = true; return; }
                    save = false;
                }
            }
            workbook.Close(save);
            if (IsOpen) { e.Cancel = true; RefreshView(); return; }
            ShutDown();
        }

        void ShutDown()
        {
            if (shutDown) return;
            shutDown = true;
            timer.Stop();
            ShutDownCustomization();
        }

        // As VSTO does when the customization's workbook closes, or Excel.
        void ShutDownCustomization()
        {
            if (customized == null) return;
            customized = null;
            try
            {
                Customization.OnShutdown();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("ExcelHost: the customization failed to shut down: " + ex);
            }
        }

        bool IsOpen
        {
            get { return app.Workbooks.Cast<Excel.Workbook>().Contains(workbook); }
        }

        Excel.Worksheet ActiveSheet
        {
            get { object sheet = workbook.ActiveSheet; return sheet as Excel.Worksheet; }
        }

        // ---- open ----

        void OpenWorkbook()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel Macro-Enabled Workbook (*.xlsm)|*.xlsm";
                if (dialog.ShowDialog(this) == DialogResult.OK) Open(dialog.FileName);
            }
            RefreshView();
        }

        // Another workbook opened in this Excel: the application's WorkbookOpen goes to the customization, which may hand
        // the workbook to a new window of its own. While none has been made, VSTO starts the customization of a workbook
        // that carries it, as for the first; its Startup finds more than one workbook and hands its own to a new window.
        void Open(string file)
        {
            Excel.Workbook opened = app.Workbooks.Open(file);
            if (Customization != null || !HostRunner.IsCustomized(opened)) return;
            Customization = HostRunner.CreateCustomization(new HostFactory(this), new HostServices(app, opened));
            if (Customization != null) StartCustomization(opened);
        }

        // ---- save ----

        bool SaveWorkbook(bool saveAs)
        {
            if (saveAs || workbook.Path.Length == 0)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel Macro-Enabled Workbook (*.xlsm)|*.xlsm";
                    dialog.FileName = workbook.Name;
                    if (dialog.ShowDialog(this) != DialogResult.OK) return false;
                    workbook.SaveAs(dialog.FileName);
                }
            }
            else
            {
                workbook.Save();
            }
            RefreshView();
            return workbook.Saved;
        }

        // ---- showing the workbook ----

        static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        static Excel.Range Cell(Excel.Worksheet sheet, int row, int column)
        {
            return sheet.get_Range(ColumnName(column) + row);
        }

        // Brings the window in line with the workbook after anything the user or the customization did.
        void RefreshView()
        {
            if (shutDown) return;
            if (!IsOpen) { ShutDown(); Close(); return; }
            Text = workbook.Name + " - Excel host";
            Excel.Worksheet sheet = ActiveSheet;
            List<Excel.Worksheet> visible = workbook.Worksheets.Cast<Excel.Worksheet>()
                .Where(s => s.Visible == Excel.XlSheetVisibility.xlSheetVisible).ToList();
            string names = string.Join("\n", visible.Select(s => s.Name + (s == sheet ? "*" : "")));
            if (names != shownTabs)
            {
                shownTabs = names;
                tabs.Items.Clear();
                foreach (Excel.Worksheet s in visible)
                {
                    Excel.Worksheet tabSheet = s;
                    ToolStripButton tab = new ToolStripButton(s.Name) { Checked = s == sheet };
                    tab.Click += delegate { tabSheet.Activate(); RefreshView(); };
                    tabs.Items.Add(tab);
                }
            }
            if (sheet == null) return;

            syncing = true;
            try
            {
                Excel.Range used = sheet.UsedRange;
                Excel.Range active = workbook.Windows[1].ActiveCell;
                int rows = Math.Max(MinRows, Math.Max(used.Row + used.Rows.Count - 1, active.Row) + MarginRows);
                int columns = Math.Max(MinColumns, Math.Max(used.Column + used.Columns.Count - 1, active.Column) + MarginColumns);
                if (sheet != shown) { grid.CurrentCell = null; grid.RowCount = 0; grid.ColumnCount = 0; }
                if (grid.ColumnCount != columns) grid.ColumnCount = columns;
                if (grid.RowCount != rows) grid.RowCount = rows;
                for (int c = 1; c <= columns; c++)
                {
                    DataGridViewColumn column = grid.Columns[c - 1];
                    column.HeaderText = ColumnName(c);
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    double width = Convert.ToDouble((object)Cell(sheet, 1, c).EntireColumn.ColumnWidth);
                    bool hidden = Convert.ToBoolean((object)Cell(sheet, 1, c).EntireColumn.Hidden);
                    if (column.Visible == hidden) column.Visible = !hidden;
                    int pixels = Math.Max(20, (int)(width * 7 + 5));
                    if (column.Width != pixels) column.Width = pixels;
                }
                for (int r = 1; r <= rows; r++)
                {
                    bool hidden = Convert.ToDouble((object)Cell(sheet, r, 1).RowHeight) == 0;
                    bool isVisible = (grid.Rows.GetRowState(r - 1) & DataGridViewElementStates.Visible) != 0;
                    if (hidden == isVisible) grid.Rows[r - 1].Visible = !hidden;
                }
                shown = sheet;
                ShowPictures();
                if (!selectionPending) ShowSelection(sheet);
            }
            finally
            {
                syncing = false;
            }
            grid.Invalidate();
        }

        // The grid's selection as a rectangle (row1, col1, row2, col2), 1-based.
        int[] GridSelection()
        {
            if (grid.SelectedCells.Count == 0) return null;
            IEnumerable<DataGridViewCell> cells = grid.SelectedCells.Cast<DataGridViewCell>();
            return new[] { cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1, cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1 };
        }

        // The sheet's selection as a rectangle (row1, col1, row2, col2), 1-based.
        int[] SheetSelection()
        {
            Excel.Range selection = workbook.Windows[1].RangeSelection;
            return new[] { selection.Row, selection.Column, selection.Row + selection.Rows.Count - 1, selection.Column + selection.Columns.Count - 1 };
        }

        // Shows the sheet's selection and active cell when they differ from the grid's (the customization selected cells).
        void ShowSelection(Excel.Worksheet sheet)
        {
            Excel.Range active = workbook.Windows[1].ActiveCell;
            int[] area = SheetSelection();
            int[] current = GridSelection();
            if (current != null && current.SequenceEqual(area)) return;
            if (active.Row > grid.RowCount || active.Column > grid.ColumnCount) return;
            DataGridViewCell cell = grid[active.Column - 1, active.Row - 1];
            if (cell.Visible) grid.CurrentCell = cell;
            grid.ClearSelection();
            for (int r = area[0]; r <= Math.Min(area[2], grid.RowCount); r++)
                for (int c = area[1]; c <= Math.Min(area[3], grid.ColumnCount); c++)
                    grid[c - 1, r - 1].Selected = true;
        }

        void Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle header = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), grid.RowHeadersDefaultCellStyle.Font ?? grid.Font,
                header, grid.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (shown == null) return;
            e.Value = Convert.ToString((object)Cell(shown, e.RowIndex + 1, e.ColumnIndex + 1).Text);
        }

        void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (shown == null || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            Excel.Range cell = Cell(shown, e.RowIndex + 1, e.ColumnIndex + 1);
            if (Convert.ToInt32((object)cell.Interior.ColorIndex) == -4142) return; // xlColorIndexNone: no fill
            int bgr = Convert.ToInt32((object)cell.Interior.Color);
            e.CellStyle.BackColor = Color.FromArgb(bgr & 0xFF, (bgr >> 8) & 0xFF, (bgr >> 16) & 0xFF);
        }

        // ---- what the user does ----

        // Excel refuses to edit a locked cell of a protected sheet.
        void Grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Excel edits a cell on a keystroke, F2 or a double-click (after SheetBeforeDoubleClick), not on a click.
            if (!editOnDoubleClick && MouseButtons != MouseButtons.None) { e.Cancel = true; return; }
            if (!shown.ProtectContents || !Convert.ToBoolean((object)Cell(shown, e.RowIndex + 1, e.ColumnIndex + 1).Locked)) return;
            e.Cancel = true;
            MessageBox.Show(this, "The cell or chart you're trying to change is on a protected sheet.", Text);
        }

        void Grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            Excel.Range cell = Cell(shown, e.RowIndex + 1, e.ColumnIndex + 1);
            string text = Convert.ToString(e.Value);
            if (string.IsNullOrEmpty(text)) cell.ClearContents(); else cell.Value2 = text;
            BeginInvoke(new Action(RefreshView));
        }

        // Raised once the grid is done with the click or key, for the selection it ends with.
        void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (syncing || shown == null || selectionPending) return;
            selectionPending = true;
            BeginInvoke(new Action(RaiseSelectionChange));
        }

        void RaiseSelectionChange()
        {
            selectionPending = false;
            int[] area = GridSelection();
            if (area == null || shutDown || area.SequenceEqual(SheetSelection())) return;
            app.RaiseSheetSelectionChange(shown, shown.get_Range(ColumnName(area[1]) + area[0] + ":" + ColumnName(area[3]) + area[2]));
            RefreshView();
        }

        void Grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (!grid[e.ColumnIndex, e.RowIndex].Selected) grid.CurrentCell = grid[e.ColumnIndex, e.RowIndex];
            Excel.Range target = workbook.Windows[1].RangeSelection;
            bool cancel = app.RaiseSheetBeforeRightClick(shown, target);
            RefreshView();
            if (cancel || shutDown) return;
            ContextMenuStrip menu = new ContextMenuStrip();
            AddCommandBarItems(menu.Items, app.CommandBars["Cell"].Controls);
            if (menu.Items.Count > 0) menu.Show(Cursor.Position);
        }

        // The command bar's visible controls as menu items; picking a button executes it (raises its Click).
        void AddCommandBarItems(ToolStripItemCollection items, CommandBarControls controls)
        {
            foreach (CommandBarControl control in controls)
            {
                if (!control.Visible) continue;
                ToolStripMenuItem item = new ToolStripMenuItem(control.Caption) { Enabled = control.Enabled, ToolTipText = control.TooltipText };
                CommandBarButton button = control as CommandBarButton;
                CommandBarPopup popup = control as CommandBarPopup;
                if (button != null) item.Click += delegate { button.Execute(); RefreshView(); };
                if (popup != null) AddCommandBarItems(item.DropDownItems, popup.Controls);
                items.Add(item);
            }
        }

        void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            Excel.Range cell = Cell(shown, e.RowIndex + 1, e.ColumnIndex + 1);
            bool cancel = app.RaiseSheetBeforeDoubleClick(shown, cell);
            RefreshView();
            if (cancel || shutDown || cell.Worksheet != shown) return;
            string[] items = cell.Validation.ListItems();
            if (items.Length == 0)
            {
                editOnDoubleClick = true;
                grid.BeginEdit(true);
                editOnDoubleClick = false;
                return;
            }
            ContextMenuStrip list = new ContextMenuStrip();
            foreach (string value in items)
            {
                string chosen = value;
                list.Items.Add(value, null, delegate { cell.Value2 = chosen; RefreshView(); });
            }
            list.Show(grid, grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location + new Size(0, grid.Rows[e.RowIndex].Height));
        }

        void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || shown == null) return;
            Excel.Range cell = Cell(shown, e.RowIndex + 1, e.ColumnIndex + 1);
            if (cell.Hyperlinks.Count == 0) return;
            Excel.Worksheet sheet = shown;
            // After the click is done with, so that the grid's own selection does not follow the link's target.
            BeginInvoke(new Action(delegate
            {
                if (selectionPending) RaiseSelectionChange();
                app.RaiseSheetFollowHyperlink(sheet, cell.Hyperlinks[1]);
                RefreshView();
            }));
        }
   
        // ---- pictures ----

        readonly List<Control> pictures = new List<Control>();
        string shownPictures = "";

        // The shown sheet's pictures over the grid, at their place in points from the top left of cell A1 (the picture's
        // file, or its name when the file cannot be read). A click on one runs its OnAction macro, as in Excel.
        void ShowPictures()
        {
            List<Excel.Shape> shapes = shown.Shapes.Cast<Excel.Shape>().Where(x => x.PictureFile != null).ToList();
            string names = shown.Name + "\n" + string.Join("\n", shapes.Select(x => x.Name + " " + x.Left + " " + x.Top + " " + x.Width + " " + x.Height + " " + x.OnAction));
            if (names != shownPictures)
            {
                shownPictures = names;
                foreach (Control picture in pictures) { grid.Controls.Remove(picture); picture.Dispose(); }
                pictures.Clear();
                foreach (Excel.Shape shape in shapes)
                {
                    Label picture = new Label { Name = shape.Name, Text = shape.Name, Tag = shape, BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle,
                        TextAlign = ContentAlignment.MiddleCenter, Size = new Size((int)(shape.Width * 4 / 3), (int)(shape.Height * 4 / 3)) };
                    try { picture.BackgroundImage = Image.FromFile(shape.PictureFile); picture.BackgroundImageLayout = ImageLayout.Zoom; picture.Text = ""; }
                    catch (Exception) { }
                    string macro = shape.OnAction;
                    // After the click is done with: the macro may change the sheet, and so the pictures shown.
                    if (!string.IsNullOrEmpty(macro)) picture.Click += delegate { BeginInvoke(new Action(delegate { RunMacro(macro); RefreshView(); })); };
                    pictures.Add(picture);
                    grid.Controls.Add(picture);
                }
            }
            foreach (Control picture in pictures)
            {
                Excel.Shape shape = (Excel.Shape)picture.Tag;
                picture.Location = new Point(grid.RowHeadersWidth + (int)(shape.Left * 4 / 3) - grid.HorizontalScrollingOffset,
                    grid.ColumnHeadersHeight + (int)(shape.Top * 4 / 3) - grid.VerticalScrollingOffset);
            }
        }

        // A picture's macro. The workbook has no VBA project here: the customization keeps the click of each sheet button it
        // adds under the button's OnAction name (iFile's GenerateFormat.SheetButtonActions), and the host runs that.
        void RunMacro(string macro)
        {
            Type buttons = Customization == null ? null : Customization.GetType().Assembly.GetType("iFile.iFileCore.Classes.GenerateFormat");
            IDictionary<string, Action> actions = buttons == null ? null : buttons.GetField("SheetButtonActions").GetValue(null) as IDictionary<string, Action>;
            Action click;
            if (actions != null && actions.TryGetValue(macro, out click)) click();
            else MessageBox.Show(this, "Cannot run the macro '" + macro + "'. The macro may not be available in this workbook.", Text);
        }
    }
}
