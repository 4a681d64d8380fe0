using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Minimum tagging: for some extended links only a minimum list of elements (and of domain
    /// members per hypercube) has to be reported. The lists come from the "MinimumTagging" XML
    /// (MinimumTagSheets) and are kept in CommonData.SheetMinTag. This class answers whether a
    /// link has such a list, cuts a layout's presentation tree down to it, and marks its elements
    /// in trees and tables.
    /// </summary>
    class MinimumTaggingBL
    {
        private TaxonomyManaging txm = new TaxonomyManaging();

        /// <summary>
        /// Loads the minimum tagging lists into CommonData.SheetMinTag. Without the XML there are
        /// no lists.
        /// </summary>
        public static void GetMinimumTaggingXml()
        {
            XDocument xDoc = CommonData.GetXml(FolderSettingKeys.MinimumTagging);
            if (xDoc == null)
            {
                CommonData.SheetMinTag = new MinimumTagSheets { Items = new List<MinimumTagSheetsMinimumTagSheet>() };
                return;
            }

            using (StringReader reader = new StringReader(xDoc.ToString()))
            {
                CommonData.SheetMinTag = (MinimumTagSheets)new XmlSerializer(typeof(MinimumTagSheets)).Deserialize(reader);
            }
            if (CommonData.SheetMinTag.Items == null)
            {
                CommonData.SheetMinTag.Items = new List<MinimumTagSheetsMinimumTagSheet>();
            }
        }

        /// <summary>
        /// True when the extended link (a role URI, or its last part) has a minimum tagging list;
        /// minTagSheet is then that list.
        /// </summary>
        public bool IsMinimumTaggingPresentInExtLink(string extLink, ref MinimumTagSheetsMinimumTagSheet minTagSheet)
        {
            minTagSheet = null;
            if (CommonData.SheetMinTag == null || CommonData.SheetMinTag.Items == null || string.IsNullOrEmpty(extLink))
            {
                return false;
            }

            string elrPart = extLink.ElrPart();
            minTagSheet = CommonData.SheetMinTag.Items.Find(p => !string.IsNullOrEmpty(p.ExtLink) && (p.ExtLink == extLink || p.ExtLink.ElrPart() == elrPart));
            return minTagSheet != null;
        }

        /// <summary>
        /// The minimum domain members of each dimension of the hypercube on the sheet, as
        /// dimension href to member hrefs; null when the sheet's link has no such list.
        /// </summary>
        public Dictionary<string, List<string>> GetDomainListForMinTagForHighlighting(string hycHref, string sheetName)
        {
            if (string.IsNullOrEmpty(hycHref))
            {
                return null;
            }

            SheetDetails sheetDetails = new SheetDetails(sheetName);
            MinimumTagSheetsMinimumTagSheet minTagSheet = null;
            if (!IsMinimumTaggingPresentInExtLink(sheetDetails.ExtendedLink, ref minTagSheet) || minTagSheet.DimensionDefault == null)
            {
                return null;
            }

            string hycId = hycHref.ElementId();
            MinimumTagSheetsMinimumTagSheetDimensionDefault defDim = minTagSheet.DimensionDefault.Find(p => p.HyperCube == hycId);
            if (defDim == null || defDim.Dimension == null)
            {
                return null;
            }

            Dictionary<string, List<string>> dimDomains = new Dictionary<string, List<string>>();
            foreach (MinimumTagSheetsMinimumTagSheetDimensionDefaultDimension dimension in defDim.Dimension)
            {
                List<string> domains = new List<string>();
                if (dimension.Domain != null)
                {
                    foreach (MinimumTagSheetsMinimumTagSheetDimensionDefaultDimensionDomain domain in dimension.Domain)
                    {
                        domains.Add(txm.GetHrefById(domain.Id));
                    }
                }
                dimDomains[txm.GetHrefById(dimension.Id)] = domains;
            }
            return dimDomains;
        }

        /// <summary>
        /// Cuts a layout's tree down to the minimum elements: a node stays when it is a minimum
        /// element, has one below it, or is a hypercube or tuple (whose dimensions stay whole).
        /// The node becomes null when no minimum element is left in the layout.
        /// </summary>
        public void GetMinimumTaggingLayout(ref TreeNode node, List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement, string absPrimEl, int rowsToHide)
        {
            if (node == null || lstMinElement == null)
            {
                node = null;
                return;
            }

            if (!PruneToMinimumElements(node, lstMinElement))
            {
                node = null;
            }
        }

        /// <summary>
        /// Marks (checks) the node of the element with this id and label role in the tree, or
        /// clears the mark when unmark is set. A label role left empty matches any role.
        /// </summary>
        public void GetTreenodeForElement(ref TreeNode actNode, string elementId, string labelRole, bool unmark)
        {
            foreach (TreeNode found in FindNodesForElement(actNode, elementId, labelRole))
            {
                found.Checked = !unmark;
            }
        }

        /// <summary>
        /// For each row (forLeft) or column of the table built from the tree, in the order the
        /// sheet writes them, whether its element was marked by GetTreenodeForElement. Hypercube
        /// and tuple parts are left out, as the table leaves them out; columns skip abstract
        /// elements, as the table does.
        /// </summary>
        public void SetPrimaryListsFromTreenodeForMinTagInFullView(TreeNode actNode, ref Dictionary<int, bool> lstImportantCols, bool forLeft)
        {
            lstImportantCols = new Dictionary<int, bool>();
            if (actNode.Tag != null)
            {
                FillImportantList(actNode, lstImportantCols, forLeft);
            }
            else
            {
                foreach (TreeNode child in actNode.Nodes)
                {
                    FillImportantList(child, lstImportantCols, forLeft);
                }
            }
        }

        /// <summary>
        /// Shows the minimum elements in a presentation tree view: their nodes are coloured light
        /// green. With onlyMinimum set, the other elements are taken out of the tree.
        /// </summary>
        public void SetMinimumTaggingTreeView(TreeNode rootNode, List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement, Worksheet ws, bool onlyMinimum)
        {
            if (rootNode == null || lstMinElement == null)
            {
                return;
            }
            if (onlyMinimum)
            {
                PruneToMinimumElements(rootNode, lstMinElement);
            }
            ColourMinimumNodes(rootNode, lstMinElement);
        }

        /// <summary>
        /// Splits the nodes of layout layoutIndex of the sheet into the minimum elements to keep
        /// ("Add") and the other elements ("Delete"). isAbsPrimEl tells whether the layout's
        /// abstract root (absPrimEl, a "::" path of href@label parts) stays, that is, whether
        /// any minimum element is in the layout.
        /// </summary>
        public Dictionary<string, List<TreeNode>> GetElementsAddDeleteInLayout(ref TreeNode trn, Worksheet ws, int layoutIndex, string absPrimEl, ref bool isAbsPrimEl, int rowsToHide)
        {
            Dictionary<string, List<TreeNode>> addDelete = new Dictionary<string, List<TreeNode>>();
            addDelete.Add("Add", new List<TreeNode>());
            addDelete.Add("Delete", new List<TreeNode>());

            SheetDetails sheetDetails = new SheetDetails(ws.Name);
            MinimumTagSheetsMinimumTagSheet minTagSheet = null;
            if (!IsMinimumTaggingPresentInExtLink(sheetDetails.ExtendedLink, ref minTagSheet) || minTagSheet.Element == null)
            {
                isAbsPrimEl = false;
                return addDelete;
            }

            SplitAddDelete(trn, minTagSheet.Element, addDelete);
            isAbsPrimEl = addDelete["Add"].Count > 0;
            return addDelete;
        }

        #region Helpers

        private static bool IsMinimumElement(PresentationArc prArc, List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement)
        {
            string elementId = prArc.ToHref.ElementId();
            return lstMinElement.Exists(p => p.Id == elementId && (string.IsNullOrEmpty(p.LabelRole) || p.LabelRole == prArc.PreferredLabel));
        }

        private bool IsHypercubeOrTuple(PresentationArc prArc)
        {
            XsdElement element = txm.GetElementDetailByHref(prArc.ToHref);
            return element != null && (element.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem" || element.SubstitutionGroup == "http://www.xbrl.org/2003/instance:tuple");
        }

        /// <summary>
        /// Removes the children that hold no minimum element; true when a minimum element is at
        /// or below the node.
        /// </summary>
        private bool PruneToMinimumElements(TreeNode node, List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement)
        {
            PresentationArc prArc = node.Tag as PresentationArc;
            bool isMinimum = prArc != null && IsMinimumElement(prArc, lstMinElement);
            bool hasMinimumBelow = false;
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeNode child = node.Nodes[i];
                PresentationArc childArc = child.Tag as PresentationArc;
                if (childArc != null && IsHypercubeOrTuple(childArc))
                {
                    continue;
                }
                if (PruneToMinimumElements(child, lstMinElement))
                {
                    hasMinimumBelow = true;
                }
                else
                {
                    child.Remove();
                    i--;
                }
            }
            return isMinimum || hasMinimumBelow;
        }

        private List<TreeNode> FindNodesForElement(TreeNode node, string elementId, string labelRole)
        {
            List<TreeNode> found = new List<TreeNode>();
            PresentationArc prArc = node.Tag as PresentationArc;
            if (prArc != null && prArc.ToHref.ElementId() == elementId && (string.IsNullOrEmpty(labelRole) || prArc.PreferredLabel == labelRole))
            {
                found.Add(node);
            }
            foreach (TreeNode child in node.Nodes)
            {
                found.AddRange(FindNodesForElement(child, elementId, labelRole));
            }
            return found;
        }

        private void FillImportantList(TreeNode node, Dictionary<int, bool> lstImportantCols, bool forLeft)
        {
            PresentationArc prArc = node.Tag as PresentationArc;
            if (prArc == null || IsHypercubeOrTuple(prArc))
            {
                return;
            }

            bool add = true;
            if (!forLeft)
            {
                XsdElement element = txm.GetElementDetailByHref(prArc.ToHref);
                add = element == null || !element.IsAbstract;
            }
            if (add)
            {
                lstImportantCols.Add(lstImportantCols.Count, node.Checked);
            }
            foreach (TreeNode child in node.Nodes)
            {
                FillImportantList(child, lstImportantCols, forLeft);
            }
        }

        private void ColourMinimumNodes(TreeNode node, List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement)
        {
            PresentationArc prArc = node.Tag as PresentationArc;
            if (prArc != null && IsMinimumElement(prArc, lstMinElement))
            {
                node.BackColor = Color.LightGreen;
            }
            foreach (TreeNode child in node.Nodes)
            {
                ColourMinimumNodes(child, lstMinElement);
            }
        }

        private void SplitAddDelete(TreeNode node, List<MinimumTagSheetsMinimumTagSheetElement> lstMinElement, Dictionary<string, List<TreeNode>> addDelete)
        {
            PresentationArc prArc = node.Tag as PresentationArc;
            if (prArc != null)
            {
                if (IsHypercubeOrTuple(prArc))
                {
                    return;
                }
                addDelete[IsMinimumElement(prArc, lstMinElement) ? "Add" : "Delete"].Add(node);
            }
            foreach (TreeNode child in node.Nodes)
            {
                SplitAddDelete(child, lstMinElement, addDelete);
            }
        }

        #endregion
    }
}
