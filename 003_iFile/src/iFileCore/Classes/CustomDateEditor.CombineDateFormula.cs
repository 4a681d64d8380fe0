/*
 * Writes a combined date value or formula into the #STDTENDTDATE# row of each related layout on a
 * worksheet, column by column. Each layout's top placeholders supply the rows to use. For every
 * column of its table placeholder, the start date is read from the #STDT# row and the end date
 * from the row directly below it. A first pass over the layouts tests whether those date pairs
 * span exactly one year, using the global previous dates for balance sheets. A second pass hands
 * each non-empty pair to GetCombineDateFormula and writes any non-empty string it returns. Layouts
 * lacking either placeholder are skipped in both passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

using TXTextControl;
using System.Data.OleDb;
using Word = Microsoft.Office.Interop.Word;
using MouseKeyboardActivityMonitor;
using MouseKeyboardActivityMonitor.WinApi;
using Microsoft.Win32;
using System.Net.Mail;
using TreeViewDataGrid;
using FilingInformation;

namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        /// <summary>
        /// -Function to change combine date formula.
        /// </summary>
        /// <param name="lstRelLyt">Related layouts</param>
        /// <param name="currWs">Current worksheet</param>
        public void ChangeCombineDateFormula(List<LayoutDetails> lstRelLyt, Worksheet currWs)
        {
            // Any exception, including a FormatException from Convert.ToDateTime when a cell's
            // displayed text is not a date, is passed on to the caller.
            try
            {
                bool blnPrevPreDate = false;
                bool blnPrevDate = false;
                // Built once from the sheet name; its ExtendedLink decides for every column
                // whether the balance sheet comparison can apply.
                SheetDetails sheetDetails = new SheetDetails(currWs.Name);

                for (int i = 0; i < lstRelLyt.Count; i++)
                {

                    LayoutDetails layout = lstRelLyt[i];

                    // A row of zero means the placeholder was not found, since StartRow is only
                    // copied when the id matches.
                    int stdt_placeholder_row = 0, stdtenddate_placeholder_row = 0;
                    foreach (Placeholder placeholder in layout.TopPlaceholders())
                    {
                        if (placeholder.PlaceholderId == "#STDT#")
                            stdt_placeholder_row = placeholder.StartRow;
                        else if (placeholder.PlaceholderId == "#STDTENDTDATE#")
                            stdtenddate_placeholder_row = placeholder.StartRow;
                    }

                    if (stdtenddate_placeholder_row == 0 || stdt_placeholder_row == 0)
                        continue;

                    for (int col = layout.TablePlaceholder.StartCol.Asc(); col <= layout.TablePlaceholder.EndCol.Asc(); col++)
                    {
                        Range stdt_rng = ((Worksheet)currWs).Range[col.Chr() + stdt_placeholder_row] as Range;
                        // The end date is read from the row right after the start date row, not
                        // from the #STDTENDTDATE# row found above; that row is used only as the
                        // output target in the second pass.
                        Range stdtenddate_rng = ((Worksheet)currWs).Range[col.Chr() + (stdt_placeholder_row + 1)] as Range;

                        // Range.Text is the cell's displayed text, so a blank cell is skipped and
                        // leaves the flag as it was.
                        if (!string.IsNullOrEmpty(Convert.ToString(stdt_rng.Text)) && !string.IsNullOrEmpty(Convert.ToString(stdtenddate_rng.Text)))
                        {
                            string prevStartDate = Convert.ToString(stdt_rng.Text.ToString());
                            string prevEndDate = Convert.ToString(stdtenddate_rng.Text.ToString());

                            DateTime strtPrevDate = Convert.ToDateTime(prevStartDate);
                            DateTime endPrevDate = Convert.ToDateTime(prevEndDate);


                            //To check prev prev date
                            if (GetPlaceholderValue.GlobalPreviousToPreviousStartDate() == strtPrevDate && GetPlaceholderValue.GlobalPreviousToPreviousEndDate() == endPrevDate
                                && CommonData._BALANCESHEETS.Contains(sheetDetails.ExtendedLink))
                            {
                                // For a balance sheet column holding the previous-to-previous
                                // period, the test uses the global previous period instead:
                                // previous end 31 Dec 2022 plus one day is 1 Jan 2023, and minus
                                // one year is 1 Jan 2022, which must equal the previous start.
                                DateTime chkStrtPrevDate = GetPlaceholderValue.GlobalPreviousEndDate();
                                chkStrtPrevDate = chkStrtPrevDate.AddDays(1);
                                if (chkStrtPrevDate.AddYears(-1) == GetPlaceholderValue.GlobalPreviousStartDate())
                                    blnPrevPreDate = true;
                                else
                                {
                                    blnPrevPreDate = false;
                                    // The first mismatch ends the column scan for this layout with
                                    // the flag false, and the outer loop moves on to the next
                                    // layout.
                                    break;
                                }
                            }
                            else
                            {
                                // Otherwise the column's own pair must cover one year: end 31 Mar
                                // 2023 minus one year is 31 Mar 2022, and plus one day is 1 Apr
                                // 2022, which must equal the start.
                                DateTime chkStrtPrevDate = endPrevDate.AddYears(-1);
                                if (chkStrtPrevDate.AddDays(1) == strtPrevDate)
                                    blnPrevPreDate = true;
                                else
                                {
                                    blnPrevPreDate = false;
                                    break;
                                }
                            }
                        }
                        stdt_rng = null;
                        stdtenddate_rng = null;

                    }
                    // The flag can only be true here when at least one column of this layout
                    // passed and none failed, so the scan stops at the first such layout.
                    if (blnPrevPreDate)
                        break;
                }

                // The second pass repeats the placeholder lookup because the rows are not kept
                // from the first pass.
                for (int i = 0; i < lstRelLyt.Count; i++)
                {
                    LayoutDetails layout = lstRelLyt[i];

                    int stdt_placeholder_row = 0, stdtenddate_placeholder_row = 0;
                    foreach (Placeholder placeholder in layout.TopPlaceholders())
                    {
                        if (placeholder.PlaceholderId == "#STDT#")
                            stdt_placeholder_row = placeholder.StartRow;
                        else if (placeholder.PlaceholderId == "#STDTENDTDATE#")
                            stdtenddate_placeholder_row = placeholder.StartRow;
                    }

                    if (stdtenddate_placeholder_row == 0 || stdt_placeholder_row == 0)
                        continue;

                    for (int col = layout.TablePlaceholder.StartCol.Asc(); col <= layout.TablePlaceholder.EndCol.Asc(); col++)
                    {
                        blnPrevDate = false;

                        Range stdt_rng = ((Worksheet)currWs).Range[col.Chr() + stdt_placeholder_row] as Range;
                        Range stdtenddate_rng = ((Worksheet)currWs).Range[col.Chr() + (stdt_placeholder_row + 1)] as Range;

                        String getCell = (String)stdt_rng.Column.Chr() + stdt_rng.Row;
                        String getCellEndDate = (String)stdtenddate_rng.Column.Chr() + (stdtenddate_rng.Row);
                        String strCombDateTemp = string.Empty;

                        if (!string.IsNullOrEmpty(Convert.ToString(stdt_rng.Text)) && !string.IsNullOrEmpty(Convert.ToString(stdtenddate_rng.Text)))
                        {
                            string startDateText = Convert.ToString(stdt_rng.Text.ToString());
                            string endDateText = Convert.ToString(stdtenddate_rng.Text.ToString());
                            DateTime startPrevDate = Convert.ToDateTime(startDateText);
                            DateTime endPrevDate = Convert.ToDateTime(endDateText);


                            //To check prev prev date
                            if (GetPlaceholderValue.GlobalPreviousToPreviousStartDate() == startPrevDate && GetPlaceholderValue.GlobalPreviousToPreviousEndDate() == endPrevDate
                                && CommonData._BALANCESHEETS.Contains(sheetDetails.ExtendedLink))
                            {
                                DateTime chkStrtPrevDate = GetPlaceholderValue.GlobalPreviousEndDate();
                                chkStrtPrevDate = chkStrtPrevDate.AddDays(1);
                                if (chkStrtPrevDate.AddYears(-1) == GetPlaceholderValue.GlobalPreviousStartDate())
                                    blnPrevDate = true;
                            }
                            // GetCombineDateFormula receives the raw texts and the start cell, and
                            // sets blnPrevPreDate through its out parameter, replacing the value
                            // left by the first pass.
                            strCombDateTemp = GetCombineDateFormula(startDateText, endDateText, stdt_rng, currWs.Name, out blnPrevPreDate);
                        }

                        // An empty result, which includes the case where either date cell was
                        // blank, leaves the output cell untouched.
                        if (strCombDateTemp != String.Empty)
                        {
                            Range rng = ((Worksheet)currWs).Range[col.Chr() + stdtenddate_placeholder_row] as Range;

                            // A result containing '=' is treated as a formula; switching the cell
                            // to General lets Excel evaluate it instead of showing it literally
                            // when the cell is formatted as Text.
                            if (strCombDateTemp.Contains("="))
                                rng.NumberFormat = "General";

                            rng.Value2 = strCombDateTemp;
                            // The height is set first, and AutoFit then resizes the whole row to
                            // its contents.
                            rng.RowHeight = 19.5;
                            rng.EntireRow.AutoFit();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
