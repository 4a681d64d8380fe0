/*
 * Loads dropdown rules from XML files into one static holder and applies them to Excel worksheet
 * cells. Layout customizations, keyed by sheet, layout and column, either cancel a column's
 * dropdown or strip values from it. Dropdown rules tie a child element's allowed values to the
 * value chosen for a parent element. Cell-lock rules enable or disable other cells, layouts or
 * whole sheets when a dropdown cell holds a given value. The apply methods do nothing until
 * GetDropdownCustomizationsFromXml has filled the shared lists; the dynamic loader replaces the
 * dropdown rule list, and the master-data methods rebuild that list and write it back to disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using FilingInformation;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
using Constant = FilingInformation.Constant;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Keeps the loaded rules in one static instance; even the instance methods read that shared
    /// holder rather than their own lists.
    /// </summary>
    public class DropdownCustomizations
    {
        /// <summary>
        /// Shared holder for the layout customizations and dropdown rules, created when the type
        /// initializes. Every static method reads or replaces its lists, so the rules live for the
        /// whole process.
        /// </summary>
        private static DropdownCustomizations _DropDownCust = new DropdownCustomizations();
        /// <summary>
        /// Cell-lock rules from the CELL elements, each with its LockCELL children. Only
        /// GetDropdownCustomizationsFromXml fills this list, and SetDropdownCellLock searches it by
        /// sheet and layout.
        /// </summary>
        private static List<DropdownCellLock> _DropdownCellLocks = new List<DropdownCellLock>();

        /// <summary>
        /// Per sheet, layout and column rules that cancel or trim a column's dropdown.
        /// </summary>
        public List<LayoutCustomization> lstCustomization { get; set; }
        /// <summary>
        /// Parent-to-child dropdown rules, looked up by ParentElement or by ChildElement id.
        /// </summary>
        public List<CustDropDown> lstCustDropDown { get; set; }

        /// <summary>
        /// Both lists start empty so that the loaders can append to the static holder straight
        /// away.
        /// </summary>
        public DropdownCustomizations()
        {
            lstCustomization = new List<LayoutCustomization>();
            lstCustDropDown = new List<CustDropDown>();
        }

        /// <summary>
        /// Reads DropdownCustomizations.xml from the XML folder into the shared holder and the
        /// cell-lock list, and does nothing when the file is absent. It appends without clearing,
        /// so a second call adds every entry again. A missing required attribute makes .Value throw
        /// a NullReferenceException, which is not caught here.
        /// </summary>
        public static void GetDropdownCustomizationsFromXml()
        {
            var tw = new TaxonomyManaging();

            if (!File.Exists(DataStructure.XMLFolderPath + "\\DropdownCustomizations.xml"))
                return;

            XDocument dropWordXml = XDocument.Load(DataStructure.XMLFolderPath + "\\DropdownCustomizations.xml");

            if (dropWordXml != null)
            {
                // Maps each group name to its child values. It is built before any Dropdown is
                // read, so a Parent can reference a group wherever that group sits in the file. A
                // repeated group Name makes Dictionary.Add throw.
                Dictionary<string, List<ChildValue>> lstGroupChVal = new Dictionary<string, List<ChildValue>>();

                //Get the group childs as the parent on top
                foreach (var grpElement in dropWordXml.Root.Elements("Group"))
                {
                    var lstChildVal = new List<ChildValue>();

                    foreach (var childElement in grpElement.Elements("Child"))
                    {
                        ChildValue ch = new ChildValue();
                        // Child values are stored exactly as written; a leading '!' only takes
                        // effect later, when GetChildValuesAsPerParentValue resolves the children.
                        ch.ChildVal = childElement.Attribute("Value").Value;

                        lstChildVal.Add(ch);
                    }

                    lstGroupChVal.Add(grpElement.Attribute("Name").Value, lstChildVal);
                }

                //Get the layout customizations
                foreach (var custElement in dropWordXml.Root.Elements("Customization"))
                {
                    // Each Customization element becomes one layout rule. cancelDropdown and
                    // removeDropdownValue are optional and stay null when absent, which the apply
                    // methods treat as not set.
                    var layCust = new LayoutCustomization();

                    layCust.SheetName = custElement.Attribute("sheet").Value;
                    layCust.LayoutName = custElement.Attribute("layout").Value;
                    layCust.ColumnName = custElement.Attribute("column").Value;

                    if (custElement.Attribute("cancelDropdown") != null)
                        layCust.CancelDropdown = custElement.Attribute("cancelDropdown").Value;
                    if (custElement.Attribute("removeDropdownValue") != null)
                        layCust.RemoveDropdownValue = custElement.Attribute("removeDropdownValue").Value;

                    _DropDownCust.lstCustomization.Add(layCust);
                }

                //Get the dropdown customizations
                foreach (var dropElement in dropWordXml.Root.Elements("Dropdown"))
                {
                    var custDropDown = new CustDropDown();

                    // Both attributes are element ids. When they are equal,
                    // ApplyDropdownCustomization uses the wildcard "*" as the parent value.
                    custDropDown.ParentElement = dropElement.Attribute("ParentElement").Value;
                    custDropDown.ChildElement = dropElement.Attribute("ChildElement").Value;


                    // ChildDim holds dimension::domain pairs joined by ':::'. A non-empty value
                    // limits the rule to cells whose top domains contain all of these pairs.
                    if(dropElement.Attribute("ChildDim") != null)
                        custDropDown.DomainElement = dropElement.Attribute("ChildDim").Value;

                    // ChildTypDim is compared with the element id found in the layout's top domain
                    // row.
                    if (dropElement.Attribute("ChildTypDim") != null)
                        custDropDown.ChildTypDim = dropElement.Attribute("ChildTypDim").Value;

                    foreach (var parEl in dropElement.Elements("Parent"))
                    {
                        var parVal = new ParentValue();
                        // A parent can list several values separated by '|', so "A|B" becomes
                        // ["A","B"] and either choice selects this parent's children. A leading
                        // '!' on the first value negates it.
                        parVal.ParaValue = parEl.Attribute("Value").Value.Split('|').ToList();

                        foreach (var childEl in parEl.Elements("Child"))
                        {
                            ChildValue ch = new ChildValue();
                          ch.ChildVal = childEl.Attribute("Value").Value;

                            parVal.lstChildVal.Add(ch);
                        }

                        foreach (var grpChEl in parEl.Elements("Group"))
                        {
                            var group = grpChEl.Attribute("Ref").Value;

                            // Group references add the group's children after any explicit Child
                            // entries of the same parent. An unknown Ref throws
                            // KeyNotFoundException.
                            parVal.lstChildVal.AddRange(lstGroupChVal[group]);
                        }

                        custDropDown.lstParaVal.Add(parVal);
                    }

                    _DropDownCust.lstCustDropDown.Add(custDropDown);
                }

                //Get the dropdown cell lock customizations
                foreach (var cellElements in dropWordXml.Root.Elements("CELL"))
                {
                    // Each CELL describes a trigger cell: its sheet, layout, primary element,
                    // dimension domains and trigger Value. CheckType LEFT or TOP decides where
                    // SetDropdownCellLock reads domains; any other value makes it resolve them per
                    // cell.
                    DropdownCellLock dll = new DropdownCellLock();

                    dll.SheetName = cellElements.Attribute("SheetName").Value;
                    dll.LayoutID = cellElements.Attribute("LayoutID").Value;
                    dll.DimensionDomain = cellElements.Attribute("DimensionDomain").Value;
                    dll.PrimaryElement = cellElements.Attribute("PrimaryElement").Value;
                    dll.Value = cellElements.Attribute("Value").Value;
                    dll.CheckType = cellElements.Attribute("CheckType").Value;

                    // Children start as an empty list, so a CELL without LockCELL entries is kept,
                    // but SetDropdownCellLock later passes over it.
                    dll.ChildCellLocks = new List<DropdownCellLock>();

                    foreach (var child in cellElements.Elements("LockCELL"))
                    {
                        // Each LockCELL names a target. It can be a whole sheet, a layout, or the
                        // cells that match a primary element and domains, depending on which
                        // fields are filled.
                        var dChild = new DropdownCellLock();
                        dChild.SheetName = child.Attribute("SheetName").Value;
                        dChild.LayoutID = child.Attribute("LayoutID").Value;
                        dChild.DimensionDomain = child.Attribute("DimensionDomain").Value;
                        dChild.PrimaryElement = child.Attribute("PrimaryElement").Value;
                        // ToReset defaults to true. Only children with ToReset true are passed
                        // true when the trigger value does not match. Convert.ToBoolean accepts
                        // "true" or "false" in any case and throws FormatException for anything
                        // else.
                        if (child.Attribute("ToReset") != null)
                        {
                            dChild.ToReset = Convert.ToBoolean(child.Attribute("ToReset").Value);
                        }
                        else
                        {
                            dChild.ToReset = true;
                        }

                        if (child.Attribute("ToResetValue") != null)
                        {
                            dChild.ToResetValue = Convert.ToBoolean(child.Attribute("ToResetValue").Value);
                        }
                        else
                        {
                            dChild.ToResetValue = true;
                        }

                        dll.ChildCellLocks.Add(dChild);
                    }

                    _DropdownCellLocks.Add(dll);
                }
            }
        }

        /// <summary>
        /// Loads dynamic dropdown rules from the common directory, reading the backup file when
        /// readFromBackup is true. The shared rule list is replaced before the file check. So even
        /// when the file is missing, the rules loaded by GetDropdownCustomizationsFromXml are gone
        /// and the list is left empty.
        /// </summary>
        public static void GetDynamicDropdownCustomizationsFromXml(Boolean readFromBackup)
        {
            
            _DropDownCust.lstCustDropDown = new List<CustDropDown>();
            string fileName = "DynamicDropdownCustomizations.xml";
            if (readFromBackup)
            {
                fileName = "DynamicDropdownCustomizations_Backup.xml";
            }
            var tw = new TaxonomyManaging();

            if (!File.Exists(FilingInformation.Constant.CommonDir + fileName))
                return;

            XDocument dropWordXml = XDocument.Load(FilingInformation.Constant.CommonDir + fileName);

            if (dropWordXml != null)
            {
                foreach (var dropElement in dropWordXml.Root.Elements("Dropdown"))
                {
                    var custDropDown = new CustDropDown();

                    custDropDown.ParentElement = dropElement.Attribute("ParentElement").Value;
                    custDropDown.ChildElement = dropElement.Attribute("ChildElement").Value;
                    // IsDynamic defaults to true. Only an explicit "false" keeps a rule out of the
                    // master-data refresh and out of WriteDynamicDropDownCustomizationForXml.
                    if (dropElement.Attribute("IsDynamic") != null)
                        custDropDown.IsDynamic = Convert.ToBoolean(dropElement.Attribute("IsDynamic").Value);
                    else
                        custDropDown.IsDynamic = true;

                    if (dropElement.Attribute("ChildDim") != null)
                        custDropDown.DomainElement = dropElement.Attribute("ChildDim").Value;

                    if (dropElement.Attribute("ChildTypDim") != null)
                        custDropDown.ChildTypDim = dropElement.Attribute("ChildTypDim").Value;

                    foreach (var parEl in dropElement.Elements("Parent"))
                    {
                        var parVal = new ParentValue();
                        parVal.ParaValue = parEl.Attribute("Value").Value.Split('|').ToList();
                        // ParentCode is required in this file.
                        // ChangeDynamicDropdownCustomizationFromMasterData matches it against
                        // "IND" and "BOC" to rebuild the children. Group references are not
                        // expanded here.
                        parVal.ParentCode = parEl.Attribute("ParentCode").Value;

                        foreach (var childEl in parEl.Elements("Child"))
                        {
                            ChildValue ch = new ChildValue();
                            ch.ChildVal = childEl.Attribute("Value").Value;

                            parVal.lstChildVal.Add(ch);
                        }
                      
                        custDropDown.lstParaVal.Add(parVal);
                    }

                    _DropDownCust.lstCustDropDown.Add(custDropDown);
                }

              
            }
        }

        /// <summary>
        /// Saves every rule with IsDynamic true to DynamicDropdownCustomizations.xml in the common
        /// directory, overwriting the file. Only the elements, the IsDynamic flag, the parent
        /// values, ParentCode and the child values are written, so ChildDim and ChildTypDim are
        /// lost on a write and reload. Errors are logged and rethrown.
        /// </summary>
        public static void WriteDynamicDropDownCustomizationForXml()
        {
            try
            {
                var xDoc = new XmlDocument();
                var xCustomizations = xDoc.CreateElement("Customizations");

                foreach (var dropElement in _DropDownCust.lstCustDropDown)
                {
                    if(!dropElement.IsDynamic)
                        continue;
                    var xDropdown = xDoc.CreateElement("Dropdown");
                    xDropdown.SetAttribute("ParentElement", dropElement.ParentElement);
                    xDropdown.SetAttribute("ChildElement", dropElement.ChildElement);
                    xDropdown.SetAttribute("IsDynamic", dropElement.IsDynamic.ToString());

                    //Write the Parent and Child values
                    foreach (var parEl in dropElement.lstParaVal)
                    {
                        var xParent = xDoc.CreateElement("Parent");
                        // Joining with '|' mirrors the Split('|') in the loaders, so ["A","B"] is
                        // saved as "A|B" and read back as the same list.
                        xParent.SetAttribute("Value", string.Join("|", parEl.ParaValue));
                        xParent.SetAttribute("ParentCode", parEl.ParentCode);
                        // ArabicValue is always written empty, on parents and on children.
                        xParent.SetAttribute("ArabicValue", "");

                        foreach (var childEl in parEl.lstChildVal)
                        {
                            var xChild = xDoc.CreateElement("Child");
                            xChild.SetAttribute("Value", childEl.ChildVal);
                            xChild.SetAttribute("ArabicValue", "");

                            xParent.AppendChild(xChild);
                        }

                        xDropdown.AppendChild(xParent);
                    }

                    xCustomizations.AppendChild(xDropdown);
                }

                xDoc.AppendChild(xCustomizations);
                
                xDoc.Save(Constant.CommonDir + "\\DynamicDropdownCustomizations.xml");
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds the children of every dynamic rule from MasterDataDropdown._idTypeList, in that
        /// list's order. A parent with ParentCode "IND" gets the names of id types marked
        /// individual, and "BOC" gets those marked bodyCorporate. Any other code ends with an empty
        /// child list. For example, a type P marked individual and a type R marked bodyCorporate
        /// give IND the children [P] and BOC the children [R]; a type marked both appears under
        /// both.
        /// </summary>
        public static void ChangeDynamicDropdownCustomizationFromMasterData()
        {
            foreach (var dropElement in _DropDownCust.lstCustDropDown)
            {
                if(!dropElement.IsDynamic)
                    continue;

                foreach (var parEl in dropElement.lstParaVal)
                {
                    var childVal = new List<ChildValue>();
                    foreach (var idType in MasterDataDropdown._idTypeList)
                    {
                        if ((idType.individual == true) && (parEl.ParentCode == "IND"))
                        {
                            var ch = new ChildValue();
                            ch.ChildVal = idType.idTypeName;

                            childVal.Add(ch);
                        }
                        else if ((idType.bodyCorporate == true) && (parEl.ParentCode == "BOC"))
                        {
                            var ch = new ChildValue();
                            ch.ChildVal = idType.idTypeName;

                            childVal.Add(ch);
                        }
                    }

                    // The old children are replaced, not merged. Persisting the result needs a
                    // separate call to WriteDynamicDropDownCustomizationForXml.
                    parEl.lstChildVal = childVal;
                }
            }
        }

        /// <summary>
        /// Writes the MSIC code list from master data to MSIC.xml in the common directory, under a
        /// GroupElement root. Each entry becomes one item with its code and its Malay and English
        /// descriptions, in list order. The file is overwritten, and errors are logged and
        /// rethrown.
        /// </summary>
        public static void WriteMSICDataFromMasterData()
        {
            var xDoc = new XmlDocument();

            try
            {
                var xElement = xDoc.CreateElement("GroupElement");

                foreach (var msic in MasterDataDropdown._MSICCodList)
                {
                    var xChild = xDoc.CreateElement("item");

                    xChild.SetAttribute("MSICCode", msic.businessCode);
                    xChild.SetAttribute("BahasaMalayDescription", msic.descMalay);
                    xChild.SetAttribute("EnglishDescription", msic.descEng);

                    xElement.AppendChild(xChild);
                }

                xDoc.AppendChild(xElement);

                xDoc.Save(Constant.CommonDir + "\\MSIC.xml");
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// When a parent cell of a layout changes to newVal, clears child cells whose current value
        /// is no longer allowed. Every rule with this parent is checked except rules that have a
        /// ChildDim. The child cell is located in the same row or column through
        /// FindCellAdressForElementID, and child cells that are empty or not found are left alone.
        /// Example: if parent "A" allows [X,Y] and parent "B" allows [Z], a child cell holding X is
        /// cleared when the parent becomes B.
        /// </summary>
        public static void CheckAndResetChildValuesForTopLayout(LayoutDetails lytd, string parElID, string newVal, string colName, int rowNo, Worksheet ws)
        {
            List<CustDropDown> lstCDrop;
            //Check if dropdown customization exists for incoming parent
            if (_DropDownCust != null && _DropDownCust.lstCustDropDown != null && _DropDownCust.lstCustDropDown.Count > 0)
            {
                lstCDrop = _DropDownCust.lstCustDropDown.FindAll(p => p.ParentElement == parElID);

                foreach (var cDrop in lstCDrop)
                {
                    //We are only interested in vertical dropdown values as reset not required for horizontal ones.
                    if (!string.IsNullOrEmpty(cDrop.DomainElement))
                        continue;

                    //Check if the incoming child is present in the Top layout
                    Range cell = FindCellAdressForElementID(lytd, colName, rowNo, cDrop.ChildElement, ws);
                    if (cell == null)
                        continue;

                    string tempChId = Convert.ToString(cell.Value2);
                    if (string.IsNullOrEmpty(tempChId))
                        continue;

                    //Check if the incoming value belongs to the parent
                    if (string.IsNullOrEmpty(newVal))
                        cell.Value2 = string.Empty;

                    // The allowed list comes from the same helper ApplyDropdownCustomization uses.
                    // A parent value that matches no entry therefore yields the element's full
                    // value list, and a valid child is kept.
                    var lstChVal = GetChildValuesAsPerParentValue(cDrop.lstParaVal, newVal, cDrop.ChildElement);
                    if (lstChVal.Contains(tempChId) == false)
                        cell.Value2 = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the rules whose ChildElement equals elementId, which may be an empty list. It
        /// returns null only when no rules are loaded at all, so callers must handle both cases.
        /// </summary>
        public List<CustDropDown> getCustoDropDownForChildElement(string elementId)
        {
            List<CustDropDown> lstCDrop;
            
            //Check if dropdown customization exists for incoming parent
            if (_DropDownCust != null && _DropDownCust.lstCustDropDown != null && _DropDownCust.lstCustDropDown.Count > 0)
            {
                lstCDrop = _DropDownCust.lstCustDropDown.FindAll(p => p.ChildElement == elementId);
                return lstCDrop;
            }
            return null;
        }
        /// <summary>
        /// Adjusts lstPrimVal, the values offered in the dropdown of the cell ColName plus RowNo,
        /// and returns a status. "CancelDropdown" means the list was emptied, "RemoveDropdownValue"
        /// that listed values were removed, and "ChildSelected" that the list now holds the
        /// children of the parent's current value. "ParentNotSelected" means a rule matched but
        /// found no parent value, and an empty string means no rule applied. Layout customizations
        /// end the call, so a column that has both kinds of rule never reaches the parent-child
        /// rules.
        /// </summary>
        public static string ApplyDropdownCustomization(Worksheet ws, LayoutDetails lytDet, string ColName,
            int RowNo, string strElementID, ref List<string> lstPrimVal)
        {
            string msg = string.Empty;

            try
            {
                var lstRemVal = new List<string>();
                if (_DropDownCust != null && _DropDownCust.lstCustomization != null &&
                    _DropDownCust.lstCustomization.Count > 0)
                {
                    // Only the first customization matching sheet, layout and column is used, and
                    // its CancelDropdown takes precedence over its RemoveDropdownValue.
                    var layCustomization = _DropDownCust.lstCustomization.Find(p =>
                        (p.SheetName == ws.Name) && (p.LayoutName == lytDet.LayoutName) && (p.ColumnName == ColName));
                    if (layCustomization != null)
                    {
                        if (!string.IsNullOrEmpty(layCustomization.CancelDropdown))
                        {
                            //Hardcode to nothing
                            lstPrimVal.RemoveRange(0, lstPrimVal.Count);

                            msg = "CancelDropdown";
                            return msg;
                        }

                        if (!string.IsNullOrEmpty(layCustomization.RemoveDropdownValue))
                        {
                            // Values are separated by '|'. List.Remove drops only the first
                            // occurrence of each value and ignores values that are not present.
                            lstRemVal = layCustomization.RemoveDropdownValue.Split('|').ToList();
                            foreach (var val in lstRemVal)
                            {
                                lstPrimVal.Remove(val);
                            }

                            msg = "RemoveDropdownValue";
                            return msg;
                        }


                    }
                }

                if (_DropDownCust != null && _DropDownCust.lstCustDropDown != null &&
                    _DropDownCust.lstCustDropDown.Count > 0)
                {
                    List<CustDropDown> lstCDrop=null;
                    //Check if dropdown customization exists for incoming child
                    lstCDrop = _DropDownCust.lstCustDropDown.FindAll(p => p.ChildElement == strElementID);

                    foreach (var cDrop in lstCDrop)
                    {
                        //Horizontally opening dropdown values must match the domains of the active cell
                        if (!string.IsNullOrEmpty(cDrop.DomainElement))
                        {
                            //Collect the top domains behind the active cell
                            var lstTopDomains = GetPlaceholderValue.GetDimensionDomainForCell(ColName, RowNo, ref ws,
                                ref lytDet, false);

                            // ChildDim is split on ':::' before '::' so that each dim::dom pair
                            // stays intact; both ids are then turned into taxonomy hrefs. Every
                            // part must contain '::', or s1[1] throws.
                            var tw = new TaxonomyManaging();
                            var lstDirDomain = new List<DomainElement>();
                            foreach (var s in Regex.Split(cDrop.DomainElement, ":::").ToList())
                            {
                                var s1 = Regex.Split(s, "::").ToList();
                                var domainElement = new DomainElement
                                {
                                    DimHref = tw.GetHrefById(s1[0]),
                                    DomHref = tw.GetHrefById(s1[1])
                                };

                                lstDirDomain.Add(domainElement);
                            }

                            //Compare the children positional domains with the positional domains of the active cell
                            if (DomainElement.CompareAllSubset(lstDirDomain, lstTopDomains) == false)
                                continue;
                        }

                        //Check if the inserted element is the same as the DimensionMemeber
                        if (!string.IsNullOrEmpty(cDrop.ChildTypDim))
                        {
                            // The address is the layout's start column letter followed by the top
                            // domain row number. An empty cell lets the rule through; otherwise
                            // the cell's element id must equal ChildTypDim.
                            string topDomVal = Convert.ToString(ws.Range[lytDet.StartCol + lytDet.GetTopDomainRow(), Type.Missing].Value2);
                            if (!string.IsNullOrEmpty(topDomVal) &&
                                cDrop.ChildTypDim != ExtensionMethods.ElementId(topDomVal))
                                continue;
                        }

                        string parEl = string.Empty;

                        // A rule whose parent is its own child has no separate parent cell. The
                        // "*" value then selects the parent entries whose Value lists "*".
                        if (cDrop.ParentElement == cDrop.ChildElement)
                            parEl = "*";
                        else
                        {
                            //Check the filing information first
                            var primEl = FilingInformationElementData.GetValue(cDrop.ParentElement);
                            // Filing information takes priority. Only when it has no value is the
                            // parent looked up in the same row or column of the active layout, and
                            // a parent missing from the layout skips this rule.
                            if (string.IsNullOrEmpty(primEl))
                            {
                                //Check in the active layout instead
                                Range cell = FindCellAdressForElementID(lytDet, ColName, RowNo, cDrop.ParentElement, ws);
                                if (cell == null)
                                    continue;

                                parEl = Convert.ToString(cell.Value2);
                            }
                            else
                            {
                                parEl = primEl;
                            }
                        }

                        //Use the parent to get its child values and hardcode the same in active cell
                        if (!string.IsNullOrEmpty(parEl))
                        {
                            // lstPrimVal is replaced by a new list rather than edited in place,
                            // which is why it is passed by ref.
                            lstPrimVal = GetChildValuesAsPerParentValue(cDrop.lstParaVal, parEl, cDrop.ChildElement);

                            msg = "ChildSelected";
                            return msg;
                        }

                        // The status is recorded, but the loop goes on, so a later rule can still
                        // return "ChildSelected".
                        msg = "ParentNotSelected";
                    }
                }

                if (lstRemVal != null && lstRemVal.Count > 0)
                {
                    foreach (var val in lstRemVal)
                    {
                        lstPrimVal.Remove(val);
                    }
                }
            }
            
            catch (Exception ex)
            {
                throw ex;
            }

            return msg;
        }

        /// <summary>
        /// Instance entry point for validation code that needs the allowed children of chElId for
        /// parentVal; it forwards to the private static helper.
        /// </summary>
        public List<string> getChildValuesForCustomizedValidation(List<ParentValue> listParVal, string parentVal,
            string chElId)
        {
            var lstVal = GetChildValuesAsPerParentValue(listParVal, parentVal, chElId);
            return lstVal;
        }
        /// <summary>
        /// Instance wrapper around the static Anexure variant.
        /// </summary>
        public List<string> getChildValuesForCustomizedValidationAnexure(List<ParentValue> listParVal, string parentVal)
        {
            var lstVal = GetChildValuesAsPerParentValueforAnexure( listParVal,  parentVal);
            return lstVal;
        }
        private static List<string> GetChildValuesAsPerParentValueforAnexure(List<ParentValue> listParVal, string parentVal)
        {
            var lstVal = new List<string>();

            string nGdParVal = string.Empty;
            foreach (var pV in listParVal)
            {
                // Only the first entry whose first value starts with '!' defines the excluded
                // value.
                if (pV.ParaValue[0].StartsWith("!") == true)
                {
                    //Only remove the starting character (!) and no other characters.
                    nGdParVal = pV.ParaValue[0].Substring(1);
                    break;
                }
            }
            List<ParentValue> lstPar = new List<ParentValue>();
            if (string.IsNullOrEmpty(nGdParVal))
            {
                lstPar = listParVal.FindAll(p => p.ParaValue.Contains(parentVal));
            }
            else
            {
                if (parentVal == nGdParVal)
                {
                    lstPar = listParVal.FindAll(p => p.ParaValue.Contains(parentVal));
                }
                else
                {
                    lstPar = listParVal.FindAll(p => !p.ParaValue.Contains(nGdParVal));
                }
            }

            return lstVal;
        }
        /// <summary>
        /// Works out the values allowed for child element chElId when the parent holds parentVal.
        /// An entry whose first value is "!V" means any parent value except V. For entries
        /// [["!A"],["A"]], parentVal "B" selects the "!A" entry, because it does not contain "A",
        /// while "A" selects the ["A"] entry. Matching entries contribute their children in order,
        /// and when none match, the element's full list is returned.
        /// </summary>
        private static List<string> GetChildValuesAsPerParentValue(List<ParentValue> listParVal, string parentVal,
            string chElId)
        {
            var lstVal = new List<string>();

            string nGdParVal = string.Empty;
            // Only the first entry whose first value starts with '!' defines the excluded value;
            // any later '!' entries are matched by their literal text.
            foreach (var pV in listParVal)
            {
                if (pV.ParaValue[0].StartsWith("!") == true)
                {
                    //Only remove the starting character (!) and no other characters.
                    nGdParVal = pV.ParaValue[0].Substring(1);
                    break;
                }
            }

            List<ParentValue> lstPar = new List<ParentValue>();
            if (string.IsNullOrEmpty(nGdParVal))
            {
                lstPar = listParVal.FindAll(p => p.ParaValue.Contains(parentVal));
            }
            else
            {
                if (parentVal == nGdParVal)
                {
                    lstPar = listParVal.FindAll(p => p.ParaValue.Contains(parentVal));
                }
                else
                {
                    // Every entry that does not list the excluded value matches, including the
                    // negated entry itself, because it holds "!A" and not "A".
                    lstPar = listParVal.FindAll(p => !p.ParaValue.Contains(nGdParVal));
                }
            }

            if (lstPar.Count > 0)
            {
                foreach (var pV in lstPar)
                {
                    foreach (var ch in pV.lstChildVal)
                    {
                        // A child "!X" means every value of the element except X. The full list
                        // comes from the custom dropdown descriptions, or from the taxonomy
                        // enumeration in the tool language when those are empty. X, the child with
                        // '!' trimmed from both ends, is removed, and the rest of this parent's
                        // children are skipped. The full list replaces lstVal, so children
                        // gathered before it are dropped.
                        if (ch.ChildVal.StartsWith("!") == true)
                        {
                            lstVal = FilingInformation.CustomDropdown.GetAllDesc(chElId);

                            if (lstVal == null || lstVal.Count == 0)
                            {
                                var tw = new TaxonomyManaging();
                                XsdElement xsdE = tw.GetXsdElementById(chElId);
                                lstVal = tw.GetEnumerationListForType(xsdE, CommonData._ToolLanguage);
                            }

                            lstVal.Remove(ch.ChildVal.Trim('!'));

                            break;
                        }

                        lstVal.Add(ch.ChildVal);
                    }
                }
            }
            else
            {
                // When no parent entry matched, custom dropdown elements use their stored
                // descriptions and all other elements use the taxonomy enumeration of their type
                // in the tool language.
                if (FilingInformation.CustomDropdown.IsCustomDropdown(chElId))
                {
                    lstVal = FilingInformation.CustomDropdown.GetAllDesc(chElId);
                }
                else
                {
                    var tw = new TaxonomyManaging();
                    XsdElement xsdE = tw.GetXsdElementById(chElId);
                    lstVal = tw.GetEnumerationListForType(xsdE, CommonData._ToolLanguage);
                }
            }

            return lstVal;
        }

        /// <summary>
        /// Finds the cell holding elementId's value in the same table row or column as the active
        /// cell. With a vertical primary placeholder, the primary elements run down the rows, so
        /// rows are scanned and the match is returned in column colNm. Otherwise columns are
        /// scanned and the match is returned in row rowNm. Hidden rows or columns are skipped and
        /// the first match wins; null means there is no primary placeholder or no match. Example:
        /// in a vertical layout with elementId found at row 12 and colNm "E", the result is cell
        /// E12.
        /// </summary>
        public static Range FindCellAdressForElementID(LayoutDetails lytDet, string colNm, int rowNm, string elementId,
            Worksheet ws)
        {
            Range addRef = null;

            try
            {
                Placeholder phPri = lytDet.GetPrecedencePlaceholder("#PRIM#");

                PrimaryElement prEl = null;

                if (phPri != null)
                {
                    if (lytDet.IsPlaceholderVertical(phPri))
                    {
                        for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                        {
                            // Addresses are built by joining a column letter and a row number, so
                            // "C" followed by 12 gives "C12".
                            if (Convert.ToBoolean(ws.Range[lytDet.TablePlaceholder.StartCol + i, Type.Missing].EntireRow.Hidden) == false)
                            {
                                prEl = GetPlaceholderValue.GetPrimaryElementForCell(lytDet.TablePlaceholder.StartCol, i, ref ws, ref lytDet, phPri);

                                if(prEl == null)
                                    continue;

                                if (ExtensionMethods.ElementId(prEl.ElHref) == elementId)
                                {
                                    addRef = ws.Range[colNm + i, colNm + i];
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Columns are iterated by character code through ExtensionMethods.Asc and
                        // turned back into letters with Chr for each address.
                        for (int i = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); i++)
                        {
                            if (Convert.ToBoolean(ws.Range[ExtensionMethods.Chr(i) + lytDet.TablePlaceholder.StartRow, Type.Missing]
                                    .EntireColumn.Hidden) == false)
                            {
                                prEl = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(i), lytDet.TablePlaceholder.StartRow, ref ws, ref lytDet, phPri);

                                if (prEl == null)
                                    continue;

                                if (ExtensionMethods.ElementId(prEl.ElHref) == elementId)
                                {
                                    addRef = ws.Range[ExtensionMethods.Chr(i) + rowNm, ExtensionMethods.Chr(i) + rowNm];
                                    break;
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return addRef;
        }

        /// <summary>
        /// Rewrites the cells of columns whose dropdown is cancelled with what LngLbl.Get returns
        /// for them in the tool language. Sheets are unlocked first and locked again in finally,
        /// even when an exception is rethrown. Sheets named in _LOCKEDSHEETNAMES, compared in upper
        /// case, are skipped.
        /// </summary>
        public static void AddFixTextToSheets()
        {
            try
            {
                Startup.UnlockAllSheets();
                SheetEditorBL shEdBL = new SheetEditorBL();

                foreach (Worksheet ws in CommonData._WORKBOOK.Worksheets)
                {
                    if (!CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    {
                        
                        // This first fetch, with both flags false, only serves to skip inactive
                        // sheets.
                        SheetDetails shDet = shEdBL.GetSheetDetails(ws.Name, false, false);

                        if (shDet == null || !shDet.IsActive)
                            continue;

                        if (_DropDownCust != null && _DropDownCust.lstCustomization != null &&
                            _DropDownCust.lstCustomization.Count > 0)
                        {
                            Worksheet actWs = ws;
                            var lstLytCust = _DropDownCust.lstCustomization.FindAll(p =>
                                p.SheetName == ws.Name && !string.IsNullOrEmpty(p.CancelDropdown));

                            if (lstLytCust != null && lstLytCust.Count > 0)
                            {
                                // Details are fetched again with both flags true, and only for
                                // sheets that have at least one cancel rule, because the layouts
                                // are needed from here on.
                                shDet = shEdBL.GetSheetDetails(ws.Name, true, true);
                                for (int i = 0; i < shDet.Layouts.Count; i++)
                                {
                                    LayoutDetails lyt = shDet.Layouts[i];
                                    var lytCust =
                                        lstLytCust.FindAll(p => p.LayoutName == lyt.LayoutName);

                                    if (lytCust == null || lytCust.Count <= 0)
                                        continue;

                                    var lytDet = lyt.GetPrecedencePlaceholder("#PRIM#");
                                    if (lytDet == null)
                                        continue;

                                    // Only layouts whose primary placeholder is horizontal, with
                                    // primary elements across the columns, are processed; vertical
                                    // layouts are left unchanged.
                                    if (!lyt.IsPlaceholderVertical(lytDet))
                                    {
                                        for (int j = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                                            j <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                                            j++)
                                        {
                                            var lc = lytCust.Find(p => p.ColumnName == ExtensionMethods.Chr(j));
                                            if (lc == null)
                                                continue;

                                            PrimaryElement prEl =
                                                GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(j),
                                                    lyt.TablePlaceholder.StartRow,
                                                    ref actWs, ref lyt, lytDet);

                                            if (prEl == null)
                                                continue;

                                            // Every table row in that column is rewritten unless
                                            // the column is hidden: each cell value goes through
                                            // LngLbl.Get and is written back.
                                            for (int k = lyt.TablePlaceholder.StartRow;
                                                k <= lyt.TablePlaceholder.EndRow;
                                                k++)
                                            {
                                                if (Convert.ToBoolean(ws.Range[ExtensionMethods.Chr(j) + k, Type.Missing].EntireColumn.Hidden) == false)
                                                {
                                                    string val = Convert.ToString(ws.Range[ExtensionMethods.Chr(j) + k, Type.Missing].Value2);
                                                    val = LngLbl.Get(val, CommonData._ToolLanguage);
                                                    ws.Range[ExtensionMethods.Chr(j) + k, Type.Missing].Value2 = val;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Startup.LockAllSheets();
            }
        }

        /// <summary>
        /// Enables or disables cells, layouts or sheets according to the lock rules that match the
        /// active cell and its current value. Rules are narrowed by sheet and layout, then by the
        /// active cell's primary element, then by IsParentCompareLockCell on its domains. A matched
        /// rule whose Value equals the cell value becomes dllValLock, and its targets are passed
        /// flagSelectable. For the other matched rules, children with ToReset true are gathered
        /// into dll and passed true.
        /// </summary>
        public static void SetDropdownCellLock(LayoutDetails lytDet, string colNm, int rowNm, Worksheet ws, bool InternalChecks)
        {
            List<DropdownCellLock> lstDll =
                _DropdownCellLocks.FindAll(p => p.LayoutID == lytDet.LayoutName && p.SheetName == ws.Name);

            if (lstDll == null || lstDll.Count == 0)
                return;

            //Collect the primary element of the active cell
            PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell(colNm, rowNm, ref ws, ref lytDet);

            //Collect the primary domains behind the active cell
            List<DomainElement> lstDimDomain = GetPlaceholderValue.GetDimensionDomainForCell(colNm, rowNm, ref ws, ref lytDet);


            // A null cell value is treated as empty, so it can match a rule whose Value is empty.
            string activeCellVal = ws.Range[colNm + rowNm].Value2 == null ? string.Empty : Convert.ToString(ws.Range[colNm + rowNm].Value2);

            // Without a primary element no rule can match, so nothing changes.
            if (prel == null)
                return;

            //Find the dropdown cell lock for current primary element
            var dropLock = lstDll.FindAll(p => p.PrimaryElement == ExtensionMethods.ElementId(prel.ElHref) );


            if (dropLock == null || dropLock.Count == 0)
                return;


            // Keeps only the rules whose primary element and domains equal the active cell's,
            // reading the domains from the place given by each rule's CheckType.
            var dropLock2 = new List<DropdownCellLock>();

            foreach (var p in dropLock)
            {
                if (IsParentCompareLockCell(p, ws, rowNm, colNm, lytDet, prel))
                    dropLock2.Add(p);
            }
            
            if (dropLock2.Count == 0)
                return;

            DropdownCellLock dllValLock = null;
            // dll is built from the first matching rule but with an empty child list. Its
            // CheckType alone decides which layout scan below runs for all gathered children.
            var dll = new DropdownCellLock(dropLock2[0]);
            dll.ChildCellLocks = new List<DropdownCellLock>();

            bool flagSelectable = true;


            foreach (var p in dropLock2)
            {
                //Collect the child cell locks to reset when the dropdown value does not match.
                //Child cell locks whose reset option is false are ignored.
                if( p.ChildCellLocks == null || p.ChildCellLocks.Count == 0)
                    continue;
                bool ischkAsterisk = true;

                // Both branches compare for equality after removing leading '!' characters, so
                // "!A" and "A" both match a cell holding "A".
                if (p.Value.StartsWith("!") == true)
                {
                    if (p.Value.TrimStart('!') == activeCellVal)
                        ischkAsterisk = false;
                }
                else
                {
                    if (p.Value == activeCellVal)
                        ischkAsterisk = false;
                }

                // When several rules match the value, the last one becomes dllValLock.
                // flagSelectable turns false exactly when dllValLock is set, so that lock's
                // targets are always passed false.
                if (!ischkAsterisk)
                {
                    flagSelectable = false;
                    dllValLock = p;
                }
                else
                {
                    // Children with ToReset false are not gathered, so they are never passed true
                    // by the scans below.
                    foreach (var chp in p.ChildCellLocks)
                    {
                        if (!chp.ToReset)
                            continue;
                        dll.ChildCellLocks.Add(new DropdownCellLock(chp));
                    }
                }
            }




                    //LEFT LAYOUT
                    if (dll.CheckType == "LEFT")
            {
                // LEFT: for each table row, the primary element and the domains come from the
                // layout's left primary and domain columns, and the affected cell is in the active
                // column colNm.
                for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                {
                    PrimaryElement chPrel = new PrimaryElement();
                    chPrel.SetElHrfLabRol(Convert.ToString(ws.Range[lytDet.GetLeftPrimaryCol() + i, Type.Missing].Value2));

                    if (string.IsNullOrEmpty(chPrel.ElHref))
                        continue;

                    List<DomainElement> lstChDomEl = new List<DomainElement>();

                    lstChDomEl = DomainElement.GetDomainList(Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + i, Type.Missing]
                        .Value2));

                    // Reset targets are passed true before the value targets are passed
                    // flagSelectable, so a cell matching both ends with the second call.
                    bool chk1 = CompareLockCellTag(chPrel, lstChDomEl, dll.ChildCellLocks, null, true);

                    if (chk1)
                    {
                        ScopingShowHide.EnableDisableCell(i, colNm, ws.Name,
                            true, false);
                    }

                    if (dllValLock != null)
                    {
                        bool chk = CompareLockCellTag(chPrel, lstChDomEl, dllValLock.ChildCellLocks, null, flagSelectable);

                        if (chk)
                        {
                            ScopingShowHide.EnableDisableCell(i, colNm, ws.Name,
                                flagSelectable, false);
                        }
                    }
                }


            }
            //Top LAYOUT
            else if (dll.CheckType == "TOP")
            {
                // TOP: for each table column, the primary element and the domains come from the
                // top primary and domain rows, and the affected cell is in the active row rowNm.
                for (int j = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); j++)
                {
                    PrimaryElement chPrel = new PrimaryElement();
                    chPrel.SetElHrfLabRol(Convert.ToString(ws.Range[ExtensionMethods.Chr(j) + lytDet.GetTopPrimaryRow(), Type.Missing].Value2));

                    if (string.IsNullOrEmpty(chPrel.ElHref))
                        continue;


                    List<DomainElement> lstChDomEl = new List<DomainElement>();

                    lstChDomEl = DomainElement.GetDomainList(Convert.ToString(ws.Range[ExtensionMethods.Chr(j) + lytDet.GetTopDomainRow(), Type.Missing]
                        .Value2));

                    bool chk1 = CompareLockCellTag(chPrel, lstChDomEl, dll.ChildCellLocks, null, true);

                    if (chk1)
                    {
                        ScopingShowHide.EnableDisableCell( rowNm, ExtensionMethods.Chr(j), ws.Name,
                            true, false);
                    }

                    if (dllValLock != null)
                    {
                        bool chk = CompareLockCellTag(chPrel, lstChDomEl, dllValLock.ChildCellLocks, null, flagSelectable);

                        if (chk)
                        {
                            ScopingShowHide.EnableDisableCell(rowNm, ExtensionMethods.Chr(j), ws.Name,
                                flagSelectable, false);
                        }
                    }
                }
            }
            else
            {
                // Any other CheckType scans every cell of the table and resolves each cell's
                // primary element and domains through the placeholder lookups.
                for (int j = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol); j++)
                {
                    for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                    {
                        PrimaryElement chPrel =
                            GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(j), i, ref ws, ref lytDet, null);

                        List<DomainElement> lstChDomEl =
                            GetPlaceholderValue.GetDimensionDomainForCell(ExtensionMethods.Chr(j), i, ref ws, ref lytDet);

                        if (chPrel == null)
                            continue;

                        bool chk1 = CompareLockCellTag(chPrel, lstChDomEl, dll.ChildCellLocks, null, true);

                        if (chk1)
                        {
                            ScopingShowHide.EnableDisableCell(i, ExtensionMethods.Chr(j), ws.Name,
                                true, false);
                        }

                        if (dllValLock != null)
                        {
                            bool chk = CompareLockCellTag(chPrel, lstChDomEl, dllValLock.ChildCellLocks, null, flagSelectable);
                            if (chk)
                            {
                                ScopingShowHide.EnableDisableCell(i, ExtensionMethods.Chr(j), ws.Name,
                                    flagSelectable, false);
                            }
                        }
                    }
                }
            }


            // Targets outside this layout, meaning whole sheets, other layouts or cells of another
            // layout, are handled after the in-layout scans with the same true and flagSelectable
            // values.
            if (dll != null)
                CompareLockCellTag_CrossLayout(dll.ChildCellLocks, true);
            if (dllValLock != null)
                CompareLockCellTag_CrossLayout(dllValLock.ChildCellLocks, flagSelectable);
        }

        /// <summary>
        /// Tells whether lock rule ParentCell describes the active cell. The cell's primary element
        /// id must equal the rule's, and its domain list must equal, by DomainElement.CompareEqual,
        /// the list parsed from the rule's DimensionDomain. CheckType LEFT reads the domains from
        /// the left domain column of rowNo, TOP reads them from the top domain row of colNm, and
        /// any other value resolves them per cell. An empty DimensionDomain parses to an empty
        /// list.
        /// </summary>
        private static bool IsParentCompareLockCell(DropdownCellLock ParentCell, Worksheet ws, int rowNo, string colNm,
            LayoutDetails lytDet, PrimaryElement chPrel)
        {
            if (chPrel == null)
                chPrel = GetPlaceholderValue.GetPrimaryElementForCell(colNm, rowNo, ref ws, ref lytDet);

            List<DomainElement> lstDomainEl = null;

            if (ParentCell.CheckType == "LEFT")
            {
                lstDomainEl = DomainElement.GetDomainList(Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + rowNo, Type.Missing]
                    .Value2));
            }
            else if (ParentCell.CheckType == "TOP")
            {
                lstDomainEl = DomainElement.GetDomainList(Convert.ToString(ws.Range[colNm + lytDet.GetTopDomainRow(), Type.Missing]
                    .Value2));
            }
            else
            {
                lstDomainEl = GetPlaceholderValue.GetDimensionDomainForCell(colNm, rowNo, ref ws, ref lytDet);
            }

            List<DomainElement> lstDimDomain = new List<DomainElement>();
            if (!string.IsNullOrEmpty(ParentCell.DimensionDomain))
            {
                var tw = new TaxonomyManaging();
                // For example, DimensionDomain "D1::M1:::D2::M2" becomes two DomainElements, one
                // holding the hrefs of D1 and M1 and one holding those of D2 and M2.
                foreach (var s in Regex.Split(ParentCell.DimensionDomain, ":::").ToList())
                {
                    var s1 = Regex.Split(s, "::").ToList();
                    var domainElement = new DomainElement
                    {
                        DimHref = tw.GetHrefById(s1[0]),
                        DomHref = tw.GetHrefById(s1[1])
                    };

                    lstDimDomain.Add(domainElement);
                }
            }

            string strPriEl = string.Empty;
            // A primary element with no href gives an empty id, which matches only a rule whose
            // PrimaryElement is empty.
            if (!string.IsNullOrEmpty(chPrel.ElHref))
                strPriEl = ExtensionMethods.ElementId(chPrel.ElHref);

            if (ParentCell.PrimaryElement == strPriEl &&
                DomainElement.CompareEqual(lstDomainEl, lstDimDomain) == true)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Applies lock targets that need no scan of the active layout. A target with neither
        /// PrimaryElement nor DimensionDomain names a whole sheet when LayoutID is empty; the sheet
        /// is shown on reset and set very hidden otherwise. With a LayoutID, it names a layout of
        /// that sheet, which is unhidden on reset and hidden otherwise. A target with a sheet, a
        /// layout and a primary element has every matching cell of that layout passed IsReset.
        /// </summary>
        private static void CompareLockCellTag_CrossLayout(List<DropdownCellLock>  chList, bool IsReset)
        {
            foreach (DropdownCellLock ch1 in chList)
            {
                if (string.IsNullOrEmpty(ch1.PrimaryElement) && string.IsNullOrEmpty(ch1.DimensionDomain))
                {
                    if (string.IsNullOrEmpty(ch1.LayoutID))
                    {
                        if (!string.IsNullOrEmpty(ch1.SheetName))
                        {
                            Startup x = new Startup();
                            x.UnProtect();

                            // A very hidden sheet does not appear in Excel's Unhide list, so only
                            // code can make it visible again, as the IsReset branch does.
                            if (!IsReset)
                                ((Worksheet)CommonData._WORKBOOK.Sheets[ch1.SheetName]).Visible =
                                    XlSheetVisibility.xlSheetVeryHidden;
                            else
                                ((Worksheet) CommonData._WORKBOOK.Sheets[ch1.SheetName]).Visible =
                                    XlSheetVisibility.xlSheetVisible;
                        }
                    }
                    else
                    {
                        SheetEditorBL shEdBL = new SheetEditorBL();
                        SheetDetails shDet = null;
                        if (!string.IsNullOrEmpty(ch1.SheetName))
                            shDet = shEdBL.GetSheetDetails(ch1.SheetName, true, true);

                        if (shDet != null && !string.IsNullOrEmpty(ch1.LayoutID))
                        {
                            // The target sheet is unlocked before its layout is hidden or shown,
                            // and it is not locked again here.
                            Startup.UnlockAllSheets(ch1.SheetName);
                            var lytDet = shDet.Layouts.Find(p => p.LayoutName == ch1.LayoutID);
                            if (lytDet != null)
                            {
                                if (!IsReset)
                                {
                                    ScopingShowHide.HideLayout(lytDet,
                                        (Worksheet) CommonData._WORKBOOK.Sheets[ch1.SheetName]);
                                }
                                else
                                {
                                    ScopingShowHide.UnhideLayout(lytDet,
                                        (Worksheet) CommonData._WORKBOOK.Sheets[ch1.SheetName]);
                                }
                            }
                        }
                    }

                    continue;
                }

                // A target with a DimensionDomain but no PrimaryElement falls through both
                // branches and has no effect here.
                if (!string.IsNullOrEmpty(ch1.LayoutID) && !string.IsNullOrEmpty(ch1.SheetName) &&
                    !string.IsNullOrEmpty(ch1.PrimaryElement))
                {
                    SheetEditorBL shEdBL = new SheetEditorBL();
                    SheetDetails shDet = null;

                    if (!string.IsNullOrEmpty(ch1.SheetName))
                        shDet = shEdBL.GetSheetDetails(ch1.SheetName, true, true);

                    Startup.UnlockAllSheets(ch1.SheetName);

                    var lytDet = shDet.Layouts.Find(p => p.LayoutName == ch1.LayoutID);

                    if (lytDet != null)
                    {
                        Worksheet ws = (Worksheet) CommonData._WORKBOOK.Sheets[ch1.SheetName];

                        for (var i = ExtensionMethods.Asc(lytDet.TablePlaceholder.StartCol);
                            i <= ExtensionMethods.Asc(lytDet.TablePlaceholder.EndCol);
                            i++)
                        {
                            for (var j = lytDet.TablePlaceholder.StartRow;
                                j <= lytDet.TablePlaceholder.EndRow;
                                j++)
                            {
                                PrimaryElement prelC = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(i), j, ref ws,
                                    ref lytDet);

                                List<DomainElement> lstChDomElC =
                                    GetPlaceholderValue.GetDimensionDomainForCell(ExtensionMethods.Chr(i), j, ref ws, ref lytDet);

                                if (prelC == null)
                                    continue;

                                // Each cell is tested against this one target alone, so it is
                                // changed only when its own primary element and domains equal the
                                // target's.
                                bool chkC = CompareLockCellTag(prelC, lstChDomElC, new List<DropdownCellLock>() { ch1 }, null, IsReset);

                                if (chkC)
                                {
                                    ScopingShowHide.EnableDisableCell(j,ExtensionMethods.Chr(i), ws.Name, IsReset, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the cell's primary element id and domain list equal those of any lock
        /// in chList, stopping at the first match. A non-null ch is appended to chList itself,
        /// which changes the caller's list.
        /// </summary>
        private static bool CompareLockCellTag(PrimaryElement chPrel, List<DomainElement> lstChDomEl,
            List<DropdownCellLock> chList, DropdownCellLock ch, bool IsReset)
        {
            if (ch != null)
            {
                if (chList == null)
                    chList = new List<DropdownCellLock>();

                chList.Add(ch);
            }

            bool hideFlag = false;
            foreach (DropdownCellLock ch1 in chList)
            {
                List<DomainElement> lstDimDomain = new List<DomainElement>();
                if (!string.IsNullOrEmpty(ch1.DimensionDomain))
                {
                    var tw = new TaxonomyManaging();
                    // Each lock's DimensionDomain is parsed on every call, in the same
                    // dim::dom:::dim::dom form used by IsParentCompareLockCell.
                    foreach (var s in Regex.Split(ch1.DimensionDomain, ":::").ToList())
                    {
                        var s1 = Regex.Split(s, "::").ToList();
                        var domainElement = new DomainElement
                        {
                            DimHref = tw.GetHrefById(s1[0]),
                            DomHref = tw.GetHrefById(s1[1])
                        };

                        lstDimDomain.Add(domainElement);
                    }
                }

                string strPriEl = string.Empty;
                if (!string.IsNullOrEmpty(chPrel.ElHref))
                    strPriEl = ExtensionMethods.ElementId(chPrel.ElHref);
                
                if (ch1.PrimaryElement == strPriEl &&
                    DomainElement.CompareEqual(lstChDomEl, lstDimDomain) == true)
                {
                    hideFlag = true;
                    break;
                }
            }

            return hideFlag;
        }

        /// <summary>
        /// Returns false when the active column has a customization whose CancelDropdown is exactly
        /// "true", and true otherwise. This check is case-sensitive and needs the literal "true",
        /// whereas ApplyDropdownCustomization and AddFixTextToSheets act on any non-empty
        /// CancelDropdown.
        /// </summary>
        public static bool CanDeleteDropdownValue(Worksheet actWs, string actCol, int actRow, LayoutDetails lytDet)
        {
            if (_DropDownCust != null && _DropDownCust.lstCustomization != null &&
                _DropDownCust.lstCustomization.Count > 0)
            {
                LayoutCustomization layCustomization = _DropDownCust.lstCustomization.Find(p =>
                    (p.SheetName == actWs.Name) && (p.LayoutName == lytDet.LayoutName) &&
                    (p.ColumnName == actCol) && p.CancelDropdown == "true");
                if (layCustomization != null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the same match as CanDeleteDropdownValue and returns its opposite for the same
        /// sheet, layout and column.
        /// </summary>
        public static bool HasDropdownCustomization(Worksheet ws, string colName, int rowNo, LayoutDetails lyt)
        {
            if (_DropDownCust != null && _DropDownCust.lstCustomization != null &&
                _DropDownCust.lstCustomization.Count > 0)
            {
                LayoutCustomization layCustomization = _DropDownCust.lstCustomization.Find(p =>
                    (p.SheetName == ws.Name) && (p.LayoutName == lyt.LayoutName) &&
                    (p.ColumnName == colName) && p.CancelDropdown == "true");

                if (layCustomization != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the child cell of only the first rule whose parent is primElID, found in the same
        /// row or column as the active cell. It does not check whether the child value is still
        /// allowed; CheckAndResetChildValuesForTopLayout is the selective version.
        /// </summary>
        public static void CheckAndDeleteChildDropdownValue(string primElID, LayoutDetails lytDet, string actCol,
            int actRow, Worksheet actWs)
        {
            CustDropDown cD = _DropDownCust.lstCustDropDown.Find(p => p.ParentElement == primElID);
            if (cD != null)
            {
                Range cell = FindCellAdressForElementID(lytDet, actCol, actRow, cD.ChildElement, actWs);
                if (cell != null)
                    cell.Value2 = null;
            }
        }
    }

    /// <summary>
    /// One layout rule from a Customization element. It is keyed by sheet name, layout name and
    /// column letter, and all three are compared exactly.
    /// </summary>
    public class LayoutCustomization
    {
        public string SheetName { get; set; }
        public string LayoutName { get; set; }
        public string ColumnName { get; set; } 
        //This customize will be used to cancel the dropdown for the column
        public string CancelDropdown { get; set; }
        //This customize will be used to remove permitted dropdown values for the column
        public string RemoveDropdownValue { get; set; }
    }
}
