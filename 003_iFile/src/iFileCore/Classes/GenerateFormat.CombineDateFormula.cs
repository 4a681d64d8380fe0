/*
 * Builds Excel header formulas that show a period as "dd/MM/yyyy - dd/MM/yyyy" over a table on a
 * worksheet. SetCombineDateFormula first looks up the #STDT# and #ENDT# placeholders in the
 * layout, and changes no cell unless both are found. It then steps through each column of the
 * table (horizontal layout) or each row (vertical layout). For each one it works out the period's
 * dates from the current header caption or from the date cells. It then replaces the header with a
 * formula that points at the date cells, so Excel keeps the caption in step when those cells
 * change.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using TidyNet;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace iFile.iFileCore.Classes
{
    internal partial class GenerateFormat
    {
        /// <summary>
        /// ws is the sheet that gets written to, and currPlc gives the header row (horizontal) or
        /// header column (vertical). When extendedLink is found in CommonData._BALANCESHEETS, the
        /// previous-to-previous year check below is skipped.
        /// </summary>
        private void SetCombineDateFormula(ref Worksheet ws, Placeholder currPlc, LayoutDetails lyt, string extendedLink = "")
        {
            Placeholder stdtPlaceholder = null;
            Placeholder endtPlaceholder = null;
            string sheetName = ws.Name;
            // Only the first placeholder with the id counts, so any later duplicates are ignored.
            foreach (Placeholder plc in lyt.Placeholders)
            {
                if (plc.PlaceholderId == "#STDT#")
                {
                    stdtPlaceholder = plc;
                    break;
                }
            }
            foreach (Placeholder plc in lyt.Placeholders)
            {
                if (plc.PlaceholderId == "#ENDT#")
                {
                    endtPlaceholder = plc;
                    break;
                }
            }
            Range Cell = null;
            string formula = string.Empty;
            if (stdtPlaceholder != null && endtPlaceholder != null)
            {
                if (lyt.IsPlaceholderHorizontal(currPlc))                            //-----------------------HORIZONTAL LAYOUT
                {
                    // Columns are stepped as codes from Asc(StartCol) to Asc(EndCol), and each
                    // code is turned back into a column name with Chr. For example, B to D visits
                    // B, C and D.
                    for (int chrInt = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); chrInt <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); chrInt++)
                    {
                        bool isPoYearUsed = false;
                        bool isPYPOYearUsed = false;
                        DateTime yearStartDate = DateTime.MinValue;
                        DateTime yearEndDate = DateTime.MinValue;
                        // An empty header cell has a null Value2, so ToString fails here.
                        Cell = ws.Range[ExtensionMethods.Chr(chrInt) + currPlc.StartRow];
                        // These two literal captions take their dates from the global previous and
                        // current year settings instead of from the sheet.
                        if (Cell.Value2.ToString() == "Previous Year - Previous Year")
                        {
                            yearStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
                            yearEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
                        }
                        else if (Cell.Value2.ToString() == "Current Year - Current Year")
                        {
                            yearStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
                            yearEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
                        }
                        else
                        {
                            // This reads the displayed Text of the #STDT# and #ENDT# cells in the
                            // same column. Convert.ToDateTime parses it with the current culture
                            // and throws if the text is not a date.
                            string stdts = Convert.ToString(ws.Range[ExtensionMethods.Chr(chrInt) + stdtPlaceholder.StartRow].Text);
                            string endts = Convert.ToString(ws.Range[ExtensionMethods.Chr(chrInt) + endtPlaceholder.StartRow].Text);
                            yearStartDate = Convert.ToDateTime(stdts);
                            yearEndDate = Convert.ToDateTime(endts);

                            // This applies only when the column holds the previous-to-previous
                            // year. It then checks that the previous year spans exactly one year.
                            // For example, an end of 31/03/2023 plus one day is 01/04/2023, and
                            // minus one year that is 01/04/2022, which must equal the previous
                            // start.
                            if (GetPlaceholderValue.GlobalPreviousToPreviousStartDate() == yearStartDate && yearEndDate == GetPlaceholderValue.GlobalPreviousToPreviousEndDate() && !CommonData._BALANCESHEETS.Contains(extendedLink))
                            {
                                DateTime date = GetPlaceholderValue.GlobalPreviousEndDate();
                                date = date.AddDays(1);
                                if (date.AddYears(-1) == GetPlaceholderValue.GlobalPreviousStartDate())
                                {
                                    isPoYearUsed = true;
                                }
                            }
                        }
                        // This tests for a full one-year period. For example, an end of 31/03/2024
                        // minus a year is 31/03/2023, plus a day is 01/04/2023, which equals the
                        // start.
                        if (yearEndDate.AddYears(-1).AddDays(1) == yearStartDate)
                        {
                            isPYPOYearUsed = true;
                        }
                        string startDateCell = ExtensionMethods.Chr(chrInt) + stdtPlaceholder.StartRow;
                        // The end date is taken from the row just below the #STDT# row, not from
                        // the #ENDT# row.
                        string endDateCell = ExtensionMethods.Chr(chrInt) + (stdtPlaceholder.StartRow + 1);
                        if (CommonData._PackageName == "EA")
                        {
                            // MID takes characters 7–10 as the year, 4–5 as the month and 1–2 as
                            // the day. The date cells must therefore hold text shaped like
                            // "01/04/2023". The "EA" package shows only the end date.
                            formula = "=TEXT(DATE(MID(" + endDateCell + ",7,4),MID(" + endDateCell + ",4,2),MID(" + endDateCell + ",1,2)),\"dd/MM/yyyy\")";
                        }
                        else
                        {
                            // For example, B5 "01/04/2023" and B6 "31/03/2024" give "01/04/2023 -
                            // 31/03/2024".
                            formula = "=TEXT(DATE(MID(" + startDateCell + ",7,4),MID(" + startDateCell + ",4,2),MID(" + startDateCell + ",1,2)),\"dd/MM/yyyy\")&\" - \"&TEXT(DATE(MID(" + endDateCell + ",7,4),MID(" + endDateCell + ",4,2),MID(" + endDateCell + ",1,2)),\"dd/MM/yyyy\")";
                        }
                        Cell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        // The General format is set before the formula is written, because a cell
                        // formatted as Text would keep the formula as literal text.
                        Cell.NumberFormat = "General";
                        Cell.Value2 = formula;
                        // Locked takes effect only once the sheet is protected.
                        Cell.Locked = true;
                        Cell.Interior.Color = TopHeaderColor;
                        Cell.Font.ColorIndex = ExcelColor2003.White;
                        // AutoFit runs after the fixed height and recomputes the row height from
                        // the cell contents.
                        Cell.RowHeight = 19.5;
                        Cell.EntireRow.AutoFit();
                    }
                }
                else if (lyt.IsPlaceholderVertical(currPlc))                        //-----------------------VERTICAL LAYOUT
                {
                    // In this layout each table row has its own header cell, in the column of
                    // currPlc, and chrStart is the row number.
                    for (int chrStart = lyt.TablePlaceholder.StartRow; chrStart <= lyt.TablePlaceholder.EndRow; chrStart++)
                    {
                        bool isPoYearUsed = false;
                        bool isPYPOYearUsed = false;
                        DateTime yearStartDate = DateTime.MinValue;
                        DateTime yearEndDate = DateTime.MinValue;
                        Cell = ws.Range[currPlc.StartCol + chrStart];
                        if (Cell.Value2.ToString() == "Previous Year - Previous Year")
                        {
                            yearStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
                            yearEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
                        }
                        else if (Cell.Value2.ToString() == "Current Year - Current Year")
                        {
                            yearStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
                            yearEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
                        }
                        else
                        {
                            // The dates come from the #STDT# and #ENDT# columns on the same row.
                            string stdts = Convert.ToString(ws.Range[stdtPlaceholder.StartCol + chrStart].Text);
                            string endts = Convert.ToString(ws.Range[endtPlaceholder.StartCol + chrStart].Text);
                            yearStartDate = Convert.ToDateTime(stdts);
                            yearEndDate = Convert.ToDateTime(endts);

                            if (GetPlaceholderValue.GlobalPreviousToPreviousStartDate() == yearStartDate && yearEndDate == GetPlaceholderValue.GlobalPreviousToPreviousEndDate() && !CommonData._BALANCESHEETS.Contains(extendedLink))
                            {
                                DateTime date = GetPlaceholderValue.GlobalPreviousEndDate();
                                date = date.AddDays(1);
                                if (date.AddYears(-1) == GetPlaceholderValue.GlobalPreviousStartDate())
                                {
                                    isPoYearUsed = true;
                                }
                            }
                        }
                        if (yearEndDate.AddYears(-1).AddDays(1) == yearStartDate)
                        {
                            isPYPOYearUsed = true;
                        }
                        // In vertical layouts the start date sits in the #STDT# column and
                        // the end date in the next column on the same row.
                        string startDateCell = stdtPlaceholder.StartCol + chrStart;
                        string endDateCell = ExtensionMethods.Chr(ExtensionMethods.Asc(stdtPlaceholder.StartCol) + 1) + chrStart;
                        if (CommonData._PackageName == "EA")
                        {
                            // As in the horizontal case, the "EA" package shows only the end date,
                            // parsed from dd/MM/yyyy text.
                            formula = "=TEXT(DATE(MID(" + endDateCell + ",7,4),MID(" + endDateCell + ",4,2),MID(" + endDateCell + ",1,2)),\"dd/MM/yyyy\")";
                        }
                        else
                        {
                            // This builds the same two-date caption as the horizontal branch,
                            // using cells side by side on one row.
                            formula = "=TEXT(DATE(MID(" + startDateCell + ",7,4),MID(" + startDateCell + ",4,2),MID(" + startDateCell + ",1,2)),\"dd/MM/yyyy\")&\" - \"&TEXT(DATE(MID(" + endDateCell + ",7,4),MID(" + endDateCell + ",4,2),MID(" + endDateCell + ",1,2)),\"dd/MM/yyyy\")";
                        }
                        Cell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        Cell.NumberFormat = "General";
                        // Writing the formula replaces the caption that was read above, so the
                        // "Previous Year" and "Current Year" checks match only on the first run
                        // over a sheet.
                        Cell.Value2 = formula;
                        Cell.Locked = true;
                        Cell.Interior.Color = TopHeaderColor;
                        Cell.Font.ColorIndex = ExcelColor2003.White;
                        Cell.RowHeight = 19.5;
                        Cell.EntireRow.AutoFit();
                    }
                }
            }
        }
    }
}
