/*
 * Reads the column layout of one named annexure from AnnextureFormat.xml in the common directory.
 * The columns go into a static list of AnnextureTemplateElement entries, one for each Element
 * child of the matching TemplateDetails node. After the read, the first and last column values
 * found are published to CommonData. Constructing AnnextureTemplateDetails empties the shared
 * list, and each read appends to it.
 */
using FilingInformation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    public class AnnextureTemplateDetails
    {
        public AnnextureTemplateDetails()
        {
            // The list is static, so this reset affects every caller and drops the results of
            // earlier reads.
            _AnnextureTemplateElement = new List<AnnextureTemplateElement>();
        }
        public static List<AnnextureTemplateElement> _AnnextureTemplateElement = new List<AnnextureTemplateElement>();
        public static void ReadAnnextureTemplateDetails(string AnnextureName)
        {
            string xmlfile = Constant.CommonDir + "AnnextureFormat.xml";
            // With no file, both the list and CommonData stay as they were.
            if (!File.Exists(xmlfile))
                return;
            XDocument xdoc = XDocument.Load(xmlfile);

            foreach (var ele in xdoc.Root.Elements("TemplateDetails"))
            {
                /*<TemplateDetails AnnextureName="BoardOfDirector">
                    <Element ColNo="A" EngHeaderLabel="lessBtn" BmHeaderLabel="lessBtn" dropdownItem="" IsDynamic="false" />*/
                string _AnnextureName = ele.Attribute("AnnextureName").Value;
                // Names must match exactly, with case counted. Every matching TemplateDetails node
                // adds its columns.
                if (_AnnextureName!=null&& _AnnextureName== AnnextureName)
                {
                    foreach(var _ele in ele.Elements("Element"))
                    {
                        AnnextureTemplateElement item = new AnnextureTemplateElement();
                        item.ColNo= _ele.Attribute("ColNo").Value;
                        item.EngHeaderLabel = _ele.Attribute("EngHeaderLabel").Value;
                        item.BmHeaderLabel = _ele.Attribute("BmHeaderLabel").Value;
                        item.dropdownItem = _ele.Attribute("dropdownItem").Value;
                        // Convert.ToBoolean accepts true or false in any letter case, with
                        // surrounding spaces allowed. Any other text throws FormatException.
                        item.IsDynamic = Convert.ToBoolean(_ele.Attribute("IsDynamic").Value);
                        _AnnextureTemplateElement.Add(item);
                    }
                }
            }
            // Columns keep file order. For elements A through F, the first column is A and the
            // last is F. With no elements, CommonData is left untouched.
            if (_AnnextureTemplateElement.Count > 0)
            {
                CommonData._AnnextureLastColumnm = _AnnextureTemplateElement.Last().ColNo;
                CommonData._AnnextureFirstColumnname = _AnnextureTemplateElement.First().ColNo;
            }
        }
    }

    public class AnnextureTemplateElement
    {
        private string _ColNo { get; set; }
        private string _EngHeaderLabel { get; set; }
        private string _BmHeaderLabel; 
        private string _dropdownItem; 
        private bool _IsDynamic;

        public string ColNo { get { return _ColNo; } set { _ColNo = value; } }
        public string EngHeaderLabel { get { return _EngHeaderLabel; } set { _EngHeaderLabel = value; } }
        public string BmHeaderLabel { get { return _BmHeaderLabel; } set { _BmHeaderLabel = value; } }
        public string dropdownItem { get { return _dropdownItem; } set { _dropdownItem = value; } }
        public bool IsDynamic { get { return _IsDynamic; } set { _IsDynamic = value; } }
    }
}
