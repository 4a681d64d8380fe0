/*
 * Holds the metadata objects that describe a tagged Excel workbook and moves them to and from
 * their stored forms. Sheet details are packed into a delimited string in each sheet's cell A1,
 * while group and layout definitions are read and rewritten as XML documents through
 * CommonData.GetXml and CommonData.SetXml under the keys "Groups" and "Layout". Primary elements
 * pair an element href with a label role and can nest as children, and GetTableCellDetail turns an
 * element's XBRL data type into a TableCell format, scale and unit. Domain elements parse and
 * build hypercube, dimension and domain strings, which are joined with "::" inside an entry and
 * ":::" between entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Reflection;
using MouseKeyboardActivityMonitor.WinApi;
using ICSharpCode.SharpZipLib.Zip;
using Excel = Microsoft.Office.Interop.Excel;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;

namespace iFile.Classes
{
    /// <summary>
    /// Per-sheet metadata; the identifier, mandatory option, status and extended link round-trip
    /// through cell A1 via WriteSheetInformation and ReadSheetInformation.
    /// </summary>
    public class SheetDetails
    {
        public List<LayoutDetails> Layouts;
        public String SheetID { get; set; }
        public String SheetName { get; set; }        
        public String MandatoryOption { get; set; }
        public bool IsActive { get; set; }
        public String ExtendedLink { get; set; }

        public SheetDetails()
        {
            Layouts = new List<LayoutDetails>();
        }

        /// <summary>
        /// Looks the sheet up by name in CommonData._WORKBOOK and reads its A1 metadata. Every
        /// exception is swallowed, so a missing sheet leaves the properties unset; Layouts is
        /// assigned first so it is non-null even then.
        /// </summary>
        public SheetDetails(string sheetName)
        {
            /** Load the Sheet Details for the appropriate Excel sheet from the metadata **/

            try
            {
                Layouts = new List<LayoutDetails>();
                Excel.Worksheet currWs = CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet;
                ReadSheetInformation(ref currWs);
            }
            catch{}
        }

        /// <summary>
        /// Packs the fields as "ID:~:Mandatory:~:True:~:link", the same order ReadSheetInformation
        /// splits on. A null field becomes an empty part, and the font is set to white so the text
        /// is not visible on a white sheet.
        /// </summary>
        public void WriteSheetInformation(ref Excel.Worksheet currWs)
        {
            /** Writes to hidden cell 'A1' the sheet ID, mandatory option and status **/

            var info = SheetID + ":~:" + MandatoryOption + ":~:" + IsActive.ToString()+ ":~:" + ExtendedLink;
            Excel.Range a1Cell = currWs.get_Range("A1", System.Type.Missing);
            a1Cell.Value2 = info;
            a1Cell.Font.ColorIndex = ExcelColor2003.White;
        }

        /// <summary>
        /// Sheets whose trimmed, upper-cased name is in CommonData._LOCKEDSHEETNAMES get an empty
        /// SheetID and no parsing. Otherwise A1 is split on ":~:", and parts 0 to 2 are required.
        /// </summary>
        private void ReadSheetInformation(ref Excel.Worksheet currWs)
        {
            /** Reads the hidden cell 'A1' the sheet ID, mandatory option and status in the current workbook **/

            if (CommonData._LOCKEDSHEETNAMES.Contains(currWs.Name.Trim().ToUpper()))
            {
                SheetID = "";
            }
            else
            {
                try
                {
                    object a1Cell = currWs.get_Range("A1", System.Type.Missing).Value2;
                    // An empty A1 leaves every property untouched, including SheetName, so SheetID
                    // keeps its prior value (null for a new instance).
                    if (a1Cell != null)
                    {
                        string[] SheetDetails = Regex.Split(a1Cell.ToString(), ":~:");

                        SheetID = (string)SheetDetails[0];
                        SheetName = currWs.Name;
                        MandatoryOption = (string)SheetDetails[1];
                        // Boolean.Parse accepts "True"/"False" in any case, which matches
                        // IsActive.ToString() in WriteSheetInformation; any other text throws and
                        // the catch below clears SheetID.
                        IsActive = Boolean.Parse(SheetDetails[2]);

                        // The link part is optional, so cells written with only three parts still
                        // load, leaving ExtendedLink null.
                        if (SheetDetails.Length >= 4) ExtendedLink = (string)SheetDetails[3];
                    }
                }
                catch
                {
                    // Reached when A1 has fewer than three parts or a non-boolean status;
                    // properties already assigned before the failure keep their values.
                    SheetID = "";
                }
            }
        }
    }

    /// <summary>
    /// One group of sheets as stored in the "Groups" XML: an id, name, parent id, active and
    /// mutually-exclusive flags, and the ids of its member sheets.
    /// </summary>
    class GroupSheetDetails
    {
        public string GroupId { get; set; }
        public string GroupName { get; set; }
        public bool IsMutuallyExclusive { get; set; }
        public string ParentGroupId { get; set; }
        public List<string> SheetIdsInGroup { get; set; }
        public bool IsActive { get; set; }
        
        /// <summary>
        /// Returns null when no "Groups" document is stored, but an empty list when the document
        /// has no Group elements. A Group missing any of the five attributes, or with a non-boolean
        /// flag, throws out of this method because there is no catch.
        /// </summary>
        public List<GroupSheetDetails> ReadGroupSheetDetails()
        {
            List<GroupSheetDetails> groupDet = new List<GroupSheetDetails>();
            
            XDocument xmlDoc = CommonData.GetXml("Groups");
            if (xmlDoc == null) return null;

            GroupSheetDetails gsd;
            foreach (XElement elem in xmlDoc.Root.Elements("Group"))
            {
                gsd = new GroupSheetDetails();

                gsd.GroupId = elem.Attribute("Id").Value;
                gsd.GroupName = elem.Attribute("Name").Value;
                gsd.IsMutuallyExclusive = bool.Parse(elem.Attribute("MutuallyExclusive").Value);
                gsd.ParentGroupId = elem.Attribute("Parent").Value;
                gsd.IsActive =bool.Parse(elem.Attribute("Active").Value);
                gsd.SheetIdsInGroup = new List<string>();

                // Each SheetID child element contributes one id, in document order; a Group with
                // none gets an empty list.
                foreach (XElement item in elem.Elements("SheetID"))
                {
                    gsd.SheetIdsInGroup.Add(item.Value);
                }

                groupDet.Add(gsd);
            }
            return groupDet;
        }

        /// <summary>
        /// Replaces the whole stored "Groups" document with the given list rather than merging into
        /// it, so groups left out of the list are removed. Null string properties are written as
        /// empty attributes, the booleans as "True"/"False" so ReadGroupSheetDetails can parse
        /// them, and a null SheetIdsInGroup makes the Select call throw.
        /// </summary>
        public bool WriteGroupSheetDetails(List<GroupSheetDetails> groups)
        {
            XDocument xmlDoc = new XDocument(new XElement("Groups"));
            xmlDoc.Root.Name = "Groups";            

            XElement xmlElem;
            
            foreach (GroupSheetDetails gsd in groups)
            {
                // The attributes and sheet IDs are added as nodes, so their values are escaped
                // when the document is written.
                xmlElem = new XElement("Group",
                                            new XAttribute("Id", gsd.GroupId ?? ""),
                                            new XAttribute("Name", gsd.GroupName ?? ""),
                                            new XAttribute("MutuallyExclusive", gsd.IsMutuallyExclusive.ToString()),
                                            new XAttribute("Parent", gsd.ParentGroupId ?? ""),
                                            new XAttribute("Active", gsd.IsActive.ToString()),
                                            gsd.SheetIdsInGroup.Select(id => new XElement("SheetID", id ?? ""))
                                        );

                xmlDoc.Root.Add(xmlElem);
            }

            CommonData.SetXml("Groups", xmlDoc);
            return true;            
        }
    }

    /// <summary>
    /// A named layout listing placeholder names for five regions: global, left, right, top and
    /// bottom.
    /// </summary>
    class PredefinedLayout
    {
        public string Name { get; set; }
        public List<string> GlobalPlaceholders { get; set; }
        public List<string> LeftPlaceholders { get; set; }
        public List<string> RightPlaceholders { get; set; }
        public List<string> TopPlaceholders { get; set; }        
        public List<string> BottomPlaceholders { get; set; }   
        
        public PredefinedLayout()
        {
            GlobalPlaceholders = new List<string>();
            LeftPlaceholders = new List<string>();
            RightPlaceholders = new List<string>();
            TopPlaceholders = new List<string>();
            BottomPlaceholders = new List<string>();
        }

        /// <summary>
        /// Returns null when no "Layout" document is stored. Each region attribute is split on '|',
        /// so "A|B" gives ["A", "B"] and an empty attribute gives a one-item list holding "". A
        /// missing attribute throws because there is no catch.
        /// </summary>
        public List<PredefinedLayout> ReadGlobalLayouts()
        {
            XDocument xmlDoc = CommonData.GetXml("Layout");
            if (xmlDoc == null) return null;

            List<PredefinedLayout> globalLayouts = new List<PredefinedLayout>();
            PredefinedLayout layout;
            string ls;

            foreach (XElement elem in xmlDoc.Root.Elements("Layout"))
            {
                layout = new PredefinedLayout();
                layout.Name = elem.Attribute("Name").Value;

                ls = elem.Attribute("Global").Value;
                foreach (string l in ls.Split(new char[] { '|' }))  layout.GlobalPlaceholders.Add(l);

                ls = elem.Attribute("Left").Value;
                foreach (string l in ls.Split(new char[] { '|' }))  layout.LeftPlaceholders.Add(l);

                ls = elem.Attribute("Right").Value;
                foreach (string l in ls.Split(new char[] { '|' })) layout.RightPlaceholders.Add(l);
                
                ls = elem.Attribute("Top").Value;
                foreach (string l in ls.Split(new char[] { '|' })) layout.TopPlaceholders.Add(l);

                ls = elem.Attribute("Bottom").Value;
                foreach (string l in ls.Split(new char[] { '|' })) layout.BottomPlaceholders.Add(l);

                globalLayouts.Add(layout);
            }
            return globalLayouts;
        }

        /// <summary>
        /// Appends one Layout element to the stored document and saves it. Any exception, including
        /// a name that does not parse inside the quoted XML fragment, returns false and nothing is
        /// saved.
        /// </summary>
        public bool AddGlobalLayout(PredefinedLayout glb)
        {
            try
            {
                XElement layNode = XElement.Parse("<Layout Name='" + glb.Name + "' Global='' Left='' Right='' Top='' Bottom='' />");

                // Empty or null lists keep the empty attribute from the template; other lists are
                // joined with '|', the separator ReadGlobalLayouts splits on.
                if (glb.GlobalPlaceholders != null && glb.GlobalPlaceholders.Count > 0)
                {
                    layNode.Attribute("Global").Value = string.Join("|", glb.GlobalPlaceholders.ToArray());
                }
                if (glb.LeftPlaceholders != null && glb.LeftPlaceholders.Count > 0)
                {
                    layNode.Attribute("Left").Value = string.Join("|", glb.LeftPlaceholders.ToArray());
                }
                if (glb.RightPlaceholders != null && glb.RightPlaceholders.Count > 0)
                {
                    layNode.Attribute("Right").Value = string.Join("|", glb.RightPlaceholders.ToArray());
                }
                if (glb.TopPlaceholders != null && glb.TopPlaceholders.Count > 0)
                {
                    layNode.Attribute("Top").Value = string.Join("|", glb.TopPlaceholders.ToArray());
                }
                if (glb.BottomPlaceholders != null && glb.BottomPlaceholders.Count > 0)
                {
                    layNode.Attribute("Bottom").Value = string.Join("|", glb.BottomPlaceholders.ToArray());
                }

                XDocument xmlDoc = CommonData.GetXml("Layout");
                if (xmlDoc == null)
                {
                    xmlDoc = new XDocument();
                    xmlDoc = XDocument.Parse("<Layouts></Layouts>");
                }

                // No name check is made, so adding a name that already exists stores a second
                // Layout with that name.
                xmlDoc.Root.Add(layNode);
                CommonData.SetXml("Layout", xmlDoc);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Removes the first Layout whose Name matches exactly and saves the document. First throws
        /// when nothing matches, including when no document was stored, so those cases return false
        /// without saving.
        /// </summary>
        public bool DeleteGlobalLayout(string name)
        {
            try
            {
                XDocument xmlDoc = CommonData.GetXml("Layout");
                if (xmlDoc == null)
                {
                    xmlDoc = new XDocument();
                    xmlDoc = XDocument.Parse("<Layouts></Layouts>");
                }

                XElement layNode = xmlDoc.Root.Elements("Layout").First(p => p.Attribute("Name").Value == name);
                layNode.Remove();
                CommonData.SetXml("Layout", xmlDoc);
                return true;
            }
            catch { return false; }
        }
    }

    /// <summary>
    /// An element placed in the sheet, identified by its href plus label role, with nested Children
    /// for tuple members.
    /// </summary>
    public class PrimaryElement
    {
        //// **** Please note that these primary elements will also contain composite characteristics. **** 
        //// **** Simple type characteristics are present in the TableCell class                        ****

        public string ElHref { get; set; }                // Namespace-qualified name of element
        public string LabelRole { get; set; }             // Label Role for the element
        public int Row { get; set; }                      // Row position in Excel where this element is placed
        public string Column { get; set; }                // Column position in Excel where this element is placed
        public int IndentLevel { get; set; }              // Indent level of the Excel cell where element has been placed
        public string LabelValue { get; set; }            // Label of the element as it appears in the layout

        public List<PrimaryElement> Children { get; set; }    // List of Primary Elements that are members of this tuple
        public string UserLabel { get; set; }             // Custom/ defined label of the element to be used in manipulations of XBRL XML
        public string SerialNote { get; set; }            // This will store serial notation for this primary element

        public PrimaryElement()
        {
            Children = new List<PrimaryElement>();
        }

        /// <summary>
        /// Splits "href@role" on '@', for example "ns:Revenue@roleX" gives ElHref "ns:Revenue" and
        /// LabelRole "roleX". Without '@' the standard label role is assigned.
        /// </summary>
        public void SetElHrfLabRol(string s)
        {
            string[] s2 = s.Split('@');
            ElHref = s2[0];
            if (s2.Length > 1) LabelRole = s2[1];
            else LabelRole = "http://www.xbrl.org/2003/role/label";
        }

        /// <summary>
        /// Inverse of SetElHrfLabRol: a null, empty or standard label role is left off, so
        /// "ns:Revenue" with the standard role comes back as just "ns:Revenue".
        /// </summary>
        public string GetElHrfLabRol()
        {
            if (LabelRole == null || LabelRole == "" || LabelRole == "http://www.xbrl.org/2003/role/label")
                return ElHref;
            return ElHref + "@" + LabelRole;
        }

        /// <summary>
        /// Depth-first pre-order search starting with pel itself; returns the first element whose
        /// ElHref matches exactly, or null when none does.
        /// </summary>
        public static PrimaryElement GetPrimaryElementRecursiveByHref(PrimaryElement pel, string findHref)
        {
            if (pel.ElHref == findHref) return pel;

            PrimaryElement findPel = null; 
            foreach (PrimaryElement cPel in pel.Children)
            {
                findPel = GetPrimaryElementRecursiveByHref(cPel, findHref);
                if (findPel != null) return findPel;
            }
            return null;
        }

        /// <summary>
        /// Derives a TableCell for this element from its data type. Only TableFormat, and for some
        /// numeric types Scale, Unit or EnumValue, are set; Row, Column and Formula are left unset.
        /// </summary>
        public TableCell GetTableCellDetail()
        {
            TableCell tc = new TableCell();
            string type = "";
            bool AbstractFlag = false;

            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();
            TaxonomyLoader.XsdElement xsd = tm.GetElementDetailByHref(ElHref);
            
            // When the taxonomy has no such element, the definition is taken from NewElementRep
            // instead, and anything whose ElType is not "PrimaryElement" is treated as abstract.
            if (xsd != null)
            {
                type = xsd.Type;
                AbstractFlag = xsd.IsAbstract;
            }
            else
            {
                iFile.TaxonomyViewer.NewElementRep ner = new iFile.TaxonomyViewer.NewElementRep();
                iFile.TaxonomyViewer.NewElement nel = ner.GetNewElementDetailsByHref(ElHref);
                type = nel.DataType;
                if (nel.ElType != "PrimaryElement") AbstractFlag = true;
            }

            // Abstract elements get the "Abstract" format whatever their type. A non-abstract type
            // matched by none of the branches below leaves TableFormat null.
            if (AbstractFlag)
            {
                tc.TableFormat = "Abstract";
            }
            else
            {
                //Get table format according to the type 
                if (TaxonomyLoader.XbrlType.IsStringType(type)) //string type
                {
                    tc.TableFormat = "String";
                }
                else if (type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                {
                    // Monetary items get only the "Decimal" format; Scale and Unit stay null,
                    // unlike the other numeric types below.
                    tc.TableFormat = "Decimal";
                }
                else if (type == "http://www.xbrl.org/2003/instance:sharesItemType" ||
                  type == "http://www.xbrl.org/2003/instance:pureItemType" ||
                   type == "http://www.xbrl.org/dtr/type/numeric:perShareItemType" || //defined in the new dtr
                   type == "http://www.xbrl.org/2003/instance:decimalItemType" ||
                   type == "http://www.xbrl.org/dtr/type/numeric:percentItemType") //defined in the new dtr
                {
                    // Traced for percentItemType: format becomes "Percentage", Scale "Actuals",
                    // Unit "PURE". For sharesItemType the format stays "Decimal" and Unit becomes
                    // "SHARES".
                    tc.TableFormat = "Decimal";
                    if (type == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                    {
                        tc.TableFormat = "Percentage";
                    }
                    tc.Scale = "Actuals";
                    tc.Unit = "PURE";

                    if (type == "http://www.xbrl.org/2003/instance:sharesItemType")
                    tc.Unit = "SHARES";
                    else if (type == "http://www.xbrl.org/dtr/type/numeric:perShareItemType") //defined in the new dtr
                        tc.Unit = "PER SHARE";
                }
                else if (type == "http://www.xbrl.org/2003/instance:booleanItemType")
                {
                    // Boolean items are offered as a two-entry list, "Yes" then "No".
                    tc.TableFormat = "List";
                    tc.EnumValue = new List<string>();
                    tc.EnumValue.Add("Yes");
                    tc.EnumValue.Add("No");
                }
                else if (type == "http://www.xbrl.org/2003/instance:dateItemType" ||
                    type == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                {
                    tc.TableFormat = "Date";
                }
            }
            return tc;
        }
    }
    
    [Serializable]
    public class DomainElement
    {
        /// <summary>
        /// Separators for the serialized form: ":::" between entries and "::" between hypercube,
        /// dimension and domain inside one entry.
        /// </summary>
        public static string S_DimCom = ":::", S_HycDimDom = "::";
        
        public string DimHref { get; set; }                         // Namespace-qualified dimension element to be used in tagging
        public string DomHref { get; set; }                         // Namespace-qualified domain element to be used in tagging
        public string HycHref { get; set; }                         // Namespace-qualified hypercube to be used in tagging
        public string UserLabel { get; set; }                       // Custom label of the name-qualified element to be used for reports
        public string LabelValue { get; set; }                      // Label of element as it appears in the layout
        /// <summary>
        /// Computed on every read by a new taxonomy lookup of DomHref with the standard label role.
        /// </summary>
        public string StandardLabelValue { get { return GetLabelValue(); } }

        private string GetLabelValue()
        {
            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();
            return tm.GetLabelValue(DomHref, "http://www.xbrl.org/2003/role/label");
        }

        public DomainElement()
        {
            HycHref = "";
        }

        /// <summary>
        /// Parses one entry: three parts are hypercube, dimension and domain, and two are dimension
        /// and domain with an empty hypercube. Any other count leaves all three hrefs null.
        /// </summary>
        public DomainElement(string val)
        {
            string[] hycDimDomArr = Regex.Split(val, S_HycDimDom);
            if (hycDimDomArr.Length == 3)
            {
                HycHref = hycDimDomArr[0];
                DimHref = hycDimDomArr[1];
                DomHref = hycDimDomArr[2];
            }
            else if(hycDimDomArr.Length==2)
            {
                HycHref = "";
                DimHref = hycDimDomArr[0];
                DomHref = hycDimDomArr[1];
            }
        }

        /// <summary>
        /// True only when all three hrefs are null or empty; GetDomainString writes such an element
        /// as "0".
        /// </summary>
        public bool IsDomainElementEmpty()
        {
            if (DimHref == null || DimHref == "") if (DomHref == null || DomHref == "") if(HycHref==null || HycHref=="") return true;
            return false;
        }

        /// <summary>
        /// Splits on ":::" first so the "::" split only sees one entry. "0" gives an empty element,
        /// one part a dimension only, and three parts a hypercube entry. Two parts, and also four
        /// or more, use the first two as dimension and domain. Example: "0:::D::M" gives an empty
        /// element, then DimHref "D" with DomHref "M".
        /// </summary>
        public static List<DomainElement> GetDomainList(string domainStr)
        {
            List<DomainElement> domainElementList = new List<DomainElement>();
            
            // Separate out into Dimension-Domain pairs
            string[] domPairs = Regex.Split(domainStr, S_DimCom);
            string[] hycDimDom;
            foreach (string dimDom in domPairs)
            {
                if (dimDom == "0") domainElementList.Add(new DomainElement());
                else
                {
                    //Separate out if it has a HyperCube element also 
                    hycDimDom = Regex.Split(dimDom, S_HycDimDom);
                    if (hycDimDom.Length == 3)
                    {
                        try
                        {
                            domainElementList.Add(new DomainElement()
                            {
                                HycHref = hycDimDom[0],
                                DimHref = hycDimDom[1],
                                DomHref = hycDimDom[2]
                            });
                        }
                        catch { }
                    }
                    else
                    {
                        //If only one element exists then consider it as Dimension and not domain
                        if (hycDimDom.Length == 1)
                        {
                            try
                            {
                                domainElementList.Add(new DomainElement()
                                {
                                    DimHref = hycDimDom[0],
                                    DomHref = "",
                                    HycHref = ""
                                });
                            }
                            catch { }
                        }
                        else
                        {
                            try
                            {
                                domainElementList.Add(new DomainElement()
                                {
                                    DimHref = hycDimDom[0],
                                    DomHref = hycDimDom[1],
                                    HycHref = ""
                                });
                            }
                            catch { }
                        }
                    }
                }
            }
            
            return domainElementList;
        }
        
        /// <summary>
        /// Builds the format GetDomainList reads, adding ":::" after each entry and then cutting
        /// the last three characters, which is the length of S_DimCom. Example: an empty element,
        /// then D/M gives "0:::D::M:::" trimmed to "0:::D::M"; an empty list returns "".
        /// </summary>
        public static string GetDomainString(List<DomainElement> domains)
        {
            string domainStr = "";
            foreach (DomainElement d in domains)
            {
                if (d.IsDomainElementEmpty())
                {
                    domainStr = domainStr + ("0" + S_DimCom);
                }
                else
                {
                    if(d.HycHref!="")
                        domainStr = domainStr + d.HycHref + S_HycDimDom + d.DimHref + S_HycDimDom + d.DomHref + S_DimCom;
                    else
                        domainStr = domainStr + d.DimHref + S_HycDimDom + d.DomHref + S_DimCom;
                }
            }

            if (domainStr != "") domainStr = domainStr.Substring(0, domainStr.Length - 3);            
            return domainStr;
        }

        /// <summary>
        /// Same encoding for a single element, with no ":::" and no "0" marker, so an all-empty
        /// element with an empty HycHref gives "::".
        /// </summary>
        public static string GetDomainString(DomainElement domEl)
        {
            string val = "";
            if (domEl.HycHref != "")
                val = val + domEl.HycHref + S_HycDimDom + domEl.DimHref + S_HycDimDom + domEl.DomHref;
            else
                val = val + domEl.DimHref + S_HycDimDom + domEl.DomHref;
            return val; 
        }

        /* Check for equality of domain values, the overridden Equals method checks 
         * DimHref, DomHref and HycHref - **********/
        public override bool Equals(object obj)
        {
            // Two elements are equal when all three hrefs match by string equality; null and ""
            // count as different.
            DomainElement val = obj as DomainElement;
            if (val == null) return false;
            if (Object.ReferenceEquals(val, this)) return true;
            if (val.DimHref == this.DimHref && val.DomHref == this.DomHref && val.HycHref == this.HycHref) return true;
            return false; 
        }

        /// <summary>
        /// Parses the whole string on every call, then indexes it; a position outside the list
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static DomainElement GetDomainElement(string val, int domPos)
        {
            //Gives the appropriate domain element as per the position.
            //0 will give 1st element.
            
            List<DomainElement> domElList = GetDomainList(val);
            return domElList[domPos];
        }
    }

    /// <summary>
    /// A domain href paired with its display label.
    /// </summary>
    class DynDom
    {
        public string DomHref { get; set; }
        public string DomLabel { get; set; }
    }

    /// <summary>
    /// Formatting details for a single cell; GetTableCellDetail fills the format, scale, unit and
    /// enumerated values from the element's data type.
    /// </summary>
    public class TableCell
    {
        //// **** Please note that the simple type characteristics will be present in the TableCell class. **** 
        //// **** Composite characteristics are present in the PrimaryElement class                        ****
        public string TableFormat { get; set; }                // Format of table in which table will be published
        public string Formula{ get; set; }                    // Type of variable that would drive the values in the report
        public int Row { get; set; }                          // Row position in Excel where this element is placed
        public string Column { get; set; }                    // Column position in Excel where this element is placed
        public List<string> EnumValue { get; set; }               // List of Enumerated values for this simple item
        public String Unit { get; set; }                      // Unit
        public String Scale { get; set; }                     // Scale

        public TableCell()
        {
        }
    }
}
