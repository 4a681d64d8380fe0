using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Company labels of an imported filing, read from the label linkbase that came with it.
    /// </summary>
    internal static class ImpLblLinkBase
    {
        private const string LabelLinkbaseRefRole = "http://www.xbrl.org/2003/role/labelLinkbaseRef";
        private const string StandardLabelRole = "http://www.xbrl.org/2003/role/label";

        private static List<LabelArc> _LabelArcs = new List<LabelArc>();

        /// <summary>
        /// Reads the label linkbases the given company schema refers to. The labels read before are
        /// dropped.
        /// </summary>
        public static void ReadLabelLinkBase(string schemaPath)
        {
            _LabelArcs = new List<LabelArc>();
            if (!File.Exists(schemaPath))
                return;

            XNamespace link = "http://www.xbrl.org/2003/linkbase";
            XNamespace xlink = "http://www.w3.org/1999/xlink";
            XDocument xsd = XDocument.Load(schemaPath);
            foreach (XElement lbRef in xsd.Descendants(link + "linkbaseRef"))
            {
                if ((string)lbRef.Attribute(xlink + "role") == LabelLinkbaseRefRole)
                {
                    ReadLabels(Path.Combine(Path.GetDirectoryName(schemaPath), (string)lbRef.Attribute(xlink + "href")));
                }
            }
        }

        /// <summary>
        /// Reads one label linkbase file. The labels read before are dropped.
        /// </summary>
        public static void ReadLabelLinkBaseFromFile(string path)
        {
            _LabelArcs = new List<LabelArc>();
            if (File.Exists(path))
                ReadLabels(path);
        }

        private static void ReadLabels(string path)
        {
            LabelLinkbase lblLinkbase = new LabelClasses().ReadLabelLinkbase(path);
            foreach (LabelLink lblLink in lblLinkbase.LabelLinks)
            {
                _LabelArcs.AddRange(lblLink.LabArcs.FindAll(arc => arc.Use));
            }
        }

        /// <summary>
        /// The company label of the element with the given role, or null when the imported
        /// linkbase has none. Elements are matched by their id, the part of the href after '#'.
        /// </summary>
        public static string GetLabelValue(string href, string role)
        {
            if (string.IsNullOrEmpty(href))
                return null;
            string elId = href.ElId();
            LabelArc lblArc = _LabelArcs.Find(arc => arc.Role == role && arc.FromHref != null && arc.FromHref.ElId() == elId);
            return lblArc == null ? null : lblArc.LabelValue;
        }

        /// <summary>
        /// The company label of a primary element, in the label role it is shown with.
        /// </summary>
        public static string GetLabelValue(PrimaryElement prmEle)
        {
            if (prmEle == null)
                return null;
            return GetLabelValue(prmEle.ElHref, string.IsNullOrEmpty(prmEle.LabelRole) ? StandardLabelRole : prmEle.LabelRole);
        }
    }
}
