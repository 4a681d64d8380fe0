/*
 * Builds Excel worksheets from taxonomy presentation links. Each requested sheet gets a worksheet
 * and one table per layout tree node, with placeholder rows and columns for primary items,
 * dimension members, dates and unit-scale. Create retries CallCreateMultiple for up to five
 * passes, deleting and rebuilding only the sheets that threw. For non-tuple layouts, AddLayout
 * chooses a layout description and expands left and top value lists into cross-products through
 * CreateDomainCombinations and the Combine helpers. WriteLayoutPlaceholders then fixes cell
 * positions and WriteLayoutPlaceholderValues fills them. A row counter passed by reference starts
 * each layout four rows below the previous one.
 */
using System.Drawing;
using System;
using System.Configuration;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using TXTextControl;
using iFile.iFileCustom.Classes;
using iFile.iFileCore.Classes;
using Constant = iFile.iFileCustom.Classes.Constant;
using Convert = System.Convert;
using DataTable = System.Data.DataTable;
using TreeNode = System.Windows.Forms.TreeNode;
using Font = Microsoft.Office.Interop.Excel.Font;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.CSharp.RuntimeBinder;
using iFile.iFileCore.Utility;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Helper objects for taxonomy lookup, formatting, minimum tagging and sheet editing are held
    /// as fields, so one instance serves every sheet of a Create call and keeps the shared flags
    /// set there.
    /// </summary>
    class GenerateSheet : IDisposable
    {
        #region PrivateMembers
        /// <summary>
        /// Taxonomy helper used for most lookups: id to href, href to element, label text and
        /// presentation arcs. AddLayout, the default-dimension step and the value builders all read
        /// through it.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();
        GenerateFormat gfm = new GenerateFormat();
        /// <summary>
        /// Answers whether a presentation link has minimum tagging and filters layout trees down to
        /// the minimum element list. It is consulted per sheet in AddWorksheet and
        /// CallCreateMultiple and per layout in AddLayout.
        /// </summary>
        MinimumTaggingBL minTagBL = new MinimumTaggingBL();
        SheetEditorBL shtBl = new SheetEditorBL();
        /// <summary>
        /// Supplies the list of layout tree nodes for a presentation link, one node for each layout
        /// built on the sheet.
        /// </summary>
        TaxVwSelect txvw = new TaxVwSelect();
        GenerateSheetHelper gsHelp = new GenerateSheetHelper();
        /// <summary>
        /// Counts calls to CallCreateMultiple over the instance's life. Create's retry loop uses
        /// its own local variable of the same name, not this field.
        /// </summary>
        int creatCnt = 0;
        /// <summary>
        /// Create sets this to true when an extension presentation is loaded and never sets it back
        /// to false, so it stays true for the rest of the instance's use. While it is true,
        /// non-textblock layouts reorder primary items and hypercube layouts reorder dimension
        /// members to follow the imported presentation.
        /// </summary>
        bool IsExtPres = false;
        /// <summary>
        /// Reads the imported extension presentation. It finds the link for an ELR and returns the
        /// flat member and primary element lists used for reordering.
        /// </summary>
        ImportExtensionPresentation impExtPres = new ImportExtensionPresentation();
        /// <summary>
        /// Copy of Create's FromSwitchView argument. It is forwarded to GetReoderedDomainList
        /// whenever members are reordered from the imported presentation.
        /// </summary>
        bool isFromSwitchView = false;
        #endregion

        #region Public Methods
        /// <summary>
        /// Runs up to five passes over the requested sheets. Each pass hands the current list to
        /// CallCreateMultiple, which appends every sheet whose build threw to exceptionSheets.
        /// Those half-built worksheets are deleted and become the only input of the next pass.
        /// Example: ten sheets, two fail in pass one and both build in pass two, so pass three
        /// never starts and no message appears. Sheets still failing after the fifth pass are
        /// reported together in one message.
        /// </summary>
        public void Create(List<TableXmlSheet> shtXml, Dictionary<string, bool> IsMinimum, bool FromSwitchView)
        {
            // Retry counter for this call. It shadows the field of the same name, which
            // CallCreateMultiple increments instead.
            int creatCnt = 0;
            // Keeps the last exception recorded by any pass. It feeds the final log entry and
            // message, and stays null when every sheet builds.
            Exception exceptionThrown = null;
            // Checked once per call; the result is kept in IsExtPres for all passes and all
            // layouts.
            if (ImportExtensionPresentation.IsPresentationLoaded())
            {
                IsExtPres = true;
            }
            isFromSwitchView = FromSwitchView;
            // Both conditions are checked before each pass. The loop ends as soon as a pass leaves
            // no failed sheets, or after the fifth pass.
            while (creatCnt < 5 && shtXml.Count > 0)
            {
                // Created fresh for each pass, so only the sheets that failed in this pass are
                // retried next.
                var exceptionSheets = new List<TableXmlSheet>();
                CallCreateMultiple(shtXml, IsMinimum, ref exceptionSheets, ref exceptionThrown);
                if (exceptionSheets.Count > 0)
                {
                    // A fixed sheet is selected before deleting. The Sheets indexer throws when no
                    // sheet has that name, so a workbook without Content Page falls back to
                    // Introduction. If neither sheet exists, the second lookup throws out of
                    // Create.
                    Worksheet cs = null;
                    try
                    {
                        cs = CommonData._WORKBOOK.Sheets["Content Page"] as Worksheet;
                        cs.Select();
                    }
                    catch
                    {
                        cs = CommonData._WORKBOOK.Sheets["Introduction"] as Worksheet;
                        cs.Select();
                    }
                    var shtEdt = new SheetEditorBL();
                    foreach (var sht in exceptionSheets)
                    {
                        // Deleting by sheet name removes the partly built worksheet, so
                        // AddWorksheet can add it again under the same name in the next pass.
                        shtEdt.DeleteWorksheet(sht.SheetName);
                    }
                }
                // The failed sheets become the input of the next pass; an empty list ends the
                // loop.
                shtXml = exceptionSheets;
                creatCnt++;
            }
            // A non-empty list here means these sheets still failed after the last allowed pass.
            if (shtXml.Count > 0)
            {
                string msg = "";
                foreach (var sht in shtXml)
                {
                    // Builds a comma-separated list of sheet titles and keeps the trailing comma;
                    // two failures give Title1,Title2, for example.
                    msg = msg + sht.SheetTitle + ",";
                }
                ApplicationLog.WriteLog(exceptionThrown);
                ApplicationLog.WriteLog(exceptionThrown);
                // The message combines the general resource text, the failed titles and the last
                // recorded exception.
                MsgBox.Show(MessageResource.GEN_02 + Environment.NewLine + "Generate-Sheets failed for: " + Environment.NewLine + msg, exceptionThrown);
            }
        }

        /// <summary>
        /// Builds the sheets named by the link names in shtXml, one after another. For each link,
        /// AddWorksheet adds the worksheet and sets sheetNotCreated to its description. Every
        /// layout tree node then becomes a layout through AddLayout, extended with earlier-period
        /// date columns and, in mandatory minimum-tag mode, default-dimension member rows. The
        /// layouts are read back from the sheet for panes, hidden rows, notes, guidance, fonts,
        /// typed-member cells and the title. An exception is logged, stored in expection, and the
        /// sheet's description is appended to exceptionSheets before the next link.
        /// </summary>
        private void CallCreateMultiple(List<TableXmlSheet> shtXml, Dictionary<string, bool> IsMinimumList, ref List<TableXmlSheet> exceptionSheets, ref Exception expection)
        {
            FormatSheets formatSheets = new FormatSheets();
            List<string> lstSheets = new List<string>();
            TableXmlSheet sheetNotCreated = null;
            // Default customization, used by AddWorksheet for any sheet description that has no
            // customization of its own.
            Customization custComman = UtilSheetXml.GetDefaultCustomization(null);
            // Increments the field, not Create's local retry counter.
            creatCnt++;
            if (shtXml != null)
            {
                // Only the link names are kept. AddWorksheet looks up the presentation link and
                // the sheet description again for each one, so the build order follows shtXml.
                foreach (TableXmlSheet shtX in shtXml)
                {
                    lstSheets.Add(shtX.LinkName);
                }
            }

            // May be null when no progress form is open; every use below checks for null first.
            var pProg = ProgressForm.ActiveInstance();

            string contextDate = string.Empty;
            string previousContextDate = string.Empty;
            if (!CommonData._IsFirstyrIPO)
            {
                contextDate = GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy") + '@' + GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy");
            }
            if (CommonData._IsRestated)
            {
                previousContextDate = GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy") + '@' + GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy");
            }
            foreach (string shtLink in lstSheets)
            {
                try
                {
                    SheetDetails shtDt = new SheetDetails();

                    // Row counter shared by the layouts of this sheet. Layouts start four rows
                    // below it, so the first one begins at row 9. AddLayout and the date and
                    // domain steps move it forward.
                    int lastRow = 5;
                    // Stays true unless the sheet's extended link disallows the Date attribute. It
                    // is passed to AddLayout's IsNoAttr parameter, where false removes the date
                    // placeholders.
                    bool IsTotalRows = true;

                    // A null result means no presentation link or no sheet description matched
                    // this link name. Such a link is skipped and is not treated as a failure.
                    shtDt = AddWorksheet(shtXml, custComman, shtDt, ref sheetNotCreated, shtLink, IsMinimumList);
                    if (shtDt == null)
                        continue;

                    if (pProg != null)
                        pProg.SetActionName(LngLbl.Get("Creating statement for", CommonData._ToolLanguage) + " " + shtDt.SheetName, false);

                    if (!CommonData.IsAttributeAllowed(shtDt.ExtendedLink, "Date"))
                        IsTotalRows = false;

                    // One node per layout to be built on this sheet, in the order the layouts are
                    // placed down the sheet.
                    List<LayoutTreeNode> lstLytTrnNd = txvw.GetTreeNodeListForPresentationLink(shtLink, false, true, true);
                    if (lstLytTrnNd.Count > 1 && sheetNotCreated == null)
                        continue;
                    // The IsMinimum dictionary is keyed by sheet name. A missing key throws, which
                    // lands in the catch below and marks this sheet as failed.
                    bool isMandatory = IsMinimumList[sheetNotCreated.SheetName];

                    string strInf = string.Empty;
                    bool IsMinTag = false;
                    List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement = null;
                    MinimumTagSheetsMinimumTagSheet minTagSht = null;
                    // AddWorksheet sets MinimumTagStatus to MinView or FullView only for the
                    // general information sheet of a link with minimum tagging, and to None
                    // otherwise. So strInf stays empty for every other sheet.
                    if (shtDt.MinimumTagStatus != "None")
                    {
                        if (minTagBL.IsMinimumTaggingPresentInExtLink(shtDt.ExtendedLink, ref minTagSht))
                        {
                            if (minTagSht != null)
                            {
                                lstMinElement = minTagSht.Element;
                                IsMinTag = true;
                            }
                        }
                        if (IsMinTag)
                        {
                            // Only the general information sheet gets view-switch text. For
                            // MinView it offers the full list; for FullView it offers the minimum
                            // list.
                            if (shtDt.SheetName == Constant.ControlsUI.GeneralInfoSheet)
                            {
                                if (shtDt.MinimumTagStatus == "MinView")
                                {
                                    strInf = "Minimum requirement list - Switch to Full taxonomy list";
                                }
                                else if (shtDt.MinimumTagStatus == "FullView")
                                {
                                    strInf = "Full taxonomy list - Switch to Minimum requirement list";
                                }
                            }
                        }
                    }
                    // The indexer returns the worksheet that AddWorksheet has just added under
                    // shtDt.SheetName.
                    var ws = CommonData._WORKBOOK.Sheets[shtDt.SheetName] as Worksheet;
                    // Page-break display is turned off while cells are written, and turned off
                    // again after the title is inserted.
                    ws.DisplayPageBreaks = false;
                    int count = 0;
                    int count1 = 0;
                    while (count1 < lstLytTrnNd.Count)
                    {
                        if (IsMinTag && isMandatory)
                        {
                            TreeNode node = lstLytTrnNd[count1].LytTreeNode.Clone() as TreeNode;
                            minTagBL.GetMinimumTaggingLayout(ref node, lstMinElement, lstLytTrnNd[count1].AbsPrimEl, lstLytTrnNd[count1].RowsToHide);
                            if (node != null)
                            {
                                count++;
                            }
                        }
                        else
                        {
                            count++;
                        }
                        count1++;
                    }
                    // Shared by all layouts of this sheet. AddLayout passes it to GetCalculations
                    // and appends the primary tags whose calculation entry came back empty, so
                    // later layouts see the entries from earlier ones.
                    List<string> falsePrelOccurances = new List<string>();
                    LayoutDetails lyt = null;
                    for (int i = 0; i < lstLytTrnNd.Count; i++)
                    {
                        bool IsNoAttr = false;
                        // Argument mapping: IsTotalRows arrives as AddLayout's IsNoAttr. For
                        // non-tuple layouts, AddLayout writes its typed-axis default flag back
                        // into this loop's IsNoAttr through the IsDefTypedAxPres reference, and
                        // the default-dimension step below reads that flag. lastRow moves to four
                        // rows below the new layout.
                        lyt = AddLayout(ws,
                            lstLytTrnNd[i],
                            sheetNotCreated,
                            lstMinElement,
                            i,
                            IsMinTag, isMandatory,
                            IsTotalRows,
                            ref lastRow, ref falsePrelOccurances, ref IsNoAttr);

                        // Null when minimum-tag filtering leaves the layout empty or a tuple
                        // layout threw; nothing is added for it.
                        if (lyt == null)
                            continue;

                        shtDt.Layouts.Add(lyt);
                        // DefaultDates selects the extra periods: 2 adds the previous period, 3
                        // adds the previous and the previous-to-previous period, and any other
                        // value adds none. With 3, both blocks below run in order.
                        bool isPrevDate = lyt.LytCustomization.DefaultDates == "2" || lyt.LytCustomization.DefaultDates == "3";
                        bool isPrevToPrevDate = lyt.LytCustomization.DefaultDates == "3";
                        if (isPrevDate)
                        {
                            int startRow = 0;
                            CustomDateEditor customDateEditor = new CustomDateEditor();
                            var previousStartformula = GetPlaceholderValue.GlobalDateFormula("Previous StartDate");
                            var previousEndDateFormula = GetPlaceholderValue.GlobalDateFormula("Previous EndDate");
                            // AddDateToLayout writes the date formulas into the layout. A non-zero
                            // row it reports replaces lastRow, which sets where the next layout
                            // starts.
                            customDateEditor.AddDateToLayout(previousStartformula, previousEndDateFormula, lyt, ws, null, out startRow, true);
                            if (startRow != 0)
                                lastRow = startRow;
                        }
                        if (isPrevToPrevDate)
                        {
                            int startRow = 0;
                            CustomDateEditor customDateEditor = new CustomDateEditor();
                            var previousStartformula = GetPlaceholderValue.GlobalDateFormula("PrevToPrev StartDate");
                            var previousEndDateFormula = GetPlaceholderValue.GlobalDateFormula("PrevToPrev EndDate");
                            customDateEditor.AddDateToLayout(previousStartformula, previousEndDateFormula, lyt, ws, null, out startRow, true);
                            if (startRow != 0)
                                lastRow = startRow;
                        }

                        LayoutEditorBL lyoEdt = new LayoutEditorBL();
                        // Mandatory minimum-tag mode only: writes the default dimension members
                        // configured for this layout's hypercube as extra domain combinations.
                        // Layouts without a hypercube href leave through the continue.
                        if (IsMinTag && isMandatory)
                        {
                            if (string.IsNullOrEmpty(lyt.LayoutHycHref))
                                continue;
                            List<TaxonomyLoader.XsdElement> lstTypedMembers = new List<TaxonomyLoader.XsdElement>();
                            List<MinimumTagSheetsMinimumTagSheetDimensionDefault> lstDefDim = minTagSht.DimensionDefault;
                            if (lstDefDim != null && lstDefDim.Count != 0)
                            {
                                // The hypercube id is the part after '#' in its href;
                                // file.xsd#Cube gives Cube. It is matched against the HyperCube
                                // value of each configured default.
                                string hycId = lyt.LayoutHycHref.Split('#')[1];

                                // If no default is configured for this hypercube, the layout stays
                                // as AddLayout built it.
                                MinimumTagSheetsMinimumTagSheetDimensionDefault defDim = lstDefDim.Find(p => p.HyperCube == hycId);
                                if (defDim != null)
                                {
                                    List<MinimumTagSheetsMinimumTagSheetDimensionDefaultDimension> Dimension = defDim.Dimension;
                                    if (Dimension != null && Dimension.Count != 0)
                                    {
                                        // dimDomArcs maps each dimension href to its ordered
                                        // member hrefs, and dimLabels maps member hrefs to labels.
                                        // Both feed CreateDomainCombinations, which fills firstDim
                                        // with combination tags and lstAllPlaceholders with labels
                                        // per dimension.
                                        Dictionary<string, List<string>> dimDomArcs = new Dictionary<string, List<string>>();
                                        Dictionary<string, string> dimLabels = new Dictionary<string, string>();
                                        List<string> firstDim = new List<string>();
                                        Dictionary<string, List<string>> lstAllPlaceholders = new Dictionary<string, List<string>>();

                                        foreach (MinimumTagSheetsMinimumTagSheetDimensionDefaultDimension item in Dimension)
                                        {
                                            // Configured ids are turned into hrefs so they can be
                                            // compared with the hrefs that come from the taxonomy.
                                            string Href = txm.GetHrefById(item.Id);
                                            List<string> domains = new List<string>();
                                            foreach (MinimumTagSheetsMinimumTagSheetDimensionDefaultDimensionDomain domain in item.Domain)
                                            {
                                                string domHref = txm.GetHrefById(domain.Id);
                                                domains.Add(domHref);
                                            }

                                            List<int> xInd = new List<int>();
                                            List<string> falseOccurences = new List<string>();
                                            // All member hrefs of this dimension within the
                                            // hypercube, in taxonomy order.
                                            List<string> allDomArcs = txm.GetAllDomainHrefForDimHref(Href, lyt.LayoutHycHref, ref xInd, ref falseOccurences);
                                            if (allDomArcs.Count > 0)
                                            {
                                                // Keeps only the configured members, but in taxonomy
                                                // order. After RemoveAt the index steps back so the
                                                // item shifted into that slot is also checked.
                                                // Example: taxonomy order A,B,C,D with configured
                                                // D,B leaves B,D. When the taxonomy returns nothing,
                                                // the configured order is used.
                                                for (int cont = 0; cont < allDomArcs.Count; cont++)
                                                {
                                                    if(!domains.Contains(allDomArcs[cont]))
                                                    {
                                                        allDomArcs.RemoveAt(cont);
                                                        cont = cont - 1;
                                                    }
                                                }
                                                domains = allDomArcs;
                                            }
                                            foreach (string domainInDefDim in domains)
                                            {
                                                // Each member label is looked up once. The
                                                // presentation arc's preferred label role is used
                                                // when the arc exists, otherwise the standard label
                                                // role.
                                                if (!dimLabels.Keys.Contains(domainInDefDim))
                                                {
                                                    PresentationArc prsArc = txm.GetPresentationArcsForDomainHref(shtDt.ExtendedLink, lyt.LayoutHycHref, domainInDefDim);
                                                    string dimLabel = string.Empty;
                                                    if (prsArc != null)
                                                    {
                                                        dimLabel = txm.GetLabelValue(domainInDefDim, prsArc.PreferredLabel);
                                                    }
                                                    else
                                                    {
                                                        dimLabel = txm.GetLabelValue(domainInDefDim, "http://www.xbrl.org/2003/role/label");
                                                    }
                                                    dimLabels.Add(domainInDefDim, dimLabel);
                                                }
                                            }
                                            // A dimension configured twice makes Add throw, which
                                            // fails the sheet.
                                            dimDomArcs.Add(Href, domains);
                                        }

                                        // Same reordering rule as in AddLayout. A saved retained
                                        // view for this link and hypercube is tried first when
                                        // IsRetainOrder is set; otherwise the order comes from the
                                        // imported extension presentation.
                                        if (IsExtPres && lyt.LayoutType == "LytHyc")
                                        {
                                            if (dimDomArcs != null && dimDomArcs.Count > 0)
                                            {
                                                if (iFile.iFileCustom.Classes.DataStructure.IsRetainOrder && ActionRetainViewOnImport.GetInstance().IsExtendedLinkExist(sheetNotCreated.LinkName) && ActionRetainViewOnImport.GetInstance().RetainViewImportObj != null
                                                    && ActionRetainViewOnImport.GetInstance().RetainViewImportObj.HypercubeDetails != null && ActionRetainViewOnImport.GetInstance().RetainViewImportObj.HypercubeDetails.Count > 0)
                                                {
                                                    dimDomArcs = ReturnLayoutPropertyDimDom(dimDomArcs, ActionRetainViewOnImport.GetInstance().RetainViewImportObj, lyt.LayoutTypeValue.ElementId(), sheetNotCreated.LinkName);
                                                }
                                                else
                                                {
                                                    PresentationLink prePreLink = impExtPres.GetPresentationLinkForELR(sheetNotCreated.LinkName);
                                                    if (prePreLink != null)
                                                    {
                                                        Dictionary<string, List<string>> lstOfDimensionDomains = impExtPres.GetFlatExtHypercubeElements(prePreLink, lyt.LayoutHycHref);
                                                        if (lstOfDimensionDomains != null && lstOfDimensionDomains.Count > 0)
                                                        {
                                                            impExtPres.GetReoderedDomainList(ref dimDomArcs, lstOfDimensionDomains, isFromSwitchView);
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // With singleDim false every dimension contributes its
                                        // members, so the result is the full cross-product of
                                        // members. Each dimension after the first also gets one
                                        // blank entry per group.
                                        CreateDomainCombinations(lyt.LayoutHycHref, dimDomArcs, dimLabels, dimDomArcs.Keys.ToList(), ref firstDim, ref lstAllPlaceholders, false, false, IsNoAttr);

                                        // TotalDomain adds one extra combination with every
                                        // dimension part set to 0, but only if some explicit
                                        // dimension does not already carry a Total value.
                                        if (System.Convert.ToBoolean(lyt.LytCustomization.TotalDomain))
                                        {
                                            bool HasDefault = false;
                                            List<string> totLst = lstAllPlaceholders.Keys.ToList();
                                            // Typed dimensions are not considered here; one
                                            // explicit dimension without Total is enough to add
                                            // the extra combination.
                                            foreach (string totPlc in totLst)
                                            {
                                                TaxonomyLoader.XsdElement xsd = txm.GetElementDetailByHref(totPlc);
                                                if (xsd.TypedDomainRef == null)
                                                {
                                                    List<string> Values = lstAllPlaceholders[totPlc];
                                                    if (!Values.Contains("Total"))
                                                    {
                                                        HasDefault = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            string totDomain = string.Empty;
                                            if (HasDefault)
                                            {
                                                foreach (string totPlc in totLst)
                                                {
                                                    List<string> Values = lstAllPlaceholders[totPlc];
                                                    TaxonomyLoader.XsdElement xsd = txm.GetElementDetailByHref(totPlc);
                                                    if (xsd.TypedDomainRef == null)
                                                    {
                                                        // Explicit dimensions get Total for the extra
                                                        // combination. Typed dimensions get Total only when
                                                        // the typed-axis default flag is set, and an empty
                                                        // value otherwise.
                                                        Values.Add("Total");
                                                        lstAllPlaceholders[totPlc] = Values;
                                                    }
                                                    else
                                                    {
                                                        if (IsNoAttr)
                                                        {
                                                            Values.Add("Total");
                                                        }
                                                        else
                                                        {
                                                            Values.Add(string.Empty);
                                                        }
                                                        lstAllPlaceholders[totPlc] = Values;
                                                    }
                                                    // One '0' part is prefixed per dimension, and
                                                    // TrimEnd then strips trailing characters found in
                                                    // S_DimCom. Example with three dimensions:
                                                    // 0,S,0,S,0,S becomes three 0 parts joined by the
                                                    // separator.
                                                    totDomain = "0" + DomainElement.S_DimCom + totDomain;
                                                }
                                                totDomain = totDomain.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                                                firstDim.Add(totDomain);
                                            }
                                        }

                                        if (firstDim.Count > 0)
                                        {
                                            DimDomBL dimDomBl = new DimDomBL();
                                            // Orientation follows the primary placeholder.
                                            // Primaries down the rows put the domains across
                                            // columns; otherwise the domains go down the rows.
                                            Placeholder plc = lyt.GetPrecedencePlaceholder("#PRIM#");
                                            if (lyt.IsPlaceholderVertical(plc))
                                            {
                                                dimDomBl.WriteHorizontalDomains(ws, ref lyt, firstDim, lstAllPlaceholders, false);
                                            }
                                            else
                                            {
                                                // Writing domains down the rows changes the layout's
                                                // height. The layout is therefore read back from the
                                                // sheet by its id, and lastRow is recomputed four
                                                // rows below its new end. A layout not found there
                                                // throws on the next line.
                                                dimDomBl.WriteVerticalDomains(ws, ref lyt, firstDim, lstAllPlaceholders, false);
                                                List<LayoutDetails> sheetLyt = lyoEdt.GetLayoutDetailsFromSheet(ws.Name, true);
                                                lyt = sheetLyt.Find(p => p.LayoutID == lyt.LayoutID);
                                                lastRow = lyt.EndRow + 4;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    LayoutEditorBL layoutedt = new LayoutEditorBL();
                    // A sheet with a view-switch link gets a hyperlink placeholder right of its first layout's table,
                    // whose column holds the link (HideExtraLytRows).
                    if (strInf != string.Empty)
                    {
                        // Index 0 is the first layout read back from the sheet, and the
                        // placeholder is anchored at its table's top-left cell.
                        LayoutDetails vwLyt = layoutedt.GetLayoutDetailsFromSheet(ws.Name, true)[0];
                        layoutedt.AddPlaceholderToLayout(PlaceholderType.Hyperlink, true, ref vwLyt, ref ws, vwLyt.TablePlaceholder.StartRow, vwLyt.TablePlaceholder.StartCol, PlaceholderType.Right);
                    }

                    // Replaces the layouts collected above with those read back from the sheet, so
                    // later steps use the positions stored after all edits.
                    List<LayoutDetails> detsLyt = layoutedt.GetLayoutDetailsFromSheet(ws.Name, true);
                    shtDt.Layouts = detsLyt;

                    #region Header Freeze Panes
                    // Activating row 3 and freezing panes keeps rows 1 and 2 fixed while
                    // scrolling, because Excel freezes the rows above the active cell. Row 1 is
                    // then selected. A failure here is only logged.
                    try
                    {
                        Range top = ws.Range["A3"];
                        top.EntireRow.Activate();
                        CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = true;
                        Range lastCell = ws.Range["A1"];
                        lastCell.EntireRow.Select();
                    }
                    catch (Exception exception)
                    {
                        ApplicationLog.WriteLog(exception);
                    }
                    #endregion

                    gfm.HideExtraLytRows(ws, shtDt, strInf);
                    // Notes are rebuilt only when element link data exists. Existing notes are
                    // removed first so they are not added twice.
                    if (CommonData.LinkElementData != null)
                    {
                        gfm.DeleteNotes(ws, shtDt); 
                        gfm.AddNotes(ws, shtDt, CommonData.LinkElementData);
                    }
                    #region Guidance Note
                    // Errors from guidance notes are ignored, so they never fail the sheet.
                    try
                    {
                        GuidanceNote gdnn = new GuidanceNote();
                        gdnn.SetNotes(ws, shtDt);
                    }
                    catch { }
                    #endregion
                    // The font is applied after all writing, so it covers the whole used range.
                    ws.UsedRange.Font.Name = "Verdana";
                    ws.UsedRange.Font.Size = "10";
                    try
                    {
                        // Width adjustment runs only for extended links listed in _AdjSheetWidth,
                        // and any error is ignored.
                        if (CommonData._AdjSheetWidth != null && CommonData._AdjSheetWidth.Count > 0)
                        {
                            if (CommonData._AdjSheetWidth.Contains(shtDt.ExtendedLink))
                            {
                                gfm.AdjustSheetWidth(ws, shtDt);
                            }
                        }
                    }
                    catch
                    {
                    }

                    // For each left #DOM# column, the dimension href that
                    // WriteLayoutPlaceholderValues wrote in the top domain row is read back. When
                    // it resolves to an element, the column's first table cell gets text format.
                    // For numeric typed-member dimensions, 0001 is written there, and the text
                    // format keeps the leading zeros.
                    foreach (LayoutDetails lyts in shtDt.Layouts)
                    {
                        foreach (Placeholder plc in lyts.LeftPlaceholders())
                        {
                            if (plc.PlaceholderId == "#DOM#")
                            {
                                DomainElement tpDom = new DomainElement(Convert.ToString((ws.Range[plc.StartCol + lyts.GetTopDomainRow()]).Value2), true);
                                TaxonomyLoader.CustomItemType cust = new TaxonomyLoader.CustomItemType();
                                TaxonomyManaging taxMng = new TaxonomyManaging();
                                TaxonomyLoader.XsdElement xsd = taxMng.GetElementDetailByHref(tpDom.DimHref);
                                if (xsd != null)
                                {
                                    ((Range)(ws.Range[plc.StartCol + lyts.TablePlaceholder.StartRow])).NumberFormat = "@";
                                    if (TypedMembers.IsNumericTypeTypedMember(xsd.TypedDomainRef, ref cust))
                                    {
                                        ((Range)(ws.Range[plc.StartCol + lyts.TablePlaceholder.StartRow])).Value2 = "0001";
                                    }
                                }
                            }
                        }
                    }

                    // With a progress form open, the title is inserted through the form's Invoke,
                    // which runs the delegate on the form's UI thread.
                    if (pProg != null)
                    {
                        pProg.Invoke(new Action(() =>
                        {
                            gfm.InsertSheetTitle(ws, null);
                        }));
                    }
                    else
                    {
                        gfm.InsertSheetTitle(ws, null);
                    }
                    ws.DisplayPageBreaks = false;
                }
                catch (Exception ex)
                {
                    // Any failure records the exception and queues this link's sheet description
                    // for Create to delete and retry.
                    ApplicationLog.WriteLog(ex);
                    expection = ex;
                    CommonData.GcCollect();
                    exceptionSheets.Add(sheetNotCreated);
                }
                // Collection is forced after every sheet, whether it failed or not.
                CommonData.GcCollect();

                if (pProg != null)
                {
                    // Each sheet adds an equal share of 75 percent to the percentage from
                    // GetExactPercentage. Example: four sheets add 18.75 each, so progress
                    // starting at 10 reads 28.75 after the first sheet.
                    double per = 75d / lstSheets.Count;
                    per = per + pProg._bgWorker.GetExactPercentage();
                    pProg._bgWorker.ReportProgress(per);
                }
                
            }
        }

        /// <summary>
        /// Converts a 1-based column number to Excel letters by recursion on base 26 with no zero
        /// digit. Example 28: 27 is above 25, so the result is Column(1) + Column(2) = AB. 52 gives
        /// Column(1) + Column(26) = AZ. Numbers below 1 throw.
        /// </summary>
        public static string Column(int column)
        {
            column = column - 1;
            if (column >= 0 && column < 26)
            {
                return ((char)('A' + column)).ToString();
            }
            else if (column > 25)
            {
                // column / 26 gives the leading part, and (column % 26) + 1 turns the remainder
                // back into a 1-based letter.
                return Column(column / 26) + Column((column % 26) + 1);
            }
            else
            {
                throw new Exception("Invalid Column #" + (column + 1));
            }
        }

        void DeleteExtraRows(Worksheet ws)
        {
            int cont = 10;
            int StartRow = ws.UsedRange.Rows.Count + 3;
            int EndRow = ws.Rows.Count;

            while (cont != 0)
            {
                try
                {
                    ws.Range["A" + StartRow, "A" + EndRow].EntireRow.Hidden = true;
                    break;
                }
                catch
                {
                    StartRow = StartRow + 1;
                    cont = cont - 1;
                }
            }
        }

        /// <summary>
        /// Resolves a link role to its presentation link and its sheet description, fills sht, and
        /// adds the worksheet after the sheet that precedes it in the selected-sheet list. It
        /// returns null without adding anything when either lookup fails. shtX is passed by
        /// reference so the caller knows which description was used. Any exception is logged and
        /// rethrown to the caller's catch.
        /// </summary>
        SheetDetails AddWorksheet(List<TableXmlSheet> shtXml, Customization gblCustomiztion, SheetDetails sht, ref TableXmlSheet shtX, string presentationLink, Dictionary<string, bool> IsMinimumList)
        {
            try
            {
                PresentationLink prpr = null;
                // The break leaves only the inner loop, so a later linkbase with the same role
                // replaces prpr; the last match wins.
                foreach (PresentationLinkbase plb in TaxonomyManaging._DTS.PresentationLinkbases)
                {
                    foreach (PresentationLink pl in plb.PresentationLinks)
                    {
                        if (pl.Role == presentationLink)
                        {
                            prpr = pl;
                            break;
                        }
                    }
                }
                if (prpr == null)
                    return null;

                // The first description whose LinkName equals the role is used.
                foreach (TableXmlSheet sheetXml in shtXml)
                {
                    if (sheetXml.LinkName == prpr.Role)
                    {
                        shtX = sheetXml;
                        break;
                    }
                }

                if (shtX == null)
                    return null;

                sht.SheetName = shtX.SheetName;
                // Mandatory sheets get the option that asks for at least one value in any layout.
                if (Convert.ToBoolean(shtX.IsMandatory))
                    sht.MandatoryOption = "AtleastOneValueInAnyLayout";
                else
                    sht.MandatoryOption = "NotMandatory";

                bool IsEqualPrevDate = false;
                // When the previous-to-previous end date is anything other than DateTime.MinValue,
                // DefaultDates is forced to 3 further down.
                DateTime previousToPreviousEndDate = GetPlaceholderValue.GlobalPreviousToPreviousEndDate();
                if (previousToPreviousEndDate != DateTime.MinValue)
                    IsEqualPrevDate = true;

                sht.IsActive = true;
                sht.ExtendedLink = prpr.Role;
                // Every build gives the sheet a new GUID, so a rebuilt sheet gets a different id.
                sht.SheetID = Guid.NewGuid().ToString();

                Customization cust = shtX.Customization;
                if (cust == null)
                {
                    sht.shtCustomization = gblCustomiztion;
                }
                else
                {
                    sht.shtCustomization = cust;
                }
                // A missing sheet name throws here; the exception is logged and rethrown below.
                bool isMandatory = IsMinimumList[shtX.SheetName];

                bool IsMinTag = false;
                List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement = null;
                MinimumTagSheetsMinimumTagSheet minTagSht = null;
                if (minTagBL.IsMinimumTaggingPresentInExtLink(prpr.Role, ref minTagSht))
                {
                    if (minTagSht != null)
                    {
                        lstMinElement = minTagSht.Element;
                        IsMinTag = true;
                    }
                }
                // Status rules: MinView when minimum tagging is present on the general information
                // sheet and the sheet is in minimum mode, FullView when it is not, and None in
                // every other case.
                if (IsMinTag)
                {
                    if (sht.SheetName == Constant.ControlsUI.GeneralInfoSheet)
                    {
                        if (isMandatory)
                        {
                            sht.MinimumTagStatus = "MinView";
                        }
                        else
                        {
                            sht.MinimumTagStatus = "FullView";
                        }
                    }
                    else
                    {
                        sht.MinimumTagStatus = "None";
                    }
                }
                else
                {
                    sht.MinimumTagStatus = "None";
                }

                // Value 3 is what CallCreateMultiple, reading a layout's customization, treats as
                // a request for both earlier periods.
                if (IsEqualPrevDate == true && sht.shtCustomization != null)
                    sht.shtCustomization.DefaultDates = "3";

                string sheetafter = string.Empty;
                // The new sheet is placed after the sheet listed just before it in
                // GenerateTemplate.selsheet.
                sheetafter = GetAfterSheet(shtX.SheetName);
                shtBl.AddWorksheet(sht, sheetafter);

                return sht;

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds one layout on ws below startRow and returns it. It returns null when minimum-tag
        /// filtering removes all rows or a tuple layout throws. Tuple layouts go to AddTupleLayout.
        /// For the others, the hypercube members are read and optionally reordered, a description
        /// is chosen, and dimensions are split left and top. Value lists are then built, positioned
        /// by WriteLayoutPlaceholders and written by WriteLayoutPlaceholderValues. Hiding,
        /// formatting, dates, unit-scale, calculations, highlights and instructions follow, and
        /// startRow ends four rows below the layout.
        /// </summary>
        LayoutDetails AddLayout(Worksheet ws, LayoutTreeNode lytTreeNode, TableXmlSheet shtX, List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement, int lytIndex, bool IsMinTag, bool IsMinimum, bool IsNoAttr, ref int startRow, ref List<string> falsePrelOccurances, ref bool IsDefTypedAxPres)
        {
            LayoutDetails lyt = null;
            // The filter runs on a clone, and the filtered tree replaces lytTreeNode.LytTreeNode,
            // so every later step works on the reduced tree. A null result means no element
            // survived the filter.
            if ((IsMinTag && IsMinimum))
            {
                TreeNode trn = lytTreeNode.LytTreeNode.Clone() as TreeNode;
                minTagBL.GetMinimumTaggingLayout(ref trn, lstMinElement, lytTreeNode.AbsPrimEl, lytTreeNode.RowsToHide);
                if (trn != null)
                {
                    lytTreeNode.LytTreeNode = trn;
                }
                else
                {
                    return null;
                }
            }

            string hycName = string.Empty;
            Dictionary<string, List<string>> lstDimMem = null;
            Dictionary<string, string> dimLabels = null;
            // The first direct child whose element is a hypercube item supplies hycName and its
            // dimension-to-member map with labels. Without such a child, hycName stays empty and
            // both maps stay null.
            foreach (TreeNode node in lytTreeNode.LytTreeNode.Nodes)
            {
                PresentationArc prArc = node.Tag as PresentationArc;
                XsdElement xsd = txm.GetElementDetailByHref(prArc.ToHref);
                if (xsd.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                {
                    hycName = prArc.ToHref;
                    dimLabels = new Dictionary<string, string>();
                    lstDimMem = gsHelp.GetDimensionDomainArcsFromTree(node, ref dimLabels);
                    break;
                }
            }

            if (IsExtPres)
            {
                if (lytTreeNode.LayoutType == "LytHyc")
                {
                    if (lstDimMem != null && lstDimMem.Count > 0)
                    {
                        // A retained view saved for this link is tried first when IsRetainOrder is
                        // set. Otherwise the member order comes from the imported presentation's
                        // flat hypercube elements for hycName.
                        if (iFile.iFileCustom.Classes.DataStructure.IsRetainOrder && ActionRetainViewOnImport.GetInstance().IsExtendedLinkExist(shtX.LinkName) && ActionRetainViewOnImport.GetInstance().RetainViewImportObj != null
                           && ActionRetainViewOnImport.GetInstance().RetainViewImportObj.HypercubeDetails != null && ActionRetainViewOnImport.GetInstance().RetainViewImportObj.HypercubeDetails.Count > 0)
                        {
                            lstDimMem = ReturnLayoutPropertyDimDom(lstDimMem, ActionRetainViewOnImport.GetInstance().RetainViewImportObj, lytTreeNode.LayoutTypeValue.ElementId(), shtX.LinkName);
                        }
                        else
                        {
                            PresentationLink prePreLink = impExtPres.GetPresentationLinkForELR(shtX.LinkName);
                            if (prePreLink != null)
                            {
                                Dictionary<string, List<string>> lstOfDimensionDomains = impExtPres.GetFlatExtHypercubeElements(prePreLink, hycName);
                                if (lstOfDimensionDomains != null && lstOfDimensionDomains.Count > 0)
                                {
                                    impExtPres.GetReoderedDomainList(ref lstDimMem, lstOfDimensionDomains, isFromSwitchView);
                                }
                            }
                        }
                    }
                }
            }

            // Tuple layouts: the tuple element is passed only when the root node's element is a
            // tuple, otherwise null. Any exception is swallowed, leaving lyt null so the caller
            // skips this layout.
            if (lytTreeNode.LayoutType == "LytTpl")
            {
                XsdElement xsd = null;
                if (lytTreeNode.LytTreeNode.Tag != null)
                {
                    PresentationArc prArc = lytTreeNode.LytTreeNode.Tag as PresentationArc;
                    XsdElement tmpXsd = txm.GetElementDetailByHref(prArc.ToHref);
                    if (tmpXsd.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple")
                    {
                        xsd = tmpXsd;
                    }
                }
                try
                {
                    lyt = AddTupleLayout(ws, shtX, hycName, xsd, lytTreeNode, lytIndex, ref startRow);
                }
                catch { }
            }
            else
            {
                TreeNode node = lytTreeNode.LytTreeNode;
                // node is passed by reference and may be replaced by the helper; all later steps
                // use the resulting tree.
                gsHelp.GetPrimaryTreeFromTreeNode(ref node);

                if (IsExtPres)
                {
                    // Textblock layouts keep their order. Other layouts are reordered on a clone,
                    // which replaces node and the layout node's tree only when the reorder returns
                    // a tree.
                    if (lytTreeNode.LayoutType != "LytTxb")
                    {
                        PresentationLink prePreLink = impExtPres.GetPresentationLinkForELR(shtX.LinkName);
                        if (prePreLink != null)
                        {
                            List<PrimaryElement> lstOfPrimaryElements = impExtPres.GetFlatExtPrimaryElements(prePreLink, lytTreeNode.AbsPrimEl);
                            if (lstOfPrimaryElements != null && lstOfPrimaryElements.Count > 0)
                            {
                                TreeNode reoderedTrn = null;
                                TreeNode clonedTrn = node.Clone() as TreeNode;
                                reoderedTrn = impExtPres.GetPrimaryReoderedTreeNode(clonedTrn, lstOfPrimaryElements);
                                if (reoderedTrn != null)
                                {
                                    node = reoderedTrn;
                                    lytTreeNode.LytTreeNode = node;
                                }
                                    
                            }
                        }
                    }
                }

                // True when any item in the tree is a typed-axis default line item. The value is
                // also reported to the caller through the reference parameter.
                IsDefTypedAxPres = IsTypedDefaultPres(node);
                TableXmlSheetLayout tbX = null;
                // Layout description for this hypercube. IsNoAttr here carries the caller's
                // IsTotalRows, and false removes the date placeholders.
                tbX = FindOrCreateTblXml(shtX, hycName, IsNoAttr);

                List<string> TotListDimHrefsleft = new List<string>();
                List<string> TotListDimHrefstop = new List<string>();
                // Fills the left and top dimension lists in configured order. Both stay empty when
                // no hypercube members were found.
                GetDimensionInOrder(tbX, lstDimMem, TotListDimHrefsleft, TotListDimHrefstop);

                List<string> DomainTagsLeft = new List<string>();
                List<string> PrimaryTagsLeft = new List<string>();
                List<int> lftPrimIndent = new List<int>();
                Dictionary<string, List<CalculationPart>> calcTag = new Dictionary<string, List<CalculationPart>>();
                Dictionary<string, List<CalculationPart>> preCalcTag = new Dictionary<string, List<CalculationPart>>();
                Dictionary<string, bool> htmlTagDetails = new Dictionary<string, bool>();
                Dictionary<string, CalculationPart> calPartDetails = new Dictionary<string, CalculationPart>();
                CalculationSheetHelper calHelper = new CalculationSheetHelper();

                // Calculations are gathered with a flag for the primary orientation. preCalcTag is
                // only an output of that call and is discarded right after.
                if (tbX.PrimaryPosition == PlaceholderType.Left)
                {
                    calcTag = calHelper.GetCalculations(lytTreeNode, shtX.LinkName, ref htmlTagDetails, false, ref calPartDetails, ref preCalcTag, falsePrelOccurances);
                }
                else if (tbX.PrimaryPosition == PlaceholderType.Top)
                {
                    calcTag = calHelper.GetCalculations(lytTreeNode, shtX.LinkName, ref htmlTagDetails, true, ref calPartDetails, ref preCalcTag, falsePrelOccurances);
                }
                preCalcTag.Clear();
                preCalcTag = null;

                // Left values are built first, then top values. Each map holds one list per
                // placeholder key, all of equal length after the Combine helpers, with one entry
                // per table row or column.
                Dictionary<string, List<string>> leftValues = GetLeftValues(node, tbX, lstDimMem, TotListDimHrefsleft, dimLabels, ref PrimaryTagsLeft, ref DomainTagsLeft, ref lftPrimIndent, IsDefTypedAxPres, shtX.LinkName);
                List<string> DomainTagsTop = new List<string>();
                List<string> PrimaryTagsTop = new List<string>();
                Dictionary<string, List<string>> topValues = GetTopValues(node, tbX, lstDimMem, TotListDimHrefstop, dimLabels, ref PrimaryTagsTop, ref DomainTagsTop, IsDefTypedAxPres, shtX.LinkName);

                LayoutDetails tblDetails = null;
                Dictionary<int, List<string>> rowHref = new Dictionary<int, List<string>>();
                Dictionary<string, List<string>> colHref = new Dictionary<string, List<string>>();
                Dictionary<string, string> dictDimPos = new Dictionary<string, string>();
                // rowHref and colHref start empty. WriteLayoutPlaceholders fills rowHref by row
                // number and colHref by column letter, and WriteLayoutPlaceholderValues writes
                // them into the sheet. dictPosDimen records which dimension href sits in each
                // domain column or row.
                tblDetails = WriteLayoutPlaceholders(ws, shtX, tbX, lytTreeNode, topValues, leftValues, TotListDimHrefsleft, TotListDimHrefstop, lytIndex, rowHref, colHref, dictDimPos, ref startRow);
                WriteLayoutPlaceholderValues(ws, tblDetails, PrimaryTagsLeft, PrimaryTagsTop, DomainTagsLeft, DomainTagsTop, colHref, rowHref, lftPrimIndent, dictDimPos, txm);
                // Rows are hidden after the values are written, because HideRows reads the
                // layout's start column for the line items marker.
                HideRows(ws, tblDetails, tbX, lytTreeNode);

                // The next layout begins four rows below this one's end row.
                startRow = tblDetails.EndRow + 4;
                gfm.FormatLayout(ws, tblDetails, shtX.LinkName);
                gfm.WriteDateFormulaToLayout(ws, tblDetails, shtX.LinkName);
                gfm.WriteUnitScaleForLayout(ws, ref tblDetails);

                string shtGroup = shtX.LinkName;
                string[] arrGroup = shtGroup.Split('/');

                shtGroup = arrGroup[(arrGroup.Length - 1)];
                #region For Removing Bad Calculation Tag Char
                // calcTag keys are indices, stored as strings, into the primary tag list of the
                // layout's primary side. A key with no calculation parts adds that primary tag to
                // falsePrelOccurances; key 3 adds PrimaryTagsLeft[3], for example. All
                // calculations are then written.
                if (calcTag.Count > 0)
                {
                    foreach (string k in calcTag.Keys)
                    {
                        if (calcTag[k].Count == 0)
                        {
                            if (falsePrelOccurances == null)
                            {
                                falsePrelOccurances = new List<string>();
                            }
                            if (tbX.PrimaryPosition == PlaceholderType.Left)
                            {
                                falsePrelOccurances.Add(PrimaryTagsLeft[int.Parse(k)]);
                            }
                            else
                            {
                                falsePrelOccurances.Add(PrimaryTagsTop[int.Parse(k)]);
                            }
                        }
                    }
                    calHelper.SetCalculations(tblDetails, ws, calcTag, htmlTagDetails);
                }
                #endregion

                // In mandatory minimum-tag mode, cells of the #PRIM# column or row are shaded with
                // color index 35 wherever the minimum element list marks the item as required.
                // lstImportantCols is indexed from 0 along the table, so it must hold an entry for
                // every table row or column.
                if (IsMinTag && IsMinimum)
                {
                    if (lytTreeNode.LayoutType != "LytTpl")
                    {
                        TreeNode actNode = lytTreeNode.LytTreeNode.Clone() as TreeNode;
                        foreach (MinimumTagSheetsMinimumTagSheetElement ele in lstMinElement)
                        {
                            minTagBL.GetTreenodeForElement(ref actNode, ele.Id, ele.LabelRole, false);
                        }
                        Dictionary<int, bool> lstImportantCols = new Dictionary<int, bool>();
                        Placeholder plc = tblDetails.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
                        if (plc != null)
                        {
                            int x = 0;
                            if (tblDetails.IsPlaceholderVertical(plc))
                            {
                                minTagBL.SetPrimaryListsFromTreenodeForMinTagInFullView(actNode, ref lstImportantCols, true);
                                for (int y = tblDetails.TablePlaceholder.StartRow; y <= tblDetails.TablePlaceholder.EndRow; y++)
                                {
                                    bool isMand = lstImportantCols[x];
                                    var range = ws.Range[plc.StartCol + y];
                                    if (isMand)
                                        range.Interior.ColorIndex = 35;
                                    x++;
                                }
                            }
                            else
                            {
                                minTagBL.SetPrimaryListsFromTreenodeForMinTagInFullView(actNode, ref lstImportantCols, false);
                                for (int y = ExtensionMethods.Asc(tblDetails.TablePlaceholder.StartCol); y <= ExtensionMethods.Asc(tblDetails.TablePlaceholder.EndCol); y++)
                                {
                                    bool isMand = lstImportantCols[x];
                                    var range = ws.Range[ExtensionMethods.Chr(y) + plc.StartRow];
                                    if (isMand)
                                        range.Interior.ColorIndex = 35;
                                    x++;
                                }
                            }
                        }

                        // For hypercube layouts without typed members, the domain combinations
                        // already on the sheet are read back and written again in the orientation
                        // of the #DOM# placeholder.
                        if (tblDetails.LayoutType == "LytHyc")
                        {
                            if (!string.IsNullOrEmpty(tblDetails.LayoutHycHref))
                            {
                                List<XsdElement> lstTypedMembers = new List<XsdElement>();
                                if (!TypedMembers.IsTypedMemberPresentInLayout(ws, tblDetails, ref lstTypedMembers))
                                {
                                    Placeholder pldom = tblDetails.Placeholders.Find(p => p.PlaceholderId == "#DOM#");
                                    if (pldom != null)
                                    {
                                        DimDomBL dimDomBl = new DimDomBL();
                                        List<ColumnInfo> lstColInfo = new List<ColumnInfo>();
                                        List<string> lstCombinations = new List<string>();
                                        Dictionary<string, List<string>> lstAllPlaceholdersValues = new Dictionary<string, List<string>>();
                                        bool IsPlcVert = tblDetails.IsPlaceholderVertical(pldom);
                                        dimDomBl.GetExistingLytDomComb(ws, tblDetails, lstColInfo, ref lstCombinations, ref lstAllPlaceholdersValues, IsPlcVert);
                                        if (IsPlcVert)
                                        {
                                            dimDomBl.WriteVerticalDomains(ws, ref tblDetails, lstCombinations, lstAllPlaceholdersValues, false);
                                        }
                                        else
                                        {
                                            dimDomBl.WriteHorizontalDomains(ws, ref tblDetails, lstCombinations, lstAllPlaceholdersValues, false);
                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                #region Reset Column Size For Instructions
                // Instruction text for this sheet is placed beside the matching primaries. For
                // left primaries it goes in the column right of the table on the item's row; for
                // top primaries, in the row above the table in the item's column. The element id
                // before '@' is compared with InstId.
                List<Instructions> elementInst = CommonData.ElementInstruction.FindAll(p => p.SheetId == shtX.SheetName);
                bool IsInstFound = false;
                if (PrimaryTagsLeft.Count > 0)
                {
                    for (int intCnt = 0; intCnt < elementInst.Count; intCnt++)
                    {
                        if (string.IsNullOrEmpty(elementInst[intCnt].InstId))
                            continue;
                        for (int strCnt = 0; strCnt < PrimaryTagsLeft.Count; strCnt++)
                        {
                            if (string.IsNullOrEmpty(PrimaryTagsLeft[strCnt]))
                                continue;
                            string labelRole = ExtensionMethods.ElementId(PrimaryTagsLeft[strCnt]);
                            string[] strarr = labelRole.Split('@');
                            labelRole = strarr[0];
                            if (elementInst[intCnt].InstId == labelRole)
                            {
                                // Example: with table EndCol H and StartRow 12, the third primary
                                // (strCnt 2) puts its text in I14.
                                Range range = ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.TablePlaceholder.EndCol) + 1) + (tblDetails.TablePlaceholder.StartRow + strCnt)];
                                Instructions.ProcessAndSetInstruction(range, elementInst[intCnt].InstMsg);
                                IsInstFound = true;
                            }
                        }
                    }
                }
                // Table formatting for instructions runs once per side, and only when some
                // instruction was written on that side.
                if (IsInstFound)
                {
                    GenerateFixedFormat.FormatTableForInstructions(ws, tblDetails);
                }
                IsInstFound = false;
                if (PrimaryTagsTop.Count > 0)
                {
                    for (int intCnt = 0; intCnt < elementInst.Count; intCnt++)
                    {
                        for (int strCnt = 0; strCnt < PrimaryTagsTop.Count; strCnt++)
                        {
                            if (string.IsNullOrEmpty(PrimaryTagsTop[strCnt]))
                                continue;
                            if (elementInst[intCnt].InstId == ExtensionMethods.ElementId(PrimaryTagsTop[strCnt]).Split('@')[0])
                            {
                                Range range = ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.TablePlaceholder.StartCol) + strCnt) + (tblDetails.TablePlaceholder.StartRow - 1)];
                                Instructions.ProcessAndSetInstruction(range, elementInst[intCnt].InstMsg);
                                IsInstFound = true;
                            }
                        }
                    }
                }
                if (IsInstFound)
                {
                    GenerateFixedFormat.FormatTableForInstructions(ws, tblDetails);
                }
                #endregion
                lyt = tblDetails;
            }
            return lyt;
        }

        #endregion

        /// <summary>
        /// Return layout property dime domain if IsRetainOrder checkbox is checked in general info sheet.
        /// </summary>
        public Dictionary<string, List<string>> ReturnLayoutPropertyDimDom(Dictionary<string, List<string>> dimDomArcs, RetainViewImport retainViewImport, string hypcubeEle, string shtExt)
        {
            // Returns the retained dimension and member order saved for this hypercube and ELR,
            // with ids converted to hrefs. If no hypercube details exist, or the first dimension
            // has no members, the input is returned unchanged. If nothing matches, the input is
            // also returned unchanged. The first duplicate dimension is kept.
            if (retainViewImport.HypercubeDetails == null)
            {
                return dimDomArcs;
            }
            else
            {
                Dictionary<string, List<string>> dimdomlstretain = new Dictionary<string, List<string>>();
                // First() throws for an empty map; both callers pass only maps that hold at least
                // one dimension.
                var val = dimDomArcs.First();
                List<string> val1 = val.Value;
                if(val1.Count == 0)
                {
                    return dimDomArcs;
                }

                foreach (var retainProp in retainViewImport.HypercubeDetails)
                {
                    if (retainProp.Element.Equals(hypcubeEle) && shtExt.Equals(retainProp.ELR))
                    {
                        foreach (var dimMem in retainProp.Dimension)
                        {
                            List<string> dommem = new List<string>();
                            foreach (var dom in dimMem.DomainMembers)
                            {
                                var val2 = txm.GetHrefById(dom.To);
                                dommem.Add(val2);
                            }
                            var val3 = txm.GetHrefById(dimMem.Element);
                            if (!dimdomlstretain.ContainsKey(val3))
                            {
                                dimdomlstretain.Add(val3, dommem);
                            }
                        }
                    }
                }
                return dimdomlstretain.Count > 0 ? dimdomlstretain : dimDomArcs;
            }
        }

        /// <summary>
        /// Returns true when any item element in the tree is listed as a typed-axis default line
        /// item. A root without a tag is skipped and its children are searched instead. Any
        /// exception ends the search and returns the flag as it stood at that point.
        /// </summary>
        private bool IsTypedDefaultPres(TreeNode trnPr)
        {
            bool IsDefTypedAxPres = false;
            try
            {
                List<string> TypedAxisDefaultLinItms = txm.GetTypedAxisDefaultLineItems();
                if (TypedAxisDefaultLinItms != null && TypedAxisDefaultLinItms.Count > 0)
                {
                    if (trnPr.Tag != null)
                    {
                        IsTypedDefaultPresRecursive(trnPr, TypedAxisDefaultLinItms, ref IsDefTypedAxPres);
                    }
                    else
                    {
                        foreach (TreeNode trn1 in trnPr.Nodes)
                        {
                            IsTypedDefaultPresRecursive(trn1, TypedAxisDefaultLinItms, ref IsDefTypedAxPres);
                        }
                    }

                }
            }
            catch
            {
                //supress
            }
            return IsDefTypedAxPres;
        }

        /// <summary>
        /// Depth-first search. An item whose element href is in the list sets the flag and stops
        /// that branch; any node not matched is searched through its children. Callers loop over
        /// siblings, so any branch can set the flag, and nothing clears it.
        /// </summary>
        private void IsTypedDefaultPresRecursive(TreeNode trn1, List<string> TypedAxisDefaultLinItms, ref bool IsDefTypedAxPres)
        {

            PresentationArc prArc = trn1.Tag as PresentationArc;
            XsdElement xsd = txm.GetElementDetailByHref(prArc.ToHref);
            if (xsd.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
            {
                PrimaryElement primEle = new PrimaryElement();
                primEle.SetElHrfLabRol(prArc.ToHref);

                // The comparison uses ElHref as set from the arc's target, not the raw target
                // string.
                if (TypedAxisDefaultLinItms.Contains(primEle.ElHref))
                {
                    IsDefTypedAxPres = true;
                    return;
                }
            }

            foreach (TreeNode trn2 in trn1.Nodes)
            {
                IsTypedDefaultPresRecursive(trn2, TypedAxisDefaultLinItms, ref IsDefTypedAxPres);
            }
        }

        /// <summary>
        /// Returns the sheet description's layout whose Hypercube equals hycName, giving it the
        /// sheet's customization when it has none. Without a match and with an empty hycName, a
        /// default is built: primaries left, dimensions top, dates top. With a non-empty hycName
        /// and no match, tbX stays null, and the first member access on it, here or in the caller,
        /// throws and fails the sheet.
        /// </summary>
        private TableXmlSheetLayout FindOrCreateTblXml(TableXmlSheet shtX, string hycName, bool IsNoAttr)
        {
            TableXmlSheetLayout tbX = null;
            if (shtX.Layout != null)
            {
                foreach (TableXmlSheetLayout lyt in shtX.Layout)
                {
                    if (lyt.Hypercube == hycName)
                    {
                        tbX = lyt;
                        if (tbX.Customization == null)
                        {
                            tbX.Customization = shtX.Customization;
                        }
                        break;
                    }
                }
            }

            if (tbX == null)
            {
                if (string.IsNullOrEmpty(hycName))    //For Textblock and Tuple as hypercube is not possible.
                {
                    tbX = new TableXmlSheetLayout();
                    tbX.Customization = shtX.Customization;
                    tbX.DatePosition = PlaceholderType.Top;
                    tbX.Hypercube = string.Empty;
                    tbX.PrimaryPosition = PlaceholderType.Left;
                    tbX.Dimension = null;
                    tbX.DatePriority = "2";
                    tbX.DimensionPosition = PlaceholderType.Top;
                    tbX.DomainPriority = "1";
                    tbX.PrimaryPriority = "1";
                }
            }
            // IsNoAttr false clears DatePosition, so no date placeholders are written, and resets
            // DefaultDates to 1, which adds no earlier periods. The first-year IPO case also
            // forces 1. These changes are made on the returned description object.
            if(IsNoAttr == false)
            {
                tbX.DatePosition = string.Empty;
                tbX.Customization.DefaultDates = "1";
            }
            if(CommonData._IsFirstyrIPO == true)
            {
                tbX.Customization.DefaultDates = "1";
            }
            return tbX;
        }

        /// <summary>
        /// Sorts the configured dimensions by their numeric Order, skips the consolidated dimension
        /// and keeps only those present in dimDomArcs. All of them go to one side, chosen by
        /// DimensionPosition. Example: X with Order 2 and Y with Order 1, both present, with
        /// position Top, gives the top list Y, X.
        /// </summary>
        public void GetDimensionInOrder(TableXmlSheetLayout tbX, Dictionary<string, List<string>> dimDomArcs, List<string> lftDimHrefs, List<string> topDimHrefs)
        {
            if (tbX.Dimension != null)
            {
                var tb = tbX.Dimension.OrderBy(p => Convert.ToInt16(p.Order)).ToList();
                foreach (TableXmlSheetLayoutDimension dim in tb)
                {
                    if (dim.Href.ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                        continue;

                    foreach (string dimHref in dimDomArcs.Keys)
                    {
                        if (dim.Href == dimHref)
                        {
                            if (tbX.DimensionPosition == PlaceholderType.Left)
                            {
                                lftDimHrefs.Add(dim.Href);
                            }
                            else if (tbX.DimensionPosition == PlaceholderType.Top)
                            {
                                topDimHrefs.Add(dim.Href);
                            }
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the left-side value lists keyed by placeholder: #STDT# when dates are on the
        /// left, #PRIM# when primaries are on the left, and one key per left dimension href.
        /// Primaries expand the existing lists first and domains then expand everything again, so
        /// rows follow primary-then-domain order. PrimaryTagsLeft, DomainTagsLeft and lftPrimIndent
        /// are expanded the same way, so they stay aligned with the rows.
        /// </summary>
        public Dictionary<string, List<string>> GetLeftValues(TreeNode trnPr, TableXmlSheetLayout tbX, Dictionary<string, List<string>> dimDomArcs, List<string> lftDimHrefs, Dictionary<string, string> dimLabels, ref List<string> PrimaryTagsLeft, ref List<string> DomainTagsLeft, ref List<int> lftPrimIndent, bool IsDefTypedAxPres, string extLinkName)
        {
            Dictionary<string, List<string>> allValuesLeft = new Dictionary<string, List<string>>();
            if (tbX.DatePosition == PlaceholderType.Left)
            {
                List<string> lstDate = new List<string>();
                lstDate.Add("Current Year");
                allValuesLeft.Add("#STDT#", lstDate);
            }
            MinimumTagSheetsMinimumTagSheet minTagSht = null;
            // IsMinTag is also forced to true when the sheet minimum-tag list is null or empty. It
            // is passed on to GetPrimaryListsFromTreenode.
            bool IsMinTag = minTagBL.IsMinimumTaggingPresentInExtLink(extLinkName, ref minTagSht);
            if (CommonData.SheetMinTag.Items == null || CommonData.SheetMinTag.Items.Count == 0)
            {
                IsMinTag = true;

            }
            if (tbX.PrimaryPosition == PlaceholderType.Left)
            {
                List<string> prvalsleft = new List<string>();
                gsHelp.GetPrimaryListsFromTreenode(trnPr, ref PrimaryTagsLeft, ref prvalsleft, ref lftPrimIndent, true, IsMinTag);
                CombinePrimaryValues(ref allValuesLeft, prvalsleft, ref lftPrimIndent, ref PrimaryTagsLeft);
            }

            if (lftDimHrefs.Count > 0)
            {
                Dictionary<string, List<string>> allDomainPlaceholders = new Dictionary<string, List<string>>();
                // With ShowAllDomains true, every member combination is listed. When it is false,
                // singleDim is set and firstDim is false, so no dimension contributes members.
                // Each dimension then gets one value, Total for explicit ones, and the single
                // combination tag is made of 0 parts only.
                if (Convert.ToBoolean(tbX.Customization.ShowAllDomains))
                {
                    CreateDomainCombinations(tbX.Hypercube, dimDomArcs, dimLabels, lftDimHrefs, ref DomainTagsLeft, ref allDomainPlaceholders, false, false, IsDefTypedAxPres);
                }
                else
                {
                    CreateDomainCombinations(tbX.Hypercube, dimDomArcs, dimLabels, lftDimHrefs, ref DomainTagsLeft, ref allDomainPlaceholders, true, false, IsDefTypedAxPres);
                }

                // Same total-row rule as in CallCreateMultiple: an all-0 combination is added only
                // when some explicit dimension lacks Total.
                if (Convert.ToBoolean(tbX.Customization.TotalDomain))
                {
                    bool HasDefault = false;
                    List<string> totLst = allDomainPlaceholders.Keys.ToList();
                    foreach (string totPlc in totLst)
                    {
                        TaxonomyLoader.XsdElement xsd = txm.GetElementDetailByHref(totPlc);
                        if (xsd.TypedDomainRef == null)
                        {
                            List<string> Values = allDomainPlaceholders[totPlc];
                            if (!Values.Contains("Total"))
                            {
                                HasDefault = true;
                                break;
                            }
                        }
                    }
                    string totDomain = string.Empty;
                    if (HasDefault)
                    {
                        foreach (string totPlc in totLst)
                        {
                            List<string> Values = allDomainPlaceholders[totPlc];
                            TaxonomyLoader.XsdElement xsd = txm.GetElementDetailByHref(totPlc);
                            if (xsd.TypedDomainRef == null)
                            {
                                Values.Add("Total");
                                allDomainPlaceholders[totPlc] = Values;
                            }
                            else
                            {
                                if (IsDefTypedAxPres)
                                {
                                    Values.Add("Total");
                                }
                                else
                                {
                                    Values.Add(string.Empty);
                                }
                                allDomainPlaceholders[totPlc] = Values;
                            }
                            totDomain = "0" + DomainElement.S_DimCom + totDomain;
                        }
                        totDomain = totDomain.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                        DomainTagsLeft.Add(totDomain);
                    }
                }
                // Expands the primary and date lists so every row is paired with every domain
                // combination.
                CombineAllValuesWithDomainValues(ref allValuesLeft, allDomainPlaceholders, ref DomainTagsLeft, ref lftPrimIndent, ref PrimaryTagsLeft);
            }
            return allValuesLeft;
        }

        /// <summary>
        /// Top-side counterpart of GetLeftValues. It always adds #UNITSCALE#, adds #STDT# and
        /// #STDTENDTDATE# when dates are on top, and adds #PRIM# when primaries are on top, then
        /// expands them with the top dimension combinations. The indent list is local, because
        /// WriteLayoutPlaceholderValues applies indents only to the left primary column.
        /// </summary>
        public Dictionary<string, List<string>> GetTopValues(TreeNode trnPr, TableXmlSheetLayout tbX, Dictionary<string, List<string>> dimDomArcs, List<string> topDimHrefs, Dictionary<string, string> dimLabels, ref List<string> PrimaryTagsTop, ref List<string> DomainTagsTop, bool IsDefTypedAxPres, string extLinkName)
        {
            Dictionary<string, List<string>> allValuesTop = new Dictionary<string, List<string>>();
            if (tbX.DatePosition == PlaceholderType.Top)
            {
                List<string> lstDate1 = new List<string>();
                lstDate1.Add("Current Year");
                allValuesTop.Add("#STDT#", lstDate1);
                List<string> lstDate2 = new List<string>();
                lstDate2.Add("Current Year - Current Year");
                allValuesTop.Add("#STDTENDTDATE#", lstDate2);
            }
            // Unit-scale is added whatever the date position. Before any expansion, each of these
            // lists holds exactly one value.
            List<string> lstUnitScale = new List<string>();
            lstUnitScale.Add("Unit - Scale");
            allValuesTop.Add("#UNITSCALE#", lstUnitScale);
            MinimumTagSheetsMinimumTagSheet minTagSht = null;
            bool IsMinTag = minTagBL.IsMinimumTaggingPresentInExtLink(extLinkName, ref minTagSht);
            if (CommonData.SheetMinTag.Items == null || CommonData.SheetMinTag.Items.Count == 0)
            {
                IsMinTag = true;

            }
            List<int> prIndValTop = new List<int>();
            if (tbX.PrimaryPosition == PlaceholderType.Top)
            {
                List<string> prvalstop = new List<string>();
                gsHelp.GetPrimaryListsFromTreenode(trnPr, ref PrimaryTagsTop, ref prvalstop, ref prIndValTop, false, IsMinTag);
                CombinePrimaryValues(ref allValuesTop, prvalstop, ref prIndValTop, ref PrimaryTagsTop);
            }
            if (topDimHrefs.Count > 0)
            {
                Dictionary<string, List<string>> allDomainPlaceholders = new Dictionary<string, List<string>>();
                if (Convert.ToBoolean(tbX.Customization.ShowAllDomains))
                    CreateDomainCombinations(tbX.Hypercube, dimDomArcs, dimLabels, topDimHrefs, ref DomainTagsTop, ref allDomainPlaceholders, false, false, IsDefTypedAxPres);
                else
                    CreateDomainCombinations(tbX.Hypercube, dimDomArcs, dimLabels, topDimHrefs, ref DomainTagsTop, ref allDomainPlaceholders, true, false, IsDefTypedAxPres);

                if (Convert.ToBoolean(tbX.Customization.TotalDomain))
                {
                    bool HasDefault = false;
                    List<string> totLst = allDomainPlaceholders.Keys.ToList();
                    foreach (string totPlc in totLst)
                    {
                        TaxonomyLoader.XsdElement xsd = txm.GetElementDetailByHref(totPlc);
                        if (xsd.TypedDomainRef == null)
                        {
                            List<string> Values = allDomainPlaceholders[totPlc];
                            if (!Values.Contains("Total"))
                            {
                                HasDefault = true;
                                break;
                            }
                        }
                    }

                    string totDomain = string.Empty;
                    if (HasDefault)
                    {
                        foreach (string totPlc in totLst)
                        {
                            List<string> Values = allDomainPlaceholders[totPlc];
                            TaxonomyLoader.XsdElement xsd = txm.GetElementDetailByHref(totPlc);
                            if (xsd.TypedDomainRef == null)
                            {
                                Values.Add("Total");
                                allDomainPlaceholders[totPlc] = Values;
                            }
                            else
                            {
                                if (IsDefTypedAxPres)
                                {
                                    Values.Add("Total");
                                }
                                else
                                {
                                    Values.Add(string.Empty);
                                }
                                allDomainPlaceholders[totPlc] = Values;
                            }
                            totDomain = "0" + DomainElement.S_DimCom + totDomain;
                        }
                        totDomain = totDomain.TrimEnd(DomainElement.S_DimCom.ToCharArray());
                        DomainTagsTop.Add(totDomain);
                    }
                }
                CombineAllValuesWithDomainValues(ref allValuesTop, allDomainPlaceholders, ref DomainTagsTop, ref prIndValTop, ref PrimaryTagsTop);
            }
            return allValuesTop;
        }

        /// <summary>
        /// Builds a tuple layout that starts at column D, four rows below startRow. TupleLayout
        /// generates the child layout and ids for the tuple element; the layout information is then
        /// written, formatted and given meta information. Customization comes from the sheet
        /// description rather than a layout description, and startRow ends four rows below the
        /// layout's end row.
        /// </summary>
        public LayoutDetails AddTupleLayout(Worksheet ws, TableXmlSheet shtX, string hypHref, TaxonomyLoader.XsdElement tuple, LayoutTreeNode lytTreeNode, int lytIndex, ref int startRow)
        {
            LayoutEditorBL lytEdt = new LayoutEditorBL();
            LayoutDetails lyt = new LayoutDetails();
            lyt.LayoutID = Guid.NewGuid().ToString();
            lyt.LayoutName = shtX.SheetName + "_" + (lytIndex + 1);
            lyt.MandatoryOption = "NotMandatory";
            lyt.LayoutCustomDate = false;
            lyt.IsActive = true;
            lyt.LayoutHycHref = hypHref;
            lyt.LayoutIndex = lytIndex;
            lyt.LytCustomization = shtX.Customization;
            lyt.LayoutType = lytTreeNode.LayoutType;
            lyt.LayoutTypeValue = lytTreeNode.LayoutTypeValue;
            TupleLayout tpl = new TupleLayout(ws, ExtensionMethods.Asc("D"), startRow + 4);
            lyt.StartCol = "D";
            lyt.StartRow = startRow + 4;
            lyt.LayoutAbsPrHref = lytTreeNode.AbsPrimEl;
            tpl.GenerateTupleChildLayout(tuple, null, ref lyt);
            tpl.GenerateIdsForLayout(lyt);

            lyt.WriteLayoutInformation(ref ws);
            gfm.FormatLayout(ws, lyt, shtX.LinkName);
            gfm.WhiteLayoutMetaInfo(ws, lyt);
            startRow = lyt.EndRow + 4;
            return lyt;
        }

        /// <summary>
        /// Fixes the layout geometry. Left placeholders take columns from D rightwards: #PRIM#, one
        /// #DOM# per left dimension, the user-label and serial columns when enabled, then #STDT#
        /// and #ENDT#. Top placeholders take rows downward from the start row in the same way,
        /// using #STDTENDTDATE#, #UNITSCALE#, #STDT# and #ENDT# for dates. The data table starts
        /// one column right of the last left placeholder and one row below the last top one. Values
        /// are copied into allValuesLeft by column letter and into allValuesTop by row number.
        /// </summary>
        public LayoutDetails WriteLayoutPlaceholders(Worksheet ws, TableXmlSheet shtX, TableXmlSheetLayout tbX, LayoutTreeNode lytTreeNode, Dictionary<string, List<string>> allValuesTop1,
            Dictionary<string, List<string>> allValuesLeft1, List<string> lftDimHrefs, List<string> topDimHrefs, int lytIndex,
            Dictionary<int, List<string>> allValuesTop, Dictionary<string, List<string>> allValuesLeft, Dictionary<string, string> dictPosDimen, ref int startRow)
        {
            LayoutDetails tblDetails = new LayoutDetails();
            tblDetails.LayoutID = Guid.NewGuid().ToString();
            // Textblock layouts get a _TBLYT suffix; sheet Notes at index 0 gives Notes_1_TBLYT.
            if (lytTreeNode.LayoutType == "LytTxb")
            {
                tblDetails.LayoutName = shtX.SheetName + "_" + ((lytIndex + 1) + "_TBLYT");
            }
            else
            {
                tblDetails.LayoutName = shtX.SheetName + "_" + ((lytIndex + 1));
            }
            tblDetails.MandatoryOption = "NotMandatory";
            tblDetails.IsActive = true;
            tblDetails.LayoutHycHref = tbX.Hypercube;
            tblDetails.LayoutIndex = lytIndex;
            if (lytTreeNode.LayoutType == null)
            {
                tblDetails.LayoutType = string.Empty;
                tblDetails.LayoutTypeValue = string.Empty;
            }
            else
            {
                tblDetails.LayoutType = lytTreeNode.LayoutType;
                tblDetails.LayoutTypeValue = lytTreeNode.LayoutTypeValue;
            }
            tblDetails.LytCustomization = tbX.Customization;
            tblDetails.LayoutAbsPrHref = lytTreeNode.AbsPrimEl;
            tblDetails.StartCol = "D";
            // Example: startRow 5 gives a layout start row of 9.
            tblDetails.StartRow = startRow + 4;
            tblDetails.IsRoot = true;
            List<Placeholder> placeholdersTop = new List<Placeholder>();
            List<Placeholder> placeholdersLeft = new List<Placeholder>();
            Placeholder plc1 = new Placeholder();
            if (tbX.PrimaryPosition == PlaceholderType.Left)
            {
                plc1.PlaceholderId = "#PRIM#";
                plc1.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count);
                plc1.EndCol = plc1.StartCol;
                placeholdersLeft.Add(plc1);
                // Left values are copied only when the key exists. The top side reads its keys
                // directly and expects them to be present.
                if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0 && allValuesLeft1.ContainsKey("#PRIM#"))
                {
                    allValuesLeft.Add(plc1.StartCol, allValuesLeft1["#PRIM#"]);
                }
            }
            else if (tbX.PrimaryPosition == PlaceholderType.Top)
            {
                plc1.PlaceholderId = "#PRIM#";
                plc1.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                plc1.EndRow = plc1.StartRow;
                placeholdersTop.Add(plc1);
                allValuesTop.Add(plc1.StartRow, allValuesTop1["#PRIM#"]);
            }

            if (tbX.Dimension != null)
            {
                foreach (string dim in lftDimHrefs)
                {
                    Placeholder plcDim = new Placeholder();
                    plcDim.PlaceholderId = "#DOM#";
                    plcDim.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count);
                    plcDim.EndCol = plcDim.StartCol;
                    // dictPosDimen keys are column letters for left dimensions and row numbers as
                    // strings for top ones. WriteLayoutPlaceholderValues looks them up the same
                    // way.
                    dictPosDimen.Add(plcDim.StartCol, dim);
                    placeholdersLeft.Add(plcDim);
                    if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0 && allValuesLeft1.ContainsKey(dim))
                    {
                        allValuesLeft.Add(plcDim.StartCol, allValuesLeft1[dim]);
                    }
                }
                foreach (string dim in topDimHrefs)
                {
                    Placeholder plcDim = new Placeholder();
                    plcDim.PlaceholderId = "#DOM#";
                    plcDim.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                    plcDim.EndRow = plcDim.StartRow;
                    dictPosDimen.Add(plcDim.StartRow.ToString(), dim);
                    placeholdersTop.Add(plcDim);
                    allValuesTop.Add(plcDim.StartRow, allValuesTop1[dim]);
                }
            }
            // User-label and serial placeholders are added only for links listed in
            // _DeftLblColSheets. Textblock layouts get them only when the ShowCmpnyLblForTextblock
            // setting is true, and a missing setting converts to false.
            if (CommonData._DeftLblColSheets != null)
            {
                if (CommonData._DeftLblColSheets.Contains(shtX.LinkName))
                {
                    bool showDefLblUsr = Convert.ToBoolean(ConfigurationManager.AppSettings["ShowCmpnyLblForTextblock"]);
                    if ((tbX.PrimaryPosition == PlaceholderType.Left && (tblDetails.LayoutType != "LytTxb" || showDefLblUsr)))
                    {
                        Placeholder usrLblPlc = new Placeholder();
                        usrLblPlc.PlaceholderId = "#PRMUSRLBL#";
                        usrLblPlc.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count);
                        usrLblPlc.EndCol = usrLblPlc.StartCol;
                        placeholdersLeft.Add(usrLblPlc);

                        Placeholder serial = new Placeholder();
                        serial.PlaceholderId = "#SERIAL#";
                        serial.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count);
                        serial.EndCol = serial.StartCol;
                        placeholdersLeft.Add(serial);

                    }
                    else if (tbX.PrimaryPosition == PlaceholderType.Top && (tblDetails.LayoutType != "LytTxb" || showDefLblUsr))
                    {
                        Placeholder usrLblPlc = new Placeholder();
                        usrLblPlc.PlaceholderId = "#PRMUSRLBL#";
                        usrLblPlc.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                        usrLblPlc.EndRow = usrLblPlc.StartRow;
                        placeholdersTop.Add(usrLblPlc);

                        Placeholder serial = new Placeholder();
                        serial.PlaceholderId = "#SERIAL#";
                        serial.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                        serial.EndRow = serial.StartRow;
                        placeholdersTop.Add(serial);
                    }

                    if (lftDimHrefs.Count > 0)
                    {
                        Placeholder usrLblPlc = new Placeholder();
                        usrLblPlc.PlaceholderId = "#DIMUSRLBL#";
                        usrLblPlc.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count);
                        usrLblPlc.EndCol = usrLblPlc.StartCol;
                        placeholdersLeft.Add(usrLblPlc);
                    }

                    if (topDimHrefs.Count > 0)
                    {
                        Placeholder usrLblPlc = new Placeholder();
                        usrLblPlc.PlaceholderId = "#DIMUSRLBL#";
                        usrLblPlc.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                        usrLblPlc.EndRow = usrLblPlc.StartRow;
                        placeholdersTop.Add(usrLblPlc);
                    }
                }
            }
            bool IsDatePos = true;
            // An empty DatePosition, set by FindOrCreateTblXml when dates are disallowed,
            // suppresses all date placeholders; textblocks never get them.
            if (tbX.DatePosition == string.Empty)
            {
                IsDatePos = false;
            }
            if (lytTreeNode.LayoutType != "LytTxb" && IsDatePos)
            {
                if (tbX.DatePosition == PlaceholderType.Left)
                {
                    Placeholder dtStart = new Placeholder();
                    dtStart.PlaceholderId = "#STDT#";
                    dtStart.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count);
                    dtStart.EndCol = dtStart.StartCol;
                    placeholdersLeft.Add(dtStart);
                    if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0 && allValuesLeft1.ContainsKey("#STDT#"))
                    {
                        allValuesLeft.Add(dtStart.StartCol, allValuesLeft1["#STDT#"]);
                    }

                    Placeholder dtEnd = new Placeholder();
                    dtEnd.PlaceholderId = "#ENDT#";
                    dtEnd.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count);
                    dtEnd.EndCol = dtEnd.StartCol;
                    placeholdersLeft.Add(dtEnd);
                    // #ENDT# is filled from the #STDT# list, because the value builders create no
                    // #ENDT# entry.
                    if (allValuesLeft1 != null && allValuesLeft1.Keys.Count > 0 && allValuesLeft1.ContainsKey("#STDT#"))
                    {
                        allValuesLeft.Add(dtEnd.StartCol, allValuesLeft1["#STDT#"]);
                    }
                }
                else if (tbX.DatePosition == PlaceholderType.Top)
                {
                    Placeholder StDateend = new Placeholder();
                    StDateend.PlaceholderId = "#STDTENDTDATE#";
                    StDateend.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                    StDateend.EndRow = StDateend.StartRow;
                    placeholdersTop.Add(StDateend);
                    allValuesTop.Add(StDateend.StartRow, allValuesTop1["#STDTENDTDATE#"]);

                    Placeholder unitscale = new Placeholder();
                    unitscale.PlaceholderId = "#UNITSCALE#";
                    unitscale.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                    unitscale.EndRow = unitscale.StartRow;
                    placeholdersTop.Add(unitscale);
                    allValuesTop.Add(unitscale.StartRow, allValuesTop1["#UNITSCALE#"]);

                    Placeholder dtStart = new Placeholder();
                    dtStart.PlaceholderId = "#STDT#";
                    dtStart.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                    dtStart.EndRow = dtStart.StartRow;
                    placeholdersTop.Add(dtStart);
                    allValuesTop.Add(dtStart.StartRow, allValuesTop1["#STDT#"]);

                    Placeholder dtEnd = new Placeholder();
                    dtEnd.PlaceholderId = "#ENDT#";
                    dtEnd.StartRow = tblDetails.StartRow + placeholdersTop.Count;
                    dtEnd.EndRow = dtEnd.StartRow;
                    placeholdersTop.Add(dtEnd);
                    allValuesTop.Add(dtEnd.StartRow, allValuesTop1["#STDT#"]);
                }
            }

            int leftValsCount = 0;
            int topValsCount = 0;
            if (allValuesLeft.Count > 0)
            {
                leftValsCount = allValuesLeft[allValuesLeft.Keys.ToList()[0]].Count;
            }
            if (allValuesTop.Count > 0)
            {
                topValsCount = allValuesTop[allValuesTop.Keys.ToList()[0]].Count;
            }
            // The +1 leaves one empty row between the last top placeholder and the table, and one
            // empty column after the last left placeholder. Example: start row 9 with four date
            // rows on top gives table start row 14. Two left placeholders at D and E give table
            // start column G.
            tblDetails.TablePlaceholder.StartRow = tblDetails.StartRow + placeholdersTop.Count + 1;
            // Table height is the length of the first left list; 10 values give rows 14 to 23.
            // With no left values, EndRow is one above StartRow.
            tblDetails.TablePlaceholder.EndRow = tblDetails.TablePlaceholder.StartRow + leftValsCount - 1;
            tblDetails.TablePlaceholder.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.StartCol) + placeholdersLeft.Count + 1);
            if (topValsCount > 0)
            {
                // Columns are found by column-number arithmetic through Asc/Chr, which name
                // columns past Z in two letters.
                tblDetails.TablePlaceholder.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.TablePlaceholder.StartCol) + topValsCount - 1);
            }
            else
            {
                tblDetails.TablePlaceholder.EndCol = tblDetails.TablePlaceholder.StartCol;
            }

            // Left placeholders span the table's rows. #PRIM# and #DOM# columns are 50 wide,
            // user-label and serial columns are 28 wide, and date columns keep their width.
            foreach (Placeholder plc in placeholdersLeft)
            {
                plc.StartRow = tblDetails.TablePlaceholder.StartRow;
                plc.EndRow = tblDetails.TablePlaceholder.EndRow;
                if (plc.PlaceholderId != "#PRIM#" && plc.PlaceholderId != "#DOM#")
                {
                    if (plc.PlaceholderId == "#PRMUSRLBL#" || plc.PlaceholderId == "#DIMUSRLBL#" || plc.PlaceholderId == "#SERIAL#")
                    {
                        ((Range)ws.Range[plc.StartCol + plc.StartRow, plc.StartCol + plc.EndRow]).EntireColumn.ColumnWidth = 28;
                    }
                }
                else
                {
                    ((Range)ws.Range[plc.StartCol + plc.StartRow, plc.StartCol + plc.EndRow]).EntireColumn.ColumnWidth = 50;
                }
            }
            // Top placeholders span the table's columns. #PRIM# and #DOM# rows are 50 high, and
            // every other top row is 20 high.
            foreach (Placeholder plc in placeholdersTop)
            {
                plc.StartCol = tblDetails.TablePlaceholder.StartCol;
                plc.EndCol = tblDetails.TablePlaceholder.EndCol;
                if (plc.PlaceholderId != "#PRIM#" && plc.PlaceholderId != "#DOM#")
                {
                    ((Range)ws.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.StartRow]).EntireRow.RowHeight = 20;
                }
                else
                {
                    ((Range)ws.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.StartRow]).EntireRow.RowHeight = 50;
                }
            }
            // Each data column of the table gets width 22.
            for (int cont = ExtensionMethods.Asc(tblDetails.TablePlaceholder.StartCol); cont <= ExtensionMethods.Asc(tblDetails.TablePlaceholder.EndCol); cont++)
            {
                ((Range)ws.Range[ExtensionMethods.Chr(cont) + tblDetails.TablePlaceholder.StartRow]).EntireColumn.ColumnWidth = 22;
            }

            tblDetails.Placeholders.AddRange(placeholdersLeft);
            tblDetails.Placeholders.AddRange(placeholdersTop);

            // The end row and column sit one past the table, covering the row below and the column
            // to the right, where hyperlinks and instructions are written.
            tblDetails.EndRow = tblDetails.TablePlaceholder.EndRow + 1;
            tblDetails.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(tblDetails.TablePlaceholder.EndCol) + 1);
            LayoutEditorBL lytEdt = new LayoutEditorBL();
            lytEdt.PrintLayoutToTheSheet(tblDetails, shtX.SheetName);
            return tblDetails;
        }

        /// <summary>
        /// Fills the cells located by WriteLayoutPlaceholders. It writes primary and domain tags
        /// along the table, See details hyperlinks for elements with element links on this sheet,
        /// and every placeholder value list. It also sets primary indents and bold headers. For
        /// each #DOM# placeholder it writes the hypercube and dimension hrefs joined by
        /// S_HycDimDom, and CallCreateMultiple reads that cell back to format typed-member cells.
        /// </summary>
        public void WriteLayoutPlaceholderValues(Worksheet ws, LayoutDetails lytDetails,
            List<string> PrimaryTagsLeft, List<string> PrimaryTagsTop,
            List<string> DomainTagsLeft, List<string> DomainTagsTop,
            Dictionary<string, List<string>> allValuesLeft, Dictionary<int, List<string>> allValuesTop, List<int> lftPrimIndent, Dictionary<string, string> dictPosDimen, TaxonomyLoader.TaxonomyManaging txm)
        {
            string sheetLinkName = TableXml.GetExtLinkFromSheetName(ws.Name);
            string shtTitle = ws.Name;
            #region Writing Values in Placeholder
            string primaryCol = string.Empty;
            int primaryRowTop = 0;
            // Left primary tags are written one per table row from the tag list, so the list needs
            // an entry for every row. The See details hyperlink goes in the column right of the
            // table.
            if (PrimaryTagsLeft.Count > 0)
            {
                primaryCol = lytDetails.GetLeftPrimaryCol();
                string domainCol = lytDetails.GetPrecedencePlaceholder("#PRIM#").StartCol;
                string LblUsrcol = ExtensionMethods.Chr(ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol) + 1);
                for (int cont = lytDetails.TablePlaceholder.StartRow; cont <= lytDetails.TablePlaceholder.EndRow; cont++)
                {
                    ws.Range[primaryCol + cont].Value2 = PrimaryTagsLeft[cont - lytDetails.TablePlaceholder.StartRow];
                    if (!string.IsNullOrEmpty(PrimaryTagsLeft[cont - lytDetails.TablePlaceholder.StartRow]))
                    {
                        PrimaryElement primEle = new PrimaryElement();
                        primEle.SetElHrfLabRol(PrimaryTagsLeft[cont - lytDetails.TablePlaceholder.StartRow]);
                        var elId = ExtensionMethods.ElementId(primEle.ElHref);
                        // Element links match on element id, ignoring case, and on ELRName equal
                        // to the worksheet name.
                        if (CommonData._lstElementLink.Find(delegate (ElementLink p) { return (p.ElementId.ToLower() == elId.ToLower() && p.ELRName == shtTitle); }) != null)
                        {
                            // The cell is cleared before the hyperlink is added, so any earlier
                            // content there is removed.
                            ws.Range[LblUsrcol + cont].Clear();
                            ws.Hyperlinks.Add(ws.Range[LblUsrcol + cont], string.Empty, string.Empty, LngLbl.Get("See details", CommonData._ToolLanguage), LngLbl.Get("See details", CommonData._ToolLanguage));
                        }
                    }
                }
            }
            // Top primary tags are written one per table column. The hyperlink goes in the row
            // above the table, and only while the #PRIM# row is not hidden.
            if (PrimaryTagsTop.Count > 0)
            {
                primaryRowTop = lytDetails.GetTopPrimaryRow();
                int domainRowTop = lytDetails.GetPrecedencePlaceholder("#PRIM#").StartRow;
                int lblusrRowTop = lytDetails.TablePlaceholder.StartRow - 1;
                var stDtendDt = lytDetails.GetPrecedencePlaceholder("#PRIM#");

                for (int cont = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); cont <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); cont++)
                {
                    ws.Range[ExtensionMethods.Chr(cont) + primaryRowTop].Value2 = PrimaryTagsTop[cont - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                    if (!string.IsNullOrEmpty(PrimaryTagsTop[cont - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)]))
                    {
                        PrimaryElement primEle = new PrimaryElement();
                        primEle.SetElHrfLabRol(PrimaryTagsTop[cont - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)]);
                        var elId = ExtensionMethods.ElementId(primEle.ElHref);
                        if (CommonData._lstElementLink.Find(delegate (ElementLink p) { return (p.ElementId.ToLower() == elId.ToLower() && p.ELRName == shtTitle); }) != null)
                        {
                            if (!Convert.ToBoolean(ws.Range[stDtendDt.StartCol + stDtendDt.StartRow].EntireRow.Hidden))
                            {
                                ws.Range[ExtensionMethods.Chr(cont) + lblusrRowTop].Clear();
                                ws.Hyperlinks.Add(ws.Range[ExtensionMethods.Chr(cont) + lblusrRowTop], string.Empty, string.Empty, LngLbl.Get("See details", CommonData._ToolLanguage), LngLbl.Get("See details", CommonData._ToolLanguage));
                            }
                        }
                    }
                }
            }

            if (DomainTagsLeft.Count > 0)
            {
                primaryCol = lytDetails.GetLeftDomainCol();
                // The cell just above the left domain column is blanked before the tags are
                // written.
                ws.Range[primaryCol + (lytDetails.TablePlaceholder.StartRow - 1)].Value2 = string.Empty;
                for (int cont = lytDetails.TablePlaceholder.StartRow; cont <= lytDetails.TablePlaceholder.EndRow; cont++)
                {
                    ws.Range[primaryCol + cont].Value2 = DomainTagsLeft[cont - lytDetails.TablePlaceholder.StartRow];
                }
            }
            if (DomainTagsTop.Count > 0)
            {
                primaryRowTop = lytDetails.GetTopDomainRow();
                for (int cont = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); cont <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); cont++)
                {
                    ws.Range[ExtensionMethods.Chr(cont) + primaryRowTop].Value2 = DomainTagsTop[cont - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                }
            }
            #endregion

            #region Placeholder Writing

            #region Writing Formula and HREF
            // Left keys are column letters, and each list is written down the table rows starting
            // from its first entry.
            foreach (string dim in allValuesLeft.Keys)
            {
                List<string> valuesLeft = allValuesLeft[dim];
                if (valuesLeft.Count > 0)
                {
                    for (int cont = lytDetails.TablePlaceholder.StartRow; cont <= lytDetails.TablePlaceholder.EndRow; cont++)
                    {
                        ws.Range[dim + cont].Value2 = valuesLeft[cont - lytDetails.TablePlaceholder.StartRow];
                    }
                }

                #region Writing Href for Dimension
                // The placeholder in that column decides the extra formatting: indents for
                // primaries, and header layout plus dimension href for domains.
                Placeholder pldim = null;
                foreach (Placeholder plc in lytDetails.Placeholders)
                {
                    if (lytDetails.IsPlaceholderVertical(plc))
                    {
                        if (plc.StartCol == dim)
                        {
                            pldim = plc;
                            break;
                        }
                    }
                }
                if (pldim != null)
                {
                    if (pldim.PlaceholderId == "#PRIM#")
                    {
                        for (int rn = pldim.StartRow; rn <= pldim.EndRow; rn++)
                        {
                            // After the Combine helpers, lftPrimIndent is aligned row by row with
                            // PrimaryTagsLeft, so each row gets its own indent level.
                            int ind = lftPrimIndent[rn - pldim.StartRow];
                            ws.Range[pldim.StartCol + rn].IndentLevel = ind;
                        }
                        ws.Range[pldim.StartCol + (pldim.StartRow - 1)].Font.Bold = true;
                    }
                    else if (pldim.PlaceholderId == "#DOM#")
                    {
                        ws.Range[pldim.StartCol + (pldim.StartRow - 1)].WrapText = true;
                        string pos = dictPosDimen[dim];
                        string lbl = string.Empty;

                        if (pos.Split('#')[1] != "cma_LanguageAxis" && pos.Split('#')[1] != TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                        {
                            if (CommonData._CustomFormulaSheet == null || CommonData._CustomFormulaSheet.Find(p => !string.IsNullOrEmpty(p.SourceDimension) && p.SourceSheet == ws.Name) == null)
                            {
                                lbl = "Edit " + txm.GetLabelValue(dictPosDimen[dim], "http://www.xbrl.org/2003/role/label");
                            }
                        }
                        ws.Range[pldim.StartCol + (pldim.StartRow - 1)].VerticalAlignment = XlVAlign.xlVAlignTop;

                        // The top domain row of this column receives the hypercube href, the
                        // separator and the dimension href; this cell is later read back through
                        // DomainElement.
                        ws.Range[pldim.StartCol + lytDetails.GetTopDomainRow()].Value2 = lytDetails.LayoutHycHref + DomainElement.S_HycDimDom + dictPosDimen[dim];
                    }
                }
                #endregion
            }
            // Top keys are row numbers, and each list is written across the table columns.
            foreach (int dim in allValuesTop.Keys)
            {
                List<string> valuesTop = allValuesTop[dim];
                if (valuesTop.Count > 0)
                {
                    for (int cont = ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol); cont <= ExtensionMethods.Asc(lytDetails.TablePlaceholder.EndCol); cont++)
                    {
                        ws.Range[ExtensionMethods.Chr(cont) + dim].Value2 = valuesTop[cont - ExtensionMethods.Asc(lytDetails.TablePlaceholder.StartCol)];
                    }
                }
                #region Writing Href for Dimension
                Placeholder pldim = null;
                foreach (Placeholder plc in lytDetails.Placeholders)
                {
                    if (lytDetails.IsPlaceholderHorizontal(plc))
                    {
                        if (plc.StartRow == dim)
                        {
                            pldim = plc;
                            break;
                        }
                    }
                }
                if (pldim != null)
                {
                    if (pldim.PlaceholderId == "#PRIM#")
                    {
                        // The label cell just left of the table on that row is made bold and
                        // right-aligned.
                        ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(pldim.StartCol) - 1) + pldim.StartRow].Font.Bold = true;
                        ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(pldim.StartCol) - 1) + pldim.StartRow].HorizontalAlignment = XlHAlign.xlHAlignRight;
                    }
                    else if (pldim.PlaceholderId == "#DOM#")
                    {
                        ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(pldim.StartCol) - 1) + pldim.StartRow].WrapText = true;
                        ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(pldim.StartCol) - 1) + pldim.StartRow].Font.Bold = true;
                        ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(pldim.StartCol) - 1) + pldim.StartRow].HorizontalAlignment = XlHAlign.xlHAlignRight;
                        ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(pldim.StartCol) - 1) + pldim.StartRow].VerticalAlignment = XlVAlign.xlVAlignTop;

                        string pos = dictPosDimen[dim.ToString()];
                        string lbl = string.Empty;
                        // An Edit hyperlink naming the dimension is added, except for the language
                        // axis and the consolidated dimension. It is added only when no custom
                        // formula with a source dimension targets this sheet. The id is the text
                        // after '#' in the href.
                        if (pos.Split('#')[1] != "cma_LanguageAxis" && pos.Split('#')[1] != TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                        {
                            if (CommonData._CustomFormulaSheet == null || CommonData._CustomFormulaSheet.Find(p => !string.IsNullOrEmpty(p.SourceDimension) && p.SourceSheet == ws.Name) == null)
                            {
                                lbl = "Edit " + txm.GetLabelValue(dictPosDimen[dim.ToString()], "http://www.xbrl.org/2003/role/label");
                                ws.Hyperlinks.Add(ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(pldim.StartCol) - 1) + pldim.StartRow], string.Empty, string.Empty, lbl, lbl);
                            }
                        }

                        // The dimension href is stored in the left domain column on the same row.
                        ws.Range[lytDetails.GetLeftDomainCol() + pldim.StartRow].Value2 = lytDetails.LayoutHycHref + DomainElement.S_HycDimDom + dictPosDimen[dim.ToString()];
                    }
                }
                #endregion
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// With primaries on the left, hides the first RowsToHide table rows. One more row is
        /// hidden when the layout has a top #DOM# and a left #PRIM# and its start column holds a
        /// cell ending in [line items]. Example: RowsToHide 2 plus the marker hides the first three
        /// table rows. With dates on top, the separate #STDT# and #ENDT# rows are hidden, leaving
        /// the combined start-end row visible.
        /// </summary>
        public void HideRows(Worksheet ws, LayoutDetails lytDetails, TableXmlSheetLayout tbX, LayoutTreeNode trnLayoutNode)
        {
            int rowCount = trnLayoutNode.RowsToHide;
            if (tbX.PrimaryPosition == PlaceholderType.Left)
            {
                if (lytDetails.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top).Count > 0 && lytDetails.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Left).Count > 0)
                {
                    for (int startRows = lytDetails.StartRow; startRows <= lytDetails.EndRow; startRows++)
                    {
                        string str = Convert.ToString(ws.Range[lytDetails.StartCol + startRows].Value2);
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (str.EndsWith("[line items]"))
                            {
                                rowCount = rowCount + 1;
                                break;
                            }
                        }
                    }
                }
                while (rowCount > 0)
                {
                    // Rows are hidden from the last counted row back to the first table row.
                    ws.Range[lytDetails.TablePlaceholder.StartCol + (lytDetails.TablePlaceholder.StartRow + rowCount - 1)].EntireRow.Hidden = true;
                    rowCount--;
                }

            }
            if (tbX.DatePosition == PlaceholderType.Top)
            {
                foreach (Placeholder plc in lytDetails.TopPlaceholders())
                {
                    if (plc.PlaceholderId == "#STDT#" || plc.PlaceholderId == "#ENDT#")
                    {
                        ws.Range[lytDetails.GetActualStartCol() + plc.StartRow].EntireRow.Hidden = true;
                    }
                }
            }
        }

        public void FreezePanes(Worksheet ws, LayoutDetails lytDetails, string shtGroup)
        {
            if ((lytDetails.LayoutType != "LytTxb") && (shtGroup.ToUpper() == "Statements"))
            {
                Range rg;
                int startRow = lytDetails.TablePlaceholder.StartRow;

                while (true)
                {
                    rg = ws.Range[lytDetails.TablePlaceholder.StartCol + startRow, lytDetails.TablePlaceholder.EndCol + startRow].EntireRow;
                    if (!rg.Hidden)
                        break;
                    else
                        startRow = startRow + 1;
                }

                rg.Select();
                CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = true;
            }
        }

        #region For Specific Columns Domains

        /// <summary>
        /// Pairs every existing row with every domain combination. Each value in the existing lists
        /// is repeated countLb times in a row, and primary tags and indents are repeated alongside
        /// #PRIM#. The domain tags and each domain list are then repeated as whole blocks. Example:
        /// primaries P1,P2 with combinations a,b,c give #PRIM# P1,P1,P1,P2,P2,P2 and domains
        /// a,b,c,a,b,c. Nothing changes when there are no combinations.
        /// </summary>
        private void CombineAllValuesWithDomainValues(ref Dictionary<string, List<string>> allValuesLeft, Dictionary<string, List<string>> allLftDomPlcValues, ref List<string> DomainTagsLeft, ref List<int> lftPrimIndent, ref List<string> PrimaryTagsLeft)
        {
            List<string> placeHolders = allValuesLeft.Keys.ToList();
            int countLb = 0;
            if (allLftDomPlcValues.Count > 0)
            {
                countLb = allLftDomPlcValues[allLftDomPlcValues.Keys.ToList()[0]].Count;
            }
            if (countLb == 0)
            {
                return;
            }
            List<string> PlaceHolderKeys = allLftDomPlcValues.Keys.ToList();
            foreach (string plc in placeHolders)
            {
                List<string> LftDomValues = allValuesLeft[plc];
                // The bound is re-read as the list grows, and cont jumps by countLb to the next
                // original value.
                for (int cont = 0; cont < LftDomValues.Count; cont = cont + countLb)
                {
                    for (int cont1 = 1; cont1 < countLb; cont1++)
                    {
                        if (plc == "#PRIM#")
                        {
                            lftPrimIndent.Insert(cont, lftPrimIndent[cont]);
                            PrimaryTagsLeft.Insert(cont, PrimaryTagsLeft[cont]);
                        }
                        LftDomValues.Insert(cont, LftDomValues[cont]);
                    }
                }
                allValuesLeft[plc] = LftDomValues;
            }
            // loopCount is the number of original rows, the expanded length divided by countLb.
            // With no existing keys it is 0, and the domain lists are added without repeating.
            int loopCount = 0;
            if (placeHolders.Count > 0)
            {
                loopCount = allValuesLeft[placeHolders[0]].Count / countLb;
            }

            if (loopCount > 1)
            {
                List<string> TempValuesInMemory1Dom1 = new List<string>();
                foreach (string str in DomainTagsLeft)
                {
                    TempValuesInMemory1Dom1.Add(str);
                }

                for (int cont = 1; cont < loopCount; cont++)
                {
                    if (DomainTagsLeft.Count > 0)
                        DomainTagsLeft.AddRange(TempValuesInMemory1Dom1);
                }
            }

            foreach (string plc in PlaceHolderKeys)
            {
                List<string> values = allLftDomPlcValues[plc];
                loopCount = 0;
                if (placeHolders.Count > 0)
                {
                    loopCount = allValuesLeft[placeHolders[0]].Count / countLb;
                }
                if (loopCount > 1)
                {
                    List<string> TempValuesLHS1 = new List<string>();
                    foreach (string str in values)
                    {
                        TempValuesLHS1.Add(str);
                    }

                    for (int cont = 1; cont < loopCount; cont++)
                    {
                        values.AddRange(TempValuesLHS1);
                    }
                }
                allValuesLeft.Add(plc, values);
            }
        }
        /// <summary>
        /// Same expansion with primaries as the inner level. Each existing value is repeated once
        /// per primary; the primary values, tags and indents are then repeated as blocks and stored
        /// under #PRIM#. Example: #STDT# X,Y with primaries P1,P2,P3 gives X,X,X,Y,Y,Y and #PRIM#
        /// P1,P2,P3,P1,P2,P3. With no primaries nothing is added, so no #PRIM# key exists.
        /// </summary>
        private void CombinePrimaryValues(ref Dictionary<string, List<string>> allValuesLeft, List<string> prvals, ref List<int> lftPrimIndent, ref List<string> primTagValues)
        {
            if (prvals.Count == 0)
            {
                return;
            }
            List<string> placeHolders = allValuesLeft.Keys.ToList();
            foreach (string plc in placeHolders)
            {
                List<string> values = allValuesLeft[plc];
                for (int cont = 0; cont < values.Count; cont = cont + prvals.Count)
                {
                    for (int cont1 = 1; cont1 < prvals.Count; cont1++)
                    {
                        values.Insert(cont, values[cont]);
                    }
                }
                allValuesLeft[plc] = values;
            }
            int loopCount = 0;
            if (placeHolders.Count > 0)
            {
                loopCount = allValuesLeft[placeHolders[0]].Count / prvals.Count;
            }


            if (loopCount > 1)
            {
                List<string> TempValues = new List<string>();
                foreach (string str in prvals)
                {
                    TempValues.Add(str);
                }

                List<string> TempValues1 = new List<string>();
                foreach (string str in primTagValues)
                {
                    TempValues1.Add(str);
                }

                List<int> lftPrimIndent1 = new List<int>();
                foreach (int ints in lftPrimIndent)
                {
                    lftPrimIndent1.Add(ints);
                }

                for (int cont = 1; cont < loopCount; cont++)
                {
                    prvals.AddRange(TempValues);
                    if (primTagValues.Count > 0)
                        primTagValues.AddRange(TempValues1);
                    if (lftPrimIndent.Count > 0)
                        lftPrimIndent.AddRange(lftPrimIndent1);
                }
            }

            // The prvals list itself is stored, so its expansion above is what the caller sees
            // under #PRIM#.
            allValuesLeft.Add("#PRIM#", prvals);
        }

        /// <summary>
        /// Builds one list per dimension, all of equal length, whose positions together form the
        /// member combinations, plus domainTags with one tag per combination. A tag joins
        /// hypercube, dimension and member with S_HycDimDom, and these parts are combined across
        /// dimensions with S_DimCom. Each dimension after the first adds one blank entry per group,
        /// tagged 0. Dimensions with no members get filler values and a 0 part. With more than two
        /// dimensions some mixed combinations are dropped, and blanks on explicit dimensions become
        /// Total at the end.
        /// </summary>
        public void CreateDomainCombinations(string hycName, Dictionary<string, List<string>> dimDomArcs, Dictionary<string, string> dimLabels, List<string> dimHrefs, ref List<string> domainTags, ref Dictionary<string, List<string>> allPlcValues, bool singleDim, bool firstDim, bool IsDefTypedAxPres)
        {
            allPlcValues = new Dictionary<string, List<string>>();
            int totalValues = 0;
            domainTags = new List<string>();
            List<string> tempDimHrefs = new List<string>();
            foreach (string dh in dimHrefs)
            {
                List<string> lstPlaceHolders = new List<string>();
                List<string> DomValues = new List<string>();
                // Members are taken from every dimension when singleDim is false. When it is true,
                // they are taken only from the first dimension, and only if firstDim is true.
                if (!singleDim || firstDim)
                {
                    List<string> lstDomHrefs = dimDomArcs[dh];
                    foreach (string dd in lstDomHrefs)
                    {
                        lstPlaceHolders.Add(hycName + DomainElement.S_HycDimDom + dh + DomainElement.S_HycDimDom + dd);
                        DomValues.Add(dimLabels[dd]);
                    }
                }
                // Cleared after the first dimension, so only that one can use firstDim.
                firstDim = false;
                // A dimension with no members is set aside and filled once the combination count
                // is known.
                if (DomValues.Count == 0)
                {
                    tempDimHrefs.Add(dh);
                }
                else
                {
                    totalValues = 0;
                    bool mergeCode = false;
                    if (domainTags.Count > 0)
                        mergeCode = true;
                    List<string> tagkeys = allPlcValues.Keys.ToList();

                    // Each existing value is repeated so it appears once per new member plus once
                    // for the blank entry. Example: dimension A with a1,a2 followed by B with
                    // b1,b2 turns A into a1,a1,a1,a2,a2,a2. domainTags is expanded the same way,
                    // with the first key only.
                    foreach (string tagkey in tagkeys)
                    {
                        List<string> Values = allPlcValues[tagkey];
                        for (int cont = 0; cont < Values.Count; cont = cont + DomValues.Count + 1)
                        {
                            for (int cont1 = 0; cont1 < DomValues.Count; cont1++)
                            {
                                Values.Insert(cont, Values[cont]);
                                if (mergeCode)
                                    domainTags.Insert(cont, domainTags[cont]);
                            }
                        }
                        mergeCode = false;
                        totalValues = Values.Count;
                        allPlcValues[tagkey] = Values;
                    }
                    // For a second or later dimension, the blank entry and its 0 tag are appended,
                    // and the block repeats once per earlier value. Continuing the example, B
                    // becomes b1,b2,blank,b1,b2,blank, and the tags read a1+b1, a1+b2, a1+0,
                    // a2+b1, a2+b2, a2+0.
                    if (totalValues > 0)
                    {
                        DomValues.Add(string.Empty);
                        lstPlaceHolders.Add("0");
                        int domCnt = totalValues / DomValues.Count;
                        List<string> TemptempDomLbl1 = new List<String>();
                        foreach (string str in DomValues)
                        {
                            TemptempDomLbl1.Add(str);
                        }

                        List<string> TemptemplstPlaceHolders2 = new List<String>();
                        foreach (string str in lstPlaceHolders)
                        {
                            TemptemplstPlaceHolders2.Add(str);
                        }
                        for (int digCnt = 1; digCnt < domCnt; digCnt++)
                        {
                            DomValues.AddRange(TemptempDomLbl1);
                            if (lstPlaceHolders.Count > 0)
                                lstPlaceHolders.AddRange(TemptemplstPlaceHolders2);
                        }
                    }
                    // totalValues now holds the number of combinations so far; the first dimension
                    // gets no blank entry.
                    totalValues = DomValues.Count;
                    allPlcValues.Add(dh, DomValues);

                    if (lstPlaceHolders.Count > 0)
                    {
                        if (domainTags.Count == 0)
                        {
                            domainTags = lstPlaceHolders;
                        }
                        else
                        {
                            // Tags are extended position by position with this dimension's part.
                            for (int cont = 0; cont < domainTags.Count; cont++)
                            {
                                domainTags[cont] = domainTags[cont] + DomainElement.S_DimCom + lstPlaceHolders[cont];
                            }
                        }
                    }
                }
            }
            // Tag parts from the second onward are checked for one that IsDomainElementEmpty
            // reports as empty, followed later by a filled part. Such combinations are removed
            // from the tags and from every value list at the same index, while a combination whose
            // empty parts are all at the end stays.
            if (dimHrefs.Count > 2)
            {
                for (int domCont = 0; domCont < domainTags.Count; domCont++)
                {
                    List<DomainElement> hypDoms = DomainElement.GetDomainList(domainTags[domCont]);
                    bool IsAllEmpty = false;
                    bool IsSome = false;
                    for (int cont = 1; cont < hypDoms.Count; cont++)
                    {
                        if (hypDoms[cont].IsDomainElementEmpty())
                        {
                            IsAllEmpty = true;
                        }
                        else if (IsAllEmpty)
                        {
                            IsSome = true;
                            break;
                        }
                    }

                    if (IsSome)
                    {
                        domainTags.RemoveAt(domCont);
                        List<string> plcs = allPlcValues.Keys.ToList();
                        for (int cont1 = 0; cont1 < plcs.Count; cont1++)
                        {
                            List<string> vals = allPlcValues[plcs[cont1]];
                            vals.RemoveAt(domCont);
                            allPlcValues[plcs[cont1]] = vals;
                        }
                        totalValues = totalValues - 1;
                        // Stepping back keeps the index on the item that moved into the removed
                        // slot.
                        domCont = domCont - 1;
                    }
                }
            }
            // Each dimension without members gets one filler per combination, at least one: Total
            // when the typed-axis default flag is set, blank otherwise. A 0 part is inserted at
            // the dimension's position in each tag, or the tag list becomes a single 0 when it is
            // empty. Example: two such dimensions and no others give one combination made of 0,
            // separator, 0.
            foreach (string dh in tempDimHrefs)
            {
                int iter = 0;
                foreach (string dhmn in dimHrefs)
                {
                    if (dh == dhmn)
                    {
                        if (totalValues == 0)
                            totalValues = 1;
                        allPlcValues.Add(dh, new List<string>());
                        for (int cont = totalValues; cont > 0; cont--)
                        {
                            if (IsDefTypedAxPres)
                            {
                                allPlcValues[dh].Add("Total");
                            }
                            else
                            {
                                allPlcValues[dh].Add(string.Empty);
                            }
                        }
                        break;
                    }
                    iter = iter + 1;
                }
                if (domainTags.Count == 0)
                {
                    domainTags.Add("0");
                    continue;
                }
                List<string> str = Regex.Split(domainTags[0], DomainElement.S_DimCom).ToList();
                for (int cont = 0; cont < domainTags.Count; cont++)
                {
                    str = Regex.Split(domainTags[cont], DomainElement.S_DimCom).ToList();
                    str.Insert(iter, "0");
                    domainTags[cont] = string.Join(DomainElement.S_DimCom, str.ToArray());
                }
            }

            // Finally every blank on an explicit dimension, one with no typed domain reference,
            // becomes Total; typed dimensions keep their blanks.
            TaxonomyManaging taxMng = new TaxonomyManaging();
            foreach (KeyValuePair<string, List<string>> plcname in allPlcValues)
            {
                TaxonomyLoader.XsdElement xsd = taxMng.GetElementDetailByHref(plcname.Key);

                if (xsd.TypedDomainRef == null)
                {
                    for (int cont = 0; cont < plcname.Value.Count; cont++)
                    {
                        if (plcname.Value[cont] == string.Empty)
                        {
                            plcname.Value[cont] = "Total";
                        }
                    }
                }
            }
        }

        #endregion

        #region Sheet Master
        /// <summary>
        /// Returns the name listed just before sheetName in GenerateTemplate.selsheet, or an empty
        /// string when it is listed first. When sheetName is absent, the last listed name is
        /// returned. Example: the list A,B,C gives B for C and an empty string for A.
        /// </summary>
        public string GetAfterSheet(string sheetName)
        {
            string accSht = string.Empty;
            List<string> lstSheetExtCst = new List<string>();
            TableXml shtXml = TableXml.GetTableXml(iFile.iFileCustom.Classes.DataStructure.TableXMLFilePath);
            List<TableXmlSheet> lstSht = UtilSheetXml.GetTableXmlSheets(shtXml);
            var shtEx = lstSht.Find(delegate (TableXmlSheet p) { return (p.SheetName == sheetName); });
            foreach (string s in GenerateTemplate.selsheet)
            {
                if (s != sheetName)
                {
                    accSht = s;
                }
                else
                {
                    break;
                }
            }
            return accSht;
        }

        /// <summary>
        /// Returns the sheet just before sheetName in the table XML's sheet order. It returns an
        /// empty string when the sheet is first or not listed.
        /// </summary>
        public string GeBeforeSheet(string sheetName)
        {
            string befSht = string.Empty;
            List<string> lstSheetExtCst = new List<string>();
            TableXml shtXml = TableXml.GetTableXml(iFile.iFileCustom.Classes.DataStructure.TableXMLFilePath);
            List<TableXmlSheet> lstSht = UtilSheetXml.GetTableXmlSheets(shtXml);
            int iter = 0;
            foreach (TableXmlSheet tb in lstSht)
            {
                if (tb.SheetName == sheetName)
                {
                    if (iter > 0)
                        befSht = lstSht[iter - 1].SheetName;
                    break;
                }
                iter = iter + 1;
            }
            return befSht;
        }
        #endregion

        /// <summary>
        /// Only drops the references to the helper objects; later calls on this instance would find
        /// those fields null.
        /// </summary>
        public void Dispose()
        {
            txm = null;
            gfm = null;
            minTagBL = null;
            shtBl = null;
            txvw = null;
            gsHelp = null;
        }
    }
}
