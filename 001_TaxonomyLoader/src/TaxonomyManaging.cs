/*
 * Answers lookup queries against one loaded XBRL taxonomy held in the static _DTS. It resolves
 * hrefs of the form "schemaFile#elementId" to schema elements, namespaces, labels in the static
 * language, role definitions and extended link titles. It also walks the recursive presentation,
 * calculation and definition arc trees to find hypercubes, dimensions, domain members, notAll
 * combinations and accumulated calculation weights. Nearly every method reads _DTS directly, so it
 * must be set before any call, and changing the static language changes label results for every
 * instance. Several walks gather results in instance fields (m_carcs, m_dfarcs, m_parcs,
 * m_Lineitmes, m_NegativeElIds, parentDomainsHref, tempIndex), and their public entry method
 * resets those fields first, so one instance should run only one such walk at a time.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using static TaxonomyLoader.TaxonomyLoading;
using TaxonomyLoader.Manage;
using static TaxonomyLoader.ExtensionMethods;

namespace TaxonomyLoader
{
    [Serializable]
    public partial class TaxonomyManaging
    {
        /// <summary>
        /// Depth of the path currently held in parentDomainsHref during FillDomainsRec; FillDomains
        /// sets it back to -1 before each dimension walk, and FillDomainsRec resets it again
        /// whenever it is below depth 0.
        /// </summary>
        int tempIndex = -1;
        /// <summary>
        /// Static, so it is shared by every instance; label lookups compare LabelArc.Language to it
        /// by exact string equality, so a language tag only matches labels carrying that same tag.
        /// </summary>
        public static string language = "en";

        /// <summary>
        /// Static taxonomy set read by almost every method here; only CheckDimensionWithTotal tests
        /// it for null, so the others throw NullReferenceException when it has not been assigned.
        /// </summary>
        public static DTS _DTS;
        /// <summary>
        /// Second taxonomy set, read only by GetElementDetailByHref2.
        /// </summary>
        public static DTS _DTS2;
        public static List<InstanceData> _Instances;
        /// <summary>
        /// Compared with the RoleUriPart of definition link roles in GetTypedAxisDefaultLineItems
        /// to pick the link that lists the line items for typed axis defaults.
        /// </summary>
        public const string TypedDefaultAxis = "TypedAxisDefaults";
        /// <summary>
        /// Accumulators for the flat walks; each public GetFlat* method assigns a new list before
        /// recursing and returns it, so a later call does not change a list an earlier caller
        /// already holds.
        /// </summary>
        private List<CalculationArc> m_carcs = null;
        private List<DefinitionArc> m_dfarcs = null;
        private List<PresentationArc> m_parcs = null;
        /// <summary>
        /// Filled by FindNegativeElementIds: m_NegativeElIds holds element ids whose weight
        /// accumulated from the root is exactly -1, and wt_IssueIds holds ids later reached with a
        /// different accumulated weight after already being recorded as negative.
        /// </summary>
        private List<string> m_NegativeElIds = null;
        private List<string> wt_IssueIds = null;
        /// <summary>
        /// Collects every ToHref of one presentation link in pre-order; GetElementsForElrPart
        /// resets it before each walk.
        /// </summary>
        private List<string> m_Lineitmes = null;

        /// <summary>
        /// Holds one extended link role for display; GetExtendedLinks sets only RoleUri and Title,
        /// plus Id for table links, and leaves Href and UsedOn unset.
        /// </summary>
        [Serializable]
        public class ExtendedLink
        {
            string roleUri;
            string title;
            string href;
            string id;
            List<string> usedOn;

            public string RoleUri { get { return roleUri; } set { roleUri = value; } }
            public string Title { get { return title; } set { title = value; } }
            public string Href { get { return href; } set { href = value; } }
            public string Id { get { return id; } set { id = value; } }
            public List<string> UsedOn { get { return usedOn; } set { usedOn = value; } }
            /// <summary>
            /// Returns the text after the last '/' of each UsedOn entry, so "a/b/c" gives "c" and
            /// an entry without '/' is returned whole; a null or empty UsedOn gives an empty list.
            /// </summary>
            public List<string> GetShortUsedOn()
            {
                List<string> retList = new List<string>();
                if (UsedOn != null && UsedOn.Count > 0)
                {
                    foreach (string usedon in UsedOn)
                    {
                        string[] arr = usedon.Split('/');
                        retList.Add(arr[arr.Length - 1]);
                    }
                }
                return retList;
            }
        }

        /// <summary>
        /// Resolves the dimension element, splits its TypedDomainRef into file and id at '#', and
        /// returns the Restriction of the SimpleType with that id in the schema with that file
        /// name, writing its BaseType into BasTyp. BasTyp is cleared first so it is empty on every
        /// null return. The reference must contain '#', because sTmpArr[1] is read as soon as a
        /// schema file name matches.
        /// </summary>
        public SimpleRestriction GetTypedDimensionDataType(string dimHref, ref string BasTyp)
        {
            BasTyp = string.Empty;
            XsdElement elComp = GetElementDetailByHref(dimHref);
            if (elComp == null || string.IsNullOrEmpty(elComp.TypedDomainRef)) return null;
            string[] sTmpArr = elComp.TypedDomainRef.Split('#');
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (xsd.FileName != sTmpArr[0])
                    continue;
                foreach (SimpleType st in xsd.SimpleTypes)
                {
                    if (st.Id == sTmpArr[1])
                    {
                        BasTyp = st.BaseType;
                        return st.Restriction;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Lists schema file names sorted with the default string comparer; when hasElementsOnly is
        /// true, schemas whose Elements list is null or empty are left out.
        /// </summary>
        public List<string> GetSchemaFileNames(bool hasElementsOnly)
        {
            List<string> lstschFlNms = new List<string>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (hasElementsOnly)
                {
                    if (xsd.Elements == null || xsd.Elements.Count <= 0)
                    {
                        continue;
                    }
                }
                lstschFlNms.Add(xsd.FileName);
            }
            lstschFlNms.Sort();
            return lstschFlNms;
        }

        /// <summary>
        /// Only definition links whose Role equals defnLinkRole exactly are searched, and each of
        /// their top-level arcs is handed to the recursive search, which appends to retLst without
        /// clearing it or removing duplicates.
        /// </summary>
        public void GetAllDomainsForDimension(string DimHref, ref List<DefinitionArc> retLst, string defnLinkRole)
        {
            {
                foreach (DefinitionLinkbase dblsb in _DTS.DefinitionLinkbases)
                {
                    foreach (DefinitionLink df in dblsb.DefinitionLinks)
                    {
                        if(df.Role == defnLinkRole)
                        {
                            foreach (DefinitionArc dfac in df.DefArcs)
                            {
                                GetAllDomainsForDimensionRecursive(dfac, DimHref, ref retLst);
                            }
                        }
                    }
                }
            }
        }

        //Href of!! parent of a dimension #w1_d33
        public void GetAllDomainsForDimension(string DimHref, ref List<DefinitionArc> retLst)
        {
            // Searches every definition link in every linkbase whatever its role, so the domain
            // arcs of the same dimension found in several links are all appended to retLst.
            foreach (DefinitionLinkbase dblsb in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in dblsb.DefinitionLinks)
                {
                    foreach (DefinitionArc dfac in df.DefArcs)
                    {
                        GetAllDomainsForDimensionRecursive(dfac, DimHref, ref retLst);
                    }
                }
            }
        }

        public void GetAllDomainsForDimension(string DimHref, ref List<DefinitionArc> retLst, List<string> HycHrefs)
        {
            // Starts each top-level arc with isValidHyc false, so domain arcs are collected only
            // beneath an arc that runs from one of the hypercubes in HycHrefs to the dimension.
            foreach (DefinitionLinkbase dblsb in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in dblsb.DefinitionLinks)
                {
                    foreach (DefinitionArc dfac in df.DefArcs)
                    {
                        GetAllDomainsForDimensionRecursive(dfac, DimHref, ref retLst, HycHrefs, false);
                    }
                }
            }
        }

        //Href of!! parent of a dimension #w1_d33
        private void GetAllDomainsForDimensionRecursive(DefinitionArc dfArc, string DimHref, ref List<DefinitionArc> recLst, List<string> hycHrefs, bool isValidHyc)
        {
            // Collection happens only when the caller has marked this arc as lying directly under
            // a matching hypercube-to-dimension arc. Example: arc A1 runs from hypercube H to
            // dimension D, and arc A2 runs from D to domain M. At A1, isHycfound becomes true, so
            // A2 is visited with true; A2 comes from D, so A2 and its subtree are added, but only
            // if A2 has children.
            if (dfArc.ArcRole != "http://www.xbrl.org/2003/arcrole/concept-label" && dfArc.FromHref == DimHref && isValidHyc == true)
            {
                if (dfArc.Children.Count > 0)
                {
                    GetDefinationArcChildrenRecursively(dfArc, ref recLst);
                }
            }
            // The descent continues only while no match is pending. Once an arc has been called
            // with true, its own children are not searched further. isHycfound tests the current
            // arc (its FromHref in hycHrefs and its ToHref equal to the dimension), not the child
            // being visited.
            if (isValidHyc == false)
            {
                foreach (DefinitionArc dfac in dfArc.Children)
                {
                    bool isHycfound = false;
                    if (hycHrefs.Contains(dfArc.FromHref) && dfArc.ToHref == DimHref)
                        isHycfound = true;
                    GetAllDomainsForDimensionRecursive(dfac, DimHref, ref recLst,hycHrefs, isHycfound);
                }
            }
        }


        //Href of!! parent of a dimension #w1_d33
        private void GetAllDomainsForDimensionRecursive(DefinitionArc dfArc, string DimHref, ref List<DefinitionArc> recLst)
        {
            // Any non-label arc whose source is the dimension and that has children contributes
            // its whole subtree. The search then keeps descending into all children, so a nested
            // arc that also starts at the dimension adds its subtree again.
            if (dfArc.ArcRole != "http://www.xbrl.org/2003/arcrole/concept-label" && dfArc.FromHref == DimHref)
            {
                if (dfArc.Children.Count > 0)
                {
                    GetDefinationArcChildrenRecursively(dfArc, ref recLst);
                }
            }
            foreach (DefinitionArc dfac in dfArc.Children)
            {
                GetAllDomainsForDimensionRecursive(dfac, DimHref, ref recLst);
            }
        }

        /// <summary>
        /// Post-order: descendants are added before the arc itself, so for D→M→M1 the list receives
        /// the M→M1 arc before the D→M arc. DisplayLabel is set to the standard label in the
        /// current language, which is the href when no label exists.
        /// </summary>
        private void GetDefinationArcChildrenRecursively(DefinitionArc dfArc, ref List<DefinitionArc> arcLst)
        {
            foreach (DefinitionArc dfac in dfArc.Children)
            {
                GetDefinationArcChildrenRecursively(dfac, ref arcLst);
            }
            dfArc.DisplayLabel = GetLabelValue(dfArc.ToHref, "http://www.xbrl.org/2003/role/label");
            arcLst.Add(dfArc);
        }

        /// <summary>
        /// An empty schemaName takes the elements of every schema; any other name takes only the
        /// first schema with that exact file name and stops. The result is ordered by element Name.
        /// </summary>
        public List<XsdElement> GetSchemaElements(string schemaName)
        {
            List<XsdElement> retEl = new List<XsdElement>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (schemaName != "")
                {
                    if(xsd.FileName == schemaName)
                    {
                        retEl.AddRange(xsd.Elements);
                        break;
                    }
                }
                if (schemaName == "")
                {
                    retEl.AddRange(xsd.Elements);
                }
            }
            List<XsdElement> sortcEls = retEl.OrderBy(xsdel => xsdel.Name).ToList();
            return sortcEls;
        }

        /// <summary>
        /// getting href of an element for tuple child element
        /// where the schema filename not neccesarily available 
        /// </summary>
        /// <param name="trgtNs"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public XsdElement GetHrefByPrefixNameForTuple(string trgtNs, string name)
        {
            // Matches on the target namespace URI instead of a schema file name; it returns the
            // first element with that Name in any schema of that namespace, or null. Unlike
            // GetElementDetailByHref, it does not set TargetNamespace on the element.
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (trgtNs == xsd.TargetNamespace)
                {
                    foreach (XsdElement xe in xsd.Elements)
                    {
                        if (xe.Name == name)
                            return xe;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Splits the href at '#' into schema file name and element id and returns the first
        /// element with that id in that schema. Before returning, it writes the schema's
        /// TargetNamespace onto the element object stored in the schema, so later readers of that
        /// element also see it. Null or empty input returns null, and any exception is logged and
        /// rethrown. Walks below that read SubstitutionGroup on the result rely on every arc target
        /// resolving to an element.
        /// </summary>
        public XsdElement GetElementDetailByHref(string elHref)
        {
            try
            {
                if (string.IsNullOrEmpty(elHref)) return null;
                string[] tmpArr = elHref.Split('#');
                foreach (XsdSchema xds in _DTS.XsdSchemas)
                {
                    if (xds.FileName == tmpArr[0])
                    {
                        foreach (XsdElement xel in xds.Elements)
                        {
                            if (xel.Id == tmpArr[1])
                            {
                                xel.TargetNamespace = xds.TargetNamespace;
                                return xel;
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                TaxonomyLoaderLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same file-and-id lookup against _DTS2; it does not set the element's namespace and has
        /// no null or empty check on elHref.
        /// </summary>
        public XsdElement GetElementDetailByHref2(string elHref)
        {
            string[] tmpArr = elHref.Split('#');
            foreach (XsdSchema xds in _DTS2.XsdSchemas)
            {
                if (xds.FileName == tmpArr[0])
                {
                    foreach (XsdElement xel in xds.Elements)
                    {
                        if (xel.Id == tmpArr[1])
                            return xel;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reports the schema's namespace through ns instead of writing it onto the element; ns is
        /// left unchanged when nothing matches.
        /// </summary>
        public XsdElement GetElementDetailByHref(string elHref, ref string ns)
        {
            string[] tmpArr = elHref.Split('#');
            foreach (XsdSchema xds in _DTS.XsdSchemas)
            {
                if (xds.FileName == tmpArr[0])
                {
                    foreach (XsdElement xel in xds.Elements)
                    {
                        if (xel.Id == tmpArr[1])
                        {
                            ns = xds.TargetNamespace;
                            return xel;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// trgtNs is compared with the namespace URI, not a prefix; the result is "file#id" of the
        /// first element with that Name in a schema of that namespace, or "" when none exists.
        /// </summary>
        public string GetHrefByPrefixName(string trgtNs, string name)
        {
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (trgtNs == xsd.TargetNamespace)
                {
                    foreach (XsdElement xe in xsd.Elements)
                    {
                        if (xe.Name == name)
                            return xsd.FileName + "#" + xe.Id;
                    }
                }
            }
            return "";
        }

        public string GetHrefByPrefixName(string trgtNs, string name, out string elementId)
        {
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (trgtNs == xsd.TargetNamespace)
                {
                    foreach (XsdElement xe in xsd.Elements)
                    {
                        if (xe.Name == name)
                        {
                            elementId = xe.Id;
                            return xsd.FileName + "#" + xe.Id;
                        }
                    }
                }
            }
            // Fallback pass that ignores the namespace, so when the namespace has no such name, an
            // element with the same Name from any other schema is returned.
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement xe in xsd.Elements)
                {
                    if (xe.Name == name)
                    {
                        elementId = xe.Id;
                        return xsd.FileName + "#" + xe.Id;
                    }
                }
            }
            elementId = string.Empty;
            return "";
        }


        /// <summary>
        /// The first pass accepts a schema by namespace or by Prefix and matches on the element Id,
        /// built as prefix + "_" + name. For example, prefix "ab" and name "Revenue" look for id
        /// "ab_Revenue". When no id matches, the fallback pass matches on Name alone across all
        /// schemas.
        /// </summary>
        public string GetHrefByPrefixName(string trgtNs, string name, string prefix, out string elementId)
        {
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (trgtNs == xsd.TargetNamespace || prefix == xsd.Prefix)
                {
                    foreach (XsdElement xe in xsd.Elements)
                    {
                        if (xe.Id == (prefix + "_" + name))
                        {
                            elementId = xe.Id;
                            return xsd.FileName + "#" + xe.Id;
                        }
                    }
                }
            }
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement xe in xsd.Elements)
                {
                    if (xe.Name == name)
                    {
                        elementId = xe.Id;
                        return xsd.FileName + "#" + xe.Id;
                    }
                }
            }
            elementId = string.Empty;
            return "";
        }

        /// <summary>
        /// Collects every reference node whose Hrefs equals the full href, looking only in
        /// reference data for the href's schema file, and returns the first, or null when there is
        /// none.
        /// </summary>
        public ReferenceNode GetReferenceDetailByHref(string elHref)
        {
            string[] tmpArr = elHref.Split('#');
            List<ReferenceNode> rfNodeList = new List<ReferenceNode>();
            foreach (ReferenceLinkbaseData rfldata in _DTS.ReferenceLinkbaseData)
            {
                if (rfldata.xsdFile == tmpArr[0])
                {
                    foreach (Reference rfres in rfldata.References)
                    {
                        if (rfres.Hrefs == elHref)
                            rfNodeList.Add(rfres.RfNode);
                    }
                }
            }
            if (rfNodeList != null && rfNodeList.Count > 0)
            {
                return rfNodeList[0];
            }
            else return null;
        }

        /// <summary>
        /// Same search as GetReferenceDetailByHref but returns every match in linkbase order; the
        /// list is empty when nothing matches.
        /// </summary>
        public List<ReferenceNode> GetReferenceDetailListByHref(string elHref) {
            string[] tmpArr = elHref.Split('#');
            List<ReferenceNode> rfNodeList = new List<ReferenceNode>();
            foreach (ReferenceLinkbaseData rfldata in _DTS.ReferenceLinkbaseData) {
                if (rfldata.xsdFile == tmpArr[0]) {
                    foreach (Reference rfres in rfldata.References) {
                        if (rfres.Hrefs == elHref)
                            rfNodeList.Add(rfres.RfNode);
                    }
                }
            }
            return rfNodeList;
        }
        /// <summary>
        /// One entry per label linkbase, sorted, so a file name loaded twice appears twice.
        /// </summary>
        public List<string> GetLabelFileNames()
        {
            List<string> lablFlNms = new List<string>();
            foreach (LabelLinkbase lbl in _DTS.LabelLinkbases)
            {
                lablFlNms.Add(lbl.FileName);
            }
            lablFlNms.Sort();
            return lablFlNms;
        }

        /// <summary>
        /// Each filter is switched off by passing "", and the language is always the static one.
        /// For example, ("", href, "") returns every label of href in that language from all label
        /// linkbases. A null filter is not treated as "", so it compares file names, hrefs or roles
        /// with null.
        /// </summary>
        public List<LabelArc> GetLabelArcs(string flnm, string href, string labelRole)
        {
            List<LabelArc> retLstLab = new List<LabelArc>();
            bool hasFlNm = flnm != "";
            bool hasHref = href != "";
            bool hasRole = labelRole != "";
            foreach (LabelLinkbase lbl in _DTS.LabelLinkbases)
            {
                if (!hasFlNm || (hasFlNm && lbl.FileName == flnm))
                {
                    foreach (LabelLink lnk in lbl.LabelLinks)
                    {
                        foreach (LabelArc lblArc in lnk.LabArcs)
                        {
                            if (lblArc.Language == language)
                            {
                                if (!hasHref || (hasHref && lblArc.FromHref == href))
                                {
                                    if (!hasRole || (hasRole && lblArc.Role == labelRole))
                                    {
                                        retLstLab.Add(lblArc);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retLstLab;
        }
        /// <summary>
        /// An exact language match returns at once. Otherwise the last "en" label seen for the same
        /// href and role is kept as a fallback, and the href itself is the last resort. For
        /// example, with language "de" and only an "en" label "Revenue", the result is "Revenue";
        /// with no label at all, it is the href.
        /// </summary>
        public string GetLabelValueDefaultEn(string href, string labelRole)
        {
            string returnValue = string.Empty;
            string schFileName = href.Split('#')[0].ToString();
            foreach (LabelLinkbaseData lblData in _DTS.LabelLinkbaseData)
            {
                if (schFileName == lblData.xsdFileName)
                {
                    foreach (LabelArc lbldata in lblData.LabelArcs)
                    {
                        if (lbldata.FromHref == href && lbldata.Role == labelRole)
                        {
                            if(lbldata.Language == language)
                            {
                                return lbldata.LabelValue;
                            }
                            else if (lbldata.Language == "en")
                            {
                                returnValue = lbldata.LabelValue;
                            }
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(returnValue))
                return returnValue;
            else return href;
        }

        /// <summary>
        /// Searches the roles which ends with the provided endsWithLabelRole for the provided href
        /// Mainly added to search the labels for the roles /conceptNameLabel
        /// As these roles dynamically created for concepts and for different taxonomy versions
        /// </summary>
        /// <param name="href"></param>
        /// <param name="endsWithLabelRole"></param>
        /// <returns></returns>
        public string GetLabelValueEndsWithLblRol(string href, string endsWithLabelRole)
        {
            // EndsWith gives a suffix match on the role, so an empty suffix accepts any role; the
            // first label in the current language wins, and the href is returned when there is
            // none.
            string schFileName = href.Split('#')[0].ToString();
            foreach (LabelLinkbaseData lblData in _DTS.LabelLinkbaseData)
            {
                if (schFileName == lblData.xsdFileName)
                {
                    foreach (LabelArc lbldata in lblData.LabelArcs)
                    {
                        if (lbldata.Language == language)
                        {
                            if (lbldata.FromHref == href)
                            {
                                if (lbldata.Role.EndsWith(endsWithLabelRole))
                                {
                                    return lbldata.LabelValue;
                                }
                            }
                        }
                    }
                }
            }
            return href;
        }

        /// <summary>
        /// Finds the presentation arc to href beneath the hypercube in that presentation link and
        /// uses its PreferredLabel role as given; only when no such arc exists does it use the
        /// standard label role. GetLabelValue returns the href when the role has no label.
        /// </summary>
        public string getPreferrdLabelValue(string href, string prslink, string HypHref)
        {
            string strLblVal = "";
            PresentationArc parc = GetPresentationArcsForDomainHref(prslink, HypHref, href);
            if (parc != null) {
                strLblVal = GetLabelValue(href,parc.PreferredLabel);
            }
            else
            {
                strLblVal = GetLabelValue(href, "http://www.xbrl.org/2003/role/label");
            }
            return strLblVal;
        }
        /// <summary>
        /// Looks only in label data indexed under the href's schema file and needs an exact
        /// language and role match. A null href gives "", while a miss gives the href itself, so
        /// callers can show the result directly.
        /// </summary>
        public string GetLabelValue(string href, string labelRole)
        {
            if (href == null) return string.Empty;
            string schFileName = href.Split('#')[0].ToString();
            foreach (LabelLinkbaseData lblData in _DTS.LabelLinkbaseData)
            {
                if (schFileName == lblData.xsdFileName)
                {
                    foreach (LabelArc lbldata in lblData.LabelArcs)
                    {
                        if (lbldata.Language == language)
                        {
                            if (lbldata.FromHref == href)
                            {
                                if (lbldata.Role == labelRole)
                                {
                                    return lbldata.LabelValue;
                                }
                            }
                        }
                    }
                }
            }
            return href;
        }
        /// <summary>
        /// Same search as GetLabelValue but with a suffix match on the role, so a short role ending
        /// such as "documentation" matches any role URI that ends with it.
        /// </summary>
        public string GetDocumentationLabelValue(string href, string labelRole)
        {
            if (href == null) return string.Empty;
            string schFileName = href.Split('#')[0].ToString();
            foreach (LabelLinkbaseData lblData in _DTS.LabelLinkbaseData)
            {
                if (schFileName == lblData.xsdFileName)
                {
                    foreach (LabelArc lbldata in lblData.LabelArcs)
                    {
                        if (lbldata.Language == language)
                        {
                            if (lbldata.FromHref == href)
                            {
                                if (lbldata.Role.EndsWith(labelRole))
                                {
                                    return lbldata.LabelValue;
                                }
                            }
                        }
                    }
                }
            }
            return href;
        }
        /// <summary>
        /// Scans every arc of every label link in every label linkbase rather than the per-schema
        /// label data, so it does not depend on LabelLinkbaseData being filled; same exact language
        /// and role match and href fallback.
        /// </summary>
        public string GetLabelValue_old(string href, string labelRole)
        {
            foreach (LabelLinkbase lbl in _DTS.LabelLinkbases)
            {
                foreach (LabelLink lnk in lbl.LabelLinks)
                {
                    foreach (LabelArc lbldata in lnk.LabArcs)
                    {
                        if (lbldata.Language == language)
                        {
                            if (lbldata.FromHref == href)
                            {
                                if (lbldata.Role == labelRole)
                                {
                                    return lbldata.LabelValue;
                                }
                            }
                        }
                    }
                }
            }
            return href;
        }

        /// <summary>
        /// returns element in prefix_name format for a ns:element format
        /// </summary>
        /// <param name="nselName"></param>
        /// <returns></returns>
        public string GetPrefixElNameFromNsElName(string nselName)
        {
            // The input must split at ':' into at least three parts, the first two forming the
            // namespace. For example, "urn:a:Name" gives namespace "urn:a" and name "Name", and
            // the result is "pref:Name" for the first prefix key mapped to "urn:a". The parts are
            // joined with a colon, and the key may be a suffixed one such as "pref_2". The input
            // is returned unchanged when no prefix maps to that namespace.
            if (nselName == null) return string.Empty;
            string[] qNmArr = nselName.Split(':');
            Dictionary<string, string> dictNs = GetAllPrefixNamespaces();
            foreach (string npref in dictNs.Keys)
            {
                if (dictNs[npref] == (qNmArr[0] + ":" + qNmArr[1]))
                    return npref + ":" + qNmArr[2];
            }
            return nselName;
        }

        /// <summary>
        /// First calculation link whose Role equals linkName exactly, or null.
        /// </summary>
        public CalculationLink GetCalculationLink(string linkName)
        {
            foreach (CalculationLinkbase calLnkbs in _DTS.CalculationLinkbases)
            {
                foreach (CalculationLink calLnk in calLnkbs.CalculationLinks)
                {
                    if (calLnk.Role == linkName)
                    {
                        return calLnk;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// First definition link whose Role equals linkName exactly, or null.
        /// </summary>
        public DefinitionLink GetDefinitionLink(string linkName)
        {
            foreach (DefinitionLinkbase defLnkbs in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink defLnk in defLnkbs.DefinitionLinks)
                {
                    if (defLnk.Role == linkName)
                    {
                        return defLnk;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first label of href in the current language whose role is anything but
        /// documentation, so the order of LabelArcs decides which role wins; it falls back to the
        /// href.
        /// </summary>
        public string GetLabelValueByForLanguage(string href)
        {
            string schFileName = href.Split('#')[0].ToString();
            foreach (LabelLinkbaseData lblData in _DTS.LabelLinkbaseData)
            {
                if (schFileName == lblData.xsdFileName)
                {
                    foreach (LabelArc lbldata in lblData.LabelArcs)
                    {
                        if (lbldata.Language == language)
                        {
                            if (lbldata.FromHref == href && lbldata.Role != "http://www.xbrl.org/2003/role/documentation")
                            {
                                return lbldata.LabelValue;
                            }
                        }
                    }
                }
            }
            return href;
        }

        /// <summary>
        /// Generates ExtendedLink List with the specified linkbase type
        /// types include "http://www.xbrl.org/2003/role/presentationLinkbaseRef",
        /// "http://www.xbrl.org/2003/role/calculationLinkbaseRef" and
        /// "http://www.xbrl.org/2003/role/definitionLinkbaseRef"
        /// </summary>
        /// <param name="type"></param>
        public List<ExtendedLink> GetExtendedLinks(string type)
        {
            // type picks which groups are read, and "" reads all four. Links are deduplicated by
            // RoleUri with the first one kept, so a role present in presentation, calculation and
            // definition links keeps its presentation title.
            List<ExtendedLink> extLnks = new List<ExtendedLink>();
            if (type == "http://www.xbrl.org/2003/role/presentationLinkbaseRef" || type == "")
            {
                ExtendedLink tmp;
                foreach (PresentationLinkbase pLnkbs in _DTS.PresentationLinkbases)
                {
                    foreach (PresentationLink ln in pLnkbs.PresentationLinks)
                    {
                        tmp = new ExtendedLink();
                        tmp.RoleUri = ln.Role;
                        // Title fallback chain: the link's own Title; otherwise the Definition of
                        // the roleType named by the linkbase's matching RoleRef; otherwise the
                        // text after the last '/' of the role. When no RoleRef exists, def stays
                        // "" and the title becomes empty instead of the role tail.
                        if (ln.Title == null)
                        {
                            //Take the title from Reference part of Role
                            RoleRef rl = pLnkbs.Roles.Find(p => p.RoleUri == ln.Role);
                            string def = "";
                            if (rl != null)
                            {
                                def = GetExtendedLinkDefinitionByHref(rl.Href);
                            }
                            // null here means the RoleRef was found but its roleType id was not,
                            // so the role tail is used. For example, "a/b/BalanceSheet" gives
                            // "BalanceSheet".
                            if (def == null)
                            {
                                string role = ln.Role;
                                tmp.Title = role.Substring(role.LastIndexOf('/') + 1);
                            }
                            else tmp.Title = def;
                        }
                        else tmp.Title = ln.Title;
                        if (extLnks.Find(p => p.RoleUri == tmp.RoleUri) == null)
                            extLnks.Add(tmp);
                    }
                }
            }
            if (type == "http://www.xbrl.org/2003/role/calculationLinkbaseRef" || type == "")
            {
                ExtendedLink tmp;
                foreach (CalculationLinkbase cLnkbs in _DTS.CalculationLinkbases)
                {
                    foreach (CalculationLink ln in cLnkbs.CalculationLinks)
                    {
                        tmp = new ExtendedLink();
                        tmp.RoleUri = ln.Role;
                        if (ln.Title == null)
                        {
                            RoleRef rl = cLnkbs.Roles.Find(p => p.RoleUri == ln.Role);
                            string def = "";
                            if (rl != null)
                            {
                                def = GetExtendedLinkDefinitionByHref(rl.Href);
                            }
                            if (def == null)
                            {
                                string role = ln.Role;
                                tmp.Title = role.Substring(role.LastIndexOf('/') + 1);
                            }
                            else tmp.Title = def;
                        }
                        else tmp.Title = ln.Title;
                        if (extLnks.Find(p => p.RoleUri == tmp.RoleUri) == null)
                            extLnks.Add(tmp);
                    }
                }
            }
            if (type == "http://www.xbrl.org/2003/role/definitionLinkbaseRef" || type == "")
            {
                ExtendedLink tmp;
                foreach (DefinitionLinkbase dLnkbs in _DTS.DefinitionLinkbases)
                {
                    foreach (DefinitionLink ln in dLnkbs.DefinitionLinks)
                    {
                        tmp = new ExtendedLink();
                        tmp.RoleUri = ln.Role;
                        if (ln.Title == null)
                        {
                            RoleRef rl = dLnkbs.Roles.Find(p => p.RoleUri == ln.Role);
                            string def = "";
                            if (rl != null)
                            {
                                def = GetExtendedLinkDefinitionByHref(rl.Href);
                            }
                            if (def == null)
                            {
                                string role = ln.Role;
                                tmp.Title = role.Substring(role.LastIndexOf('/') + 1);
                            }
                            else tmp.Title = def;
                        }
                        else tmp.Title = ln.Title;
                        if (extLnks.Find(p => p.RoleUri == tmp.RoleUri) == null)
                            extLnks.Add(tmp);
                    }
                }
            }
            // Table links take their title from the RoleType with the same RoleUri in the schema
            // named by the file part of Roleref, and their Id from its fragment. Tables whose
            // schema is not loaded are skipped, and the matching RoleType must exist because its
            // Definition is read without a check.
            if(type == "Generic" || type == "")
            {
                if (_DTS.TableLinkbases != null && _DTS.TableLinkbases.Count > 0)
                {
                    foreach (TableLinkbase tblsb in _DTS.TableLinkbases)
                    {
                        List<string> roles = new List<string>();
                        foreach (Tables tbl in tblsb.lstTables)
                        {
                            ExtendedLink tmp;
                            tmp = new ExtendedLink();
                            tmp.RoleUri = tbl.RoleUri;
                            XsdSchema xsd = _DTS.XsdSchemas.Find(p => p.FileName == tbl.Roleref.Split('#')[0]);
                            if (xsd != null)
                            {
                                RoleType rt = xsd.RoleTypes.Find(p => p.RoleUri == tbl.RoleUri);
                                tmp.Title = rt.Definition;
                                tmp.Id = tbl.Roleref.Split('#')[1];
                                if (extLnks.Find(p => p.RoleUri == tmp.RoleUri) == null)
                                    extLnks.Add(tmp);
                            }

                        }
                    }
                }
            }

            // The final list is ordered by Title, so entries from all link types are mixed
            // alphabetically rather than grouped by type.
            List<ExtendedLink> sorted =
                (from extlink in extLnks
                 orderby extlink.Title
                 select extlink).ToList<ExtendedLink>();
            return sorted;
        }

        /// <summary>
        /// Splits the roleRef href into schema file and roleType id and returns that roleType's
        /// Definition, or null when either is missing; GetExtendedLinks treats that null as "use
        /// the role tail".
        /// </summary>
        private string GetExtendedLinkDefinitionByHref(string href)
        {
            string[] tmpHrefs = href.Split('#');
            foreach (XsdSchema schema in _DTS.XsdSchemas)
            {
                if (schema.FileName == tmpHrefs[0])
                {
                    foreach (RoleType roleType in schema.RoleTypes)
                    {
                        if (roleType.Id == tmpHrefs[1])
                        {
                            return roleType.Definition;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same as GetExtendedLinkDefinitionByHref, but the roleType is found by its RoleUri within
        /// the named schema instead of by id.
        /// </summary>
        private string GetExtendedLinkDefinition(string schFilNam,string extLinkRole)
        {
            foreach (XsdSchema schema in _DTS.XsdSchemas)
            {
                if (schema.FileName == schFilNam)
                {
                    foreach (RoleType roleType in schema.RoleTypes)
                    {
                        if (roleType.RoleUri == extLinkRole)
                        {
                            return roleType.Definition;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Distinct arcrole URIs from all definition linkbases, in first-seen order and not sorted.
        /// </summary>
        public List<string> GetDefArcRoles()
        {
            List<string> defarcroles = new List<string>();
            foreach (DefinitionLinkbase defLinkBase in _DTS.DefinitionLinkbases)
            {
                foreach (ArcRoleRef arcrole in defLinkBase.ArcRoles)
                {
                    if(!defarcroles.Contains(arcrole.ArcroleURI))
                    defarcroles.Add(arcrole.ArcroleURI);
                }
            }
            return defarcroles;
        }

        /// <summary>
        /// Roles are compared by their RoleUriCustomPart(1) values rather than by full string
        /// equality, so the first presentation link whose part equals that of prsLink is used.
        /// Returns null when no link matches.
        /// </summary>
        public List<PresentationArc> GetPresentationArcs(string prsLink)
        {
            foreach (PresentationLinkbase prlsb in _DTS.PresentationLinkbases)
            {
                foreach (PresentationLink prln in prlsb.PresentationLinks)
                {
                    if (prln.Role.RoleUriCustomPart(1) == prsLink.RoleUriCustomPart(1))
                    {
                        return prln.PresArcs;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches calculation links by comparing the RoleUriPart of both roles, unlike
        /// GetRootCalculationArcs, which needs full equality; returns null when no link matches.
        /// </summary>
        public List<CalculationArc> GetCalculationArcs(string calLink)
        {
            foreach (CalculationLinkbase callsb in _DTS.CalculationLinkbases)
            {
                foreach (CalculationLink caln in callsb.CalculationLinks)
                {
                    if (caln.Role.RoleUriPart() == calLink.RoleUriPart())
                    {
                        return caln.CalcArcs;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Requires full Role equality; returns null when the link is absent, so callers that
        /// iterate the result need an existing link.
        /// </summary>
        public List<DefinitionArc> GetDefinitionArcs(string dfLink)
        {
            foreach (DefinitionLinkbase defLsb in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink dfln in defLsb.DefinitionLinks)
                {
                    if (dfln.Role == dfLink)
                    {
                        return dfln.DefArcs;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first arc, in depth-first pre-order over the link's trees, whose FromHref is
        /// fromel, which is the first child arc of that parent; null when the link or parent is
        /// missing.
        /// </summary>
        public PresentationArc GetPresentationArcsForChildforGivenParent(string prslink, string fromel, string lblRole)
        {
            List<PresentationArc> parcLst = GetPresentationArcs(prslink);
            if (parcLst != null)
            {
                PresentationArc prac = null;
                foreach (PresentationArc pac in parcLst)
                {
                    prac = GetPresentationArcsForChildforGivenParentRecursive(pac, fromel, lblRole);
                    if (prac != null)
                        return prac;
                }
            }
            return null;
        }

        /// <summary>
        /// The arc itself is tested before its children, so a match nearer the root wins over a
        /// deeper one in the same tree.
        /// </summary>
        private PresentationArc GetPresentationArcsForChildforGivenParentRecursive(PresentationArc prac, string fromel, string lblRole)
        {
            if (prac.FromHref == fromel )
            {
                return prac;
            }
            else
            {
                PresentationArc retprac;
                foreach (PresentationArc pac in prac.Children)
                {
                    retprac = GetPresentationArcsForChildforGivenParentRecursive(pac, fromel, lblRole);
                    if (retprac != null)
                        return retprac;
                }
                return null;
            }
        }

        /// <summary>
        /// Finds the first arc whose ToHref is fromel and returns its Children. A found concept
        /// without children returns its empty list, which stops the search, so later occurrences of
        /// the same concept elsewhere are not reached. Null means the link or concept was not
        /// found.
        /// </summary>
        public List<PresentationArc> GetPresentationArcs(string prslink, string fromel)
        {
            List<PresentationArc> parcLst = GetPresentationArcs(prslink);
            if (parcLst != null)
            {
                List<PresentationArc> children = null;
                foreach (PresentationArc pac in parcLst)
                {
                    children = FindPrsArcsRecursive(pac, fromel);
                    if (children != null)
                        return children;
                }
            }
            return null;
        }

        /// <summary>
        /// Pre-order search; the first arc targeting fromel ends the walk with its Children list.
        /// </summary>
        private List<PresentationArc> FindPrsArcsRecursive(PresentationArc prac, string fromel)
        {
            if (prac.ToHref == fromel )
            {
                return prac.Children;
            }
            else
            {
                List<PresentationArc> retChldrn;
                foreach (PresentationArc pac in prac.Children)
                {
                    retChldrn = FindPrsArcsRecursive(pac, fromel);
                    if (retChldrn != null)
                        return retChldrn;
                }
                return null;
            }
        }

        /// <summary>
        /// Two-step search: first the children under the first occurrence of HypHref in the link,
        /// then a depth-first search of those subtrees for an arc targeting DomHref. Domains under
        /// later occurrences of the same hypercube are not considered.
        /// </summary>
        public PresentationArc GetPresentationArcsForDomainHref(string prslink, string HypHref, string DomHref) {
            List<PresentationArc> parcLst = GetPresentationArcs(prslink, HypHref);
            if (parcLst != null) {
                PresentationArc retPresArc = null;
                foreach (PresentationArc pac in parcLst) {
                    retPresArc = FindPresentationArcRecursive(pac, DomHref);
                    if (retPresArc != null)
                        return retPresArc;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the arc itself, not its children, for the first pre-order match on ToHref.
        /// </summary>
        private PresentationArc FindPresentationArcRecursive(PresentationArc prac, string FindHref) {
            if (prac.ToHref == FindHref ) {
                return prac;
            } else {
                PresentationArc retChldrn;
                foreach (PresentationArc pac in prac.Children) {
                    retChldrn = FindPresentationArcRecursive(pac, FindHref);
                    if (retChldrn != null)
                        return retChldrn;
                }
                return null;
            }
        }

        //fromel -- will be ParentDomainHref
        //labelRole -- PreferredLabel attribute value for presentation arc
        public PresentationArc GetPresentationArcForElement(string prslink, string fromel, string labelRole)
        {
            // prslink must name an existing presentation link, because the arc list is iterated
            // without a null check. Matching on both ToHref and PreferredLabel separates
            // occurrences of one concept shown with different label roles.
            List<PresentationArc> parcLst = GetPresentationArcs(prslink);
            PresentationArc prac = null;
            foreach (PresentationArc pac in parcLst)
            {
                prac = FindPrsArcsRecursiveForElement(pac, fromel, labelRole);
                if (prac != null)
                    return prac;
            }
            return null;
        }

        /// <summary>
        /// Both the target href and the preferred label role must match; a null labelRole only
        /// matches arcs whose PreferredLabel is also null.
        /// </summary>
        private PresentationArc FindPrsArcsRecursiveForElement(PresentationArc prac, string fromel, string labelRole)
        {if (prac.ToHref == fromel && prac.PreferredLabel == labelRole)
            {
                return prac;
            }
            else
            {
                PresentationArc children;
                foreach (PresentationArc pac in prac.Children)
                {
                    children = FindPrsArcsRecursiveForElement(pac, fromel, labelRole);
                    if (children != null)
                        return children;
                }
                return null;
            }
        }

        public List<PresentationArc> GetPresentationArcs(string prslink, string fromel, string labelRole)
        {
            // Like GetPresentationArcForElement but returns the children of the matching arc; the
            // same requirement on prslink applies.
            List<PresentationArc> parcLst = GetPresentationArcs(prslink);
            List<PresentationArc> prac = null;
            foreach (PresentationArc pac in parcLst)
            {
                prac = FindPrsArcsRecursive(pac, fromel, labelRole);
                if (prac != null)
                    return prac;
            }
            return null;
        }

        private List<PresentationArc> FindPrsArcsRecursive(PresentationArc prac, string fromel, string labelRole)
        {
            if (prac.ToHref == fromel && prac.PreferredLabel == labelRole)
            {
                return prac.Children;
            }
            else
            {
                List<PresentationArc> chldrn;
                foreach (PresentationArc pac in prac.Children)
                {
                    chldrn = FindPrsArcsRecursive(pac, fromel, labelRole);
                    if (chldrn != null)
                        return chldrn;
                }
                return null;
            }
        }


        public bool IsRootCalculationElement(string extLink, string fromHref)
        {
            // Only the link's top-level arcs are examined: true needs one of them to target
            // fromHref with a null FromHref. Nested occurrences never count, and a missing link
            // gives false.
            List<CalculationArc> calcArcs = GetCalculationArcs(extLink);
            if (calcArcs == null) return false;
            foreach(CalculationArc cAc in calcArcs)
            {
                if (cAc.ToHref == fromHref)
                {
                    if (cAc.FromHref == null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public List<CalculationArc> GetCalculationArcs(string extLink, string fromHref)
        {
            // Children of the first arc, in pre-order, that targets fromHref; CompareParent is
            // false, so the throwaway parent variable is never written.
            List<CalculationArc> calcArcs = GetCalculationArcs(extLink);
            if (calcArcs == null) return null;
            List<CalculationArc> children = null;
            string parent = null;
            foreach (CalculationArc calcArc in calcArcs)
            {
                children = FindCalArcsRecursive(calcArc, fromHref, false, ref parent);
                if (children != null)
                    return children;
            }
            return null;
        }

        public List<CalculationArc> GetCalculationArcsForParent(string extLink, string fromHref, ref string parentHref)
        {
            // Turns on the parent rule of FindCalArcsRecursive; parentHref is written only when
            // that rule fires and keeps the caller's value otherwise.
            List<CalculationArc> calcArcs = GetCalculationArcs(extLink);
            if (calcArcs == null) return null;
            List<CalculationArc> children = null;
            foreach (CalculationArc calcArc in calcArcs)
            {
                children = FindCalArcsRecursive(calcArc, fromHref, true, ref parentHref);
                if (children != null)
                    return children;
            }
            return null;
        }


        /// <summary>
        /// When CompareParent is set, an arc with Weight exactly 0.0 that has fromel among its
        /// direct children returns its own children and reports its ToHref as the parent. This
        /// check comes before the plain ToHref check at each level. Example: P (weight 0) with
        /// children C1 and C2; searching C2 gives parentHref P and [C1, C2]. Without the flag, the
        /// result would be C2's own children.
        /// </summary>
        private List<CalculationArc> FindCalArcsRecursive(CalculationArc cac, string fromel, bool CompareParent, ref string parentHref)
        {
            if (CompareParent)
            {
                foreach (CalculationArc chd in cac.Children)
                {
                    if (chd.ToHref == fromel && cac.Weight == 0.0)
                    {
                        parentHref = cac.ToHref;
                        return cac.Children;
                    }
                }
            }
            if ( cac.ToHref == fromel )
            {
                return cac.Children;
            }
            else
            {
                List<CalculationArc> retChldrn;
                foreach (CalculationArc chd in cac.Children)
                {
                    retChldrn = FindCalArcsRecursive(chd, fromel, CompareParent, ref parentHref);
                    if (retChldrn != null)
                        return retChldrn;
                }
                return null;
            }
        }

        //The below function is an enhancement function,
        //which forms the domain list related to a hypercube directly from the taxonomy,
        //not looking at the instance data
        public List<PresentationArc> GetDomainPresentationArcsFromTaxonomy(string hycHref, string extLink)
        {
            // Returns the presentation children of the first occurrence of the hypercube in
            // extLink, or null when either is missing.
            List<PresentationArc> retlist = GetPresentationArcs(extLink, hycHref);
            return retlist;
        }

        /// <summary>
        /// The first pass covers schemas that declare elements; a prefix already taken is stored as
        /// prefix + "_" + current count. The second pass covers every schema and adds another
        /// suffixed key when an existing prefix maps to a different namespace. Example: two "ab"
        /// schemas with namespaces N1 and N2 give {ab: N1, ab_1: N2} after pass one; pass two adds
        /// ab_2: N2, so N2 appears under two keys.
        /// </summary>
        public Dictionary<string, string> GetAllPrefixNamespaces()
        {
            Dictionary<string, string> dictnn = new Dictionary<string, string>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (xsd.Elements.Count > 0)
                {
                    if (dictnn.ContainsKey(xsd.Prefix))
                        dictnn.Add(xsd.Prefix + "_" + dictnn.Count, xsd.TargetNamespace);
                    else dictnn.Add(xsd.Prefix, xsd.TargetNamespace);
                }
            }
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (dictnn.ContainsKey(xsd.Prefix))
                {
                    if (dictnn[xsd.Prefix] != xsd.TargetNamespace)
                        dictnn.Add(xsd.Prefix + "_" + dictnn.Count, xsd.TargetNamespace);
                }
                else dictnn.Add(xsd.Prefix, xsd.TargetNamespace);
            }
            return dictnn;
        }
        /// <summary>
        /// Abstract elements whose substitution group is the item group in its stored namespace-URI
        /// form, returned as sorted "file#id" hrefs; non-abstract items come from
        /// GetAllPrimaryElements.
        /// </summary>
        public List<string> GetAllAbstractPrimaryElements()
        {
            List<string> retel = new List<string>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement xel in xsd.Elements)
                {
                    if (xel.IsAbstract && xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
                        retel.Add(xsd.FileName + "#" + xel.Id);
                }
            }
            retel.Sort();
            return retel;
        }
        /// <summary>
        /// Sorted "file#id" hrefs of every element in the hypercube substitution group.
        /// </summary>
        public List<string> GetAllHypercubeElements()
        {
            List<string> retel = new List<string>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement xel in xsd.Elements)
                {
                    if (xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                        retel.Add(xsd.FileName + "#" + xel.Id);
                }
            }
            retel.Sort();
            return retel;
        }

        /// <summary>
        /// Sorted "file#id" hrefs of every element in the dimension substitution group, explicit
        /// and typed alike.
        /// </summary>
        public List<string> GetAllDimensionElements()
        {
            List<string> retel = new List<string>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement xel in xsd.Elements)
                {
                    if (xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
                        retel.Add(xsd.FileName + "#" + xel.Id);
                }
            }
            retel.Sort();
            return retel;
        }

        public List<string> GetAllDomainHrefForDimHref(string dimHref, string hycHref,
            ref List<int> indents, ref List<string> parentDomainsHrfs)
        {
            //To open all the possible domains of a dimension
            List<string> allDomHref = new List<string>();
            // indents and parentDomainsHrfs are replaced by new lists, so whatever the caller
            // passed in is discarded. The three returned lists run in parallel: domain href,
            // depth, and the "::"-joined chain of ancestor hrefs.
            indents = new List<int>();
            parentDomainsHrfs = new List<string>();
            // Every definition link is searched, so a hypercube–dimension pair present in several
            // links contributes members from each, with repeated hrefs dropped by FillDomainsRec.
            foreach (DefinitionLinkbase defSub in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink dfLnk in defSub.DefinitionLinks)
                {
                    foreach (DefinitionArc dfAc in dfLnk.DefArcs)
                    {
                        FillDomains(dimHref, hycHref, dfAc, ref allDomHref, ref indents, ref parentDomainsHrfs);
                    }
                }
            }
            return allDomHref;//return all possible domains of a dimension
        }

        /// <summary>
        /// Running "::"-joined path of ancestor member hrefs used by FillDomainsRec; it is shared
        /// between calls together with tempIndex.
        /// </summary>
        string parentDomainsHref = "";
        private void FillDomains(string dimHref, string hycHref,
            DefinitionArc dfArc, ref List<string> allDomHref,
            ref List<int> indents, ref List<string> parentDomainsHrfs)
        {
            // At the arc from the hypercube to the dimension, the path state is cleared and the
            // subtree is expanded starting at depth -2. That makes the hypercube–dimension arc -2,
            // the dimension–domain arcs -1, and the first members that are actually listed 0. The
            // search does not descend further below a matching arc.
            if (dfArc.FromHref == hycHref && dfArc.ToHref == dimHref)
            {
                parentDomainsHref = "";
                tempIndex = -1;
                FillDomainsRec(dfArc, ref allDomHref, ref indents, -2, ref parentDomainsHrfs);
            }
            else
            {
                foreach (DefinitionArc chdfAc in dfArc.Children)
                    FillDomains(dimHref, hycHref, chdfAc, ref allDomHref, ref indents, ref parentDomainsHrfs);
            }
        }
        /// <summary>
        /// Post-order with de-duplication by href: a member is added after all its descendants, and
        /// only its first occurrence keeps its depth and parent path. Example: domain with M1, and
        /// M1 with child M1a, gives [M1a at 1 with parent "M1", M1 at 0 with parent ""].
        /// </summary>
        private void FillDomainsRec(DefinitionArc dfArc, ref List<string> allDomHref, ref List<int> indents, int currIndnt, ref List<string> parentDomainsHrfs)
        {
            // dimension-domain, dimension-default and hypercube-dimension arcs are not added
            // to the domain list shown in the dimension member combo checklist
            bool toAddElementInParentsList = true;
            // The targets of these three arc roles are the dimension and the domain head, so they
            // are walked for their children but not listed.
            if (dfArc.ArcRole == "http://xbrl.org/int/dim/arcrole/dimension-domain"
                || dfArc.ArcRole == "http://xbrl.org/int/dim/arcrole/dimension-default"
                || dfArc.ArcRole == "http://xbrl.org/int/dim/arcrole/hypercube-dimension"
                )
            {toAddElementInParentsList = false; }

             foreach (DefinitionArc chldDfAc in dfArc.Children)
            {
                // Negative depths belong to the hypercube, dimension and domain-head arcs, so each
                // of their children starts with an empty path.
                if (currIndnt < 0)
                {
                    parentDomainsHref = "";
                    tempIndex = -1;

                }

                // Going deeper: the current arc's target becomes the newest ancestor in the path,
                // and tempIndex records one more level.
                if (currIndnt > tempIndex)
                {
                    if(parentDomainsHref != "")
                    parentDomainsHref += "::";
                    parentDomainsHref += dfArc.ToHref;
                    tempIndex++;
                }

                // Coming back to a shallower level: the last "::" segment is dropped and the depth
                // counter is reduced by one.
                if (currIndnt < tempIndex)
                {
                    if (parentDomainsHref != "")
                    {
                        string[] arrr = System.Text.RegularExpressions.Regex.Split(parentDomainsHref, "::");
                        
                        parentDomainsHref = "";
                        for (int i = 0; i < arrr.Length-1; i++)
                        {
                            if (parentDomainsHref == "")
                                parentDomainsHref = arrr[i];
                            else
                                parentDomainsHref = parentDomainsHref + "::" + arrr[i];
                        }
                    }
                    tempIndex--;
                }
                
                FillDomainsRec(chldDfAc, ref allDomHref, ref indents, currIndnt + 1, ref parentDomainsHrfs);
            }
            if (toAddElementInParentsList)
            {
                if (!allDomHref.Contains(dfArc.ToHref))
                {
                    allDomHref.Add(dfArc.ToHref);
                    indents.Add(currIndnt);
                    // Removes the member's own href from the shared path before storing it, so the
                    // stored parent chain lists only ancestors, and siblings processed later start
                    // from the shortened path.
                    parentDomainsHref = parentDomainsHref.Replace(dfArc.ToHref, string.Empty);
                    parentDomainsHrfs.Add(parentDomainsHref);
                }
            }
        }

        /// <summary>
        /// Skips links whose role ends with "/total" or "/not-all" and keeps those whose role
        /// starts with roleUri, so roleUri works as a prefix. Returns the arc whose direct child
        /// targets the hypercube, which is the hypercube's parent arc, not the hypercube arc
        /// itself.
        /// </summary>
        public DefinitionArc GetDefinitionArcForHypercubeParent(string hycHref, string roleUri)
        {
            foreach (DefinitionLinkbase defSub in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink dfLnk in defSub.DefinitionLinks)
                {
                    if(dfLnk.Role.EndsWith("/total"))
                    {
                        continue;
                    }
                    if (dfLnk.Role.EndsWith("/not-all"))
                    {
                        continue;
                    }
                    if (dfLnk.Role.StartsWith(roleUri))
                    {
                        DefinitionArc resArc = null;
                        foreach (DefinitionArc dfAc in dfLnk.DefArcs)
                        {
                            resArc = GetDefinitionArcForHypercubeParentRec(dfAc, hycHref);
                            if (resArc != null)
                                return resArc;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Static check against the loaded set's DimensionsWithTotals; it returns false instead of
        /// throwing when no taxonomy is loaded.
        /// </summary>
        public static bool CheckDimensionWithTotal(string dimHref)
        {
            if (_DTS != null && _DTS.DimensionsWithTotals.Contains(dimHref))
            {
                return true;
            }
            return false;
        }

        public bool IsTotalDomainUsable(string hycHref, string dimHref, string roleUri,ref string firstDomHref)
        {
            // Needs the hypercube's parent arc to be found, since its Children are read directly.
            // From it the code walks to the child for the hypercube, then to that child's arc for
            // dimHref.
            DefinitionArc hycarc = GetDefinitionArcForHypercubeParent(hycHref, roleUri);
            foreach (DefinitionArc dfAc in hycarc.Children)
            {
                if (dfAc.ToHref == hycHref)
                {
                    foreach (DefinitionArc chldDfAc in dfAc.Children)
                    {
                        if (chldDfAc.ToHref == dimHref)
                        {
                            // For a dimension without a total, the first domain arc's target is
                            // reported as firstDomHref and the answer is false.
                            if (!_DTS.DimensionsWithTotals.Contains(dimHref))
                            {
                                foreach (DefinitionArc gcDfAc in chldDfAc.Children)
                                {
                                    firstDomHref = gcDfAc.ToHref;
                                    break;
                                }
                                return false;
                            }
                            // true as soon as any domain arc under the dimension is usable. For
                            // each unusable domain before that, firstDomHref becomes its first
                            // child's target, so the last unusable domain with children decides
                            // the value. firstDomHref keeps the caller's value when nothing sets
                            // it.
                            foreach (DefinitionArc gcDfAc in chldDfAc.Children)
                            {
                                if (gcDfAc.Usable)
                                    return true;
                                else
                                {
                                    foreach (DefinitionArc caDfAc in gcDfAc.Children)
                                    {
                                        firstDomHref = caDfAc.ToHref;
                                        break;
                                    }
                                }
                            }
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each level first checks all direct children for the hypercube and only then descends, so
        /// this arc is returned before any deeper match. The arc passed in is never tested as a
        /// target itself.
        /// </summary>
        private DefinitionArc GetDefinitionArcForHypercubeParentRec(DefinitionArc dfAc, string hycHref)
        {
            foreach (DefinitionArc objDf in dfAc.Children)
            {
                if (objDf.ToHref == hycHref)
                {
                    return dfAc;
                }
            }
            foreach (DefinitionArc objDf in dfAc.Children)
            {
                DefinitionArc resArc = GetDefinitionArcForHypercubeParentRec(objDf, hycHref);
                if (resArc != null)
                    return resArc;
            }
            return null;
        }
        /// <summary>
        /// Only the first top-level arc of the matching presentation link is searched, because the
        /// method returns inside the loop. The result maps each dimension under the hypercube to
        /// its domain members.
        /// </summary>
        public Dictionary<string,List<string>> GetDimensionDomainList(string hycHref, string extLink)
        {
            Dictionary<string, List<string>> retDictDimDm = new Dictionary<string, List<string>>();
            foreach (PresentationLinkbase prlsb in _DTS.PresentationLinkbases)
            {
                foreach (PresentationLink prln in prlsb.PresentationLinks)
                {
                    if (prln.Role == extLink)
                    {
                        foreach (PresentationArc prarc in prln.PresArcs)
                        {
                            CheckForHypercube(prarc, ref retDictDimDm, hycHref);
                            return retDictDimDm;
                        }
                    }
                }
            }
            return retDictDimDm;
        }

        /// <summary>
        /// Only top-level arcs with the notAll arcrole are used, and their child order is taken as
        /// fixed: Children[0] must be the hypercube and Children[1] the root of the line items.
        /// </summary>
        public List<NotAllHypercubeData> GetNotAllElementForTaxonomy()
        {
            List<DefinitionArc> notAllDefArcs = new List<DefinitionArc>();
            List<NotAllHypercubeData> retDctDmDm = new List<NotAllHypercubeData>();
            foreach (DefinitionLinkbase defLsb in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in defLsb.DefinitionLinks)
                {
                    foreach (DefinitionArc defArc in df.DefArcs)
                    {
                        //defArc has all the notAll arcs for this instance
                        if (defArc.ArcRole == "http://xbrl.org/int/dim/arcrole/notAll")
                        {
                            string HycHref = defArc.Children[0].ToHref;
                            Dictionary<string, List<string>> retval = new Dictionary<string, List<string>>();
                            // Each dimension under that hypercube is expanded with
                            // GetAllDomainHrefForDimHref; the depth and parent lists it also
                            // produces are dropped here.
                            foreach (DefinitionArc dfacDim in defArc.Children[0].Children)
                            {
                                List<string> DimDoms = new List<string>();
                                List<int> indents = new List<int>();
                                List<string> parentDomainsHrfs = new List<string>();
                                DimDoms = GetAllDomainHrefForDimHref(dfacDim.ToHref, HycHref, ref indents, ref parentDomainsHrfs);
                                retval.Add(dfacDim.ToHref, DimDoms);
                            }
                            List<string> defelHrefList = new List<string>();
                            // Each non-abstract line item in the second child's subtree gets its
                            // own entry, and all entries for one notAll arc share the same
                            // dimension dictionary instance.
                            GetAllChildLineitemsNotAbstract(defArc.Children[1], ref defelHrefList);
                            foreach (string elHref in defelHrefList)
                            {
                                retDctDmDm.Add(new NotAllHypercubeData() { DimensionDomainHref = retval, ElementHref = elHref, HycHref = HycHref });
                            }
                        }
                    }
                }
            }
            return retDctDmDm;
        }

        /// <summary>
        /// For every definition link that contains hycHref, this collects the parents of notAll
        /// arcs in that subtree. The dimensions and domains come from the link named by the notAll
        /// child's target role. Entries whose notAll child has no target role are skipped.
        /// </summary>
        public List<NotAllHypercubeData> GetNotAllElementHycHref(string hycHref)
        {
            List<NotAllHypercubeData> retDctDmDm = new List<NotAllHypercubeData>();
            foreach (DefinitionLinkbase defLsb in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in defLsb.DefinitionLinks)
                {
                    DefinitionArc resArc = null;
                    foreach (DefinitionArc dfAc in df.DefArcs)
                    {
                        // Within one link, only the first top-level tree that holds the
                        // hypercube's parent arc is used; links without the hypercube are skipped.
                        resArc = GetDefinitionArcForHypercubeParentRec(dfAc, hycHref);
                        if (resArc != null)
                        {
                            break;
                        }
                    }
                    if (resArc == null)
                        continue;
                    List<DefinitionArc> notAllDefArcs = new List<DefinitionArc>();
                    GetAllHypercubeNotAllDefArcs(resArc, ref notAllDefArcs);
                    foreach (DefinitionArc defArc in notAllDefArcs)
                    {
                        // Only the first notAll child of each collected arc is read. The resulting
                        // entry's element is that arc's source, and its dimensions come from the
                        // definition link named by the arc's targetRole.
                        DefinitionArc notAllArc = defArc.Children.Find(p => p.ArcRole == "http://xbrl.org/int/dim/arcrole/notAll");
                        string HycHref = notAllArc.ToHref;
                        string resLink=notAllArc.targetRole;
                        string ElHref = notAllArc.FromHref;
                        if (!string.IsNullOrEmpty(resLink))
                        {
                            Dictionary<string, List<string>> dimDomLst = GetDimensionDomainList(GetDefinitionArcs(resLink));
                            retDctDmDm.Add(new NotAllHypercubeData() { DimensionDomainHref = dimDomLst, ElementHref = ElHref, HycHref = hycHref });
                        }
                    }
                }
            }
            return retDctDmDm;
        }

        /// <summary>
        /// Pre-order; the starting arc's own target is included when it is not abstract, and each
        /// target must resolve to an element because IsAbstract is read directly.
        /// </summary>
        private void GetAllChildLineitemsNotAbstract(DefinitionArc dfNotAll, ref List<string> defElHrefList)
        {
            XsdElement el = GetElementDetailByHref(dfNotAll.ToHref);
            if (!el.IsAbstract)
                defElHrefList.Add(dfNotAll.ToHref);
            foreach (DefinitionArc dfch in dfNotAll.Children)
            {
                GetAllChildLineitemsNotAbstract(dfch, ref defElHrefList);
            }
        }
        /// <summary>
        /// The parent arc is added once for every notAll child it has, so a parent with two notAll
        /// children appears twice. The walk then continues into every child regardless.
        /// </summary>
        private void GetAllHypercubeNotAllDefArcs(DefinitionArc dfAc, ref List<DefinitionArc> dfAcNotAll)
        {
            foreach (DefinitionArc dfac in dfAc.Children)
            {
                if (dfac.ArcRole == "http://xbrl.org/int/dim/arcrole/notAll")
                {
                    dfAcNotAll.Add(dfAc);
                }
            }
            foreach (DefinitionArc dfac in dfAc.Children)
            {
                GetAllHypercubeNotAllDefArcs(dfac, ref dfAcNotAll);
            }
        }
        /// <summary>
        /// Returns the ContextElement of the first "all" arc, across all definition links, that
        /// targets the hypercube.
        /// </summary>
        public string GetContextElementForHypercubeByHref(string hypercube_ref)
        {
            foreach (DefinitionLinkbase defSub in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink dfLnk in defSub.DefinitionLinks)
                {
                    foreach (DefinitionArc dfAc in dfLnk.DefArcs)
                    {
                        string resArc = GetContextElementForHypercubeByHrefRecursive(dfAc, hypercube_ref);
                        if (resArc != null)
                            return resArc;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// null doubles as "not found", so an all arc whose ContextElement is null does not end the
        /// search and a later one can still be returned.
        /// </summary>
        private string GetContextElementForHypercubeByHrefRecursive(DefinitionArc dfArc, string hypercube_ref)
        {
            if (dfArc.ArcRole == "http://xbrl.org/int/dim/arcrole/all" &&
                (dfArc.ToHref == hypercube_ref))
            {
                return dfArc.ContextElement;
            }
            else
            {
                if (dfArc.Children != null)
                {
                    foreach (DefinitionArc dfAc in dfArc.Children)
                    {
                        string resArc = GetContextElementForHypercubeByHrefRecursive(dfAc, hypercube_ref);
                        if (resArc != null)
                            return resArc;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Sorted hrefs of the non-abstract elements in the item substitution group.
        /// </summary>
        public List<string> GetAllPrimaryElements()
        {
            List<string> retel = new List<string>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement xel in xsd.Elements)
                {
                    if (!xel.IsAbstract && xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
                        retel.Add(xsd.FileName + "#" + xel.Id);
                }
            }
            retel.Sort();
            return retel;
        }

        // this function works fine for just a single domain for the dim
        //but if there are multiple domains for a dimension the typed member combo will not be filled accordingly
        public string GetAbstractDomainForDimension(string DimHref)
        {
            // Returns the target of the first dimension-domain or dimension-default arc from the
            // dimension in pre-order across all links, so whichever of the two comes first decides
            // the result.
            foreach (DefinitionLinkbase defSub in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink dfLnk in defSub.DefinitionLinks)
                {
                    foreach (DefinitionArc dfAc in dfLnk.DefArcs)
                    {
                        string resArc = GetAbstractDomainForDimensionRecursive(dfAc, DimHref);
                        if (resArc != null)
                            return resArc;
                    }
                }
            }
            return null;
        }
        private string GetAbstractDomainForDimensionRecursive(DefinitionArc dfArc, string DimHref)
        {
            if ((dfArc.ArcRole == "http://xbrl.org/int/dim/arcrole/dimension-domain" ||
                dfArc.ArcRole == "http://xbrl.org/int/dim/arcrole/dimension-default") &&
                (dfArc.FromHref == DimHref))
            {
                return dfArc.ToHref;
            }
            else
            {
                foreach (DefinitionArc dfAc in dfArc.Children)
                {
                    string resArc = GetAbstractDomainForDimensionRecursive(dfAc, DimHref);
                    if (resArc != null)
                        return resArc;
                }
                return null;
            }
        }

        public List<Import> GetImportsForEntryPoint()
        {
            // The entry file name is the part after the last '/' and then after the last '\', so
            // "dir/sub\entry.xsd" gives "entry.xsd". Returns that schema's Imports, or null when
            // it is not loaded.
            string entryPath = _DTS.EntryPath;
            string[] tmp = entryPath.Split('/');
            string schemaFileName = tmp[tmp.Length - 1];
            tmp = schemaFileName.Split('\\');
            schemaFileName = tmp[tmp.Length - 1];
            foreach(XsdSchema xsd in _DTS.XsdSchemas)
            {
                if(schemaFileName == xsd.FileName)
                {
                    return xsd.Imports;
                }
            }
            return null;
        }

        public List<LinkbaseRef> GetLinkBaseRefForEntryPoint()
        {
            string entryPath = _DTS.EntryPath;
            string[] tmp = entryPath.Split('/');
            string schemaFileName = tmp[tmp.Length - 1];
            tmp = schemaFileName.Split('\\');
            schemaFileName = tmp[tmp.Length - 1];

            // The relative folder is the entry's relative path with the file name removed, for
            // example "a/b/entry.xsd" gives "a/b/"; it stays "" when the entry is not registered.
            string rlPathPart = "";
            if (TaxonomyLoading.SchemaNameRelPaths.ContainsKey(schemaFileName))
            {
                rlPathPart = TaxonomyLoading.SchemaNameRelPaths[schemaFileName];
                rlPathPart = rlPathPart.Replace(schemaFileName, "");
            }

            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (schemaFileName == xsd.FileName)
                {
                    // The refs are copied into a new list, so removing items does not shrink the
                    // schema's own LinkbaseRefs list.
                    List<LinkbaseRef> lskLbsRfs = new List<LinkbaseRef>();
                    LinkbaseRef[] arrLbsrfs = new LinkbaseRef[xsd.LinkbaseRefs.Count];
                    xsd.LinkbaseRefs.CopyTo(arrLbsrfs);
                    lskLbsRfs = arrLbsrfs.ToList();
                    for (int i = 0; i < lskLbsRfs.Count; i++)
                    {
                        LinkbaseRef lblRef = lskLbsRfs[i];
                         string rlP= lblRef.Href;
                        // Adds the relative folder to hrefs that do not already contain it; with
                        // an empty folder, Contains("") is true and nothing changes.
                        if (!lblRef.Href.Contains(rlPathPart))
                            lblRef.Href = rlPathPart + rlP;
                        // Presentation, definition and calculation linkbase refs are removed from
                        // the result, leaving label, reference and any other refs; i is stepped
                        // back so the item that shifts into the removed slot is not skipped.
                        if (lblRef.Role == "http://www.xbrl.org/2003/role/presentationLinkbaseRef" ||
                            lblRef.Role == "http://www.xbrl.org/2003/role/definitionLinkbaseRef" ||
                            lblRef.Role == "http://www.xbrl.org/2003/role/calculationLinkbaseRef")
                        {
                            lskLbsRfs.RemoveAt(i);
                            i--;
                        }
                    }
                    return lskLbsRfs;
                }
            }
            return null;
        }

        public List<Import> GetImportsForEntryPointWithoutRoles()
        {
            string entryPath = _DTS.EntryPath;
            string[] tmp = entryPath.Split('/');
            string schemaFileName = tmp[tmp.Length - 1];
            tmp = schemaFileName.Split('\\');
            schemaFileName = tmp[tmp.Length - 1];
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (schemaFileName == xsd.FileName)
                {
                    // Works on a new list copied from the schema's Imports, so the schema itself
                    // keeps all of them.
                    Import[] arrImports = new Import[xsd.Imports.Count];
                    xsd.Imports.CopyTo(arrImports);
                    List<Import> lstImports = arrImports.ToList();
                    for (int i = 0; i < lstImports.Count; i++)
                    {
                        string imSchLoc = lstImports[i].ImpSchLoc;
                        tmp = imSchLoc.Split('/');
                        imSchLoc = tmp[tmp.Length - 1];
                        tmp = imSchLoc.Split('\\');
                        imSchLoc = tmp[tmp.Length - 1];
                        // An import is dropped when the last segment of its schema location
                        // contains "roles" anywhere, for example "x/my-roles.xsd".
                        if (imSchLoc.Contains("roles"))
                        {
                            lstImports.RemoveAt(i);
                            i--;
                        }
                    }
                    return lstImports;
                }
            }
            return null;
        }

        public TupleChildData GetTupleChildDataByHref(string href)
        {
            // Only the id after '#' is compared, so tuple data from a different schema with the
            // same parent element id also matches; the href must contain '#'.
            string id = href.Split('#')[1];
            foreach (TupleChildData tdata in _DTS.TplData)
            {
                if (tdata.ParentElement.Id == id)
                {
                    return tdata;
                }
            }
            return null;
        }

        /// <summary>
        /// File name of the first schema with that namespace, or "" when none exists.
        /// </summary>
        public string GetSchemaFileNameByNamespace(string eleNs)
        {
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (xsd.TargetNamespace == eleNs)
                    return xsd.FileName;
            }
            return "";
        }
        public void SetIdAndHrefForTupleInstance(TupleInstance ti, int tupleNo, string parentTupleId)
        {
            // Builds dotted hierarchical ids: top-level tuple 3 gets "3", its child tuples "3.1",
            // "3.2", and their children "3.1.1" and so on.
            if (parentTupleId == "")
                ti.TupleId = tupleNo + "";
            else ti.TupleId = parentTupleId + "." + tupleNo;

            // Element hrefs are resolved from namespace and local name with the namespace-only
            // lookup, so an unresolved element gets "".
            ti.ElementHref = GetHrefByPrefixName(ti.ElementNs, ti.Element);
            foreach (InstanceElement ie in ti.ChildElements)
            {
                ie.ElementHref = GetHrefByPrefixName(ie.ElementNs, ie.Element);
            }
            // Child tuples are numbered from 1 in list order, independent of tupleNo.
            int x = 1;
            foreach (TupleInstance tc in ti.ChildTuples)
            {
                SetIdAndHrefForTupleInstance(tc, x, ti.TupleId);
                x++;
            }
        }

        /// <summary>
        /// Collects the role types of every loaded schema, duplicates included, not just those of
        /// the entry schema.
        /// </summary>
        public List<RoleType> GetRoleTypesFromEntryPoint()
        {
            List<RoleType> retTypes = new List<RoleType>();
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (RoleType rl in xsd.RoleTypes)
                {
                    retTypes.Add(rl);
                }
            }
            return retTypes;
        }

        /// <summary>
        /// Returns the first element with that id in schema order, so ids are taken to be unique
        /// across schemas.
        /// </summary>
        public XsdElement GetXsdElementById(string elId)
        {
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach(XsdElement el in xsd.Elements)
                {
                    if (el.Id == elId)
                        return el;
                }
            }
            return null;
        }

        public XsdElement GetXsdElementById(string elId, ref string ns)
        {
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement el in xsd.Elements)
                {
                    if (el.Id == elId)
                    {
                        ns = xsd.TargetNamespace;
                        return el;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns "file#id" for the first element with that id, or null; the name-based lookups
        /// return "" instead.
        /// </summary>
        public string GetHrefById(string elId)
        {
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                foreach (XsdElement el in xsd.Elements)
                {
                    if (el.Id == elId)
                        return xsd.FileName + "#" + el.Id;
                }
            }
            return null;
        }

        public List<string> GetCalculationLinksForExtendedLink(string extLinkName)
        {
            // A trailing letter is removed, and TrimEnd removes every trailing copy of that same
            // character, so "R12a" and "R12aa" both become "R12". The input must not be empty.
            char lastCh = extLinkName[extLinkName.Length - 1];
            if (Char.IsLetter(lastCh))
            {
                extLinkName = extLinkName.TrimEnd(lastCh);
            }
            List<string> calcLinks = new List<string>();
            foreach (CalculationLinkbase calLsb in _DTS.CalculationLinkbases)
            {
                foreach (CalculationLink calc in calLsb.CalculationLinks)
                {
                    // Prefix match on RoleUriPart, so "R12" collects the calculation links for
                    // "R12a", "R12b" and so on, returned sorted as full role strings.
                    if (calc.Role.RoleUriPart().StartsWith(extLinkName.RoleUriPart()))
                        calcLinks.Add(calc.Role);
                }
            }
            calcLinks.Sort();
            return calcLinks;
        }

        public List<string> GetDefinitionLinksForExtendedLink(string extLinkName)
        {
            // Same as GetCalculationLinksForExtendedLink, except RoleUriPart is applied before the
            // trailing letter is trimmed.
            extLinkName = extLinkName.RoleUriPart();
            char lastCh = extLinkName[extLinkName.Length - 1];
            if (Char.IsLetter(lastCh))
            {
                extLinkName = extLinkName.TrimEnd(lastCh);
            }
            List<string> dfLinks = new List<string>();
            foreach (DefinitionLinkbase defLsb in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in defLsb.DefinitionLinks)
                {
                    if (df.Role.RoleUriPart().StartsWith(extLinkName))
                        dfLinks.Add(df.Role);
                }
            }
            dfLinks.Sort();
            return dfLinks;
        }

        /// <summary>
        /// Gets the calculation arcs as a flat list.
        /// </summary>
        /// <param name="calclink">The calc link full string.</param>
        /// <param name="getDistinct">if set to <c>true</c> it takes only the distinct 
        /// arcs. if the same href is taken twice will not take.
        /// </param>
        /// <returns></returns>
        public List<CalculationArc> GetFlatCalculationArcs(string calclink, bool getDistinct)
        {
            // The named calculation link must exist, since the arc list is iterated directly. Arcs
            // are flattened in pre-order into m_carcs.
            m_carcs = new List<CalculationArc>();
            List<CalculationArc> arcs = GetCalculationArcs(calclink);

            foreach (CalculationArc carc in arcs)
            {
                GetFlatCalculationArcsRecursive(carc, getDistinct);
            }

            return m_carcs;
        }
        private void GetFlatCalculationArcsRecursive(CalculationArc carc, bool getDistinct)
        {
            bool toadd = true;

            // With getDistinct, only the first arc to each ToHref is kept. Its subtree is still
            // walked, so children of a skipped duplicate can be added. Example: A→B, A→C, D→B
            // gives A, B, C, D. Each check scans the list built so far.
            if (getDistinct)
            {
                foreach (CalculationArc ca in m_carcs)
                {
                    if (ca.ToHref == carc.ToHref)
                    {
                        toadd = false;
                        break;
                    }
                }
            }

            if (toadd)
                m_carcs.Add(carc);
            if (carc.Children != null && carc.Children.Count > 0)
            {
                foreach (CalculationArc ca in carc.Children)
                {
                    GetFlatCalculationArcsRecursive(ca, getDistinct);
                }
            }
        }

        /// <summary>
        /// Gets the definition arcs as a flat list.
        /// </summary>
        /// <param name="dflink">The dflink.</param>
        /// <param name="getDistinct">if set to <c>true</c> [get distinct].</param>
        /// <returns></returns>
        public List<DefinitionArc> GetFlatDefinitionArcs(string dflink, bool getDistinct)
        {
            // The named definition link must exist. Flattening is pre-order into m_dfarcs, with
            // the same first-occurrence rule as the calculation version.
            m_dfarcs = new List<DefinitionArc>();
            List<DefinitionArc> arcs = GetDefinitionArcs(dflink);

            foreach (DefinitionArc dfarc in arcs)
            {
                GetFlatDefinitionArcsRecursive(dfarc, getDistinct);
            }

            return m_dfarcs;
        }
        private void GetFlatDefinitionArcsRecursive(DefinitionArc dfarc, bool getDistinct)
        {
            bool toadd = true;

            if (getDistinct)
            {
                foreach (DefinitionArc df in m_dfarcs)
                {
                    if (df.ToHref == dfarc.ToHref)
                    {
                        toadd = false;
                        break;
                    }
                }
            }

            if (toadd)
                m_dfarcs.Add(dfarc);
            if (dfarc.Children != null && dfarc.Children.Count > 0)
            {
                foreach (DefinitionArc df in dfarc.Children)
                {
                    GetFlatDefinitionArcsRecursive(df, getDistinct);
                }
            }
        }

        /// <summary>
        /// Gets the presentation arcs as a flat list.
        /// </summary>
        /// <param name="prlink">The prlink.</param>
        /// <param name="toFillDisplLabl">if set to <c>true</c> [fill the display label
        /// coping the preferred label for the pres arc].</param>
        /// <param name="getDistinct">if set to <c>true</c> [get distinct].</param>
        /// <returns></returns>
        public List<PresentationArc> GetFlatPresentationArcs(string prlink, bool toFillDisplLabl, bool getDistinct)
        {
            // Unlike the calculation and definition versions, a missing link returns null instead
            // of throwing.
            m_parcs = new List<PresentationArc>();
            List<PresentationArc> arcs = GetPresentationArcs(prlink);
            if (arcs == null)
                return null;
            foreach (PresentationArc pac in arcs)
            {
                GetFlatPresentationArcsRecursive(pac, toFillDisplLabl, getDistinct);
            }

            return m_parcs;
        }
        private void GetFlatPresentationArcsRecursive(PresentationArc parc, bool toFillDisplLabl, bool getDistinct)
        {
            // The label is filled before the duplicate check, so arcs left out as duplicates still
            // get their DisplayLabel set.
            if (toFillDisplLabl)
                parc.DisplayLabel = GetLabelValue(parc.ToHref, parc.PreferredLabel);
            bool toadd = true;

            if (getDistinct)
            {
                foreach (PresentationArc df in m_parcs)
                {
                    // Duplicates are defined by target plus preferred label role, so one concept
                    // shown with two label roles is kept twice.
                    if (df.ToHref == parc.ToHref && df.PreferredLabel == parc.PreferredLabel)
                    {
                        toadd = false;
                        break;
                    }
                }
            }

            if (toadd)
                m_parcs.Add(parc);
            if (parc.Children != null && parc.Children.Count > 0)
            {
                foreach (PresentationArc df in parc.Children)
                {
                    GetFlatPresentationArcsRecursive(df, toFillDisplLabl, getDistinct);
                }
            }
        }

        /// <summary>
        /// Gets the namespace name of the PresentationArc for the href.
        /// FORMAT - ns:name
        /// </summary>
        /// <param name="href">The href.</param>
        /// <param name="ns">ns</param>
        /// <param name="name">name</param>
        /// <returns></returns>
        public string GetNamespaceNameForHref(string href, ref string ns, ref string name)
        {
            // The result uses the namespace URI, not a prefix, as "namespace:name", and ns and
            // name are set to the same parts.
            string[] arr = href.Split('#');
            string schFileName = arr[0];
            string elId = arr[1];
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (xsd.FileName == schFileName)
                {
                    foreach (XsdElement xel in xsd.Elements)
                    {
                        if (xel.Id == elId)
                        {
                            ns = xsd.TargetNamespace;
                            name = xel.Name;
                            return ns + ":" + name;
                        }
                    }
                }
            }
            // When the href is not an element, it is read as a custom item type, which must exist
            // because its fields are read directly. The schema named by the type supplies the
            // namespace, and "" is returned when that schema is missing, leaving ns and name
            // unchanged.
            CustomItemType cit = GetCustItemTypeByHref(href);
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (xsd.FileName == cit.SchemaFileName)
                {
                    ns = xsd.TargetNamespace;
                    name = cit.ItemTye;
                    return ns + ":" + name;
                }
            }
            return "";
        }

        #region "FOR TUPLE HIERARCHY"

        public List<PresentationArc> SplitPresenatationLinkByHypercubeTuple(PresentationLink prln, 
            ref List<string> absPrEls, ref List<string> hypercubeHrefs)
        {
            // Returns the arcs that have a hypercube among their direct children, with two
            // parallel lists: the "::"-joined path from the root to that arc, and the hypercube
            // href.
            List<PresentationArc> m_ListPrsArcs = new List<PresentationArc>();
            absPrEls = new List<string>();
            string tmp = "";
            hypercubeHrefs = new List<string>();
            // The top-level arcs are copied into an array and then a new list, so removals during
            // the split leave the link's own list intact.
            PresentationArc[] prArcs = new PresentationArc[prln.PresArcs.Count];
            prln.PresArcs.CopyTo(prArcs);
            SplitPresenatationLinkByHypercubeTupleRecursive(prArcs.ToList(), ref m_ListPrsArcs, 
                ref absPrEls, ref tmp, ref hypercubeHrefs);
            return m_ListPrsArcs;
        }


        private void SplitPresenatationLinkByHypercubeTupleRecursive(List<PresentationArc> list, 
            ref List<PresentationArc> m_ListPrsArcs, ref List<string> absPrEls, ref string parentList,
            ref List<string> HyperCubeHrefs)
        {
            for (int i = 0; i < list.Count; i++)
            {
                PresentationArc roleRef = list[i];
                // parentList grows by one segment per level and is cut back at the end of each
                // iteration. Example: R→A→H, where H is a hypercube: at A the path is "R::A", A is
                // recorded with hypercube H, and the path drops back to "R".
                if (parentList == "")
                    parentList = roleRef.ToHref;
                else parentList = parentList + "::" + roleRef.ToHref;
                if (roleRef.Children != null)
                {
                    string hycHref = "";
                    // An arc with a hypercube child ends the descent on that branch. Its subtree
                    // is not searched for more hypercubes, and it is removed from the working copy
                    // with i stepped back.
                    if (HasHypercubeChild(roleRef.Children, ref hycHref))
                    {
                        m_ListPrsArcs.Add(list[i]);
                        absPrEls.Add(parentList);
                        HyperCubeHrefs.Add(hycHref);
                        list.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        // Recurses into a new list built from the children, so removals at deeper
                        // levels never touch the taxonomy's arc lists.
                        SplitPresenatationLinkByHypercubeTupleRecursive(roleRef.Children.ToList(),
                            ref m_ListPrsArcs, ref absPrEls, ref parentList, ref HyperCubeHrefs);
                    }
                }
                parentList = parentList.LastIndexOf("::") >= 0 ? parentList.Substring(0, parentList.LastIndexOf("::")) : "";
            }
        }

        /// <summary>
        /// Every child target must resolve to an element; the first one in the hypercube
        /// substitution group is reported and ends the search.
        /// </summary>
        private bool HasHypercubeChild(List<PresentationArc> list, ref string hycHref)
        {
            foreach (PresentationArc preArc in list)
            {
                XsdElement xel = GetElementDetailByHref(preArc.ToHref);
                if (xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                {
                    hycHref = preArc.ToHref;
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Exact Role equality, unlike GetPresentationArcs, which compares RoleUriCustomPart
        /// values.
        /// </summary>
        public PresentationLink GetPresentationLink(string linkName)
        {
            foreach (PresentationLinkbase presSub in _DTS.PresentationLinkbases)
            {
                foreach (PresentationLink presLink in presSub.PresentationLinks)
                {
                    if (presLink.Role == linkName)
                        {
                        return presLink;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// gets hypercube element dimension details for the given extended link
        /// with key as hypercube element href and value as the list of
        /// dimensions related to key hypercube href
        /// </summary>
        /// <param name="roleUri">The role URI.</param>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetHypercubeDimensionDetails(string roleUri)
        {
            // Only the first top-level arc of the link is searched. A missing link returns null,
            // while a link without hypercubes returns an empty dictionary.
            Dictionary<string, List<string>> retDictDimDm = new Dictionary<string, List<string>>();
            foreach (PresentationLinkbase prlsb in _DTS.PresentationLinkbases)
            {
                foreach (PresentationLink prln in prlsb.PresentationLinks)
                {
                    if (prln.Role == roleUri)
                    {
                        foreach (PresentationArc prarc in prln.PresArcs)
                        {
                            CheckForHypercube(prarc, ref retDictDimDm);
                            return retDictDimDm;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Maps each hypercube to the targets of its direct presentation children and does not
        /// search below a hypercube. A hypercube appearing twice makes Dictionary.Add throw.
        /// </summary>
        private void CheckForHypercube(PresentationArc pac, ref Dictionary<string, List<string>> details)
        {
            XsdElement xel = GetElementDetailByHref(pac.ToHref);
            if (xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
            {
                List<string> projectHrefs = new List<string>();
                foreach (PresentationArc prAc in pac.Children)
                {
                    projectHrefs.Add(prAc.ToHref);
                }
                details.Add(pac.ToHref, projectHrefs);
            }
            else
            {
                foreach (PresentationArc chlcs in pac.Children)
                {
                    CheckForHypercube(chlcs, ref details);
                }
            }
        }

        /// <summary>
        /// Both the item id and the schema file name must match the two halves of the href.
        /// </summary>
        public CustomItemType GetCustItemTypeByHref(string Href)
        {
            string[] arr = Href.Split('#');
            foreach (CustomItemType cit in _DTS.CustType)
            {
                if (cit.ItemId == arr[1] && cit.SchemaFileName == arr[0])
                {
                    return cit;
                }
            }
            return null;
        }

        /// <summary>
        /// gets the hypercube dimension details for the dimensions and 
        /// its associated domain list
        /// with key as dimension href and value as the list of
        /// domains related to key dimension
        /// </summary>
        /// <param name="dfArcs">The definition arcs.</param>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetDimensionDomainList(List<DefinitionArc> dfArcs)
        {
            // Walks every given arc tree; each dimension found becomes a key whose list holds all
            // descendant targets in pre-order, domain heads and nested members alike.
            Dictionary<string, List<string>> retDictDimDm = new Dictionary<string, List<string>>();
            foreach (DefinitionArc dfac in dfArcs)
            {
                FillDimensionDomain(dfac, ref retDictDimDm);
            }
            return retDictDimDm;
        }
        /// <summary>
        /// After a dimension is filled, the walk still continues through its descendants, so a
        /// dimension nested inside another dimension's subtree gets its own entry as well.
        /// </summary>
        private void FillDimensionDomain(DefinitionArc dfac, ref Dictionary<string, List<string>> dictDimdm)
        {
            XsdElement xel = GetElementDetailByHref(dfac.ToHref);
            if (xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
            {
                List<string> dmList = new List<string>();
                dictDimdm.Add(dfac.ToHref, dmList);
                foreach (DefinitionArc chdfac in dfac.Children)
                {
                    FillDomains(chdfac, ref dmList);
                }
            }

            foreach (DefinitionArc chdfac in dfac.Children)
            {
                FillDimensionDomain(chdfac, ref dictDimdm);
            }
        }
        /// <summary>
        /// Pre-order: each arc's target is listed before those of its children.
        /// </summary>
        private void FillDomains(DefinitionArc dfac, ref List<string> list)
        {
            list.Add(dfac.ToHref);
            foreach (DefinitionArc chdDfac in dfac.Children)
            {
                FillDomains(chdDfac, ref list);
            }
        }

        /// <summary>
        /// gets hypercube element dimension details for the given extended link
        /// with key as hypercube element href and value as the list of
        /// dimensions related to key hypercube href
        /// </summary>
        /// <param name="pac">The pac.</param>
        /// <param name="details">The details.</param>
        /// <param name="FromHref">The FromElHref.</param>
        private void CheckForHypercube(PresentationArc pac, ref Dictionary<string, List<string>> details, string FromHref)
        {
            // Here FromHref is the hypercube href. Only the hypercube's children whose source
            // equals it become keys, each with its domain list gathered with that dimension's own
            // href as the exclusion source.
            XsdElement xel = GetElementDetailByHref(pac.ToHref);
            if (xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
            {
                foreach (PresentationArc prAc in pac.Children)
                {
                    if (prAc.FromHref == FromHref)
                    {
                        List<string> projectHrefs = new List<string>();
                        GetDomainList(prAc, ref projectHrefs, prAc.ToHref);
                        details.Add(prAc.ToHref, projectHrefs);
                    }
                }
            }
            else
            {
                foreach (PresentationArc chlcs in pac.Children)
                {
                    CheckForHypercube(chlcs, ref details, FromHref);
                }
            }
        }
        /// <summary>
        /// Post-order; it keeps item-group targets except those whose arc starts at the dimension
        /// itself, so domain heads are skipped. Example: D→Dom→{M1, M2} gives [M1, M2], because
        /// Dom's arc comes from D.
        /// </summary>
        private void GetDomainList(PresentationArc pac, ref List<string> dimHrefs, string FromHref)
        {
            foreach (PresentationArc chlpac in pac.Children)
            {
                GetDomainList(chlpac, ref dimHrefs, FromHref);
            }
            XsdElement xel = GetElementDetailByHref(pac.ToHref);
            if (xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
            {
                if (pac.FromHref != FromHref)
                {
                    dimHrefs.Add(pac.ToHref);
                }
            }
        }

        /// <summary>
        /// Gets the complex type from the schema files list
        /// with target namespace bound
        /// </summary>
        /// <param name="tarNs">The target ns.</param>
        /// <param name="eleCustDataType">Name of the ele cust data type.</param>
        /// <returns></returns>
        public ComplexTypeSimpleContent GetComplexTypeForElementByDataType(string tarNs, string eleCustDataType)
        {
            // Only the local name after the last ':' is compared, so "ab:MyType" looks for a
            // complex type named "MyType" among schemas of that namespace.
            string[] arrtmp = eleCustDataType.Split(':');
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (tarNs == xsd.TargetNamespace)
                {
                    foreach (ComplexTypeSimpleContent cts in xsd.ComplexTypes)
                    {
                        if (cts.Name == arrtmp[arrtmp.Length - 1])
                            return cts;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the type of the data of an element that is defined 
        /// in a schema withinn complex type
        /// </summary>
        /// <param name="complexType">Type of the complex.</param>
        /// <returns></returns>
        public string GetDataTypeOfComplexType(ComplexTypeSimpleContent complexType)
        {
            // Returns the base type of the complex type, or null when no complex type was found.
            if(complexType != null)
            {
                return complexType.BaseType;
            }
            return null;
        }

        /// <summary>
        /// Gets the element ids with negative multiplyer from the calc link bases.
        /// </summary>
        /// <returns></returns>
        public List<string> GetNegativeMultiplierElementIds()
        {
            m_NegativeElIds = new List<string>();
            wt_IssueIds = new List<string>();
            // Each calculation tree starts with a weight of 1.0. Only child arcs are weighed, so
            // top-level arcs are never recorded.
            foreach (CalculationLinkbase calcLbs in _DTS.CalculationLinkbases)
            {
                foreach (CalculationLink calLnk in calcLbs.CalculationLinks)
                {
                    foreach (CalculationArc calcArc in calLnk.CalcArcs)
                    {
                        double wt = 1.0;
                        FindNegativeElementIds(calcArc, wt);
                    }
                }
            }
            return m_NegativeElIds;
        }
        private void FindNegativeElementIds(CalculationArc carc, double currWt)
        {
            foreach (CalculationArc chdCArc in carc.Children)
            {
                // The weight is multiplied along the path from the root. Example: root→A (-1)→B
                // (1) records A and B, both at -1. A→C (-1) gives C a total of 1, so C is not
                // recorded, and if C was already recorded elsewhere, it goes into wt_IssueIds.
                double totwt = chdCArc.Weight * currWt;
                if (totwt == -1.0)
                {
                    if (!m_NegativeElIds.Contains(chdCArc.ToHref.ElId()))
                        m_NegativeElIds.Add(chdCArc.ToHref.ElId());
                }
                else
                {
                    if (m_NegativeElIds.Contains(chdCArc.ToHref.ElId()))
                    {
                        if(!wt_IssueIds.Contains(chdCArc.ToHref.ElId()))
                        wt_IssueIds.Add(chdCArc.ToHref.ElId());
                    }
                }
                FindNegativeElementIds(chdCArc, totwt);
            }
        }
        public double GetElementFromCalculationLinkbase(string extLinkName, string eleHref, int Occurance, ref bool chldFound, ref string CalExtLinkByOccurance)
        {
            //return weight of the element specified
            List<string> calLink = GetCalculationLinksForExtendedLink(extLinkName);
            double wt = 1.0;
            if (calLink.Count > 0)
            {
                int cnt = 0;
                for (int i = 0; i < calLink.Count; i++)
                {
                    List<double> lstcArcs = new List<double>();
                    List<CalculationArc> calArc = GetCalculationArcs(calLink[i]);
                    if (calArc.Count > 0 && calArc != null)
                    {
                        // chldFound is read as well as written, so it must be false on entry; a
                        // true value makes the first link count as a hit. For occurrences before
                        // the wanted one it is set back to false so the search goes on.
                        GetCalculationElementrecursively(calArc, ref lstcArcs, eleHref, ref chldFound);
                        if (chldFound == true)
                        {
                            cnt++;
                            if (cnt > Occurance)
                            {
                                CalExtLinkByOccurance = calLink[i];
                                // The weight is the product of all non-zero weights on the path,
                                // the element's own included. Example: [0, 1, -1] gives -1. If too
                                // few links contain the element, the result stays 1.0 and
                                // chldFound ends false.
                                for (int j = 0; j < lstcArcs.Count; j++)
                                {
                                    if (lstcArcs[j] != 0)
                                    {
                                        wt *= lstcArcs[j];
                                    }
                                }
                                break;
                            }
                            else
                            {
                                chldFound = false;
                            }
                        }
                        else
                        { continue;}
                    }
                }
            }
            return wt;
        }

        /// <summary>
        /// Depth-first search that keeps a stack of weights: an arc's weight is pushed before its
        /// children are searched and popped when the element was not found below. On a match the
        /// matching arc's weight is pushed and the search stops. Leaf arcs that do not match push
        /// nothing.
        /// </summary>
        private void GetCalculationElementrecursively(List<CalculationArc> calArc, ref List<double> lstCalcArcs, string eleHref,ref bool chldFound)
        {
            foreach (CalculationArc calcArc in calArc)
            {
                if (calcArc.ToHref != eleHref)
                {
                    if (calcArc.Children.Count > 0 && chldFound==false)
                    {
                        lstCalcArcs.Add(calcArc.Weight);
                        GetCalculationElementrecursively(calcArc.Children, ref lstCalcArcs, eleHref, ref chldFound);
                        if (chldFound == false)
                            lstCalcArcs.RemoveAt(lstCalcArcs.Count - 1);
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    lstCalcArcs.Add(calcArc.Weight);
                    chldFound = true;
                    return;
                }
            }
        }

        public int GetCountDefinitionLinks(string extLinkName)
        {
            int cnt=0;
            foreach (DefinitionLinkbase defLsb in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in defLsb.DefinitionLinks)
                {
                    // Counts definition links whose role is extLinkName plus exactly one extra
                    // character; for "R1", "R1a" and "R1b" count but "R1" and "R1ab" do not.
                    if (df.Role.StartsWith(extLinkName) && df.Role.Length==extLinkName.Length+1)
                    { cnt++; }
                }
            }
            return cnt;
        }

        public ExtendedLink GetExtendedLinkByPresRoleUri(string PresRoleUri)
        {
            // Rebuilds the whole list of presentation extended links on every call and then
            // returns the one with an exactly equal RoleUri, or null.
            List<ExtendedLink> extLinks = GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");

            foreach (ExtendedLink el in extLinks)
            {
                if (PresRoleUri == el.RoleUri)
                {
                    return el;
                }
            }
            return null;

        }

        /// <summary>
        /// Top-level arcs of the calculation link whose Role equals calcLink exactly;
        /// GetCalculationArcs instead compares RoleUriPart values.
        /// </summary>
        public List<CalculationArc> GetRootCalculationArcs(string calcLink)
        {
            List<CalculationArc> cArcs = new List<CalculationArc>();
            foreach (CalculationLinkbase calcLsb in _DTS.CalculationLinkbases)
            {
                foreach (CalculationLink calLnk in calcLsb.CalculationLinks)
                {
                    if (calLnk.Role == calcLink)
                    {
                        return calLnk.CalcArcs;
                    }
                }
            }
            return null;
        }

        public Dictionary<string, List<string>> GetLineItemsWithTypedDim(string dfRole, List<string> typaxisLinItms)
        {
            // Typed dimensions are dimension items that have a TypedDomainRef. Line items are
            // collected only when the link has at least one typed dimension; otherwise the result
            // is empty.
            List<DefinitionArc> dfArcs = GetFlatDefinitionArcs(dfRole, true);
            List<string> typDimIds = new List<string>();
            foreach(DefinitionArc dfArc in dfArcs)
            {
                XsdElement xel = GetElementDetailByHref(dfArc.ToHref);
                if(xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem" && xel.TypedDomainRef != null)
                {
                    typDimIds.Add(dfArc.ToHref.ElId());
                }
            }
            List<string> eleIds = new List<string>();
            if (typDimIds.Count>0)
            {
                 
                foreach (DefinitionArc dfArc in dfArcs)
                {
                    XsdElement xel = GetElementDetailByHref(dfArc.ToHref);
                    if (xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !(xel.IsAbstract))
                    {
                        // Exclusion compares full hrefs from typaxisLinItms, while the result is
                        // keyed by element id.
                        if (!typaxisLinItms.Contains(dfArc.ToHref))
                            eleIds.Add(dfArc.ToHref.ElId());
                    }
                }
            }
            Dictionary<string, List<string>> retDict = new Dictionary<string, List<string>>();
            foreach (string elId in eleIds)
            {
                // Every line item maps to the same typDimIds list instance, so changing one
                // entry's list changes them all.
                retDict.Add(elId, typDimIds);
            }
            return retDict;
        }

        public void GetDefinitionElementDimensions(ref List<DefinitionElementDimension> defElDimList, string defLink, string consAxisId, string restatedAxisId)
        {
            List<string> dimHrefs = new List<string>();
            List<string> typedDimIds = new List<string>();
            List<string> elHrefs = new List<string>();

            // The arcs are flattened without de-duplication, so a dimension or item reached twice
            // is listed twice.
            List<DefinitionArc> dfArcs = GetFlatDefinitionArcs(defLink, false);
            foreach (DefinitionArc df in dfArcs)
            {
                XsdElement xel = GetElementDetailByHref(df.ToHref);
                if (xel.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:dimensionItem")
                {
                    dimHrefs.Add(df.ToHref);
                    typedDimIds.Add(df.ToHref);
                }
                else if (xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !(xel.IsAbstract))
                {
                    elHrefs.Add(df.ToHref);
                }
            }
            // typedDimIds receives the same dimension hrefs as dimHrefs but not these two appended
            // axes; both lists are shared by every entry added below.
            dimHrefs.Add(consAxisId);
            dimHrefs.Add(restatedAxisId);
            foreach (string elId in elHrefs)
            {
                DefinitionElementDimension ded = new DefinitionElementDimension();
                ded.ElementHref = elId;
                ded.DimensionHrefs = dimHrefs;
                ded.TypedDimensionHrefs = typedDimIds;
                defElDimList.Add(ded);
            }
        }

        public Dictionary<string, List<string>> GetParentChildDomainArcs(DefinitionArc dimensionDfArc)
        {
            Dictionary<string, List<string>> retlist =new Dictionary<string, List<string>>();
            // Each child of the dimension arc is keyed as "Total", and deeper levels are keyed by
            // their parent href. Example: Dim→Dom→{M1, M2}, M1→M1a gives {"Total": [M1, M2], M1:
            // [M1a]}. Arcs without children produce no key.
            foreach (DefinitionArc dfac in dimensionDfArc.Children)
            {
                FillParentChildDomainArcsRecursuve(dfac, ref retlist, "Total");
            }
            return retlist;
        }

        private void FillParentChildDomainArcsRecursuve(DefinitionArc dfac, ref Dictionary<string, List<string>> retlist, string parentDom)
        {
            
            List<string> childDomainList = new List<string>();

            foreach (DefinitionArc chdDfAc in dfac.Children)
            {
                childDomainList.Add(chdDfAc.ToHref);
            }
            if(childDomainList.Count>0)
            retlist.Add(parentDom, childDomainList);
            
            foreach (DefinitionArc chdDfAc in dfac.Children)
            {
                FillParentChildDomainArcsRecursuve(chdDfAc, ref retlist, chdDfAc.ToHref);
            }
        }

        public List<string> GetTypedAxisDefaultLineItems()
        {
            List<string> retList = new List<string>();
            // Only the first definition link whose RoleUriPart equals TypedDefaultAxis is read;
            // its distinct non-abstract items are returned as hrefs.
            foreach (ExtendedLink el in GetExtendedLinks("http://www.xbrl.org/2003/role/definitionLinkbaseRef"))
            {
                if(el.RoleUri.RoleUriPart()==TypedDefaultAxis)
                {
                    List<DefinitionArc> defArcs = GetFlatDefinitionArcs(el.RoleUri, true);
                    foreach (DefinitionArc dfac in defArcs)
                    {
                        XsdElement xel = GetElementDetailByHref(dfac.ToHref);
                        if (xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" 
                            && !(xel.IsAbstract))
                        {
                            retList.Add(dfac.ToHref);
                        }
                    }
                    break;
                }
            }
            return retList;
        }

        public string GetQNameForHref(Dictionary<string, string> prefNs, string href)
        {
            try
            {
                // The namespace comes from the schema named in the href, and the prefix is the
                // first key in prefNs mapped to it. An unmapped namespace gives an empty prefix
                // and a result such as ":Name". Any exception, such as an unresolved element,
                // makes the method return null.
                string[] arr = href.Split('#');
                string newns = string.Empty;
                foreach (XsdSchema xsd in _DTS.XsdSchemas)
                {
                    if (xsd.FileName == arr[0])
                    {
                        newns = xsd.TargetNamespace;
                        break;
                    }
                }
                string newprefix = string.Empty;
                foreach (string pref in prefNs.Keys)
                {
                    if (prefNs[pref] == newns)
                    {
                        newprefix = pref;
                        break;
                    }
                }
                XsdElement xel = GetElementDetailByHref(href);
                return newprefix + ":" + xel.Name;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Label role refs deduplicated by RoleUri and Href together, keeping the first seen.
        /// </summary>
        public List<RoleRef> GetAllUniqueLabelRoleRefs()
        {
            List<RoleRef> retVal = new List<RoleRef>();
            foreach (LabelLinkbase lbLsb in _DTS.LabelLinkbases)
            {
                foreach (RoleRef rf in lbLsb.RoleRefs)
                {
                    if (retVal.Find(p => p.RoleUri == rf.RoleUri && p.Href == rf.Href) == null)
                        retVal.Add(rf);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Requires the link Role to equal elrPart exactly. It returns every target href in
        /// pre-order, repeats included, or null when no link matches.
        /// </summary>
        public List<string> GetElementsForElrPart(string elrPart)
        {
            foreach (PresentationLinkbase prLsb in _DTS.PresentationLinkbases)
            {
                foreach (PresentationLink prLnk in prLsb.PresentationLinks)
                {
                    if (prLnk.Role == elrPart)
                    {
                        m_Lineitmes = new List<string>();
                        GetPresentationLineItemsRecursive(prLnk.PresArcs);
                        return m_Lineitmes;
                    }
                }
            }
            return null;
        }

        private void GetPresentationLineItemsRecursive(List<PresentationArc> list)
        {
            foreach (PresentationArc presarc in list)
            {
                m_Lineitmes.Add(presarc.ToHref);
                if (presarc.Children != null && presarc.Children.Count > 0)
                    GetPresentationLineItemsRecursive(presarc.Children);
            }
        }

        /// <summary>
        /// Searching stops at the first top-level arc that yields at least one dimension, so
        /// hypercube entries from later trees or links are ignored.
        /// </summary>
        public Dictionary<string, List<string>> GetDimensionDomainListDefinition(string hycHref, bool readAbstractDomains)
        {
            Dictionary<string, List<string>> retDictDimDm = new Dictionary<string, List<string>>();
            foreach (DefinitionLinkbase defSub in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in defSub.DefinitionLinks)
                {
                    foreach (DefinitionArc defArcs in df.DefArcs)
                    {
                        CheckForHypercubeDefinition(defArcs, ref retDictDimDm, hycHref, readAbstractDomains);

                        if (retDictDimDm.Count > 0)
                            return retDictDimDm;
                    }
                }
            }
            return retDictDimDm;
        }
        /// <summary>
        /// FromHref is the hypercube href here. Every child arc that starts at it becomes a
        /// dimension key. Once a level has any such arc, deeper levels are not searched.
        /// </summary>
        private void CheckForHypercubeDefinition(DefinitionArc dfac, 
            ref Dictionary<string, List<string>> details, string FromHref, bool readAbstractDomains)
        {
            bool foundHyp = false;
            foreach (DefinitionArc pac in dfac.Children)
            {
                if (pac.FromHref == FromHref)
                {
                    foundHyp = true;
                    List<string> projectHrefs = new List<string>();
                    GetDomainListDefinition(pac, ref projectHrefs, pac.ToHref, readAbstractDomains);
                    details.Add(pac.ToHref, projectHrefs);
                }
            }
            if (foundHyp) return;
            foreach (DefinitionArc chlpac in dfac.Children)
            {
                CheckForHypercubeDefinition(chlpac, ref details, FromHref, readAbstractDomains);
            }
        }
        /// <summary>
        /// Pre-order over the dimension's subtree, keeping item-group targets. readAbstractDomains
        /// decides whether domain heads, whose arcs start at the dimension, are kept. Example:
        /// D→Dom→M1 gives [Dom, M1] when true and [M1] when false.
        /// </summary>
        private void GetDomainListDefinition(DefinitionArc dfac, ref List<string> domHrefs, 
            string FromHref, bool readAbstractDomains)
        {
            XsdElement xel = GetElementDetailByHref(dfac.ToHref);
            if (xel.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
            {
                if (readAbstractDomains)
                    domHrefs.Add(dfac.ToHref);
                else
                {
                    if (dfac.FromHref != FromHref)
                    {
                        domHrefs.Add(dfac.ToHref);
                    }
                }
            }
            foreach (DefinitionArc deffc in dfac.Children)
            {
                GetDomainListDefinition(deffc, ref domHrefs, FromHref, readAbstractDomains);
            }
        }
        /// <summary>
        /// Skips only "/total" links, not "/not-all" ones. Returns the arc that targets the
        /// hypercube itself, whereas GetDefinitionArcForHypercubeParent returns its parent.
        /// </summary>
        public DefinitionArc GetDefinitionArcForHypercube(string hycHref)
        {
            foreach (DefinitionLinkbase defSub in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink dfLnk in defSub.DefinitionLinks)
                {
                    if (dfLnk.Role.EndsWith("/total"))
                    {
                        continue;
                    }
                    foreach (DefinitionArc dfAc in dfLnk.DefArcs)
                    {
                        DefinitionArc resArc = GetDefinitionArcForHypercubeRec(dfAc, hycHref);
                        if (resArc != null)
                            return resArc;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Checks all direct children before descending, so the shallowest match within this tree
        /// is returned.
        /// </summary>
        private DefinitionArc GetDefinitionArcForHypercubeRec(DefinitionArc dfAc, string hycHref)
        {
            foreach (DefinitionArc objDf in dfAc.Children)
            {
                if (objDf.ToHref == hycHref)
                {
                    return objDf;
                }
            }
            foreach (DefinitionArc objDf in dfAc.Children)
            {
                DefinitionArc resArc = GetDefinitionArcForHypercubeRec(objDf, hycHref);
                if (resArc != null)
                    return resArc;
            }
            return null;
        }

        public List<string> GetExtensionEnumerationsFromDefinition(string enumDomHref, string linkRole, 
            bool headUsable, ref List<string> domainHrefs)
        {
            List<string> retVal = new List<string>();
            // domainHrefs is replaced with a new list that runs parallel to the returned labels,
            // one href per label in pre-order from the head domain.
            domainHrefs = new List<string>();
            foreach (DefinitionLinkbase defSub in _DTS.DefinitionLinkbases)
            {
                foreach (DefinitionLink df in defSub.DefinitionLinks)
                {
                    if (df.Role == linkRole)
                    {
                        foreach (DefinitionArc defArcs in df.DefArcs)
                        {
                            GetExtensionEnumerationsFromDefinitionRec(defArcs, enumDomHref, ref retVal, false, ref domainHrefs);
                        }
                    }
                }
            }
            // When the head is not usable, the first entry of both lists is removed, which is the
            // head only if it was found first. If nothing was found, RemoveAt(0) throws.
            if (!headUsable)
            {
                retVal.RemoveAt(0);
                domainHrefs.RemoveAt(0);
            }
            return retVal;
        }
        private void GetExtensionEnumerationsFromDefinitionRec(DefinitionArc dfac1, string enumDomHref, ref List<string> retval, 
            bool toAdd, ref List<string> domainHrefs)
        {
            // From the head domain on, toAdd is true for the whole subtree. Because it is passed
            // by value, siblings of the head are not included; every subtree headed by enumDomHref
            // in the link is collected.
            if (dfac1.ToHref == enumDomHref || toAdd)
            {
                toAdd = true;
                retval.Add(GetLabelValueDefaultEn(dfac1.ToHref, "http://www.xbrl.org/2003/role/label"));
                domainHrefs.Add(dfac1.ToHref);
                if (dfac1.Children != null)
                {
                    foreach (DefinitionArc dfac in dfac1.Children)
                    {
                        GetExtensionEnumerationsFromDefinitionRec(dfac, enumDomHref, ref retval, toAdd, ref domainHrefs);
                    }
                }
            }
            else
            {
                if (dfac1.Children != null)
                {
                    foreach (DefinitionArc dfac in dfac1.Children)
                    {
                        GetExtensionEnumerationsFromDefinitionRec(dfac, enumDomHref, ref retval, toAdd, ref domainHrefs);
                    }
                }
            }
        }

        public bool IsStandaloneAllowed(string hycHref,string extLink)
        {
            try
            {
                // Returns true when any presentation child of the hypercube has an element id
                // equal to the consolidated dimension id. A hypercube absent from the link leaves
                // prsArcs null, and the failure is logged and rethrown.
                if (string.IsNullOrEmpty(hycHref)) return false;
                List<PresentationArc> prsArcs = GetPresentationArcs(extLink, hycHref);

                foreach (PresentationArc prac in prsArcs)
                {
                    if (prac.ToHref.ElId() == InstanceContext.ConsolidatedDimensionId)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                TaxonomyLoaderLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Gets the value of the element with extensible enumerations from definition linkbases
        /// </summary>
        /// <param name="elId"></param>
        /// <param name="insVal"></param>
        /// <returns></returns>
        public string GetExtEnumValue(string elId, string insVal, List<PrefNs> prefNsList)
        {
            // Turns a QName instance value into its enumeration label: the prefix is resolved
            // through prefNsList, the member href is built from namespace and name, and that
            // href's position among the domain hrefs picks the label at the same position. Both
            // lists lose their head entry together, so positions stay aligned. The value is
            // returned unchanged when metadata is missing, there is no colon, or the member is not
            // listed.
            XsdElement xel = GetXsdElementById(elId);
            if (xel != null)
            {
                if (!String.IsNullOrEmpty(xel.Enum_DomainName)
                    && !String.IsNullOrEmpty(xel.Enum_DomainPrefNs)
                    && !String.IsNullOrEmpty(xel.Enum_LinkRole))
                {
                    string enddomain = GetHrefByPrefixName(xel.Enum_DomainPrefNs, xel.Enum_DomainName);
                    List<string> doms = new List<string>();
                    List<string> domVals = GetExtensionEnumerationsFromDefinition(enddomain, xel.Enum_LinkRole,
                        xel.Enum_HeadUsable,ref doms);
                    if (insVal.Contains(':'))
                    {
                        string[] qNmArr = insVal.Split(':');
                        string elEnum = string.Empty;
                        // The prefix before the colon must be present in prefNsList, since Find's
                        // result is dereferenced directly.
                        elEnum = GetHrefByPrefixName(prefNsList.Find(p => p.Pref == qNmArr[0]).Namesp, qNmArr[1]);
                        int index = doms.IndexOf(elEnum);
                        if (index >= 0)
                            return domVals[index];
                    }
                }
            }
            return insVal;
        }

        /// <summary>
        /// Gets the enum values for element properly defined in schema(xbrli:string type)
        /// or enum void (extensible enumerations)
        /// </summary>
        /// <param name="xsdEl"></param>
        /// <param name="lang"></param>
        /// <returns></returns>
        public List<string> GetEnumerationListForType(XsdElement xsdEl,string lang)
        {
            // Extensible enumeration types read their members' labels from the definition link
            // named on the element. Other types that are not known XBRL types are split at the
            // last ':' into type name and prefix part; for example, "a:b:T" gives "T" and "a:b".
            // Their enumeration values in lang then come from the resolved restriction. The result
            // is empty when neither path applies.
            List<string> retList = new List<string>();
            if (xsdEl.Type == "http://xbrl.org/2014/extensible-enumerations:enumerationItemType")
            {
                if (!String.IsNullOrEmpty(xsdEl.Enum_DomainName)
                    && !String.IsNullOrEmpty(xsdEl.Enum_DomainPrefNs)
                    && !String.IsNullOrEmpty(xsdEl.Enum_LinkRole))
                {
                    string enddomain = GetHrefByPrefixName(xsdEl.Enum_DomainPrefNs, xsdEl.Enum_DomainName);
                    List<string> doms = new List<string>();
                    retList = GetExtensionEnumerationsFromDefinition(enddomain, xsdEl.Enum_LinkRole,
                        xsdEl.Enum_HeadUsable, ref doms);
                }
            }
            else
            {
                string tempElType = xsdEl.Type;
                SimpleRestriction sResParent = null;
                if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(tempElType))
                {
                    string[] tempArr = tempElType.Split(':');
                    string eltype = tempArr[tempArr.Length - 1];
                    string schPref = "";
                    for (int i = 0; i < tempArr.Length - 1; i++)
                    {
                        if (i == 0)
                            schPref = tempArr[i];
                        else schPref = schPref + ":" + tempArr[i];
                    }
                    sResParent = XbrlType.GetSimpleRestrictionForType(eltype, schPref, ref tempElType);
                    if (sResParent != null)
                    {
                        retList = XbrlType.GetEnumsByLang(sResParent, lang);
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Same lookup as GetTypedDimensionDataType, but it reports the simple type's Name instead
        /// of its BaseType through the ref parameter, which is cleared first.
        /// </summary>
        public SimpleRestriction GetTypedDimensionDataName(string dimensionHref, ref string typDim_basName)
        {
            typDim_basName = string.Empty;

            XsdElement elComp = GetElementDetailByHref(dimensionHref);
            if (elComp == null || string.IsNullOrEmpty(elComp.TypedDomainRef)) return null;
            string[] sTmpArr = elComp.TypedDomainRef.Split('#');
            foreach (XsdSchema xsd in _DTS.XsdSchemas)
            {
                if (xsd.FileName != sTmpArr[0])
                    continue;
                foreach (SimpleType st in xsd.SimpleTypes)
                {
                    if (st.Id == sTmpArr[1])
                    {
                        typDim_basName = st.Name;
                        return st.Restriction;
                    }
                }
            }
            return null;
        }
    }
}
