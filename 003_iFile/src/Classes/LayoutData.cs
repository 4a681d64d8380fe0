/*
 * Reads layout tables from Excel worksheets and turns each data cell into a LayoutCellProperties
 * record that carries its XBRL primary element, dimensions, unit, scale and period, collecting
 * validation errors as it goes. It also keeps three bookkeeping sheets in the workbook in
 * CommonData._WORKBOOK: custom datapoint rows on the line-items sheet, and textblock and footnote
 * rows on their own sheets, each keyed by cell address and sheet name. Long texts are split over
 * columns D onward, and each piece is prefixed with a padding string that the readers strip off
 * again. The readers skip rows with an empty key field, so a list position need not equal the
 * sheet row: some deleters rebuild the row as 2 plus the list index, while others search the sheet
 * with FindTextRow. GetLayoutXbrlData calls GetCustomDatapointList so that stored per-cell
 * overrides can replace the header-derived primary element and dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ZenvaNia.Classes;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using TaxonomyLoader;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;


namespace iFile.Classes
{
    /// <summary>
    /// Has only static members and keeps no state of its own; every sheet-backed method looks up
    /// its worksheet in CommonData._WORKBOOK by name, so a workbook must be assigned there before
    /// any of them is called.
    /// </summary>
    public class LayoutData
    {
        /// <summary>
        /// Appended to the global unit for per-share data types in GetUnitForCell, so a global unit
        /// "USD" yields "USD per Share".
        /// </summary>
        public const string PerShareLabel = " per Share";

        /// <summary>
        /// Reads the header strips around lyt.TablePlaceholder: primary element, domain, scale,
        /// unit, dates and line number on the left (one value per table row) and on the top (one
        /// value per table column). It then walks the table row by row and column by column,
        /// building one LayoutCellProperties for each visible cell that resolves to a taxonomy
        /// element. getInstanceData adds checks on the entered values and may skip disabled or zero
        /// cells; getCustomPlaceholders adds the combined #CustPlc# labels. Errors go to
        /// layoutErrors, and lstFormRelation is used only for zero-valued formula cells.
        /// </summary>
        public static List<LayoutCellProperties> GetLayoutXbrlData(Microsoft.Office.Interop.Excel.Worksheet wSheet, LayoutDetails lyt, DateTime globalStartDate, DateTime globalEndDate, string globalUnit, string globalScale, bool getInstanceData, bool getCustomPlaceholders, out List<ErrorResult> layoutErrors, List<FormulaRelation> lstFormRelation = null)
        {
            // Each attempt rebuilds every list from the sheet. An exception anywhere in an attempt
            // calls CommonData.GcCollect and starts over, and after five failed attempts the last
            // exception is rethrown to the caller.
            int repeatCount = 0;
            Exception exThrown = null;
            while (repeatCount < 5)
            {
                try
                {
                    List<LayoutCellProperties> lstLayoutCellProperties = new List<LayoutCellProperties>();
                    // Assigned afresh at the start of every attempt, so errors gathered by a
                    // failed attempt are dropped and only the successful attempt's errors reach
                    // the caller.
                    layoutErrors = new List<ErrorResult>();

                    // The left strip is located by column letters and the top strip by row
                    // numbers; all ranges below are built by joining a column letter and a row
                    // number into an A1 address.
                    string leftPrimaryCol = lyt.GetLeftPrimaryCol();
                    string leftDomainCol = lyt.GetLeftDomainCol();
                    int topPrimaryRow = lyt.GetTopPrimaryRow();
                    int topDomainRow = lyt.GetTopDomainRow();

                    // Each has* flag records whether the matching optional placeholder exists.
                    // When it is false, the per-cell value below is an empty string and the global
                    // or top-level setting is kept.
                    bool hasScaleLeft = false;
                    bool hasUnitLeft = false;
                    bool hasStartDateLeft = false;
                    bool hasEndDateLeft = false;
                    bool hasLineNumberLeft = false;

                    List<string> lstPrimaryElementLeft = new List<string>();
                    List<PrimaryElement> lstPrimaryHrefAvailableLeft = new List<PrimaryElement>();
                    List<string> lstLeftDomainLabels = new List<string>();
                    List<string> lstScaleLeft = new List<string>();
                    List<string> lstUnitLeft = new List<string>();
                    List<string> lstStartDateLeft = new List<string>();
                    List<string> lstEndDateLeft = new List<string>();

                    List<string> lstLineNumberLeft = new List<string>();

                    bool hasScaleTop = false;
                    bool hasUnitTop = false;
                    bool hasStartDateTop = false;
                    bool hasEndDateTop = false;

                    List<string> lstPrimaryElementTop = new List<string>();
                    List<PrimaryElement> lstPrimaryHrefAvailableTop = new List<PrimaryElement>();
                    List<string> lstTopDomainLabels = new List<string>();
                    List<string> lstScaleTop = new List<string>();
                    List<string> lstUnitTop = new List<string>();
                    List<string> lstStartDateTop = new List<string>();
                    List<string> lstEndDateTop = new List<string>();

                    bool hasLeftCustomPlaceholders = false;
                    bool hasTopCustomPlaceholders = false;

                    List<string> lstLeftCustomPlaceholders = new List<string>();
                    List<string> lstTopCustomPlaceholders = new List<string>();

                    int noOfRows = lyt.TablePlaceholder.EndRow - lyt.TablePlaceholder.StartRow + 1;
                    int noOfCols = lyt.TablePlaceholder.EndCol.Asc() - lyt.TablePlaceholder.StartCol.Asc() + 1;
                    List<Placeholder> lstPlaceholder = null;
                    Microsoft.Office.Interop.Excel.Range rg = null;

                    List<Placeholder> lstTypedDimPlaceholders = new List<Placeholder>();
                    // Unlike the side-specific lookups below, this one passes an empty region.
                    // Each typed-dimension placeholder is later read along a row or a column,
                    // depending on IsPlaceholderHorizontal.
                    lstTypedDimPlaceholders = lyt.GetPlaceholderInRegion("#TYPDIM#", "");
                    // Loaded once per attempt and used only near the end to resolve units named in
                    // a custom unit column.
                    List<Unit> lstUnits = Unit.GetUnits(true, true, true, true);

                    if (getInstanceData)
                    {
                        // A disabled layout returns an empty list with no errors, but this check
                        // runs only when instance data is requested.
                        if (iFile.Package.CheckPrimaryElement.IsLayoutDisable(wSheet, lyt)) return lstLayoutCellProperties;
                    }

                    // Position i in this list belongs to sheet row StartRow + i. The row loop
                    // indexes it by rowIndex, so it must hold one entry for each table row.
                    rg = wSheet.get_Range(leftPrimaryCol + lyt.TablePlaceholder.StartRow, leftPrimaryCol + lyt.TablePlaceholder.EndRow);
                    lstPrimaryElementLeft = CommonData.GetListValues(rg);

                    rg = wSheet.get_Range(leftDomainCol + lyt.TablePlaceholder.StartRow, leftDomainCol + lyt.TablePlaceholder.EndRow);
                    lstLeftDomainLabels = CommonData.GetListValues(rg);

                    //Left Scale
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#SCL#", PlaceholderType.Left);
                    // Only the first #SCL# placeholder on the left is used; its column is read
                    // over the same rows as the table, so entries line up by rowIndex.
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lstPlaceholder[0].StartCol + lyt.TablePlaceholder.StartRow, lstPlaceholder[0].StartCol + lyt.TablePlaceholder.EndRow);
                        lstScaleLeft = CommonData.GetListValues(rg);
                        hasScaleLeft = true;
                    }

                    //Left Unit
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#UN#", PlaceholderType.Left);
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lstPlaceholder[0].StartCol + lyt.TablePlaceholder.StartRow, lstPlaceholder[0].StartCol + lyt.TablePlaceholder.EndRow);
                        lstUnitLeft = CommonData.GetListValues(rg);
                        hasUnitLeft = true;
                    }

                    //Left Start Date
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#STDT#", PlaceholderType.Left);
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lstPlaceholder[0].StartCol + lyt.TablePlaceholder.StartRow, lstPlaceholder[0].StartCol + lyt.TablePlaceholder.EndRow);
                        lstStartDateLeft = CommonData.GetListValues(rg);
                        hasStartDateLeft = true;
                    }

                    //Left End Date
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#ENDT#", PlaceholderType.Left);
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lstPlaceholder[0].StartCol + lyt.TablePlaceholder.StartRow, lstPlaceholder[0].StartCol + lyt.TablePlaceholder.EndRow);
                        lstEndDateLeft = CommonData.GetListValues(rg);
                        hasEndDateLeft = true;
                    }

                    //Left LineNumber
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#LINENUMBER#", PlaceholderType.Left);
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lstPlaceholder[0].StartCol + lyt.TablePlaceholder.StartRow, lstPlaceholder[0].StartCol + lyt.TablePlaceholder.EndRow);
                        lstLineNumberLeft = CommonData.GetListValues(rg);
                        hasLineNumberLeft = true;
                    }

                    //Top Horizontal Placeholders
                    rg = wSheet.get_Range(lyt.TablePlaceholder.StartCol + topPrimaryRow, lyt.TablePlaceholder.EndCol + topPrimaryRow);
                    // The true argument reads along a row; position i belongs to the i-th table
                    // column and is indexed by idx in the column loop.
                    lstPrimaryElementTop = CommonData.GetListValues(rg, true);

                    rg = wSheet.get_Range(lyt.TablePlaceholder.StartCol + topDomainRow, lyt.TablePlaceholder.EndCol + topDomainRow);
                    lstTopDomainLabels = CommonData.GetListValues(rg, true);

                    //Top Scale
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#SCL#", PlaceholderType.Top);
                    if (lstPlaceholder.Count > 0)
                    {
                        // Top placeholders sit on their own row and are read across the table's
                        // columns, one value per column.
                        rg = wSheet.get_Range(lyt.TablePlaceholder.StartCol + lstPlaceholder[0].StartRow, lyt.TablePlaceholder.EndCol + lstPlaceholder[0].StartRow);
                        lstScaleTop = CommonData.GetListValues(rg, true);
                        hasScaleTop = true;
                    }

                    //Top Unit
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#UN#", PlaceholderType.Top);
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lyt.TablePlaceholder.StartCol + lstPlaceholder[0].StartRow, lyt.TablePlaceholder.EndCol + lstPlaceholder[0].StartRow);
                        lstUnitTop = CommonData.GetListValues(rg, true);
                        hasUnitTop = true;
                    }

                    //Top Start Date
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#STDT#", PlaceholderType.Top);
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lyt.TablePlaceholder.StartCol + lstPlaceholder[0].StartRow, lyt.TablePlaceholder.EndCol + lstPlaceholder[0].StartRow);
                        lstStartDateTop = CommonData.GetListValues(rg, true);
                        hasStartDateTop = true;
                    }

                    //Top End Date
                    lstPlaceholder = lyt.GetPlaceholderInRegion("#ENDT#", PlaceholderType.Top);
                    if (lstPlaceholder.Count > 0)
                    {
                        rg = wSheet.get_Range(lyt.TablePlaceholder.StartCol + lstPlaceholder[0].StartRow, lyt.TablePlaceholder.EndCol + lstPlaceholder[0].StartRow);
                        lstEndDateTop = CommonData.GetListValues(rg, true);
                        hasEndDateTop = true;
                    }

                    // Each #CustPlc# column or row is read with GetMergedListValues, and the
                    // values at the same position are joined with "~". For example, "Bank" in the
                    // first column and "Loans" in the second give "Bank~Loans". The labels appear
                    // only in error link text and in LeftCustomLabel/TopCustomLabel.
                    if (getCustomPlaceholders)
                    {
                        //Get Left Horizontal Data
                        lstPlaceholder = lyt.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Left);
                        if (lstPlaceholder.Count > 0)
                        {
                            List<List<string>> lstLstLeftCustomPlaceholderColList = new List<List<string>>();
                            int maxCount = 0;
                            foreach (Placeholder placeholder in lstPlaceholder)
                            {
                                Placeholder tplc = placeholder;

                                rg = wSheet.get_Range(tplc.StartCol + lyt.TablePlaceholder.StartRow, tplc.StartCol + lyt.TablePlaceholder.EndRow);
                                List<string> values = CommonData.GetMergedListValues(rg);
                                lstLstLeftCustomPlaceholderColList.Add(values);

                                // The loop bound is the value count of the last placeholder read,
                                // and every placeholder's list is indexed up to that bound.
                                maxCount = values.Count;
                            }

                            // The first list's value starts the label and each further list adds
                            // "~" and its value, so three placeholders produce "a~b~c" for each
                            // position.
                            for (int i = 0; i < maxCount; i++)
                            {
                                string combinedLabel = string.Empty;
                                for (int j = 0; j < lstLstLeftCustomPlaceholderColList.Count; j++)
                                {
                                    if (j == 0)
                                        combinedLabel += lstLstLeftCustomPlaceholderColList[j][i];
                                    else
                                        combinedLabel = combinedLabel + "~" + lstLstLeftCustomPlaceholderColList[j][i];
                                }
                                lstLeftCustomPlaceholders.Add(combinedLabel);
                            }

                            hasLeftCustomPlaceholders = true;
                        }

                        //Get Top Horizontal Data
                        lstPlaceholder = lyt.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Top);
                        if (lstPlaceholder.Count > 0)
                        {
                            List<List<string>> lstLstTopCustomPlaceholderColList = new List<List<string>>();
                            int maxCount = 0;
                            foreach (Placeholder placeholder in lstPlaceholder)
                            {
                                Placeholder tplc = placeholder;

                                rg = wSheet.get_Range(lyt.TablePlaceholder.StartCol + tplc.StartRow, lyt.TablePlaceholder.EndCol + tplc.StartRow);
                                List<string> values = CommonData.GetMergedListValues(rg, true);
                                lstLstTopCustomPlaceholderColList.Add(values);

                                maxCount = values.Count;
                            }

                            for (int i = 0; i < maxCount; i++)
                            {
                                string combinedLabel = string.Empty;
                                for (int j = 0; j < lstLstTopCustomPlaceholderColList.Count; j++)
                                {
                                    if (j == 0)
                                        combinedLabel += lstLstTopCustomPlaceholderColList[j][i];
                                    else
                                        combinedLabel = combinedLabel + "~" + lstLstTopCustomPlaceholderColList[j][i];
                                }
                                lstTopCustomPlaceholders.Add(combinedLabel);
                            }

                            hasTopCustomPlaceholders = true;
                        }
                    }

                    //Convert Primary Cell Labels to objects
                    PrimaryElement objPrimaryElementLeft = null;
                    PrimaryElement objPrimaryElementTop = null;

                    // Each header label becomes one PrimaryElement through SetElHrfLabRol. The
                    // same object is shared by every cell of that row or column, because the cell
                    // record keeps a reference to it rather than a copy.
                    for (int i = 0; i < lstPrimaryElementLeft.Count; i++)
                    {
                        objPrimaryElementLeft = new PrimaryElement();
                        objPrimaryElementLeft.SetElHrfLabRol(lstPrimaryElementLeft[i]);
                        lstPrimaryHrefAvailableLeft.Add(objPrimaryElementLeft);
                    }

                    for (int i = 0; i < lstPrimaryElementTop.Count; i++)
                    {
                        objPrimaryElementTop = new PrimaryElement();
                        objPrimaryElementTop.SetElHrfLabRol(lstPrimaryElementTop[i]);
                        lstPrimaryHrefAvailableTop.Add(objPrimaryElementTop);
                    }

                    // GetCustomDatapointList filters by sheet name only, so overrides for every
                    // layout on this sheet come back; the per-cell lookup below narrows them by
                    // cell address and sheet.
                    List<CustomRange> customDatapoints = GetCustomDatapointList(lyt.LayoutName, wSheet.Name);
                    List<string> customDomainHrefInLayout = new List<string>();
                    // Position i in customDomainHrefInLayout pairs with
                    // lstTypedDimPlaceholders[i]. A horizontal placeholder takes its dimension
                    // from the left domain column on its own row, and any other takes it from the
                    // top domain row in its own column.
                    for (int i = 0; i < lstTypedDimPlaceholders.Count; i++)
                    {
                        string typdim = string.Empty;
                        if (lyt.IsPlaceholderHorizontal(lstTypedDimPlaceholders[i])) typdim = wSheet.get_Range(lyt.GetLeftDomainCol() + lstTypedDimPlaceholders[i].StartRow, Type.Missing).Value2.ToNullString();
                        else typdim = wSheet.get_Range(lstTypedDimPlaceholders[i].StartCol + lyt.GetTopDomainRow(), Type.Missing).Value2.ToNullString();
                        customDomainHrefInLayout.Add(typdim);
                    }

                    LayoutEditorBL layoutEditorBl = new LayoutEditorBL();
                    List<FormulaRelation> lstFormulaRelation = new List<FormulaRelation>();

                    // Formula relations are needed only to decide whether a zero-valued formula
                    // cell is kept, so they are loaded only for instance data and narrowed to this
                    // layout.
                    if (getInstanceData)
                    {
                        if (lstFormRelation != null && lstFormRelation.Count > 0)
                        {
                            lstFormulaRelation = lstFormRelation.FindAll(p => p.LayoutName == lyt.LayoutName);
                            if (lstFormulaRelation == null)
                            {
                                lstFormulaRelation = new List<FormulaRelation>();
                            }
                        }
                    }

                    // For a master-data layout, typed members also get a user label from
                    // GetElementDocumentationFromLabel.
                    bool isMasterDataLayout = false;
                    MasterData masterData = new MasterData();
                    isMasterDataLayout = masterData.IsMasterDataLayout(lyt, wSheet);

                    string sheetName = wSheet.Name;
                    int rowIndex = 0;
                    // rowIndex moves together with row even when a hidden row is skipped, because
                    // both increments sit in the for header; this keeps the left lists aligned
                    // with sheet rows.
                    for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++, rowIndex++)
                    {
                        // A hidden row yields no records and no errors.
                        if (Convert.ToBoolean(wSheet.get_Range(lyt.TablePlaceholder.StartCol + row, Type.Missing).EntireRow.Hidden))
                        {
                            continue;
                        }

                        // idx is reset for each row and, like rowIndex, is advanced in the loop
                        // header, so it stays aligned with the top lists when cells are skipped.
                        int idx = 0;
                        objPrimaryElementLeft = lstPrimaryHrefAvailableLeft[rowIndex];
                        string leftCellText = lstLeftDomainLabels[rowIndex];
                        string hasScaleLeftValue = hasScaleLeft ? lstScaleLeft[rowIndex] : string.Empty;
                        string hasUnitLeftValue = hasUnitLeft ? lstUnitLeft[rowIndex] : string.Empty;
                        string hasStartDateLeftValue = hasStartDateLeft ? lstStartDateLeft[rowIndex] : string.Empty;
                        string hasEndDateLeftValue = hasEndDateLeft ? lstEndDateLeft[rowIndex] : string.Empty;
                        string hasLeftCustomPlaceholdersValue = hasLeftCustomPlaceholders ? lstLeftCustomPlaceholders[rowIndex] : string.Empty;
                        string hasLineNumberLeftValue = hasLineNumberLeft ? lstLineNumberLeft[rowIndex] : string.Empty;
                        // The left dates are parsed once per row. TryParse leaves
                        // DateTime.MinValue for empty or unparseable text, and MinValue later
                        // means that no override is applied.
                        DateTime dateTimeHasStartDateLeft = DateTime.MinValue;
                        DateTime dateTimeHasEndDateLeft = DateTime.MinValue;
                        if (hasStartDateLeftValue.Length > 0)
                        {
                            DateTime.TryParse(hasStartDateLeftValue, out dateTimeHasStartDateLeft);
                        }
                        if (hasEndDateLeftValue.Length > 0)
                        {
                            DateTime.TryParse(hasEndDateLeftValue, out dateTimeHasEndDateLeft);
                        }

                        // Columns are walked as numbers from StartCol.Asc() to EndCol.Asc(), and
                        // each is turned back into a column name with Chr() to form addresses.
                        for (int col = lyt.TablePlaceholder.StartCol.Asc(); col <= lyt.TablePlaceholder.EndCol.Asc(); col++, idx++)
                        {
                            string colName = col.Chr();

                            // Disabled cells are skipped only when instance data is requested;
                            // otherwise they still produce records.
                            if (getInstanceData && iFile.Package.CheckPrimaryElement.IsCellDisable(row, colName, wSheet))
                            {
                                continue;
                            }

                            bool isDataAlreadyPicked = false;
                            bool isMonetaryValue = false;

                            rg = wSheet.get_Range(colName + row);
                            // A locked cell with the Gray25 fill is skipped whatever
                            // getInstanceData is.
                            bool isCellLocked = Convert.ToBoolean(rg.Locked);
                            int cellColorIndex = Convert.ToInt32(rg.Interior.ColorIndex);

                            //added to identify that it is a cell value cell
                            if ((cellColorIndex == Convert.ToInt32(ExcelColor2003.Gray25)) && isCellLocked) continue;

                            bool isCustomSheetCell = false;
                            string customSheetPropName = string.Empty;
                            List<string> lstActualCellPropList = new List<string>();
                            // TypedColName of the "Unit" entry for this sheet and layout holds
                            // "::"-separated parts, each shaped like "K~C,D": a source column,
                            // "~", then the comma-separated data columns it serves. For colName
                            // "D" this sets customSheetPropName to "K", and the unit is later read
                            // from column K on the same row. A part without "~" throws, and the
                            // outer catch turns that into a retry.
                            if (CommonData.listCustomSheetDetails != null)
                            {
                                var sheetTypeDetail = CommonData.listCustomSheetDetails.Find(p => p.Type == "Unit");
                                if (sheetTypeDetail != null)
                                {
                                    var sheetRangeDetail = sheetTypeDetail.listSheetRange.Find(p => p.SheetName == wSheet.Name && p.LayoutName == lyt.LayoutName);
                                    if (sheetRangeDetail != null)
                                    {
                                        List<string> customSheetPropChks = Regex.Split(sheetRangeDetail.TypedColName, "::").ToList();
                                        if (customSheetPropChks != null && customSheetPropChks.Count > 0)
                                        {
                                            foreach (var customSheetPropChk in customSheetPropChks)
                                            {
                                                var actualCellPropsStr = customSheetPropChk.Split('~')[1];
                                                lstActualCellPropList = actualCellPropsStr.Split(',').ToList<string>();
                                                if (lstActualCellPropList.Contains(colName))
                                                {
                                                    isCustomSheetCell = true;
                                                    customSheetPropName = customSheetPropChk.Split('~')[0];
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Value2 is the raw value, and Text is the text as displayed with its
                            // number format. The displayed text is what error messages show and
                            // what is compared with the error-value lists.
                            object cellValue = rg.Value2;
                            string strCellValue = cellValue.ToNullString();
                            string strCellValueNotRounded = rg.Text.ToNullString();
                            string cellRef = colName + ":" + row;
                            objPrimaryElementTop = lstPrimaryHrefAvailableTop[idx];
                            string topCellText = lstTopDomainLabels[idx];
                            string hasScaleTopValue = hasScaleTop ? lstScaleTop[idx] : string.Empty;
                            string hasUnitTopValue = hasUnitTop ? lstUnitTop[idx] : string.Empty;
                            string hasStartDateTopValue = hasStartDateTop ? lstStartDateTop[idx] : string.Empty;
                            string hasEndDateTopValue = hasEndDateTop ? lstEndDateTop[idx] : string.Empty;
                            string hasTopCustomPlaceholdersValue = hasTopCustomPlaceholders ? lstTopCustomPlaceholders[idx] : string.Empty;

                            // This whole block applies only to instance data in a non-empty cell:
                            // formula-zero filtering, character filtering and the validation-list
                            // check.
                            if (getInstanceData && !string.IsNullOrEmpty(strCellValue))
                            {
                                if (wSheet.Name == "CRR0100" && string.IsNullOrEmpty(strCellValue))
                                {
                                    continue;
                                }
                                // If reading the formula fails, f stays empty, and the cell is
                                // handled as a plain value rather than a formula.
                                string f = string.Empty;
                                try
                                {
                                    f = rg.Formula.ToString();
                                }
                                catch
                                {
                                }
                                // A locked formula cell is marked as already picked. Later, an
                                // error value from it is kept as a record instead of being
                                // reported, and an excess of decimals in it is reported as a
                                // Warning rather than an Error.
                                if (f.StartsWith("=") && Convert.ToBoolean(rg.Locked))
                                {
                                    isDataAlreadyPicked = true;
                                    // A zero from a formula is kept only if at least one source
                                    // cell of the formula holds a non-blank value. A cell whose
                                    // relation is missing or has no children is skipped outright.
                                    if (strCellValue == "0")
                                    {
                                        //Check formula source datapoint, if all source datapoints are 0 or empty then skip this datapoint
                                        FormulaRelation formulaRelation = new FormulaRelation();
                                        bool hasAllSourceDatapointsBlankOrZero = false;
                                        bool checkValueForRoundedFormula = false;
                                        List<char> lstChar = new List<char>() { '*', '+', '-', ':', ',' };
                                        // For a division inside ROUND, "=ROUND(C5/C6,2)" is cut to
                                        // "C5/C6". If none of * + - : , remains, the last child of
                                        // the relation is dropped before the source scan. A plain
                                        // "=C5/C6" also qualifies, because "=" is not in the list.
                                        if (f.Contains("/"))
                                        {
                                            if (f.StartsWith("=ROUND("))
                                            {
                                                f = f.Replace("=ROUND(", string.Empty);
                                                f = f.Substring(0, f.LastIndexOf(","));
                                            }
                                            
                                            bool hasNumerator = false;
                                            foreach (char character in lstChar)
                                            {
                                                if (f.Contains(character))
                                                {
                                                    hasNumerator = true;
                                                    break;
                                                }
                                            }
                                            
                                            if (!hasNumerator)
                                                checkValueForRoundedFormula = true;
                                        }

                                        // Relations are keyed "Sheet!ColRow", for example "S1!C10"
                                        // for cell C10 on sheet S1.
                                        formulaRelation = lstFormulaRelation.Find(p => p.ParentCell == sheetName + "!" + colName + row);
                                        if (formulaRelation == null || formulaRelation.Children.Count == 0)
                                        {
                                            continue;
                                        }

                                        string childSheetName = string.Empty;
                                        string childCell = string.Empty;
                                        string childCellValue = string.Empty;
                                        if (checkValueForRoundedFormula)
                                        {
                                            // The child is removed from the FormulaRelation object
                                            // itself. FindAll returned references to the caller's
                                            // objects, so lstFormRelation sees the shortened
                                            // Children list too.
                                            formulaRelation.Children.RemoveAt(formulaRelation.Children.Count - 1);
                                        }

                                        // Each child is "Sheet!Cell". A disabled child, or one
                                        // still holding its default value, counts as blank. The
                                        // flag turns true at the first child with non-blank text,
                                        // and only then is the zero cell kept.
                                        foreach (string child in formulaRelation.Children)
                                        {
                                            childSheetName = child.Split('!')[0];
                                            childCell = child.Split('!')[1];
                                            childCellValue = string.Empty;
                                            if (childSheetName != sheetName)
                                            {
                                                try
                                                {
                                                    // The other sheet is looked up by name; any failure
                                                    // there, such as a missing sheet, leaves the child
                                                    // value empty.
                                                    Worksheet childWorksheet = CommonData._WORKBOOK.Sheets[childSheetName] as Worksheet;
                                                    if (!iFile.Package.CheckPrimaryElement.IsCellDisable(childCell, childWorksheet) && !iFile.Package.CheckPrimaryElement.IsCurrentCellWithDefaultValue(childCell, childWorksheet))
                                                    {
                                                        childCellValue = childWorksheet.get_Range(childCell, Type.Missing).Value2.ToNullString();
                                                        childWorksheet = null;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else
                                            {
                                                if (!iFile.Package.CheckPrimaryElement.IsCellDisable(childCell, wSheet) && !iFile.Package.CheckPrimaryElement.IsCurrentCellWithDefaultValue(childCell, wSheet))
                                                {
                                                    childCellValue = wSheet.get_Range(childCell, Type.Missing).Value2.ToNullString();
                                                }
                                            }
                                            if (!string.IsNullOrEmpty(childCellValue))
                                            {
                                                if (!string.IsNullOrEmpty(childCellValue.Trim()))
                                                {
                                                    hasAllSourceDatapointsBlankOrZero = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (!hasAllSourceDatapointsBlankOrZero)
                                        {
                                            continue;
                                        }
                                    }
                                }

                                string chnNum = "";

                                // Keeps only printable ASCII, characters from U+00A0 up to
                                // U+2021 and the currency symbols block; control characters and
                                // others are removed from the value before use.
                                for (int Count = 0; Count < strCellValue.Length; Count++)
                                {
                                    int BarCode = (int)(strCellValue[Count]);
                                    if ((BarCode >= 0x0020 && BarCode <= 0x007E) || (BarCode >= 0x00A0 && BarCode < 0x2022) || (BarCode >= 0x20A0 && BarCode <= 0x20CF))
                                    {
                                        chnNum = chnNum + strCellValue[Count];
                                    }
                                }

                                // The filtered text replaces the raw value for every later step,
                                // including the numeric parse and CellValue.
                                strCellValue = chnNum;

                                // A cell whose data-validation list rejects its value gets an XBRL
                                // Error and produces no record.
                                if (!CommonData.CheckValidationDataValue(wSheet.get_Range(colName + row, Type.Missing)))
                                {
                                    ElementLink link = new ElementLink();
                                    link.CellReference = cellRef;
                                    link.SheetName = sheetName;
                                    link.LinkText = "Left Label: " + hasLeftCustomPlaceholdersValue + " Top Label: " + hasTopCustomPlaceholdersValue;

                                    ErrorElement objErrorElement = new ErrorElement();
                                    objErrorElement.ElementId = string.Empty;
                                    objErrorElement.ElementContext = string.Empty;
                                    objErrorElement.ElementValue = strCellValueNotRounded;
                                    objErrorElement.IsPrecondElement = false;
                                    objErrorElement.ElementLinks.Add(link);

                                    ErrorResult result = new ErrorResult();
                                    result.ErrorId = "XBRL Error";
                                    result.DispRuleId = "XBRL Error";
                                    result.ErrorType = "Error";
                                    result.ErrorMessage = "Invalid Data Value: The value at cell is invalid. Please select a value from dropdown";
                                    result.ErrorQuest = string.Empty;
                                    result.ExtendedLink = string.Empty;

                                    result.Elements.Add(objErrorElement);
                                    layoutErrors.Add(result);

                                    continue;
                                }
                            }

                            // Left domain text comes first and top domain text is appended after
                            // S_DimCom; if only one side has text, that side alone is used.
                            string leftCustomDimension = string.Empty;
                            if (leftCellText != string.Empty) leftCustomDimension = leftCellText;
                            if (topCellText != string.Empty)
                            {
                                if (leftCustomDimension == string.Empty) leftCustomDimension = topCellText;
                                else leftCustomDimension = leftCustomDimension.ToString() + DomainElement.S_DimCom + topCellText.ToString();
                            }

                            // Settings are layered as global, then top header, then left header,
                            // then a stored custom datapoint, with each later non-empty value
                            // winning. For example, global scale "Thousands" with top "#SCL#"
                            // "Millions" and an empty left scale gives "Millions".
                            LayoutCellProperties customLytProp = new LayoutCellProperties();
                            customLytProp.IsYearToDate = false;
                            customLytProp.Scale = globalScale;
                            customLytProp.Unit = globalUnit;
                            customLytProp.StartDate = globalStartDate;
                            customLytProp.EndDate = globalEndDate;

                            //Override scale, unit, start date and end date with top header settings
                            if (hasScaleTopValue.Length > 0) customLytProp.Scale = hasScaleTopValue;
                            if (hasUnitTopValue.Length > 0) customLytProp.Unit = hasUnitTopValue;

                            // A top date overrides only when it parses to something other than
                            // MinValue, so unreadable header text keeps the global date.
                            if (hasStartDateTopValue.Length > 0)
                            {
                                DateTime value = DateTime.MinValue;
                                DateTime.TryParse(hasStartDateTopValue, out value);
                                if (value != DateTime.MinValue) customLytProp.StartDate = value;
                            }

                            if (hasEndDateTopValue.Length > 0)
                            {
                                DateTime value = DateTime.MinValue;
                                DateTime.TryParse(hasEndDateTopValue, out value);
                                if (value != DateTime.MinValue) customLytProp.EndDate = value;
                            }

                            // A top primary element with an href is set first so that a left one
                            // with an href can replace it; a cell with neither keeps none and is
                            // skipped below.
                            if (objPrimaryElementTop.ElHref != string.Empty) customLytProp.PrimaryElement = objPrimaryElementTop;

                            //Override scale, unit, start date and end date with left header settings
                            if (hasScaleLeftValue.Length > 0) customLytProp.Scale = hasScaleLeftValue;
                            if (hasUnitLeftValue.Length > 0) customLytProp.Unit = hasUnitLeftValue;
                            if (dateTimeHasStartDateLeft != DateTime.MinValue) customLytProp.StartDate = dateTimeHasStartDateLeft;
                            if (dateTimeHasEndDateLeft != DateTime.MinValue) customLytProp.EndDate = dateTimeHasEndDateLeft;

                            if (objPrimaryElementLeft.ElHref != string.Empty) customLytProp.PrimaryElement = objPrimaryElementLeft;

                            // A stored custom datapoint for this address replaces the primary
                            // element. Its Scale column is written into LabelRole, which feeds
                            // primaryElementRole and the period-start test below. Its
                            // DimensionHref is appended to the header dimensions.
                            CustomRange existingCustomDatapoint = customDatapoints.Find(p => p.CellAddress == (colName + row) && p.SheetName == wSheet.Name);
                            if (existingCustomDatapoint != null)
                            {
                                if (!string.IsNullOrEmpty(existingCustomDatapoint.PrimaryHref))
                                {
                                    PrimaryElement pElem = new PrimaryElement();
                                    pElem.SetElHrfLabRol(existingCustomDatapoint.PrimaryHref);
                                    if (!string.IsNullOrEmpty(existingCustomDatapoint.Scale))
                                    {
                                        pElem.LabelRole = existingCustomDatapoint.Scale;
                                    }
                                    customLytProp.PrimaryElement = pElem;
                                    customLytProp.HasCustomPrimary = true;
                                }
                                if (!string.IsNullOrEmpty(existingCustomDatapoint.DimensionHref))
                                {
                                    if (leftCustomDimension == string.Empty)
                                        leftCustomDimension = existingCustomDatapoint.DimensionHref;
                                    else
                                        leftCustomDimension = leftCustomDimension.ToString() + DomainElement.S_DimCom + existingCustomDatapoint.DimensionHref;
                                    customLytProp.HasCustomDimension = true;
                                }
                            }

                            // A cell with no primary element yields neither a record nor an error.
                            if (customLytProp.PrimaryElement == null || customLytProp.PrimaryElement.ElHref == string.Empty) continue;

                            // The ":P" marker flags a value that gets the period-start date shift
                            // below. The href is changed on the PrimaryElement object itself,
                            // which the header row or column shares, so later cells using that
                            // same object no longer see the marker.
                            if (customLytProp.PrimaryElement.ElHref.Contains(":P"))
                            {
                                isMonetaryValue = true;
                                customLytProp.PrimaryElement.ElHref = customLytProp.PrimaryElement.ElHref.Replace(":P", string.Empty);
                            }

                            string primaryElementRole = customLytProp.PrimaryElement.LabelRole;
                            string dataType = string.Empty;
                            string perType = string.Empty;
                            string unitForCell = string.Empty;
                            string strScaleForCell = string.Empty;

                            TaxonomyLoader.TaxonomyManaging taxonomyManaging = new TaxonomyLoader.TaxonomyManaging();
                            // If the href is not in the taxonomy, a Template Error is added and
                            // the cell gets no record, because the Add at the end lies inside the
                            // else branch.
                            TaxonomyLoader.XsdElement objElement = taxonomyManaging.GetElementDetailByHref(customLytProp.PrimaryElement.ElHref);
                            if (objElement == null)
                            {
                                ElementLink link = new ElementLink();
                                link.CellReference = cellRef;
                                link.SheetName = sheetName;
                                link.LinkText = "Left Label: " + hasLeftCustomPlaceholdersValue + " Top Label: " + hasTopCustomPlaceholdersValue;

                                ErrorElement objErrorElement = new ErrorElement();
                                objErrorElement.ElementId = string.Empty;
                                objErrorElement.ElementContext = string.Empty;
                                objErrorElement.ElementValue = strCellValueNotRounded;
                                objErrorElement.IsPrecondElement = false;
                                objErrorElement.ElementLinks.Add(link);

                                ErrorResult result = new ErrorResult();
                                result.ErrorId = "Template Error";
                                result.DispRuleId = "Template Error";
                                result.ErrorType = "Error";
                                result.ErrorMessage = "Invalid Primary Element: Primary element '" + customLytProp.PrimaryElement.ElHref + "' not present in the Taxonomy";
                                result.ErrorQuest = string.Empty;
                                result.ExtendedLink = string.Empty;

                                result.Elements.Add(objErrorElement);

                                layoutErrors.Add(result);
                            }
                            else
                            {
                                dataType = objElement.Type;
                                perType = objElement.PeriodType;

                                //to check the datatype is valid for the value entered
                                if (getInstanceData && !string.IsNullOrEmpty(strCellValue))
                                {
                                    bool isAttrAddRequired = false;
                                    // The displayed text is compared with the known error-value
                                    // strings. For a locked formula cell, a minimal record with
                                    // text and location, but no data type, is added and the cell
                                    // ends there. Otherwise an XBRL Error is added and processing
                                    // continues.
                                    if (iFileConstants.CvErrorStringList.Contains(strCellValueNotRounded) || strCellValueNotRounded == iFileConstants.CvErrorDivString)
                                    {
                                        isAttrAddRequired = true;
                                    }

                                    if (isAttrAddRequired)
                                    {
                                        if (isDataAlreadyPicked)
                                        {
                                            customLytProp.CellText = strCellValueNotRounded;
                                            customLytProp.ColName = colName;
                                            customLytProp.RowNo = row;
                                            customLytProp.LineNumber = hasLineNumberLeftValue;
                                            customLytProp.LeftCustomLabel = hasLeftCustomPlaceholdersValue;
                                            customLytProp.TopCustomLabel = hasTopCustomPlaceholdersValue;
                                            customLytProp.SheetName = sheetName;
                                            customLytProp.LayoutName = lyt.LayoutName;
                                            lstLayoutCellProperties.Add(customLytProp);
                                            continue;
                                        }

                                        ElementLink link = new ElementLink();
                                        link.CellReference = cellRef;
                                        link.SheetName = sheetName;
                                        link.LinkText = "Left Label: " + hasLeftCustomPlaceholdersValue + " Top Label: " + hasTopCustomPlaceholdersValue;

                                        ErrorElement objErrorElement = new ErrorElement();
                                        objErrorElement.ElementId = objElement.Name;
                                        objErrorElement.ElementContext = string.Empty;
                                        objErrorElement.ElementValue = strCellValueNotRounded;
                                        objErrorElement.IsPrecondElement = false;
                                        objErrorElement.ElementLinks.Add(link);

                                        ErrorResult result = new ErrorResult();
                                        result.ErrorId = "XBRL Error";
                                        result.DispRuleId = "XBRL Error";
                                        result.ErrorType = "Error";
                                        result.ErrorMessage = "Invalid Data Value";
                                        result.ErrorQuest = string.Empty;
                                        result.ExtendedLink = string.Empty;

                                        result.Elements.Add(objErrorElement);
                                        layoutErrors.Add(result);
                                    }
                                    // Values of these numeric XBRL types are checked for
                                    // scientific notation and for excess decimals.
                                    if (dataType == "http://www.xbrl.org/2003/instance:monetaryItemType" || dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType" || dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType" || dataType == "http://www.xbrl.org/2003/instance:pureItemType" || dataType == "http://www.xbrl.org/2003/instance:sharesItemType" || dataType == "http://www.xbrl.org/2003/instance:integerItemType" || dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType")
                                    {
                                        // Text with "E" is expanded through Utility.ToLongString.
                                        // A negative result whose display starts with "(" loses
                                        // its brackets and gets a leading "-". A positive result
                                        // replaces the text, and a negative one without brackets
                                        // keeps its original form.
                                        if(strCellValue.Contains("E"))
                                        {
                                            string strCellValueTemp = Utility.ToLongString(strCellValue);
                                            double valueToCheckIfNeg = -1;
                                            if (double.TryParse(strCellValueTemp, out valueToCheckIfNeg))
                                            {
                                                if (valueToCheckIfNeg < 0)
                                                {
                                                    //if negative find whether value is in bracket format or not
                                                    if (strCellValueNotRounded.StartsWith("("))
                                                    {
                                                        strCellValue = strCellValueTemp.Replace("(", "").Replace(")", "");
                                                        if (!strCellValue.StartsWith("-")) strCellValue = "-" + strCellValue;
                                                    }
                                                }
                                                else
                                                {
                                                    strCellValue = strCellValueTemp;
                                                }
                                            }
                                        }
                                        double dValue;
                                        if (double.TryParse(strCellValue, out dValue))
                                        {
                                            string strCellValueModified = strCellValue;
                                            // For non-percent types, the count of characters from
                                            // the dot onward is compared with the allowed decimals
                                            // plus one. "12.3456" has length 7 and its dot at
                                            // index 2, giving 5, which exceeds 2 + 1 when two
                                            // decimals are allowed, so it is reported. The allowed
                                            // count comes from CommonData.lstEleDet, matched on
                                            // the part of the href after "#", and otherwise from
                                            // iFileConstants.NoOfDecimals.
                                            if (strCellValue.Contains('.') && dataType != "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                            {
                                                strCellValueModified = strCellValue.Split('.')[0];
                                                int strCellValueComplete = strCellValue.Length;
                                                int indexOfDot = strCellValue.IndexOf('.');
                                                int multValue = 1;

                                                int noOfDecimals = iFileConstants.NoOfDecimals;
                                                string strDecimalErrorMessage = string.Empty;

                                                ElementDetailsForDecimal elementDetailsForDecimal = null;
                                                if (CommonData.lstEleDet != null && CommonData.lstEleDet.Count > 0)
                                                {
                                                    elementDetailsForDecimal = CommonData.lstEleDet.Find(p => p.Name == customLytProp.PrimaryElement.ElHref.Split('#')[1]);
                                                }

                                                if (elementDetailsForDecimal != null)
                                                {
                                                    noOfDecimals = Convert.ToInt32(elementDetailsForDecimal.Decimal);
                                                }

                                                if (strCellValueComplete - indexOfDot > (noOfDecimals + multValue))
                                                {
                                                    // strDecimalErrorMessage is never filled, so the
                                                    // message ends at "Invalid Data Value: ". The value
                                                    // in the error is the parsed number as a string.
                                                    string messageType = isDataAlreadyPicked ? "Warning" : "Error";
                                                    ElementLink link = new ElementLink();
                                                    link.CellReference = cellRef;
                                                    link.SheetName = sheetName;
                                                    link.LinkText = "Left Label: " + hasLeftCustomPlaceholdersValue + " Top Label: " + hasTopCustomPlaceholdersValue;

                                                    ErrorElement objErrorElement = new ErrorElement();
                                                    objErrorElement.ElementId = customLytProp.PrimaryElement.ElHref;
                                                    objErrorElement.ElementContext = string.Empty;
                                                    objErrorElement.ElementValue = (Convert.ToDouble(strCellValue) * multValue).ToString();
                                                    objErrorElement.IsPrecondElement = false;
                                                    objErrorElement.ElementLinks.Add(link);

                                                    ErrorResult result = new ErrorResult();
                                                    result.ErrorId = "XBRL Error";
                                                    result.DispRuleId = "XBRL Error";
                                                    result.ErrorType = messageType;
                                                    result.ErrorMessage = "Invalid Data Value: " + strDecimalErrorMessage;
                                                    result.ErrorQuest = string.Empty;
                                                    result.ExtendedLink = string.Empty;

                                                    result.Elements.Add(objErrorElement);
                                                    layoutErrors.Add(result);
                                                }
                                            }
                                        }
                                    }
                                }

                                customLytProp.Datatype = dataType;
                                customLytProp.PeriodType = perType;

                                // For date types the displayed text is kept, because Value2 holds
                                // a serial number rather than the date as shown.
                                if (dataType == "http://www.xbrl.org/2003/instance:dateItemType" || dataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                                {
                                    strCellValue = strCellValueNotRounded;
                                }

                                // For an instant period with a period-start role or the ":P"
                                // marker, the dates shift back once a start date is set. The end
                                // date becomes the day before the start, and the start moves one
                                // month earlier; a start on the first of a month gives an end on
                                // the last day of the previous month.
                                if (perType == "instant")
                                {
                                    if (primaryElementRole.ToLower().Contains("periodstart") || isMonetaryValue)
                                    {
                                        if (customLytProp.StartDate != DateTime.MinValue)
                                        {
                                            customLytProp.EndDate = customLytProp.StartDate.AddDays(-1);
                                            customLytProp.StartDate = customLytProp.StartDate.AddMonths(-1);
                                        }
                                    }
                                }

                                // An unknown type is replaced by its known base type. If the
                                // result is null, unit and scale keep the values layered above.
                                if (!XbrlType.IsKnownXbrlType(dataType)) dataType = XbrlType.GetKnownBaseType(dataType);

                                if (dataType != null)
                                {
                                    // String types get "NA" for both unit and scale. Other types
                                    // use GetUnitForCell and GetScaleForCell, which return empty
                                    // for monetary types and so leave the header or global unit
                                    // and scale in place.
                                    if (XbrlType.IsStringType(dataType))
                                        customLytProp.Unit = "NA";
                                    else
                                    {
                                        unitForCell = GetUnitForCell(dataType);
                                        if (unitForCell != string.Empty) customLytProp.Unit = unitForCell;
                                    }
                                    if (XbrlType.IsStringType(dataType))
                                        customLytProp.Scale = "NA";
                                    else
                                    {
                                        strScaleForCell = GetScaleForCell(dataType);
                                        if (strScaleForCell != string.Empty)
                                            customLytProp.Scale = GetScaleForCell(dataType);
                                    }
                                }

                                customLytProp.CellValue = strCellValue;
                                customLytProp.CellText = strCellValueNotRounded;
                                customLytProp.ColName = colName;
                                customLytProp.RowNo = row;
                                customLytProp.LineNumber = hasLineNumberLeftValue;
                                customLytProp.LeftCustomLabel = hasLeftCustomPlaceholdersValue;
                                customLytProp.TopCustomLabel = hasTopCustomPlaceholdersValue;

                                List<string> lstCustomDomainHref = new List<string>();
                                if (!string.IsNullOrEmpty(leftCustomDimension))
                                {
                                    // Empty domain entries are dropped, and the DimHref of each
                                    // remaining entry is collected into lstCustomDomainHref before
                                    // any validation.
                                    List<DomainElement> domainList = DomainElement.GetDomainList(leftCustomDimension);
                                    for (int i = 0; i < domainList.Count; i++)
                                    {
                                        if (domainList[i].IsDomainElementEmpty()) { domainList.RemoveAt(i); i--; }
                                        else lstCustomDomainHref.Add(domainList[i].DimHref);
                                    }

                                    List<ElementLink> linkList = new List<ElementLink>();

                                    // check in reverse order to avoid error while removing
                                    for (int i = domainList.Count - 1; i >= 0; i--)
                                    {
                                        bool dimExist = false;

                                        //below condition will check dimension availability in Taxonomy
                                        if (!lstCustomDomainHref.Contains(domainList[i].DimHref))
                                        {
                                            ElementLink link = new ElementLink();
                                            link.CellReference = cellRef;
                                            link.SheetName = sheetName;
                                            link.LinkText = "Dimension '" + domainList[i].DimHref + "' applied at cell is not present in the taxonomy";
                                            linkList.Add(link);

                                            dimExist = true;
                                        }

                                        // A pair whose dimension and domain have no definition arc
                                        // in the taxonomy is reported and removed from the list
                                        // stored in DomainElements.
                                        if (domainList[i].DomHref != string.Empty)
                                        {
                                            // Check if Def Arc exists for Dim & Dom pair 
                                            TaxonomyLoader.DefinitionArc defArcFound = taxonomyManaging.GetDefArcForDomain(domainList[i].DimHref, domainList[i].DomHref);
                                            if (defArcFound == null)
                                            {
                                                ElementLink link = new ElementLink();
                                                link.CellReference = cellRef;
                                                link.SheetName = sheetName;
                                                link.LinkText = "DefArc for Dimension '" + domainList[i].DimHref + "' and Domain '" + domainList[i].DomHref + "' applied at cell is not present in the taxonomy";
                                                linkList.Add(link);

                                                dimExist = true;
                                            }
                                        }

                                        //below condition will remove the domain pairs with invalid dimension
                                        if (dimExist)
                                        {
                                            domainList.RemoveAt(i);
                                        }

                                        if (linkList.Count > 0)
                                        {
                                            ErrorElement objErrorElement = new ErrorElement();
                                            objErrorElement.ElementId = string.Empty;
                                            objErrorElement.ElementContext = string.Empty;
                                            objErrorElement.ElementValue = strCellValueNotRounded;
                                            objErrorElement.IsPrecondElement = false;
                                            objErrorElement.ElementLinks = linkList;

                                            ErrorResult result = new ErrorResult();
                                            result.ErrorId = "Template Error";
                                            result.DispRuleId = "Template Error";
                                            result.ErrorType = "Error";
                                            result.ErrorMessage = "Invalid Dimension Domain Combination";
                                            result.ErrorQuest = string.Empty;
                                            result.ExtendedLink = string.Empty;

                                            result.Elements.Add(objErrorElement);
                                            layoutErrors.Add(result);
                                        }
                                    }

                                    customLytProp.DomainElements = domainList;
                                }

                                // One typed DomainElement is built for each typed placeholder,
                                // with its dimension taken from customDomainHrefInLayout at the
                                // same index. The member is read from the placeholder's row in
                                // this column if the placeholder is horizontal, and otherwise from
                                // the placeholder's column in this row.
                                List<DomainElement> lstCustomDomain = new List<DomainElement>();
                                for (int i = 0; i < lstTypedDimPlaceholders.Count; i++)
                                {
                                    DomainElement domEl = new DomainElement();
                                    domEl.DimHref = customDomainHrefInLayout[i];
                                    string strTypedMember = string.Empty;
                                    if (lyt.IsPlaceholderHorizontal(lstTypedDimPlaceholders[i])) strTypedMember = wSheet.get_Range(colName + lstTypedDimPlaceholders[i].StartRow, Type.Missing).Value2.ToNullString();
                                    else strTypedMember = wSheet.get_Range(lstTypedDimPlaceholders[i].StartCol + row, Type.Missing).Value2.ToNullString();
                                    if (!string.IsNullOrEmpty(strTypedMember))
                                    {
                                        domEl.DomHref = strTypedMember;
                                        if (isMasterDataLayout)
                                        {
                                            domEl.UserLabel = masterData.GetElementDocumentationFromLabel(CommonData.strReturnCode, wSheet, lyt, strTypedMember);
                                        }
                                    }
                                    else
                                    {
                                        // An empty typed member is an error only for instance data
                                        // with a cell value. The element is still added with an
                                        // empty DomHref.
                                        if (getInstanceData && !string.IsNullOrEmpty(strCellValue))
                                        {
                                            string errorMsg = "Typed Member cannot be left empty";
                                            string typdimcol = lstTypedDimPlaceholders[i].StartCol;

                                            ElementLink link = new ElementLink();
                                            link.CellReference = typdimcol + ":" + row;
                                            link.SheetName = sheetName;
                                            link.LinkText = errorMsg;

                                            ErrorElement objErrorElement = new ErrorElement();
                                            objErrorElement.ElementId = string.Empty;
                                            objErrorElement.ElementContext = string.Empty;
                                            objErrorElement.ElementValue = string.Empty;
                                            objErrorElement.IsPrecondElement = false;
                                            objErrorElement.ElementLinks.Add(link);

                                            ErrorResult result = new ErrorResult();
                                            result.ErrorId = "Template Error";
                                            result.DispRuleId = "Template Error";
                                            result.ErrorType = "Error";
                                            result.ErrorMessage = "Invalid Typed Member";
                                            result.ErrorQuest = string.Empty;
                                            result.ExtendedLink = string.Empty;

                                            // The error is keyed by typed column, row and sheet,
                                            // so a row with several value cells that share the
                                            // empty member reports it once.
                                            bool isErrorFound = false;
                                            foreach (var dimMemError in layoutErrors)
                                            {
                                                if (dimMemError.ErrorMessage == "Invalid Typed Member")
                                                {
                                                    foreach (var dimMemErrorEle in dimMemError.Elements)
                                                    {
                                                        foreach (var dimMemErrorLink in dimMemErrorEle.ElementLinks)
                                                        {
                                                            string cellAddr = typdimcol + ":" + row;
                                                            if ((dimMemErrorLink.CellReference == cellAddr) && (dimMemErrorLink.SheetName == sheetName))
                                                            {
                                                                isErrorFound = true;
                                                                break;
                                                            }
                                                        }
                                                        if (isErrorFound)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (isErrorFound)
                                                {
                                                    break;
                                                }
                                            }

                                            if (!isErrorFound)
                                                layoutErrors.Add(result);
                                        }
                                    }
                                    lstCustomDomain.Add(domEl);
                                }

                                // DimensionHrefs was filled before the definition-arc check, so it
                                // can list dimensions whose pairs were removed from
                                // DomainElements.
                                customLytProp.DimensionHrefs = lstCustomDomainHref;
                                customLytProp.TypedDomainElements = lstCustomDomain;
                                customLytProp.SheetName = sheetName;
                                customLytProp.LayoutName = lyt.LayoutName;

                                //Pick custom unit
                                if (isCustomSheetCell)
                                {
                                    Range rngSheetCustomPropValue = wSheet.get_Range(customSheetPropName + row, Type.Missing);
                                    object sheetCustomPropCellValue = rngSheetCustomPropValue.Value2;
                                    string sheetCustomPropCellValueStr = sheetCustomPropCellValue.ToNullString();
                                    if (!string.IsNullOrEmpty(sheetCustomPropCellValueStr))
                                    {
                                        //Get Country And Check If Present Into List else show Error
                                        string strCountryId = string.Empty;
                                        if (sheetCustomPropCellValueStr.Contains('('))
                                        {
                                            strCountryId = sheetCustomPropCellValueStr.Split('(')[1];
                                            strCountryId = strCountryId.Replace(")", "");
                                        }
                                        else
                                        {
                                            strCountryId = sheetCustomPropCellValueStr;
                                        }
                                        if (strCountryId == "MISC") strCountryId = "USD";
                                        Unit unit = lstUnits.Find(p => p.UnitID == strCountryId);
                                        if (unit != null)
                                        {
                                            customLytProp.Unit = unit.UnitLabel;
                                        }
                                        else
                                        {
                                            ErrorElement objErrorElement = new ErrorElement();
                                            objErrorElement.ElementId = string.Empty;
                                            objErrorElement.ElementContext = string.Empty;
                                            objErrorElement.ElementValue = strCellValueNotRounded;
                                            objErrorElement.IsPrecondElement = false;
                                            objErrorElement.ElementLinks = new List<ElementLink>();

                                            ErrorResult result = new ErrorResult();
                                            result.ErrorId = "iFile Error";
                                            result.DispRuleId = "iFile Unit Error";
                                            result.ErrorType = "Error";
                                            result.ErrorMessage = "Unit [" + strCountryId + "] not found in UnitDetails.xml";
                                            result.ErrorQuest = string.Empty;
                                            result.ExtendedLink = string.Empty;

                                            result.Elements.Add(objErrorElement);

                                            layoutErrors.Add(result);
                                        }
                                    }
                                }

                                lstLayoutCellProperties.Add(customLytProp);
                            }
                        }
                    }

                    return lstLayoutCellProperties;
                }
                catch (Exception ex)
                {
                    exThrown = ex;
                    repeatCount++;
                    CommonData.GcCollect();
                    continue;
                }
            }

            // Reached only after five failed attempts; the last exception caught is rethrown.
            if (exThrown != null)
            {
                throw exThrown;
            }

            throw new Exception("LytCellProp >> GetLayoutData");
        }

        /// <summary>
        /// Maps an XBRL type to a unit. Monetary returns empty so that the caller keeps the
        /// existing unit, shares gives "SHARES", and per-share gives the global unit plus
        /// PerShareLabel. Any other type passed in, including percent, integer and pure, gets
        /// "PURE".
        /// </summary>
        private static string GetUnitForCell(string datatype)
        {
            if (datatype == "http://www.xbrl.org/2003/instance:monetaryItemType")
                return string.Empty;
            else if (datatype == "http://www.xbrl.org/2003/instance:sharesItemType")
                return "SHARES";
            else if (datatype == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                return iFile.Project.GetPlaceholderValue.GlobalUnit() + PerShareLabel;
            else
                return "PURE";
        }

        /// <summary>
        /// Monetary types return empty so that the caller keeps the header or global scale; every
        /// other type passed in gets "Actual".
        /// </summary>
        private static string GetScaleForCell(string datatype)
        {
            if (datatype == "http://www.xbrl.org/2003/instance:monetaryItemType")
                return string.Empty;
            else
                return "Actual";
        }

        #region Custom Datapoints
        /// <summary>
        /// Saves custom datapoints to the line-items sheet as rows of address, sheet, layout,
        /// primary href, dimension href, scale and unit. Each sheet present in lstDatapoints has
        /// its stored entries replaced as a whole, and entries for other sheets are kept. An empty
        /// list returns true without touching the sheet.
        /// </summary>
        public static bool AddCustomDatapointToSheet(List<CustomRange> lstDatapoints)
        {
            if (lstDatapoints.Count == 0) return true;
            Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.LineItemsSheet] as Worksheet;

            //Delete existing entries
            List<CustomRange> lstExisting = GetCustomDatapointList(string.Empty, string.Empty);
            CustomRange existingCustomDatapoint = null;
            // Any sheet named by a new datapoint loses all its existing entries, so a save
            // replaces that sheet's set rather than merging cell by cell.
            for (int i = lstDatapoints.Count - 1; i >= 0; i--)
            {
                existingCustomDatapoint = lstExisting.Find(p => p.SheetName == lstDatapoints[i].SheetName);
                if (existingCustomDatapoint != null)
                {
                    lstExisting.RemoveAll(p => p.SheetName == existingCustomDatapoint.SheetName);
                }
            }
            // The kept entries are appended to the caller's own list, which therefore grows by
            // their number after the call.
            lstDatapoints.AddRange(lstExisting);

            object[,] strArray = new string[lstDatapoints.Count, 7];
            for (int i = 0; i < lstDatapoints.Count; i++)
            {
                // Addresses are written as formulas, so "C10" on sheet S1 becomes "='S1'!C10". The
                // readers take the Formula text and split it at "!" to recover "C10". An address
                // that already holds "!" is written as given.
                strArray[i, 0] = lstDatapoints[i].CellAddress.Contains("!") ? lstDatapoints[i].CellAddress : "='" + lstDatapoints[i].SheetName + "'!" + lstDatapoints[i].CellAddress;
                strArray[i, 1] = lstDatapoints[i].SheetName;
                strArray[i, 2] = lstDatapoints[i].LayoutName;
                strArray[i, 3] = lstDatapoints[i].PrimaryHref;
                strArray[i, 4] = lstDatapoints[i].DimensionHref;
                strArray[i, 5] = lstDatapoints[i].Scale;
                strArray[i, 6] = lstDatapoints[i].Unit;
            }
            // The block starts at row 2 and spans one row per datapoint, so three datapoints fill
            // A2:G4 in a single Value2 assignment.
            Microsoft.Office.Interop.Excel.Range rg1 = (Microsoft.Office.Interop.Excel.Range)wsheet.Cells[2, "A"];
            Microsoft.Office.Interop.Excel.Range rg2 = (Microsoft.Office.Interop.Excel.Range)wsheet.Cells[2 + lstDatapoints.Count - 1, "G"];
            Microsoft.Office.Interop.Excel.Range range = wsheet.get_Range(rg1, rg2);
            range.Cells.Value2 = strArray;

            return true;
        }
        #endregion

        #region Textblock Text
        /// <summary>
        /// Returns the textblock entries, either for one sheet or for every sheet when sheetName is
        /// empty. Any exception ends the read and returns the entries gathered so far.
        /// </summary>
        public static List<TextblockText> GetTextblockTextList(string sheetName)
        {
            List<TextblockText> lst = new List<TextblockText>();
            try
            {
                Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.TextblockSheet] as Worksheet;
                // The last used row is the first used row plus the used row count minus one. It is
                // raised to 2 so that A2:E2 is still a valid range on an empty sheet.
                int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
                if (lastrow < 2) lastrow = 2;
                Microsoft.Office.Interop.Excel.Range rg = wsheet.get_Range("A2", "E" + lastrow);
                int rows = rg.Rows.Count;
                int cols = rg.Columns.Count; ;
                // The bulk read gives a 1-based array, so array row iRow is sheet row iRow + 1,
                // which the per-cell text reads below rely on.
                System.Array data = (System.Array)rg.Cells.get_Value(System.Reflection.Missing.Value);
                for (int iRow = 1; iRow <= rows; ++iRow)
                {
                    string cellAddress = data.GetValue(iRow, 1).ToNullString();
                    string sheet_name = data.GetValue(iRow, 2).ToNullString();
                    string colFormula = string.Empty;
                    int index = 4;
                    // Text pieces start in column D and can run past E, beyond the bulk range, so
                    // they are read cell by cell until the first empty cell. The padding prefix is
                    // cut off each piece, and a piece shorter than the padding throws, which ends
                    // the read.
                    object value = (wsheet.get_Range(index.Chr() + (iRow + 1), Type.Missing).Value2);
                    while (value != null)
                    {
                        colFormula += value.ToString().Substring(iFileConstants.FootnoteTextPadding.Length);
                        index++;
                        value = (wsheet.get_Range(index.Chr() + (iRow + 1), Type.Missing).Value2);
                    }

                    // Rows with no address, no sheet name or no text are skipped, so list
                    // positions can fall behind sheet rows.
                    if (string.IsNullOrEmpty(cellAddress)) continue;
                    if (string.IsNullOrEmpty(sheet_name)) continue;
                    if (string.IsNullOrEmpty(colFormula)) continue;
                    if (sheetName != string.Empty && sheet_name != sheetName) continue;

                    Regex pattern = new Regex("(?<Alpha>[a-zA-Z]*)(?<Numeric>[0-9]*)");
                    Match match = pattern.Match(cellAddress);
                    string alpha = match.Groups["Alpha"].Value;
                    string numeric = match.Groups["Numeric"].Value;

                    TextblockText objTxtblkText = new TextblockText();
                    objTxtblkText.CellAddress = cellAddress;
                    objTxtblkText.SheetName = sheet_name;
                    objTxtblkText.LineNumber = data.GetValue(iRow, 3).ToNullString();
                    objTxtblkText.TextblockValue = colFormula;

                    lst.Add(objTxtblkText);
                }
            }
            catch { }
            return lst;
        }

        /// <summary>
        /// Finds the textblock entry whose address equals colName + row (for example "C10") on
        /// sheetName, using the same row reading and skip rules as GetTextblockTextList. Returns
        /// null when there is no match or when reading fails.
        /// </summary>
        public static TextblockText GetSingleTextblockText(string sheetName, string colName, int row)
        {
            TextblockText txtblkText = null;
            try
            {
                Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.TextblockSheet] as Worksheet;
                int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
                if (lastrow < 2) lastrow = 2;
                Microsoft.Office.Interop.Excel.Range rg = wsheet.get_Range("A2", "E" + lastrow);
                int rows = rg.Rows.Count;
                System.Array data = (System.Array)rg.Cells.get_Value(System.Reflection.Missing.Value);
                string wantedAddress = colName + row;
                for (int iRow = 1; iRow <= rows; ++iRow)
                {
                    string cellAddress = data.GetValue(iRow, 1).ToNullString();
                    string sheet_name = data.GetValue(iRow, 2).ToNullString();
                    string text = string.Empty;
                    int textCol = 4;
                    object part = wsheet.get_Range(textCol.Chr() + (iRow + 1), Type.Missing).Value2;
                    while (part != null)
                    {
                        text += part.ToString().Substring(iFileConstants.FootnoteTextPadding.Length);
                        textCol++;
                        part = wsheet.get_Range(textCol.Chr() + (iRow + 1), Type.Missing).Value2;
                    }

                    if (string.IsNullOrEmpty(cellAddress) || string.IsNullOrEmpty(sheet_name) || string.IsNullOrEmpty(text)) continue;
                    if (cellAddress != wantedAddress || sheet_name != sheetName) continue;

                    txtblkText = new TextblockText();
                    txtblkText.CellAddress = cellAddress;
                    txtblkText.SheetName = sheet_name;
                    txtblkText.LineNumber = data.GetValue(iRow, 3).ToNullString();
                    txtblkText.TextblockValue = text;
                    break;
                }
            }
            catch { }
            return txtblkText;
        }

        /// <summary>
        /// Replaces the textblock entry for the given address and sheet. The old row is located
        /// with FindTextRow and deleted, and a new row is inserted at row 2, so the newest entry
        /// sits first. A failure to unlock the sheet is ignored.
        /// </summary>
        public static bool AddTextblockText(TextblockText txtblkText)
        {
            Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.TextblockSheet] as Worksheet;
            Package.Startup UnlockObj = new Package.Startup();
            try
            {
                UnlockObj.UnlockAllSheets(wsheet.Name);
            }
            catch
            {
            }

            //Delete existing entries
            List<TextblockText> lstExisting = GetTextblockTextList(string.Empty);
            TextblockText existingTextblockValue = lstExisting.Find(p => p.CellAddress == txtblkText.CellAddress && p.SheetName == txtblkText.SheetName);
            if (existingTextblockValue != null)
            {
                // Data starts at row 2; the sheet row is looked up by address and sheet name,
                // since rows skipped for blank fields make the list index differ from the row.
                int rowIndex = FindTextRow(wsheet, existingTextblockValue.CellAddress, existingTextblockValue.SheetName);
                wsheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
            }

            wsheet.get_Range("A2", Type.Missing).EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, false);
            wsheet.get_Range(1.Chr() + "2", Type.Missing).Value2 = txtblkText.CellAddress;
            wsheet.get_Range(2.Chr() + "2", Type.Missing).Value2 = txtblkText.SheetName;
            wsheet.get_Range(3.Chr() + "2", Type.Missing).Value2 = txtblkText.LineNumber;

            int ind = 4;
            // The text is cut into pieces of 32700 characters placed in D, E, F and so on. For
            // example, 70000 characters give ceil(70000/32700) = 3 pieces of 32700, 32700 and
            // 4600, each prefixed with the padding that the readers strip. Empty text writes no
            // piece, so the readers then skip the row.
            int iterations = Convert.ToInt32(Math.Ceiling(txtblkText.TextblockValue.Length / 32700.0));
            for (int i = 0; i < iterations; i++)
            {
                if (i == iterations - 1)
                    wsheet.get_Range(ind.Chr() + "2", Type.Missing).Value2 = iFileConstants.FootnoteTextPadding + txtblkText.TextblockValue.Substring(i * 32700);
                else
                    wsheet.get_Range(ind.Chr() + "2", Type.Missing).Value2 = iFileConstants.FootnoteTextPadding + txtblkText.TextblockValue.Substring(i * 32700, 32700);
                ind++;
            }

            return true;
        }

        /// <summary>
        /// Scans rows 2 to the last used row, one cell at a time, for a match on column A and
        /// column B. It also requires D to hold more than the padding, which mirrors the readers'
        /// rule of skipping rows without text. Returns -1 when nothing matches.
        /// </summary>
        private static int FindTextRow(Worksheet wsheet, string cellAddress, string sheetName)
        {
            int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
            for (int row = 2; row <= lastrow; row++)
            {
                if (wsheet.get_Range("A" + row, Type.Missing).Value2.ToNullString() == cellAddress
                    && wsheet.get_Range("B" + row, Type.Missing).Value2.ToNullString() == sheetName
                    && wsheet.get_Range("D" + row, Type.Missing).Value2.ToNullString().Length > iFileConstants.FootnoteTextPadding.Length)
                    return row;
            }
            return -1;
        }
        #endregion

        #region Footnote Text
        /// <summary>
        /// Returns footnote entries, either for one sheet or for all sheets when sheetName is
        /// empty, reading the footnote sheet with the same layout and skip rules as the textblock
        /// reader. Any exception returns the entries gathered so far.
        /// </summary>
        public static List<FootnoteText> GetFootnoteTextList(string sheetName)
        {
            List<FootnoteText> lst = new List<FootnoteText>();
            try
            {
                Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.FootnoteSheet] as Worksheet;
                int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
                if (lastrow < 2) lastrow = 2;
                Microsoft.Office.Interop.Excel.Range rg = wsheet.get_Range("A2", "E" + lastrow);
                int rows = rg.Rows.Count;
                int cols = rg.Columns.Count; ;
                System.Array data = (System.Array)rg.Cells.get_Value(System.Reflection.Missing.Value);
                for (int iRow = 1; iRow <= rows; ++iRow)
                {
                    string cellAddress = data.GetValue(iRow, 1).ToNullString();
                    string sheet_name = data.GetValue(iRow, 2).ToNullString();
                    string colFormula = string.Empty;
                    int index = 4;
                    object value = (wsheet.get_Range(index.Chr() + (iRow + 1), Type.Missing).Value2);
                    while (value != null)
                    {
                        colFormula += value.ToString().Substring(iFileConstants.FootnoteTextPadding.Length);
                        index++;
                        value = (wsheet.get_Range(index.Chr() + (iRow + 1), Type.Missing).Value2);
                    }

                    if (string.IsNullOrEmpty(cellAddress)) continue;
                    if (string.IsNullOrEmpty(sheet_name)) continue;
                    if (string.IsNullOrEmpty(colFormula)) continue;
                    if (sheetName != string.Empty && sheet_name != sheetName) continue;

                    FootnoteText objFtntText = new FootnoteText();
                    objFtntText.CellAddress = cellAddress;
                    objFtntText.SheetName = sheet_name;
                    objFtntText.LineNumber = data.GetValue(iRow, 3).ToNullString();
                    objFtntText.FootnoteValue = colFormula;

                    lst.Add(objFtntText);
                }
            }
            catch { }
            return lst;
        }

        /// <summary>
        /// Finds the footnote for the address colName + row on sheetName, returning the first
        /// match, or null when there is none or reading fails.
        /// </summary>
        public static FootnoteText GetSingleFootnoteText(string sheetName, string colName, int row)
        {
            FootnoteText ftntText = null;
            try
            {
                Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.FootnoteSheet] as Worksheet;
                int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
                if (lastrow < 2) lastrow = 2;
                Microsoft.Office.Interop.Excel.Range rg = wsheet.get_Range("A2", "E" + lastrow);
                int rows = rg.Rows.Count;
                System.Array data = (System.Array)rg.Cells.get_Value(System.Reflection.Missing.Value);
                string wantedAddress = colName + row;
                for (int iRow = 1; iRow <= rows; ++iRow)
                {
                    string cellAddress = data.GetValue(iRow, 1).ToNullString();
                    string sheet_name = data.GetValue(iRow, 2).ToNullString();
                    string text = string.Empty;
                    int textCol = 4;
                    object part = wsheet.get_Range(textCol.Chr() + (iRow + 1), Type.Missing).Value2;
                    while (part != null)
                    {
                        text += part.ToString().Substring(iFileConstants.FootnoteTextPadding.Length);
                        textCol++;
                        part = wsheet.get_Range(textCol.Chr() + (iRow + 1), Type.Missing).Value2;
                    }

                    if (string.IsNullOrEmpty(cellAddress) || string.IsNullOrEmpty(sheet_name) || string.IsNullOrEmpty(text)) continue;
                    if (cellAddress != wantedAddress || sheet_name != sheetName) continue;

                    ftntText = new FootnoteText();
                    ftntText.CellAddress = cellAddress;
                    ftntText.SheetName = sheet_name;
                    ftntText.LineNumber = data.GetValue(iRow, 3).ToNullString();
                    ftntText.FootnoteValue = text;
                    break;
                }
            }
            catch { }
            return ftntText;
        }

        /// <summary>
        /// Inserts the footnote as a new row 2, with text pieces from column D, after deleting a
        /// matching existing row.
        /// </summary>
        public static bool AddFootnoteText(FootnoteText ftntText)
        {
            Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.FootnoteSheet] as Worksheet;
            Package.Startup UnlockObj = new Package.Startup();
            try
            {
                UnlockObj.UnlockAllSheets(wsheet.Name);
            }
            catch
            {
            }

            //Delete existing entries
            List<FootnoteText> lstExisting = GetFootnoteTextList(string.Empty);
            // The stored address is compared with the new entry's CellFormula property, not its
            // CellAddress, together with the sheet name.
            FootnoteText existingFootnoteValue = lstExisting.Find(p => p.CellAddress == ftntText.CellFormula && p.SheetName == ftntText.SheetName);
            if (existingFootnoteValue != null)
            {
                // The row is taken as 2 plus the list position, which equals the sheet row only
                // while no earlier row was skipped by the reader.
                int index = lstExisting.IndexOf(existingFootnoteValue);
                int rowIndex = 2 + index;
                wsheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
            }

            wsheet.get_Range("A2", Type.Missing).EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, false);
            wsheet.get_Range(1.Chr() + "2", Type.Missing).Value2 = ftntText.CellAddress;
            wsheet.get_Range(2.Chr() + "2", Type.Missing).Value2 = ftntText.SheetName;
            wsheet.get_Range(3.Chr() + "2", Type.Missing).Value2 = ftntText.LineNumber;

            int ind = 4;
            int iterations = Convert.ToInt32(Math.Ceiling(ftntText.FootnoteValue.Length / 32700.0));
            for (int i = 0; i < iterations; i++)
            {
                if (i == iterations - 1)
                    wsheet.get_Range(ind.Chr() + "2", Type.Missing).Value2 = iFileConstants.FootnoteTextPadding + ftntText.FootnoteValue.Substring(i * 32700);
                else
                    wsheet.get_Range(ind.Chr() + "2", Type.Missing).Value2 = iFileConstants.FootnoteTextPadding + ftntText.FootnoteValue.Substring(i * 32700, 32700);
                ind++;
            }

            return true;
        }

        /// <summary>
        /// Runs the enabled clean-ups in a fixed order: error-value addresses, then hidden sheets,
        /// then hidden cells. All three share one list by ref, and each removes an entry along with
        /// its sheet row so that 2 + index stays aligned for the passes that follow.
        /// </summary>
        public static void DeleteInvalidFootnotes(bool deleteCvErrorFtnt, bool deleteHiddenSheetFtnt, bool deleteHiddenCellFtnt)
        {
            List<FootnoteText> lstExisting = GetFootnoteTextList(string.Empty);
            Worksheet ftntSheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.FootnoteSheet] as Worksheet;
            Package.Startup UnlockObj = new Package.Startup();
            try
            {
                UnlockObj.UnlockAllSheets(ftntSheet.Name);
            }
            catch
            {
            }

            if (deleteCvErrorFtnt && lstExisting.Count > 0) DeleteCvErrorFootnotes(ref lstExisting, ref ftntSheet);
            if (deleteHiddenSheetFtnt && lstExisting.Count > 0) DeleteHiddenSheetFootnotes(ref lstExisting, ref ftntSheet);
            if (deleteHiddenCellFtnt && lstExisting.Count > 0) DeleteHiddenCellFootnotes(ref lstExisting, ref ftntSheet);
        }

        /// <summary>
        /// On visible sheets, a cell whose interior uses the checker pattern counts as hidden. Its
        /// footnote comment is cleared, its row on the footnote sheet is deleted, and the entry
        /// leaves the shared list.
        /// </summary>
        public static void DeleteHiddenCellFootnotes(ref List<FootnoteText> lstExisting, ref Worksheet ftntSheet)
        {
            List<string> lstSheet = CommonData.GetListOfVisibleSheets();
            foreach (var sheetName in lstSheet)
            {
                List<FootnoteText> lstExistingTemp = lstExisting.FindAll(p => p.SheetName == sheetName);
                if (lstExistingTemp.Count > 0)
                {
                    Worksheet wSheet = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
                    // Each deletion removes both the sheet row and the list entry, so the later
                    // entries shift up together and their rows stay at 2 + index.
                    for (int i = lstExistingTemp.Count - 1; i >= 0; i--)
                    {
                        Microsoft.Office.Interop.Excel.Range rg = wSheet.get_Range(lstExistingTemp[i].CellAddress, Type.Missing);
                        bool cellHidden = false;
                        if (Convert.ToInt32(rg.Interior.Pattern) == Convert.ToInt32(XlPattern.xlPatternChecker)) cellHidden = true;
                        if (cellHidden)
                        {
                            CommonData.ClearFootnoteTextAddedComment(ref rg);
                            int index = lstExisting.IndexOf(lstExistingTemp[i]);
                            int rowIndex = 2 + index;
                            ftntSheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                            lstExisting.RemoveAt(index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every footnote on a hidden sheet is removed. The sheet is unlocked to clear the cell
        /// comment and locked again afterwards, and an unlock failure here propagates to the
        /// caller.
        /// </summary>
        public static void DeleteHiddenSheetFootnotes(ref List<FootnoteText> lstExisting, ref Worksheet ftntSheet)
        {
            Package.Startup UnlockObj = new Package.Startup();
            List<string> lstSheet = CommonData.GetListOfHiddenSheets();
            foreach (var sheetName in lstSheet)
            {
                List<FootnoteText> lstExistingTemp = lstExisting.FindAll(p => p.SheetName == sheetName);
                if (lstExistingTemp.Count > 0)
                {
                    Worksheet wSheet = CommonData._WORKBOOK.Sheets[sheetName] as Worksheet;
                    UnlockObj.UnlockAllSheets(wSheet.Name);
                    for (int i = lstExistingTemp.Count - 1; i >= 0; i--)
                    {
                        Microsoft.Office.Interop.Excel.Range rg = wSheet.get_Range(lstExistingTemp[i].CellAddress, Type.Missing);
                        CommonData.ClearFootnoteTextAddedComment(ref rg);
                        int index = lstExisting.IndexOf(lstExistingTemp[i]);
                        int rowIndex = 2 + index;
                        ftntSheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                        lstExisting.RemoveAt(index);
                    }
                    UnlockObj.LockAllSheets(wSheet.Name);
                }
            }
        }

        /// <summary>
        /// Removes entries whose stored address is one of the error-value strings in
        /// iFileConstants.CvErrorList. Walking from the end keeps the indexes of the entries not
        /// yet visited valid after each RemoveAt.
        /// </summary>
        public static void DeleteCvErrorFootnotes(ref List<FootnoteText> lstExisting, ref Worksheet ftntSheet)
        {
            for (int i = lstExisting.Count - 1; i >= 0; i--)
            {
                if (iFileConstants.CvErrorList.Contains(lstExisting[i].CellAddress))
                {
                    int index = lstExisting.IndexOf(lstExisting[i]);
                    int rowIndex = 2 + index;
                    ftntSheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                    lstExisting.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Deletes the footnote row of every stored entry that appears in ftntTextList, matched by
        /// sheet and address. Rows are taken as 2 plus the list position, and walking from the end
        /// keeps the rows of entries still to visit unchanged. The method always returns true.
        /// </summary>
        public static bool DeleteFootnoteTextList(List<FootnoteText> ftntTextList)
        {
            Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.FootnoteSheet] as Worksheet;
            Package.Startup UnlockObj = new Package.Startup();
            try
            {
                UnlockObj.UnlockAllSheets(wsheet.Name);
            }
            catch
            {
            }

            bool resOkay = true;

            //Delete existing entries
            List<FootnoteText> lstExisting = GetFootnoteTextList(string.Empty);
            FootnoteText existingFootnoteValue = null;
            for (int i = lstExisting.Count - 1; i >= 0; i--)
            {
                existingFootnoteValue = ftntTextList.Find(p => p.SheetName == lstExisting[i].SheetName && p.CellAddress == lstExisting[i].CellAddress);
                if (existingFootnoteValue != null)
                {
                    int index = i;
                    int rowIndex = 2 + index;
                    wsheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                }
            }
            return resOkay;
        }

        /// <summary>
        /// Deletes every stored textblock row matching the address and sheet. Returns false if any
        /// delete throws, in which case the remaining matches are left in place.
        /// </summary>
        public static bool DeleteTextblockText(TextblockText txtblkText)
        {
            Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.TextblockSheet] as Worksheet;
            Package.Startup UnlockObj = new Package.Startup();
            try
            {
                UnlockObj.UnlockAllSheets(wsheet.Name);
            }
            catch
            {
            }

            //Delete existing entries
            List<TextblockText> lstExisting = GetTextblockTextList(string.Empty);
            bool resOkay = true;

            var query = lstExisting.FindAll(p => p.CellAddress == txtblkText.CellAddress && p.SheetName == txtblkText.SheetName);
            if (query != null && query.Any())
            {
                try
                {
                    // Deletes one row per match, each looked up on the sheet by address and
                    // sheet name, since rows skipped on read make the list index differ from the row.
                    for (int i = query.Count-1; i>= 0; i--)
                    {
                        TextblockText existingTextblockValue = query[i];
                        int rowIndex = FindTextRow(wsheet, existingTextblockValue.CellAddress, existingTextblockValue.SheetName);
                        wsheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                    }
                }
                catch { resOkay = false; }
            }
            return resOkay;
        }

        /// <summary>
        /// Deletes every footnote row matching the address and sheet, each at 2 plus its list
        /// position. A failed delete sets the result to false but the loop goes on with the next
        /// match.
        /// </summary>
        public static bool DeleteFootnoteText(FootnoteText ftntText)
        {
            Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.FootnoteSheet] as Worksheet;
            Package.Startup UnlockObj = new Package.Startup();
            try
            {
                UnlockObj.UnlockAllSheets(wsheet.Name);
            }
            catch
            {
            }

            bool resOkay = true;

            //Delete existing entries
            List<FootnoteText> lstExisting = GetFootnoteTextList(string.Empty);
            int i = 1;
            try
            {
                List<FootnoteText> existingFtntList = lstExisting.Where(f => f.CellAddress == ftntText.CellAddress && f.SheetName == ftntText.SheetName).ToList();
                while (true)
                {
                    // Loops once per match, taking matches from the last one up, so each delete
                    // leaves the rows of the matches still to come in place.
                    if (existingFtntList.Count < i) break;
                    FootnoteText existingFootnoteValue = existingFtntList[existingFtntList.Count - i];
                    if (existingFootnoteValue != null)
                    {
                        try
                        {
                            int index = lstExisting.IndexOf(existingFootnoteValue);
                            int rowIndex = 2 + index;
                            wsheet.get_Range("A" + rowIndex, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                        }
                        catch { resOkay = false; }
                    }
                    i++;
                }
            }
            catch { resOkay = false; }
            return resOkay;
        }
        #endregion

        #region Custom Datapoints

        /// <summary>
        /// Returns the custom datapoints, either for one sheet or for all sheets when sheetName is
        /// empty; layoutName plays no part in the filter. Any exception returns what was gathered
        /// so far.
        /// </summary>
        public static List<CustomRange> GetCustomDatapointList(string layoutName, string sheetName)
        {
            List<CustomRange> lst = new List<CustomRange>();
            try
            {
                Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.LineItemsSheet] as Worksheet;
                int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
                if (lastrow < 2) lastrow = 2;
                // Starts at A1, unlike the footnote sheets, so the header row is read too and is
                // dropped if one of its key fields is empty or column A holds no sheet reference.
                Microsoft.Office.Interop.Excel.Range rg = wsheet.get_Range("A1", "G" + lastrow);
                int rows = rg.Rows.Count;
                int cols = rg.Columns.Count; ;
                System.Array data = (System.Array)rg.Cells.get_Value(System.Reflection.Missing.Value);
                for (int i = 1; i <= rows; i++)
                {
                    // Column A holds a formula such as "='S1'!C10", whose Value2 would be the
                    // referenced cell's content, so the Formula text is read per row instead, and
                    // the part after "!" gives "C10".
                    string cellAddress = ((object)wsheet.get_Range(1.Chr() + i, Type.Missing).Formula).ToNullString();
                    string sheet_name = data.GetValue(i, 2).ToNullString();
                    string layoutname = data.GetValue(i, 3).ToNullString();
                    if (string.IsNullOrEmpty(cellAddress)) continue;
                    if (string.IsNullOrEmpty(sheet_name)) continue;
                    if (string.IsNullOrEmpty(layoutname)) continue;
                    if (sheetName != string.Empty && sheet_name != sheetName) continue;
                    if (!cellAddress.Contains("!")) continue;

                    CustomRange objCustDp = new CustomRange();
                    objCustDp.CellAddress = cellAddress.Split('!')[1];
                    objCustDp.SheetName = sheet_name;
                    objCustDp.LayoutName = layoutname;
                    objCustDp.PrimaryHref = data.GetValue(i, 4).ToNullString();
                    objCustDp.DimensionHref = data.GetValue(i, 5).ToNullString();
                    objCustDp.Scale = data.GetValue(i, 6).ToNullString();
                    objCustDp.Unit = data.GetValue(i, 7).ToNullString();

                    lst.Add(objCustDp);
                }
            }
            catch { }
            return lst;
        }

        /// <summary>
        /// Builds the exact formula text "='Sheet'!C10" and returns the first row whose column A
        /// formula, layout and sheet all match, or null. An entry written with its own "!" form
        /// matches only if it has this same shape.
        /// </summary>
        public static CustomRange GetSingleCustomDatapoint(string layoutName, string colName, int row, string sheetName)
        {
            CustomRange customDatapoint = null;
            try
            {
                Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.LineItemsSheet] as Worksheet;
                int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
                if (lastrow < 2) lastrow = 2;
                Microsoft.Office.Interop.Excel.Range rg = wsheet.get_Range("A1", "G" + lastrow);
                int rows = rg.Rows.Count;
                int cols = rg.Columns.Count; ;
                System.Array data = (System.Array)rg.Cells.get_Value(System.Reflection.Missing.Value);

                string cr = @"='" + sheetName + @"'!" + colName + row;

                for (int i = 1; i <= rows; i++)
                {
                    string cellAddress = ((object)wsheet.get_Range(1.Chr() + i, Type.Missing).Formula).ToNullString();
                    string sheet_name = data.GetValue(i, 2).ToNullString();
                    string layoutname = data.GetValue(i, 3).ToNullString();
                    if (string.IsNullOrEmpty(cellAddress)) continue;
                    if (string.IsNullOrEmpty(layoutname)) continue;
                    if (string.IsNullOrEmpty(cellAddress)) continue;
                    if (string.IsNullOrEmpty(sheet_name)) continue;
                    if (sheetName != string.Empty && sheet_name != sheetName) continue;

                    if (cellAddress == cr && layoutname == layoutName && sheetName == sheet_name)
                    {
                        customDatapoint = new CustomRange();
                        customDatapoint.CellAddress = cellAddress.Split('!')[1];
                        customDatapoint.LayoutName = layoutname;
                        customDatapoint.SheetName = data.GetValue(i, 2).ToNullString();
                        customDatapoint.PrimaryHref = data.GetValue(i, 4).ToNullString();
                        customDatapoint.DimensionHref = data.GetValue(i, 5).ToNullString();
                        customDatapoint.Scale = data.GetValue(i, 6).ToNullString();
                        customDatapoint.Unit = data.GetValue(i, 7).ToNullString();
                        break;
                    }
                }
            }
            catch { }
            return customDatapoint;
        }

        /// <summary>
        /// Reads the left domain text on actRow and the top domain text in actCol, joins them with
        /// S_DimCom and parses the result. If anything parses, the returned list is built fresh
        /// from those elements, and the caller's currDomElList contents are not carried over. If
        /// nothing parses, currDomElList is returned unchanged.
        /// </summary>
        public static List<DomainElement> UpdateLeftTopExplicitDomainElements(LayoutDetails lyt, Worksheet ws, string actCol, int actRow, List<DomainElement> currDomElList)
        {
            object leftDomainValue = (ws.get_Range(lyt.GetLeftDomainCol() + actRow, System.Reflection.Missing.Value).Value2).ToNullString();
            object topDomainValue = (ws.get_Range(actCol + lyt.GetTopDomainRow(), System.Reflection.Missing.Value).Value2).ToNullString();
            string strValue = string.Empty;

            if (leftDomainValue != null) strValue += leftDomainValue.ToString();
            if (topDomainValue != null)
            {
                if (!string.IsNullOrEmpty(strValue)) strValue += DomainElement.S_DimCom;
                strValue += topDomainValue.ToString();
            }

            List<DomainElement> leftTopDomains = new List<DomainElement>();
            if (!string.IsNullOrEmpty(strValue)) leftTopDomains = DomainElement.GetDomainList(strValue);

            if (leftTopDomains != null && leftTopDomains.Count > 0)
            {
                currDomElList = new List<DomainElement>();
                for (int i = 0; i < leftTopDomains.Count; i++)
                {
                    bool domainExists = false;
                    // A later element with a DimHref already in the list overwrites that entry's
                    // DomHref, so a top domain replaces a left domain on the same dimension.
                    for (int j = 0; j < currDomElList.Count; j++)
                    {
                        if (currDomElList[j].DimHref == leftTopDomains[i].DimHref)
                        {
                            currDomElList[j].DomHref = leftTopDomains[i].DomHref;
                            domainExists = true;
                            break;
                        }
                    }
                    if (!domainExists) currDomElList.Add(leftTopDomains[i]);
                }
            }
            return currDomElList;
        }
        /// <summary>
        /// Works like GetCustomDatapointList but also filters by layout name when one is given;
        /// either empty filter matches every row.
        /// </summary>
        public static List<CustomRange> GetCustomDatapointListLayoutWise(string layoutName, string sheetName)
        {
            List<CustomRange> lst = new List<CustomRange>();
            try
            {
                Worksheet wsheet = CommonData._WORKBOOK.Sheets[iFileConstants.iFileDataSheets.LineItemsSheet] as Worksheet;
                int lastrow = wsheet.UsedRange.Row + wsheet.UsedRange.Rows.Count - 1;
                if (lastrow < 2) lastrow = 2;
                Microsoft.Office.Interop.Excel.Range rg = wsheet.get_Range("A1", "G" + lastrow);
                int rows = rg.Rows.Count;
                int cols = rg.Columns.Count; ;
                System.Array data = (System.Array)rg.Cells.get_Value(System.Reflection.Missing.Value);
                for (int i = 1; i <= rows; i++)
                {
                    string cellAddress = ((object)wsheet.get_Range(1.Chr() + i, Type.Missing).Formula).ToNullString();
                    string sheet_name = data.GetValue(i, 2).ToNullString();
                    string layoutname = data.GetValue(i, 3).ToNullString();
                    if (string.IsNullOrEmpty(cellAddress)) continue;
                    if (string.IsNullOrEmpty(layoutname)) continue;
                    if (string.IsNullOrEmpty(cellAddress)) continue;
                    if (string.IsNullOrEmpty(sheet_name)) continue;
                    if (layoutName != string.Empty && layoutname != layoutName) continue;
                    if (sheetName != string.Empty && sheet_name != sheetName) continue;
                    if (!cellAddress.Contains("!")) continue;

                    CustomRange objCustDp = new CustomRange();
                    objCustDp.CellAddress = cellAddress.Split('!')[1];
                    objCustDp.SheetName = sheet_name;
                    objCustDp.LayoutName = layoutname;
                    objCustDp.PrimaryHref = data.GetValue(i, 4).ToNullString();
                    objCustDp.DimensionHref = data.GetValue(i, 5).ToNullString();
                    objCustDp.Scale = data.GetValue(i, 6).ToNullString();
                    objCustDp.Unit = data.GetValue(i, 7).ToNullString();

                    lst.Add(objCustDp);
                }
            }
            catch { }
            return lst;
        }
        #endregion
    }
}
