/*
 * Runs XBRL business-rule checks over a loaded instance, whose facts are in insd.insEls and whose
 * contexts are in insd.insCtxs, against taxonomy relationships read through a TaxonomyManaging
 * object. Each finding comes back as a BusinessRuleResult, usually with ruleResult set to false.
 * ValidateCalculationParentChild and ValidateDomains turn a list of ELR names, or the single word
 * "ALL", into presentation role URIs and then run a per-link check for each one. The roll-forward,
 * context and typed-dimension checks work on the whole instance, and the two hidden-value checks
 * read the open Excel workbook. The typed-dimension checks share GetUniqueParentChildForTyped,
 * which splits an element's facts into total contexts and member contexts grouped by period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds a taxonomy accessor and four period bounds. The typed-axis cache below is static, so
    /// every instance shares it.
    /// </summary>
    class BusinessRulesHelper
    {
        /// <summary>
        /// Used for every calculation, definition, presentation and element lookup in this class.
        /// Each helper creates its own accessor in the constructor.
        /// </summary>
        TaxonomyManaging txm;

        //For RollForward
        DateTime currentStartDate;
        DateTime currentEndDate;
        DateTime previousStartDate;
        DateTime previousEndDate;

        /// <summary>
        /// The four period bounds are read from GetPlaceholderValue only here. Because they are
        /// DateTime values, later changes to the global dates do not reach a helper that already
        /// exists. Every period filter below compares them with ==, so a context qualifies only
        /// when its dates match to the tick.
        /// </summary>
        public BusinessRulesHelper()
        {
            txm = new TaxonomyManaging();
            currentStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
            currentEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
            previousStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
            previousEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
        }

        /// <summary>
        /// Finds parent facts of calculation relationships that have a value but no reported child
        /// in the same context. The check uses only relationships linked to the given ELR and only
        /// contexts in the current or previous period. The hypercubes from the definition links
        /// decide which contexts count. Presentation arcs (fltPrsArcs) are used to skip total or
        /// net parents and to ignore children shown only as period start or end values. The method
        /// returns one failing result per distinct element href and context pair.
        /// </summary>
        public List<BusinessRuleResult> ValidateCalculationParentChildForExtLink(InstanceData insd, string elrName, List<PresentationArc> fltPrsArcs)
        {
            // A single ELR can map to several calculation and definition roles. Each role is
            // processed independently, but all of them add to the same resultElements list.
            List<string> calculationRoles = txm.GetCalculationLinksForExtendedLink(elrName);
            List<string> definitionRoles = txm.GetDefinitionLinksForExtendedLink(elrName);
            string defaultConsDim = CommonData._APPCONFIG.NatureOfReportConsolidated;
            // The config value must have the form prefix:name. Only the part after the first colon
            // is resolved to an href, and a value with no colon throws IndexOutOfRangeException
            // here.
            defaultConsDim = defaultConsDim.Split(':')[1];
            defaultConsDim = txm.GetHrefById(defaultConsDim);

            string defaultResDim = CommonData._APPCONFIG.RestatedDimDom;
            defaultResDim = defaultResDim.Split(':')[1];
            defaultResDim = txm.GetHrefById(defaultResDim);

            // Built once for the whole ELR from every definition role. Each entry ties an element
            // href to the dimension hrefs and typed dimension hrefs of one hypercube it belongs
            // to.
            List<DefinitionElementDimension> definitionElementDimensions = new List<DefinitionElementDimension>();
            foreach (string definitionRole in definitionRoles)
            {
                txm.GetDefinitionElementDimensions(ref definitionElementDimensions, definitionRole, defaultConsDim, defaultResDim);
            }

            // A pseudo-hypercube made only of the consolidated and restated dimensions. It is
            // added to both the parent's list and each child's list, so it always passes the
            // pruning below, and contexts that use only these two dimensions are still checked.
            DefinitionElementDimension defaultDimensions = new DefinitionElementDimension();
            defaultDimensions.DimensionHrefs.Add(defaultConsDim);
            defaultDimensions.DimensionHrefs.Add(defaultResDim);

            List<InstanceElement> resultElements = new List<InstanceElement>();

            foreach (var calculationRole in calculationRoles)
            {
                // Removing an item shifts later items left, so the index is stepped back after
                // each RemoveAt. This way the next arc is not skipped. Only arcs that have at
                // least one child remain.
                List<CalculationArc> flatCalculationArcs = txm.GetFlatCalculationArcs(calculationRole, false);

                for (int i = 0; i < flatCalculationArcs.Count; i++)
                {
                    if (flatCalculationArcs[i].Children.Count == 0)
                    {
                        flatCalculationArcs.RemoveAt(i);
                        i--;
                    }
                }

                foreach (var calArc in flatCalculationArcs)
                {
                    // A parent shown with a total, net or negated label is skipped entirely. The
                    // label is lowercased before the suffix test, and a match on any one
                    // presentation arc for the href is enough.
                    bool elementIsNet = false;
                    foreach (var prsArc in fltPrsArcs)
                    {
                        if (prsArc.ToHref == calArc.ToHref)
                        {
                            if (prsArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.TotalLabel) ||
                                    prsArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.NetLabel) ||
                                    prsArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.NegatedTotalLabel) ||
                                    prsArc.PreferredLabel.ToLower().EndsWith(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.NegatedNetLabel))
                            {
                                elementIsNet = true;
                                break;
                            }
                        }
                    }

                    if (elementIsNet)
                        continue;
                    // FindAll returns a new list, so the Add below does not change
                    // definitionElementDimensions. The list is rebuilt for each parent arc.
                    List<DefinitionElementDimension> defEles = definitionElementDimensions.FindAll(p => p.ElementHref == calArc.ToHref);

                    if (defEles == null)
                        defEles = new List<DefinitionElementDimension>();

                    defEles.Add(defaultDimensions);

                    // After this loop, defEles holds only those parent hypercubes whose dimension
                    // set also appears, with the same count and the same hrefs, among the
                    // hypercubes of every child. For example, if the parent is in cubes {D1} and
                    // {D1,D2} and one child is only in {D1}, then {D1,D2} is dropped and only {D1}
                    // and the default cube remain.
                    List<string> childTagretHrefs = new List<string>();
                    foreach (var arc in calArc.Children)
                    {
                        childTagretHrefs.Add(arc.ToHref);
                        List<DefinitionElementDimension> defEles1 = definitionElementDimensions.FindAll(p => p.ElementHref == arc.ToHref);

                        if (defEles1 == null)
                            defEles1 = new List<DefinitionElementDimension>();

                        defEles1.Add(defaultDimensions);

                        // Two hypercubes match when they have the same number of dimension hrefs
                        // and every href of the child cube is in the parent cube. Order does not
                        // matter, and typed dimension hrefs are not compared here.
                        for (int i = 0; i < defEles.Count; i++)
                        {
                            DefinitionElementDimension item = defEles[i];

                            bool isDimensionFound = false;

                            foreach (DefinitionElementDimension item1 in defEles1)
                            {
                                if (item1.DimensionHrefs.Count == item.DimensionHrefs.Count)
                                {
                                    bool isDimHrefFound = true;

                                    foreach (string hrefValue in item1.DimensionHrefs)
                                    {
                                        if (!item.DimensionHrefs.Contains(hrefValue))
                                        {
                                            isDimHrefFound = false;
                                            break;
                                        }
                                    }

                                    if (isDimHrefFound)
                                    {
                                        isDimensionFound = true;
                                        break;
                                    }
                                }
                            }

                            if (!isDimensionFound)
                            {
                                defEles.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    // Every parent fact is tested. Its contextRef must name a context in
                    // insd.insCtxs, because the context found is used below without a null test.
                    List<InstanceElement> insels = insd.insEls.FindAll(p => p.ElementHref == calArc.ToHref);
                    foreach (var insEl in insels)
                    {
                        // Facts with an empty, non-numeric or zero value are skipped.
                        double parVal;
                        if (!double.TryParse(insEl.value, out parVal) || parVal == 0)
                            continue;

                        InstanceContext valCont = insd.insCtxs.Find(p => p.Id == insEl.contextRef);

                        // An instant fact qualifies when its date equals either period end. A
                        // duration fact qualifies only when both its start and its end match the
                        // same period.
                        bool availableForCalCheck = false;
                        if (valCont.IsInstant)
                        {
                            if (valCont.InstanceDate == currentEndDate || valCont.InstanceDate == previousEndDate)
                                availableForCalCheck = true;
                        }
                        else
                        {
                            if ((valCont.PeriodStartDate == currentStartDate && valCont.PeriodEndDate == currentEndDate) ||
                                (valCont.PeriodStartDate == previousStartDate && valCont.PeriodEndDate == previousEndDate))
                                availableForCalCheck = true;
                        }

                        if (!availableForCalCheck)
                            continue;

                        // The context must fit at least one hypercube that survived pruning.
                        // Otherwise the relationship does not apply to this fact and it is not
                        // reported.
                        bool dimensionFound = false;
                        foreach (var hyperCube in defEles)
                        {
                            dimensionFound = CheckIfContextIsOfHypercube(valCont, hyperCube.DimensionHrefs, hyperCube.TypedDimensionHrefs, insEl.ElementHref);
                            if (dimensionFound)
                                break;
                        }

                        if (!dimensionFound)
                            continue;

                        // Looks for any child fact with exactly the same contextRef. One child is
                        // enough to make the parent pass.
                        bool hasChild = false;
                        foreach (var childHref in childTagretHrefs)
                        {
                            List<InstanceElement> chldIns = insd.insEls.FindAll(p => p.ElementHref == childHref && p.contextRef == insEl.contextRef);

                            if (chldIns.Count > 0)
                            {
                                hasChild = true;
                                break;
                            }
                        }

                        if (!hasChild)
                        {
                            // With no child fact found, the parent is reported only if at least
                            // one child is presented with a label that contains neither the
                            // period-start word nor the period-end word. Children that appear only
                            // as opening or closing balances do not count as missing.
                            bool elAliasFound = false;
                            foreach (var childHref in childTagretHrefs)
                            {
                                foreach (var prsArc in fltPrsArcs)
                                {
                                    if (prsArc.ToHref == childHref)
                                    {
                                        if (!(prsArc.PreferredLabel.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodStartWord) ||
                                            prsArc.PreferredLabel.ToLower().Contains(iFile.iFileCustom.Classes.Constant.CalculationSheetHelper.PeriodEndWord)))
                                        {
                                            elAliasFound = true;
                                            break;
                                        }
                                    }
                                }

                                if (elAliasFound)
                                    break;
                            }

                            if (elAliasFound)
                            {
                                // A fact can fail under several calculation roles or parent arcs.
                                // The href and context pair is recorded once.
                                if (resultElements.Find(p => p.ElementHref == insEl.ElementHref && p.contextRef == insEl.contextRef) == null)
                                    resultElements.Add(insEl);
                            }
                        }
                    }
                }
            }

            // Each result carries the fact's element id and context id, with ruleResult set to
            // false. An empty list means no failure was found.
            List<BusinessRuleResult> result = new List<BusinessRuleResult>();

            foreach (var element in resultElements)
            {
                BusinessRuleResult rs = new BusinessRuleResult();
                rs.IfelementId = element.ElementId;
                rs.elementContext = element.contextRef;
                rs.ruleResult = false;

                result.Add(rs);
            }

            return result;
        }

        /// <summary>
        /// Runs the parent-child calculation check for each selected ELR. The list can name ELR
        /// parts directly or hold the single entry "ALL", which means every presentation role
        /// except those in validateCalculationsExclude. The method returns an empty list when the
        /// extension presentation is blank.
        /// </summary>
        public List<BusinessRuleResult> ValidateCalculationParentChild(List<string> validateCalculations, List<string> validateCalculationsExclude, InstanceData insd)
        {
            List<BusinessRuleResult> result = new List<BusinessRuleResult>();
            if (LoadExtensionTaxonomy.IsPresentationBlank())
                return result;

            var roleUris = LoadExtensionTaxonomy.GetExtendedPresentationRoleUris();
            // The caller's list is changed in place. Entries that match no presentation role's ELR
            // part are removed, while "ALL" is kept. The index steps back after each removal, so
            // no entry is skipped.
            for (int i = 0; i < validateCalculations.Count; i++)
            {
                if (validateCalculations[i] == "ALL")
                    continue;

                bool found = false;
                foreach (string uri in roleUris)
                {
                    if (uri.ElrPart() == validateCalculations[i])
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    validateCalculations.RemoveAt(i);
                    i--;
                }
            }

            // "ALL" expands only when it is the sole entry left. With ["ALL", "X"], the list stays
            // as it is, so only X is checked, because "ALL" never matches an ELR part. The
            // expansion builds a new list, so the caller's list is not replaced.
            if (validateCalculations.Count == 1 && validateCalculations[0] == "ALL")
            {
                validateCalculations = new List<string>();

                foreach (string uri in roleUris)
                {
                    if (!validateCalculationsExclude.Contains(uri.ElrPart()))
                        validateCalculations.Add(uri.ElrPart());
                }
            }

            // The roles are taken from the taxonomy's presentation extended links, and each one is
            // kept if its ELR part was selected. The full role URI is passed on, so that the
            // calculation and definition links for it can be found.
            var extendedLinks = txm.GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");

            List<string> roles = new List<string>();

            foreach (var item in extendedLinks)
            {
                if (validateCalculations.Contains(item.RoleUri.ElrPart()))
                    roles.Add(item.RoleUri);
            }

            // The results of all ELRs are put together in selection order. If two roles are
            // checked, the same fact can appear in more than one result.
            List<BusinessRuleResult> lst = new List<BusinessRuleResult>();
            foreach (var elr in roles)
            {
                // The flat presentation arcs for the role are fetched here and passed down. They
                // supply the preferred labels used for the net-total and period-word tests.
                List<PresentationArc> fltPrsArcs = LoadExtensionTaxonomy.GetFlatPresentationArcsExtended(elr.ElrPart(), true);
                List<BusinessRuleResult> valResult = ValidateCalculationParentChildForExtLink(insd, elr, fltPrsArcs);
                lst.AddRange(valResult);
            }

            return lst;
        }

        /// <summary>
        /// For every context with a member on the given dimension id, each required element must
        /// either have a fact in that context or, when the periods differ, have a matching
        /// counterpart context. Pairs that fail are returned.
        /// </summary>
        public List<BusinessRuleResult> ValidateContextCheck(string dimension, List<string> requiredElement, InstanceData insd)
        {
            List<BusinessRuleResult> result = new List<BusinessRuleResult>();

            List<string> allCtxRefs = new List<string>();

            // A context is collected once, on its first member for that dimension.
            foreach (InstanceContext isc in insd.insCtxs)
            {
                foreach (ExplicitMember em in isc.explicitMembers)
                {
                    if (em.DimensionId == dimension)
                    {
                        allCtxRefs.Add(isc.Id);
                        break;
                    }
                }
            }

            foreach (string reqEl in requiredElement)
            {
                // The element's declared period type decides which of the three tests below
                // applies. Only the values "duration" and "instant" are handled.
                XsdElement el = txm.GetXsdElementById(reqEl);

                foreach (string ctxRef in allCtxRefs)
                {
                    InstanceContext inscCtx = insd.insCtxs.Find(p => p.Id == ctxRef);

                    bool contNotMathed = false;

                    InstanceContext instctx = null;

                    // An instant context cannot hold a duration element. Instead, the code looks
                    // for any context whose period ends on the instant date with the same explicit
                    // members. This test needs only that such a context exists, not that a fact is
                    // in it.
                    if (inscCtx.IsInstant && el.PeriodType == "duration")
                    {
                        foreach (InstanceContext insc2 in insd.insCtxs)
                        {
                            if (inscCtx.InstanceDate == insc2.PeriodEndDate && TaxonomyLoader.InstanceContext.DoExplicitMembersMatch(inscCtx.explicitMembers, insc2.explicitMembers, true))
                            {
                                instctx = insc2;
                                break;
                            }
                        }

                        if (instctx == null)
                            contNotMathed = true;
                    }

                    instctx = null;
                    // This is the reverse case. A duration context needs an instant context dated
                    // at its period end with the same members. The instctx variable is reset first
                    // so that the previous block's result cannot satisfy this test.
                    if (!inscCtx.IsInstant && el.PeriodType == "instant")
                    {
                        foreach (InstanceContext insc2 in insd.insCtxs)
                        {
                            if (inscCtx.PeriodEndDate == insc2.InstanceDate && TaxonomyLoader.InstanceContext.DoExplicitMembersMatch(inscCtx.explicitMembers, insc2.explicitMembers, true))
                            {
                                instctx = insc2;
                                break;
                            }
                        }

                        if (instctx == null)
                            contNotMathed = true;
                    }

                    // When the periods agree, the element itself must have a fact in this exact
                    // context. The match is by ElementId, not by href.
                    if ((inscCtx.IsInstant && el.PeriodType == "instant") || (!inscCtx.IsInstant && el.PeriodType == "duration"))
                    {
                        if (insd.insEls.Find(p => p.ElementId == reqEl && p.contextRef == ctxRef) == null)
                            contNotMathed = true;
                    }

                    if (contNotMathed)
                    {
                        BusinessRuleResult rs = new BusinessRuleResult();
                        rs.IfelementId = reqEl;
                        rs.elementContext = ctxRef;
                        rs.ruleResult = false;

                        result.Add(rs);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Filled on first use in CheckIfContextIsOfHypercube from the taxonomy, then reused by
        /// every instance. This class never sets it back to null.
        /// </summary>
        private static List<string> TypedAxisDefaultLinItms = null;

        /// <summary>
        /// Checks domain totals for each definition role of the ELR. For each numeric line item,
        /// each dimension and each parent domain, the parent's value must equal the signed sum of
        /// its child-domain values in matching contexts. Children missing from the instance are
        /// replaced by their own descendants. Any item, dimension and domain triple listed in
        /// DomainCalculationElementExcludes is skipped.
        /// </summary>
        public List<BusinessRuleResult> ValidateDomainsForExtendedLink(InstanceData insd, string elrName, List<DomainCalculationElementExclude> DomainCalculationElementExcludes)
        {
            List<BusinessRuleResult> result = new List<BusinessRuleResult>();

            List<string> calculationRoles = txm.GetDefinitionLinksForExtendedLink(elrName);

            // Only the second underscore-separated part of each configured member is kept. For
            // example, "a_B_C" gives "B". An entry without an underscore throws inside the try and
            // is silently left out.
            var NegatedDomainMems = new List<string>();
            foreach (var item in CommonData._APPCONFIG.NegatedDomainMember)
            {
                try
                {
                    NegatedDomainMems.Add(item.Split('_')[1]);
                }
                catch { }
            }

            foreach (string defLink in calculationRoles)
            {
                // Each definition role is handled on its own. The dimension lists, hypercube lists
                // and line-item lists are rebuilt for every role.
                List<DefinitionArc> flatDefinitionArcs = txm.GetFlatDefinitionArcs(defLink, false);

                List<DefinitionDimensionDomainParCh> parentHrefs = new List<DefinitionDimensionDomainParCh>();
                List<string> validHrefs = new List<string>();
                List<string> typedDimensions = new List<string>();
                List<string> dimensionHrefs = new List<string>();
                List<bool> forDateIsInstant = new List<bool>();

                foreach (DefinitionArc defArc in flatDefinitionArcs)
                {
                    // An arc target that is a dimension records its parent-to-child domain map, in
                    // which a key of "Total" stands for the dimension with no member. A typed
                    // dimension is also added to typedDimensions. The target is then not treated
                    // as a line item.
                    XsdElement el = txm.GetElementDetailByHref(defArc.ToHref);
                    if (el.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
                    {
                        DefinitionDimensionDomainParCh par = new DefinitionDimensionDomainParCh();
                        par.DimensionHref = defArc.ToHref;
                        par.ParentChildDomArcs = txm.GetParentChildDomainArcs(defArc);

                        parentHrefs.Add(par);
                        dimensionHrefs.Add(defArc.ToHref);

                        if (el.TypedDomainRef != null)
                            typedDimensions.Add(defArc.ToHref);
                        continue;
                    }
                    else
                    {
                        // Only concrete items whose type, after mapping unknown types to a known
                        // base type, is not a string type are summed. Each one's period type is
                        // stored at the same index in forDateIsInstant.
                        if (el.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !el.IsAbstract)
                        {
                            string type = el.Type;

                            if (!XbrlType.IsKnownXbrlType(type))
                            {
                                type = XbrlType.GetKnownBaseType(type);
                            }

                            if (!XbrlType.IsStringType(type))
                            {
                                validHrefs.Add(defArc.ToHref);
                                forDateIsInstant.Add(el.PeriodType == "instant");
                            }
                        }
                    }
                }

                // The restated and consolidated dimensions are always allowed. Contexts that carry
                // them still pass the hypercube test even if the role does not list them.
                dimensionHrefs.Add(txm.GetHrefById(InstanceContext.RestatedDimensionId));
                dimensionHrefs.Add(txm.GetHrefById(InstanceContext.ConsolidatedDimensionId));

                int i = 0;

                foreach (string validLineitem in validHrefs)
                {
                    // Reads the period flag stored for the same line item, so it depends on
                    // validHrefs and forDateIsInstant having been filled in step.
                    bool isInstantDate = forDateIsInstant[i++];

                    foreach (DefinitionDimensionDomainParCh defDimDomParCh in parentHrefs)
                    {
                        foreach (string parDom in defDimDomParCh.ParentChildDomArcs.Keys)
                        {
                            bool exclude = false;

                            // The exclusion is matched on element ids taken from the hrefs, not on
                            // the hrefs themselves.
                            foreach (var item in DomainCalculationElementExcludes)
                            {
                                if (validLineitem.ElementId() == item.PrimaryElementId &&
                                    defDimDomParCh.DimensionHref.ElementId() == item.DimensionId &&
                                    parDom.ElementId() == item.DomainId
                                    )
                                {
                                    exclude = true;
                                    break;
                                }
                            }

                            if (exclude)
                                continue;


                            // The candidate contexts are those of this line item's facts whose
                            // value parses as a double. Each fact adds its own context, and these
                            // contexts serve both as possible parents and as possible children.
                            List<InstanceElement> valInstances = insd.insEls.FindAll(p => p.ElementHref == validLineitem);

                            List<string> chDoms = defDimDomParCh.ParentChildDomArcs[parDom];

                            List<InstanceContext> possibleContexts = new List<InstanceContext>();
                            foreach (var valInst in valInstances)
                            {
                                double x = 0;
                                if (!double.TryParse(valInst.value, out x))
                                    continue;
                                possibleContexts.Add(insd.insCtxs.Find(p => p.Id == valInst.contextRef));
                            }

                            // The parent contexts must fit this role's hypercube. For the "Total"
                            // key, a context must have no member on this dimension; for any other
                            // key, it must carry that domain on this dimension.
                            List<InstanceContext> validContexts = new List<InstanceContext>();
                            foreach (var valCont in possibleContexts)
                            {
                                if (!CheckIfContextIsOfHypercube(valCont, dimensionHrefs, typedDimensions, validLineitem))
                                    continue;

                                //the Total context carries no member of this dimension
                                if (parDom == "Total" &&
                                    valCont.explicitMembers.Find(p => p.DimensionHref == defDimDomParCh.DimensionHref) != null)
                                    continue;
                                //any other parent context carries the parent domain of this dimension
                                if (parDom != "Total" &&
                                    valCont.explicitMembers.Find(p => p.DimensionHref == defDimDomParCh.DimensionHref && p.DomainHref == parDom) == null)
                                    continue;


                                validContexts.Add(valCont);
                            }

                            List<string> nwCtxRefs = new List<string>();

                            // The dimension total is often reported in a context with no member.
                            // So for each candidate, a synthetic parent is built that keeps only
                            // its consolidated and restated members, and it is added if no parent
                            // with that id already exists. Its id is recorded in nwCtxRefs.
                            if (parDom == "Total")
                            {
                                foreach (var valCont in possibleContexts)
                                {
                                    string nwCtxRef = valCont.Id;

                                    List<ExplicitMember> nwExpMem = new List<ExplicitMember>();
                                    //Keep only Restated and Consolidated members for the Total context
                                    foreach (var item in valCont.explicitMembers)
                                    {
                                        if (item.DimensionId != InstanceContext.ConsolidatedDimensionId && item.DimensionId != InstanceContext.RestatedDimensionId)
                                        {
                                            // The id is derived by removing "_" plus the second
                                            // underscore part of each other member's domain id.
                                            // For example, a context "C_X" with domain "p_X"
                                            // becomes "C". This assumes context ids are built from
                                            // those domain parts.
                                            nwCtxRef = nwCtxRef.Replace("_" + item.DomainId.Split('_')[1], string.Empty);
                                        }
                                        if (item.DimensionId != InstanceContext.ConsolidatedDimensionId && item.DimensionId != InstanceContext.RestatedDimensionId)
                                            continue;

                                        nwExpMem.Add(item);
                                    }

                                    // Checking validContexts also removes duplicates. Once a
                                    // synthetic id is added, later candidates that map to the same
                                    // id find it and are skipped.
                                    if (validContexts.Find(p => p.Id == nwCtxRef) == null)
                                    {
                                        nwCtxRefs.Add(nwCtxRef);

                                        InstanceContext tmpNwCont = new InstanceContext(valCont);
                                        tmpNwCont.Id = nwCtxRef;
                                        tmpNwCont.explicitMembers = new List<ExplicitMember>();
                                        tmpNwCont.explicitMembers.AddRange(nwExpMem);

                                        validContexts.Add(tmpNwCont);
                                    }

                                }
                            }

                            foreach (InstanceContext valParCtx in validContexts)
                            {
                                double val = 0;
                                InstanceElement insElTotal = insd.insEls.Find(p => p.ElementHref == validLineitem && p.contextRef == valParCtx.Id);
                                if (parDom == "Total")
                                {
                                    // A total fact may be stored under the id with or without the
                                    // restated suffix. Both forms are tried after the exact id.
                                    if (insElTotal == null) insElTotal = insd.insEls.Find(p => p.ElementHref == validLineitem && p.contextRef == valParCtx.Id.Replace("_RestatedMember", ""));
                                    if (insElTotal == null) insElTotal = insd.insEls.Find(p => p.ElementHref == validLineitem && p.contextRef == valParCtx.Id + "_RestatedMember");
                                }

                                //a missing Total value counts as zero
                                if (insElTotal != null && !double.TryParse(insElTotal.value, out val))
                                    continue;

                                // A child must have the same kind of period as the parent and the
                                // same dates. An instant context never pairs with a duration
                                // context.
                                List<InstanceContext> chContexts = new List<InstanceContext>();
                                foreach (InstanceContext chCont in possibleContexts)
                                {
                                    bool YearMatched = false;
                                    if (valParCtx.IsInstant && chCont.IsInstant)
                                    {
                                        if (valParCtx.InstanceDate == chCont.InstanceDate)
                                            YearMatched = true;
                                    }
                                    else if (!valParCtx.IsInstant && !chCont.IsInstant)
                                    {
                                        if (valParCtx.PeriodEndDate == chCont.PeriodEndDate &&
                                            valParCtx.PeriodStartDate == chCont.PeriodStartDate)
                                            YearMatched = true;
                                    }

                                    if (!YearMatched)
                                        continue;

                                    // A "Total" parent has no member on the dimension, so its
                                    // children carry exactly one more member. A domain parent and
                                    // its children have the same count, differing only in which
                                    // domain they hold on this dimension.
                                    if (parDom == "Total")
                                    {
                                        if (valParCtx.explicitMembers.Count != chCont.explicitMembers.Count - 1)
                                            continue;
                                    }
                                    else
                                    {
                                        if ((valParCtx.explicitMembers.Count != chCont.explicitMembers.Count))
                                            continue;
                                    }

                                    // Every other member of the parent must appear in the child on
                                    // the same dimension. Typed dimensions are compared by typed
                                    // value, and explicit ones by domain href.
                                    bool isOk = true;
                                    foreach (ExplicitMember expMem1 in valParCtx.explicitMembers)
                                    {
                                        //no need to check for the current defDimDomPar
                                        if (expMem1.DimensionHref == defDimDomParCh.DimensionHref &&
                                            expMem1.DomainHref == parDom)
                                            continue;

                                        bool found = false;

                                        foreach (ExplicitMember expMem2 in chCont.explicitMembers)
                                        {
                                            if (expMem1.DimensionHref == expMem2.DimensionHref)
                                            {
                                                if (typedDimensions.Contains(expMem1.DimensionHref))
                                                {
                                                    if (expMem1.TypedDomian == expMem2.TypedDomian)
                                                    {
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    if (expMem1.DomainHref == expMem2.DomainHref)
                                                    {
                                                        found = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        if (!found)
                                        {
                                            isOk = false;
                                            break;
                                        }
                                    }

                                    if (!isOk)
                                        continue;

                                    chContexts.Add(chCont);
                                }

                                List<string> finalChContexts = new List<string>();

                                // Narrows the children to those carrying a direct child domain of
                                // parDom, or deeper descendants where a child domain itself has no
                                // context. Only contexts listed in finalChContexts are summed
                                // below.
                                FindRecursiveChildDomains(chContexts, parDom, defDimDomParCh, ref finalChContexts);

                                if (finalChContexts.Count > 0)
                                {
                                    decimal sum = 0;

                                    foreach (var childCtx in chContexts)
                                    {
                                        if (!finalChContexts.Contains(childCtx.Id))
                                            continue;

                                        InstanceElement childIns = insd.insEls.Find(p => p.contextRef == childCtx.Id && p.ElementHref == validLineitem);

                                        // A child context with no fact for this line item, or with
                                        // a non-numeric value, adds nothing to the sum.
                                        if (childIns == null)
                                            continue;

                                        double tmpVal = 0;
                                        if (!double.TryParse(childIns.value, out tmpVal))
                                            continue;

                                        // A child is negated when its context id contains "_" plus
                                        // a configured negated member. Only the first match flips
                                        // the sign, so a value is never negated twice.
                                        foreach (var f in NegatedDomainMems)
                                        {
                                            if (string.IsNullOrEmpty(f))
                                                continue;

                                            if (childIns.contextRef.Contains("_" + f))
                                            {
                                                tmpVal = tmpVal * -1;
                                                break;
                                            }
                                        }

                                        sum += (decimal)tmpVal;
                                    }

                                    //because of floating point error, convert into decimal
                                    if ((decimal)val != sum)
                                    {
                                        //In restatements, if company balance is 0, domain total is null, this is a bug. So taking Consolidated context as valid
                                        string elCont = valParCtx.Id;
                                        // Synthetic parent ids do not exist in the instance, so
                                        // the failure is reported against the first child context
                                        // found for that parent.
                                        if (nwCtxRefs.Contains(elCont))
                                            elCont = finalChContexts[0];

                                        BusinessRuleResult rs = new BusinessRuleResult();
                                        rs.IfelementId = validLineitem.ElementId();
                                        rs.elementContext = elCont;
                                        rs.ruleResult = false;

                                        result.Add(rs);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds to finalChContexts the ids of contexts whose member on this dimension is a direct
        /// child of parDom. For each child domain that had no context but has children of its own,
        /// it repeats the search one level down. For example, with Total→[A,B] and B→[B1,B2], and
        /// contexts for A, B1 and B2 only, the first pass adds A and the recursion on B adds B1 and
        /// B2.
        /// </summary>
        private void FindRecursiveChildDomains(List<InstanceContext> valChContexts, string parDom, DefinitionDimensionDomainParCh defDimDomParCh, ref List<string> finalChContexts)
        {
            // Flags parallel to the child domain list of parDom. An entry turns true once any
            // context carries that child domain.
            List<bool> DimsFound = new List<bool>();
            foreach (var dom in defDimDomParCh.ParentChildDomArcs[parDom])
            {
                DimsFound.Add(false);
            }

            List<string> tmpChContexts = new List<string>();
            // A context is added at most once per level, on the first member that matches. Its
            // position in the output follows the order of valChContexts.
            foreach (InstanceContext chCont in valChContexts)
            {
                bool atLeastOneDimFound = false;
                foreach (ExplicitMember expMem1 in chCont.explicitMembers)
                {
                    if (expMem1.DimensionHref == defDimDomParCh.DimensionHref &&
                        defDimDomParCh.ParentChildDomArcs[parDom].Contains(expMem1.DomainHref))
                    {
                        DimsFound[defDimDomParCh.ParentChildDomArcs[parDom].IndexOf(expMem1.DomainHref)] = true;
                        atLeastOneDimFound = true;
                        break;
                    }
                }

                if (atLeastOneDimFound)
                {
                    tmpChContexts.Add(chCont.Id);
                }
            }

            finalChContexts.AddRange(tmpChContexts);

            List<string> finalFinalChContexts = new List<string>();
            int i = 0;
            // Recursion happens only for children that are themselves keys in the map and had no
            // context. This keeps a present child from being counted together with its
            // descendants, and it needs the domain tree to be free of cycles so that it ends.
            foreach (string dom in defDimDomParCh.ParentChildDomArcs[parDom])
            {
                if (!DimsFound[i] && defDimDomParCh.ParentChildDomArcs.ContainsKey(dom))
                {
                    FindRecursiveChildDomains(valChContexts, dom, defDimDomParCh, ref finalChContexts);
                }
                i++;
            }
        }

        /// <summary>
        /// The entry point for domain-total checks. "ALL" as the only entry expands to every
        /// presentation role not in ValidateDomainCalculationsExclude. Otherwise the listed ELR
        /// parts are used as they are, with no pruning of unknown names. The method returns an
        /// empty list when the extension presentation is blank.
        /// </summary>
        public List<BusinessRuleResult> ValidateDomains(List<string> ValidateDomainCalculations, List<string> ValidateDomainCalculationsExclude, List<DomainCalculationElementExclude> DomainCalculationElementExcludes, InstanceData insd)
        {
            List<BusinessRuleResult> result = new List<BusinessRuleResult>();
            if (LoadExtensionTaxonomy.IsPresentationBlank())
                return result;

            var roleUris = LoadExtensionTaxonomy.GetExtendedPresentationRoleUris();
            if (ValidateDomainCalculations.Count == 1 && ValidateDomainCalculations[0] == "ALL")
            {
                ValidateDomainCalculations = new List<string>();

                foreach (string uri in roleUris)
                {
                    if (!ValidateDomainCalculationsExclude.Contains(uri.ElrPart()))
                        ValidateDomainCalculations.Add(uri.ElrPart());
                }
            }

            var extendedLinks = txm.GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");

            List<string> roles = new List<string>();

            // Selected roles run in the order of the taxonomy's extended links, and each role's
            // failures are appended to the result.
            foreach (var item in extendedLinks)
            {
                if (ValidateDomainCalculations.Contains(item.RoleUri.ElrPart()))
                    roles.Add(item.RoleUri);
            }

            foreach (var elr in roles)
            {
                result.AddRange(ValidateDomainsForExtendedLink(insd, elr, DomainCalculationElementExcludes));
            }

            return result;
        }       

        /// <summary>
        /// Checks roll-forward rules read from the XML file at path. For each duration context in
        /// which movement elements are reported, the opening balance plus the sum of the movements
        /// must equal the closing balance. A balance is a fact of rule Id in a context with the
        /// same members, dated the day before the period starts for the opening, or at period end
        /// for the closing.
        /// </summary>
        public List<BusinessRuleResult> BusinessRulesRollForward(string path, InstanceData insd, BusinessRules busRuleEle)
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            List<RFRule> roleForwardRule = RFRule.ReadRollForwardXml(path, busRuleEle);

            foreach (var rf in roleForwardRule)
            {
                // FindAll returns an empty list, never null, so a rule with no balance facts
                // simply finds no opening or closing values below.
                List<InstanceElement> allelids = insd.insEls.FindAll(p => p.ElementId == rf.Id);
                if (allelids == null)
                    continue;

                // Collects the contexts of the balance facts, adding a context again only when no
                // instant entry with that id is already there.
                List<InstanceContext> instantContexts = new List<InstanceContext>();
                foreach (var insel1 in allelids)
                {
                    if (instantContexts.Find(p => p.Id == insel1.contextRef && p.IsInstant) == null)
                        instantContexts.Add(insd.insCtxs.Find(p => p.Id == insel1.contextRef));
                }

                // Gathers the distinct duration contexts in which any movement element has a fact.
                // These are the periods that get checked.
                List<InstanceContext> ctxForPeriod = new List<InstanceContext>();
                foreach (var item in rf.ChangeIds)
                {
                    List<InstanceElement> insels = insd.insEls.FindAll(p => p.ElementId == item);
                    if (insels != null)
                    {
                        foreach (var insel in insels)
                        {
                            if (ctxForPeriod.Find(p => p.Id == insel.contextRef) != null)
                                continue;

                            InstanceContext inc = insd.insCtxs.Find(p => p.Id == insel.contextRef);
                            if (!inc.IsInstant)
                            {
                                ctxForPeriod.Add(inc);
                            }
                        }
                    }
                }

                // Removes, with the index stepped back after each removal, every balance context
                // that a movement period with the same members ends on.
                for (int x = 0; x < instantContexts.Count; x++)
                {
                    var durationtCtx = ctxForPeriod.FindAll(p => TaxonomyLoader.InstanceContext.DoExplicitMembersMatch(p.explicitMembers, instantContexts[x].explicitMembers, true));

                    bool foundDura = false;
                    foreach (var item in durationtCtx)
                    {
                        if (item.PeriodEndDate == instantContexts[x].InstanceDate)
                        {
                            foundDura = true;
                            break;
                        }
                    }

                    if (foundDura)
                    {
                        instantContexts.RemoveAt(x);
                        x = x - 1;
                        continue;
                    }
                }

                foreach (var cc in ctxForPeriod)
                {
                    // Finds the contexts whose explicit members match this period's members, so
                    // that both balances are taken from the same dimensional slice.
                    var allCtxs = insd.insCtxs.FindAll(p => TaxonomyLoader.InstanceContext.DoExplicitMembersMatch(p.explicitMembers, cc.explicitMembers, true));
                    if (allCtxs == null)
                        continue;

                    List<InstanceContext> insCtx = new List<InstanceContext>();
                    List<InstanceContext> insCtx1 = new List<InstanceContext>();

                    foreach (var tmp in allCtxs)
                    {
                        // The opening balance is dated one day before the period start. For a
                        // period whose first day is day S, the opening instant is S minus one day.
                        // The closing balance is dated on the period end date.
                        if (tmp.IsInstant && (tmp.InstanceDate == cc.PeriodStartDate.AddDays(-1)))
                        {
                            insCtx.Add(tmp);
                        }
                        if (tmp.IsInstant && (tmp.InstanceDate == cc.PeriodEndDate))
                        {
                            insCtx1.Add(tmp);
                        }

                    }

                    // A period with neither an opening nor a closing context is not checked.
                    if (insCtx.Count == 0 && insCtx1.Count == 0)
                        continue;

                    // The first opening context that holds a balance fact is used, and the same
                    // rule applies to the closing context below.
                    InstanceElement pInst = null;
                    foreach (var tmp in insCtx)
                    {
                        pInst = allelids.Find(p2 => p2.contextRef == tmp.Id);
                        if (pInst != null)
                            break;
                    }

                    InstanceElement nInst = null;
                    foreach (var tmp in insCtx1)
                    {
                        nInst = allelids.Find(p2 => p2.contextRef == tmp.Id);
                        if (nInst != null)
                            break;
                    }

                    if (pInst == null && nInst == null)
                        continue;

                    // Only movement facts in exactly this duration context are added. Movements
                    // that are missing or non-numeric count as zero.
                    List<InstanceElement> instEls = new List<InstanceElement>();

                    foreach (var eId in rf.ChangeIds)
                    {
                        InstanceElement instEl = insd.insEls.Find(p => p.ElementId == eId && p.contextRef == cc.Id);
                        if (instEl != null)
                            instEls.Add(instEl);
                    }

                    double sum = 0;
                    double tmpVal;
                    // For example, an opening of 100 and movements of +30 and -10 give 120. A
                    // closing of 120 passes, while a closing of 125 is reported against the
                    // duration context.
                    if (pInst != null && double.TryParse(pInst.value, out tmpVal))
                    {
                        sum += tmpVal;
                    }

                    foreach (var item in instEls)
                    {
                        if (double.TryParse(item.value, out tmpVal))
                            sum += tmpVal;
                    }

                    double nVal = 0;
                    // A closing value that does not parse is treated as absent. In that case the
                    // check fails only when the computed sum is not zero.
                    if (nInst != null && !double.TryParse(nInst.value, out nVal))
                        nInst = null;

                    // Both sides are converted to decimal before comparing, so small binary
                    // rounding differences from the double sums do not cause a false failure.
                    if ((nInst != null && (decimal)sum != (decimal)nVal) ||
                        (nInst == null && sum != 0))
                    {
                        BusinessRuleResult rs = new BusinessRuleResult();
                        rs.IfelementId = rf.Id;
                        rs.elementContext = cc.Id;
                        rs.ruleResult = false;

                        brs.Add(rs);
                    }
                }
            }

            return brs;
        }

        /// <summary>
        /// Decides whether a context fits a hypercube made of allDimensions and typedDimensions for
        /// the given element. Callers pass element hrefs as elementId. A context with no members
        /// fits when the element is a typed-axis default line item or when the cube has no typed
        /// dimension.
        /// </summary>
        public bool CheckIfContextIsOfHypercube(InstanceContext insc1, List<string> allDimensions, List<string> typedDimensions, string elementId)
        {
            if (TypedAxisDefaultLinItms == null)
            {
                TypedAxisDefaultLinItms = txm.GetTypedAxisDefaultLineItems();
            }

            // The cache is checked with the elementId exactly as passed, so it must use the same
            // form of identifier as the cached list.
            if (insc1.explicitMembers.Count == 0 && TypedAxisDefaultLinItms.Contains(elementId))
                return true;

            if (insc1.explicitMembers.Count == 0)
            {
                if (typedDimensions.Count <= 0)
                    return true;
                else
                    return false;
            }
            else
            {
                // The variable dimensionsAreSame is set as soon as any member's dimension is
                // outside allDimensions, and such a context never fits.
                bool dimensionsAreSame = false;

                foreach (var expMem in insc1.explicitMembers)
                {
                    if (!allDimensions.Contains(expMem.DimensionHref))
                    {
                        dimensionsAreSame = true;
                        break;
                    }
                }

                if (dimensionsAreSame)
                    return false;

                // All members are inside the cube. Unless the element is a typed-axis default line
                // item, every typed dimension of the cube must also appear among the context's
                // members.
                bool contextOfHypercube = true;
                //if it is not typed axis default line item
                if (!TypedAxisDefaultLinItms.Contains(elementId))
                {
                    foreach (string typdim in typedDimensions)
                    {
                        if (insc1.explicitMembers.Find(p => p.DimensionHref == typdim) == null)
                        {
                            contextOfHypercube = false;
                            break;
                        }
                    }
                }

                if (contextOfHypercube)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the contexts whose explicit members match those of the context named
        /// strPrevCont, including that context itself. If forCurrentYear or forPreviousYear is set,
        /// only those in that period are kept, with forCurrentYear winning when both are set. With
        /// getSamePeriodType, only contexts of the source's period kind are kept. strPrevCont must
        /// name an existing context.
        /// </summary>
        public List<InstanceContext> GetRelatedContext
            (string strPrevCont, InstanceData insd, bool forCurrentYear, bool forPreviousYear, bool getSamePeriodType)
        {
            List<InstanceContext> ctxs = new List<InstanceContext>();

            InstanceContext insctxPrev = insd.insCtxs.Find(p => p.Id == strPrevCont);

            List<InstanceContext> insfltctxs = insd.insCtxs.FindAll(p =>
                        TaxonomyLoader.InstanceContext.DoExplicitMembersMatch(p.explicitMembers, insctxPrev.explicitMembers, true));

            foreach (var tmpCtx in insfltctxs)
            {
                // The variable yearNotMatched ends as false only when neither year flag is set. In
                // that case every context with matching members is returned unfiltered.
                bool yearNotMatched = true;
                if (yearNotMatched)
                {
                    if (!forCurrentYear && !forPreviousYear)
                    {
                        yearNotMatched = false;
                    }
                }

                if (yearNotMatched)
                {
                    // An instant is kept when its date equals the selected period's end. A
                    // duration is kept only when both its start and its end equal the selected
                    // period's bounds.
                    if (tmpCtx.IsInstant && (!getSamePeriodType || insctxPrev.IsInstant))
                    {
                        if (forCurrentYear)
                        {
                            if (tmpCtx.InstanceDate == currentEndDate)
                            {
                                ctxs.Add(tmpCtx);
                            }
                        }
                        else if (forPreviousYear)
                        {
                            if (tmpCtx.InstanceDate == previousEndDate)
                            {
                                ctxs.Add(tmpCtx);
                            }
                        }
                    }
                    else if (!tmpCtx.IsInstant && (!getSamePeriodType || !insctxPrev.IsInstant))
                    {
                        if (forCurrentYear)
                        {
                            if (tmpCtx.PeriodStartDate == currentStartDate && tmpCtx.PeriodEndDate == currentEndDate)
                            {
                                ctxs.Add(tmpCtx);
                            }
                        }
                        else if (forPreviousYear)
                        {
                            if (tmpCtx.PeriodStartDate == previousStartDate && tmpCtx.PeriodEndDate == previousEndDate)
                            {
                                ctxs.Add(tmpCtx);
                            }
                        }
                    }
                }
                else
                {
                    ctxs.Add(tmpCtx);
                }
            }

            return ctxs;
        }

        /// <summary>
        /// Scans the visible, active iFile sheets of the open workbook and skips locked sheets by
        /// their uppercased name. Each sheet is flagged by its ELR part when a non-textbox layout
        /// without a #SERIAL# placeholder still holds hidden serial-note values that are not empty.
        /// </summary>
        public List<BusinessRuleResult> CheckNoteNumberHidden()
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;

                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;

                // Hidden and very-hidden sheets are both skipped, because anything other than
                // xlSheetVisible fails this test.
                if (ws.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                    continue;

                SheetEditorBL sheetEditor = new SheetEditorBL();
                SheetDetails sheetDetails = sheetEditor.GetSheetDetails(ws.Name, true, true);

                if (!sheetDetails.IsActive)
                    continue;

                SerialNotes serialBL = new SerialNotes();
                foreach (LayoutDetails ld in sheetDetails.Layouts)
                {
                    if (ld.LayoutType == "LytTxb")
                        continue;

                    List<SavePlcInfoBL.PlcData> hlddet = null;

                    // Hidden values are looked for only in layouts that no longer show the
                    // #SERIAL# placeholder.
                    if (ld.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#") == null)
                    {
                        hlddet = serialBL.GetHiddenSerialNotesInfo(ld);

                        if (hlddet != null && hlddet.Count > 0)
                        {
                            bool valFound = false;
                            foreach (var hldval in hlddet)
                            {
                                if (!string.IsNullOrEmpty(hldval.value))
                                {
                                    valFound = true;
                                    break;
                                }
                            }

                            if (valFound)
                            {
                                BusinessRuleResult rs = new BusinessRuleResult();
                                rs.elrName = sheetDetails.ExtendedLink.ElrPart();
                                rs.ruleResult = false;
                                brs.Add(rs);

                                // One result per sheet is enough, so the remaining layouts of this
                                // sheet are not examined.
                                break;
                            }
                        }
                    }
                }
            }

            return brs;
        }

        /// <summary>
        /// Works the same way as CheckNoteNumberHidden, but for the #PRMUSRLBL# placeholder and the
        /// hidden user-label values. A sheet is flagged once when a layout without the placeholder
        /// still holds a value that is not empty.
        /// </summary>
        public List<BusinessRuleResult> CheckCompanyLabelHidden()
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;

                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;

                if (ws.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                    continue;

                SheetEditorBL sheetEditor = new SheetEditorBL();
                SheetDetails sheetDetails = sheetEditor.GetSheetDetails(ws.Name, true, true);

                if (!sheetDetails.IsActive)
                    continue;

                UserLabels uslBL = new UserLabels();
                foreach (LayoutDetails ld in sheetDetails.Layouts)
                {
                    if (ld.LayoutType == "LytTxb")
                        continue;

                    List<SavePlcInfoBL.PlcData> hlddet = null;

                    if (ld.Placeholders.Find(p => p.PlaceholderId == "#PRMUSRLBL#") == null)
                    {
                        hlddet = uslBL.GetHiddenUserLabelInfo(ld);

                        if (hlddet != null && hlddet.Count > 0)
                        {
                            bool valFound = false;
                            foreach (var hldval in hlddet)
                            {
                                if (!string.IsNullOrEmpty(hldval.value))
                                {
                                    valFound = true;
                                    break;
                                }
                            }

                            if (valFound)
                            {
                                BusinessRuleResult rs = new BusinessRuleResult();
                                rs.elrName = sheetDetails.ExtendedLink.ElrPart();
                                rs.ruleResult = false;
                                brs.Add(rs);

                                break;
                            }
                        }
                    }
                }
            }

            return brs;
        }

        /// <summary>
        /// For each primary element, every group of typed-member contexts must have a total context
        /// with the same period and the same company flag. A company context is one that has a
        /// consolidated member. Each group without a total is reported against its first member
        /// context.
        /// </summary>
        public List<BusinessRuleResult> CheckTotalForTyped(CheckTyped chktyp, InstanceData insd)
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            foreach (string elId in chktyp.PrimaryIds)
            {
                List<DateValue> stEnDates = null;
                Dictionary<string, List<InstanceContext>> childContexts = null;
                List<InstanceContext> parCtxs = null;
                bool isInstant = false;

                GetUniqueParentChildForTyped(chktyp, insd, elId,
                    ref stEnDates, ref childContexts, ref parCtxs, ref isInstant);

                foreach (DateValue sd in stEnDates)
                {
                    bool btch = false;

                    // Instant elements match on the end date alone, and duration elements match on
                    // both start and end.
                    if (isInstant)
                    {
                        foreach (var parCtx in parCtxs)
                        {
                            if (sd.EndDate == parCtx.InstanceDate)
                            {
                                if (sd.IsCompany && parCtx.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) != null)
                                {
                                    btch = true;
                                    break;
                                }
                                if (!sd.IsCompany && parCtx.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) == null)
                                {
                                    btch = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (var parCtx in parCtxs)
                        {
                            if (sd.StartDate == parCtx.PeriodStartDate && sd.EndDate == parCtx.PeriodEndDate)
                            {
                                if (sd.IsCompany && parCtx.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) != null)
                                {
                                    btch = true;
                                    break;
                                }
                                if (!sd.IsCompany && parCtx.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) == null)
                                {
                                    btch = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!btch)
                    {
                        BusinessRuleResult rs = new BusinessRuleResult();
                        rs.IfelementId = elId;
                        // The child map is keyed by the group's date string, and every group in
                        // stEnDates was created together with its list, so the lookup finds at
                        // least one context.
                        rs.elementContext = childContexts[sd.GetDateString()][0].Id;
                        rs.ruleResult = false;

                        brs.Add(rs);
                    }
                }
            }

            return brs;
        }

        /// <summary>
        /// The reverse of CheckTotalForTyped. Every total context must have a member group with the
        /// same period and company flag, and totals with no such group are reported against their
        /// own context.
        /// </summary>
        public List<BusinessRuleResult> CheckTypedForTotal(CheckTyped chktyp, InstanceData insd)
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            foreach (string elId in chktyp.PrimaryIds)
            {
                List<DateValue> stEnDates = null;
                Dictionary<string, List<InstanceContext>> childContexts = null;
                List<InstanceContext> parCtxs = null;
                bool isInstant = false;

                GetUniqueParentChildForTyped(chktyp, insd, elId,
                    ref stEnDates, ref childContexts, ref parCtxs, ref isInstant);

                foreach (InstanceContext item in parCtxs)
                {
                    bool btch = false;

                    if (isInstant)
                    {
                        foreach (DateValue dv in stEnDates)
                        {
                            if (dv.EndDate == item.InstanceDate)
                            {
                                if (dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) != null)
                                {
                                    btch = true;
                                    break;
                                }
                                if (!dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) == null)
                                {
                                    btch = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (DateValue dv in stEnDates)
                        {
                            if (dv.StartDate == item.PeriodStartDate && dv.EndDate == item.PeriodEndDate)
                            {
                                if (dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) != null)
                                {
                                    btch = true;
                                    break;
                                }
                                if (!dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) == null)
                                {
                                    btch = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!btch)
                    {
                        BusinessRuleResult rs = new BusinessRuleResult();
                        rs.IfelementId = elId;
                        rs.elementContext = item.Id;
                        rs.ruleResult = false;

                        brs.Add(rs);
                    }
                }
            }

            return brs;
        }

        /// <summary>
        /// Checks every ordered pair of primary elements. Each context used by the first element
        /// must have a counterpart used by the second, and a failure is reported for the second
        /// element in the first element's context. Counterparts are found by comparing context ids
        /// after stripping their period prefixes.
        /// </summary>
        public List<BusinessRuleResult> CheckTypedAlternate(CheckTyped chktyp, InstanceData insd)
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            for (int i = 0; i < chktyp.PrimaryIds.Count; i++)
            {
                XsdElement el1 = txm.GetXsdElementById(chktyp.PrimaryIds[i]);
                bool isInstant = el1.PeriodType == "instant";

                // Collects the distinct contexts of the first element's facts. Each contextRef
                // must name an existing context.
                List<InstanceElement> firstEls = insd.insEls.FindAll(p => p.ElementId == chktyp.PrimaryIds[i]);
                List<InstanceContext> prevContexts = new List<InstanceContext>();
                foreach (InstanceElement insEl in firstEls)
                {
                    InstanceContext insc = insd.insCtxs.Find(p => p.Id == insEl.contextRef);
                    if (prevContexts.Find(p => p.Id == insc.Id) == null)
                        prevContexts.Add(insc);
                }

                for (int j = 0; j < chktyp.PrimaryIds.Count; j++)
                {
                    if (j == i)
                        continue;

                    XsdElement el = txm.GetXsdElementById(chktyp.PrimaryIds[j]);
                    bool isInstant1 = el.PeriodType == "instant";

                    List<InstanceElement> secondEls = insd.insEls.FindAll(p => p.ElementId == chktyp.PrimaryIds[j]);
                    List<InstanceContext> nextContexts = new List<InstanceContext>();
                    foreach (InstanceElement insEl in secondEls)
                    {
                        InstanceContext insc = insd.insCtxs.Find(p => p.Id == insEl.contextRef);
                        if (nextContexts.Find(p => p.Id == insc.Id) == null)
                            nextContexts.Add(insc);
                    }

                    foreach (var firstInst in prevContexts)
                    {
                        // Instant ids lose "asof_" and duration ids lose "fromto_". Replace
                        // removes every occurrence, not only a leading one.
                        string actNewCtxRef = string.Empty;
                        if (isInstant)
                            actNewCtxRef = firstInst.Id.Replace("asof_", "");
                        else
                        {
                            actNewCtxRef = firstInst.Id.Replace("fromto_", "");
                            // When a duration is compared with an instant, the first 9 characters
                            // are also cut from the duration id. For example,
                            // "fromto_AAAAAAAA_BBBBBBBB_X" becomes "BBBBBBBB_X", which equals the
                            // stripped "asof_BBBBBBBB_X". An id shorter than 9 characters after
                            // stripping throws here.
                            if (isInstant1)
                                actNewCtxRef = actNewCtxRef.Substring("yyyyMMdd".Length + 1);
                        }

                        bool found = false;
                        foreach (var nextCont in nextContexts)
                        {
                            string newCtxRef = string.Empty;
                            if (isInstant1)
                                newCtxRef = nextCont.Id.Replace("asof_", "");
                            else
                            {
                                newCtxRef = nextCont.Id.Replace("fromto_", "");
                                if (isInstant)
                                    newCtxRef = newCtxRef.Substring("yyyyMMdd".Length + 1);
                            }

                            if (actNewCtxRef == newCtxRef)
                            {
                                found = true;
                                break;
                            }
                        }

                        // Only the first element's contexts are checked in this pass. The swapped
                        // pair is covered when the outer loop reaches the other index.
                        if (!found)
                        {
                            BusinessRuleResult rs = new BusinessRuleResult();
                            rs.IfelementId = chktyp.PrimaryIds[j];
                            rs.elementContext = firstInst.Id;
                            rs.ruleResult = false;

                            brs.Add(rs);
                        }
                    }
                }
            }

            return brs;
        }

        /// <summary>
        /// For each primary element and each group of typed-member contexts, the sum of the member
        /// values must equal the matching total context's value. A group with no total must sum to
        /// zero. Values are read with double.Parse, so a non-numeric fact value throws
        /// FormatException instead of being skipped.
        /// </summary>
        public List<BusinessRuleResult> CalculateTypedTotal(CheckTyped chktyp, InstanceData insd)
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            foreach (string elId in chktyp.PrimaryIds)
            {
                // Includes facts from all periods. The group and total contexts from the helper
                // are already limited to the current and previous periods, so lookups here always
                // pass through them.
                List<InstanceElement> insElTotal = insd.insEls.FindAll(p => p.ElementId == elId);

                List<DateValue> stEnDates = null;
                Dictionary<string, List<InstanceContext>> childContexts = null;
                List<InstanceContext> parCtxs = null;
                bool isInstant = false;

                GetUniqueParentChildForTyped(chktyp, insd, elId,
                    ref stEnDates, ref childContexts, ref parCtxs, ref isInstant);

                // The first total context with the same period and company flag becomes the
                // parent. Otherwise parCtx stays null.
                foreach (DateValue dv in stEnDates)
                {
                    InstanceContext parCtx = null;

                    if (isInstant)
                    {
                        foreach (InstanceContext item in parCtxs)
                        {
                            if (dv.EndDate == item.InstanceDate)
                            {
                                if (dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) != null)
                                {
                                    parCtx = item;
                                    break;
                                }
                                if (!dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) == null)
                                {
                                    parCtx = item;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (InstanceContext item in parCtxs)
                        {
                            if (dv.EndDate == item.PeriodEndDate && dv.StartDate == item.PeriodStartDate)
                            {
                                if (dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) != null)
                                {
                                    parCtx = item;
                                    break;
                                }
                                if (!dv.IsCompany && item.explicitMembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) == null)
                                {
                                    parCtx = item;
                                    break;
                                }
                            }
                        }
                    }

                    if (parCtx != null)
                    {
                        List<InstanceContext> chCtxs = childContexts[dv.GetDateString()];

                        double sum = 0;

                        foreach (var chCtx in chCtxs)
                        {
                            // Each member context came from a fact of this element, so Find
                            // returns that fact. If several facts share a context, only the first
                            // is summed.
                            sum += double.Parse(insElTotal.Find(p => p.contextRef == chCtx.Id).value);
                        }

                        //because of floating point error, convert into decimal
                        if ((decimal)sum != (decimal)double.Parse(insElTotal.Find(p => p.contextRef == parCtx.Id).value))
                        {
                            BusinessRuleResult rs = new BusinessRuleResult();
                            rs.IfelementId = elId;
                            rs.elementContext = parCtx.Id;
                            rs.ruleResult = false;

                            brs.Add(rs);
                        }
                    }
                    else
                    {
                        // Without a total, a group summing to zero passes. For example, +5 and -5
                        // pass, while +5 alone is reported against the group's first context.
                        List<InstanceContext> chCtxs = childContexts[dv.GetDateString()];
                        if (chCtxs != null && chCtxs.Count > 0)
                        {
                            double sum = 0;

                            foreach (var chCtx in chCtxs)
                            {
                                sum += double.Parse(insElTotal.Find(p => p.contextRef == chCtx.Id).value);
                            }

                            if (sum != 0)
                            {
                                BusinessRuleResult rs = new BusinessRuleResult();
                                rs.IfelementId = elId;
                                rs.elementContext = chCtxs[0].Id;
                                rs.ruleResult = false;

                                brs.Add(rs);
                            }
                        }
                    }
                }
            }

            return brs;
        }

        /// <summary>
        /// Returns one result per primary element. ruleResult is true when the element has at least
        /// one total or member context in the current or previous period, and false otherwise, with
        /// no context set in either case.
        /// </summary>
        public List<BusinessRuleResult> CheckAtleastOneTyped(CheckTyped chktyp, InstanceData insd)
        {
            List<BusinessRuleResult> brs = new List<BusinessRuleResult>();

            foreach (string elId in chktyp.PrimaryIds)
            {
                List<DateValue> stEnDates = null;
                Dictionary<string, List<InstanceContext>> childContexts = null;
                List<InstanceContext> parCtxs = null;
                bool isInstant = false;

                GetUniqueParentChildForTyped(chktyp, insd, elId,
                    ref stEnDates, ref childContexts, ref parCtxs, ref isInstant);

                if (childContexts.Count > 0 || parCtxs.Count > 0)
                {
                    BusinessRuleResult rs = new BusinessRuleResult();
                    rs.IfelementId = elId;
                    rs.elementContext = null;
                    rs.ruleResult = true;

                    brs.Add(rs);
                }

                if (childContexts.Count == 0 && parCtxs.Count == 0)
                {
                    BusinessRuleResult rs = new BusinessRuleResult();
                    rs.IfelementId = elId;
                    rs.elementContext = null;
                    rs.ruleResult = false;

                    brs.Add(rs);
                }
            }

            return brs;
        }

        /// <summary>
        /// Splits elId's facts in the current and previous periods into total contexts (parCtxs)
        /// and member contexts grouped by period and company flag (stEnDates plus childContexts
        /// keyed by each group's date string). It also sets isInstant from the element's period
        /// type. The ref outputs are replaced, so what the caller passes in is ignored.
        /// </summary>
        private void GetUniqueParentChildForTyped(CheckTyped chktyp, InstanceData insd, string elId,
            ref List<DateValue> stEnDates, ref Dictionary<string, List<InstanceContext>> childContexts,
            ref List<InstanceContext> parCtxs, ref bool isInstant)
        {
            XsdElement el = txm.GetXsdElementById(elId);
            isInstant = el.PeriodType == "instant";

            // Each fact's contextRef must name an existing context. The period test looks it up
            // again for each comparison, and a null result would throw.
            List<InstanceElement> insEls = insd.insEls.FindAll(p => p.ElementId == elId);

            //Ignore data outside the current and previous periods
            for (int i = 0; i < insEls.Count; i++)
            {
                if (insd.insCtxs.Find(p => p.Id == insEls[i].contextRef).IsInstant)
                {
                    if (insd.insCtxs.Find(p => p.Id == insEls[i].contextRef).InstanceDate == currentEndDate ||
                        insd.insCtxs.Find(p => p.Id == insEls[i].contextRef).InstanceDate == previousEndDate)
                    {

                    }
                    else
                    {
                        insEls.RemoveAt(i);
                        i = i - 1;
                    }
                }
                else
                {
                    if ((insd.insCtxs.Find(p => p.Id == insEls[i].contextRef).PeriodStartDate == currentStartDate && insd.insCtxs.Find(p => p.Id == insEls[i].contextRef).PeriodEndDate == currentEndDate) ||
                        (insd.insCtxs.Find(p => p.Id == insEls[i].contextRef).PeriodStartDate == previousStartDate && insd.insCtxs.Find(p => p.Id == insEls[i].contextRef).PeriodEndDate == previousEndDate))
                    {

                    }
                    else
                    {
                        insEls.RemoveAt(i);
                        i = i - 1;
                    }
                }
            }

            stEnDates = new List<DateValue>();
            childContexts = new Dictionary<string, List<InstanceContext>>();
            parCtxs = new List<InstanceContext>();

            foreach (var insel in insEls)
            {
                InstanceContext insc = insd.insCtxs.Find(p => p.Id == insel.contextRef);

                // Consolidated and restated members are set aside, so only the other dimensions
                // decide whether the context is a total or a typed member.
                List<ExplicitMember> allmembers = insc.explicitMembers;
                List<ExplicitMember> membersCompare = new List<ExplicitMember>();

                //Now we don't know what is Total and what is company
                //So, take both Total and company to compare
                foreach (var em in allmembers)
                {
                    if (em.DimensionId == InstanceContext.ConsolidatedDimensionId || em.DimensionId == InstanceContext.RestatedDimensionId)
                        continue;

                    membersCompare.Add(em);
                }

                // A context that has other members but none on chktyp.DimensionName belongs to
                // another dimension and is ignored.
                if (membersCompare.Count > 0)
                {
                    if (membersCompare.Find(p => p.DimensionId == chktyp.DimensionName) == null)
                        continue;
                }

                // The company flag follows the presence of a consolidated member. Totals and
                // members are paired only when this flag agrees.
                bool isCompany = allmembers.Find(p => p.DimensionId == InstanceContext.ConsolidatedDimensionId) != null;

                //we don't know from this list which are the members to compare and find company or total
                bool isCurrentMemberConsideration = false;

                // A context is a total when it has no other members, or when its typed value on
                // the checked dimension equals "total" in any case.
                if (membersCompare.Count == 0)
                {
                    isCurrentMemberConsideration = true;
                }
                else
                {
                    if (membersCompare.Find(p => p.DimensionId == chktyp.DimensionName).TypedDomian.ToLower() == "Total".ToLower())
                    {
                        isCurrentMemberConsideration = true;
                    }
                }

                // Member contexts with the same period and company flag share one DateValue, so
                // their contexts collect under the same key. The first context seen for a
                // combination creates the group.
                if (!isCurrentMemberConsideration)
                {
                    if (isInstant)
                    {
                        DateValue dv = null;
                        foreach (var stEn in stEnDates)
                        {
                            if (stEn.EndDate == insc.InstanceDate && isCompany == stEn.IsCompany)
                            {
                                dv = stEn;
                                break;
                            }
                        }

                        if (dv == null)
                        {
                            dv = new DateValue();
                            dv.EndDate = insc.InstanceDate;
                            dv.IsCompany = isCompany;

                            stEnDates.Add(dv);
                        }

                        string key = dv.GetDateString();

                        if (!childContexts.ContainsKey(key))
                        {
                            childContexts.Add(key, new List<InstanceContext>());
                        }

                        childContexts[key].Add(insc);
                    }
                    else
                    {
                        DateValue dv = null;
                        foreach (var stEn in stEnDates)
                        {
                            if (stEn.EndDate == insc.PeriodEndDate &&
                                stEn.StartDate == insc.PeriodStartDate && isCompany == stEn.IsCompany)
                            {
                                dv = stEn;
                                break;
                            }
                        }

                        if (dv == null)
                        {
                            dv = new DateValue();
                            dv.StartDate = insc.PeriodStartDate;
                            dv.EndDate = insc.PeriodEndDate;
                            dv.IsCompany = isCompany;

                            stEnDates.Add(dv);
                        }

                        string key = dv.GetDateString();

                        if (!childContexts.ContainsKey(key))
                        {
                            childContexts.Add(key, new List<InstanceContext>());
                        }

                        childContexts[key].Add(insc);
                    }
                }
                else
                {
                    // Total contexts are added once per fact, without grouping or removing
                    // duplicates.
                    parCtxs.Add(insc);
                }
            }
        }
    }
}
