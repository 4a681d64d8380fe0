/*
 * Finds the formula linkbase entries for a schema in an XML mapping file. GetFormulaLinkbaseFile
 * reads the mapping's root children as taxonomies and selects one whose path text occurs in the
 * schema path. It returns that taxonomy with one FormulaLinkbase per child element, and the other
 * classes hold these results and the formula processing inputs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    public class FormulaProcessorInputManipulation
    {
        private string _InstanceDocPath;

        public string InstanceDocPath
        {
            get { return _InstanceDocPath; }
            set { _InstanceDocPath = value; }
        }

        private string _SchemaDocPath;

        public string SchemaDocPath
        {
            get { return _SchemaDocPath; }
            set { _SchemaDocPath = value; }
        }
        private List<string> _NonDimFormulaDocPathList;

        public List<string> NonDimFormulaDocPathList
        {
            get { return _NonDimFormulaDocPathList; }
            set { _NonDimFormulaDocPathList = value; }
        }
        private List<DimFormula> _FormulaDocPathList;

        public List<DimFormula> FormulaDocPathList
        {
            get { return _FormulaDocPathList; }
            set { _FormulaDocPathList = value; }
        }

        /// <summary>
        /// Only the text of xsdPath is used, while the file at xmlPath is loaded. If no taxonomy
        /// matches, the returned Taxonomy has a null year and path and an empty list. If several
        /// match, the last one wins.
        /// </summary>
        public Taxonomy GetFormulaLinkbaseFile(string xsdPath, string xmlPath)
        {
            XDocument xml1 = XDocument.Load(xmlPath);
            Taxonomy taxval = new Taxonomy();
            List<Taxonomy> taxlist = new List<Taxonomy>();
            foreach (var val in xml1.Root.Elements())
            {
                Taxonomy tx = new Taxonomy();
                List<FormulaLinkbase> frmlnk = new List<FormulaLinkbase>();
                tx.year = val.Attribute("year").Value;
                tx.path = val.Attribute("path").Value;
                // Replace changes xsdPath only when tx.path occurs in it, case-sensitively: a path
                // of "ifrs" matches "C:\tax\ifrs\a.xsd". An empty path attribute makes Replace
                // throw an ArgumentException.
                string path = xsdPath.Replace(tx.path, "");
                if (path != xsdPath)
                {
                    foreach (var pathval in val.Elements())
                    {
                        FormulaLinkbase frmlval = new FormulaLinkbase();
                        // isdim keeps the attribute text as it is, unparsed. A child without
                        // IsDimensional, or any taxonomy element without year or path, ends in a
                        // NullReferenceException.
                        frmlval.isdim = pathval.Attribute("IsDimensional").Value;
                        frmlval.xmlpath = pathval.Value;
                        frmlnk.Add(frmlval);
                    }
                    tx.lfrmlnkbs = frmlnk;
                    taxval = tx;

                }                
                taxlist.Add(tx);               
            }
            return taxval;
        }
    }

    public class DimFormula
    {
        private List<string> _DefinitionLinkbasePath;

        public List<string> DefinitionLinkbasePath
        {
            get { return _DefinitionLinkbasePath; }
            set { _DefinitionLinkbasePath = value; }
        }

        private string _FormulaDocPathList;

        public string FormulaDocPathList
        {
            get { return _FormulaDocPathList; }
            set { _FormulaDocPathList = value; }
        }
    }

    public class FormulaProcessorMapping
    {
        // taxonomy va elements
        private List<Taxonomy> _ltax;

        public List<Taxonomy> ltax
        {
            get { return _ltax; }
            set { _ltax = value; }
        }
        public FormulaProcessorMapping()
        {
            ltax = new List<Taxonomy>();
        }
    }
    public class Taxonomy
    {
        public string year;
        public string path;
        // frml lnkbs va elements
        private List<FormulaLinkbase> _lfrmlnkbs;

        public List<FormulaLinkbase> lfrmlnkbs
        {
            get { return _lfrmlnkbs; }
            set { _lfrmlnkbs = value; }
        }
        /// <summary>
        /// Starting with an empty list lets callers iterate lfrmlnkbs even on the unmatched default
        /// result.
        /// </summary>
        public Taxonomy()
        {
            lfrmlnkbs = new List<FormulaLinkbase>();
        }
    }
    public class FormulaLinkbase
    {
        public string isdim;
        private string _xmlpath;
        public string xmlpath
        {
            get { return _xmlpath; }
            set { _xmlpath = value; }
        }
    }
}
