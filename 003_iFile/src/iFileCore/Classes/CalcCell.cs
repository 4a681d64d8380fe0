/*
 * Splits a simple Excel sum formula into the cells it references, each with a signed weight.
 * GetCalculationCells skips a range unless it is a locked formula cell with interior color index
 * 37 that has no IF, range, sheet or absolute reference. It then splits the formula on '+' and '-'
 * and reads each piece's column, row and factor into a CalcCell.
 */
namespace iFile.iFileCore.Classes
{
    using System;
    using Microsoft.Office.Interop.Excel;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// One term of a formula: the column letters and row number of a cell, and the factor applied
    /// to that cell's value.
    /// </summary>
    class CalcCell
    {
        private string column;
        private int row;
        private double multiplier;

        public string Column { get => column; set => column = value; }
        public int Row { get => row; set => row = value; }
        public double Multiplier { get => multiplier; set => multiplier = value; }

        /// <summary>
        /// Returns null for a skipped range; otherwise returns one CalcCell per term, in formula
        /// order.
        /// </summary>
        public static List<CalcCell> GetCalculationCells(Range rng)
        {
            string fx = "";
            // If reading Formula throws, fx stays empty and the next check skips the range.
            try
            {
                fx = rng.Formula.ToString();
            }
            catch { }
            if (fx == null || fx == "")
                return null;
            if (!fx.StartsWith("="))
                return null;
            if (Convert.ToBoolean(rng.Locked) == false)
                return null;
            if ((int)rng.Interior.ColorIndex != 37)
                return null;
            // Ranges, IF calls, sheet references and absolute references cannot be split into
            // single cells here, so such formulas are skipped. The IF check ignores case.
            if (fx.IndexOf("if(", StringComparison.OrdinalIgnoreCase) >= 0 || fx.Contains(":") || fx.Contains("!") || fx.Contains("$"))
                return null;

            // For example, "=A1+B2-C3" splits into "=A1" and "B2-C3", and the second piece splits
            // again into "B2" and "-C3". The '=' stays on the first term.
            string[] calc = fx.Split('+');
            List<string> newCalc = new List<string>();
            foreach (string calcTemp in calc)
            {
                string[] splits = calcTemp.Split('-');
                // An empty first piece means the term began with '-', as in "-A1", so the term is
                // kept whole with its sign.
                if (splits.Length > 1 && splits[0] != "")
                {
                    // For "=-A1" the first piece is just "=", which is dropped, leaving only
                    // "-A1".
                    if (!string.IsNullOrEmpty(splits[0]) && splits[0] != "=")
                        newCalc.Add(splits[0]);
                    for (int spliter = 1; spliter < splits.Length; spliter++)
                    {
                        newCalc.Add("-" + splits[spliter]);
                    }
                }
                else
                {
                    newCalc.Add(calcTemp);
                }
            }

            List<CalcCell> rngValues = new List<CalcCell>();
            foreach (string cell in newCalc)
            {
                string col = cell.GetColumnFromCellAddress();
                int row = cell.GetRowFromCellAddress();
                // Column parts longer than two letters throw, naming the sheet and address of the
                // formula cell.
                if (col.Length > 2)
                    throw new System.Exception("Error >> Processing formula for [" + rng.Worksheet.Name + ":" + rng.Column.Chr() + rng.Row + "] Formula:" + fx);
                // The factor is the number on either side of '*', so "=2*A1" gives 2 and
                // "-A1*0.5" gives -0.5. A leading '-' before a number is read by the conversion.
                double multiplier = 0;
                if (cell.Contains("*"))
                {
                    string[] mltp = cell.Split('*');
                    string factor = mltp[0].Replace("=", string.Empty);
                    if (!double.TryParse(factor, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out multiplier))
                        multiplier = (factor.StartsWith("-") ? -1 : 1) * Convert.ToDouble(mltp[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    // Without '*', the weight is only the sign.
                    if (cell.Contains("-"))
                        multiplier = -1;
                    else
                        multiplier = 1;
                }

                rngValues.Add(new CalcCell() { Column = col, Row = row, Multiplier = multiplier });
            }
            return rngValues;
        }
    }
}
