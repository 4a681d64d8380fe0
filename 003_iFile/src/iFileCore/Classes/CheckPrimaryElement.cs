/*
 * Classifies worksheet cells by their fill styling, formula text or number format. Each
 * IsCurrentCell check reads Interior properties from an Excel Range and compares them with fixed
 * color indexes and patterns, returning false whenever an interop read or cast throws. Most checks
 * come in overloads that take either a Range or a column letter plus a row, resolved through
 * ws.Range. IsPasteAllowedOnRange chains several of these checks with a layout-specific row test
 * to decide whether a paste may land on a cell.
 */
using System;

using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    class CheckPrimaryElement
    {
        /// <summary>
        /// The format constants are compared as exact strings with a cell's NumberFormat. The text
        /// after each semicolon is the Excel section for negative values, shown in red.
        /// </summary>
        const string Monetoryformat = "#,##0_);[Red](#,##0)";
        const string NumberFormat = "#0_);[Red](#0)";
        const string decimal4DigitFormat = "#,##0.0000_);[Red](#,##0.0000)";
        const string decimal2DigitFormat = "#,##0.00_);[Red](#,##0.00)";
        const string decimalCustom4DigitFormat = "#,##0.0000_ ;[Red]-#,##0.0000";
        /// <summary>
        /// The address is built by concatenation, so "C" and 7 give "C7". Only a gray-25% pattern
        /// counts, and a malformed address falls into the catch and yields false.
        /// </summary>
        public static bool IsCurrentCellAbstract(string col, int row, ref Worksheet ws)
        {
            try
            {
                Range rng = ws.Range[col + row];
                if ((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternGray25)
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// A cell counts as a date when its background index equals either GenerateFormat date
        /// color. If the read or the int cast fails, the method returns false.
        /// </summary>
        public static bool IsCurrentCellDate(Range rng)
        {
            try
            {
                if ((int)rng.Interior.ColorIndex == GenerateFormat.DateAltColor || (int)rng.Interior.ColorIndex == GenerateFormat.DateCellBgColor)
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        public static bool IsCurrentCellDate(string col, int row, ref Worksheet ws)
        {
            try
            {
                Range rng = ws.Range[col + row];
                if ((int)rng.Interior.ColorIndex == GenerateFormat.DateAltColor || (int)rng.Interior.ColorIndex == GenerateFormat.DateCellBgColor)
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// Text cells use a light-up diagonal pattern in color 15 on any background except white
        /// (2). Text blocks use a light-horizontal pattern on white instead, so the two checks do
        /// not overlap.
        /// </summary>
        public static bool IsCurrentCellText(Range rng)
        {
            try
            {
                if ((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternLightUp && (int)rng.Interior.PatternColorIndex == 15 && (int)rng.Interior.ColorIndex != 2)
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        public static bool IsCurrentCellText(string col, int row, ref Worksheet ws)
        {
            try
            {
                Range rng = ws.Range[col + row];
                if ((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternLightUp && (int)rng.Interior.PatternColorIndex == 15 && (int)rng.Interior.ColorIndex != 2)
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        public static bool IsCurrentCellTextDropDown(string col, int row, ref Worksheet ws)
        {
            try
            {
                Range rng = ws.Range[col + row];
                // Drop-downs share the light-horizontal pattern with text blocks; a drop-down has
                // background 36, a text block white (2).
                if ((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternLightHorizontal && (int)rng.Interior.PatternColorIndex == 15 && (int)rng.Interior.ColorIndex == 36)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Applies the same test as the column-and-row overload, but to a Range the caller already
        /// holds.
        /// </summary>
        public static bool IsCurrentCellTextDropDown(Range rng)
        {
            try
            {
                if ((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternLightHorizontal && (int)rng.Interior.PatternColorIndex == 15 && (int)rng.Interior.ColorIndex == 36)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Only the background index is checked, so a solid cell with index 15 also satisfies
        /// IsCurrentCellNumber. Which result wins depends on the order in which callers test.
        /// </summary>
        public static bool IsCurrentCellGrayout(string col, int row, ref Worksheet ws)
        {
            try
            {
                Range rng = ws.Range[col + row];
                if ((int)rng.Interior.ColorIndex == 15)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Constant cells report their value as Formula, so "12" fails the "=" test. Formulas in
        /// cells colored as totals are not treated as formulas here.
        /// </summary>
        public static bool IsCurrentCellFormula(string col, int row, ref Worksheet ws)
        {
            try
            {
                var rng = ws.Range[col + row];
                string cellFormula = Convert.ToString(rng.Formula);
                int cellBackgroundColor = (int)rng.Interior.ColorIndex;
                if (!string.IsNullOrEmpty(cellFormula) && cellFormula.StartsWith("=") && cellBackgroundColor != GenerateFormat.TotalCellBgColor && cellBackgroundColor != GenerateFormat.TotalAltColor)
                {
                    return true;
                }
            }
            catch { }
            return false;
        }
        public static bool IsCurrentCellTextBlock(string col, int row, ref Worksheet ws)
        {
            try
            {
                Range rng = ws.Range[col + row];
                if ((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternLightHorizontal && (int)rng.Interior.PatternColorIndex == 15 && (int)rng.Interior.ColorIndex == 2)
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;

        }
        /// <summary>
        /// Any solid fill counts except white (2), which includes the date and total colors.
        /// </summary>
        public static bool IsCurrentCellNumber(string col, int row, ref Worksheet ws)
        {
            try
            {
                Range rng = ws.Range[col + row];
                if ((XlPattern)rng.Interior.Pattern == XlPattern.xlPatternSolid && (int)rng.Interior.ColorIndex != 2)
                {
                    return true;
                }
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// Only the top-left cell of rng is inspected, because Row and Column describe the first
        /// cell. The checks run in order and the first match blocks the paste: abstract, text
        /// block, gray-out, formula, then the shared-holder row. For example, a gray-25% cell at
        /// D10 is refused by the first check.
        /// </summary>
        public static bool IsPasteAllowedOnRange(Range rng, ref Worksheet ws, LayoutDetails lytDet)
        {
            string col = ExtensionMethods.Chr(rng.Column);
            var row = rng.Row;
            if (CheckPrimaryElement.IsCurrentCellAbstract(col, row, ref ws))
            {
                return false;
            }
            else if (CheckPrimaryElement.IsCurrentCellTextBlock(col, row, ref ws))
            {
                return false;
            }
            else if (CheckPrimaryElement.IsCurrentCellGrayout(col, row, ref ws))
            {
                return false;
            }
            else if (CheckPrimaryElement.IsCurrentCellFormula(col, row, ref ws))
            {
                return false;
            }
            else if (CheckPrimaryElement.isRemainingShareHolderBlock(rng, lytDet))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// This returns true only for the layout matched by CommonData.isAr1SectionE_i_Layout1, on
        /// the table placeholder's end row, in any column other than X. On that row, column W gives
        /// true and the paste is refused, while column X gives false.
        /// </summary>
        public static bool isRemainingShareHolderBlock(Range rng, LayoutDetails lytDet)
        {
            if (CommonData.isAr1SectionE_i_Layout1(lytDet) && rng.Row == lytDet.TablePlaceholder.EndRow && ExtensionMethods.Chr(rng.Column) != "X")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// The match is exact, so "0.000%" or "0%" satisfies neither percentage check.
        /// </summary>
        public static bool IsCellPercentage4Digit(Range rng)
        {
            bool isPercentage = Convert.ToString(rng.NumberFormat) == "0.0000%" ? true : false;
            return isPercentage;
        }
        public static bool IsCellPercentage2Digit(Range rng)
        {
            bool isPercentage = Convert.ToString(rng.NumberFormat) == "0.00%" ? true : false;
            return isPercentage;
        }
        public static bool IsCellMonetory(Range rng)
        {
            bool isMonetory = Convert.ToString(rng.NumberFormat) == Monetoryformat ? true : false;
            return isMonetory;
        }
        public static bool IsCellNumber(Range rng)
        {
            bool isNumber = Convert.ToString(rng.NumberFormat) == NumberFormat ? true : false;
            return isNumber;
        }
        /// <summary>
        /// Unlike the other format checks, this one trims the format text before comparing. It
        /// accepts the 2-digit format, the 4-digit format, or the custom 4-digit format that shows
        /// negatives with a minus sign instead of parentheses.
        /// </summary>
        public static bool IsCellDecimal(Range rng)
        {
            string checkexponentformat = Convert.ToString(rng.NumberFormat);
            checkexponentformat = checkexponentformat.Trim();
            bool isDecimal = (checkexponentformat == decimal2DigitFormat || checkexponentformat == decimal4DigitFormat || checkexponentformat == decimalCustom4DigitFormat) ? true : false;
            return isDecimal;
        }
    }
}
