/*
 * Reads typed-dimension domain values off an Excel worksheet into a DataTable, keeps the known
 * members of each typed dimension in the "TypedDomain" XML store, and builds the DomainElement
 * list for one table row. GetTypedDomainValue fills the caller's table by reading down rows or
 * across columns, depending on where the layout's typed dimension sits. SaveTypedDomainXml calls
 * GetSavedTypedDomainFromXml to learn which members are already stored, then appends only the new
 * ones and writes the file back. GetDomainElementList matches the dimension cell of each #DOM#
 * placeholder against the given dimension/domain lists and the row's cell values.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Web;
using MessageBox = System.Windows.Forms.MessageBox;
using DataTable = System.Data.DataTable;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    partial class TypedMembers
    {
        /// <summary>
        /// Appends rows to the caller's dt and always returns an empty string, so callers learn the
        /// outcome only from the rows added to dt. The left layout reads one row per table row; the
        /// top layout reads one row per stepped column.
        /// </summary>
        public static string GetTypedDomainValue(Worksheet curWs, LayoutDetails lyt, ref DataTable dt)
        {
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            // The passed layout is replaced by its root layout, and all later placeholder and
            // table positions come from that root.
            lyt = layoutEditorBL.GetRootLayoutDetail(curWs, lyt.LayoutIndex);
            string position = TypedMembers.GetTypedDimensionPositionInLayout(curWs, lyt);
            if (position == PlaceholderType.Left)
            {
                // Each column of dt has to match one left #DOM# placeholder; on a mismatch nothing
                // is added and the method returns at once.
                int lstDomainsCount = lyt.GetPlaceholderInRegion("#DOM#", position).Count;
                if (lstDomainsCount != dt.Columns.Count)
                {
                    return "";
                }

                int startRank = lyt.TablePlaceholder.StartRow;
                // By default start and end are equal, so only the first table row is read unless
                // one of the two layout checks below widens the range.
                int endTablerank = lyt.TablePlaceholder.StartRow;

               if( CommonData.IsARIndebtednessLayout1(lyt))
                {
                    // Every row is read, the total row first; the caller drops that row.
                    endTablerank = lyt.TablePlaceholder.EndRow;
                }
               else if(CommonData.isARSectionE_ii(lyt))
                {
                    
                    // For this layout the last table row is left out of the read.
                    endTablerank = lyt.TablePlaceholder.EndRow - 1;
                }
                for (int i = startRank; i <= endTablerank; i++)
                {
                    DataRow dr = dt.NewRow();
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // Column j of dt comes from the column found by shifting lyt.StartCol by j
                        // through Asc/Chr; with StartCol "B" and three columns, row 5 reads B5, C5
                        // and D5.
                        string strValue = Convert.ToString(curWs.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(lyt.StartCol) + j) + i].Value2);
                        if (!string.IsNullOrEmpty(strValue))
                        {
                            dr[j] = strValue;
                        }
                        else
                        {
                            dr[j] = null;
                        }
                    }
                    dt.Rows.Add(dr);
                }

            }
            else if (position == PlaceholderType.Top)
            {

                string startDate = GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy");
                string endDate = GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy");
                string startTableCol = lyt.TablePlaceholder.StartCol;
                string endTableCol = lyt.TablePlaceholder.EndCol;
                Placeholder placeHolder = GetTopDomainPlaceholder(curWs, lyt);
                CustomDateEditor dateEditor = new CustomDateEditor();
                // diff is the column step between the domain entries read below.
                int diff = dateEditor.GetDifferentDate(curWs, lyt, "Consolidated");
                string strCompanyPlaceholderCol = "";
                if (GroupCompanyEditor.IsComapanyPlaceholderPresent(lyt, curWs, out strCompanyPlaceholderCol))
                {
                    // When a company placeholder column exists, the read stops at the column just
                    // before it.
                    endTableCol = ExtensionMethods.Chr(ExtensionMethods.Asc(strCompanyPlaceholderCol) - 1);
                }
                if (placeHolder != null && startTableCol != string.Empty && endTableCol != string.Empty)
                {
                    // Columns are stepped by diff; with table columns C to H and diff 2, rows are
                    // built from columns C, E and G.
                    for (int j = ExtensionMethods.Asc(startTableCol); j <= ExtensionMethods.Asc(endTableCol); j += diff)
                    {
                        DataRow dr = dt.NewRow();
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // Column i of dt is read i rows below the top domain placeholder's
                            // start row, in the current column.
                            string strValue = Convert.ToString(curWs.Range[ExtensionMethods.Chr(j) + (placeHolder.StartRow + i)].Value2);
                            if (!string.IsNullOrEmpty(strValue))
                            {
                                dr[i] = strValue;
                            }
                            else
                            {
                                dr[i] = null;
                            }
                        }
                        dt.Rows.Add(dr);
                    }
                }
                else
                {
                    return "";
                }
            }
            // Both layout branches end here with the same empty result as the early returns.
            return String.Empty;
        }

        /// <summary>
        /// Returns one entry per requested name, listing the HTML-decoded Name attributes of every
        /// Member under the TypedDimension nodes with that name. The XML is reloaded for each name.
        /// </summary>
        public static Dictionary<string, List<string>> GetSavedTypedDomainFromXml(List<string> TypedDimen)
        {
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            foreach (var strTypedDimen in TypedDimen)
            {
                List<string> memberList = null;
                XDocument doc = CommonData.GetXml("TypedDomain");
                // ToList never returns null, so memberList is always created; a name with no
                // matching node maps to an empty list, and several matching nodes have their
                // members merged.
                List<XElement> typedDimensionNodes = doc.Root.Elements("TypedDimension").Where(r => r.Attribute("Name").Value == strTypedDimen).ToList();
                if (typedDimensionNodes != null)
                {
                    memberList = new List<string>();
                    foreach (XElement typedDimenName in typedDimensionNodes)
                    {
                        if (typedDimenName.Elements("Member").ToList().Count != 0)
                        {
                            foreach (var memberName in typedDimenName.Elements("Member"))
                            {
                                string strMemberValue = Convert.ToString(memberName.Attribute("Name").Value);
                                strMemberValue =  HttpUtility.HtmlDecode(strMemberValue);
                                memberList.Add(strMemberValue);
                            }
                        }
                    }
                }
                // A name that appears twice in TypedDimen makes Dictionary.Add throw
                // ArgumentException.
                dict.Add(strTypedDimen, memberList);

            }
            return dict;
        }

        /// <summary>
        /// Adds a TypedDimension node for each key that is not yet present and a Member node for
        /// each value not yet stored, then writes the document back to the TypedDomain path. It
        /// returns true whenever it gets that far.
        /// </summary>
        public static bool SaveTypedDomainXml(Dictionary<string, List<string>> TypedDimDom)
        {
            XDocument doc = CommonData.GetXml("TypedDomain");
            List<string> existingKey = new List<string>();
            XElement tempElement;
            foreach (var key in TypedDimDom.Keys)
            {
                // Descendants searches at any depth, while the reader above looks only at direct
                // children of the root.
                bool chkExist = (doc.Root.Descendants("TypedDimension").Where(r => r.Attribute("Name").Value == key ).ToList().Count != 0);
                if (!chkExist)
                {
                    tempElement = XElement.Parse("<TypedDimension Name=\"" + key + "\"></TypedDimension>");
                    doc.Root.Add(tempElement);
                }

                existingKey.Add(key);
            }
            // The existing members are read from the stored XML and not from doc, so a dimension
            // added just above maps to an empty list, and all of its values count as new.
            Dictionary<string, List<string>> dict = GetSavedTypedDomainFromXml(existingKey);
            foreach (var key in TypedDimDom.Keys)
            {
                List<string> existingMemberList = dict[key];
                List<string> memberList = TypedDimDom[key];
                foreach (string v in memberList)
                {
                    // The encoded value is placed into the Member markup, but the duplicate check
                    // below compares the raw value with the decoded stored values.
                    string strVal = CommonData.XmlEncode(v);
                    List<XElement> typedDimensionNodes = new List<XElement>();
                    foreach (XElement ds in doc.Root.Descendants("TypedDimension"))
                    {
                        if (ds.Attribute("Name").Value == key)
                        {
                            if (strVal != null)
                            {
                                if (existingMemberList != null)
                                {
                                    // existingMemberList is not updated inside this loop, so a
                                    // value that appears twice in memberList is written twice.
                                    if (!existingMemberList.Contains(v))
                                    {
                                        tempElement = XElement.Parse("<Member Name=\"" + strVal + "\"></Member>");
                                        ds.Add(tempElement);
                                    }
                                }
                                else
                                {
                                    tempElement = XElement.Parse("<Member Name=\"" + strVal + "\"></Member>");
                                    ds.Add(tempElement);
                                }
                            }
                        }
                    }
                }
            }
            // All changes are held in memory until this single save.
            doc.Save(CommonData.GetPath("TypedDomain"));
            return true;
        }

        /// <summary>
        /// Returns one DomainElement for each #DOM# placeholder that gets a result, for the table
        /// row rowNo. When the typed dimension is neither top nor left, lstDomains stays empty and
        /// an empty list is returned.
        /// </summary>
        public static List<DomainElement> GetDomainElementList(Worksheet ws, LayoutDetails lyt, int rowNo, DataTable TempDt, Dictionary<LabelHref, List<LabelHref>> tempglobDimDoms, string domStr)
        {
            List<DomainElement> lstSelectedDom = new List<DomainElement>();
            List<Placeholder> lstDomains = new List<Placeholder>();
            string pos = GetTypedDimensionPositionInLayout(ws, lyt);
            if (pos == PlaceholderType.Top)
            {
                lstDomains = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);
            }
            else if (pos == PlaceholderType.Left)
            {
                lstDomains = lyt.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
            }
            List<DomainElement> listDomStr = new List<DomainElement>();
            if (domStr != null)
            {
                listDomStr = DomainElement.GetDomainList(domStr);
            }
            foreach (Placeholder ph in lstDomains)
            {
                string dom = string.Empty;
                if (pos == PlaceholderType.Top)
                {
                    // For a top layout, the dimension is read from the left domain column at the
                    // placeholder's row; for a left layout, it is read from the placeholder's
                    // column at the top domain row.
                    dom = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + ph.StartRow].Value2);
                }
                else if (pos == PlaceholderType.Left)
                {
                    dom = Convert.ToString(ws.Range[ph.StartCol + lyt.GetTopDomainRow()].Value2);
                }
                // When isValidDim rejects the cell text, the element comes from domStr, matched by
                // the part after DomainElement.S_HycDimDom; with no match, an empty DomainElement
                // is added.
                if (!isValidDim(dom))
                {
                    DomainElement ele = new DomainElement();
                    foreach (DomainElement selDom in listDomStr)
                    {
                        string[] arrDom = Regex.Split(dom, DomainElement.S_HycDimDom);
                        {
                            if (selDom.DimHref == arrDom[1])
                            {
                                ele = selDom;
                                break;
                            }
                        }
                    }
                    lstSelectedDom.Add(ele);
                }
                else
                {
                    // Whether or not the split finds S_HycDimDom decides which part is compared to
                    // the keys' strHref: the second part if it does, the whole text if it does
                    // not.
                    string[] arrDom = Regex.Split(dom, DomainElement.S_HycDimDom);
                    LabelHref allowedHref = null;
                    foreach (var strDom in tempglobDimDoms.Keys)
                    {
                        if (arrDom.Length > 1)
                        {
                            if (strDom.strHref == arrDom[1])
                            {
                                allowedHref = strDom;
                                break;
                            }
                        }
                        else
                        {
                            if (strDom.strHref == arrDom[0])
                            {
                                allowedHref = strDom;
                                break;
                            }
                        }
                    }
                    {
                        DomainElement ele = new DomainElement();
                        // Typed dimensions get an empty DomainElement; untyped ones look for the
                        // TempDt column whose caption equals the dimension label.
                        if (!allowedHref.IsTyped)
                        {
                            for (int i = 0; i < TempDt.Columns.Count; i++)
                            {
                                if (TempDt.Columns[i].Caption == allowedHref.strLabel)
                                {
                                    if (!string.IsNullOrEmpty(Convert.ToString(TempDt.Rows[rowNo][i])))
                                    {
                                        // Empty cells and cells reading "Total" leave the element
                                        // empty, so such rows give placeholders without hrefs.
                                        if (Convert.ToString(TempDt.Rows[rowNo][i]) != "Total")
                                        {
                                            ele.DimHref = allowedHref.strHref;
                                            ele.HycHref = lyt.LayoutHycHref;
                                            LabelHref strMemberHref = null;
                                            List<LabelHref> domList = null;
                                            domList = tempglobDimDoms[allowedHref];
                                            if (domList != null)
                                            {
                                                LabelHref member = domList.Find(delegate (LabelHref domItem)
                                                {
                                                    return domItem.strLabel == Convert.ToString(TempDt.Rows[rowNo][i]);
                                                });
                                                strMemberHref = member;

                                                if (strMemberHref != null)
                                                {
                                                    // DomHref is set only when a member with the cell's
                                                    // label exists in the dimension's domain list;
                                                    // otherwise DimHref and HycHref are filled but
                                                    // DomHref is not.
                                                    ele.DomHref = strMemberHref.strHref;
                                                }
                                            }
                                        }
                                    }
                                    // Added once at the first matching column, even when empty; if
                                    // no caption matches, this placeholder adds nothing, so the
                                    // list can be shorter than lstDomains.
                                    lstSelectedDom.Add(ele);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            lstSelectedDom.Add(ele);
                        }
                    }
                }
            }
            return lstSelectedDom;
        }
    }
}
