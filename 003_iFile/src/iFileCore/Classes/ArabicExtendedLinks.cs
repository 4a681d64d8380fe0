/*
 * Builds pairs of labels from the generic linkbases of the loaded taxonomy. Each generic arc in
 * language "en" is paired with the first arc in language "ms" that has the same from-href, and the
 * English text is used again when no such arc exists. Pairs are keyed by English text, so arcs
 * that repeat a label merge into one entry. The other methods use the pairs held in
 * CommonData._LABELDESC to rename tree nodes and the worksheet cell D1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using System.Windows;
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;


namespace iFile.iFileCore.Classes
{

    class ArabicExtendedLinks
    {

        /// <summary>
        /// Returns one entry per distinct English label value. The first arc seen for a label fixes
        /// its ExtendedLinkName, but a later arc can still replace ArLabel and Lang when it has a
        /// non-blank "ms" label.
        /// </summary>
        public static List<LabelDescripttion> GetGenericLabelDescription()
        {
            List<LabelDescripttion> collectionData = new List<LabelDescripttion>();
            // ExtendedLinkName comes from these roles: the RoleUri of the role whose Id equals the
            // element id of the arc's from-href, or null when no role matches.
            List<RoleType> roles = new TaxonomyManaging().GetRoleTypesFromEntryPoint();
            foreach (GenericLinkbaseData data in TaxonomyManaging._DTS.GenericLinkbaseData)
            {
                List<GenericArc> result = data.genericArcs.FindAll(p => p.Language == "en");
                foreach (GenericArc arc in result)
                {
                    // The "ms" label is searched for across all generic linkbases, not only the
                    // one being iterated.
                    string val = GetArabicLabel(arc.FromHref);
                    LabelDescripttion collection = collectionData.Find(p => p.EngLabel == arc.LabelValue);
                    if (collection == null)
                    {
                        // With no "ms" label, ArLabel repeats the English text and Lang stays
                        // "en". For example, an arc labelled "Balance sheet" with no match gives
                        // ArLabel "Balance sheet" and Lang "en".
                        collection = new LabelDescripttion() { EngLabel = arc.LabelValue, ArLabel = String.IsNullOrEmpty(val) ? arc.LabelValue : val, Lang = String.IsNullOrEmpty(val) ? arc.Language : "ms", ExtendedLinkName = roles.Where(r => r.Id == arc.FromHref.ElementId()).Select(r => r.RoleUri).FirstOrDefault() };
                        collectionData.Add(collection);
                    }
                    else
                    {
                        // A value that is only whitespace is ignored here, although the new-entry
                        // branch accepts any non-empty value.
                        if (!String.IsNullOrEmpty(val) && (!String.IsNullOrEmpty(val.Trim())))
                        {
                            collection.ArLabel = val;
                            collection.Lang = "ms";
                        }

                    }

                }
            }
            return collectionData;
        }

        /// <summary>
        /// Returns the label of the first arc, in linkbase order, whose language is "ms" and whose
        /// from-href equals hrefValue. Returns an empty string when no arc matches.
        /// </summary>
        private static string GetArabicLabel(string hrefValue)
        {
            string label = "";
            foreach (GenericLinkbaseData data in TaxonomyManaging._DTS.GenericLinkbaseData)
            {
                GenericArc result = data.genericArcs.Find(p => p.Language == "ms" && p.FromHref == hrefValue);
                if (result != null)
                {
                    return result.LabelValue;
                }
            }
            return label;
        }
        /// <summary>
        /// change the TreeViewChild controls
        /// </summary>
        /// <param name="TreeNodes"></param>
        public static void UpdateChildTexts(ref List<TreeNode> TreeNodes)
        {
            // Only the direct children of each given node are renamed; the top-level nodes and
            // deeper levels keep their text. Each child's text is matched against ArLabel and
            // replaced with that entry's EngLabel.
            foreach (TreeNode node in TreeNodes)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    LabelDescripttion ld = CommonData._LABELDESC.Find(p => p.ArLabel == child.Text);
                    child.Text = ld.EngLabel;
                }
            }
        }
        /// <summary>
        /// change the KeyValue
        /// </summary>
        /// <param name="ws"></param>
        public static void SetArabicLabel(Worksheet ws)
        {

            LabelDescripttion extended1 = new LabelDescripttion();
            // Cell D1 holds the label being switched. With tool language "en" its text is matched
            // by EngLabel and replaced with ArLabel; otherwise it is matched by ArLabel and
            // replaced with EngLabel.
            if (CommonData._ToolLanguage == "en")
            {
                ws.Select(Type.Missing);
                var EngExtLinkName = ws.Range["D1"].Value2.ToString();
                extended1 =CommonData._LABELDESC.Find(p => p.EngLabel == EngExtLinkName);
               
                ws.Range["D1"].Value2 = extended1.ArLabel;
            }
            else
            {
                ws.Select(Type.Missing);
                var ArbExtLinkName = ws.Range["D1"].Value2.ToString();
                 extended1 =CommonData._LABELDESC.Find(p => p.ArLabel == ArbExtLinkName);
                ws.Range["D1"].Value2 = extended1.EngLabel;
            }
          

        }


    }
    public partial class LabelDescripttion
    {
        string engLabel, arLabel;

        public string EngLabel
        {
            get { return engLabel; }
            set { engLabel = value; }
        }

        public string ArLabel
        {
            get { return arLabel; }
            set { arLabel = value; }
        }
    }

}
