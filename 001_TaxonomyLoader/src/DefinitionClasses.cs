/*
 * Reads XBRL definition linkbases into DefinitionLink objects whose arcs form parent-child trees,
 * and writes lists of such links back out as definition linkbase XML text. Reading streams the
 * file once with XmlReader: roleRef elements become RoleRef entries, and each definitionLink
 * collects its arcs and locators, resolves arc labels to locator hrefs, then builds trees with
 * GetDefinitionArcs and GetDefinitionTreeRecursive. Writing registers each link role in the
 * caller's role type list, prunes each link's arcs in place, emits locators derived from the
 * remaining arcs, and places role references ahead of the link bodies.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

namespace TaxonomyLoader
{
    [Serializable]
    public class DefinitionClasses
    {
        /// <summary>
        /// All four result lists are created up front, so a file with no roles, links, locators or
        /// dimension defaults yields empty lists, not null ones.
        /// </summary>
        public DefinitionLinkbase ReadDefinitionLinkbase(string path, string srcXsdFileName)
        {
            DefinitionLinkbase defLinkbase = new DefinitionLinkbase();
            defLinkbase.DefinitionLinks = new List<DefinitionLink>();
            defLinkbase.Roles = new List<RoleRef>();
            defLinkbase.referencedSchemaFiles = new List<string>();

            // Filled during label resolution below with the source locator href of each
            // dimension-default arc, that is, each dimension that declares a default member.
            defLinkbase.dimWithTotals = new List<string>();
            
            // If anything throws while reading, the exception is logged, the reader closed and the
            // exception thrown again; on success the reader is closed after the loop.
            XmlReader rdr = XmlReader.Create(path);
            try
            {
                while (rdr.Read())
                {
                    // Attributes are copied only when present, so a missing href or roleURI leaves
                    // the RoleRef's own default in place.
                    if (rdr.LocalName == "roleRef" && rdr.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        RoleRef rlRef = new RoleRef();
                        if (rdr.GetAttribute("href", "http://www.w3.org/1999/xlink") != null)
                            rlRef.Href = rdr.GetAttribute("href", "http://www.w3.org/1999/xlink");
                        if (rdr.GetAttribute("roleURI") != null)
                            rlRef.RoleUri = rdr.GetAttribute("roleURI");
                        defLinkbase.Roles.Add(rlRef);
                    }
                    else if (rdr.LocalName == "definitionLink" && rdr.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        DefinitionLink defLink = new DefinitionLink();
                        if (rdr.GetAttribute("role", "http://www.w3.org/1999/xlink") != null)
                            defLink.Role = rdr.GetAttribute("role", "http://www.w3.org/1999/xlink");
                        if (rdr.GetAttribute("title", "http://www.w3.org/1999/xlink") != null)
                            defLink.Title = rdr.GetAttribute("title", "http://www.w3.org/1999/xlink");


                        // A self-closing definitionLink has no children and no end tag for the
                        // inner loop to stop on, so it is skipped and never added to
                        // DefinitionLinks.
                        if (rdr.IsEmptyElement) continue;

                        List<Locator> locs = new List<Locator>();
                        List<DefinitionArc> defArcList = new List<DefinitionArc>();
                        
                        // Reads forward through the link's children until the next node named
                        // definitionLink, which is this link's end tag; arcs and locators live
                        // only in these local lists.
                        while (rdr.Read())
                        {
                            if (rdr.LocalName == "definitionArc" && rdr.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                DefinitionArc defArc = new DefinitionArc();

                                defArc.ArcRole = rdr.GetAttribute("arcrole", "http://www.w3.org/1999/xlink");
                                
                                defArc.FromLabel = rdr.GetAttribute("from", "http://www.w3.org/1999/xlink");
                                defArc.ToLabel = rdr.GetAttribute("to", "http://www.w3.org/1999/xlink");
                                // XmlConvert only accepts the XML Schema boolean forms true,
                                // false, 1 and 0 for xbrldt:closed.
                                if (rdr.GetAttribute("closed", "http://xbrl.org/2005/xbrldt") != null)
                                    defArc.Closed = XmlConvert.ToBoolean(rdr.GetAttribute("closed", "http://xbrl.org/2005/xbrldt"));
                                if (rdr.GetAttribute("targetRole", "http://xbrl.org/2005/xbrldt") != null)
                                    defArc.targetRole = rdr.GetAttribute("targetRole", "http://xbrl.org/2005/xbrldt");
                                // contextElement is read only for "all" arcs; on other arcs it
                                // stays unset.
                                if (defArc.ArcRole == "http://xbrl.org/int/dim/arcrole/all")
                                    defArc.ContextElement = rdr.GetAttribute("contextElement", "http://xbrl.org/2005/xbrldt");
                                if (rdr.GetAttribute("order") != null)
                                    defArc.Order = Double.Parse(rdr.GetAttribute("order"), CultureInfo.InvariantCulture);
                                if (rdr.GetAttribute("title", "http://www.w3.org/1999/xlink") != null)
                                    defArc.Title = rdr.GetAttribute("title", "http://www.w3.org/1999/xlink");
                                if (rdr.GetAttribute("use") != null)
                                    defArc.Use = rdr.GetAttribute("use");
                                defArcList.Add(defArc);



                            }
                            else if (rdr.NodeType == XmlNodeType.Element && rdr.LocalName == "loc" && rdr.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                Locator loc = new Locator();
                                string locHref = rdr.GetAttribute("href", "http://www.w3.org/1999/xlink");
                                loc.Href = locHref;

                                // The schema file part of the href, before any '#', is recorded
                                // once per distinct value: "a.xsd#x" records "a.xsd", and an href
                                // with no '#' is kept whole.
                                string locFileN = locHref.Split('#')[0];
                                if (!defLinkbase.referencedSchemaFiles.Contains(locFileN))
                                    defLinkbase.referencedSchemaFiles.Add(locFileN);

                                loc.Label = rdr.GetAttribute("label", "http://www.w3.org/1999/xlink");
                                locs.Add(loc);
                            }
                            else if (rdr.LocalName == "definitionLink" && rdr.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                break;
                            }
                        }


                        // Resolves each arc's labels to hrefs by scanning locators, stopping once
                        // both ends are found. Because of the else-if, a locator whose label
                        // equals both FromLabel and ToLabel sets only FromHref; a label matching
                        // no locator leaves that href unchanged.
                        for (int i = 0; i < defArcList.Count; i++)
                        {
                            Boolean isFlag = false;
                            Boolean isTflag = false;

                            bool isDimDefault = (defArcList[i].ArcRole == "http://xbrl.org/int/dim/arcrole/dimension-default");

                            foreach (Locator loc in locs)
                            {
                                if (loc.Label == defArcList[i].FromLabel)
                                {
                                    defArcList[i].FromHref = loc.Href;
                                    isFlag = true;
                                    if (isDimDefault)
                                        defLinkbase.dimWithTotals.Add( loc.Href);
                                }
                                else if (loc.Label == defArcList[i].ToLabel)
                                {
                                    defArcList[i].ToHref = loc.Href;
                                    isTflag = true;
                                }
                                if (isFlag && isTflag) break;
                            }
                        }

                        // Each root arc (one whose FromLabel is no arc's ToLabel) gets a synthetic
                        // parent whose ToLabel and ToHref are the root concept. For arcs A->B,
                        // B->C and A->D the roots are A->B and A->D; the first yields a node for A
                        // with children A->B (holding B->C) and A->D, and the second is skipped
                        // because a node for A already exists.
                        List<DefinitionArc> parentArcs = new List<DefinitionArc>();

                        List<DefinitionArc> dfArcLst = GetDefinitionArcs(ref defArcList, "");
                        foreach (DefinitionArc dfArc in dfArcLst)
                        {
                            DefinitionArc parArc = new DefinitionArc();
                            parArc.ToHref = dfArc.FromHref;
                            parArc.ArcRole = dfArc.ArcRole;
                            parArc.ToLabel = dfArc.FromLabel;

                            Boolean isTrue = true;
                            // Several root arcs can share one source concept, so a synthetic
                            // parent is made only once per ToLabel.
                            foreach (DefinitionArc pr in parentArcs)
                            {
                                if (pr.ToLabel == parArc.ToLabel)
                                {
                                    isTrue = false;
                                    break;
                                }
                            }
                            if (isTrue)
                            {
                                GetDefinitionTreeRecursive(ref parArc, ref defArcList);
                                parentArcs.Add(parArc);
                            }
                        }

                        // DefArcs holds only the synthetic root nodes; the arcs read from the file
                        // sit in their Children.
                        defLink.DefArcs = parentArcs;
                        defLinkbase.DefinitionLinks.Add(defLink);
                    }
                }

            }
            catch (Exception ex)
            {
                Manage.TaxonomyLoaderLog.WriteLog(ex);
                rdr.Close();
                throw ex;
            }
            rdr.Close();
            return defLinkbase;
        }

        /// <summary>
        /// Fills dfArc.Children depth first with the arcs that start at dfArc.ToLabel, giving each
        /// child its own children before adding it. Lookups always run against the full flat list,
        /// so an arc whose source label is reached from several parents appears under each of them
        /// as a separate object.
        /// </summary>
        private void GetDefinitionTreeRecursive(ref DefinitionArc dfArc, ref List<DefinitionArc> dfArcs)
        {
            List<DefinitionArc> dfArcLst = GetDefinitionArcs(ref dfArcs, dfArc.ToLabel);
            for (int i = 0; i < dfArcLst.Count; i++)
            {
                DefinitionArc dfArc1 = dfArcLst[i];
                GetDefinitionTreeRecursive(ref dfArc1, ref dfArcs);
                dfArc.Children.Add(dfArcLst[i]);
            }
        }

        /// <summary>
        /// An empty fromLabel selects roots, arcs whose FromLabel is not the ToLabel of any arc,
        /// found by a full inner scan; any other value selects arcs with that FromLabel. Each match
        /// is wrapped in a new DefinitionArc built from it, and the list is ordered with List.Sort,
        /// which relies on DefinitionArc's own comparison.
        /// </summary>
        private List<DefinitionArc> GetDefinitionArcs(ref List<DefinitionArc> dfArcs, string fromLabel)
        {
            List<DefinitionArc> lst = new List<DefinitionArc>();
            foreach (DefinitionArc dfArc in dfArcs)
            {
                if (fromLabel == "")
                {
                    Boolean isTrue = true;
                    foreach (DefinitionArc df in dfArcs)
                    {
                        if (df.ToLabel == dfArc.FromLabel)
                        {
                            isTrue = false;
                            break;
                        }
                    }
                    if (isTrue)
                    {
                        DefinitionArc arc = new DefinitionArc(dfArc);
                        lst.Add(arc);
                    }
                }
                else if (dfArc.FromLabel == fromLabel)
                {
                    DefinitionArc arc = new DefinitionArc(dfArc);
                    lst.Add(arc);
                }
            }
            lst.Sort();
            return lst;
        }

        /// <summary>
        /// Returns the whole linkbase as one string. It also changes its inputs: roleTyps gains a
        /// RoleType for each link role it lacks, existing matching role types gain
        /// "link:definitionLink" in UsedOn, and each link's DefArcs list is pruned in place.
        /// </summary>
        public static string WriteDefinitionLinkbase(ref List<RoleType> roleTyps, List<DefinitionLink> DfLinks, string extSchFilNam)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            sb.Append("<!--  Definition Linkbase Generated by Sample Filing iXBRL Tool  -->");

            sb.Append("<link:linkbase xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" ");
            sb.Append("xsi:schemaLocation=\"http://www.xbrl.org/2003/linkbase http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd\" ");
            sb.Append("xmlns:link=\"http://www.xbrl.org/2003/linkbase\" ");
            sb.Append("xmlns:xlink=\"http://www.w3.org/1999/xlink\" " +
            "xmlns:xbrli=\"http://www.xbrl.org/2003/instance\" " +
            "xmlns:xbrldt=\"http://xbrl.org/2005/xbrldt\" >");
            List<RoleRef> roleRefs = new List<RoleRef>();
            List<string> DefLinkStrings = new List<string>();
            foreach (DefinitionLink defLin in DfLinks)
            {
                RoleRef rlRef = new RoleRef();
                rlRef.RoleUri = defLin.Role;

                string[] NcSplit = defLin.Role.Split('/');
                // The roleRef points at the role's id in the extension schema, taken as the last
                // '/' segment of the role URI: a role ending in "/Balance" with extSchFilNam
                // "ext.xsd" gives "ext.xsd#Balance".
                rlRef.Href = extSchFilNam + "#" + NcSplit[NcSplit.Length - 1];
                roleRefs.Add(rlRef);

                // isFound stays true when no existing role type has this URI, and only then is a
                // new RoleType created.
                Boolean isFound = true;
                foreach (RoleType roleT in roleTyps)
                {
                    if (roleT.RoleUri == rlRef.RoleUri)
                    {
                        if (!roleT.UsedOn.Contains("link:definitionLink"))
                            roleT.UsedOn.Add("link:definitionLink");
                        isFound = false;
                        break;
                    }
                }
                if (isFound)
                {
                    RoleType ARoleType = new RoleType();
                    string[] arrS = defLin.Role.Split('/');
                    // The new role type uses the same last URI segment as the roleRef href, so the
                    // two refer to the same id, and takes the link title as its definition.
                    ARoleType.Id = arrS[arrS.Length - 1];
                    ARoleType.RoleUri = rlRef.RoleUri;
               
                    ARoleType.Definition = defLin.Title;
                    if (!ARoleType.UsedOn.Contains("link:definitionLink"))
                        ARoleType.UsedOn.Add("link:definitionLink");

                    roleTyps.Add(ARoleType);
                }


                // Each link body is built separately and held in DefLinkStrings so that every
                // roleRef can be written before any link, the order the XBRL linkbase schema
                // requires.
                StringBuilder defLnkBld = new StringBuilder();
                defLnkBld.Append("<link:definitionLink xlink:type=\"extended\" xlink:role=\"" + defLin.Role + "\">");
                defLnkBld.Append(Environment.NewLine);
                for (int i=0; i<defLin.DefArcs.Count; i++ )
                {

                    // Drops self arcs (same href or same label at both ends), and for each kept
                    // arc drops later arcs with the same from and to labels, so the first of each
                    // label pair survives. The i-- and j-- after RemoveAt make the loop recheck
                    // the index that now holds the next arc.
                    if ((defLin.DefArcs[i].FromHref == defLin.DefArcs[i].ToHref) 
                        ||  (defLin.DefArcs[i].FromLabel == defLin.DefArcs[i].ToLabel))
                    {
                        defLin.DefArcs.RemoveAt(i);
                        i--;
                    }
                    else 
                    {
                        for (int j = i+1; j < defLin.DefArcs.Count; j++)
                        {
                            if ((defLin.DefArcs[i].FromLabel == defLin.DefArcs[j].FromLabel) && (defLin.DefArcs[i].ToLabel == defLin.DefArcs[j].ToLabel))
                            {
                                defLin.DefArcs.RemoveAt(j);
                                j--;
                            }
                        }
                    }

                }

                for (int i = 0; i < defLin.DefArcs.Count; i++)
                {
                    // Arcs with no ToHref are removed before locators are derived from the arcs,
                    // so none of their target labels gets a locator.
                    if (defLin.DefArcs[i].ToHref == null)
                    {
                        defLin.DefArcs.RemoveAt(i);
                        i--;
                    }
                }



                Boolean IsModDfls = true;
                // DefinitionArc.GetString receives false only when RoleUriPart of the link role
                // equals "TypedAxisDefaults", and true for every other role.
                if (defLin.Role.RoleUriPart() == "TypedAxisDefaults")
                {
                    IsModDfls = false;
                }


                // Locators come from the pruned arcs rather than from any stored locator list, so
                // only labels still used by an arc are written.
                List<Locator> locs = CreateLocatorFromDefinitionArc(defLin.DefArcs);
                defLnkBld.Append(Locator.GetString(locs));

                defLnkBld.Append(DefinitionArc.GetString(defLin.DefArcs, IsModDfls));
                defLnkBld.Append("</link:definitionLink>");
                defLnkBld.Append(Environment.NewLine);

                DefLinkStrings.Add(defLnkBld.ToString());
            }

            // Output order is header, role references, arcrole references, then the link bodies.
            sb.Append(RoleRef.GetString(roleRefs));

            sb.Append(ArcRoleRef.GetDefinitionArcRoleString());

            foreach (string defLnkStr in DefLinkStrings)
            {
                sb.Append(defLnkStr);
            }

            sb.Append(@"</link:linkbase>");
            return sb.ToString();

        }

        /// <summary>
        /// Makes one locator per distinct label, taking the from side and then the to side of each
        /// arc in list order; the first href seen for a label wins. For arcs A-&gt;B and A-&gt;C
        /// the result is A, B, C.
        /// </summary>
        private static List<Locator> CreateLocatorFromDefinitionArc(List<DefinitionArc> list)
        {
            List<Locator> locs = new List<Locator>();
            for (int i=0; i< list.Count; i++ )
            {
                DefinitionArc arc = list[i];
                Locator loc = new Locator() { Href = arc.FromHref, Label = arc.FromLabel };

                Boolean isHref = true;
                foreach (Locator lo in locs)
                {
                    if (lo.Label == loc.Label)
                    {
                        isHref = false;
                        break;
                    }
                }
                if (isHref)
                    locs.Add(loc);

                Locator loc1 = new Locator() { Href = arc.ToHref, Label = arc.ToLabel };
                Boolean isHref1 = true;
                foreach (Locator lo in locs)
                {
                    if (lo.Label == loc1.Label)
                    {
                        isHref1 = false;
                        break;
                    }
                }
                if (isHref1)
                    locs.Add(loc1);
            }
            return locs;
        }
    }
}
