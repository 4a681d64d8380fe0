/*
 * Checks figures in workbook sheets against rules read from CustomValidation.xml in the settings
 * folder. ValidateSheets walks each sheet element and each rule inside it. It hands every
 * LeftOperand and RightOperand to PerformOperation, which reads the listed cells and folds them
 * into one rounded number, a label cell and a list of cell names. Both sides then go to
 * CompareTheValues, which returns an error line when the rule fails. The lines are joined into one
 * string; a non-empty string is shown in an ErrorWindow and makes the check return false, and the
 * sheets are unlocked before reading and locked again after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using iFile.Package;
using iFile.Classes;

namespace iFile.Template_Specific_Data
{
    public class ValidateCustomData
    {
        /// <summary>
        /// Returns true only when no rule in the XML produced a message. Rules are evaluated in
        /// document order, sheet by sheet, and every failure is appended to one text block.
        /// </summary>
        public bool ValidateSheets()
        {
            bool validateSuccess = true;
            iFile.Package.Startup start = new iFile.Package.Startup();
            // Sheets are unlocked before any cell is read and relocked just before returning, so
            // each call leaves them locked.
            start.UnlockAllSheets("");
            string validationResult = "";
            // These two lists are shared by all operands and refilled for each one, so
            // PerformOperation only ever sees the addresses of the operand being processed.
            List<string> columns = new List<string>();
            List<string> rows = new List<string>();
            string cell = "";
            // Each child of the root is a sheet element with "name" and "layout" attributes. Its
            // children are rules with an "operation" attribute, and their children are LeftOperand
            // or RightOperand elements with "opOperation", "cols" and "rows" attributes.
            XDocument XML = XDocument.Load(iFile.Classes.CommonData.FolderSettingsPath + "CustomValidation.xml");
            CustomVaidation sheetValidation;
            foreach (XElement sheet in XML.Root.Elements())
            {
                sheetValidation = new CustomVaidation();
                sheetValidation.SheetName = sheet.Attribute("name").Value;
                // The layout attribute is parsed as an integer and later used as the index into
                // the sheet's Layouts in PerformOperation.
                sheetValidation.LayoutNo = Convert.ToInt32(sheet.Attribute("layout").Value);
                Excel.Worksheet ws = iFile.Classes.CommonData._WORKBOOK.Sheets[sheetValidation.SheetName] as Excel.Worksheet;
                foreach (XElement rule in sheet.Elements())
                {
                    Rules rules = new Rules();
                    rules.Operation = rule.Attribute("operation").Value;
                    // Both sides start at 0 for every rule. If a rule holds several LeftOperand
                    // (or RightOperand) elements, each result is fed back in as the starting
                    // value, so they chain left to right.
                    double LeftOperandValue = 0;
                    double RightOperandValue = 0;
                    string LeftOpCell = "";
                    string RightOpCell = "";
                    List<string> ErrorCellLeft = new List<string>();
                    List<string> ErrorCellRight = new List<string>();
                    foreach (XElement operand in rule.Elements())
                    {
                        if (operand.Name == "LeftOperand")
                        {
                            rules.LeftOperands.OpOperation = operand.Attribute("opOperation").Value;
                            // Lists are written as "::"-separated values, e.g. cols="B::C" gives
                            // ["B","C"]; an empty attribute leaves the operand's list as it was.
                            if (!string.IsNullOrEmpty(operand.Attribute("cols").Value))
                            {
                                rules.LeftOperands.Columns = Regex.Split(operand.Attribute("cols").Value, "::").ToList();
                            }
                            if (!string.IsNullOrEmpty(operand.Attribute("rows").Value))
                            {
                                rules.LeftOperands.Rows = Regex.Split(operand.Attribute("rows").Value, "::").ToList();
                            }
                            // Clearing first keeps addresses from the previous operand out of this
                            // one.
                            columns.Clear();
                            rows.Clear();
                            columns.AddRange(rules.LeftOperands.Columns);
                            rows.AddRange(rules.LeftOperands.Rows);
                            // The current left value goes in as the starting value and the
                            // returned value replaces it, while LeftOpCell and ErrorCellLeft are
                            // filled for the message text.
                            LeftOperandValue = PerformOperation(ErrorCellLeft, rules.LeftOperands.OpOperation, LeftOperandValue, rows, columns, sheetValidation, ref LeftOpCell);
                        }
                        if (operand.Name == "RightOperand")
                        {
                            rules.RightOperands.OpOperation = operand.Attribute("opOperation").Value;
                            if (!string.IsNullOrEmpty(operand.Attribute("cols").Value))
                            {
                                rules.RightOperands.Columns = Regex.Split(operand.Attribute("cols").Value, "::").ToList();
                            }
                            if (!string.IsNullOrEmpty(operand.Attribute("rows").Value))
                            {
                                rules.RightOperands.Rows = Regex.Split(operand.Attribute("rows").Value, "::").ToList();
                            }
                            columns.Clear();
                            rows.Clear();
                            columns.AddRange(rules.RightOperands.Columns);
                            rows.AddRange(rules.RightOperands.Rows);
                            RightOperandValue = PerformOperation(ErrorCellRight, rules.RightOperands.OpOperation, RightOperandValue, rows, columns, sheetValidation, ref RightOpCell);
                        }
                    }
                     // Each rule adds either nothing or one error line; rules with an unknown
                     // operation add nothing.
                     validationResult += CompareTheValues(rules.Operation, LeftOpCell, RightOpCell, LeftOperandValue, RightOperandValue, ws, ErrorCellLeft, ErrorCellRight);
                }
            }
            ErrorWindow errorWindow = new ErrorWindow(validationResult);
            // The window is only shown when at least one rule failed, and that alone decides the
            // return value.
            if (!string.IsNullOrEmpty(validationResult))
            {
                validateSuccess = false;
                errorWindow.Show();
            }
            start.LockAllSheets("");
            return validateSuccess;
        }

        /// <summary>
        /// Folds the cells selected by rows and columns into finalValue using operation ("SUM",
        /// "SUB" or "MUL"), and returns the result rounded to two places. It also sets cell to a
        /// label address and appends cell names to errorCells when both rows and columns are given.
        /// Any other operation string returns finalValue rounded and leaves cell unchanged.
        /// </summary>
        public double PerformOperation(List<string> errorCells, string operation, double finalValue, List<string> rows, List<string> columns, CustomVaidation cust, ref string cell)
        {
            SheetEditorBL sBL = new SheetEditorBL();
            SheetDetails sd = sBL.GetSheetDetails(cust.SheetName, true, true);
            // The table placeholder of this layout supplies the range for whichever axis the
            // operand does not list.
            LayoutDetails ld = sd.Layouts[cust.LayoutNo];
            Excel.Worksheet ws = iFile.Classes.CommonData._WORKBOOK.Sheets[cust.SheetName] as Excel.Worksheet;
            int StartCol = 0;
            int EndCol = 0;
            int StartRow = 0;
            int EndRow = 0;
            double result = 0;
            switch (operation)
            {
                // Three cases. With no columns, the given rows are read across every placeholder
                // column. With no rows, the given columns are read down every placeholder row.
                // With both, every listed column is paired with every listed row.
                case "SUM":
                    result = finalValue;
                    double sum = 0;
                    // Example: rows ["12"] and a placeholder spanning C to F read C12, D12, E12
                    // and F12, and the label cell becomes F12.
                    if (columns.Count() == 0)
                    {
                        StartCol = ld.TablePlaceholder.StartCol.Asc();
                        EndCol = ld.TablePlaceholder.EndCol.Asc();
                        for (int col = StartCol; col <= EndCol; col++)
                        {
                            for (int row = 0; row < rows.Count(); row++)
                            {
                                Excel.Range rng = ws.get_Range(col.Chr() + rows[row]);
                                double value = Convert.ToDouble(rng.Value2);
                                sum += value;
                            }
                        }
                        EndRow = Convert.ToInt32(rows[0]);
                    }
                    // Example: columns ["D"] and placeholder rows 5 to 20 read D5 through D20, and
                    // the label cell becomes D20.
                    if (rows.Count() == 0)
                    {
                        StartRow = ld.TablePlaceholder.StartRow;
                        EndRow = ld.TablePlaceholder.EndRow;
                        for (int row = StartRow; row <= EndRow; row++)
                        {
                            for (int col = 0; col < columns.Count(); col++)
                            {
                                Excel.Range rng = ws.get_Range(columns[col] + row);
                                double value = Convert.ToDouble(rng.Value2);
                                sum += value;
                            }
                        }
                        EndCol = columns[0].Asc();
                    }
                    // Example: columns ["B","C"] and rows ["7","9"] read B7, B9, C7 and C9 in that
                    // order, and the label cell is B7.
                    if (columns.Count() != 0 && rows.Count != 0)
                    {
                        for (int col = 0; col < columns.Count(); col++)
                        {
                            for (int row = 0; row < rows.Count(); row++)
                            {
                                Excel.Range rng = ws.get_Range(columns[col] + rows[row]);
                                double value = Convert.ToDouble(rng.Value2);
                                sum += value;
                                // Only this both-lists case records cell names. The first name has
                                // no sign and later ones are prefixed with "+", so the list joins
                                // into "B7+B9+C7+C9".
                                if (errorCells.Count == 0)
                                {
                                    errorCells.Add(columns[col] + rows[row]);
                                }
                                else
                                   errorCells.Add("+" +columns[col] + rows[row]);
                            }
                        }
                        EndRow = Convert.ToInt32(rows[0]);
                        EndCol = columns[0].Asc();
                    }
                    result = result + sum;
                    finalValue = result;
                    // The label is the first listed column and row, or the placeholder's end
                    // column or end row for the axis that was not listed.
                    cell = EndCol.Chr() + EndRow;
                    break;

                // Every cell is subtracted, the first one included. From a starting value of 0,
                // cells 10 and 4 give -14, which is then added to finalValue.
                case "SUB":
                    result = finalValue;
                    sum = 0;
                    if (columns.Count() == 0)
                    {
                        StartCol = ld.TablePlaceholder.StartCol.Asc();
                        EndCol = ld.TablePlaceholder.EndCol.Asc();
                        for (int col = StartCol; col <= EndCol; col++)
                        {
                            for (int row = 0; row < rows.Count(); row++)
                            {
                                Excel.Range rng = ws.get_Range(col.Chr() + rows[row]);
                                double value = Convert.ToDouble(rng.Value2);
                                sum -= value;
                            }
                        }
                        EndRow = Convert.ToInt32(rows[0]);
                    }
                    if (rows.Count() == 0)
                    {
                        StartRow = ld.TablePlaceholder.StartRow;
                        EndRow = ld.TablePlaceholder.EndRow;
                        for (int row = StartRow; row <= EndRow; row++)
                        {
                            for (int col = 0; col < columns.Count(); col++)
                            {
                                Excel.Range rng = ws.get_Range(columns[col] + row);
                                double value = Convert.ToDouble(rng.Value2);
                                sum -= value;
                            }
                        }
                        EndCol = columns[0].Asc();
                    }
                    if (columns.Count() != 0 && rows.Count != 0)
                    {
                        for (int col = 0; col < columns.Count(); col++)
                        {
                            for (int row = 0; row < rows.Count(); row++)
                            {
                                Excel.Range rng = ws.get_Range(columns[col] + rows[row]);
                                double value = Convert.ToDouble(rng.Value2);
                                sum -= value;
                                if (errorCells.Count == 0)
                                {
                                    errorCells.Add(columns[col] + rows[row]);
                                }
                                else
                                    errorCells.Add("-" + columns[col] + rows[row]);
                            }
                        }
                        EndRow = Convert.ToInt32(rows[0]);
                        EndCol = columns[0].Asc();
                    }
                    result = result + sum;
                    finalValue = result;
                    cell = EndCol.Chr() + EndRow;
                    break;

                case "MUL":
                    result = finalValue;
                    // A starting value of 0 is replaced by 1 so the first MUL operand is its own
                    // product. A running value that really is 0 is treated the same way.
                    if (result == 0)
                    {
                        result = 1;
                    }
                    double factor = 1;
                    if (columns.Count() == 0)
                    {
                        StartCol = ld.TablePlaceholder.StartCol.Asc();
                        EndCol = ld.TablePlaceholder.EndCol.Asc();
                        for (int col = StartCol; col <= EndCol; col++)
                        {
                            for (int row = 0; row < rows.Count(); row++)
                            {
                                Excel.Range rng = ws.get_Range(col.Chr() + rows[row]);
                                double value = Convert.ToDouble(rng.Value2);
                                // An empty cell counts as 0 here and makes the whole product 0.
                                // Example: cells 2, 3 and 4 give a factor of 24.
                                factor = factor * value;
                            }
                        }
                        EndRow = Convert.ToInt32(rows[0]);
                    }
                    if (rows.Count() == 0)
                    {
                        StartRow = ld.TablePlaceholder.StartRow;
                        EndRow = ld.TablePlaceholder.EndRow;
                        for (int row = StartRow; row <= EndRow; row++)
                        {
                            for (int col = 0; col < columns.Count(); col++)
                            {
                                Excel.Range rng = ws.get_Range(columns[col] + row);
                                double value = Convert.ToDouble(rng.Value2);
                                factor = factor * value;
                            }
                        }
                        EndCol = columns[0].Asc();
                    }
                    if (columns.Count() != 0 && rows.Count != 0)
                    {
                        for (int col = 0; col < columns.Count(); col++)
                        {
                            for (int row = 0; row < rows.Count(); row++)
                            {
                                Excel.Range rng = ws.get_Range(columns[col] + rows[row]);
                                double value = Convert.ToDouble(rng.Value2);
                                factor = factor * value;
                                if (errorCells.Count == 0)
                                {
                                    errorCells.Add(columns[col] + rows[row]);
                                }
                                else
                                    errorCells.Add("*" + columns[col] + rows[row]);
                            }
                        }
                        EndRow = Convert.ToInt32(rows[0]);
                        EndCol = columns[0].Asc();
                    }
                    result = result * factor;
                    finalValue = result;
                    cell = EndCol.Chr() + EndRow;
                    break;
            }
            // Math.Round with two digits uses round-half-to-even by default, so 2.345 becomes 2.34
            // and 2.355 becomes 2.36 (subject to binary representation).
            finalValue = Math.Round(finalValue,2);
            return finalValue;
        }

        /// <summary>
        /// Builds the error text for one rule from the two operand values, or returns an empty
        /// string when the rule holds or the operation is not recognised.
        /// </summary>
        public string CompareTheValues(string operation, string LeftOpCell, string RightOpCell, double LeftOperandValue, double RightOperandValue, Microsoft.Office.Interop.Excel.Worksheet ws,List< string >errorCellLeft, List<string> errorCellRight)
        {
            string ValidationResult = "";
            string errLeft;
            string errRight;
            switch (operation)
            {

                case "EqualTo":
                    // Both values were rounded to two places in PerformOperation, so smaller
                    // differences do not count. The exact comparison still catches any remaining
                    // difference.
                    if (LeftOperandValue != RightOperandValue)
                    {
                        errLeft = "";
                        errRight = "";

                        // The lists are only filled when an operand gave both rows and columns.
                        // Otherwise that side of the message shows just the sheet name.
                        foreach (string err in errorCellLeft)
                        {
                            errLeft += err;
                        }
                        foreach (string err in errorCellRight)
                        {
                            errRight += err;
                        }
                        ValidationResult += "Error>> The Value of :[" + ws.Name + ":" + errLeft + " ] should be equal to" + Environment.NewLine + "       the value of:[" + ws.Name + ":" + errRight + "]" + Environment.NewLine;
                    }
                    break;

                case "LessThan":
                    // When either side is 0 the rule is skipped, so blank or zero totals raise no
                    // error. Equal values fail the check.
                    if (LeftOperandValue == 0 || RightOperandValue == 0)
                    {
                    }
                    else if (LeftOperandValue >= RightOperandValue)
                    {
                        ValidationResult += "Error>> The value at :[" + ws.Name + ":" + LeftOpCell + "] should be less than" + Environment.NewLine + "       the value at:[" + ws.Name + ":" + RightOpCell + "]" + Environment.NewLine;
                    }
                    break;
                case "GreaterThan":
                    // Same zero skip as LessThan. Here an equal or smaller left value is reported,
                    // using the label cells rather than the cell lists.
                    if (LeftOperandValue == 0 || RightOperandValue == 0)
                    {
                    }
                    else if (LeftOperandValue <= RightOperandValue)
                    {
                        ValidationResult += "Error>> The value at :[" + ws.Name + ":" + LeftOpCell + "] should be more than" + Environment.NewLine + "       the value at:[" + ws.Name + ":" + RightOpCell + "]" + Environment.NewLine;
                    }
                    break;

            }
            return ValidationResult;
        }

    }
}
