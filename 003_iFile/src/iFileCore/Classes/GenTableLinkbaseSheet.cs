/*
 * Builds Excel worksheets and table layouts from the table linkbases held in
 * TaxonomyManaging._DTS. GenerateTableLinkbaseSheets first names and creates one worksheet per
 * sheet name, in the order of the generic extended links. It then walks each table's x and y
 * breakdown trees through GetListsFromRulenode into parallel lists of primary tags, domain
 * strings, labels and indent levels. GetLeftValues and GetTopValues group those lists under
 * placeholder keys, WriteLayoutPlaceholders stacks the groups as rows and columns around a table
 * region, and WriteLayoutPlaceholderValues writes and styles the cells. Rule-set cells become data
 * points that end as formulas on the +LineItems sheet.
 */
using iFile.iFileCore.UI.Forms;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds no state of its own besides the two helper instances below. Its methods read and write
    /// shared static data in TaxonomyManaging, CommonData and LayoutData and the open workbook, so
    /// GenerateTableLinkbaseSheets needs the taxonomy loaded and CommonData._WORKBOOK set before it
    /// runs.
    /// </summary>
    public class GenTableLinkbaseSheet
    {
        /// <summary>
        /// Business object used only to add each newly created worksheet after the one created
        /// before it.
        /// </summary>
        SheetEditorBL shtBl = new SheetEditorBL();
        /// <summary>
        /// Taxonomy helper used to read extended links, to turn namespace and prefixed names into
        /// hrefs, and to look up typed-dimension details and labels; the loaded DTS itself is read
        /// through the static TaxonomyManaging._DTS.
        /// </summary>
        TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();

        /// <summary>
        /// Runs two passes over the tables. The first gives each table a SheetName and TblHeader
        /// and creates the worksheets; the second lays out every table on its sheet, stacking
        /// successive tables of one sheet downward. Returns true when it finishes, also when there
        /// are no table linkbases and nothing is done. Any exception is logged through
        /// ApplicationLog and thrown again, so no later step runs and the caller sees the failure.
        /// </summary>
        public Boolean GenerateTableLinkbaseSheets()
        {
            try
            {

                GenerateFixedFormat genFixedFormat = new GenerateFixedFormat();
                GenerateFormat genFt = new GenerateFormat();

                // Customization given to each new sheet that has no TableXml entry, and passed as
                // the layout customization for every table. Its LayoutByDate value is set again
                // for each table just before WriteLayoutPlaceholders runs, so at that moment it
                // reflects the current table.
                Customization sheetCust = new Customization();

                // Sheet entries read from the table XML file. An entry whose LinkName equals a
                // table's role URI overrides that table's sheet name, extended link and
                // customization in the first pass.
                TableXml tableXml = TableXml.GetTableXml(DataStructure.TableXMLFilePath);
                List<TableXmlSheet> lstSheets = UtilSheetXml.GetTableXmlSheets(tableXml);

                // Everything below runs only when the taxonomy has at least one table linkbase;
                // otherwise the method returns true without touching the workbook.
                if (TaxonomyManaging._DTS.TableLinkbases != null && TaxonomyManaging._DTS.TableLinkbases.Count > 0)
                {
                    // lstDicTmp maps one unique key per generic extended link to its role URI, and
                    // distColl keeps those keys in encounter order, so the role order built below
                    // follows the order of the extended links. strRoleMap collects the title and
                    // role URI pairs as text.
                    Dictionary<string, string> lstDicTmp = new Dictionary<string, string>();
                    List<string> distColl = new List<string>();
                    List<TaxonomyManaging.ExtendedLink> lstExtTmp = txm.GetExtendedLinks("Generic");
                    int diffCnt = 0;
                    string strRoleMap = string.Empty;
                    foreach (var item in lstExtTmp)
                    {
                        if (item != null)
                        {
                            // A repeated title is stored under the title plus an underscore and a
                            // counter shared by all titles, so keys never collide: titles A, A, B,
                            // A give keys A, A_0, B, A_1, and diffCnt ends at 2.
                            if (!lstDicTmp.Keys.Contains(item.Title))
                            {
                                lstDicTmp.Add(item.Title, item.RoleUri);
                                strRoleMap = strRoleMap + item.Title + "-" + item.RoleUri + "\n";
                                distColl.Add(item.Title);
                            }
                            else
                            {
                                lstDicTmp.Add(item.Title + "_" + diffCnt, item.RoleUri);
                                strRoleMap = strRoleMap + item.Title + "-" + item.RoleUri + "\n";
                                distColl.Add(item.Title + "_" + diffCnt);
                                diffCnt = diffCnt + 1;
                            }
                        }
                    }

                    // Role URIs in extended-link order. The same URI appears more than once when
                    // several extended links share it. This list decides the order in which sheets
                    // are created.
                    List<string> listUri = new List<string>();
                    for (int i = 0; i < distColl.Count; i++)
                    {
                        listUri.Add(lstDicTmp[distColl[i]]);
                    }

                    // The progress form may be absent, so every use below checks it for null
                    // first.
                    ProgressForm _frm = ProgressForm.ActiveInstance();

                    int sheetCount = 1;
                    List<string> lstFinalSheets = new List<string>();
                    // Fresh list for the data points of rule-set tables. The second pass appends
                    // to it, and the +LineItems step consumes it and sets it back to null.
                    LayoutData._CustomRangeStaticList = new List<CustomRange>();
                    // Each outer iteration handles only the tables whose RoleUri equals
                    // listUri[z], so tables, and with them new sheets, come out grouped in
                    // extended-link order. A table whose role URI is not in listUri gets no sheet
                    // name in this pass.
                    for (int z = 0; z < listUri.Count; z++)
                    {
                        foreach (TableLinkbase lnkBase in TaxonomyManaging._DTS.TableLinkbases)
                        {
                            if (lnkBase.lstTables != null && lnkBase.lstTables.Count > 0)
                            {
                                foreach (Tables tbl in lnkBase.lstTables)
                                {
                                    string strYRulPar = string.Empty;
                                    // The table's y-axis breakdown arc; its target label is the
                                    // root of the y breakdown tree that may be trimmed below.
                                    TableArc ary = tbl.TableBreakdownArc.Find(p => p.axis.ToLower() == "y");
                                    if (ary != null)
                                    {
                                        strYRulPar = ary.to;
                                    }

                                    // Trimming runs only on the first role pass, so each table is
                                    // examined once, and only for tables that have a y axis.
                                    if (!string.IsNullOrEmpty(strYRulPar) && z == 0)
                                    {
                                        string ys = string.Empty;
                                        List<TableArc> barcs = tbl.BreakdownTreeArc.FindAll(p => p.from == strYRulPar);
                                        // With more than one arc leaving the y breakdown, the last
                                        // arc whose target contains ruleNode is chosen; with a
                                        // single arc nothing is removed.
                                        if (barcs.Count > 1)
                                        {
                                            foreach (var baItem in barcs)
                                            {
                                                if (baItem.to.Contains("ruleNode"))
                                                {
                                                    ys = baItem.to;
                                                }
                                            }
                                        }

                                        if (!string.IsNullOrEmpty(ys))
                                        {
                                            for (int j = 0; j < tbl.BreakdownTreeArc.Count; j++)
                                            {
                                                if (tbl.BreakdownTreeArc[j].to == ys)
                                                {
                                                    // This edit runs for every table on the first role
                                                    // pass only, before the role filter below, so a table
                                                    // is trimmed once.
                                                    tbl.BreakdownTreeArc.RemoveAt(j);
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // Tables of other roles are handled in their own iteration of
                                    // the outer loop.
                                    if (tbl.RoleUri != listUri[z])
                                    {
                                        continue;
                                    }

                                    string tblHdrLbl = string.Empty;
                                    // The default sheet name comes from the role URI of the
                                    // linkbase's first table, not of this table, so all tables of
                                    // a linkbase share it unless a table set or a TableXml entry
                                    // says otherwise. GetSheetNameFormRoleURI_SSM shows how the
                                    // role is cut.
                                    string sheetName = GetSheetNameFormRoleURI_SSM(lnkBase.lstTables[0].RoleUri);

                                    // If the table is listed in a table set, that set's label
                                    // becomes the sheet name and the listed header becomes the
                                    // table header; the first matching set wins.
                                    if (lnkBase.lstTableSet != null && lnkBase.lstTableSet.Count > 0)
                                    {
                                        foreach (TableSet tblSt in lnkBase.lstTableSet)
                                        {
                                            TableLayout _tmpTL = tblSt.ListOfTablesInSheet.Find(p => p.TableLabel == tbl.label);
                                            if (_tmpTL != null)
                                            {
                                                tblHdrLbl = _tmpTL.TableHeader;
                                                sheetName = tblSt.TableSetLabel;
                                                break;
                                            }
                                        }
                                    }

                                    // A TableXml entry for the table's role overrides both earlier
                                    // choices of sheet name.
                                    TableXmlSheet _txmlSheet = lstSheets.Find(p => p.LinkName == tbl.RoleUri);
                                    if (_txmlSheet != null)
                                    {
                                        sheetName = _txmlSheet.SheetName;
                                    }
                                    string prevSheet = string.Empty;
                                    // A worksheet is created only the first time a sheet name
                                    // appears; later tables that map to the same name are only
                                    // tagged with it.
                                    if (!lstFinalSheets.Contains(sheetName))
                                    {
                                        SheetDetails newDetails = new SheetDetails();
                                        newDetails.SheetName = sheetName;
                                        // New sheets start active, not mandatory and with minimum
                                        // tag status None. When a TableXml entry exists, its sheet
                                        // name, link name and customization replace the defaults.
                                        newDetails.MandatoryOption = "NotMandatory";
                                        newDetails.IsActive = true;
                                        newDetails.ExtendedLink = tbl.RoleUri;
                                        if (_txmlSheet != null)
                                        {
                                            newDetails.SheetName = _txmlSheet.SheetName;
                                            newDetails.ExtendedLink = _txmlSheet.LinkName;
                                        }
                                        // Each created sheet gets a new GUID as its identifier.
                                        newDetails.SheetID = Guid.NewGuid().ToString();
                                        newDetails.shtCustomization = sheetCust;
                                        if (_txmlSheet != null)
                                        {
                                            newDetails.shtCustomization = _txmlSheet.Customization;
                                        }

                                        newDetails.MinimumTagStatus = "None";
                                        // Each new sheet is added after the one created just
                                        // before it, keeping sheet order equal to creation order;
                                        // the first sheet passes an empty previous-sheet name.
                                        if (lstFinalSheets.Count != 0)
                                        {
                                            prevSheet = lstFinalSheets[lstFinalSheets.Count - 1];
                                        }
                                        shtBl.AddWorksheet(newDetails, prevSheet);
                                        lstFinalSheets.Add(sheetName);
                                        // ListFixSheets records the generated sheets; the font
                                        // step at the end restyles only sheets in this list.
                                        CommonData.ListFixSheets.Add(sheetName);
                                    }

                                    // TblHeader may still be replaced in the second pass by the
                                    // table's own label from the generic linkbase. SheetName
                                    // decides which worksheet the second pass writes this table
                                    // to.
                                    tbl.TblHeader = tblHdrLbl;
                                    tbl.SheetName = sheetName;
                                    sheetCount = sheetCount + 1;
                                }
                            }
                        }
                    }


                    string _ReportType = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                    // Second pass, per linkbase and per table in list order, writing each table as
                    // one layout on its worksheet.
                    foreach (TableLinkbase lnkBase in TaxonomyManaging._DTS.TableLinkbases)
                    {
                        if (lnkBase.lstTables != null && lnkBase.lstTables.Count > 0)
                        {
                            string currentSheet = string.Empty;
                            int layoutIndex = 0;
                            // startRow is the row handed to WriteLayoutPlaceholders, which begins
                            // the layout four rows lower, so the first layout on a sheet starts at
                            // row 9.
                            int startRow = 5;
                            SheetDetails currentSheetDetails = null;
                            bool isAddToStack = false;

                            foreach (Tables tbl in lnkBase.lstTables)
                            {
                                // A new sheet is detected only by comparing with the previous
                                // table of the same linkbase, so layout numbering and row
                                // positions carry on only across consecutive tables of one sheet.
                                // isAddToStack marks the first table of each such run for the
                                // progress update.
                                if (currentSheet != tbl.SheetName)
                                {
                                    layoutIndex = 0;
                                    startRow = 5;
                                    currentSheet = tbl.SheetName;
                                    // currentSheetDetails supplies the extended link used when
                                    // this sheet's layouts are formatted.
                                    currentSheetDetails = new SheetDetails(tbl.SheetName);
                                    isAddToStack = true;
                                    if (_frm != null)
                                    {
                                        _frm.SetActionName(LngLbl.Get("Creating statement for", CommonData._ToolLanguage) + " " + tbl.SheetName, false);
                                    }
                                }
                                else
                                {
                                    isAddToStack = false;
                                }

                                // The worksheet must exist from the first pass; it is looked up by
                                // the sheet name stored on the table.
                                Microsoft.Office.Interop.Excel.Worksheet oWs = CommonData._WORKBOOK.Sheets[tbl.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                                oWs.DisplayPageBreaks = false;
                                // Collectors for the walks below. X walk: lstOfXaxis gets primary
                                // tags, lstOfXLbls domain strings, fyTaxonomyElement labels and
                                // lstOfXIdentLvl levels. Y walk: lstOfYaxis primary tags,
                                // lstOfYLbls domain strings, lstOfYLblsTmp labels and
                                // lstOfYIdentLvl levels. fxDimension and fyDimension hold
                                // typed-dimension hrefs, and fxTaxonomyElement and
                                // TypedLeftDomYNode their breakdown labels. The RowMaxLvl values
                                // track the most labels on one node, and iMaxXLevel and iMaxYLevel
                                // the deepest indent.
                                List<string> lstOfXaxis = new List<string>();
                                List<string> lstOfXLbls = new List<string>();
                                List<string> lstOfYaxis = new List<string>();
                                List<string> lstOfYLbls = new List<string>();
                                List<string> fyTaxonomyElement = new List<string>();
                                List<string> lstOfYLblsTmp = new List<string>();
                                List<int> lstOfYIdentLvl = new List<int>();
                                List<int> lstOfXIdentLvl = new List<int>();
                                List<string> fyDimension = new List<string>();
                                List<string> TypedLeftDomYNode = new List<string>();
                                List<string> fxDimension = new List<string>();
                                List<string> fxTaxonomyElement = new List<string>();
                                int yAxisRowMaxLvl = 1;
                                int xAxisRowMaxLvl = 1;
                                bool isTgeeSelectX = false;
                                bool isTgeeSelectY = false;
                                int iMaxXLevel = 0;
                                int iMaxYLevel = 0;
                                foreach (TableArc yArc in tbl.TableBreakdownArc)
                                {
                                    // On the x axis only the first breakdown-tree arc leaving the
                                    // breakdown is followed.
                                    if (!string.IsNullOrEmpty(yArc.axis) && yArc.axis.ToLower() == "x")
                                    {
                                        TableArc brkArc = tbl.BreakdownTreeArc.Find(p => p.from == yArc.to);
                                        if (brkArc != null)
                                        {
                                            // An aspect node at the arc's target means a
                                            // typed-dimension axis; otherwise the target is
                                            // treated as the root of a rule node tree.
                                            AspectNode aspNode = tbl.AspectNode.Find(p => p.XLinkLabel == brkArc.to);
                                            if (aspNode != null)
                                            {
                                                if ((aspNode.TypedDimension != null) && !String.IsNullOrEmpty(aspNode.TypedDimension.Dimension))
                                                {
                                                    // The aspect node's dimension is overwritten with
                                                    // the resolved href, so later readers of this aspect
                                                    // node see the href instead of the prefixed name.
                                                    string strTempDim = txm.GetHrefByPrefixName(aspNode.TypedDimension.DimensionNs, aspNode.TypedDimension.Dimension);
                                                    aspNode.TypedDimension.Dimension = strTempDim;
                                                    fxDimension.Add(strTempDim);
                                                    Breakdown bd = tbl.Breakdown.Find(p => p.Label == brkArc.from);
                                                    // Labels of the breakdown itself become the
                                                    // typed-dimension labels; an empty string keeps one
                                                    // entry per typed dimension when the breakdown has
                                                    // no label.
                                                    List<string> lstLblCon = GetRuleNodeLabel(bd.Id, String.Empty);
                                                    if (lstLblCon != null && lstLblCon.Count > 0)
                                                    {
                                                        foreach (string item in lstLblCon)
                                                        {
                                                            fxTaxonomyElement.Add(item);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        fxTaxonomyElement.Add(string.Empty);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The x tree fills the x lists with IsYaxis false.
                                                // The flag passed is isTgeeSelectY, and a tag
                                                // selector found on the x axis sets tbl.IsYRuleSet,
                                                // which WriteLayoutPlaceholderValues treats as the
                                                // case where the top tags drive the rule-set cell
                                                // markers.
                                                GetListsFromRulenode(brkArc.to, tbl, ref lstOfXaxis, ref lstOfXLbls, ref fyTaxonomyElement, ref lstOfXIdentLvl, false, ref xAxisRowMaxLvl, TaxonomyManaging.language, ref isTgeeSelectY, ref iMaxXLevel);
                                                if (isTgeeSelectY)
                                                {
                                                    tbl.IsYRuleSet = true;
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(yArc.axis) && yArc.axis.ToLower() == "y")
                                    {
                                        // On the y axis every breakdown-tree arc leaving the
                                        // breakdown is followed, so one y axis can combine several
                                        // typed dimensions and rule node trees.
                                        List<TableArc> brkArcs = tbl.BreakdownTreeArc.FindAll(p => p.from == yArc.to);
                                        if (brkArcs != null && brkArcs.Count > 0)
                                        {
                                            foreach (TableArc brkArc in brkArcs)
                                            {
                                                if (brkArc != null)
                                                {
                                                    AspectNode aspNode = tbl.AspectNode.Find(p => p.XLinkLabel == brkArc.to);
                                                    if (aspNode != null)
                                                    {
                                                        if ((aspNode.TypedDimension != null) && !String.IsNullOrEmpty(aspNode.TypedDimension.Dimension))
                                                        {
                                                            string strTempDim = txm.GetHrefByPrefixName(aspNode.TypedDimension.DimensionNs, aspNode.TypedDimension.Dimension);
                                                            aspNode.TypedDimension.Dimension = strTempDim;
                                                            fyDimension.Add(strTempDim);
                                                            Breakdown bd = tbl.Breakdown.Find(p => p.Label == brkArc.from);
                                                            List<string> lstLblCon = GetRuleNodeLabel(bd.Id, String.Empty);
                                                            if (lstLblCon != null && lstLblCon.Count > 0)
                                                            {
                                                                foreach (string item in lstLblCon)
                                                                {
                                                                    TypedLeftDomYNode.Add(item);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                TypedLeftDomYNode.Add(string.Empty);
                                                            }

                                                            // Collects the typed dimensions nested beneath this
                                                            // aspect node and appends them to fyDimension after
                                                            // it.
                                                            GetAllTypedDimension(tbl, ref fyDimension, aspNode.XLinkLabel);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The y tree fills the y lists with IsYaxis true; a
                                                        // tag selector there sets tbl.IsXRuleSet, the case
                                                        // where the left tags drive the rule-set cell
                                                        // markers.
                                                        GetListsFromRulenode(brkArc.to, tbl, ref lstOfYaxis, ref lstOfYLbls, ref lstOfYLblsTmp, ref lstOfYIdentLvl, true, ref yAxisRowMaxLvl, TaxonomyManaging.language, ref isTgeeSelectX, ref iMaxYLevel);
                                                        if (isTgeeSelectX)
                                                        {
                                                            tbl.IsXRuleSet = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The table's own label from the generic linkbase, if it has one,
                                // replaces the header taken from a table set; only the first label
                                // found is used.
                                List<string> lstLblTop = GetRuleNodeLabel(tbl.id, String.Empty);
                                if (lstLblTop != null && lstLblTop.Count > 0)
                                {
                                    tbl.TblHeader = lstLblTop[0];
                                }
                                LayoutDetails layout = null;
                                // Layouts on one sheet are numbered from 1, which gives names such
                                // as SheetName_Layout1.
                                layoutIndex = layoutIndex + 1;

                                String sPrimaryPos = String.Empty;
                                List<string> lstTypedTot = new List<string>();
                                List<string> lstTopLeftlbls = new List<string>();
                                // GetLeftValues must run first: it claims the primary position for
                                // the left whenever any y primary tag is set, and GetTopValues
                                // only takes the top when sPrimaryPos is still empty. Both methods
                                // may rewrite the lists passed to them, removing the top-left
                                // entry and the x column-header entries.
                                Dictionary<string, List<string>> leftValues = GetLeftValues(lstOfYaxis, lstOfYLbls, lstOfYLblsTmp, lstOfYIdentLvl, fyDimension, ref sPrimaryPos, yAxisRowMaxLvl, ref lstTypedTot, ref lstTopLeftlbls);
                                Dictionary<string, List<string>> topValues = GetTopValues(lstOfXaxis, lstOfXLbls, ref fyTaxonomyElement, lstOfXIdentLvl, true, ref sPrimaryPos, tbl.TblHeader, xAxisRowMaxLvl, iMaxXLevel, tbl);
                                // When the y axis was turned into a typed-dimension total, the y
                                // tag lists are replaced by empty ones, so no left primary or
                                // domain column is written for them.
                                if (lstTypedTot.Count > 0)
                                {
                                    lstOfYaxis = new List<string>();
                                    lstOfYLbls = new List<string>();
                                }

                                // More than one remaining x label sets LayoutByDate to true; one
                                // label or none sets it to false.
                                if (fyTaxonomyElement.Count > 1)
                                {
                                    sheetCust.LayoutByDate = "true";
                                }
                                else
                                {
                                    sheetCust.LayoutByDate = "false";
                                }

                                // Both are filled by WriteLayoutPlaceholders: allValuesLeft maps a
                                // column letter to that column's values, and allValuesTop maps a
                                // sheet row to that row's values.
                                Dictionary<string, List<string>> allValuesLeft = new Dictionary<string, List<string>>();
                                Dictionary<int, List<string>> allValuesTop = new Dictionary<int, List<string>>();

                                layout = WriteLayoutPlaceholders(oWs, topValues, leftValues, startRow, layoutIndex, sheetCust, true, sPrimaryPos, allValuesLeft, allValuesTop);

                                // Writes the tag, label and typed-dimension cells. For rule-set
                                // tables it also writes id markers joined by a tilde into the
                                // table cells, which the loop below reads back and clears. The
                                // layout is passed by ref because a typed total extends its end
                                // row.
                                WriteLayoutPlaceholderValues(oWs, tbl.RoleUri, ref layout,
                                        lstOfYaxis, lstOfYLbls, lstOfYIdentLvl,
                                        lstOfXaxis, lstOfXLbls, lstOfXIdentLvl,
                                        allValuesLeft, allValuesTop,
                                        tbl.IsXRuleSet,
                                        tbl.IsYRuleSet,
                                        TypedLeftDomYNode,
                                        lstTypedTot,
                                        lstTopLeftlbls,
                                        tbl.DynamicDimension
                                        );

                                // Every table cell is visited, and each visit adds one CustomRange
                                // to the static list, an empty one for blank cells; only entries
                                // with a cell address later reach +LineItems.
                                if (tbl.IsXRuleSet || tbl.IsYRuleSet)
                                {
                                    for (int currentRow = layout.TablePlaceholder.StartRow; currentRow <= layout.TablePlaceholder.EndRow; currentRow++)
                                    {
                                        for (int currentCol = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); currentCol <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); currentCol++)
                                        {
                                            CustomRange hdr = new CustomRange();

                                            string value = Convert.ToString(oWs.Range[currentCol.Chr() + currentRow].Value2);
                                            if (!string.IsNullOrEmpty(value))
                                            {
                                                // The first part of the marker is matched against
                                                // the x rule node id and the second against the
                                                // cell-wise element Id; that element supplies the
                                                // primary and dimension hrefs of the data point.
                                                string ruleNodeId = value.Split('~')[0];
                                                string ruleSetId = value.Split('~')[1];
                                                if (!string.IsNullOrEmpty(ruleNodeId) && !string.IsNullOrEmpty(ruleSetId))
                                                {
                                                    CellWiseElements xRule = tbl.CellWiseElementsList.Find(p => p.Id == ruleSetId && p.XRuleNode.id == ruleNodeId);
                                                    hdr = CreatCustomDataPoint(xRule, currentSheet, currentCol.Chr() + currentRow, layout.LayoutName);
                                                }
                                                // The marker text is removed from the sheet; the
                                                // data point keeps the cell's address instead.
                                                oWs.Range[currentCol.Chr() + currentRow].Value2 = string.Empty;
                                            }
                                            LayoutData._CustomRangeStaticList.Add(hdr);
                                        }
                                    }
                                }

                                // Formatting and date formulas use the extended link of a
                                // SheetDetails built from the sheet name.
                                genFt.FormatLayout(oWs, layout, currentSheetDetails.ExtendedLink);
                                genFt.WriteDateFormulaToLayout(oWs, layout, currentSheetDetails.ExtendedLink);
                                #region Backform Layout ARxobec
                                // Extra handling for the layout CommonData.IsARIndebtednessLayout1
                                // recognises: the actual end column and the column before it are
                                // hidden, and a block from MainSheet is copied beside the table.
                                if (CommonData.IsARIndebtednessLayout1(layout))
                                {
                                    oWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(layout.GetActualEndCol()) - 1) + "1"].EntireColumn.Hidden = true;
                                    oWs.Range[layout.GetActualEndCol() + "1"].EntireColumn.Hidden = true;

                                    // outputCell is the column right after the layout's actual end
                                    // column; it and the next column are widened to 25.
                                    string outputCell = ExtensionMethods.Chr(ExtensionMethods.Asc(layout.GetActualEndCol()) + 1);
                                    int sRow = layout.GetActualStartRow();

                                    oWs.Range[outputCell + "1"].EntireColumn.ColumnWidth = 25;
                                    oWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(outputCell) + 1) + "1"].EntireColumn.ColumnWidth = 25;

                                    // Copies MainSheet C16:D23, eight rows by two columns, into
                                    // the two output columns from the layout's actual start row
                                    // down seven rows; the second copy then pastes MainSheet row
                                    // 23 into the range whose corners lie in rows sRow + 8 and
                                    // sRow + 7.
                                    Range xLocRng = (CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet).Range["C16:D23"];
                                    Range yLocRng = oWs.Range[outputCell + sRow, ExtensionMethods.Chr(ExtensionMethods.Asc(outputCell) + 1) + (sRow + 7)];
                                    xLocRng.Copy(System.Reflection.Missing.Value);
                                    yLocRng.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                                    xLocRng = (CommonData._WORKBOOK.Sheets["MainSheet"] as Worksheet).Range["C23:D23"];
                                    yLocRng = oWs.Range[outputCell + (sRow + 8), ExtensionMethods.Chr(ExtensionMethods.Asc(outputCell) + 1) + (sRow + 7)];
                                    xLocRng.Copy(System.Reflection.Missing.Value);
                                    yLocRng.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                                    // Columns D to H of the actual start row get wrapped text,
                                    // white font and the top header fill.
                                    Range oRng = oWs.Range["D" + layout.GetActualStartRow(), "H" + layout.GetActualStartRow()];
                                    oRng.WrapText = true;
                                    oRng.ShrinkToFit = false;
                                    oRng.Font.Color = GenerateFormat.FontColorWhite;
                                    oRng.Interior.Color = GenerateFormat.TopHeaderColor;
                                    SelectSheetCtrlHelper.addCurrencyHyperLink(layout, oWs);
                                }
                                #endregion

                                #region Backform layout ARSectionB
                                // Layouts recognised by CommonData.IsARSectionBLayout1 only
                                // receive the currency hyperlink.
                                if (CommonData.IsARSectionBLayout1(layout))
                                {
                                    SelectSheetCtrlHelper.addCurrencyHyperLink(layout, oWs);
                                }
                                #endregion

                                // The next table on the same sheet starts four rows below this
                                // layout's end row: a layout whose table ends at row 18 has EndRow
                                // 19, so startRow becomes 23 and the next layout begins at row 27.
                                startRow = layout.EndRow + 4;

                                // Progress advances once per sheet, by 35 percent divided by the
                                // number of created sheets, added to the current value: with 7
                                // sheets each step adds 5.
                                if (_frm != null && isAddToStack == true)
                                {
                                    double per = 35d / lstFinalSheets.Count;
                                    per = per + _frm._bgWorker.GetExactPercentage();
                                    _frm._bgWorker.ReportProgress(per);
                                }
                            }
                        }
                    }


                    #region Set Custom Formul
                    // Lists every collected data point on the +LineItems sheet from row 2. Column
                    // A holds a formula pointing at the cell, and B to E hold the sheet name,
                    // layout name, primary href and dimension string. Entries without a cell
                    // address are skipped without using a row.
                    if (
                        LayoutData._CustomRangeStaticList != null &&
                            LayoutData._CustomRangeStaticList.Count > 0)
                    {
                        int startRow = 2;
                        Worksheet sheet = CommonData._WORKBOOK.Sheets["+LineItems"] as Worksheet;
                        foreach (CustomRange hdr in LayoutData._CustomRangeStaticList)
                        {
                            if (!String.IsNullOrEmpty(hdr.CellAddress))
                            {
                                // The General number format is set before the formula so Excel
                                // evaluates it instead of showing it as text; the sheet name is
                                // quoted so names with spaces work, for example ='Balance
                                // Sheet'!F13.
                                sheet.Range["A" + (startRow).ToString()].NumberFormat = "General";
                                sheet.Range["A" + (startRow).ToString()].Formula = "='" +
                                                    hdr.SheetName +
                                                    "'!" +
                                                    hdr.CellAddress;
                                CommonData.deleteValidationFromRange(sheet.Range["A" + (startRow).ToString()]);
                                sheet.Range["B" + (startRow).ToString()].Value2 = hdr.SheetName;
                                sheet.Range["C" + (startRow).ToString()].Value2 = hdr.LayoutName;
                                sheet.Range["D" + (startRow).ToString()].Value2 = hdr.PrimaryHref;
                                sheet.Range["E" + (startRow).ToString()].Value2 = hdr.DimensionHref;
                                startRow++;
                            }
                        }
                        // Cleared after use; the next run starts from the new list created before
                        // the first pass.
                        LayoutData._CustomRangeStaticList = null;
                    }
                    // Generated sheets get Verdana 10 over their used range. Sheets whose
                    // upper-cased name is in _LOCKEDSHEETNAMES, sheets that IsiFileSheet rejects
                    // and sheets not in ListFixSheets are left as they are.
                    foreach (Microsoft.Office.Interop.Excel.Worksheet sht in CommonData._WORKBOOK.Sheets)
                    {
                        if ((CommonData._LOCKEDSHEETNAMES.Contains(sht.Name.ToUpper()))) { continue; }
                        if (!(SheetEditorBL.IsiFileSheet(sht.Name))) { continue; }
                        if (!(CommonData.ListFixSheets.Contains(sht.Name))) { continue; }
                        sht.UsedRange.Font.Name = "Verdana";
                        sht.UsedRange.Font.Size = "10";
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                // The exception is written to the application log before it is thrown again to the
                // caller.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Takes the custom part of the role URI chosen by RoleUriCustomPart(1), splits it on
        /// underscores and drops the last segment, so Balance_Sheet_01 becomes Balance_Sheet. A
        /// part without an underscore, or an empty part, yields an empty sheet name because its
        /// only segment is dropped.
        /// </summary>
        private string GetSheetNameFormRoleURI_SSM(string roleURI)
        {
            string sheetName = string.Empty;
            string role = roleURI.RoleUriCustomPart(1);
            string[] _roleSplit;
            _roleSplit = role.Split('_');
            _roleSplit = _roleSplit.Take(_roleSplit.Length - 1).ToArray();
            sheetName = string.Join("_", _roleSplit);
            return sheetName;
        }

        /// <summary>
        /// Follows the chain of definition subtree arcs starting at strFromAsp, taking only the
        /// first arc from each node, and appends the href of each typed dimension it meets. The
        /// walk stops at the first node with no outgoing arc, no aspect node at the arc's target,
        /// or an aspect node without a typed dimension. Each visited typed dimension is also
        /// rewritten to its href on the aspect node.
        /// </summary>
        public void GetAllTypedDimension(Tables tbl, ref List<string> TypedLeftDom, string strFromAsp)
        {
            //recursive loop begins here
            DefinationSubTreeArc SubTreeArc = tbl.definationSubTreeArc.Find(p => p.from == strFromAsp);
            if (SubTreeArc != null)
            {
                AspectNode aspNode = tbl.AspectNode.Find(p => p.XLinkLabel == SubTreeArc.to);
                if (aspNode != null)
                {
                    if ((aspNode.TypedDimension != null) && !String.IsNullOrEmpty(aspNode.TypedDimension.Dimension))
                    {
                        string strTempDim = txm.GetHrefByPrefixName(aspNode.TypedDimension.DimensionNs, aspNode.TypedDimension.Dimension);
                        aspNode.TypedDimension.Dimension = strTempDim;
                        TypedLeftDom.Add(strTempDim);
                        GetAllTypedDimension(tbl, ref TypedLeftDom, aspNode.XLinkLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the +LineItems entry for one rule-set cell: sheet, layout and cell address, plus
        /// the primary element href and, when explicit members exist, one dimension string joined
        /// from every dimension and domain href. A null primary element or an empty member list
        /// leaves the matching href unset. The method is static, so it creates its own
        /// TaxonomyManaging instead of using txm.
        /// </summary>
        private static CustomRange CreatCustomDataPoint(CellWiseElements Elements, string SheetName, string CellAdr, string LayoutName)
        {
            TaxonomyLoader.TaxonomyManaging _txm = new TaxonomyLoader.TaxonomyManaging();
            CustomRange dataPointObject = new CustomRange();

            dataPointObject.SheetName = SheetName;
            dataPointObject.LayoutName = LayoutName;
            dataPointObject.CellAddress = CellAdr;

            if (Elements.primElement != null)
            {
                dataPointObject.PrimaryHref = _txm.GetHrefByPrefixName(Elements.primElement.ElementNs, Elements.primElement.Element);
            }

            if (Elements.DomainElement != null && Elements.DomainElement.Count > 0)
            {
                List<DomainElement> dimDoms = new List<DomainElement>();
                foreach (ExplicitMember exd in Elements.DomainElement)
                {
                    DomainElement data = new DomainElement();
                    data.DimHref = _txm.GetHrefByPrefixName(exd.DimensionNs, exd.Dimension);
                    data.DomHref = _txm.GetHrefByPrefixName(exd.DomainNs, exd.Domain);
                    dimDoms.Add(data);
                }

                dataPointObject.DimensionHref = DomainElement.GetDomainString(dimDoms);
            }

            return dataPointObject;
        }

        #region Table Specs
        /// <summary>
        /// Turns the keyed value groups from GetTopValues (allValuesTop1) and GetLeftValues
        /// (allValuesLeft1) into a LayoutDetails. Top placeholders are stacked downward from
        /// layout.StartRow in a fixed order and left placeholders rightward from column D, and the
        /// table region follows both. allValuesLeft and allValuesTop are filled as outputs, keyed
        /// by each placeholder's column letter or row number, for WriteLayoutPlaceholderValues. The
        /// layout is printed to the sheet before it is returned.
        /// </summary>
        public LayoutDetails WriteLayoutPlaceholders(Microsoft.Office.Interop.Excel.Worksheet ws,
                                Dictionary<string, List<string>> allValuesTop1, Dictionary<string, List<string>> allValuesLeft1,
            int startRow, int lytIndex, Customization lytcust, Boolean IsDate, string primaryPos,
            Dictionary<string, List<string>> allValuesLeft, Dictionary<int, List<string>> allValuesTop)
        {
            LayoutDetails layout = new LayoutDetails();

            #region Horizontal placeholder presences
            layout.LayoutID = Guid.NewGuid().ToString();
            // Layout names are the sheet name, then _Layout, then the per-sheet index, for example
            // Notes_Layout2.
            layout.LayoutName = ws.Name + "_Layout" + lytIndex;
            layout.MandatoryOption = "NotMandatory";
            layout.IsActive = true;
            layout.LayoutHycHref = string.Empty;
            layout.LayoutIndex = lytIndex;
            layout.LayoutType = "LytHyc";
            layout.LayoutTypeValue = string.Empty;
            layout.LytCustomization = lytcust;
            layout.LayoutAbsPrHref = string.Empty;
            layout.StartCol = "D";
            // Layouts always start at column D, four rows below the row passed in.
            layout.StartRow = startRow + 4;
            layout.IsRoot = true;

            List<Placeholder> horizontalPlaceholders = new List<Placeholder>();
            List<Placeholder> verticalPlaceholders = new List<Placeholder>();

            // Each top placeholder takes the next free row, layout.StartRow plus the count so far.
            // The order is table header, column-header rows and #CustPlc#, then the primary row
            // when the primary is on top, the domain row, #STDT#, #ENDT# and the ColumnEnd rows.
            if (allValuesTop1 != null && allValuesTop1.Keys.Count > 0 && allValuesTop1.ContainsKey("#TblHeadPlc#"))
            {
                Placeholder tblHdr = new Placeholder();
                tblHdr.PlaceholderId = "#TblHeadPlc#";
                tblHdr.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                tblHdr.EndRow = tblHdr.StartRow;
                horizontalPlaceholders.Add(tblHdr);
                allValuesTop.Add(tblHdr.StartRow, allValuesTop1["#TblHeadPlc#"]);
            }

            if (allValuesTop1 != null && allValuesTop1.Keys.Count > 0)
            {
                foreach (String strKeyTmp in allValuesTop1.Keys)
                {
                    // Every #ColHeader# group from GetTopValues becomes its own #CustPlc# row, in
                    // key order.
                    if (strKeyTmp.StartsWith("#ColHeader#"))
                    {
                        Placeholder headr = new Placeholder();
                        headr.PlaceholderId = "#CustPlc#";
                        headr.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                        headr.EndRow = headr.StartRow;
                        horizontalPlaceholders.Add(headr);
                        allValuesTop.Add(headr.StartRow, allValuesTop1[strKeyTmp]);
                    }
                }
            }

            if (allValuesTop1 != null && allValuesTop1.Keys.Count > 0 && allValuesTop1.ContainsKey("#CustPlc#"))
            {
                Placeholder tblcust = new Placeholder();
                tblcust.PlaceholderId = "#CustPlc#";
                tblcust.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                tblcust.EndRow = tblcust.StartRow;
                horizontalPlaceholders.Add(tblcust);
                allValuesTop.Add(tblcust.StartRow, allValuesTop1["#CustPlc#"]);
            }
            #endregion


            #region Vertical placehold presences
            string yPlace = string.Empty;
            Placeholder primaryPlch = new Placeholder();
            // The primary placeholder goes where GetLeftValues or GetTopValues put it. On the left
            // it is a column at D plus the left count, and the domain then goes on top; on top it
            // is a row, and the domain then goes on the left. With no position a #PRIM# column is
            // still made and filled from the left #CustPlc# values when they exist.
            if (primaryPos == PlaceholderType.Left)
            {
                primaryPlch.PlaceholderId = "#PRIM#";
                primaryPlch.StartCol = (ExtensionMethods.Asc(layout.StartCol) + verticalPlaceholders.Count).Chr();
                primaryPlch.EndCol = primaryPlch.StartCol;
                verticalPlaceholders.Add(primaryPlch);
                if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0 && allValuesLeft1.ContainsKey("#PRIM#"))
                {
                    allValuesLeft.Add(primaryPlch.StartCol, allValuesLeft1["#PRIM#"]);
                }
                yPlace = PlaceholderType.Top;
            }
            else if (primaryPos == PlaceholderType.Top)
            {
                primaryPlch.PlaceholderId = "#PRIM#";
                primaryPlch.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                primaryPlch.EndRow = primaryPlch.StartRow;
                horizontalPlaceholders.Add(primaryPlch);
                // allValuesTop1 holds #PRIM# here because GetTopValues adds that key whenever it
                // sets the top position.
                allValuesTop.Add(primaryPlch.StartRow, allValuesTop1["#PRIM#"]);
                yPlace = PlaceholderType.Left;
            }
            else
            {
                primaryPlch.PlaceholderId = "#PRIM#";
                primaryPlch.StartCol = (ExtensionMethods.Asc(layout.StartCol) + verticalPlaceholders.Count).Chr();
                primaryPlch.EndCol = primaryPlch.StartCol;
                verticalPlaceholders.Add(primaryPlch);
                if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0 && allValuesLeft1.ContainsKey("#CustPlc#"))
                {
                    allValuesLeft.Add(primaryPlch.StartCol, allValuesLeft1["#CustPlc#"]);
                }

                yPlace = PlaceholderType.Top;
            }

            // The domain placeholder is added only when its value list is non-empty; on the left,
            // the #CustPlc# values stand in when there is no #DOM# group.
            if (yPlace == PlaceholderType.Top)
            {
                if (allValuesTop1.ContainsKey("#DOM#"))
                {
                    List<string> Domany = allValuesTop1["#DOM#"];
                    if (Domany != null && Domany.Count > 0)
                    {
                        Placeholder netherlands = new Placeholder();
                        netherlands.PlaceholderId = "#CustPlc#";
                        netherlands.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                        netherlands.EndRow = netherlands.StartRow;
                        horizontalPlaceholders.Add(netherlands);
                        allValuesTop.Add(netherlands.StartRow, Domany);
                    }
                }
            }
            else if (yPlace == PlaceholderType.Left)
            {
                if (allValuesLeft1.ContainsKey("#DOM#"))
                {
                    List<string> strDom = allValuesLeft1["#DOM#"];
                    if (strDom != null && strDom.Count > 0)
                    {
                        Placeholder _dom = new Placeholder();
                        _dom.PlaceholderId = "#CustPlc#";
                        _dom.StartCol = (ExtensionMethods.Asc(layout.StartCol) + verticalPlaceholders.Count).Chr();
                        _dom.EndCol = _dom.StartCol;
                        verticalPlaceholders.Add(_dom);
                        allValuesLeft.Add(_dom.StartCol, strDom);
                    }
                }
                else if (allValuesLeft1.ContainsKey("#CustPlc#"))
                {
                    List<string> strDom = allValuesLeft1["#CustPlc#"];
                    if (strDom != null && strDom.Count > 0)
                    {
                        Placeholder _dom = new Placeholder();
                        _dom.PlaceholderId = "#CustPlc#";
                        _dom.StartCol = (ExtensionMethods.Asc(layout.StartCol) + verticalPlaceholders.Count).Chr();
                        _dom.EndCol = _dom.StartCol;
                        verticalPlaceholders.Add(_dom);
                        allValuesLeft.Add(_dom.StartCol, strDom);
                    }
                }
            }

            #region Conditional if added IsDate

            // IsDate adds a #STDT# row and an #ENDT# row; both are filled from the #STDT# list
            // that GetTopValues creates when asked to add dates, so the caller passes true to both
            // methods.
            if (IsDate)
            {
                Placeholder stdt = new Placeholder();
                stdt.PlaceholderId = "#STDT#";
                stdt.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                stdt.EndRow = stdt.StartRow;
                horizontalPlaceholders.Add(stdt);
                allValuesTop.Add(stdt.StartRow, allValuesTop1["#STDT#"]);

                Placeholder endt = new Placeholder();
                endt.PlaceholderId = "#ENDT#";
                endt.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                endt.EndRow = endt.StartRow;
                horizontalPlaceholders.Add(endt);
                allValuesTop.Add(endt.StartRow, allValuesTop1["#STDT#"]);
            }

            #endregion

            // Each #RowHeader# group from GetLeftValues adds a #CustPlc# column to the right of
            // the columns already placed.
            if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0)
            {
                foreach (String strKeyTmp in allValuesLeft1.Keys)
                {
                    if (strKeyTmp.StartsWith("#RowHeader#"))
                    {
                        Placeholder leftf = new Placeholder();
                        leftf.PlaceholderId = "#CustPlc#";
                        leftf.StartCol = (ExtensionMethods.Asc(layout.StartCol) + verticalPlaceholders.Count).Chr();
                        leftf.EndCol = leftf.StartCol;
                        verticalPlaceholders.Add(leftf);
                        allValuesLeft.Add(leftf.StartCol, allValuesLeft1[strKeyTmp]);
                    }
                }
            }

            // Each ColumnEnd group adds a row below the date rows.
            if (allValuesTop1 != null && allValuesTop1.Keys.Count > 0)
            {
                foreach (String strKeyTmp in allValuesTop1.Keys)
                {
                    if (strKeyTmp.StartsWith("ColumnEnd"))
                    {
                        Placeholder netherlands = new Placeholder();
                        netherlands.PlaceholderId = "#CustPlc#";
                        netherlands.StartRow = layout.StartRow + horizontalPlaceholders.Count;
                        netherlands.EndRow = netherlands.StartRow;
                        horizontalPlaceholders.Add(netherlands);
                        allValuesTop.Add(netherlands.StartRow, allValuesTop1[strKeyTmp]);
                    }
                }
            }

            // One #TYPDIM# column per typed-dimension href, each with a one-value list holding
            // that href.
            if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0 && allValuesLeft1.ContainsKey("#TYPDIM#"))
            {
                for (int i = 0; i < allValuesLeft1["#TYPDIM#"].Count; i++)
                {
                    Placeholder _typ = new Placeholder();
                    _typ.PlaceholderId = "#TYPDIM#";
                    _typ.StartCol = (ExtensionMethods.Asc(layout.StartCol) + verticalPlaceholders.Count).Chr();
                    _typ.EndCol = _typ.StartCol;
                    verticalPlaceholders.Add(_typ);
                    List<string> lst = new List<string>();
                    lst.Add(allValuesLeft1["#TYPDIM#"][i]);
                    allValuesLeft.Add(_typ.StartCol, lst);
                }

            }
            #endregion
            // Table size comes from the first value group on each side: the first left list gives
            // the row count and the first top list the column count. A side with no groups gives a
            // single row or column.
            int cnt1 = 0;
            int cnt2 = 0;

            if (allValuesLeft.Count > 0)
            {
                cnt1 = allValuesLeft[allValuesLeft.Keys.ToList()[0]].Count;
            }
            if (allValuesTop.Count > 0)
            {
                cnt2 = allValuesTop[allValuesTop.Keys.ToList()[0]].Count;
            }

            // The table begins one row below the last top placeholder and one column right of the
            // last left placeholder, leaving a gap row and a gap column. Example: start row 9 with
            // header, #STDT# and #ENDT# rows and one #PRIM# column at D gives table start F13; six
            // left values and three top values end it at H18.
            layout.TablePlaceholder.StartRow = layout.StartRow + horizontalPlaceholders.Count + 1;

            if (cnt1 > 0)
            {
                layout.TablePlaceholder.EndRow = layout.TablePlaceholder.StartRow + cnt1 - 1;
            }
            else
            {
                layout.TablePlaceholder.EndRow = layout.TablePlaceholder.StartRow;
            }

            layout.TablePlaceholder.StartCol = (ExtensionMethods.Asc(layout.StartCol) + verticalPlaceholders.Count + 1).Chr();

            if (cnt2 > 0)
            {
                layout.TablePlaceholder.EndCol = (ExtensionMethods.Asc(layout.TablePlaceholder.StartCol) + cnt2 - 1).Chr();
            }
            else
            {
                layout.TablePlaceholder.EndCol = layout.TablePlaceholder.StartCol;
            }


            // Left placeholders span the table rows; every one with a non-null id, whichever
            // branch it passes through, gets column width 25.
            foreach (Placeholder pchd in verticalPlaceholders)
            {
                pchd.StartRow = layout.TablePlaceholder.StartRow;
                pchd.EndRow = layout.TablePlaceholder.EndRow;
                if (pchd.PlaceholderId != null &&
                    pchd.PlaceholderId != "#PRIM#" &&
                    pchd.PlaceholderId != "#DOM#" &&
                    pchd.PlaceholderId != "#TYPDIM#" &&
                    pchd.PlaceholderId != "#CustPlc#")
                {
                    ws.Range[pchd.StartCol + pchd.StartRow, pchd.StartCol + pchd.EndRow].EntireColumn.ColumnWidth = 25;
                }
                else
                {
                    if (pchd.PlaceholderId != null &&
                        pchd.PlaceholderId != "#PRMUSRLBL#" &&
                        pchd.PlaceholderId != "#DIMUSRLBL#" && pchd.PlaceholderId != "#SERIAL#")
                    {
                        ws.Range[pchd.StartCol + pchd.StartRow, pchd.StartCol + pchd.EndRow].EntireColumn.ColumnWidth = 25;
                    }
                }
            }

            // Top placeholders span the table columns; #PRIM#, #DOM# and #TYPDIM# rows get height
            // 35 and all others 20.
            foreach (Placeholder pchd in horizontalPlaceholders)
            {
                pchd.StartCol = layout.TablePlaceholder.StartCol;
                pchd.EndCol = layout.TablePlaceholder.EndCol;
                if (pchd.PlaceholderId != "#PRIM#" &&
                    pchd.PlaceholderId != "#DOM#" &&
                    pchd.PlaceholderId != "#TYPDIM#")
                {
                    ws.Range[pchd.StartCol + pchd.StartRow, pchd.EndCol + pchd.StartRow].EntireRow.RowHeight = 20;
                }
                else
                {
                    ws.Range[pchd.StartCol + pchd.StartRow, pchd.EndCol + pchd.StartRow].EntireRow.RowHeight = 35;
                }
            }

            // Every table column gets width 25.
            for (int currentCol = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); currentCol <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); currentCol++)
            {
                ws.Range[currentCol.Chr() + layout.TablePlaceholder.StartRow, System.Type.Missing].EntireColumn.ColumnWidth = 25;
            }

            // Left placeholders are stored before top ones in the layout's placeholder list.
            layout.Placeholders.AddRange(verticalPlaceholders);
            layout.Placeholders.AddRange(horizontalPlaceholders);

            // The layout ends one row and one column past the table: a table at F13:H18 gives
            // EndRow 19 and EndCol I.
            layout.EndRow = layout.TablePlaceholder.EndRow + 1;
            layout.EndCol = (ExtensionMethods.Asc(layout.TablePlaceholder.EndCol) + 1).Chr();

            // The finished layout is printed to the worksheet, found by name, through
            // LayoutEditorBL.
            LayoutEditorBL layBL = new LayoutEditorBL();
            layBL.PrintLayoutToTheSheet(layout, ws.Name);

            return layout;
        }

        /// <summary>
        /// Builds extra header rows for a multi-level x axis. Labels and levels come from the x
        /// walk, where only leaves reach maxTopLevel. The lists are first padded so levels cycle 0,
        /// 1, up to maxTopLevel, with blank labels filling gaps; each leaf then closes a group
        /// holding one label per level. toRem receives the index of every non-leaf entry for the
        /// caller to remove, and the result maps each level from 1 to maxTopLevel - 1 to the group
        /// labels at that level. With maxTopLevel 0 nothing changes and an empty map is returned.
        /// </summary>
        private Dictionary<int, List<string>> GetColumnHeader(List<int> idntLvl, List<string> lbList, ref List<int> toRem, int maxTopLevel, Tables Tbls)
        {
            Dictionary<int, List<string>> addCols = new Dictionary<int, List<string>>();
            Dictionary<int, List<string>> withIndex = new Dictionary<int, List<string>>();
            List<string> lstTmp = new List<string>();
            if (maxTopLevel == 0)
            {
                return addCols;
            }
            // Example with maxTopLevel 2: labels A, B, x, y at levels 0, 1, 2, 2 become A, B, x,
            // blank, blank, y at levels 0, 1, 2, 0, 1, 2, because the second leaf gets blank slots
            // for its parent levels.
            int shot = 0;
            for (int i = 0; i < idntLvl.Count; i++)
            {
                if (idntLvl[i] != shot)
                {
                    idntLvl.Insert(i, shot);
                    lbList.Insert(i, string.Empty);
                }
                if (shot == maxTopLevel)
                {
                    shot = 0;
                }
                else
                {
                    shot = shot + 1;
                }
            }

            //Final check
            if (idntLvl[idntLvl.Count - 1] != maxTopLevel)
            {
                // When the lists do not end at a leaf, levels 1 through maxTopLevel are appended
                // with blank labels so the final entry sits at maxTopLevel.
                int lastIndex = idntLvl.Count - 1;
                for (int i = 1; i <= maxTopLevel; i++)
                {
                    idntLvl.Insert(lastIndex + i, i);
                    lbList.Insert(lastIndex + i, string.Empty);
                }
            }

            // The groups from the example are [A, B, x] and [blank, blank, y], and indices 0, 1, 3
            // and 4 go to toRem.
            int currentLevel = 0;
            lstTmp = new List<string>();
            for (int i = 0; i < idntLvl.Count; i++)
            {
                if (idntLvl[i] == maxTopLevel)
                {
                    lstTmp.Add(lbList[i]);
                    withIndex.Add(currentLevel, lstTmp);
                    lstTmp = new List<string>();
                    currentLevel = currentLevel + 1;
                }
                else
                {
                    lstTmp.Add(lbList[i]);
                    toRem.Add(i);
                }
            }

            // Level i of every group forms header row i; level 0 labels and leaf labels are not
            // emitted here. The example yields {1: [B, blank]}, a row with B above x and nothing
            // above y.
            for (int i = 1; i < maxTopLevel; i++)
            {
                lstTmp = new List<string>();
                foreach (int item in withIndex.Keys)
                {
                    lstTmp.Add(withIndex[item][i]);
                }
                addCols.Add(i, lstTmp);
            }
            return addCols;
        }
        #endregion

        /// <summary>
        /// Groups the y-axis lists under placeholder keys: #PRIM# when any primary tag is set,
        /// #DOM# when any domain string is set, #CustPlc# when neither is, #RowHeader#n for extra
        /// label columns and #TYPDIM# for typed dimensions. The label list is edited in place and
        /// shared by several keys. A domain on a typed-dimension axis produces one total entry in
        /// lstTypedTot instead of #DOM#. strPrimPos is set to Left when the primary tags claim the
        /// left side.
        /// </summary>
        public Dictionary<string, List<string>> GetLeftValues(List<String> LeftPrimTags, List<String> LeftDomTags,
            List<String> lbList, List<int> idntLvl, List<string> TypedDom, ref string strPrimPos, int adjColCnt, ref List<string> lstTypedTot, ref List<string> lstTopLeftlbls)
        {
            #region Remove Top-Left Lbl
            // Only the first label marked #TopLeft is removed, together with its entries in the
            // parallel tag and level lists, so the four lists must have matching indices. The
            // label without the marker goes to lstTopLeftlbls for the corner above the row
            // headers.
            for (int i = 0; i < lbList.Count; i++)
            {
                if (lbList[i].Contains("#TopLeft"))
                {
                    string strZ = lbList[i].Replace("#TopLeft", string.Empty);
                    lstTopLeftlbls.Add(strZ);
                    lbList.RemoveAt(i);
                    LeftPrimTags.RemoveAt(i);
                    LeftDomTags.RemoveAt(i);
                    idntLvl.RemoveAt(i);
                    break;
                }
            }
            #endregion

            Dictionary<string, List<string>> allValues1 = new Dictionary<string, List<string>>();
            bool IsPlSet = false;
            Dictionary<int, List<string>> yValues = new Dictionary<int, List<string>>();
            // When a node has several labels, adjColCnt columns are prepared: column 0 is lbList
            // itself and the others start as blank lists of the same length.
            if (adjColCnt > 1)
            {
                for (int st = 0; st < adjColCnt; st++)
                {
                    List<string> tmpOfYaxis = new List<string>();
                    if (st == 0)
                    {
                        tmpOfYaxis = lbList;
                    }
                    else
                    {
                        for (int m = 0; m < lbList.Count; m++)
                        {
                            tmpOfYaxis.Add(string.Empty);
                        }
                    }
                    yValues.Add(st, tmpOfYaxis);
                }
            }

            #region Manage the labels and identation
            for (int c = 0; c < lbList.Count; c++)
            {
                // Leading spaces in a label override the walk's indent level: three leading spaces
                // give level 3, and the label is stored trimmed.
                string chkCell = lbList[c];
                if (!String.IsNullOrEmpty(chkCell))
                {
                    bool IsSpace = false;
                    int spaceCnt = 0;
                    foreach (Char character in chkCell)
                    {
                        if (character == ' ')
                        {
                            IsSpace = true;
                            spaceCnt = spaceCnt + 1;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (IsSpace == true)
                    {
                        chkCell = chkCell.TrimStart();
                        lbList[c] = chkCell;
                        idntLvl[c] = spaceCnt;
                    }

                    // A multi-label value such as @Total@Sum is split across the prepared columns:
                    // Total replaces the entry in lbList, since column 0 is lbList, and Sum goes
                    // into column 1 at the same row.
                    if (chkCell.Contains("@"))
                    {
                        chkCell = chkCell.TrimStart('@');
                        List<string> tmpsplit = chkCell.Split('@').ToList();
                        for (int i = 0; i < tmpsplit.Count; i++)
                        {
                            List<string> tmpInner = yValues[i];
                            tmpInner[c] = tmpsplit[i];
                            yValues[i] = tmpInner;
                        }
                    }
                }
            }
            #endregion

            // Any non-empty primary tag puts the whole label list under #PRIM# and claims the left
            // side.
            if (LeftPrimTags != null && LeftPrimTags.Count > 0)
            {
                foreach (String rtxt in LeftPrimTags)
                {
                    if (!string.IsNullOrEmpty(rtxt))
                    {
                        IsPlSet = true;
                        strPrimPos = PlaceholderType.Left;
                        allValues1.Add("#PRIM#", lbList);
                        break;
                    }
                }
            }

            if (LeftDomTags != null && LeftDomTags.Count > 0)
            {
                foreach (String rDomtxt in LeftDomTags)
                {
                    if (!string.IsNullOrEmpty(rDomtxt))
                    {
                        IsPlSet = true;
                        // With typed dimensions on the axis, the first domain string and the first
                        // label are joined with a dollar sign into the total entry that
                        // WriteLayoutPlaceholderValues turns into a summed total row.
                        if (TypedDom.Count > 0)
                        {
                            string fullvalue = LeftDomTags[0] + "$" + lbList[0];
                            lstTypedTot.Add(fullvalue);
                        }
                        else
                        {
                            allValues1.Add("#DOM#", lbList);
                        }
                        break;
                    }
                }
            }

            // With no tags, the labels still become a #CustPlc# column, except that a single empty
            // label yields no group.
            if (!IsPlSet && lbList.Count > 0)
            {
                if (lbList.Count == 1)
                {
                    if (!String.IsNullOrEmpty(lbList[0]))
                    {
                        allValues1.Add("#CustPlc#", lbList);
                    }
                }
                else
                {
                    allValues1.Add("#CustPlc#", lbList);
                }
            }

            // Columns 1 and up of the multi-label split become #RowHeader#1, #RowHeader#2 and so
            // on; column 0 is already the main label list.
            if (adjColCnt > 1)
            {
                for (int st = 0; st < adjColCnt; st++)
                {
                    if (st != 0)
                    {
                        allValues1.Add("#RowHeader#" + st.ToString(), yValues[st]);
                    }
                }
            }

            if (TypedDom != null && TypedDom.Count > 0)
            {
                allValues1.Add("#TYPDIM#", TypedDom);
            }
            return allValues1;
        }


        /// <summary>
        /// Groups the x-axis lists under placeholder keys for the top rows. It first folds higher
        /// tree levels into #ColHeader#n rows through GetColumnHeader and removes them from lbList
        /// and idntLvl, so the remaining labels line up with the leaf columns. It then adds the
        /// table header and date rows, splits multi-label values into ColumnEnd rows and files the
        /// labels under #PRIM#, #DOM# or #CustPlc#. Errors are logged and thrown again.
        /// </summary>
        public Dictionary<string, List<string>> GetTopValues(List<string> TopPrimTags, List<string> TopDomTags,
            ref List<string> lbList, List<int> idntLvl, Boolean IsAddDate, ref string strPrimPos, string header, int adjRowCnt, int maxTopLevel, Tables tbls)
        {
            try
            {
                #region Manage the labels and identation
                Dictionary<string, List<string>> allValues = new Dictionary<string, List<string>>();

                List<int> lstTmp = new List<int>();
                Dictionary<int, List<string>> mainList = new Dictionary<int, List<string>>();
                mainList = this.GetColumnHeader(idntLvl, lbList, ref lstTmp, maxTopLevel, tbls);
                if (lstTmp != null && lstTmp.Count > 0)
                {
                    // Indices are removed from the highest down, so each removal leaves the
                    // positions still to be removed unchanged.
                    lstTmp.Reverse();
                    for (int i = 0; i < lstTmp.Count; i++)
                    {
                        lbList.RemoveAt(lstTmp[i]);
                        idntLvl.RemoveAt(lstTmp[i]);
                    }
                    // Only non-empty header rows are kept; keys follow the level numbers, so level
                    // 1 becomes #ColHeader#1.
                    if (mainList.Keys.Count > 0)
                    {
                        foreach (Int32 pKey in mainList.Keys)
                        {
                            if (mainList[pKey] != null && mainList[pKey].Count > 0)
                            {
                                allValues.Add("#ColHeader#" + pKey.ToString(), mainList[pKey]);
                            }
                        }
                    }
                }
                #endregion

                if (IsAddDate)
                {

                    #region Manage the dates
                    // One date entry per column and at least one, so the date rows always have an
                    // entry. The header text fills only the first cell of #TblHeadPlc#; without a
                    // header no header row is added.
                    int count = lbList.Count;
                    if (count == 0)
                    {
                        count = 1;
                    }
                    List<string> strStart = new List<string>();
                    List<string> strAddHeaders = new List<string>();
                    List<string> strEnd = new List<string>();

                    for (int c = 0; c < count; c++)
                    {
                        if (!string.IsNullOrEmpty(header))
                        {
                            if (c == 0)
                            {
                                strAddHeaders.Add(header);
                            }
                            else
                            {
                                strAddHeaders.Add(String.Empty);
                            }
                        }
                        strStart.Add("Current Year");
                        strEnd.Add("Current Year");
                    }
                    if (strAddHeaders.Count > 0)
                    {
                        allValues.Add("#TblHeadPlc#", strAddHeaders);
                    }
                    // Start and end rows both begin with Current Year in every column.
                    allValues.Add("#STDT#", strStart);
                    allValues.Add("#ENDT#", strEnd);
                    #endregion
                }

                Dictionary<int, List<string>> yValues = new Dictionary<int, List<string>>();
                // As on the left, row 0 is lbList itself and extra label rows begin blank; a value
                // like @Total@Sum puts Total in the main row and Sum in ColumnEnd1.
                if (adjRowCnt > 1)
                {
                    for (int rw = 0; rw < adjRowCnt; rw++)
                    {
                        List<string> tmpOfYaxis = new List<string>();
                        if (rw == 0)
                        {
                            tmpOfYaxis = lbList;
                        }
                        else
                        {
                            for (int m = 0; m < lbList.Count; m++)
                            {
                                tmpOfYaxis.Add(string.Empty);
                            }
                        }
                        yValues.Add(rw, tmpOfYaxis);
                    }
                }

                for (int c = 0; c < lbList.Count; c++)
                {
                    string chkCell = lbList[c];
                    if (!string.IsNullOrEmpty(chkCell))
                    {
                        if (chkCell.Contains("@"))
                        {
                            chkCell = chkCell.TrimStart('@');
                            List<string> tmpsplit = chkCell.Split('@').ToList();
                            for (int i = 0; i < tmpsplit.Count; i++)
                            {
                                List<string> tmpInner = yValues[i];
                                tmpInner[c] = tmpsplit[i];
                                yValues[i] = tmpInner;
                            }
                        }
                    }
                }

                bool IsPlSet = false;
                if (TopPrimTags != null && TopPrimTags.Count > 0)
                {
                    foreach (String rtxt in TopPrimTags)
                    {
                        // The top takes the primary position only when GetLeftValues has not
                        // already claimed it.
                        if (!string.IsNullOrEmpty(rtxt) && string.IsNullOrEmpty(strPrimPos))
                        {
                            IsPlSet = true;
                            strPrimPos = PlaceholderType.Top;
                            allValues.Add("#PRIM#", lbList);
                            break;
                        }
                    }
                }

                if (TopDomTags != null && TopDomTags.Count > 0)
                {
                    foreach (String rDomtxt in TopDomTags)
                    {
                        if (!string.IsNullOrEmpty(rDomtxt))
                        {
                            IsPlSet = true;
                            allValues.Add("#DOM#", lbList);
                            break;
                        }
                    }
                }

                if (adjRowCnt > 1)
                {
                    for (int st = 0; st < adjRowCnt; st++)
                    {
                        if (st != 0)
                        {
                            allValues.Add("ColumnEnd" + st.ToString(), yValues[st]);
                        }
                    }
                }

                // Labels without primary or domain tags still form a #CustPlc# row when there is
                // at least one.
                if (!IsPlSet && lbList.Count > 0)
                {
                    allValues.Add("#CustPlc#", lbList);
                }
                return allValues;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Counts the non-abstract rule nodes in the subtree of rl, rl included, by following
        /// definition subtree arcs; arcs that lead to no rule node are ignored. The count is added
        /// to leafCnt, which the caller starts at 0.
        /// </summary>
        private static void GetLeafNodeCountForRuleNode(Tables Tbls, Rulenode rl, ref int leafCnt)
        {
            if (!rl.Abstract)
            {
                leafCnt = leafCnt + 1;
            }

            List<DefinationSubTreeArc> arcs = Tbls.definationSubTreeArc.FindAll(p => p.from == rl.XLinkLabel);
            if (arcs != null && arcs.Count > 0)
            {
                foreach (DefinationSubTreeArc arc in arcs)
                {
                    Rulenode ruleNode = Tbls.rulenode.Find(p => p.XLinkLabel == arc.to);
                    if (ruleNode != null)
                    {
                        GetLeafNodeCountForRuleNode(Tbls, ruleNode, ref leafCnt);
                    }
                }
            }
        }

        #region Recursive Code Common for X and Y
        /// <summary>
        /// Entry point of the recursive rule node walk, starting at indent 0. For every added node
        /// the four lists grow in step: primary tag, domain string, label and indent level.
        /// IsAdjColCnt is raised to the largest label count on one node, maxLevel to the deepest
        /// indent of an added node, and IsTagSelector is set when any added node has a tag
        /// selector.
        /// </summary>
        public void GetListsFromRulenode(String absNode, Tables tbl, ref List<string> tgPrimList,
            ref List<string> tgDomList, ref List<string> lbList, ref List<int> idntLvl, Boolean IsYaxis, ref int IsAdjColCnt, string strLang, ref bool IsTagSelector, ref int maxLevel)
        {
            GetListsFromRulenodeRec(absNode, tbl, ref tgPrimList, ref tgDomList, ref lbList, ref idntLvl, 0, IsYaxis, ref IsAdjColCnt, strLang, ref IsTagSelector, ref maxLevel);
        }

        private void GetListsFromRulenodeRec(String paraNode, Tables tbl, ref List<string> tgPrimList,
            ref List<string> tgDomList, ref List<string> lbList, ref List<int> idntLvl, int indent, Boolean IsYaxis, ref int IsAdjColCnt, string strLang, ref bool IsTagSelector, ref int maxLevel)
        {
            // A label that matches no rule node ends this branch of the walk without adding
            // anything.
            Rulenode m_RuleNode = tbl.rulenode.Find(p => p.XLinkLabel == paraNode);

            if (m_RuleNode == null)
            {
                return;
            }

            string lbValue = string.Empty;

            List<string> labels = GetRuleNodeLabel(m_RuleNode.id, String.Empty);

            if (labels != null && labels.Count > 0)
            {
                // Several labels are joined, each behind an @, so labels Total and Sum give
                // @Total@Sum, which GetLeftValues and GetTopValues split again; a single label is
                // used as it is.
                if (labels.Count > 1)
                {
                    if (IsAdjColCnt < labels.Count)
                    {
                        IsAdjColCnt = labels.Count;
                    }

                    foreach (string lb in labels)
                    {
                        lbValue = lbValue + "@" + lb;
                    }
                }
                else
                {
                    lbValue = labels[0];
                }
            }
            Boolean IsAddedNode = false;
            // Non-abstract nodes are always added; abstract nodes are handled by axis below.
            if (!m_RuleNode.Abstract)
            {
                IsAddedNode = true;
            }
            else
            {
                // Abstract y nodes with a label are kept and marked "#TopLeft"; GetLeftValues
                // later moves such a label to the corner above the row headers.
                if (m_RuleNode.Abstract && IsYaxis)
                {
                    if (!String.IsNullOrEmpty(lbValue))
                    {
                        lbValue = lbValue + "#TopLeft";
                        IsAddedNode = true;
                    }
                }
                else if (m_RuleNode.Abstract && !IsYaxis)
                {
                    // An abstract x node contributes only its label and level, not tags, and its
                    // descendants sit one level deeper; these are the parent entries
                    // GetColumnHeader later folds into header rows. Its leaf count and label are
                    // also stored on the node.
                    lbList.Add(lbValue);
                    idntLvl.Add(indent);
                    indent = indent + 1;

                    int iLeafCount = 0;
                    GetLeafNodeCountForRuleNode(tbl, m_RuleNode, ref iLeafCount);

                    m_RuleNode.nodeLabel = lbValue;
                    m_RuleNode.LeafCount = iLeafCount;
                }
            }

            if (IsAddedNode)
            {
                if (maxLevel < indent)
                {
                    maxLevel = indent;
                }

                // The primary tag is chosen in order: the tag selector, then the node id when the
                // node has a rule set, then the primary element's resolved href, else null so the
                // lists stay aligned.
                if (!string.IsNullOrEmpty(m_RuleNode.TagSelector))
                {
                    IsTagSelector = true;
                    tgPrimList.Add(m_RuleNode.TagSelector);
                }
                else
                {
                    if (m_RuleNode.RuleSet != null && m_RuleNode.RuleSet.Count > 0)
                    {
                        tgPrimList.Add(m_RuleNode.id);
                    }
                    else
                    {
                        if (m_RuleNode.PrimaryElement != null)
                        {
                            m_RuleNode.PrimaryElement.ElementHref = txm.GetHrefByPrefixName(m_RuleNode.PrimaryElement.ElementNs, m_RuleNode.PrimaryElement.Element);
                            tgPrimList.Add(m_RuleNode.PrimaryElement.ElementHref);
                        }
                        else
                        {
                            tgPrimList.Add(null);
                        }
                    }
                }

                // All explicit members of the node are joined into one domain string through
                // DomainElement.GetDomainString; a node without members adds null.
                if (m_RuleNode.DomainElement != null && m_RuleNode.DomainElement.Count > 0)
                {
                    List<DomainElement> dimDoms = new List<DomainElement>();
                    foreach (ExplicitMember exd in m_RuleNode.DomainElement)
                    {
                        DomainElement data = new DomainElement();
                        data.HycHref = string.Empty;
                        data.DimHref = txm.GetHrefByPrefixName(exd.DimensionNs, exd.Dimension);
                        data.DomHref = txm.GetHrefByPrefixName(exd.DomainNs, exd.Domain);
                        dimDoms.Add(data);
                    }
                    tgDomList.Add(DomainElement.GetDomainString(dimDoms));
                }
                else
                {
                    tgDomList.Add(null);
                }
                lbList.Add(lbValue);
                idntLvl.Add(indent);
            }

            // Children are visited in the order their arcs appear in the definition subtree.
            List<DefinationSubTreeArc> subTreeArcs = tbl.definationSubTreeArc.FindAll(p => p.from == paraNode);

            if (subTreeArcs != null && subTreeArcs.Count > 0)
            {
                // Y-axis children are indented one level more per depth. X children keep the
                // parent's indent; abstract x nodes have already added one level for them.
                if (IsYaxis)
                {
                    indent = indent + 1;
                }
                foreach (DefinationSubTreeArc spArc in subTreeArcs)
                {

                    GetListsFromRulenodeRec(spArc.to, tbl, ref tgPrimList, ref tgDomList, ref lbList, ref idntLvl, indent, IsYaxis, ref IsAdjColCnt, strLang, ref IsTagSelector, ref maxLevel);
                }
            }
        }
        #endregion

        #region Write Table Specs
        /// <summary>
        /// Writes the values behind a printed layout into the worksheet. For rule-set tables it
        /// first writes id markers into the table cells and then blanks the tag lists. It then
        /// writes primary and domain tags, the grouped values of allValuesLeft and allValuesTop
        /// with styling per placeholder type, the typed-dimension columns, an optional summed total
        /// row and the top-left labels. Tag lists are indexed by offset from the table start, so
        /// they need one entry per table row (left) or column (top).
        /// </summary>
        public void WriteLayoutPlaceholderValues(Microsoft.Office.Interop.Excel.Worksheet ws, String roleUri,
            ref LayoutDetails lytDetails, List<String> LeftPrimTags, List<String> LeftDomTags, List<int> idntLvlLeft,
            List<String> TopPrimTags, List<String> TopDomTags, List<int> idntLvlTop,
            Dictionary<string, List<string>> allValuesLeft, Dictionary<int, List<string>> allValuesTop, Boolean IsXRuleSet,
            Boolean IsYRuleSet, List<string> TypedLeftDomNode, List<string> lstTypedTot, List<string> lstTopLeftlbls,
            List<ExplicitMember> lstDynamicDomain)
        {
            string col = string.Empty;
            int row = 0;
            // IsXRuleSet: for each row with a left tag, every table cell gets top tag, tilde, left
            // tag. IsYRuleSet: for each column with a top tag, every table cell gets left tag,
            // tilde, top tag. GenerateTableLinkbaseSheets splits these on the tilde into rule node
            // id and rule set id.
            if (IsXRuleSet)
            {
                for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                {
                    String tagText = LeftPrimTags[r - lytDetails.TablePlaceholder.StartRow];
                    if (!string.IsNullOrEmpty(tagText))
                    {
                        for (int c = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); c <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); c++)
                        {
                            String tagText1 = TopPrimTags[c - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                            ws.Range[(c.Chr()) + r].Value2 = tagText1 + "~" + tagText;
                        }
                    }
                }

                // After the markers are written, both tag lists are set to null entry by entry, so
                // the primary row and column written next stay empty.
                for (int c = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); c <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); c++)
                {
                    TopPrimTags[c - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)] = null;
                }

                for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                {
                    LeftPrimTags[r - lytDetails.TablePlaceholder.StartRow] = null;
                }
            }
            else if (IsYRuleSet)
            {
                for (int c = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); c <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); c++)
                {
                    String tagText1 = TopPrimTags[c - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                    if (!string.IsNullOrEmpty(tagText1))
                    {
                        for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                        {
                            String tagText = LeftPrimTags[r - lytDetails.TablePlaceholder.StartRow];

                            ws.Range[(c.Chr()) + r].Value2 = tagText + "~" + tagText1;

                        }
                    }
                }

                for (int c = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); c <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); c++)
                {
                    TopPrimTags[c - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)] = null;
                }

                for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                {
                    LeftPrimTags[r - lytDetails.TablePlaceholder.StartRow] = null;
                }
            }

            // Primary tags go into the left primary column and the top primary row that the layout
            // reports, one per table row or column.
            if (LeftPrimTags.Count > 0)
            {
                col = lytDetails.GetLeftPrimaryCol();
                string lefhPlaceHolderColForHideAndBackColor = lytDetails.GetPrecedencePlaceholder("#PRIM#").StartCol;
                for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                {
                    // How to place values in excel
                    ws.Range[col + r].Value2 = LeftPrimTags[r - lytDetails.TablePlaceholder.StartRow];
                }
            }

            if (TopPrimTags.Count > 0)
            {
                row = lytDetails.GetTopPrimaryRow();
                int topPlaceHolderRowForHideAndBackColor = lytDetails.GetPrecedencePlaceholder("#PRIM#").StartRow;
                for (int c = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); c <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); c++)
                {
                    // How to place values in excel
                    ws.Range[c.Chr() + row].Value2 = TopPrimTags[c - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                }
            }

            // The cell just above the left domain column is cleared before the domain strings are
            // written.
            if (LeftDomTags.Count > 0)
            {
                col = lytDetails.GetLeftDomainCol();
                //Remove Dim Values when no Typed Member Exits corresponding to that
                ws.Range[col + (lytDetails.TablePlaceholder.StartRow - 1)].Value2 = string.Empty;
                for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                {
                    // How to place values in excel
                    ws.Range[col + r].Value2 = LeftDomTags[r - lytDetails.TablePlaceholder.StartRow];
                }
            }

            if (TopDomTags.Count > 0)
            {
                row = lytDetails.GetTopDomainRow();
                for (int c = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); c <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); c++)
                {
                    // How to place values in excel
                    ws.Range[c.Chr() + row].Value2 = TopDomTags[c - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                }
            }

            // myK counts the #TYPDIM# columns handled so far and picks the matching label from
            // TypedLeftDomNode.
            int myK = 0;
            // Each left group is written down its column over the table rows; the left placeholder
            // at that column then decides the extra formatting.
            foreach (String key in allValuesLeft.Keys)
            {
                List<string> lstVals = allValuesLeft[key];
                if (lstVals.Count > 0)
                {
                    for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                    {
                        ws.Range[key + r].Value2 = lstVals[r - lytDetails.TablePlaceholder.StartRow];
                    }
                }


                Placeholder currentPlcHldr = null;
                foreach (Placeholder trPlcHldr in lytDetails.Placeholders)
                {
                    if (lytDetails.IsPlaceholderVertical(trPlcHldr) && trPlcHldr.StartCol == key)
                    {
                        currentPlcHldr = trPlcHldr;
                        break;
                    }
                }

                if (currentPlcHldr != null)
                {
                    // #PRIM# cells take the walk's indent level, and rows at level 0 are bold.
                    if (currentPlcHldr.PlaceholderId == "#PRIM#")
                    {
                        for (int r = currentPlcHldr.StartRow; r <= currentPlcHldr.EndRow; r++)
                        {
                            int leveL = idntLvlLeft[r - currentPlcHldr.StartRow];
                            ws.Range[currentPlcHldr.StartCol + r].IndentLevel = leveL;
                            if (leveL == 0)
                            {
                                ws.Range[currentPlcHldr.StartCol + r].Font.Bold = true;
                            }
                        }
                    }
                    else if (currentPlcHldr.PlaceholderId == "#DOM#")
                    {
                        // #DOM# columns only format the cell just above the table, wrapping it and
                        // aligning it to the top.
                        ws.Range[currentPlcHldr.StartCol + (currentPlcHldr.StartRow - 1)].WrapText = true;
                        Microsoft.Office.Interop.Excel.Range tempRange = ws.Range[currentPlcHldr.StartCol + (currentPlcHldr.StartRow - 1)];
                        tempRange.VerticalAlignment = XlVAlign.xlVAlignTop;
                    }
                    else if (currentPlcHldr.PlaceholderId == "#CustPlc#")
                    {
                        // #CustPlc# cells are indented only above level 1, and the column's table
                        // cells are locked.
                        for (int r = currentPlcHldr.StartRow; r <= currentPlcHldr.EndRow; r++)
                        {
                            int leveL = idntLvlLeft[r - currentPlcHldr.StartRow];
                            if (leveL > 1)
                            {
                                ws.Range[currentPlcHldr.StartCol + r].IndentLevel = leveL;
                            }
                        }

                        ws.Range[currentPlcHldr.StartCol + lytDetails.TablePlaceholder.StartRow + ":"
                             + currentPlcHldr.EndCol + lytDetails.TablePlaceholder.EndRow].Locked = true;
                    }
                    else if (currentPlcHldr.PlaceholderId == "#TYPDIM#")
                    {
                        // A #TYPDIM# column: its first cell is cleared, the left domain column is
                        // set to 0 on every table row, and the dimension href is written at the
                        // top domain row. The row below that is marked #DOM# when the dimension
                        // has a typed domain reference and #DYNDOM# otherwise.
                        ws.Range[currentPlcHldr.StartCol + currentPlcHldr.StartRow].Value2 = null;

                        string leftDomSt = lytDetails.GetLeftDomainCol();
                        for (int r = lytDetails.TablePlaceholder.StartRow; r <= lytDetails.TablePlaceholder.EndRow; r++)
                        {
                            // How to place values in excel
                            ws.Range[leftDomSt + r].Value2 = "0";
                        }
                        string tdim = allValuesLeft[key][0];
                        XsdElement xele = txm.GetElementDetailByHref(tdim);
                        string dim = string.Empty;
                        String TyDomBindingsString = string.Empty;
                        SimpleRestriction TyDomBindings = txm.GetTypedDimensionDataName(tdim, ref TyDomBindingsString);
                        //Dimension Domain
                        SimpleRestriction dimDomEx = txm.GetTypedDimensionDataType(tdim, ref dim);
                        // Typed dimensions of the XML Schema date or dateTime types get a locked,
                        // text-formatted, left-aligned first cell with the DateCellBgColor fill;
                        // other types get a light green first cell.
                        if (dimDomEx != null)
                        {
                            if (dim == "http://www.w3.org/2001/XMLSchema:dateTime" || dim == "http://www.w3.org/2001/XMLSchema:date")
                            {
                                Range oRng = ws.Range[currentPlcHldr.StartCol + currentPlcHldr.StartRow];
                                oRng.Locked = true;
                                oRng.NumberFormat = "@";
                                oRng.WrapText = true;
                                oRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                oRng.Font.Bold = false;
                                oRng.Interior.Color = GenerateFormat.DateCellBgColor;
                                oRng.Interior.Pattern = XlPattern.xlPatternSolid;
                            }
                            else
                            {
                                ws.Range[currentPlcHldr.StartCol + currentPlcHldr.StartRow].Interior.ColorIndex = ExcelColor2003.LightGreen;
                            }
                        }
                        if (string.IsNullOrEmpty(xele.TypedDomainRef))
                        {

                            // For a dynamic domain, the table's DynamicDimension entry whose
                            // dimension equals the element's Name writes its link role into the
                            // row above the top domain row.
                            if (lstDynamicDomain != null && lstDynamicDomain.Count > 0)
                            {
                                ExplicitMember exMem = lstDynamicDomain.Find(p => p.Dimension == xele.Name);
                                if (exMem != null)
                                {
                                    ws.Range[currentPlcHldr.StartCol + (lytDetails.GetTopDomainRow() - 1)].Value2 = exMem.dimLinkrole;
                                }
                            }

                            ws.Range[currentPlcHldr.StartCol + lytDetails.TablePlaceholder.StartRow].Locked = true;
                            ws.Range[currentPlcHldr.StartCol + lytDetails.TablePlaceholder.StartRow].HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            ws.Range[currentPlcHldr.StartCol + lytDetails.TablePlaceholder.StartRow].Interior.ColorIndex = 24;
                            ws.Range[currentPlcHldr.StartCol + (lytDetails.GetTopDomainRow() + 1)].Value2 = "#DYNDOM#";
                        }
                        else
                        {
                            ws.Range[currentPlcHldr.StartCol + (lytDetails.GetTopDomainRow() + 1)].Value2 = "#DOM#";
                        }
                        ws.Range[currentPlcHldr.StartCol + lytDetails.GetTopDomainRow()].Value2 = allValuesLeft[key][0];

                        int tblr = 0;
                        foreach (var item in lytDetails.TopPlaceholders())
                        {
                            if (item.PlaceholderId == "#STDT#")
                            {
                                tblr = item.StartRow;
                                break;
                            }
                        }
                        // The caption cell sits one row above the #STDT# row; it takes the typed
                        // dimension's breakdown label, or the dimension's standard label when that
                        // label is empty.
                        Microsoft.Office.Interop.Excel.Range ts = ws.Range[currentPlcHldr.StartCol + (tblr - 1)];
                        string lbl1 = string.Empty;
                        if (TypedLeftDomNode != null && TypedLeftDomNode.Count > myK)
                        {
                            lbl1 = TypedLeftDomNode[myK];
                        }

                        if (!string.IsNullOrEmpty(lbl1))
                        {
                            ts.Value2 = lbl1;
                        }
                        else
                        {
                            String labelName = allValuesLeft[key][0];
                            if (!string.IsNullOrEmpty(labelName))
                            {
                                lbl1 = txm.GetLabelValue(labelName, "http://www.xbrl.org/2003/role/label");
                            }
                            ts.Value2 = lbl1;
                        }

                        ts.Font.ColorIndex = 2;
                        ts.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        ts.VerticalAlignment = XlVAlign.xlVAlignCenter;

                        // The column from the layout's start row down to two rows above the table
                        // is styled as one blue header block.
                        Microsoft.Office.Interop.Excel.Range Typed_dim = ws.Range[currentPlcHldr.StartCol + lytDetails.StartRow,
                                                                                  currentPlcHldr.StartCol + (lytDetails.TablePlaceholder.StartRow - 2)];
                        Typed_dim.Interior.Color = GenerateFormat.BlueHeaderColor;
                        Typed_dim.WrapText = true;
                        Typed_dim.Borders.LineStyle = XlLineStyle.xlDot;
                        Typed_dim.Font.Bold = false;

                        myK = myK + 1;
                    }
                }
            }

            // Each top group is written across the table columns into locked cells with the blue
            // header fill and font colour index 2; the table header row is also left-aligned and
            // vertically centred.
            foreach (int key in allValuesTop.Keys)
            {
                List<string> lstVals = allValuesTop[key];
                if (lstVals.Count > 0)
                {
                    for (int c = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); c <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); c++)
                    {
                        ws.Range[c.Chr() + key].Value2 = lstVals[c - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                        ws.Range[c.Chr() + key].Interior.Color = GenerateFormat.BlueHeaderColor;
                        ws.Range[c.Chr() + key].Font.ColorIndex = 2;
                        ws.Range[c.Chr() + key].Locked = true;
                    }
                }

                Placeholder currentPlcHldr = null;
                foreach (Placeholder trPlcHldr in lytDetails.Placeholders)
                {
                    if (lytDetails.IsPlaceholderHorizontal(trPlcHldr) && trPlcHldr.StartRow == key)
                    {
                        currentPlcHldr = trPlcHldr;
                        break;
                    }
                }

                if (currentPlcHldr != null)
                {
                    if (currentPlcHldr.PlaceholderId == "#TblHeadPlc#")
                    {
                        Range testRange = ws.Range[currentPlcHldr.StartCol + currentPlcHldr.StartRow];
                        testRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                        testRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        Range fontColorTestRange = ws.Range[currentPlcHldr.StartCol + currentPlcHldr.StartRow, currentPlcHldr.EndCol + currentPlcHldr.StartRow];
                        fontColorTestRange.Font.ColorIndex = 2;
                        fontColorTestRange.Font.Bold = false;
                        Range bgTestRange = ws.Range[currentPlcHldr.StartCol + currentPlcHldr.StartRow];
                        bgTestRange.Interior.Color = GenerateFormat.BlueHeaderColor;
                    }
                }
            }

            // Each #TYPDIM# column in the left region gets the text 0001 over its span, unless the
            // part after # of its domain reference is listed in CommonData._CURRENCYELEMENT, in
            // which case its values stay. The column is locked and the header cell two rows above
            // it is styled.
            List<Placeholder> currentPlchldr = lytDetails.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);
            foreach (Placeholder typDim in currentPlchldr)
            {
                Range Typedose = ws.Range[typDim.StartCol + typDim.StartRow,
                                   typDim.EndCol + typDim.EndRow];

                #region Write Rule Action
                String StrRuleAction = CommonData.getTypedDimensionDomRef(lytDetails, typDim, ws);
                if (!string.IsNullOrEmpty(StrRuleAction))
                {
                    string currency = StrRuleAction.Split('#')[1];
                    if (CommonData._CURRENCYELEMENT == null || !CommonData._CURRENCYELEMENT.Contains(currency))
                    {
                        Typedose.NumberFormat = "@";
                        Typedose.Value2 = "0001";
                    }
                }
                else
                {
                    Typedose.NumberFormat = "@";
                    Typedose.Value2 = "0001";
                }
                Typedose.Locked = true;

                Microsoft.Office.Interop.Excel.Range yRngFirstColHdr = ws.Range[typDim.StartCol + (typDim.StartRow - 2)];

                //Adjust cell properties header
                yRngFirstColHdr.WrapText = true;
                yRngFirstColHdr.ShrinkToFit = false;
                yRngFirstColHdr.Font.Color = GenerateFormat.TopHeaderFontColor;
                yRngFirstColHdr.Interior.Color = GenerateFormat.TopHeaderColor;

                #endregion
            }
            string totalValue;
            // A typed total is stored as domain string, dollar sign, label; both parts must be
            // present.
            if (lstTypedTot != null && lstTypedTot.Count > 0)
            {
                totalValue = lstTypedTot[0];
                List<string> newTotal = totalValue.Split('$').ToList();
                if (newTotal != null && newTotal.Count > 1)
                {
                    #region Write Typed Dimenion Total
                    // Two rows are inserted under the table: testEndRow right below it, later
                    // locked and hidden, and endRow for the totals, with the label in the layout's
                    // start column and the #TYPEDTOT# marker in column C. For a table at F13:H18,
                    // row 19 is hidden, F20 gets =sum(F13:F19), likewise G and H, and the table
                    // and layout end rows become 20 and 21.
                    int endRow = lytDetails.TablePlaceholder.EndRow + 2;
                    int testEndRow = lytDetails.TablePlaceholder.EndRow + 1;
                    ws.Range[lytDetails.StartCol + testEndRow, lytDetails.StartCol + endRow].EntireRow.Insert(XlInsertShiftDirection.xlShiftDown, true);
                    List<DomainElement> domVal = DomainElement.GetDomainList(newTotal[0]);
                    ws.Range[lytDetails.GetLeftDomainCol() + endRow].Value2 = DomainElement.GetDomainString(domVal);
                    ws.Range[lytDetails.StartCol + endRow].Value2 = newTotal[1];
                    ws.Range["C" + endRow].Value2 = "#TYPEDTOT#";
                    lytDetails.TablePlaceholder.EndRow = endRow;
                    lytDetails.EndRow = lytDetails.TablePlaceholder.EndRow + 1;
                    string firstCell = lytDetails.StartCol + lytDetails.TablePlaceholder.StartRow;
                    string lastCell = lytDetails.TablePlaceholder.EndCol + lytDetails.TablePlaceholder.EndRow;
                    Microsoft.Office.Interop.Excel.Range header = ws.Range[firstCell, lastCell];
                    header.Borders.LineStyle = XlLineStyle.xlDot;
                    header.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    header.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    ws.Range[lytDetails.StartCol + testEndRow, (ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol) - 1).Chr() + endRow].Interior.ColorIndex = 2;
                    ws.Range[lytDetails.StartCol + endRow, (ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol) - 1).Chr() + endRow].Locked = true;
                    ws.Range[(ExtensionMethods.Asc(lytDetails.StartCol) + 1).Chr() + endRow, (ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol) - 1).Chr() + endRow].Interior.ColorIndex = 15;
                    // row is reused here as a column number while one SUM formula is set per table
                    // column.
                    row = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol);
                    while (row <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol))
                    {
                        Microsoft.Office.Interop.Excel.Range tempLayRange = ws.Range[row.Chr() + endRow];
                        bool isformula = false;
                        string validateIndebText = "sum(" + row.Chr() + lytDetails.TablePlaceholder.StartRow + ":" + row.Chr() + testEndRow + ")";
                        CalculationSheetHelper.SetFormulaFormatForRange(false, tempLayRange, "=" + validateIndebText, false, out isformula);
                        row++;
                    }
                    ws.Range[lytDetails.StartCol + testEndRow, lytDetails.TablePlaceholder.EndCol + testEndRow].Locked = true;
                    ws.Range[lytDetails.StartCol + testEndRow, lytDetails.TablePlaceholder.EndCol + testEndRow].EntireRow.Hidden = true;
                    #endregion
                }
            }

            string totalValue1;
            // Top-left labels go in the row above #STDT#, one part per column from the layout's
            // start column, so @Year@Total fills D and E. Nothing is written when the layout has
            // no #STDT# row.
            if (lstTopLeftlbls != null && lstTopLeftlbls.Count > 0)
            {
                int _tbtop = 0;
                foreach (var item in lytDetails.TopPlaceholders())
                {
                    if (item.PlaceholderId == "#STDT#")
                    {
                        _tbtop = item.StartRow - 1;
                        break;
                    }
                }
                if (_tbtop != 0)
                {
                    totalValue1 = lstTopLeftlbls[0];
                    List<string> newTotal1 = totalValue1.TrimStart('@').Split('@').ToList();
                    for (int i = 0; i < newTotal1.Count; i++)
                    {
                        string urange = (ExtensionMethods.Asc(lytDetails.StartCol) + i).Chr() + _tbtop;
                        Microsoft.Office.Interop.Excel.Range ts = ws.Range[urange];
                        ts.Value2 = newTotal1[i];
                        ts.WrapText = true;
                        ts.Borders.LineStyle = XlLineStyle.xlDot;
                        ts.Interior.Color = GenerateFormat.BlueHeaderColor;
                        ts.Font.ColorIndex = 2;
                        ts.VerticalAlignment = XlVAlign.xlVAlignCenter;
                        ts.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        ts.Locked = true;
                        ts.Font.Bold = false;
                    }
                }
            }

            // Every row of a placeholder that TopPlaceholders returns is fitted to its content and
            // kept at least 30 high.
            List<Placeholder> hrzplhr = lytDetails.TopPlaceholders();
            if (hrzplhr != null && hrzplhr.Count > 0)
            {
                foreach (Placeholder ok in hrzplhr)
                {
                    ws.Range[ok.StartCol + ok.StartRow].EntireRow.AutoFit();
                    if (Convert.ToDouble(ws.Range[ok.StartCol + ok.StartRow].RowHeight) < 30)
                    {
                        ws.Range[ok.StartCol + ok.StartRow].EntireRow.RowHeight = 30;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Collects every generic label arc whose source fragment, the part after the first #,
        /// equals the given id and whose language equals TaxonomyManaging.language, in linkbase
        /// order. Arcs without # in the source are skipped. An id with no labels gives an empty
        /// list, never null; callers treat several entries as a multi-label node.
        /// </summary>
        public List<string> GetRuleNodeLabel(string ruleNode, string fileName)
        {
            List<string> toRet = new List<string>();

            foreach (GenericLinkbase gnx in TaxonomyManaging._DTS.GenericLinkbases)
            {
                foreach (GenricLink gnr in gnx.GenericLinks)
                {
                    foreach (GenericArc gna in gnr.GenArcs)
                    {
                        if (gna.FromHref.Contains("#"))
                        {
                            string strTemp = gna.FromHref.Split('#')[1].ToString();
                            if (strTemp == ruleNode && gna.Language == TaxonomyManaging.language)
                            {
                                toRet.Add(gna.LabelValue);
                            }
                        }
                    }
                }
            }

            return toRet;
        }

        /// <summary>
        /// Builds an Excel validation formula that accepts a cell only when it is numeric,
        /// including text that adding 0 turns into a number, and at most 10 characters long; for a
        /// cell addressed X7 it reads =AND(ISNUMBER(X7+0),LEN(X7)&lt;=10).
        /// </summary>
        private string GetValidationForNumberMaxLength(Range oRng)
        {
            string ValidationForNumberMaxLength;
            ValidationForNumberMaxLength = "=AND(ISNUMBER(" + oRng.Column.Chr() + oRng.Row + "+" + 0 + "),LEN(" + oRng.Column.Chr() + oRng.Row + ")<=10)";
            return ValidationForNumberMaxLength;
        }
    }
}
