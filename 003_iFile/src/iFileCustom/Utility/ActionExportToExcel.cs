/*
 * Exports WinForms grids to an Excel workbook through Office interop, writing values, header
 * cells, colors, fonts, borders and column widths cell by cell, then asking for an .xls path and
 * saving. The form overload walks the control tree and collects visible DataGridViews into the
 * datagrids field. TreeGridViews are flattened into detached DataGridViews first. It then stacks
 * every collected grid on one sheet through the per-grid ExportToExcel, each starting at the row
 * the previous call returned. The single-grid overload packs its arguments into ExportToExcelArgs
 * and runs the private worker through a ProgressForm; that worker can also write tagged header
 * lines above the table. Column letters are held as strings and stepped with the Chr/Asc extension
 * methods, and a header index of -1 means that header is exported. Tree depth travels as an
 * Indentation tag on each cell and becomes the Excel indent level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using TreeViewDataGrid;
using iFile.iFileCustom.Utility;
using Application = Microsoft.Office.Interop.Excel.Application;
using Font = System.Drawing.Font;

namespace iFile.iFileCustom.Utility
{ 
    /// <summary>
    /// Holds the grids found on a form between collection and export, so one instance carries state
    /// across calls.
    /// </summary>
    class ActionExportToExcel
    {
        /// <summary>
        /// Appended to by FindDataGridRecursion and read by the form overload; nothing shown clears
        /// it, so grids found by an earlier call on the same instance stay in it.
        /// </summary>
        List<DataGridView> datagrids = new List<DataGridView>();

        #region ExportToExcel
        /*
         * 
         * @ws - excel worksheet
         * @dataGrid - to be exported dataGrid
         * @dgColIndex - column index from which export operation starts
         * @dgRowIndex - row index from which export operation starts
         * @excelRowOffset - excel row index from which export operation starts
         * 
         * */
        public int ExportToExcel(Worksheet ws, DataGridView dataGrid, int dgColIndex, int dgRowIndex, int excelRowOffset)
        {
            // An empty grid gets no header cells. With zero rows the data loop never runs, so
            // later "A"+a equals e+rng1, no table border is drawn, and the method returns a+5.
            if (!(dataGrid.Rows.Count != 0 && dataGrid.Columns.Count != 0))
            {
                dgColIndex = 0;
                dgRowIndex = 0;
            }

            string s, e;
            int i, a, borderColor;
            // One OLE color taken from the grid's GridColor is used for every border drawn for
            // this grid.
            borderColor = ColorTranslator.ToOle(dataGrid.GridColor);

            // Excel column letters are advanced through Chr/Asc, which map column names to
            // numbers and back, so a table may run past Z into two-letter columns.
            s = "A";

            // An offset of -1 starts the table at sheet row 1; any other value is used as the row
            // number directly.
            if (excelRowOffset == -1)
                a = 1;
            else
                a = excelRowOffset;

            if (dgColIndex == -1)
            {
                // When row headers are exported as well, data and column headers shift to column B
                // so that column A is left for the row headers.
                if (dgRowIndex == -1)
                {
                    s = iFile.iFileCore.Classes.ExtensionMethods.Chr(s.Asc() + 1);
                }

                e = s;

                for (int c = 0; c<dataGrid.Columns.Count; c++)
                {
                    if (dataGrid.Columns[c].Visible)
                    {
                        // Address is the column letter plus the row number, e.g. "B3" when e is
                        // "B" and a is 3.
                        Range rng = ws.Range[e + a, System.Type.Missing];
                        rng.Value2 = dataGrid.Columns[c].HeaderText;
                        GetColorForCell(dataGrid, rng, -1, c);
                        SetTableBorderStyleAndColor(borderColor, rng);

                        // Only visible columns advance the letter, so hidden grid columns leave no
                        // gap on the sheet.
                        e = iFile.iFileCore.Classes.ExtensionMethods.Chr(e.Asc() + 1);
                    }
                   
                }

                // With column headers only, data starts on the next row here. When both headers
                // are exported, the row-header block does this increment instead, so a moves down
                // exactly once.
                if (dgRowIndex == 0)
                {
                    a = a + 1;
                }
            }

            if (dgRowIndex == -1)
            {
                if (dgColIndex == -1)
                {
                    a = a + 1;
                }

                // i walks down the row-header cells while a stays at the first data row for the
                // data pass below.
                i = a;
                for (int r = 0; r < dataGrid.Rows.Count; r++)
                {
                    if (dataGrid.Rows[r].Visible)
                    {
                        // s is "A" when only row headers are exported and "B" when both are, so in
                        // either case the row header lands in column A.
                        if (iFile.iFileCore.Classes.ExtensionMethods.Chr(s.Asc()) == "A")
                        {
                            Range rng = ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(s.Asc()) + i, System.Type.Missing];

                            rng.Value2 = dataGrid.Rows[r].HeaderCell.Value;
                            GetColorForCell(dataGrid, rng, r, -1);
                            SetTableBorderStyleAndColor(borderColor, rng);
                        }
                        else
                        {
                            Range rng = ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(s.Asc() - 1) + i, System.Type.Missing];
                            rng.Value2 = dataGrid.Rows[r].HeaderCell.Value;
                            GetColorForCell(dataGrid, rng, r, -1);
                            SetTableBorderStyleAndColor(borderColor, rng);
                        }

                        i = i + 1;

                    }
                }
                // With row headers only, s is still "A", so data moves to B beside the headers.
                if (dgColIndex == 0)
                {
                    s = iFile.iFileCore.Classes.ExtensionMethods.Chr(s.Asc() + 1);
                }

            }

            // i restarts at the first data row; e is reset to s at the start of every exported
            // row.
            e = s;
            i = a;

            for (int r = 0;  r < dataGrid.Rows.Count; r++)
            {

                if (dataGrid.Rows[r].Visible)
                {
                    // Each visible row starts again at the first data column.
                    e = s;
                    for (int c = 0; c< dataGrid.ColumnCount; c++) 
                    {
                        if (dataGrid.Columns[c].Visible)
                        {
                            object val = null;
                            Range rng = ws.Range[e + i, System.Type.Missing];

                            // Cell types are matched exactly, so a subclass of these cell types
                            // falls through to the final branch and exports its Value as a string.
                            if (dataGrid[c, r].GetType() == typeof(DataGridViewTextBoxCell))
                            {
                                val = Convert.ToString(dataGrid[c, r].Value);
                            }
                            else if (dataGrid[c, r].GetType() == typeof(DataGridViewComboBoxCell))
                            {
                                // Combo cells export EditedFormattedValue, the text the cell
                                // shows, instead of the stored value.
                                val = Convert.ToString(dataGrid[c, r].EditedFormattedValue);
                            }
                            else if (dataGrid[c, r].GetType() == typeof(DataGridViewCheckBoxCell))
                            {
                                val = Convert.ToString(dataGrid[c, r].Value);
                            }
                            else if(dataGrid[c, r].GetType() == typeof(DataGridViewImageCell))
                            {
                                // Image cells export as empty text because a picture cannot go
                                // into Value2.
                                val = String.Empty;
                            }
                            else
                            {
                                val = Convert.ToString(dataGrid[c, r].Value);
                            }

                            // Indentation tags only come from ConvertTreeGridViewToDataGrid, so
                            // only flattened tree grids get indent levels.
                            if (dataGrid[c, r].Tag != null && dataGrid[c, r].Tag.GetType() == typeof(Indentation))
                            {
                                rng.IndentLevel = (int)(dataGrid[c, r].Tag as Indentation).Level;
                            }


                            rng.Value2 = val;
                            // The width is set again for every cell, so the last visible row's
                            // call decides the final column width.
                            SetColumnWidth(dataGrid, rng, c);
                            GetColorForCell(dataGrid, rng, r, c);
                            e = iFile.iFileCore.Classes.ExtensionMethods.Chr(e.Asc() + 1);
                        }
                    }
                    i = i + 1;
                }
            }

            // rng1 is the sheet row just past the last exported data row.
            int rng1 = i;

            // With both headers, a is moved back up to the column-header row so the outer border
            // covers it. With column headers only, a stays on the first data row and the header
            // cells keep only the borders drawn on each of them.
            if (dgRowIndex == -1)
            {
                if (dgColIndex == -1)
                {
                    a--;
                }
            }


            // Worked case with start 3, both headers, 2 visible columns and 4 visible rows:
            // headers go to B3:C3, row headers to A4:A7 and data to B4:C7. That leaves e "D", rng1
            // 8 and a 3, so the border spans A3:C7.
            if (string.Compare("A" + a, e + rng1, false) != 0)
            {
                Range rng = ws.Range["A" + a, iFile.iFileCore.Classes.ExtensionMethods.Chr(e.Asc() - 1) + (rng1 - 1)];
                SetTableBorderStyleAndColor(borderColor, rng);
            }

            // Leaves five blank rows after the table; for the case above this returns 13, where
            // the next grid starts.
            int endRow = i + 5;

            return endRow;
        }
        #endregion

        #region ExportToExcel(no header and overload)
        /*
          * 
          * @frm - form where all datagrids reside
          * */
        public void ExportToExcel(Form frm, bool shouldColumnHeaderExport, bool shouldRowHeaderExport)
        {
            // Starts a new Excel instance with one new workbook and writes to its first sheet.
            Application a = new Application();
            Workbook c = a.Workbooks.Add();
            Worksheet ws = (Worksheet)c.Worksheets[1];

            // Fills datagrids from every control on the form, skipping hidden branches.
            foreach (Control cntrl in frm.Controls)
            {
                FindDataGridRecursion(cntrl);
            }

            // The first grid is placed at sheet row 3, and each later grid starts at the row
            // returned for the one before.
            int start = 3;//start the export from row 3;
            int dr = 0; // -1 to not export record headers.
            int dc = 0; // -1 to not export record headers.

            if (shouldColumnHeaderExport)
                dc = -1;

            if(shouldRowHeaderExport)
                dr = -1;

            foreach (DataGridView dg in datagrids)
            {
                // Once a grid hides a header kind, the flag stays 0 for every grid after it as
                // well, because it is never set back to -1.
                if (!dg.ColumnHeadersVisible)
                    dc = 0;

                if (!dg.RowHeadersVisible)
                    dr = 0;

                start = ExportToExcel(ws, dg, dc, dr, start);
            }


            // The save dialog is shown when any found grid has rows.
            if (datagrids.Exists(g => g.Rows.Count != 0))
            {
                SaveFileDialog sfd = new SaveFileDialog();

                sfd.Filter = "Excel Files(*.xls)|*.xls";
                sfd.Title = "Save File";

                try
                {
                    // Any exception from this call is swallowed so the save dialog still opens.
                    BringExcelToFront.BringWindowToFront(sfd.Title);
                }
                catch
                {
                    // do nothing.
                }

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // An existing file is deleted before SaveAs. If the delete fails, an error
                    // message is shown and the method returns at once.
                    if (File.Exists(sfd.FileName))
                    {
                        try
                        {
                            File.Delete(sfd.FileName);
                        }
                        catch
                        {
                            MsgBox.Show(MessageResource.BP06_02_EM04, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // Turning alerts off stops Excel from showing its own prompts while saving and
                    // closing.
                    a.DisplayAlerts = false;

                    // Every Type.Missing leaves that optional interop parameter at Excel's
                    // default; the workbook is saved in xlWorkbookNormal format with exclusive
                    // access.
                    c.SaveAs(sfd.FileName, XlFileFormat.xlWorkbookNormal, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, XlSaveAsAccessMode.xlExclusive, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);

                    c.Close(true, System.Type.Missing, System.Type.Missing);
                    a.Quit();
                }
                else
                {
                    // A cancelled dialog closes the workbook without saving and quits Excel.
                    c.Close(false, System.Type.Missing, System.Type.Missing);
                    a.Quit();
                }
            }
            else
            {
                // Nothing to save when every grid is empty, so the workbook is discarded.
                c.Close(false, System.Type.Missing, System.Type.Missing);
                a.Quit();
            }

            // The sheet is released first, then the workbook, then the application object.
            ReleaseObject(ws);
            ReleaseObject(c);
            ReleaseObject(a);
        }
        #endregion

        #region Convert TreeGridView to DataGrid
        /// <summary>
        /// Appends one row for node t, copies its row and cell styles, then recurses into its
        /// children. The result is depth-first order, so a parent row always comes directly before
        /// its subtree.
        /// </summary>
        private void ConvertTreeGridViewToDataGridRec(TreeGridNode t, DataGridView dgv)
        {
            // Rows.Add returns the index of the row it created, which is used for every cell
            // access below.
            int i = dgv.Rows.Add();
            dgv.Rows[i].DefaultCellStyle = t.DefaultCellStyle;

            for (int j = 0; j < dgv.Columns.Count; j++)
            {
                // Cells are matched by position, so the target grid must have at least as many
                // columns as the node has cells.
                dgv[j, i].Style = t.Cells[j].Style;

                object val = null;

                if (t.Cells[j].GetType() == typeof(DataGridViewTextBoxCell))
                {
                    val = Convert.ToString(t.Cells[j].Value);
                }
                else if (t.Cells[j].GetType() == typeof(DataGridViewComboBoxCell))
                {
                    // Combo values are stored as their displayed text, in the same way as the
                    // export.
                    val = Convert.ToString(t.Cells[j].EditedFormattedValue);
                }
                else if (t.Cells[j].GetType() == typeof(DataGridViewCheckBoxCell))
                {
                    val = Convert.ToString(t.Cells[j].Value);
                }
                else if (t.Cells[j].GetType() == typeof(TreeGridCell))
                {
                    val = Convert.ToString(t.Cells[j].Value);
                    //to Set indentation for TreeGridView
                    DataGridViewCell dgvCell = dgv.Rows[i].Cells[j];
                    // The node's depth is kept on the target cell so that the export can turn it
                    // into an Excel IndentLevel.
                    dgvCell.Tag = new Indentation() { Level = t.Level };
                }
                else
                {
                    val = Convert.ToString(t.Cells[j].Value);
                }

                dgv.Rows[i].Cells[j].Value = val;
            }

            foreach (TreeGridNode tn in t.Nodes)
            {
                ConvertTreeGridViewToDataGridRec(tn, dgv);

                // These repeat the settings already made in ConvertTreeGridViewToDataGrid, once
                // per child node.
                dgv.AllowUserToAddRows = false;
                dgv.AllowUserToDeleteRows = false;
                dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
            }
        }

        /// <summary>
        /// Builds a detached DataGridView with the tree's column count and colors, holding one row
        /// per node in depth-first order.
        /// </summary>
        public DataGridView ConvertTreeGridViewToDataGrid(TreeGridView tree)
        {
            DataGridView dgv = new DataGridView();

            dgv.DefaultCellStyle = tree.DefaultCellStyle;
            dgv.BackgroundColor = tree.BackgroundColor;
            dgv.ForeColor = tree.ForeColor;

            for (int i = 0; i < tree.ColumnCount; i++)
            {
                // Columns are named c1, c2 and so on with empty header text, so column headers
                // exported from a flattened tree are blank cells.
                dgv.Columns.Add("c" + (i + 1), "");
            }

            // Turned off before any rows are added so that Rows.Count holds only node rows; the
            // export loops then never meet the extra new-row line.
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.EditMode = DataGridViewEditMode.EditProgrammatically;

            foreach (TreeGridNode t in tree.Nodes)
            {
                ConvertTreeGridViewToDataGridRec(t, dgv);
            }

            return dgv;
        }
        #endregion

        #region FindDataGridRecursion
        /// <summary>
        /// Adds c to datagrids if it is a grid, flattens it if it is a tree grid, and otherwise
        /// searches its child controls.
        /// </summary>
        private void FindDataGridRecursion(Control c)
        {

            Control puppy = c;

            /*to ignore the Grids in the Minimized HamburgerMenu*/
            while (puppy != null)
            {
                // If the control or any of its ancestors is not visible, the whole branch is
                // skipped.
                if (!puppy.Visible) return;
                puppy = puppy.Parent;
            }

            // Types are compared exactly, so a control derived from DataGridView is not collected.
            // Its child controls are searched instead.
            if (c.GetType() == typeof(DataGridView))
            {
                datagrids.Add(c as DataGridView);
            }
            else if (c.GetType() == typeof(TreeGridView))
            {
                DataGridView dgv = ConvertTreeGridViewToDataGrid(c as TreeGridView);

                TreeGridView tree = c as TreeGridView;

                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    // Pixel widths are copied by index so that SetColumnWidth sizes the sheet
                    // columns the way the tree shows them.
                    dgv.Columns[i].Width = tree.Columns[i].Width;
                }

                datagrids.Add(dgv);

            }
            else
            {
                // Grids are leaves of this search, so controls placed inside a grid are never
                // searched.
                foreach (Control cntrl in c.Controls)
                {
                    FindDataGridRecursion(cntrl);
                }
            }
        }
        #endregion

        #region Set Column Width
        /// <summary>
        /// Sizes the sheet column from the grid column's pixel width, but only when the grid
        /// reports itself visible.
        /// </summary>
        private void SetColumnWidth(DataGridView dataGrid, Range rng, int cIndex)
        {
            if (dataGrid.Visible)
            {
                // Integer division treats 7 pixels as one character of Excel width after removing
                // 5 pixels, e.g. 110 px gives (110 - 5) / 7 = 15.
                rng.ColumnWidth = (dataGrid.Columns[cIndex].Width - 5) / 7;
            }
        }
        #endregion

        #region Get Color for Cell
        /*
         * 
         * rIndex -  Row index of Datgagrid
         * cIndex - Column index of Datagrid
         * */
        private void GetColorForCell(DataGridView dataGrid, Range rng, int rIndex, int cIndex)
        {
            // Grid-wide defaults are the last fallback for data cells whose cell and row styles
            // leave a value unset.
            Color defaultBackColor = dataGrid.DefaultCellStyle.BackColor;
            Color defaultForeColor = dataGrid.DefaultCellStyle.ForeColor;
            Font defaultFont = dataGrid.DefaultCellStyle.Font;

            //Header Coloor and font

            if (rIndex < 0)
            {
                // A negative row index marks a column header cell. Only fill and font color are
                // set here; the header font is left as is. Passing the color through
                // FromArgb(ToArgb()) keeps only its ARGB value, so ToOle converts it as a plain
                // RGB color.
                rng.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(dataGrid.ColumnHeadersDefaultCellStyle.BackColor.ToArgb()));
                rng.Font.Color = ColorTranslator.ToOle(Color.FromArgb(dataGrid.ColumnHeadersDefaultCellStyle.ForeColor.ToArgb()));
                
            }
            // Row Header - Color and Font
            else if(cIndex < 0 )
            {
                // A negative column index marks a row header cell, colored from
                // RowHeadersDefaultCellStyle.
                rng.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(dataGrid.RowHeadersDefaultCellStyle.BackColor.ToArgb()));
                rng.Font.Color = ColorTranslator.ToOle(Color.FromArgb(dataGrid.RowHeadersDefaultCellStyle.ForeColor.ToArgb()));
            }
            else
            {
                Color rowBackColor = dataGrid.Rows[rIndex].DefaultCellStyle.BackColor;
                Color rowForeColor = dataGrid.Rows[rIndex].DefaultCellStyle.ForeColor;
                Color cellBackColor = dataGrid[cIndex, rIndex].Style.BackColor;
                Color cellForeColor = dataGrid[cIndex, rIndex].Style.ForeColor;
                Font rowFont = dataGrid.Rows[rIndex].DefaultCellStyle.Font;
                Font cellFont = dataGrid[cIndex, rIndex].Style.Font;

                if (dataGrid.Columns[cIndex].Visible)
                {
                    var temp = cellBackColor;
                    // An unset style color (Color.Empty) has Name "0". The fill therefore falls
                    // back from cell to row to grid default, and finally to White. For example, an
                    // empty cell color with a row color of LightYellow gives LightYellow.
                    if (temp.Name == "0") temp = Color.FromArgb(rowBackColor.ToArgb());
                    if (temp.Name == "0") temp = Color.FromArgb(defaultBackColor.ToArgb());
                    if (temp.Name == "0") temp = Color.White;
                    rng.Interior.Color = ColorTranslator.ToOle(temp);

                    var ColorTemp = cellForeColor;
                    // Text color follows the same cell, row, default chain, ending in Black.
                    if (ColorTemp.Name == "0") ColorTemp = Color.FromArgb(rowForeColor.ToArgb());
                    if (ColorTemp.Name == "0") ColorTemp = Color.FromArgb(defaultForeColor.ToArgb());
                    if (ColorTemp.Name == "0") ColorTemp = Color.Black;
                    rng.Font.Color = ColorTranslator.ToOle(ColorTemp);

                    var selectedFont = cellFont;
                    // The font falls back from cell to row to the grid default by null checks
                    // instead of a name test.
                    if (selectedFont == null) selectedFont = rowFont;
                    if (selectedFont == null) selectedFont = defaultFont;
                    rng.Font.Bold = selectedFont.Bold;
                    rng.Font.Name = selectedFont.Name;
                    rng.Font.Strikethrough = selectedFont.Strikeout;
                    rng.Font.Size = selectedFont.Size;
                    rng.Font.Italic = selectedFont.Italic;

                    // Underline is only switched on, never off, so a cell that already carries
                    // underline formatting keeps it.
                    if (selectedFont.Underline)
                        rng.Font.Underline = XlUnderlineStyle.xlUnderlineStyleSingle;

                    // Wrapping is on for every data cell, so multi-line values grow the row height
                    // instead of spilling into the next column.
                    rng.WrapText = true;
                }

            }


        }
        #endregion

        #region SetTableBorder
        /// <summary>
        /// Draws dotted borders in the given color around a single cell or a whole table range.
        /// </summary>
        private void SetTableBorderStyleAndColor(int borderColor, Range rngTable)
        {
            rngTable.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDot;
            rngTable.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlDot;
            rngTable.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlDot;
            rngTable.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlDot;


            // Inner vertical lines are only drawn when the range spans more than one column, and
            // inner horizontal lines only when it spans more than one row.
            if (rngTable.Columns.Count > 1)
            {
                rngTable.Borders[XlBordersIndex.xlInsideVertical].LineStyle = XlLineStyle.xlDot;
                rngTable.Borders[XlBordersIndex.xlInsideVertical].Color = borderColor;
            }

            if (rngTable.Rows.Count > 1)
            {
                rngTable.Borders[XlBordersIndex.xlInsideHorizontal].LineStyle = XlLineStyle.xlDot;
                rngTable.Borders[XlBordersIndex.xlInsideHorizontal].Color = borderColor;
            }

            // Edge colors are applied after the line styles set at the top of the method.
            rngTable.Borders[XlBordersIndex.xlEdgeBottom].Color = borderColor;
            rngTable.Borders[XlBordersIndex.xlEdgeTop].Color = borderColor;
            rngTable.Borders[XlBordersIndex.xlEdgeLeft].Color = borderColor;
            rngTable.Borders[XlBordersIndex.xlEdgeRight].Color = borderColor;
        }
        #endregion

        #region ReleaseObject function
        /// <summary>
        /// Drops the interop reference to a COM object, then forces a garbage collection in finally
        /// whether the release succeeded or not.
        /// </summary>
        private void ReleaseObject(object obj)
        {
            try
            {
                // An exception from the release is caught, so cleanup continues with the next
                // object.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception)
            {
                obj = null;
            }
            finally
            {
                GC.Collect();
            }
        }
        #endregion

        #region Export to Excel with header
        /// <summary>
        /// Exports one grid, optionally below tagged header lines. The work is handed to a
        /// ProgressForm together with the packed arguments.
        /// </summary>
        public void ExportToExcel(DataGridView dataGrid, bool shouldColumnHeaderExport, bool shouldRowHeaderExport, string strHeader, bool IsGenuine)
        {
            ExportToExcelArgs args = new ExportToExcelArgs();
            args.dataGrid = dataGrid;
            args.shouldColumnHeaderExport = shouldColumnHeaderExport;
            args.shouldRowHeaderExport = shouldRowHeaderExport;
            args.strHeader = strHeader;
            args.IsGenuine = IsGenuine;
            // ProgressForm is given the private overload as its work delegate, together with the
            // args, a title and a wait message.
            ProgressForm p = new ProgressForm(new ProgressForm.FuncDelegate(ExportToExcel), args, string.Empty, "Export To Excel", string.Empty, "Exporting to Excel, Please wait");
            p.RunProgressForm();
        }

        /// <summary>
        /// Worker for the single-grid export. It writes the header lines, then lays out headers and
        /// data as the per-grid overload does, reports progress per row and finally asks where to
        /// save.
        /// </summary>
        private void ExportToExcel(Object objArgs)
        {
            ExportToExcelArgs eArgs = objArgs as ExportToExcelArgs;

            DataGridView dataGrid = eArgs.dataGrid;
            bool shouldColumnHeaderExport = eArgs.shouldColumnHeaderExport;
            bool shouldRowHeaderExport = eArgs.shouldRowHeaderExport;
            string strHeader = eArgs.strHeader;
            bool IsGenuine = eArgs.IsGenuine;

            Application a = new Application();
            Workbook c = a.Workbooks.Add();
            Worksheet ws = (Worksheet)c.Worksheets[1];

            // Can be null, in which case no progress is reported.
            ProgressForm currentPf = ProgressForm.ActiveInstance();


            int gridRowIndex = 0; // -1 to not export record headers.
            int gridColIndex = 0; // -1 to not export record headers.

            if (shouldColumnHeaderExport)
                gridColIndex = -1;

            if (shouldRowHeaderExport)
                gridRowIndex = -1;

            // For an empty grid both header flags are cleared, so only the save-or-release step
            // below has any effect.
            if (dataGrid.Rows.Count == 0 || dataGrid.Columns.Count == 0)
            {
                gridColIndex = 0;
                gridRowIndex = 0;
            }

            // Starts at row 1; each header line written below pushes the grid down one row.
            int excelRowOffset = 1;
            string excelColOffset = "A";
            int borderColor = ColorTranslator.ToOle(dataGrid.GridColor);


            #region Exporting the header

            if (strHeader != null && strHeader != string.Empty)
            {
                // "</L>" separates header lines, e.g. "Title</L>Sub" writes "Title" in row 1,
                // "Sub" in row 2, and the grid starts at row 3.
                string[] arrHeaderList = System.Text.RegularExpressions.Regex.Split(strHeader, "</L>");

                if (arrHeaderList != null && arrHeaderList.Length > 0)
                {
                    foreach(string strInHeaderList in arrHeaderList)
                    {
                        // Empty pieces, such as the one after a trailing "</L>", write no row.
                        if (strInHeaderList != string.Empty)
                        {
                            string strHeaderAfterReplace = strInHeaderList;

                            int rBoldTagStart = 0;
                            int rBoldTagEnd = 0;
                            int rBoldTagLen = 0;
                            int uBoldTagStart = 0;
                            int uBoldTagEnd = 0;
                            int uBoldTagLen = 0;
                            int urBoldTagStart = 0;
                            int urBoldTagEnd = 0;
                            int urBoldTagLen = 0;
                            int boldTagStart = 0;
                            int boldTagEnd = 0;
                            int boldTagLen = 0;

                            // Only the first pair of each tag is located, but Replace removes
                            // every occurrence of it. Tags are handled in the order R, UB, UR, B,
                            // and each position is measured on the text with the earlier tags
                            // already removed.
                            if (strHeaderAfterReplace.Contains("</R>"))
                            {
                                // IndexOf plus 1 gives the 1-based Characters position of the
                                // first tagged character once the tag is removed, e.g.
                                // "ab<R>cd</R>" gives 3, the "c" in "abcd".
                                rBoldTagStart = strHeaderAfterReplace.IndexOf("<R>") + 1;
                                rBoldTagEnd = strHeaderAfterReplace.IndexOf("</R>");
                                rBoldTagLen = rBoldTagEnd - rBoldTagStart - 1;

                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("<R>", string.Empty);
                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("</R>", string.Empty);
                            }

                            if (strHeaderAfterReplace.Contains("</UB>"))
                            {
                                uBoldTagStart = strHeaderAfterReplace.IndexOf("<UB>") + 1;
                                uBoldTagEnd = strHeaderAfterReplace.IndexOf("</UB>");
                                uBoldTagLen = uBoldTagEnd - uBoldTagStart - 1;

                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("<UB>", string.Empty);
                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("</UB>", string.Empty);
                            }

                            if (strHeaderAfterReplace.Contains("</UR>"))
                            {
                                urBoldTagStart = strHeaderAfterReplace.IndexOf("<UR>") + 1;
                                urBoldTagEnd = strHeaderAfterReplace.IndexOf("</UR>");
                                urBoldTagLen = urBoldTagEnd - urBoldTagStart - 1;

                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("<UR>", string.Empty);
                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("</UR>", string.Empty);
                            }

                            if (strHeaderAfterReplace.Contains("</B>"))
                            {
                                boldTagStart = strHeaderAfterReplace.IndexOf("<B>") + 1;
                                boldTagEnd = strHeaderAfterReplace.IndexOf("</B>");
                                boldTagLen = boldTagEnd - boldTagStart - 1;

                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("<B>", string.Empty);
                                strHeaderAfterReplace = strHeaderAfterReplace.Replace("</B>", string.Empty);
                            }


                            // Each header line is one merged, wrapped block over columns A to F of
                            // its row.
                            Range rng = ws.Range["A" + excelRowOffset, "F" + excelRowOffset];                            
                            rng.Rows.Merge();
                            rng.WrapText = true;

                            // Both branches set the same row height of 35.
                            if (!IsGenuine)
                            {
                                rng.RowHeight = 35;
                            }
                            else
                            {
                                rng.RowHeight = 35;
                            }

                            // Characters positions were measured on the stripped text before it
                            // passes through LngLbl.Get.
                            rng.Value2 = LngLbl.Get(strHeaderAfterReplace, CommonData._ToolLanguage);
                            rng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            rng.VerticalAlignment = XlVAlign.xlVAlignCenter;
                            rng.Font.Size = 8;
                            rng.Font.Name = "Verdana";

                            // The original piece, with tags intact, decides which formatting runs
                            // are applied.
                            if (strInHeaderList.Contains("</R>"))
                            {
                                rng.Characters[rBoldTagStart, rBoldTagLen].Font.ColorIndex = 3;
                                rng.Characters[rBoldTagStart, rBoldTagLen].Font.Bold = true;
                            }

                            if (strInHeaderList.Contains("</UB>"))
                            {
                                rng.Characters[uBoldTagStart, uBoldTagLen].Font.ColorIndex = 5;
                                rng.Characters[uBoldTagStart, uBoldTagLen].Font.Underline = true;
                                rng.Characters[uBoldTagStart, uBoldTagLen].Font.Bold = true;
                            }

                            if (strInHeaderList.Contains("</UR>"))
                            {
                                rng.Characters[urBoldTagStart, urBoldTagLen].Font.ColorIndex = 3;
                                rng.Characters[urBoldTagStart, urBoldTagLen].Font.Bold = true;
                                rng.Characters[urBoldTagStart, urBoldTagLen].Font.Underline = true;
                            }

                            if (strInHeaderList.Contains("</B>"))
                            {
                                rng.Characters[boldTagStart, boldTagLen].Font.Bold = true;
                            }

                            excelRowOffset++;
                        }
                    }
                }
            }

            #endregion

            // From here the header and data layout follows the per-grid ExportToExcel, with
            // excelRowOffset and excelColOffset in place of a and s.
            if (gridColIndex == -1)
            {
                if (gridRowIndex == -1)
                {
                    excelColOffset = iFile.iFileCore.Classes.ExtensionMethods.Chr(excelColOffset.Asc() + 1);
                }

                string colOffsetTemp = excelColOffset;

                for (int col = 0; col < dataGrid.Columns.Count; col++)
                {
                    if (dataGrid.Columns[col].Visible)
                    {
                        Range rng = ws.Range[colOffsetTemp + excelRowOffset, System.Type.Missing];
                        rng.Value2 = dataGrid.Columns[col].HeaderText;
                        GetColorForCell(dataGrid, rng, -1, col);
                        SetTableBorderStyleAndColor(borderColor, rng);

                        colOffsetTemp = iFile.iFileCore.Classes.ExtensionMethods.Chr(colOffsetTemp.Asc() + 1);
                    }

                }

                if (gridRowIndex == 0)
                {
                    excelRowOffset = excelRowOffset + 1;
                }
            }

            if (gridRowIndex == -1)
            {
                if (gridColIndex == -1)
                {
                    excelRowOffset = excelRowOffset + 1;
                }

                int i = excelRowOffset;
                for (int r = 0; r < dataGrid.Rows.Count; r++)
                {
                    if (dataGrid.Rows[r].Visible)
                    {
                        Range rng;

                        // Row headers always land in column A: the letter is "A" with row headers
                        // only and "B" when both headers are exported.
                        if (iFile.iFileCore.Classes.ExtensionMethods.Chr(excelColOffset.Asc()) == "A" )
                        {
                            rng = ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(excelColOffset.Asc()) + i, System.Type.Missing];
                        }
                        else
                        {                    
                            rng = ws.Range[iFile.iFileCore.Classes.ExtensionMethods.Chr(excelColOffset.Asc() - 1) + i, System.Type.Missing];
                        }

                        rng.Value2 = dataGrid.Rows[r].HeaderCell.Value;
                        GetColorForCell(dataGrid, rng, r, -1);
                        SetTableBorderStyleAndColor(borderColor, rng);

                        i = i + 1;
                    }
                }

                if (gridColIndex == 0)
                {
                    excelColOffset = iFile.iFileCore.Classes.ExtensionMethods.Chr(excelColOffset.Asc() + 1);                     
                }
            }

            string colOffset = excelColOffset;
            int rowOffset = excelRowOffset;
            int noOfRows = dataGrid.Rows.Count;

            // Every grid row is visited, but only visible rows take a sheet row.
            for (int times = 0; times < noOfRows; times++)
            {

                if (dataGrid.Rows[times].Visible)
                {
                    colOffset = excelColOffset;
                    int noOfColumns = dataGrid.ColumnCount;

                    for (int timesR = 0; timesR < noOfColumns; timesR++)
                    {
                        if (dataGrid.Columns[timesR].Visible)
                        {
                            object val = null;

                            Range rng = ws.Range[colOffset + rowOffset, System.Type.Missing];

                            if (dataGrid[timesR, times].GetType() == typeof(DataGridViewTextBoxCell))
                            {
                                val = Convert.ToString(dataGrid[timesR, times].Value);
                            }
                            else if (dataGrid[timesR, times].GetType() == typeof(DataGridViewComboBoxCell))
                            {
                                val = Convert.ToString(dataGrid[timesR, times].EditedFormattedValue);
                            }
                            else if (dataGrid[timesR, times].GetType() == typeof(DataGridViewCheckBoxCell))
                            {
                                val = Convert.ToString(dataGrid[timesR, times].Value);
                            }
                            else if (dataGrid[timesR, times].GetType() == typeof(DataGridViewImageCell))
                            {
                                val = string.Empty;
                            }

                            else
                            {
                                val = Convert.ToString(dataGrid[timesR, times].Value);
                            }


                            //set indentation in case of TreeGridView 
                            if (dataGrid[timesR, times].Tag != null && dataGrid[timesR, times].Tag.GetType() == typeof(Indentation))
                            {
                                rng.IndentLevel = (int)(dataGrid[timesR, times].Tag as Indentation).Level;
                            }

                            try
                            {
                                if (val != null)
                                {
                                    if (val.ToString() != string.Empty)
                                    {
                                        // Line breaks are normalised to single line feeds, e.g.
                                        // "a\r\nb" and "a\rb" both become "a\nb". Values without
                                        // "\r" are left as they are.
                                        if ((val.ToString().Contains("\r")))
                                        {
                                            val = System.Text.RegularExpressions.Regex.Replace(val.ToString(), @"\r\n?|\n", "\n");
                                        }
                                    }
                                }

                            }
                            catch (Exception)
                            {
                            }

                            rng.Value2 = val;
                            SetColumnWidth(dataGrid, rng, timesR);
                            GetColorForCell(dataGrid, rng, times, timesR);
                            colOffset = iFile.iFileCore.Classes.ExtensionMethods.Chr(colOffset.Asc() + 1); ;
                        }
                    }
                    rowOffset = rowOffset + 1;
                }

                // This sits outside the Visible check, so hidden rows also advance the progress.
                if (currentPf != null)
                {
                    // Each row adds an equal share to the current percentage, e.g. 50 rows add 2
                    // each and end at 100.
                    double value = 100d / dataGrid.Rows.Count;
                    value = value + currentPf._bgWorker.GetExactPercentage();
                    currentPf._bgWorker.ReportProgress(value);
                }

            }

            int rng1 = rowOffset;

            if (gridRowIndex == -1)
            {
                if (gridColIndex == -1)
                {
                    excelRowOffset--;
                }
            }


            // Draws the outer border in the same way and in the same cases as the per-grid
            // overload.
            if (string.Compare("A" + excelRowOffset,colOffset + rng1, false) != 0)
            {
                Range rng = ws.Range["A" + excelRowOffset, iFile.iFileCore.Classes.ExtensionMethods.Chr(colOffset.Asc() - 1) + (rng1 - 1)];
                SetTableBorderStyleAndColor(borderColor, rng);
            }

            // For the "ms" tool language the sheet is shown right to left, and the used area from
            // A1 to the last data cell, header lines included, is left aligned.
            if (CommonData._ToolLanguage == "ms")
            {
                ws.DisplayRightToLeft = true;

                Range xlRng = ws.Range["A1", iFile.iFileCore.Classes.ExtensionMethods.Chr(colOffset.Asc() - 1) + (rng1 - 1)];
                xlRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }


            // Only the rows of this grid decide whether the save dialog appears.
            if (dataGrid.Rows.Count != 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();

                sfd.Filter = "Excel Files(*.xls)|*.xls";
                sfd.Title = "Save File";

                try
                {
                    BringExcelToFront.BringWindowToFront(sfd.Title);
                }
                catch
                {
                    // do nothing.
                }

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(sfd.FileName))
                    {
                        try
                        {
                            File.Delete(sfd.FileName);
                        }
                        catch
                        {
                            MsgBox.Show(MessageResource.BP06_02_EM04, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    a.DisplayAlerts = false;


                    c.SaveAs(sfd.FileName, XlFileFormat.xlWorkbookNormal, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, XlSaveAsAccessMode.xlExclusive, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);

                    c.Close(true, System.Type.Missing, System.Type.Missing);
                    a.Quit();
                }
                else
                {
                    c.Close(false, System.Type.Missing, System.Type.Missing);
                    a.Quit();
                }
            }
            else
            {
                // With no rows there is nothing to save, so the sheet, workbook and application
                // references are released.
                ReleaseObject(ws);
                ReleaseObject(c);
                ReleaseObject(a);
            }
        }
        #endregion


        #region ExportToExcelArgs
        /// <summary>
        /// Carries the public overload's arguments through the single object parameter of the
        /// ProgressForm work delegate.
        /// </summary>
        public class ExportToExcelArgs
        {
            public DataGridView dataGrid { get; set; }
            public bool shouldColumnHeaderExport { get; set; }
            public bool shouldRowHeaderExport { get; set; }
            public string strHeader { get; set; }
            public bool IsGenuine { get; set; }
        }
        #endregion

        /// <summary>
        /// Tag value placed on flattened tree cells; Level is the node depth and becomes the cell's
        /// Excel IndentLevel on export.
        /// </summary>
        private class Indentation
        {
            public int Level { get; set; }
        }
    }
}
