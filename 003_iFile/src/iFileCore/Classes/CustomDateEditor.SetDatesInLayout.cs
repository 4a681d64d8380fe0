/*
 * Replaces a custom reporting period on an Excel sheet laid out by a LayoutDetails. It finds the
 * rows of the start-date and combined-period top placeholders, splits the old period at '-', then
 * walks each column of the table placeholder, comparing the shown text of the start-date row and
 * the row beneath it with the old period. Matching columns receive the new dates as text, and when
 * a combined-period row exists its cell is filled from GetCombineDateFormula. Unless editing, the
 * date rows are hidden, comments are added and the layout is marked custom-dated and written back.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        /// <summary>
        /// Matches each column of the table placeholder whose two date rows read exactly as the
        /// period in extstingDates, writes the new dates there, and refreshes the combined period
        /// cell. Returns false when extstingDates has no '-' or when an exception is swallowed.
        /// </summary>
        public bool SetDatesInLayout(string StDate, string EndDate, Microsoft.Office.Interop.Excel.Worksheet currWs, LayoutDetails lytDet, string extstingDates, bool IsFormula, bool IsEdit)
        {
            try
            {
                // The first top placeholder with id #STDT# gives the start-date row; end dates are
                // read from the row directly below it.
                int startRow = 0;
                foreach (var item in lytDet.TopPlaceholders())
                {
                    if (item.PlaceholderId == "#STDT#")
                    {
                        startRow = item.StartRow;
                        break;
                    }
                }

                // Stays 0 when no #STDTENDTDATE# placeholder exists, which later skips writing the
                // combined period.
                int formualRow = 0;
                foreach (var item in lytDet.TopPlaceholders())
                {
                    if (item.PlaceholderId == "#STDTENDTDATE#")
                    {
                        formualRow = item.StartRow;
                        break;
                    }
                }

                // Only the first two pieces are used, so "Q1-Q2" gives "Q1" and "Q2", and any text
                // after a second '-' is ignored.
                string[] arrDate = extstingDates.Split('-');
                if (arrDate.Length < 2)
                {
                    return false;
                }
                string orgStDate = arrDate[0];
                string orgEndDate = arrDate[1];

                // Chr(i) is joined to a row number to build each address, so columns StartCol
                // through EndCol are visited inclusively.
                for (int i = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); i++)
                {
                    Microsoft.Office.Interop.Excel.Range rngStDt = (Microsoft.Office.Interop.Excel.Range)currWs.get_Range(ExtensionMethods.Chr(i) + startRow, Type.Missing);
                    Microsoft.Office.Interop.Excel.Range rngEndDt = (Microsoft.Office.Interop.Excel.Range)currWs.get_Range(ExtensionMethods.Chr(i) + (startRow + 1), Type.Missing);

                    string shName = currWs.Name;

                    if (Convert.ToString(rngStDt.Text) != null && Convert.ToString(rngEndDt.Text) != null)
                    {
                        // Compares the displayed Text, not the stored value, so a match depends on
                        // how the cells are formatted.
                        if (orgStDate == Convert.ToString(rngStDt.Text) && orgEndDate == Convert.ToString(rngEndDt.Text))
                        {
                            // A General format lets Excel evaluate a value starting with '=';
                            // under the text format "@" it would stay literal. The "@" set
                            // afterwards affects only later entries.
                            if (IsFormula)
                            {
                                rngStDt.NumberFormat = "General";
                                rngEndDt.NumberFormat = "General";
                            }
                            rngStDt.Value2 = StDate;
                            rngEndDt.Value2 = EndDate;
                            rngStDt.NumberFormat = "@";
                            rngEndDt.NumberFormat = "@";
                            // Column width, format comments and row hiding apply only when the
                            // dates are first set, not on edit; Hidden is checked before each
                            // write.
                            if (!IsEdit)
                            {
                                rngStDt.EntireColumn.ColumnWidth = 22;
                                CommentData.AddCustomDateFormatComment(ref rngStDt);
                                CommentData.AddCustomDateFormatComment(ref rngEndDt);
                                if (!(bool)rngStDt.EntireRow.Hidden)
                                {
                                    rngStDt.EntireRow.Hidden = true;
                                }
                                if (!(bool)rngEndDt.EntireRow.Hidden)
                                {
                                    rngEndDt.EntireRow.Hidden = true;
                                }
                            }
                            if (formualRow != 0)
                            {
                                // Text is re-read after writing, so the combined period is built
                                // from what the cells now display, including evaluated formula
                                // results.
                                string StDt = Convert.ToString(rngStDt.Text);
                                string EndDt = Convert.ToString(rngEndDt.Text);
                                bool refresh;
                                string calculataedDate = GetCombineDateFormula(StDt, EndDt, rngStDt, currWs.Name, out refresh);
                                if (calculataedDate != null)
                                {
                                    Microsoft.Office.Interop.Excel.Range rngFormula = (Microsoft.Office.Interop.Excel.Range)currWs.get_Range(ExtensionMethods.Chr(i) + formualRow, Type.Missing);
                                    // Uses the same General-before-write step, so a formula
                                    // returned for the combined period is evaluated.
                                    if (calculataedDate.Contains("="))
                                    {
                                        rngFormula.NumberFormat = "General";
                                    }
                                    rngFormula.Value2 = calculataedDate;
                                    rngFormula.NumberFormat = "@";
                                    rngFormula.RowHeight = 19.5;
                                    rngFormula.EntireRow.AutoFit();
                                    rngFormula = null;
                                }
                            }
                        }
                    }
                    // Drops the interop range references on every column, whether or not that
                    // column matched.
                    rngStDt = null;
                    rngEndDt = null;
                }
                // The custom-date flag and the layout information are saved only for a new
                // setting, not on edit.
                if (!IsEdit)
                {
                    lytDet.LayoutCustomDate = true;
                    lytDet.WriteLayoutInformation(ref currWs);
                }
            }
            catch
            {
                // Any interop or parsing exception yields false; columns already rewritten keep
                // their new values.
                return false;
            }
            return true;
        }
    }
}
