using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// The extension presentation linkbase of an imported (or migrated, or switched) filing. Once
    /// loaded it is kept for the whole import: the sheets are then built in its order (primary
    /// elements and domain members), and its FillData/FullView comments tell which extended
    /// links had data and which were in full view. ClearPresentation ends the import.
    /// </summary>
    class ImportExtensionPresentation
    {
        private static PresentationLinkbase s_ExtPresentation = null;

        private const string PresentationLinkbaseRefRole = "http://www.xbrl.org/2003/role/presentationLinkbaseRef";
        private const string XLinkNamespace = "http://www.w3.org/1999/xlink";

        public static bool IsPresentationLoaded()
        {
            return s_ExtPresentation != null;
        }

        public static void ClearPresentation()
        {
            s_ExtPresentation = null;
        }

        /// <summary>
        /// Loads the presentation linkbase file at presPath.
        /// </summary>
        public void LoadPresentation(string presPath)
        {
            LoadExtendedPresentation(presPath);
        }

        /// <summary>
        /// Loads the presentation linkbase of an instance's extension schema: schemaFile is the
        /// instance's schemaRef, relative to the instance. A schema that is not beside the
        /// instance (a standard entry point) or that refers to no presentation linkbase has no
        /// extension presentation, and none stays loaded.
        /// </summary>
        public void LoadPresentation(string schemaFile, string instancePath)
        {
            ClearPresentation();
            if (string.IsNullOrEmpty(schemaFile) || string.IsNullOrEmpty(instancePath))
            {
                return;
            }

            string instanceFolder = Path.GetDirectoryName(instancePath);
            string schemaPath = Path.IsPathRooted(schemaFile) ? schemaFile : Path.Combine(instanceFolder, schemaFile);
            if (!File.Exists(schemaPath))
            {
                return;
            }

            XDocument schema = XDocument.Load(schemaPath);
            foreach (XElement linkbaseRef in schema.Descendants())
            {
                if (linkbaseRef.Name.LocalName != "linkbaseRef")
                {
                    continue;
                }
                string role = (string)linkbaseRef.Attribute(XName.Get("role", XLinkNamespace));
                string href = (string)linkbaseRef.Attribute(XName.Get("href", XLinkNamespace));
                if (role == PresentationLinkbaseRefRole && !string.IsNullOrEmpty(href))
                {
                    string presPath = Path.Combine(Path.GetDirectoryName(schemaPath), href);
                    if (File.Exists(presPath))
                    {
                        LoadExtendedPresentation(presPath);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Reads the presentation linkbase file and keeps it as the loaded extension presentation.
        /// A filing generated without an extension has no such file (the path names its folder):
        /// then none stays loaded.
        /// </summary>
        public void LoadExtendedPresentation(string presentationFile)
        {
            ClearPresentation();
            if (!File.Exists(presentationFile))
            {
                return;
            }
            PresentationLinkbase linkbase = new PresentationClasses().ReadPresentationLinkbase(presentationFile);
            linkbase.FileName = presentationFile;
            s_ExtPresentation = linkbase;
        }

        /// <summary>
        /// The loaded link of the extended link role, matched on the whole role URI or else on its
        /// last part; null when there is none.
        /// </summary>
        public PresentationLink GetPresentationLinkForELR(string linkName)
        {
            if (s_ExtPresentation == null || string.IsNullOrEmpty(linkName))
            {
                return null;
            }
            PresentationLink link = s_ExtPresentation.PresentationLinks.Find(p => p.Role == linkName);
            if (link == null)
            {
                string elrPart = linkName.ElrPart();
                link = s_ExtPresentation.PresentationLinks.Find(p => !string.IsNullOrEmpty(p.Role) && p.Role.ElrPart() == elrPart);
            }
            return link;
        }

        /// <summary>
        /// True when the loaded presentation has a link whose role ends in elrPart.
        /// </summary>
        public bool HasExtendedLinkPart(string elrPart)
        {
            return s_ExtPresentation != null && s_ExtPresentation.PresentationLinks.Exists(p => !string.IsNullOrEmpty(p.Role) && p.Role.ElrPart() == elrPart);
        }

        public bool HasFillDataComment()
        {
            return s_ExtPresentation != null && s_ExtPresentation.HasFillDataComment;
        }

        /// <summary>
        /// True when the FillData comment lists the extended link part as one that had data.
        /// </summary>
        public bool HasDataAsPerPresFillDataComment(string elrPart)
        {
            return HasFillDataComment() && s_ExtPresentation.FilledDataElrs.Contains(elrPart);
        }

        public bool HasFullViewComment()
        {
            return s_ExtPresentation != null && s_ExtPresentation.HasFullViewComment;
        }

        /// <summary>
        /// True when the FullView comment lists the extended link part as one shown in full view.
        /// </summary>
        public bool HasFullViewAsPerPresFullViewComment(string elrPart)
        {
            return HasFullViewComment() && s_ExtPresentation.FullViewElrs.Contains(elrPart);
        }

        /// <summary>
        /// The domain members of each dimension of the hypercube in the link, in presentation
        /// order: dimension href to the hrefs of every member below it. Empty when the hypercube
        /// is not in the link.
        /// </summary>
        public Dictionary<string, List<string>> GetFlatExtHypercubeElements(PresentationLink prePreLink, string hycHref)
        {
            Dictionary<string, List<string>> dimensionDomains = new Dictionary<string, List<string>>();
            PresentationArc hypercubeArc = FindArc(prePreLink.PresArcs, hycHref.ElementId(), null);
            if (hypercubeArc == null)
            {
                return dimensionDomains;
            }

            foreach (PresentationArc dimensionArc in hypercubeArc.Children)
            {
                List<string> domains = new List<string>();
                FlattenHrefs(dimensionArc.Children, domains);
                dimensionDomains[dimensionArc.ToHref] = domains;
            }
            return dimensionDomains;
        }

        /// <summary>
        /// Puts the members of each dimension in the order of the extension presentation
        /// (matched on element id). The members it does not have follow in their own order when
        /// switching views; for an import they are left out, so the layout is the filed one.
        /// A dimension the extension has no members for is left as it is.
        /// </summary>
        public void GetReoderedDomainList(ref Dictionary<string, List<string>> dimDomArcs, Dictionary<string, List<string>> lstOfDimensionDomains, bool isFromSwitchView)
        {
            Dictionary<string, List<string>> extByDimensionId = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, List<string>> extDimension in lstOfDimensionDomains)
            {
                extByDimensionId[extDimension.Key.ElementId()] = extDimension.Value;
            }

            Dictionary<string, List<string>> reordered = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, List<string>> dimension in dimDomArcs)
            {
                List<string> extDomains;
                if (!extByDimensionId.TryGetValue(dimension.Key.ElementId(), out extDomains) || extDomains.Count == 0)
                {
                    reordered.Add(dimension.Key, dimension.Value);
                    continue;
                }

                List<string> rest = new List<string>(dimension.Value);
                List<string> ordered = new List<string>();
                foreach (string extDomain in extDomains)
                {
                    string extDomainId = extDomain.ElementId();
                    string domain = rest.Find(p => p.ElementId() == extDomainId);
                    if (domain != null)
                    {
                        ordered.Add(domain);
                        rest.Remove(domain);
                    }
                }
                if (isFromSwitchView || ordered.Count == 0)
                {
                    ordered.AddRange(rest);
                }
                reordered.Add(dimension.Key, ordered);
            }
            dimDomArcs = reordered;
        }

        /// <summary>
        /// The primary elements below the layout's abstract root in the link, in presentation
        /// order, with their label role and indent level. absPrimEl is the "::" path of
        /// href@label parts whose last part is the layout's root. Empty when the root is not in
        /// the link.
        /// </summary>
        public List<PrimaryElement> GetFlatExtPrimaryElements(PresentationLink prePreLink, string absPrimEl)
        {
            List<PrimaryElement> primaryElements = new List<PrimaryElement>();
            if (string.IsNullOrEmpty(absPrimEl))
            {
                return primaryElements;
            }

            string[] pathParts = System.Text.RegularExpressions.Regex.Split(absPrimEl, LayoutTreeNode.AbsPrimElSplStr);
            PrimaryElement root = new PrimaryElement();
            root.SetElHrfLabRol(pathParts[pathParts.Length - 1]);

            PresentationArc rootArc = FindArc(prePreLink.PresArcs, root.ElHref.ElementId(), root.LabelRole);
            if (rootArc == null)
            {
                rootArc = FindArc(prePreLink.PresArcs, root.ElHref.ElementId(), null);
            }
            if (rootArc == null)
            {
                return primaryElements;
            }
            FlattenPrimaryElements(rootArc, 0, primaryElements);
            return primaryElements;
        }

        /// <summary>
        /// Sorts the children of every node of the layout tree into the order of the extension's
        /// primary elements (matched on element id and label role). Nodes the extension does not
        /// have follow, in their own order.
        /// </summary>
        public TreeNode GetPrimaryReoderedTreeNode(TreeNode clonedTrn, List<PrimaryElement> lstOfPrimaryElements)
        {
            ReorderChildren(clonedTrn, lstOfPrimaryElements);
            return clonedTrn;
        }

        #region Helpers

        private static PresentationArc FindArc(List<PresentationArc> arcs, string elementId, string labelRole)
        {
            foreach (PresentationArc arc in arcs)
            {
                if (arc.ToHref != null && arc.ToHref.ElementId() == elementId && (labelRole == null || arc.PreferredLabel == labelRole))
                {
                    return arc;
                }
                PresentationArc found = FindArc(arc.Children, elementId, labelRole);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void FlattenHrefs(List<PresentationArc> arcs, List<string> hrefs)
        {
            foreach (PresentationArc arc in arcs)
            {
                hrefs.Add(arc.ToHref);
                FlattenHrefs(arc.Children, hrefs);
            }
        }

        private static void FlattenPrimaryElements(PresentationArc parentArc, int indentLevel, List<PrimaryElement> primaryElements)
        {
            foreach (PresentationArc arc in parentArc.Children)
            {
                PrimaryElement primaryElement = new PrimaryElement();
                primaryElement.ElHref = arc.ToHref;
                primaryElement.LabelRole = arc.PreferredLabel;
                primaryElement.IndentLevel = indentLevel;
                primaryElement.ParentElement = parentArc.ToHref;
                primaryElements.Add(primaryElement);
                FlattenPrimaryElements(arc, indentLevel + 1, primaryElements);
            }
        }

        private static int PositionInExtension(TreeNode node, List<PrimaryElement> lstOfPrimaryElements)
        {
            PresentationArc prArc = node.Tag as PresentationArc;
            if (prArc == null)
            {
                return -1;
            }
            string elementId = prArc.ToHref.ElementId();
            int position = lstOfPrimaryElements.FindIndex(p => p.ElHref.ElementId() == elementId && p.LabelRole == prArc.PreferredLabel);
            if (position < 0)
            {
                position = lstOfPrimaryElements.FindIndex(p => p.ElHref.ElementId() == elementId);
            }
            return position;
        }

        private static void ReorderChildren(TreeNode node, List<PrimaryElement> lstOfPrimaryElements)
        {
            List<TreeNode> children = new List<TreeNode>();
            foreach (TreeNode child in node.Nodes)
            {
                children.Add(child);
            }

            List<TreeNode> listed = children.FindAll(p => PositionInExtension(p, lstOfPrimaryElements) >= 0).OrderBy(p => PositionInExtension(p, lstOfPrimaryElements)).ToList();
            List<TreeNode> notListed = children.FindAll(p => PositionInExtension(p, lstOfPrimaryElements) < 0);

            node.Nodes.Clear();
            foreach (TreeNode child in listed)
            {
                node.Nodes.Add(child);
            }
            foreach (TreeNode child in notListed)
            {
                node.Nodes.Add(child);
            }
            foreach (TreeNode child in children)
            {
                ReorderChildren(child, lstOfPrimaryElements);
            }
        }

        #endregion
    }
}
