/*
 * Reads and writes XBRL presentation linkbases. ReadPresentationLinkbase streams a file and
 * collects roleRefs, the referenced schema files and the FillData and FullView ELR lists from
 * comments. For each presentationLink it resolves arc hrefs through that link's locators, then
 * rebuilds the flat arcs into a tree. The tree hangs under synthetic root arcs, using
 * GetPresentationArcs to pick roots or children and GetPresentationTreeRecursive to descend.
 * WritePresentationLinkbase goes the other way. It cleans each link's arc list in place, registers
 * role types in the caller's list, emits locators derived from the arcs plus the arcs themselves,
 * and closes with the comments that the reader parses back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.Xml;
using System.Globalization;

using TaxonomyLoader.Manage;

namespace TaxonomyLoader
{
    [Serializable]
    public class PresentationClasses
    {
        #region Read Presentation Linkbase
        /// <summary>
        /// Works in one forward pass; each presentationLink is consumed by an inner loop, so
        /// comments are only read at the top level between links.
        /// </summary>
        public PresentationLinkbase ReadPresentationLinkbase(string path)
        {
            PresentationLinkbase prLink = new PresentationLinkbase();
            prLink.PresentationLinks = new List<PresentationLink>();
            prLink.Roles = new List<RoleRef>();
            prLink.HasFillDataComment = false;
            prLink.HasFullViewComment = false;
            prLink.FilledDataElrs = new List<string>();
            prLink.FullViewElrs = new List<string>();
            prLink.referencedSchemaFiles = new List<string>();

            XmlReader xmlDoc = XmlReader.Create(path);
            try
            {
                while (xmlDoc.Read())
                {
                    //Read Role Ref
                    if (xmlDoc.LocalName == "roleRef" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                    {
                        RoleRef roleRef = new RoleRef();
                        // Unlike the label reader, roleRef hrefs are stored exactly as written,
                        // with no resolving.
                        if (xmlDoc.GetAttribute("href", "http://www.w3.org/1999/xlink") != null)
                            roleRef.Href = xmlDoc.GetAttribute("href", "http://www.w3.org/1999/xlink");

                        if (xmlDoc.GetAttribute("roleURI") != null)
                            roleRef.RoleUri = xmlDoc.GetAttribute("roleURI");

                        prLink.Roles.Add(roleRef);
                    }
                    else
                    {
                        //Read Presentation Link
                        if (xmlDoc.LocalName == "presentationLink" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                        {
                            PresentationLink prli = new PresentationLink();

                            //Read Attribute
                            if (xmlDoc.GetAttribute("role", "http://www.w3.org/1999/xlink") != null)
                                prli.Role = xmlDoc.GetAttribute("role", "http://www.w3.org/1999/xlink");

                            if (xmlDoc.GetAttribute("title", "http://www.w3.org/1999/xlink") != null)
                                prli.Title = xmlDoc.GetAttribute("title", "http://www.w3.org/1999/xlink");

                            // A self-closing presentationLink has no arcs, so it is skipped and
                            // never added to PresentationLinks.
                            if (xmlDoc.IsEmptyElement)
                                continue;

                            List<Locator> locators = new List<Locator>();
                            List<PresentationArc> prArcs = new List<PresentationArc>();
                            while (xmlDoc.Read())
                            {
                                //Read Presentation Arc
                                if (xmlDoc.LocalName == "presentationArc" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                {
                                    PresentationArc prArc = new PresentationArc();

                                    prArc.ArcRole = xmlDoc.GetAttribute("arcrole", "http://www.w3.org/1999/xlink");

                                    prArc.FromLabel = xmlDoc.GetAttribute("from", "http://www.w3.org/1999/xlink");

                                    prArc.ToLabel = xmlDoc.GetAttribute("to", "http://www.w3.org/1999/xlink");

                                    // Order and priority use the invariant culture so "1.5" parses
                                    // the same on any machine locale; a value that is not a number
                                    // throws, and that is logged and rethrown by the outer
                                    // handler.
                                    if (xmlDoc.GetAttribute("order") != null)
                                        prArc.Order = double.Parse(xmlDoc.GetAttribute("order"), CultureInfo.InvariantCulture);

                                    if (xmlDoc.GetAttribute("preferredLabel") != null)
                                        prArc.PreferredLabel = xmlDoc.GetAttribute("preferredLabel");

                                    if (xmlDoc.GetAttribute("priority") != null)
                                        prArc.Priority = double.Parse(xmlDoc.GetAttribute("priority"), CultureInfo.InvariantCulture);

                                    if (xmlDoc.GetAttribute("show", "http://www.w3.org/1999/xlink") != null)
                                        prArc.Show = xmlDoc.GetAttribute("show", "http://www.w3.org/1999/xlink");

                                    if (xmlDoc.GetAttribute("title", "http://www.w3.org/1999/xlink") != null)
                                        prArc.Title = xmlDoc.GetAttribute("title", "http://www.w3.org/1999/xlink");

                                    if (xmlDoc.GetAttribute("use") != null)
                                        prArc.Use = xmlDoc.GetAttribute("use");

                                    prArcs.Add(prArc);
                                }

                                //Read Locator
                                else if (xmlDoc.NodeType == XmlNodeType.Element && xmlDoc.LocalName == "loc" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                {
                                    Locator loc = new Locator();
                                    string href = xmlDoc.GetAttribute("href", "http://www.w3.org/1999/xlink");
                                    loc.Href = href;
                                    // Adds each schema file name (the href before '#') only once
                                    // per linkbase.
                                    string fileName = href.Split('#')[0];
                                    if (!prLink.referencedSchemaFiles.Contains(fileName))
                                        prLink.referencedSchemaFiles.Add(fileName);
                                    loc.Label = xmlDoc.GetAttribute("label", "http://www.w3.org/1999/xlink");
                                    locators.Add(loc);
                                }

                                else if (xmlDoc.LocalName == "presentationLink" && xmlDoc.NamespaceURI == "http://www.xbrl.org/2003/linkbase")
                                {
                                    // Stops at the presentationLink end tag, so only this link's
                                    // arcs and locators are joined below.
                                    break;
                                }
                            }

                            // Swaps each arc's from and to xlink labels for locator hrefs,
                            // stopping the scan once both are set; an arc whose label has no
                            // locator keeps a null href.
                            for (int i = 0; i < prArcs.Count; i++)
                            {
                                bool isHrefFromFound = false;
                                bool isHrefToFound = false;
                                foreach (Locator loc in locators)
                                {
                                    if (loc.Label == prArcs[i].FromLabel)
                                    {
                                        prArcs[i].FromHref = loc.Href;
                                        isHrefFromFound = true;
                                    }
                                    else if (loc.Label == prArcs[i].ToLabel)
                                    {
                                        prArcs[i].ToHref = loc.Href;
                                        isHrefToFound = true;
                                    }

                                    if (isHrefFromFound && isHrefToFound)
                                    {
                                        break;
                                    }
                                }
                            }

                            List<PresentationArc> preArcsTree = new List<PresentationArc>();
                            // With an empty label, GetPresentationArcs returns arcs whose parent
                            // is never any arc's target, that is, arcs leaving the roots of the
                            // hierarchy.
                            List<PresentationArc> allPreArcs = GetPresentationArcs(ref prArcs, "");
                            foreach (PresentationArc prLstArc in allPreArcs)
                            {
                                // Builds a synthetic arc that points at the root itself, shown
                                // with the standard label role, so each root becomes a top-level
                                // node whose Children hold the real hierarchy.
                                PresentationArc prArc = new PresentationArc();
                                prArc.ToHref = prLstArc.FromHref;
                                prArc.ArcRole = prLstArc.ArcRole;
                                prArc.ToLabel = prLstArc.FromLabel;
                                prArc.PreferredLabel = "http://www.xbrl.org/2003/role/label";

                                // A root with several children appears once per outgoing arc, so
                                // only its first arc creates a root node; with arcs A→B, A→C and
                                // B→D a single root for A is made.
                                Boolean isFound = true;
                                foreach (PresentationArc tempArc in preArcsTree)
                                {
                                    if (tempArc.ToLabel == prArc.ToLabel)
                                    {
                                        isFound = false;
                                        break;
                                    }
                                }

                                if (isFound)
                                {
                                    // Fills Children from the flat list; for the example above A
                                    // gets A→B and A→C, and B gets B→D.
                                    GetPresentationTreeRecursive(ref prArc, ref prArcs);
                                    preArcsTree.Add(prArc);
                                }
                            }

                            prli.PresArcs = preArcsTree;

                            prLink.PresentationLinks.Add(prli);
                        }
                        else if (xmlDoc.NodeType == XmlNodeType.Comment) // This is a comment tag
                        {
                            // Comments are optional metadata, so any parse failure inside this
                            // block is ignored and the load carries on.
                            try
                            {
                                string comment = xmlDoc.Value; //This is the comment string

                                // Matches the format produced on write, "<!-- FillData:" followed
                                // by comma-separated lines. The comment value keeps the leading
                                // space. Everything after the first colon is kept, so ELR URIs
                                // containing "http:" stay whole.
                                if (comment.StartsWith(" FillData:"))
                                {
                                    prLink.HasFillDataComment = true;
                                    // The writer emits "<!-- FillData:", a line break, then each
                                    // ELR followed by "," and a line break, so a value like "
                                    // FillData:\nA,\nB,\n" yields "A" and "B" once trimmed, with
                                    // the empty trailing piece skipped.
                                    string[] recToImport = comment.Substring(comment.IndexOf(':') + 1).Split(',');
                                    foreach (string s in recToImport)
                                    {
                                        string elrStr = s;
                                        if (string.IsNullOrEmpty(elrStr.Trim()))
                                        {
                                            continue;
                                        }

                                        prLink.FilledDataElrs.Add(elrStr.Trim());
                                    }
                                }

                                // Parsed the same way as FillData; the flag is set even when the
                                // list turns out empty.
                                if (comment.StartsWith(" FullView:"))
                                {
                                    prLink.HasFullViewComment = true;
                                    string[] recToImport = comment.Substring(comment.IndexOf(':') + 1).Split(',');

                                    foreach (string s in recToImport)
                                    {
                                        string elrStr = s;
                                        if (string.IsNullOrEmpty(elrStr.Trim()))
                                        {
                                            continue;
                                        }

                                        prLink.FullViewElrs.Add(elrStr.Trim());
                                    }
                                }
                            }
                            catch
                            {
                                //Do nothing
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logs, closes the reader, then hands the exception back to the caller.
                TaxonomyLoaderLog.WriteLog(e);
                xmlDoc.Close();
                throw e;
            }
            xmlDoc.Close();
            return prLink;
        }

        /// <summary>
        /// Depth-first: each child is filled with its own children before it is appended to the
        /// parent, so the whole subtree is complete when this returns.
        /// </summary>
        private void GetPresentationTreeRecursive(ref PresentationArc prArc, ref List<PresentationArc> prArcs)
        {
            List<PresentationArc> children = GetPresentationArcs(ref prArcs, prArc.ToLabel);
            for (int s = 0; s < children.Count; s++)
            {
                PresentationArc tempPrArc = children[s];
                GetPresentationTreeRecursive(ref tempPrArc, ref prArcs);
                prArc.Children.Add(children[s]);
            }
        }
        /// <summary>
        /// Scans every arc in the flat list on each call, so building a tree costs one full scan
        /// per node.
        /// </summary>
        private List<PresentationArc> GetPresentationArcs(ref List<PresentationArc> prArcs, string fromLabel)
        {
            List<PresentationArc> childArcs = new List<PresentationArc>();
            foreach (PresentationArc pa in prArcs)
            {
                // Root selection: an arc qualifies when no arc in the list has its FromLabel as a
                // ToLabel.
                if (fromLabel == "")
                {
                    bool isFound = true;
                    foreach (var item in prArcs)
                    {
                        if (item.ToLabel == pa.FromLabel)
                        {
                            isFound = false;
                            break;
                        }
                    }

                    if (isFound)
                    {
                        // Each match is returned as a new PresentationArc built from the flat
                        // entry, so tree nodes are separate objects from the list that is
                        // searched.
                        PresentationArc tempPrArc = new PresentationArc(pa);
                        childArcs.Add(tempPrArc);
                    }
                }
                else if (pa.FromLabel == fromLabel)
                {
                    PresentationArc tempArc = new PresentationArc(pa);
                    childArcs.Add(tempArc);
                }
            }

            // Only sort the list if the arcs are nested one. So Parent
            if (fromLabel != "")
                childArcs.Sort();

            // Only child lists are sorted, using PresentationArc's own comparison; the root list
            // keeps document order.
            return childArcs;
        }

        #endregion

        #region Write Presentation Linkbase
        /// <summary>
        /// Returns the whole linkbase as a string. It also changes its inputs: roleTyps gains
        /// entries or UsedOn values, and each link's PresArcs is pruned in place.
        /// </summary>
        public static string WritePresentationLinkbase(ref List<RoleType> roleTyps, List<RoleRef> roleFixTyps, List<PresentationLink> PrLinks, string extSchFilNam, List<string> _SheetsWithData, List<string> _SheetsFullView)
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?>");
            strb.Append("<!--  Presentation Linkbase Generated by Contoso Filing Tool  -->");
            strb.Append(@"<link:linkbase xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" ")
                .Append(@"xsi:schemaLocation=""http://www.xbrl.org/2003/linkbase http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd"" ")
                .Append(@"xmlns:link=""http://www.xbrl.org/2003/linkbase"" ")
                .Append(@"xmlns:xlink=""http://www.w3.org/1999/xlink"" xmlns:xbrli=""http://www.xbrl.org/2003/instance"" xmlns:xbrldt=""http://xbrl.org/2005/xbrldt"" >");


            List<RoleRef> roleRefs = new List<RoleRef>();

            // Each link's XML is built into its own string first, because all roleRefs must be
            // written before any presentationLink.
            List<string> prLinks = new List<string>();
            foreach (PresentationLink prLink in PrLinks)
            {
                try
                {
                    RoleRef roleRef = new RoleRef();
                    roleRef.RoleUri = prLink.Role;
                    string[] roleParts = prLink.Role.Split('/');
                    roleRef.Href = extSchFilNam + "#" + roleParts[roleParts.Length - 1];
                    roleRefs.Add(roleRef);

                    // A role type already in roleTyps only gains "link:presentationLink" in UsedOn
                    // once; otherwise a new one is added with the last URI segment as Id and the
                    // link title as Definition.
                    Boolean isFound = true;
                    foreach (RoleType tempRolTyp in roleTyps)
                    {
                        if (tempRolTyp.RoleUri == roleRef.RoleUri)
                        {
                            if (!tempRolTyp.UsedOn.Contains("link:presentationLink"))
                                tempRolTyp.UsedOn.Add("link:presentationLink");
                            isFound = false;
                            break;
                        }
                    }

                    if (isFound)
                    {
                        RoleType tempRolTyp = new RoleType();
                        string[] temp = prLink.Role.Split('/');
                        tempRolTyp.Id = temp[temp.Length - 1];
                        tempRolTyp.RoleUri = roleRef.RoleUri;
                        tempRolTyp.Definition = prLink.Title;
                        if (!tempRolTyp.UsedOn.Contains("link:presentationLink"))
                            tempRolTyp.UsedOn.Add("link:presentationLink");
                        roleTyps.Add(tempRolTyp);
                    }

                    StringBuilder strbPrl = new StringBuilder();
                    strbPrl.Append("<link:presentationLink xlink:type=\"extended\" xlink:role=\"" + prLink.Role + "\">");
                    strbPrl.Append(Environment.NewLine);



                    // Remove duplicates when label of from and to is the same.
                    for (int i = 0; i < prLink.PresArcs.Count; i++)
                    {
                        // Drops arcs that point to themselves by href or label; the index steps
                        // back so the element shifted into slot i is still checked.
                        if (prLink.PresArcs[i].FromHref == prLink.PresArcs[i].ToHref || prLink.PresArcs[i].FromLabel == prLink.PresArcs[i].ToLabel)
                        {
                            prLink.PresArcs.RemoveAt(i);
                            i--;
                            continue;
                        }

                        // Keeps the first arc for each from and to label pair and removes later
                        // ones.
                        for (int j = i + 1; j < prLink.PresArcs.Count; j++)
                        {
                            if (prLink.PresArcs[i].FromLabel == prLink.PresArcs[j].FromLabel && prLink.PresArcs[i].ToLabel == prLink.PresArcs[j].ToLabel)
                            {
                                prLink.PresArcs.RemoveAt(j);
                                j--;
                                continue;
                            }
                        }
                    }

                    // Remove the presentation arc if either the From or the To href is missing
                    for (int i = 0; i < prLink.PresArcs.Count; i++)
                    {
                        // Arcs with a null ToHref go first, then a second pass drops those with a
                        // null FromHref, so only arcs with both ends resolved reach the locator
                        // step.
                        if (prLink.PresArcs[i].ToHref == null)
                        {
                            prLink.PresArcs.RemoveAt(i);
                            i--;
                            continue;
                        }
                    }

                    for (int i = 0; i < prLink.PresArcs.Count; i++)
                    {
                        if (prLink.PresArcs[i].FromHref == null)
                        {
                            prLink.PresArcs.RemoveAt(i);
                            i--;
                            continue;
                        }
                    }

                    // Locators are derived from the cleaned arcs, so every label an arc uses has a
                    // loc element written before the arcs.
                    List<Locator> locs = CreateLocatorFromPresentationArc(prLink.PresArcs);
                    strbPrl.Append(Locator.GetString(locs));
                    strbPrl.Append(PresentationArc.GetString(prLink.PresArcs));
                    strbPrl.Append("</link:presentationLink>");
                    strbPrl.Append(Environment.NewLine);
                    prLinks.Add(strbPrl.ToString());
                }
                catch (Exception e)
                {
                    TaxonomyLoaderLog.WriteLog(e);
                    throw;
                }
            }

            // Link roleRefs come first, then the extra roleFixTyps entries when there are any.
            strb.Append(RoleRef.GetString(roleRefs));
            if (roleFixTyps != null)
            {
                if (roleFixTyps.Count > 0)
                {
                    strb.Append(RoleRef.GetString(roleFixTyps));
                }
            }
            foreach (string s in prLinks)
            {
                strb.Append(s);
            }

            // FillData
            strb.Append("<!-- FillData:").Append(Environment.NewLine);
            // The FillData comment is always written, even for an empty list, in the
            // comma-and-newline form the reader splits on.
            foreach (string sheetFilled in _SheetsWithData)
            {
                string s = (string)sheetFilled;
                strb.Append(s).Append(",").Append(Environment.NewLine);
            }
            strb.Append("-->").Append(Environment.NewLine);

            // FullView is written only when a list is given, so the reader leaves
            // HasFullViewComment false for such files.
            if (_SheetsFullView != null)
            {
                strb.Append("<!-- FullView:").Append(Environment.NewLine);
                foreach (string sheetFull in _SheetsFullView)
                {
                    string s = (string)sheetFull;
                    strb.Append(s).Append(",").Append(Environment.NewLine);
                }
                strb.Append("-->").Append(Environment.NewLine);
            }

            strb.Append("</link:linkbase>");

            return strb.ToString();
        }

        /// <summary>
        /// Builds one locator per distinct xlink label, keeping the href of the first arc that uses
        /// it; arcs A→B and A→C give locators A, B and C.
        /// </summary>
        private static List<Locator> CreateLocatorFromPresentationArc(List<PresentationArc> list)
        {
            List<Locator> locators = new List<Locator>();
            for (int i = 0; i < list.Count; i++)
            {
                PresentationArc prli = list[i];
                // The from end is skipped when its href is null, while the to end is always added.
                if (prli.FromHref != null)
                {
                    Locator locFrom = new Locator { Href = prli.FromHref, Label = prli.FromLabel };
                    Boolean isFound1 = true;
                    foreach (Locator tempLoc in locators)
                    {
                        if (tempLoc.Label == locFrom.Label)
                        {
                            isFound1 = false;
                            break;
                        }
                    }
                    if (isFound1)
                        locators.Add(locFrom);
                }

                Locator locTo = new Locator { Href = prli.ToHref, Label = prli.ToLabel };
                Boolean isFound2 = true;
                foreach (Locator tempLoc in locators)
                {
                    if (tempLoc.Label == locTo.Label)
                    {
                        isFound2 = false;
                        break;
                    }
                }
                if (isFound2)
                    locators.Add(locTo);
            }
            return locators;
        }
        #endregion
    }
}
