/*
 * Turns validation results into two outputs: a DataTable built from the error list that
 * ListErrorWarnings.ReturnErrors returns for a path, and a "Validation Errors" worksheet written
 * into the shared workbook held in CommonData._WORKBOOK. The worksheet export reads four grids in
 * a fixed order: general errors, XBRL errors, formula errors and formula warnings. It stacks each
 * non-empty grid as a titled section and carries one running row counter from section to section.
 * Tree-grid cells in the second column are indented by their level and, from level 3 down, can
 * become links inside the workbook. The workbook is unprotected before any sheet is deleted or
 * added and protected again after the edits, so the two calls stay paired around all sheet work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using TreeViewDataGrid;

namespace iFile.iFileCore.Classes
{
    public class InstanceValidation
    {
        /// <summary>
        /// Builds one row per error or warning, numbering them from 1 in the S/N column. The six
        /// columns are added here in the same order that the row cells are filled by index below,
        /// so the two lists must change together.
        /// </summary>
        public DataTable GetErrorWarningDataTable(string strPath)
        {
            DataTable dtNew = new DataTable();

            List<ErrorAndWarnings> errorWarnings = new List<ErrorAndWarnings>();

            errorWarnings = ListErrorWarnings.ReturnErrors(strPath);

            dtNew.Columns.Add("ELR Name");
            dtNew.Columns.Add("S/N");
            dtNew.Columns.Add("ELR with Element Name");
            dtNew.Columns.Add("Detailed Error Description");
            dtNew.Columns.Add("Cateogory");
            dtNew.Columns.Add("Error Code");
            // Running serial number; it is written before it is incremented, so the first row gets
            // 1 and the n-th row gets n.
            int count = 1;
            foreach (ErrorAndWarnings item in errorWarnings)
            {
                DataRow dr = dtNew.NewRow();

                dr[0] = item.extLink;
                dr[1] = count;

                // Prefers the element id and falls back to the element name when the id is null or
                // empty. Square brackets are stripped in both cases, so "[x]" becomes "x".
                if (item.elementId != null && item.elementId != string.Empty)
                {
                    string strElr = item.elementId.Replace("[", string.Empty);
                    strElr = strElr.Replace("]", string.Empty);
                    dr[2] = strElr;
                }
                else
                {
                    string strElr = item.elementName.Replace("[", string.Empty);
                    strElr = strElr.Replace("]", string.Empty);
                    dr[2] = strElr;
                }

                dr[3] = item.description;
                dr[4] = item.type;
                dr[5] = item.code;
                dtNew.Rows.Add(dr);
                count = count + 1;
            }
            return dtNew;
        }

        /// <summary>
        /// Rebuilds the "Validation Errors" sheet from up to four grids. A grid that is null or has
        /// no rows is skipped and takes up no rows on the sheet.
        /// </summary>
        public void SaveErrorsToTemplate(DataGridView dgGenErrs, DataGridView dgErrWarn, DataGridView dgFormErr, DataGridView dgFormWarn)
        {
            // Unprotect here is matched by Protect after the try/catch, which wraps the delete,
            // add and rename steps below.
            Startup objStart = new Startup();
            objStart.UnProtect();
            try
            {
                Excel.Worksheet wsheet = null;
                SheetEditorBL objSheetBL = new SheetEditorBL();
                // Removes any earlier export first, because Excel rejects a second sheet with the
                // same name when the new sheet is renamed below.
                objSheetBL.DeleteWorksheet("Validation Errors");

                // Each sheet whose SheetDetails has a non-empty SheetID overwrites wsheet. After
                // the loop, wsheet holds the last such sheet in workbook order, and the new sheet
                // is inserted right after it.
                foreach (Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
                {
                    SheetDetails objBE = new SheetDetails(ws.Name);
                    if (objBE.SheetID == null || objBE.SheetID == string.Empty)
                        continue;
                    wsheet = CommonData._WORKBOOK.Sheets[ws.Name] as Excel.Worksheet;
                }
                Excel.Worksheet ExcellSheet = CommonData._WORKBOOK.Sheets.Add(After: CommonData._WORKBOOK.Sheets[wsheet.Name], Count: 1, Type: Excel.XlSheetType.xlWorksheet) as Excel.Worksheet;
                ExcellSheet.Name = "Validation Errors";
                ExcellSheet.Select();
                ExcellSheet.get_Range("A1").Select();
                GenerateFormat objGen = new GenerateFormat();
                objGen.InsertSheetTitleInErrorSheet(ExcellSheet);
                // Row 3 serves only to address the columns whose widths are set next, since
                // EntireColumn ignores the row. The first section starts at row 4 after the
                // increment below.
                int row = 3;

                ExcellSheet.get_Range("A" + row).EntireColumn.ColumnWidth = 10;
                ExcellSheet.get_Range("B" + row).EntireColumn.ColumnWidth = 70;
                ExcellSheet.get_Range("C" + row).EntireColumn.ColumnWidth = 110;
                ExcellSheet.get_Range("D" + row).EntireColumn.ColumnWidth = 20;

                row = row + 1;

                // Section layout: the heading goes at row, the column headers at row + 1, and the
                // data at row + 2 onward. Row advances once per data row, so the write target row
                // + 2 moves with it. With 2 data rows: heading at 4, headers at 5, data at 6 and
                // 7; row ends at 6, and the +3 puts the next heading at 9, leaving row 8 blank.
                if (dgGenErrs != null && dgGenErrs.Rows.Count > 0)
                {
                    ExcellSheet.Cells[row, 1] = "General Errors";
                    ExcellSheet.Range["A" + row, "D" + row].Font.Size = 14;
                    ExcellSheet.Range["A" + row, "D" + row].Font.Bold = true;
                    ExcellSheet.Cells[row + 1, 1] = "S/N";
                    ExcellSheet.Cells[row + 1, 2] = "Errors";
                    ExcellSheet.Cells[row + 1, 3] = "Detailed Error Description";
                    ExcellSheet.Cells[row + 1, 4] = "Cateogory";
                    ExcellSheet.Range["A" + (row + 1), "D" + (row + 1)].Font.Size = 12;
                    ExcellSheet.Range["A" + (row + 1), "D" + (row + 1)].Font.Bold = true;
                    // Rows.Count is read again on every pass, so any rows that appear in the grid
                    // during the loop are also written.
                    for (int rows = 0; rows < dgGenErrs.Rows.Count; rows++)
                    {
                        for (int column = 0; column < dgGenErrs.Columns.Count; column++)
                        {
                            // The cell address is Chr(column + 1) followed by the row number. Grid
                            // columns are written left to right in index order, and
                            // Convert.ToString turns a null cell value into an empty string.
                            Excel.Range rgNew = ExcellSheet.get_Range(ExtensionMethods.Chr(column + 1) + (row + 2));
                            rgNew.Value2 = Convert.ToString(dgGenErrs[column, rows].Value);
                        }
                        row = row + 1;
                    }
                    row = row + 3;
                }

                // Unlike the other sections, row advances before the header line. The headers
                // therefore sit at heading + 1 and the data begins at heading + 3, leaving one
                // blank row under the headers.
                if (dgErrWarn != null && dgErrWarn.Rows.Count > 0)
                {
                    ExcellSheet.Cells[row, 1] = "XBRL Errors";
                    ExcellSheet.Range["A" + row, "D" + row].Font.Size = 14;
                    ExcellSheet.Range["A" + row, "D" + row].Font.Bold = true;
                    row = row + 1;
                    ExcellSheet.Cells[row, 1] = "S/N";
                    ExcellSheet.Cells[row, 2] = "ELR with Element Name";
                    ExcellSheet.Cells[row, 3] = "Detailed Error Description";
                    ExcellSheet.Cells[row, 4] = "Cateogory";
                    ExcellSheet.Range["A" + row, "D" + row].Font.Size = 12;
                    ExcellSheet.Range["A" + row, "D" + row].Font.Bold = true;
                    for (int rows = 0; rows < dgErrWarn.Rows.Count; rows++)
                    {
                        for (int column = 0; column < dgErrWarn.Columns.Count; column++)
                        {
                            Excel.Range rgNew = ExcellSheet.get_Range(ExtensionMethods.Chr(column + 1) + (row + 2));

                            // Only the second grid column is handled as a tree cell. Its level
                            // controls the indent, the bolding and whether a link is made.
                            if (column == 1)
                            {
                                TreeGridCell cell = (TreeGridCell)dgErrWarn[column, rows];
                                // The owning node is expanded while its row is being written.
                                cell.OwningNode.Expand();
                                string strReplace = string.Empty;
                                // Two spaces per level below the first: level 1 gets none, level 2
                                // gets two spaces and level 3 gets four.
                                for (int indent = 1; indent < cell.Level; indent++)
                                {
                                    strReplace = strReplace + "  ";
                                }

                                // Levels 1 and 2 are always plain text. Only deeper cells with a
                                // non-empty value go through the link check.
                                if (cell.Level > 2)
                                {
                                    string strColumnValue = Convert.ToString(cell.Value);

                                    if (strColumnValue != null && strColumnValue != string.Empty)
                                    {
                                        string[] strCount = strColumnValue.Split(':');
                                        // Exactly one colon is required. The colon is swapped for
                                        // '!' and passed as the SubAddress with an empty Address,
                                        // so the link points inside this workbook, and the
                                        // indented text is used as the displayed text.
                                        if (strCount.Length == 2)
                                        {
                                            string Result = strColumnValue.Replace(':', '!');
                                            // Hyperlinks.Add is anchored on Application.Selection,
                                            // so the target cell must be selected right before the
                                            // call.
                                            rgNew.Select();
                                            ExcellSheet.Hyperlinks.Add(CommonData._WORKBOOK.Application.Selection, string.Empty, Result, string.Empty, strReplace + Result);
                                        }
                                    }
                                    else
                                    {
                                        rgNew.Value2 = strReplace + Convert.ToString(dgErrWarn[column, rows].Value);
                                    }
                                }
                                else
                                {
                                    // Top-level nodes are bolded so each group stands out from its
                                    // indented children.
                                    if (cell.Level == 1)
                                        rgNew.Font.Bold = true;
                                    rgNew.Value2 = strReplace + Convert.ToString(dgErrWarn[column, rows].Value);
                                }
                            }
                            else
                            {
                                rgNew.Value2 = Convert.ToString(dgErrWarn[column, rows].Value);
                            }
                        }
                        row = row + 1;
                    }
                    row = row + 3;
                }
                // Uses the same row layout as the General Errors section. The second column is
                // handled as in the XBRL section, except that any value containing a colon becomes
                // a link, and a non-empty value without a colon is written as indented text.
                if (dgFormErr != null && dgFormErr.Rows.Count > 0)
                {
                    ExcellSheet.Cells[row, 1] = "Formula Errors";
                    ExcellSheet.Range["A" + row, "D" + row].Font.Size = 14;
                    ExcellSheet.Range["A" + row, "D" + row].Font.Bold = true;
                    ExcellSheet.Cells[row + 1, 1] = "S/N";
                    ExcellSheet.Cells[row + 1, 2] = "Expression";
                    ExcellSheet.Cells[row + 1, 3] = "Error Description";
                    ExcellSheet.Cells[row + 1, 4] = "Formula ID";
                    ExcellSheet.Range["A" + (row + 1), "D" + (row + 1)].Font.Size = 12;
                    ExcellSheet.Range["A" + (row + 1), "D" + (row + 1)].Font.Bold = true;
                    for (int rows = 0; rows < dgFormErr.Rows.Count; rows++)
                    {
                        for (int column = 0; column < dgFormErr.Columns.Count; column++)
                        {
                            Excel.Range rgNew = ExcellSheet.get_Range(ExtensionMethods.Chr(column + 1) + (row + 2));
                            if (column == 1)
                            {
                                TreeGridCell cell = (TreeGridCell)dgFormErr[column, rows];
                                cell.OwningNode.Expand();
                                string strReplace = string.Empty;
                                for (int indent = 1; indent < cell.Level; indent++)
                                {
                                    strReplace = strReplace + "  ";
                                }

                                if (cell.Level > 2)
                                {
                                    string strColumnValue = Convert.ToString(cell.Value);

                                    if (strColumnValue != null && strColumnValue != string.Empty)
                                    {
                                        if (strColumnValue.Contains(":"))
                                        {
                                            // Every colon in the value becomes '!', not just the
                                            // first. The indent is also part of the string used as
                                            // the link target.
                                            string Result = strReplace + strColumnValue.Replace(':', '!');
                                            rgNew.Select();
                                            ExcellSheet.Hyperlinks.Add(CommonData._WORKBOOK.Application.Selection, string.Empty, Result, string.Empty, strReplace + Result);
                                        }
                                        else
                                        {
                                            rgNew.Value2 = strReplace + strColumnValue;
                                        }

                                    }
                                    else
                                    {
                                        rgNew.Value2 = strReplace + Convert.ToString(dgFormErr[column, rows].Value);
                                    }
                                }
                                else
                                {
                                    if (cell.Level == 1)
                                        rgNew.Font.Bold = true;
                                    rgNew.Value2 = strReplace + Convert.ToString(dgFormErr[column, rows].Value);
                                }

                            }
                            else
                            {
                                rgNew.Value2 = Convert.ToString(dgFormErr[column, rows].Value);
                            }
                        }
                        row = row + 1;
                    }
                    row = row + 3;
                }

                // Mirrors the Formula Errors section exactly, including the row layout and the way
                // second-column cells become links.
                if (dgFormWarn != null && dgFormWarn.Rows.Count > 0)
                {
                    ExcellSheet.Cells[row, 1] = "Formula Warnings";
                    ExcellSheet.Range["A" + row, "D" + row].Font.Size = 14;
                    ExcellSheet.Range["A" + row, "D" + row].Font.Bold = true;
                    ExcellSheet.Cells[row + 1, 1] = "S/N";
                    ExcellSheet.Cells[row + 1, 2] = "Expression";
                    ExcellSheet.Cells[row + 1, 3] = "Error Description";

                    ExcellSheet.Cells[row + 1, 4] = "Formula Id";

                    ExcellSheet.Range["A" + (row + 1), "D" + (row + 1)].Font.Size = 12;
                    ExcellSheet.Range["A" + (row + 1), "D" + (row + 1)].Font.Bold = true;
                    for (int rows = 0; rows < dgFormWarn.Rows.Count; rows++)
                    {
                        for (int column = 0; column < dgFormWarn.Columns.Count; column++)
                        {
                            Excel.Range rgNew = ExcellSheet.get_Range(ExtensionMethods.Chr(column + 1) + (row + 2));

                            if (column == 1)
                            {
                                TreeGridCell cell = (TreeGridCell)dgFormWarn[column, rows];
                                cell.OwningNode.Expand();
                                string strReplace = string.Empty;
                                for (int indent = 1; indent < cell.Level; indent++)
                                {
                                    strReplace = strReplace + "  ";
                                }

                                if (cell.Level > 2)
                                {
                                    string strColumnValue = Convert.ToString(cell.Value);

                                    if (strColumnValue != null && strColumnValue != string.Empty)
                                    {
                                        if (strColumnValue.Contains(":"))
                                        {
                                            string Result = strReplace + strColumnValue.Replace(':', '!');
                                            rgNew.Select();
                                            ExcellSheet.Hyperlinks.Add(CommonData._WORKBOOK.Application.Selection, string.Empty, Result, string.Empty, strReplace + Result);
                                        }
                                        else
                                        {
                                            rgNew.Value2 = strReplace + strColumnValue;
                                        }

                                    }
                                    else
                                    {
                                        rgNew.Value2 = strReplace + Convert.ToString(dgFormWarn[column, rows].Value);
                                    }
                                }
                                else
                                {
                                    if (cell.Level == 1)
                                        rgNew.Font.Bold = true;
                                    rgNew.Value2 = strReplace + Convert.ToString(dgFormWarn[column, rows].Value);
                                }
                            }
                            else
                            {
                                rgNew.Value2 = Convert.ToString(dgFormWarn[column, rows].Value);
                            }
                        }
                        row = row + 1;
                    }
                    row = row + 3;
                }

                // Every row is set to 15 first, and then rows 1 and 2 are raised for the title.
                // Reversing the order would reset the title rows to 15.
                ExcellSheet.Rows.EntireRow.RowHeight = 15;
                Excel.Range rgSheet = ExcellSheet.get_Range("A1");

                rgSheet.EntireRow.RowHeight = 65;
                rgSheet = ExcellSheet.get_Range("A2");

                rgSheet.EntireRow.RowHeight = 30;

                // Locks the sheets by passing the name of the new sheet.
                Startup.LockAllSheets(ExcellSheet.Name);
            }
            catch (Exception)
            {

            }

            // The catch swallows any failure, so this call is reached whether or not the export
            // completed, and the workbook is protected again either way.
            objStart.Protect();
        }
    }
}
