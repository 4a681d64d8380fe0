/*
 * Builds and saves the retain-order view data used on import. A configured list of extended link
 * names in ElrToRetainOrder.xml decides which hypercubes count. ReadRetainOrderMapping loads that
 * list, then reads matching hypercube, dimension and domain member entries from a
 * LayoutProperty.xml found beside the given file. WriteRetainOrderInfo collects the same kind of
 * entries from the sheet layouts of the open workbook and appends them to an existing XML file.
 * The read result is kept in RetainViewImportObj of the single instance from GetInstance, and
 * extended link names are compared case-insensitively throughout.
 */
using iFile.iFileCore;
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Xml;
using System.Xml.Serialization;
using iFile.iFileCustom.Classes;
using System.Windows.Forms;
using System.IO;
using System.IO.IsolatedStorage;

namespace iFile.iFileCustom.Utility
{
    public class ActionRetainViewOnImport
    {
        #region Member Variables

        /// <summary>
        /// static instance of Action Retain View On Import
        /// </summary>
        static ActionRetainViewOnImport actionRetainViewOnImportObj = null;

        /// <summary>
        /// Holds the configured extended link list and the hypercubes read from the layout file.
        /// Each ReadRetainOrderMapping call replaces it, and IsExtendedLinkExist may create it with
        /// only the list filled.
        /// </summary>
        public RetainViewImport RetainViewImportObj = null;

        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        private ActionRetainViewOnImport()
        {

        }
        #endregion

        #region Methods

        #region Public Methods
        /// <summary>
        /// Get instance of action
        /// </summary>
        /// <returns></returns>
        public static ActionRetainViewOnImport GetInstance()
        {
            // Created on the first call; every later call returns the same object, so
            // RetainViewImportObj is shared by all callers.
            if (actionRetainViewOnImportObj == null)
            {
                actionRetainViewOnImportObj = new ActionRetainViewOnImport();
            }
            return actionRetainViewOnImportObj;
        }

        public void ReadRetainOrderMapping(string fileName)
        {
            // A fresh object replaces any earlier state. The ELR list must be loaded before the
            // hypercubes, because GetDimensionalDetails(string) filters each hypercube through
            // CheckInELRtoRetainOrder, which reads ELRToRetainOrderDetails; with the list unset it
            // would keep nothing.
            RetainViewImportObj = new RetainViewImport();
            RetainViewImportObj.ELRToRetainOrderDetails = GetElrDetails();
            RetainViewImportObj.HypercubeDetails = GetDimensionalDetails(fileName);
        }

