/*
 * Loads per-annexture validation rules from an XML file into static lists and applies the
 * cell-block rules to a worksheet row. The constructor resets the four shared lists.
 * ReadannextureValidationDetails then appends the rules of the matching annexture, and
 * AnnextureBlockUnBlockProcess reads _CellBlockList when a parent column's value changes. Because
 * the lists are static, every instance and caller sees the same rules, and the last constructor
 * call discards whatever was loaded before. PatternElement, CellBlockItem, ConditionalMandaotyItem
 * and ChildItem are plain holders for the parsed XML attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iFile;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using iFile.iFileCore.UI.Forms;
using System.Xml.Linq;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;


namespace iFile.iFileCore.Classes
{
    public class validationAnnexture
    {
        /// <summary>
        /// Captured once per instance from the application's active sheet at construction. The as
        /// cast leaves it null when the active sheet is not a Worksheet, for example a chart sheet.
        /// </summary>
        Microsoft.Office.Interop.Excel.Worksheet actWs = CommonData._WORKBOOK.Application.ActiveSheet as Worksheet;

        public string AnnextureName;
        /// <summary>
        /// Static, so shared by all instances. The constructor replaces all four lists with empty
        /// ones and the reader appends to them.
        /// </summary>
        public static List<PatternElement> _PatternElementList = new List<PatternElement>();
        public static List<CellBlockItem> _CellBlockList = new List<CellBlockItem>();
        public static List<ChildItem> _MandatoryList = new List<ChildItem>();
        public static List<ConditionalMandaotyItem> _ConditionalMandaotyList = new List<ConditionalMandaotyItem>();

        /// <summary>
        /// Resetting here keeps rules from an earlier annexture out. The reader never clears the
        /// lists, so reading twice without constructing again lists each rule twice.
        /// </summary>
        public validationAnnexture(string AnnextureName)
        {
            _PatternElementList = new List<PatternElement>();
            _CellBlockList = new List<CellBlockItem>();
            _MandatoryList = new List<ChildItem>();
            _ConditionalMandaotyList = new List<ConditionalMandaotyItem>();
            this.AnnextureName = AnnextureName;
        }
        /// <summary>
        /// Scans every Validation element of ValidationAnnexture.xml in the common directory. For
        /// each one whose AnnextureName equals the argument, it appends its pattern, block,
        /// conditional-mandatory and mandatory entries. A missing file loads nothing. Any attribute
        /// read through .Value must exist; otherwise Attribute returns null and the read throws a
        /// NullReferenceException.
        /// </summary>
        public static void ReadannextureValidationDetails(string AnnextureName)
        {
            string _DetailsXMLFilePath = FilingInformation.Constant.CommonDir + @"ValidationAnnexture.xml";



            if (File.Exists(_DetailsXMLFilePath))
            {
                XDocument _DetailsXML = XDocument.Load(_DetailsXMLFilePath);
                foreach (XElement ValidationXMLNode in _DetailsXML.Root.Elements("Validation"))
                {
                    string Annexturestr = ValidationXMLNode.Attribute("AnnextureName").Value;
                    // Exact, case-sensitive match, so several Validation elements with the same
                    // name all contribute to the lists.
                    if (!string.IsNullOrEmpty(Annexturestr) && Annexturestr == AnnextureName)
                    {
                        // The element name is spelt PattrenElementList here and must match the XML
                        // as written.
                        foreach (XElement PatternElementListXM1 in ValidationXMLNode.Elements("PattrenElementList"))
                        {
                            foreach (XElement PatternElement in PatternElementListXM1.Elements("PatternElement"))
                            {
                                PatternElement _item = new PatternElement();
                                _item.ColNo = PatternElement.Attribute("ColNo").Value;
                                _item.Pattern = PatternElement.Attribute("Pattern").Value;
                                _item.validation = PatternElement.Attribute("validation").Value;
                                _PatternElementList.Add(_item);
                            }
                        }
                        foreach (XElement CellBlockListXM1 in ValidationXMLNode.Elements("CellBlockList"))
                        {
                            foreach (XElement CellBlockListXM2 in CellBlockListXM1.Elements("CellBlockItem"))
                            {

                                CellBlockItem _citem = new CellBlockItem();
                                _citem.ParentCol = CellBlockListXM2.Attribute("ParentCol").Value;
                                _citem.ParentColValue = CellBlockListXM2.Attribute("ParentColValue").Value;
                                // Each Child gives one column that is cleared and locked together
                                // with the others of this block.
                                foreach (XElement ChildXML in CellBlockListXM2.Elements("Child"))
                                {
                                    ChildItem _chlItem = new ChildItem();
                                    _chlItem.ColNo = ChildXML.Attribute("Col").Value;
                                    _citem.ChildItem.Add(_chlItem);
                                }
                                _CellBlockList.Add(_citem);
                            }
                        }

                        foreach (XElement ConditionalMandaoty in ValidationXMLNode.Elements("ConditionalMandaotyList"))
                        {
                            foreach (XElement ConditionalMandaotyItemXML in ConditionalMandaoty.Elements("ConditionalMandaotyItem"))
                            {

                                ConditionalMandaotyItem _ConditionalMandaotyItem = new ConditionalMandaotyItem();
                                _ConditionalMandaotyItem.Parent1Col = ConditionalMandaotyItemXML.Attribute("Parent1Col").Value;
                                if (ConditionalMandaotyItemXML.Attribute("Parent1Value").Value != null)
                                    _ConditionalMandaotyItem.Parent1Value = ConditionalMandaotyItemXML.Attribute("Parent1Value").Value.Split('|').ToList();
                                _ConditionalMandaotyItem.Parent2Col = ConditionalMandaotyItemXML.Attribute("Parent2Col").Value;
                                _ConditionalMandaotyItem.Parent2Value = ConditionalMandaotyItemXML.Attribute("Parent2Value").Value;
                                // Left at false when the attribute is absent or empty; otherwise
                                // Convert.ToBoolean accepts true or false in any letter case and
                                // throws on other text.
                                if (ConditionalMandaotyItemXML.Attribute("IsParent1Dropdown") != null && !string.IsNullOrEmpty(ConditionalMandaotyItemXML.Attribute("IsParent1Dropdown").Value))
                                    _ConditionalMandaotyItem.IsParent1Dropdown = Convert.ToBoolean(ConditionalMandaotyItemXML.Attribute("IsParent1Dropdown").Value);
                                foreach (XElement ChildXML in ConditionalMandaotyItemXML.Elements("Child"))
                                {
                                    ChildItem _chlItem = new ChildItem();
                                    _chlItem.ColNo = ChildXML.Attribute("Col").Value;
                                    _ConditionalMandaotyItem.ChildItem.Add(_chlItem);
                                }
                                _ConditionalMandaotyList.Add(_ConditionalMandaotyItem);
                            }
                        }
                        // Mandatory columns are flat Child entries with no parent condition.
                        foreach (XElement MandatoryListXM1 in ValidationXMLNode.Elements("MandatoryList"))
                        {
                            foreach (XElement ChildXML in MandatoryListXM1.Elements("Child"))
                            {
                                ChildItem _chlItem = new ChildItem();
                                _chlItem.ColNo = ChildXML.Attribute("Col").Value;
                                _MandatoryList.Add(_chlItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called with the column letter and row of a changed cell and its new value. It first
        /// unlocks every child column of every block rule keyed on ActCol in that row. It then
        /// finds the first rule whose value matches and clears and locks that rule's children.
        /// Unlocking first releases cells locked by an earlier selection, so only the current
        /// value's block stays locked.
        /// </summary>
        public static void AnnextureBlockUnBlockProcess(string ActCol, int ActRow, ref Microsoft.Office.Interop.Excel.Worksheet ws, string strSelVal)
        {
            List<string> appendcol = new List<string>();

            List<CellBlockItem> blockItem = new List<CellBlockItem>();
            blockItem.AddRange(_CellBlockList.FindAll(x => x.ParentCol == ActCol));

            foreach (CellBlockItem cbItem in blockItem)
            {
                foreach (ChildItem lstitem in cbItem.ChildItem)
                {
                    appendcol.Add(lstitem.ColNo);
                }
            }


            for (int i = 0; i < appendcol.Count; i++)
            {
                string col = appendcol[i];
                // The address is the column letter plus the row number, e.g. "F" and 12 give F12.
                Range rng = (Range)ws.get_Range(col + ActRow, Type.Missing);
                CommonData.AnnextureUnLockRange(rng);
            }


            // A ParentColValue starting with ! is negated: "!Yes" matches any selection except
            // Yes, so "No" locks the children and "Yes" does not. Find returns only the first
            // matching rule, so later rules for the same column that would also match are not
            // applied.
            CellBlockItem _item = _CellBlockList.Find(x => x.ParentCol == ActCol && (x.ParentColValue == strSelVal || (x.ParentColValue.StartsWith("!") && x.ParentColValue.Substring(1) != strSelVal)));
            if (_item != null)
            {

                foreach (ChildItem lstitem in _item.ChildItem)
                {
                    Range r = (Range)ws.get_Range(lstitem.ColNo + ActRow, Type.Missing);
                    // The cell is cleared before it is locked, so no earlier entry stays in a cell
                    // the user can no longer edit.
                    r.Value = null;
                    CommonData.AnnextureLockRange(r);
                }
            }

        }

    }
    /// <summary>
    /// Holds one PatternElement entry as read from the XML: the column, the pattern text and the
    /// validation text, all stored as given.
    /// </summary>
    public class PatternElement
    {
        private string _ColNo;
        private string _Pattern;
        private string _validation;
        public string ColNo
        {
            set
            {
                _ColNo = value;
            }
            get
            {
                return _ColNo;
            }
        }
        public string Pattern
        {
            set
            {
                _Pattern = value;
            }
            get
            {
                return _Pattern;
            }
        }
        public string validation
        {
            set
            {
                _validation = value;
            }
            get
            {
                return _validation;
            }
        }
    }
    /// <summary>
    /// A block rule: when ParentCol holds ParentColValue (or, with a leading !, any other value),
    /// the ChildItem columns in the same row are cleared and locked.
    /// </summary>
    public class CellBlockItem
    {
        private string _ParentCol;
        private string _ParentColValue;
        private List<ChildItem> _ChildItem;

        public string ParentCol
        {
            set
            {
                _ParentCol = value;
            }
            get
            {
                return _ParentCol;
            }
        }
        public string ParentColValue
        {
            set
            {
                _ParentColValue = value;
            }
            get
            {
                return _ParentColValue;
            }
        }
        public List<ChildItem> ChildItem
        {
            set
            {
                _ChildItem = value;
            }
            get
            {
                return _ChildItem;
            }
        }
        /// <summary>
        /// Starting with an empty list lets the reader add Child entries directly.
        /// </summary>
        public CellBlockItem()
        {
            ChildItem = new List<ChildItem>();
        }
    }

    /// <summary>
    /// A conditional-mandatory rule read from the XML: two parent columns with their values, a
    /// dropdown flag and the child columns.
    /// </summary>
    public class ConditionalMandaotyItem
    {
        private string _Parent1Col;
        private List<string> _Parent1Value;
        private string _Parent2Col;
        private string _Parent2Value;
        private bool _IsParent1Dropdown;

        private List<ChildItem> _ChildItem;

        public string Parent1Col
        {
            set
            {
                _Parent1Col = value;
            }
            get
            {
                return _Parent1Col;
            }
        }
        public List<string> Parent1Value
        {
            set
            {
                _Parent1Value = value;
            }
            get
            {
                return _Parent1Value;
            }
        }

        public string Parent2Col
        {
            set
            {
                _Parent2Col = value;
            }
            get
            {
                return _Parent2Col;
            }
        }
        public string Parent2Value
        {
            set
            {
                _Parent2Value = value;
            }
            get
            {
                return _Parent2Value;
            }
        }


        public bool IsParent1Dropdown
        {
            set
            {
                _IsParent1Dropdown = value;
            }
            get
            {
                return _IsParent1Dropdown;
            }
        }
        public List<ChildItem> ChildItem
        {
            set
            {
                _ChildItem = value;
            }
            get
            {
                return _ChildItem;
            }
        }
        /// <summary>
        /// Both lists start empty, so Child entries can be added at once and Parent1Value is not
        /// null before the reader replaces it with the split result.
        /// </summary>
        public ConditionalMandaotyItem()
        {
            ChildItem = new List<ChildItem>();
            Parent1Value = new List<string>();
        }
    }


    /// <summary>
    /// One column letter, used for block, conditional and mandatory children; it is joined with a
    /// row number to address a cell.
    /// </summary>
    public class ChildItem
    {
        private string _colNo;
        public string ColNo
        {
            set
            {
                _colNo = value;
            }
            get
            {
                return _colNo;
            }
        }
    }




}
