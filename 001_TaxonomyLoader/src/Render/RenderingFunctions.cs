/*
 * Turns parsed XBRL contexts, facts and presentation trees into DataTables for display, and finds
 * instance and schema files on disk. GetDatatable keeps only the contexts and facts that fit the
 * selected explicit members and gives each kept context a column. It then builds a Date row, one
 * row per dimension, a LineItems marker row and one row per element, and caches a property table
 * per element in the caller's dictionary. RemoveBlannkColumn then drops any column with nothing
 * below that marker. TreeTraverse flattens a presentation TreeView into the GenNode list those
 * lookups search. Two static fields carry state across recursive calls: Filepath for the schema
 * search and ParentTableName for tuple tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Xml;
using System.IO;
using System.Xml.Linq;
using System.Linq;
using System.Windows.Forms;

namespace TaxonomyLoader.Render
{
    /// <summary>
    /// Holds only static members; the two static fields are shared by every call, and each method
    /// that uses one sets it at the start of the call.
    /// </summary>
    class RenderingFunctions
    {
        /// <summary>
        /// Result slot for GetXsdFilePathFromFileName; each recursive call clears it on entry and
        /// sets it only on a match, so after the whole search it holds the found path or an empty
        /// string.
        /// </summary>
        private static string Filepath = "";
        /// <summary>
        /// Name of the tuple table the current ResolveTupleDataTables call is filling; a nested
        /// call overwrites it, so each call adds all its rows before it recurses.
        /// </summary>
        private static string ParentTableName = "";

        #region Functions
        
        /// <summary>
        /// Function to remove blannk columns 
        /// </summary>
        /// <param name="dt"> Data Table Information</param>
        /// <returns> Data Table</returns>
        public static DataTable RemoveBlannkColumn(DataTable dt)
        {
            // Stays 0 when no LineItems marker exists, so the scan then starts from row 1.
            int index = 0;
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                if (dt.Rows[j][0].ToString() == "LineItems")
                {
                    index = j;
                    break;
                }
            }
            ArrayList list = new ArrayList();
            bool flag = true;
            for (int i = 0; i < dt.Columns.Count; i++)
            {//column
                flag = true;
                // A column counts as blank when every cell under the marker is empty text; DBNull
                // also prints as an empty string, so unset cells count as blank. Example: with
                // LineItems at row 3, a column holding only a date in row 0 and empty text from
                // row 4 on is dropped, because rows above the marker are ignored. If no rows lie
                // below the marker, every column is removed.
                for (int j = index + 1; j < dt.Rows.Count; j++)
                { //row
                    string s = dt.Rows[j][i].ToString();
                    if (s != "")
                    {
                        flag = false;
                    }
                }//end for of row

                if (flag)
                {
                    list.Add(dt.Columns[i].ColumnName);
                }
            } //end for column

            // Names are gathered first and removed afterwards, because removing from Columns
            // during the index loop would shift the later columns.
            foreach (string columnName in list)
            {
                dt.Columns.Remove(columnName);
            }
            return dt;
        }//end removeBlannkColumn method

        /// <summary>
        /// Past roots of the valid XbrlRelationShipElements from iir file and Generic Tree of Presnetation link and assign to datatable 
        /// by  comparing elementRef of Instance element and Xsd id in presentation link
        /// </summary>
        /// <param name="lstItem">list of ValidXbrlRelationShipElements</param>
        /// <param name="explMems"> ExplicitMember of a element from iir</param>
        /// <param name="trgen">Presentatino link Generic tree</param>
        /// <returns> Data table of element which fallows generic tree of presentation and save digged xml data to hash tables</returns>
        public static DataTable GetDatatable(List<XsdElement> lstItem, List<ExplicitMember> explMems, List<GenNode> trgen, ref Dictionary<string, DataTable> DictXsd, InstanceData idata, List<GenNode> lstgenItem, ref Dictionary<string, string> DictFoot)
        {
            //creatiing data table
            DataTable dtTable = new DataTable("InstanseData");

            //creating columns
            dtTable.Columns.Add("Particulars");
            
            DataColumn dc = null;

            // Contexts come back filtered and sorted, so the order C001, C002 and onward follows
            // that sort.
            List<InstanceContext> lstValidInsExplMems = ValidExplMem(explMems, idata.insCtxs);
            // Facts are limited to the kept contexts; the cell search below looks only in this
            // list.
            List<InstanceElement> lstValidEl = ValidElement(lstValidInsExplMems, idata.insEls);
            // One dimension row is built per distinct dimension href among the selected members;
            // an empty selection takes the no-dimension branch.
            List<String> lstDimName = explMems.Select(expl => expl.DimensionHref).Distinct().ToList();

            //creating hashtable to map DataColumn name to ContextRef
            var hstColInfo = new Hashtable();
            int clIndex = 1;//to map hash table key names
            var ls = new List<string>();
            var le = new List<string>();
            foreach (var inscContext in lstValidInsExplMems)
            {
                var cId = inscContext.Id;
                dc = new DataColumn();
                // Columns are named by a running counter, and hstColInfo maps each name back to
                // its context id; for example, the third kept context becomes column C003.
                dc.ColumnName = "C" + clIndex.ToString("000");
                hstColInfo.Add("C" + clIndex.ToString("000"), cId);
                if(!dtTable.Columns.Contains(cId)) dtTable.Columns.Add(dc);
                clIndex++;
                // Only duration contexts feed ls and le, the distinct start and end dates as
                // dd-MMM-yyyy text; the period-label checks below compare Date-row cells against
                // them.
                if (!inscContext.IsInstant)
                {
                    if (!ls.Contains(inscContext.PeriodStartDate.ToString("dd-MMM-yyyy")))
                    {
                        ls.Add(inscContext.PeriodStartDate.ToString("dd-MMM-yyyy"));
                    }
                    if (!le.Contains(inscContext.PeriodEndDate.ToString("dd-MMM-yyyy")))
                    {
                        le.Add(inscContext.PeriodEndDate.ToString("dd-MMM-yyyy"));
                    }
                }
            }

            DataRow dr = null;
            //adding first row as Perod
            DataRow dr1 = dtTable.NewRow();
            // dr1 is the Date row. It is filled inside whichever branch runs and inserted at index
            // 0 only after the dimension rows are added, so it ends up above them.
            dr1["Particulars"] = "Date";
            //Adding all  period values
            bool flag = false;
            int rowcount = 0;
            if (lstDimName == null || lstDimName.Count == 0)//no dimensions
            {
                foreach (DataColumn dcc in dtTable.Columns)
                {
                    // Only the C-numbered context columns get values here; the label column names
                    // are skipped.
                    if (dcc.Caption != "Particulars" && dcc.Caption != "Value" && dcc.Caption != "Dimension")
                    {
                        InstanceContext insc = lstValidInsExplMems.Find(p1 => p1.Id == hstColInfo[dcc.Caption].ToString());
                        if (!flag)
                        {
                            // An instant context shows its single date, and a duration shows its
                            // start and end dates joined by " - ".
                            dr1[dcc] = insc.IsInstant ? insc.InstanceDate.ToString("dd-MMM-yyyy") : insc.PeriodStartDate.ToString("dd-MMM-yyyy")
                                    + " - " + insc.PeriodEndDate.ToString("dd-MMM-yyyy");
                        }
                    }
                }
            }//no dimension end if
            else //dimension start
            {
                foreach (var dim in lstDimName)
                {
                    //adding dimension table rows
                    dr = dtTable.NewRow();
                    
                    dr["Particulars"] = "";
                    // Find returns null when no presentation node's arc points at this dimension.
                    // The exception that follows lands in the catch, which writes the bare
                    // dimension href instead.
                    try
                    {
                        GenNode treeNodeDim = trgen.Find(p1 => ((p1.PreArc != null) && (p1.PreArc.ToHref == dim)));
                        dr["Particulars"] = treeNodeDim.PresentationLink + "|" + dim;
                        // DictXsd keeps the first details table stored for an href; later hits
                        // with the same href are ignored.
                        if (!DictXsd.Keys.Contains(treeNodeDim.PreArc.ToHref)) DictXsd.Add(treeNodeDim.PreArc.ToHref, AddXelementDetails(treeNodeDim.XelementDetails));
                    }
                    catch
                    {
                        dr["Particulars"] = dim;
                    }

                    foreach (DataColumn dcc in dtTable.Columns)
                    {
                        if (dcc.Caption != "Particulars" && dcc.Caption != "Value" && dcc.Caption != "Dimension")
                        {
                            InstanceContext insc = lstValidInsExplMems.Find(p1 => p1.Id == hstColInfo[dcc.Caption].ToString());
                            if (!flag)
                            {
                                dr1[dcc] = insc.IsInstant ? insc.InstanceDate.ToString("dd-MMM-yyyy") : insc.PeriodStartDate.ToString("dd-MMM-yyyy")
                                        + " - " + insc.PeriodEndDate.ToString("dd-MMM-yyyy");
                            }
                            // The cell under each context column becomes that context's member for
                            // this dimension; a context with no member for it leaves the cell
                            // unset.
                            for (int x = 0; x < insc.explicitMembers.Count; x++)
                            {
                                if (insc.explicitMembers[x].DimensionHref == dim)
                                { //the instance explicit members Hrefs
                                    try
                                    {
                                        // If no node matches the domain href, the catch writes the
                                        // raw DomainHref instead.
                                        GenNode treeNodeDomain = trgen.Find(p1 => (p1.PreArc != null) && (p1.PreArc.ToHref == insc.explicitMembers[x].DomainHref));
                                        dr[dcc] = treeNodeDomain.PresentationLink + "|" + treeNodeDomain.PreArc.ToHref;
                                        if (!DictXsd.Keys.Contains(treeNodeDomain.PreArc.ToHref)) DictXsd.Add(treeNodeDomain.PreArc.ToHref, AddXelementDetails(treeNodeDomain.XelementDetails));
                                    }
                                    catch
                                    {
                                        dr[dcc] = insc.explicitMembers[x].DomainHref;
                                    }
                                }
                            }
                        }
                    }
                    dtTable.Rows.Add(dr);
                    rowcount++;
                }
            }//dimension end if
            //to insert at first row
            dtTable.Rows.InsertAt(dr1, 0);
            
            //adding line items text row
            DataRow drLine = dtTable.NewRow();
            // Marker row that RemoveBlannkColumn searches for: rows above it are headers, rows
            // below it are elements.
            drLine[0] = "LineItems";
            dtTable.Rows.Add(drLine);

            // lstgenItem is read at the same index as lstItem, so it must hold at least as many
            // entries; a null entry means the element has no presentation node.
            for (int i = 0; i < lstItem.Count; i++)
            {
                XsdElement xele = lstItem[i];
                DataRow newRow = dtTable.NewRow();

                //adding element row
                GenNode treeNodeItem = lstgenItem[i];
                string strItem = "";
                if (treeNodeItem != null)
                {
                    strItem = treeNodeItem.PresentationLink + "|" + treeNodeItem.PreArc.ToHref;
                    if (!DictXsd.Keys.Contains(treeNodeItem.PreArc.ToHref)) DictXsd.Add(treeNodeItem.PreArc.ToHref, AddXelementDetails(treeNodeItem.XelementDetails));
                }
                else
                {
                    // Without a node, the row falls back to the element name, and that name also
                    // becomes the DictXsd key.
                    strItem = xele.Name;
                    if (!DictXsd.Keys.Contains(xele.Name)) DictXsd.Add(xele.Name, AddXelementDetails(xele));
                }
                newRow["Particulars"] = strItem;
                // The arc's preferred label decides whether period-start or period-end filtering
                // applies to this row.
                string label = treeNodeItem != null && treeNodeItem.PreArc != null ? treeNodeItem.PreArc.PreferredLabel : null;

                foreach (DataColumn dcc in dtTable.Columns)
                {
                    if (dcc.Caption != "Particulars" && dcc.Caption != "Value" && dcc.Caption != "Dimension")
                    {
                        //contextRef==cId && ElementHref==iId
                        string val = "";

                        foreach (var iEle in lstValidEl)
                        {
                            // These checks don't depend on iEle, so for a given column either
                            // every fact is skipped or none is. A duration column's Date cell
                            // reads "start - end", which never equals a single collected date.
                            // Under a period start or end label, only instant columns whose date
                            // appears in ls or le can get a value.
                            if(label == "http://www.xbrl.org/2003/role/periodStartLabel" && !ls.Contains(dr1[dcc].ToString()))
                            {
                                continue;
                            }
                            else if(label == "http://www.xbrl.org/2003/role/periodEndLabel" && !le.Contains(dr1[dcc].ToString()))
                            {
                                continue;
                            }
                            // A fact matches when the part of its href after '#' equals the
                            // element id and its context is this column's context; the first match
                            // wins. Each fact href must contain '#', or index 1 is out of range.
                            if (
                                iEle.ElementHref.Split('#')[1] == xele.Id
                                &&
                                iEle.contextRef == hstColInfo[dcc.Caption].ToString()
                                )
                            {
                                // Cell text is "value|unit|footnotes", with footnotes separated by
                                // spaces; with no match the cell stays empty, which
                                // RemoveBlannkColumn treats as blank.
                                val = iEle.value + "|" + iEle.unitRef + "|" + string.Join( " ", iEle.FootNotes.ToArray());
                                break;
                            }
                        }
                        newRow[dcc] = val;
                    }
                }
                dtTable.Rows.Add(newRow);
            }//for
            return dtTable;
        }


        /// <summary>
        /// Pick the contexts which has explicit members subset of explMems
        /// </summary>
        /// <param name="list">iir contexts list</param>
        /// <returns>list of InstanceContext which are having subset of selected explMems</returns>
        private static List<InstanceContext> ValidExplMem(List<ExplicitMember> explMems, List<InstanceContext> list)
        {
            List<InstanceContext> validinsctx = new List<InstanceContext>();

            foreach (InstanceContext insCtx in list)
            {
                // A context passes if it has no explicit members, or if each of its members
                // matches some selected member on both Dimension and Domain; a context that has
                // members is rejected when nothing is selected.
                bool flagC = true; //valid context
                // Example: with Segment=A and Segment=B selected, a context with Segment=B passes,
                // one with Segment=C fails, and one with no members passes.
                if (insCtx.explicitMembers.Count > 0 && explMems.Count > 0)
                {
                    foreach (var expMem in insCtx.explicitMembers)
                    {
                        bool flagE = false; // valid explicitMembers
                        foreach (var expl in explMems)
                        {
                            if (expl.Dimension == expMem.Dimension)
                            {
                                if (expl.Domain == expMem.Domain)
                                {
                                    flagE = true;
                                }
                            }
                        }
                        if (!flagE)
                        {
                            flagC = false;
                            break;
                        }
                    }
                }
                else if (insCtx.explicitMembers.Count == 0 && explMems.Count == 0)
                {
                    flagC = true;
                }
                else if (insCtx.explicitMembers.Count == 0 && explMems.Count > 0)
                {
                    flagC = true;
                }
                else flagC = false;

                if (flagC) validinsctx.Add(insCtx);
            }
            //save the order of dimensions for sorting reason
            var dimensions = explMems.Select(expl => expl.prefixDimension).Distinct().ToList();
            //for each dimension name in explMems
            for (int i = 0; i < dimensions.Count; i++)
            {
                // Each selected dimension, in first-seen order, gets its index as DimensionOrder,
                // and the member's position among that dimension's distinct selected domains
                // becomes DomainOrder. For example, selecting B and then A under one dimension
                // gives B order 0 and A order 1.
                var domains = explMems.Where(expl => expl.prefixDimension == dimensions[i]).Select(expl => expl.prefixDomain).Distinct().ToList();
                for (int j = 0; j < validinsctx.Count; j++)
                {
                    // Find takes only the first member for this dimension, and the orders are
                    // written onto the context's own member objects.
                    ExplicitMember explCtx = validinsctx[j].explicitMembers.Find(p => p.prefixDimension == dimensions[i]);
                    if (explCtx != null)
                    {
                        explCtx.DimensionOrder = i;
                        for (int k = 0; k < domains.Count; k++)
                        {
                            if(domains[k] == explCtx.prefixDomain)
                            {
                                explCtx.DomainOrder = k;
                            }
                        }
                    }
                }
            }
            //order the explcicitmembers
            foreach (InstanceContext validInsCtx in validinsctx)
            {
                // Sorting runs only after every order value is assigned, so any comparison that
                // reads them sees final values.
                validInsCtx.explicitMembers.Sort();
            }
            validinsctx.Sort();
            return validinsctx;
        }

        /// <summary>
        /// Facts are gathered context by context, so the result follows the sorted context order
        /// and keeps input order within each context; a fact is added once for every kept context
        /// whose id equals its contextRef.
        /// </summary>
        private static List<InstanceElement> ValidElement(List<InstanceContext> ValidexplMems, List<InstanceElement> list)
        {
            //pick all valid insancce Element
            List<InstanceElement> validInsEl = new List<InstanceElement>();
            foreach (InstanceContext vldCtx in ValidexplMems)
            {

                foreach (InstanceElement insEl in list)
                {
                    if (vldCtx.Id == insEl.contextRef)
                    {
                        validInsEl.Add(insEl);
                    }
                }
            }
            return validInsEl;
        }
        #endregion Functions

        //to get xsd file path with XsdName
        public static string GetXsdFilePathFromFileName(string XsdFileName, string zipfilepath )
        {
            // The search is depth-first: files in this folder first, then each subfolder in turn.
            Filepath = "";
            DirectoryInfo di = new DirectoryInfo(zipfilepath);

            //Files Foldre
            FileInfo[] fil = di.GetFiles();

            foreach (FileInfo file in fil)
            {
                // Both names are trimmed and lowercased, so "Abc.XSD " matches "abc.xsd".
                if (Path.GetFileName(file.FullName).ToLower().Trim() == XsdFileName.ToLower().Trim())
                {
                    Filepath = file.FullName;
                    return Filepath;
                }
            }
            //if file is not found in First dorectory, It will go thru each folder and finds the file with given filename

            //To get Folders List
            DirectoryInfo[] direct = di.GetDirectories();

            // Each recursive call resets Filepath, so when no subfolder matches, the final return
            // yields an empty string.
            foreach (DirectoryInfo dir in direct)
            {
                // The first non-empty result from a subfolder ends the search.
                if (GetXsdFilePathFromFileName(XsdFileName, dir.FullName) != "") return Filepath;
            }
            return Filepath;
        }

        //to get the xbrl instance file path.RETURN type is the filepath
        public static string FinInstanceFilePath(string zipfilesFolderpath)
        {
            // An empty string means no instance file exists anywhere in this folder tree.
            string filepath = "";
            XmlDocument _XD = null;
            DirectoryInfo dirInfo = new DirectoryInfo(zipfilesFolderpath);
            //Files Foldre
            foreach (FileInfo file in dirInfo.GetFiles())
            {

                _XD = new XmlDocument();
                try
                {
                    _XD.Load(file.FullName);
                }
                catch
                {
                    // Any file in this folder that fails to load as XML is skipped.
                    continue;
                }
                //Checking if it is an instance file
                foreach (XmlNode _Node in _XD.ChildNodes)
                {
                    // A file counts as an instance when a top-level node has local name xbrl in
                    // any case, whatever its prefix; the XML declaration and comments are also
                    // top-level nodes but don't match.
                    if (_Node.LocalName.ToLower() == "xbrl")
                    {
                        filepath = file.FullName;
                        return filepath;
                    }
                }
            }

            //if the instance file is not found in First directory, It will go thru each folder and finds the file

            //To get Folders List
            foreach (DirectoryInfo x in dirInfo.GetDirectories())
            {
                // Subfolders are searched depth-first in GetDirectories order, and the first hit
                // is returned.
                filepath = FinInstanceFilePath(x.FullName);
                if (filepath != "") return filepath;
            }
            return filepath;
        }

        //to build the unit legend table with a color for each unitref id
        public static DataTable renderUnitLegends(List<InstanceUnit> list)
        {
            DataTable unitData = new DataTable("UnitsData");
            unitData.Columns.Add("Unit",typeof(string));
            unitData.Columns.Add("Color", typeof(string));
            // The first data row repeats the column names as a header, so the table has one more
            // row than there are units.
            DataRow dr = unitData.NewRow();
            dr["Unit"] = "Unit";
            dr["Color"] = "Color";
            unitData.Rows.Add(dr);
            bool flag = true;
            foreach (InstanceUnit i in list)
            {
                dr = unitData.NewRow();
                dr["Unit"] = i.Id.ToUpper();
                string temp = GetColor(i.Id);
                // Only the first unit without a configured color gets black; later unmatched units
                // keep an empty color.
                if (temp == "" && flag)
                {
                    temp = "#000000";
                    flag = false;
                }
                dr["color"] = temp;

                unitData.Rows.Add(dr);
            }
            return unitData;
        }

        //to get color for a unitref id
        public static string GetColor(string unitID)
        {
            // Tests run in this order, so a SHARE prefix wins over the suffixes. For example,
            // "shares" reads the SHARES setting, "usdPerShare" (USDPERSHARE in upper case) reads
            // PERSHARE, and anything else yields an empty string. A missing setting makes ToString
            // throw on null.
            if (unitID.ToUpper().StartsWith("SHARE"))
                return ConfigurationSettings.AppSettings["SHARES"].ToString();
            else if (unitID.ToUpper().EndsWith("PERSHARE"))
                return ConfigurationSettings.AppSettings["PERSHARE"].ToString();
            else if (unitID.ToUpper().EndsWith("PURE"))
                return ConfigurationSettings.AppSettings["PURE"].ToString();
            else
                return "";
        }

        //to get list of all xsd filepathnames in schemaref tags
        public static List<string> getXsdAll(string FilePath)
        {
            // Returns the xlink:href of every link:schemaRef element in document order, exactly as
            // written, so relative paths stay relative; schemaRef elements without an href are
            // skipped.
            List<string> XsdPaths = new List<string>();
            //docElement is a List of Schemaref tags in XDocument
            List<XElement> docElement =
                (from schema in XDocument.Load(FilePath).Descendants(XName.Get("{http://www.xbrl.org/2003/linkbase}schemaRef"))
                 select schema).ToList();
            foreach (XElement element in docElement)
            {
                //include schemaref tags with href attribute
                if (element.Attribute(XName.Get("href", "http://www.w3.org/1999/xlink")) != null)
                {
                    string filePath = element.Attribute(XName.Get("href", "http://www.w3.org/1999/xlink")).Value;
                    XsdPaths.Add(filePath);
                }
            }
            return XsdPaths;
        }

        //to traverse the TreeNodes and add to List<GenNode>
        public static void TreeTraverse(TreeNode trn, ref List<GenNode> trgen)
        {
            // Walks the tree pre-order, adding each node before its children. ParentNode is the
            // entry appended just before, which is the tree parent only for a first child.
            if (trn.Level == 1)//for Xelement
            {
                PresentationArc prArc = trn.Tag as PresentationArc;
                // Level-1 nodes get a copied arc whose ToHref is set to its FromHref, so lookups
                // by ToHref find this node by the concept the arc starts from; the arc on the tree
                // node is left unchanged.
                PresentationArc prArc1 = new PresentationArc();
                prArc1.ArcRole = prArc.ArcRole;
                prArc1.PreferredLabel = prArc.PreferredLabel;
                prArc1.ToHref = prArc.FromHref;
                prArc1.FromHref = prArc.FromHref;
                trgen.Add(new GenNode() { PreArc = prArc1, PresentationLink = trn.Text, Dept = trn.Level, ParentNode = trgen.Count>0 ?trgen[trgen.Count-1]:null});
            }
            else
            {
                // Other levels, the root included, store the Tag cast directly to PresentationArc;
                // a Tag of another type makes the cast throw.
                trgen.Add(new GenNode() { PreArc = ((PresentationArc)trn.Tag) , PresentationLink = trn.Text, Dept = trn.Level, ParentNode = trgen.Count > 0 ? trgen[trgen.Count - 1] : null });
            }

            if (trn.Nodes.Count > 0)
            {
                foreach (TreeNode t in trn.Nodes)
                {
                    TreeTraverse(t, ref trgen);
                }
            }
        }

        /// <summary>
        /// Builds a fixed ten-row Properties/Values table for one element. Null reference-typed
        /// properties show as "NA", while IsAbstract and Nillable are always written with ToString.
        /// </summary>
        private static DataTable AddXelementDetails(XsdElement xsdElement)
        {
            DataTable dtElement = new DataTable("ElementData");
            dtElement.Columns.Add("Properties");
            dtElement.Columns.Add("Values");
            DataRow dr;
            dr = dtElement.NewRow();
            dr[0] = "Balance";
            dr[1] = xsdElement.Balance == null ? "NA" : xsdElement.Balance.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "Id";
            dr[1] = xsdElement.Id == null ? "NA" : xsdElement.Id.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "IsAbstract";
            dr[1] = xsdElement.IsAbstract.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "Name";
            dr[1] = xsdElement.Name == null ? "NA" : xsdElement.Name.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "Nillable";
            dr[1] = xsdElement.Nillable.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "PeriodType";
            dr[1] = xsdElement.PeriodType == null ? "NA" : xsdElement.PeriodType.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "SubstitutionGroup";
            dr[1] = xsdElement.SubstitutionGroup == null ? "NA" : xsdElement.SubstitutionGroup.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "TupleChildren";
            dr[1] = xsdElement.TupleChildren == null ? "NA" : xsdElement.TupleChildren.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "Type";
            dr[1] = xsdElement.Type == null ? "NA" : xsdElement.Type.ToString();
            dtElement.Rows.Add(dr);

            dr = dtElement.NewRow();
            dr[0] = "TypedDomainRef";
            dr[1] = xsdElement.TypedDomainRef == null ? "NA" : xsdElement.TypedDomainRef.ToString();
            dtElement.Rows.Add(dr);
            return dtElement;
        }

        //tuple table ceation for independent table
        internal static void ResolveTupleDataTables(TupleChildData tcd, List<TupleInstance> tis, ref DataSet DsTuple)
        {
            TaxonomyManaging tm = new TaxonomyManaging();
            // The table is named by the tuple's href; a tuple with no children creates no table,
            // so the recursion stops at leaf children.
            ParentTableName = tcd.Href;
            DataTable Tbl = new DataTable(ParentTableName);

            if (tcd.TupleChild != null && tcd.TupleChild.Count > 0)
            {

                // Columns are date, tupleId and one per child href, in child order.
                Tbl.Columns.Add("date");
                Tbl.Columns.Add("tupleId");
                foreach (TupleChildData childtcd in tcd.TupleChild)
                {
                    TupleChildData childData = childtcd;
                    Tbl.Columns.Add(childData.Href);
                }

                //for first level childs
                if (!DsTuple.Tables.Contains(Tbl.TableName))
                {
                    // If the set already holds a table with this name, the new one is not added,
                    // and rows go into the existing table by name.
                    DsTuple.Tables.Add(Tbl);
                }

                //cheking all instance tuples to create parent tuple table
                foreach (TupleInstance tieach in tis)
                {
                    TupleInstance tie = tieach;
                    // Only instances of this tuple add rows. Each child element writes
                    // "value|unit" under its own href column, and date ends up holding the
                    // contextRef of the last child element. A child href with no matching column
                    // makes the row indexer throw.
                    if (tie.ElementHref == ParentTableName)
                    {
                        DataRow drow = DsTuple.Tables[ParentTableName].NewRow();
                        drow["tupleId"] = tie.TupleId;

                        foreach (InstanceElement ie in tie.ChildElements)
                        {
                            drow["date"] = ie.contextRef;
                            drow[ie.ElementHref] = ie.value + "|" + ie.unitRef;
                        }
                        DsTuple.Tables[ParentTableName].Rows.Add(drow);
                    }
                }

                //for the remaining child nodes reursive Call    
                foreach (TupleChildData childtcd in tcd.TupleChild)
                {
                    TupleChildData childData = childtcd;
                    // The next level receives the nested tuple instances with this child's href,
                    // gathered from every instance in tis, so each recursive call handles one
                    // child tuple type across all parents.
                    List<TupleInstance> subTies = new List<TupleInstance>();

                    //doing for each parent tuple instance in the instance document
                    foreach (TupleInstance tieach in tis)
                    {
                        TupleInstance tie = tieach;
                        foreach (TupleInstance tise in tie.ChildTuples)
                        {
                            if (tise.ElementHref == childData.Href)
                            {
                                subTies.Add(tise);
                            }
                        }
                    }
                    ResolveTupleDataTables(childData, subTies, ref DsTuple);
                }
            }
        }
    }
}