        public bool IsExtendedLinkExist(string extendedLink)
        {
            // Only the ELR list is loaded here when it is missing, so later calls reuse it while
            // HypercubeDetails stays unset until ReadRetainOrderMapping runs.
            if (RetainViewImportObj == null)
            {
                RetainViewImportObj = new RetainViewImport();
            }
            if (RetainViewImportObj.ELRToRetainOrderDetails == null)
            {
                RetainViewImportObj.ELRToRetainOrderDetails = GetElrDetails();
            }

            foreach (ELRToRetainOrderELR elr in RetainViewImportObj.ELRToRetainOrderDetails.Items)
            {
                // Case-insensitive match, so "IS_Balance" and "is_balance" count as the same link.
                if (elr.Name.ToLower().Equals(extendedLink.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }

        public void WriteRetainOrderInfo(string fileName)
        {
            // Does nothing when the target file does not exist; the hypercubes are appended under
            // its existing root element rather than written as a new file.
            if (File.Exists(fileName))
            {
                //InMemory instance is taken to create to a copy which overcomes file permission to write and appending elements.
                List<Hypercubes> inMemoryInstance = ReadAllRetainOrderELR() as List<Hypercubes>;

                // The collected hypercubes are serialized to a string so they can be parsed as a
                // separate XML document and then imported into the target.
                XmlSerializer serializer = new XmlSerializer(typeof(List<Hypercubes>));
                StringWriter writer = new StringWriter();
                serializer.Serialize(writer, inMemoryInstance);
                string childXML = writer.ToString();
                writer.Close();
                writer.Dispose();

                //Defect fix :: Unable to import layoutproperty.xml when having special characters starts. Changed encoding type to UTF-8.
                childXML = childXML.Replace(@"<?xml version=""1.0"" encoding=""utf-16""?>", @"<?xml version=""1.0"" encoding=""utf-8""?>");
                //Defect fix :: Unable to import layoutproperty.xml when having special characters ends.

                XmlDocument fragment = new XmlDocument();
                fragment.LoadXml(childXML);

                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                // Nodes from one XmlDocument cannot be appended to another directly, so ImportNode
                // copies the fragment's root with all descendants into the target document first.
                doc.DocumentElement.AppendChild(doc.ImportNode(fragment.DocumentElement, true));
                doc.Save(fileName);

                doc = null;
                fragment = null;
                childXML = null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns a List&lt;Hypercubes&gt; typed as object; WriteRetainOrderInfo casts it back,
        /// which works because CheckAllSheets returns that list type.
        /// </summary>
        private object ReadAllRetainOrderELR()
        {
            ELRToRetainOrder objELRToRetainOrder = GetElrDetails();
            object objRetainOrder = CheckAllSheets(objELRToRetainOrder);
            return objRetainOrder;
        }

        /// <summary>
        /// Walks every worksheet of the open workbook against every configured ELR entry. A sheet
        /// whose extended link matches an entry contributes one hypercube per layout that has a
        /// hypercube reference and at least one valid "#DOM#" placeholder; layouts without one add
        /// nothing.
        /// </summary>
        private object CheckAllSheets(ELRToRetainOrder objELRToRetainOrder)
        {
            SheetEditorBL objSheetEditorBL = new SheetEditorBL();
            SheetDetails objSheetDetails = null;
            List<Hypercubes> HypercubesList = new List<Hypercubes>();
            try
            {
                foreach (Microsoft.Office.Interop.Excel.Worksheet objWorksheet in CommonData._WORKBOOK.Worksheets)
                {
                    foreach (var item in objELRToRetainOrder.Items)
                    {
                        // Sheet details are fetched again for each configured entry, so the cost
                        // grows with sheets times entries.
                        objSheetDetails = objSheetEditorBL.GetSheetDetails(objWorksheet.Name, true, true);
                        
                            // Sheets without an extended link are skipped before ToLower is
                            // called, which would throw on null.
                            if ((objSheetDetails.ExtendedLink != null) && objSheetDetails.ExtendedLink.ToLower().Equals(item.Name.ToLower()))
                            {
                                foreach (var layout in objSheetDetails.Layouts)
                                {
                                    var hypercube = new Hypercubes();
                                    if (!string.IsNullOrEmpty(layout.LayoutHycHref))
                                    {
                                        hypercube.Element = layout.LayoutHycHref.ElementId();
                                        hypercube.ELR = objSheetDetails.ExtendedLink;
                                        LayoutDetails layoutDetails = layout;
                                        Worksheet worksheet = objWorksheet;
                                        List<ColumnInfo> nColumns = new List<ColumnInfo>();
                                        List<string> definedComb = new List<string>();
                                        Dictionary<string, List<string>> existingDomArcRole = new Dictionary<string, List<string>>();
                                        foreach (var ph in layout.Placeholders)
                                        {
                                            // Only the first placeholder that is both a valid
                                            // domain placeholder and has id "#DOM#" is used; the
                                            // break after adding keeps later placeholders from
                                            // adding the same hypercube again.
                                            if (LayoutDetails.IsValidDomainPlaceholder(objWorksheet, ph, layout) && ph.PlaceholderId == "#DOM#")
                                            {
                                                bool isVertical = layout.IsPlaceholderVertical(ph);
                                                // The orientation only changes the flag passed to
                                                // GetExistingLytDomComb; both calls fill
                                                // existingDomArcRole with dimension keys and their
                                                // member lists, which GetDimensionalDetails turns
                                                // into ordered members.
                                                if (isVertical) //vertical
                                                {
                                                    new DimDomBL().GetExistingLytDomComb(worksheet, layoutDetails, nColumns, ref definedComb, ref existingDomArcRole, true, true); //returns existingDomArcRole values
                                                }
                                                else
                                                {
                                                    new DimDomBL().GetExistingLytDomComb(worksheet, layoutDetails, nColumns, ref definedComb, ref existingDomArcRole, false, true);
                                                }
                                                hypercube.Dimension = GetDimensionalDetails(existingDomArcRole);
                                                HypercubesList.Add(hypercube);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                    }
                }
            }
            catch
            {
            }
            // Any exception in the scan is swallowed, so the caller gets the hypercubes gathered
            // up to that point, possibly an empty list.
            return HypercubesList;
        }

        /// <summary>
        /// Turns the dimension-to-members map into dimensions, with From set to the key's
        /// ElementId(). Example: key D with list [m1, m2] gives one dimension with members D to m1
        /// at Order 1 and D to m2 at Order 2.
        /// </summary>
        private List<HypercubeDimension> GetDimensionalDetails(Dictionary<string, List<string>> domArc)
        {
            List<HypercubeDimension> dimensions = new List<HypercubeDimension>();
            foreach (var key in domArc.Keys)
            {
                HypercubeDimension dim = new HypercubeDimension();
                dim.Element = key.ElementId();
                dim.DomainMembers = new List<HypercubeDimensionDomainMembers>();
                // Starts at 1 and pairs member i - 1 with Order i, so every entry of each list is
                // written; an empty list yields a dimension with no domain members.
                for (int i = 1; i <= domArc[key].Count; i++)
                {
                    HypercubeDimensionDomainMembers dom = new HypercubeDimensionDomainMembers();
                    dom.From = key.ElementId();
                    dom.To = domArc[key][i - 1];
                    dom.Order = i;
                    dim.DomainMembers.Add(dom);
                }
                dimensions.Add(dim);
            }

            return dimensions;
        }

        /// <summary>
        /// Reads saved hypercubes back from the layout file. Every Hypercubes element at any depth
        /// is considered, and it is kept only when its ELR attribute is in the configured list and
        /// it yields at least one dimension. When no layout file is found the list is empty.
        /// </summary>
        private List<Hypercubes> GetDimensionalDetails(string fileName)
        {
           fileName=GetLayoutFileFullPath(fileName);
            List<Hypercubes> lstHypercube = new List<Hypercubes>();
            if (fileName != String.Empty)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);
                XmlNodeList hypercubes = doc.GetElementsByTagName("Hypercubes");
                foreach (XmlNode hypercube in hypercubes)
                {
                    // Each Hypercubes element must carry ELR and Element attributes; the null
                    // checks guard CheckInELRtoRetainOrder, which reads the list directly.
                    if (RetainViewImportObj != null && RetainViewImportObj.ELRToRetainOrderDetails != null && CheckInELRtoRetainOrder(hypercube.Attributes["ELR"].Value))
                    {
                        Hypercubes objHypercube = new Hypercubes();
                        objHypercube.ELR = hypercube.Attributes["ELR"].Value;
                        objHypercube.Element = hypercube.Attributes["Element"].Value;
                        objHypercube.Dimension = GetDimensionDetails(hypercube.ChildNodes);
                        if (objHypercube.Dimension.Count > 0)//If a dimension exists then only a hypercube is added
                        {
                            lstHypercube.Add(objHypercube);
                        }
                    }
                }
            }
            return lstHypercube;
        }
        /// <summary>
        /// Resolves which layout file to read. Example: "data\report.xbrl" becomes
        /// "data\LayoutProperty.xml" in the same folder; a path already ending in
        /// LayoutProperty.xml is kept, and any other name is kept as is. The result is returned
        /// only if that file exists, otherwise an empty string, which the caller treats as no file.
        /// </summary>
        private string GetLayoutFileFullPath(string fileName)
        {
            string fullPath = string.Empty;
            if (File.Exists(fileName) && fileName.ToLower().EndsWith("LayoutProperty.xml".ToLower()))
            {
                fullPath= fileName;
            }
            else if(fileName.ToLower().EndsWith(".xml") || fileName.ToLower().EndsWith(".xbrl"))
            {
            fileName =Directory.GetParent(fileName)+ "\\LayoutProperty.xml";
            }

            // This final existence check decides the result for every branch, including the first.
            if (File.Exists(fileName))
            {
                fullPath= fileName;
            }
            else
            {
                fullPath= string.Empty;
            }
            return fullPath;
        }

        /// <summary>
        /// Each child node of a Hypercubes element is read as a dimension and must have an Element
        /// attribute. Dimensions whose members are all filtered out are dropped, which in turn can
        /// drop the whole hypercube.
        /// </summary>
        private List<HypercubeDimension> GetDimensionDetails(XmlNodeList dimNodeList)
        {
            List<HypercubeDimension> lstDims = new List<HypercubeDimension>();
            foreach (XmlNode dim in dimNodeList)
            {
                HypercubeDimension objDim = new HypercubeDimension();
                objDim.DomainMembers = GetDomainMemberDetails(dim.ChildNodes);
                objDim.Element = dim.Attributes["Element"].Value;
                if (objDim.DomainMembers.Count > 0)//If domainmember exists then only Hypercubedimesnion is added.
                {
                    lstDims.Add(objDim);
                }
            }
            return lstDims;
        }

        private List<HypercubeDimensionDomainMembers> GetDomainMemberDetails(XmlNodeList domainMemberNodeList)
        {
            List<HypercubeDimensionDomainMembers> lstDomMembers = new List<HypercubeDimensionDomainMembers>();
            foreach (XmlNode domainMem in domainMemberNodeList)
            {
                HypercubeDimensionDomainMembers objHypercubeDimensionDomainMembers = new HypercubeDimensionDomainMembers();
                objHypercubeDimensionDomainMembers.From = domainMem.Attributes["From"].Value;
                objHypercubeDimensionDomainMembers.To = domainMem.Attributes["To"].Value;
                objHypercubeDimensionDomainMembers.Order = Convert.ToDouble(domainMem.Attributes["Order"].Value);

                // Members whose To is "total", in any letter case, are left out.
                if (objHypercubeDimensionDomainMembers.To.ToLower() != "total")
                {
                    lstDomMembers.Add(objHypercubeDimensionDomainMembers);
                }
            }
            return lstDomMembers;
        }

        private bool CheckInELRtoRetainOrder(string elr)
        {
            // Precondition: ELRToRetainOrderDetails is set; the only caller checks it before each
            // call.
            return RetainViewImportObj.ELRToRetainOrderDetails.Items.Exists(elrObj => elrObj.Name.ToLower().Equals(elr.ToLower()));
        }

        private ELRToRetainOrder GetElrDetails()
        {
            // The file name is appended directly to the configuration folder path, so that path
            // has to end with a separator.
            return ActionXMLSerializer<ELRToRetainOrder>.Load(CommonUtil.GetApplicationStartupPathConfigurationFolder() + "ElrToRetainOrder.xml", null);
        }


        #endregion // Private Methods

        #endregion//Methods
    }
}
