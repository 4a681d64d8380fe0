/*
 * Writes text taken from editor table cells into an Excel range. Clean1stCell collapses line
 * breaks, tabs and repeated spaces in each cell's text. AddCellValue first calls Excel's Undo once
 * for each cell in Target, then loads the sheet layout that covers the target cell. Inside the
 * layout's table placeholder it adds a parsed number to the existing value; inside label or serial
 * placeholders it appends text instead. A missing layout or any exception colours the first editor
 * cell orange, shows an error message and returns false, while the success paths mark the document
 * dirty.
 */
using System;
using System.Text;
using System.Drawing;
using TXTextControl;
using iFile.iFileCore.Classes;
using ICSharpCode.SharpZipLib.Zip;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using iFile.iFileCore;
using iFile.iFileCustom.Utility;
using System.Windows.Forms;
using TableCell = TXTextControl.TableCell;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        #region "Methods
        /// <summary>
        /// Works on every cell in the list, not only the first: "a\n\n  b" becomes "a    b" after
        /// replacement and Trim, then is split and rejoined as "a b".
        /// </summary>
        private void Clean1stCell(List<TableCell> cells)
        {
            // Replaced for each non-empty cell, so words from one cell never carry into the next.
            StringBuilder stringBuilder = new StringBuilder();
            foreach (TableCell cell in cells)
            {
                if (!string.IsNullOrEmpty(cell.Text))
                {
                    stringBuilder = new StringBuilder();
                    cell.Text = cell.Text.Replace("\n", " ").Replace("\r", " ").Replace("\t", " ").Trim();
                    // After Trim a space cannot be at index 0, so this only skips single-word
                    // text, which the Trim has already finished.
                    if (cell.Text.IndexOf(" ") > 0)
                    {
                        foreach (string s in cell.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            stringBuilder.Append(s);
                            stringBuilder.Append(" ");
                        }
                        if (!string.IsNullOrEmpty(stringBuilder.ToString()))
                        {
                            cell.Text = stringBuilder.ToString().Trim();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when a value was written, when a placeholder match wrote nothing, or when a
        /// non-numeric target was only flagged orange; returns false, after showing a message, when
        /// no layout exists or an exception occurs.
        /// </summary>
        private bool AddCellValue(List<TableCell> cells, Microsoft.Office.Interop.Excel.Range Target)
        {
         
            // Exceptions from Undo are swallowed so the write below still runs.
            try
            {
                foreach (Microsoft.Office.Interop.Excel.Range cell in Target)
                {
                    cell.Application.Undo();
                }
            }
            catch { }
          
            LayoutDetails layoutDetails = null;
            try
            {
                // An empty list throws here, and the outer catch reports it as a failure.
                if (cells[0].Length >= 0)
                {
                    SheetEditorBL sheetEditorBL = new SheetEditorBL();
                    var sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                    var layouts = sheetDetails.Layouts;
                    layoutDetails = layoutEditorBL.GetLayoutForCell(Target.Column.Chr(), Target.Row, ref layouts);

                    // Because '>' binds tighter than '==', the last term means StartCol is not
                    // right of Target, so this is a rectangle test: with StartCol and EndCol at
                    // columns 2 and 4 and rows 2 to 10, a target at column 3, row 5 passes.
                    if (layoutDetails != null && (layoutDetails.TablePlaceholder.EndRow >= Target.Row &&  layoutDetails.TablePlaceholder.StartRow <= Target.Row && layoutDetails.TablePlaceholder.EndCol.Asc() >= Target.Column && layoutDetails.TablePlaceholder.StartCol.Asc() > Target.Column  == false))
                    {
                        // A target that is not numeric is flagged orange but still counts as
                        // handled.
                        if (CommonUtilExcel.CheckTargetDataTypeISNumeric(Target, ws) == false)
                        {
                            cells[0].CellFormat.BackColor = Color.Orange;
                            return true;
                        }

                        bool IsPercentage = false;
                        decimal result = 0;
                        var text = cells[0].Text;
                        if (!string.IsNullOrEmpty(text))
                        {
                            text = text.Trim();
                            // '%' is only honoured after the first character: "12.5%" becomes
                            // "12.5" as a percentage, while "%5" keeps its sign and then fails to
                            // parse.
                            if (text.IndexOf("%") > 0)
                            {
                                text = text.Replace("%", string.Empty);
                                IsPercentage = true;
                            }

                            // Accounting-style brackets mean a negative value: "(1,200)" becomes
                            // "-1,200", which TryParse reads as -1200 where ',' is the group
                            // separator.
                            if (text.IndexOf("(") >= 0 || text.IndexOf(")") > 0)
                            {
                                text = text.Replace("(", string.Empty);
                                text = text.Replace(")", string.Empty);
                                text = "-" + text ;
                            }
                        }
                        if (decimal.TryParse(text, out result))
                        {
                            string cValue = Convert.ToString(Target.Value2);
                            decimal result1 = 0;
                            // An empty or non-numeric existing value leaves result1 at 0, so the
                            // typed number is written alone.
                            decimal.TryParse(cValue, out result1);
                            // A percent-formatted cell stores a fraction, so 0.05 is scaled to 5
                            // before adding; typing "3%" then writes "8%".
                            if (IsPercentage && Convert.ToString(Target.NumberFormat).Contains("%"))
                            {
                                result1 = result1 * 100;
                            }
                            result = result + result1;
                            if (IsPercentage == false)
                            {
                                Target.Value2 = result.ToString();                            
                            }
                            else
                            {
                                Target.Value2 = result.ToString() + "%";                            
                            }

                            // Sheets are unlocked only around the footnote removal; any error
                            // there is ignored and the written value stays.
                            try
                            {
                                FootNotesBL footNotesBL = new FootNotesBL(true);
                                Startup.UnlockAllSheets(ws.Name);
                                footNotesBL.DeleteFootNote(Target.Row, Target.Column.Chr(), ref ws);
                                Startup.LockAllSheets(ws.Name);
                            }
                            catch
                            { }
                        }
                        else
                        {
                            cells[0].CellFormat.BackColor = Color.Orange;
                        }
                    }
                    else if (layoutDetails != null)
                    {
                        // Fetched before dataPlaceholder is reused for the dimension label below.
                        Placeholder dataPlaceholder = GetPlaceHolder(layoutDetails, "#PRMUSRLBL#");
                        Placeholder placeHolder = GetPlaceHolder(layoutDetails, "#SERIAL#");

                        // Same rectangle test as the table check. Existing text is kept and the
                        // new text appended, so "Revenue" plus "Net" becomes "Revenue | Net".
                        if (dataPlaceholder != null && (dataPlaceholder.EndRow >= Target.Row && dataPlaceholder.StartRow <= Target.Row && dataPlaceholder.EndCol.Asc() >= Target.Column && dataPlaceholder.StartCol.Asc() > Target.Column == false))
                        {
                            string ColValue = Convert.ToString(Target.Value2);
                            if (!string.IsNullOrEmpty(ColValue))
                            {
                                if (!string.IsNullOrEmpty(cells[0].Text))
                                {
                                    ColValue = ColValue + " | " + cells[0].Text.Trim();
                                    Target.Value2 = ColValue;
                                }
                            }
                            else if (!string.IsNullOrEmpty(cells[0].Text))
                            {
                                Target.Value2 = cells[0].Text.Trim();
                            }
                        }

                        // The dimension label uses the same " | " joining, and both label checks
                        // can write to one cell if their rectangles overlap.
                        dataPlaceholder = GetPlaceHolder(layoutDetails, "#DIMUSRLBL#");
                        if (dataPlaceholder != null && (dataPlaceholder.EndRow >= Target.Row && dataPlaceholder.StartRow <= Target.Row && dataPlaceholder.EndCol.Asc() >= Target.Column && dataPlaceholder.StartCol.Asc() > Target.Column == false))
                        {
                            string ColValue = Convert.ToString(Target.Value2);
                            if (!string.IsNullOrEmpty(ColValue))
                            {
                                if (!string.IsNullOrEmpty(cells[0].Text))
                                {
                                    ColValue = ColValue + " | " + cells[0].Text.Trim();
                                    Target.Value2 = ColValue;
                                }
                            }
                            else if (!string.IsNullOrEmpty(cells[0].Text))
                            {
                                Target.Value2 = cells[0].Text.Trim();
                            }
                        }

                        // Serial values are joined with a bare comma: "1" plus "2" gives "1,2".
                        if (placeHolder != null && (placeHolder.EndRow >= Target.Row && placeHolder.StartRow <= Target.Row && placeHolder.EndCol.Asc() >= Target.Column && placeHolder.StartCol.Asc() > Target.Column == false))
                        {
                            string ColValue = Convert.ToString(Target.Value2);
                            if (!string.IsNullOrEmpty(ColValue))
                            {
                                if (!string.IsNullOrEmpty(cells[0].Text))
                                {
                                    ColValue = ColValue + "," + cells[0].Text.Trim();
                                    Target.Value2 = ColValue;
                                }
                            }
                            else if (!string.IsNullOrEmpty(cells[0].Text))
                            {
                                Target.Value2 = cells[0].Text.Trim();
                            }
                        }
                    }
                }
                // Reached when no layout covers the target; a layout whose placeholders all miss
                // the target skips this and returns true without writing.
                if(layoutDetails == null)
                {
                    if (cells != null && cells.Count > 0)
                    {
                        cells[0].CellFormat.BackColor = Color.Orange;
                    }
                    MsgBox.Show(MessageResource.BP02_03_EM06, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }

                // Set on every successful path, including those that changed nothing.
                IsDocumentDirty = true;
            }
            catch
            {
                // Guarded because an empty or null list may be what raised the exception.
                if (cells != null && cells.Count > 0)
                {
                    cells[0].CellFormat.BackColor = Color.Orange;
                }
                IsDocumentDirty = true;
                MsgBox.Show(MessageResource.BP02_03_EM06, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion
    }
}
