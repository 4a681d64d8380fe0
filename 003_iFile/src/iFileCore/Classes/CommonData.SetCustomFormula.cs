/*
 * Builds Excel formulas from the rules in _CustomFormulaSheet. For each rule it finds cells on a
 * source sheet whose row label element or column header member appears in the rule, and writes
 * references to them into matching cells of a destination sheet. A first pass caches SheetDetails
 * for the visible, active sheets with layouts that the rules name; a second pass handles each rule
 * in turn. The source layouts are scanned into one FormulaSyntax string of quoted sheet
 * references, with the rule's operators and "@" between pieces. The destination layouts are then
 * scanned for a row matching DestinationPrimary or columns matching DestinationDimension, and the
 * pieces are written in order as "=" plus the piece text. Any exception is logged and rethrown.
 */
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        #region Custom Formula

        /// <summary>
        /// Set formula in destination sheet
        /// </summary>
        public static void SetCustomFormula()
        {
            // Used here just to load SheetDetails in the first pass.
            SheetEditorBL SheetEditorBL = new SheetEditorBL();

            try
            {
                // With no rules loaded the method does nothing.
                if (_CustomFormulaSheet != null)
                {
                    // Keyed by SheetDetails.SheetName. The second pass looks each rule's sheet
                    // names up here, so a rule whose sheet was never added is skipped quietly.
                    Dictionary<string, SheetDetails> dicExSheets = new Dictionary<string, SheetDetails>();
                    foreach (var item in _CustomFormulaSheet)
                    {
                        List<string> lstSheetName = new List<string>();
                        lstSheetName.Add(item.SourceSheet);
                        // A rule whose source and destination are the same sheet adds that name
                        // once.
                        if (lstSheetName.Contains(item.DestinationSheet) == false)
                        {
                            lstSheetName.Add(item.DestinationSheet);
                        }

                        foreach (string strSheetName in lstSheetName)
                        {
                            // A name already cached is not loaded again, even when several rules
                            // share it.
                            if (dicExSheets.ContainsKey(strSheetName) == false)
                            {
                                Microsoft.Office.Interop.Excel.Worksheet objWs = null;
                                try
                                {
                                    // The Sheets indexer throws when no sheet has this name. The
                                    // catch turns that into skipping the name, so the rules that
                                    // use it are skipped later.
                                    objWs = _WORKBOOK.Sheets[strSheetName] as Excel.Worksheet;
                                }
                                catch
                                {
                                    continue;
                                }
                                // Hidden and very hidden sheets are left out of the cache, so no
                                // rule reads or writes them.
                                if (objWs.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                                {
                                    continue;
                                }

                                // Only details that exist, are active and have at least one layout
                                // are cached, because every cell scan below is driven by the
                                // layouts.
                                SheetDetails sheetDetails = SheetEditorBL.GetSheetDetails(objWs.Name, true, true);
                                if (sheetDetails != null && sheetDetails.IsActive == true && sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                                {
                                    dicExSheets.Add(sheetDetails.SheetName, sheetDetails);
                                }
                            }

                        }
                    }

                    // Second pass: each rule builds its own FormulaSyntax from its source sheet
                    // and then writes it to its destination sheet.
                    foreach (var item in _CustomFormulaSheet)
                    {
                        // A rule whose source or destination sheet did not reach the cache is
                        // skipped without error.
                        SheetDetails SourceSheetDetails = null;
                        if (dicExSheets.ContainsKey(item.SourceSheet))
                        {
                            SourceSheetDetails = dicExSheets[item.SourceSheet];
                        }
                        if (SourceSheetDetails == null)
                        {
                            continue;
                        }

                        SheetDetails DestinationSheetDetails = null;
                        if (dicExSheets.ContainsKey(item.DestinationSheet))
                        {
                            DestinationSheetDetails = dicExSheets[item.DestinationSheet];
                        }
                        if (DestinationSheetDetails == null)
                        {
                            continue;
                        }

                        // Collects references from every source layout of this rule and is reset
                        // only when the next rule starts.
                        string FormulaSyntax = string.Empty;
                        // The worksheets are fetched again by name for cell access; the cached
                        // details only describe the layouts.
                        var objExcelWorkSheet = _WORKBOOK.Sheets[SourceSheetDetails.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                        var objExcelDestinationSheet = _WORKBOOK.Sheets[DestinationSheetDetails.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;

                        // The source sheet stays unlocked while its labels are read and
                        // negative-value comments are added, and is locked again after all its
                        // layouts are scanned.
                        Startup.UnlockAllSheets(objExcelWorkSheet.Name);
                        foreach (var lay in SourceSheetDetails.Layouts)
                        {
                            // strLeftPrimary names the column the row labels are read from, and
                            // topDomainRow the row the column headers are read from.
                            Placeholder objPrimaryPlaceholder = lay.GetPrecedencePlaceholder("#PRIM#");
                            string strLeftPrimary = lay.GetLeftPrimaryCol();
                            int topPrimaryRow = lay.GetTopPrimaryRow();

                            Placeholder objDomainPlaceholder = lay.GetPrecedencePlaceholder("#DOM#");
                            string strLeftDomain = lay.GetLeftDomainCol();
                            int topDomainRow = lay.GetTopDomainRow();

                            // Both the row scan and the column-header scan run only for layouts
                            // whose primary placeholder is vertical; other layouts add nothing to
                            // the formula.
                            if (lay.IsPlaceholderVertical(objPrimaryPlaceholder))
                            {
                                // The rule's source text becomes token lists. Below, a token that
                                // is +, -, * or / counts as an operator, and any other token is
                                // compared with an element or member id.
                                List<string> lstSourcePrimary = CommonData.GetSourcePrimary(item.SourcePrimary);
                                List<string> lstSourceDimension = CommonData.GetSourceDimension(item.SourceDimension);

                                // The table is walked column by column and, within a column, top
                                // to bottom, which fixes the order of the references. Column
                                // letters go to numbers with Asc() for the loop and back with
                                // Chr() for the address.
                                for (int col = lay.TablePlaceholder.StartCol.Asc(); col <= lay.TablePlaceholder.EndCol.Asc(); col++)
                                {
                                    // Ids already referenced in this column. It is reset per
                                    // column, so the same element can be used once in each column.
                                    List<string> lstPrimary = new List<string>();
                                    for (int row = lay.TablePlaceholder.StartRow; row <= lay.TablePlaceholder.EndRow; row++)
                                    {
                                        // The label cell in the left primary column identifies the
                                        // row's element; rows with a blank label are skipped.
                                        string el = Convert.ToString(objExcelWorkSheet.Range[strLeftPrimary + row].Value2);
                                        if (string.IsNullOrEmpty(el))
                                        {
                                            continue;
                                        }

                                        PrimaryElement primary = new PrimaryElement();
                                        primary.SetElHrfLabRol(el);

                                        int countC = 0;
                                        string strColumnNameLetter = string.Empty;
                                        string operatorVal = string.Empty;
                                        string strElval = primary.ElHref.ElementId();
                                        // Either label-role suffix marks a period start row, which
                                        // gets ":P" appended. A rule can then name the start row
                                        // and the end row of one element separately: id X in a
                                        // start row compares as "X:P".
                                        if (primary.LabelRole.EndsWith("ReportingPeriodStartLabel") || primary.LabelRole.EndsWith("http://www.xbrl.org/2003/role/periodStartLabel"))
                                        {
                                            strElval = strElval + ":P";
                                        }

                                        // countC counts the tokens passed before the match,
                                        // operators included. operatorVal keeps the last operator
                                        // passed, so a matched element takes the operator just
                                        // before it in the rule. With tokens A, +, B, the row
                                        // holding B passes A and + (countC 2, operatorVal "+")
                                        // before it matches.
                                        foreach (var op in lstSourcePrimary)
                                        {
                                            if (op == "+" || op == "-" || op == "*" || op == "/")
                                            {
                                                operatorVal = op;
                                            }

                                            // Row matching applies only when the rule has no
                                            // source dimension; otherwise the header scan below
                                            // does the matching.
                                            if (strElval == op && string.IsNullOrEmpty(item.SourceDimension))
                                            {
                                                // On a duplicate in this column the continue moves
                                                // to the next token, which cannot equal this id
                                                // unless the rule repeats it, so the row adds
                                                // nothing.
                                                if (lstPrimary.Contains(strElval))
                                                {
                                                    continue;
                                                }
                                                lstPrimary.Add(strElval);

                                                strColumnNameLetter = string.Empty;
                                                // The operator is appended only when the match was
                                                // not the first token and the formula already has
                                                // text, so nothing is put in front of the first
                                                // reference.
                                                if (countC > 0 && FormulaSyntax != string.Empty)
                                                {
                                                    FormulaSyntax = FormulaSyntax + operatorVal;
                                                }

                                                // The reference part is "!" plus the column letter
                                                // and the row, for example "!C5" for column C, row
                                                // 5.
                                                strColumnNameLetter = strColumnNameLetter + "!" + ((col).Chr()) + (row);

                                                // "@" goes after the operator and before the new
                                                // reference. With tokens A, +, B in rows 5 and 6 of
                                                // column C on sheet S, FormulaSyntax grows from
                                                // "'S'!C5" to "'S'!C5+@'S'!C6". The destination side
                                                // splits on "@" to get its pieces.
                                                if (string.IsNullOrEmpty(FormulaSyntax) == false && operatorVal != string.Empty)
                                                {
                                                    FormulaSyntax = FormulaSyntax + "@";
                                                }

                                                if (strColumnNameLetter != string.Empty)
                                                {
                                                    FormulaSyntax = FormulaSyntax + "'" + objExcelWorkSheet.Name + "'" + strColumnNameLetter;
                                                }

                                                // A subtracted element gets a comment on its row's
                                                // cell in the primary placeholder's start column.
                                                // The range is passed by ref because
                                                // AddNegativeValueComment takes it that way.
                                                if (operatorVal == "-")
                                                {
                                                    Excel.Range objRange = objExcelWorkSheet.Range[objPrimaryPlaceholder.StartCol + row];

                                                    CommentData.AddNegativeValueComment(ref objRange);
                                                }

                                                // Only the first matching token of the rule is used
                                                // for a row.
                                                break;
                                            }
                                            else
                                            {
                                                // Every token that does not match, whether operator
                                                // or id, raises countC.
                                                countC++;
                                            }
                                        }
                                    }
                                }

                                // The header scan runs when the rule names a source dimension. It
                                // goes row by row and, within a row, column by column.
                                if (string.IsNullOrEmpty(item.SourceDimension) == false)
                                {
                                    for (Int32 row = lay.TablePlaceholder.StartRow; row <= lay.TablePlaceholder.EndRow; row++)
                                    {
                                        for (int layCol = lay.TablePlaceholder.StartCol.Asc(); layCol <= lay.TablePlaceholder.EndCol.Asc(); layCol++)
                                        {
                                            int countC = 0;
                                            string strColumnNameLetter = string.Empty;
                                            string operatorVal = string.Empty;

                                            // The column's header at topDomainRow decides whether
                                            // the column matches; columns with an empty header are
                                            // skipped for this row.
                                            string DimensionVal = Convert.ToString(objExcelWorkSheet.Range[layCol.Chr() + topDomainRow].Value2);
                                            if (string.IsNullOrEmpty(DimensionVal))
                                            {
                                                continue;
                                            }
                                            DomainElement domain = new DomainElement();

                                            // A header may hold several members. Empty ones and
                                            // those on the consolidated or restated dimension are
                                            // ignored, and the last remaining one is used.
                                            List<DomainElement> domainList = DomainElement.GetDomainList(DimensionVal);
                                            foreach (var item1 in domainList)
                                            {
                                                if (item1.IsDomainElementEmpty())
                                                {
                                                    continue;
                                                }
                                                if (item1.DimHref.ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                                                {
                                                    continue;
                                                }
                                                if (item1.DimHref.ElementId() == TaxonomyLoader.InstanceContext.RestatedDimensionId)
                                                {
                                                    continue;
                                                }
                                                domain = item1;
                                            }

                                            // The same token scan as in the row branch, here
                                            // comparing the chosen member's id with each token.
                                            foreach (string op in lstSourceDimension)
                                            {
                                                if (op == "+" || op == "-" || op == "*" || op == "/")
                                                {
                                                    operatorVal = op;
                                                }

                                                // If no member is left, domain keeps its default and
                                                // the column matches nothing. Matching applies only
                                                // when the rule has no source primary.
                                                if (domain.DomHref != null && domain.DomHref.ElementId() == op && string.IsNullOrEmpty(item.SourcePrimary))
                                                {

                                                    strColumnNameLetter = string.Empty;
                                                    // As in the primary branch, no operator is put in
                                                    // front of the first reference of the whole formula
                                                    // even if countC is above zero.
                                                    if (countC > 0 && FormulaSyntax != string.Empty)
                                                    {
                                                        FormulaSyntax = FormulaSyntax + operatorVal;
                                                    }

                                                    // The reference points to the data cell in this row
                                                    // and column, not to the header cell.
                                                    strColumnNameLetter = strColumnNameLetter + "!" + (layCol.Chr()) + (row);
                                                    if (string.IsNullOrEmpty(FormulaSyntax) == false && operatorVal != string.Empty)
                                                    {
                                                        FormulaSyntax = FormulaSyntax + "@";
                                                    }

                                                    FormulaSyntax = FormulaSyntax + "'" + objExcelWorkSheet.Name + "'" + strColumnNameLetter;

                                                    break;
                                                }
                                                else
                                                {
                                                    countC++;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        // The source sheet is locked again once all its layouts have been read.
                        Startup.LockAllSheets(objExcelWorkSheet.Name);
                        // A rule whose source produced no reference writes nothing.
                        if (string.IsNullOrEmpty(FormulaSyntax))
                        {
                            continue;
                        }

                        //Set Formula in given range
                        int indexC = 0;
                        // indexC and indexD count the "@" pieces already used by the row writes
                        // and the column writes. They are declared per rule and kept across
                        // destination layouts, so a later layout continues with the next unused
                        // piece.
                        int indexD = 0;

                        // The same placeholder lookups as on the source side, now computed from
                        // each destination layout.
                        foreach (var lay in DestinationSheetDetails.Layouts)
                        {
                            Placeholder objPrimaryPlaceholder = lay.GetPrecedencePlaceholder("#PRIM#");
                            string strLeftPrimary = lay.GetLeftPrimaryCol();
                            int topPrimaryRow = lay.GetTopPrimaryRow();

                            Placeholder objDomainPlaceholder = lay.GetPrecedencePlaceholder("#DOM#");
                            string strLeftDomain = lay.GetLeftDomainCol();
                            int topDomainRow = lay.GetTopDomainRow();

                            // Only vertical destination layouts receive formulas.
                            if (lay.IsPlaceholderVertical(objPrimaryPlaceholder))
                            {

                                // Searches for the first label row whose id, with ":P" for start
                                // labels, equals DestinationPrimary. This applies only when the
                                // rule has no destination dimension.
                                for (Int32 row = lay.TablePlaceholder.StartRow; row <= lay.TablePlaceholder.EndRow; row++)
                                {
                                    bool isReportStartPeriod = false;
                                    string el = Convert.ToString(objExcelDestinationSheet.Range[strLeftPrimary + row].Value2);
                                    if (string.IsNullOrEmpty(el))
                                    {
                                        continue;
                                    }

                                    PrimaryElement primary = new PrimaryElement();
                                    primary.SetElHrfLabRol(el);

                                    string strElval = primary.ElHref.ElementId();
                                    if (primary.LabelRole.EndsWith("ReportingPeriodStartLabel") || primary.LabelRole.EndsWith("http://www.xbrl.org/2003/role/periodStartLabel"))
                                    {
                                        strElval = strElval + ":P";
                                    }

                                    if (strElval == item.DestinationPrimary && string.IsNullOrEmpty(item.DestinationDimension))
                                    {
                                        // The label one row up is checked. If it has the same
                                        // element href with a role containing PeriodStartWord, and
                                        // this row's role contains PeriodEndWord, this row is
                                        // skipped and the search goes on.
                                        string periodVal = Convert.ToString(objExcelDestinationSheet.Range[strLeftPrimary + (row - 1)].Value2);
                                        if (string.IsNullOrEmpty(periodVal) == false)
                                        {
                                            PrimaryElement primaryPeriod = new PrimaryElement();
                                            primaryPeriod.SetElHrfLabRol(periodVal);
                                            if (primaryPeriod.ElHref == primary.ElHref && primaryPeriod.LabelRole.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord) && primary.LabelRole.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord))
                                            {
                                                continue;
                                            }
                                        }
                                        // The destination sheet is unlocked only once a row has
                                        // matched, and it is locked again before the break.
                                        Startup.UnlockAllSheets(objExcelDestinationSheet.Name);
                                        // The pieces of the formula, written one per cell across
                                        // the matched row.
                                        string[] sourceLeft = FormulaSyntax.Split('@');
                                        // Each column of the matched row takes the next "@" piece
                                        // in turn. Columns past the last piece are left as they
                                        // are.
                                        for (int layCol = lay.TablePlaceholder.StartCol.Asc(); layCol <= lay.TablePlaceholder.EndCol.Asc() && indexC < sourceLeft.Length; layCol++)
                                        {
                                            Excel.Range rangeTo = objExcelDestinationSheet.Range[((layCol).Chr()) + row];
                                            #region Above element formula will get and syntax synchronize left primary
                                            // Reads any formula already in the target cell; the
                                            // range is passed by ref.
                                            string formulaByCell = ZeroFormulaCalculation.GetFormulaForCell(ref rangeTo);
                                            // A cell that already holds a formula keeps it unless
                                            // the rule has a source primary, in which case it is
                                            // overwritten.
                                            if (string.IsNullOrEmpty(formulaByCell) || string.IsNullOrEmpty(item.SourcePrimary) == false)
                                            {
                                                // The piece is prefixed with "=" so that it is
                                                // written as a formula.
                                                CalculationSheetHelper.SetFormulaFormatForRange(false, rangeTo, "=" + sourceLeft[indexC], false, out isReportStartPeriod);

                                                // get_Offset(-1, 0) is the cell directly above. If
                                                // it has a dotted down-diagonal border, both dotted
                                                // diagonals are copied onto the target cell.
                                                XlLineStyle objExcelBorder = (XlLineStyle)rangeTo.get_Offset(-1, 0).Borders[XlBordersIndex.xlDiagonalDown].LineStyle;
                                                if (objExcelBorder == XlLineStyle.xlDot)
                                                {
                                                    rangeTo.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                                                    rangeTo.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                                                }
                                            }
                                            #endregion

                                            // Advances after every column, whether or not a
                                            // formula was written, so a cell that keeps its
                                            // formula still uses up a piece.
                                            indexC++;
                                        }

                                        // When the rule reads and writes the same sheet, the
                                        // matched row's cell in the primary placeholder's start
                                        // column gets the total background colour.
                                        if (item.SourceSheet == item.DestinationSheet)
                                        {
                                            objExcelDestinationSheet.Range[objPrimaryPlaceholder.StartCol + row].Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
                                        }

                                        Startup.LockAllSheets(objExcelDestinationSheet.Name);

                                        // Only the first qualifying row in each layout receives
                                        // pieces.
                                        break;
                                    }
                                }

                                // Column write: each table row can receive one formula, in the
                                // first column whose header member equals DestinationDimension.
                                if (string.IsNullOrEmpty(item.DestinationDimension) == false)
                                {
                                    string[] sourceLeft = FormulaSyntax.Split('@');
                                    for (int row = lay.TablePlaceholder.StartRow; row <= lay.TablePlaceholder.EndRow; row++)
                                    {
                                        // Unlocked at the start of every row; the matching lock
                                        // below runs only when a column matches.
                                        Startup.UnlockAllSheets(objExcelDestinationSheet.Name);
                                        for (int layCol = lay.TablePlaceholder.StartCol.Asc(); layCol <= lay.TablePlaceholder.EndCol.Asc(); layCol++)
                                        {
                                            bool isReportStartPeriod = false;
                                            // The member is read from the destination sheet's
                                            // header row at topDomainRow, which was computed from
                                            // the destination layout.
                                            string dimensionn = Convert.ToString(objExcelDestinationSheet.Range[layCol.Chr() + topDomainRow].Value2);
                                            if (string.IsNullOrEmpty(dimensionn))
                                            {
                                                continue;
                                            }

                                            DomainElement domain = new DomainElement();

                                            // Same member choice as on the source side: empty,
                                            // consolidated and restated members are ignored, and
                                            // the last remaining one is used.
                                            List<DomainElement> domainList = DomainElement.GetDomainList(dimensionn);
                                            foreach (var item1 in domainList)
                                            {
                                                if (item1.IsDomainElementEmpty())
                                                {
                                                    continue;
                                                }
                                                if (item1.DimHref.ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                                                {
                                                    continue;
                                                }
                                                if (item1.DimHref.ElementId() == TaxonomyLoader.InstanceContext.RestatedDimensionId)
                                                {
                                                    continue;
                                                }
                                                domain = item1;
                                            }

                                            string strElval = string.Empty;
                                            // A header with no eligible member is compared as "0",
                                            // so such a column matches only a rule whose
                                            // DestinationDimension is "0".
                                            if (domain.DomHref == null)
                                            {
                                                strElval = "0";
                                            }
                                            else
                                            {
                                                strElval = domain.DomHref.ElementId();
                                            }

                                            // A match also needs an empty DestinationPrimary and
                                            // an unused piece; once indexD reaches the piece
                                            // count, no more cells are written.
                                            if (strElval == item.DestinationDimension && string.IsNullOrEmpty(item.DestinationPrimary) && indexD < sourceLeft.Length)
                                            {
                                                Startup.UnlockAllSheets(objExcelDestinationSheet.Name);
                                                Excel.Range rangeTo = objExcelDestinationSheet.Range[layCol.Chr() + row];
                                                // Only cells with a solid interior pattern are
                                                // written. Other matching cells still use up a
                                                // piece, because indexD advances below in either
                                                // case.
                                                if ((XlPattern)rangeTo.Interior.Pattern == XlPattern.xlPatternSolid)
                                                {
                                                    #region Above element formula will get and syntax synchronize left primary
                                                    string formulaByCell = ZeroFormulaCalculation.GetFormulaForCell(ref rangeTo);
                                                    // A cell with no formula takes the piece directly.
                                                    if (string.IsNullOrEmpty(formulaByCell))
                                                    {
                                                        CalculationSheetHelper.SetFormulaFormatForRange(false, rangeTo, "=" + sourceLeft[indexD], false, out isReportStartPeriod);
                                                    }
                                                    else
                                                    {
                                                        // If the target already holds a formula, it is
                                                        // overwritten only when the cell one column to the
                                                        // left has none. The dotted diagonals are then
                                                        // copied from the cell above. For example, D7 with a
                                                        // formula and C7 empty gets "=" plus the piece.
                                                        int reducedLayCol = layCol - 1;
                                                        Excel.Range rangeReducedColTo = objExcelDestinationSheet.Range[reducedLayCol.Chr() + row];
                                                        string reducedFormulaByCell = ZeroFormulaCalculation.GetFormulaForCell(ref rangeReducedColTo);
                                                        if (string.IsNullOrEmpty(reducedFormulaByCell))
                                                        {
                                                            CalculationSheetHelper.SetFormulaFormatForRange(false, rangeTo, "=" + sourceLeft[indexD], false, out isReportStartPeriod);

                                                            XlLineStyle objExcelBorder = (XlLineStyle)rangeTo.get_Offset(-1, 0).Borders[XlBordersIndex.xlDiagonalDown].LineStyle;
                                                            if (objExcelBorder == XlLineStyle.xlDot)
                                                            {
                                                                rangeTo.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;
                                                                rangeTo.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                                                            }
                                                        }
                                                    }

                                                    #endregion
                                                }

                                                // As in the row branch, the label cell is coloured
                                                // as a total when source and destination are the
                                                // same sheet.
                                                if (item.SourceSheet == item.DestinationSheet)
                                                {
                                                    objExcelDestinationSheet.Range[objPrimaryPlaceholder.StartCol + row].Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
                                                }

                                                // The piece is used up even if the cell was not
                                                // written. The break leaves the row after its first
                                                // matching column, so the next row takes the next
                                                // piece.
                                                indexD++;
                                                Startup.LockAllSheets(objExcelDestinationSheet.Name);

                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown with throw; which keeps its original
                // stack trace for the caller.
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                throw;
            }
        }

        #endregion
    }
}
