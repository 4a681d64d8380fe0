/*
 * Builds and queries a map from formula cells in the workbook's layout tables to the input cells
 * those formulas depend on. GenerateFormulaXml walks each layout's table area and keeps the cells
 * that GetFormula accepts as formula cells. It hands each formula to GetFormulaChildren, which
 * rewrites the formula text into plain operands and recurses through referenced formula cells,
 * collecting the cells that are not formula cells. The resulting FormulaRelation records are
 * either saved as XML through a save dialog or returned for one sheet; GetFormulaRelationForLayout
 * later loads that XML once into CommonData.FormulaRelList and filters it. Formulas that cannot be
 * traced build up in the static lstException list and are written to a separate not-mapped text
 * file, and IsFormulaHasValue uses a relation to check whether any child cell currently holds a
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Security.Policy;
using Microsoft.Office.Core;
using System.Windows.Forms;
using iFile.Classes;
using iFile.Package;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// Holds only static members, most of which read the open workbook through
    /// CommonData._WORKBOOK; lstException is the only state the class keeps between calls.
    /// </summary>
    class FormulaHelper
    {
        /// <summary>
        /// Entries of the form Sheet!~~formula for formulas whose children could not be traced. All
        /// tracing methods share it, each entry is added only if not already present, and the class
        /// only adds to it, so entries from earlier calls stay for the life of the process and
        /// reappear in later not-mapped files.
        /// </summary>
        static List<string> lstException = new List<string>();
        public static void GenerateFormulaXml()
        {
            try
            {
                // Paired with RestoreSettings in the finally block, so the settings are restored
                // even when the walk or the save throws.
                iFile.Classes.CommonData.LoadOptimizedSettings();

                List<FormulaRelation> lstFormulaRelation = new List<FormulaRelation>();
                List<string> lstNotMapped = new List<string>();
                
                // Each worksheet is checked in workbook order; a sheet is skipped when its
                // SheetDetails are not active, when it is not plainly visible (hidden or very
                // hidden), or when it has one of the four names below.
                foreach (Worksheet ws in iFile.Classes.CommonData._WORKBOOK.Sheets)
                {
                    iFile.Classes.SheetDetails tmpSheet = null;

                        SheetEditorBL sedBL = new SheetEditorBL();
                        tmpSheet = sedBL.GetSheetDetails(ws.Name, true, true);
                    if (tmpSheet.IsActive != true)
                        continue;

                    if (ws.Visible != XlSheetVisibility.xlSheetVisible)
                        continue;

                    // Sheets with these four names are never mapped, even when they are active and
                    // visible.
                    if (ws.Name == "Navigator" || "Entity Details" == ws.Name || "Group Details" == ws.Name
                       || "Customer codes" == ws.Name)
                        continue;

                    foreach (LayoutDetails lyt in tmpSheet.Layouts)
                    {
                        // Walks the layout's table placeholder column by column and, within each
                        // column, row by row, with both bounds inclusive; Asc() gives the numeric
                        // column index that Chr() turns back into the column part of the A1
                        // address.
                        for (int colIndex = lyt.TablePlaceholder.StartCol.Asc();
                            colIndex <= lyt.TablePlaceholder.EndCol.Asc();
                            colIndex++)
                        {
                            for (int rowIndex = lyt.TablePlaceholder.StartRow;
                                rowIndex <= lyt.TablePlaceholder.EndRow;
                                rowIndex++)
                            {
                                Range cellRange = ws.get_Range(colIndex.Chr() + rowIndex, System.Reflection.Missing.Value);
                                // A cell that GetFormula rejects (not locked, another interior
                                // colour, or no formula) gives an empty string and is skipped, so
                                // only qualifying formula cells become parents.
                                string formula = GetFormula(ref cellRange);

                                if (string.IsNullOrEmpty(formula))
                                    continue;

                                string ParentSheetName = ws.Name;
                                List<string> lstChildren = new List<string>();

                                // skipHidden is false here, so formula cells in hidden rows are
                                // still followed. Children are appended in the order they are
                                // found and may repeat when several operands lead to the same
                                // cell.
                                GetFormulaChildren(formula, ws.Name, ref lstChildren, false);

                                FormulaRelation fRal = new FormulaRelation();
                                // ParentCell is the sheet name, '!', the column letters and the
                                // row, such as Data!C12; IsFormulaHasValue looks relations up by
                                // this exact form.
                                fRal.ParentCell = ws.Name + "!" + colIndex.Chr() + rowIndex;
                                fRal.Children = lstChildren;
                                fRal.SheetName = ws.Name;
                                fRal.LayoutName = lyt.LayoutName;
                                
                                lstFormulaRelation.Add(fRal);
                            }
                        }

                    }
                }

                // The dialog opens only after the whole workbook has been walked; cancelling it
                // discards the collected relations and writes no files.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Serialized XML File(*.xml)|*.xml";
                saveFileDialog.FileName = "FormulaMapping.xml";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // The whole list is serialized in one pass; if writing fails, the partly
                        // written file is deleted so no truncated XML is left at the chosen path.
                        XmlSerializer serializer = new XmlSerializer(typeof(List<FormulaRelation>));
                        using (TextWriter writer = new StreamWriter(saveFileDialog.FileName))
                        {
                            serializer.Serialize(writer, lstFormulaRelation);
                        }
                        MessageBox.Show("Serialization Successful", "BRADENO iFile");
                    }
                    catch
                    {
                        if (System.IO.File.Exists(saveFileDialog.FileName))
                            System.IO.File.Delete(saveFileDialog.FileName);
                        MessageBox.Show("Error, Serialization Failed", "BRADENO iFile");
                    }

                    // The not-mapped list goes beside the chosen file, with _NotMapped appended to
                    // its full name (for example FormulaMapping.xml_NotMapped), one entry per
                    // line. It is written whether or not serialization succeeded and is created
                    // even when there is nothing to list.
                    using (FileStream aFile = new FileStream(saveFileDialog.FileName + "_NotMapped",
                        FileMode.Create, FileAccess.Write))
                    using (StreamWriter sw = new StreamWriter(aFile))
                    {
                        if (lstException != null && lstException.Count > 0)
                        {
                            // lstNotMapped receives entries only here, so the file holds exactly
                            // the untraced formulas gathered in lstException so far.
                            lstNotMapped.AddRange(lstException);
                        }
                        sw.Write(string.Join(Environment.NewLine,
                            lstNotMapped.ToArray()));
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including a cancelled dialog or an exception thrown
                // during the workbook walk.
                CommonData.RestoreSettings();
            }
        }

        /// <summary>
        /// Handles formulas that begin with a quoted sheet reference by splitting the text rather
        /// than resolving ranges. Every '=' is removed, the rest is split on '+' if it has one and
        /// otherwise on '*', and each piece loses its quotes; pieces without '!' get the given
        /// sheet name in front. Example: ='Sheet A'!B5+C7 on sheet Calc gives Sheet A!B5 and
        /// Calc!C7. Pieces are added as they stand: ranges are not expanded and nothing checks
        /// whether a piece is itself a formula cell.
        /// </summary>
        public static void getfromulacell(string formulaString, string sheetname, ref List<string> formulaCells)
        {
            // The untouched text is kept for the exception record, because formulaString is
            // changed below.
            string strFormulaString = formulaString;
            try
            {

                List<string> lst = new List<string>();
                formulaString = formulaString.Replace("=", string.Empty);
                // A formula that mixes '+' and '*' is split only on '+', so a piece such as B5*C7
                // stays joined and is added as one child.
                if (formulaString.Contains("+"))
                {
                    lst.AddRange(formulaString.Split('+'));
                }
                else
                {
                    lst.AddRange(formulaString.Split('*'));
                }
                foreach (string item in lst)
                {
                    var itm = item.Replace("'", string.Empty);
                    if (!itm.Contains("!"))
                    {
                        formulaCells.Add(sheetname + "!" + itm);
                    }
                    else
                    {
                        formulaCells.Add(itm);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure records the original text once, under the given sheet name, as
                // Sheet!~~formula.
                string strException = sheetname + "!" + "~~" + strFormulaString;
                if (!lstException.Contains(strException))
                {
                    lstException.Add(strException);
                }

            }

        }
        /// <summary>
        /// Tokenizing counterpart of GetFormulaChildren: the formula is upper-cased, function names
        /// and operators become spaces, and every space-separated token that contains a letter is
        /// resolved as a cell or range. Example: =SUM(A1:B2)+C3 leaves the tokens A1:B2 and C3.
        /// Each resolved cell that GetFormula rejects is added as a child, while qualifying formula
        /// cells are traced through GetFormulaChildren rather than through this method.
        /// </summary>
        public static void GetFormulaChildrenNew(string formulaString, string sheetName, ref List<string> formulaCells, bool skipHidden)
        {
            Worksheet currws = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
            List<string> lstCells = new List<string>();
            // Only this copy is upper-cased; the quoted-sheet shortcut below still passes the
            // original text.
            string strformulaString = formulaString.ToUpper();
            try
            {
                if (strformulaString.StartsWith("='"))
                {
                    getfromulacell(formulaString, sheetName, ref formulaCells);
                    return;
                }
                if (strformulaString.StartsWith("="))
                {
                    int start, end;
                    // Each IFS, then each IF, is cut from its name up to but not including the
                    // next comma, which drops the function name together with its first argument.
                    // If no comma follows, Remove gets a negative count and throws, and the catch
                    // below records the formula.
                    while (strformulaString.Contains("IFS"))
                    {
                        // Get the index of bracket that starts with 'IF('
                        start = strformulaString.IndexOf("IFS");

                        // Get the index of next comma after the bracket (where condition ends)
                        end = strformulaString.IndexOf(",", start);

                        // Remove part between these two indexes
                        strformulaString = strformulaString.Remove(start, end - start);

                        //Replace spaces for the removed part
                        strformulaString.Insert(start, " ");
                    }
                    // Remove IF(.......,
                    while (strformulaString.Contains("IF"))
                    {
                        // Get the index of bracket that starts with 'IF('
                        start = strformulaString.IndexOf("IF");

                        // Get the index of next comma after the bracket (where condition ends)
                        end = strformulaString.IndexOf(",", start);

                        // Remove part between these two indexes
                        strformulaString = strformulaString.Remove(start, end - start);

                        //Replace spaces for the removed part
                        strformulaString.Insert(start, " ");
                    }

                    // Function names, arithmetic and comparison signs, brackets, commas and '$'
                    // all become spaces, leaving references separated by runs of spaces; the empty
                    // tokens those runs produce are skipped below.
                    strformulaString = strformulaString.Replace("SUM", " ");
                    strformulaString = strformulaString.Replace("AVERAGE", " ");
                    strformulaString = strformulaString.Replace("ROUND", " ");
                    strformulaString = strformulaString.Replace("ABS", " ");
                    strformulaString = strformulaString.Replace("MIN", " ");
                    strformulaString = strformulaString.Replace("MAX", " ");
                    strformulaString = strformulaString.Replace("+", " ");
                    strformulaString = strformulaString.Replace("-", " ");
                    strformulaString = strformulaString.Replace("*", " ");
                    strformulaString = strformulaString.Replace("/", " ");
                    strformulaString = strformulaString.Replace("=", " ");
                    strformulaString = strformulaString.Replace(">", " ");
                    strformulaString = strformulaString.Replace("<", " ");
                    strformulaString = strformulaString.Replace("(", " ");
                    strformulaString = strformulaString.Replace(")", " ");
                    strformulaString = strformulaString.Replace(",", " ");
                    strformulaString = strformulaString.Replace("$", " ");

                    string[] splitChar = strformulaString.Split(' ');

                    foreach (string item in splitChar)
                    {
                        if (string.IsNullOrEmpty(item))
                            continue;
                        // A token with no letter, such as a number, cannot be a reference and is
                        // skipped.
                        bool hasAlphaChar = false;
                        foreach (char chr in item.ToCharArray().ToList())
                        {
                            if (Char.IsLetter(chr))
                            {
                                hasAlphaChar = true;
                                break;
                            }

                        }
                        if (!hasAlphaChar)
                            continue;

                        Range tmpRng = null;
                        string[] formulaSplit;
                        string range1, range2;

                        string parentsheetName = currws.Name;

                        // For a range token, either end may carry its own sheet prefix; when both
                        // do, the second end's prefix wins. Quotes are stripped only for the sheet
                        // lookup.
                        if (item.Contains(':'))
                        {
                            formulaSplit = item.Split(':');
                            range1 = formulaSplit[0];
                            range2 = formulaSplit[1];

                            if (range1.Contains('!'))
                            {
                                parentsheetName = range1.Split('!')[0];
                                range1 = range1.Split('!')[1];
                            }

                            if (range2.Contains('!'))
                            {
                                parentsheetName = range2.Split('!')[0];
                                range2 = range2.Split('!')[1];
                            }
                            if (!string.IsNullOrEmpty(parentsheetName))
                                tmpRng = (CommonData._WORKBOOK.Sheets[parentsheetName.Replace("'", "")] as Worksheet).get_Range(range1, range2);
                        }
                        else
                        {
                            range1 = item;
                            if (range1.Contains('!'))
                            {
                                parentsheetName = range1.Split('!')[0];
                                range1 = range1.Split('!')[1];
                            }
                            // A single-cell token is read from its own prefixed sheet, or else
                            // from the sheet the formula came from.
                            tmpRng = (CommonData._WORKBOOK.Sheets[parentsheetName.Replace("'", "")] as Worksheet).get_Range(range1);
                        }
                        
                        // Visits every cell of the range. A cell GetFormula rejects is a leaf and
                        // is recorded with the sheet name as parsed, quotes included; a qualifying
                        // formula cell is traced further unless skipHidden is set and its row is
                        // hidden, in which case it contributes nothing.
                        foreach (Range cellRange in tmpRng)
                        {
                            Range currRange = cellRange;

                            string formula = GetFormula(ref currRange);

                            if (string.IsNullOrEmpty(formula))
                            {
                                // Where we are adding child cells to the collection
                                formulaCells.Add(parentsheetName + "!" + currRange.Column.Chr() + currRange.Row);
                            }

                            else
                            {

                                bool calCulate = true;
                                if (skipHidden == true)
                                {

                                    // If the row is hidden
                                    if (Convert.ToBoolean(currRange.EntireRow.Hidden))
                                        calCulate = false;
                                }
                                if (calCulate)
                                    GetFormulaChildren(formula, parentsheetName.Replace("'", ""), ref formulaCells, skipHidden);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Where we are note able to track dependent cells.
                string strException = sheetName + "!" + "~~" + strformulaString;
                if (!lstException.Contains(strException))
                {
                    lstException.Add(strException);
                }
            }
        }

        /// <summary>
        /// Resolves a formula to the input cells it depends on and appends them to formulaCells as
        /// Sheet!ColRow. A fixed chain of rewrites reduces known shapes (SUMIFS, AVERAGEIF, ROUND,
        /// IF(SUM, SUMIF, ABS) to plain SUM(...) calls or bare references. The text is then split
        /// on '/', '*', '+' and '-', and each operand is either a SUM whose ranges are expanded or
        /// a single reference. Referenced cells that GetFormula accepts are traced recursively; all
        /// others are leaves. The order of the rewrites matters, because later checks look for the
        /// shapes that earlier ones produce.
        /// </summary>
        public static void GetFormulaChildren(string formulaString, string sheetName, ref List<string> formulaCells, bool skipHidden)
        {

            // currws starts as the calling sheet and is reassigned by sheet prefixes further down;
            // later operands keep using whichever sheet was set last.
            Worksheet currws = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
            List<string> lstCells = new List<string>();
            string strformulaString = formulaString;
            if (sheetName == "CAR")
            {
                strformulaString = formulaString;


            }
            // Quoted-sheet formulas go to getfromulacell, which splits the text and does not
            // recurse.
            if (strformulaString.StartsWith("='"))
            {
                getfromulacell(formulaString, sheetName, ref formulaCells);
                return;
            }

            // Keeps only the first '+' term and removes SUM( wrappers. Example:
            // =SUM(SUMIFS(A:A,B:B,1))+X1 becomes =SUMIFS(A:A,B:B,1)), which the SUMIFS step below
            // reduces to =SUM(A:A).
            if (strformulaString.StartsWith("=SUM(SUMIFS("))
            {
                strformulaString = strformulaString.Split('+')[0].Replace("SUM(", string.Empty);
            }
            if (strformulaString.StartsWith("=AVERAGEIF("))
            {
                // "=AVERAGEIF(range,crit,avg)" is rewritten as "=SUM(avg", the third argument. The
                // missing ')' is added later, before the SUM handling. With only two arguments the
                // first argument, the range, is used instead.
                string[] avgArgs = strformulaString.Split(',');
                strformulaString = "=SUM(" + (avgArgs.Length > 2 ? avgArgs[2] : avgArgs[0].Replace("=AVERAGEIF(", string.Empty));
            }

            // Only the references matter, so AVERAGE is rewritten to SUM and handled by the SUM
            // expansion below.
            if (strformulaString.StartsWith("=AVERAGE("))
            {
                strformulaString = strformulaString.Replace("=AVERAGE(", "=SUM(");
            }

            // Removes an outer ROUND with a doubled bracket, together with its digits argument.
            // Example: =ROUND((A1+B1),2) becomes A1+B1; losing the '=' is harmless because it is
            // trimmed later anyway.
            if (strformulaString.StartsWith("=ROUND("))
            {
                strformulaString = strformulaString.Replace("=ROUND((", string.Empty).Replace("),4)", string.Empty)
                    .Replace("),0)", string.Empty).Replace("),2)", string.Empty)
                    .Replace(")*0.1,2)", string.Empty);
            }

            // Keeps only the condition of an IF that tests a SUM. Example: =IF(SUM(A1:A3)>0,1,0)
            // becomes SUM(A1:A3)>0; the >0 stays attached, but the SUM parser reads only up to the
            // first ')'.
            if (strformulaString.StartsWith("=IF(SUM"))
            {
                strformulaString = strformulaString.Split(',')[0].Replace("=IF(", string.Empty);
            }

            // Removes inner ROUND(( wrappers anywhere in the text, along with the closing ),4)
            // ),0) or ),2) patterns.
            if (strformulaString.Contains("ROUND"))
                strformulaString = strformulaString.Replace("ROUND((", string.Empty).Replace("),4)", string.Empty)
                    .Replace("),0)", string.Empty).Replace("),2)", string.Empty);

            // Handles text that starts with AVERAGEIF( and no '=', as a ROUND removal above can
            // leave it. Example: =ROUND((AVERAGEIF(A1:A3,">0")),2) arrives as
            // AVERAGEIF(A1:A3,">0") and becomes =SUM(A1:A3), keeping only the first argument.
            if (strformulaString.StartsWith("AVERAGEIF("))
            {
                if (strformulaString.StartsWith("AVERAGEIF(") && strformulaString.Contains(','))
                {
                    strformulaString = strformulaString.Replace("AVERAGEIF(", "=SUM(");
                    strformulaString = strformulaString.Split(',')[0] + ")";
                }
                else if (strformulaString.StartsWith("AVERAGEIF("))
                {
                    strformulaString = strformulaString.Replace("AVERAGEIF(", "=SUM(");
                }

            }
            // Unwraps ABS, and any ROUND still present, by deleting only the function name and its
            // '('; the leftover closing brackets are trimmed from each operand later. Example:
            // =ABS(A1-B1) becomes =A1-B1).
            if (strformulaString.Contains("ABS"))
                strformulaString = strformulaString.Replace("ROUND(", string.Empty).Replace("ABS(", string.Empty);
            // Second ROUND pass, for a single bracket. Example: =ROUND(SUM(A1:A3),2) lost ),2) in
            // the first ROUND step and loses =ROUND( here, leaving SUM(A1:A3, whose missing ')'
            // the SUM parser adds.
            if (strformulaString.StartsWith("=ROUND("))
            {
                strformulaString = strformulaString.Replace("=ROUND(", string.Empty).Replace("),4)", string.Empty)
                    .Replace("),0)", string.Empty).Replace("),2)", string.Empty)
                    .Replace(")*0.1,2)", string.Empty);
            }


            // Reduces SUMIF to the cells it adds up: the third argument when there is one, else
            // the first range, wrapped as =SUM(...). The last character of the third argument is
            // dropped as its closing bracket. Example: =SUMIF(A1:A3,">0",B1:B3) gives =SUM(B1:B3),
            // and =SUMIF(A1:A3,">0") gives =SUM(A1:A3).
            if (strformulaString.Contains("=SUMIF("))
            {
                string[] sumIfArgs = strformulaString.Split(',');
                strformulaString = sumIfArgs.Length > 2 ? sumIfArgs[2].Substring(0, sumIfArgs[2].Length - 1) : sumIfArgs[0].Replace("=SUMIF(", string.Empty);
                if (!strformulaString.Contains("SUM"))
                {
                    strformulaString = "=SUM(" + strformulaString + ")";
                }
            }

            // Reduces SUMIFS to its first argument, the sum range; for example =SUMIFS(C:C,A:A,1)
            // becomes =SUM(C:C).
            if (strformulaString.Contains("=SUMIFS("))
            {
                strformulaString = strformulaString.Split(',')[0].Replace("=SUMIFS(", string.Empty);
                if (!strformulaString.Contains("SUM"))
                {
                    strformulaString = "=SUM(" + strformulaString + ")";
                }
            }

            // A bracketed sum of SUMIF terms is split at '+', and each term, with '=' put in
            // front, is traced as its own formula on the current sheet. The leading =( and every
            // trailing ')' are removed first. Split always yields at least one part, so this
            // branch always returns here.
            if (strformulaString.StartsWith("=(SUMIF"))
            {
                strformulaString = strformulaString.Replace("=(", string.Empty);
                strformulaString = strformulaString.TrimEnd(')');
                List<string> array = strformulaString.Split('+').ToList();
                if (array != null && array.Count > 0)
                {
                    foreach (var item in array)
                    {
                        string allSheetFormula = item;
                        string tttt = "=" + allSheetFormula;
                        GetFormulaChildren(tttt, currws.Name, ref formulaCells, skipHidden);
                    }
                    return;
                }
            }

            if (strformulaString.Contains("!"))
            {
                // The sheet named before the first '!' becomes currws and its prefix is removed
                // wherever it stands, so the lookups below resolve against that sheet.
                string sheetPrefix = strformulaString.Split('!')[0];
                // Example: =SUM('Sheet A'!B1:B3) gives the prefix 'Sheet A', found by searching
                // back from the closing quote to the opening one; =SUM(Data!B1:B3) gives Data, the
                // text after the last operator or bracket.
                sheetPrefix = sheetPrefix.EndsWith("'") ? sheetPrefix.Substring(sheetPrefix.LastIndexOf('\'', sheetPrefix.Length - 2))
                    : sheetPrefix.Substring(sheetPrefix.LastIndexOfAny(new[] { '=', '(', '+', '-', '*', '/', ',' }) + 1);
                currws = CommonData._WORKBOOK.Sheets[sheetPrefix.Replace("'", string.Empty)] as Worksheet;
                // Replace removes the prefix wherever it occurs, so references to that sheet
                // become bare addresses read from currws; prefixes naming other sheets stay in
                // place for the operand step to handle.
                strformulaString = strformulaString.Replace(sheetPrefix + "!", string.Empty);
            }

            if (strformulaString.StartsWith("=IF(") || strformulaString.StartsWith("=SUM(IF")
                || strformulaString.Contains("SUM(IF") || strformulaString.StartsWith("IF("))
            {
                var columns = strformulaString.Split(',').ToList();
                if (columns != null && columns.Count > 0)
                {
                    strformulaString = string.Empty;
                    foreach (var column in columns)
                    {
                        string cellName = column;
                        if (cellName != null && cellName.Trim() != string.Empty)
                        {
                            string tempColumn = cellName.Trim();
                            if (!tempColumn.StartsWith("IF") && !tempColumn.StartsWith("0)"))
                            {
                                if (!tempColumn.Contains("=") && !tempColumn.Contains(">") && !tempColumn.Contains("<"))
                                {
                                    if (strformulaString == string.Empty)
                                    {
                                        if (!tempColumn.Contains(string.Empty))
                                        {
                                            strformulaString = strformulaString + tempColumn;
                                        }
                                    }
                                    else
                                    {

                                        if (!tempColumn.Contains(string.Empty))
                                        {
                                            strformulaString = strformulaString + '+' + tempColumn;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // From here the text holds only operands: the leading '=' and every '$' go, so $A$1
            // and A1 resolve alike.
            strformulaString = strformulaString.TrimStart('=').Replace("$", string.Empty);

            // Splits by '/', then '*', '+' and '-' in nested loops, so each operand between any
            // two of these operators is handled once, with its brackets still attached. Example:
            // A1*B1+C1-D1/E1 yields A1, B1, C1, D1 and E1.
            string[] formtlaParts = strformulaString.Split('/');

            foreach (string formtlaPart in formtlaParts)
            {
                string[] devPart = formtlaPart.Split('*');
                foreach (string devpart in devPart)
                {
                    string[] astPart = devpart.Split('+');
                    foreach (string astpart in astPart)
                    {
                        string[] pPart = astpart.Split('-');
                        foreach (string ppart in pPart)
                        {
                            string devPt = ppart;
                            // A SUM operand is expanded: the text between the first '(' and the
                            // first ')' after SUM is split at commas, and each piece is treated as
                            // a range or a single cell. Example: SUM(B1:B3,C5 gets ')' appended
                            // and yields B1:B3 and C5.
                            if (devPt.StartsWith("SUM"))
                            {
                                try
                                {
                                    if (!devPt.Contains(')'))
                                    {
                                        devPt = devPt + ")";
                                    }
                                    int ind1 = devPt.IndexOf('(', devPt.IndexOf("SUM"));
                                    int ind2 = devPt.IndexOf(')', devPt.IndexOf("SUM"));
                                    string formtlaPartFinal = devPt.Substring(ind1 + 1, ind2 - ind1 - 1);

                                    List<string> ranges = formtlaPartFinal.Split(',').ToList();
                                    if (ranges != null && ranges.Count > 0)
                                    {
                                        foreach (var rangetext in ranges)
                                        {
                                            if (rangetext.Contains(':'))
                                            {
                                                string range1, range2;
                                                range1 = rangetext.Split(':')[0];
                                                range2 = rangetext.Split(':')[1];
                                                // Ranges inside SUM are always read from currws.
                                                // This is the sheet the formula's first sheet
                                                // prefix names, else the starting sheet, unless an
                                                // earlier operand with a sheet prefix changed it.
                                                Range rng = currws.get_Range(range1, range2);
                                                // For each cell in the range, a cell GetFormula
                                                // rejects is a leaf added as currws.Name!ColRow. A
                                                // qualifying formula cell is traced recursively
                                                // unless skipHidden is set and its row is hidden, in
                                                // which case it adds nothing.
                                                foreach (Range cellRange in rng)
                                                {
                                                    Range currCell = cellRange;
                                                    string formula = GetFormula(ref currCell);

                                                    if (string.IsNullOrEmpty(formula))
                                                    {
                                                        formulaCells.Add(currws.Name + "!" + cellRange.Column.Chr() + cellRange.Row);
                                                    }
                                                    else
                                                    {
                                                        bool calCulate = true;
                                                        if (skipHidden == true)
                                                        {

                                                            // If the row is hidden
                                                            if (Convert.ToBoolean(cellRange.EntireRow.Hidden))
                                                                calCulate = false;
                                                        }
                                                        if (calCulate)
                                                            GetFormulaChildren(formula, currws.Name, ref formulaCells, skipHidden);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A single cell inside SUM is read from currws
                                                // whether or not its text contains '!'.
                                                Range currRng = null;

                                                if (rangetext.Contains('!'))
                                                {
                                                    currRng = (Range)currws.get_Range(rangetext, System.Reflection.Missing.Value);
                                                }
                                                else
                                                {
                                                    currRng = (Range)currws.get_Range(rangetext, System.Reflection.Missing.Value);
                                                }
                                                string formula = GetFormula(ref currRng);

                                                if (string.IsNullOrEmpty(formula))
                                                {
                                                    formulaCells.Add(currws.Name + "!" + currRng.Column.Chr() + currRng.Row);
                                                }
                                                else
                                                {
                                                    bool calCulate = true;
                                                    if (skipHidden == true)
                                                    {

                                                        // If the row is hidden
                                                        if (Convert.ToBoolean(currRng.EntireRow.Hidden))
                                                            calCulate = false;
                                                    }
                                                    if (calCulate)
                                                        GetFormulaChildren(formula, currws.Name, ref formulaCells, skipHidden);
                                                }
                                            }
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure in this SUM operand records the original formula
                                    // once under the starting sheet name; the remaining operands
                                    // are still processed.
                                    string strException = sheetName + "!" + "~~" + formulaString;
                                    if (!lstException.Contains(strException))
                                    {
                                        lstException.Add(strException);
                                    }
                                }

                            }
                            else
                            {

                                try
                                {
                                    // A non-SUM operand loses every leading '(' and trailing ')'
                                    // left over from the earlier unwrapping; for example, (A1
                                    // becomes A1 and B1) becomes B1.
                                    string dt = devPt;
                                    dt = dt.TrimStart('(');
                                    dt = dt.TrimEnd(')');

                                    string[] tmpDStrings;
                                    // To handle external link formulas
                                    if (dt.Contains('!'))
                                    {
                                        // For Sheet!A1 the quotes are dropped and currws switches
                                        // to that sheet for this operand and for all later ones;
                                        // if the lookup throws, the error is ignored and currws
                                        // and dt stay unchanged.
                                        dt = dt.Replace("'", string.Empty);
                                        tmpDStrings = dt.Split('!');
                                        try
                                        {
                                            currws = CommonData._WORKBOOK.Sheets[tmpDStrings[0]] as Worksheet;
                                            dt = tmpDStrings[1];
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // Empty operands are skipped, such as the piece before the
                                    // leading minus in =-A1.
                                    if (string.IsNullOrEmpty(dt))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        double number;
                                        double result = -4;

                                        // Numeric constants such as 100 or 0.5 parse as doubles
                                        // and are skipped, since they refer to no cell.
                                        if (Double.TryParse(dt, out number))
                                        {
                                            if (number != result)
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    // Text that is not an address, such as a function name left in
                                    // the operand, makes get_Range throw, and the catch records
                                    // the formula.
                                    Range currRng = (Range)currws.get_Range(dt, System.Reflection.Missing.Value);
                                    string formula = GetFormula(ref currRng);

                                    if (string.IsNullOrEmpty(formula))
                                    {
                                        // Where we are adding child cells to the collection
                                        formulaCells.Add(currws.Name + "!" + currRng.Column.Chr() + currRng.Row);
                                    }
                                    else
                                    {
                                        bool calCulate = true;
                                        if (skipHidden == true)
                                        {

                                            // If the row is hidden
                                            if (Convert.ToBoolean(currRng.EntireRow.Hidden))
                                                calCulate = false;
                                        }

                                        if (calCulate)
                                            GetFormulaChildren(formula, currws.Name, ref formulaCells, skipHidden);
                                    }


                                }

                                catch (Exception ex)
                                {
                                    // Records the starting sheet name and the unmodified formula,
                                    // not the rewritten text.
                                    string strException = sheetName + "!" + "~~" + formulaString;
                                    if (!lstException.Contains(strException))
                                    {
                                        lstException.Add(strException);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the cell's formula text only when the cell is locked, its interior ColorIndex is
        /// 37 and the formula starts with '='; otherwise it returns an empty string. Callers use
        /// that empty result both to skip cells and to mark leaves, so a cell that holds a formula
        /// but lacks the lock or the colour counts as an input cell.
        /// </summary>
        public static string GetFormula(ref Range tmpRng)
        {
            string Formula = string.Empty;
            if (Convert.ToBoolean(tmpRng.Locked) && Convert.ToInt32(tmpRng.Interior.ColorIndex) == 37)
            {
                string formula = tmpRng.Formula.ToNullString();
                if (formula != null && formula.StartsWith("="))
                {
                    Formula = formula;
                }
            }
            return Formula;
        }

        /// <summary>
        /// Single-sheet form of GenerateFormulaXml: it walks every layout table of the given sheet
        /// without the active, visibility or sheet-name filters and returns the relations instead
        /// of saving them. SheetName is left unset on each relation. Untraced formulas built up in
        /// lstException are written to a FormulaNotMapped file named from the executing assembly's
        /// directory.
        /// </summary>
        public static List<FormulaRelation> GenerateFormulaXml(Worksheet ws)
        {
            List<FormulaRelation> lstFormulaRelation = new List<FormulaRelation>();
            try
            {
                // Paired with RestoreSettings in the finally block, which runs before the list is
                // returned.
                iFile.Classes.CommonData.LoadOptimizedSettings();

                List<string> lstNotMapped = new List<string>();

                SheetDetails tmpSheet = null;
                SheetEditorBL sedBL = new SheetEditorBL();
                tmpSheet = sedBL.GetSheetDetails(ws.Name, true, true);

                foreach (LayoutDetails lyt in tmpSheet.Layouts)
                {
                    for (int colIndex = lyt.TablePlaceholder.StartCol.Asc();
                        colIndex <= lyt.TablePlaceholder.EndCol.Asc();
                        colIndex++)
                    {
                        for (int rowIndex = lyt.TablePlaceholder.StartRow;
                            rowIndex <= lyt.TablePlaceholder.EndRow;
                            rowIndex++)
                        {
                            Range cellRange = ws.get_Range(colIndex.Chr() + rowIndex, System.Reflection.Missing.Value);
                            string formula = GetFormula(ref cellRange);


                            if (string.IsNullOrEmpty(formula))
                                continue;

                            List<string> lstChildren = new List<string>();

                            GetFormulaChildren(formula, ws.Name, ref lstChildren, false);

                            FormulaRelation fRal = new FormulaRelation();
                            fRal.ParentCell = ws.Name + "!" + colIndex.Chr() + rowIndex;
                            fRal.Children = lstChildren;
                            fRal.LayoutName = lyt.LayoutName;

                            lstFormulaRelation.Add(fRal);


                        }
                    }

                }

                if (lstException != null && lstException.Count > 0)
                {
                    lstNotMapped.AddRange(lstException);
                }
                // Unlike the workbook-wide version, the file is written only when something could
                // not be mapped.
                if (lstNotMapped != null && lstNotMapped.Count > 0)
                {

                    // CodeBase is a file: URI, so after its directory is taken, the scheme prefix
                    // is removed and forward slashes become backslashes to form a local path;
                    // FormulaNotMapped is then appended directly to that text.
                    var fileName = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                    var fileLocation = fileName.Replace(@"file:\", "").Replace("/", @"\");
                    using (FileStream aFile = new FileStream(fileLocation + "FormulaNotMapped",
                        FileMode.Create, FileAccess.Write))
                    using (StreamWriter sw = new StreamWriter(aFile))
                    {
                        sw.Write(string.Join(Environment.NewLine, lstNotMapped.ToArray()));
                    }
                }
            }
            finally
            {
                CommonData.RestoreSettings();

            }
            return lstFormulaRelation;
        }
        /// <summary>
        /// Returns the stored relations for one layout on one sheet. The first successful call
        /// deserializes FormulaMapping.xml from the settings folder into CommonData.FormulaRelList,
        /// and later calls filter that cached list without reading the file. If loading fails, an
        /// empty list is returned and the cache stays null, so the next call tries the file again.
        /// </summary>
        public static List<FormulaRelation> GetFormulaRelationForLayout(string lytName, string sheetName)
        {

            XmlSerializer serializer;
            TextReader writer;
            Object obj;
            List<FormulaRelation> Records;
            if (CommonData.FormulaRelList == null)
            {
                try
                {
                    serializer = new XmlSerializer(typeof(List<FormulaRelation>));
                    writer = new StreamReader(CommonData.FolderSettingsPath + "FormulaMapping.xml");
                    obj = (List<FormulaRelation>)(serializer.Deserialize(writer));
                    CommonData.FormulaRelList = (List<FormulaRelation>)obj;
                    writer.Close();
                }
                catch
                {
                    return new List<FormulaRelation>();
                }

            }

            // FindAll builds a new list, possibly empty, so callers can add or remove items
            // without changing the cached list.
            Records = CommonData.FormulaRelList.FindAll(p => p.LayoutName == lytName && p.SheetName == sheetName);


            return Records;
        }
        /// <summary>
        /// Uses the same load-once caching as the two-argument overload, but matches the relations
        /// of every layout on the sheet.
        /// </summary>
        public static List<FormulaRelation> GetFormulaRelationForLayout(string sheetName)
        {
            XmlSerializer serializer;
            TextReader writer;
            Object obj;
            List<FormulaRelation> Records;
            if (CommonData.FormulaRelList == null)
            {
                try
                {
                    serializer = new XmlSerializer(typeof(List<FormulaRelation>));
                    writer = new StreamReader(CommonData.FolderSettingsPath + "FormulaMapping.xml");
                    obj = (List<FormulaRelation>)(serializer.Deserialize(writer));
                    CommonData.FormulaRelList = (List<FormulaRelation>)obj;
                    writer.Close();
                }
                catch
                {
                    return new List<FormulaRelation>();
                }

            }

            Records = CommonData.FormulaRelList.FindAll(p => p.SheetName == sheetName);

            return Records;
        }

        /// <summary>
        /// Decides whether a sheet's formulas need recalculation. It returns true for the sheet
        /// named CRR0100 and true when CommonData.tblcpydetails has any entry for the sheet;
        /// otherwise it returns true only if one of the sheet's layouts has a #TYPDIM# or #DYNDOM#
        /// placeholder in its Left region. Any exception is swallowed and the flag found so far is
        /// returned, false by default.
        /// </summary>
        public static bool IsFormulaToRecalculate(Worksheet currWs)
        {
            bool _isFormulaToRecualulate = false;
            try
            {
                if (currWs.Name == "CRR0100")
                {
                    _isFormulaToRecualulate = true;
                }
                else if (CommonData.tblcpydetails.Where(f => f.SheetName == currWs.Name).Count() == 0)
                {
                    LayoutEditorBL lytBL = new LayoutEditorBL();
                    // Layouts are loaded only when tblcpydetails has no entry for the sheet; the
                    // loop does not stop at the first match, so every layout is inspected.
                    List<LayoutDetails> layouts = lytBL.GetLayoutDetailsFromSheet(currWs.Name, true);

                    if (layouts != null && layouts.Count > 0)
                    {
                        foreach (LayoutDetails lyt in layouts)
                        {
                            var lstTdim = lyt.GetPlaceholderInRegion("#TYPDIM#", iFile.Classes.PlaceholderType.Left);
                            if (lstTdim != null && lstTdim.Count > 0)
                            {
                                _isFormulaToRecualulate = true;
                            }
                            var lstADom = lyt.GetPlaceholderInRegion("#DYNDOM#", iFile.Classes.PlaceholderType.Left);
                            if (lstADom != null && lstADom.Count > 0)
                            {
                                _isFormulaToRecualulate = true;
                            }
                        }
                    }
                }
                else
                    _isFormulaToRecualulate = true;
            }
            catch
            {
            }
            return _isFormulaToRecualulate;
        }

        /// <summary>
        /// Reports whether any child cell of the formula at colName and row has a non-empty value.
        /// The parent is looked up among the relations of lyt's layout; a null relation list, no
        /// matching relation or no children gives false. Children that CheckPrimaryElement reports
        /// as disabled or holding their default value count as empty, and the loop stops at the
        /// first child that has a value.
        /// </summary>
        public static bool IsFormulaHasValue(string colName, int row, Worksheet wSheet,
            LayoutDetails lyt, List<FormulaRelation> lstFormRelation)
        {
            List<FormulaRelation> relatives = new List<FormulaRelation>();
            if (lstFormRelation != null && lstFormRelation.Count > 0)
            {
                relatives = lstFormRelation.FindAll(p =>
                    p.LayoutName == lyt.LayoutName);
                if (relatives == null)
                {
                    relatives = new List<FormulaRelation>();
                }
            }

            string sheetName = wSheet.Name;
            FormulaRelation relatives1 = new FormulaRelation();
            bool bIsFormulaHasValue = false;
            // Example: colName C and row 12 on sheet Data look for the ParentCell Data!C12.
            relatives1 = relatives.Find(p => p.ParentCell == sheetName + "!" + colName + row);

            if (relatives1 == null || relatives1.Children.Count == 0)
                return false;
            string sheetNameFormRef = string.Empty;
            string parCell = string.Empty;
            string sCellValue = string.Empty;
            foreach (string item in relatives1.Children)
            {
                // Each child is split at '!' into its sheet and address; a child on another sheet
                // is read from that sheet, and any error there leaves its value empty.
                sheetNameFormRef = item.Split('!')[0];
                parCell = item.Split('!')[1];
                sCellValue = string.Empty;
                if (sheetNameFormRef != sheetName)
                {
                    try
                    {
                        Worksheet resultworksheet = CommonData._WORKBOOK.Sheets[sheetNameFormRef] as Worksheet;
                        if (!CheckPrimaryElement.IsCellDisable(parCell, resultworksheet) && !CheckPrimaryElement.IsCurrentCellWithDefaultValue(parCell,
                        resultworksheet))
                        {
                            sCellValue = resultworksheet.get_Range(parCell, Type.Missing).Value2.ToNullString();
                            resultworksheet = null;
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    if (!CheckPrimaryElement.IsCellDisable(parCell, wSheet) && !CheckPrimaryElement.IsCurrentCellWithDefaultValue(parCell,
                    wSheet))
                    {
                        sCellValue = wSheet.get_Range(parCell, Type.Missing).Value2.ToNullString();
                    }
                }

                if (!string.IsNullOrEmpty(sCellValue))
                {
                    bIsFormulaHasValue = true;
                    break;
                }
            }

            return bIsFormulaHasValue;
        }
    }
}
