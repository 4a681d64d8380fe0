/*
 * Fills the visible data sheets of the shared Excel workbook with master data rows, and loads the
 * lists and files that feed them. For master data, an XML file gives a tree of labelled elements
 * for each return and sheet. That tree is written depth-first into a layout's table, one inserted
 * row per element with its label, indent and serial number, and each element's row is recorded.
 * Sum formulas are then written into parent rows from those recorded row numbers. Country names
 * from CommonData.countryDataList are written the same way without formulas. Both paths unlock a
 * sheet before writing and lock it after, and configuration entries in MasterDataReturn link each
 * sheet to a layout and name the data sets to download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using iFile.Classes;
using iFile.Package;
using System.Xml.Linq;
using System.IO;
using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// The only state kept here is lstFormulaToExclude, which each Generate method overwrites per
    /// sheet before any formula is written; every other input comes from CommonData lists filled
    /// elsewhere.
    /// </summary>
    public class MasterData
    {        
        #region Country Data XML   
        /// <summary>
        /// Writes country names into each qualifying sheet that has an entry in
        /// lstcountryMasterData, using country data already held in CommonData.countryDataList (for
        /// example after UpdateCommondata has run); nothing is written while that list is null or
        /// empty.
        /// </summary>
        public void GenerateCoutryMasterDataLayout(List<MasterDataReturn> lstcountryMasterData)
        {           
            Worksheet ws;
            LayoutEditorBL objLytBl;
            Startup objStartUp;
            CtryChildElementdetails frmDataDet;

            foreach (Worksheet item in CommonData._WORKBOOK.Sheets)
            {
                LayoutDetails lytDet = null;
                // The upper-cased sheet name is looked up, so CommonData._LOCKEDSHEETNAMES must
                // hold upper-case names for a match.
                if (CommonData._LOCKEDSHEETNAMES.Contains(item.Name.ToUpper()))
                {
                    continue;
                }
                // Only sheets set to xlSheetVisible go on; hidden and very hidden sheets are
                // skipped.
                if (item.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible) { }
                else
                {
                    continue;
                }
                // These four sheet names are matched exactly and case-sensitively.
                if ("Introduction" == item.Name || "Entity Details" == item.Name || "Group Details" == item.Name || "Customer codes" == item.Name)
                {
                    continue;
                }
                ws = item;

                // Get Sheets having Master data
                objLytBl = new LayoutEditorBL();
                objStartUp = new Startup();
                // The first configuration entry whose SheetName equals the worksheet name supplies
                // the return code and layout name; a sheet without one is left untouched.
                MasterDataReturn frmMstDet = lstcountryMasterData.Find(p => p.SheetName == ws.Name);
               
                if (frmMstDet != null && CommonData.countryDataList != null && CommonData.countryDataList.Count > 0)
                {
                    //once the country data is downloaded and tagged write the content here

                    frmDataDet = GetCountryMasterData(frmMstDet.ReturnCode, frmMstDet.SheetName);
                   
                    List<LayoutDetails> lsLytes = objLytBl.GetLayoutDetailsFromSheet(ws.Name, true);
                    if (lsLytes != null && lsLytes.Count > 0)
                    {
                        // Of the sheet's layouts, the first whose name matches the configuration
                        // entry is used.
                        lytDet = lsLytes.Find(p => p.LayoutName == frmMstDet.LayoutName);
                    }
                    if (lytDet != null)
                    {
                        // This sets the shared exclusion list for the current sheet; the split is
                        // on commas only, so entries must be bare column letters with no spaces.
                        lstFormulaToExclude = frmMstDet.FormulColToExclude.Split(',').ToList<string>();
                        // Only the first placeholder found is used, and its StartCol is the column
                        // that receives the names or labels.
                        List<Placeholder> plc = lytDet.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);
                        if (plc != null && plc.Count > 0)
                        {
                            Placeholder existingPlaceholder = plc[0];

                            if (frmDataDet != null && frmDataDet.countrydetails != null && frmDataDet.countrydetails.Count > 0)
                            {
                                // AddRows swallows its own exceptions, so the re-lock below is
                                // reached even if writing stops part way.
                                objStartUp.UnlockAllSheets(ws.Name);
                                AddRows(frmDataDet.countrydetails, lytDet, ref ws, existingPlaceholder);
                                objStartUp.LockAllSheets(ws.Name);
                            }
                        }
                    }
                }
            }
        }
        #endregion 

        /// <summary>
        /// Writes each qualifying sheet's element tree from frmDataDet into its layout, then adds
        /// sum formulas to every row that has children. A sheet needs both an entry in lstfrmMstDet
        /// and a non-empty element list in frmDataDet; sheets are filtered as for the country
        /// layout.
        /// </summary>
        public void GenerateMasterDataLayout(FormMasterDataDetails frmDataDet,List<MasterDataReturn> lstfrmMstDet)
        {
            try
            {
                Worksheet ws;
                LayoutEditorBL objLytBl;
                Startup objStartUp;
                SheetDataDetails sheetDetails;
                foreach (Worksheet item in CommonData._WORKBOOK.Sheets)
                {
                    LayoutDetails lytDet = null;
                    if (CommonData._LOCKEDSHEETNAMES.Contains(item.Name.ToUpper()))
                    {
                        continue;
                    }
                    if (item.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible) { }
                    else
                    {
                        continue;
                    }
                    if ("Introduction" == item.Name || "Entity Details" == item.Name || "Group Details" == item.Name || "Customer codes" == item.Name)
                    {
                        continue;
                    }
                    ws = item;

                    // Get Sheets having Master data
                    objLytBl = new LayoutEditorBL();
                    objStartUp = new Startup();
                    MasterDataReturn frmMstDet = lstfrmMstDet.Find(p => p.SheetName == ws.Name);
                    // frmDataDet.lstSheetDetails must not be null; a FormMasterDataDetails built
                    // by its constructor starts with an empty list.
                    sheetDetails = frmDataDet.lstSheetDetails.Find(p => p.SheetName == ws.Name);
                    if (sheetDetails != null  && frmMstDet != null && sheetDetails.lstChildElements != null && sheetDetails.lstChildElements.Count > 0)
                    {

                        List<LayoutDetails> lsLytes = objLytBl.GetLayoutDetailsFromSheet(ws.Name, true);
                        if (lsLytes != null && lsLytes.Count > 0)
                        {
                            lytDet = lsLytes.Find(p => p.LayoutName == frmMstDet.LayoutName);
                        }
                        if (lytDet != null)
                        {
                            lstFormulaToExclude = frmMstDet.FormulColToExclude.Split(',').ToList<string>();
                            List<Placeholder> plc = lytDet.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);
                            if (plc != null && plc.Count > 0)
                            {
                                Placeholder existingPlaceholder = plc[0];

                                if (sheetDetails.lstChildElements != null && sheetDetails.lstChildElements.Count > 0)
                                {
                                    objStartUp.UnlockAllSheets(ws.Name);

                                    // Add rows for other Elements
                                    int rowNo = lytDet.TablePlaceholder.StartRow;                                   
                                    int srNo = 1;
                                    foreach (ChildElements chld in sheetDetails.lstChildElements)
                                    {
                                        ChildElements element = chld;                                                                               
                                        AddRows(element, lytDet, ref ws, existingPlaceholder,ref rowNo, ref srNo);
                                    }

                                    //set the formulas
                                    foreach (ChildElements chld in sheetDetails.lstChildElements)
                                    {
                                        ChildElements element = chld;
                                        SetParentFormulaInList(element);
                                        SetParentFormulaInExcel(element, ref ws, lytDet);
                                    }

                                    objStartUp.LockAllSheets(ws.Name);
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
        /// Add rows for country
        /// </summary>
        /// <param name="lstCountryDet"></param>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <param name="plc"></param>
        private void AddRows(List<Countrydetails> lstCountryDet, LayoutDetails lytDet, ref Worksheet currWs, Placeholder plc)
        {
            try
            {
                // The first country goes into the table's existing start row; each later one gets
                // a copy of the start row inserted at rowNo, pushing lower rows down. With
                // StartRow 10 and three countries, the names land in rows 10, 11 and 12, and two
                // rows are inserted.
                int rowNo = lytDet.TablePlaceholder.StartRow;
                foreach (var item in lstCountryDet)
                {
                  
                   
                    Microsoft.Office.Interop.Excel.Range curRow = null;

                    if (lytDet.TablePlaceholder.StartRow != rowNo)
                    {
                        // The whole start row is the template, so each inserted row carries its
                        // formatting; only the placeholder column cell is then overwritten.
                        Microsoft.Office.Interop.Excel.Range copyRow = currWs.Range[lytDet.GetActualStartCol() + lytDet.TablePlaceholder.StartRow.ToString(),
                                                                           lytDet.GetActualEndCol() + lytDet.TablePlaceholder.StartRow.ToString()].EntireRow;
                        Microsoft.Office.Interop.Excel.Range insertRow = currWs.Range[lytDet.GetActualStartCol() + rowNo.ToString(), Type.Missing].EntireRow;

                        insertRow.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, copyRow.Copy(Type.Missing));
                        curRow = currWs.Range[plc.StartCol + rowNo.ToString(), Type.Missing];
                        
                    }
                    else
                    {
                        curRow = currWs.Range[plc.StartCol + rowNo.ToString(), Type.Missing];
                      
                    }

                    // Names are written upper-cased and the cell is locked. A null countryName
                    // throws, and the empty catch then ends the loop, keeping the rows already
                    // written.
                    curRow.Value2 = item.countryName.ToUpper();                   
                    curRow.Locked = true;
                    rowNo += 1;
                    
                }
            }
            catch 
            {                
            }
        }
        
        /// <summary>
        /// rows are added for level 
        /// </summary>
        /// <param name="chld"></param>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <param name="plc"></param>
        /// <param name="rowNo"></param>
        private void AddRows(ChildElements chld, LayoutDetails lytDet, ref Worksheet currWs, Placeholder plc, ref int rowNo,ref int srNo)
        {
            try
            {
                // Writes one element, then recurses into its children, so a parent's row always
                // comes before its descendants' rows. For root A with children A1 (which has A1a)
                // and A2, starting at row 10: A goes to 10, A1 to 11, A1a to 12 and A2 to 13, with
                // serial numbers 1 to 4. Only the sheet's very first element reuses the start row;
                // every other element gets an inserted copy of it.
                Microsoft.Office.Interop.Excel.Range curRow = null;
                Microsoft.Office.Interop.Excel.Range curSerRow = null;
                Microsoft.Office.Interop.Excel.Range curIndentRow = null;
                if (lytDet.TablePlaceholder.StartRow != rowNo)
                {
                    Microsoft.Office.Interop.Excel.Range copyRow = currWs.Range[lytDet.GetActualStartCol() + lytDet.TablePlaceholder.StartRow.ToString(),
                                                                                lytDet.GetActualEndCol() + lytDet.TablePlaceholder.StartRow.ToString()].EntireRow;
                    Microsoft.Office.Interop.Excel.Range insertRow = currWs.Range[lytDet.GetActualStartCol() + rowNo.ToString(), Type.Missing].EntireRow;

                    insertRow.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, copyRow.Copy(Type.Missing));
                    curRow = currWs.Range[plc.StartCol + rowNo.ToString(), Type.Missing];
                }
                else
                {
                    curRow = currWs.Range[plc.StartCol + rowNo.ToString(), Type.Missing];
                }

                // The label cell's IndentLevel nests labels visually, with top-level elements at
                // 0. The element's row is stored on it below so the formula pass can refer to it.
                curRow.Value2 = chld.Label;
                curRow.IndentLevel = chld.IndentLevel;
                curRow.Locked = true;                              

                //Store row number of child elements in class
                chld.rowNo = rowNo;

                //Write Indent level in last column
                string indentcellNo = ((char)((int)(lytDet.GetActualEndCol().ToCharArray()[0]) + 1)).ToString();
                // The indent column is one letter after the first character of the layout's actual
                // end column, so "H" gives "I". Only that first character is used, so a two-letter
                // end column such as "AB" gives "B".
                curIndentRow = currWs.Range[indentcellNo + rowNo.ToString(), Type.Missing];
                curIndentRow.Value2 = chld.IndentLevel;
                // The indent value gets font colour index 2 and, unlike the label and serial
                // cells, is not locked.
                curIndentRow.Font.ColorIndex = 2;

                //Write sr no in 2nd column                               
                string serialCellNo = ((char)((int)(plc.StartCol.ToCharArray()[0]) + 1)).ToString();
                // The serial number goes one letter after the first character of the placeholder's
                // start column, so "B" gives "C".
                curSerRow = currWs.Range[serialCellNo + rowNo.ToString(), Type.Missing];
                curSerRow.Value2 = srNo;
                curSerRow.Locked = true;                
                
                // Both counters advance before recursing, so the children take the following rows
                // and numbers.
                srNo = srNo + 1;
                rowNo = rowNo + 1;               

                // An exception while writing one element is swallowed by that call; the caller's
                // loop then moves on to the next sibling using whatever row and serial number had
                // been reached.
                if (chld.lstChildElements != null && chld.lstChildElements.Count > 0)
                {
                    foreach (ChildElements item in chld.lstChildElements)
                    {
                        AddRows(item, lytDet, ref currWs, plc, ref rowNo,ref srNo);
                    }
                }
                else
                {
                    return;
                }
            }
            catch 
            { }
        }

        /// <summary>
        /// Get the List of Type of Dimension along with child elements
        /// </summary>
        /// <returns></returns>
        public List<FormMasterDataDetails> GetFormDetailsWithChildElements()
        {           
            List<FormMasterDataDetails> lstFrmData = new List<FormMasterDataDetails>();

            //call download function before loading the master data xml
            GetDetailsFromService service = new GetDetailsFromService();
            // The download runs before the existence check, so the parsed file is whatever the
            // service left at Common_dir/MasterData; if the file is absent, an empty list is
            // returned.
            service.GetMasterDataDetails();

            if (File.Exists(Path.Combine(iFileConstants.Common_dir, iFileConstants.MasterData)))
            {
                try
                {
                    XDocument xDoc = XDocument.Load(Path.Combine(iFileConstants.Common_dir, iFileConstants.MasterData));
                    if (xDoc != null)
                    {                       
                        // Expected shape: a root "returns" element holding "return" elements
                        // (attributes returnCode and name), each with "sheet" elements (attribute
                        // sheetCode) whose child elements are the element trees.
                        foreach (XElement retele in xDoc.Elements("returns"))
                        {
                            foreach (XElement retdet in retele.Elements("return"))
                            {
                                FormMasterDataDetails objFrmDet = new FormMasterDataDetails();
                                // A missing attribute makes .Value throw. The empty catch then
                                // stops all parsing, keeping only returns already added, since
                                // each return is added only after all its sheets.
                                objFrmDet.ReturnCode = retdet.Attribute("returnCode").Value;
                                objFrmDet.ReturnName = retdet.Attribute("name").Value;
                                foreach (XElement sheet in retdet.Elements("sheet"))
                                {
                                    SheetDataDetails objdata = new SheetDataDetails();
                                    objdata.SheetName = sheet.Attribute("sheetCode").Value.ToString();
                                    foreach (XElement eachXele in sheet.Elements())
                                    {
                                        // Each direct child of a sheet element becomes a top-level
                                        // element at indent level 0.
                                        ChildElements child = GetChildElements(eachXele, 0);
                                        if (child != null)
                                        {
                                            objdata.lstChildElements.Add(child);
                                        }
                                    }                               
                                    objFrmDet.lstSheetDetails.Add(objdata);
                                }
                                lstFrmData.Add(objFrmDet);
                            }
                        }
                    }
                }
                catch
                { }
            }

            return lstFrmData;
        }

        /// <summary>
        /// Get the child elements recursive function
        /// </summary>
        /// <param name="xele"></param>
        /// <param name="IndentLevel"></param>
        /// <returns></returns>
        public ChildElements GetChildElements(XElement xele, int IndentLevel)
        {
            // Builds an element from the attributes "lable", "documentLabel" and "order", then
            // recurses into every child XML element at one level deeper, so a sheet's direct
            // children are level 0 and their children level 1. A missing attribute stops work on
            // this element in the catch: it is returned with the fields and children set so far.
            // The result is never null.
            ChildElements child = new ChildElements();
            try
            {
                child.Label = xele.Attribute("lable").Value;
                child.DocumentLabel = xele.Attribute("documentLabel").Value;
                child.Order = xele.Attribute("order").Value;
                child.IndentLevel = IndentLevel;
                if (xele.Elements() != null)
                {
                    foreach (XElement ele in xele.Elements())
                    {
                        // The level is recomputed from this element's own level on each pass, so
                        // every sibling gets the same value.
                        IndentLevel = child.IndentLevel + 1;
                        ChildElements curEle = GetChildElements(ele, IndentLevel);
                        if (curEle != null)
                        {
                            child.lstChildElements.Add(curEle);
                        }
                    }
                }
                else
                {
                    return child;
                }
            }
            catch 
            {            
            }
            return child;
        }

        /// <summary>
        /// Set the formula to be written in excel 
        /// </summary>
        /// <param name="chld"></param>
        private void SetParentFormulaInList(ChildElements chld)
        {
            try
            {
                // Stores in childRows the rows of the element's direct children, comma-separated
                // (children at rows 11 and 13 give "11,13"), and does the same for each descendant
                // with children. Listing only direct children lets a parent add its children's own
                // totals without counting grandchildren twice. Leaves are not touched.
                if (chld.lstChildElements != null && chld.lstChildElements.Count > 0)
                {
                    string formula = string.Empty;
                    foreach (ChildElements child in chld.lstChildElements)
                    {
                        formula += "," + child.rowNo.ToString();
                        if (child.lstChildElements != null && child.lstChildElements.Count > 0)
                        {
                            SetParentFormulaInList(child);
                        }
                    }
                    // TrimStart drops the comma placed before the first row number.
                    chld.childRows = formula.TrimStart(',');
                }
                else
                {
                    return;
                }
            }
            catch 
            {            
            }
        }

        /// <summary>
        /// Set the formula in excel
        /// </summary>
        /// <param name="chld"></param>
        /// <param name="ws"></param>
        /// <param name="lytDet"></param>
        private void SetParentFormulaInExcel(ChildElements chld, ref Worksheet ws, LayoutDetails lytDet)
        {
            try
            {
                // For an element with children, writes into its row a formula adding the child
                // rows, in every table column from StartCol to EndCol that is not excluded; column
                // "D" with childRows "11,13" gets "=D11+D13". The same is then done for each child
                // that has children. childRows must already be filled by SetParentFormulaInList.
                if (chld.lstChildElements != null && chld.lstChildElements.Count > 0)
                {

                    // Columns are walked by the character codes of the first letters of StartCol
                    // and EndCol. Any column in that range that is not listed for exclusion,
                    // including one holding labels or serial numbers, receives the formula in
                    // parent rows.
                    for (int i = ((char)(lytDet.TablePlaceholder.StartCol.ToCharArray()[0])); i <= ((char)(lytDet.TablePlaceholder.EndCol.ToCharArray()[0])); i++)
                    {
                        string colName = ((char)i).ToString();
                        if (!lstFormulaToExclude.Contains(colName))
                        {
                            Microsoft.Office.Interop.Excel.Range ran = ws.Range[colName + chld.rowNo.ToString(), Type.Missing];

                            List<string> rowNumbers = chld.childRows.Split(',').ToList<string>();
                            string strTotalRow = string.Empty;

                            if (rowNumbers != null && rowNumbers.Count > 0)
                            {
                                for (int j = 0; j < rowNumbers.Count; j++)
                                {
                                    // Empty entries left by the split are skipped, so no stray "+"
                                    // enters the formula.
                                    if (!string.IsNullOrEmpty(rowNumbers[j]))
                                    {
                                        strTotalRow += "+" + colName + rowNumbers[j];
                                    }
                                }

                                strTotalRow = strTotalRow.TrimStart('+');
                                // The cell is reset to General format, locked, and filled with
                                // colour index 37, which marks parent rows.
                                ran.NumberFormat = "General";
                                ran.Formula = "=" + strTotalRow;

                                ran.Locked = true;
                                ran.Interior.ColorIndex = 37;
                            }
                        }
                    }

                    foreach (ChildElements child in chld.lstChildElements)
                    {
                        if (child.lstChildElements != null && child.lstChildElements.Count > 0)
                        {
                            SetParentFormulaInExcel(child, ref ws, lytDet);
                        }
                    }

                }
                else
                {
                    return;
                }

            }
            catch 
            {            
            }
        }

        /// <summary>
        /// Check if the layout of the sheet is a predefined master data layout
        /// </summary>
        /// <param name="lytDet"></param>
        /// <param name="currWs"></param>
        /// <returns></returns>
        public bool IsMasterDataLayout(LayoutDetails lytDet, Worksheet currWs)
        {
            bool isMasterData = false;
            try
            {
                // A match needs the same sheet name, the same layout name and a Format of
                // "predefined" in any letter case. Any exception, such as a null list or a null
                // Format, leaves the result false.
                if (CommonData.lstMasterReturn.Find(p => p.SheetName == currWs.Name
                                                    && p.LayoutName == lytDet.LayoutName
                                                    && p.Format.ToLower() == "Predefined".ToLower()) != null)
                {
                    isMasterData = true;
                }
            }
            catch 
            {            
            }
            return isMasterData;
        }

        /// <summary>
        /// For master element get the label based on element name
        /// </summary>
        /// <param name="ReturnCode"></param>
        /// <param name="currWs"></param>
        /// <param name="lytDet"></param>
        /// <param name="strLabel"></param>
        /// <returns></returns>
        public string GetElementDocumentationFromLabel(string ReturnCode,Worksheet currWs, LayoutDetails lytDet, string strLabel)
        {
            // Finds the return in CommonData.lstMasterData, then the sheet by worksheet name, then
            // searches that sheet's element tree for strLabel. The match's DocumentLabel is
            // returned HTML-decoded; an empty string comes back if nothing matches or a lookup
            // fails.
            string strLable = string.Empty;
            try
            {
                //Get the line item for which documentation is required

                FormMasterDataDetails frmDet = CommonData.lstMasterData.Find(p => p.ReturnCode == ReturnCode);
                if (frmDet != null && frmDet.lstSheetDetails != null && frmDet.lstSheetDetails.Count > 0)
                {
                    SheetDataDetails sheetDet = frmDet.lstSheetDetails.Find(p => p.SheetName == currWs.Name);
                    if (sheetDet != null && sheetDet.lstChildElements != null && sheetDet.lstChildElements.Count > 0)
                    {
                        GetDocumentationLabel(sheetDet.lstChildElements, strLabel, ref strLable);
                        // HTML entities stored in the XML, such as "&amp;", are turned back into
                        // plain characters.
                        strLable = System.Web.HttpUtility.HtmlDecode(strLable);
                    }
                }
            }
            catch { }
            return strLable;
        }
        

        #region Country Master Data
        /// <summary>
        /// Get the Country Master Data of a sheet from the loaded country data
        /// </summary>
        public CtryChildElementdetails GetCountryMasterData(string returnCode, string sheetName)
        {
            CtryChildElementdetails ctryDetails = null;
            
            // Returns null when no country data is loaded or no entry matches. Return codes and
            // sheet names are compared after trimming both sides, and the first match wins. A null
            // returnCode or sheetName throws once the list is non-empty.
            if (CommonData.countryDataList != null && CommonData.countryDataList.Count > 0)
            {
                CountryMasterData countryData = CommonData.countryDataList.Where(f => f.ReturnCode.Trim() == returnCode.Trim()).FirstOrDefault();

                if (countryData != null)
                {                   
                    ctryDetails = countryData.sheetwisedetails.Where(f => f.sheetName.Trim() == sheetName.Trim()).FirstOrDefault();

                }
            }
            return ctryDetails;
        }
        #endregion

        #region
        /// <summary>
        /// Update the common data for updating the mater data
        /// </summary>
        public void UpdateCommondata(List<MasterDataReturn> masterreturnLst)
        {
            // Collects distinct data set keys from every entry's comma-separated URLList in
            // first-seen order, so "Country,Currency" and "Country" give Country then Currency,
            // and each set is downloaded once.
            List<string> lstURLCALL = new List<string>();

            if (masterreturnLst != null)
            {               
                foreach (MasterDataReturn masterDataReturn in masterreturnLst)
                {
                    if (!string.IsNullOrEmpty(masterDataReturn.URLList))
                    {
                        string[] urlCallsplit = masterDataReturn.URLList.Split(',');

                        foreach (string strURLCall in urlCallsplit)
                        {
                            // Keys are compared exactly and untrimmed, so " Currency" and
                            // "Currency" count as two keys, and the first would match no download
                            // branch.
                            if (!lstURLCALL.Contains(strURLCall))
                            {
                                lstURLCALL.Add(strURLCall);
                            }
                        }
                    }
                }
            }

            foreach (string URLCall in lstURLCALL)
            {
                // Empty keys, such as those from consecutive commas, are skipped.
                if (!(string.IsNullOrEmpty(URLCall)))
                {
                    //download service call
                    downloadXmlFile(URLCall);

                    // update the master data in common data
                    if (URLCall == CustomDatatype.Currency)
                    {
                        CommonData.CurrnecyDataList = DataXmlList.getCurrencyDataList();
                    }
                    else if (URLCall == CustomDatatype.Country)
                    {
                        CommonData.countryDataList = DataXmlList.getCountryDataList();                        
                    }
                }
            }
        }

     

        /// <summary>
        /// Downlaod the xml file from service
        /// </summary>
        /// <param name="xmldataName"></param>
        public static void downloadXmlFile(string xmldataName)
        {
            // Maps a data set key to its service download; a key other than country, currency or
            // sector does nothing.
            GetDetailsFromService service = new GetDetailsFromService();
            if (xmldataName == iFile.Classes.CustomDatatype.Country)
            {
                service.getcountryXmlList();
            }
            else if (xmldataName == iFile.Classes.CustomDatatype.Currency)
            {
                service.getCurrencyXmlList();
            }
            else if (xmldataName == iFile.Classes.CustomDatatype.Sector)
            {
                service.getSectorXmlList();
            }
        }
        #endregion
       
        #region Private Members Declaration
       
        /// <summary>
        /// Column letters whose cells in parent rows get no sum formula. Each Generate method
        /// overwrites the list per sheet from FormulColToExclude before SetParentFormulaInExcel
        /// reads it, so both must run in that order on the same instance.
        /// </summary>
        private List<string> lstFormulaToExclude = new List<string>();
        #endregion


        
        #region Private Functions

        /// <summary>
        /// Get the documentation label for an element
        /// </summary>
        /// <param name="lstChildElements"></param>
        /// <param name="strLabel"></param>
        /// <param name="strDocLable"></param>
        private void GetDocumentationLabel(List<ChildElements> lstChildElements, string strLabel, ref string strDocLable)
        {
            try
            {
                // Walks the whole tree in pre-order and overwrites strDocLable on every label
                // match, so with duplicate labels the last match in row order wins; with no match,
                // strDocLable keeps its incoming value.
                foreach (ChildElements childEle in lstChildElements)
                {
                    if (childEle.Label == strLabel)
                    {
                        strDocLable = childEle.DocumentLabel;
                    }

                    if (childEle.lstChildElements != null && childEle.lstChildElements.Count > 0)
                    {
                        GetDocumentationLabel(childEle.lstChildElements, strLabel, ref strDocLable);
                    }
                }
            }
            catch { }
        }
        #endregion
    }

    /// <summary>
    /// One configuration entry. It links a return and sheet to a layout and a format, names the
    /// columns left out of sum formulas, and lists comma-separated data set keys for
    /// UpdateCommondata to download.
    /// </summary>
    public class MasterDataReturn
    {
        private string _ReturnCode;
        public string ReturnCode
        {
            get { return _ReturnCode; }
            set { _ReturnCode = value; }
        }
        private string _SheetName;
        public string SheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }
        private string _LayoutName;
        public string LayoutName
        {
            get { return _LayoutName; }
            set { _LayoutName = value; }
        }
        private string columnName;
        public string Column
        {
            get { return columnName; }
            set { columnName = value; }
        }
        private string _format;
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }
        private string _FormulColToExclude;
        public string FormulColToExclude
        {
            get { return _FormulColToExclude; }
            set { _FormulColToExclude = value; }
        }
        private string _URLCall;

        /// <summary>
        /// Filled from the XML attribute "URLCall"; its keys are compared with CustomDatatype
        /// values in UpdateCommondata.
        /// </summary>
        public string URLList
        {
            get { return _URLCall; }
            set { _URLCall = value; }
        }

        /// <summary>
        /// Get List of Master Data Returns from xml file
        /// </summary>
        /// <returns></returns>
        public List<MasterDataReturn> GetMasterReturnDetails()
        {
            List<MasterDataReturn> lstReturnDetails=new List<MasterDataReturn>();

            try
            {
                // The path is built by string concatenation, so FolderSettingsPath must end with a
                // directory separator. Every child of the root becomes an entry and all seven
                // attributes are required; a missing one throws, and the catch returns only the
                // entries read before it.
                if (File.Exists(CommonData.FolderSettingsPath + "MasterDataReturn.xml"))
                {
                    XDocument xdoc = XDocument.Load(CommonData.FolderSettingsPath + "MasterDataReturn.xml");
                    foreach (XElement xele in xdoc.Root.Elements())
                    {
                        MasterDataReturn retDet = new MasterDataReturn();

                        retDet.ReturnCode = xele.Attribute("ReturnCode").Value;
                        retDet.SheetName = xele.Attribute("SheetName").Value;
                        retDet.LayoutName = xele.Attribute("LayoutName").Value;
                        retDet.Column = xele.Attribute("Column").Value;
                        retDet.Format = xele.Attribute("Format").Value;
                        retDet.FormulColToExclude = xele.Attribute("FormulColToExclude").Value;
                        retDet.URLList = xele.Attribute("URLCall").Value;
                        lstReturnDetails.Add(retDet);
                    }
                }
            }
            catch { }
            return lstReturnDetails;
        }
    }
    
    /// <summary>
    /// For Each Form store the data returned
    /// </summary>
    public class FormMasterDataDetails
    {
        private string _ReturnCode;

        public string ReturnCode
        {
            get { return _ReturnCode; }
            set { _ReturnCode = value; }
        }
        private string _ReturnName;

        public string ReturnName
        {
            get { return _ReturnName; }
            set { _ReturnName = value; }
        }
        private List<SheetDataDetails> lstSheetDataDet;

        public List<SheetDataDetails> lstSheetDetails
        {
            get { return lstSheetDataDet; }
            set { lstSheetDataDet = value; }
        }

        /// <summary>
        /// Starts with an empty sheet list so the XML parser can add sheets directly.
        /// </summary>
        public FormMasterDataDetails()
        {
            lstSheetDetails = new List<SheetDataDetails>();
        }
    }
    #region class for multiple sheets

    /// <summary>
    /// For Each Sheet store the data list
    /// </summary>
    public class SheetDataDetails
    {
        private string _SheetName;

        public string SheetName
        {
            get { return _SheetName; }
            set { _SheetName = value; }
        }
        private List<ChildElements> lstChildEle;

        public List<ChildElements> lstChildElements
        {
            get { return lstChildEle; }
            set { lstChildEle = value; }
        }

        /// <summary>
        /// Starts with an empty element list so parsed elements can be added directly and callers
        /// can check Count without a null test.
        /// </summary>
        public SheetDataDetails()
        {
            lstChildElements = new List<ChildElements>();
        }
    }
    #endregion
}
