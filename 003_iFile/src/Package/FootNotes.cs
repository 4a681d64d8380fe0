/*
 * Stores and retrieves HTML text for named cells in two workbook sheets: one sheet for footnotes
 * and one for text blocks, chosen by a flag. Each storage row holds the range name in column A and
 * the owning sheet name in column B. The text is split into prefixed chunks from column C
 * rightward. GetFootnote finds a matching row or the first free row, and SetFootnote writes to the
 * row it is given, so callers take the row from GetFootnote first.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

using System.Windows.Forms;
using iFile.Classes;

namespace iFile.Package
{
    public class FootNotes
    {
        public string RangeName;
        public string HtmlText;
        /// <summary>
        /// Matched against the worksheet's Name during lookup, so it holds a sheet name rather than
        /// a number.
        /// </summary>
        public string SheetID;
        /// <summary>
        /// Storage row in the text sheet; after ClearFootnote deletes a row above it, this value no
        /// longer points at the same entry.
        /// </summary>
        public int RowNo;

        /// <summary>
        /// Prepended to every stored chunk and stripped by its length on read, so changing it would
        /// break reading of text already saved.
        /// </summary>
        private static string paddingChar = "ABC";//do not change at any cost. Fixed for backward campatibility.

        public static void SetFootnote(FootNotes fn, bool forFootnote)
        {
            Excel.Worksheet FNWS = null;
            if (forFootnote) FNWS = CommonData._WORKBOOK.Sheets["+FootnoteTexts"] as Excel.Worksheet;
            else FNWS = CommonData._WORKBOOK.Sheets["+TextBlockTexts"] as Excel.Worksheet;

            FNWS.Range["A" + fn.RowNo].Value2 = fn.RangeName;
            FNWS.Range["B" + fn.RowNo].Value2 = fn.SheetID;
            // Clearing first removes chunks left from a longer earlier text, which GetFootnote
            // would otherwise append to the new one.
            ClearFootnoteText(FNWS, fn.RowNo);

            int ascCol = ExtensionMethods.Asc("C");
            // Chunks stay under Excel's 32,767-character cell limit even with the prefix; e.g.
            // 70,000 characters gives 3 chunks, with C and D taking 32,700 each and E the last
            // 4,600. Empty text writes no chunk.
            int iterations = Convert.ToInt32(Math.Ceiling(fn.HtmlText.Length / 32700d));
            for (int i = 0; i < iterations; i++)
            {
                if (i == iterations - 1)
                    FNWS.Range[ExtensionMethods.Chr(ascCol) + fn.RowNo].Value2 = paddingChar + fn.HtmlText.Substring(i * 32700);
                else
                    FNWS.Range[ExtensionMethods.Chr(ascCol) + fn.RowNo].Value2 = paddingChar + fn.HtmlText.Substring(i * 32700, 32700);
                ascCol++;
            }
        }

        /// <summary>
        /// Blanks chunk cells from column C rightward and stops at the first empty one.
        /// </summary>
        private static void ClearFootnoteText(Excel.Worksheet fnWs, int rowNo)
        {
            int ascCol = ExtensionMethods.Asc("C");
            object val = fnWs.Range[ExtensionMethods.Chr(ascCol) + rowNo].Value2;
            while (val != null)
            {
                fnWs.Range[ExtensionMethods.Chr(ascCol) + rowNo].Value2 = "";
                ascCol++;
                val = fnWs.Range[ExtensionMethods.Chr(ascCol) + rowNo].Value2;
            }
        }

        public static FootNotes GetFootnote(string  shtName, string namedRange, bool forFootnote)
        {
            Excel.Worksheet FNWS = null;
            if (forFootnote) FNWS = CommonData._WORKBOOK.Sheets["+FootnoteTexts"] as Excel.Worksheet;
            else FNWS = CommonData._WORKBOOK.Sheets["+TextBlockTexts"] as Excel.Worksheet;

            int footnoteno = 1;
            footnoteno = 1;
            // Rows are read in order until column A is empty; that row number becomes the free
            // slot when nothing matches.
            while (footnoteno <= 65535)
            {
                object Name = FNWS.Range["A" + footnoteno].Value2;
                object FNsheetID = FNWS.Range["B" + footnoteno].Value2;
                // Rows with a name but no sheet are skipped rather than ending the search.
                if (Name != null && FNsheetID != null)
                {
                    string rangeName = Name.ToString();
                    string FNSheetName = FNsheetID.ToString();
                    if (rangeName == namedRange && FNSheetName == shtName)
                    {
                        FootNotes fnote = new FootNotes();
                        fnote.RangeName = rangeName;
                        fnote.SheetID = FNSheetName;
                        fnote.RowNo = footnoteno;
                        string StrText = "";
                        int ascCol = ExtensionMethods.Asc("C");
                        object val = FNWS.Range[ExtensionMethods.Chr(ascCol) + footnoteno].Value2;
                        while (val != null)
                        {
                            // Every chunk is expected to carry the prefix; chunks are joined in
                            // column order to rebuild the text.
                            StrText += val.ToString().Substring(paddingChar.Length);//remove paddingChar
                            ascCol++;
                            val = FNWS.Range[ExtensionMethods.Chr(ascCol) + footnoteno].Value2;
                        }
                        fnote.HtmlText = StrText;
                        return fnote;
                    }
                }
                if (Name == null) break;
                footnoteno++;
            }
            // No match gives an empty-text entry whose RowNo is the first empty row, ready for
            // SetFootnote to append.
            return new FootNotes() { RangeName = namedRange, SheetID = shtName, HtmlText = "", RowNo = footnoteno };
        }

        public static void ClearFootnote(string shtName, string namedRange, bool forFootnote)
        {
            Excel.Worksheet FNWS = null;
            if (forFootnote) FNWS = CommonData._WORKBOOK.Sheets["+FootnoteTexts"] as Excel.Worksheet;
            else FNWS = CommonData._WORKBOOK.Sheets["+TextBlockTexts"] as Excel.Worksheet;

            int footnoteno = 1;
            footnoteno = 1;
            while (footnoteno <= 65535)
            {
                object Name = FNWS.Range["A" + footnoteno].Value2;
                object FNsheetID = FNWS.Range["B" + footnoteno].Value2;
                if (Name != null)
                {
                    string rangeName = Name.ToString();
                    string FNSheetName = FNsheetID.ToString();
                    if (rangeName == namedRange && FNSheetName == shtName)
                    {
                        // Removing the whole row keeps the list free of gaps, which the lookup's
                        // stop-at-empty-A rule depends on.
                        FNWS.Range["A" + footnoteno].EntireRow.Delete(Excel.XlDeleteShiftDirection.xlShiftUp);
                        return;
                    }
                }
                // An empty column A ends the list, so no match means nothing is deleted.
                if (Name == null) return;
                footnoteno++;
            }
        }


    }
}
