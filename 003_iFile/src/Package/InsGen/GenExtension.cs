/*
 * Builds the taxonomy extension links for one worksheet from the layouts of its sheet details. For
 * each layout, every #DOM# placeholder is resolved to a hypercube and dimension, and all of them
 * must name the same hypercube. When extension output is asked for, the layout's primary elements
 * are nested under its abstract chain. That tree then becomes presentation arcs, plus a definition
 * link (hypercube, dimensions, domains, members) and a calculation link. Definition and
 * calculation links are added per layout with numbered titles. Presentation arcs from all layouts
 * are merged without repeats into one presentation link per sheet. The arc builders collect their
 * output in the m_PresArcs and m_DefArcs fields, which are replaced at each call.
 */
using System;
using System.Collections.Generic;
using iFile.Classes;
using TaxonomyLoader;
using ExtensionMethods = iFile.Classes.ExtensionMethods;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using iFile.TaxonomyViewer;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package.InsGen
{
    class GenExtension
    {
        /// <summary>
        /// Filled by CreatePresentationArcsRecursive. CreatePresentationArcs assigns a new list
        /// each time, so a list returned earlier is not changed by later calls.
        /// </summary>
        private List<TaxonomyLoader.PresentationArc> m_PresArcs;
        /// <summary>
        /// Replaced at each CreateDefinitionArcs call. While that call runs, it is also scanned to
        /// skip a domain that already appears as a dimension's target.
        /// </summary>
        private List<TaxonomyLoader.DefinitionArc> m_DefArcs;
        /// <summary>
        /// Used only to look up the context element of an existing hypercube.
        /// </summary>
        private readonly TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();

        /// <summary>
        /// Results are appended to the ref lists, which are shared across sheets: allHycs gathers
        /// distinct hypercube hrefs and tempdefaultDefArcs holds one dimension-default arc per
        /// dimension. Any exception is passed on to the caller, and a failing sheet may leave the
        /// lists partly filled.
        /// </summary>
        public void CreateTaxonomyExtension(Microsoft.Office.Interop.Excel.Worksheet ws, bool _WithExtension, ref List<string> allHycs, ref List<TaxonomyLoader.DefinitionArc> tempdefaultDefArcs, ref List<TaxonomyLoader.DefinitionLink> tempDfLinks, ref List<TaxonomyLoader.CalculationLink> tempCaLinks, ref List<PresentationLink> tempPrLinks)
        {
            GenerationDetails GD = new GenerationDetails();
            NewElementRep NER = new NewElementRep();
            SheetEditorBL SEBL = new SheetEditorBL();
            // The global period, scale and unit are read once per sheet. The layout-level values
            // below fall back to them.
            DateTime globalCurrentStartDate = Project.GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime globalCurrentEndDate = Project.GetPlaceholderValue.GlobalCurrentEndDate();
            DateTime globalPreviousStartDate = Project.GetPlaceholderValue.GlobalPreviousStartDate();
            DateTime globalPreviousEndDate = Project.GetPlaceholderValue.GlobalPreviousEndDate();
            string globalScale = Project.GetPlaceholderValue.GlobalScale();
            string globalUnit = Project.GetPlaceholderValue.GlobalUnit();
            try
            {
                SheetDetails shDet = SEBL.GetSheetDetails(ws.Name, true, true);
                // Only the last '/' segment of the sheet's extended link role is kept. For
                // example, ".../role/BalanceSheet" gives "BalanceSheet". It becomes the base title
                // and role suffix of every link made for this sheet.
                string arcroleSubLinkBase = shDet.ExtendedLink;
                string[] tempArr = arcroleSubLinkBase.Split(new Char[] { '/' });
                arcroleSubLinkBase = tempArr[tempArr.Length - 1];

                Worksheet tWS = ws;

                // Gathers presentation arcs across all layouts of the sheet. It is emitted as a
                // single presentation link after the loop.
                List<PresentationArc> tempAllCalcPresArcs = new List<PresentationArc>();
                // These count the calculation and definition links made so far for this sheet. The
                // first of each kind gets the bare base title, and later ones get a suffix from
                // ExtensionMethods.Chr(count). The two kinds are numbered independently.
                int numCal = 0;
                int numDef = 0;
                for (int j = 0; j < shDet.Layouts.Count; j++)
                {
                    LayoutDetails LD = shDet.Layouts[j];
                    string leftprCol = LD.GetLeftPrimaryCol();
                    string leftdomCol = LD.GetLeftDomainCol();
                    int toprRow = LD.GetTopPrimaryRow();
                    int topdomRow = LD.GetTopDomainRow();

                    // A layout-specific date wins. GetLayoutStartDate returning DateTime.MinValue
                    // means the layout has none, so the global current period is used. An empty or
                    // null scale or unit falls back the same way.
                    DateTime startDate = Project.GetPlaceholderValue.GetLayoutStartDate(ref tWS, ref LD);
                    if (startDate == DateTime.MinValue) startDate = globalCurrentStartDate;
                    DateTime endDate = Project.GetPlaceholderValue.GetLayoutEndDate(ref tWS, ref LD);
                    if (endDate == DateTime.MinValue) endDate = globalCurrentEndDate;
                    string scale = Project.GetPlaceholderValue.GetLayoutScale(ref tWS, ref LD);
                    if (scale == null || scale == "") scale = globalScale;
                    string unit = Project.GetPlaceholderValue.GetLayoutUnit(ref tWS, ref LD);
                    if (unit == null || unit == "") unit = globalUnit;

                    // The precedence #PRIM# placeholder. It is the one passed when reading
                    // left-side primary elements below.
                    Placeholder phPrim = LD.GetPrecedencePlaceholder("#PRIM#");

                    LayoutTaxonomy LT = new LayoutTaxonomy(LD);
                    List<DomainElement> allSelectedDomainElements = new List<DomainElement>();
                    // Besides returning the left-side domain elements, this call also fills
                    // allSelectedDomainElements through the ref argument.
                    List<DomainElement> LeftDomEls = LT.GetLeftDomainElements(ref tWS, ref allSelectedDomainElements);
                    List<DomainElement> TopDomEls = LT.GetTopDomainElements(ref tWS);
                    // Left and top domain elements are pooled. CreateDefinitionArcs picks members
                    // for each dimension by DimHref from this combined list.
                    List<DomainElement> AllDomainElements = new List<DomainElement>();
                    AllDomainElements.AddRange(LeftDomEls);
                    AllDomainElements.AddRange(TopDomEls);

                    string newAbstractSelectedHyc = "";
                    List<string> selectedDimensionRefs = new List<string>();
                    string context = "";
                    // Each #DOM# placeholder resolves to a string split by
                    // DomainElement.S_HycDimDom: piece 0 is the hypercube href and piece 1 is the
                    // dimension href. The first hypercube seen sets the expected value for the
                    // layout.
                    foreach (Placeholder phDel in LD.Placeholders)
                    {
                        Placeholder phDom = phDel as Placeholder;
                        if (phDom.PlaceholderId == "#DOM#")
                        {
                            string hycDim = LD.GetHycDimensionForDomainPlaceholder(phDom, ref tWS);
                            string[] tmp = System.Text.RegularExpressions.Regex.Split(hycDim, DomainElement.S_HycDimDom);
                            if (newAbstractSelectedHyc != "")
                            {
                                // A second domain placeholder naming another hypercube stops the
                                // whole call. The background form is closed, an error window is
                                // shown, and the method returns. Links appended for earlier
                                // layouts and hypercubes added to allHycs stay in the shared
                                // lists, and no presentation link is added for this sheet.
                                if (newAbstractSelectedHyc != tmp[0])
                                {
                                    BackgroundForm.CloseBackgroundForm();
                                    ErrorWindow errWind = new ErrorWindow("Layout Error>> " + LngLbl.Get("No common Hypercube defined for sheet: ") + ((Microsoft.Office.Interop.Excel._Worksheet)tWS).Name + LngLbl.Get(" , layout: ") + LD.StartCol + LD.StartRow);
                                    errWind.Show();
                                    return;
                                }
                            }
                            newAbstractSelectedHyc = tmp[0];
                            selectedDimensionRefs.Add(tmp[1]);
                        }
                    }

                    // Runs only if the layout has at least one domain placeholder. A hypercube
                    // defined as a new element takes its context type from the new-element
                    // details, and any other hypercube is looked up in the taxonomy. If neither
                    // gives a value, "scenario" is used.
                    if (newAbstractSelectedHyc != "")
                    {
                        if (newAbstractSelectedHyc.IsHrefNewElement())
                        {
                            NewElement newElInstanceDef = NER.GetNewElementDetailsByHref(newAbstractSelectedHyc);
                            context = newElInstanceDef.ContextElementType;
                        }
                        else
                        {
                            context = txm.GetContextElementForHypercubeByHref(newAbstractSelectedHyc);
                        }
                        if (context == null || context == "")
                        {
                            context = "scenario";
                        }
                        // allHycs is shared across sheets, so a hypercube used by several layouts
                        // or sheets is listed once.
                        if (!allHycs.Contains(newAbstractSelectedHyc)) allHycs.Add(newAbstractSelectedHyc);
                    }

                    Placeholder phDateStartGlobal = LD.GetPrecedencePlaceholder("#STDT#");
                    Placeholder phDateEndGlobal = LD.GetPrecedencePlaceholder("#ENDT#");
                    Placeholder phUnit = LD.GetPrecedencePlaceholder("#UN#");
                    Placeholder phScale = LD.GetPrecedencePlaceholder("#SCL#");

                    // Without extension output, the layout loop only checks hypercubes and fills
                    // allHycs. No link lists are touched.
                    if (_WithExtension)
                    {
                        List<iFile.Classes.PrimaryElement> leftPrEls = new List<iFile.Classes.PrimaryElement>();
                        List<iFile.Classes.PrimaryElement> topPrEls = new List<iFile.Classes.PrimaryElement>();

                        // Each #PRIM# placeholder is read as left (vertical) or top (horizontal)
                        // primaries. A later placeholder with the same orientation replaces the
                        // earlier list instead of adding to it. A null result becomes an empty
                        // list so the counts used below are safe.
                        foreach (Placeholder phL in LD.Placeholders)
                        {
                            Placeholder phPrimary = phL as Placeholder;
                            if (phPrimary.PlaceholderId == "#PRIM#")
                            {
                                if (LD.IsPlaceholderVertical(phPrimary))
                                {
                                    leftPrEls = LT.GetLeftPrimaryElements(ref tWS, phPrim);
                                    if (leftPrEls == null) leftPrEls = new List<iFile.Classes.PrimaryElement>();
                                }
                                else if (LD.IsPlaceholderHorizontal(phPrimary))
                                {
                                    topPrEls = LT.GetTopPrimaryElements(ref tWS, phPrimary);
                                    if (topPrEls == null) topPrEls = new List<iFile.Classes.PrimaryElement>();
                                }
                            }
                        }



                        List<iFile.Classes.PrimaryElement> newPrimelms = new List<iFile.Classes.PrimaryElement>();
                        string arcroleNewPrim = "";
                        // LayoutAbsPrHref is a "::"-separated chain of abstract hrefs. The
                        // hypercube arcs hang from the second-to-last entry, or from the only
                        // entry if there is one. With no chain, arcroleNewPrim stays "" and no
                        // presentation tree is built.
                        if (LD.LayoutAbsPrHref != null)
                        {
                            string[] tmpLS = Regex.Split(LD.LayoutAbsPrHref, "::");
                            if (tmpLS.Length == 1)
                                arcroleNewPrim = tmpLS[0];
                            else
                                arcroleNewPrim = tmpLS[tmpLS.Length - 2];

                            iFile.Classes.PrimaryElement PrimEL = null;
                            // The tree is built from the last entry back to the first, so
                            // "A::B::C" becomes A > B > C > primaries. PrimEL ends as the root A,
                            // and the left primaries are ordered before the top ones under C.
                            for (int j1 = tmpLS.Length - 1; j1 >= 0; j1--)
                            {
                                // The standard label role is used so that
                                // CreatePresentationArcsRecursive adds no role suffix to the
                                // labels of these abstract nodes.
                                iFile.Classes.PrimaryElement TprimEl = new iFile.Classes.PrimaryElement() { ElHref = tmpLS[j1], LabelRole = "http://www.xbrl.org/2003/role/label" };
                                if (j1 == tmpLS.Length - 1)
                                {
                                    TprimEl.Children.AddRange(leftPrEls);
                                    TprimEl.Children.AddRange(topPrEls);
                                }
                                if (PrimEL != null)
                                {
                                    TprimEl.Children.Add(PrimEL);
                                }
                                PrimEL = TprimEl;
                            }
                            newPrimelms.Add(PrimEL);
                        }

                        List<TaxonomyLoader.PresentationArc> newPres = CreatePresentationArcs(newPrimelms);

                        List<TaxonomyLoader.PresentationArc> allPres = new List<TaxonomyLoader.PresentationArc>();
                        allPres.AddRange(newPres);
                        List<TaxonomyLoader.DefinitionArc> newDefs = null;
                        // A definition link is made only when the layout has a hypercube. A layout
                        // without domain placeholders contributes presentation and calculation
                        // arcs only.
                        if (newAbstractSelectedHyc != "")
                        {
                            newDefs = CreateDefinitionArcs(newAbstractSelectedHyc, selectedDimensionRefs, AllDomainElements, ref tempdefaultDefArcs);

                            //Hypercube to Primary                        
                            TaxonomyLoader.PresentationArc newPresArcHyc = new TaxonomyLoader.PresentationArc();
                            newPresArcHyc.FromHref = arcroleNewPrim;
                            newPresArcHyc.FromLabel = arcroleNewPrim.GetLocatorLabelFromHref();
                            newPresArcHyc.ToHref = newAbstractSelectedHyc;
                            newPresArcHyc.ToLabel = newAbstractSelectedHyc.GetLocatorLabelFromHref();
                            newPresArcHyc.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";
                            // The hypercube comes after all primaries under the parent. For
                            // example, 3 left and 2 top primaries give Order 6. The arc is put
                            // first in the list.
                            newPresArcHyc.Order = leftPrEls.Count + topPrEls.Count + 1;

                            allPres.Insert(0, newPresArcHyc);
                            // The hypercube, dimension, domain and member arcs are copied as
                            // parent-child presentation arcs, so the dimensional structure also
                            // shows in the presentation tree.
                            List<PresentationArc> tempPreb = GetPresentationArcFromDefinitonArcs(newDefs);
                            allPres.AddRange(tempPreb);


                            List<DefinitionArc> newDefn = new List<DefinitionArc>();
                            // The primary tree's presentation arcs are copied as domain-member
                            // definition arcs. The resulting order is: the "all" arc from the
                            // parent to the hypercube (carrying the context element), then those
                            // member arcs, then the dimension arcs.
                            List<DefinitionArc> LOl = GetDefinitionArcFromPresetationArcs(newPres);
                            newDefn.AddRange(LOl);

                            //Hypercube to Primary                        
                            TaxonomyLoader.DefinitionArc newDefArcHyc = new TaxonomyLoader.DefinitionArc();
                            newDefArcHyc.FromHref = arcroleNewPrim;
                            newDefArcHyc.FromLabel = arcroleNewPrim.GetLocatorLabelFromHref();
                            newDefArcHyc.ToHref = newAbstractSelectedHyc;
                            newDefArcHyc.ToLabel = newAbstractSelectedHyc.GetLocatorLabelFromHref();
                            newDefArcHyc.ArcRole = "http://xbrl.org/int/dim/arcrole/all";
                            newDefArcHyc.ContextElement = context;
                            newDefArcHyc.Order = leftPrEls.Count + topPrEls.Count + 1;

                            newDefn.Insert(0, newDefArcHyc);
                            newDefn.AddRange(newDefs);

                            DefinitionLink newDefLink = new DefinitionLink();
                            newDefLink.Title = arcroleSubLinkBase;
                            if (numDef > 0)
                                newDefLink.Title = arcroleSubLinkBase + ExtensionMethods.Chr(numDef);
                            else
                                newDefLink.Title = arcroleSubLinkBase;
                            numDef = numDef + 1;

                            // The role URI is GD.Namespace + "/role/" + title, so each numbered
                            // link gets its own role.
                            newDefLink.Role = GD.Namespace + @"/role/" + newDefLink.Title;
                            newDefLink.DefArcs = newDefn;

                            tempDfLinks.Add(newDefLink);
                        }

                        List<CalculationArc> localCalArcs = LT.GetCalculationArcs(ref tWS, false);
                        // A calculation link is added only if the layout yields at least one
                        // calculation arc. An empty layout does not advance numCal.
                        if (localCalArcs != null && localCalArcs.Count > 0)
                        {
                            CalculationLink newCaLink = new CalculationLink();
                            newCaLink.Title = arcroleSubLinkBase;
                            if (numCal > 0)
                                newCaLink.Title = arcroleSubLinkBase + ExtensionMethods.Chr(numCal);
                            else
                                newCaLink.Title = arcroleSubLinkBase;
                            numCal = numCal + 1;
                            newCaLink.Role = GD.Namespace + @"/role/" + newCaLink.Title;
                            newCaLink.CalcArcs = localCalArcs;

                            tempCaLinks.Add(newCaLink);
                        }

                        // Arcs already gathered from earlier layouts win. An arc with the same
                        // FromHref, ToHref and PreferredLabel is dropped even if its order or
                        // label differ. The check compares each arc against the whole list
                        // gathered so far.
                        foreach (TaxonomyLoader.PresentationArc tmpPresArc in allPres)
                        {
                            bool newTmpPresArc = true;
                            foreach (TaxonomyLoader.PresentationArc presArc in tempAllCalcPresArcs)
                            {
                                if (presArc.FromHref == tmpPresArc.FromHref && presArc.ToHref == tmpPresArc.ToHref && presArc.PreferredLabel == tmpPresArc.PreferredLabel)
                                {
                                    newTmpPresArc = false;
                                    break;
                                }
                            }
                            if (newTmpPresArc)
                                tempAllCalcPresArcs.Add(tmpPresArc);
                        }

                    }
                }
                if (_WithExtension)
                {

                    // One presentation link per sheet, always titled with the bare base name. It
                    // is added even if no arcs were gathered.
                    PresentationLink newPrLink = new PresentationLink();
                    newPrLink.Title = arcroleSubLinkBase;
                    newPrLink.Role = GD.Namespace + @"/role/" + newPrLink.Title;
                    newPrLink.PresArcs = tempAllCalcPresArcs;

                    tempPrLinks.Add(newPrLink);
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Walks each root depth-first. A root appears only as the source of arcs to its children,
        /// never as a target. An empty input returns an empty new list.
        /// </summary>
        private List<TaxonomyLoader.PresentationArc> CreatePresentationArcs(List<iFile.Classes.PrimaryElement> AllPrimEls)
        {
            m_PresArcs = new List<TaxonomyLoader.PresentationArc>();
            foreach (iFile.Classes.PrimaryElement el in AllPrimEls)
            {
                CreatePresentationArcsRecursive(el, "");
            }
            return m_PresArcs;
        }

        /// <summary>
        /// Children of one parent get Order 1, 2, 3 and so on. The label passed down is the parent
        /// arc's ToLabel, so a node with a role-suffixed label keeps that same label as the source
        /// of its own child arcs. The root call passes "" and uses the label derived from the href.
        /// </summary>
        private void CreatePresentationArcsRecursive(iFile.Classes.PrimaryElement prel, string fromLabel)
        {
            int order = 1;
            foreach (iFile.Classes.PrimaryElement pr in prel.Children)
            {
                TaxonomyLoader.PresentationArc prArc = new TaxonomyLoader.PresentationArc();
                prArc.FromHref = prel.ElHref;
                if (fromLabel == "") prArc.FromLabel = prel.ElHref.GetLocatorLabelFromHref();
                else prArc.FromLabel = fromLabel;
                prArc.ToHref = pr.ElHref;
                prArc.ToLabel = pr.ElHref.GetLocatorLabelFromHref();
                // For a non-standard label role, its last URI segment is appended to the locator
                // label. For example, label L with role ".../role/totalLabel" becomes
                // "L_totalLabel". PreferredLabel copies the role as it is, even when it is null or
                // empty.
                if (pr.LabelRole != null && pr.LabelRole != "" && pr.LabelRole != "http://www.xbrl.org/2003/role/label")
                {
                    string[] tmpLab = pr.LabelRole.Split(new Char[] { '/' });
                    prArc.ToLabel = prArc.ToLabel + "_" + tmpLab[tmpLab.Length - 1];
                }
                prArc.PreferredLabel = pr.LabelRole;
                prArc.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";
                prArc.Order = order++;
                m_PresArcs.Add(prArc);
                CreatePresentationArcsRecursive(pr, prArc.ToLabel);
            }
        }

        /// <summary>
        /// For each dimension, in list order, this adds: a hypercube-dimension arc, a
        /// dimension-domain arc, a dimension-default arc (once across all calls, through the shared
        /// defaultDefArcs), and then domain-member arcs for the matching domain elements.
        /// </summary>
        private List<TaxonomyLoader.DefinitionArc> CreateDefinitionArcs(string hycArc, List<string> dimRefs, List<DomainElement> AllDomainElements, ref List<DefinitionArc> defaultDefArcs)
        {
            m_DefArcs = new List<TaxonomyLoader.DefinitionArc>();
            TaxonomyLoader.TaxonomyManaging TXM = new TaxonomyLoader.TaxonomyManaging();
            int order = 1;
            foreach (string dimref in dimRefs)
            {
                TaxonomyLoader.DefinitionArc drArc = new TaxonomyLoader.DefinitionArc();
                drArc.ArcRole = "http://xbrl.org/int/dim/arcrole/hypercube-dimension";
                drArc.FromHref = hycArc;
                drArc.FromLabel = hycArc.GetLocatorLabelFromHref();
                drArc.ToHref = dimref;
                drArc.ToLabel = dimref.GetLocatorLabelFromHref();
                // Dimensions are numbered 1, 2, 3 and so on under the hypercube. Each
                // dimension-domain arc has Order 1, and members are numbered from 1 again for each
                // dimension.
                drArc.Order = order++;
                m_DefArcs.Add(drArc);
                string domref = "";
                TaxonomyLoader.DefinitionArc domArc = new TaxonomyLoader.DefinitionArc();
                domArc.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-domain";
                domArc.FromHref = dimref;
                domArc.FromLabel = dimref.GetLocatorLabelFromHref();
                // An existing dimension's domain comes from the taxonomy. A newly defined
                // dimension gets its locator label plus "Domain" as the domain reference.
                if (!dimref.IsHrefNewElement())
                {
                    domref = TXM.GetAbstractDomainForDimension(dimref);
                }
                else
                {
                    domref = dimref.GetLocatorLabelFromHref() + "Domain";
                }

                domArc.ToHref = domref;
                domArc.ToLabel = domref.GetLocatorLabelFromHref();
                domArc.Order = 1;
                m_DefArcs.Add(domArc);

                // Only the first dimension-default arc per dimension is kept in the shared list.
                // Its Order continues from the list's count, so numbering carries on across
                // sheets. For example, with 4 defaults already present, the next one gets Order 5.
                bool newDefArc = true;
                foreach (TaxonomyLoader.DefinitionArc defArc in defaultDefArcs)
                {
                    if (defArc.FromHref == dimref)
                    {
                        newDefArc = false;
                        break;
                    }
                }
                if (newDefArc == true)
                {
                    TaxonomyLoader.DefinitionArc ddefArc = new TaxonomyLoader.DefinitionArc();
                    ddefArc.FromHref = dimref;
                    ddefArc.FromLabel = dimref.GetLocatorLabelFromHref();
                    ddefArc.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-default";
                    ddefArc.ToHref = domref;
                    ddefArc.ToLabel = domref.GetLocatorLabelFromHref();
                    ddefArc.Order = defaultDefArcs.Count + 1;
                    defaultDefArcs.Add(ddefArc);
                }

                int order1 = 1;
                foreach (DomainElement de in AllDomainElements)
                {
                    if (de.DimHref == dimref)
                    {
                        bool toBreak = false;
                        foreach (TaxonomyLoader.DefinitionArc defAr in m_DefArcs)
                        {
                            // This matches only the dimension-domain arc, because only that arc
                            // starts at the dimension. So a domain element equal to the
                            // dimension's own domain is skipped. A member that appears twice in
                            // the list, for example on both the left and the top, still gets two
                            // member arcs.
                            if (defAr.ToHref == de.DomHref && defAr.FromHref == de.DimHref)
                            {
                                toBreak = true;
                                break;
                            }
                        }
                        if (toBreak)
                        {
                            continue;
                        }
                        TaxonomyLoader.DefinitionArc memArc = new TaxonomyLoader.DefinitionArc();
                        memArc.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                        memArc.FromHref = domref;
                        memArc.FromLabel = domref.GetLocatorLabelFromHref();
                        memArc.ToHref = de.DomHref;
                        memArc.ToLabel = de.DomHref.GetLocatorLabelFromHref();
                        memArc.Order = order1++;
                        m_DefArcs.Add(memArc);
                    }
                }
            }
            return m_DefArcs;
        }

        /// <summary>
        /// Only the endpoints and labels are copied, and every copy gets the parent-child role.
        /// Order and PreferredLabel stay at their defaults.
        /// </summary>
        private List<TaxonomyLoader.PresentationArc> GetPresentationArcFromDefinitonArcs(List<DefinitionArc> definitionArcs)
        {
            List<TaxonomyLoader.PresentationArc> prArcs = new List<TaxonomyLoader.PresentationArc>();
            foreach (DefinitionArc defArc in definitionArcs)
            {
                TaxonomyLoader.PresentationArc prArc = new TaxonomyLoader.PresentationArc();
                prArc.FromHref = defArc.FromHref;
                prArc.FromLabel = defArc.FromLabel;
                prArc.ToHref = defArc.ToHref;
                prArc.ToLabel = defArc.ToLabel;

                prArc.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";
                prArcs.Add(prArc);
            }
            return prArcs;
        }

        /// <summary>
        /// Each presentation arc becomes a domain-member arc with the same endpoints. Order runs 1,
        /// 2, 3 across the whole list, not per parent, and any preferred label is dropped.
        /// </summary>
        private List<TaxonomyLoader.DefinitionArc> GetDefinitionArcFromPresetationArcs(List<TaxonomyLoader.PresentationArc> presentationArcs)
        {
            List<TaxonomyLoader.DefinitionArc> defArcs = new List<TaxonomyLoader.DefinitionArc>();
            int order = 1;
            foreach (TaxonomyLoader.PresentationArc prArc in presentationArcs)
            {
                TaxonomyLoader.DefinitionArc defArc = new TaxonomyLoader.DefinitionArc();
                defArc.FromHref = prArc.FromHref;
                defArc.FromLabel = prArc.FromLabel;
                defArc.ToHref = prArc.ToHref;
                defArc.ToLabel = prArc.ToLabel;

                defArc.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                defArc.Order = order++;
                defArcs.Add(defArc);
            }
            return defArcs;
        }
    }
}
