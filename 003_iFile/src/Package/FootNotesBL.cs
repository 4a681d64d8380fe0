/*
 * Links worksheet cells to stored footnote and text-block entries, using each cell's workbook name
 * plus the sheet name as the FootNotes lookup key. Every get, set and delete first resolves or
 * creates that name, so even a read can name an unnamed cell. Footnote writes also update a cell
 * comment, while text-block writes put a marker value in the cell.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

using System.Windows.Forms;
using iFile.Classes;

namespace iFile.Package
{
    public class FootNotesBL
    {


        /// <summary>
        /// Reading Name throws when the cell has none, hence the empty catch; a sheet-scoped name
        /// like Sheet1!fn_3 is cut to fn_3. Unnamed cells get fn_ plus a counter kept in
        /// MainSheet!AB1: if AB1 holds 4 it becomes 5 and the name is fn_5; an empty AB1 starts at
        /// 1.
        /// </summary>
        private static string GetOrAddRangeName(Excel.Range rng)
        {
            Excel.Name fnRange = null;
            try
            {
                fnRange = rng.Name as Excel.Name;
            }
            catch { }
            string rangeName = "";
            if (fnRange != null)
            {
                rangeName = fnRange.Name.Substring(fnRange.Name.LastIndexOf('!') + 1);
            }
            if (rangeName == "" || rangeName == null)
            {
                if (rngIncVal == null) rngIncVal = (iFile.Classes.CommonData._WORKBOOK.Sheets["MainSheet"] as Excel.Worksheet).Range["AB1"];
                int iVal = 1;
                if (rngIncVal.Value2 != null)
                {
                    iVal = Convert.ToInt32(rngIncVal.Value2) + 1;
                }
                rngIncVal.Value2 = iVal;
                rangeName = "fn_" + iVal;
                rng.Worksheet.Names.Add(rangeName, rng);
            }

            return rangeName;
        }

        /// <summary>
        /// Cached on first use, so the counter cell is looked up only once for the class's
        /// lifetime.
        /// </summary>
        private static Excel.Range rngIncVal = null;

        public static FootNotes GetFootNote(int row, string col, ref Excel.Worksheet ws)
        {
            string fnKey = GetOrAddRangeName(ws.Range[col+row]);
            FootNotes fn = FootNotes.GetFootnote(ws.Name, fnKey, true);
            return fn;
        }

        public static void SetFootNote(Excel.Worksheet ws, FootNotes fnote, int ROW, string COL)
        {
            Excel.Range rng = ws.Range[COL + ROW];
            fnote.RangeName = GetOrAddRangeName(rng);
            fnote.SheetID = ws.Name;
            // Returns the existing row, or the first free row for a new entry, so SetFootnote
            // overwrites or appends there.
            FootNotes fn = FootNotes.GetFootnote(ws.Name, fnote.RangeName, true);
            fn.HtmlText = fnote.HtmlText;
            FootNotes.SetFootnote(fn, true);

            CommentData.AddFootnoteComment(ref rng);
            
        }

        public static bool DeleteFootnote(int row, string column, ref Excel.Worksheet ws)
        {
            Excel.Range rng = ws.Range[column + row];
            string fnKey = GetOrAddRangeName(rng);
            // Later storage rows shift up; the cell's name itself stays.
            FootNotes.ClearFootnote(ws.Name, fnKey, true);
            CommentData.DeleteFootnoteComment(ref rng);
            return true;
        }

        #region "Text block"
        public static FootNotes GetTextblock(int row, string col, ref Excel.Worksheet ws)
        {
            string tbKey = GetOrAddRangeName(ws.Range[col + row]);
            FootNotes fn = FootNotes.GetFootnote(ws.Name, tbKey, false);
            return fn;
        }

        public static void SetTextBlock(Excel.Worksheet ws, FootNotes fnote, int ROW, string COL,bool toCheckAllRef)
        {
            Excel.Range rng = ws.Range[COL + ROW];
            string tbKey = GetOrAddRangeName(rng);
            FootNotes fn = FootNotes.GetFootnote(ws.Name, tbKey, false);
            fn.HtmlText = fnote.HtmlText;
            FootNotes.SetFootnote(fn, false);

            // Marks the cell as holding a text block; DeleteTextBlock blanks it again.
            rng.Value2 = TextData.RichTextKey;

        }

        public static bool DeleteTextBlock(int row, string column, ref Excel.Worksheet ws, bool delAllRef)
        {
            Excel.Range rng = ws.Range[column + row];
            string tbKey = GetOrAddRangeName(rng);
            FootNotes.ClearFootnote(ws.Name, tbKey, false);
            rng.Value2 = "";
            return true;
        }
        #endregion
    }
}
