/*
 * Saves the domain combinations of the workbook's layouts to an XML file, reads them back, and
 * rewrites domain tags made of separated segments. SaveExistingDomComb walks the worksheets and
 * calls SaveExistingDomCombForSht for each one. That method gathers the Left and Top combinations
 * of each root layout through GetExistingLytDomComb and serialises them with GetXElementForShtDom.
 * GetDomainCombinations reads the same element structure back for a single extended link,
 * hypercube and position, and fills the caller's lists. The other helpers read dimension names out
 * of layout cells, or pad and splice tag segments.
 */
using iFile.iFileCore.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    partial class DimDomBL
    {
        /// <summary>
        /// Gets valid dimensions from the layout.
        /// </summary>
        /// <param name="ws">The work sheet in which layout is placed.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <param name="isVertical">if set to <c>true</c> [is vertical].</param>
        /// <returns></returns>
        public List<string> GetValidDimensionFromLayout(Worksheet ws, LayoutDetails lytDet, bool isVertical)
        {
            List<string> dimLst = new List<string>();
            TaxonomyLoader.TaxonomyManaging mngTax = new TaxonomyLoader.TaxonomyManaging();

            if (isVertical)
            {
                // Vertical layouts read each matching left placeholder's column at the top domain
                // row, using an A1-style address joined from the column and row parts.
                var leftPlhds = lytDet.LeftPlaceholders().FindAll(x => string.Equals(x.PlaceholderId, PlaceholderType.DimMem) || string.Equals(x.PlaceholderId, PlaceholderType.DomMemIDItem));
                if (leftPlhds != null)
                {
                    foreach (Placeholder plhd in leftPlhds)
                    {
                        string sShtVal = Convert.ToString(ws.Range[plhd.StartCol + lytDet.GetTopDomainRow()].Value2);
                        if (!string.IsNullOrEmpty(sShtVal))
                        {
                            try
                            {
                                // Piece [1] is the text after the first separator. A value without
                                // the separator makes the index throw, and the empty catch then
                                // skips that cell instead of failing the whole scan.
                                sShtVal = Regex.Split(sShtVal, DomainElement.S_HycDimDom).ToList()[1];
                                dimLst.Add(sShtVal);
                            }
                            catch
                            { }
                        }
                    }
                }
            }
            else
            {
                // Horizontal layouts read the left domain column at each matching top
                // placeholder's row. Cells are screened with isValidDim rather than by catching
                // the split failure.
                var topPlhds = lytDet.TopPlaceholders().FindAll(x => string.Equals(x.PlaceholderId, PlaceholderType.DimMem) || string.Equals(x.PlaceholderId, PlaceholderType.DomMemIDItem));
                if (topPlhds != null)
                {
                    foreach (Placeholder plhd in topPlhds)
                    {
                        string sShtVal = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + plhd.StartRow].Value2);
                        if (!string.IsNullOrEmpty(sShtVal))
                        {
                            if (isValidDim(sShtVal))
                            {
                                sShtVal = Regex.Split(sShtVal, DomainElement.S_HycDimDom).ToList()[1];
                                dimLst.Add(sShtVal);
                            }
                        }
                    }
                }
            }

            return dimLst;
        }

        /// <summary>
        /// Gets the dimension position in a layout based on corresponds to the domain tags present in layout.
        /// </summary>
        /// <param name="ws">The work sheet.</param>
        /// <param name="lytDet">The layout details.</param>
        /// <returns></returns>
        public string GetDimensionPositionInLayout(Worksheet ws, LayoutDetails lytDet)
        {
            var dimPos = string.Empty;

            // Left wins as soon as any matching left placeholder exists, and no cell contents are
            // checked on that side. Top needs at least one top placeholder whose cell passes
            // isValidDim. If neither holds, the empty string is returned.
            var leftPlhds = lytDet.LeftPlaceholders().FindAll(x => string.Equals(x.PlaceholderId, PlaceholderType.DimMem) || string.Equals(x.PlaceholderId, PlaceholderType.DomMemIDItem));
            if (leftPlhds != null && leftPlhds.Count > 0)
            {
                dimPos = PlaceholderType.Left;
            }
            else
            {
                var topPlhds = lytDet.TopPlaceholders().FindAll(x => string.Equals(x.PlaceholderId, PlaceholderType.DimMem) || string.Equals(x.PlaceholderId, PlaceholderType.DomMemIDItem));
                if (topPlhds != null && topPlhds.Count > 0)
                {
                    foreach (Placeholder plhd in topPlhds)
                    {
                        string sShtVal = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + plhd.StartRow].Value2);
                        if (!string.IsNullOrEmpty(sShtVal))
                        {
                            if (isValidDim(sShtVal))
                            {
                                dimPos = PlaceholderType.Top;
                                break;
                            }
                        }
                    }
                }
            }

            return dimPos;
        }

        /// <summary>
        /// Converts to list.
        /// </summary>
        /// <param name="dims">The dimentions.</param>
        /// <returns></returns>
        List<string> ConvertToList(List<ColumnInfo> dims)
        {
            List<string> dimLst = new List<string>();

            // Returns the column names in the same order as the input. An empty input gives an
            // empty list.
            for (int i = 0; i < dims.Count; i++)
            {
                dimLst.Add(dims[i].ColumnName);
            }

            return dimLst;
        }

        /// <summary>
        /// Saves the existing dom combination for SHT.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <returns></returns>
        public XElement SaveExistingDomCombForSht(Worksheet ws)
        {
            SheetEditorBL shtEdBl = new SheetEditorBL();
            // The sheet element always starts with a Name child holding the extended link.
            // SaveExistingDomComb relies on this when it counts nodes.
            SheetDetails shtDet = shtEdBl.GetSheetDetails(ws.Name, true, true);
            XElement shtElem = new XElement("ExtendedLink");
            XElement exLink = new XElement("Name");
            exLink.Value = shtDet.ExtendedLink;
            shtElem.Add(exLink);
            for (int i = 0; i < shtDet.Layouts.Count; i++)
            {
                LayoutDetails ldt = shtDet.Layouts[i];

                // Only root layouts are written. A root layout with no hypercube href is also
                // skipped, so a sheet can end up with no hypercube elements at all.
                if (!ldt.IsRoot)
                {
                    continue;
                }

                string lytHypName = ldt.LayoutHycHref;
                if (!string.IsNullOrEmpty(lytHypName))
                {
                    List<ColumnInfo> cdims = new List<ColumnInfo>();
                    List<string> domTags = new List<string>();
                    Dictionary<string, List<string>> domArcs = new Dictionary<string, List<string>>();
                    XElement hypCube = new XElement("hypercube");
                    XElement hypName = new XElement("hypName");
                    hypName.Value = lytHypName;
                    hypCube.Add(hypName);
                    // The true pass collects the Left-side combination. It is written only when
                    // both the tags and the dimension map are non-empty.
                    GetExistingLytDomComb(ws,ldt, cdims, ref domTags, ref domArcs, true);
                    if (domTags.Count > 0 && domArcs.Count > 0)
                    {
                        XElement doms = GetXElementForShtDom(domTags, domArcs, "Left");
                        hypCube.Add(doms);
                    }

                    // The collections are reset before the second pass, so that anything the first
                    // pass left in them cannot reach the Top section.
                    cdims.Clear();
                    domTags.Clear();
                    domArcs.Clear();
                    GetExistingLytDomComb(ws,ldt, cdims, ref domTags, ref domArcs, false);
                    if (domTags.Count > 0 && domArcs.Count > 0)
                    {
                        XElement doms = GetXElementForShtDom(domTags, domArcs, "Top");
                        hypCube.Add(doms);
                    }

                    shtElem.Add(hypCube);
                }
            }

            return shtElem;
        }

        /// <summary>
        /// Saves the existing dom combination.
        /// </summary>
        public void SaveExistingDomComb()
        {
            XDocument domCombDoc = new XDocument();
            XElement dcs = new XElement("DomainCombinations");
            domCombDoc.Add(dcs);
            // Excel sheet indexes are 1-based, which is why the loop runs from 1 to Count
            // inclusive.
            for (int shtIndex = 1; shtIndex <= CommonData._WORKBOOK.Sheets.Count; shtIndex++)
            {
                // A sheet that is not a Worksheet, such as a chart sheet, casts to null and is
                // skipped. Locked names are compared in upper case, so the names in
                // CommonData._LOCKEDSHEETNAMES must be stored upper case to match.
                Worksheet ws = CommonData._WORKBOOK.Sheets[shtIndex] as Worksheet;
                
                if(ws == null || CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                {
                    continue;
                }

                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                {
                    continue;
                }

                XElement shtElem = SaveExistingDomCombForSht(ws);

                // More than one node means at least one hypercube follows the Name child. Sheets
                // that contribute only their extended link name are left out of the file.
                if (shtElem.Nodes().Count() > 1)
                {
                    dcs.Add(shtElem);
                }
            }

            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "Xml Files(*.xml) | *.xml";
            sf.FileName = "DomainCombination.xml";
            // If the dialog is cancelled, the built document is discarded and nothing is written.
            if (sf.ShowDialog() == DialogResult.OK)
            {
                domCombDoc.Save(sf.FileName);
            }
           

        }

        /// <summary>
        /// Builds the sheet domain element from the domain tags and the dimension values.
        /// </summary>
        /// <param name="domTags">The domain tags.</param>
        /// <param name="DomArcs">The dimension values.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        public XElement GetXElementForShtDom(List<string> domTags, Dictionary<string, List<string>> DomArcs, string position)
        {
            // Produces ShtDomains[Position] containing DomTags/Tag* and Dimensions/Dimension(Name,
            // Values/Value*). This is the exact shape that GetDomainCombinations walks.
            XElement properties = new XElement("ShtDomains");
            properties.SetAttributeValue("Position", position);
            XElement tags = new XElement("DomTags");
            for (int j = 0; j < domTags.Count; j++)
            {
                XElement tag = new XElement("Tag");
                tag.Value = domTags[j];
                tags.Add(tag);
            }
            properties.Add(tags);

            XElement dom = new XElement("Dimensions");
            for (int i = 0; i < DomArcs.Keys.Count; i++)
            {
                XElement dim = new XElement("Dimension");
                XElement name = new XElement("Name");
                // Dimensions are written in the dictionary's enumeration order, found by indexing
                // into that enumeration with ElementAt.
                name.Value = DomArcs.ElementAt(i).Key;
                dim.Add(name);
                XElement values = new XElement("Values");

                for (int j = 0; j < DomArcs[name.Value].Count; j++)
                {
                    XElement value = new XElement("Value");
                    // A null or empty value is still written, as an empty Value element, so each
                    // value keeps its position in the list. GetDomainCombinations drops these
                    // empty values when it reads them back.
                    if (!string.IsNullOrEmpty(DomArcs[name.Value][j]))
                    {
                        value.Value = DomArcs[name.Value][j];
                    }
                    else
                    {
                        value.Value = string.Empty;
                    }

                    values.Add(value);
                }

                dim.Add(values);
                dom.Add(dim);
            }

            properties.Add(dom);
            return properties;
        }
        /// <summary>
        /// Searches a document written by SaveExistingDomComb for the ShtDomains that match the
        /// given extended link, hypercube name and position. Matching tags and dimension values are
        /// appended to domTags and domArcs. It returns true when at least one tag was found.
        /// Otherwise it fills one "0" tag and one empty value per entry of dimHref and returns
        /// false.
        /// </summary>
        public bool GetDomainCombinations(XDocument xDoc, string exLink, string hypName, string position, List<string> dimHref, List<string> domTags, Dictionary<string,List<string>> domArcs)
        {
            bool bIsExlink = false, bIsHypName = false;
            // Each child node is cast to XElement, so the document is expected to hold only
            // elements at every level this loop visits. A comment or text node there would throw.
            foreach (var domExLinks in xDoc.Root.Nodes())
            {
                XElement domExLink = (XElement)domExLinks;
                // The link match is reset for every top-level element. A hypercube is therefore
                // considered only when the Name of its own ExtendedLink matched. The Name has to
                // come before the hypercube, which is the order the saver writes.
                bIsExlink = false;
                if (domExLink.Name == "ExtendedLink")
                {
                    bIsHypName = false;
                    foreach (var el_exLink in domExLink.Nodes())
                    {
                        XElement xeDomItem = (XElement)el_exLink;

                        if (xeDomItem.Name == "Name" && xeDomItem.Value == exLink)
                        {
                            bIsExlink = true;
                        }
                        else if (bIsExlink && xeDomItem.Name == "hypercube")
                        {
                            foreach (var hypercube in xeDomItem.Nodes())
                            {
                                XElement xeHypName = (XElement)hypercube;
                                if (xeHypName.Name == "hypName")
                                {
                                    // bIsHypName holds across later children of the hypercube, so
                                    // a ShtDomains is accepted only after a matching hypName has
                                    // been seen.
                                    bIsHypName = xeHypName.Value == hypName;
                                }
                                else if (xeHypName.Name == "ShtDomains" && bIsHypName && xeHypName.Attribute("Position").Value == position)
                                {
                                    foreach (var el_shtDoms in xeHypName.Nodes())
                                    {
                                        XElement xeShtElem = (XElement)el_shtDoms;
                                        if (xeShtElem.Name == "DomTags")
                                        {
                                            foreach (var el_Tag in xeShtElem.Nodes())
                                            {
                                                XElement _xeElemItem = (XElement)el_Tag;
                                                if (_xeElemItem.Name == "Tag")
                                                {
                                                    // Empty Tag elements are ignored rather than added
                                                    // as empty tags.
                                                    string value = Convert.ToString(_xeElemItem.Value);
                                                    if (!string.IsNullOrEmpty(value))
                                                    {
                                                        domTags.Add(value);
                                                    }
                                                }
                                            }
                                        }
                                        else if (xeShtElem.Name == "Dimensions")
                                        {
                                            foreach (var el_Dims in xeShtElem.Nodes())
                                            {
                                                XElement _xeDim = (XElement)el_Dims;

                                                string dimName = null;
                                                List<string> sValues = new List<string>();
                                                if (_xeDim.Name == "Dimension")
                                                {
                                                    foreach (var _el_elem in _xeDim.Nodes())
                                                    {
                                                        XElement xeElem = (XElement)_el_elem;
                                                        if (xeElem.Name == "Name")
                                                        {
                                                            dimName = xeElem.Value;
                                                        }
                                                        else if (xeElem.Name == "Values")
                                                        {
                                                            foreach (var xevalues in xeElem.Nodes())
                                                            {
                                                                XElement xeVal = (XElement)xevalues;
                                                                if (xeVal.Name == "Value")
                                                                {
                                                                    var val = Convert.ToString(xeVal.Value);
                                                                    // Empty Value elements are skipped. A dimension
                                                                    // saved with only empty values therefore comes back
                                                                    // with an empty list.
                                                                    if (!string.IsNullOrEmpty(val))
                                                                    {
                                                                        sValues.Add(val);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                if (dimName != null)
                                                {
                                                    // Dictionary.Add throws if the same dimension name
                                                    // is read twice. This can happen with a repeated
                                                    // Dimension element or with more than one matching
                                                    // section.
                                                    domArcs.Add(dimName, sValues);
                                                }
                                            }
                                        }
                                    }
                                    // The flag is cleared after a matching section is consumed.
                                    // Any further ShtDomains in that hypercube need another
                                    // hypName match.
                                    bIsHypName = false;
                                }
                            }
                        }
                    }
                }
                    // The outer scan stops early only when both flags are still set at the end of
                    // an ExtendedLink element.
                    if (bIsExlink && bIsHypName)
                {
                    break;
                }
            }

            // The default applies whenever no tag was read, including the case where a matching
            // section existed but had no tags. For example, with dimHref [d1, d2] the result is
            // tags ["0","0"] and domArcs {d1:[""], d2:[""]}. A duplicate in dimHref would make Add
            // throw.
            if (domTags.Count == 0)
            {
                foreach (string dimHrefEl in dimHref)
                {
                    domTags.Add("0");
                    List<string> sValues = new List<string>();
                    sValues.Add(string.Empty);
                    domArcs.Add(dimHrefEl, sValues);
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Removes the doms from tag.
        /// </summary>
        /// <param name="domainTag">The domain tag.</param>
        /// <param name="iDimCount">The i dim count.</param>
        /// <returns></returns>
        string RemoveDomsFromTag(string domainTag, int iDimCount)
        {
            // The separator is used as a regex pattern. Each run of segments is rebuilt one
            // segment at a time, with the separator appended after every segment.
            string[] ssDoms = Regex.Split(domainTag, DomainElement.S_DimCom).ToArray<string>();
            int iCount = ssDoms.Count<string>();
            string sModDomTag = string.Empty;
            for (int i = 0; i < iCount; i++)
            {
                // Keeps the first iCount - iDimCount segments and replaces the rest with "0". For
                // segments a,b,c,d with iDimCount 2, the result is a,b,0,0. If iDimCount is at
                // least the segment count, every segment becomes "0". If it is zero or negative,
                // every segment is kept.
                if (i < iCount - iDimCount)
                {
                    sModDomTag = sModDomTag + ssDoms[i] + DomainElement.S_DimCom;
                }
                else
                {
                    sModDomTag = sModDomTag + "0" + DomainElement.S_DimCom;
                }
            }
            // TrimEnd treats the separator string as a set of characters. It removes any trailing
            // run of those characters, which includes the separator appended after the last
            // segment.
            sModDomTag = sModDomTag.TrimEnd(DomainElement.S_DimCom.ToCharArray());
            return sModDomTag;
        }

        /// <summary>
        /// Gets the new domain tag.
        /// </summary>
        /// <param name="oldDomainTag">The old domain tag.</param>
        /// <param name="DomainTag">The domain tag.</param>
        /// <param name="isRestPres">if set to <c>true</c> [is rest pres].</param>
        /// <returns></returns>
        string GetNewDomainTag(string oldDomainTag, string DomainTag, bool isRestPres)
        {
            string[] ssDoms = Regex.Split(oldDomainTag, DomainElement.S_DimCom).ToArray<string>();
            string[] ssNewDoms = Regex.Split(DomainTag, DomainElement.S_DimCom).ToArray<string>();
            int iCountNd = ssNewDoms.Count<string>();
            int iCount = ssDoms.Count<string>();
            // When the segment counts are equal, the new tag replaces the old one unchanged.
            // Otherwise the new segments are spliced over the old tag so the old segment count is
            // kept.
            if (iCountNd != iCount)
            {
                string sModDomTag = string.Empty;
                int iDiff = iCount - iCountNd;
                if (isRestPres)
                {
                    // With isRestPres, the old tag's last segment is preserved. Old a,b,c,d with
                    // new x,y gives iDiff 2, so the result is a,x,y,d. If the new tag is longer,
                    // iDiff is negative and the loop adds nothing, so the result is the new tag,
                    // the separator, and the old last segment.
                    for (int i = 0; i < iDiff - 1; i++)
                    {
                        sModDomTag = sModDomTag + ssDoms[i] + DomainElement.S_DimCom;
                    }
                    sModDomTag = sModDomTag + DomainTag;
                    sModDomTag = sModDomTag + DomainElement.S_DimCom + ssDoms[iCount - 1];
                }
                else
                {
                    // Without isRestPres, the first iDiff old segments are kept as a prefix. Old
                    // a,b,c,d with new x,y gives a,b,x,y. A longer new tag gives a negative iDiff
                    // and returns DomainTag unchanged.
                    for (int i = 0; i < iDiff; i++)
                    {
                        sModDomTag = sModDomTag + ssDoms[i] + DomainElement.S_DimCom;
                    }
                    sModDomTag = sModDomTag + DomainTag;
                }
                return sModDomTag;
            }
            else
            {
                return DomainTag;
            }
        }
    }
}
