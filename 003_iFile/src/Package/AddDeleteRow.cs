/*
 * Edits worksheet table layouts through Excel interop: it inserts copied rows inside a layout's
 * table and clears the new row, deletes and renumbers rows, and finds which dynamic dimensions a
 * row uses. It also removes or copies the named cells that carry custom line items, with their
 * entries on the "+LineItems" sheet. Currency and country master lists are read and written as XML
 * through CommonData.GetXml and SetXml. Several methods share static state in CommonData, namely
 * gryoutcelllist, listCustomSheetDetails and _WORKBOOK. The row-editing methods also expect the
 * LayoutDetails passed in to describe the table bounds as they currently stand on the sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenvaNia.Classes;
using iFile.Classes;
using iFile.Project;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using ExtensionMethods = iFile.Classes.ExtensionMethods;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Linq;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using CustomLineItem = iFile.iFileCore.Classes.CustomLineItem;

namespace iFile.Package
{
    /// <summary>
    /// Keeps no state of its own apart from the Txmng field, so every method works only on the
    /// worksheet, layout and lists it is given.
    /// </summary>
    public class AddDeleteRow
    {
        public void AddRowForTypedDimensions(ref Worksheet ws, LayoutDetails lytDet, int sourceRow, int destRow)
        {
            // A row is accepted from StartRow through EndRow + 1, so a row can be added directly
            // below the last table row; with StartRow 10 and EndRow 20, row 21 passes and row 22
            // returns without any change.
            if (sourceRow < lytDet.TablePlaceholder.StartRow || sourceRow > lytDet.TablePlaceholder.EndRow + 1)
                return;

            if (destRow < lytDet.TablePlaceholder.StartRow || destRow > lytDet.TablePlaceholder.EndRow + 1)
                return;

            //Copy source row range
            Microsoft.Office.Interop.Excel.Range rSource = ws.get_Range("A" + sourceRow).EntireRow;
            Microsoft.Office.Interop.Excel.Range rDest = ws.get_Range("A" + destRow).EntireRow;

            // Copy places the source row on the clipboard, so this Insert adds the copied row at
            // destRow and shifts the old destination row and everything below it down by one.
            rDest.EntireRow.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, rSource.Copy());

            bool isShowHideButtonVisible = false;

            // Formatting is reapplied at destRow for each column listed in the shared
            // gryoutcelllist, always with the show/hide-button flag set to false.
            foreach (DataValidations.Cell objCell in iFile.Classes.CommonData.gryoutcelllist)
            {
                DataValidations.fomatcell(destRow, objCell.col, ws, isShowHideButtonVisible, lytDet);
            }
            string SheetName = ws.Name;
            // A customization of type "TypeDim" must exist, because the outer Find result is
            // dereferenced at once; the inner Find may return null, and the column matching below
            // then skips the parent-child mapping.
            var cusSheetDetails = iFile.Classes.CommonData.listCustomSheetDetails.Find(delegate(ZenvaNia.Classes.SheetCustomization p) { return p.Type == "TypeDim"; }).listSheetRange.Find(p => p.LayoutName == lytDet.LayoutName && p.SheetName == SheetName && !string.IsNullOrEmpty(p.ParentLayountName));
            List<Placeholder> TypDimPlcList = lytDet.Placeholders.FindAll(p => p.PlaceholderId == "#TYPDIM#");
            // j steps from Asc(StartCol) to Asc(EndCol), and Chr(j) turns each value back into the
            // column text used to address the cell in the new row.
            for (int j = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); j++)
            {
                Microsoft.Office.Interop.Excel.Range objRng = ws.get_Range("" + ExtensionMethods.Chr(j) + destRow);
                // Footnote comments and both diagonal borders copied from the source row are
                // removed, so the new row does not inherit them.
                iFile.Classes.CommonData.ClearFootnoteTextAddedComment(ref objRng);
                bool rowLocked = Convert.ToBoolean(objRng.Locked);
                objRng.Cells.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
                objRng.Cells.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;
                // Locked cells whose formula starts with "=" and whose interior ColorIndex is 37
                // keep their copied formula; every other cell in the table columns has its value
                // cleared.
                if ((objRng.Formula.ToString().StartsWith("=") && rowLocked == true) && Convert.ToInt32(objRng.Interior.ColorIndex) == 37)
                {
                }
                else
                {
                    if (cusSheetDetails != null)
                    {
                        foreach (AdditionalValueParentChildColNames addparentCol in cusSheetDetails.listParentChildMapping)
                        {
                            // Each mapping is text split on '-', and the part after the first dash
                            // names the column; for "B-D" the column is "D", and a mapping without
                            // a dash throws IndexOutOfRangeException.
                            string[] array = addparentCol.AdditionalParentChildColNames.ToString().Split('-');
                            string AdditionalColName = array[1];

                            if (ExtensionMethods.Chr(j) == AdditionalColName)
                            {
                                objRng.Value2 = null;
                            }
                        }
                    }
                    objRng.Value2 = null;
                }

            }
            // Cells under "#TYPDIM#" placeholders are cleared at destRow by their start column,
            // even where that column lies outside StartCol..EndCol.
            foreach (var item in TypDimPlcList)
            {
                ws.get_Range(Convert.ToString(item.StartCol) + destRow).Value2 = null;
            }
            // The same clearing is applied to every "#DYNDOM#" placeholder's start column, so the
            // new row starts without dynamic domain values.
            foreach (Placeholder destPlc in lytDet.Placeholders)
            {
                if (destPlc.PlaceholderId == "#DYNDOM#")
                {
                    ws.get_Range(destPlc.StartCol + destRow).Value2 = null;
                }
            }

        }
        /// <summary>
        /// Deletes every row that ActRange spans and shifts the rows below up; the layout's table
        /// bounds are not adjusted here.
        /// </summary>
        public void DeleteRowForTypedDimension(ref Worksheet ws, Microsoft.Office.Interop.Excel.Range ActRange)
        {
            int ActRow = ActRange.Row;
            string ActCol = ExtensionMethods.Chr(ActRange.Column);
            Microsoft.Office.Interop.Excel.Range rngDelete = ActRange.EntireRow;
            rngDelete.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
        }

        /// <summary>
        /// Rebuilds the layout list from the sheet itself, so the bounds used are those currently
        /// stored for the sheet; returns false only when no layout has the given name.
        /// </summary>
        public bool UpdatedTypedSerialNumber(string layoutName, string serialNumberColumn, ref Worksheet currWs)
        {
            LayoutEditorBL layout = new LayoutEditorBL();
            List<LayoutDetails> lstLayoutDetails = layout.GetLayoutDetailsFromSheet(currWs.Name, true);
            LayoutDetails lytDet = lstLayoutDetails.Find(p => p.LayoutName == layoutName);

            if (lytDet == null)
                return false;

            // Covers the serial column from StartRow to EndRow; for StartRow 5 and EndRow 7 the
            // cells receive "1", "2" and "3" as text.
            Range rngSerial = currWs.get_Range(serialNumberColumn + lytDet.TablePlaceholder.StartRow, serialNumberColumn + lytDet.TablePlaceholder.EndRow);
            // With a single column, arrSerialNo.Length equals the row count, so the loop below
            // fills each row once.
            string[,] arrSerialNo = new string[rngSerial.Count, 1];

            //fill the 2D array with data 1,2,3 etc
            for (int i = 0; i < arrSerialNo.Length; i++)
            {
                arrSerialNo[i, 0] = (i + 1).ToString();
            }

            //Assign 2D array of serial numbers
            rngSerial.Value2 = arrSerialNo;
            return true;
        }

        #region for general fileds

        public void AddRowBelow(ref Worksheet ws, Range ActRange, iFile.Classes.LayoutDetails lytDet, List<Placeholder> plcList)
        {
        }

        /// <summary>
        /// Adds to presntDynDim the dimension name for each dynamic placeholder whose cell in
        /// ActRow has ColorIndex 35. The list is not cleared first, so entries the caller already
        /// holds also make the result true.
        /// </summary>
        public bool GetPresentDynamicDomainInRow(List<DomainElement> LeftDimDom, int ActRow, ref List<string> presntDynDim, List<Placeholder> DynamicPlc, LayoutDetails LayoutDt, Worksheet ws)
        {
            ReadDynDimDom objReadDynDimDom = new ReadDynDimDom();
            List<DependentDimDom> listDependentDimDom = objReadDynDimDom.GetListOfDom();
            List<TaxonomyLoader.DefinitionArc> listDefinitionArc = new List<TaxonomyLoader.DefinitionArc>();
            for (int i = 0; i < DynamicPlc.Count; i++)
            {
                int colorIndex = Convert.ToInt32(ws.get_Range(DynamicPlc[i].StartCol + ActRow).Interior.ColorIndex);
                if (colorIndex == 35)
                {
                    // The name is read from the layout's top domain row in the same column, and
                    // that cell must hold a value or ToString on null throws.
                    string dimName = ws.get_Range(DynamicPlc[i].StartCol + LayoutDt.GetTopDomainRow()).Value2.ToString();
                    if (listDependentDimDom != null)
                    {
                        for (int k = 0; k < listDependentDimDom.Count(); k++)
                        {
                            if (listDependentDimDom[k].SelectedDim == dimName)
                            {
                                // When the name matches a SelectedDim and LeftDimDom is given,
                                // GetDependentDimension receives dimName by reference and may
                                // replace it before it is added; listDefinitionArc is shared
                                // across all these calls.
                                ReadDynDimDom objDependent = new ReadDynDimDom();
                                if (LeftDimDom != null)
                                    objDependent.GetDependentDimension(listDependentDimDom[k], ref listDefinitionArc, ref dimName, LeftDimDom);
                            }
                        }
                    }
                    presntDynDim.Add(dimName);
                }
            }
            if (presntDynDim.Count == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns, in the original order, the elements whose DimHref equals none of the strings in
        /// dynDimDom; with hrefs [a, b, c] and dynDimDom [b], the result is [a, c].
        /// </summary>
        public List<DomainElement> GetLeftDimDomWithoutDynDim(List<DomainElement> leftDimDom, List<string> dynDimDom)
        {

            List<DomainElement> listLeftDom = new List<DomainElement>();
            for (int i = 0; i < leftDimDom.Count; i++)
            {
                if (dynDimDom.Any(t => leftDimDom[i].DimHref == t) == false)
                    listLeftDom.Add(leftDimDom[i]);
            }
            return listLeftDom;
        }
        public void DeleteSelectedRow(ref Worksheet ws, Range ActRange, LayoutDetails lytDet, List<Placeholder> DynamicPlc)
        {
        }
        /// <summary>
        /// Covers the table columns from actRng's row to the last row of its merged area; a merge
        /// of three rows starting at row 12 covers rows 12 to 14. The method always returns true.
        /// </summary>
        public bool DeleteCustomPrimaryFromRange(Worksheet currWs, LayoutDetails lytDet, Microsoft.Office.Interop.Excel.Range actRng)
        {
            string startCol = lytDet.TablePlaceholder.StartCol;
            string endCol = lytDet.TablePlaceholder.EndCol;
            int startRow = actRng.Row;
            int endRow = actRng.Row + actRng.MergeArea.Rows.Count - 1;

            Microsoft.Office.Interop.Excel.Range cells = currWs.get_Range(startCol + startRow, endCol + endRow);
            List<string> listRangename = new List<string>();

            foreach (Microsoft.Office.Interop.Excel.Range c in cells.Cells)
            {
                Microsoft.Office.Interop.Excel.Range prevCell = c;
                if (CommentData.HasCustomLineItemComment(ref prevCell))
                {
                    // For each cell that has a custom line item comment, looks for a sheet name
                    // whose range starts at that cell. It then finds the text after '!' in that
                    // name as a value on the "+LineItems" sheet and deletes that row.
                    foreach (Microsoft.Office.Interop.Excel.Name item in currWs.Names)
                    {
                        if (item != null)
                        {
                            try
                            {
                                Microsoft.Office.Interop.Excel.Range namedRange = item.RefersToRange;

                                if (namedRange.Row == c.Row && ExtensionMethods.Chr(namedRange.Column) == ExtensionMethods.Chr(c.Column))
                                {
                                    Microsoft.Office.Interop.Excel.Worksheet wsLI = iFile.Classes.CommonData._WORKBOOK.Sheets["+LineItems"] as Worksheet;
                                    Range rngName = wsLI.Cells.Find(item.Name.Split('!')[1], Type.Missing, XlFindLookIn.xlValues, Type.Missing, Type.Missing, XlSearchDirection.xlNext, false, false, Type.Missing);
                                    rngName.EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
            return true;
        }

         #endregion

        #region Public Methods
        /// <summary>
        /// Builds the domain string for the given elements and returns true when the left domain
        /// column of another table row contains it as a substring. ActRow is skipped, and cells
        /// that ToNullString maps to null are ignored.
        /// </summary>
        bool CheckPresenceOfDimDomInLeftDomPlc(int ActRow, List<DomainElement> LeftDimDomForActCell, LayoutDetails LytDt, Worksheet ws)
        {
            int FirstRow = LytDt.TablePlaceholder.StartRow;
            int L = LytDt.TablePlaceholder.EndRow;
            string dimDomString = DomainElement.GetDomainString(LeftDimDomForActCell);
            for (int i = FirstRow; i <= L; i++)
            {
                if (i == ActRow)
                    continue;
                string CurldimDomString = ws.get_Range(LytDt.GetLeftDomainCol() + i).Value2.ToNullString();
                if (CurldimDomString != null)
                    if (CurldimDomString.Contains(dimDomString))
                        return true;

            }
            return false;
        }

        #endregion

        /// <summary>
        /// The lookup receives currWs and lytDet by reference, so it may replace them before the
        /// insert. Widening actRng to its entire row makes the insert add whole rows above the
        /// active row.
        /// </summary>
        private void AddTypDimRow(ref Worksheet currWs, Microsoft.Office.Interop.Excel.Range actRng, LayoutDetails lytDet, List<Placeholder> plcList)
        {
            string activeCol = ExtensionMethods.Chr(actRng.Column);
            int activeRow = actRng.Row;
            List<DomainElement> actLeftDimDomForActRow = GetPlaceholderValue.GetLeftDimensionDomainForCell(activeCol, activeRow, ref currWs, ref lytDet);
            actRng = actRng.EntireRow;
            actRng.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, true);

        }

        #region Custom Primary Serialzation

        /// <summary>
        /// When the cell at (Col, Row) has a custom line item comment, this finds the sheet name
        /// that refers to that cell. It then creates a new name for the cell c rows lower and
        /// copies href, label and labelRole from the source line item into it.
        /// </summary>
        private void AddExistingCustomPrimaryTag(int Col, int Row, int c, Worksheet wSheet)
        {
            Microsoft.Office.Interop.Excel.Range prevCell = wSheet.get_Range("" + ExtensionMethods.Chr(Col) + Row);
            if (CommentData.HasCustomLineItemComment(ref prevCell))
            {
                string currLineItem = "";
                foreach (Microsoft.Office.Interop.Excel.Name item in wSheet.Names)
                {
                    if (item != null)
                    {
                        try
                        {
                            Microsoft.Office.Interop.Excel.Range namedRange = item.RefersToRange;

                            if (namedRange.Row == Row && ExtensionMethods.Chr(namedRange.Column) == ExtensionMethods.Chr(Col))
                            {
                                currLineItem = item.Name.Split('!')[1];
                                break;
                            }
                        }
                        catch { }
                    }
                }
                // If no matching name is found, sourceCust stays a new CustomLineItem, so its
                // default href, label and labelRole are what get copied.
                CustomLineItem sourceCust = new CustomLineItem();
                if (currLineItem != "" && currLineItem != null)
                {
                    sourceCust = CustomLineItem.GetLineItemData(wSheet.Name, currLineItem, Row + 1, ExtensionMethods.Chr(Col),ref wSheet);
                }

                CustomLineItem destCust = new CustomLineItem();
                Row = Row + c;
                // The new name combines the column, the target row, the current name count and
                // today's date as ddMMyyyy; for column "C", Row 10, c 2 and 15 names it begins
                // "fn_C12_15_".
                destCust.RangeName = "fn_" + ExtensionMethods.Chr(Col) + Row + "_" + wSheet.Names.Count + "_" + DateTime.Now.ToString("ddMMyyyy");
                Microsoft.Office.Interop.Excel.Range fNcell = wSheet.get_Range("" + ExtensionMethods.Chr(Col) + Row);
                wSheet.Names.Add(destCust.RangeName, fNcell);
                destCust.SheetID = wSheet.Name;
                // Reads the line item data for the newly registered name at the target row; the
                // source was read with Row + 1 before Row was shifted.
                CustomLineItem toSet = CustomLineItem.GetLineItemData(destCust.SheetID, destCust.RangeName, Row, ExtensionMethods.Chr(Col),ref wSheet);
                toSet.href = sourceCust.href;
                toSet.label = sourceCust.label;
                toSet.labelRole = sourceCust.labelRole;
                destCust.SetLineItems(toSet);
            }
        }

        #endregion

        #region Custom Currency and Country Serialzation

        /// <summary>
        /// Hands the loaded currency list back through currList and returns null on both paths;
        /// when the list cannot be loaded, a message box is shown and currList is left unchanged.
        /// </summary>
        public List<string> GetExistingCurrencyLabelsFromLayout(LayoutDetails lytDet, ref Worksheet currWs, ref List<CurrencyLabel> currList)
        {
            List<CurrencyLabel> cur = LoadCurrencyXml();
            if (cur == null)
            {
                MessageBox.Show("Currency Master List not found.", "BRADENO iFile");
                return null;
            }
            currList = cur;
            return null;
        }
        public List<string> GetExistingCountryLabelsFromLayout(LayoutDetails lytDet, ref Worksheet currWs, ref List<CountryLabel> countryList)
        {
            List<CountryLabel> ctry = LoadCountryXml();
            if (ctry == null)
            {
                MessageBox.Show("Country Master List not found.", "BRADENO iFile");
                return null;
            }
            countryList = ctry;
            // Only the first "#CustPlc#" placeholder in the left region is used, so a non-null but
            // empty result throws on index 0.
            List<Placeholder> ctryplaceholder = lytDet.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Left);
            if (ctryplaceholder != null)
            {
                List<string> ctryGroup = new List<string>();
                foreach (CountryLabel item in ctry)
                {
                    // RowStart is stored as text and appended to the column to address the cell.
                    // Countries whose row is hidden are skipped, and the other cell values are
                    // collected without duplicates, in first-seen order.
                    Microsoft.Office.Interop.Excel.Range visrng = currWs.get_Range(ctryplaceholder[0].StartCol + item.RowStart);
                    if ((bool)visrng.EntireRow.Hidden)
                        continue;
                    string str = visrng.Value2.ToString();
                    if (!ctryGroup.Contains(str))
                        ctryGroup.Add(str);
                }
                return ctryGroup;
            }
            return null;
        }

        /// <summary>
        /// Returns null when no "CurrencyList" XML is stored. Otherwise there is one label per
        /// child of the root, read from its column, label and row attributes and sorted by Label; a
        /// missing attribute throws NullReferenceException.
        /// </summary>
        public List<CurrencyLabel> LoadCurrencyXml()
        {
            List<CurrencyLabel> lstCurrency = null;
            XDocument xDoc = iFile.Classes.CommonData.GetXml("CurrencyList");
            if (xDoc != null)
            {
                lstCurrency = new List<CurrencyLabel>();
                lstCurrency.AddRange(xDoc.Root.Elements().Select(xEle => new CurrencyLabel()
                {
                    ColumnName = xEle.Attribute("column").Value.ToString(),
                    Label = xEle.Attribute("label").Value.ToString(),
                    RowNo = xEle.Attribute("row").Value.ToString(),
                }).OrderBy(p => p.Label));
            }
            return lstCurrency;

        }
        /// <summary>
        /// Reads the "CountryList" XML written by WriteCountryXml and keeps its document order
        /// without sorting; it returns null when nothing is stored.
        /// </summary>
        public List<CountryLabel> LoadCountryXml()
        {
            List<CountryLabel> lstcountry = null;
            XDocument xDoc = iFile.Classes.CommonData.GetXml("CountryList");
            if (xDoc != null)
            {
                lstcountry = new List<CountryLabel>();
                lstcountry.AddRange(xDoc.Root.Elements().Select(xEle => new CountryLabel()
                {
                    Label = xEle.Attribute("label").Value.ToString(),
                    RowStart = xEle.Attribute("rowStart").Value.ToString(),
                    RowEnd = xEle.Attribute("rowEnd").Value.ToString(),
                }));
            }
            return lstcountry;
        }
        /// <summary>
        /// Stores the countries under the same "CountryList" key that LoadCountryXml reads, so a
        /// saved list loads back in the same order. Any exception gives false, including a null
        /// list or a null Label, RowStart or RowEnd, which XAttribute rejects.
        /// </summary>
        public bool WriteCountryXml(List<CountryLabel> lstCountry)
        {
            try
            {
                XDocument xDoc = new XDocument(new XElement("CountryMaster",
                    from country in lstCountry
                    select new XElement("Country",
                        new XAttribute("label", country.Label),
                        new XAttribute("rowStart", country.RowStart),
                        new XAttribute("rowEnd", country.RowEnd)
                        )
                    ));
                iFile.Classes.CommonData.SetXml("CountryList", xDoc);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// A new TaxonomyManaging is created for every AddDeleteRow instance as part of
        /// constructing it.
        /// </summary>
        TaxonomyManaging Txmng = new TaxonomyManaging();

    }
    /// <summary>
    /// One entry of the currency master XML, with the row kept as text exactly as it appears in the
    /// row attribute.
    /// </summary>
    public class CurrencyLabel
    {
        string _label;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        string _columnName;
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        string _rowNo;
        public string RowNo
        {
            get { return _rowNo; }
            set { _rowNo = value; }
        }
    }
    /// <summary>
    /// One entry of the country master XML; RowStart and RowEnd are kept as text and written back
    /// unchanged by WriteCountryXml.
    /// </summary>
    [Serializable]
    public class CountryLabel
    {
        string _label;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        string _rowStart;
        public string RowStart
        {
            get { return _rowStart; }
            set { _rowStart = value; }
        }
        string _rowEnd;
        public string RowEnd
        {
            get { return _rowEnd; }
            set { _rowEnd = value; }
        }
    }
}
