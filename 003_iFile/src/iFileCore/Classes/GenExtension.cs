/*
 * Builds the taxonomy extension links for one worksheet and adds them to the shared
 * GenDataInstance collections: presentation links, definition links, calculation links, default
 * dimension arcs and the list of hypercube hrefs. For each layout on an active sheet,
 * CreateTaxonomyExtension reads primary elements from the sheet and nests them under the layout's
 * abstract chain. CreatePresentationArcsRecursive turns that tree into parent-child arcs. When a
 * layout has a hypercube, the CreateDefinitionArcs overloads build hypercube-dimension,
 * dimension-domain and domain-member arcs, and GetPresentationArcFromDefinitonArcs mirrors them
 * into presentation arcs. CreatePresentationArcs and the four-argument CreateDefinitionArcs put a
 * fresh list into the m_PresArcs or m_DefArcs field on each call and return it, so a list that an
 * earlier call returned is not changed by a later call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using System.Text.RegularExpressions;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds the txm TaxonomyManaging instance that the instance methods use for taxonomy lookups,
    /// plus two scratch lists for the recursive arc builders.
    /// </summary>
    class GenExtension
    {
        /// <summary>
        /// Static, so it applies to every instance. When true, groupId is pinned to 1 for every
        /// layout, so all layouts of a sheet share the same "_1" locator-label suffix instead of
        /// one suffix per root group.
        /// </summary>
        public static bool _GetCompliantPresentationLinkbase = false;

        /// <summary>
        /// Does nothing unless sheet details exist and the sheet is active. With _WithExtension
        /// false, non-tuple layouts get no primary-element, presentation or definition arcs and no
        /// presentation link is added, so in practice only the calculation links are published.
        /// Tuple layouts still build arcs into allclarcs, but those arcs are not emitted.
        /// </summary>
        public void CreateTaxonomyExtension(Worksheet ws, bool _WithExtension = true)
        {
            // gd is used only for its Namespace, which prefixes every role URI built below.
            GenerationDetails gd = new GenerationDetails();
            NewElementRep nr = new NewElementRep();
            SheetEditorBL sebl = new SheetEditorBL();

            // Report-level periods are read once per call and serve as the fallback when a layout
            // carries no period of its own.
            DateTime reportStartDateFromTitle = GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime reportEndDateFromTitle = GetPlaceholderValue.GlobalCurrentEndDate();
            DateTime reportPrevStartDateFromTitle = GetPlaceholderValue.GlobalPreviousStartDate();
            DateTime reportPrevEndDateFromTitle = GetPlaceholderValue.GlobalPreviousEndDate();
            string unit = GetPlaceholderValue.GlobalScale();
            string scale = GetPlaceholderValue.GlobalUnit();

            // The null-conditional at the next line makes a sheet with no stored details count as
            // inactive, so nothing is generated for it.
            SheetDetails sd = sebl.GetSheetDetails(ws.Name, true, true);
            bool sheetactive = sd?.IsActive ?? false;
            //---Creating presentation link---
            if (sheetactive == true)
            {
                // elrPart is appended to "<namespace>/role/" to form the role URI of every link
                // made for this sheet.
                string elrPart = sd.ExtendedLink.ElrPart();
                // The link title comes from the taxonomy's extended link when one exists.
                // Otherwise it is made up as "<elr>]ExtendedLink". It is split on ']' so that
                // extra links can insert a letter before the ']'. For example, "X]ExtendedLink"
                // gives part = ["X", "ExtendedLink"].
                TaxonomyManaging.ExtendedLink el = txm.GetExtendedLinkByPresRoleUri(sd.ExtendedLink);
                string ttl = string.Empty;
                string[] part = null;
                if (el != null)
                {
                    ttl = el.Title;
                    part = ttl.Split(']');
                }
                else
                {
                    // The made-up title always contains exactly one ']', so part has two entries
                    // on this path.
                    ttl = sd.ExtendedLink.ElrPart() + "]ExtendedLink";
                    part = ttl.Split(']');
                }

                Microsoft.Office.Interop.Excel.Worksheet sheet = ws;
                List<string> defaultHycs = new List<string>();
                // Hrefs of the two configured default hypercubes. Locators that point at these
                // keep their plain label, with no groupId suffix, so every group shares them.
                defaultHycs.Add(txm.GetHrefById(CommonData._APPCONFIG.DefaultHypercubeCons));
                defaultHycs.Add(txm.GetHrefById(CommonData._APPCONFIG.DefaultHypercubeRes));

                // Collects every presentation arc of the sheet, deduplicated at the end of each
                // layout pass. It becomes the single presentation link added at the end.
                List<PresentationArc> allclarcs = new List<PresentationArc>();
                // Counts calculation links made so far. The first link gets the plain title and
                // role, and each later one gets a suffix from Chr(count).ToLower().
                int linkCountPres = 0;
                // Counts definition links made for this sheet. Both the LytHyc links inside the
                // loop and the pooled link after it read and increment it, so their names never
                // collide.
                int linkCountDef = 0;

                // True for root layouts. For LytHyc layouts it decides whether a new definition
                // link is started or the arcs are appended to the last one.
                bool isNewLink = true;

                // Goes up by one per root layout, so the first root group is 1. It is appended as
                // "_n" to locator labels so the same element in two groups gets two locators.
                int groupId = 0;
                // Despite its name this holds definition arcs: those of all non-LytHyc layouts,
                // which end up pooled into one definition link after the loop.
                List<DefinitionArc> allPresArcs = new List<DefinitionArc>();

                // Layouts are processed in list order. Root detection and groupId depend on that
                // order, since a non-root layout joins the group of the root before it.
                for (int i = 0; i < sd.Layouts.Count; i++)
                {
                    LayoutDetails lyt = sd.Layouts[i];
                    if (lyt.IsRoot)
                    {
                        isNewLink = true;
                        groupId = groupId + 1;
                    }
                    else
                    {
                        isNewLink = false;
                    }

                    // Applied after the increment, so in this mode the root counting has no effect
                    // on labels.
                    if (_GetCompliantPresentationLinkbase)
                    {
                        groupId = 1;
                    }

                    // Tuple layouts only produce presentation arcs: abstract chain, then tuples,
                    // then tuple children. They get no period, unit or hypercube handling.
                    if (lyt.isTupleLayout())
                    {
                        //Tuple Layout
                        if (lyt.LayoutAbsPrHref != null)
                        {
                            // LayoutAbsPrHref is a "::"-separated chain of "href@labelRole" items,
                            // outermost first. Only the href part is used here.
                            string[] prAbsItems = Regex.Split(lyt.LayoutAbsPrHref, "::");
                            List<PrimaryElement> allPrimEls = new List<PrimaryElement>();
                            List<PrimaryElement> allTuplelements = GetTupleElements(lyt, ref ws);
                            PrimaryElement plel = null;
                            // Builds the chain from the innermost item outward. The last item
                            // takes all tuple elements as children, and each earlier item wraps
                            // the one after it. For example, "A@r::B@r::C@r" gives A → B → C →
                            // tuples, with A as the root.
                            for (int procntr = prAbsItems.Length - 1; procntr >= 0; procntr--)
                            {
                                PrimaryElement pel = new PrimaryElement();
                                pel.ElHref = Regex.Split(prAbsItems[procntr], "@")[0];
                                // Tuple chains always use the standard label role, whatever role
                                // follows the '@'.
                                pel.LabelRole = "http://www.xbrl.org/2003/role/label";
                                //insert tuple after first node
                                if (procntr == prAbsItems.Length - 1)
                                {
                                    pel.Children.AddRange(allTuplelements);
                                }
                                if (plel != null)
                                {
                                    pel.Children.Add(plel);
                                }
                                plel = pel;
                            }

                            allPrimEls.Add(plel);

                            // Arcs go straight into allclarcs without the duplicate check used for
                            // non-tuple layouts.
                            List<PresentationArc> presenArcs = CreatePresentationArcs(allPrimEls);
                            allclarcs.AddRange(presenArcs);
                        }
                    }
                    else
                    {
                        string fromPrimaryCol = lyt.GetLeftPrimaryCol();
                        string fromDomainCol = lyt.GetLeftDomainCol();
                        int fromPrimaryRow = lyt.GetTopPrimaryRow();
                        int fromDomainRow = lyt.GetTopDomainRow();

                        // A layout-level period wins. DateTime.MinValue signals that none was
                        // found, and then the report-level date is used.
                        DateTime periodStart = GetPlaceholderValue.GetLayoutStartDate(ref sheet, ref lyt);
                        if (periodStart == DateTime.MinValue)
                        {
                            periodStart = reportStartDateFromTitle;
                        }
                        DateTime periodEnd = GetPlaceholderValue.GetLayoutEndDate(ref sheet, ref lyt);
                        if (periodEnd == DateTime.MinValue)
                        {
                            periodEnd = reportEndDateFromTitle;
                        }
                        // Scale and unit use the same override-then-fallback rule, with an empty
                        // or null value meaning that the layout has none.
                        string s_Scale = GetPlaceholderValue.GetLayoutScale(ref sheet, ref lyt);
                        if (string.IsNullOrEmpty(s_Scale))
                        {
                            s_Scale = unit;
                        }
                        string s_Unit = GetPlaceholderValue.GetLayoutUnit(ref sheet, ref lyt);
                        if (string.IsNullOrEmpty(s_Unit))
                        {
                            s_Unit = scale;
                        }
                        // The precedence #PRIM# placeholder decides the orientation tests below:
                        // whether primary elements come from the left column (vertical) or the top
                        // row.
                        Placeholder primplace = lyt.GetPrecedencePlaceholder("#PRIM#");
                        //layout values done
                        LayoutTaxonomy lt = new LayoutTaxonomy(lyt);

                        //For domain hyc calc
                        List<DomainElement> allDoms = new List<DomainElement>();//leftAllDoms
                        // Left and top domain elements are merged into domels. Only the
                        // four-argument CreateDefinitionArcs reads them, to emit domain-member
                        // arcs per dimension.
                        List<DomainElement> domelsleft = lt.GetLeftDomainElements(ref sheet, ref allDoms);
                        List<DomainElement> domelstop = lt.GetTopDomainElements(ref sheet);
                        List<DomainElement> domels = new List<DomainElement>();
                        domels.AddRange(domelsleft);
                        domels.AddRange(domelstop);
                        //if company and restated domain present, create defualt hyc as combination of both

                        //newly created hyc
                        string hycArc = string.Empty;
                        List<string> dimRefs = new List<string>();
                        string contextElement = string.Empty;
                        string hycannot = string.Empty;
                        // Starts as the layout's own hypercube. It may be replaced below, and it
                        // stays empty when the layout has none, which skips the whole definition
                        // branch.
                        hycArc = lyt.LayoutHycHref;
                        // Both detectors write the same out variable, so hycannot ends up holding
                        // the second call's value.
                        bool newNYCreated = GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, ws, out hycannot);
                        bool restatedPresent = CustomDateEditor.IsRestatedDomainPresentInLayout(lyt, ws, out hycannot);
                        if ((newNYCreated || restatedPresent) == true)
                        {
                            // Only layouts that are not LytHyc switch to the default hypercube
                            // chosen for the company/restated combination. A LytHyc layout keeps
                            // its own hypercube.
                            if (lyt.LayoutType != "LytHyc")
                            {
                                hycArc = GroupCompanyEditor.GetDefaultHypercube(newNYCreated, restatedPresent);
                            }
                        }
                        // When the taxonomy gives no context element, "scenario" is used, and the
                        // "all" arc built later carries this value.
                        contextElement = txm.GetContextElementForHypercubeByHref(hycArc);
                        if (contextElement == null)
                        { contextElement = "scenario"; }
                        // Collects one dimension href per #DOM# placeholder, in placeholder order.
                        // That order becomes the hypercube-dimension arc order. The dimension is
                        // the second piece of the relation string after splitting on
                        // DomainElement.S_HycDimDom, so the separator must occur at least once.
                        foreach (Placeholder plh in lyt.Placeholders)
                        {
                            if (plh.PlaceholderId == "#DOM#")
                            {
                                //get dimension rel from left top
                                string dimdomrel = lyt.GetHycDimensionForDomainPlaceholder(plh, ref sheet);

                                string[] tmp = Regex.Split(dimdomrel, DomainElement.S_HycDimDom); //;iFrs_dim;NYCT86Dom;
                                dimRefs.Add(tmp[1]);
                            }
                        }
                        // _allHycs is shared and keeps each hypercube href once across all sheets
                        // processed.
                        if (!GenDataInstance._allHycs.Contains(hycArc))
                        {
                            GenDataInstance._allHycs.Add(hycArc);
                        }
                        Placeholder startPlace = lyt.GetPrecedencePlaceholder("#STDT#");
                        Placeholder endPlace = lyt.GetPrecedencePlaceholder("#ENDT#");
                        Placeholder currPlace = lyt.GetPrecedencePlaceholder("#UN#");
                        Placeholder scalePlace = lyt.GetPrecedencePlaceholder("#SCL#");
                        if (_WithExtension)
                        {
                            List<PrimaryElement> lstprimaryrow = new List<PrimaryElement>();
                            List<PrimaryElement> lstprimarycol = new List<PrimaryElement>();
                            // When several #PRIM# placeholders share an orientation, the last one
                            // read wins. Vertical reading uses primplace rather than plh.
                            foreach (Placeholder plh in lyt.Placeholders)
                            {
                                if (plh.PlaceholderId == "#PRIM#")
                                {
                                    if (lyt.IsPlaceholderVertical(plh))
                                    {
                                        // A failure while reading left primary elements is
                                        // swallowed. The list then keeps its previous value, and
                                        // null is replaced by an empty list, so later Count uses
                                        // work.
                                        try
                                        {
                                            lstprimaryrow = lt.GetLeftPrimaryElements(ref sheet, primplace);
                                        }
                                        catch
                                        {
                                        }
                                        if (lstprimaryrow == null)
                                        {
                                            lstprimaryrow = new List<PrimaryElement>();
                                        }
                                    }
                                    else if (lyt.IsPlaceholderHorizontal(plh))
                                    {
                                        lstprimarycol = lt.GetTopPrimaryElements(ref sheet, plh);
                                        if (lstprimarycol == null)
                                        {
                                            lstprimarycol = new List<PrimaryElement>();
                                        }
                                    }
                                }
                            }
                            // Receives the single root element whose tree is turned into this
                            // layout's presentation arcs.
                            List<PrimaryElement> allPEs = new List<PrimaryElement>();

                            // hycHref and primHref are the href and label role of the abstract the
                            // hypercube hangs from. That is the second-to-last chain item when
                            // there are several, otherwise the only item. For example,
                            // "A@r1::B@r2::C@r3" gives B and r2. An item with no '@' part gets the
                            // standard label role.
                            string hycHref = string.Empty;
                            string primHref = string.Empty;

                            // Holds one element, the abstract-over-primaries tree. It is reused
                            // near the end to make domain-member definition arcs for the primary
                            // hierarchy.
                            List<PrimaryElement> lylst = new List<PrimaryElement>();
                            // Set when an existing taxonomy child of the abstract is merged in
                            // front of the primaries. That causes the duplicate arc at index 1 to
                            // be dropped later.
                            bool useexistingnode = false;

                            if (lyt.LayoutAbsPrHref != null)
                            {
                                string[] prAbsItems = Regex.Split(lyt.LayoutAbsPrHref, "::");
                                if (prAbsItems.Length == 1)
                                {
                                    string[] level = Regex.Split(prAbsItems[0], "@");
                                    hycHref = level[0];
                                    if (level.Length > 1)
                                    {
                                        primHref = level[1];
                                    }
                                    else
                                    {
                                        primHref = "http://www.xbrl.org/2003/role/label";
                                    }
                                }
                                else
                                {
                                    string[] level = Regex.Split(prAbsItems[prAbsItems.Length - 2], "@");
                                    hycHref = level[0];
                                    if (level.Length > 1)
                                    {
                                        primHref = level[1];
                                    }
                                    else
                                    {
                                        primHref = "http://www.xbrl.org/2003/role/label";
                                    }
                                }

                                PrimaryElement plfcol = null;
                                // Vertical layouts use the first left primary element as is, which
                                // requires lstprimaryrow to be non-empty. Horizontal layouts get a
                                // made-up node for hycHref with all top elements as children.
                                if (lyt.IsPlaceholderVertical(primplace))
                                {
                                    plfcol = lstprimaryrow[0];
                                }
                                else
                                {
                                    plfcol = new PrimaryElement();
                                    plfcol.ElHref = hycHref;
                                    plfcol.LabelRole = "http://www.xbrl.org/2003/role/label";
                                    plfcol.Children.AddRange(lstprimarycol);
                                }

                                lylst.Add(plfcol);
                                PrimaryElement plel = null;
                                // Multi-item chains are rebuilt as nested PrimaryElements from the
                                // inside out, with the primaries at the bottom.
                                if (prAbsItems.Length > 1)
                                {
                                    // In the vertical case, lstprimaryrow[0] stands in for the
                                    // last two chain items, and only items from the
                                    // third-from-last upward wrap it in the loop below.
                                    if (lyt.IsPlaceholderVertical(primplace))
                                    {
                                        plel = lstprimaryrow[0];
                                    }
                                    else
                                    {
                                        // Horizontal case: the last item gets the top primaries as
                                        // children, and the second-to-last wraps it. For example,
                                        // "A@r::B@r::C@r" gives C over columns, then B → C, then A
                                        // → B via the next loop.
                                        for (int procntr = 1; procntr <= 2; procntr++)
                                        {
                                            string[] sa = Regex.Split(prAbsItems[prAbsItems.Length - procntr], "@");
                                            PrimaryElement pel = new PrimaryElement();
                                            pel.ElHref = sa[0];
                                            // Both this loop and the next read sa[1], so every
                                            // chain item on this path must carry an "@role" part.
                                            pel.LabelRole = sa[1];
                                            if (procntr == 1)
                                            {
                                                pel.Children.AddRange(lstprimarycol);
                                            }
                                            if (plel != null)
                                            {
                                                pel.Children.Add(plel);
                                            }
                                            plel = pel;
                                        }
                                    }
                                    // Wraps the current node in each remaining outer item, ending
                                    // with prAbsItems[0] as the root.
                                    for (int procntr = 3; procntr <= prAbsItems.Length; procntr++)
                                    {
                                        string[] sa = Regex.Split(prAbsItems[prAbsItems.Length - procntr], "@");

                                        PrimaryElement pel = new PrimaryElement();
                                        pel.ElHref = sa[0];
                                        pel.LabelRole = sa[1];
                                        pel.Children.Add(plel);
                                        plel = pel;
                                    }
                                }
                                else
                                {

                                    // Single-item chain: the item itself becomes the root. The
                                    // taxonomy is then asked for an existing presentation arc from
                                    // this abstract in the sheet's extended link.
                                    string[] prAbsSplit = Regex.Split(prAbsItems[0], "@");

                                    PrimaryElement pel = new PrimaryElement();
                                    pel.ElHref = prAbsSplit[0];
                                    pel.LabelRole = prAbsSplit[1];
                                    plel = pel;

                                    PresentationArc prarcabshref = txm.GetPresentationArcsForChildforGivenParent(sd.ExtendedLink, plel.ElHref, plel.LabelRole);

                                    // When the taxonomy already has a child under the abstract,
                                    // that child is merged in. If it matches the first primary's
                                    // first child by href and label role, a copy is inserted in
                                    // front. CreatePresentationArcs then emits the arc to that
                                    // copy as the second arc (index 1), which the removal step
                                    // later drops.
                                    if (prarcabshref != null)
                                    {
                                        PrimaryElement eltoadd = new PrimaryElement();
                                        eltoadd.ElHref = prarcabshref.ToHref;
                                        eltoadd.LabelRole = prarcabshref.PreferredLabel;
                                        useexistingnode = true;

                                        if (lyt.IsPlaceholderVertical(primplace))
                                        {
                                            if (lstprimaryrow[0].Children != null && lstprimaryrow[0].Children.Count > 0)
                                            {
                                                if (lstprimaryrow[0].Children[0].ElHref == eltoadd.ElHref && lstprimaryrow[0].Children[0].LabelRole == eltoadd.LabelRole)
                                                {
                                                    lstprimaryrow[0].Children.Insert(0, eltoadd);
                                                }
                                                else
                                                {
                                                    //ignore
                                                    useexistingnode = false;
                                                }
                                            }
                                            else
                                            {
                                                // When the first primary has no children, the
                                                // taxonomy child is added as a sibling after the
                                                // existing primaries rather than as a child.
                                                lstprimaryrow.Add(eltoadd);
                                            }
                                        }
                                        else
                                        {
                                            if (lstprimarycol[0].Children != null && lstprimarycol[0].Children.Count > 0)
                                            {
                                                if (lstprimarycol[0].Children[0].ElHref == eltoadd.ElHref && lstprimarycol[0].Children[0].LabelRole == eltoadd.LabelRole)
                                                {
                                                    lstprimarycol[0].Children.Insert(0, eltoadd);
                                                }
                                                else
                                                {
                                                    //ignore
                                                    useexistingnode = false;
                                                }
                                            }
                                            else
                                            {
                                                lstprimarycol.Add(eltoadd);
                                            }
                                        }
                                    }

                                    // The root takes all left and top primaries as children.
                                    // Usually only one of the two lists is non-empty.
                                    plel.Children.AddRange(lstprimaryrow);
                                    plel.Children.AddRange(lstprimarycol);

                                }
                                if (plel != null)
                                {
                                    allPEs.Add(plel);
                                }
                            }

                            //---Creating Presentation Arcs---

                            List<PresentationArc> extPrAr = CreatePresentationArcs(allPEs);

                            // With fewer than two arcs, the layout is skipped entirely, through
                            // continue to the next layout. It then adds no definition arcs and
                            // nothing to allclarcs.
                            if (extPrAr == null || extPrAr.Count <= 1)
                            {
                                continue;
                            }
                            //check company standing at position 1 and description at 2, just delete double company nodes and reset order
                            if (useexistingnode == true)
                            {
                                bool remUpDownPresArcforCompany = true;
                                // Exception: a LytTxb layout that is the only and first layout of
                                // a MinView sheet keeps the arc at index 1.
                                if (lyt.LayoutType == "LytTxb" && sd.Layouts.Count == 1 && i == 0 && sd.MinimumTagStatus == "MinView")
                                {
                                    remUpDownPresArcforCompany = false;//Not to remove when txb is root and single layout
                                }
                                if (remUpDownPresArcforCompany == true)
                                {
                                    extPrAr.RemoveAt(1);
                                }
                            }


                            //Use this tranformed presentation arc to create defination link
                            List<PresentationArc> prt = new List<PresentationArc>();
                            prt.AddRange(extPrAr);
                            // The definition-side work runs only when the layout ended up with a
                            // hypercube, either its own or a default one.
                            if (hycArc != string.Empty)
                            {
                                List<PresentationArc> prareslt = new List<PresentationArc>();
                                List<DefinitionArc> dfarreslt = new List<DefinitionArc>();
                                // Only layouts with their own hypercube build prareslt and
                                // dfarreslt here. With a default hypercube, both stay empty except
                                // for the company and restated additions below.
                                if (lyt.LayoutHycHref != null && lyt.LayoutHycHref != string.Empty)
                                {
                                    //here to get all the prsarc from domand hyc
                                    List<PresentationArc> allprshycarc = txm.GetDomainPresentationArcsFromTaxonomy(lyt.LayoutHycHref, sd.ExtendedLink);
                                    //if domain placeholders are present, get hyc prsr arcs and 
                                    //merged with domain prsr for proper arcrole
                                    //order and parent-child hierarchy
                                    if (allprshycarc != null)
                                    {
                                        // The taxonomy's domain presentation tree is turned into
                                        // definition arcs by depth (hypercube-dimension,
                                        // dimension-domain, domain-member) and flattened
                                        // depth-first.
                                        List<DefinitionArc> dfcarcs = GetDefinitionArcsFromDomPrsArcs(allprshycarc, lyt.LayoutHycHref);
                                        prareslt = CreateFlatPresentationArcHierachy(allprshycarc);
                                        dfarreslt = CreateFlatDefinationArcHierachy(dfcarcs);
                                    }
                                    // This overwrites the prareslt set just above, since hycArc is
                                    // non-empty inside this branch. The presentation side
                                    // therefore mirrors the freshly built definition arcs.
                                    if (hycArc != "")
                                    {
                                        List<DefinitionArc> defaultDefArcs = new List<DefinitionArc>();
                                        // defaultDefArcs starts empty here, so this call proposes
                                        // a dimension-default arc for every dimension in dimRefs.
                                        List<DefinitionArc> allArcs = CreateDefinitionArcs(hycArc, dimRefs, domels, ref defaultDefArcs);

                                        prareslt = GetPresentationArcFromDefinitonArcs(allArcs);
                                        // For each mirrored arc, takes the preferred label from
                                        // the matching taxonomy arc, or the standard label when
                                        // none is found. It then adds the group suffix to both
                                        // labels, except for the layout's hypercube and the
                                        // default hypercubes. For example, with groupId 2, the
                                        // FromLabel "Dom" becomes "Dom_2".
                                        for (int prArcsCnt = 0; prArcsCnt < prareslt.Count; prArcsCnt++)
                                        {
                                            //for proper group presentation reference cusotm dateeditor uses this method
                                            //just append linkid with every locator so that it wont overwrite with previous group
                                            if (!string.IsNullOrEmpty(prareslt[prArcsCnt].ToHref))
                                            {
                                                PresentationArc prac = txm.GetPresentationArcsForDomainHref(sd.ExtendedLink, hycArc, prareslt[prArcsCnt].ToHref);
                                                if (prac == null)
                                                {
                                                    //means this arc is from taxonomy in which we created new abstract.
                                                    //in this case it wont find in prhsrarcs list and needs to check again from lbl arcs
                                                    prareslt[prArcsCnt].PreferredLabel = "http://www.xbrl.org/2003/role/label";
                                                }
                                                else
                                                {
                                                    prareslt[prArcsCnt].PreferredLabel = prac.PreferredLabel;
                                                }
                                            }
                                            if (prareslt[prArcsCnt].FromHref != lyt.LayoutHycHref && !defaultHycs.Contains(prareslt[prArcsCnt].FromHref))
                                            {
                                                prareslt[prArcsCnt].FromLabel = prareslt[prArcsCnt].FromLabel + '_' + groupId;
                                            }
                                            if (prareslt[prArcsCnt].ToHref != lyt.LayoutHycHref && !defaultHycs.Contains(prareslt[prArcsCnt].ToHref))
                                            {
                                                prareslt[prArcsCnt].ToLabel = prareslt[prArcsCnt].ToLabel + '_' + groupId;
                                            }
                                        }
                                    }
                                    // Arcs leaving the layout hypercube get its plain locator
                                    // label, which undoes any suffix and matches the label the
                                    // "all" arc points at.
                                    foreach (DefinitionArc prac in dfarreslt)
                                    {
                                        if (prac.FromHref == lyt.LayoutHycHref)
                                        {
                                            prac.FromLabel = ExtensionMethods.GetLocatorLabelFromHref(lyt.LayoutHycHref);
                                        }
                                    }
                                    foreach (PresentationArc prac in prareslt)
                                    {
                                        if (prac.FromHref == lyt.LayoutHycHref)
                                        {
                                            prac.FromLabel = ExtensionMethods.GetLocatorLabelFromHref(lyt.LayoutHycHref);
                                        }
                                    }
                                }

                                //check if company or restated domain is not already present in domls, add explicitly as company offset
                                bool addComoffset = false;
                                // Separate reports never get the company offset. Otherwise it is
                                // added whenever a company placeholder is present in the layout.
                                if (CommonData._NatureofReport == "Separate")
                                {
                                    addComoffset = false;
                                }
                                else if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, ws, out hycannot) == true)
                                {
                                    addComoffset = true;
                                }
                                if (addComoffset == true)
                                {
                                    //check abstract node again everywhere in proper way
                                    List<DomainElement> compdoms = new List<DomainElement>();
                                    DomainElement hrDomEl = GroupCompanyEditor.GetCompanyDomainElement();
                                    compdoms.Add(hrDomEl);
                                    // Builds a hypercube-dimension arc, a dimension-domain arc and
                                    // a domain-member arc for the company dimension only. The
                                    // ordering comes from the dimension's position in dimRefs, and
                                    // the same group-suffix rule as above is applied to the
                                    // mirrored arcs.
                                    List<DefinitionArc> defArcs = CreateDefinitionArcs(hycArc, hrDomEl.DimHref, compdoms, dimRefs);
                                    List<PresentationArc> prArcs = GetPresentationArcFromDefinitonArcs(defArcs);
                                    foreach (PresentationArc prac in prArcs)
                                    {
                                        if (prac.FromHref != lyt.LayoutHycHref && !defaultHycs.Contains(prac.FromHref))
                                        {
                                            prac.FromLabel = prac.FromLabel + '_' + groupId;
                                        }
                                        if (prac.ToHref != lyt.LayoutHycHref && !defaultHycs.Contains(prac.ToHref))
                                        {
                                            prac.ToLabel = prac.ToLabel + '_' + groupId;
                                        }
                                    }
                                    prareslt.AddRange(prArcs);
                                    dfarreslt.AddRange(defArcs);

                                }
                                // The restated domain is handled like the company domain, but
                                // without the check on the nature of the report.
                                if (CustomDateEditor.IsRestatedDomainPresentInLayout(lyt, ws, out hycannot) == true)
                                {
                                    //check abstract node again everywhere in proper way
                                    List<DomainElement> redoms = new List<DomainElement>();
                                    DomainElement hrDomEl = CustomDateEditor.GetRestatedDomainElement();
                                    redoms.Add(hrDomEl);
                                    List<DefinitionArc> defArcs = CreateDefinitionArcs(hycArc, hrDomEl.DimHref, redoms, dimRefs);
                                    List<PresentationArc> prArcs = GetPresentationArcFromDefinitonArcs(defArcs);
                                    foreach (PresentationArc prac in prArcs)
                                    {
                                        if (prac.FromHref != lyt.LayoutHycHref && !defaultHycs.Contains(prac.FromHref))
                                        {
                                            prac.FromLabel = prac.FromLabel + '_' + groupId;
                                        }
                                        if (prac.ToHref != lyt.LayoutHycHref && !defaultHycs.Contains(prac.ToHref))
                                        {
                                            prac.ToLabel = prac.ToLabel + '_' + groupId;
                                        }
                                    }
                                    prareslt.AddRange(prArcs);
                                    dfarreslt.AddRange(defArcs);
                                }
                                // Registers one dimension-default arc per dimension in the shared
                                // _defaultDefArcs. The arc is a copy of the first dimension-domain
                                // arc seen for that dimension, so its default is that arc's
                                // domain. Later sheets and layouts skip dimensions already
                                // present.
                                foreach (var darc in dfarreslt)
                                {
                                    if (darc.ArcRole == "http://xbrl.org/int/dim/arcrole/dimension-domain")
                                    {
                                        bool defaultarcpres = true;
                                        foreach (var defarc in GenDataInstance._defaultDefArcs)
                                        {
                                            if (defarc.FromHref == darc.FromHref)
                                            {
                                                defaultarcpres = false;
                                                break;
                                            }
                                        }
                                        if (defaultarcpres == true)
                                        {
                                            DefinitionArc dadef = new DefinitionArc(darc);
                                            dadef.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-default";
                                            GenDataInstance._defaultDefArcs.Add(dadef);
                                        }
                                    }
                                }


                                // Presentation arc from the abstract to the hypercube, put first
                                // in prt. A non-standard primHref adds "_<short role>" to the from
                                // label. The order puts it after all primaries: for example, 3
                                // rows and 0 columns give order 4.
                                PresentationArc ptoadd = new PresentationArc();
                                ptoadd.FromHref = hycHref;
                                string roleadd = primHref == "http://www.xbrl.org/2003/role/label" ? string.Empty : "_" + LabelRole.GetShortFromLabelRole(primHref);
                                ptoadd.FromLabel = hycHref.GetLocatorLabelFromHref() + roleadd;
                                ptoadd.ToHref = hycArc;
                                ptoadd.ToLabel = hycArc.GetLocatorLabelFromHref();
                                ptoadd.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";
                                ptoadd.Order = lstprimaryrow.Count + lstprimarycol.Count + 1;
                                prt.Insert(0, ptoadd);

                                //add all presenation arcs to order all definition arcs to start from 1
                                prt.AddRange(prareslt);
                                List<DefinitionArc> defArs = new List<DefinitionArc>();
                                // This call replaces m_PresArcs with a new list, so extPrAr, the
                                // list from the earlier call, is left intact. Labels are rebuilt
                                // from hrefs, which drops the role suffixes, and the arcs become
                                // domain-member arcs.
                                List<PresentationArc> fnprarcs = CreatePresentationArcs(lylst);
                                defArs.AddRange(GetDefnArcFromPresnArcs(fnprarcs));
                                defArs.AddRange(dfarreslt);
                                // The "all" arc joining the abstract to the hypercube carries the
                                // context element, uses the same order as its presentation
                                // counterpart, and goes first in the definition arcs.
                                DefinitionArc dfToAdd = new DefinitionArc();
                                dfToAdd.FromHref = hycHref;
                                dfToAdd.FromLabel = hycHref.GetLocatorLabelFromHref();
                                dfToAdd.ToHref = hycArc;
                                dfToAdd.ToLabel = hycArc.GetLocatorLabelFromHref();
                                dfToAdd.ArcRole = "http://xbrl.org/int/dim/arcrole/all";
                                dfToAdd.ContextElement = contextElement;
                                dfToAdd.Order = lstprimaryrow.Count + lstprimarycol.Count + 1;
                                defArs.Insert(0, dfToAdd);
                                // Each root LytHyc layout starts its own definition link. Non-root
                                // LytHyc layouts append to the most recently added link in the
                                // shared _DfLinks. Every other layout pools into allPresArcs.
                                if (lyt.LayoutType == "LytHyc")
                                {
                                    if (isNewLink == true)
                                    {
                                        DefinitionLink dl = new TaxonomyLoader.DefinitionLink();

                                        // The first definition link keeps the plain title and
                                        // role. Later ones insert Chr(linkCountDef).ToLower()
                                        // before the ']' in the title and after elrPart in the
                                        // role.
                                        if (linkCountDef > 0)
                                        {
                                            dl.Title = part[0] + ExtensionMethods.Chr(linkCountDef).ToLower() + ']' + part[1];
                                            dl.Role = gd.Namespace + "/role/" + elrPart + ExtensionMethods.Chr(linkCountDef).ToLower();
                                        }
                                        else
                                        {
                                            dl.Title = ttl;
                                            dl.Role = gd.Namespace + "/role/" + elrPart;
                                        }
                                        linkCountDef = linkCountDef + 1;
                                        dl.DefArcs = defArs;
                                        GenDataInstance._DfLinks.Add(dl);
                                    }
                                    else
                                    {
                                        GenDataInstance._DfLinks[GenDataInstance._DfLinks.Count - 1].DefArcs.AddRange(defArs);
                                    }
                                }
                                else
                                {
                                    allPresArcs.AddRange(defArs);
                                }
                            }

                            // An arc is skipped only when one already in allclarcs matches on both
                            // hrefs, the preferred label and both locator labels. Arcs that differ
                            // only by group suffix are kept.
                            foreach (var presarc in prt)
                            {
                                bool presarcexist = true;
                                foreach (var listpresarc in allclarcs)
                                {
                                    if (listpresarc.FromHref == presarc.FromHref && listpresarc.ToHref == presarc.ToHref)
                                    {
                                        if (listpresarc.PreferredLabel == presarc.PreferredLabel && listpresarc.FromLabel == presarc.FromLabel && listpresarc.ToLabel == presarc.ToLabel)
                                        {
                                            presarcexist = false;
                                            break;
                                        }
                                    }
                                }
                                if (presarcexist == true)
                                {
                                    allclarcs.Add(presarc);
                                }
                            }
                        }
                    }
                }
                // Reset so the calculation links are numbered from zero. This counter is otherwise
                // unused.
                linkCountPres = 0;

                // Calculation links are copied from the taxonomy, one per entry returned for the
                // sheet's extended link, and are named with the same letter scheme.
                List<string> extHycs = txm.GetCalculationLinksForExtendedLink(sd.ExtendedLink);

                foreach (string nextHyc in extHycs)
                {
                    List<CalculationArc> calcsArcs = txm.GetFlatCalculationArcs(nextHyc, false);
                    CalculationLink cl = new CalculationLink();
                    if (linkCountPres > 0)
                    {
                        cl.Title = part[0] + ExtensionMethods.Chr(linkCountPres).ToLower() + ']' + part[1];
                        cl.Role = gd.Namespace + "/role/" + elrPart + ExtensionMethods.Chr(linkCountPres).ToLower();
                    }
                    else
                    {
                        cl.Title = ttl;
                        cl.Role = gd.Namespace + "/role/" + elrPart;
                    }

                    linkCountPres = linkCountPres + 1;
                    // Drops arcs without a FromHref. Stepping i back after RemoveAt keeps the
                    // element that moved into slot i from being skipped.
                    for (int i = 0; i < calcsArcs.Count; i++)
                    {
                        if (calcsArcs[i].FromHref == null)
                        {
                            calcsArcs.RemoveAt(i);
                            i = i - 1;
                        }
                    }
                    cl.CalcArcs = calcsArcs;
                    GenDataInstance._CaLinks.Add(cl);
                }
                // All pooled non-LytHyc definition arcs form one more link. It takes the next
                // letter after any LytHyc links, or the plain name when there were none.
                if (allPresArcs.Count > 0)
                {
                    DefinitionLink dl = new TaxonomyLoader.DefinitionLink();

                    if (linkCountDef > 0)
                    {
                        dl.Title = part[0] + ExtensionMethods.Chr(linkCountDef).ToLower() + ']' + part[1];
                        dl.Role = gd.Namespace + "/role/" + elrPart + ExtensionMethods.Chr(linkCountDef).ToLower();
                    }
                    else
                    {
                        dl.Title = ttl;
                        dl.Role = gd.Namespace + "/role/" + elrPart;
                    }
                    linkCountDef = linkCountDef + 1;
                    dl.DefArcs = allPresArcs;
                    GenDataInstance._DfLinks.Add(dl);
                }
                // A single presentation link per sheet always uses the plain title and role, with
                // no letter suffix.
                if (_WithExtension)
                {
                    //Presentation link
                    PresentationLink pr = new TaxonomyLoader.PresentationLink();
                    pr.Title = ttl;
                    pr.Role = gd.Namespace + "/role/" + elrPart;
                    pr.PresArcs = allclarcs;
                    GenDataInstance._PrLinks.Add(pr);
                }
            }
        }

        /// <summary>
        /// Builds the arcs for one dimension: hypercube to dimension, dimension to domain, then
        /// domain to each element of AllDomainElements whose DimHref matches. It adds no
        /// dimension-default arc.
        /// </summary>
        private List<DefinitionArc> CreateDefinitionArcs(string hycArc, string DimHref, List<DomainElement> AllDomainElements, List<string> dimRefs)
        {
            List<DefinitionArc> arcs = new List<DefinitionArc>();
            int order = 0;

            // The order is the 1-based position of DimHref in dimRefs: [D1, D2, D3] with D2 gives
            // 2. When DimHref is absent, the loop runs to the end and the order equals
            // dimRefs.Count. An empty list gives 0.
            foreach (string dr in dimRefs)
            {
                order = order + 1;
                if (dr == DimHref)
                {
                    break;
                }
            }
            DefinitionArc dra = new DefinitionArc();
            dra.ArcRole = "http://xbrl.org/int/dim/arcrole/hypercube-dimension";
            dra.FromHref = hycArc;
            dra.FromLabel = hycArc.GetLocatorLabelFromHref();
            dra.ToHref = DimHref;
            dra.ToLabel = DimHref.GetLocatorLabelFromHref();
            dra.Order = order;
            arcs.Add(dra);

            string to = "";
            DefinitionArc dral = new DefinitionArc();
            dral.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-domain";
            dral.FromHref = DimHref;
            dral.FromLabel = DimHref.GetLocatorLabelFromHref();
            // For an existing dimension the domain is the taxonomy's abstract domain. For a newly
            // created element the domain is its locator label plus "Domain".
            if (!DimHref.IsHrefNewElement())
            {
                to = txm.GetAbstractDomainForDimension(DimHref);
            }
            else
            {
                to = DimHref.GetLocatorLabelFromHref() + "Domain";
            }
            dral.ToHref = to;
            dral.ToLabel = to.GetLocatorLabelFromHref();
            dral.Order = 1;

            arcs.Add(dral);

            // Member arcs are numbered from 1 in list order. Elements of other dimensions are
            // skipped without using up a number.
            int domOrder = 1;
            foreach (DomainElement dome in AllDomainElements)
            {
                if (dome.DimHref == DimHref)
                {
                    DefinitionArc draDom = new DefinitionArc();
                    draDom.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                    draDom.FromHref = to;
                    draDom.FromLabel = to.GetLocatorLabelFromHref();
                    draDom.ToHref = dome.DomHref;
                    draDom.ToLabel = dome.DomHref.GetLocatorLabelFromHref();
                    draDom.Order = domOrder++;
                    arcs.Add(draDom);
                }
            }
            return arcs;
        }

        /// <summary>
        /// Flattens arc trees depth-first in pre-order, parent before children. The list holds the
        /// original arc objects, so children stay attached to them.
        /// </summary>
        private List<PresentationArc> CreateFlatPresentationArcHierachy(List<PresentationArc> presentationArcs)
        {
            List<PresentationArc> lstFlatPresArc = new List<PresentationArc>();
            foreach (PresentationArc prac in presentationArcs)
            {
                CreateFlatPresentationHierachyRecursively(prac, ref lstFlatPresArc);
            }
            return lstFlatPresArc;
        }

        /// <summary>
        /// The new instance made on the next line is replaced at once, so the list receives prac
        /// itself.
        /// </summary>
        private void CreateFlatPresentationHierachyRecursively(PresentationArc prac, ref List<PresentationArc> lstFlatPresArc)
        {
            //create flagwise structure and replicate same thing in hypercube or domain taxonomy
            PresentationArc pacToAdd = new PresentationArc();
            pacToAdd = prac;
            lstFlatPresArc.Add(pacToAdd);

            foreach (PresentationArc chPrac in prac.Children)
            {
                CreateFlatPresentationHierachyRecursively(chPrac, ref lstFlatPresArc);
            }
        }

        /// <summary>
        /// Same pre-order flattening as CreateFlatPresentationArcHierachy, applied to definition
        /// arc trees.
        /// </summary>
        private List<DefinitionArc> CreateFlatDefinationArcHierachy(List<DefinitionArc> definationArcs)
        {
            List<DefinitionArc> lstFlatPresArc = new List<DefinitionArc>();
            foreach (DefinitionArc dfac in definationArcs)
            {
                CreateFlatDefinationHierachyRecursively(dfac, ref lstFlatPresArc);
            }
            return lstFlatPresArc;
        }


        /// <summary>
        /// Adds defArc itself to the list and then recurses into its Children.
        /// </summary>
        private void CreateFlatDefinationHierachyRecursively(DefinitionArc defArc, ref List<DefinitionArc> lstFlatPresArc)
        {
            //create flagwise structure and replicate same thing in hypercube or domain taxonomy
            DefinitionArc dfToAdd = new DefinitionArc();
            dfToAdd = defArc;
            lstFlatPresArc.Add(dfToAdd);

            foreach (DefinitionArc chPrac in defArc.Children)
            {
                CreateFlatDefinationHierachyRecursively(chPrac, ref lstFlatPresArc);
            }
        }

        /// <summary>
        /// Each top-level presentation arc becomes the root of a definition tree with the
        /// hypercube-dimension role. CreateDefinationArc gives roles to deeper levels by depth.
        /// </summary>
        private List<DefinitionArc> GetDefinitionArcsFromDomPrsArcs(List<PresentationArc> presentationArcs, string HycName)
        {
            List<DefinitionArc> lstdfcarcs = new List<DefinitionArc>();
            foreach (PresentationArc prac in presentationArcs)
            {
                DefinitionArc dfarc = new DefinitionArc();
                dfarc = CreateDefinationArc(prac, HycName, "http://xbrl.org/int/dim/arcrole/hypercube-dimension");
                lstdfcarcs.Add(dfarc);
            }
            return lstdfcarcs;
        }

        /// <summary>
        /// Copies hrefs, labels and order, then recurses. Children of a hypercube-dimension arc
        /// become dimension-domain, and anything deeper becomes domain-member. Any other arcrole
        /// passes an empty role to its children.
        /// </summary>
        private DefinitionArc CreateDefinationArc(PresentationArc prac, string HycName, string arcrole)
        {
            DefinitionArc dfarc = new DefinitionArc();
            dfarc.FromHref = prac.FromHref;
            dfarc.FromLabel = prac.FromLabel;
            dfarc.ToHref = prac.ToHref;
            dfarc.ToLabel = prac.ToLabel;
            dfarc.ArcRole = arcrole;
            dfarc.Order = prac.Order;
            if (prac.Children.Count > 0)
            {
                foreach (var childprac in prac.Children)
                {
                    string arcroletopass = "";
                    if (arcrole == "http://xbrl.org/int/dim/arcrole/hypercube-dimension")
                    {
                        arcroletopass = "http://xbrl.org/int/dim/arcrole/dimension-domain";
                    }
                    if (arcrole == "http://xbrl.org/int/dim/arcrole/dimension-domain")
                    {
                        arcroletopass = "http://xbrl.org/int/dim/arcrole/domain-member";
                    }
                    if (arcrole == "http://xbrl.org/int/dim/arcrole/domain-member")
                    {
                        arcroletopass = "http://xbrl.org/int/dim/arcrole/domain-member";
                    }
                    DefinitionArc dfac = CreateDefinationArc(childprac, HycName, arcroletopass);
                    if (dfac != null)
                    {
                        dfarc.Children.Add(dfac);
                    }
                }
            }
            DefinitionArc df = dfarc;
            return df;

        }

        /// <summary>
        /// Puts a fresh list into m_PresArcs and fills it from each root in turn. Orders restart at
        /// 1 under every parent, and the root itself gets no incoming arc.
        /// </summary>
        private List<PresentationArc> CreatePresentationArcs(List<PrimaryElement> AllPrimEls)
        {
            m_PresArcs = new List<PresentationArc>();
            foreach (PrimaryElement prel in AllPrimEls)
            {
                CreatePresentationArcsRecursive(prel, "");
            }
            return m_PresArcs;
        }

        /// <summary>
        /// Scratch list filled by CreatePresentationArcsRecursive. It is replaced on every
        /// CreatePresentationArcs call, which returns it.
        /// </summary>
        private List<PresentationArc> m_PresArcs;
        /// <summary>
        /// Scratch list for the four-argument CreateDefinitionArcs, replaced on each of its calls
        /// and returned.
        /// </summary>
        private List<DefinitionArc> m_DefArcs;
        /// <summary>
        /// Emits one parent-child arc per child, then recurses. The child's ToLabel is passed down
        /// as the FromLabel of its own arcs, so locator labels stay consistent between levels.
        /// </summary>
        private void CreatePresentationArcsRecursive(PrimaryElement prel, string fromLabel)
        {
            int order = 1;
            foreach (PrimaryElement chPel in prel.Children)
            {
                PresentationArc prelPresArc = new PresentationArc();
                prelPresArc.FromHref = prel.ElHref;
                if (fromLabel == "")
                {
                    prelPresArc.FromLabel = prel.ElHref.GetLocatorLabelFromHref();
                }
                else
                {
                    prelPresArc.FromLabel = fromLabel;
                }
                prelPresArc.ToHref = chPel.ElHref;
                prelPresArc.ToLabel = chPel.ElHref.GetLocatorLabelFromHref();
                // A non-standard role adds its last path segment to the locator label. For
                // example, a child "Rev" with role ".../role/totalLabel" gets ToLabel
                // "Rev_totalLabel", and the arcs below it start from that label.
                if (chPel.LabelRole != null && chPel.LabelRole != "" && chPel.LabelRole != "http://www.xbrl.org/2003/role/label")
                {
                    string[] t = chPel.LabelRole.Split('/');
                    prelPresArc.ToLabel = prelPresArc.ToLabel + "_" + t[t.Length - 1];
                }
                prelPresArc.PreferredLabel = chPel.LabelRole;
                prelPresArc.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";
                prelPresArc.Order = order++;
                m_PresArcs.Add(prelPresArc);
                CreatePresentationArcsRecursive(chPel, prelPresArc.ToLabel);
            }
        }

        /// <summary>
        /// For each dimension in dimRefs, in order, emits hypercube-dimension (order 1, 2, …),
        /// dimension-domain, a dimension-default arc when defaultDefArcs has none for that
        /// dimension, and domain-member arcs for matching domain elements.
        /// </summary>
        private List<DefinitionArc> CreateDefinitionArcs(string hycArc, List<string> dimRefs, List<DomainElement> AllDomainElements, ref List<DefinitionArc> defaultDefArcs)
        {
            m_DefArcs = new List<DefinitionArc>();
            // Uses its own TaxonomyManaging instance for the domain lookup rather than the txm
            // field.
            TaxonomyManaging tx = new TaxonomyLoader.TaxonomyManaging();
            int order = 1;

            foreach (var d in dimRefs)
            {
                DefinitionArc hyci = new DefinitionArc();
                hyci.ArcRole = "http://xbrl.org/int/dim/arcrole/hypercube-dimension";
                hyci.FromHref = hycArc;
                hyci.FromLabel = hycArc.GetLocatorLabelFromHref();
                hyci.ToHref = d;
                hyci.ToLabel = d.GetLocatorLabelFromHref();

                hyci.Order = order++;
                m_DefArcs.Add(hyci);

                string to = "";
                DefinitionArc dim = new DefinitionArc();
                dim.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-domain";
                dim.FromHref = d;
                dim.FromLabel = d.GetLocatorLabelFromHref();
                if (!d.IsHrefNewElement())
                {
                    to = tx.GetAbstractDomainForDimension(d);
                }
                else
                {
                    to = d.GetLocatorLabelFromHref() + "Domain";
                }
                dim.ToHref = to;
                dim.ToLabel = to.GetLocatorLabelFromHref();
                dim.Order = 1;
                m_DefArcs.Add(dim);


                // At most one default arc per dimension is added to the caller's list, checked
                // against what the list already holds.
                bool toaddDefDef = true;
                foreach (var defau in defaultDefArcs)
                {
                    if (defau.FromHref == d)
                    {
                        toaddDefDef = false;
                        break;
                    }

                }
                if (toaddDefDef == true)
                {
                    DefinitionArc defDef = new DefinitionArc();
                    defDef.FromHref = d;
                    defDef.FromLabel = d.GetLocatorLabelFromHref();
                    defDef.ArcRole = "http://xbrl.org/int/dim/arcrole/dimension-default";
                    defDef.ToHref = to;
                    defDef.ToLabel = to.GetLocatorLabelFromHref();
                    dim.Order = defaultDefArcs.Count + 1;
                    defaultDefArcs.Add(defDef);
                }
                int domOrder = 1;
                foreach (DomainElement dome in AllDomainElements)
                {
                    if (dome.DimHref == d)
                    {
                        // A member is skipped when an arc from the dimension straight to that
                        // member already exists. In practice that is when the member is the
                        // dimension's own domain, since member arcs start from the domain rather
                        // than the dimension.
                        bool newAdd = true;
                        foreach (DefinitionArc dfc in m_DefArcs)
                        {
                            if (dfc.ToHref == dome.DomHref && dfc.FromHref == dome.DimHref)
                            {
                                newAdd = false;
                                continue;
                            }
                        }
                        if (newAdd == false)
                        {
                            continue;
                        }
                        DefinitionArc domm = new DefinitionArc();
                        domm.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                        domm.FromHref = to;
                        domm.FromLabel = to.GetLocatorLabelFromHref();
                        domm.ToHref = dome.DomHref;
                        domm.ToLabel = dome.DomHref.GetLocatorLabelFromHref();
                        domm.Order = domOrder++;
                        m_DefArcs.Add(domm);
                    }
                }
            }
            return m_DefArcs;
        }

        /// <summary>
        /// Copies only hrefs and labels and uses the parent-child role. Order and PreferredLabel
        /// stay at their defaults, and the caller sets the preferred label later.
        /// </summary>
        private List<PresentationArc> GetPresentationArcFromDefinitonArcs(List<DefinitionArc> definitionArcs)
        {
            List<PresentationArc> presentationArcs = new List<PresentationArc>();
            foreach (DefinitionArc dfarc in definitionArcs)
            {
                PresentationArc prArc = new PresentationArc();
                prArc.FromHref = dfarc.FromHref;
                prArc.FromLabel = dfarc.FromLabel;
                prArc.ToHref = dfarc.ToHref;
                prArc.ToLabel = dfarc.ToLabel;
                prArc.ArcRole = "http://www.xbrl.org/2003/arcrole/parent-child";

                presentationArcs.Add(prArc);
            }
            return presentationArcs;
        }

        /// <summary>
        /// Recomputes both labels from the hrefs, which drops any role or group suffix, and numbers
        /// the arcs 1, 2, … in list order.
        /// </summary>
        private List<DefinitionArc> GetDefnArcFromPresnArcs(List<PresentationArc> presentationArcs)
        {
            List<DefinitionArc> dfArcs = new List<DefinitionArc>();
            int order = 1;
            foreach (PresentationArc dfarc in presentationArcs)
            {

                DefinitionArc prArc = new DefinitionArc();
                prArc.FromHref = dfarc.FromHref;
                prArc.FromLabel = dfarc.FromHref.GetLocatorLabelFromHref();
                prArc.ToHref = dfarc.ToHref;
                prArc.ToLabel = dfarc.ToHref.GetLocatorLabelFromHref();
                prArc.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                prArc.Order = order++;
                dfArcs.Add(prArc);
            }
            return dfArcs;
        }

        /// <summary>
        /// Like GetDefnArcFromPresnArcs, but it keeps the existing from and to labels instead of
        /// recomputing them.
        /// </summary>
        private List<DefinitionArc> GetDefinitionArcFromPresetationArcs(List<PresentationArc> presentationArcs)
        {
            List<DefinitionArc> dfArcs = new List<DefinitionArc>();
            int order = 1;
            foreach (PresentationArc dfarc in presentationArcs)
            {

                DefinitionArc prArc = new DefinitionArc();
                prArc.FromHref = dfarc.FromHref;
                prArc.FromLabel = dfarc.FromLabel;
                prArc.ToHref = dfarc.ToHref;
                prArc.ToLabel = dfarc.ToLabel;
                prArc.ArcRole = "http://xbrl.org/int/dim/arcrole/domain-member";
                prArc.Order = order++;
                dfArcs.Add(prArc);
            }
            return dfArcs;
        }

        /// <summary>
        /// Produces one element chain per column of the table placeholder. Each chain comes from
        /// the cell on the tuple relation row, split on ':' into hrefs.
        /// </summary>
        private List<PrimaryElement> GetTupleElements(LayoutDetails lyt, ref Microsoft.Office.Interop.Excel.Worksheet curWs)
        {
            int tupleRel = lyt.GetTupleRelationRow();
            List<PrimaryElement> lstprim = new List<PrimaryElement>();
            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                PrimaryElement chPel = null;
                // The cell value must be non-empty text. A value without ':' yields a
                // single-element chain.
                string[] rel = Regex.Split(curWs.get_Range(i.Chr() + tupleRel.ToString()).Value.ToString(), ":");
                GetTupleElementRecursive(ref chPel, rel, 0);
                lstprim.Add(chPel);
            }
            return lstprim;
        }

        /// <summary>
        /// Turns the hrefs into nested elements, each under the one before. For rel = [A, B, C]: A
        /// becomes the root, B is added under A, and the recursive call from index 2 adds C under
        /// B, giving A → B → C. For [A, B], B is added directly under A.
        /// </summary>
        private void GetTupleElementRecursive(ref PrimaryElement chPel, string[] rel, int startcnt)
        {
            for (int j = startcnt; j < rel.Length; j++)
            {
                PrimaryElement pel = new PrimaryElement();
                pel.ElHref = rel[j];
                pel.LabelRole = "http://www.xbrl.org/2003/role/label";
                // Each element also takes its standard label text from the taxonomy.
                pel.LabelValue = txm.GetLabelValue(rel[j], "http://www.xbrl.org/2003/role/label");
                PrimaryElement curPel = pel;
                if (j == rel.Length - 1 && chPel != null)
                {
                    chPel.Children.Add(curPel);
                }
                if (chPel == null)
                {
                    chPel = curPel;
                }
                else
                {
                    if (j != rel.Length - 1)
                    {
                        chPel.Children.Add(curPel);
                        j = j + 1;
                        GetTupleElementRecursive(ref curPel, rel, j);
                    }
                }


            }

        }
        /// <summary>
        /// Shared by the instance methods for every taxonomy lookup made in a generation pass.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();

    }
}
