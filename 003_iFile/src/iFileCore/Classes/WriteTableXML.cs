/*
 * Builds a table-layout description for each presentation extended link of the loaded taxonomy
 * (TaxonomyManaging._DTS) and serializes it as XML to a caller-given path. GetTableXmlFromTaxonomy
 * drives the work: it first reads two optional side files, a role-to-group XML file beside the
 * entry point and a sheet-names workbook under the base taxonomy folder. It then walks the
 * extended links in order, naming each sheet, choosing its group and default dates, and laying out
 * every hypercube and its dimensions. The sheet-name helpers shorten long titles to a 31-character
 * budget, and the domain-combination count decides whether dimensions move to the left side.
 * ELRDetails and GroupTypeUri hold the rows read from the two side files.
 */
namespace iFile.iFileCore.Classes
{
    using FilingInformation;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Xml.Serialization;
    using TaxonomyLoader;

    /// <summary>
    /// Class for GroupTypeUri
    /// </summary>
    public class GroupTypeUri
    {
        /// <summary>
        /// Gets or sets RoleUri
        /// </summary>
        public string strUri { get; set; }

        /// <summary>
        /// Gets or sets UriGroup
        /// </summary>
        public string strGroup { get; set; }
    }

    /// <summary>
    /// Class for Writing Table Xml
    /// </summary>
    public class WriteTableXML
    {
        /// <summary>
        /// Method to get the table xml from taxonomy
        /// </summary>
        /// <param name="filePath">Path to be written</param>
        public static void GetTableXmlFromTaxonomy(string filePath)
        {
            // Get the Entry Point of the taxonomy
            string strEntryPath = TaxonomyManaging._DTS.EntryPath;
            // Only the entry point's bare file name is kept; it names the sheet-names workbook
            // below, so an entry schema "entry.xsd" leads to "entry.xlsx".
            strEntryPath = Path.GetFileNameWithoutExtension(strEntryPath);

            ////Get the roleuri-groutype.xml file
            string strRoleUriGrpTypePath = Path.GetDirectoryName(TaxonomyManaging._DTS.EntryPath) + "\\roleuri-grouptype.xml";
            List<GroupTypeUri> lstRoleUriGrpTypeDetails = new List<GroupTypeUri>();

            // The role-to-group file is optional; when it is absent the list stays empty and every
            // sheet's group falls back to the workbook row or to "Notes".
            if (File.Exists(strRoleUriGrpTypePath) == true)
            {
                lstRoleUriGrpTypeDetails = GetGroupTypeUriSheetDetails(strRoleUriGrpTypePath);
            }

            // The sheet-names workbook is looked up in the SheetNames folder of the base taxonomy,
            // named after the entry point.
            string strinPath = Constant.BaseTaxonomy + "\\SheetNames\\" + strEntryPath + ".xlsx";
            List<ELRDetails> elrSheetNameDicts = new List<ELRDetails>();

            // A missing workbook leaves the list empty, which sends every link down the branch
            // that derives the sheet name from the link itself.
            if (File.Exists(strinPath) == true)
            {
                elrSheetNameDicts = GetElrSheetNameDictFromExcel(strinPath);
            }

            TableXml tableXMl = null;

            // One TaxonomyManaging instance serves the extended-link list, the hypercube/dimension
            // lookup and the element details for the whole run.
            TaxonomyManaging taxmng = new TaxonomyManaging();

            // Create TableXml Object to be serialized
            TableXml tablXmlToCreate = new TableXml();

            // Get the list of extended links
            List<TaxonomyManaging.ExtendedLink> extLinks = taxmng.GetExtendedLinks("http://www.xbrl.org/2003/role/presentationLinkbaseRef");

            // Assign the items length to the TableXml with length of extLinks added by 1
            tablXmlToCreate.Items = new object[extLinks.Count + 1];
            tablXmlToCreate.Items[extLinks.Count] = new TableXmlDefaultCustomization[1];

            TableXmlDefaultCustomization defltCustmztn = new TableXmlDefaultCustomization();

            TableXmlDefaultCustomization tempDefaltCustmztn = null;

            if (tableXMl != null)
            {
                foreach (object item in tableXMl.Items)
                {
                    if (item is TableXmlDefaultCustomization)
                    {
                        tempDefaltCustmztn = item as TableXmlDefaultCustomization;
                        break;
                    }
                }
            }

            Customization customzn = new Customization();
            customzn.ComparitiveDate = "False";
            customzn.LayoutByDate = "False";
            customzn.LayoutByCompany = "False";
            customzn.ShowAllDomains = "False";
            customzn.TotalDomain = "True";
            customzn.DefaultDates = "1";

            // The last slot of Items, one past the sheets, holds the default customization; sheets
            // take indexes 0 to Count-1 in link order through i.
            tablXmlToCreate.Items[extLinks.Count] = defltCustmztn;

            // i is the next free sheet slot and advances once per extended link, so the written
            // sheets keep the order GetExtendedLinks returned.
            int i = 0;

            // Added code for Sheet Names from configuration files
            foreach (TaxonomyManaging.ExtendedLink txExtLn in extLinks)
            {
                TableXmlSheet tableXmlSheet = new TableXmlSheet();
                // LinkName carries the role URI, which is also the key used to match entries of
                // the role-to-group file.
                tableXmlSheet.LinkName = txExtLn.RoleUri;

                ELRDetails elrGroup = null;
                if (elrSheetNameDicts != null && elrSheetNameDicts.Count > 0)
                {
                    // Workbook titles were lowercased when read, so lowercasing the link title
                    // here makes the match case-insensitive; an unmatched title still gets a name
                    // shortened from the title itself.
                    elrGroup = elrSheetNameDicts.Find(p => p.SheetTitle == txExtLn.Title.ToLower());
                    if (elrGroup != null)
                    {
                        tableXmlSheet.SheetName = elrGroup.SheetName;
                    }
                    else
                    {
                        tableXmlSheet.SheetName = GetSheetNameFromSheetitle(txExtLn.Title);
                    }
                }
                else
                {
                    tableXmlSheet.SheetName = GetSheetNameFromPresentationRole(txExtLn.RoleUri);
                    tableXmlSheet.SheetName = GetSheetNameFromSheetitle(txExtLn.Title);
                }

                tableXmlSheet.SheetTitle = txExtLn.Title;

                GroupTypeUri getGroupTypeUri = null;
                // Matching is on the exact role URI; List.Find returns the first entry, so when
                // the file lists a URI twice the earlier one wins.
                if (lstRoleUriGrpTypeDetails.Count > 0)
                {
                    getGroupTypeUri = lstRoleUriGrpTypeDetails.Find(p => p.strUri == txExtLn.RoleUri);
                }

                TableXmlSheet sheetFrmTxXml = null;
                if (tableXMl != null)
                {
                    foreach (object item in tableXMl.Items)
                    {
                        if (item is TableXmlSheet)
                        {
                            TableXmlSheet tempTableXml = item as TableXmlSheet;
                            if (tempTableXml.LinkName == txExtLn.RoleUri)
                            {
                                sheetFrmTxXml = tempTableXml;
                                break;
                            }
                        }
                    }
                }

                // Group precedence is the role-to-group file entry, then the workbook row's group,
                // then "Notes" when neither matched.
                tableXmlSheet.IsMandatory = "True";
                if (getGroupTypeUri != null)
                {
                    tableXmlSheet.Group = getGroupTypeUri.strGroup;
                }
                else if (elrGroup != null)
                {
                    tableXmlSheet.Group = elrGroup.GroupName;
                }
                else
                {
                    tableXmlSheet.Group = "Notes";
                }

                // Every sheet gets its own Customization with the same fixed flags; only
                // DefaultDates varies with the group.
                tableXmlSheet.Customization = new Customization();

                tableXmlSheet.Customization.ComparitiveDate = "False";
                tableXmlSheet.Customization.LayoutByDate = "False";
                tableXmlSheet.Customization.LayoutByCompany = "False";
                tableXmlSheet.Customization.ShowAllDomains = "False";
                tableXmlSheet.Customization.TotalDomain = "True";

                // A "Statements" group from the role-group file sets two default dates; otherwise
                // the spreadsheet check below decides between "2" and "1".
                if (getGroupTypeUri != null && getGroupTypeUri.strGroup == "Statements")
                {
                    tableXmlSheet.Customization.DefaultDates = "2";
                }
                else if (elrGroup != null && elrGroup.GroupName == "Statements")
                {
                    tableXmlSheet.Customization.DefaultDates = "2";
                }
                else
                {
                    tableXmlSheet.Customization.DefaultDates = "1";
                }

                // Get the Dictionary of Hypercube and its Dimensions Details
                Dictionary<string, List<string>> dictHypercubs = taxmng.GetHypercubeDimensionDetails(txExtLn.RoleUri);
                // When GetHypercubeDimensionDetails returns null or an empty dictionary, the sheet
                // is written with no Layout at all.
                if (dictHypercubs != null && dictHypercubs.Count > 0)
                {
                    // Get the list of hypercubes which has dimensions associated
                    List<string> lstHypercubesHref = dictHypercubs.Keys.ToList<string>();

                    // Assign the length of hypercubes to the TableXmlSheetLayout
                    tableXmlSheet.Layout = new TableXmlSheetLayout[lstHypercubesHref.Count];
                    // One layout entry per hypercube, in the dictionary's key order; each
                    // hypercube's dimension list comes from the same dictionary entry.
                    for (int hyperCubeCtr = 0; hyperCubeCtr < lstHypercubesHref.Count; hyperCubeCtr++)
                    {
                        tableXmlSheet.Layout[hyperCubeCtr] = new TableXmlSheetLayout();

                        TableXmlSheetLayout getSheetFrmTaX = null;
                        if (sheetFrmTxXml != null)
                        {
                            foreach (TableXmlSheetLayout tableSheet in sheetFrmTxXml.Layout)
                            {
                                if (tableSheet.Hypercube == lstHypercubesHref[hyperCubeCtr])
                                {
                                    getSheetFrmTaX = tableSheet;
                                    break;
                                }
                            }
                        }

                        // Get the Domain Combination Count
                        double dbldomainCombinationCount = GetDomainCombinationCountForHypercube(lstHypercubesHref[hyperCubeCtr], txExtLn.RoleUri);

                        // The count is the product of domain sizes plus one; above 250 the
                        // hypercube counts as domain-heavy, which can swap primary items to the
                        // top and dimensions to the left further down. For example, dimensions of
                        // 10 and 30 members give 301, so domainIncluded becomes true.
                        bool domainIncluded = false;

                        if (dbldomainCombinationCount > 250)
                        {
                            domainIncluded = true;
                        }

                        tableXmlSheet.Layout[hyperCubeCtr].Hypercube = lstHypercubesHref[hyperCubeCtr];

                        if (getSheetFrmTaX != null)
                        {
                            tableXmlSheet.Layout[hyperCubeCtr].DatePosition = getSheetFrmTaX.DatePosition;
                            tableXmlSheet.Layout[hyperCubeCtr].PrimaryPosition = getSheetFrmTaX.PrimaryPosition;
                            tableXmlSheet.Layout[hyperCubeCtr].DimensionPosition = getSheetFrmTaX.DimensionPosition;
                            tableXmlSheet.Layout[hyperCubeCtr].PrimaryPriority = getSheetFrmTaX.PrimaryPriority;
                            tableXmlSheet.Layout[hyperCubeCtr].DomainPriority = getSheetFrmTaX.DomainPriority;
                            tableXmlSheet.Layout[hyperCubeCtr].DatePriority = getSheetFrmTaX.DatePriority;

                            if (getSheetFrmTaX.Customization != null)
                            {
                                tableXmlSheet.Layout[hyperCubeCtr].Customization = getSheetFrmTaX.Customization;
                            }
                        }
                        else
                        {
                            // Defaults put dates and dimensions on top and primary items on the
                            // left, each with priority 1.
                            if (getGroupTypeUri != null)
                            {
                                tableXmlSheet.Layout[hyperCubeCtr].DatePosition = "Top";
                            }
                            else
                            {
                                tableXmlSheet.Layout[hyperCubeCtr].DatePosition = "Top";
                            }

                            tableXmlSheet.Layout[hyperCubeCtr].PrimaryPosition = "Left";
                            tableXmlSheet.Layout[hyperCubeCtr].DimensionPosition = "Top";
                            tableXmlSheet.Layout[hyperCubeCtr].PrimaryPriority = "1";
                            tableXmlSheet.Layout[hyperCubeCtr].DomainPriority = "1";
                            tableXmlSheet.Layout[hyperCubeCtr].DatePriority = "1";
                        }

                        // The dimension hrefs for this hypercube, in the order
                        // GetHypercubeDimensionDetails listed them; that order becomes each
                        // dimension's Order value.
                        List<string> dictDimensions = dictHypercubs[lstHypercubesHref[hyperCubeCtr]];

                        // Assign the length of Dimensions to the TableXmlSheetLayoutDimension
                        tableXmlSheet.Layout[hyperCubeCtr].Dimension = new TableXmlSheetLayoutDimension[dictDimensions.Count];

                        if (getSheetFrmTaX != null)
                        {
                            tableXmlSheet.Layout[hyperCubeCtr].PrimaryPosition = getSheetFrmTaX.PrimaryPosition;
                            tableXmlSheet.Layout[hyperCubeCtr].DimensionPosition = getSheetFrmTaX.DimensionPosition;
                        }
                        else
                        {
                            // Check dimension has typeddomainref
                            bool isTypedDomainFound = false;
                            // As soon as one dimension has a non-empty TypedDomainRef the search
                            // stops and the default top/left placement is kept.
                            foreach (string strDimHref in dictDimensions)
                            {
                                XsdElement elementDetail = taxmng.GetElementDetailByHref(strDimHref);

                                if (elementDetail.TypedDomainRef != null && elementDetail.TypedDomainRef != "")
                                {
                                    isTypedDomainFound = true;
                                    break;
                                }
                            }

                            // The axes are swapped only for hypercubes with no typed dimension and
                            // more than 250 combinations: primary items go on top and dimensions
                            // down the left.
                            if (!(isTypedDomainFound) && domainIncluded)
                            {
                                tableXmlSheet.Layout[hyperCubeCtr].PrimaryPosition = "Top";
                                tableXmlSheet.Layout[hyperCubeCtr].DimensionPosition = "Left";
                            }
                        }

                        // Assign the values to Dimensions
                        for (int dimCtr = 0; dimCtr < dictDimensions.Count; dimCtr++)
                        {
                            // Order is the zero-based index as text, so the third dimension gets
                            // "2".
                            tableXmlSheet.Layout[hyperCubeCtr].Dimension[dimCtr] = new TableXmlSheetLayoutDimension();
                            tableXmlSheet.Layout[hyperCubeCtr].Dimension[dimCtr].Href = dictDimensions[dimCtr];
                            tableXmlSheet.Layout[hyperCubeCtr].Dimension[dimCtr].Order = dimCtr.ToString();
                        }
                    }
                }

                // Sheets fill Items from index 0 upward, leaving the final slot to the default
                // customization set before the loop.
                tablXmlToCreate.Items[i++] = tableXmlSheet;
            }

            try
            {
                // XmlSerializer writes the whole TableXml graph, the sheets and the default
                // customization in the last Items slot alike.
                XmlSerializer serializer = new XmlSerializer(typeof(TableXml));
                // Create truncates an existing file, so no stale bytes remain at the end.
                FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                serializer.Serialize(fs, tablXmlToCreate);
                fs.Close();
                fs.Dispose();
            }
            catch (Exception ex)
            {
                // The exception text is handed to CommonData.CheckAndCopyDll before the exception
                // is rethrown, so callers still see the failure.
                CommonData.CheckAndCopyDll(ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Method to get the Group Type Uri Details from Roleuri-groutype.xml File
        /// </summary>
        /// <param name="filepath">Path of the file</param>
        /// <returns>List of GroupTypeUris</returns>
        public static List<GroupTypeUri> GetGroupTypeUriSheetDetails(string filepath)
        {
            List<GroupTypeUri> lstGroupTypeUri = new List<GroupTypeUri>();
            XDocument xDoc = XDocument.Load(filepath);

            // Every descendant of the root, at any depth, becomes one entry and needs both a group
            // and a uri attribute; XElement.Attribute returns null for a missing one, so reading
            // Value then throws.
            IEnumerable<XElement> xeles = xDoc.Root.Descendants();

            lstGroupTypeUri = xeles.Select(xele => new GroupTypeUri()
            {
                strGroup = xele.Attribute("group").Value,
                strUri = xele.Attribute("uri").Value
            }).ToList();

            return lstGroupTypeUri;
        }

        /// <summary>
        /// Method to get the sheetname for the taxonomy
        /// </summary>
        /// <param name="extLink">Extended Link Element</param>
        /// <returns>SheetName</returns>
        public static string GetSheetNameFromPresentationRole(string extLink)
        {
            // Only the text after the last '/' of the role URI is used, so
            // ".../role/StatementOfFinancialPosition" gives "StatementOfFinancialPosition"; a
            // string with no '/' is used whole.
            string sheetTitle = extLink;
            string[] strArr = sheetTitle.Split('/');

            string lastWord = strArr[strArr.Length - 1];
            string sheetName = "";

            // Names under 31 characters are used as they are, which fits Excel's 31-character
            // limit on sheet names.
            if (lastWord.Length < 31)
            {
                sheetName = lastWord;
            }
            else
            {
                // Longer names are split into words before each uppercase ASCII letter ('A' to
                // 'Z'); scanning starts at index 1 so the first word always begins at the start.
                List<string> lstString = new List<string>();
                int last = 0;
                for (int i = 1; i < lastWord.Length; i++)
                {
                    if (lastWord[i] >= 65 && lastWord[i] <= 90)
                    {
                        lstString.Add(lastWord.Substring(last, i - last));
                        last = i;
                    }
                }

                if (last < lastWord.Length - 1)
                {
                    lstString.Add(lastWord.Substring(last));
                }

                // Words of five characters or fewer are kept whole, and their lengths are taken
                // out of the 31-character budget.
                int strLength = 31;
                List<int> lessLength = new List<int>();
                for (int i = 0; i < lstString.Count; i++)
                {
                    if (lstString[i].Length <= 5)
                    {
                        strLength = strLength - lstString[i].Length;
                        lessLength.Add(i);
                    }
                }

                // The remaining budget is divided over all words, short ones included, rounded
                // down and clamped at zero. For
                // "DisclosureOfSignificantAccountingPoliciesExplanatory", "Of" is short, leaving
                // 29; six words give 29/6 floored to 4, so the result is "DiscOfSignAccoPoliExpl".
                int subStringLength = Math.Max(0, Convert.ToInt32(Math.Floor((double)strLength / (double)lstString.Count)));

                // Long words are cut to subStringLength characters; a word no longer than that is
                // kept whole, and with a zero length it contributes nothing.
                for (int i = 0; i < lstString.Count; i++)
                {
                    if (lessLength.Contains(i))
                    {
                        sheetName = sheetName + lstString[i];
                    }
                    else
                    {
                        if (subStringLength >= lstString[i].Length)
                        {
                            sheetName = sheetName + lstString[i];
                        }
                        else
                        {
                            sheetName = sheetName + lstString[i].Substring(0, subStringLength);
                        }
                    }
                }
            }

            return sheetName;
        }

        /// <summary>
        /// Method to get the combination of Dimension Domains for a Hypercube
        /// </summary>
        /// <param name="strHypercubeHref">Hypercube Href</param>
        /// <param name="strExtlink">Extended Link</param>
        /// <returns>Domain Combination</returns>
        public static double GetDomainCombinationCountForHypercube(string strHypercubeHref, string strExtlink)
        {
            // Starting at 1 makes the loop compute the number of member combinations; dimensions
            // with no listed domain members are skipped rather than zeroing the product.
            double dbldomainCombinationCount = 1;
            TaxonomyManaging taxonomyMngr = new TaxonomyManaging();
            Dictionary<string, List<string>> dictDimensionDomains = taxonomyMngr.GetDimensionDomainList(strHypercubeHref, strExtlink);

            foreach (string dimKeys in dictDimensionDomains.Keys)
            {
                if (dictDimensionDomains[dimKeys].Count != 0)
                {
                    dbldomainCombinationCount = dbldomainCombinationCount * dictDimensionDomains[dimKeys].Count;
                }
            }

            // One is added on top, so dimensions with 3, 0 and 5 members give 3*5+1 = 16, and an
            // empty dictionary gives 2. The value is a double, so large products do not wrap as an
            // int product would.
            dbldomainCombinationCount = dbldomainCombinationCount + 1;

            return dbldomainCombinationCount;
        }

        /// <summary>
        /// Method to get the sheetName from the sheetTitle
        /// </summary>
        /// <param name="sheeTitle">SheetTitle</param>
        /// <returns>Sheetname</returns>
        public static string GetSheetNameFromSheetitle(string sheeTitle)
        {
            // Spaces are removed first, so "Statement of financial position" becomes
            // "Statementoffinancialposition" and only capital letters still mark word breaks.
            sheeTitle = sheeTitle.Replace(" ", string.Empty);
            // Everything up to and including the first "]" is dropped, so
            // "[210000]Statementoffinancialposition" keeps only the text after the bracket; with
            // no "]" IndexOf returns -1 and the whole title is kept.
            sheeTitle = sheeTitle.Substring(sheeTitle.IndexOf("]") + 1);

            string sheetName = "";

            // Titles of 31 characters or more go through the same word-splitting and budget
            // shortening as GetSheetNameFromPresentationRole.
            if (sheeTitle.Length < 31)
            {
                sheetName = sheeTitle;
            }
            else
            {
                List<string> lstString = new List<string>();
                int last = 0;
                for (int i = 1; i < sheeTitle.Length; i++)
                {
                    if (sheeTitle[i] >= 65 && sheeTitle[i] <= 90)
                    {
                        lstString.Add(sheeTitle.Substring(last, i - last));
                        last = i;
                    }
                }

                if (last < sheeTitle.Length - 1)
                {
                    lstString.Add(sheeTitle.Substring(last));
                }

                int strLength = 31;
                List<int> lessLength = new List<int>();
                for (int i = 0; i < lstString.Count; i++)
                {
                    if (lstString[i].Length <= 5)
                    {
                        strLength = strLength - lstString[i].Length;
                        lessLength.Add(i);
                    }
                }

                int subStringLength = Math.Max(0, Convert.ToInt32(Math.Floor((double)strLength / (double)lstString.Count)));

                for (int i = 0; i < lstString.Count; i++)
                {
                    if (lessLength.Contains(i))
                    {
                        sheetName = sheetName + lstString[i];
                    }
                    else
                    {
                        if (subStringLength >= lstString[i].Length)
                        {
                            sheetName = sheetName + lstString[i];
                        }
                        else
                        {
                            sheetName = sheetName + lstString[i].Substring(0, subStringLength);
                        }
                    }
                }
            }

            // Commas are removed only after shortening, so the final name can end up shorter than
            // the budget allowed.
            sheetName = sheetName.Replace(",", string.Empty);
            return sheetName;
        }

        /// <summary>
        /// Method to get the Sheetname Dictionary From the Excel
        /// </summary>
        /// <param name="SheetNamesPath">Path of the Excel</param>
        /// <returns>List</returns>
        private static List<ELRDetails> GetElrSheetNameDictFromExcel(string SheetNamesPath)
        {
            List<ELRDetails> lstELRDetails = new List<ELRDetails>();

            OleDbConnection MyConnection = null;
            DataSet DtSet = null;

            // The first worksheet, Sheet1, is read through the ACE OLE DB provider into a DataSet;
            // any exception is swallowed after closing the connection, which leaves the returned
            // list empty.
            try
            {
                MyConnection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=Excel 12.0 XML;Data Source=" + SheetNamesPath);
                MyConnection.Open();
                OleDbCommand oCmd = new OleDbCommand();
                OleDbDataAdapter oDA = new OleDbDataAdapter();
                DtSet = new DataSet();
                oCmd.Connection = MyConnection;
                oCmd.CommandType = CommandType.Text;
                oCmd.CommandText = "SELECT * FROM [Sheet1$]";
                oDA = new OleDbDataAdapter(oCmd);
                oDA.Fill(DtSet);
                MyConnection.Close();
            }
            catch
            {
                if (MyConnection != null && MyConnection.State != ConnectionState.Closed)
                {
                    MyConnection.Close();
                }
            }

            // Code to Read the excel if got any data
            if (DtSet != null && DtSet.Tables.Count > 0 && DtSet.Tables[0].Rows.Count > 0)
            {
                // Each row maps by position: column 0 is the title, lowercased for the
                // case-insensitive lookup in GetTableXmlFromTaxonomy, column 1 the sheet name and
                // column 2 the group.
                foreach (DataRow datarow in DtSet.Tables[0].Rows)
                {
                    ELRDetails eLRDetails = new ELRDetails();
                    eLRDetails.SheetTitle = Convert.ToString(datarow[0]).ToLower();
                    eLRDetails.SheetName = Convert.ToString(datarow[1]);
                    eLRDetails.GroupName = Convert.ToString(datarow[2]);

                    // DefaultDate is read only when the sheet has exactly four columns; otherwise
                    // it stays at the int default of 0.
                    if (DtSet.Tables[0].Columns.Count == 4)
                    {
                        eLRDetails.DefaultDate = Convert.ToInt32(datarow[3]);
                    }

                    lstELRDetails.Add(eLRDetails);
                }
            }

            return lstELRDetails;
        }
    }

    /// <summary>
    /// Class for Extended Link Details
    /// </summary>
    public class ELRDetails
    {
        /// <summary>
        /// Gets or sets SheetTitle
        /// </summary>
        public string SheetTitle { get; set; }

        /// <summary>
        /// Gets or sets SheetName
        /// </summary>
        public string SheetName { get; set; }

        /// <summary>
        /// Gets or sets GroupName
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// Gets or sets DefaultDate
        /// </summary>
        public int DefaultDate { get; set; }
    }
}
