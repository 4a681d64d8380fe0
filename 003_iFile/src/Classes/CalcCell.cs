using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using ZenvaNia.Classes;

namespace iFile.Classes
{
    /// <summary>
    /// One referenced cell from a simple formula, with the sign or factor it is added with.
    /// </summary>
    class CalcCell
    {
        public string Column { get; set; }
        public int Row { get; set; }
        public double Multiplier { get; set; }

        /// <summary>
        /// Function will get the cell on which caluclation needs to be performed.
        /// This will process the formula.
        /// </summary>
        /// <param name="rng"></param>
        /// <returns></returns>
        /// <remarks>
        ///   For example:  If formula is =B24-B25
        ///   Above function will return the range B24, B25 and change it to 24 and 25.
        /// </remarks>
        public static List<CalcCell> GetCalculationCells(Range rng)
        {

            #region Get formula from excel cell

            string strFormula = "";
            try
            {
                strFormula = rng.Formula.ToString();
            }
            catch { }
            if (strFormula == null || strFormula == "")
                return null;
            else if (!strFormula.StartsWith("="))
            {
                return null;
            }
            else
            {
                // Only locked cells with interior colour index 37 are processed; any other formula
                // cell gives null, not an empty list.
                if (Convert.ToBoolean(rng.Locked) && (int)rng.Interior.ColorIndex == 37)
                { }
                else
                {
                    return null;
                }
            }

            #endregion

            // Conditional formulas, ranges, sheet references and absolute references give null.
            // The check for "if(" ignores case, so "IF(" is caught here too.
            if (strFormula.ToLower().Contains("if(") || strFormula.Contains(":") || strFormula.Contains("!") || strFormula.Contains("$"))
                return null;


                string[] Parts;
                // Splitting on '+' and then on '-' gives terms such as "=B24" and "-B25". The '='
                // stays on the first term and is stripped only where a '*' is found.
                Parts = strFormula.Split('+');

                List<string> spart = new List<string>();
                foreach (string Part in Parts)
                {
                    string[] xparts = Part.Split('-');
                    // A part that starts with '-' has an empty first piece and is added unchanged
                    // by the else branch, so a formula like "=-B24" keeps its leading sign.
                    if (xparts.Length > 1 && xparts[0] != "")
                    {
                        if (xparts[0] != "=" && xparts[0] != "")
                            spart.Add(xparts[0]);

                        for (int i = 1; i < xparts.Length; i++)
                        {
                            spart.Add("-" + xparts[i]);
                        }
                    }
                    else
                    {
                        spart.Add(Part);
                    }
                }


                List<CalcCell> objCCells = new List<CalcCell>();

                foreach (string p in spart)
                {
                    string col = p.GetColumnFromCellAddress();
                    int row = p.GetRowFromCellAddress();
                    double multi = 0;

                    // A column of three or more letters is treated as a formula this parser cannot
                    // read. The whole call then fails rather than skipping the cell.
                    if (col.Length > 2)
                    {
                        throw new Exception("Error >> Processing formula for [" + ((_Worksheet)rng.Worksheet).Name + ":" + rng.Column.Chr() + rng.Row + "] Formula:" + strFormula);
                    }

                    if (p.Contains("*"))
                    {
                        string[] str = p.Split('*');
                        // The factor is the number on either side of the first '*'. For "=2*B24"
                        // the factor is 2; for "-B24*0.5" it is -0.5.
                        string factor = str[0].Replace("=", "");
                        if (!double.TryParse(factor, NumberStyles.Float, CultureInfo.InvariantCulture, out multi))
                            multi = (factor.StartsWith("-") ? -1 : 1) * Convert.ToDouble(str[1], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Any '-' in the term makes the factor -1. For "=B24-B25" the result is
                        // B24 with 1 and B25 with -1.
                        if (p.Contains("-"))
                            multi = -1;
                        else
                            multi = 1;
                    }


                    CalcCell ccell = new CalcCell();
                    ccell.Column = col;
                    ccell.Row = row;
                    ccell.Multiplier = multi;

                    objCCells.Add(ccell);
                }
                return objCCells;
        }

    }


}
