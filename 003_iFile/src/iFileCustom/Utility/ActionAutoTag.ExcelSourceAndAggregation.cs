/*
 * Turns an Excel workbook into text-control content and merges rows of a dragged data table into
 * footnotes. OpenAndLoadExcelFile first tries another class's RTF conversion. If that throws, it
 * drives Excel through COM itself: each visible sheet's used range goes through the clipboard as
 * RTF and is loaded under a sheet-name heading, and releaseObject frees the COM objects
 * afterwards. While that fallback runs, the shared CommonData._IsExcelAsSourceDoc flag is set.
 * AggregateTableValuesAndGetFootnote folds child rows into the first row, parsing cells with
 * GetCellNumericValue and finding scales with GetScaleMultiplier. The remaining methods read the
 * sheet's layouts to test whether a cell or sheet holds certain placeholders.
 */
using iFile.iFileCore;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TXTextControl;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        /// <summary>
        /// Returns true when the workbook was loaded into txtControl. Returns false when the
        /// workbook is detected as an iFile import template; then only cell A1 is left on the
        /// clipboard and the control stays empty. Exceptions from the fallback path reach the
        /// caller.
        /// </summary>
        public bool OpenAndLoadExcelFile(string fileName, TextControl txtControl)
        {
            try
            {
                // Primary path: another class produces RTF text, which is loaded directly. Any
                // exception here switches to the Excel interop fallback below.
                string result = new ActionWordPageNumbers().OpenAndLoadExcelFile(fileName, txtControl);
                txtControl.Load(result, StreamType.RichTextFormat);
                return true;
            }
            catch (Exception e1)
            {
                //try some other way to load to avoid crash
                txtControl.Text = string.Empty;
                txtControl.InsertionMode = TXTextControl.InsertionMode.Overwrite;
                string copyText = string.Empty;
                // The COM references are declared outside the inner try so the finally block can
                // close and release whatever was created before a failure.
                Application excelApp = null;
                Workbook wb = null;
                Worksheet ws = null;

                // Disposing the clipboard to avoid error 'OpenClipboard Failed (Exception from HRESULT: 0x800401D0(CLIPBRD_E_CANT_OPEN))'
                Clipboard.Clear();

                try
                {
                    excelApp = new Application();
                    excelApp.DisplayAlerts = false;
                    // The flag is true only while the fallback runs. The finally block resets it
                    // to false on every exit, including the template early return.
                    CommonData._IsExcelAsSourceDoc = true;
                    // The third argument opens the workbook read-only, and Close later passes
                    // false, so changes made below such as the number format are discarded.
                    wb = excelApp.Workbooks.Open(fileName, 0, true, 5, string.Empty, string.Empty,
                        true, XlPlatform.xlWindows, "\t", false, false, 0, true);
                    // check if only Excel template is present then only copy A1 cell which contain the hint text
                    bool isImportTemplate = CommonData.IsiFileWorkbook(wb);
                    // For a template, A1 is copied and Excel is shut down here. The references are
                    // then nulled so the finally block does not close or release them a second
                    // time; the finally block still runs and clears the flag.
                    if (isImportTemplate)
                    {
                        ws = (Worksheet)wb.Worksheets[1];
                        ws.Cells["A1"].Copy();
                        if (wb != null)
                        {
                            wb.Close(false, fileName, Type.Missing);
                        }
                        if (excelApp != null)
                        {
                            excelApp.Quit();
                        }
                        releaseObject(ws);
                        releaseObject(wb);
                        releaseObject(excelApp);
                        ws = null;
                        wb = null;
                        excelApp = null;
                        return false;
                    }
                    int pagecount = 10;
                    // The Worksheets collection is 1-based, so the loop runs from 1 to Count
                    // inclusive.
                    for (int sheet = 1; sheet <= wb.Worksheets.Count; sheet++)
                    {
                        ws = (Worksheet)wb.Worksheets[sheet];
                        if (ws != null)
                        {
                            if (ws.Visible != XlSheetVisibility.xlSheetHidden)
                            {
                                CommonData.SheetManage_UpdateRecentViewedSheet(wb.Name, ws.Name);
                                // The clipboard is cleared before and after each sheet so RTF left
                                // from one sheet is not read for the next.
                                Clipboard.Clear();
                                ws.Select();
                                pagecount = pagecount + 1;
                                string ScreenName = ws.Name;

                                ws.UsedRange.Copy();
                                // The start and end columns and rows are the used range's first
                                // and last column and row.
                                string start_Column_Alphabet = ExtensionMethods.Chr(ws.UsedRange.Column);
                                // For a used range starting at column 2 with 3 columns, the end
                                // column index is 2 + 3 - 1 = 4. Likewise, a range starting at row
                                // 5 with 10 rows ends at row 5 + 10 - 1 = 14.
                                string end_Column_Alphabet = ExtensionMethods.Chr(ws.UsedRange.Column + ws.UsedRange.Columns.Count - 1);
                                int start_Row_No = ws.UsedRange.Row;
                                int end_Row_No = start_Row_No + ws.UsedRange.Rows.Count - 1;
                                // A sheet whose used range is a single empty cell is skipped, so
                                // it gets no heading and no page.
                                if (start_Column_Alphabet == end_Column_Alphabet && start_Row_No == end_Row_No && ws.get_Range(start_Column_Alphabet + start_Row_No).Value2 == null)
                                {
                                    //In case of export all of template containing  empty cell the range value of the cell becomes 1:1 not A1:A1 therefore handled this gracefully
                                    continue;
                                }

                                // The range is rebuilt from the computed addresses, and the copy
                                // below replaces whatever the UsedRange copy above put on the
                                // clipboard.
                                Range usedRange = ws.get_Range(start_Column_Alphabet + start_Row_No, end_Column_Alphabet + end_Row_No);
                                // Switching to General format lets the raw values be copied. Any
                                // failure to change the format is ignored, and the range is copied
                                // with its existing formats.
                                try
                                {
                                    usedRange.NumberFormat = NumberFormat.General;
                                }
                                catch
                                {

                                }
                                usedRange.Copy();
                                // Relies on the copy just above having placed an RTF
                                // representation on the clipboard.
                                copyText = Clipboard.GetData(DataFormats.Rtf).ToString();

                                //header with Worksheet name, out of the text hence separated it as ','
                                txtControl.Selection.Load("<h2>" + ScreenName + "</h2>", StringStreamType.HTMLFormat);
                                // Heading, table and form feed are inserted in this order at the
                                // selection, so each sheet becomes a heading, its table, then a
                                // page break before the next sheet.
                                txtControl.Selection.Load(copyText, StringStreamType.RichTextFormat);
                                //Add the page break 
                                txtControl.Selection.Text = "\f";
                                Clipboard.Clear();
                            }
                        }
                    }



                    // Runs once all sheets are inserted, so the landscape setting covers every
                    // section present at that point.
                    foreach (TXTextControl.Section section in txtControl.Sections)
                    {
                        section.Format.Landscape = true;
                    }
                    // Leaves sheet 1's A1 on the clipboard at the end, as the template path does.
                    ws = (Worksheet)wb.Worksheets[1];
                    ws.Cells["A1"].Copy();
                }
                catch (Exception ex)
                {
                    // The finally block below closes Excel and releases the COM objects before the
                    // rethrown exception leaves the method.
                    throw ex;
                }
                finally
                {
                    // The workbook is closed without saving before Excel quits, and only then are
                    // the COM references released.
                    if (wb != null)
                    {
                        wb.Close(false, fileName, Type.Missing);
                    }
                    if (excelApp != null)
                    {
                        excelApp.Quit();
                    }
                    CommonData._IsExcelAsSourceDoc = false;

                    if (ws != null)
                    {
                        releaseObject(ws);
                    }
                    if (wb != null)
                    {
                        releaseObject(wb);
                    }
                    if (excelApp != null)
                    {
                        releaseObject(excelApp);
                    }

                    ws = null;
                    wb = null;
                    excelApp = null;
                }
                // Reached only when every non-hidden sheet was processed without an exception.
                return true;
            }
        }
        /// <summary>
        /// Releases one COM reference and then forces a garbage collection. A failed release is
        /// logged and shown to the user instead of being thrown, so the cleanup in the caller's
        /// finally block carries on.
        /// </summary>
        private void releaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            catch (Exception ex)
            {
                obj = null;
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
            finally
            {
                // Runs whether or not the release succeeded.
                GC.Collect();
            }
        }
        /// <summary>
        /// Merges every row after the first (the parent) into the first row and returns the child
        /// values per value column. The key is the column's zero-based offset from the first value
        /// column. Value columns start at index 2, or at index 3 when isNotes is true, because
        /// index 2 then holds note text. Example with isNotes true and columns [label, x, note, v1,
        /// v2]: key 0 maps to column 3 and key 1 to column 4. The table is changed in place. An
        /// empty table fails at the first-row lookup, and the exception is rethrown.
        /// </summary>
        public Dictionary<int, AggregateFootnote> AggregateTableValuesAndGetFootnote(DataTable dtDrag, bool isNotes, Microsoft.Office.Interop.Excel.Worksheet ws, int row, int col)
        {
            try
            {
                AggregateFootnote objFootnote = new AggregateFootnote();
                Dictionary<int, AggregateFootnote> dicFootnote = new Dictionary<int, AggregateFootnote>();
                DataRow parentRowTemp = dtDrag.Rows[0];
                int i = 2;
                foreach (DataRow childRowTemp in dtDrag.Rows)
                {
                    // Reference comparison skips the parent row itself while iterating all rows.
                    if (childRowTemp == parentRowTemp)
                    {
                        continue;
                    }
                    if (childRowTemp != null)
                    {
                        i = 2;
                        if (isNotes)
                        {
                            i = 3;
                        }
                        int foonoteCounter = 0;
                        while (i < childRowTemp.ItemArray.Count())
                        {
                            // One footnote is created per value column the first time a child
                            // reaches it, and later children append to the same footnote. The
                            // multiplier always comes from the same worksheet cell at row and col,
                            // so every footnote gets the same value.
                            if (!dicFootnote.ContainsKey(foonoteCounter))
                            {
                                objFootnote = new AggregateFootnote();
                                objFootnote.FootnoteChildText = new List<FootnoteAggregateText>();
                                objFootnote.ScaleMultiplier = GetScaleMultiplier(ws, row, col);
                                dicFootnote.Add(foonoteCounter, objFootnote);
                            }
                            else
                            {
                                objFootnote = dicFootnote[foonoteCounter];
                            }
                            if (childRowTemp[i] != null)
                            {
                                // Child text is parsed with the rules of GetCellNumericValue, so
                                // "(150)" becomes -150. It is recorded together with the child's
                                // label from column 0.
                                decimal parentValue = GetCellNumericValue(Convert.ToString(parentRowTemp[i]));
                                decimal childValue = GetCellNumericValue(Convert.ToString(childRowTemp[i]));
                                FootnoteAggregateText objFootnoteAggregateText = new FootnoteAggregateText();
                                objFootnoteAggregateText.Label = Convert.ToString(childRowTemp[0]);
                                objFootnoteAggregateText.Value = childValue;
                                objFootnote.FootnoteChildText.Add(objFootnoteAggregateText);
                                // Blanking the child cell after recording it leaves the value only
                                // in the footnote.
                                childRowTemp[i] = string.Empty;
                            }
                            i = i + 1;
                            foonoteCounter = foonoteCounter + 1;
                        }
                        //Append Company Label
                        if (parentRowTemp[0]!=null && parentRowTemp.ItemArray.Count()>0 && childRowTemp!=null && childRowTemp[0] != null && (!string.IsNullOrEmpty(Convert.ToString(childRowTemp[0])) ))
                        {
                            // Runs after the value loop. It appends the child label to the parent
                            // label and clears the child's column 1.
                            SetCompanyLabelValuesForAggregate(parentRowTemp, childRowTemp);
                        }
                    }
                    // Note text from column 2 of each child is joined onto the parent's column 2
                    // with ", ". When the child has a label, the step above has already made the
                    // parent label non-empty, so the append branch is taken.
                    if (childRowTemp != parentRowTemp && !string.IsNullOrEmpty(Convert.ToString(childRowTemp[2])) && isNotes)
                    {
                        if (!string.IsNullOrEmpty(Convert.ToString(parentRowTemp[0])))
                        {
                            parentRowTemp[2] = parentRowTemp[2] + ", " + Convert.ToString(childRowTemp[2]);
                        }
                        else if (string.IsNullOrEmpty(Convert.ToString(parentRowTemp[0])) && !string.IsNullOrEmpty(Convert.ToString(childRowTemp[2])))
                        {
                            parentRowTemp[2] = Convert.ToString(childRowTemp[2]);
                        }
                    }
                }
                i = 2;
                if (isNotes)
                {
                    i = 3;
                }
                int k = 0;
                // Writes each footnote's FootnoteParentValue back into the matching parent column,
                // using the same offset mapping as the keys. Columns without a footnote keep their
                // current value.
                while (i < parentRowTemp.ItemArray.Count())
                {
                    if (dicFootnote.ContainsKey(k))
                    {
                        objFootnote = dicFootnote[k];
                        parentRowTemp[i] = objFootnote.FootnoteParentValue;
                    }
                    i = i + 1;
                    k = k + 1;
                }
                return dicFootnote;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the scale for the cell at (row, col). It takes the cell's local scale label from
        /// its layout, or the global scale when that label is empty, and matches it against the
        /// known scales by English or Arabic label. The first match with a non-empty multiplier
        /// wins; with no match the result is 1.
        /// </summary>
        private long GetScaleMultiplier(Worksheet ws, int row, int col)
        {
            long scaleMultiplier = 1;
            //Get Sheet Details
            SheetEditorBL sheetEditorBL = new SheetEditorBL();
            SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            List<LayoutDetails> existingLayouts = sheetDetails.Layouts;
            var layoutDetails = layoutEditorBL.GetLayoutForCell(col.Chr(), row, ref existingLayouts);
            var ScaleLabel = GetPlaceholderValue.GetLocalScale(col.Chr(), row, ref ws, ref layoutDetails);
            if (String.IsNullOrEmpty(ScaleLabel))
            {
                ScaleLabel = GetPlaceholderValue.GlobalScale();
            }
            foreach (ScaleDetails scale in ScaleDetails.GetScales())
            {
                if (scale != null && !string.IsNullOrEmpty(scale.ScaleMultiplier) && scale.ScaleLabel == ScaleLabel)
                {
                    // Convert.ToInt64 throws on a multiplier string that is not an integer, and
                    // the exception propagates.
                    scaleMultiplier = Convert.ToInt64(scale.ScaleMultiplier);
                    break;
                }
                else if (scale != null && !string.IsNullOrEmpty(scale.ScaleMultiplier) && scale.ScaleArabicLabel == ScaleLabel)
                {
                    scaleMultiplier = Convert.ToInt64(scale.ScaleMultiplier);
                    break;
                }
            }
            return scaleMultiplier;
        }
        /// <summary>
        /// Example: parent label "A" and child label "B" give the parent label "A | B", and the
        /// child's column 1 is cleared. Nothing happens when both arguments are the same row.
        /// </summary>
        private void SetCompanyLabelValuesForAggregate(DataRow drParentRow, DataRow drChildRow)
        {
            if(drParentRow!=drChildRow)
            {
            drParentRow[0] = Convert.ToString(drParentRow[0]) + " | " + Convert.ToString(drChildRow[0]);
            drChildRow[1] = string.Empty;
            }
        }
        /// <summary>
        /// Parses display text as a decimal, treating a value in parentheses as negative. Examples:
        /// "(150)" gives -150, "45.5" gives 45.5, and text that does not parse, such as "n/a",
        /// gives 0.
        /// </summary>
        private decimal GetCellNumericValue(string cellvalText)
        {
            decimal cellValue = 0;
            if (cellvalText.IndexOf("(") >= 0 && cellvalText.IndexOf(")") >= 0 &&
            decimal.TryParse(Regex.Match(cellvalText, @"\(([^)]*)\)").Groups[1].Value, out cellValue))
            {
                cellValue = cellValue * -1;
            }
            else
            {
                cellvalText = cellvalText.Replace("(", string.Empty);
                cellvalText = cellvalText.Replace(")", string.Empty);
                // decimal.TryParse sets cellValue to 0 on failure, so unparseable text returns 0.
                decimal.TryParse(cellvalText, out cellValue);
            }
            return cellValue;
        }

        /// <summary>
        /// Returns true if any layout on the active sheet of the shared workbook holds a "#DOM#"
        /// placeholder that LayoutDetails.IsValidDomainPlaceholder accepts. Exceptions while
        /// scanning the layouts are swallowed and give false. The sheet-details lookup before the
        /// try is not covered.
        /// </summary>
        internal Boolean IsDimensionExistInWorksheet()
        {
            Microsoft.Office.Interop.Excel.Worksheet _ws = (Microsoft.Office.Interop.Excel.Worksheet)CommonData._WORKBOOK.ActiveSheet;
            SheetEditorBL objSheetEditorBL = new SheetEditorBL();
            SheetDetails sheetDetails = objSheetEditorBL.GetSheetDetails(_ws.Name, true, true);
            LayoutEditorBL objLayoutBL = new LayoutEditorBL();
            string placeholderId = string.Empty;
            string layoutDescription = string.Empty;
            string identifier = string.Empty;
            Placeholder placeholder;
            try
            {

                // Stops at the first valid match. A "#DOM#" placeholder that fails validation does
                // not end the search.
                foreach (var layout in sheetDetails.Layouts)
                {
                    placeholder = null;
                    foreach (Placeholder localPlaceholder in layout.Placeholders)
                    {
                        if (localPlaceholder.PlaceholderId == "#DOM#")
                        {
                            placeholder = localPlaceholder;
                            if (placeholder != null)
                            {
                                if (LayoutDetails.IsValidDomainPlaceholder(_ws, placeholder, layout))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        #region Identify currently active cell is a part of Notes section

        /// <summary>
        /// Check whether the currently active cell is a part of Notes section
        /// </summary>

        internal Boolean CheckIfNotesCell(Microsoft.Office.Interop.Excel.Worksheet ws, Microsoft.Office.Interop.Excel.Range target)
        {
            try
            {
                if (ws != null && target != null)
                {
                    SheetEditorBL objSheetEditorBL = new SheetEditorBL();
                    SheetDetails sheetDetails = objSheetEditorBL.GetSheetDetails(ws.Name, true, true);
                    LayoutEditorBL objLayoutBL = new LayoutEditorBL();
                    var existingLayouts = sheetDetails.Layouts;
                    // Finds the layout that contains the target cell; the three placeholder checks
                    // below look only in this layout.
                    LayoutDetails currentLayout = objLayoutBL.GetLayoutForCell(target.Column.Chr(), target.Row, ref existingLayouts);
                    Placeholder placeholder = currentLayout.Placeholders.Find(x => x.PlaceholderId == "#NDHDR#");
                    // A cell counts as part of the notes section when it is locked and lies within
                    // the bounds of that layout's "#NDHDR#", "#NDBDY#" or "#NF#" placeholder,
                    // checked in that order. Bounds are inclusive, and column letters are turned
                    // into numbers with Asc for the comparison. Null arguments or any exception
                    // give false.
                    if (placeholder != null && placeholder.EndRow >= target.Row && placeholder.StartRow <= target.Row && placeholder.EndCol.Asc() >= target.Column && placeholder.StartCol.Asc() <= target.Column
                         && Convert.ToBoolean(ws.Cells[target.Column.Chr() + target.Row].Locked) == true)
                    {
                        return true;
                    }

                    placeholder = currentLayout.Placeholders.Find(x => x.PlaceholderId == "#NDBDY#");
                    if (placeholder != null && placeholder.EndRow >= target.Row && placeholder.StartRow <= target.Row && placeholder.EndCol.Asc() >= target.Column && placeholder.StartCol.Asc() <= target.Column
                           && Convert.ToBoolean(ws.Cells[target.Column.Chr() + target.Row].Locked) == true)
                    {
                        return true;
                    }

                    placeholder = currentLayout.Placeholders.Find(x => x.PlaceholderId == "#NF#");
                    if (placeholder != null && placeholder.EndRow >= target.Row && placeholder.StartRow <= target.Row && placeholder.EndCol.Asc() >= target.Column && placeholder.StartCol.Asc() <= target.Column
                           && Convert.ToBoolean(ws.Cells[target.Column.Chr() + target.Row].Locked) == true)
                    {
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Returns false only when the target's layout was found and has no placeholder with the
        /// given identifier. Null ws or target, and any exception during the lookup, fall through
        /// to true.
        /// </summary>
        internal Boolean CheckIfPlaceholderExist(Microsoft.Office.Interop.Excel.Worksheet ws, Microsoft.Office.Interop.Excel.Range target, string identifier)
        {
            try
            {
                if (ws != null && target != null)
                {
                    SheetEditorBL objSheetEditorBL = new SheetEditorBL();
                    SheetDetails sheetDetails = objSheetEditorBL.GetSheetDetails(ws.Name, true, true);
                    LayoutEditorBL objLayoutBL = new LayoutEditorBL();
                    var existingLayouts = sheetDetails.Layouts;
                    LayoutDetails currentLayout = objLayoutBL.GetLayoutForCell(target.Column.Chr(), target.Row, ref existingLayouts);
                    Placeholder placeholder = currentLayout.Placeholders.Find(_ => _.PlaceholderId == identifier);
                    if (placeholder == null)
                    {
                        return false;
                    }
                }
            }
            catch { }
            return true;
        }
        #endregion
    }
}
