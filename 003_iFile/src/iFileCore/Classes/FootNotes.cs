/*
 * Stores and reads HTML text for a named range and sheet ID in the worksheet named by
 * FootnoteSheetName in CommonData._WORKBOOK. Each entry row holds the range name in column A and
 * the sheet ID in column B. The text goes in column C when forFootnote is false and in column D
 * when it is true. Text longer than 32700 characters is split into prefixed chunks written from a
 * configured start column on the same row, moving on to sheets named FootnoteSheetName plus 0, 1
 * and so on once FootnoteCellsLimit columns are filled. GetFootnote finds or reserves the row, and
 * SetFootnote writes it after clearing the old cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    public class FootNotes
    {
        /// <summary>
        /// Matched together with SheetID when a lookup is given row 0.
        /// </summary>
        public string RangeName;
        public string HtmlText;
        /// <summary>
        /// Written to column B of the entry row.
        /// </summary>
        public string SheetID;
        /// <summary>
        /// One-based row on the text sheet; the lookup and clear methods treat 0 as "search by
        /// name" rather than as a row.
        /// </summary>
        public int RowNo;
        /// <summary>
        /// Chunk columns per sheet before the split moves on; the split, read and clear loops visit
        /// at most six sheets.
        /// </summary>
        private static int FootnoteCellsLimit = 100;
        public static string FootnoteSheetName = "+FootnoteTexts";
        /// <summary>
        /// Every chunk is stored with this prefix, and GetFootnoteText drops paddingChar.Length
        /// leading characters from each chunk, so the two must stay in step.
        /// </summary>
        private static string paddingChar = "ABC";

        /// <summary>
        /// Reads the optional FootnoteCellsLimit appSetting; a missing or non-numeric value leaves
        /// the current limit. Splitting, reading and clearing all use this one static value, so it
        /// must not change between writing and reading a text.
        /// </summary>
        public static void SetFootNoteCellLimit()
        {
            try
            {
                // int.Parse on a missing setting (null) throws, so the default is kept.
                FootnoteCellsLimit = int.Parse(System.Configuration.ConfigurationManager.AppSettings["FootnoteCellsLimit"]);
            }
            catch { }
        }

        /// <summary>
        /// fn.RowNo must already be a real row, usually the one GetFootnote returned; A and B are
        /// rewritten, then only the C or D side is replaced.
        /// </summary>
        public static void SetFootnote(FootNotes fn, bool forFootnote)
        {
            Microsoft.Office.Interop.Excel.Worksheet footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName) as Microsoft.Office.Interop.Excel.Worksheet;
            footnoteSheet.get_Range("A" + fn.RowNo, Type.Missing).Value2 = fn.RangeName;
            footnoteSheet.get_Range("B" + fn.RowNo, Type.Missing).Value2 = fn.SheetID;

            if (!forFootnote)
                SetFootnoteText(footnoteSheet.get_Range("C" + fn.RowNo, Type.Missing), fn.HtmlText, forFootnote);
            else
                SetFootnoteText(footnoteSheet.get_Range("D" + fn.RowNo, Type.Missing), fn.HtmlText, forFootnote);

            GC.Collect();
        }

        private static void SetFootnoteText(Microsoft.Office.Interop.Excel.Range range, string fnHtml, bool forFootnote)
        {
            // Old cells are cleared first so that chunks from an earlier, longer text do not stay
            // after the new ones.
            ClearFootnoteText(range, forFootnote);

            // Short text goes straight into the given cell. Longer text leaves that cell empty,
            // and GetFootnoteText uses that as its sign to rebuild the text from chunks.
            if (fnHtml.Length > 32700)
            {
                // Rounds up, for example 70000 / 32700 = 2.14, which gives 3 chunks.
                var neededCells = Convert.ToInt32(Math.Ceiling((fnHtml.Length / 32700d)));
                Microsoft.Office.Interop.Excel.Worksheet footnoteSheet = null;

                string footnoteStartCol = string.Empty;
                if (!forFootnote)
                    footnoteStartCol = System.Configuration.ConfigurationManager.AppSettings["PartFootNoteStartCol"];
                else
                    footnoteStartCol = System.Configuration.ConfigurationManager.AppSettings["PartTextBlockStartCol"];

                // Sheet 0 is the main sheet, and sheet i is FootnoteSheetName followed by i - 1.
                // With 3 chunks and a limit of 100, sheet 0 takes all three and the test at i = 1
                // (3 < 100) stops the loop.
                for (int i = 0; i < 6; i++)
                {
                    if (neededCells < FootnoteCellsLimit * i)
                        break;
                    if (i == 0)
                        footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName) as Microsoft.Office.Interop.Excel.Worksheet;
                    else
                        footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName + (i - 1)) as Microsoft.Office.Interop.Excel.Worksheet;

                    // Columns used on the last sheet reached. For example, 250 chunks with a limit
                    // of 100 gives 50 here, and full sheets are capped at the limit below.
                    int lastUsedSheetCols = neededCells - FootnoteCellsLimit * i;
                    if (neededCells > FootnoteCellsLimit * (i + 1))
                        lastUsedSheetCols = FootnoteCellsLimit;

                    // The last column is computed by column number arithmetic on the start column;
                    // Chr names columns past Z with two letters.
                    string lastCol = (footnoteStartCol.Asc() + lastUsedSheetCols - 1).Chr();

                    // This is the chunk index at the first column of overflow sheet i.
                    int sheetOffset = i * FootnoteCellsLimit;
                    // Chunks go on the entry row's number on every sheet, so overflow sheets reuse
                    // the same row.
                    for (int j = Convert.ToInt32(footnoteStartCol.Asc()); j <= Convert.ToInt32(lastCol.Asc()); j++)
                    {
                        // The final chunk takes the remainder. For example, with a length of 70000
                        // and sheetOffset 2, 3 * 32700 = 98100 exceeds the length, so
                        // Substring(65400) gives the last 4600 characters.
                        if ((sheetOffset + 1) * 32700 > fnHtml.Length)
                            footnoteSheet.get_Range(j.Chr() + range.Row, Type.Missing).Value2 = paddingChar + fnHtml.Substring(sheetOffset * 32700);
                        else
                            footnoteSheet.get_Range(j.Chr() + range.Row, Type.Missing).Value2 = paddingChar + fnHtml.Substring(sheetOffset * 32700, 32700);
                        sheetOffset++;
                    }
                }
            }
            else
            {
                // Inline text is stored without the prefix.
                range.Value2 = fnHtml;
            }
        }

        /// <summary>
        /// Returns a filled cell's value as it is. Otherwise it joins the prefix-stripped chunks
        /// from the start column rightward until it reaches an empty cell, so an entry with no text
        /// gives an empty string.
        /// </summary>
        private static string GetFootnoteText(Microsoft.Office.Interop.Excel.Range range, bool forFootnote)
        {
            string result;

            if (range.Value2 != null)
            {
                result = range.Value2.ToString();
            }
            else
            {
                string footnoteStartCol = string.Empty;

                if (!forFootnote)
                    footnoteStartCol = System.Configuration.ConfigurationManager.AppSettings["PartFootNoteStartCol"];
                else
                    footnoteStartCol = System.Configuration.ConfigurationManager.AppSettings["PartTextBlockStartCol"];

                System.Text.StringBuilder fnText = new System.Text.StringBuilder();

                Microsoft.Office.Interop.Excel.Worksheet footnoteSheet = null;
                for (int i = 0; i < 6; i++)
                {
                    string fnCol = footnoteStartCol;
                    if (i == 0)
                        footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName) as Microsoft.Office.Interop.Excel.Worksheet;
                    else
                        footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName + (i - 1)) as Microsoft.Office.Interop.Excel.Worksheet;
                    string footnoteID = footnoteSheet.Name;
                    int cellsLeft = FootnoteCellsLimit;
                    // Chunks are read from the caller's row number on each sheet, matching the
                    // layout SetFootnoteText writes.
                    while (((Microsoft.Office.Interop.Excel._Worksheet)footnoteSheet).get_Range(fnCol + range.Row, Type.Missing).Value2 != null)
                    {
                        string fnData = ((Microsoft.Office.Interop.Excel._Worksheet)footnoteSheet).get_Range(fnCol + range.Row, Type.Missing).Value2.ToString();
                        fnText.Append(fnData.Substring(paddingChar.Length));
                        fnCol = (fnCol.Asc() + 1).Chr();
                        cellsLeft--;
                    }
                    // Only a sheet whose FootnoteCellsLimit columns were all used can have a
                    // continuation. A sheet that ended early holds the end of the text.
                    if (cellsLeft > 0)
                        break;
                }
                result = fnText.ToString();
            }

            return result;
        }

        /// <summary>
        /// With row 0, rows are scanned from 1 until column A is empty. A match is returned with
        /// its text, and HtmlText stays null when that text is empty. With no match, a new entry is
        /// returned with RowNo set to the first empty row, so a later SetFootnote adds a row there.
        /// A nonzero row is read directly without checking columns A and B.
        /// </summary>
        public static FootNotes GetFootnote(string shtName, string namedRange, int rowNo, bool forFootnote)
        {
            Microsoft.Office.Interop.Excel.Worksheet footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName) as Microsoft.Office.Interop.Excel.Worksheet;
            if (rowNo == 0)
            {
                int i;
                for (i = 1; i <= 65535; i++)
                {
                    object fn = footnoteSheet.get_Range("A" + i, Type.Missing).Value2;
                    object fnSheetName = footnoteSheet.get_Range("B" + i, Type.Missing).Value2;
                    if (fn == null)
                        break;
                    // A row with a range name but no sheet ID is skipped and does not end the
                    // scan.
                    if (fn != null && fnSheetName != null)
                    {
                        string footnoteText = fn.ToString();
                        string footnoteSheetName = fnSheetName.ToString();
                        if (footnoteText == namedRange && footnoteSheetName == shtName)
                        {
                            FootNotes fnItem = new FootNotes();
                            fnItem.RangeName = footnoteText;
                            fnItem.SheetID = footnoteSheetName;

                            fnItem.RowNo = i;
                            string fnText = string.Empty;

                            if (!forFootnote)
                            {
                                fnText = GetFootnoteText(footnoteSheet.get_Range("C" + i, Type.Missing), forFootnote);
                                if (fnText != string.Empty)
                                {
                                    fnItem.HtmlText = fnText;
                                }
                            }
                            else
                            {
                                fnText = GetFootnoteText(footnoteSheet.get_Range("D" + i, Type.Missing), forFootnote);
                                if (fnText != string.Empty)
                                {
                                    fnItem.HtmlText = fnText;
                                }
                            }

                            GC.Collect();
                            return fnItem;
                        }
                    }
                }
                FootNotes fnNew = new FootNotes();
                fnNew.RangeName = namedRange;
                fnNew.SheetID = shtName;
                fnNew.HtmlText = string.Empty;
                // i is the first row whose column A was empty, or 65536 if the scan ran to its
                // end.
                fnNew.RowNo = i;
                return fnNew;
            }
            else
            {
                FootNotes fnItem = new FootNotes();
                fnItem.RangeName = namedRange;
                fnItem.SheetID = shtName;
                string fnText = string.Empty;
                if (!forFootnote)
                    fnText = GetFootnoteText(footnoteSheet.get_Range("C" + rowNo, Type.Missing), forFootnote);
                else
                    fnText = GetFootnoteText(footnoteSheet.get_Range("D" + rowNo, Type.Missing), forFootnote);
                if (fnText != string.Empty)
                {
                    fnItem.HtmlText = fnText;
                }
                fnItem.RowNo = rowNo;
                return fnItem;
            }

        }

        /// <summary>
        /// With row 0, the text of every matching row before the first empty A cell is cleared,
        /// because the scan keeps going after a match. Columns A and B are kept, so the row stays
        /// assigned to its range.
        /// </summary>
        public static void ClearFootnote(string shtName, string namedRange, int rowNo, bool forFootnote)
        {
            Microsoft.Office.Interop.Excel.Worksheet footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName) as Microsoft.Office.Interop.Excel.Worksheet;
            if (rowNo == 0)
            {
                for (int i = 1; i <= 65535; i++)
                {
                    object fn = footnoteSheet.get_Range("A" + i, Type.Missing).Value2;
                    object fnSheetName = footnoteSheet.get_Range("B" + i, Type.Missing).Value2;
                    if (fn == null)
                        break;
                    if (fn != null && fnSheetName != null)
                    {
                        string footnoteText = fn.ToString();
                        string footnoteSheetName = fnSheetName.ToString();
                        if (footnoteText == namedRange && footnoteSheetName == shtName)
                        {
                            if (!forFootnote)
                                ClearFootnoteText(footnoteSheet.get_Range("C" + i, Type.Missing), forFootnote);
                            else
                                ClearFootnoteText(footnoteSheet.get_Range("D" + i, Type.Missing), forFootnote);
                        }
                    }
                }
            }
            else
            {
                if (!forFootnote)
                    ClearFootnoteText(footnoteSheet.get_Range("C" + rowNo, Type.Missing), forFootnote);
                else
                    ClearFootnoteText(footnoteSheet.get_Range("D" + rowNo, Type.Missing), forFootnote);
            }
        }

        /// <summary>
        /// Runs on all six sheets on every call. On each one it blanks column C or D of the row,
        /// then blanks chunk cells from the configured start column until it reaches an empty cell
        /// or FootnoteCellsLimit cells.
        /// </summary>
        private static void ClearFootnoteText(Microsoft.Office.Interop.Excel.Range range, bool forFootnote)
        {

            for (int i = 0; i < 6; i++)
            {
                Microsoft.Office.Interop.Excel.Worksheet footnoteSheet = null;
                if (i == 0)
                    footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName) as Microsoft.Office.Interop.Excel.Worksheet;
                else
                    footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName + (i - 1)) as Microsoft.Office.Interop.Excel.Worksheet;

                string footnoteStartCol = string.Empty;

                if (!forFootnote)
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)footnoteSheet).get_Range("C" + range.Row, Type.Missing).Value2 = string.Empty;
                    footnoteStartCol = System.Configuration.ConfigurationManager.AppSettings["PartFootNoteStartCol"];
                }
                else
                {
                    ((Microsoft.Office.Interop.Excel._Worksheet)footnoteSheet).get_Range("D" + range.Row, Type.Missing).Value2 = string.Empty;
                    footnoteStartCol = System.Configuration.ConfigurationManager.AppSettings["PartTextBlockStartCol"];
                }

                // j only counts cells; the column to blank moves one step right on each pass.
                for (int j = FootnoteCellsLimit; j > 0; j--)
                {
                    if (((Microsoft.Office.Interop.Excel._Worksheet)footnoteSheet).get_Range(footnoteStartCol + range.Row, Type.Missing).Value2 == null)
                        break;
                    ((Microsoft.Office.Interop.Excel._Worksheet)footnoteSheet).get_Range(footnoteStartCol + range.Row, Type.Missing).Value2 = string.Empty;
                    footnoteStartCol = (footnoteStartCol.Asc() + 1).Chr();
                }
            }
        }

        /// <summary>
        /// Lists the entries in row order that have text, leaving HtmlText null, for callers that
        /// need only names and rows. The scan stops at the first empty column A cell and skips rows
        /// with no sheet ID.
        /// </summary>
        public static List<FootNotes> GetAllFootnotesWithoutText(bool forFootnote)
        {
            List<FootNotes> fnItem = new List<FootNotes>();
            Microsoft.Office.Interop.Excel.Worksheet footnoteSheet = CommonData._WORKBOOK.Sheets.get_Item(FootnoteSheetName) as Microsoft.Office.Interop.Excel.Worksheet;
            int i = 1;
            string fnCol = string.Empty;
            string fnTextBlockCol = string.Empty;
            if (!forFootnote)
            {
                fnCol = "C";
                fnTextBlockCol = System.Configuration.ConfigurationManager.AppSettings["PartFootNoteStartCol"];
            }
            else
            {
                fnCol = "D";
                fnTextBlockCol = System.Configuration.ConfigurationManager.AppSettings["PartTextBlockStartCol"];
            }
            string fnRangeNames = "A";
            string fnSheetNames = "B";
            for (i = 1; i <= 65535; i++)
            {

                object fn = footnoteSheet.get_Range(fnRangeNames + i, Type.Missing).Value2;
                object fnSheetName = footnoteSheet.get_Range(fnSheetNames + i, Type.Missing).Value2;
                if (fn == null)
                    break;
                if (fn != null && fnSheetName != null)
                {
                    string footnoteText = fn.ToString();
                    string footnoteSheetName = fnSheetName.ToString();
                    bool isContentPresent = false;
                    // A value in column C or D means the text is inline. Otherwise a first chunk
                    // in the start column means the text was split.
                    Microsoft.Office.Interop.Excel.Range range = footnoteSheet.get_Range(fnCol + i, Type.Missing);
                    if (range.Value2 != null)
                        isContentPresent = true;
                    else
                    {
                        range = footnoteSheet.get_Range(fnTextBlockCol + i, Type.Missing);
                        if (range.Value2 != null)
                            isContentPresent = true;
                    }
                    if (!isContentPresent)
                        continue;

                    FootNotes item = new FootNotes();
                    item.RangeName = footnoteText;
                    item.SheetID = footnoteSheetName;
                    item.RowNo = i;
                    fnItem.Add(item);
                }
            }
            return fnItem;

        }
    }

}
