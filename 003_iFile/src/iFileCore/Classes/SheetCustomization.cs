/*
 * Loads sheet customization rules from SheetCustomization.xml in the XML folder into static
 * caches, then answers questions about them while Excel sheets are edited. ReadCustomSheetDetails
 * must run first; until then every query returns its empty default: false, empty string, null, an
 * empty list or the input column. Parent-child rules come from the Customization entry whose Type
 * is "TypeDim". They drive lookup lists of parent-row values, formula links from child rows to
 * parent rows, copied columns and cell locking, all through the Excel interop worksheet.
 * WebService and WebServiceRowWise entries drive GetAndSetData and GetAndSetDataRowWise, which
 * fill URL placeholders from cells, fetch XML, show the distinct results in a DropdownGrid and
 * write the chosen row back into the sheet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using FilingInformation;
using iFile.iFileCustom.Classes;
using static iFile.iFileCustom.Classes.Constant;
using iFile.iFileCustom.Utility;
using TaxonomyLoader;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// One Customization entry from the XML: its Type plus the detail and copy-column rules listed
    /// under it. The static members hold every loaded entry and serve all lookups.
    /// </summary>
    class SheetCustomization
    {
        /// <summary>
        /// Value of the Customization element's Type attribute; every lookup below uses only the
        /// entry whose Type is "TypeDim".
        /// </summary>
        string type;
        /// <summary>
        /// Parent-child rules read from the entry's Details elements, one CustomSheetDetails per
        /// element.
        /// </summary>
        List<CustomSheetDetails> _listSheetRange;
        /// <summary>
        /// Copy rules read from CopyColumnDetails elements; each pairs a source and a destination
        /// column within one sheet and layout.
        /// </summary>
        List<CopyColumnDetails> _copyColList;
        /// <summary>
        /// Shared by all callers and null until ReadCustomSheetDetails runs. That method creates
        /// the list only when it is null, so a second call appends a second set of entries, while
        /// Find still returns the first TypeDim entry.
        /// </summary>
        static List<SheetCustomization> _ShtCustomization = null;
        /// <summary>
        /// Column-wise web service rules. They are rebuilt on every ReadCustomSheetDetails call
        /// once the XML file exists and stay null while it does not.
        /// </summary>
        static List<WebserviceCustomization> _WebService = null;
        /// <summary>
        /// Row-wise counterpart of _WebService, rebuilt or left null under the same conditions.
        /// </summary>
        static List<WebserviceCustomizationRowWise> _WebServiceRowWise = null;

        public string Type { get => type; set => type = value; }
        public List<CustomSheetDetails> listSheetRange { get => _listSheetRange; set => _listSheetRange = value; }
        public List<CopyColumnDetails> CopyColList { get => _copyColList; set => _copyColList = value; }

        /// <summary>
        /// Starts both rule lists empty so ReadCustomSheetDetails can add to them directly.
        /// </summary>
        public SheetCustomization()
        {
            listSheetRange = new List<CustomSheetDetails>();
            CopyColList = new List<CopyColumnDetails>();
        }

        /// <summary>
        /// Parses the XML file into the static caches and returns quietly when the file is absent.
        /// Attributes read with .Value and no null check must be present: a Details element without
        /// LayoutName, for example, throws NullReferenceException and stops the load part-way,
        /// keeping the entries already added.
        /// </summary>
        public static void ReadCustomSheetDetails()
        {
            TaxonomyManaging tm = new TaxonomyManaging();
            if (_ShtCustomization == null)
                _ShtCustomization = new List<SheetCustomization>();
            // A missing file leaves _ShtCustomization as an empty list but leaves the two web
            // service lists untouched, so the web service lookups return null.
            if (!File.Exists(DataStructure.XMLFolderPath + @"\SheetCustomization.xml"))
                return;


            XDocument xdoc = XDocument.Load(DataStructure.XMLFolderPath + @"\SheetCustomization.xml");
            List<XElement> elements = xdoc.Root.Elements("Customization").Select(xele => xele).ToList();

            foreach (XElement xele in elements)
            {
                SheetCustomization scust = new SheetCustomization();
                scust.Type = xele.Attribute("Type").Value;
                foreach (XElement xeleDetails in xele.Elements("Details"))
                {
                    CustomSheetDetails custSheetDetails = new CustomSheetDetails();
                    // Names used for matching are trimmed here, so spaces around attribute values
                    // in the XML do not break the equality comparisons in the lookups.
                    custSheetDetails.LayoutName = xeleDetails.Attribute("LayoutName").Value.Trim();
                    custSheetDetails.ParentLayountName = xeleDetails.Attribute("ParentLayoutName").Value.Trim();
                    custSheetDetails.TypedColName = xeleDetails.Attribute("TypedColName").Value.Trim();
                    custSheetDetails.ParentTypedColName = xeleDetails.Attribute("ParentTypedColName").Value.Trim();
                    custSheetDetails.TypedValueColName = xeleDetails.Attribute("TypedValueColName").Value.Trim();
                    custSheetDetails.TypedValueParentColName = xeleDetails.Attribute("TypedValueParentColName").Value.Trim();
                    custSheetDetails.SheetName = xeleDetails.Attribute("SheetName").Value.Trim();
                    // Optional extra parent columns appended to each lookup entry in
                    // GetChildColumnValues. They are split on commas without trimming, so "E,F"
                    // gives ["E","F"] but "E, F" keeps the space in " F".
                    if (xeleDetails.Attribute("DisplayCols") != null)
                        custSheetDetails.DisplayCols = xeleDetails.Attribute("DisplayCols").Value.Split(',').ToList();
                    if (xeleDetails.Attribute("ParentFilterCriteria") != null)
                    {
                        // FilterCriteria.GetFilterList parses this into groups of criteria, which
                        // GetChildColumnValues tests against each parent row.
                        custSheetDetails.ParentFilterCriteria = Classes.FilterCriteria.GetFilterList(xeleDetails.Attribute("ParentFilterCriteria").Value.Trim());
                    }
                    if (xeleDetails.Attribute("AutoIncrementSerial") != null)
                    {
                        // Convert.ToBoolean accepts "true" or "false" in any letter case and
                        // throws FormatException on anything else.
                        custSheetDetails.AutoIncrementSerial = Convert.ToBoolean(xeleDetails.Attribute("AutoIncrementSerial").Value);
                    }
                    if (xeleDetails.Attribute("ParentSheetName") != null)
                    {
                        custSheetDetails.ParentSheetName = xeleDetails.Attribute("ParentSheetName").Value;
                    }
                    // ParentDependentColName and DependentColName are paired by index when child
                    // rows are linked to parent rows, so both lists should name the same number of
                    // columns.
                    if (xeleDetails.Attribute("ParentDependentColName") != null)
                    {
                        custSheetDetails.ParentDependentColName = xeleDetails.Attribute("ParentDependentColName").Value.Split(',').ToList();
                    }
                    if (xeleDetails.Attribute("DependentColName") != null)
                    {
                        custSheetDetails.DependentColName = xeleDetails.Attribute("DependentColName").Value.Split(',').ToList();
                    }
                    // Unlike the optional attributes above, this one is read without a null check
                    // and must exist, though it may be empty. A value like "A,B" adds one mapping
                    // for each comma-separated part.
                    if (!string.IsNullOrEmpty(xeleDetails.Attribute("AdditionalValueParentChildColNames").Value.Trim()))
                    {
                        string[] arrColNames = xeleDetails.Attribute("AdditionalValueParentChildColNames").Value.Trim().Split(',');
                        foreach (string cols in arrColNames)
                        {
                            AdditionalValueParentChildColNames avpc = new AdditionalValueParentChildColNames() { AdditionalParentChildColNames = cols };
                            custSheetDetails.listParentChildMapping.Add(avpc);
                        }
                    }
                    scust.listSheetRange.Add(custSheetDetails);
                }

                // Copy rules keep their attribute values untrimmed, so they match lookup arguments
                // only when written exactly.
                foreach (XElement xeleDetails in xele.Elements("CopyColumnDetails"))
                {
                    CopyColumnDetails copyColumnDetails = new CopyColumnDetails();
                    copyColumnDetails.LayoutName = xeleDetails.Attribute("LayoutName").Value;
                    copyColumnDetails.SheetName = xeleDetails.Attribute("SheetName").Value;
                    copyColumnDetails.SrcColName = xeleDetails.Attribute("SrcColName").Value;
                    copyColumnDetails.DestColName = xeleDetails.Attribute("DestColName").Value;
                    scust.CopyColList.Add(copyColumnDetails);
                }
                _ShtCustomization.Add(scust);
            }

            // Each WebService element describes one lookup triggered from a column.
            _WebService = new List<WebserviceCustomization>();
            //Webservice node
            List<XElement> elementsWebService = xdoc.Root.Elements("WebService").Select(xele => xele).ToList();

            foreach (XElement xele in elementsWebService)
            {
                WebserviceCustomization wsc = new WebserviceCustomization();
                wsc.SheetName = xele.Attribute("SheetName").Value;
                wsc.LayoutName = xele.Attribute("LayoutName").Value;
                // Pipe-separated destination columns; GetAndSetData writes the columns of the
                // selected result into them in this order.
                wsc.ColNameList = xele.Attribute("ColName").Value.Split('|').ToList();
                wsc.WebServiceUri = xele.Attribute("Url").Value;
                // Holds "key|column" pairs separated by semicolons, which GetAndSetData uses to
                // fill [key] placeholders in the Url.
                wsc.parameterCol = xele.Attribute("parameterCol").Value;
                _WebService.Add(wsc);
            }

            _WebServiceRowWise = new List<WebserviceCustomizationRowWise>();
            //Webservice node
            List<XElement> elementsWebServiceRowWise = xdoc.Root.Elements("WebServiceRowWise").Select(xele => xele).ToList();

            foreach (XElement xele in elementsWebServiceRowWise)
            {
                WebserviceCustomizationRowWise wsc = new WebserviceCustomizationRowWise();
                wsc.SheetName = xele.Attribute("SheetName").Value;
                wsc.LayoutName = xele.Attribute("LayoutName").Value;
                // Pipe-separated row numbers kept as strings; GetWebServiceChildRowWise matches
                // them against a row number passed as text.
                wsc.RowNoList = xele.Attribute("RowNum").Value.Split('|').ToList();
                wsc.WebServiceUri = xele.Attribute("Url").Value;
                // Same "key|row" format as parameterCol, with row numbers in place of columns.
                wsc.parameterRowNo = xele.Attribute("parameterRowNo").Value;
                _WebServiceRowWise.Add(wsc);
            }
        }

        /// <summary>
        /// True when actCol is the parent key column of some child rule for the given sheet and
        /// parent layout.
        /// </summary>
        public static bool IsParentColCheck(string actCol, string shtNam, string lytName)
        {
            if (_ShtCustomization == null)
                return false;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return false;

            List<CustomSheetDetails> csdList = shCust.listSheetRange.FindAll(p => p.SheetName == shtNam && p.ParentLayountName == lytName && p.ParentTypedColName == actCol);
            if (csdList != null && csdList.Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when actCol is a child key column whose rule has at least one parent filter group,
        /// meaning GetChildColumnValues narrows its lookup list.
        /// </summary>
        public static bool IsParentColWithParentFilterCriteria(string actCol, string shtNam, string lytName)
        {
            if (_ShtCustomization == null)
                return false;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return false;

            List<CustomSheetDetails> csdList = shCust.listSheetRange.FindAll(p => p.SheetName == shtNam && p.LayoutName == lytName && p.TypedColName == actCol && p.ParentFilterCriteria != null && p.ParentFilterCriteria.Count > 0);
            if (csdList != null && csdList.Count > 0)
            {
                return true;
            }
            return false;
        }

        public static string IsParentCellValueInUse(string actCol, string cellValue, string shtNam, string lytName)
        {
            if (_ShtCustomization == null)
                return string.Empty;
            return string.Empty;
        }

        /// <summary>
        /// Returns the child key column of the first rule that lists colName as a dependent column,
        /// or empty when none does. For a rule with TypedColName "D" and DependentColName
        /// ["E","F"], asking for "F" returns "D".
        /// </summary>
        public static string IsDependentColumnCheck(string colName, string shtNam, string lytName)
        {
            if (_ShtCustomization == null)
                return string.Empty;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return string.Empty;

            // DependentColName is a list, so Contains needs a whole column name; it does not match
            // on part of a name.
            List<CustomSheetDetails> csdList = shCust.listSheetRange.FindAll(p => p.SheetName == shtNam && p.LayoutName == lytName && p.DependentColName.Contains(colName));
            if (csdList != null && csdList.Count > 0)
            {
                return csdList[0].TypedColName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns every rule whose child layout is lytNam on the sheet. The result is null when
        /// nothing is loaded or there is no TypeDim entry, and otherwise a list that may be empty.
        /// </summary>
        public static List<CustomSheetDetails> IsChildLayoutCheck(string shtNam, string lytNam)
        {
            if (_ShtCustomization == null)
                return null;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return null;

            List<CustomSheetDetails> csdList = shCust.listSheetRange.FindAll(p => p.SheetName == shtNam && p.LayoutName == lytNam);
            return csdList;
        }

        /// <summary>
        /// True when col is the child key column of a rule for this sheet and layout.
        /// </summary>
        public static bool IsChildColumnCheck(string shtNam, string lytNam, string col)
        {
            if (_ShtCustomization == null)
                return false;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return false;

            List<CustomSheetDetails> csdList = shCust.listSheetRange.FindAll(p => p.SheetName == shtNam && p.LayoutName == lytNam && p.TypedColName == col);
            if (csdList != null && csdList.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the choice list for a child key cell from the rows of the parent table. Each
        /// entry has the form key~label, and valRowNos receives the matching parent row numbers at
        /// the same positions, so a caller can map a chosen entry back to its row. The ref list is
        /// reset even when nothing is found, and only the first matching rule is used.
        /// </summary>
        public static List<string> GetChildColumnValues(string shtNam, string lytNam, string col, ref List<int> valRowNos)
        {
            List<string> listReturn = new List<string>();
            valRowNos = new List<int>();
            if (_ShtCustomization == null)
                return listReturn;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return listReturn;

            List<CustomSheetDetails> csdList = shCust.listSheetRange.FindAll(p => p.SheetName == shtNam && p.LayoutName == lytNam && p.TypedColName == col);
            if (csdList != null && csdList.Count > 0)
            {
                //Get values from parent table
                SheetEditorBL seb = new SheetEditorBL();
                // Layout positions come from the sheet definition rather than the worksheet, so
                // the scan covers the parent table's placeholder rows from StartRow to EndRow.
                SheetDetails sd = seb.GetSheetDetails(shtNam, true, true);
                if (sd == null || sd.Layouts == null)
                {
                    return listReturn;
                }

                LayoutDetails lt = sd.Layouts.Find(p => p.LayoutName == csdList[0].ParentLayountName);
                if (lt == null)
                {
                    return listReturn;
                }

                // The same sheet name keys both the sheet definition and the interop worksheet in
                // the shared workbook.
                Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[shtNam] as Microsoft.Office.Interop.Excel.Worksheet;
                string parCol = csdList[0].ParentTypedColName;
                string parentValueWithshortName = string.Empty;
                string parentValue = string.Empty;
                int rowNoStart = lt.TablePlaceholder.StartRow;
                int rowNoEnd = lt.TablePlaceholder.EndRow;
                // For this kind of layout the first placeholder row is skipped, so a table
                // spanning rows 5 to 20 is read from row 6 to row 20.
                if (CommonData.IsARIndebtednessLayout1(lt))
                {
                    rowNoStart++;
                }
                for (int i = rowNoStart; i <= rowNoEnd; i++)
                {
                    bool isValid = true;
                    // Filter groups are OR-ed and the criteria inside a group are AND-ed: the row
                    // is kept when at least one group has no failing criterion. A criterion fails
                    // when its first value is "!" and the cell is non-empty, when it is "!x" and
                    // the cell equals x, when it is "*" and the cell is empty, and otherwise when
                    // the cell is not among FilterValues. With a single group [column C in
                    // {"Yes"}], a row whose C holds "No" fails and is skipped.
                    if (csdList[0].ParentFilterCriteria != null && csdList[0].ParentFilterCriteria.Count > 0)
                    {
                        isValid = false;
                        foreach (List<FilterCriteria> fcMain in csdList[0].ParentFilterCriteria)
                        {
                            bool isMiss = true;
                            foreach (FilterCriteria fc in fcMain)
                            {
                                string fullUseValue = Convert.ToString(ws.Range[fc.ColName + i].Value2);
                                if (fc.FilterValues[0] == "!")
                                {
                                    if (!string.IsNullOrEmpty(fullUseValue))
                                    {
                                        isMiss = false;
                                        break;
                                    }
                                }
                                else if (fc.FilterValues[0].StartsWith("!"))
                                {
                                    if (fc.FilterValues[0].Substring(1) == fullUseValue)
                                    {
                                        isMiss = false;
                                        break;
                                    }
                                }
                                else if (fc.FilterValues[0] == "*")
                                {
                                    if (string.IsNullOrEmpty(fullUseValue))
                                    {
                                        isMiss = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (!fc.FilterValues.Contains(fullUseValue))
                                    {
                                        isMiss = false;
                                        break;
                                    }
                                }
                            }
                            if (isMiss)
                            {
                                isValid = true;
                                break;
                            }
                        }
                    }
                    if (isValid)
                    {
                        // The key part is the parent cell, then ":", then the child column name;
                        // parent value "X" and child column "D" give "X:D".
                        parentValueWithshortName = Convert.ToString(ws.Range[csdList[0].ParentTypedColName + i].Value2);
                        parentValue = Convert.ToString(ws.Range[parCol + i].Value2);
                        parentValueWithshortName += ":" + csdList[0].TypedColName;
                        // Rows whose parent key is empty are left out of both the list and
                        // valRowNos.
                        if (!string.IsNullOrEmpty(parentValue))
                        {
                            // Each pass replaces the key part with that dependent cell and its
                            // child column name, so after the loop the key reflects the last
                            // dependent pair.
                            for (int j = 0; j < csdList[0].ParentDependentColName.Count; j++)
                            {
                                parentValueWithshortName = Convert.ToString(ws.Range[csdList[0].ParentDependentColName[j] + i].Value2) + ":" + csdList[0].DependentColName[j];
                            }

                            // The label starts with the parent value and appends each display
                            // column after " - ". With no dependent columns and DisplayCols ["E"]
                            // holding "Desc", the entry becomes "X:D~X - Desc".
                            for (int j = 0; j < csdList[0].DisplayCols.Count; j++)
                            {
                                parentValue += " - " + Convert.ToString(ws.Range[csdList[0].DisplayCols[j] + i].Value2);
                            }

                            listReturn.Add(parentValueWithshortName + "~" + parentValue);
                            valRowNos.Add(i);
                        }
                    }
                }
            }
            return listReturn;
        }
        /// <summary>
        /// True when colNam is the destination of a copy rule for this sheet and layout.
        /// </summary>
        public static bool IsChildCopyColumnCheck(string shtNam, string lytNam, string colNam)
        {
            if (_ShtCustomization == null)
                return false;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return false;

            CopyColumnDetails csdList = shCust.CopyColList.Find(p => p.SheetName == shtNam && p.LayoutName == lytNam && p.DestColName == colNam);
            if (csdList != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rewrites the destination column of the matching copy rule from its source column across
        /// every table row, storing text and locking each cell. With StartRow 5, EndRow 9, source C
        /// and destination F, cells F5 to F9 receive the text of C5 to C9. Does nothing when no
        /// rule has colNam as its destination.
        /// </summary>
        public static void CheckAndCopyColumn(string shtNam, string lytNam, string colNam)
        {
            try
            {
                if (_ShtCustomization == null)
                    return;

                SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
                if (shCust == null)
                    return;

                CopyColumnDetails csdList = shCust.CopyColList.Find(p => p.SheetName == shtNam && p.LayoutName == lytNam && p.DestColName == colNam);
                if (csdList != null)
                {
                    SheetEditorBL seb = new SheetEditorBL();
                    SheetDetails sd = seb.GetSheetDetails(shtNam, true, true);
                    LayoutDetails lyt = sd.Layouts.Find(p => p.LayoutName == lytNam);
                    Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[shtNam] as Microsoft.Office.Interop.Excel.Worksheet;
                    int ctr1 = lyt.TablePlaceholder.StartRow;
                    int ctr2 = lyt.TablePlaceholder.EndRow;
                    // For this kind of layout the last placeholder row is left out of the copy.
                    if (CommonData.isARSectionE_ii(lyt))
                        ctr2--;

                    for (int i = ctr1; i <= ctr2; i++)
                    {
                        // The "@" format is set before the write so Excel stores the copied value
                        // as text instead of converting it.
                        ws.Range[csdList.DestColName + i].NumberFormat = "@";
                        ws.Range[csdList.DestColName + i].Value2 = Convert.ToString(ws.Range[csdList.SrcColName + i].Value2);
                        ws.Range[csdList.DestColName + i].Locked = true;
                    }
                }
                else
                {
                    return;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Turns matching child key values into formulas that point at the parent table row holding
        /// the same value, so later changes to the parent cell show in the child. The method does
        /// nothing for the "AR" package. It works through each layout on the sheet and each rule
        /// whose child layout that is; an exception is logged and rethrown.
        /// </summary>
        public static void CheckAndLinkChildTable(string shtNam)
        {
            if (CommonData._PackageName == "AR")
                return;

            if (_ShtCustomization == null)
                return;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return;
            try
            {
                Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[shtNam] as Microsoft.Office.Interop.Excel.Worksheet;
                SheetEditorBL seb = new SheetEditorBL();
                SheetDetails sd = seb.GetSheetDetails(shtNam, true, true);
                foreach (LayoutDetails lytd in sd.Layouts)
                {
                    List<CustomSheetDetails> csdList = shCust.listSheetRange.FindAll(p => p.SheetName == shtNam && p.LayoutName == lytd.LayoutName);
                    if (csdList == null)
                    {
                        continue;
                    }

                    foreach (CustomSheetDetails csd in csdList)
                    {
                        // listChldRows holds parent row numbers and listParRows the parent key
                        // values at the same indexes, so a value's index gives its worksheet row.
                        List<int> listChldRows = new List<int>();
                        List<string> listParRows = new List<string>();
                        LayoutDetails pLyt = sd.Layouts.Find(p => p.LayoutName == csd.ParentLayountName);
                        int parCtr1 = pLyt.TablePlaceholder.StartRow;
                        int parCtr2 = pLyt.TablePlaceholder.EndRow;
                        // The same row adjustments used elsewhere: one layout kind skips its first
                        // row and another drops its last.
                        if (CommonData.IsARIndebtednessLayout1(pLyt))
                        {
                            parCtr1++;
                        }
                        if (CommonData.isARSectionE_ii(pLyt))
                        {
                            parCtr2--;
                        }
                        for (int i = parCtr1; i <= parCtr2; i++)
                        {
                            listChldRows.Add(i);
                            listParRows.Add(Convert.ToString(ws.Range[csd.ParentTypedColName + i].Value2));
                        }

                        string colDetails = string.Empty;
                        int idx = -1;
                        // Child rows whose key is empty or not among the parent values are left
                        // untouched. When several parent rows hold the same value, IndexOf picks
                        // the first.
                        for (int i = lytd.TablePlaceholder.StartRow; i <= lytd.TablePlaceholder.EndRow; i++)
                        {
                            colDetails = Convert.ToString(ws.Range[csd.TypedColName + i].Value2);
                            if (string.IsNullOrEmpty(colDetails))
                            {
                                continue;
                            }
                            idx = listParRows.IndexOf(colDetails);
                            if (idx < 0)
                            {
                                continue;
                            }
                            try
                            {
                                ws.Range[csd.TypedColName + i].NumberFormat = NumberFormat.General;
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                            // Builds a formula with a relative column and an absolute row. With
                            // parent column B and parent rows 10 to 12 holding "A", "B" and "C", a
                            // child cell holding "B" becomes "=B$11". General format is set first
                            // so Excel evaluates the text as a formula instead of storing it as
                            // text.
                            ws.Range[csd.TypedColName + i].Value2 = "=" + csd.ParentTypedColName + "$" + listChldRows[idx];
                            ws.Range[csd.TypedColName + i].Locked = true;
                            // Dependent columns are linked the same way, pairing
                            // DependentColName[j] with ParentDependentColName[j] on the same
                            // parent row.
                            for (int j = 0; j < csd.DependentColName.Count; j++)
                            {
                                ws.Range[csd.DependentColName[j] + i].NumberFormat = NumberFormat.General;
                                ws.Range[csd.DependentColName[j] + i].Value2 = "=" + csd.ParentDependentColName[j] + "$" + listChldRows[idx];
                                ws.Range[csd.DependentColName[j] + i].Locked = true;
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Formats as text and locks every table column of the layout that is a copy destination or
        /// a child key column. The loop runs over column numbers from StartCol's value up to, but
        /// not including, EndCol's.
        /// </summary>
        public static void LockChildColumns(string shtNam, LayoutDetails lyt)
        {
            Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[shtNam] as Microsoft.Office.Interop.Excel.Worksheet;
            for (int i = ((int)lyt.TablePlaceholder.StartCol.Asc()); i < ((int)lyt.TablePlaceholder.EndCol.Asc()); i++)
            {
                // ws.Name is passed rather than shtNam, so the rule lookup matches on the
                // worksheet's own name.
                if (IsChildCopyColumnCheck(ws.Name, lyt.LayoutName, i.Chr()))
                {
                    ws.Range[i.Chr() + lyt.TablePlaceholder.StartRow, i.Chr() + lyt.TablePlaceholder.EndRow].NumberFormat = "@";
                    ws.Range[i.Chr() + lyt.TablePlaceholder.StartRow, i.Chr() + lyt.TablePlaceholder.EndRow].Locked = true;
                }
                if (IsChildColumnCheck(ws.Name, lyt.LayoutName, i.Chr()))
                {
                    ws.Range[i.Chr() + lyt.TablePlaceholder.StartRow, i.Chr() + lyt.TablePlaceholder.EndRow].NumberFormat = "@";
                    ws.Range[i.Chr() + lyt.TablePlaceholder.StartRow, i.Chr() + lyt.TablePlaceholder.EndRow].Locked = true;
                }
            }
        }
        public static bool IsFilterCriteriaUsedInChildTable(string shtNam, string lytNam, string col, int row)
        {
            return false;
        }


        /// <summary>
        /// Maps a source column of a copy rule to its destination. A column without a rule comes
        /// back unchanged, as does every column when nothing is loaded.
        /// </summary>
        public static string GetCopyColumn(string colName, string shtNam, string lytNam)
        {
            if (_ShtCustomization == null)
                return colName;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return colName;

            CopyColumnDetails csdList = shCust.CopyColList.Find(p => p.SheetName == shtNam && p.LayoutName == lytNam && p.SrcColName == colName);
            if (csdList != null)
            {
                return csdList.DestColName;
            }
            return colName;
        }

        /// <summary>
        /// Looks from the parent side: for a parent key column it returns the child layout and
        /// child key column as "layout|column", for example "Layout2|D", or empty when no rule
        /// matches.
        /// </summary>
        public static string GetLayoutAndChildColumn(string parColCheck, string parLytName, string parWs)
        {
            if (_ShtCustomization == null)
                return string.Empty;

            SheetCustomization shCust = _ShtCustomization.Find(p => p.Type == "TypeDim");
            if (shCust == null)
                return string.Empty;
            CustomSheetDetails csd = shCust.listSheetRange.Find(p => p.SheetName == parWs && p.ParentLayountName == parLytName && p.ParentTypedColName == parColCheck);
            if (csd == null)
                return string.Empty;
            return (csd.LayoutName + "|" + csd.TypedColName);
        }

        /// <summary>
        /// Returns the first column-wise web service rule, in XML order, for this sheet and layout
        /// whose column list contains col, or null.
        /// </summary>
        public static WebserviceCustomization GetWebServiceChild(string col, string shtNam, string lytNam)
        {
            if (_WebService == null)
                return null;

            foreach (WebserviceCustomization item in _WebService)
            {
                if (item.SheetName == shtNam && item.LayoutName == lytNam && item.ColNameList.Contains(col))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Row-wise counterpart of GetWebServiceChild; rowNo must match the row text exactly as
        /// written in RowNum.
        /// </summary>
        public static WebserviceCustomizationRowWise GetWebServiceChildRowWise(string rowNo, string shtNam, string lytNam)
        {
            if (_WebServiceRowWise == null)
                return null;

            foreach (WebserviceCustomizationRowWise item in _WebServiceRowWise)
            {
                if (item.SheetName == shtNam && item.LayoutName == lytNam && item.RowNoList.Contains(rowNo))
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Runs one column-wise lookup for a worksheet row. It fills the URL, fetches XML with
        /// GetDataWithSSO, builds a DataTable of distinct results whose columns are the sheet's
        /// header captions, lets the user pick one in DropdownGrid and writes it into
        /// wsc.ColNameList on that row. An empty parameter cell, a fetch error, an empty response
        /// or a response without auditFirmName shows a message and returns with the sheet
        /// unchanged.
        /// </summary>
        public static void GetAndSetData(int row, WebserviceCustomization wsc)
        {
            Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[wsc.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
            string parameterWithCol = wsc.parameterCol;
            // With parameterCol "regNo|C;" and row 7, the empty part after the last semicolon is
            // skipped, C7 is read, and "[regNo]" in the Url is replaced by its text. A part
            // without "|" throws IndexOutOfRangeException, and a repeated key throws
            // ArgumentException.
            List<string> arrColList = parameterWithCol.Split(';').ToList();
            Dictionary<string, string> colData = new Dictionary<string, string>();
            foreach (string col in arrColList)
            {
                if (string.IsNullOrEmpty(col))
                {
                    continue;
                }
                string[] arrCol = col.Split('|');
                colData.Add(arrCol[0], arrCol[1]);
            }
            string uri = wsc.WebServiceUri;
            foreach (string key in colData.Keys)
            {
                string val = Convert.ToString(ws.Range[colData[key] + row].Value2);
                // An empty parameter cell stops the lookup before any request is made; the message
                // names the column.
                if (string.IsNullOrEmpty(val))
                {
                    MsgBox.Show(MessageResource.Ws_Msg1, MessageBoxIcon.Error, colData[key]);
                    return;
                }
                uri = uri.Replace("[" + key + "]", val);
            }

            string dumpData = string.Empty;
            try
            {
                dumpData = FilingInformation.WebServiceMethods.GetDataWithSSO(uri, "<auditFirm>");
            }
            catch (Exception ex)
            {
                MsgBox.Show("Error in fetching data", ex);
                ApplicationLog.WriteLog(ex);
                return;
            }
            if (string.IsNullOrEmpty(dumpData))
            {
                MsgBox.Show(FilingInformation.LngLbl.Get(FilingInformation.MessageResource.VerChk_06, CommonData._ToolLanguage), MessageBoxIcon.Warning);
                return;
            }
            // The raw response is also saved through dumpMasterDataInTempFile before it is parsed.
            FilingInformation.MasterData.dumpMasterDataInTempFile(dumpData, "auditor");

            SheetEditorBL seb = new SheetEditorBL();
            SheetDetails sd = seb.GetSheetDetails(wsc.SheetName, true, true);
            LayoutDetails lyt = sd.Layouts.Find(p => p.LayoutName == wsc.LayoutName);
            List<Placeholder> listPlaceholders = lyt.TopPlaceholders();
            DataTable dt = new DataTable();
            // DataTable columns are named after the header captions above the destination columns
            // and added in ColNameList order, which later lets column i be written back to
            // ColNameList[i]. For the "FS" package the caption comes from the first top
            // placeholder's row. Otherwise it comes from the last top placeholder's row, falling
            // back to the one before it when that cell is empty.
            if (CommonData._PackageName == "FS")
            {
                foreach (string colNam in wsc.ColNameList)
                {
                    string val = Convert.ToString(ws.Range[colNam + listPlaceholders[0].StartRow].Value2);
                    // Asterisks and surrounding spaces are stripped, so "*Firm Name " becomes
                    // "Firm Name". Two equal captions would make Columns.Add throw.
                    dt.Columns.Add(val.Trim('*').Trim());
                }
            }
            else
            {
                foreach (string colNam in wsc.ColNameList)
                {
                    string val = Convert.ToString(ws.Range[colNam + listPlaceholders[listPlaceholders.Count - 1].StartRow].Value2);
                    if (string.IsNullOrEmpty(val))
                    {
                        val = Convert.ToString(ws.Range[colNam + listPlaceholders[listPlaceholders.Count - 2].StartRow].Value2);
                    }
                    dt.Columns.Add(val.Trim('*').Trim());
                }
            }


            // XDocument.Parse throws on a response that is not well-formed XML; unlike the fetch,
            // that exception is not caught here.
            XDocument xdoc = XDocument.Parse(dumpData);
            if (xdoc.Root.Element("auditFirmName") == null)
            {
                MsgBox.Show(LngLbl.Get(MessageResource.Ws_Msg3, CommonData._ToolLanguage), MessageBoxIcon.Error);
                return;
            }

            // Map entries marked Parent are single values taken from the first matching element
            // anywhere in the response and copied into every row. The first entry not marked
            // Parent names the repeating element, and each occurrence of it yields one candidate
            // row. The "ms" language uses the ColHdrElBM captions so they line up with the sheet's
            // headers.
            List<AuditWebserviceMap> map = AuditWebserviceMap.GetWebserviceMapForUri(uri);
            Dictionary<string, string> allHdrData = new Dictionary<string, string>();
            foreach (var item in map.FindAll(p => p.Parent))
            {
                string colHeader = item.ColHdrEl;
                if (CommonData._ToolLanguage == "ms")
                    colHeader = item.ColHdrElBM;
                allHdrData.Add(colHeader, xdoc.Root.Descendants(item.ServiceEl).ToList()[0].Value);
            }

            List<XElement> list = xdoc.Root.Descendants(map.FirstOrDefault(p => !p.Parent).ServiceEl).ToList();
            List<string> rowData = new List<string>();
            foreach (XElement xelCh in list)
            {
                DataRow dr = dt.NewRow();
                // Every Parent caption must also be a DataTable column, or this assignment throws.
                foreach (string item in allHdrData.Keys)
                {
                    dr[item] = allHdrData[item];
                }


                // Row values come from the siblings of each repeating element, meaning all
                // children of its parent, matched to map entries by element name. Values whose
                // caption is not a column are ignored.
                foreach (var xelPr in xelCh.Parent.Elements())
                {
                    AuditWebserviceMap match = map.Find(p => (System.Xml.Linq.XName)p.ServiceEl == xelPr.Name);
                    if (match != null)
                    {
                        string colHeader = match.ColHdrEl;
                        if (CommonData._ToolLanguage == "ms")
                            colHeader = match.ColHdrElBM;
                        if (dt.Columns.Contains(colHeader))
                            dr[colHeader] = xelPr.Value;
                    }
                }

                // A row key joins all column values with "-", and a row whose key was already seen
                // is dropped, so repeated results appear only once in the grid.
                string tempRow = string.Empty;
                foreach (DataColumn col in dt.Columns)
                {
                    tempRow += "-" + dr[col];
                }
                if (rowData.Contains(tempRow))
                {
                    continue;
                }
                dt.Rows.Add(dr);
                rowData.Add(tempRow);
            }


            // When the response has no repeating elements, one row holding only the Parent values
            // is still offered.
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                foreach (string item in allHdrData.Keys)
                {
                    dr[item] = allHdrData[item];
                }
                dt.Rows.Add(dr);
            }

            DropdownGrid dg = new DropdownGrid(dt);
            dg.ShowDialog();
            // A SelectedIndex of -1 means no row was chosen, and the sheet is left as it was.
            if (dg.SelectedIndex == -1)
            {
                return;
            }

            // Sheet protection is lifted only for the write and restored afterwards.
            Startup.UnlockAllSheets(wsc.SheetName);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                ws.Range[wsc.ColNameList[i] + row.ToString()].Value2 = Convert.ToString(dt.Rows[dg.SelectedIndex][i]);
            }
            Startup.LockAllSheets(wsc.SheetName);
        }

        /// <summary>
        /// Same lookup as GetAndSetData with rows and columns swapped. Parameters come from cells
        /// in column col at the rows listed in parameterRowNo, captions come from the left
        /// placeholders' columns at each row of RowNoList, and the chosen result is written down
        /// column col at those rows. Parameter parts whose row number is not an integer are skipped
        /// rather than rejected, and the response is not saved to a temp file.
        /// </summary>
        public static void GetAndSetDataRowWise(string col, WebserviceCustomizationRowWise wsc)
        {
            Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[wsc.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
            string parameterWithCol = wsc.parameterRowNo;
            List<string> arrColList = parameterWithCol.Split(';').ToList();
            Dictionary<string, int> colData = new Dictionary<string, int>();
            foreach (string row in arrColList)
            {
                if (string.IsNullOrEmpty(row))
                {
                    continue;
                }
                string[] arrRow = row.Split('|');
                Int32 rowNo;
                bool isVal = Int32.TryParse(arrRow[1], out rowNo);
                if (isVal)
                {
                    colData.Add(arrRow[0], rowNo);
                }
            }
            string uri = wsc.WebServiceUri;
            foreach (string key in colData.Keys)
            {
                // With parameterRowNo "regNo|4" and col "D", cell D4 supplies the value for
                // "[regNo]". An empty cell stops the lookup, and the message names the row number.
                string val = Convert.ToString(ws.Range[col + colData[key]].Value2);
                if (string.IsNullOrEmpty(val))
                {
                    MsgBox.Show(MessageResource.Ws_Msg6, MessageBoxIcon.Error, colData[key].ToString());
                    return;
                }
                uri = uri.Replace("[" + key + "]", val);
            }

            string dumpData = string.Empty;
            try
            {
                dumpData = FilingInformation.WebServiceMethods.GetDataWithSSO(uri, "<auditFirm>");
            }
            catch (Exception ex)
            {
                MsgBox.Show("Error in fetching data", ex);
                ApplicationLog.WriteLog(ex);
                return;
            }
            if (string.IsNullOrEmpty(dumpData))
            {
                MsgBox.Show(FilingInformation.LngLbl.Get(FilingInformation.MessageResource.VerChk_06, CommonData._ToolLanguage), MessageBoxIcon.Warning);
                return;
            }

            SheetEditorBL seb = new SheetEditorBL();
            SheetDetails sd = seb.GetSheetDetails(wsc.SheetName, true, true);
            LayoutDetails lyt = sd.Layouts.Find(p => p.LayoutName == wsc.LayoutName);
            List<Placeholder> listPlaceholders = lyt.LeftPlaceholders();
            DataTable dt = new DataTable();
            foreach (string rNo in wsc.RowNoList)
            {
                // Captions are read from the last left placeholder's column, or from the one
                // before it when that cell is empty. For RowNum "4|5" the DataTable gets two
                // columns, in that order.
                string val = Convert.ToString(ws.Range[listPlaceholders[listPlaceholders.Count - 1].StartCol + rNo].Value2);
                if (string.IsNullOrEmpty(val))
                {
                    val = Convert.ToString(ws.Range[listPlaceholders[listPlaceholders.Count - 2].StartCol + rNo].Value2);
                }
                dt.Columns.Add(val.Trim('*').Trim());
            }

            XDocument xdoc = XDocument.Parse(dumpData);
            if (xdoc.Root.Element("auditFirmName") == null)
            {
                MsgBox.Show(LngLbl.Get(MessageResource.Ws_Msg3, CommonData._ToolLanguage), MessageBoxIcon.Error);
                return;
            }

            List<AuditWebserviceMap> map = AuditWebserviceMap.GetWebserviceMapForUri(uri);
            Dictionary<string, string> allHdrData = new Dictionary<string, string>();
            foreach (var item in map.FindAll(p => p.Parent))
            {
                string colHeader = item.ColHdrEl;
                if (CommonData._ToolLanguage == "ms")
                    colHeader = item.ColHdrElBM;
                allHdrData.Add(colHeader, xdoc.Root.Descendants(item.ServiceEl).ToList()[0].Value);
            }

            List<XElement> list = xdoc.Root.Descendants(map.FirstOrDefault(p => !p.Parent).ServiceEl).ToList();
            List<string> rowData = new List<string>();
            foreach (XElement xelCh in list)
            {
                DataRow dr = dt.NewRow();
                foreach (string item in allHdrData.Keys)
                {
                    dr[item] = allHdrData[item];
                }


                foreach (var xelPr in xelCh.Parent.Elements())
                {
                    AuditWebserviceMap match = map.Find(p => (System.Xml.Linq.XName)p.ServiceEl == xelPr.Name);
                    if (match != null)
                    {
                        string colHeader = match.ColHdrEl;
                        if (CommonData._ToolLanguage == "ms")
                            colHeader = match.ColHdrElBM;
                        if (dt.Columns.Contains(colHeader))
                            dr[colHeader] = xelPr.Value;
                    }
                }

                string tempRow = string.Empty;
                foreach (DataColumn dtCol in dt.Columns)
                {
                    tempRow += "-" + dr[dtCol];
                }
                if (rowData.Contains(tempRow))
                {
                    continue;
                }
                dt.Rows.Add(dr);
                rowData.Add(tempRow);
            }


            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                foreach (string item in allHdrData.Keys)
                {
                    dr[item] = allHdrData[item];
                }
                dt.Rows.Add(dr);
            }

            DropdownGrid dg = new DropdownGrid(dt);
            dg.ShowDialog();
            if (dg.SelectedIndex == -1)
            {
                return;
            }

            Startup.UnlockAllSheets(wsc.SheetName);
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Column i of the chosen row goes to row RowNoList[i], which relies on the columns
                // having been added in RowNoList order.
                ws.Range[col + wsc.RowNoList[i]].Value2 = Convert.ToString(dt.Rows[dg.SelectedIndex][i]);
            }
            Startup.LockAllSheets(wsc.SheetName);
        }
    }
}
