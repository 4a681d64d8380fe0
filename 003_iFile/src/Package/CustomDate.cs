/*
 * Static helpers that write, find and delete start/end date placeholder pairs, #STDT# and #ENDT#,
 * in the top rows of a layout table on an Excel sheet. A pair sits in two adjacent rows, start
 * above end, one value per table column, and neighbouring columns holding the same pair form one
 * date block. Before a formula is written the cell is set to General so it is evaluated, and then
 * to text (@). Lookups reload the layouts from the sheet through LayoutEditorBL to find the one
 * holding a cell, and custom blocks are marked with a cell comment through CommentData.
 */
using Placeholder = iFile.iFileCore.Classes.Placeholder;
namespace iFile.Package
{
    using System;
    using iFile.Classes;
    using Microsoft.Office.Interop.Excel;
    using System.Collections.Generic;
    using iFile.Project;
    using System.Windows.Forms;
    internal class CustomDate
    {
        public static string startDt = "", endDt = "";

        /// <summary>
        /// Runs only when IsPlaceholderValid returns an empty string for #STDT#. With hasCons, the
        /// start placeholder is added with the constant check off and the end placeholder one row
        /// lower. If either add fails, the method returns before writing any dates.
        /// </summary>
        public static void AddandSetCurrentDatePlaceholder(ref Worksheet currws, ref LayoutDetails lyt, ref List<LayoutDetails> lytList, int rowno, bool hasCons)
        {
            LayoutEditorBL edit = new LayoutEditorBL();
            int mergecount = (lyt.TablePlaceholder.EndCol.Asc() - lyt.TablePlaceholder.StartCol.Asc());
            string validscenario = lyt.IsPlaceholderValid("#STDT#", PlaceholderType.Top);
            if (validscenario == "")
            {
                bool isConstCheck = true;
                if (hasCons)
                {
                    isConstCheck = false;
                }
                if (!edit.AddPlaceholderToLayout("#STDT#", isConstCheck, ref lyt, ref currws, rowno
                        , lyt.TablePlaceholder.StartCol, PlaceholderType.Top))
                {
                    return;
                }
                if (hasCons)
                {
                    rowno = rowno + 1;
                }
                if (!edit.AddPlaceholderToLayout("#ENDT#", false, ref lyt, ref currws, rowno
                        , lyt.TablePlaceholder.StartCol, PlaceholderType.Top))
                {
                    return;
                }
                // Each table column gets the start-date formula in rowno and the end-date formula
                // in the row below. Setting General first lets the formula be entered as a
                // formula; setting @ afterwards changes only the format.
                for (int ascvalue = lyt.TablePlaceholder.StartCol.Asc();
                    ascvalue <= lyt.TablePlaceholder.EndCol.Asc(); ascvalue++)
                {
                    (currws.get_Range(ExtensionMethods.Chr(ascvalue) + rowno.ToString(), System.Type.Missing)).NumberFormat =
                        "General";
                    (currws.get_Range(ExtensionMethods.Chr(ascvalue) + ((int)(rowno + 1)).ToString(), System.Type.Missing)).NumberFormat =
                        "General";
                    (currws.get_Range(ExtensionMethods.Chr(ascvalue) + rowno.ToString(), System.Type.Missing)).Value2 =
                        GetPlaceholderValue.GlobalDateFormula("Current StartDate");
                    (currws.get_Range(ExtensionMethods.Chr(ascvalue) + ((int)(rowno + 1)).ToString(), System.Type.Missing)).Value2
                        = GetPlaceholderValue.GlobalDateFormula("Current EndDate");
                    (currws.get_Range(ExtensionMethods.Chr(ascvalue) + rowno.ToString(), System.Type.Missing)).NumberFormat =
                        "@";
                    (currws.get_Range(ExtensionMethods.Chr(ascvalue) + ((int)(rowno + 1)).ToString(), System.Type.Missing)).NumberFormat =
                        "@";
                }
                // The sheet now has new placeholder rows, so the layout list and lyt are rebuilt
                // from it and handed back through ref.
                lytList = (edit.GetLayoutDetailsFromSheet(currws.Name, true));
                lyt = (edit.GetLayoutForCell(lyt.TablePlaceholder.StartCol,
                    lyt.TablePlaceholder.StartRow, ref lytList));
            }
        }

