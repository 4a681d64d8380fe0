/*
 * Reads one Excel worksheet into a DataSet of string tables for a report, tagging each row's style
 * in DataRow.RowError with words such as HEADER, FORMULA, GRANDTOTAL, ABSTRACT, BOLDITALIC or
 * FOOTNOTE. GenerateFinancialStatements picks a path by sheet name: ordinary sheets are read cell
 * by cell per layout, while the two note sheets and the full-set sheet are read as note lists
 * whose text blocks fill the class's textblock dictionaries. Footnotes from cell comments are
 * numbered by a running counter and gathered into a FootNotes table placed after the layout
 * tables. For Notes-linked sheets, DataSet.Namespace finally carries a completion status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlBordersIndex = Microsoft.Office.Interop.Excel.XlBordersIndex;
using XlLineStyle = Microsoft.Office.Interop.Excel.XlLineStyle;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {
        #region Module Methods

        /// <summary>
        /// Builds and returns the DataSet for ws; callers read both its tables and its Namespace.
        /// The note-sheet and full-set paths also write into textblockDict, notesTextblockDict,
        /// fullSetTextblockDict, cntr and CompletedTextBlocks, so those members change as a side
        /// effect. Errors raised inside the three reading paths are shown in a message box, and the
        /// partly built DataSet is returned rather than the error being thrown.
        /// </summary>
        public DataSet GenerateFinancialStatements(Worksheet ws)
        {
            // fnbLL and fn are reused for every footnote lookup below. A fresh FootNotesBL is
            // created before each GetFootNote call, built with true for comment footnotes and
            // false for "[Text block added]" cells.
            FootNotesBL fnbLL = null;
            FootNotes fn = null;
            // SheetEditorBL is used once, to load the sheet's layouts and placeholders.
            SheetEditorBL sheetEditorBL = new SheetEditorBL();
            // ABS is replaced by a new DataTable for each layout. Only the tables added to ds or
            // to CompletedTextBlocks outlive the loop.
            DataTable ABS = null;
            // create new dataset object
            DataSet ds = new DataSet();
            // DataTable Footnotes for memory based space operations
            DataTable tblFootNotes = new DataTable("FootNotes");
            // Indx holds a note number, a section label or an empty string, and Text holds the
            // footnote's HTML. In the general path Indx is always left empty.
            tblFootNotes.Columns.Add("Indx", typeof(System.String));
            tblFootNotes.Columns.Add("Text", typeof(System.String));
            // DataTable Notes for memory based space operations
            DataTable tblNotes = new DataTable("Notes");
            // Same two columns as the footnote table; it is attached to the result only when it
            // has rows.
            tblNotes.Columns.Add("Indx", typeof(System.String));
            tblNotes.Columns.Add("Text", typeof(System.String));

            // Flag => Check whether the row holds a value to report.
            Boolean boolInHidden = false;
            // Define financial statements layout row for future use.
            DataRow drFsLayoutRow = null;
            // Row used for footnote entries.
            DataRow drForMultiNoteCellNoOneLevel = null;
            // Set only when the sheet's extended link matches a TableXml item whose Group is
            // "Notes". It decides whether a completion status is written to ds.Namespace at the
            // end.
            bool isExt = false;
            // Starts true and is cleared as soon as a layout still has contribution rows after
            // CheckFormulaChildren. Together with isMinumimTagged it picks the status name.
            bool isNotCompleted = true;
            bool isMinumimTagged = false;
            // get note title if it is extlink vary
            string extLinkName = TableXml.GetExtLinkFromSheetName(ws.Name.Trim());
            // An empty link name means the sheet has no extended link, so the table XML is not
            // loaded and isExt stays false.
            if (extLinkName != string.Empty)
            {
                // The table XML is read from its configured file path each time the method runs.
                TableXml xmlT = TableXml.GetTableXml(iFileCustom.Classes.DataStructure.TableXMLFilePath);
                foreach (TableXmlSheet item in xmlT.Items)
                {
                    // Only the first item with this link name is examined; the break leaves the
                    // loop after it, whether or not it is in the "Notes" group.
                    if (item.LinkName == extLinkName)
                    {
                        if (item.Group == "Notes")
                        {
                            // it is extLink
                            isExt = true;
                        }
                        break;
                    }
                }
            }

            // The sheet details supply the layouts, their placeholders and the MinimumTagStatus
            // that every path below uses.
            SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);

            // The report name selects the AR layout lists below and also feeds the customized
            // validation check.
            string reportName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

            // When customized validation applies, any layout with a left typed member whose table
            // is longer than 100 rows stops the whole method.
            if (CommonData.ISCustomizedValidationApplicable(ws.Name, reportName))
            {
                foreach (LayoutDetails layoutDetails in sheetDetails.Layouts)
                {
                    if (TypedMembers.IsLeftTypeMemberPresentInLayout(ref ws, layoutDetails))
                    {
                        int neEndRow = layoutDetails.TablePlaceholder.EndRow;

                        if (CommonData.isARSectionE_ii(layoutDetails)) neEndRow--;

                        // The row count is EndRow - StartRow + 1. Example: a table from row 10 to
                        // row 110 has 101 rows and returns at once. For a Section E ii layout the
                        // end row is first reduced by one, so the same table counts 100 rows and
                        // passes.
                        if (((neEndRow - layoutDetails.TablePlaceholder.StartRow) + 1) > 100)
                        {
                            // This early DataSet has no tables and an empty Namespace, because the
                            // status marking at the end is never reached.
                            return ds;
                        }
                    }
                }
            }

            // Any status text other than "None" counts as minimum tagged. That selects the
            // NOTCOMPLETED/COMPLETED names instead of the FULL- ones.
            if (Convert.ToString(sheetDetails.MinimumTagStatus) == "None")
            {
                isMinumimTagged = false;
            }
            else
            {
                isMinumimTagged = true;
            }

            // General path for every sheet except the full set and the two named note sheets. Each
            // layout is read cell by cell into a table whose column names are the sheet's column
            // letters.
            if (ws.Name.ToString() != "FullSetOfFinancialStatements"
                && ws.Name.ToString() != "NoteSigAcctgPolicies"
                && ws.Name != "NoteFIandRisk")
            {
                try
                {
                    // The inner catch passes any failure while building the tables on to the
                    // outer one, which shows it; the DataSet built so far is then returned
                    // without its footnote and notes tables.
                    try
                    {
                        #region Repeat For Each Layout...
                        // GetFootNote takes the worksheet by ref. Passing this alias means any
                        // reassignment inside that call changes drs, not ws.
                        Worksheet drs = ws;
                        // counter will be incremented on each row having note url.
                        int hypcount = 1;

                        for (int layOutIndex = 0; layOutIndex < sheetDetails.Layouts.Count; layOutIndex++)
                        {
                            LayoutDetails layoutDetails = sheetDetails.Layouts[layOutIndex];

                            // Both lists hold row numbers as strings and are checked with
                            // row.ToString(). Rows in lstAbs become ABSTRACT rows framed by blank
                            // rows; rows in hiddenValuesRow have their value columns blanked.
                            List<string> lstAbs = ReturnAbstract(layoutDetails, ws);
                            List<string> hiddenValuesRow = ReturnHiddenValueRow(layoutDetails, ws);

                            // Outside the AR package, or for any other report name, the array
                            // stays empty and every layout takes the plain path. For AR1, AR2 and
                            // AR3 the listed Section A layouts take the transposed path instead,
                            // where each reported row becomes its own table.
                            string[] arrLayouts = new string[0];
                            if (CommonData._PackageName == "AR")
                            {
                                if (reportName == "AR1")
                                {
                                    arrLayouts = new string[4] { "SectionA_Layout2", "SectionA_Layout3", "SectionA_Layout4", "SectionA_Layout7" };
                                }
                                else if (reportName == "AR2")
                                {
                                    arrLayouts = new string[4] { "SectionA_Layout2", "SectionA_Layout3", "SectionA_Layout4", "SectionA_Layout8" };
                                }
                                else if (reportName == "AR3")
                                {
                                    arrLayouts = new string[4] { "SectionA_Layout2", "SectionA_Layout3", "SectionA_Layout4", "SectionA_Layout7" };
                                }
                            }

                            bool haveHiddenRow = false;
                            // The array is never null here, so the check comes down to whether an
                            // AR report name filled it.
                            if (arrLayouts != null && arrLayouts.Count() > 0)
                            {
                                if (arrLayouts.Contains(layoutDetails.LayoutName)) haveHiddenRow = true;
                            }

                            List<Placeholder> topPlaceHolders = new List<Placeholder>();

                            List<Placeholder> leftPlaceHolders = new List<Placeholder>();

                            int indentColLimit = 0;
                            topPlaceHolders = layoutDetails.TopPlaceholders();
                            int detailEndRow = 0;
                            // On the elrFiling sheet, the start row of a #GRPHEAD# top placeholder
                            // is remembered so that both row loops skip it; if several such
                            // placeholders exist, the last one wins. On other sheets detailEndRow
                            // stays 0, which disables the skip.
                            if (ws.Name == iFileCustom.Classes.Constant.ReportGenerator.elrFiling)
                            {
                                foreach (Placeholder toPlaceholder in topPlaceHolders)
                                {
                                    if (toPlaceholder.PlaceholderId == "#GRPHEAD#")
                                    {
                                        detailEndRow = toPlaceholder.StartRow;
                                    }
                                }
                            }
                            leftPlaceHolders = layoutDetails.LeftPlaceholders();
                            // First add the column to dataTable according to column spreded in layouts
                            ABS = new DataTable();

                            // Columns run from StartCol up to, but not including, EndCol. For an
                            // AR indebtedness layout 1, the bound becomes the last currency column
                            // plus one, so that column is still read.
                            int maxCol = ExtensionMethods.Asc(layoutDetails.EndCol);
                            if (CommonData.IsARIndebtednessLayout1(layoutDetails))
                            {
                                maxCol = CommonData.getLastColumnOfCurrencyForSectionCLayout1(layoutDetails, ws) + 1;
                            }
                            // The two columns right after the table placeholder's end column are
                            // gaps between layouts and get no DataTable column. For a table ending
                            // at column F, columns G and H are left out. Column names are the
                            // sheet's letters, which lets cells later be written with
                            // drFsLayoutRow[Chr(counter)].
                            for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < maxCol; counter++)
                            {
                                // ignore the empty columns between layouts
                                if (counter == ExtensionMethods.Asc(layoutDetails.TablePlaceholder.EndCol) + 1 || counter == ExtensionMethods.Asc(layoutDetails.TablePlaceholder.EndCol) + 2) continue;
                                ABS.Columns.Add(ExtensionMethods.Chr(counter), typeof(System.String));
                            }

                            // Row 0 of every layout table is a title row. Cell 0 holds the sheet
                            // title, and cell 1 is filled below with a left placeholder's end
                            // column.
                            drFsLayoutRow = ABS.NewRow();
                            string reportHeader = TableXml.GetSheeTitleFromExtLink(sheetDetails.ExtendedLink);
                            // Drops everything up to and including the first "]". For "[100]
                            // Balance sheet" the header becomes " Balance sheet"; with no "]",
                            // IndexOf gives -1 and the whole title is kept.
                            reportHeader = reportHeader.Substring(reportHeader.IndexOf("]") + 1);
                            drFsLayoutRow[0] = reportHeader;
                            ABS.Rows.Add(drFsLayoutRow);

                            List<int> lstDataRows = new List<int>();
                            // These are the rows that carry reported values. CheckFormulaChildren
                            // may change the list it is given, and any row left in it marks the
                            // sheet as completed.
                            List<int> lstContributionFirstPHRows = GetPrimaryCellListForHRO(layoutDetails, ws);

                            lstContributionFirstPHRows = CheckFormulaChildren(layoutDetails, ws, ref lstContributionFirstPHRows);
                            if (lstContributionFirstPHRows.Count > 0) isNotCompleted = false;

                            // The row just above the table placeholder is let through every row
                            // filter and is styled BOLDITALIC in the plain path.
                            int drowCount = layoutDetails.TablePlaceholder.StartRow - 1;

                            if (ws.Name != "FullSetOfFinancialStatements")
                            {
                                if (isNotCompleted)
                                {
                                    // While no layout so far has had contribution rows, reaching
                                    // the last layout with none returns at once. ds then holds
                                    // only this title-only table, the status is set here for
                                    // Notes-linked sheets, and collected footnotes are not
                                    // attached.
                                    if (layOutIndex == sheetDetails.Layouts.Count - 1 && lstContributionFirstPHRows.Count == 0)
                                    {
                                        ds.Tables.Add(ABS);
                                        if (isExt)
                                        {
                                            if (isMinumimTagged)
                                            {
                                                // The not-completed names are used directly, since
                                                // this return happens only while no layout has had
                                                // contribution rows.
                                                ds.Namespace = "NOTCOMPLETED";
                                            }
                                            else
                                            {
                                                ds.Namespace = "FULL-NOTCOMPLETED";
                                            }
                                        }
                                        return ds;
                                    }

                                    if (lstContributionFirstPHRows.Count > 0)
                                    {
                                        isNotCompleted = false;
                                    }
                                }
                                // A layout without contribution rows produces no table, so it
                                // leaves no trace in ds.
                                if (lstContributionFirstPHRows.Count == 0)
                                {
                                    continue;
                                }
                            }
                            // Placeholder rows are pushed into two lists conditionally.
                            List<int> pcollection = new List<int>();
                            // Every row of the top placeholders is sorted. #PRMUSRLBL# and
                            // #SERIAL# rows become data rows, reported like contribution rows; all
                            // other rows become header rows in pcollection.
                            foreach (Placeholder item in topPlaceHolders)
                            {
                                int i = item.StartRow;
                                while (i <= item.EndRow)
                                {
                                    if (item.PlaceholderId == "#PRMUSRLBL#" || item.PlaceholderId == "#SERIAL#")
                                    {
                                        lstDataRows.Add(i);
                                    }
                                    else
                                    {
                                        pcollection.Add(i);
                                    }

                                    i++;
                                }
                            }

                            // The indebtedness layout gets one extra header row, four rows above
                            // the layout's own start row rather than the table placeholder's.
                            if (CommonData.IsARIndebtednessLayout1(layoutDetails))
                            {
                                pcollection.Add(layoutDetails.StartRow - 4);
                            }

                            // From here on, data rows count as reported rows, both for the row
                            // filter and for the number of transposed copies.
                            lstContributionFirstPHRows.AddRange(lstDataRows);

                            // drFsLayoutRow is still the title row here, so its cell 1 ends up
                            // with the end column of the last left placeholder, or stays empty if
                            // there is none.
                            foreach (Placeholder item1 in leftPlaceHolders)
                            {
                                drFsLayoutRow[1] = item1.EndCol;
                            }

                            // indentColLimit is compared with the column number when a cell starts
                            // with "*". At or left of this limit the star is stripped and the text
                            // is indented one level deeper.
                            indentColLimit = 4;
                            int startingRow = 0;
                            // With no header rows, reading starts at the table placeholder;
                            // otherwise it starts at the layout's first row so the header rows are
                            // included.
                            if (pcollection.Count == 0)
                            {
                                startingRow = layoutDetails.TablePlaceholder.StartRow;
                            }
                            else
                            {
                                startingRow = layoutDetails.StartRow;
                            }
                            int finishingRow = startingRow;
                            // finishingRow is the first sheet row read for header text. For the
                            // indebtedness layout it moves back four rows, so the extra header row
                            // added above falls inside the range.
                            if (CommonData.IsARIndebtednessLayout1(layoutDetails))
                            {
                                finishingRow = finishingRow - 4;
                            }
                            // NumberOflayouts is the column count of the transposed header table:
                            // one per header row plus one, the last column receiving a reported
                            // row's values. numberOfRows is how many copies of that table are
                            // made.
                            int NumberOflayouts = pcollection.Count + 1;
                            int numberOfRows = lstContributionFirstPHRows.Count;
                            List<DataTable> lstMultipleDt = new List<DataTable>();
                            // Transposed path: sheet columns become table rows and header rows
                            // become table columns. Row 0 is a title row, followed by one empty
                            // row per sheet column from StartCol to maxCol. The header cells are
                            // filled in once, and the result is copied for every reported row.
                            if (haveHiddenRow)
                            {
                                DataTable headDT = new DataTable();
                                for (int mx = 0; mx < NumberOflayouts; mx++)
                                {
                                    headDT.Columns.Add(mx.ToString(), typeof(System.String));
                                }

                                DataRow dr = headDT.NewRow();
                                string layoutHeader = TableXml.GetSheeTitleFromExtLink(sheetDetails.ExtendedLink);
                                layoutHeader = layoutHeader.Substring(layoutHeader.IndexOf("]") + 1);
                                dr["0"] = layoutHeader;
                                // Cell 1 of the title row holds the header row count minus one,
                                // e.g. 2 when three header rows were found.
                                dr["1"] = pcollection.Count - 1;
                                headDT.Rows.Add(dr);
                                if (CommonData.IsARIndebtednessLayout1(layoutDetails))
                                {
                                    maxCol = CommonData.getLastColumnOfCurrencyForSectionCLayout1(layoutDetails, ws) + 1;
                                }
                                // One template row per sheet column in the range, gap columns
                                // included, so template row n+1 stands for the n-th column counted
                                // from StartCol. The value loop below relies on the same
                                // numbering.
                                int numberOfRows2 = maxCol - ExtensionMethods.Asc(layoutDetails.StartCol);
                                for (int newRow = 0; newRow < numberOfRows2; newRow++)
                                {
                                    dr = headDT.NewRow();
                                    headDT.Rows.Add(dr);
                                }
                                // Header cells are written into this copy; headDT itself stays a
                                // blank template.
                                DataTable DtCopy11 = headDT.Copy();
                                int colCounter = 0;
                                int dataTableColcounter = 1;

                                // dataTableColcounter starts at 1 because row 0 is the title row.
                                for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < maxCol; counter++, dataTableColcounter++)
                                {
                                    colCounter = 0;
                                    // colCounter advances on every sheet row, skipped ones too, so
                                    // a header cell lands in column newRow - finishingRow.
                                    // Example: with finishingRow 10, a header row at 12 fills
                                    // column 2. Unlike the value loop, this loop stops before
                                    // EndRow.
                                    for (int newRow = finishingRow; newRow < layoutDetails.EndRow; newRow++, colCounter++)
                                    {
                                        if (Convert.ToBoolean(ws.Range["A" + newRow].EntireRow.Hidden) == true)
                                            continue;
                                        if (detailEndRow != 0 && detailEndRow == newRow)
                                            continue;
                                        // Only header rows and the row above the table supply
                                        // header text.
                                        if (!pcollection.Contains(newRow) && drowCount != newRow)
                                            continue;

                                        Range rng = ws.Range[ExtensionMethods.Chr(counter) + newRow];
                                        string cellValue = string.Empty;
                                        if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                                            continue;
                                        if (rng.Hyperlinks.Count > 0)
                                            continue;

                                        // Excel shows a run of "#" when a number does not fit its
                                        // column width, so the raw Value2 is used instead of the
                                        // displayed text.
                                        if (rng.Text.ToString().StartsWith("#########"))
                                        {
                                            cellValue = Convert.ToString(rng.Value2);
                                        }
                                        else
                                        {
                                            cellValue = Convert.ToString(rng.Text);
                                        }

                                        // A number format containing both "#" and "0" marks a
                                        // numeric cell. Its text is stored without indent, and a
                                        // leading minus becomes brackets, so "-1,250" is stored as
                                        // "(1,250)".
                                        string numberFormat = Convert.ToString(rng.NumberFormat);
                                        if (numberFormat.Contains("#") && numberFormat.Contains("0"))
                                        {
                                            // show negative amounts in brackets
                                            if (cellValue.StartsWith("-"))
                                            {
                                                cellValue = cellValue.Remove(0, 1);
                                                cellValue = "(" + cellValue + ")";
                                            }
                                            DtCopy11.Rows[dataTableColcounter][colCounter] = cellValue;
                                        }
                                        else
                                        {
                                            // Other text is prefixed by ReturnIndentSpaces for the
                                            // cell's Excel indent level.
                                            string spaces = ReturnIndentSpaces(Convert.ToInt32(rng.IndentLevel));
                                            // A leading "*" is kept only in columns past
                                            // indentColLimit, on or below the table's first row.
                                            // Elsewhere every "*" in the text is removed and the
                                            // indent grows by one level: "*Total" at indent level
                                            // 2 becomes "Total" at level 3.
                                            if (Convert.ToString(cellValue).StartsWith("*"))
                                            {
                                                if (indentColLimit < counter && newRow >= layoutDetails.TablePlaceholder.StartRow)
                                                {
                                                    DtCopy11.Rows[dataTableColcounter][colCounter] = spaces + cellValue;
                                                }
                                                else
                                                {
                                                    int indent = Convert.ToInt32(rng.IndentLevel) + 1;
                                                    spaces = ReturnIndentSpaces(indent);
                                                    string colvalue = Convert.ToString(cellValue).Replace("*", string.Empty);
                                                    DtCopy11.Rows[dataTableColcounter][colCounter] = spaces + colvalue;
                                                }
                                            }
                                            else
                                            {
                                                DtCopy11.Rows[dataTableColcounter][colCounter] = spaces + cellValue;
                                            }
                                        }

                                        // Template row 1 stands for the first sheet column and is
                                        // flagged HEADER once any header text is written to it.
                                        if (dataTableColcounter == 1)
                                        {
                                            DtCopy11.Rows[dataTableColcounter].RowError = "HEADER";
                                        }
                                    }
                                }

                                // One copy is made per entry of lstContributionFirstPHRows. Copies
                                // that no processed row reaches keep only header text and are
                                // still added to ds.
                                for (int tableCounter = 0; tableCounter < numberOfRows; tableCounter++)
                                {
                                    lstMultipleDt.Add(DtCopy11.Copy());
                                }
                                DtCopy11 = null;
                            }

                            // tableIndex picks which copy receives the current row's values.
                            int tableIndex = 0;
                            int firstDataRow = finishingRow;
                            if (haveHiddenRow)
                            {
                                // In the transposed path the header rows are already in the
                                // template, so value reading starts at the table placeholder.
                                firstDataRow = layoutDetails.TablePlaceholder.StartRow;
                            }

                            // tableIndex advances only after a data row has filled its table, so
                            // skipped rows do not move it.
                            for (int row = firstDataRow; row <= layoutDetails.EndRow; row++)
                            {
                                // If row is not visible in excel file then it will not be considered in FS Implementation.
                                if (Convert.ToBoolean(ws.Range["A" + row].EntireRow.Hidden) == true)
                                    continue;
                                if (detailEndRow != 0 && detailEndRow == row)
                                    continue;
                                // Only header rows, reported rows and the row above the table
                                // pass; every other row in the range is ignored.
                                if (!pcollection.Contains(row) && !lstContributionFirstPHRows.Contains(row) && drowCount != row)
                                    continue;

                                // The last currency column is looked up again for every row of the
                                // indebtedness layout, so maxCol follows the sheet.
                                if (CommonData.IsARIndebtednessLayout1(layoutDetails))
                                {
                                    maxCol = CommonData.getLastColumnOfCurrencyForSectionCLayout1(layoutDetails, ws) + 1;
                                }

                                if (haveHiddenRow)
                                {
                                    // Values go to the last column of the copy. rowIndex, like the
                                    // template numbering, advances on every column including gap
                                    // columns, so the n-th column from StartCol writes to row n+1.
                                    int lastColIndex = lstMultipleDt[0].Columns.Count - 1;
                                    // Header rows were already written into the template, so here
                                    // they are passed over.
                                    if (pcollection.Contains(row))
                                        continue;

                                    int rowIndex = 1;
                                    for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < maxCol; counter++, rowIndex++)
                                    {
                                        if (counter == ExtensionMethods.Asc(layoutDetails.TablePlaceholder.EndCol) + 1 || counter == ExtensionMethods.Asc(layoutDetails.TablePlaceholder.EndCol) + 2)
                                            continue;

                                        Range cell = ws.Range[ExtensionMethods.Chr(counter) + row];
                                        if (Convert.ToBoolean(cell.EntireColumn.Hidden))
                                            continue;
                                        if (cell.Hyperlinks.Count > 0)
                                            continue;

                                        string cellText;
                                        if (cell.Text.ToString().StartsWith("#########"))
                                        {
                                            cellText = Convert.ToString(cell.Value2);
                                        }
                                        else
                                        {
                                            cellText = Convert.ToString(cell.Text);
                                        }

                                        string cellFormat = Convert.ToString(cell.NumberFormat);
                                        // Same rules as the template: numeric text gets brackets
                                        // for a leading minus and no indent.
                                        if (cellFormat.Contains("#") && cellFormat.Contains("0"))
                                        {
                                            if (cellText.StartsWith("-"))
                                            {
                                                cellText = cellText.Remove(0, 1);
                                                cellText = "(" + cellText + ")";
                                            }
                                            lstMultipleDt[tableIndex].Rows[rowIndex][lastColIndex] = cellText;
                                        }
                                        else
                                        {
                                            string spaces = ReturnIndentSpaces(Convert.ToInt32(cell.IndentLevel));
                                            if (Convert.ToString(cellText).StartsWith("*"))
                                            {
                                                // Unlike the template and the plain path, this test
                                                // checks only the column, not the row position.
                                                if (indentColLimit < counter)
                                                {
                                                    lstMultipleDt[tableIndex].Rows[rowIndex][lastColIndex] = spaces + cellText;
                                                }
                                                else
                                                {
                                                    int indent = Convert.ToInt32(cell.IndentLevel) + 1;
                                                    spaces = ReturnIndentSpaces(indent);
                                                    string colvalue = Convert.ToString(cellText).Replace("*", string.Empty);
                                                    lstMultipleDt[tableIndex].Rows[rowIndex][lastColIndex] = spaces + colvalue;
                                                }
                                            }
                                            else
                                            {
                                                lstMultipleDt[tableIndex].Rows[rowIndex][lastColIndex] = spaces + cellText;
                                            }
                                        }

                                        // A "[Text block added]" cell is passed with its row and
                                        // column to processTextBock.
                                        if (cellText.ToString().Contains("[Text block added]"))
                                        {
                                            processTextBock(row, counter, layoutDetails, ref ws);
                                        }

                                        // A cell comment marked as a footnote is looked up through
                                        // GetFootNote. If it has HTML text, a FootNotes row with
                                        // an empty Indx is added, and drFsLayoutRow's cell in this
                                        // column gets the running number in brackets. Example: if
                                        // the third footnote on the sheet sits on a cell showing
                                        // 500, that cell becomes "500[3]".
                                        CommentData.CommentObject comtObject = CommentData.GetCommentObject(ref cell);
                                        if (comtObject.IsFootnote)
                                        {
                                            fnbLL = new FootNotesBL(true);
                                            fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                            // Footnotes with no HTML text are skipped and take no
                                            // number, so hypcount counts only footnotes that are
                                            // listed.
                                            if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                            {
                                                drForMultiNoteCellNoOneLevel = tblFootNotes.NewRow();
                                                drForMultiNoteCellNoOneLevel[0] = string.Empty;
                                                drForMultiNoteCellNoOneLevel[1] = fn.HtmlText;
                                                tblFootNotes.Rows.Add(drForMultiNoteCellNoOneLevel);
                                                // A cell whose whole text is "[Text block added]"
                                                // shows only the number; any other text is kept in
                                                // front of it.
                                                if (cellText.ToString() == "[Text block added]")
                                                {
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = "[" + hypcount + "]";
                                                    drFsLayoutRow.RowError = "FOOTNOTE";
                                                }
                                                else
                                                {
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = cellText + "[" + hypcount + "]";
                                                    drFsLayoutRow.RowError = "FOOTNOTE";
                                                }
                                                // hypcount is shared by every layout of the sheet,
                                                // so numbers keep rising across layouts and follow
                                                // the order of rows in tblFootNotes.
                                                hypcount++;
                                            }
                                        }
                                    }
                                    tableIndex++;
                                }
                                else
                                {
                                    // Plain path: one DataRow per kept sheet row, filled column by
                                    // column.
                                    drFsLayoutRow = ABS.NewRow();
                                    // rng keeps the last cell visited in the loop, and that cell
                                    // alone decides the FORMULA or GRANDTOTAL style below.
                                    Range rng = null;
                                    if (CommonData.IsARIndebtednessLayout1(layoutDetails))
                                    {
                                        maxCol = CommonData.getLastColumnOfCurrencyForSectionCLayout1(layoutDetails, ws) + 1;
                                    }
                                    for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < maxCol; counter++)
                                    {
                                        if (counter == ExtensionMethods.Asc(layoutDetails.TablePlaceholder.EndCol) + 1 || counter == ExtensionMethods.Asc(layoutDetails.TablePlaceholder.EndCol) + 2)
                                            continue;

                                        rng = ws.Range[ExtensionMethods.Chr(counter) + row];
                                        if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                                            continue;
                                        if (rng.Hyperlinks.Count > 0)
                                            continue;

                                        string cellValue;
                                        if (rng.Text.ToString().StartsWith("#########"))
                                        {
                                            cellValue = Convert.ToString(rng.Value2);
                                        }
                                        else
                                        {
                                            cellValue = Convert.ToString(rng.Text);
                                        }

                                        // hidden values are not shown in the value columns
                                        if (hiddenValuesRow.Contains(row.ToString()) && counter >= ExtensionMethods.Asc(layoutDetails.TablePlaceholder.StartCol))
                                        {
                                            // Blanking happens before formatting, so the bracket
                                            // and indent rules then work on empty text.
                                            cellValue = "";
                                        }

                                        string numberFormat = Convert.ToString(rng.NumberFormat);
                                        if (numberFormat.Contains("#") && numberFormat.Contains("0"))
                                        {
                                            if (cellValue.StartsWith("-"))
                                            {
                                                cellValue = cellValue.Remove(0, 1);
                                                cellValue = "(" + cellValue + ")";
                                            }
                                            drFsLayoutRow[ExtensionMethods.Chr(counter)] = cellValue;
                                        }
                                        else
                                        {
                                            // Set cell indentation according to default indentation in excel file.
                                            string spaces = ReturnIndentSpaces(Convert.ToInt32(rng.IndentLevel));
                                            if (Convert.ToString(cellValue).StartsWith("*"))
                                            {
                                                if (indentColLimit < counter && row >= layoutDetails.TablePlaceholder.StartRow)
                                                {
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = spaces + cellValue;
                                                }
                                                else
                                                {
                                                    int indent = Convert.ToInt32(rng.IndentLevel) + 1;
                                                    spaces = ReturnIndentSpaces(indent);
                                                    string colvalue = Convert.ToString(cellValue).Replace("*", string.Empty);
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = spaces + colvalue;
                                                }
                                            }
                                            else
                                            {
                                                drFsLayoutRow[ExtensionMethods.Chr(counter)] = spaces + cellValue;
                                            }
                                        }

                                        if (cellValue.ToString().Contains("[Text block added]"))
                                        {
                                            processTextBock(row, counter, layoutDetails, ref ws);
                                        }

                                        // Footnote handling is the same as in the transposed path;
                                        // here the marker goes into the row being built.
                                        if (ws.Name.ToString() != "FullSetOfFinancialStatements")
                                        {
                                            CommentData.CommentObject comtObject = CommentData.GetCommentObject(ref rng);
                                            if (comtObject.IsFootnote)
                                            {
                                                fnbLL = new FootNotesBL(true);
                                                fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                                if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                                {
                                                    drForMultiNoteCellNoOneLevel = tblFootNotes.NewRow();
                                                    drForMultiNoteCellNoOneLevel[0] = string.Empty;
                                                    drForMultiNoteCellNoOneLevel[1] = fn.HtmlText;
                                                    tblFootNotes.Rows.Add(drForMultiNoteCellNoOneLevel);
                                                    if (cellValue.ToString() == "[Text block added]")
                                                    {
                                                        drFsLayoutRow[ExtensionMethods.Chr(counter)] = "[" + hypcount + "]";
                                                        drFsLayoutRow.RowError = "FOOTNOTE";
                                                    }
                                                    else
                                                    {
                                                        drFsLayoutRow[ExtensionMethods.Chr(counter)] = cellValue + "[" + hypcount + "]";
                                                        drFsLayoutRow.RowError = "FOOTNOTE";
                                                    }
                                                    hypcount++;
                                                }
                                            }
                                        }
                                    }

                                    #region Text style for row
                                    // Style is chosen in priority order. A formula in the last
                                    // cell, at or below the table start, gives GRANDTOTAL when its
                                    // bottom border is double and FORMULA otherwise. Failing that,
                                    // header rows get HEADER, and data rows or the row above the
                                    // table get BOLDITALIC. These overwrite a FOOTNOTE tag set
                                    // above; other rows keep whatever RowError they already have.
                                    if (Convert.ToBoolean(rng.HasFormula) && row >= layoutDetails.TablePlaceholder.StartRow)
                                    {
                                        // The cast reads the line style of the cell's bottom edge.
                                        if ((XlLineStyle)rng.Borders[XlBordersIndex.xlEdgeBottom].LineStyle == XlLineStyle.xlDouble)
                                        {
                                            drFsLayoutRow.RowError = "GRANDTOTAL";
                                        }
                                        else
                                        {
                                            drFsLayoutRow.RowError = "FORMULA";
                                        }
                                    }
                                    else if (pcollection.Contains(row))
                                    {
                                        drFsLayoutRow.RowError = "HEADER";
                                    }
                                    else if (lstDataRows.Contains(row))
                                    {
                                        drFsLayoutRow.RowError = "BOLDITALIC";
                                    }
                                    else if (row == drowCount)
                                    {
                                        drFsLayoutRow.RowError = "BOLDITALIC";
                                    }
                                    #endregion

                                    // Abstract rows are framed by ABSTRACTBLANK spacer rows. If
                                    // the previous row has text, a new blank row is added first;
                                    // if it is empty and untagged, it is reused as the spacer. Two
                                    // abstract rows in a row give abstract, blank, abstract,
                                    // blank: the trailing blank of the first also serves as the
                                    // leading blank of the second.
                                    if (lstAbs.Contains(row.ToString()))
                                    {
                                        DataRow blankRow = ABS.NewRow();
                                        if (!AreAllColumnsEmpty(ABS.Rows[ABS.Rows.Count - 1]))
                                        {
                                            blankRow.RowError = "ABSTRACTBLANK";
                                            ABS.Rows.Add(blankRow);
                                        }
                                        else if (ABS.Rows[ABS.Rows.Count - 1].RowError == string.Empty)
                                        {
                                            ABS.Rows[ABS.Rows.Count - 1].RowError = "ABSTRACTBLANK";
                                        }
                                        drFsLayoutRow.RowError = "ABSTRACT";
                                        ABS.Rows.Add(drFsLayoutRow);
                                        blankRow = ABS.NewRow();
                                        blankRow.RowError = "ABSTRACTBLANK";
                                        ABS.Rows.Add(blankRow);
                                    }
                                    else if (!AreAllColumnsEmpty(drFsLayoutRow))
                                    {
                                        // Rows with no text in any column are dropped; abstract
                                        // rows above are kept even when empty.
                                        ABS.Rows.Add(drFsLayoutRow);
                                    }
                                }
                            }

                            // The transposed copies are always added. A plain table is added only
                            // if it has more than its title row.
                            if (haveHiddenRow)
                            {
                                foreach (DataTable table in lstMultipleDt)
                                {
                                    ds.Tables.Add(table);
                                }
                                lstMultipleDt = null;
                            }
                            else if (ABS.Rows.Count > 1)
                            {
                                // Tables wider than 6 columns, or 9 for sheets shown in landscape,
                                // are split by SplitDataTable.
                                int columnCount = 6;
                                bool showLandScape = CommonData.showSheetInLandScape(ws.Name);

                                if (showLandScape)
                                {
                                    columnCount = 9;
                                }

                                if (ABS.Columns.Count > columnCount)
                                {
                                    List<DataTable> dtbList = new List<DataTable>();
                                    int labelCol = ExtensionMethods.Asc(layoutDetails.StartCol);
                                    // The count passed is the number of label columns, from the
                                    // layout start to the column before the table placeholder. A
                                    // layout starting at B with its table at E gives 3.
                                    int primaryCol = ExtensionMethods.Asc(layoutDetails.TablePlaceholder.StartCol) - 1;
                                    // Cell 1 of the title row holds the left placeholder end
                                    // column set earlier; it is copied into each split table's
                                    // first row.
                                    string SheetTitle = Convert.ToString(ABS.Rows[0][1]);
                                    dtbList = SplitDataTable(ABS, (primaryCol - labelCol) + 1, showLandScape);
                                    foreach (DataTable tblSplited in dtbList)
                                    {
                                        if (ws.Name.ToString() == "FullSetOfFinancialStatements")
                                        {
                                            ABS.Rows[0][0] = CommonData.getFullStatmentLabelAsPerPackageName(true);
                                        }

                                        tblSplited.Rows[0][1] = SheetTitle;
                                        ds.Tables.Add(tblSplited);
                                    }
                                }
                                else
                                {
                                    if (ws.Name.ToString() == "FullSetOfFinancialStatements")
                                    {
                                        ABS.Rows[0][0] = CommonData.getFullStatmentLabelAsPerPackageName(true);
                                    }
                                    ds.Tables.Add(ABS);
                                }
                            }
                        }

                        // The footnote table goes after all layout tables, and only when a
                        // footnote was found.
                        if (tblFootNotes.Rows.Count > 0) ds.Tables.Add(tblFootNotes);

                        if (tblNotes.Rows.Count > 0) ds.Tables.Add(tblNotes);
                        #endregion
                    }
                    catch
                    { throw; }
                }
                catch (Exception ex)
                {
                    // Only the stack trace is shown. ds keeps the tables added before the failure,
                    // and the method goes on to the status marking at the end.
                    MessageBox.Show(ex.StackTrace);
                }
            }

            // Note-sheet path: each layout becomes a table of its raw cell values, while "[Text
            // block added]" cells are turned into numbered entries of textblockDict and
            // notesTextblockDict.
            if (ws.Name.ToString() == "NoteSigAcctgPolicies" || ws.Name.ToString() == "NoteFIandRisk")
            {
                try
                {
                    // BlockList gathers the text blocks of vertical non text-block layouts, each
                    // with the note number from column 2 of its row. BlockList1 gathers comment
                    // footnotes for the FootNotes table.
                    List<NoteTextBlock> BlockList = new List<NoteTextBlock>();
                    List<NoteTextBlock> BlockList1 = new List<NoteTextBlock>();
                    Worksheet drs = ws;
                    // counter will be incremented on each row having note url.
                    int hypcount = 1;
                    for (int layOutIndex = 0; layOutIndex < sheetDetails.Layouts.Count; layOutIndex++)
                    {
                        LayoutDetails layoutDetails = sheetDetails.Layouts[layOutIndex];
                        // Text-block layouts never become tables on these two sheets. With
                        // _IsFullSetMinimum set they are handed to
                        // AddTopLayoutTypeTextBlocktoList, and the loop moves on in either case.
                        if (layoutDetails.LayoutType == "LytTxb")
                        {
                            if (ws.Name.ToString() != "FullSetOfFinancialStatements")
                            {
                                if (CommonData._IsFullSetMinimum)
                                {
                                    AddTopLayoutTypeTextBlocktoList(ws, layoutDetails);
                                }
                                continue;
                            }
                            if (Convert.ToString(ws.Range[layoutDetails.TablePlaceholder.StartCol + layoutDetails.TablePlaceholder.StartRow.ToString()].Value2) != "[Text block added]")
                                continue;
                        }

                        // The row of the #STDTENDTDATE# placeholder, if the layout has one, is
                        // left out of the table.
                        Placeholder periodEndDatePlaceholder = ReturnPlaceHolderForType(layoutDetails, "#STDTENDTDATE#");
                        List<int> lstContributionFirstPHRows = new List<int>();
                        List<Placeholder> leftPlaceHolders = new List<Placeholder>();
                        // Layouts with no contribution rows are skipped before any table is built.
                        lstContributionFirstPHRows = GetPrimaryCellListForHRO(layoutDetails, ws);
                        if (lstContributionFirstPHRows.Count == 0) { continue; }

                        // CheckFormulaChildren runs only for Notes-linked sheets, and only until
                        // one layout has marked the sheet completed.
                        if (isExt && isNotCompleted)
                        {
                            lstContributionFirstPHRows = CheckFormulaChildren(layoutDetails, ws, ref lstContributionFirstPHRows);
                            if (lstContributionFirstPHRows.Count > 0) isNotCompleted = false;
                        }
                        UserLabels userLbls = new UserLabels();
                        userLbls.GetLytUserDefPrimLabel(drs, layoutDetails);

                        // First add the column to dataTable according to column spreded in layouts
                        ABS = new DataTable();
                        // Tables of text-block layouts are named "LytTxb", so they can be told
                        // apart in the DataSet.
                        if (layoutDetails.LayoutType == "LytTxb")
                        {
                            ABS.TableName = "LytTxb";
                        }
                        // Here every column from StartCol up to EndCol is kept, gap columns
                        // included.
                        for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < ExtensionMethods.Asc(layoutDetails.EndCol); counter++)
                        {
                            ABS.Columns.Add(ExtensionMethods.Chr(counter), typeof(System.String));
                        }
                        // Title row as in the general path: sheet title in cell 0 and the last
                        // left placeholder's end column in cell 1.
                        drFsLayoutRow = ABS.NewRow();
                        string reportHeader = TableXml.GetSheeTitleFromExtLink(sheetDetails.ExtendedLink);
                        reportHeader = reportHeader.Substring(reportHeader.IndexOf("]") + 1);
                        drFsLayoutRow[0] = reportHeader;
                        ABS.Rows.Add(drFsLayoutRow);

                        leftPlaceHolders = layoutDetails.LeftPlaceholders();
                        foreach (Placeholder item1 in leftPlaceHolders)
                        {
                            drFsLayoutRow[1] = item1.EndCol;
                        }

                        // Only rows inside the table placeholder are read. A row is kept only if
                        // some cell of the table placeholder has a value other than a formula
                        // giving 0, so a row whose single value is a formula showing 0 is dropped.
                        for (int row = layoutDetails.TablePlaceholder.StartRow; row <= layoutDetails.TablePlaceholder.EndRow; row++)
                        {
                            // If row is not visible in excel file then it will not be considered in FS Implementation.
                            if (Convert.ToBoolean(ws.Range["A" + row].EntireRow.Hidden) == true)
                                continue;
                            if (periodEndDatePlaceholder != null && row == periodEndDatePlaceholder.StartRow)
                                continue;

                            // A fresh row is built for each sheet row and is added only after the
                            // value check passes.
                            drFsLayoutRow = ABS.NewRow();
                            Range rng = null;
                            Placeholder tablePlaceholder = layoutDetails.TablePlaceholder;
                            object cellValue = null;
                            boolInHidden = false;
                            if (row >= tablePlaceholder.StartRow)
                            {
                                boolInHidden = false;
                                for (int col = ExtensionMethods.Asc(tablePlaceholder.StartCol); col <= ExtensionMethods.Asc(tablePlaceholder.EndCol); col++)
                                {
                                    rng = ws.Range[ExtensionMethods.Chr(col) + row];
                                    cellValue = rng.Value2;
                                    if (cellValue != null)
                                    {
                                        // formulas resulting in zero are not reported
                                        if (Convert.ToBoolean(rng.HasFormula) == true && Convert.ToDouble(cellValue) == 0d)
                                            continue;
                                        boolInHidden = true;
                                        break;
                                    }
                                }
                                if (!boolInHidden)
                                    continue;
                            }

                            // Hidden columns and empty cells are skipped, and outside the first
                            // column so is the text "Company Label". An exception in one cell is
                            // swallowed, so the rest of that cell's handling is dropped and the
                            // row goes on with the next column.
                            for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < ExtensionMethods.Asc(layoutDetails.EndCol); counter++)
                            {
                                try
                                {
                                    if (counter == ExtensionMethods.Asc(layoutDetails.StartCol))
                                    {
                                        rng = ws.Range[ExtensionMethods.Chr(counter) + row];
                                        if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                                            continue;
                                        cellValue = rng.Value2;
                                        if (cellValue == null)
                                            continue;
                                    }
                                    else
                                    {
                                        rng = ws.Range[ExtensionMethods.Chr(counter) + row];
                                        if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                                            continue;
                                        cellValue = rng.Value2;
                                        if (cellValue == null || Convert.ToString(cellValue) == "Company Label")
                                            continue;
                                    }

                                    // A "[Text block added]" cell is not copied into the row. Its
                                    // HTML is fetched and, for a vertical table placeholder,
                                    // either stored under "MYTEXTBLOCKNUMBER" plus cntr for
                                    // text-block layouts (key MYTEXTBLOCKNUMBER4 when cntr is 4)
                                    // or queued in BlockList for other layouts.
                                    if (cellValue.ToString() == "[Text block added]")
                                    {
                                        fnbLL = new FootNotesBL(false);
                                        fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                        if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                        {
                                            // Only vertical table placeholders keep the text
                                            // block; otherwise its HTML is not stored and the cell
                                            // stays empty.
                                            if (layoutDetails.IsPlaceholderVertical(tablePlaceholder))
                                            {
                                                if (layoutDetails.LayoutType == "LytTxb")
                                                {
                                                    textblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), fn.HtmlText);
                                                    cntr = cntr + 1;
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = string.Empty;
                                                }
                                                else
                                                {
                                                    NoteTextBlock block = new NoteTextBlock();
                                                    // Columns are filled left to right, so column 2
                                                    // already holds its value when the text block sits
                                                    // further right; if column 2 is still unset, the
                                                    // note number is empty.
                                                    block.noteNum = Convert.ToString(drFsLayoutRow[2]);
                                                    block.textBlock = fn.HtmlText;
                                                    BlockList.Add(block);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        drFsLayoutRow[ExtensionMethods.Chr(counter)] = cellValue;
                                    }

                                    // Comment footnotes go to BlockList1 with the row's note
                                    // number, or an empty one in text-block layouts, and the cell
                                    // shows the running number in brackets.
                                    CommentData.CommentObject comtObject = CommentData.GetCommentObject(ref rng);
                                    if (comtObject.IsFootnote)
                                    {
                                        fnbLL = new FootNotesBL(true);
                                        fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                        if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                        {
                                            fnbLL = new FootNotesBL(true);
                                            fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                            if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                            {
                                                NoteTextBlock block = new NoteTextBlock();
                                                if (layoutDetails.LayoutType == "LytTxb")
                                                {
                                                    block.noteNum = string.Empty;
                                                }
                                                else
                                                {
                                                    block.noteNum = Convert.ToString(drFsLayoutRow[2]);
                                                }

                                                block.textBlock = fn.HtmlText;
                                                BlockList1.Add(block);

                                                if (cellValue.ToString() == "[Text block added]")
                                                {
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = "[" + hypcount.ToString() + "]";
                                                    drFsLayoutRow.RowError = "FOOTNOTE";
                                                }
                                                else
                                                {
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = cellValue + "[" + hypcount.ToString() + "]";
                                                    drFsLayoutRow.RowError = "FOOTNOTE";
                                                }
                                                hypcount++;
                                            }
                                        }
                                    }
                                }
                                catch
                                { }
                            }
                            // Rows that passed the value check are added even if every one of
                            // their cells was skipped.
                            ABS.Rows.Add(drFsLayoutRow);
                        }

                        // After the second layout (index 1) its table is cleaned up: the title row
                        // is removed, FilterDataTable reshapes the rows, the queued text blocks
                        // are numbered, and a sheet-specific title row is put on top.
                        if (layOutIndex == 1)
                        {
                            // Removing row 0 drops the title row before filtering, so it never
                            // reaches FilterDataTable.
                            ABS.Rows.RemoveAt(0);
                            // The table returned by FilterDataTable replaces ABS, and the matching
                            // below runs on its rows.
                            ABS = FilterDataTable(ABS);
                            foreach (DataRow dataRow in ABS.Rows)
                            {
                                // Text blocks are numbered in the order of the filtered rows whose
                                // column 2 equals their note number, each stored in both
                                // dictionaries under the same key. Example: rows with notes 3 then
                                // 5, and blocks queued as 5 then 3, give note 3 key cntr and note
                                // 5 key cntr+1. If two blocks share a number, both are stored when
                                // the first row with that number is reached; blocks matching no
                                // row are not stored.
                                for (int z = 0; z < BlockList.Count; z++)
                                {
                                    if (BlockList[z].noteNum != string.Empty)
                                    {
                                        if (Convert.ToString(dataRow[2]) == BlockList[z].noteNum)
                                        {
                                            textblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), BlockList[z].textBlock);
                                            notesTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), BlockList[z].textBlock);
                                            cntr = cntr + 1;
                                            BlockList.RemoveAt(z);
                                            // z-- puts the index back, so the block that moved
                                            // into slot z after RemoveAt is checked too.
                                            z--;
                                        }
                                    }
                                }
                            }
                            // Blocks without a note number are stored after all matched ones, in
                            // the order they were found.
                            foreach (NoteTextBlock block in BlockList)
                            {
                                if (block.noteNum == string.Empty)
                                {
                                    textblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), block.textBlock);
                                    notesTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), block.textBlock);
                                    cntr = cntr + 1;
                                }
                            }
                            DataRow headerRow = ABS.NewRow();
                            // The title row's first cell gets a fixed title for each of the two
                            // sheets.
                            if (ws.Name.ToString() == "NoteSigAcctgPolicies")
                            {
                                headerRow[0] = "Note - Summary of significant accounting policies";
                            }
                            else if (ws.Name.ToString() == "NoteFIandRisk")
                            {
                                headerRow[0] = " Note - Financial instruments, financial risks and capital risks management";
                            }
                            else
                            {
                                headerRow[0] = LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(false), CommonData._ToolLanguage);
                            }
                            // The title row is inserted after the matching, so it never takes part
                            // in it.
                            ABS.Rows.InsertAt(headerRow, 0);
                        }
                        // Every layout that got past the filters adds its table here, the second
                        // one after the cleanup above.
                        ds.Tables.Add(ABS);
                    }

                    // Footnotes are sorted by SortNoteTextBlock and written after a label row that
                    // has the full statement label in Indx and no text.
                    if (BlockList1.Count > 0)
                    {
                        BlockList1 = NoteTextBlock.SortNoteTextBlock(BlockList1);

                        DataRow dr2 = tblFootNotes.NewRow();
                        dr2[0] = CommonData.getFullStatmentLabelAsPerPackageName(false);
                        tblFootNotes.Rows.Add(dr2);
                        foreach (NoteTextBlock block in BlockList1)
                        {
                            drForMultiNoteCellNoOneLevel = tblFootNotes.NewRow();
                            drForMultiNoteCellNoOneLevel[0] = block.noteNum;
                            drForMultiNoteCellNoOneLevel[1] = block.textBlock;
                            tblFootNotes.Rows.Add(drForMultiNoteCellNoOneLevel);
                        }
                        ds.Tables.Add(tblFootNotes);
                    }
                    if (tblNotes.Rows.Count > 0) ds.Tables.Add(tblNotes);
                }
                catch (Exception ex)
                {
                    // As in the general path, only the stack trace is shown and the tables built
                    // so far are returned.
                    MessageBox.Show(ex.StackTrace);
                }
            }

            #region Full set of financial statements
            // Full-set path: like the note-sheet path, but rows past the notes abstract are
            // prefixed "[Notes]", text blocks are matched by their row label, and the cleaned
            // second layout is stored in CompletedTextBlocks instead of ds.
            if (ws.Name.ToString() == "FullSetOfFinancialStatements")
            {
                List<NoteTextBlock> BlockList = new List<NoteTextBlock>();
                List<NoteTextBlock> BlockList1 = new List<NoteTextBlock>();
                try
                {
                    // mycount numbers the full-set text block keys, starting at 1.
                    int mycount = 1;
                    Worksheet drs = ws;
                    // counter will be incremented on each row having note url.
                    int hypcount = 1;
                    for (int layOutIndex = 0; layOutIndex < sheetDetails.Layouts.Count; layOutIndex++)
                    {
                        LayoutDetails layoutDetails = sheetDetails.Layouts[layOutIndex];
                        // Rows after this row number belong to the notes part and get a "[Notes]"
                        // prefix on their label below.
                        int noteAbsStart = GetNoteAbstractStart(ws, layoutDetails);
                        // A text-block layout is read only when the first cell of its table
                        // placeholder holds "[Text block added]".
                        if (layoutDetails.LayoutType == "LytTxb")
                        {
                            if (Convert.ToString(ws.Range[layoutDetails.TablePlaceholder.StartCol + layoutDetails.TablePlaceholder.StartRow.ToString()].Value2) != "[Text block added]")
                                continue;
                        }

                        Placeholder periodEndDatePlaceholder = ReturnPlaceHolderForType(layoutDetails, "#STDTENDTDATE#");
                        List<int> lstContributionFirstPHRows = new List<int>();
                        List<Placeholder> leftPlaceHolders = new List<Placeholder>();
                        lstContributionFirstPHRows = GetPrimaryCellListForHRO(layoutDetails, ws);
                        if (lstContributionFirstPHRows.Count == 0) { continue; }

                        if (isExt && isNotCompleted)
                        {
                            lstContributionFirstPHRows = CheckFormulaChildren(layoutDetails, ws, ref lstContributionFirstPHRows);
                            if (lstContributionFirstPHRows.Count > 0) isNotCompleted = false;
                        }
                        UserLabels userLbls = new UserLabels();
                        userLbls.GetLytUserDefPrimLabel(drs, layoutDetails);

                        // First add the column to dataTable according to column spreded in layouts
                        ABS = new DataTable();
                        if (layoutDetails.LayoutType == "LytTxb")
                        {
                            ABS.TableName = "LytTxb";
                        }
                        // Same column range as the note-sheet path, with no gap columns left out.
                        for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < ExtensionMethods.Asc(layoutDetails.EndCol); counter++)
                        {
                            ABS.Columns.Add(ExtensionMethods.Chr(counter), typeof(System.String));
                        }
                        drFsLayoutRow = ABS.NewRow();
                        string reportHeader = TableXml.GetSheeTitleFromExtLink(sheetDetails.ExtendedLink);
                        reportHeader = reportHeader.Substring(reportHeader.IndexOf("]") + 1);
                        drFsLayoutRow[0] = reportHeader;
                        ABS.Rows.Add(drFsLayoutRow);

                        leftPlaceHolders = layoutDetails.LeftPlaceholders();
                        foreach (Placeholder item1 in leftPlaceHolders)
                        {
                            drFsLayoutRow[1] = item1.EndCol;
                        }

                        // Row and cell rules are the same as in the note-sheet path: hidden rows,
                        // the period end date row and rows without a reportable value are skipped.
                        for (int row = layoutDetails.TablePlaceholder.StartRow; row <= layoutDetails.TablePlaceholder.EndRow; row++)
                        {
                            // If row is not visible in excel file then it will not be considered in FS Implementation.
                            if (Convert.ToBoolean(ws.Range["A" + row].EntireRow.Hidden) == true)
                                continue;
                            if (periodEndDatePlaceholder != null && row == periodEndDatePlaceholder.StartRow)
                                continue;

                            drFsLayoutRow = ABS.NewRow();
                            Range rng = null;
                            Placeholder tablePlaceholder = layoutDetails.TablePlaceholder;
                            object cellValue = null;
                            boolInHidden = false;
                            if (row >= tablePlaceholder.StartRow)
                            {
                                boolInHidden = false;
                                for (int col = ExtensionMethods.Asc(tablePlaceholder.StartCol); col <= ExtensionMethods.Asc(tablePlaceholder.EndCol); col++)
                                {
                                    rng = ws.Range[ExtensionMethods.Chr(col) + row];
                                    cellValue = rng.Value2;
                                    if (cellValue != null)
                                    {
                                        // formulas resulting in zero are not reported
                                        if (Convert.ToBoolean(rng.HasFormula) == true && Convert.ToDouble(cellValue) == 0d)
                                            continue;
                                        boolInHidden = true;
                                        break;
                                    }
                                }
                                if (!boolInHidden)
                                    continue;
                            }

                            for (int counter = ExtensionMethods.Asc(layoutDetails.StartCol); counter < ExtensionMethods.Asc(layoutDetails.EndCol); counter++)
                            {
                                try
                                {
                                    if (counter == ExtensionMethods.Asc(layoutDetails.StartCol))
                                    {
                                        rng = ws.Range[ExtensionMethods.Chr(counter) + row];
                                        if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                                            continue;
                                        cellValue = rng.Value2;
                                        if (cellValue == null)
                                            continue;
                                    }
                                    else
                                    {
                                        rng = ws.Range[ExtensionMethods.Chr(counter) + row];
                                        if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                                            continue;
                                        cellValue = rng.Value2;
                                        if (cellValue == null || Convert.ToString(cellValue) == "Company Label")
                                            continue;
                                    }

                                    if (cellValue.ToString() == "[Text block added]")
                                    {
                                        fnbLL = new FootNotesBL(false);
                                        fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                        if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                        {
                                            if (layoutDetails.IsPlaceholderVertical(tablePlaceholder))
                                            {
                                                if (layoutDetails.LayoutType == "LytTxb")
                                                {
                                                    textblockDict.Add("MYTEXTBLOCKNUMBER" + cntr.ToString(), fn.HtmlText);
                                                    cntr = cntr + 1;
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = string.Empty;
                                                }
                                                else
                                                {
                                                    NoteTextBlock block = new NoteTextBlock();
                                                    // noteNum is filled as well, but the full-set
                                                    // matching below compares element.
                                                    block.noteNum = Convert.ToString(drFsLayoutRow[2]);
                                                    // The block remembers its row's label from column 0,
                                                    // with the "[Notes]" prefix its row gets. It is later matched
                                                    // against the filtered rows' column 0.
                                                    block.element = (row > noteAbsStart ? "[Notes]" : string.Empty) + Convert.ToString(drFsLayoutRow[0]);
                                                    block.textBlock = fn.HtmlText;
                                                    BlockList.Add(block);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        drFsLayoutRow[ExtensionMethods.Chr(counter)] = cellValue;
                                    }

                                    CommentData.CommentObject comtObject = CommentData.GetCommentObject(ref rng);
                                    if (comtObject.IsFootnote)
                                    {
                                        fnbLL = new FootNotesBL(true);
                                        fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                        if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                        {
                                            fnbLL = new FootNotesBL(true);
                                            fn = fnbLL.GetFootNote(row, ExtensionMethods.Chr(counter), ref drs);
                                            if (fn != null && fn.HtmlText != string.Empty && fn.HtmlText != null)
                                            {
                                                NoteTextBlock block = new NoteTextBlock();
                                                if (layoutDetails.LayoutType == "LytTxb")
                                                {
                                                    block.noteNum = string.Empty;
                                                }
                                                else
                                                {
                                                    block.noteNum = Convert.ToString(drFsLayoutRow[2]);
                                                }

                                                block.textBlock = fn.HtmlText;
                                                BlockList1.Add(block);

                                                if (cellValue.ToString() == "[Text block added]")
                                                {
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = "[" + hypcount.ToString() + "]";
                                                    drFsLayoutRow.RowError = "FOOTNOTE";
                                                }
                                                else
                                                {
                                                    drFsLayoutRow[ExtensionMethods.Chr(counter)] = cellValue + "[" + hypcount.ToString() + "]";
                                                    drFsLayoutRow.RowError = "FOOTNOTE";
                                                }
                                                hypcount++;
                                            }
                                        }
                                    }
                                }
                                catch
                                { }
                            }

                            if (row > noteAbsStart)
                            {
                                // The prefix is added after the row is filled, so a label
                                // "Revenue" in the notes part becomes "[Notes]Revenue".
                                drFsLayoutRow[0] = "[Notes]" + drFsLayoutRow[0];
                            }
                            ABS.Rows.Add(drFsLayoutRow);
                        }

                        // The second layout ends the method. Its table is filtered, its text
                        // blocks are numbered, it is stored with header rows in
                        // CompletedTextBlocks together with a full copy, and ds is returned.
                        if (layOutIndex == 1)
                        {
                            ABS.Rows.RemoveAt(0);
                            // The table returned by FilterFullSetDataTable replaces ABS; the title
                            // row was removed first, so it is not filtered.
                            ABS = FilterFullSetDataTable(ABS);
                            // dr becomes a title row with the full statement label in the tool
                            // language and "F" in cell 1. dr1a is a BOLDITALIC column header row
                            // reading "Company Label" and "Note".
                            DataRow dr = ABS.NewRow();
                            dr[0] = LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(true), CommonData._ToolLanguage);
                            dr[1] = "F";
                            DataRow dr1a = ABS.NewRow();
                            dr1a[1] = "Company Label";
                            dr1a[2] = "Note";
                            dr1a.RowError = "BOLDITALIC";
                            // The same DataTable object is added, so the header rows inserted and
                            // the column removed below show up in CompletedTextBlocks too.
                            CompletedTextBlocks.Tables.Add(ABS);

                            // Blocks are matched to rows by comparing column 0 with the stored
                            // element, in row order. Each match is stored in fullSetTextblockDict
                            // under "MYTEXTBLOCKNUMBER" plus Chr(mycount), so the first match uses
                            // Chr(1) and the next Chr(2). Blocks matching no row are not stored.
                            foreach (DataRow dataRow in ABS.Rows)
                            {
                                for (int z = 0; z < BlockList.Count; z++)
                                {
                                    if (Convert.ToString(dataRow[0]) == BlockList[z].element)
                                    {
                                        fullSetTextblockDict.Add("MYTEXTBLOCKNUMBER" + ExtensionMethods.Chr(mycount), BlockList[z].textBlock);
                                        mycount++;
                                        BlockList.RemoveAt(z);
                                        z--;
                                    }
                                }
                            }
                            // Inserting dr1a first and then dr at index 0 leaves the title row
                            // first and the column header row second.
                            ABS.Rows.InsertAt(dr1a, 0);
                            ABS.Rows.InsertAt(dr, 0);
                            DataTable dtCopy1 = new DataTable();
                            // dtCopy1 is taken before column 3 is removed, so it keeps all
                            // columns. ABS loses its fourth column, and a failure there, such as a
                            // table with fewer than four columns, is ignored.
                            dtCopy1 = ABS.Copy();
                            try
                            {
                                ABS.Columns.RemoveAt(3);
                            }
                            catch
                            { }

                            // The copy's title cell gets the label for false, so the two stored
                            // versions differ in title and in the fourth column.
                            dtCopy1.Rows[0][0] = CommonData.getFullStatmentLabelAsPerPackageName(false);

                            CompletedTextBlocks.Tables.Add(dtCopy1);
                            // Footnotes for this path go to CompletedTextBlocks, not to ds.
                            if (BlockList1.Count > 0)
                            {
                                BlockList1 = NoteTextBlock.SortNoteTextBlock(BlockList1);

                                DataRow dr2 = tblFootNotes.NewRow();
                                dr2[0] = CommonData.getFullStatmentLabelAsPerPackageName(false);
                                tblFootNotes.Rows.Add(dr2);
                                foreach (NoteTextBlock block in BlockList1)
                                {
                                    drForMultiNoteCellNoOneLevel = tblFootNotes.NewRow();
                                    drForMultiNoteCellNoOneLevel[0] = block.noteNum;
                                    drForMultiNoteCellNoOneLevel[1] = block.textBlock;
                                    tblFootNotes.Rows.Add(drForMultiNoteCellNoOneLevel);
                                }
                                CompletedTextBlocks.Tables.Add(tblFootNotes);
                            }

                            if (tblNotes.Rows.Count > 0) CompletedTextBlocks.Tables.Add(tblNotes);
                            if (ws.Name.ToString() == "FullSetOfFinancialStatements")
                                ds.Namespace = "FullSetOfFinancialStatements";
                            // Returning here skips adding this layout's table to ds and skips the
                            // status marking at the end. ds then holds only the tables of earlier
                            // layouts, with the Namespace "FullSetOfFinancialStatements".
                            return ds;
                        }
                        // Tables of layouts before the second one are added to ds here.
                        ds.Tables.Add(ABS);
                    }

                    // Reached only when the loop ends without reading a second layout, for example
                    // a sheet with one layout or a second layout skipped by the filters above.
                    if (BlockList1.Count > 0)
                    {
                        BlockList1 = NoteTextBlock.SortNoteTextBlock(BlockList1);

                        DataRow dr2 = tblFootNotes.NewRow();
                        dr2[0] = CommonData.getFullStatmentLabelAsPerPackageName(false);
                        tblFootNotes.Rows.Add(dr2);
                        foreach (NoteTextBlock block in BlockList1)
                        {
                            drForMultiNoteCellNoOneLevel = tblFootNotes.NewRow();
                            drForMultiNoteCellNoOneLevel[0] = block.noteNum;
                            drForMultiNoteCellNoOneLevel[1] = block.textBlock;
                            tblFootNotes.Rows.Add(drForMultiNoteCellNoOneLevel);
                        }
                        ds.Tables.Add(tblFootNotes);
                    }
                    if (tblNotes.Rows.Count > 0) ds.Tables.Add(tblNotes);
                }
                catch (Exception ex)
                {
                    // As in the other paths, only the stack trace is shown and the partial DataSet
                    // goes on to the status marking.
                    MessageBox.Show(ex.StackTrace);
                }
            }
            #endregion

            // These two sheets get "FullSetOfFinancialStatements" as their Namespace when nothing
            // has set one; the Notes-link status below can still replace it.
            if (ws.Name.ToString() == "FullSetOfFinancialStatements"
                || ws.Name.ToString() == "NoteSigAcctgPolicies")
            {
                // DataSet.Namespace defaults to an empty string, so this applies unless a path
                // above already set it.
                if (ds.Namespace == string.Empty)
                {
                    ds.Namespace = "FullSetOfFinancialStatements";
                }
            }

            // The status overrides any earlier Namespace. Minimum-tagged sheets get NOTCOMPLETED
            // or COMPLETED, others FULL-NOTCOMPLETED or FULL-COMPLETED, where completed means that
            // some layout had contribution rows.
            if (isExt)
            {
                if (isMinumimTagged)
                {
                    if (isNotCompleted)
                    {
                        ds.Namespace = "NOTCOMPLETED";
                    }
                    else
                    {
                        ds.Namespace = "COMPLETED";
                    }
                }
                else
                {
                    if (isNotCompleted)
                    {
                        ds.Namespace = "FULL-NOTCOMPLETED";
                    }
                    else
                    {
                        ds.Namespace = "FULL-COMPLETED";
                    }
                }
            }

            return ds;
        }

        #endregion

        /// <summary>
        /// True when no column of the row holds text.
        /// </summary>
        private static bool AreAllColumnsEmpty(DataRow row)
        {
            // Convert.ToString turns DBNull and null into an empty string, so unset cells count as
            // empty. A cell holding only spaces counts as text.
            foreach (object item in row.ItemArray)
            {
                if (!string.IsNullOrEmpty(Convert.ToString(item)))
                {
                    return false;
                }
            }
            // A row with no columns at all also counts as empty.
            return true;
        }
    }
}
