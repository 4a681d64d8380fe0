/*
 * Pre-populates the Excel filing template from web-service XML data. DoARMapping is the entry
 * point: it loads the mapping through GetServiceLinksFromXml, clears visible sheets of a workbook
 * that already exists on disk, then passes the mapping to SetServiceElementIntoTemplate.
 * GetServiceLinksFromXml reads a map file that says, per service, which XML paths feed which
 * sheet, layout, element and dimension-domain, resolves each path against the service's data file
 * with GetElementValue and GetNodes, and stores the results in SElement objects.
 * SetServiceElementIntoTemplate then grows repeating tables, reads element and domain identifiers
 * off each layout, and writes matching values into cells while the sheets are unprotected.
 */
using FilingInformation;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using TaxonomyLoader;
using Constant = iFile.iFileCustom.Classes.Constant;
using Control = System.Windows.Forms.Control;
using DataRow = System.Data.DataRow;
using DataTable = System.Data.DataTable;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds one mapping entry read from the map file: where the value sits in the service XML,
    /// where it goes in the workbook, and the values resolved for it, one per table row for
    /// repeating entries.
    /// </summary>
    public class SElement
    {
        /// <summary>
        /// Path of element names separated by '|' that leads to the value; each step may list
        /// alternative names separated by '~'. For repeating entries it is resolved relative to
        /// each row node rather than the document root.
        /// </summary>
        private string _serviceEl;

        private string _colHdr;

        /// <summary>
        /// Compared with the element ID read from a layout's primary column or row to choose which
        /// table line receives the values.
        /// </summary>
        private string _name;

        /// <summary>
        /// Compared exactly with the domain ID string built from the layout's domain cells. A line
        /// with empty domain cells carries an empty string, so it matches only an entry whose
        /// DimDom attribute is present and empty.
        /// </summary>
        private string _dimDom;

        /// <summary>
        /// Worksheet name used to look up the sheet; a report-specific attribute read later can
        /// replace it.
        /// </summary>
        private string _sheetname;

        /// <summary>
        /// Layout on the sheet that holds the table; a report-specific attribute read later can
        /// replace it.
        /// </summary>
        private string _layoutname;

        private string _parent;

        /// <summary>
        /// Values resolved from the service XML: a single entry for a plain path, or one entry per
        /// row node when RowStart is set. An entry is null when its path was not found.
        /// </summary>
        private List<string> _serviceValue;

        private string _checkType;

        /// <summary>
        /// '|' path to the repeating rows. Its last step is dropped before lookup, so the rows are
        /// all children of the element reached by the step before it.
        /// </summary>
        private string _rowStart;

        /// <summary>
        /// Pairs from the MapValues attribute that translate a service value into the text written
        /// to the cell.
        /// </summary>
        private List<ValueMapping> _valuesMap;

        public string ServiceEl
        {
            get
            {
                var retValue = _serviceEl;
                return retValue;
            }
            set { _serviceEl = value; }
        }

        public string ColHdr
        {
            get
            {
                var retValue = _colHdr;
                return retValue;
            }
            set { _colHdr = value; }
        }

        public string Name
        {
            get
            {
                var retValue = _name;
                return retValue;
            }
            set { _name = value; }
        }

        public string DimDom
        {
            get
            {
                var retValue = _dimDom;
                return retValue;
            }
            set { _dimDom = value; }
        }

        public string Sheetname
        {
            get
            {
                var retValue = _sheetname;
                return retValue;
            }
            set { _sheetname = value; }
        }

        public string Layoutname
        {
            get
            {
                var retValue = _layoutname;
                return retValue;
            }
            set { _layoutname = value; }
        }

        public string Parent
        {
            get
            {
                var retValue = _parent;
                return retValue;
            }
            set { _parent = value; }
        }

        /// <summary>
        /// Returns the live list, so changes made by callers, such as the padding and trimming of
        /// the SectionE_i columns, are seen by every later reader.
        /// </summary>
        public List<string> serviceValue
        {
            get
            {
                var retValue = _serviceValue;
                return retValue;
            }
            set { _serviceValue = value; }
        }

        public string CheckType
        {
            get
            {
                var retValue = _checkType;
                return retValue;
            }
            set { _checkType = value; }
        }

        public string RowStart
        {
            get
            {
                var retValue = _rowStart;
                return retValue;
            }
            set { _rowStart = value; }
        }

        public List<ValueMapping> ValuesMap
        {
            get
            {
                var retValue = _valuesMap;
                return retValue;
            }
            set { _valuesMap = value; }
        }

        /// <summary>
        /// Starts with empty lists so the loader can add values and mappings without null checks.
        /// </summary>
        public SElement()
        {
            _serviceValue = new List<string>();
            _valuesMap = new List<ValueMapping>();
        }


        /// <summary>
        /// Builds the mapping from WebserviceMap.xml in the common directory, or returns null when
        /// that file is missing. Only the first ARService whose data file exists is used; later
        /// ones are not read. As a side effect it stores the nature of business in ServiceElement
        /// and writes it to the startup sheet.
        /// </summary>
        private static ServiceElement GetServiceLinksFromXml()
        {
            try
            {
                // The report name prefixes attributes that override the sheet and layout for one
                // report, read further down.
                var eachSheetReport = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                var serEle = default(ServiceElement);
                // A missing map file returns null without any logging.
                var fileName = FilingInformation.Constant.CommonDir + @"\WebserviceMap.xml";
                if (System.IO.File.Exists(fileName))
                {
                    var map = XDocument.Load(fileName);
                    if (map != null)
                    {
                        serEle = new ServiceElement();
                        foreach (var wsMap in map.Elements("WebserviceMap"))
                        {
                            foreach (var ws in wsMap.Elements("ARService"))
                            {
                                serEle.URI = ws.Attribute("Uri").Value;
                                // The service data lives in a file named after the Uri attribute,
                                // next to the map file; a service without that file is skipped and
                                // the next one is tried.
                                var fileName1 = FilingInformation.Constant.CommonDir + @"\" + serEle.URI + ".xml";
                                var wsElements = default(XDocument);
                                if (System.IO.File.Exists(fileName1))
                                {
                                    wsElements = XDocument.Load(fileName1);
                                }
                                else
                                {
                                    continue;
                                }

                                foreach (var item in ws.Elements("Element"))
                                {
                                    var selE = new SElement();
                                    selE.ServiceEl = item.Attribute("ServiceEl").Value;
                                    if (item.Attribute("ColHdr") != null)
                                    {
                                        selE.ColHdr = item.Attribute("ColHdr").Value;
                                    }

                                    if (item.Attribute("Sheetname") != null)
                                    {
                                        selE.Sheetname = item.Attribute("Sheetname").Value;
                                    }

                                    if (item.Attribute("Name") != null)
                                    {
                                        selE.Name = item.Attribute("Name").Value;
                                    }

                                    if (item.Attribute("DimDom") != null)
                                    {
                                        selE.DimDom = item.Attribute("DimDom").Value;
                                    }

                                    if (item.Attribute("Layoutname") != null)
                                    {
                                        selE.Layoutname = item.Attribute("Layoutname").Value;
                                    }

                                    if (item.Attribute("CheckType") != null)
                                    {
                                        selE.CheckType = item.Attribute("CheckType").Value;
                                    }

                                    if (item.Attribute("RowStart") != null)
                                    {
                                        selE.RowStart = item.Attribute("RowStart").Value;
                                    }

                                    // Read after the generic attributes, so a report-specific
                                    // sheet or layout name wins over the generic one; with report
                                    // name AR4, an AR4Sheetname attribute replaces Sheetname.
                                    if (item.Attribute(eachSheetReport + "Sheetname") != null)
                                    {
                                        selE.Sheetname = item.Attribute(eachSheetReport + "Sheetname").Value;
                                    }

                                    if (item.Attribute(eachSheetReport + "Layoutname") != null)
                                    {
                                        selE.Layoutname = item.Attribute(eachSheetReport + "Layoutname").Value;
                                    }

                                    // MapValues is a comma-separated list of service:excel pairs,
                                    // for example "Y:Yes,N:No" gives two mappings; each pair is
                                    // split at its colons and only the first two parts are kept.
                                    if (item.Attribute("MapValues") != null)
                                    {
                                        var splitVal = Convert.ToString(item.Attribute("MapValues").Value)
                                            .Split(new char[] {','});
                                        foreach (var sVal in splitVal)
                                        {
                                            var sValSplit = sVal.Split(new char[] {':'});
                                            selE.ValuesMap.Add(
                                                new ValueMapping {SerVal = sValSplit[0], ExcelVal = sValSplit[1]});
                                        }
                                    }

                                    if (wsElements != null)
                                    {
                                        var lstEle = new List<string>();
                                        // Without RowStart the entry gets exactly one value, read
                                        // from the root's children along the ServiceEl path. The
                                        // first step is passed together with the list because
                                        // GetElementValue removes its step from that list.
                                        if (string.IsNullOrEmpty(selE.RowStart))
                                        {
                                            lstEle = selE.ServiceEl.Split('|').ToList();
                                            selE.serviceValue.Add(GetElementValue(lstEle[0], ref lstEle,
                                                wsElements.Root.Elements().ToList()));
                                        }
                                        else
                                        {
                                            // With RowStart, the last step is removed and GetNodes
                                            // returns the children of the elements reached, each
                                            // treated as one row. For RowStart "A|B|C" the path
                                            // A|B is followed and every child of B, whatever its
                                            // name, becomes a row.
                                            lstEle = selE.RowStart.Split('|').ToList();
                                            lstEle.RemoveAt(lstEle.Count - 1);
                                            var xele = GetNodes(lstEle[0], ref lstEle, wsElements.Root.Elements().ToList());
                                            foreach (var ele in xele)
                                            {
                                                // The ServiceEl path is split afresh for each row
                                                // because GetElementValue consumes the list it is
                                                // given; it is resolved against the row's children,
                                                // adding one value per row in document order.
                                                lstEle = selE.ServiceEl.Split('|').ToList();
                                                selE.serviceValue.Add(GetElementValue(lstEle[0], ref lstEle,
                                                    ele.Elements().ToList()));
                                            }
                                        }
                                    }

                                    // The entry is added even when its rows yield no values; later
                                    // steps skip entries whose value list is empty.
                                    serEle.lstSElement.Add(selE);
                                }

                                // The NatureOfBusiness child and its ServiceEl attribute are read
                                // without null checks; the path is resolved like a plain entry and
                                // the result kept in a static field of ServiceElement.
                                var snatobuss = ws.Element("NatureOfBusiness").Attribute("ServiceEl").Value;
                                var splitNOB = snatobuss.Split(new char[] {'|'});
                                var natelements = splitNOB.ToList();
                                ServiceElement.NatureOfBusiness = GetElementValue(natelements[0], ref natelements,
                                    wsElements.Root.Elements().ToList());
                                // The same value is written into the startup sheet at the cell
                                // named by ServiceElement.NatOfBussCell.
                                var templateSh =
                                    CommonData._WORKBOOK.Sheets[FilingInfoConstant.StartupSheet] as Worksheet;

                                templateSh.Range[ServiceElement.NatOfBussCell].Value2 =
                                    ServiceElement.NatureOfBusiness;
                                // Stops after the first service that had a data file.
                                break;
                            }
                        }

                    }
                }

                // Null when WebserviceMap.xml is absent; otherwise a ServiceElement whose list may
                // be empty if no service had a data file.
                return serEle;
            }
            catch (Exception ex)
            {

                // Errors are logged here and passed on; DoARMapping reports them to the user.
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                throw (ex);
            }
        }

        /// <summary>
        /// Follows a '|' path one step per call through the elements in lstXle and returns the text
        /// of the last element reached. lstEle holds the remaining steps and is consumed as the
        /// walk proceeds; nodeName is expected to be its first item. A missing step ends the walk
        /// with null and clears the list. Example: with steps Co|Name~Title, the first Co element
        /// is found, then the first child named Name or Title inside it, and that element's text is
        /// returned.
        /// </summary>
        private static string GetElementValue(string nodeName, ref List<string> lstEle,
            List<XElement> lstXle)
        {
            // An empty step ends the walk with an empty string, which also covers an empty path.
            if (string.IsNullOrEmpty(nodeName))
            {
                return string.Empty;
            }

            // A step may name alternatives separated by '~'; the first element in list order that
            // matches any of them is taken.
            var nodeNamArr = nodeName.Split(new char[] {'~'});
            string retVal = null;
            var item = lstXle
                .Find(p => nodeNamArr.Contains(p.Name.LocalName));

            lstEle.Remove(nodeName);
            // At the last step the element's Value is taken, which joins the text of all its
            // descendants.
            if (item != null && lstEle.Count == 0)
            {
                retVal = item.Value;
            }

            // An element for which IsEmpty is true is treated like a missing one, even on the last
            // step, so it yields null rather than an empty string.
            if (item == null || item.IsEmpty)
            {
                lstEle.Clear();
                return null;
            }


            // Otherwise the walk continues among the found element's children with the next
            // remaining step.
            lstXle = item.Elements().ToList();
            if (lstEle.Count > 0)
            {
                retVal = GetElementValue(lstEle[0], ref lstEle, lstXle);
            }

            return retVal;
        }

        /// <summary>
        /// Follows a '|' path like GetElementValue but keeps every sibling that matches a step, and
        /// returns the child elements of the elements matched at the last step; each returned
        /// element stands for one table row. lstEle is consumed the same way. An empty path, or a
        /// step with no match, returns an empty list.
        /// </summary>
        private static List<XElement> GetNodes(string nodeName, ref List<string> lstEle,
            List<XElement> lstXle)
        {
            if (string.IsNullOrEmpty(nodeName))
            {
                return new List<XElement>();
            }
            var nodeNamArr = nodeName.Split(new char[] {'~'});
            var retVal = new List<XElement>();
            var item = lstXle
                .FindAll(p => nodeNamArr.Contains(p.Name.LocalName));

            lstEle.Remove(nodeName);
            if (item != null && lstEle.Count == 0)
            {
                // Elements() on the matched list gathers the children of every matched element in
                // document order, so rows under several matching parents are joined into one list.
                retVal = item.Elements().ToList();
            }

            if (item == null || item.Count == 0)
            {
                lstEle.Clear();
                return retVal;
            }
            foreach (var xel in item)
            {
                lstXle = xel.Elements().ToList();
                if (lstEle.Count > 0)
                {
                    retVal = GetNodes(lstEle[0], ref lstEle, lstXle);
                }
            }
            return retVal;
        }
        /// <summary>
        /// sets the data from xml into the template.
        /// </summary>
        /// <param name="serVEle"></param>
        private static void SetServiceElementIntoTemplate(ServiceElement serVEle)
        {
            var startup = new iFileCore.Classes.Startup();

            var shttt = new iFileCore.Classes.SheetEditorBL();
            // Sheet protection and per-sheet locks are released before any write; the finally
            // block restores both however the method ends.
            startup.UnProtect();
            Startup.UnlockAllSheets(string.Empty);
            var apptyp = CommonData._APPCONFIG.RestatedDimDom.Split(new char[] {':'})[1];
            try
            {

                // The SectionE_i shareholder table gets special handling: its ssmt_Name column
                // decides where a "remaining shareholders" row sits, and all columns of that
                // layout are padded and trimmed together so their rows stay aligned.
                var shwHideSec = serVEle.lstSElement.Find(p => p.Sheetname == "SectionE_i" &&
                                                               p.Layoutname == "SectionE_i_Layout1" &&
                                                               p.Name == "ssmt_Name");
                if (shwHideSec != null)
                {
                    // Stays -1 when no remaining shareholders row is found among the first 21
                    // names.
                    var showHide = -1;
                    // Only indexes 0 to 20 are searched, and the text is compared in lower case so
                    // the match ignores case.
                    for (int cntr = 0; cntr < shwHideSec.serviceValue.Count && cntr <= 20; cntr++)
                    {
                        if (shwHideSec.serviceValue[cntr] != null &&
                            shwHideSec.serviceValue[cntr].ToLower().Contains("remaining shareholders"))
                        {
                            showHide = cntr;
                            break;
                        }
                    }
                    var serviceVals =
                        serVEle.lstSElement.FindAll(p => p.Sheetname == "SectionE_i" &&
                                                         p.Layoutname == "SectionE_i_Layout1");
                    {
                        // Pads every column of the layout with empty strings until ssmt_Name has
                        // 21 entries. The amount comes from ssmt_Name alone, so each other column
                        // gets the same number of extra entries; for example, 5 names give 16
                        // empty strings to each column.
                        for (int cntr = shwHideSec.serviceValue.Count; cntr < 21; cntr++)
                        {
                            for (int ij = 0; ij < serviceVals.Count; ij++)
                            {
                                serviceVals[ij].serviceValue.Add(string.Empty);
                            }
                        }

                        // When the remaining row is not already last, it is moved to the end of
                        // every column so it lands in the final table row. For example, with 5
                        // names padded to 21 and the match at index 3, that row moves to index 20
                        // and the entries after it shift up by one.
                        if (showHide >= 0 && showHide != shwHideSec.serviceValue.Count - 1)
                        {
                            for (int ij = 0; ij < serviceVals.Count; ij++)
                            {
                                var lastval = serviceVals[ij].serviceValue[showHide];
                                serviceVals[ij].serviceValue.RemoveAt(showHide);
                                serviceVals[ij].serviceValue.Add(lastval);
                            }
                        }

                        // When the remaining row was found, each column is trimmed
                        // to 21 entries and the moved row stays last. For example, with 25
                        // entries, indexes 20 to 23 are removed and the remaining row becomes
                        // index 20. Otherwise each column keeps only its first 20 entries.
                        if (showHide >= 0)
                        {
                            for (int ij = 0; ij < serviceVals.Count; ij++)
                            {
                                var removeCount = serviceVals[ij].serviceValue.Count - 21;
                                if (removeCount > 0)
                                {
                                    serviceVals[ij].serviceValue.RemoveRange(20, removeCount);
                                }
                            }
                        }
                        else
                        {
                            for (int ij = 0; ij < serviceVals.Count; ij++)
                            {
                                var removeCount = serviceVals[ij].serviceValue.Count - 20;
                                if (removeCount > 0)
                                {
                                    serviceVals[ij].serviceValue.RemoveRange(20, removeCount);
                                }
                            }
                        }

                    }
                }

                // lstSheets and layoutNameList collect, without duplicates and in first-seen
                // order, the visible sheets and sheet|layout pairs that have values to write; the
                // second pass visits only these.
                var lstSheets = new List<string>();
                var layoutNameList = new List<string>();
                foreach (var sele in serVEle.lstSElement)
                {
                    Worksheet activesheet = null;
                    try
                    {
                        // A sheet name missing from the workbook makes the indexer throw; such
                        // entries are skipped.
                        try
                        {
                            activesheet = CommonData._WORKBOOK.Application.Sheets[sele.Sheetname] as Worksheet;
                        }
                        catch
                        {
                            continue;
                        }

                        // Hidden sheets and entries without values are skipped before being
                        // recorded, so the second pass does not visit them.
                        if (activesheet.Visible !=
                            Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                        {
                            continue;
                        }
                        if (sele.serviceValue.Count == 0)
                        {
                            continue;
                        }

                        // The key joins sheet and layout with '|', and the second pass splits it
                        // back on that character.
                        var key = $"{sele.Sheetname}|{sele.Layoutname}";
                        if (!layoutNameList.Contains(key))
                        {
                            layoutNameList.Add(key);
                        }

                        if (!lstSheets.Contains(sele.Sheetname))
                        {
                            lstSheets.Add(sele.Sheetname);
                        }

                        // Repeating entries may need more table rows than the layout has, so
                        // tables are grown in this first pass before any value is written.
                        if (!string.IsNullOrEmpty(sele.RowStart) && sele.serviceValue.Count > 0)
                        {
                            var shdet = shttt.GetSheetDetails(sele.Sheetname, true, true);

                            LayoutDetails ldet = null;
                            if (!string.IsNullOrEmpty(sele.Layoutname))
                            {
                                ldet = shdet.Layouts.Find(p => p.LayoutName == sele.Layoutname);
                            }
                            var xlRow = CommonData.getActualLayoutEndRow(ldet);
                            // The indebtedness table's first row holds its totals, so its rows are
                            // counted from the row below it, as AddRemoveRows counts them.
                            var firstRow = CommonData.IsARIndebtednessLayout1(ldet) ? ldet.TablePlaceholder.StartRow + 1 : ldet.TablePlaceholder.StartRow;
                            // Rows missing is the value count less the rows from firstRow to the
                            // layout's end row. For example, with firstRow 10, end row 14 and 8
                            // values, 3 rows are added; zero or less leaves the table as it is.
                            var addRowCount = sele.serviceValue.Count - ((xlRow - firstRow) + 1);
                            if (addRowCount > 0)
                            {
                                // colName is read from the layout's first cell and rowName from
                                // its top domain row in the same column; they become the DataTable
                                // column name and the typed member's label and reference.
                                string colName = Convert.ToString(activesheet.Range[ldet.StartCol + ldet.StartRow].Value2);
                                string rowName = Convert.ToString(activesheet.Range[ldet.StartCol + ldet.GetTopDomainRow()].Value2);
                                var dtItems = new DataTable();
                                dtItems.Columns.Add(colName);
                                // One numbered member per row of the grown table, counted from
                                // 0001: in the example above, rows 10 to 17 give 0001 to 0008.
                                for (int cnt = firstRow; cnt <= xlRow + addRowCount; cnt++)
                                {
                                    var row = dtItems.NewRow();
                                    row[0] = (cnt - firstRow + 1).ToString("0000");
                                    dtItems.Rows.Add(row);
                                }

                                // The typed dimension is described by one numeric, typed key
                                // labelled with the header text and a single member 0001.
                                var DomainRows = new Dictionary<LabelHref, List<LabelHref>>();
                                DomainRows.Add(
                                    new LabelHref()
                                    {
                                        IsNumeric = true,
                                        IsTyped = true,
                                        strHref = rowName,
                                        strLabel = colName
                                    }, new List<LabelHref>()
                                        {
                                            new LabelHref()
                                            {
                                                IsNumeric = false,
                                                IsTyped = false,
                                                strHref = "0001",
                                                strLabel = ("0001")
                                            }
                                        });
                                TypedMembers.SaveTypedDimensionDomainInLayout(activesheet, ldet, dtItems,
                                    DomainRows,
                                    new List<string> { rowName }, true, false, null);

                                // When the layout has a #DOM# placeholder on its left side, its
                                // typed domain members are reset from that placeholder's start
                                // column after the change.
                                var primPlaceHolder = ldet.LeftPlaceholders().Find(p => p.PlaceholderId == "#DOM#");
                                if (primPlaceHolder != null)
                                {
                                    var startCol = primPlaceHolder.StartCol;
                                    iFile.iFileCore.Classes.CommonData.ResetTypedDomainMemberAfterDomainChanges(ldet, activesheet, startCol);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while growing a table is logged and stops the whole fill;
                        // the finally block still relocks and protects the sheets.
                        ApplicationLog.WriteLog(ex);
                        throw (ex);
                    }
                }

                // The second pass writes values, sheet by sheet, into every recorded layout of
                // that sheet.
                foreach (var sheet in lstSheets)
                {
                    Worksheet activesheet = null;
                    try
                    {
                        activesheet = CommonData._WORKBOOK.Application.Sheets[sheet] as Worksheet;
                    }
                    catch
                    {
                        continue;
                    }

                    if (activesheet.Visible !=
                        Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                    {
                        continue;
                    }
                    var sheetDet = shttt.GetSheetDetails(sheet, true, true);
                    foreach (var layouts in layoutNameList)
                    {
                        // Each key is sheet|layout; only keys whose sheet part equals the current
                        // sheet are handled here.
                        var layName = layouts.Split(new char[] { '|' })[0];
                        if (sheet != layName)
                        {
                            continue;
                        }
                        var lytNam = layouts.Split(new char[] {'|'})[1];
                        var lyDet = sheetDet.Layouts.Find(p => p.LayoutName == lytNam);
                        // The #PRIM# placeholder's direction decides whether table lines run down
                        // rows (vertical) or across columns (horizontal).
                        var primPhr = lyDet.GetPrecedencePlaceholder("#PRIM#");
                        var isVertical = lyDet.IsPlaceholderVertical(primPhr);
                        // For each table line these lists hold, at the same index, the element ID,
                        // the domain ID string, and whether the element has a date type or a text
                        // block type; that index z later places the values.
                        var lstElementIds = new List<string>();
                        var lstDomainIds = new List<string>();
                        var lstChkInsValues = new List<bool>();
                        var lstChkInsValuesTblBlk = new List<bool>();

                        var taxMngr = new TaxonomyManaging();
                        var primCol = lyDet.GetLeftDomainCol();
                        var primRow = lyDet.GetTopDomainRow();
                        if (isVertical)
                        {
                            // Vertical: one line per row of the table placeholder, reading the
                            // element from the primary column and the domain from the domain
                            // column of that row.
                            for (int id = lyDet.TablePlaceholder.StartRow; id <= lyDet.TablePlaceholder.EndRow; id++)
                            {
                                // An empty primary cell gives an empty element ID and false type
                                // flags, which keeps all lists aligned by index.
                                var primDom = Convert.ToString(((Worksheet)activesheet)
                                    .Range[lyDet.GetLeftPrimaryCol() + id.ToString()].Value2);
                                if (!string.IsNullOrEmpty(primDom))
                                {
                                    lstElementIds.Add(primDom.ElementId());
                                }
                                else
                                {
                                    lstElementIds.Add(string.Empty);
                                }

                                var elePreferred = lstElementIds[lstElementIds.Count - 1];
                                var xsdEle = default(XsdElement);
                                if (!string.IsNullOrEmpty(elePreferred))
                                {
                                    xsdEle = taxMngr.GetXsdElementById(elePreferred);
                                    // A missing taxonomy element is logged and treated as
                                    // neither a date nor a text block.
                                    if (xsdEle == null)
                                    {
                                        ApplicationLog.WriteEvent("Missing element in taxonomy with prel ID " + elePreferred);
                                        if (TaxonomyManaging._DTS != null)
                                        {
                                            ApplicationLog.WriteEvent("Taxonomy entry point path is " + TaxonomyManaging._DTS.EntryPath);
                                        }
                                    }
                                    lstChkInsValues.Add(xsdEle != null && XbrlType.IsDateType(xsdEle.Type));
                                    lstChkInsValuesTblBlk.Add(xsdEle != null && XbrlType.IsTextBlockType(xsdEle.Type));
                                }
                                else
                                {
                                    lstChkInsValues.Add(false);
                                    lstChkInsValuesTblBlk.Add(false);
                                }

                                var primDom1 = Convert.ToString(((Worksheet)activesheet)
                                    .Range[lyDet.GetLeftDomainCol() + id.ToString()].Value2);

                                if (!string.IsNullOrEmpty(primDom1))
                                {

                                    // The domain cell may hold several pairs joined by S_DimCom;
                                    // each is rebuilt as the key's ID, S_HycDimDom and the
                                    // member's ID, and the pairs are joined again in the same
                                    // order, giving the form compared with DimDom.
                                    var phylDomArr = Regex.Split(primDom1, DomainElement.S_DimCom);
                                    var val = string.Empty;
                                    foreach (var pDom in phylDomArr)
                                    {
                                        if (!string.IsNullOrEmpty(val))
                                        {
                                            val += DomainElement.S_DimCom;
                                        }

                                        var ktypDm = Regex.Split(pDom, DomainElement.S_HycDimDom);
                                        var K = string.Empty;
                                        var T = string.Empty;
                                        // A pair that splits into two parts is read as key and
                                        // member; otherwise the key and member are the second and
                                        // third parts and the first part is dropped.
                                        if (ktypDm.Length == 2)
                                        {
                                            K = ktypDm[0];
                                            T = ktypDm[1];
                                        }
                                        else
                                        {
                                            K = ktypDm[1];
                                            T = ktypDm[2];
                                        }

                                        val += K.ElementId() + DomainElement.S_HycDimDom + T.ElementId();
                                    }

                                    lstDomainIds.Add(val);
                                }
                                else
                                {
                                    lstDomainIds.Add(string.Empty);
                                }

                                var domainPrefered = lstDomainIds[lstDomainIds.Count - 1];
                                // In vertical layouts the cell at the table's start column in the
                                // top domain row adds further pairs, appended after the row's own
                                // pairs; this cell is the same for every row of the table.
                                var topDom = Convert.ToString(((Worksheet)activesheet)
                                    .Range[lyDet.TablePlaceholder.StartCol + primRow].Value2);
                                if (!string.IsNullOrEmpty(topDom))
                                {
                                    var val = domainPrefered;
                                    var topDomArr = Regex.Split(topDom, DomainElement.S_DimCom);
                                    foreach (var pDom in topDomArr)
                                    {
                                        if (!string.IsNullOrEmpty(val))
                                        {
                                            val += DomainElement.S_DimCom;
                                        }

                                        var ktypDm = Regex.Split(pDom, DomainElement.S_HycDimDom);
                                        var K = string.Empty;
                                        var T = string.Empty;
                                        if (ktypDm.Length == 2)
                                        {
                                            K = ktypDm[0];
                                            T = ktypDm[1];
                                        }
                                        else
                                        {
                                            K = ktypDm[1];
                                            T = ktypDm[2];
                                        }

                                        val += K.ElementId() + DomainElement.S_HycDimDom + T.ElementId();
                                    }

                                    lstDomainIds[lstDomainIds.Count - 1] = val;
                                }
                            }
                        }
                        else
                        {
                            // Horizontal: one line per column of the table placeholder, from its
                            // start column to its end column, reading the element from the top
                            // primary row and the domain from the top domain row; no extra pairs
                            // are appended here.
                            for (int c = lyDet.TablePlaceholder.StartCol.Asc();
                                c <= lyDet.TablePlaceholder.EndCol.Asc();
                                c++)
                            {
                                var primDom = Convert.ToString(((Worksheet)activesheet)
                                    .Range[c.Chr() + lyDet.GetTopPrimaryRow()].Value2);
                                if (!string.IsNullOrEmpty(primDom))
                                {
                                    lstElementIds.Add(primDom.ElementId());
                                }
                                else
                                {
                                    lstElementIds.Add(string.Empty);
                                }

                                var elePreferred = lstElementIds[lstElementIds.Count - 1];
                                var xsdEle = default(XsdElement);
                                if (!string.IsNullOrEmpty(elePreferred))
                                {
                                    xsdEle = taxMngr.GetXsdElementById(elePreferred);
                                    if (xsdEle == null)
                                    {
                                        ApplicationLog.WriteEvent("Missing element in taxonomy with prel ID " + elePreferred);
                                        if (TaxonomyManaging._DTS != null)
                                        {
                                            ApplicationLog.WriteEvent("Taxonomy entry point path is " + TaxonomyManaging._DTS.EntryPath);
                                        }
                                    }
                                    lstChkInsValues.Add(xsdEle != null && XbrlType.IsDateType(xsdEle.Type));
                                    lstChkInsValuesTblBlk.Add(xsdEle != null && XbrlType.IsTextBlockType(xsdEle.Type));
                                }
                                else
                                {
                                    lstChkInsValues.Add(false);
                                    lstChkInsValuesTblBlk.Add(false);
                                }

                                var primDom1 = Convert.ToString(((Worksheet)activesheet)
                                    .Range[c.Chr() + lyDet.GetTopDomainRow()].Value2);

                                if (!string.IsNullOrEmpty(primDom1))
                                {

                                    var phylDomArr = Regex.Split(primDom1, DomainElement.S_DimCom);
                                    var val = string.Empty;
                                    foreach (var pDom in phylDomArr)
                                    {
                                        if (!string.IsNullOrEmpty(val))
                                        {
                                            val += DomainElement.S_DimCom;
                                        }

                                        var ktypDm = Regex.Split(pDom, DomainElement.S_HycDimDom);
                                        var K = string.Empty;
                                        var T = string.Empty;
                                        if (ktypDm.Length == 2)
                                        {
                                            K = ktypDm[0];
                                            T = ktypDm[1];
                                        }
                                        else
                                        {
                                            K = ktypDm[1];
                                            T = ktypDm[2];
                                        }

                                        val += K.ElementId() + DomainElement.S_HycDimDom + T.ElementId();
                                    }

                                    lstDomainIds.Add(val);
                                }
                                else
                                {
                                    lstDomainIds.Add(string.Empty);
                                }
                            }
                        }

                        // Each table line is checked against every entry; an entry with values
                        // writes into the line only when sheet, layout, element ID and domain ID
                        // string are all equal. Several entries can match the same line and write
                        // in turn.
                        for (int z = 0; z < lstElementIds.Count; z++)
                        {
                            var eleId = lstElementIds[z];
                            var domApi = lstDomainIds[z];
                            foreach (var sele in serVEle.lstSElement)
                            {
                                if (sele.serviceValue.Count == 0)
                                {
                                    continue;
                                }

                                if (sele.Sheetname != sheet)
                                {
                                    continue;
                                }

                                if (sele.Layoutname != lytNam)
                                {
                                    continue;
                                }

                                if (sele.Name != eleId)
                                {
                                    continue;
                                }

                                if (sele.DimDom != domApi)
                                {
                                    continue;
                                }
                                {
                                    var ws = default(Microsoft.Office.Interop.Excel.Range);
                                    for (int xx = 0; xx < sele.serviceValue.Count; xx++)
                                    {
                                        // The SectionE_i shareholder layout caps how many values
                                        // are written: 21 for the layout that
                                        // isAr1SectionE_i_Layout1 accepts, 20 for the plain
                                        // SectionE_i_Layout1 check, matching the earlier padding
                                        // and trimming.
                                        if( CommonData.isAr1SectionE_i_Layout1( lyDet ) )
                                        {
                                            if( xx > 20 )
                                            {
                                                break;
                                            }
                                        }
                                        else if( sheetDet.SheetName == "SectionE_i" && lyDet.LayoutName == "SectionE_i_Layout1" )
                                        {
                                            if( xx > 19 )
                                            {
                                                break;
                                            }
                                        }
                                        // Vertical: z is the row offset and xx is the column
                                        // offset from the table's top-left cell. Horizontal: the
                                        // two are swapped. The indebtedness table's values start
                                        // below its totals row.
                                        if( isVertical )
                                        {
                                            ws = activesheet.Range[(
                                        (xx + lyDet.TablePlaceholder.StartCol.Asc()).Chr()) +
                                        (z + lyDet.TablePlaceholder.StartRow)];
                                        }
                                        else
                                        {
                                            ws = activesheet.Range[(
                                                (z + lyDet.TablePlaceholder.StartCol.Asc()).Chr()) +
                                                (xx + lyDet.TablePlaceholder.StartRow + (CommonData.IsARIndebtednessLayout1(lyDet) ? 1 : 0))];
                                        }
                                        // Cells disabled by scoping or holding a formula are left
                                        // untouched, and that value is dropped rather than moved
                                        // to the next cell.
                                        if (ScopingShowHide.IsCellDisable(ws) ||
                                            CheckPrimaryElement.IsCurrentCellFormula(ws.Column.Chr(),
                                            ws.Row, ref activesheet))
                                        {
                                            continue;
                                        }

                                        // Values for text block elements go into the cell as HTML
                                        // through the footnote logic instead of Value2; an empty
                                        // value falls through to the normal write below.
                                        var val = sele.serviceValue[xx];
                                        if (lstChkInsValuesTblBlk[z] && !string.IsNullOrEmpty(val))
                                        {
                                            // When ServiceElement.IsNatOfBussDormant returns true,
                                            // text block values are skipped.
                                            if (ServiceElement.IsNatOfBussDormant())
                                                    continue;
                                            FootNotes fnValue = new FootNotes();
                                            fnValue.HtmlText = val;
                                            FootNotesBL fnBlObj = new FootNotesBL(false);
                                            fnBlObj.SetTextBlockForCell
                                                (ws.Worksheet, fnValue, ws.Row, ws.Column.Chr());
                                            // The sheet is unlocked again after the footnote is
                                            // written, before the next cell is handled.
                                            Startup.UnlockAllSheets(sheet);
                                            continue;
                                        }

                                        // Date values may carry a time part after 'T'; only the
                                        // part before it is parsed and reformatted with
                                        // DateConstant.TemplateDateFormat. A value that fails to
                                        // parse is logged and written unchanged. Date-typed values
                                        // skip the value mapping below.
                                        if (lstChkInsValues[z] && !string.IsNullOrEmpty(val))
                                        {
                                            try
                                            {
                                                val = (DateTime.Parse(val.Split('T')[0])).ToString(DateConstant.TemplateDateFormat);
                                            }
                                            catch( Exception ex )
                                            {
                                                ApplicationLog.WriteEvent("Unable to parse date " + val);
                                                ApplicationLog.WriteLog(ex);
                                            }
                                        }
                                        else if (sele.ValuesMap != null && sele.ValuesMap.Count > 0)
                                        {
                                            // A mapping replaces the value only on an exact,
                                            // case-sensitive match of SerVal; otherwise the
                                            // service value is written as it is.
                                            var maping = sele.ValuesMap.Find(p => p.SerVal == val);
                                            if (maping != null)
                                            {
                                                val = maping.ExcelVal;
                                            }
                                        }

                                        ws.Value2 = val;
                                        // A cell holding a text dropdown gets its lock state set
                                        // through SetDropdownCellLock with false after the write.
                                        if( CheckPrimaryElement.IsCurrentCellTextDropDown(
                                        ws.Column.Chr(), ws.Row, ref activesheet))
                                        {
                                            DropdownCustomizations.SetDropdownCellLock(lyDet,ws.Column.Chr(), ws.Row, activesheet, false);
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
                // Errors are logged and passed to the caller once the finally block has run.
                ApplicationLog.WriteLog(ex);
                throw (ex);
            }
            finally
            {
                // Relocks every sheet and restores workbook protection even when writing failed,
                // undoing the unprotect done at the start.
                Startup.LockAllSheets(string.Empty);
                startup.Protect();
            }
        }

        /// <summary>
        /// Entry point for pre-population: shows a progress step, loads the mapping, clears
        /// existing data and fills the template. Any error is shown in a message box and logged,
        /// and is not passed to the caller.
        /// </summary>
        public static void DoARMapping()
        {
            try
            {
                // True only when the workbook has been saved to disk; a workbook without a saved
                // file is filled without being cleared first.
                var hdLoaded = System.IO.File.Exists(CommonData._WORKBOOK.FullName);
                var prog = ProgressForm.ActiveInstance();
                if (prog != null)
                {
                    prog.SetActionName(
                        LngLbl.Get(MessageResource.Prepop_1, CommonData._ToolLanguage), false);
                }

                // Nothing is cleared or written when the map file is missing, because a null
                // mapping skips the whole block.
                var serVEle = GetServiceLinksFromXml();
                if (serVEle != null)
                {
                    string eachSheetReport = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                    var clearsheet = new ActionToolMenu();
                    foreach (Worksheet shet in CommonData._WORKBOOK.Sheets)
                    {
                        var shetDet = new SheetDetails(shet.Name);
                        // Sheets that SheetDetails marks inactive are not cleared.
                        if (!shetDet?.IsActive ?? false)
                        {
                            continue;
                        }

                        // For report AR4, SectionB is left uncleared; the fill below can still
                        // write to it.
                        if (shet.Name == "SectionB" && eachSheetReport == "AR4")
                        {
                            continue;
                        }

                        if (hdLoaded)
                        {
                            // The general information sheet and hidden sheets keep their data;
                            // ClearSheetData is called with false for the rest.
                            if (shet.Name != Constant.ControlsUI.GeneralInfoSheet &&
                                shet.Visible == XlSheetVisibility.xlSheetVisible)
                            {
                                clearsheet.ClearSheetData(false, shet);
                            }
                        }
                    }

                    // Values are written only after all clearing is done, so cleared cells receive
                    // the new values.
                    SetServiceElementIntoTemplate(serVEle);
                }
            }
            catch (Exception ex)
            {
                MsgBox.Show("Error in AR Pre-population", ex);
                ApplicationLog.WriteLog(ex);
            }
        }
    }
}
