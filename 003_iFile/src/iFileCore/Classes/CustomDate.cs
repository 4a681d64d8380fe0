/*
 * Manages the date rows and custom date columns of a layout table on an Excel worksheet.
 * AddandSetCurrentDatePlaceholder adds the #STDT#/#ENDT# top placeholders and fills their rows
 * with formulas. SetNewTablePlaceholder then writes a chosen start/end pair into a block of
 * columns, tags those cells with a custom-date comment and saves the layout as custom-dated. The
 * lookup methods re-read the layout from the sheet through LayoutEditorBL. They find columns by
 * comparing the two cells under a #STDT# placeholder. DeleteDatePlaceholder removes a column only
 * when both its values and its comment marker match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Stateless apart from the two static date strings. Every method reads and writes the
    /// worksheet directly, so the cell values and comments on the sheet are the shared state
    /// between calls.
    /// </summary>
    class CustomDate
    {
        #region Static Variables

        private static String _startDt;
        private static String _endDt;

        #endregion

        #region Static Properties

        public static String startDt { get => _startDt; set => _startDt = value; }
        public static String endDt { get => _endDt; set => _endDt = value; }

        #endregion

        #region Public Static Functions

        /// <summary>
        /// Adds the current date place holders.
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="lytList">The lyt list.</param>
        /// <param name="rowno">The rowno.</param>
        /// <param name="hasCons">if set to <c>true</c> [has cons].</param>
        public static void AddandSetCurrentDatePlaceholder(
            Excel.Worksheet currws,
            ref LayoutDetails lyt,
            ref List<LayoutDetails> lytList,
            int rowno,
            bool hasCons)
        {
            // A fresh business-layer object; it is used both to add placeholders and to reload the
            // layout once they are in place.
            LayoutEditorBL eachlayoutbl = new LayoutEditorBL();

            int templateTablecol = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) - ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);

            // The whole body runs only when IsPlaceholderValid returns an empty string for #STDT#;
            // any other result leaves the sheet and both ref arguments untouched.
            if (lyt.IsPlaceholderValid("#STDT#", PlaceholderType.Top) == "")
            {
                int extraRow = rowno;
                // isLastDate is true unless hasCons is set. It is passed to AddPlaceholderToLayout
                // for #STDT# and #STDTENDTDATE#, while #ENDT# always gets false and #UNITSCALE#
                // always gets true.
                bool isLastDate = true;

                if (hasCons)
                {
                    isLastDate = false;
                }

                // With hasCons the placeholders go one row lower and the working row moves with
                // them. For example, rowno 5 becomes 6 and extraRow becomes 6.
                if (hasCons)
                {
                    rowno++;
                    extraRow++;
                }

                // Each failed add returns at once. The rows already added stay on the sheet, but
                // lyt and lytList are not reloaded.
                if (!eachlayoutbl.AddPlaceholderToLayout("#STDT#", isLastDate, ref lyt, ref currws, extraRow, lyt.TablePlaceholder.StartCol, PlaceholderType.Top))
                {
                    return;
                }
                if (!eachlayoutbl.AddPlaceholderToLayout("#ENDT#", false, ref lyt, ref currws, extraRow, lyt.TablePlaceholder.StartCol, PlaceholderType.Top))
                {
                    return;
                }

                // #UNITSCALE# and #STDTENDTDATE# are optional. Each one that is actually added
                // pushes rowno down by one, so the formula rows below land after the placeholder
                // rows.
                if (lyt.IsPlaceholderValid("#UNITSCALE#", PlaceholderType.Top) == "")
                {
                    if (!eachlayoutbl.AddPlaceholderToLayout("#UNITSCALE#", true, ref lyt, ref currws, extraRow, lyt.TablePlaceholder.StartCol, PlaceholderType.Top))
                    {
                        return;
                    }
                    rowno++;
                }

                if (lyt.IsPlaceholderValid("#STDTENDTDATE#", PlaceholderType.Top) == "")
                {
                    if (!eachlayoutbl.AddPlaceholderToLayout("#STDTENDTDATE#", isLastDate, ref lyt, ref currws, extraRow, lyt.TablePlaceholder.StartCol, PlaceholderType.Top))
                    {
                        return;
                    }
                    rowno++;
                }

                // Builds a formula that joins the configured unit and scale with an apostrophe
                // between them, as unit&"'"&scale.
                string dtValue = "=" + CommonData._APPCONFIG.ViewGlobalUnit + "&" + '"' + "'" + '"' + "&" + CommonData._APPCONFIG.ViewGlobalScale;

                // Worked rows: start with rowno 5, no hasCons, and both optional placeholders
                // added, so rowno is 7. Rows 7 and 8 get the current start and end date formulas
                // and are hidden. Row 6 gets the unit/scale formula, and row 5 gets the joined
                // date range.
                for (int colno = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); colno <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); colno++)
                {
                    // The cell is set to General before its formula is written so Excel evaluates
                    // it instead of storing it as literal text. It is switched to "@" only after
                    // the value is in.
                    currws.Range[ExtensionMethods.Chr(colno) + rowno.ToString()].NumberFormat = "General";
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno + 1).ToString()].NumberFormat = "General";
                    currws.Range[ExtensionMethods.Chr(colno) + rowno.ToString()].Value2 = GetPlaceholderValue.GlobalDateFormula("Current StartDate");
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno + 1).ToString()].Value2 = GetPlaceholderValue.GlobalDateFormula("Current EndDate");
                    currws.Range[ExtensionMethods.Chr(colno) + rowno.ToString()].NumberFormat = "@";
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno + 1).ToString()].NumberFormat = "@";
                    // Both date rows are hidden; the visible row above shows them through the
                    // joined formula.
                    currws.Range[ExtensionMethods.Chr(colno) + rowno.ToString()].EntireRow.Hidden = true;
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno + 1).ToString()].EntireRow.Hidden = true;
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno - 1).ToString()].NumberFormat = "General";
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno - 2).ToString()].NumberFormat = "General";
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno - 1).ToString()].Value2 = dtValue;

                    // Joins the two hidden cells of this column with a hyphen. In column C with
                    // rowno 7 this is =C7&"-"&C8.
                    string dateValue = "=" + ExtensionMethods.Chr(colno) + rowno.ToString() + "&" + '"' + "-" + '"' + "&" + ExtensionMethods.Chr(colno) + (rowno + 1).ToString();

                    currws.Range[ExtensionMethods.Chr(colno) + (rowno - 2).ToString()].Value2 = dateValue;
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno - 1).ToString()].NumberFormat = "@";
                    currws.Range[ExtensionMethods.Chr(colno) + (rowno - 2).ToString()].NumberFormat = "@";
                }

                // The layout is reloaded from the sheet, and lyt is found again by the table's
                // start cell. This lets the caller see the placeholders just added through both
                // ref parameters.
                lytList = eachlayoutbl.GetLayoutDetailsFromSheet(currws.Name, true);
                lyt = eachlayoutbl.GetLayoutForCell(lyt.TablePlaceholder.StartCol, lyt.TablePlaceholder.StartRow, ref lytList); 
            }
        }

        /// <summary>
        /// Sets the new table placeholder.
        /// </summary>
        /// <param name="startcol">The startcol.</param>
        /// <param name="endcol">The endcol.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="currws">The currws.</param>
        /// <param name="stDt">The st dt.</param>
        /// <param name="ednDt">The edn dt.</param>
        /// <param name="IsEdit">if set to <c>true</c> [is edit].</param>
        /// <param name="rowno">The rowno.</param>
        /// <param name="strcol">The strcol.</param>
        public static void SetNewTablePlaceholder(
            string startcol,
            string endcol,
            LayoutDetails lyt,
            Excel.Worksheet currws,
            string stDt,
            string ednDt,
            bool IsEdit,
            int rowno,
            string strcol)
        {
            // Number of columns in the source block, inclusive. For example, startcol C and endcol
            // E give 3.
            int Count = ExtensionMethods.Asc(endcol) - ExtensionMethods.Asc(startcol) + 1;
            string stdtEnddtCol = "";

            // On a new entry, the startcol..endcol block over the layout's actual rows is copied
            // and inserted at strcol, pushing existing cells right, and the dates are written
            // there. When editing, the existing columns starting at startcol are overwritten in
            // place.
            if (!IsEdit)
            {
                currws.Range[strcol + lyt.GetActualStartRow()]
                    .Insert(Excel.XlInsertShiftDirection.xlShiftToRight,
                    currws.Range[startcol + lyt.GetActualStartRow(), endcol + lyt.GetActualEndRow()].Copy(System.Reflection.Missing.Value));
                stdtEnddtCol = strcol;
            }
            else
            {
                stdtEnddtCol = startcol;
            }

            string custumDateFormula = "";

            Boolean hasDatePlaceholder = false;
            int DateRowNo = 0;

            // Only the first #STDTENDTDATE# top placeholder is used. Its row receives the display
            // formula; without it, no display row is written.
            foreach (Placeholder pchldr in lyt.TopPlaceholders())
            {
                if (pchldr.PlaceholderId == "#STDTENDTDATE#")
                {
                    hasDatePlaceholder = true;
                    DateRowNo = pchldr.StartRow;
                    break;
                }
            }

            for (int lpcol = 0; lpcol < Count; lpcol++)
            {
                // The start date goes in row rowno and the end date in rowno + 1 of each target
                // column. This is the same row pair the lookup methods read under #STDT#.
                Excel.Range stDtRange = currws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol) + rowno.ToString()];
                Excel.Range endDtRange = currws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol) + (rowno + 1).ToString()];

                string stDtadd = ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol).ToString() + rowno.ToString();
                string endDtadd = ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol).ToString() + (rowno + 1).ToString();

                // When both values are formulas, the cells are first set to General so Excel
                // evaluates them. They are then set to text format after writing, as in the
                // current-date rows.
                if (stDt.Contains("=") && ednDt.Contains("="))
                {
                    stDtRange.NumberFormat = "General";
                    endDtRange.NumberFormat = "General";
                }

                stDtRange.Value2 = stDt;
                endDtRange.Value2 = ednDt;

                stDtRange.NumberFormat = "@";
                endDtRange.NumberFormat = "@";

                SheetDetails sheetdet = new SheetDetails(currws.Name);

                // The displayed text of both cells must parse as a date, or Convert.ToDateTime
                // throws and the remaining columns are left unfinished.
                DateTime stDate = Convert.ToDateTime(stDtRange.Text);
                DateTime endDate = Convert.ToDateTime(endDtRange.Text);

                Boolean setStaticEndDate = false;
                Boolean setstaticDate = false;

                DateTime prevPrevStartDate = GetPlaceholderValue.GlobalPreviousToPreviousStartDate();
                DateTime prevPrevEndDate = GetPlaceholderValue.GlobalPreviousToPreviousEndDate();

                if (prevPrevStartDate == stDate && prevPrevEndDate == endDate &&
                    CommonData._BALANCESHEETS.Contains(sheetdet.ExtendedLink))
                {
                    DateTime endDtMaster = GetPlaceholderValue.GlobalPreviousEndDate();
                    endDtMaster = endDtMaster.AddDays(1);

                    if (endDtMaster.AddYears(-1) == GetPlaceholderValue.GlobalPreviousStartDate())
                    {
                        setStaticEndDate = true;
                        setstaticDate = true;
                    }
                }
                else
                {
                    DateTime dtStaticToDate = endDate.AddYears(-1);

                    if (dtStaticToDate.AddDays(1) == stDate)
                    {
                        setStaticEndDate = true;
                    }
                }

                // Rebuilds the two values as a range label. Each cell's text is read as
                // dd/mm/yyyy, taking the year from characters 7-10, the month from 4-5 and the day
                // from 1-2. Both are then formatted back and joined with " - ".
                custumDateFormula = "=TEXT(DATE(MID(" + stDtadd + ",7,4),MID(" + stDtadd + ",4,2),MID(" + stDtadd + ",1,2))," +
                                     '"' + "dd/MM/yyyy" + '"' +
                                     ")&" + '"' + " - " + '"' + "&TEXT(DATE(MID(" + endDtadd + ",7,4),MID(" + endDtadd + ",4,2),MID(" + endDtadd + ",1,2))," +
                                     '"' + "dd/MM/yyyy" + '"' +
                                     ")";

                if (hasDatePlaceholder)
                {
                    if (custumDateFormula.Contains("="))
                    {
                        currws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol).ToString() + DateRowNo].NumberFormat = "General";
                    }

                    // Written under General first so the formula is evaluated, then set to text
                    // format like the other date cells.
                    currws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol).ToString() + DateRowNo].Value2 = custumDateFormula;
                    currws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol).ToString() + DateRowNo].NumberFormat = "@";
                }

                //Comments

                CommentData.AddCustomDateFormatComment(ref stDtRange);
                // The comment added here is the marker IsCustomDatePlaceholder later looks for. It
                // is what lets DeleteDatePlaceholder recognise this column.
                CommentData.AddCustomDateFormatComment(ref endDtRange);

                // Width 22 applies to the whole column holding the new dates.
                stDtRange.EntireColumn.ColumnWidth = 22;
                // Every table row in the column gets a dotted right border. Unlocked cells are
                // emptied, and any cell with non-empty comment text has its comments removed.
                for (int lpRowno = lyt.TablePlaceholder.StartRow; lpRowno <= lyt.TablePlaceholder.EndRow; lpRowno++)
                {
                    Excel.Range cellRange = currws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol).ToString() + lpRowno];
                    string value = Convert.ToString(currws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) + lpcol).ToString() + lpRowno].Value2);

                    cellRange.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlDot;

                    bool lk = Convert.ToBoolean(cellRange.Locked);
                    if (lk == false)
                    {
                        cellRange.Value2 = null;
                    }

                    String commentValue = "";
                    // Reading Comment.Text() fails on a cell with no comment. That exception is
                    // swallowed, so commentValue stays empty and nothing is cleared.
                    try
                    {
                        commentValue = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(cellRange.Comment.Text());
                    }
                    catch
                    {

                    }

                    if (commentValue != "")
                    {
                        cellRange.ClearComments();
                    }
                }
            }

            // The columns from the table start up to the column just before the first date column
            // get the same width, measured on the table's start row.
            Excel.Range rg = currws.Range[lyt.TablePlaceholder.StartCol + lyt.TablePlaceholder.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(stdtEnddtCol) - 1) + lyt.TablePlaceholder.StartRow];
            rg.ColumnWidth = 22;

            // Marks the layout as custom-dated and writes the layout information back to the
            // sheet, so later reads through GetLayoutDetailsFromSheet see the change.
            lyt.LayoutCustomDate = true;
            lyt.WriteLayoutInformation(ref currws);
        }

        /// <summary>
        /// Gets the date placeholder details.
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="stDt">The st dt.</param>
        /// <param name="endDt">The end dt.</param>
        /// <param name="strcol">The strcol.</param>
        /// <param name="endcol">The endcol.</param>
        /// <returns></returns>
        public static Boolean GetDatePlaceholderDetails(
            Excel.Worksheet currws,
            LayoutDetails lyt,
            String stDt,
            String endDt,
            ref String strcol,
            ref String endcol)
        {
            // Scans the row pair under each #STDT# top placeholder and finds the first run of
            // adjacent columns whose values equal stDt and endDt. The first column of the run goes
            // to strcol and the last to endcol. For example, in table B..F with matches in C and D
            // and a different pair in E, the result is strcol C, endcol D.
            Boolean result = false;
            foreach (Placeholder pchldr in lyt.TopPlaceholders())
            {
                if (pchldr.PlaceholderId == "#STDT#")
                {
                    // The match state restarts for each #STDT# placeholder, so runs are never
                    // joined across placeholders.
                    result = false;

                    int endRow = 0, stRow = 0;
                    stRow = pchldr.StartRow;
                    endRow = pchldr.StartRow + 1;

                    for (int ecolno = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); ecolno <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); ecolno++)
                    {
                        String stdt = "";

                        stdt = Convert.ToString(currws.Range[ExtensionMethods.Chr(ecolno) + stRow].Value2);

                        String enddt = "";

                        enddt = Convert.ToString(currws.Range[ExtensionMethods.Chr(ecolno) + endRow].Value2);

                        if (!result)
                        {
                            if (stdt != null && enddt != null)
                            {
                                if (stdt == stDt && enddt == endDt)
                                {
                                    result = true;
                                    strcol = ExtensionMethods.Chr(ecolno);
                                }
                            }
                        }

                        // The run ends at the first column after a match whose pair differs, so
                        // endcol is the column before it.
                        if (result)
                        {
                            if (stdt != stDt || enddt != endDt)
                            {
                                endcol = ExtensionMethods.Chr(ecolno - 1);
                                return true;
                            }
                        }
                    }

                    // A run that lasts to the table's last column ends at the table EndCol.
                    if (result)
                    {
                        endcol = lyt.TablePlaceholder.EndCol;
                        return true;
                    }
                }
            }

            // No #STDT# placeholder, or no matching column, leaves strcol and endcol as passed in.
            return false;
        }

        /// <summary>
        /// Determines whether [is current date placeholder present].
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="col">The col.</param>
        /// <param name="row">The row.</param>
        /// <returns>
        ///   <c>true</c> if [is current date placeholder present] [the specified currws]; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsCurrentDatePlaceholderPresent(Excel.Worksheet currws, string col, int row)
        {
            // The layout is resolved from the cell at col/row after reloading every layout on the
            // sheet.
            LayoutEditorBL eachlayoutbl = new LayoutEditorBL();

            List<LayoutDetails> lstlytdet = new List<LayoutDetails>();
            lstlytdet = eachlayoutbl.GetLayoutDetailsFromSheet(currws.Name, true);
            LayoutDetails Lyt = eachlayoutbl.GetLayoutForCell(col, row, ref lstlytdet);

            bool stdt = false;
            bool enddt = false;

            foreach (Placeholder pchldr in Lyt.TopPlaceholders())
            {
                if (pchldr.PlaceholderId == "#STDT#")
                {
                    stdt = true;
                }
                else if (pchldr.PlaceholderId == "#ENDT#")
                {
                    enddt = true;
                }
            }

            // Returns true when #STDT# and #ENDT# are both present or both absent. It returns
            // false only when exactly one of them exists among the top placeholders.
            if (stdt == true && enddt == true)
            {
                return true;
            }
            else if (stdt == false && enddt == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is custom date placeholder] [the specified currws].
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="col">The col.</param>
        /// <param name="row">The row.</param>
        /// <param name="stdt">The stdt.</param>
        /// <param name="enddt">The enddt.</param>
        /// <returns>
        ///   <c>true</c> if [is custom date placeholder] [the specified currws]; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsCustomDatePlaceholder(Excel.Worksheet currws, string col, int row, ref string stdt, ref string enddt)
        {
            // row only selects the layout. The cells checked are in column col, at each top
            // placeholder's start row and the row below it.
            LayoutEditorBL eachlayoutbl = new LayoutEditorBL();

            List<LayoutDetails> lstlytdet = new List<LayoutDetails>();
            lstlytdet = eachlayoutbl.GetLayoutDetailsFromSheet(currws.Name, true);
            LayoutDetails Lyt = eachlayoutbl.GetLayoutForCell(col, row, ref lstlytdet);

            bool keyFound = false;

            // The first top placeholder whose start-row cell carries the custom-date comment wins.
            // Its two cells are returned through stdt and enddt, which are left unchanged when
            // nothing matches.
            foreach (Placeholder pchldr in Lyt.TopPlaceholders())
            {
                Excel.Range rg1 = currws.Range[col + pchldr.StartRow];
                Excel.Range rg2 = currws.Range[col + (pchldr.StartRow + 1)];

                if (CommentData.HasCustomDateComment(ref rg1))
                {
                    keyFound = true;
                    stdt = Convert.ToString(rg1.Value2);
                    enddt = Convert.ToString(rg2.Value2);
                    break;
                }
            }

            if (keyFound)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is date placeholder] [the specified currws].
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="col">The col.</param>
        /// <param name="row">The row.</param>
        /// <param name="stdt">The stdt.</param>
        /// <param name="enddt">The enddt.</param>
        /// <returns>
        ///   <c>true</c> if [is date placeholder] [the specified currws]; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsDatePlaceholder(Excel.Worksheet currws, string col, int row, string stdt, string enddt)
        {
            // As in IsCustomDatePlaceholder, row only picks the layout. The comparison uses the
            // row pair under each #STDT# placeholder in column col.
            LayoutEditorBL eachlayoutbl = new LayoutEditorBL();

            List<LayoutDetails> lstlytdet = new List<LayoutDetails>();
            lstlytdet = eachlayoutbl.GetLayoutDetailsFromSheet(currws.Name, true);
            LayoutDetails Lyt = eachlayoutbl.GetLayoutForCell(col, row, ref lstlytdet);

            Boolean valBool = false;

            foreach (Placeholder pchldr in Lyt.TopPlaceholders())
            {
                if (pchldr.PlaceholderId == "#STDT#")
                {
                    Excel.Range rg1 = currws.Range[col + pchldr.StartRow];
                    Excel.Range rg2 = currws.Range[col + (pchldr.StartRow + 1)];

                    string stdtval = Convert.ToString(rg1.Value2);
                    string enddtval = Convert.ToString(rg2.Value2);

                    if (stdtval != null && enddtval != null)
                    {
                        // Both values must match exactly as strings; no date parsing is done here.
                        if (stdtval == stdt && enddtval == enddt)
                        {
                            valBool = true;
                            break;
                        }
                    }
                }
            }

            if (valBool)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether [is custom date present in group orcompany] [the specified currws].
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="strTag">The string tag.</param>
        /// <param name="stdt">The stdt.</param>
        /// <param name="enddt">The enddt.</param>
        /// <param name="stCol">The stCol.</param>
        /// <param name="endCol">The endCol.</param>
        /// <returns>
        ///   <c>true</c> if [is custom date present in group orcompany] [the specified currws]; otherwise, <c>false</c>.
        /// </returns>
        public static Boolean IsCustomDatePresentInGrouporCompany(Excel.Worksheet currws, LayoutDetails lyt,
            String strTag, String stdt, String enddt, ref String stCol, ref String endCol)
        {
            // Searches column by column for the first column whose #STDT# row pair equals
            // stdt/enddt, within the region chosen by strTag. On success, stCol and endCol are
            // both set to that column.
            string compStrCol = "";

            int RowNo = 0;
            int natureOfComRowno = 0;

            bool isPresentInSeperate = false;
            bool isPresentInConsolidated = false;

            bool CustomDateFound = false;

            // RowNo is passed to IsDatePlaceholder, where it only helps locate the layout.
            GetDatePlaceholderRow(currws, lyt, ref RowNo);

            // When a nature-of-report dimension exists, a company placeholder column splits the
            // table. Columns from compStrCol to the table end are searched for "Consolidated", and
            // the columns before it for "Separate".
            if (GroupCompanyEditor.IsNatureOfReportDimensionPresent(lyt, currws, out natureOfComRowno))
            {
                GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currws, out compStrCol);

                // With "Consolidated" and no company column, nothing is searched in this branch.
                if (strTag == "Consolidated" || strTag == "")
                {
                    if (compStrCol != "")
                    {
                        stCol = compStrCol;
                        endCol = lyt.TablePlaceholder.EndCol;

                        for (int lpcol = ExtensionMethods.Asc(stCol); lpcol <= ExtensionMethods.Asc(endCol); lpcol++)
                        {
                            if (IsDatePlaceholder(currws, ExtensionMethods.Chr(lpcol), RowNo, stdt, enddt))
                            {
                                stCol = ExtensionMethods.Chr(lpcol);
                                endCol = ExtensionMethods.Chr(lpcol);
                                isPresentInConsolidated = true;
                                CustomDateFound = true;
                                break;
                            }
                        }
                    }
                }

                // Without a company column, the "Separate" search covers the whole table.
                if (strTag == "Separate" || strTag == "")
                {
                    if (compStrCol != "")
                    {
                        stCol = lyt.TablePlaceholder.StartCol;
                        endCol = ExtensionMethods.Chr(ExtensionMethods.Asc(compStrCol) - 1);
                    }
                    else
                    {
                        stCol = lyt.TablePlaceholder.StartCol;
                        endCol = lyt.TablePlaceholder.EndCol;
                    }

                    for (int lpcol = ExtensionMethods.Asc(stCol); lpcol <= ExtensionMethods.Asc(endCol); lpcol++)
                    {
                        if (IsDatePlaceholder(currws, ExtensionMethods.Chr(lpcol), RowNo, stdt, enddt))
                        {
                            stCol = ExtensionMethods.Chr(lpcol);
                            endCol = ExtensionMethods.Chr(lpcol);
                            isPresentInSeperate = true;
                            CustomDateFound = true;
                            break;
                        }
                    }
                }

                // An empty tag needs a match in both regions. For example, in table B..G with
                // company column E, E..G and B..D must each hold the pair. On success, stCol and
                // endCol hold the separate-region match, since that search runs last.
                if (strTag == "")
                {
                    if (isPresentInSeperate && isPresentInConsolidated)
                    {
                        CustomDateFound = true;
                    }
                    else
                    {
                        CustomDateFound = false;
                    }
                }
            }
            else
            {
                // Without the dimension, the whole table is searched and strTag is ignored.
                stCol = lyt.TablePlaceholder.StartCol;
                endCol = lyt.TablePlaceholder.EndCol;

                for (int lpcol = ExtensionMethods.Asc(stCol); lpcol <= ExtensionMethods.Asc(endCol); lpcol++)
                {
                    if (IsDatePlaceholder(currws, ExtensionMethods.Chr(lpcol), RowNo, stdt, enddt))
                    {
                        stCol = ExtensionMethods.Chr(lpcol);
                        endCol = ExtensionMethods.Chr(lpcol);
                        isPresentInSeperate = true;
                        CustomDateFound = true;
                        break;
                    }
                }
            }

            return CustomDateFound;
        }

        /// <summary>
        /// Deletes the date placeholder.
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="col">The col.</param>
        /// <param name="row">The row.</param>
        /// <param name="stDt">The st dt.</param>
        /// <param name="endDt">The end dt.</param>
        public static void DeleteDatePlaceholder(Excel.Worksheet currws, string col, int row, string stDt, string endDt)
        {
            // Removes the column col of the layout containing col/row, but only if its #STDT#
            // values equal stDt/endDt and its start cell still carries the custom-date comment.
            LayoutEditorBL eachlayoutbl = new LayoutEditorBL();

            List<LayoutDetails> lstlytdet = new List<LayoutDetails>();
            lstlytdet = eachlayoutbl.GetLayoutDetailsFromSheet(currws.Name, true);
            LayoutDetails Lyt = eachlayoutbl.GetLayoutForCell(col, row, ref lstlytdet);

            String customdateStr = "";

            // The candidate list is built as a comma-separated string and holds col only when the
            // value check passes.
            if (IsDatePlaceholder(currws, col, Lyt.StartRow, stDt, endDt))
            {
                customdateStr = customdateStr + "," + col;
            }

            if (customdateStr != "")
            {
                string[] customDt = customdateStr.TrimStart(',').Split(',');

                // Columns are walked from last to first, so deleting one with a left shift does
                // not move the ones still to be processed.
                for (int lpcol = customDt.Length - 1; lpcol > -1; lpcol--)
                {
                    String stdt = "";
                    String enddt = "";

                    if (IsCustomDatePlaceholder(currws, customDt[lpcol], Lyt.StartRow, ref stdt, ref enddt))
                    {
                        if (stdt == stDt && enddt == endDt)
                        {
                            // Only the layout's actual rows in that column are deleted, and the
                            // cells to the right shift left. Cells outside the layout stay where
                            // they are.
                            Excel.Range rg = currws.Range[customDt[lpcol] + Lyt.GetActualStartRow(), customDt[lpcol] + Lyt.GetActualEndRow()];
                            rg.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the date placeholder row.
        /// </summary>
        /// <param name="currws">The currws.</param>
        /// <param name="lyt">The lyt.</param>
        /// <param name="RowNo">The row no.</param>
        public static void GetDatePlaceholderRow(Excel.Worksheet currws, LayoutDetails lyt, ref int RowNo)
        {
            // Prefers the start row of the first #STDT# top placeholder. Otherwise it estimates
            // the date row from the layout start row and which other header rows the layout has.
            Boolean keyFound = false;

            foreach (Placeholder pchldr in lyt.TopPlaceholders())
            {
                if (pchldr.PlaceholderId == "#STDT#")
                {
                    RowNo = pchldr.StartRow;
                    keyFound = true;
                    break;
                }
            }

            if (!keyFound)
            {
                RowNo = lyt.StartRow;

                string groupCol = "";
                string custdateKeyRow = "";

                // The offset is +2 with both a company placeholder and a restated domain, +1 with
                // exactly one of them, and +0 with neither. For example, a layout starting at row
                // 4 with both gets row 6.
                if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, currws, out groupCol))
                {
                    if (CustomDateEditor.IsRestatedDomainPresentInLayout(lyt, currws, out custdateKeyRow))
                    {
                        RowNo = RowNo + 2;
                    }
                    else
                    {
                        RowNo = RowNo + 1;
                    }
                }
                else
                {
                    if (CustomDateEditor.IsRestatedDomainPresentInLayout(lyt, currws, out custdateKeyRow))
                    {
                        RowNo = RowNo + 1;
                    }
                }
            }
        }

        #endregion
    }
}
