/*
 * Builds the HTML body of an action report from a list of DataSets by appending to the shared
 * FinStatements builder, which is also returned. Each non-empty DataTable holds its sheet name and
 * an action name in row 0. Each table is rendered according to its TableName and to the RowError
 * tag on each row. LytTxb tables and heading rows become text-block markers. FootNotes and Notes
 * tables are collected into HtmlFootNotes and TextualNotes, which are flushed after each dataset,
 * and every other table becomes an HTML table whose cell openings come from
 * HtmlTags.ReturnTDdetails. Along the way sheetList is filled with section names and category
 * labels, in English or Malay according to CommonData._ToolLanguage, while the flags isCompElare,
 * blnForm9_10, blnIsFinancialStatsSeg and blnForm9_10Second carry layout state from one table to
 * the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.Classes;
using static iFile.iFileCustom.Classes.Constant;
using static iFile.iFileCore.Classes.FilingInfoConstant;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {

        /// <summary>
        /// Builds the report body as one HTML string. Placeholder tokens such as
        /// INSERTPAGEBREAKHERE, INSERTPAGENUMBER, MYTEXTBLOCKNUMBER, ADDLANDSCAPESECTION and
        /// INSERTSIMPLESECTION are written into the markup alongside the tags. If any exception is
        /// thrown, the rest of the work is skipped, its stack trace is shown, as the statements'
        /// own errors are, and the partly built text is returned without the body wrapper.
        /// </summary>
        public StringBuilder FinalReport(List<DataSet> datasets)
        {
            try
            {
                // The report is built the same way when no progress window is active; the null
                // checks at the end of each dataset skip only the progress updates.
                ProgressForm progressForm = ProgressForm.ActiveInstance();
                // The caller's list gains CompletedTextBlocks as its last entry, so that dataset
                // is rendered after all the others and is counted in datasets.Count for the
                // progress step; calling twice with the same list adds it twice.
                datasets.Add(CompletedTextBlocks);
                // Set by the first dataset whose Namespace is FullSetOfFinancialStatements, so the
                // cover heading for financial statements is written once per call even when
                // several datasets carry that namespace.
                bool isCompElare = false;
                // Once a SECTION F table qualifies, this stays true for the rest of the call, so
                // it also affects the FORMULA cells of every later table in every later dataset.
                bool blnForm9_10 = false;
                // Both fields are replaced on each call, so section names and markup from an
                // earlier report do not carry over; the returned builder is this same object.
                sheetList = new List<string>();
                FinStatements = new StringBuilder();
                // One running counter across all datasets and tables, so markers are numbered in
                // document order; for example, a LytTxb table, then a TEXTBLOCK row, then another
                // LytTxb table produce markers 1, 2 and 3.
                int textBlockCount = 1;
                // Advances only when a heading row falls back to the character form of the marker,
                // so the character sequence has its own count, separate from textBlockCount.
                int textBlockCountCharacter = 1;

                // An AGM copy writes only text-block markers and no headings or tables. Because
                // intSheetCount is never advanced in this branch, every non-empty table gets its
                // own marker.
                if (!ReviewCopy)
                {
                    foreach (var dataSet in datasets)
                    {
                        // Reset for each dataset; the matching counter in the other branch uses
                        // the value 1 to mean that no section header has been written yet.
                        int intSheetCount = 1;
                        foreach (DataTable datatable in dataSet.Tables)
                        {
                            if (datatable.Rows.Count == 0)
                                continue;

                            if (intSheetCount == 1)
                            {
                                FinStatements.Append("MYTEXTBLOCKNUMBER" + textBlockCount.ToString());
                                textBlockCount += 1;
                            }
                        }
                    }
                }
                else
                {
                    foreach (var dataSet in datasets)
                    {
                        // These layout flags are scoped to a single dataset, so a landscape or
                        // simple section request does not leak into the next dataset.
                        bool blnIsFinancialStatsSeg = false;
                        bool blnForm9_10Second = false;

                        if (!(isCompElare))
                        {
                            // The cover heading is added to sheetList before any sheet of this
                            // dataset, so it comes ahead of that dataset's section names.
                            if (dataSet.Namespace == "FullSetOfFinancialStatements")
                            {
                                isCompElare = true;
                                sheetList.Add("Financial Statements");
                                // The run of line breaks pushes the centered title down its page
                                // before the first sheet's page break marker.
                                FinStatements.Append("<br/><br/><br/><br/><br/><br/><br/><br/><br/><br/><br/><br/><br/><br/>"
                                    + "<div style='text-align: center;'><span style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS</b></span></div><br/>");
                            }
                        }

                        // Stays at 1 until this dataset's first header is written; LytTxb tables
                        // and rendered tables advance it, but a FootNotes table in the general
                        // branch does not, so the table after one can still get a header.
                        int intSheetCount = 1;
                        foreach (DataTable datatable in dataSet.Tables)
                        {
                            // Tables with no rows add nothing, not even a header, and do not
                            // advance intSheetCount.
                            if (datatable.Rows.Count == 0)
                                continue;

                            // A table with only its header row is treated as empty, and its sheet
                            // name is taken back out of sheetList; FootNotes tables are exempt
                            // because their rows are handled separately.
                            if (datatable.Rows.Count == 1 && datatable.TableName != "FootNotes")
                            {
                                sheetList.Remove(datatable.Rows[0][0].ToString());
                                continue;
                            }

                            // Row 0 column 0 is the sheet name; every header and category decision
                            // below compares against it, mostly with the leading space that the
                            // literals expect.
                            String strSheet = datatable.Rows[0][0].ToString();
                            // Landscape and simple-section tracking applies to the AR package
                            // only; for other packages neither flag is ever set, so neither marker
                            // is written.
                            if (CommonData._PackageName == "AR")
                            {
                                // A landscape sheet asks for ADDLANDSCAPESECTION at its header;
                                // any other sheet asks for INSERTSIMPLESECTION, and that request
                                // can be set again by later non-landscape tables after it has been
                                // consumed.
                                if (isLandscape(strSheet))
                                {
                                    if (!(blnIsFinancialStatsSeg))
                                    {
                                        blnIsFinancialStatsSeg = true;
                                    }
                                }
                                else if (!(blnForm9_10Second))
                                {
                                    blnForm9_10Second = true;
                                }
                            }
                            // Row 0 column 1 is the action name; cell styling compares each column
                            // name against it, and the table renderer reads the same cell again as
                            // footnoteValue.
                            string strActionName = datatable.Rows[0][1].ToString();

                            // The full-statement sheet, whose label is looked up per package and
                            // language, and the two named note sheets are rendered as lists of
                            // headings followed by text-block markers rather than as tables.
                            if (strSheet == LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(false), CommonData._ToolLanguage) || strSheet == "Note - Summary of significant accounting policies" || strSheet == " Note - Financial instruments, financial risks and capital risks management")
                            {
                                if (datatable.TableName == "FootNotes")
                                {
                                    // Removing row 0 changes the DataTable inside the caller's
                                    // dataset, so only the footnote rows themselves are numbered
                                    // here.
                                    datatable.Rows.RemoveAt(0);

                                    // A fresh builder for each FootNotes table means only the last
                                    // FootNotes table of a dataset is flushed at the end of that
                                    // dataset.
                                    HtmlFootNotes = new StringBuilder();
                                    int footnoreCount = 1;
                                    HtmlFootNotes.Append("<font size='4'><b><u>Footnotes</u></b></font><br/><br/>");
                                    foreach (DataRow footnote in datatable.Rows)
                                    {
                                        TXTextControl.TextControl txTextControl1 = new TXTextControl.TextControl();
                                        txTextControl1.CreateControl();
                                        // Each footnote's Text column is loaded as HTML into a TX
                                        // Text Control and saved back out as HTML, so the markup
                                        // appended is the control's own rendering rather than the
                                        // stored string.
                                        txTextControl1.Load(footnote["Text"].ToString(), TXTextControl.StringStreamType.HTMLFormat);

                                        string footnoteContent = string.Empty;

                                        txTextControl1.Save(out footnoteContent, TXTextControl.StringStreamType.HTMLFormat, new TXTextControl.SaveSettings());
                                        // Footnotes are numbered from 1 in row order; for example,
                                        // two rows give [1] and [2], each on its own line.
                                        HtmlFootNotes.Append("<font size='3'>[" + footnoreCount + "] " + footnoteContent + "</font><br/>");
                                        txTextControl1 = null;
                                        footnoreCount += 1;
                                    }
                                    // A FootNotes table writes no header and does not advance
                                    // intSheetCount, so the next table in this branch can still
                                    // get the page header.
                                    continue;
                                }
                                // This check runs before the header test, so a pending
                                // simple-section request is written ahead of any table in this
                                // branch, not only the first.
                                if (blnForm9_10Second)
                                {
                                    FinStatements.Append("INSERTSIMPLESECTION");
                                    blnForm9_10Second = false;
                                }

                                //Normal Page Headers
                                if (intSheetCount == 1)
                                {
                                    // The full-statement sheet gets only a page break marker, with
                                    // no visible title and no page number marker.
                                    if (strSheet == LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(false), CommonData._ToolLanguage))
                                    {
                                        FinStatements.Append("INSERTPAGEBREAKHERE");
                                    }
                                    else
                                    {
                                        FinStatements.Append("<p style='font-size:17.95.0pt;font-family:\"Times New Roman\"'><b>");
                                        FinStatements.Append("INSERTPAGEBREAKHERE");
                                        FinStatements.Append(strSheet.ToUpper());
                                        FinStatements.Append("</b></p>");
                                        FinStatements.Append("INSERTPAGENUMBER");
                                    }

                                    // The full-statement label itself is kept out of sheetList;
                                    // only the other two sheet names in this branch are listed.
                                    if (!(strSheet == LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(false), CommonData._ToolLanguage)))
                                    {
                                        sheetList.Add(strSheet);
                                    }

                                    // The text-block category is added once per call, and either
                                    // language variant already present counts, so switching
                                    // language mid-call does not add a second entry.
                                    if (!(sheetList.Contains("Text Block(s)") || sheetList.Contains("Blok Teks")))
                                    {
                                        if (CommonData._ToolLanguage == "ms")
                                        {
                                            sheetList.Add("Blok Teks");
                                        }
                                        else
                                        {
                                            sheetList.Add("Text Block(s)");
                                        }
                                    }

                                    intSheetCount += 1;
                                }
                                //Normal Page Headers - Closed

                                if (datatable.TableName == "LytTxb")
                                {
                                    // Row 1 always exists here because one-row tables were skipped
                                    // earlier; its column 1 holds an optional superscript mark
                                    // written after the heading text.
                                    if (Convert.ToString(datatable.Rows[1][1]) != string.Empty)
                                    {
                                        FinStatements.Append("<sup>" + Convert.ToString(datatable.Rows[1][1]) + "</sup>");
                                    }
                                    FinStatements.Append("</b></p>");

                                    // A LytTxb table in this branch writes exactly one numbered
                                    // marker and advances both counters.
                                    FinStatements.Append("MYTEXTBLOCKNUMBER" + textBlockCount.ToString());
                                    textBlockCount += 1;
                                    intSheetCount += 1;
                                }
                                else
                                {
                                    // footNoteCount counts every row visited, skipped or not; a
                                    // value of 0 marks row 0, the header row, which is skipped.
                                    int footNoteCount = 0;
                                    foreach (DataRow datarow in datatable.Rows)
                                    {
                                        // BOLDITALIC rows are not headings here; they are skipped,
                                        // but they still advance footNoteCount, which shifts the
                                        // page-break rule below.
                                        if (footNoteCount == 0 || datarow.RowError == "BOLDITALIC")
                                        {
                                            footNoteCount += 1;
                                            continue;
                                        }


                                        FinStatements.Append("<p style='font-size:17.0pt;font-family:\"Times New Roman\"'><b>");
                                        // With no BOLDITALIC rows, the rows at index 1, 3, 4 and
                                        // so on start with a page break marker, while the row at
                                        // index 2 stays on the same page as the one before it.
                                        if (footNoteCount != 2)
                                        {
                                            FinStatements.Append("INSERTPAGEBREAKHERE");
                                        }
                                        // The heading is built as an optional number from column 2
                                        // followed by ".  ", then column 1, or column 0 in upper
                                        // case when column 1 is empty; for example, "5", "Revenue"
                                        // gives "5.  Revenue".
                                        if (datarow[2].ToString() != string.Empty)
                                        {
                                            FinStatements.Append(datarow[2].ToString() + ".  ");
                                        }
                                        if (datarow[1].ToString() != string.Empty)
                                        {
                                            FinStatements.Append(datarow[1].ToString());
                                        }
                                        else
                                        {
                                            FinStatements.Append(datarow[0].ToString().ToUpper());
                                        }
                                        // A superscript from column 3 is added only when the table
                                        // has more than three columns, so tables with three
                                        // columns are rendered without it.
                                        if (datatable.Columns.Count > 3)
                                        {
                                            if (datarow[3].ToString() != string.Empty)
                                            {
                                                FinStatements.Append("<font size='2' ><sup>" + Convert.ToString(datarow[3]) + "</sup></font>");
                                            }
                                        }


                                        FinStatements.Append("</b></p>");

                                        // Numbered markers are used while textblockDict has at
                                        // least as many entries as the running count; beyond that
                                        // the character form is used. For example, with 2 entries
                                        // the third heading gets the Chr() form of 1, while
                                        // textBlockCount still advances to 4.
                                        if (textblockDict.Count >= textBlockCount)
                                        {
                                            FinStatements.Append("MYTEXTBLOCKNUMBER" + textBlockCount.ToString());
                                        }
                                        else
                                        {
                                            FinStatements.Append("MYTEXTBLOCKNUMBER" + textBlockCountCharacter.Chr());

                                            textBlockCountCharacter += 1;
                                        }
                                        textBlockCount += 1;
                                        footNoteCount += 1;
                                    }
                                    // The full table counts as one rendered table, however many
                                    // headings it wrote.
                                    intSheetCount += 1;
                                }
                            }
                            else
                            {
                                if (datatable.TableName == "Notes")
                                {
                                    // TextualNotes is replaced for each Notes table, so only the
                                    // last one in a dataset is flushed; the same table is still
                                    // rendered as an HTML table below.
                                    TextualNotes = new StringBuilder();
                                    foreach (DataRow textualRow in datatable.Rows)
                                    {
                                        TXTextControl.TextControl txTextControl1 = new TXTextControl.TextControl();
                                        txTextControl1.CreateControl();

                                        // Column 0 is appended as stored and column 1 as the plain
                                        // Text of the loaded HTML, with nothing between them or
                                        // between rows.
                                        TextualNotes.Append(textualRow[0].ToString());

                                        txTextControl1.Load(textualRow[1].ToString(), TXTextControl.StringStreamType.HTMLFormat);
                                        TextualNotes.Append(txTextControl1.Text);
                                    }
                                }
                                // Only the first rendered table of a dataset gets a section
                                // header; later tables follow under it.
                                if (intSheetCount == 1)
                                {
                                    string sheetName = datatable.Rows[0][0].ToString();

                                    // In this branch every section header starts with a page break
                                    // marker, including the header for filing information.
                                    FinStatements.Append("INSERTPAGEBREAKHERE");

                                    // Filing-information sheets add the General category once;
                                    // either language variant already present counts.
                                    if (sheetName == " Filing Information" || sheetName == " Maklumat Pemfailan")
                                    {
                                        if (!(sheetList.Contains("General") || sheetList.Contains("Am")))
                                        {
                                            if (CommonData._ToolLanguage == "ms")
                                            {
                                                sheetList.Add("Am");
                                            }
                                            else
                                            {
                                                sheetList.Add("General");
                                            }
                                        }
                                    }

                                    // The span opened here is closed after the sheet name, so a
                                    // landscape or simple-section marker written below falls
                                    // inside the bold span.
                                    FinStatements.Append("<span style='font-size:17.95pt;font-family:\"Times New Roman\"'><b>");
                                    // Sheet names are grouped into categories by prefix, including
                                    // the leading space; each category label is added to sheetList
                                    // at most once, in the tool's language.
                                    if (sheetName.StartsWith(" Disclosure -") || sheetName.StartsWith(" Pendedahan -"))
                                    {
                                        if (!(sheetList.Contains("Disclosure") || sheetList.Contains("Pendedahan")))
                                        {
                                            if (CommonData._ToolLanguage == "ms")
                                            {
                                                sheetList.Add("Pendedahan");
                                            }
                                            else
                                            {
                                                sheetList.Add("Disclosure");
                                            }
                                        }
                                    }
                                    else if (sheetName.StartsWith(" Notes -") || sheetName.StartsWith(" Nota -"))
                                    {
                                        if (!(sheetList.Contains("Notes") || sheetList.Contains("Nota-nota")))
                                        {
                                            if (CommonData._ToolLanguage == "ms")
                                            {
                                                sheetList.Add("Nota-nota");
                                            }
                                            else
                                            {
                                                sheetList.Add("Notes");
                                            }
                                        }
                                    }
                                    else if (sheetName.StartsWith(" Statement ") || sheetName.StartsWith(" Analysis ") || sheetName.StartsWith(" Sub-") || sheetName.StartsWith(" Analisis ") || sheetName.StartsWith(" Penyata "))
                                    {
                                        // The Statement category covers sheets starting with
                                        // Statement, Analysis or Sub- and their Malay equivalents;
                                        // a sheet matching none of the prefixes adds no category.
                                        if (!(sheetList.Contains("Statement") || sheetList.Contains("Penyata-penyata")))
                                        {
                                            if (CommonData._ToolLanguage == "ms")
                                            {
                                                sheetList.Add("Penyata-penyata");
                                            }
                                            else
                                            {
                                                sheetList.Add("Statement");
                                            }
                                        }
                                    }
                                    // A landscape request from this dataset is written once at its
                                    // header and then cleared.
                                    if ((blnIsFinancialStatsSeg))
                                    {
                                        FinStatements.Append("ADDLANDSCAPESECTION");
                                        blnIsFinancialStatsSeg = false;
                                    }
                                    // A simple-section request is held back at the
                                    // filing-information header and is written at the next header
                                    // instead.
                                    if ((sheetName != " Filing Information" && sheetName != " Maklumat Pemfailan") && blnForm9_10Second)
                                    {
                                        FinStatements.Append("INSERTSIMPLESECTION");
                                        blnForm9_10Second = false;
                                    }

                                    // A sheet carrying the full-statement label, in the variant
                                    // looked up with true, keeps its header and its sheetList
                                    // entry but shows no visible name.
                                    if (sheetName != LngLbl.Get(CommonData.getFullStatmentLabelAsPerPackageName(true), CommonData._ToolLanguage))
                                    {
                                        FinStatements.Append(sheetName.ToUpper());
                                    }

                                    // Sheets of the COMPLETEDTEXTBLOCKS dataset are neither listed
                                    // in sheetList nor given a page number marker.
                                    if (dataSet.Namespace != "COMPLETEDTEXTBLOCKS")
                                    {
                                        sheetList.Add(sheetName);
                                    }

                                    FinStatements.Append("</b></span><br/>");
                                    if (dataSet.Namespace != "COMPLETEDTEXTBLOCKS")
                                    {
                                        FinStatements.Append("INSERTPAGENUMBER");
                                    }
                                }

                                if (datatable.TableName == "LytTxb")
                                {
                                    FinStatements.Append("<p style='font-size:14.0pt;font-family:\"Times New Roman\"'><b>");
                                    // The description comes from row 1 column 0 with every
                                    // asterisk removed; for example, "Revenue*" becomes "Revenue".
                                    string description = Convert.ToString(datatable.Rows[1][0]);
                                    description = description.Replace("*", string.Empty);

                                    FinStatements.Append(description);

                                    if (Convert.ToString(datatable.Rows[1][1]) != string.Empty)
                                    {
                                        FinStatements.Append("<sup>" + Convert.ToString(datatable.Rows[1][1]) + "</sup>");
                                    }

                                    FinStatements.Append("</b></p>");

                                    FinStatements.Append("MYTEXTBLOCKNUMBER" + textBlockCount.ToString());
                                    textBlockCount += 1;
                                    intSheetCount += 1;
                                }
                                else if (datatable.TableName == "FootNotes")
                                {
                                    // Unlike the full-statement branch, no row is removed first
                                    // and intSheetCount is left unchanged; every row must have a
                                    // Text column.
                                    HtmlFootNotes = new StringBuilder();
                                    int footnoreCount = 1;
                                    HtmlFootNotes.Append("<font size='4'><b><u>Footnotes</u></b></font><br/><br/>");
                                    foreach (DataRow footnote in datatable.Rows)
                                    {
                                        TXTextControl.TextControl txTextControl1 = new TXTextControl.TextControl();
                                        txTextControl1.CreateControl();
                                        txTextControl1.Load(footnote["Text"].ToString(), TXTextControl.StringStreamType.HTMLFormat);

                                        string footnoteContent = string.Empty;

                                        txTextControl1.Save(out footnoteContent, TXTextControl.StringStreamType.HTMLFormat, new TXTextControl.SaveSettings());
                                        HtmlFootNotes.Append("<font size='3'>[" + footnoreCount + "] " + footnoteContent + "</font><br/>");
                                        txTextControl1 = null;
                                        footnoreCount += 1;
                                    }
                                }
                                else
                                {
                                    // Every other table becomes one borderless full-width table,
                                    // closed and reopened around each TEXTBLOCK row.
                                    FinStatements.Append("<table border=\"0\" width=\"100%\" >");

                                    // Only distinguishes row 0, which supplies footnoteValue and
                                    // is not written as a table row.
                                    int countActionResult = 0;
                                    string footnoteValue = string.Empty;

                                    List<string> columns = new List<string>();

                                    // Finds the first row from index 1 whose RowError is empty or
                                    // FOOTNOTE; if there is none the value stays 0 and counts as
                                    // even.
                                    int firstFootNoteIndex = 0;
                                    int firstLoopCounter = 1;
                                    while (firstLoopCounter < datatable.Rows.Count)
                                    {
                                        if (datatable.Rows[firstLoopCounter].RowError == "" || datatable.Rows[firstLoopCounter].RowError == "FOOTNOTE")
                                        {
                                            firstFootNoteIndex = firstLoopCounter;
                                            break;
                                        }
                                        firstLoopCounter += 1;

                                    }

                                    // rowCountEnable counts the rows already written, and each row
                                    // compares it with rowEnable - 1 to set isLastLibe.
                                    int rowEnable = datatable.Rows.Count;
                                    int rowCountEnable = 0;

                                    // Both filing-information values are read again for every
                                    // table rendered here; they matter only when the table is a
                                    // SECTION F sheet.
                                    string fordisclosurenumberofemployees = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei_DisclosureOnNumberOfMembersOfPublicCompany");
                                    string packagename = FilingInformationElementData.GetValue(ReportNameElement);

                                    // A SECTION F sheet in the AR1 package, whose filing answer
                                    // equals this exact string, turns on the correction style for
                                    // FORMULA cells.
                                    if (datatable.Rows[0][0].ToString().StartsWith(" SECTION F") && packagename == "AR1")
                                    {
                                        if (fordisclosurenumberofemployees == "Company with more than five hundred members")
                                        {
                                            blnForm9_10 = true;
                                        }
                                    }


                                    foreach (DataRow datarow in datatable.Rows)
                                    {
                                        bool isLastLibe = false;
                                        if ((rowCountEnable == (rowEnable - 1)))
                                        {
                                            isLastLibe = true;
                                        }
                                        if (countActionResult == 0)
                                        {
                                            countActionResult += 1;
                                            // footnoteValue is row 0 column 1, the same cell as
                                            // strActionName; its Asc() value is the threshold for
                                            // the FORMULA and GRANDTOTAL column styles.
                                            footnoteValue = datarow[1].ToString();
                                            if (footnoteValue != string.Empty)
                                            {
                                                string footnoteCharacter = "D";
                                                // Adds the Chr() of every code from "D".Asc() up to
                                                // footnoteValue.Asc(), inclusive; an empty
                                                // footnoteValue adds nothing.
                                                for (int chCode = footnoteCharacter.Asc(); chCode <= footnoteValue.Asc(); chCode++)
                                                {
                                                    columns.Add(chCode.Chr());
                                                }
                                            }
                                        }
                                        else
                                        {
                                            FinStatements.Append("<tr>");
                                            bool oddEven = true;
                                            bool isEvenRow = false;
                                            // Colouring alternates by row index and is anchored to
                                            // the parity of firstFootNoteIndex, so the first plain
                                            // or FOOTNOTE row is always coloured. For example,
                                            // with that index at 3, rows 3 and 5 are coloured and
                                            // row 4 is not.
                                            if (firstFootNoteIndex % 2 == 0)
                                            {
                                                isEvenRow = true;
                                            }

                                            if (datatable.Rows.IndexOf(datarow) % 2 == 0)
                                            {
                                                oddEven = isEvenRow;
                                            }
                                            else
                                            {
                                                oddEven = !isEvenRow;
                                            }

                                            // Each column of the row, including column 0, gets a
                                            // cell unless a BOLD or TEXTBLOCK row stops the loop
                                            // after its first column.
                                            foreach (DataColumn dcolumn in datatable.Columns)
                                            {
                                                string dataCellValue = datarow[dcolumn].ToString();

                                                // result is true when the column sorts after the
                                                // action name by Asc(); when both names parse as
                                                // integers, the numbers decide instead, so "12"
                                                // against "9" gives true.
                                                bool result = dcolumn.ColumnName.Asc() > strActionName.Asc();

                                                int intoi;
                                                int intov;
                                                if ((int.TryParse(dcolumn.ColumnName, out intoi) && int.TryParse(strActionName, out intov)))
                                                {
                                                    result = intoi > intov;
                                                }

                                                string indentationLevel = "0";

                                                // Leading non-breaking spaces are turned into an
                                                // indentation level for the cell style, and every
                                                // "&nbsp;" in the value is removed, not only the
                                                // leading ones.
                                                if (dataCellValue.StartsWith("&nb"))
                                                {
                                                    indentationLevel = GetIndentationLevel(dataCellValue);
                                                    dataCellValue = dataCellValue.Replace("&nbsp;", string.Empty);
                                                }

                                                if (datarow.RowError == "TEXTBLOCK")
                                                {
                                                    // A TEXTBLOCK row closes the current table, writes a
                                                    // numbered marker and opens a new table, so the text
                                                    // block sits outside any table.
                                                    FinStatements.Append("</table>");

                                                    FinStatements.Append("MYTEXTBLOCKNUMBER" + textBlockCount.ToString());

                                                    FinStatements.Append("<table border=\"0\" width=\"100%\" >");
                                                    textBlockCount += 1;
                                                }
                                                else if (datarow.RowError == "FORMULA")
                                                {
                                                    // Columns whose Asc() value is above footnoteValue's
                                                    // get the top-border formula styles; columns at or
                                                    // below it get the plain formula cell.
                                                    int intRowFootNote = (footnoteValue).Asc();

                                                    int columnCh = dcolumn.ColumnName.Asc();

                                                    if (columnCh > intRowFootNote)
                                                    {
                                                        bool isSSmForm9CorrectionLibe = false;
                                                        // The correction style applies only when blnForm9_10
                                                        // is set, both Asc() values equal these exact
                                                        // numbers and isLastLibe holds; the cell then uses
                                                        // the ordinary left styles.
                                                        if (blnForm9_10 && columnCh == 5 && intRowFootNote == 4)
                                                        {
                                                            isSSmForm9CorrectionLibe = isLastLibe;
                                                        }
                                                        if (isSSmForm9CorrectionLibe)
                                                        {
                                                            if (oddEven)
                                                            {
                                                                FinStatements.Append(HtmlTags.ReturnTDdetails("leftTdColor", indentationLevel, result));
                                                            }
                                                            else
                                                            {
                                                                FinStatements.Append(HtmlTags.ReturnTDdetails("leftTD", indentationLevel, result));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (oddEven)
                                                            {
                                                                FinStatements.Append(HtmlTags.ReturnTDdetails("formulaTopColored", indentationLevel, result));
                                                            }
                                                            else
                                                            {
                                                                FinStatements.Append(HtmlTags.ReturnTDdetails("formulaTopBlank", indentationLevel, result));
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (oddEven)
                                                        {
                                                            FinStatements.Append(HtmlTags.ReturnTDdetails("formulaTdColor", indentationLevel, result));
                                                        }
                                                        else
                                                        {
                                                            FinStatements.Append(HtmlTags.ReturnTDdetails("formulaTD", indentationLevel, result));
                                                        }
                                                    }

                                                }
                                                else if (datarow.RowError == "GRANDTOTAL")
                                                {
                                                    // Grand totals use the same column threshold as
                                                    // formulas, with their own styles for the columns
                                                    // above it.
                                                    int intRowFootNote = (footnoteValue).Asc();

                                                    int columnCh = dcolumn.ColumnName.Asc();

                                                    if (columnCh > intRowFootNote)
                                                    {
                                                        if (oddEven)
                                                        {
                                                            FinStatements.Append(HtmlTags.ReturnTDdetails("grandColored", indentationLevel, result));
                                                        }
                                                        else
                                                        {
                                                            FinStatements.Append(HtmlTags.ReturnTDdetails("grandBlank", indentationLevel, result));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (oddEven)
                                                        {
                                                            FinStatements.Append(HtmlTags.ReturnTDdetails("formulaTdColor", indentationLevel, result));
                                                        }
                                                        else
                                                        {
                                                            FinStatements.Append(HtmlTags.ReturnTDdetails("formulaTD", indentationLevel, result));
                                                        }
                                                    }
                                                }
                                                else if (datarow.RowError == "HEADER")
                                                {
                                                    // In a HEADER row, the cells reading Company Label
                                                    // and Note get an inline bold italic left-aligned
                                                    // style; every other cell gets headerTD.
                                                    if (dataCellValue == "Company Label")
                                                    {
                                                        FinStatements.Append("<td align = \"left\" style=\"padding-right: 10px;font-weight:bold;font-style:italic; padding-left: 5 px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >");
                                                    }
                                                    else if (dataCellValue == "Note")
                                                    {
                                                        FinStatements.Append("<td align = \"left\" style=\"padding-right: 10px;font-weight:bold;font-style:italic; padding-left: 5 px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >");
                                                    }
                                                    else {
                                                        FinStatements.Append(HtmlTags.ReturnTDdetails("headerTD", indentationLevel, result));
                                                    }
                                                }
                                                else if (datarow.RowError == "BLANKROW")
                                                {
                                                    // BLANKROW cells are opened with a red background.
                                                    FinStatements.Append("<td bgcolor=\"#FF0000\">");
                                                }
                                                else if (datarow.RowError == "BOLD")
                                                {
                                                    // A BOLD row writes a single cell spanning two
                                                    // columns and then stops the column loop.
                                                    FinStatements.Append("<td colspan=\"2\" >");

                                                }
                                                else if (datarow.RowError == "ABSTRACTBLANK")
                                                {
                                                    // Abstract rows use fixed styles that do not
                                                    // alternate colour.
                                                    FinStatements.Append(HtmlTags.ReturnTDdetails("blankTd", indentationLevel, result));
                                                }
                                                else if (datarow.RowError == "ABSTRACT")
                                                {
                                                    FinStatements.Append(HtmlTags.ReturnTDdetails("abstractTd", indentationLevel, result));
                                                }
                                                else if (datarow.RowError == "BOLDITALIC")
                                                {
                                                    // BOLDITALIC rows are written as table rows here,
                                                    // unlike in the full-statement branch, and use the
                                                    // same Company Label and Note styling as HEADER
                                                    // rows.
                                                    if (dataCellValue == "Company Label" || dataCellValue== "Note")
                                                    {
                                                        FinStatements.Append("<td align = \"left\" style=\"padding-right: 10px;font-weight:bold;font-style:italic; padding-left: 5 px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >");
                                                    }
                                                    else
                                                    {
                                                        FinStatements.Append(HtmlTags.ReturnTDdetails("leftTD", indentationLevel, result));
                                                    }
                                                }
                                                else
                                                {
                                                    // Plain and FOOTNOTE rows, and any other RowError,
                                                    // take the alternating left-aligned styles.
                                                    if (oddEven)
                                                    {
                                                        FinStatements.Append(HtmlTags.ReturnTDdetails("leftTdColor", indentationLevel, result));
                                                    }
                                                    else
                                                    {
                                                        FinStatements.Append(HtmlTags.ReturnTDdetails("leftTD", indentationLevel, result));
                                                    }
                                                }

                                                if (datarow.RowError == "BOLD")
                                                {
                                                    // A BOLD value ending in [text block] gets a line
                                                    // break above and bold text; either way the break
                                                    // that follows skips the rest of the columns.
                                                    if (dataCellValue.EndsWith("[text block]"))
                                                    {
                                                        string item1 = "<br/><b>" + dataCellValue + "</b>";
                                                        FinStatements.Append(item1);

                                                        FinStatements.Append("</td>");
                                                    }
                                                    else
                                                    {
                                                        FinStatements.Append(dataCellValue);
                                                        FinStatements.Append("</td>");
                                                    }
                                                    break;
                                                }
                                                else if (datarow.RowError == "TEXTBLOCK")
                                                {
                                                    // Only the first column's value is converted and
                                                    // written, and the break skips the closing cell tag,
                                                    // so the row ends with just the closing row tag.
                                                    FinStatements.Append(RTFtoText(dataCellValue));
                                                    break;
                                                }
                                                else
                                                {
                                                    // For FOOTNOTE, FORMULA and GRANDTOTAL rows, a value
                                                    // ending in "]" is written only when it ends in a
                                                    // bracketed number, passed through
                                                    // GetSuperScriptedHTML; for example, "Revenue [3]"
                                                    // is written and "Revenue [a]" adds nothing.
                                                    if (dataCellValue.EndsWith("]"))
                                                    {
                                                        if ((datarow.RowError == "FOOTNOTE" || datarow.RowError == "FORMULA" || datarow.RowError == "GRANDTOTAL"))
                                                        {
                                                            Match match = Regex.Match(dataCellValue, @"(\[\d+\])$");

                                                            if (match.Success)
                                                            {
                                                                string superScripText = GetSuperScriptedHTML(dataCellValue);
                                                                FinStatements.Append(superScripText);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            FinStatements.Append(dataCellValue);
                                                        }
                                                    }
                                                    else if (dataCellValue.ToString().Contains(@"\rtf"))
                                                    {
                                                        FinStatements.Append(RTFtoText(dataCellValue));
                                                    }
                                                    else
                                                    {
                                                        FinStatements.Append(dataCellValue);
                                                    }
                                                }
                                                FinStatements.Append("</td>");

                                            }
                                            FinStatements.Append("</tr>");
                                            // Counts only the rows actually written, which drives
                                            // isLastLibe for the following rows.
                                            rowCountEnable += 1;
                                        }
                                    }
                                    FinStatements.Append("</table>");
                                    FinStatements.Append("<br/>");
                                    // Each rendered table advances intSheetCount, so later tables
                                    // of the same dataset get no section header.
                                    intSheetCount += 1;
                                }
                            }
                        }


                        HtmlFootNotes.Append(string.Empty);
                        if (HtmlFootNotes.Length > 0)
                        {
                            // Each dataset's footnotes and textual notes follow its own content,
                            // footnotes first, separated by a line break.
                            FinStatements.Append(HtmlFootNotes.ToString());
                        }
                        FinStatements.Append("<br/>");
                        if (TextualNotes.Length > 0)
                        {
                            FinStatements.Append(TextualNotes.ToString());
                        }

                        // Cleared so the next dataset does not repeat these notes.
                        HtmlFootNotes = new StringBuilder();
                        TextualNotes = new StringBuilder();
                        if (progressForm != null)
                        {
                            progressForm.SetActionName("Rendering Data...", true);
                        }
                        if (progressForm != null)
                        {

                            // Each dataset adds 3 divided by the dataset count to the current
                            // percentage; for example, with 6 datasets, counting
                            // CompletedTextBlocks, each adds 0.5, for 3 points over the whole
                            // loop.
                            double progUpdate = 3d / datasets.Count;
                            progUpdate = progUpdate + progressForm._bgWorker.GetExactPercentage();
                            progressForm._bgWorker.ReportProgress(progUpdate);

                        }
                    }
                }

                // The body wrapper is added only when every step succeeded, since both calls sit
                // inside the try block.
                FinStatements.Insert(0, "<body style=\"font-family:'Times New Roman';font-size:12.0pt;text-align:left;\">");
                FinStatements.Append("</body>");
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.StackTrace);
            }
            // If the failure comes before FinStatements is replaced, the builder from an earlier
            // call, or null, is returned.
            return FinStatements;
        }
    }
}