        /// <summary>
        /// Writes a date pair into mergecount columns, endcol-startcol+1 of them. When not editing,
        /// the block startcol..endcol over the layout's actual rows is copied and inserted at
        /// strcol with cells shifted right, and the writes go to that copy; when editing, they
        /// overwrite from startcol on. Example: C..E with strcol F gives 3 columns, written in F, G
        /// and H.
        /// </summary>
        public static void SetNewTablePlaceholder(string startcol, string endcol, LayoutDetails lyt, ref Worksheet currws, string stDt, string ednDt
            ,bool IsEdit, int rowno,string strcol  )
        {
            int mergecount = endcol.Asc() - startcol.Asc() + 1;
            string newstartcol = "";
            if (!IsEdit)
            {
                Range dmnclm = currws.get_Range(startcol + lyt.GetActualStartRow(), endcol + lyt.GetActualEndRow());
                Range nextclm = currws.get_Range(strcol + lyt.GetActualStartRow(), System.Type.Missing);
                (nextclm).Insert(XlInsertShiftDirection.xlShiftToRight, (dmnclm).Copy(System.Type.Missing));
                newstartcol = strcol;
            }
            else
            {
                newstartcol = startcol;
            }
            for (int i = 0; i < mergecount; i++)
            {
                Range start = currws.get_Range(ExtensionMethods.Chr(newstartcol.Asc() + i) + rowno.ToString(), System.Type.Missing);
                Range end = currws.get_Range(ExtensionMethods.Chr(newstartcol.Asc() + i) + (rowno + 1).ToString(), System.Type.Missing);
                // General is set only when both values contain "=", so a formula pair is
                // evaluated; otherwise the cell's current format stays for the write.
                if (stDt.Contains("=") && ednDt.Contains("="))
                {
                    start.NumberFormat = "General";
                    end.NumberFormat = "General";
                }

                start.Value2 = stDt;
                end.Value2 = ednDt;
                start.NumberFormat = "@";
                end.NumberFormat = "@";
                // IsCustomDatePlaceholder later looks for this comment on the start cell.
                CommentData.AddCustomDateFormatComment(ref start);
                CommentData.AddCustomDateFormatComment(ref end);
                start.EntireColumn.ColumnWidth = 30;
                // Table body cells of the new column that hold no formula are emptied, so copied
                // constants do not remain; a Formula read that throws counts as no formula.
                for (var j = lyt.TablePlaceholder.StartRow; j <= lyt.TablePlaceholder.EndRow; j++)
                {
                    Range rng = currws.get_Range(ExtensionMethods.Chr(newstartcol.Asc() + i) + j.ToString(), System.Type.Missing);
                    string s1 = "";
                    try
                    {
                        s1 = ((rng.Formula).ToString());
                    }
                    catch
                    { }
                    if (!s1.StartsWith("="))
                    {
                        rng.Value2 = null;
                    }
                }
            }
            // Columns from the table start up to the one left of newstartcol also get width 30.
            Range rng1 = currws.get_Range(lyt.TablePlaceholder.StartCol+lyt.TablePlaceholder.StartRow, ExtensionMethods.Chr(newstartcol.Asc()-1)+lyt.TablePlaceholder.StartRow);
            rng1.ColumnWidth = 30;
        }

