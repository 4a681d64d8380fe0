/*
 * Loads, updates and saves two XML data sets in Constant.CommonDir: dropdown customizations and
 * the MSIC code list. Customizations live in the list of one static instance, which the static
 * methods share. GetDynamicDropdownCustomizationsFromXml fills it,
 * ChangeDynamicDropdownCustomizationFromMasterData replaces child values from
 * MasterDataDropdown._idTypeList, and WriteDynamicDropDownCustomizationForXml saves it, so loading
 * must come first or an empty list is written. ReadMSICCodeList fills
 * MasterDataDropdown._MSICCodList, and WriteMSICDataFromMasterData saves that list, loading the
 * backup file first when it is empty. CustDropDown, ParentValue and ChildValue mirror the
 * Dropdown, Parent and Child XML elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TaxonomyLoader;
using System.Xml;
using System.Windows.Forms;
using System.Xml.XPath;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using TXTextControl;
using System.Web;

namespace FilingInformation
{
    public class DynamicDropDownCustomization
    {
        /// <summary>
        /// The single store that every static method reads and writes.
        /// </summary>
        static DynamicDropDownCustomization _DyDropDownCust = new DynamicDropDownCustomization();
        public List<CustDropDown> lstCustDropDown { get; set; }

        public DynamicDropDownCustomization()
        {
            lstCustDropDown = new List<CustDropDown>();
        }

        /// <param name="readFromBackup">File name 
        /// if true = DynamicDropdownCustomizations_Backup.xml 
        /// if false = DynamicDropdownCustomizations.xml</param>
        public static void GetDynamicDropdownCustomizationsFromXml(bool readFromBackup)
        {
            // The list is replaced before the file check, so a missing file leaves an empty list
            // rather than the previous contents.
            _DyDropDownCust.lstCustDropDown = new List<CustDropDown>();
            string custDrpDwnFileName = @"DynamicDropdownCustomizations.xml";
            if (readFromBackup)
            {
                custDrpDwnFileName = @"DynamicDropdownCustomizations_Backup.xml";
            }
            TaxonomyManaging taxMgmt = new TaxonomyManaging();
            if (!System.IO.File.Exists(Constant.CommonDir + custDrpDwnFileName))
                return;

            XDocument xDoc = XDocument.Load(Constant.CommonDir + custDrpDwnFileName);
            if (xDoc != null)
            {
                foreach (XElement xelement in xDoc.Root.Elements("Dropdown"))
                {
                    CustDropDown cust = new CustDropDown();
                    // ParentElement, ChildElement, Value and ParentCode are required attributes;
                    // reading .Value on a missing one throws NullReferenceException.
                    cust.ParentElement = xelement.Attribute("ParentElement").Value;
                    cust.ChildElement = xelement.Attribute("ChildElement").Value;
                    // A missing IsDynamic defaults to true; Convert.ToBoolean accepts "True" or
                    // "false" in any case and throws FormatException on other text.
                    if (xelement.Attribute("IsDynamic") != null) cust.IsDynamic = Convert.ToBoolean(xelement.Attribute("IsDynamic").Value);
                    else cust.IsDynamic = true;
                    if (xelement.Attribute("ChildDim") != null) cust.DomainElement = xelement.Attribute("ChildDim").Value;
                    if (xelement.Attribute("ChildTypDim") != null) cust.ChildTypDim = xelement.Attribute("ChildTypDim").Value;


                    foreach (XElement xelement1 in xelement.Elements("Parent"))
                    {
                        ParentValue pval = new ParentValue();

                        // Value holds several parent values separated by '|', e.g. "A|B" becomes
                        // ["A", "B"]; the writer joins them back with '|'.
                        pval.ParaValue = xelement1.Attribute("Value").Value.Split(new char[] { '|' }).ToList<string>();

                        pval.ParentCode = xelement1.Attribute("ParentCode").Value;

                        for (int i = 0; i < pval.ParaValue.Count; i++) pval.ParaValue[i] = pval.ParaValue[i];

                        foreach (XElement xelement2 in xelement1.Elements("Child"))
                        {
                            ChildValue cVal = new ChildValue();
                            cVal.ChildVal = xelement2.Attribute("Value").Value;
                            pval.lstChildVal.Add(cVal);
                        }
                        cust.lstParaVal.Add(pval);
                    }
                    _DyDropDownCust.lstCustDropDown.Add(cust);
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole file from the in-memory list and always overwrites
        /// DynamicDropdownCustomizations.xml, never the backup. Errors are logged and thrown again
        /// to the caller.
        /// </summary>
        public static void WriteDynamicDropDownCustomizationForXml()
        {
            try
            {
                XmlDocument writeDoc = new XmlDocument();
                XmlElement groupElement = writeDoc.CreateElement("Customizations");

                foreach (CustDropDown dyDropDown in _DyDropDownCust.lstCustDropDown)
                {
                    // ChildDim and ChildTypDim are written only when they are set.
                    XmlElement dropDownElement = writeDoc.CreateElement("Dropdown");
                    dropDownElement.SetAttribute("ParentElement", dyDropDown.ParentElement);
                    dropDownElement.SetAttribute("ChildElement", dyDropDown.ChildElement);
                    dropDownElement.SetAttribute("IsDynamic", dyDropDown.IsDynamic.ToString());
                    // The reader leaves these properties null when the attributes are absent, so
                    // checking for null keeps a load-then-save round trip from adding empty
                    // ChildDim or ChildTypDim attributes.
                    if (dyDropDown.DomainElement != null) dropDownElement.SetAttribute("ChildDim", dyDropDown.DomainElement);
                    if (dyDropDown.ChildTypDim != null) dropDownElement.SetAttribute("ChildTypDim", dyDropDown.ChildTypDim);

                    foreach (ParentValue parentValue in dyDropDown.lstParaVal)
                    {
                        XmlElement parentElement = writeDoc.CreateElement("Parent");

                        parentElement.SetAttribute("Value", String.Join("|", parentValue.ParaValue));
                        parentElement.SetAttribute("ParentCode", parentValue.ParentCode);
                        // The reader does not load ArabicValue, so this attribute is always saved
                        // empty.
                        parentElement.SetAttribute("ArabicValue", "");
                        foreach (ChildValue childVal in parentValue.lstChildVal)
                        {
                            XmlElement childElement = writeDoc.CreateElement("Child");
                            childElement.SetAttribute("Value", childVal.ChildVal);
                            childElement.SetAttribute("ArabicValue", "");

                            parentElement.AppendChild(childElement);
                        }
                        dropDownElement.AppendChild(parentElement);
                    }
                    groupElement.AppendChild(dropDownElement);
                }
                writeDoc.AppendChild(groupElement);
                writeDoc.Save(Constant.CommonDir + "\\DynamicDropdownCustomizations.xml");
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Only dropdowns marked dynamic are changed. For each parent, an "IND" code takes the
        /// names of id types flagged individual, a "BOC" code takes the names of those flagged
        /// bodyCorporate, and any other code matches nothing.
        /// </summary>
        public static void ChangeDynamicDropdownCustomizationFromMasterData()
        {
            foreach (CustDropDown dyDropDown in _DyDropDownCust.lstCustDropDown)
            {
                if (!dyDropDown.IsDynamic) continue;
                foreach (ParentValue pvalue in dyDropDown.lstParaVal)
                {
                    List<ChildValue> childValues = new List<ChildValue>();
                    foreach (IdType idType in MasterDataDropdown._idTypeList)
                    {
                        if (idType.individual && pvalue.ParentCode == "IND")
                        {
                            ChildValue cval = new ChildValue();
                            cval.ChildVal = idType.idTypeName;
                            childValues.Add(cval);
                        }
                        else if (idType.bodyCorporate && pvalue.ParentCode == "BOC")
                        {
                            ChildValue cval = new ChildValue();
                            cval.ChildVal = idType.idTypeName;
                            childValues.Add(cval);
                        }
                    }

                    // Children are replaced only when at least one id type matched, so empty
                    // master data or an unmatched code keeps the existing child values.
                    if (childValues.Count > 0)
                    {
                        pvalue.lstChildVal = childValues;
                    }
                }
            }
        }

        /// <summary>
        /// Clears MasterDataDropdown._MSICCodList first, so a missing file leaves it empty. Codes
        /// and descriptions are trimmed. A missing attribute throws; the error is logged and thrown
        /// again, and the list keeps the items added before the failure.
        /// </summary>
        public static void ReadMSICCodeList(bool readFromBackUp)
        {
            MasterDataDropdown._MSICCodList = new List<MsicCode>();

            string msicFile = @"MSIC.xml";
            if (readFromBackUp)
            {
                msicFile = @"MSIC_backup.xml";
            }

            try
            {
                string msicPath = Constant.CommonDir + msicFile;
                if (!System.IO.File.Exists(msicPath))
                    return;


                XDocument xDoc = XDocument.Load(msicPath);
                foreach (XElement xelement in xDoc.Root.Elements("item"))
                {
                    MsicCode msic = new MsicCode();
                    msic.businessCode = xelement.Attribute("MSICCode").Value.ToString().Trim(); ;
                    msic.descEng = xelement.Attribute("EnglishDescription").Value.ToString().Trim();
                    msic.descMalay = xelement.Attribute("BahasaMalayDescription").Value.ToString().Trim();

                    MasterDataDropdown._MSICCodList.Add(msic);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Writes MasterDataDropdown._MSICCodList to MSIC.xml under a GroupElement root with one
        /// item per code. If that list is empty, it reloads the list from MSIC_backup.xml and
        /// writes those entries, so the shared list then holds the backup data. If both are empty,
        /// a root with no items is still saved.
        /// </summary>
        public static void WriteMSICDataFromMasterData()
        {
            XmlDocument doc = new XmlDocument();
            try
            {

                XmlElement levelOne = doc.CreateElement("GroupElement");

                // The flag stays true only when the first loop runs zero times, which is what
                // triggers the backup read below.
                bool canReadMSICListFromFile = true;

                foreach (MsicCode msic in MasterDataDropdown._MSICCodList)
                {
                    if (canReadMSICListFromFile)
                    {
                        canReadMSICListFromFile = false;
                    }

                    XmlElement levelTwo = doc.CreateElement("item");

                    levelTwo.SetAttribute("MSICCode", msic.businessCode);
                    levelTwo.SetAttribute("BahasaMalayDescription", msic.descMalay);
                    levelTwo.SetAttribute("EnglishDescription", msic.descEng);

                    levelOne.AppendChild(levelTwo);
                }

                doc.AppendChild(levelOne);

                if (canReadMSICListFromFile)
                {
                    ReadMSICCodeList(true);

                    foreach (MsicCode msic in MasterDataDropdown._MSICCodList)
                    {
                        if (canReadMSICListFromFile)
                        {
                            canReadMSICListFromFile = false;
                        }

                        XmlElement levelTwo = doc.CreateElement("item");

                        levelTwo.SetAttribute("MSICCode", msic.businessCode);
                        levelTwo.SetAttribute("BahasaMalayDescription", msic.descMalay);
                        levelTwo.SetAttribute("EnglishDescription", msic.descEng);

                        levelOne.AppendChild(levelTwo);
                    }
                }

                // Overwrites the primary file every time.
                doc.Save(Constant.CommonDir + "\\MSIC.xml");
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }
    }

    /// <summary>
    /// One Dropdown element; DomainElement is stored in the ChildDim attribute.
    /// </summary>
    public class CustDropDown
    {
        public string ParentElement { get; set; }
        public string ChildElement { get; set; }
        public string DomainElement { get; set; }
        public string ChildTypDim { get; set; }
        public bool IsDynamic { get; set; }
        public List<ParentValue> lstParaVal { get; set; }
        public CustDropDown()
        {
            lstParaVal = new List<ParentValue>();
        }


    }

    /// <summary>
    /// One Parent element; ParaValue holds the '|'-separated entries of its Value attribute.
    /// </summary>
    public class ParentValue
    {
        public List<string> ParaValue { get; set; }
        public string ParentCode { get; set; }
        public List<ChildValue> lstChildVal { get; set; }
        public ParentValue()
        {
            lstChildVal = new List<ChildValue>();
        }
    }

    /// <summary>
    /// One Child element's Value attribute.
    /// </summary>
    public class ChildValue
    {
        public string ChildVal { get; set; }
    }
}
