/*
 * Loads custom cell formulas from the "CustomExcelFormula" XML into CommonData.lstCMSExcelFormula,
 * grouped by sheet, then by table layout, then by cell, and writes them into the open workbook
 * CommonData._WORKBOOK. GetCustomExcelFormula fills the shared list and must run before
 * SetCustomExcelFormula, which does nothing while the list is null. For each matching sheet and
 * layout, SetCustomExcelFormula moves every formula by the row and column offset between the
 * configured table start and the layout's current table placeholder. GetFormulaCells supplies the
 * cell references that get moved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// One entry per sheet: the sheet it applies to and the formula tables configured for that
    /// sheet's layouts.
    /// </summary>
    public class CMSExcelFormula
    {
        public string SheetName { get; set; }
        public List<ExcelFormulaTable> lstTableDetls { get; set; }
        /// <summary>
        /// The list is created here so the loader can add tables straight away without a null
        /// check.
        /// </summary>
        public CMSExcelFormula()
        {
            this.lstTableDetls = new List<ExcelFormulaTable>();
        }

        #region Methods

        /// <summary>
        /// Each call replaces the shared list, so entries from an earlier call are dropped. If the
        /// XML is not found the list stays empty rather than null. A missing attribute makes .Value
        /// throw NullReferenceException, and a non-numeric row or column makes Convert.ToInt32
        /// throw FormatException; either way the list is left partly filled.
        /// </summary>
        public static void GetCustomExcelFormula()
        {
            try
            {
                CommonData.lstCMSExcelFormula = new List<CMSExcelFormula>();

                XDocument xDoc = CommonData.GetXml("CustomExcelFormula");

                if (xDoc != null)
                {
                    foreach (XElement row in xDoc.Root.Elements())
                    {
                        CMSExcelFormula objExcelFormula = new CMSExcelFormula();

                        // The sheet is matched to a worksheet later through this ReturnCode
                        // attribute, compared without regard to case.
                        objExcelFormula.SheetName = row.Attribute("ReturnCode").Value;

                        foreach (XElement data in row.Elements())
                        {
                            ExcelFormulaTable objTable = new ExcelFormulaTable();
                            objTable.LayoutID = Convert.ToString(data.Attribute("LayoutID").Value);
                            // These start values are the table origin the configured cell numbers
                            // were written against. SetCustomExcelFormula subtracts them from the
                            // live placeholder's start to find the shift.
                            objTable.TableRowStart = Convert.ToInt32(data.Attribute("TableStartRow").Value);
                            objTable.TableRowEnd = Convert.ToInt32(data.Attribute("TableEndRow").Value);
                            objTable.TableColStart = Convert.ToInt32(data.Attribute("TableStartCol").Value);
                            objTable.TableColEnd = Convert.ToInt32(data.Attribute("TableEndCol").Value);

                            foreach (XElement CellDetls in data.Elements())
                            {
                                ExcelFormulaDetails objCellDetls = new ExcelFormulaDetails();
                                objCellDetls.CellColNo = Convert.ToInt32(CellDetls.Attribute("CellColNo").Value);
                                objCellDetls.CellRowNo = Convert.ToInt32(CellDetls.Attribute("CellRowNo").Value);
                                objCellDetls.CellAddress = Convert.ToString(CellDetls.Attribute("CellAddress").Value);
                                objCellDetls.FormulaString = Convert.ToString(CellDetls.Attribute("Formulastring").Value);

                                objTable.lstFormulaDetls.Add(objCellDetls);
                            }

                            objExcelFormula.lstTableDetls.Add(objTable);
                        }

                        CommonData.lstCMSExcelFormula.Add(objExcelFormula);
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sheets run in workbook order, and within a sheet, layouts run in the order
        /// GetSheetDetails returns them. A sheet is written only if it is active, has layouts, and
        /// has at least one configured table. Layouts with no matching LayoutID, or with no cells,
        /// are skipped.
        /// </summary>
        public static void SetCustomExcelFormula()
        {
            try
            {
                if (CommonData.lstCMSExcelFormula != null)
                {
                    SheetEditorBL objSheetEditor = new SheetEditorBL();

                    foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
                    {
                        // Find returns the first entry whose name matches without regard to case,
                        // so a later duplicate entry for the same sheet is never applied.
                        CMSExcelFormula objCMSFormula = CommonData.lstCMSExcelFormula.Find(p => p.SheetName.ToLower() == ws.Name.ToLower());

                        if (objCMSFormula != null)
                        {
                            SheetDetails objSheetDet = objSheetEditor.GetSheetDetails(ws.Name, true, true);

                            if (objSheetDet != null && objSheetDet.IsActive && objSheetDet.Layouts != null)
                            {
                                if (objCMSFormula.lstTableDetls != null && objCMSFormula.lstTableDetls.Count > 0)
                                {
                                    // The sheet is unlocked before any formula is written and
                                    // locked again only after all its layouts are done. Sheets
                                    // with no configured tables are never unlocked.
                                    Startup.UnlockAllSheets(ws.Name);

                                    for (int index = 0; index < objSheetDet.Layouts.Count; index++)
                                    {
                                        LayoutDetails objLayout = objSheetDet.Layouts[index];
                                        string LayoutID = objLayout.LayoutName;

                                        var objExcelFormulaDetls = objCMSFormula.lstTableDetls.Find(p => p.LayoutID == LayoutID);
                                        if (objExcelFormulaDetls != null && objExcelFormulaDetls.lstFormulaDetls.Count > 0)
                                        {
                                            // Example: the table was configured to start at row 5
                                            // and the placeholder now starts at row 8, so
                                            // rowIndex_diff is 3 and a configured cell on row 10
                                            // is written to row 13. The column shift works the
                                            // same way: if Asc gives 4 for the placeholder's start
                                            // column and TableColStart is 2, every column moves by
                                            // 2.
                                            int rowIndex_diff = objLayout.TablePlaceholder.StartRow - objExcelFormulaDetls.TableRowStart;
                                            int colIndex_diff = ExtensionMethods.Asc(objLayout.TablePlaceholder.StartCol) - objExcelFormulaDetls.TableColStart;

                                            foreach (ExcelFormulaDetails objdetls in objExcelFormulaDetls.lstFormulaDetls)
                                            {
                                                int CellRowNo = objdetls.CellRowNo + rowIndex_diff;
                                                int CellColNo = objdetls.CellColNo + colIndex_diff;

                                                List<string> formulaCells = new List<string>();

                                                // GetFormulaCells reads an uppercased copy of the
                                                // formula. The replacement below is case-sensitive,
                                                // so only references written in upper case in the
                                                // configured formula are rewritten.
                                                GetFormulaCells(objdetls.FormulaString, ref formulaCells);

                                                string formulaString = objdetls.FormulaString;

                                                // Keyed by the original token. If the same reference
                                                // appears twice, the indexer simply overwrites the
                                                // entry instead of throwing.
                                                Dictionary<string, string> shiftedCells = new Dictionary<string, string>();

                                                foreach (string cellAddress in formulaCells)
                                                {
                                                    int row_index = cellAddress.GetRowFromCellAddress() + rowIndex_diff;
                                                    int col_index = ExtensionMethods.Asc(cellAddress.GetColumnFromCellAddress()) + colIndex_diff;
                                                    string SourceCell = ExtensionMethods.Chr(col_index) + row_index;

                                                    // When Asc returns -1 the token is not treated as a
                                                    // column reference and the text is left as
                                                    // configured; otherwise every whole occurrence of
                                                    // the token in the formula is replaced, not just
                                                    // the first.
                                                    if (ExtensionMethods.Asc(cellAddress.GetColumnFromCellAddress()) != -1)
                                                        shiftedCells[cellAddress] = SourceCell;
                                                    else
                                                        shiftedCells[cellAddress] = cellAddress;
                                                }

                                                if (shiftedCells.Count > 0)
                                                {
                                                    // Keys are tried longest first so that, for example,
                                                    // "A10" is matched before "A1". The lookarounds stop
                                                    // "A1" from matching inside "AA1" or "A10". With A1
                                                    // mapped to B4 and A10 to B13, "A1+A10" becomes
                                                    // "B4+B13", and each occurrence is replaced in a
                                                    // single pass.
                                                    string pattern = "(?<![A-Za-z0-9_])(" + string.Join("|", shiftedCells.Keys.OrderByDescending(k => k.Length).Select(k => Regex.Escape(k))) + ")(?![A-Za-z0-9_])";
                                                    formulaString = Regex.Replace(formulaString, pattern, m => shiftedCells[m.Value]);
                                                }

                                                string destinationCell = "=" + formulaString;
                                                var protectedSheet = false;
                                                // The target cell uses the same shift as the
                                                // references, so the formula keeps its position
                                                // relative to the moved table.
                                                var destinationRange = ws.Range[ExtensionMethods.Chr(CellColNo) + CellRowNo];
                                                CalculationSheetHelper.SetFormulaFormatForRange(false, destinationRange, destinationCell, false, out protectedSheet);
                                            }

                                        }
                                    }

                                    Startup.LockAllSheets(ws.Name);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the cell-like tokens of a formula through formulaCells, in the order they
        /// appear; the list may contain duplicates. A range such as "A1:B5" contributes only its
        /// two corner addresses, not the cells between them. Any "Sheet!" prefix is removed, so a
        /// reference to another sheet comes back as a bare address.
        /// </summary>
        private static void GetFormulaCells(string formulaString, ref List<string> formulaCells)
        {
            List<string> tempFormulaCells = new List<string>();

            string formula = formulaString.ToUpper();

            // After this line the formula always starts with "=", so the check below always
            // passes.
            if (!formula.StartsWith("="))
                formula = "=" + formula;

            try
            {
                if (formula.StartsWith("="))
                {
                    // Example: "=SUMIF(A1:A5,">0",B1:B5)" loses everything from SUMIF through the
                    // first comma, then through the next comma, leaving "=B1:B5)". The criteria
                    // range and the condition are dropped, and only the summed range stays. SUMIFS
                    // also matches here because its name contains "SUMIF".
                    while (formula.Contains("SUMIF"))
                    {
                        int index1 = formula.IndexOf("SUMIF");
                        int nextCommaIndex1 = formula.IndexOf(",", index1);

                        if (nextCommaIndex1 > index1)
                        {
                            formula = formula.Remove(index1, nextCommaIndex1 - index1 + 1);
                            formula.Insert(index1, " ");
                        }
                        else
                            break;

                        nextCommaIndex1 = formula.IndexOf(",", index1);

                        if (nextCommaIndex1 > index1)
                        {
                            formula = formula.Remove(index1, nextCommaIndex1 - index1 + 1);
                            formula.Insert(index1, " ");
                        }
                    }

                    // Removes the IFS name and its first argument, through the first comma that
                    // follows.
                    while (formula.Contains("IFS"))
                    {
                        int index1 = formula.IndexOf("IFS");
                        int nextCommaIndex1 = formula.IndexOf(",", index1);

                        if (nextCommaIndex1 > index1)
                        {
                            formula = formula.Remove(index1, nextCommaIndex1 - index1 + 1);
                            formula.Insert(index1, " ");
                        }
                        else
                            break;
                    }

                    // Every "IF" or "IFERROR" name is cut out, including an "IF" that sits
                    // inside a longer name or a sheet name, so its arguments are still collected.
                    // The loop stops as soon as no comma follows.
                    while (formula.Contains("IF"))
                    {
                        int index1 = formula.IndexOf("IF");
                        int nextCommaIndex1 = formula.IndexOf(",", index1);

                        if (nextCommaIndex1 > index1)
                        {
                            formula = formula.Remove(index1, formula.IndexOf("IFERROR", index1) == index1 ? 7 : 2);
                            formula.Insert(index1, " ");
                        }
                        else
                            break;
                    }

                    // Each function name, operator, bracket and comma is passed to
                    // ReplaceExcludingSheetNames before the text is split on spaces below.
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("SUM(", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("AVERAGE", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("ROUND", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("ABS(", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("MIN(", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("MAX(", formula);

                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("+", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("-", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("*", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("/", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("=", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames(">", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("<", formula);

                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames("(", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames(")", formula);
                    formula = ZeroFormulaCalculation.ReplaceExcludingSheetNames(",", formula);

                    // Dollar signs are removed so that an absolute reference such as "$A$1" comes
                    // back as "A1".
                    formula = formula.Replace("$", "");

                    List<string> words = new List<string>();
                    bool isConstant = false;
                    int startOfWord = 0;

                    // A single quote flips isConstant, so spaces inside a quoted sheet name such
                    // as 'My Sheet'!A1 do not split the word. Only a space outside quotes ends a
                    // word, and words that are blank after trimming are dropped.
                    for (int i = 0; i < formula.Length; i++)
                    {
                        if (formula[i] == '\'')
                            isConstant = !isConstant ? true : false;

                        if (formula[i] == ' ' && isConstant) continue;

                        if (formula[i] == ' ')
                        {
                            if (!string.IsNullOrEmpty(formula.Substring(startOfWord, i - startOfWord).Trim()))
                                words.Add(formula.Substring(startOfWord, i - startOfWord));

                            startOfWord = i + 1;
                        }
                    }
                    // Adds the text after the last space, which the loop above never reaches.
                    if (startOfWord < formula.Length)
                        words.Add(formula.Substring(startOfWord, formula.Length - startOfWord));

                    foreach (var word in words)
                    {
                        if (string.IsNullOrEmpty(word))
                            continue;

                        bool flag = false;

                        foreach (var letter in word.ToCharArray().ToList())
                        {
                            if (char.IsLetter(letter))
                            {
                                flag = true;
                                break;
                            }

                        }

                        // Words with no letter, such as the number "100", are skipped. Any word
                        // containing a letter is treated as a reference, including text constants.
                        if (!flag)
                            continue;

                        var SheetName = string.Empty;

                        // Only the parts before and after the first colon are used, so in
                        // "A1:B2:C3" the "C3" part is ignored.
                        if (word.Contains(':'))
                        {
                            var str1 = word.Split(':')[0];
                            var str2 = word.Split(':')[1];

                            if (str1.Contains('!'))
                            {
                                SheetName = str1.Split('!')[0];
                                str1 = str1.Split('!')[1];
                            }
                            if (str2.Contains('!'))
                            {
                                SheetName = str2.Split('!')[0];
                                str2 = str2.Split('!')[1];
                            }

                            formulaCells.Add(str1);
                            formulaCells.Add(str2);
                        }
                        else
                        {
                            var str1 = word;
                            if (str1.Contains('!'))
                            {
                                SheetName = str1.Split('!')[0];
                                str1 = str1.Split('!')[1];
                            }

                            formulaCells.Add(str1);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
