/*
 * Reads an XBRL label linkbase into a LabelLinkbase holding its roleRefs, the schema files its
 * locators point to, and one LabelLink per labelLink element. Each labelLink is read in a single
 * forward pass, collecting arcs, locators and label resources. Each arc's from label is then
 * swapped for its locator's href, and label text, id, language and role are copied onto the arc,
 * one arc per matching label resource. Prohibited arcs are also recorded in the shared
 * TaxonomyManaging._DTS.ProhibitedLabelNodeIds list under TaxonomyLoading.lockPrbAdd. After each
 * link, that list's entries that match a locator in the link are rewritten to a file and fragment
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using TaxonomyLoader.Manage;

namespace TaxonomyLoader
{
    [Serializable]
    public class LabelClasses
    {
        /// <summary>
        /// Suffixes stripped from the end of label text, matched case-insensitively and checked in
        /// this list order, so "Revenue [Table] [Abstract]" loses " [Abstract]" first and then "
        /// [Table]", leaving "Revenue".
        /// </summary>
        private List<string> TrimEnds = new List<string> {
            " [text block]",
            " [abstract]",
            " [table]",
            " [axis]",
            " [line items]",
            " [member]",
            " [textblock]",
            " [abstrak]",
            " [jadual]",
            " [ahli]",
            " [item baris]",
            " [teks blok]",
            " [blok teks]"
        };

        #region Read Label Linkbase
        /// <summary>
        /// Streams the file once with XmlReader; a labelLink is consumed by its own inner loop, so
        /// the outer loop only sees roleRefs and the start of each labelLink.
        /// </summary>
        public LabelLinkbase ReadLabelLinkbase(string path)
        {
            LabelLinkbase labelLink = new LabelLinkbase();
            labelLink.LabelLinks = new List<LabelLink>();
            labelLink.RoleRefs = new List<RoleRef>();
            labelLink.referencedSchemaFiles = new List<string>();

            // The reader is closed on both the success path and the exception path below.
            XmlReader xmlDoc = XmlReader.Create(path);
            try
            {
                while (xmlDoc.Read())
                {
                    //Read Role Ref
                    if (xmlDoc.LocalName == "roleRef" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        RoleRef roleRef = new RoleRef();

                        // Hrefs that do not start with "http:" are passed through
                        // Locator.ResolveHref; absolute http hrefs are kept as written.
                        if (xmlDoc.GetAttribute("href", "http://www.w3.org/1999/xlink") != null)
                        {
                            roleRef.Href = xmlDoc.GetAttribute("href", "http://www.w3.org/1999/xlink");
                            if (!roleRef.Href.StartsWith("http:"))
                            {
                                roleRef.Href = Locator.ResolveHref(roleRef.Href);
                            }
                        }

                        if (xmlDoc.GetAttribute("roleURI") != null)
                            roleRef.RoleUri = xmlDoc.GetAttribute("roleURI");

                        labelLink.RoleRefs.Add(roleRef);
                    }

                    //Read Label Link
                    if (xmlDoc.LocalName == "labelLink" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        // Locators, arcs and label resources are kept per link because arc from
                        // and to values are xlink labels that only have meaning inside their own
                        // extended link.
                        LabelLink lbLink = new LabelLink();
                        List<Locator> locators = new List<Locator>();
                        List<LabelArc> lbArcs = new List<LabelArc>();
                        List<LabelNode> lbNodes = new List<LabelNode>();
                        // Runs until the next labelLink node in the linkbase namespace, which
                        // inside a link is its end tag.
                        while (xmlDoc.Read())
                        {
                            if (xmlDoc.LocalName == "labelArc" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                LabelArc lbArc = new LabelArc();
                                lbArc.ArcRole = xmlDoc.GetAttribute("arcrole", "http://www.w3.org/1999/xlink");
                                lbArc.FromHref = xmlDoc.GetAttribute("from", "http://www.w3.org/1999/xlink");
                                lbArc.To = xmlDoc.GetAttribute("to","http://www.w3.org/1999/xlink");

                                // Only use="prohibited" turns Use off; any other value, or no
                                // attribute, leaves the arc in use.
                                if (xmlDoc.GetAttribute("use") != null)
                                    lbArc.Use = xmlDoc.GetAttribute("use") == "prohibited" ? false : true;
                                else
                                    lbArc.Use = true;
                                
                                //To keep the imported Label id of the Prohibited Labels to be used when the Template Mapping Export is done
                                if (!lbArc.Use)
                                {
                                    // The prohibited list is shared by every load into _DTS, so
                                    // the duplicate check and the Add must run together under the
                                    // lock, or two loaders could both add the same label.
                                    lock (TaxonomyLoading.lockPrbAdd)
                                    {
                                        if (TaxonomyManaging._DTS.ProhibitedLabelNodeIds.Find(p => p.Label == lbArc.To) == null)
                                            TaxonomyManaging._DTS.ProhibitedLabelNodeIds.Add(new Locator { Label = lbArc.To });
                                    }
                                }

                                lbArcs.Add(lbArc);
                            }
                            else if (xmlDoc.NodeType == XmlNodeType.Element && xmlDoc.LocalName == "loc" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                Locator loc = new Locator();
                                string href = xmlDoc.GetAttribute("href", "http://www.w3.org/1999/xlink");
                                loc.Href = href;
                                // Keeps the part before '#' once per file, for example "core.xsd"
                                // from "core.xsd#ifrs_Revenue".
                                string fileName = href.Split('#')[0];
                                if (!labelLink.referencedSchemaFiles.Contains(fileName))
                                    labelLink.referencedSchemaFiles.Add(fileName);

                                loc.Label = xmlDoc.GetAttribute("label", "http://www.w3.org/1999/xlink");
                                locators.Add(loc);
                            }
                            else if (xmlDoc.LocalName == "label" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                LabelNode lbNode = new LabelNode();
                                lbNode.Label = xmlDoc.GetAttribute("label", "http://www.w3.org/1999/xlink");
                                if (xmlDoc.GetAttribute("id") != null)
                                    lbNode.Id = xmlDoc.GetAttribute("id");

                                // A label with no xml:lang is treated as English, and one with no
                                // xlink:role as the standard label role.
                                if (xmlDoc.GetAttribute("xml:lang") != null)
                                    lbNode.Language = xmlDoc.GetAttribute("xml:lang");
                                else
                                    lbNode.Language = "en";

                                if (xmlDoc.GetAttribute("role", "http://www.w3.org/1999/xlink") != null)
                                    lbNode.Role = xmlDoc.GetAttribute("role", "http://www.w3.org/1999/xlink");
                                else
                                    lbNode.Role = "http://www.xbrl.org/2003/role/label";

                                // ReadString takes the element's text content, so the suffix loop
                                // below works on the visible label text.
                                lbNode.LabelValue = xmlDoc.ReadString();
                                // Every suffix in the list is tested in turn against the
                                // already-trimmed value, so several stacked suffixes can go in one
                                // pass.
                                for (int i = 0; i < TrimEnds.Count; i++)
                                {
                                    if (lbNode.LabelValue.ToLower().EndsWith(TrimEnds[i].ToLower()))
                                    {
                                        lbNode.LabelValue = lbNode.LabelValue.Substring(0, lbNode.LabelValue.Length - TrimEnds[i].Length);
                                    }
                                }
                                lbNodes.Add(lbNode);
                            }
                            else if (xmlDoc.LocalName == "labelLink" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                            {
                                // Leaves the inner loop so the collected pieces can be joined for
                                // this link only.
                                break;
                            }
                        }

                        List<LabelArc> tempLabelArc = new List<LabelArc>();
                        // Resolves arcs in a second pass because locators and labels may come
                        // after the arcs that name them.
                        for (int i = 0; i < lbArcs.Count; i++)
                        {
                            // The first locator whose label matches wins; with no match, FromHref
                            // keeps the raw xlink label.
                            foreach (Locator loc in locators)
                            {
                                if (loc.Label == lbArcs[i].FromHref)
                                {
                                    lbArcs[i].FromHref = loc.Href;
                                    break;
                                }
                            }
                            // True until the first matching label resource fills the arc itself;
                            // each later match (for example a second language or role) becomes a
                            // separate copy arc.
                            bool isFound = true;
                            foreach (LabelNode lbNode in lbNodes)
                            {
                                if (lbNode.Label == lbArcs[i].To)
                                {
                                    if (isFound)
                                    {
                                        lbArcs[i].Id = lbNode.Id;
                                        lbArcs[i].LabelValue = lbNode.LabelValue;
                                        lbArcs[i].Language = lbNode.Language;
                                        lbArcs[i].Role = lbNode.Role;
                                        isFound = false;
                                    }
                                    else
                                    {
                                        // The copy keeps the arc's role, from, to and use, then
                                        // takes the extra label's id, text, language and role, so
                                        // one arc to "lab_X" with an English and a Malay label
                                        // ends up as two arcs.
                                        LabelArc la = new LabelArc();
                                        la.ArcRole = lbArcs[i].ArcRole;
                                        la.FromHref = lbArcs[i].FromHref;
                                        la.To = lbArcs[i].To;
                                        la.Use = lbArcs[i].Use;

                                        //To keep the imported Label id of the Prohibited Labels to be used when the Template Mapping Export is done
                                        if (!la.Use)
                                        {
                                            lock (TaxonomyLoading.lockPrbAdd)
                                            {
                                                if (TaxonomyManaging._DTS.ProhibitedLabelNodeIds.Find(p => p.Label == la.To) == null)
                                                    TaxonomyManaging._DTS.ProhibitedLabelNodeIds.Add(new Locator { Label = la.To });
                                            }
                                        }

                                        la.Id = lbNode.Id;
                                        la.LabelValue = lbNode.LabelValue;
                                        la.Language = lbNode.Language;
                                        la.Role = lbNode.Role;
                                        tempLabelArc.Add(la);
                                    }
                                }
                            }

                        }
                        // Copies are appended after the loop so the arcs being resolved are not
                        // disturbed while it runs.
                        lbArcs.AddRange(tempLabelArc);

                        lbLink.LabArcs = lbArcs;
                        labelLink.LabelLinks.Add(lbLink);

                        // Entries in the shared prohibited list whose Label equals a locator label
                        // in this link get that locator's href, split on '#'.
                        lock (TaxonomyLoading.lockPrbAdd)
                        {
                            for (int z = 0; z < TaxonomyManaging._DTS.ProhibitedLabelNodeIds.Count; z++)
                            {
                                var locTemp = locators.Find(p => p.Label == TaxonomyManaging._DTS.ProhibitedLabelNodeIds[z].Label);
                                if (locTemp != null)
                                {
                                    TaxonomyManaging._DTS.ProhibitedLabelNodeIds[z].Href = locTemp.Href;
                                    // For example "core.xsd#ifrs_Revenue" leaves Href "core.xsd"
                                    // and Label "ifrs_Revenue".
                                    var hrefParts = TaxonomyManaging._DTS.ProhibitedLabelNodeIds[z].Href.Split('#');
                                    TaxonomyManaging._DTS.ProhibitedLabelNodeIds[z].Href = hrefParts[0];
                                    TaxonomyManaging._DTS.ProhibitedLabelNodeIds[z].Label = hrefParts[1];
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any read failure is logged and the reader closed before the exception goes back
                // to the caller.
                TaxonomyLoaderLog.WriteLog(e);
                xmlDoc.Close();
                throw e;
            }

            xmlDoc.Close();
            return labelLink;
        }
        #endregion

    }
}