        /// <summary>
        /// Finds the run of columns whose start and end rows hold exactly stDt and endDt under an
        /// #STDT# placeholder. strcol is the first matching column; endcol is the column before the
        /// first mismatch after it, or the table's end column if the run reaches it. Example: table
        /// C..H matching in E, F and G gives E and G. A placeholder with no match moves the search
        /// to the next #STDT#; false means none matched, and the ref values are left as passed.
        /// </summary>
        public static bool GetDatePlaceholderDetails(ref Worksheet currws, LayoutDetails lyt, string stDt, string endDt
            ,ref string strcol,ref string endcol)
        {
            bool comCheck = false;
            foreach (Placeholder ph in lyt.TopPlaceholders())
            {
                if (ph.PlaceholderId == "#STDT#")
                {
                    comCheck = false;
                    int startdatecol = 0, enddatecol = 0;
                    // startdatecol and enddatecol hold row numbers: the placeholder's row and the
                    // one below.
                    startdatecol = ph.StartRow; enddatecol = ph.StartRow + 1;
                    for (int i = lyt.TablePlaceholder.StartCol.Asc();
                        i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                    {
                        string cmemo = ((currws.get_Range(ExtensionMethods.Chr(i) +
                            startdatecol.ToString(), System.Type.Missing)).Value2).ToNullString();
                        string cmemo1 = ((currws.get_Range(ExtensionMethods.Chr(i) +
                            enddatecol.ToString(), System.Type.Missing)).Value2).ToNullString();
                        if (!comCheck)
                        {
                            if (((cmemo != null)) && ((cmemo1 != null)))
                            {
                                if ((cmemo == stDt) && (cmemo1 == endDt))
                                {
                                    comCheck = true;
                                    strcol = ExtensionMethods.Chr(i);
                                }
                            }
                        }
                        if (comCheck)
                        {
                            if (cmemo != stDt || cmemo1 != endDt)
                            {
                                endcol = ExtensionMethods.Chr(i - 1);
                                return true;
                            }
                        }
                    }
                    if (comCheck)
                    {
                        endcol = lyt.TablePlaceholder.EndCol;
                        return true;
                    }
                    
                }
            }
            return false;
        }

        /// <summary>
        /// True when the cell's layout has both #STDT# and #ENDT# among its top placeholders, or
        /// neither; false when only one is there.
        /// </summary>
        public static bool IsCurrentDatePlaceholderPresent(ref Worksheet currws, string col, int row)
        {
            LayoutEditorBL edit = new LayoutEditorBL();
            List<LayoutDetails> AllLayouts = (edit.GetLayoutDetailsFromSheet(currws.Name, true));
            LayoutDetails lyt = (edit.GetLayoutForCell(col, row, ref AllLayouts));
            bool stdtplceholder = false;
            bool enddtplceholder = false;
            foreach (Placeholder ph in lyt.TopPlaceholders())
            {
                if (ph.PlaceholderId == "#STDT#")
                {
                    stdtplceholder = true;
                }
                else if (ph.PlaceholderId == "#ENDT#")
                {
                    enddtplceholder = true;
                }
            }
            if (stdtplceholder && enddtplceholder)
                return true;
            else if (!stdtplceholder && !enddtplceholder)
                return true;
            return false;
        }

        /// <summary>
        /// Checks col at the start row of each top placeholder, whatever its id, for the custom
        /// date comment; on the first hit that cell and the one below supply stdt and enddt. With
        /// no hit, both keep the values passed in.
        /// </summary>
        public static bool IsCustomDatePlaceholder(ref Worksheet currws, string col, int row,ref string stdt,ref string enddt)
        {
            LayoutEditorBL edit = new LayoutEditorBL();
            List<LayoutDetails> AllLayouts = (edit.GetLayoutDetailsFromSheet(currws.Name, true));
            LayoutDetails lyt = (edit.GetLayoutForCell(col, row, ref AllLayouts));
            bool stdtplceholder = false;
            Range start, end;
            foreach (Placeholder ph in lyt.TopPlaceholders())
            {
                start = currws.get_Range(col + (ph.StartRow).ToString(), System.Type.Missing);
                end = currws.get_Range(col + (ph.StartRow + 1).ToString(), System.Type.Missing);
                if (CommentData.HasCustomDateComment(ref start))
                {
                    stdtplceholder = true;
                    stdt = start.Value2.ToNullString();
                    enddt = end.Value2.ToNullString();
                    break;
                }
            }
            if (stdtplceholder)
                return true;
            return false;
        }
        /// <summary>
        /// True when col holds exactly stdt over enddt at some #STDT# placeholder's rows; a null
        /// read on either row never matches.
        /// </summary>
        public static bool IsDatePlaceholder(ref Worksheet currws, string col, int row, string stdt,string enddt)
        {
            LayoutEditorBL edit = new LayoutEditorBL();
            List<LayoutDetails> AllLayouts = (edit.GetLayoutDetailsFromSheet(currws.Name, true));
            LayoutDetails lyt = (edit.GetLayoutForCell(col, row, ref AllLayouts));
            bool stdtplceholder = false;
            Range start, end;
            string rngstdt, rngenddt;    
            foreach (Placeholder ph in lyt.TopPlaceholders())
            {
                if (ph.PlaceholderId == "#STDT#")
                {
                    start = currws.get_Range(col + (ph.StartRow).ToString(), System.Type.Missing);
                    end = currws.get_Range(col + (ph.StartRow+1).ToString(), System.Type.Missing);
                    rngstdt = start.Value2.ToNullString();
                    rngenddt = end.Value2.ToNullString();
                    if ((rngstdt != null) && (rngenddt != null))
                    {
                        if ((rngstdt == stdt) && (rngenddt == enddt))
                        {
                            stdtplceholder = true;
                            break;
                        }
                    }
                }
            }
            if (stdtplceholder)
                return true;
            return false;
        }

        /// <summary>
        /// Collects every table column matching the pair, then deletes, from right to left, those
        /// that also carry the custom date comment with the same pair. Each deletion spans the
        /// layout's actual rows and shifts cells left, so starting from the rightmost column keeps
        /// the letters still to be handled pointing at the same columns. Example: matches in D and
        /// E build ",D,E", which becomes D and E after trimming and splitting, and E goes first.
        /// </summary>
        public static void DeleteDatePlaceholder(ref Worksheet currws, string col, int row, string stDt, string endDt)
        {
            LayoutEditorBL edit = new LayoutEditorBL();
            List<LayoutDetails> AllLayouts = (edit.GetLayoutDetailsFromSheet(currws.Name, true));
            LayoutDetails lyt = (edit.GetLayoutForCell(col, row, ref AllLayouts));
            string strcols = "";
            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                // lyt.StartRow is passed only so that each helper finds the same layout.
                if (IsDatePlaceholder(ref currws, ExtensionMethods.Chr(i), lyt.StartRow,stDt,endDt))
                {
                    strcols = strcols + "," + ExtensionMethods.Chr(i);
                }
            }
            if (strcols != "")
            {
                strcols = strcols.TrimStart(',');
                string[] ary = strcols.Split(',');
                for (int i = ary.Length - 1; i > -1; i--)
                {
                    string newstDt = "",newendDt="";
                    if (IsCustomDatePlaceholder(ref currws, ary[i], lyt.StartRow,ref newstDt,ref newendDt))
                    {
                        if (newstDt == stDt && newendDt == endDt)
                        {
                            Range currentdate = currws.get_Range(ary[i] + lyt.GetActualStartRow(), ary[i] + lyt.GetActualEndRow());
                            (currentdate).Delete(XlDeleteShiftDirection.xlShiftToLeft);
                        }
                    }
                }
            }
        }
    }
}
