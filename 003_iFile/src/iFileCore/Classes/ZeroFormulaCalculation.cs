/*
 * Follows Excel formulas back to the input cells they read from, collecting references such as
 * "Sheet!A1" into a list the caller owns, and then tests whether any collected cell holds a value.
 * GetRelatedFormula is the entry point. For fixed sheets, or formulas that name a sheet, it hands
 * off to GetFormulaChildren, which turns function names and operators into spaces, splits what is
 * left into references, and recurses into referenced cells that hold formulas of their own. In
 * other cases it splits the text on '+' and '*' and maps each operand onto a fixed row or column.
 * A cell counts as computed only when it is locked and its Formula text begins with '='
 * (GetFormula, GetFormulaForCell). CheckIfChildCellContains0 reads the collected entries, mapping
 * them the same way. Every sheet lookup goes through CommonData._WORKBOOK, so that must be set
 * before any call.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// A holder for static helpers and two character constants; it has no instance state, so calls
    /// share nothing but the list passed in and CommonData.
    /// </summary>
    internal class ZeroFormulaCalculation
    {
        /// <summary>
        /// Used as the term separator when GetFormulaChildrenOld splits and rejoins operands.
        /// </summary>
        public const char Plus = '+';
        /// <summary>
        /// Used by getfromulacell as the fallback separator when a formula contains no '+'.
        /// </summary>
        public const char Multiplier = '*';

        /// <summary>
        /// Returns the formula text of a locked cell when that text begins with '=', and "" for an
        /// unlocked cell, a typed constant or an empty cell. Callers follow a non-empty result as a
        /// further formula and treat "" as a leaf input. For a multi-cell range with mixed lock
        /// states Excel reports Locked as null, which Convert.ToBoolean turns into false.
        /// </summary>
        public static string GetFormulaForCell(ref Range tmpRng)
        {
            string returnValue = "";
            if (Convert.ToBoolean(tmpRng.Locked))
            {
                // Despite its name, this holds the cell's formula text; for a constant cell
                // Formula is the constant itself, so the '=' test is what separates computed cells
                // from typed values.
                string columnLetter = Convert.ToString(tmpRng.Formula);
                if (columnLetter != null && columnLetter.StartsWith("="))
                {
                    returnValue = columnLetter;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Splits a simple formula into terms and qualifies each with a sheet name. Every '=' is
        /// removed, not only the leading one. The text is split on '+' when it has one and
        /// otherwise on '*', so a formula that mixes the two is split only at its '+' signs. With
        /// sheetname "Data", "='P L'!B4+C5" becomes "'P L'!B4" and "C5", and then "P L!B4" and
        /// "Data!C5" are added.
        /// </summary>
        private static void getfromulacell(string formulaString, string sheetname, ref List<string> formulaCells)
        {
            string fOriginal = formulaString;
            List<string> listCells = new List<string>();
            try
            {
                formulaString = formulaString.Replace("=", string.Empty);
                if (formulaString.Contains("+"))
                {
                    listCells.AddRange(formulaString.Split('+'));
                }
                else
                {
                    listCells.AddRange(formulaString.Split(Multiplier));
                }
                foreach (string s in listCells)
                {
                    string ctmp = s.Replace("'", string.Empty);

                    if (ctmp.Contains('!'))
                    {
                        formulaCells.Add(ctmp);
                    }
                    else
                    {
                        formulaCells.Add(sheetname + "!" + ctmp);
                    }
                }
            }
            catch (Exception ex)
            {
                string internalexception = sheetname + "!~~" + fOriginal;
            }
        }

        /// <summary>
        /// Walks one formula down to its input cells. The formula text is rewritten so that only
        /// cell references remain, separated by spaces. Each reference is resolved to a Range and
        /// then either expanded into a block of a column, or checked cell by cell: a cell without a
        /// formula is added as a leaf, and a cell with one is walked in turn with its own sheet
        /// name. References are appended without checking for duplicates, so a cell read twice is
        /// listed twice. Failures are logged with the text as rewritten so far and then rethrown.
        /// </summary>
        private static void GetFormulaChildren(string formulaString, string sheetName, ref List<string> formulaCells, bool skipHidden)
        {
            // Only this sheet's name is used below, as the sheet for references that carry no
            // sheet prefix, so sheetName must be the name of an existing sheet without quotes.
            Worksheet ws = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
            List<string> separatedStrings = new List<string>();

            // Upper-casing lets the case-sensitive matches below find function names written in
            // any case; sheet prefixes taken from the formula text are upper-cased along with
            // them.
            string evaluatefomula = formulaString.ToUpper();
            try
            {
                // With the prefix added the next test always passes; the '=' itself is later
                // turned into a space like any other operator.
                if (!evaluatefomula.StartsWith("="))
                {
                    evaluatefomula = "=" + evaluatefomula;
                }
                if (evaluatefomula.StartsWith("="))
                {

                    // Cuts a SUMIF call down to its summed range by removing the text from
                    // the function name to the first comma, twice. A SUMIFS call keeps only its
                    // first argument, which is its summed range. For example,
                    // =SUMIF(A1:A5,">0",B1:B5) loses "SUMIF(A1:A5," and then "">0",", leaving
                    // =B1:B5). Only the summed cells are followed as inputs, so the criteria range
                    // and criteria are dropped.
                    while (evaluatefomula.Contains("SUMIF"))
                    {
                        int chk1 = evaluatefomula.IndexOf("SUMIF");
                        if (evaluatefomula.Substring(chk1).StartsWith("SUMIFS("))
                        {
                            int depth = 0, chk3 = -1;
                            // k starts on the bracket right after SUMIFS, so depth becomes 1 on
                            // the first step and falls back to 0 only at the call's own closing
                            // bracket, stepping over brackets nested in the criteria. If no match
                            // is found, chk3 stays -1.
                            for (int k = chk1 + 6; k < evaluatefomula.Length && chk3 < 0; k++)
                            {
                                if (evaluatefomula[k] == '(') depth++;
                                else if (evaluatefomula[k] == ')' && --depth == 0) chk3 = k;
                            }
                            int chkComma = evaluatefomula.IndexOf(",", chk1);
                            if (chkComma > chk1 && chk3 > chkComma)
                            {
                                evaluatefomula = evaluatefomula.Remove(chkComma, chk3 - chkComma);
                            }
                            // The six letters of SUMIFS are removed whether or not the cut above
                            // was made, so each pass removes one occurrence and the loop moves on.
                            // For example, =SUMIFS(B1:B5,A1:A5,">0")+C1 becomes =(B1:B5)+C1.
                            evaluatefomula = evaluatefomula.Remove(chk1, 6);
                            continue;
                        }
                        int chk2 = evaluatefomula.IndexOf(",", chk1);
                        if (chk2 > chk1)
                        {
                            evaluatefomula = evaluatefomula.Remove(chk1, (chk2 - chk1) + 1);
                            evaluatefomula.Insert(chk1, " ");
                        }
                        chk2 = evaluatefomula.IndexOf(",", chk1);
                        if (chk2 > chk1)
                        {
                            evaluatefomula = evaluatefomula.Remove(chk1, (chk2 - chk1) + 1);
                            evaluatefomula.Insert(chk1, " ");
                        }
                    }
                    // This loop and the IF( loop run after the SUMIF loop because SUMIFS contains
                    // IFS and SUMIF( contains IF(; run first, they would cut those calls at the
                    // wrong place. Here the text from IFS through its first comma goes, taking the
                    // function name, bracket and first condition.
                    while (evaluatefomula.Contains("IFS"))
                    {
                        int chk1 = evaluatefomula.IndexOf("IFS");
                        int chk2 = evaluatefomula.IndexOf(",", chk1);
                        if (chk2 > chk1)
                        {
                            evaluatefomula = evaluatefomula.Remove(chk1, (chk2 - chk1) + 1);
                            evaluatefomula.Insert(chk1, " ");
                        }
                    }
                    // The text from IF( through the first comma goes, so the condition is dropped
                    // and both result branches remain as operands: =IF(A1>0,B1,C1) becomes
                    // =B1,C1).
                    while (evaluatefomula.Contains("IF("))
                    {
                        int chk1 = evaluatefomula.IndexOf("IF(");
                        int chk2 = evaluatefomula.IndexOf(",", chk1);
                        if (chk2 > chk1)
                        {
                            evaluatefomula = evaluatefomula.Remove(chk1, (chk2 - chk1) + 1);
                            evaluatefomula.Insert(chk1, " ");
                        }
                    }

                    // Each function name and operator is replaced by a space, so that cell
                    // references are left separated by whitespace. Quoted sheet names are skipped
                    // so a name like 'P-L' keeps its hyphen. SUM, ABS, MIN and MAX are matched
                    // with their opening bracket, so SUMIF/SUMIFS and unquoted sheet names such
                    // as SUMMARY are not touched.
                    evaluatefomula = ReplaceExcludingSheetNames("SUM(", evaluatefomula);
                    // AVERAGE and ROUND are matched without a bracket, and ROUNDDOWN is replaced
                    // before ROUND because replacing ROUND first would leave "DOWN", which
                    // contains letters and would be taken as a reference. Each match becomes one
                    // space, so ROUNDDOWN(A1,0) ends as spaces around A1 and 0.
                    evaluatefomula = ReplaceExcludingSheetNames("AVERAGE", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("ROUNDDOWN", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("ROUND", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("ABS(", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("MIN(", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("MAX(", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("+", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("-", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("*", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("/", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("=", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames(">", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("<", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames("(", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames(")", evaluatefomula);
                    evaluatefomula = ReplaceExcludingSheetNames(",", evaluatefomula);
                    // Dollar signs are removed everywhere, so $A$1 and A1 give the same token and
                    // the same reference in the list.
                    evaluatefomula = evaluatefomula.Replace("$", "");

                    // Splits the rewritten text at spaces that lie outside single quotes, so a
                    // quoted sheet name containing a space stays in one token. Each apostrophe
                    // flips the quote state. For example, "'P L'!B4 C5" gives "'P L'!B4" and "C5";
                    // runs of spaces yield only blank pieces, which are skipped.
                    List<string> tempStrings = new List<string>();
                    bool textNotComma = false;
                    int start = 0;
                    for (int i = 0; i < evaluatefomula.Length; i++)
                    {
                        if (evaluatefomula[i] == '\'' && textNotComma)
                        {
                            textNotComma = false;
                        }
                        else if (evaluatefomula[i] == '\'' && !textNotComma)
                        {
                            textNotComma = true;
                        }

                        if (evaluatefomula[i] == ' ' && !textNotComma)
                        {
                            if (!string.IsNullOrEmpty(evaluatefomula.Substring(start, i - start).Trim()))
                                tempStrings.Add(evaluatefomula.Substring(start, i - start));
                            start = i + 1;
                        }
                    }

                    // The text after the last space has no space to close it, so it is added here.
                    if (start < evaluatefomula.Length)
                        tempStrings.Add(evaluatefomula.Substring(start, evaluatefomula.Length - start));

                    // A token is kept when it contains a letter anywhere, not only at its start.
                    // Pure numbers, such as the 2 left over from ROUND(A1,2), name no cell and are
                    // skipped.
                    foreach (string tmprng in tempStrings)
                    {
                        if (string.IsNullOrEmpty(tmprng))
                        { continue; }
                        bool isStartedFromLetter = false;
                        foreach (char c in tmprng.ToCharArray().ToList())
                        {
                            if (char.IsLetter(c))
                            {
                                isStartedFromLetter = true;
                                break;
                            }
                        }
                        if (!isStartedFromLetter)
                        {
                            continue;
                        }
                        Range tmpRng = null;

                        string strSheetName = ws.Name;
                        // For a range token the sheet prefix may sit on either end; when both ends
                        // carry one, the second end's sheet is used. "'P L'!A1:B3" gives sheet "'P
                        // L'" with ends "A1" and "B3". The quotes are removed only for the lookup,
                        // and strSheetName keeps them.
                        if (tmprng.Contains(':'))
                        {
                            string firstPartOfRange = tmprng.Split(':')[0];
                            string secondPartOfRange = tmprng.Split(':')[1];
                            if (firstPartOfRange.Contains('!'))
                            {
                                strSheetName = firstPartOfRange.Split('!')[0];
                                firstPartOfRange = firstPartOfRange.Split('!')[1];
                            }

                            if (secondPartOfRange.Contains('!'))
                            {
                                strSheetName = secondPartOfRange.Split('!')[0];
                                secondPartOfRange = secondPartOfRange.Split('!')[1];
                            }

                            if (!string.IsNullOrEmpty(strSheetName))
                            {
                                tmpRng = (CommonData._WORKBOOK.Sheets[strSheetName.Replace("'", "")] as Worksheet)
                                    .Range[firstPartOfRange, secondPartOfRange];
                            }
                        }
                        else
                        {
                            string singleCellAddress = tmprng;
                            if (singleCellAddress.Contains('!'))
                            {
                                strSheetName = singleCellAddress.Split('!')[0];
                                singleCellAddress = singleCellAddress.Split('!')[1];
                            }
                            tmpRng = (CommonData._WORKBOOK.Sheets[strSheetName.Replace("'", "")] as Worksheet).Range[singleCellAddress];
                        }
                        // The report name from the filing information is read for each token and,
                        // with the token's sheet, decides which of the two branches below handles
                        // it.
                        string strFilingIndicator = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                        if (CommonData.ISCustomizedValidationApplicable(strSheetName, strFilingIndicator))
                        {
                            // Only the reference's top-left cell is used: for D10:F12 the walk
                            // covers column D from row 10 downward, not the range's own bounds.
                            // With D11 to D14 filled and D15 blank, D10 through D14 are added as
                            // leaves and none of them is followed. The blank check reads Formula,
                            // so a cell holding a formula counts as filled.
                            string strColChar = tmpRng.Column.Chr();
                            int iStartRowNum, iEndRowNum;
                            iStartRowNum = tmpRng.Row;
                            // End[xlDown] stops at the last filled cell before a blank. Past a
                            // blank it would jump to the next filled cell or to the sheet's last
                            // row, so with a blank cell below the reference the block is that
                            // one row.
                            iEndRowNum = string.IsNullOrEmpty(Convert.ToString(tmpRng.Worksheet.Range[strColChar + (iStartRowNum + 1)].Formula))
                                ? iStartRowNum : tmpRng.End[XlDirection.xlDown].Row;
                            for (int iRowNum = iStartRowNum; iRowNum <= iEndRowNum; iRowNum++)
                            {
                                string strCellRef = strSheetName + "!" + strColChar + iRowNum;
                                formulaCells.Add(strCellRef);
                            }
                        }
                        else
                        {
                            // Each cell of the range is checked on its own. A cell GetFormula
                            // reports as having no formula is added as a leaf. A formula cell is
                            // walked again, except that with skipHidden a formula cell on a hidden
                            // row is dropped entirely, neither added nor followed.
                            foreach (Range tmpRng2 in tmpRng)
                            {
                                Range cellRange = tmpRng2;
                                string formuladata = GetFormula(ref cellRange);
                                if (string.IsNullOrEmpty(formuladata))
                                {
                                    // The sheet part is written as found: for unprefixed tokens it
                                    // is ws.Name as Excel stores it, and for prefixed tokens it
                                    // comes from the upper-cased text and may keep its quotes.
                                    // CheckIfChildCellContains0 removes quotes before its lookup.
                                    formulaCells.Add(strSheetName + "!" + cellRange.Column.Chr() + cellRange.Row);
                                }
                                else
                                {
                                    bool isTrue = true;

                                    if (skipHidden)
                                    {
                                        if (Convert.ToBoolean(cellRange.EntireRow.Hidden))
                                        {
                                            isTrue = false;
                                        }
                                    }

                                    if (isTrue)
                                    {
                                        // Quotes are removed here because the recursive call uses
                                        // this name directly as the Sheets key.
                                        GetFormulaChildren(formuladata, strSheetName.Replace("'", ""),
                                           ref formulaCells, skipHidden);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The sheet name and the partly rewritten formula are logged before the exception
                // is rethrown, so the caller still sees the failure.
                ApplicationLog.WriteEvent(sheetName + "!~~" + evaluatefomula);
                ApplicationLog.WriteLog(ex);
                throw ex;
            }

        }

        /// <summary>
        /// Replaces every occurrence of rplcText that lies outside single-quoted text with one
        /// space and returns the new string. The comparison is ordinal and case-sensitive, so
        /// callers pass upper-case text. With "-", "'P-L'!A1-B1" becomes "'P-L'!A1 B1". An
        /// apostrophe doubled inside a quoted name, as Excel writes it, flips the state twice and
        /// leaves it unchanged.
        /// </summary>
        public static string ReplaceExcludingSheetNames(string rplcText, string mainFormula)
        {
            bool textNotComma = false;

            for (int i = 0; i < mainFormula.Length; i++)
            {
                if (mainFormula[i] == '\'' && textNotComma)
                {
                    textNotComma = false;
                }
                else if (mainFormula[i] == '\'' && !textNotComma)
                {
                    textNotComma = true;
                }

                // The quote state is updated before the match test at the same index, so a match
                // starting on an opening apostrophe is not replaced. Because a replacement
                // shortens the string, the loop bound is read again on every pass.
                if (!textNotComma)
                {
                    // This keeps Substring from reading past the end when fewer than
                    // rplcText.Length characters remain.
                    if (rplcText.Length + i <= mainFormula.Length)
                    {
                        if (mainFormula.Substring(i, rplcText.Length) == rplcText)
                        {
                            mainFormula = mainFormula.Remove(i, rplcText.Length);
                            mainFormula = mainFormula.Insert(i, " ");
                        }
                    }
                }
            }
            return mainFormula;


        }

        /// <summary>
        /// Walks a formula by rewriting a set of recognised shapes, such as SUM of SUMIFS,
        /// AVERAGEIF, ROUND((...),n), IF(SUM...), MIN and sums of SUMIF calls, into plain operands.
        /// It then splits those operands on '/', '*', '+' and '-' and resolves each one as a cell.
        /// Cells found are followed through GetFormulaChildren rather than through this method.
        /// </summary>
        private static void GetFormulaChildrenOld(string formulaString, string sheetName, ref List<string> formulaCells, bool skipHidden)
        {
            Worksheet ws = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
            List<string> separatedStrings = new List<string>();

            string evaluatefomula = formulaString;
            // A formula that names a sheet and does not start with IF( is taken as a single
            // reference. The text before the first '!' is the sheet and the text after it is the
            // address, so "='P L'!B4" gives sheet "P L" and cell B4. Only a locked formula in that
            // cell is followed further.
            if (formulaString.Contains('!') && !formulaString.StartsWith("IF("))
            {
                formulaString = formulaString.Replace("=", string.Empty);
                string strSheetName = formulaString.Split('!')[0].Replace("'", string.Empty);

                Worksheet tmpWs = CommonData._WORKBOOK.Sheets[strSheetName] as Worksheet;

                Range tmpRng = tmpWs.Range[formulaString.Split('!')[1]];
                string formulaOfRef = GetFormulaForCell(ref tmpRng);
                if (!string.IsNullOrEmpty(formulaOfRef))
                {
                    GetFormulaChildren(formulaOfRef, strSheetName, ref formulaCells, true);
                }
                else
                {
                    formulaCells.Add(sheetName + "!" + formulaString.Split('!')[1]);
                }
            }
            else
            {
                if (formulaString.StartsWith("='"))
                {
                    getfromulacell(formulaString, sheetName, ref formulaCells);
                }
                else
                {

                    // Only the text before the first '+' is kept, and "SUM(" is removed so that
                    // the SUMIFS branch below picks the call up. "=SUM(SUMIFS(B1:B5,A1:A5,1))+C1"
                    // ends as "=SUM(B1:B5)", and the "+C1" term is dropped.
                    if (formulaString.StartsWith("=SUM(SUMIFS("))
                    {
                        formulaString = formulaString.Split('+')[0].Replace("SUM(", string.Empty);
                    }
                    // The third argument, the averaged range, replaces the whole call.
                    // "=AVERAGEIF(A1:A5,\">0\",B1:B5)" becomes "=SUM(B1:B5)", with the bracket
                    // coming from the argument text.
                    if (formulaString.StartsWith("=AVERAGEIF("))
                    {
                        formulaString = "=SUM(" + formulaString.Split(',')[2];
                    }
                    // Rewriting AVERAGE as SUM lets the SUM handling further down read its
                    // arguments.
                    if (formulaString.StartsWith("=AVERAGE("))
                    {
                        formulaString = formulaString.Replace("=AVERAGE(", "=SUM(");
                    }
                    // Only the precisions 4, 0 and 2, and the ")*0.1,2)" ending, are removed:
                    // "=ROUND((A1+B1),2)" becomes "A1+B1", while other endings stay in the text.
                    if (formulaString.StartsWith("=ROUND("))
                    {
                        formulaString = formulaString.Replace("=ROUND((", string.Empty).Replace("),4)", string.Empty).Replace("),0)", string.Empty).Replace("),2)", string.Empty).Replace(")*0.1,2)", string.Empty);
                    }
                    // Only the condition is kept: "=IF(SUM(A1:A3)>0,1,0)" becomes "SUM(A1:A3)>0",
                    // and the result branches are dropped.
                    if (formulaString.StartsWith("=IF(SUM"))
                    {
                        formulaString = formulaString.Split(',')[0].Replace("=IF(", string.Empty);
                    }
                    if (formulaString.Contains("ROUND"))
                    {
                        formulaString = formulaString.Replace("ROUND((", string.Empty).Replace("),4)", string.Empty).Replace("),0)", string.Empty).Replace("),2)", string.Empty);
                    }
                    if (formulaString.StartsWith("AVERAGEIF("))
                    {
                        if (formulaString.StartsWith("AVERAGEIF(") && formulaString.Contains(','))
                        {
                            formulaString = formulaString.Replace("AVERAGEIF(", "=SUM(");
                            formulaString = formulaString.Split(',')[0] + ")";
                        }
                        else
                        {
                            formulaString = formulaString.Replace("AVERAGEIF(", "=SUM(");
                        }
                    }

                    if (formulaString.Contains("ABS"))
                    {
                        formulaString = formulaString.Replace("ROUND(", string.Empty).Replace("ABS(", string.Empty);
                    }
                    if (formulaString.StartsWith("=ROUND("))
                    {
                        formulaString = formulaString.Replace("=ROUND(", string.Empty).Replace("),4)", string.Empty).Replace("),0)", string.Empty).Replace("),2)", string.Empty).Replace(")*0.1,2)", string.Empty);
                    }
                    // The third argument loses its last character, the closing bracket, and is
                    // wrapped in SUM( ) unless it already contains SUM.
                    // "=SUMIF(A1:A5,\">0\",B1:B5)" becomes "=SUM(B1:B5)". The "=SUMIF(" test does
                    // not match "=SUMIFS(".
                    if (formulaString.Contains("=SUMIF("))
                    {
                        string test = formulaString.Split(',')[2];
                        int start = 0;
                        formulaString = test.Substring(start, formulaString.Split(',')[2].Length - 1);
                        if (!formulaString.Contains("SUM"))
                        {
                            formulaString = "=SUM(" + formulaString + ")";
                        }
                    }
                    if (formulaString.Contains("=SUMIFS("))
                    {
                        formulaString = formulaString.Split(',')[0].Replace("=SUMIFS(", string.Empty);
                        if (!formulaString.Contains("SUM"))
                        {
                            formulaString = "=SUM(" + formulaString + ")";
                        }
                    }
                    // Each '+' term of a bracketed sum of SUMIF calls is walked on its own with
                    // GetFormulaChildren on this sheet, and the method returns without reaching
                    // the operand splitting below.
                    if (formulaString.StartsWith("=(SUMIF"))
                    {
                        formulaString = formulaString.Replace("=(", string.Empty);
                        formulaString = formulaString.TrimEnd(')');
                        var Strings = formulaString.Split(Plus).ToList();
                        if (Strings != null && Strings.Count > 0)
                        {
                            foreach (String s in Strings)
                            {
                                string formula = ("=" + s);
                                GetFormulaChildren(formula, ws.Name, ref formulaCells, skipHidden);
                            }
                            return;
                        }
                    }

                    // Only the text after the first '!' is kept, so the operands that follow are
                    // resolved on ws.
                    if (formulaString.Contains('!'))
                    {
                        formulaString = formulaString.Split('!')[1];
                    }
                    // MIN's arguments are joined with '+', so "MIN(A1,B1)" becomes "A1+B1" and
                    // both cells are followed by the operand split.
                    if (formulaString.StartsWith("MIN("))
                    {
                        formulaString = formulaString.Replace("MIN(", string.Empty).Replace(")", string.Empty).Replace(",", Plus.ToString());
                    }
                    if (formulaString.StartsWith("=IF(") || formulaString.StartsWith("=SUM(IF") || formulaString.Contains("SUM(IF") || formulaString.StartsWith("IF("))
                    {

                        var temp = formulaString.Split(',').ToList();
                        if (temp != null && temp.Count > 0)
                        {
                            formulaString = string.Empty;
                            foreach (string s in temp)
                            {
                                if ((s != null && s.Trim() != string.Empty))
                                {
                                    string tnam = s.Trim();
                                    if (!tnam.StartsWith("IF") && !tnam.StartsWith("0)"))
                                    {
                                        if (!tnam.Contains("=") && !tnam.Contains(">") && !tnam.Contains("<"))
                                        {
                                            if (formulaString == string.Empty)
                                            {
                                                if (!tnam.Contains(string.Empty))
                                                {
                                                    formulaString += tnam;
                                                }
                                            }
                                            else
                                            {
                                                if (!tnam.Contains(string.Empty))
                                                {
                                                    formulaString += Plus + tnam;
                                                }
                                            }


                                        }
                                    }

                                }

                            }
                        }
                    }
                    // Splitting on '/', then '*', then '+', then '-' leaves one operand per
                    // innermost piece: "SUM(A1:A3)/B1-C1" gives "SUM(A1:A3)", "B1" and "C1".
                    formulaString = formulaString.TrimStart(new[] { '=' }).Replace("$", string.Empty);
                    string[] majorDiviosn = formulaString.Split('/');
                    foreach (var multiply in majorDiviosn)
                    {
                        foreach (var mult in multiply.Split('*'))
                        {

                            foreach (var plusSep in mult.Split('+'))
                            {
                                foreach (var subtractPart in plusSep.Split('-'))
                                {
                                    string substract = subtractPart;
                                    // A closing bracket may have been cut off by the operator
                                    // split, so one is added when missing. The text between the
                                    // bracket after SUM and the next ')' is then split on commas:
                                    // "SUM(A1:A3,B5" gives "A1:A3" and "B5".
                                    if (substract.StartsWith("SUM"))
                                    {
                                        try
                                        {
                                            if (!substract.Contains(')'))
                                            {
                                                substract = substract + ")";

                                            }
                                            var cellStartAddressIndex = substract.IndexOf('(', substract.IndexOf("SUM")) + 1;
                                            var cellEnd = substract.IndexOf(')', substract.IndexOf("SUM"));
                                            var ValueCell = substract.Substring(cellStartAddressIndex, cellEnd - cellStartAddressIndex);

                                            foreach (var range in ValueCell.Split(',').ToList())
                                            {
                                                // Ranges are resolved on ws, and each cell follows
                                                // the same rule as in GetFormulaChildren: a leaf is
                                                // added, a formula is walked, and with skipHidden a
                                                // formula cell on a hidden row is dropped.
                                                if (range.Contains(':'))
                                                {
                                                    string cellStartAddress = range.Split(':')[0];
                                                    string cellEndAddress = range.Split(':')[1];
                                                    Range cells = ws.Range[cellStartAddress, cellEndAddress];
                                                    foreach (Range cellInRange in cells)
                                                    {
                                                        Range cell = cellInRange;
                                                        string childFormula = GetFormula(ref cell);
                                                        if (string.IsNullOrEmpty(childFormula))
                                                        {
                                                            formulaCells.Add(ws.Name + "!" + cell.Column.Chr() + cell.Row);
                                                        }
                                                        else
                                                        {
                                                            bool isTrue = true;
                                                            if (skipHidden)
                                                            {

                                                                if (Convert.ToBoolean(cell.EntireRow.Hidden))
                                                                {
                                                                    isTrue = false;
                                                                }
                                                            }
                                                            if (isTrue)
                                                            {
                                                                GetFormulaChildren(childFormula, ws.Name,
                                                                    ref formulaCells, skipHidden);
                                                            }
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    Range cell = null;
                                                    if (range.Contains('!'))
                                                        cell = ws.Range[range, System.Type.Missing];
                                                    else
                                                        cell = ws.Range[range, System.Type.Missing];

                                                    string childFormula = GetFormula(ref cell);
                                                    if (string.IsNullOrEmpty(childFormula))
                                                    {
                                                        formulaCells.Add(ws.Name + "!" + cell.Column.Chr() + cell.Row);
                                                    }
                                                    else
                                                    {
                                                        bool isTrue = true;
                                                        if (skipHidden)
                                                        {

                                                            if (Convert.ToBoolean(cell.EntireRow.Hidden))
                                                            {
                                                                isTrue = false;
                                                            }
                                                        }
                                                        if (isTrue)
                                                        {
                                                            GetFormulaChildren(childFormula, ws.Name,
                                                                ref formulaCells, skipHidden);
                                                        }
                                                    }


                                                }

                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            string internalexceptionGetFormulaChildrens = sheetName + "!~~" + evaluatefomula;
                                        }


                                    }
                                    else
                                    {
                                        try
                                        {
                                            // An operand other than SUM loses its outer brackets.
                                            // A sheet prefix has its quotes removed and picks the
                                            // sheet that the address is resolved on.
                                            substract = substract.TrimStart(new[] { '(' }).TrimEnd(new[] { ')' });

                                            if (substract.Contains('!'))
                                            {
                                                substract = substract.Replace("'", string.Empty);
                                                string[] sheetCell = substract.Split('!');
                                                try
                                                {
                                                    ws = CommonData._WORKBOOK.Sheets[sheetCell[0]] as Worksheet;
                                                    substract = sheetCell[1];
                                                }
                                                catch
                                                {
                                                }
                                            }

                                            if (string.IsNullOrEmpty(substract))
                                            { continue; }

                                            // An operand that parses as a number, such as 100, is
                                            // a constant rather than a cell and is skipped.
                                            double nollya = -4;
                                            if (double.TryParse(substract, out nollya))
                                            {
                                                if (nollya != -4)
                                                    continue;
                                            }

                                            Range cell = ws.Range[substract, System.Type.Missing];



                                            string childFormula = GetFormula(ref cell);
                                            if (string.IsNullOrEmpty(childFormula))
                                            {
                                                formulaCells.Add(ws.Name + "!" + cell.Column.Chr() + cell.Row);
                                            }
                                            else
                                            {
                                                bool isTrue = true;
                                                if (skipHidden)
                                                {

                                                    if (Convert.ToBoolean(cell.EntireRow.Hidden))
                                                    {
                                                        isTrue = false;
                                                    }
                                                }
                                                if (isTrue)
                                                {
                                                    GetFormulaChildren(childFormula, ws.Name,
                                                        ref formulaCells, skipHidden);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            string internalexceptionGetFormulaChildrenss = sheetName + "!~~" + evaluatefomula;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same rule as GetFormulaForCell: the formula text of a locked cell when it
        /// begins with '=', otherwise string.Empty. The walkers call it once for each cell of a
        /// range.
        /// </summary>
        private static string GetFormula(ref Range tmpRng)
        {
            string returnValue = string.Empty;
            if (Convert.ToBoolean(tmpRng.Locked))
            {
                string tmpFormula = Convert.ToString(tmpRng.Formula);
                if (tmpFormula != null && tmpFormula.StartsWith("="))
                {
                    returnValue = tmpFormula;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Collects the inputs of formstr, a formula given without its leading '='. Fixed sheets
        /// and formulas that name a sheet go to GetFormulaChildren with skipHidden set, which adds
        /// full "Sheet!A1" entries. Other formulas are split into '+' terms, and in a term such as
        /// "0.5*C7" the second factor is taken as the operand. Each operand is mapped onto
        /// fixedRowOrCol, and the cell found there is followed if it holds a formula. If it does
        /// not, only the column letter or row number is added once, without the fixed part;
        /// CheckIfChildCellContains0 later puts the fixed part back on.
        /// </summary>
        public static void GetRelatedFormula(string formstr, Worksheet ws, ref List<string> formCells, bool isPrPlcHor, string fixedRowOrCol)
        {
            if (CommonData.ListFixSheets.Contains(ws.Name) || formstr.Contains('!'))
            {
                GetFormulaChildren(formstr, ws.Name, ref formCells, true);
            }
            else
            {
                string[] types = formstr.Split('+');
                foreach (string type in types)
                {
                    string[] stringSeparators = type.Split('*');
                    string columnName = string.Empty;
                    Range targetRng = null;
                    // Horizontal mode keeps the operand's column and uses fixedRowOrCol as the
                    // row, so "C7" with "12" targets C12. Vertical mode keeps the row and uses
                    // fixedRowOrCol as the column, so "C7" with "F" targets F7.
                    if (isPrPlcHor)
                    {
                        string cellAddress = string.Empty;
                        if (stringSeparators.Length > 1)
                        {
                            cellAddress = stringSeparators[1];
                            columnName = stringSeparators[1].GetColumnFromCellAddress();
                        }
                        else
                        {
                            cellAddress = stringSeparators[0];
                            columnName = stringSeparators[0].GetColumnFromCellAddress();
                        }

                        if (!CommonData.ListFixSheets.Contains(ws.Name))
                        {
                            targetRng = ws.Range[columnName + fixedRowOrCol, System.Type.Missing];
                        }
                        else
                        {
                            targetRng = ws.Range[cellAddress, System.Type.Missing];
                        }
                    }
                    else
                    {
                        string cellAddress = string.Empty;
                        if (stringSeparators.Length > 1)
                        {
                            cellAddress = stringSeparators[1];
                            int rowIndex = stringSeparators[1].GetRowFromCellAddress();
                            columnName = rowIndex.ToString();
                        }
                        else
                        {
                            cellAddress = stringSeparators[0];

                            int rowIndex = stringSeparators[0].GetRowFromCellAddress();
                            columnName = rowIndex.ToString();
                        }

                        if (!CommonData.ListFixSheets.Contains(ws.Name))
                        {
                            targetRng = ws.Range[fixedRowOrCol + columnName, System.Type.Missing];
                        }
                        else
                        {
                            targetRng = ws.Range[cellAddress, System.Type.Missing];
                        }
                    }
                    //evaluate the formula for above cell 

                    string Formulastr = GetFormulaForCell(ref targetRng);
                    if (!string.IsNullOrEmpty(Formulastr))
                    {
                        // The leading '=' is dropped so the recursive call receives text in the
                        // same form as formstr.
                        Formulastr = Formulastr.Substring(1);
                        GetRelatedFormula(Formulastr, ws, ref formCells, isPrPlcHor, fixedRowOrCol);
                    }
                    else
                    {
                        // Leaf entries are bare column letters, such as "C", or row numbers, such
                        // as "7", and this check keeps each one listed once.
                        if (!formCells.Contains(columnName))
                        {
                            formCells.Add(columnName);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Returns true when any collected cell holds a value, and false for a null or empty list.
        /// A cell holding 0 has Value2 0, which converts to "0" and counts as a value; only empty
        /// cells, whose Value2 is null and converts to "", are passed over. When the
        /// PassDefaultZeroInInstance setting is true, the method returns true without reading any
        /// cell. The setting must exist, since its ToString call would otherwise throw and be
        /// rethrown.
        /// </summary>
        public static bool CheckIfChildCellContains0(Worksheet ws, List<string> formlCells, string fixedRowOrCol, bool isPrPlcHor)
        {
            bool returnValue = false;
            try
            {
                var allowZeroValues = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["PassDefaultZeroInInstance"].ToString());
                if (allowZeroValues)
                {
                    return true;
                }
                else if (formlCells == null)
                {
                    return false;
                }
                else
                {
                    foreach (string formCell in formlCells)
                    {
                        string columnletter = null;
                        // With no fixed part, each entry is a full address, with or without a
                        // sheet prefix, and is read as it stands.
                        if (string.IsNullOrEmpty(fixedRowOrCol))
                        {
                            if (formCell.Contains('!'))
                            {
                                List<string> tempformCell = formCell.Split('!').ToList();
                                Worksheet ws1 = CommonData._WORKBOOK.Sheets[tempformCell[0].Replace("'", "")] as Worksheet;
                                columnletter = Convert.ToString(ws1.Range[tempformCell[1], System.Type.Missing].Value2);

                            }
                            else
                            {
                                columnletter = Convert.ToString(ws.Range[formCell, System.Type.Missing].Value2);
                            }
                        }
                        else
                        {
                            // With a fixed part, sheet-prefixed entries from GetFormulaChildren
                            // are mapped onto the fixed row or column the same way
                            // GetRelatedFormula maps operands. Bare entries are the column letters
                            // or row numbers it added, and they are joined with fixedRowOrCol: "C"
                            // with "12" reads C12, and "7" with "F" reads F7.
                            if (formCell.Contains('!'))
                            {
                                List<string> tempformCell = formCell.Split('!').ToList();
                                Worksheet ws1 = CommonData._WORKBOOK.Sheets[tempformCell[0].Replace("'", "")] as Worksheet;
                                if (isPrPlcHor)
                                {
                                    columnletter = Convert.ToString(ws1.Range[tempformCell[1].GetColumnFromCellAddress() + fixedRowOrCol].Value2);
                                }
                                else
                                {
                                    columnletter = Convert.ToString(ws1.Range[fixedRowOrCol + tempformCell[1].GetRowFromCellAddress(), System.Type.Missing].Value2);
                                }
                            }
                            else
                            {
                                if (isPrPlcHor)
                                {
                                    columnletter = Convert.ToString(ws.Range[formCell + fixedRowOrCol, System.Type.Missing].Value2);
                                }
                                else
                                {
                                    columnletter = Convert.ToString(ws.Range[fixedRowOrCol + formCell, System.Type.Missing].Value2);
                                }
                            }
                        }
                        // The first non-empty value settles the result, so the remaining cells are
                        // not read.
                        if (!string.IsNullOrEmpty(columnletter))
                        {
                            returnValue = true;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnValue;
        }
    }
}
