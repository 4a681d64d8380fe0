/*
 * Converts text through one shared static TextControl held in tc, reorders DataTable rows by their
 * "F" column, and traces formula dependencies in an Excel worksheet. Each conversion method
 * creates tc on first use and reuses it after that, so page settings and loaded content carry over
 * from one call to the next. The DataTable filters pull out the rows to reorder, sort them by "F",
 * and append rows with an empty "F" last. GetCellFormulaList and SplitFormula supply
 * CheckFormulaChildren, which extends a list of row numbers to keep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using TXTextControl;
using System.Drawing.Printing;
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using DataTable = System.Data.DataTable;
namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {
        public string GetSuperScriptedHTML(string str)
        {
            string returnvalue = string.Empty;
            StringBuilder builder = new StringBuilder();
            // The split happens at the first '['; str must contain one, since an index of -1 would
            // make Substring throw. Example: "Area[1]" gives "Area<font size='1'
            // ><sup>[1]</sup></font>".
            int idx = str.IndexOf('[');
            string superscriptedstr = str.Substring(idx, str.Length - idx);
            string nonsuperscriptedstr = str.Substring(0, idx);
            returnvalue = nonsuperscriptedstr + "<font size='1' ><sup>" + superscriptedstr + "</sup></font>";
            return returnvalue;
        }

        public static string RTFtoText(string rtf)
        {
            // Only the empty string returns early; any other input goes to Load.
            if (rtf == string.Empty)
            {
                return string.Empty; ;
            }
            string _text = string.Empty;
            if (tc == null)
            {
                tc = new TextControl();
                tc.CreateControl();
            }
            // The input is loaded as HTML, and the plain text of the result is returned. The
            // loaded content stays in tc afterwards.
            tc.Load(rtf, TXTextControl.StringStreamType.HTMLFormat);
            _text = tc.Text;
            return _text;
        }

        public static string ConvertToHTML(string rtf)
        {
            if (rtf == string.Empty)
            {
                return string.Empty;
            }
            string html = string.Empty;
            if (tc == null)
            {
                tc = new TextControl();
                tc.ViewMode = ViewMode.Normal;
            }
            // CreateControl runs on every call here, not only when tc is first built.
            tc.CreateControl();
            try
            {
                // Any failure in Load or Save is caught, and the method returns an empty string.
                tc.Load(rtf, StringStreamType.HTMLFormat);
                tc.Save(out html, StringStreamType.HTMLFormat);
            }
            catch
            {
                html = string.Empty;
            }
            return html;
        }

        public static string HTMLtoRTF(string html)
        {
            string rtf = string.Empty;

            if (tc == null)
            {
                tc = new TextControl();
                tc.CreateControl();
                tc.ViewMode = ViewMode.Normal;
            }
            // Input is loaded and saved as HTML. The text is cleared afterwards so the next caller
            // of the shared control starts empty.
            tc.Load(html, StringStreamType.HTMLFormat);
            tc.Save(out rtf, StringStreamType.HTMLFormat);
            tc.Text = string.Empty;
            return rtf;
        }
        
        public static string HTMLtoRTFformat(string html)
        {
            string rtf = string.Empty;

            if (tc == null)
            {
                tc = new TextControl();
                tc.CreateControl();
                tc.ViewMode = ViewMode.Normal;
                // PageUnit is set only when this method is the one that creates tc. If another
                // method created it first, the unit stays as it was.
                tc.PageUnit = MeasuringUnit.Inch;
            }
            tc.Load(html, StringStreamType.HTMLFormat);
            // Runs between Load and Save, so the saved output carries any landscape sections added
            // for wide tables.
            AdjustPageOrientationOnTableWidth(tc);
            tc.Save(out rtf, StringStreamType.HTMLFormat);
            tc.Text = string.Empty;
            return rtf;
        }

        static void AdjustPageOrientationOnTableWidth(TXTextControl.TextControl tx)
        {
            TXTextControl.PageMargins pageMargins = tx.PageMargins;
            // Available width is page width minus the left margin only; the right margin is not
            // subtracted.
            double containerlength = tx.PageSize.Width - pageMargins.Left;
            foreach (TXTextControl.Table table in tx.Tables)
            {
                TXTextControl.InputPosition inputPosition = tx.InputPosition;
                int currentLine = inputPosition.Line;
                double tablelength = 0;
                foreach (TXTextControl.TableColumn column in table.Columns)
                {
                    // Table width is the sum of all column widths.
                    tablelength = tablelength + column.Width;
                }

                if (containerlength < tablelength)
                {
                    
                    // Example: the first cell starts at 10 and the last cell starts at 50 with
                    // length 5. Then startpos is 8, tableend is 56 and tablelen is 48.
                    var startpos = table.Cells.GetItem(1,1).Start - 2;
                    var tableend = table.Cells.GetItem(table.Rows.Count, table.Columns.Count).Start + table.Cells.GetItem(table.Rows.Count, table.Columns.Count).Length + 1;
                    var tablelen = tableend - startpos;
                    tx.Selection.Start = startpos;

                    // The page-break section goes in just before the table so the table starts on
                    // a new page.
                    tx.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewPage);
                    TXTextControl.InputPosition inputPosition1 = tx.InputPosition;
                    int textPosition = inputPosition1.TextPosition;
                    TXTextControl.SectionFormat sectionFormat1 = tx.Sections.GetItem().Format;

                    // This moves past the table by its length, measured from the position after
                    // the first break, and ends the table's section there.
                    tx.Selection.Start = inputPosition1.TextPosition + tablelen -1;
                    tx.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewLine);

                    // Stepping back two positions from the second break puts the input inside the
                    // table's section, so GetItem() returns that section's format.
                    tx.Selection.Start = tx.InputPosition.TextPosition - 2;
                    TXTextControl.SectionFormat sectionFormat2 = tx.Sections.GetItem().Format;
                    TXTextControl.InputPosition inputPosition2 = tx.InputPosition;

                    sectionFormat2.Landscape = true;
                }
            }
        }

        public DataTable FilterFullSetDataTable(DataTable dt)
        {
            DataTable tbl= new DataTable();
            tbl = dt.Clone();

            for (int i = 0; i <= dt.Rows.Count-1; i++)
            {
                string id = dt.Rows[i]["D"].ToString();
                // Rows whose "D" value starts with "[Notes]" are moved out of dt into tbl.
                if (id.StartsWith("[Notes]"))
                {
                    //일단 중간에 삭제하자...
                    tbl.ImportRow(dt.Rows[i]);
                    dt.Rows.Remove(dt.Rows[i]);
                    // Removing row i shifts the next row down to i, so i is decremented to avoid
                    // skipping it.
                    i = i - 1;
                }
            }

            DataTable tbl1 = new DataTable();
            tbl1 = tbl.Clone();
            var fidlist = new List<string>(tbl.Rows.Count);
            for (int i = 0; i < tbl.Rows.Count; i++)
            {
                if (tbl.Rows[i]["F"].ToString() != string.Empty)
                {
                    // Duplicate "F" values stay in the list. The first occurrence moves every
                    // matching row, and later duplicates find no rows left to move.
                    fidlist.Add(Convert.ToString(tbl.Rows[i]["F"]));
                }
            }

            // List<string>.Sort orders the "F" values as strings. Example: "B", "A" and "" give A,
            // then B, then the empty-"F" rows.
            fidlist.Sort();

            foreach (var cid in fidlist)
            {
                for (int i = 0; i < tbl.Rows.Count; i++)
                {
                    if (tbl.Rows[i]["F"].ToString() != string.Empty)
                    {
                        if (cid == Convert.ToString(tbl.Rows[i]["F"]))
                        {
                            tbl1.ImportRow(tbl.Rows[i]);
                            tbl.Rows.Remove(tbl.Rows[i]);
                            i = i - 1;
                        }
                    }
                }
            }
            // After the loop above, tbl holds only rows with an empty "F", and they are appended
            // after the sorted rows.
            foreach (DataRow dr in tbl.Rows)
            {
                if (dr["F"].ToString() == string.Empty)
                {
                    tbl1.ImportRow(dr);
                }
            }

            foreach (DataRow dr in tbl1.Rows)
            {
                try
                {
                    // Every "[Notes]" in column 0 is removed, not just the prefix. Any exception
                    // on this assignment is ignored.
                    dr[0] = Convert.ToString(dr[0]).Replace("[Notes]", string.Empty);
                }
                catch
                { }
            }
            // The reordered note rows are merged back into dt after the rows that stayed there.
            dt.Merge(tbl1);


            foreach (DataRow dr in dt.Rows)
            {
                // Eight non-breaking spaces indent each row's column-0 text in textBlockSheets,
                // and every row of dt is added.
                textBlockSheets.Add("&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + Convert.ToString(dr[0]));
            }
            return dt;
        }

        public DataTable FilterDataTable(DataTable dt)
        {
            DataTable tbl = new DataTable();
            // Clone copies only the schema, so tbl starts empty.
            tbl = dt.Clone();

            var fidlist = new List<string>(dt.Rows.Count);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["F"].ToString() != string.Empty)
                {
                    fidlist.Add(Convert.ToString(dt.Rows[i]["F"]));
                }
            }

            fidlist.Sort();

            foreach (var cid in fidlist)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["F"].ToString() != string.Empty)
                    {
                        if (cid == Convert.ToString(dt.Rows[i]["F"]))
                        {
                            tbl.ImportRow(dt.Rows[i]);
                            // Rows with a non-empty "F" are removed from the caller's dt, which is
                            // left holding only rows with an empty "F".
                            dt.Rows.Remove(dt.Rows[i]);
                            i = i - 1;
                        }
                    }
                }
            }
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["F"].ToString() == string.Empty)
                {
                    tbl.ImportRow(dr);
                }
            }
            // The result holds the sorted non-empty-"F" rows followed by the empty-"F" rows.
            return tbl;
        }

        /// <summary>
        /// Returns the address of every cell in the table area whose Formula text starts
        /// with "=", each listed once.
        /// </summary>
        public static List<string> GetCellFormulaList(LayoutDetails lytDet, Worksheet currWs)
        {
            List<string> lstCells = new List<string>();

            Placeholder tablePh = lytDet.TablePlaceholder;

            // The range address joins column letters and row numbers; for example, "B" and 3 give
            // "B3".
            Range _range = currWs.get_Range(tablePh.StartCol + tablePh.StartRow.ToString(), tablePh.EndCol + tablePh.EndRow.ToString());

            foreach (Range newIDChange in _range.Cells)
            {
                if (Convert.ToString(newIDChange.Formula).StartsWith("="))
                {
                    if (!lstCells.Contains(newIDChange.Column.Chr() + newIDChange.Row))
                    {
                        lstCells.Add(newIDChange.Column.Chr() + newIDChange.Row);
                    }
                }
            }
            return lstCells;
        }

        public static List<int> CheckFormulaChildren(LayoutDetails lytDet, Worksheet currWs, ref List<int> notToDelete)
        {
            List<string> lstCells = GetCellFormulaList(lytDet, currWs);
            if (lstCells.Count > 0)
            {
                foreach (string formulaCell in lstCells)
                {
                    string childFormula = Convert.ToString(currWs.Range[formulaCell].Formula);
                    // Only formulas with both "=" and "*" are traced, such as "=1*C5+2*C7".
                    if (childFormula.Contains("=") && childFormula.Contains("*"))
                    {
                        string[] _childFormulaCells = SplitFormula(childFormula);

                        foreach (var childformulacell in _childFormulaCells)
                        {
                            string cellValue = string.Empty;
                            try
                            {
                                // A term that is not a valid address makes the read throw.
                                // cellValue then stays empty and the term is skipped.
                                cellValue = Convert.ToString(currWs.Range[childformulacell].Value2);
                            }
                            catch
                            { }
                            if (!string.IsNullOrEmpty(cellValue))
                            {
                                // Every non-digit is stripped, so "C5" becomes 5, its row number.
                                var num = Regex.Replace(childformulacell, @"\D", "");
                                var ret_num=Convert.ToInt32(num);

                                if(notToDelete.Contains(ret_num))
                                {
                                    var frmlstr = Regex.Replace(formulaCell, @"\D", "");
                                    var frmlnum = Convert.ToInt32(frmlstr);
                                    // Example: formula cell "D9" references C5, C5 is non-empty,
                                    // and 5 is in notToDelete, so 9 is added. The loop then
                                    // breaks, because one match is enough.
                                    notToDelete.Add(frmlnum);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // This single pass does not recheck formula cells earlier in the list against rows
            // added later. Duplicates are removed, and the list is both returned and assigned back
            // through ref.
            notToDelete = notToDelete.Distinct().ToList();
            return notToDelete;
        }
        /// <summary>
        /// Splits on "+" and keeps the text after the first "*" in each term, e.g. "=1*C5+2*C7"
        /// gives C5 and C7. A term with no "*" is kept whole.
        /// </summary>
        public static string[] SplitFormula(string strForm)
        {
            // Every "=" is removed, not only the leading one.
            var strTemp = strForm.Replace("=", string.Empty);
            string[] strArrFormula = strTemp.Split('+');
            for (int i = 0; i < strArrFormula.Count(); i++)
            {
                string[] parts = strArrFormula[i].Split('*');
                // Only the text right after the first "*" is kept, so the term "C5*2" yields "2",
                // not "C5".
                strArrFormula[i] = parts.Length > 1 ? parts[1] : parts[0];
            }

            return strArrFormula;

        }
    }
}
