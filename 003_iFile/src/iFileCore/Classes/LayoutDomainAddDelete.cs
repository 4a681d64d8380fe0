/*
 * Reads the dimension and domain layout of an Excel worksheet built from an XBRL hypercube. It
 * regenerates the domain combinations and fills each parent domain's cells with the sum of its
 * child domains. GetLayoutDomainParentCalculation is the main path. It reads the shown members
 * through GetExistingDomainMembersFromLayout and completes them with taxonomy parents and totals.
 * It then builds index-aligned combination lists, rewrites the domain headers through DimDomBL,
 * reads them again, models each dimension as a checked TreeView and sums child columns or rows
 * into parent cells. Separately, LayoutUpdateHypercubeNotAll colours and locks the cells whose
 * primary and domain combination appears in the lists built by GetLayoutHypercubeNotAllList.
 */
using iFile.iFileCustom;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Its only field is the taxonomy lookup object. The worksheet and layout are passed into every
    /// call, so one instance can serve several sheets.
    /// </summary>
    class LayoutDomainAddDelete
    {
        /// <summary>
        /// Shared taxonomy lookup for the methods that query the taxonomy.
        /// GetLayoutHypercubeNotAllList declares a local instance of the same name, which hides
        /// this one inside that method.
        /// </summary>
        TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
        #region public
        /// <summary>
        /// For each key of the dimension map, builds two lists: the combination tags that
        /// CreateDomainCombinations produces, and the dimension hrefs used for them. Both output
        /// dictionaries are replaced, so anything the caller passed in is discarded. When prelHref
        /// is non-null, only keys whose text before the first ':' equals it are processed; null
        /// processes every key. Each dimension's default member, taken from the hypercube's
        /// definition arcs, is swapped for "0". CreateDomainCombinations receives "0" with the
        /// label "Total".
        /// </summary>
        public void GetLayoutHypercubeNotAllList(string prelHref, string hycHref, ref Dictionary<string, List<string>> NotDomTagList, ref Dictionary<string, List<string>> NotDimTagList)
        {
            TaxonomyLoader.TaxonomyManaging txm = new TaxonomyLoader.TaxonomyManaging();
            NotDomTagList = new Dictionary<string, List<string>>();
            NotDimTagList = new Dictionary<string, List<string>>();

            Dictionary<string, string> AllDimList = new Dictionary<string, string>();
            // Arc tree of the hypercube. Its direct children are matched against dimension hrefs,
            // and the first child of a matching arc is read as that dimension's default member.
            TaxonomyLoader.DefinitionArc definitionArcForHypercube = txm.GetDefinitionArcForHypercube(hycHref);
            foreach (string WithoutTotal in AllDimList.Keys)
            {
                if (prelHref != null)
                {
                    if (prelHref != WithoutTotal.Split(':')[0])
                        continue;
                }
                // Maps each dimension href to its domain hrefs for this key. The lists are edited
                // in place below, so the default member is replaced inside this dictionary before
                // it is passed to CreateDomainCombinations.
                Dictionary<string, List<string>> DimDomList = txm.GetDimensionDomainListDefinition(AllDimList[WithoutTotal], true);
                List<string> lstNotDomTag = new List<string>();
                Dictionary<string, List<string>> DimDomCombination = new Dictionary<string, List<string>>();
                Dictionary<string, string> dictDomList = new Dictionary<string, string>();
                List<string> dimList = new List<string>();

                //getting domain members for each dimension
                foreach (string dim in DimDomList.Keys)
                {
                    // Stays empty when no arc matches the dimension, so normally nothing is
                    // replaced. If several arcs match, the last one wins, and a matching arc with
                    // no children makes Children[0] throw.
                    string defaultMember = "";

                    if (definitionArcForHypercube.Children.Count > 0)
                    {
                        foreach (TaxonomyLoader.DefinitionArc child in definitionArcForHypercube.Children)
                        {
                            if (child.ToHref == dim)
                            {
                                defaultMember = child.Children[0].ToHref;
                            }
                        }
                    }

                    //asigning a lable value for each domain
                    dictDomList.Add(dim, dim);
                    // Hrefs serve as their own labels here. Dictionary.Add throws on a repeated
                    // key, so a domain shared by two dimensions of one key, or a domain equal to a
                    // dimension href, ends the whole call with an exception.
                    foreach (string domain in DimDomList[dim])
                    {
                        dictDomList.Add(domain, domain);
                    }

                    //replacing default value to 0
                    if (DimDomList[dim].Contains(defaultMember))
                    {
                        // Example: domains [A, B, C] with default B become [A, C, "0"], so the
                        // total is last in the list handed to CreateDomainCombinations.
                        DimDomList[dim].Remove(defaultMember);
                        DimDomList[dim].Add("0");
                    }

                    dimList.Add(dim);
                }
                //getting all currently existing domain combinations in the dimension
                dictDomList.Add("0", "Total");
                GenerateSheetHelper gsh = new GenerateSheetHelper();
                // The tags returned in lstNotDomTag are what LayoutUpdateHypercubeNotAll later
                // compares with each cell's domain label.
                gsh.CreateDomainCombinations(hycHref, DimDomList, dictDomList, ref lstNotDomTag, ref DimDomCombination);
                // LayoutUpdateHypercubeNotAll reads dimList[n] as the dimension of the n-th
                // element of a tag, so the tag list and the dimension list are stored in pairs
                // under the same key.
                NotDomTagList.Add(WithoutTotal, lstNotDomTag);
                NotDimTagList.Add(WithoutTotal, dimList);
            }
        }
        /// <summary>
        /// Marks the table cells whose primary element and domain combination match an entry from
        /// GetLayoutHypercubeNotAllList. Each such cell is cleared unless it holds a formula, given
        /// the not-all colour and locked. dimPos says whether domain labels run down the left
        /// (Left) or across the top; the primary elements then run along the other axis.
        /// </summary>
        public void LayoutUpdateHypercubeNotAll(Worksheet curWs, LayoutDetails curLytDet, string dimPos)
        {
            Dictionary<string, List<string>> AllDomainList = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> AllDomainHrefCombination = new Dictionary<string, List<string>>();
            // Despite the local names, the first dictionary receives the combination tags per key
            // and the second the dimension hrefs per key. Passing null skips the key filtering.
            GetLayoutHypercubeNotAllList(null, curLytDet.LayoutHycHref, ref AllDomainList, ref AllDomainHrefCombination);

            List<string> shtDom = new List<string>();

            // shtDom[i] is the dimension href of the i-th domain placeholder in this region, taken
            // from the text after S_HycDimDom in its header. The matching loop indexes it by an
            // element's position inside a cell's domain label, so the two orders must agree.
            foreach (Placeholder plc in curLytDet.GetPlaceholderInRegion("#DOM#", dimPos))
            {
                string DomLab = curLytDet.GetHycDimensionForDomainPlaceholder(plc, ref curWs);
                string[] DomHypLabel = Regex.Split(DomLab, DomainElement.S_HycDimDom);

                shtDom.Add(DomHypLabel[1]);
            }

            List<string> lstcurVal = null;
            List<string> lstVal = null;

            // Left: domain labels come from the left domain column over the table's rows, and
            // primary elements from the top primary row across its columns. Otherwise the two are
            // read the other way round.
            if (dimPos == PlaceholderType.Left)
            {
                Range RangAllVal = curWs.get_Range(curLytDet.GetLeftDomainCol() + curLytDet.TablePlaceholder.StartRow, curLytDet.GetLeftDomainCol() + curLytDet.TablePlaceholder.EndRow);
                lstcurVal = CommonData.GetListValues(RangAllVal);

                Range RangAllColName = curWs.get_Range(curLytDet.TablePlaceholder.StartCol + curLytDet.GetTopPrimaryRow(), curLytDet.TablePlaceholder.EndCol + curLytDet.GetTopPrimaryRow());
                lstVal = CommonData.GetListValues(RangAllColName, true);
            }
            else
            {
                Range RangAllVal = curWs.get_Range(curLytDet.TablePlaceholder.StartCol + curLytDet.GetTopDomainRow(), curLytDet.TablePlaceholder.EndCol + curLytDet.GetTopDomainRow());
                lstcurVal = CommonData.GetListValues(RangAllVal, true);

                Range RangAllColName = curWs.get_Range(curLytDet.GetLeftPrimaryCol() + curLytDet.TablePlaceholder.StartRow, curLytDet.GetLeftPrimaryCol() + curLytDet.TablePlaceholder.EndRow);
                lstVal = CommonData.GetListValues(RangAllColName);
            }

            List<string> lstDim = AllDomainList.Keys.ToList();

            // lstVal and lstcurVal are read starting at the table's first column or row. cntPrim
            // and cntDom therefore double as offsets from TablePlaceholder.StartCol and StartRow
            // when the cell is addressed below.
            for (int cntPrim = 0; cntPrim < lstVal.Count; cntPrim++)
            {
                //Current sheet value
                string curPrimCol = lstVal[cntPrim];

                PrimaryElement pe = new PrimaryElement();
                pe.SetElHrfLabRol(curPrimCol);
                List<string> hasDimeLayout = new List<string>();

                foreach (string tempdim in lstDim)
                {
                    // A key belongs to this primary element when its text before the first ':'
                    // equals the element href parsed from the header. Primaries with no such key
                    // are left untouched.
                    if (tempdim.Split(':')[0] == pe.ElHref)
                    {
                        hasDimeLayout.Add(tempdim);
                    }
                }
                //no elements from that hypercube has been added to layout
                if (hasDimeLayout.Count == 0)
                    continue;

                for (int cntDom = 0; cntDom < lstcurVal.Count; cntDom++)
                {
                    //Current sheet Label
                    string curDomCol = lstcurVal[cntDom];
                    List<DomainElement> lstcurDom = DomainElement.GetDomainList(curDomCol);

                    for (List<string>.Enumerator iterator = hasDimeLayout.GetEnumerator(); iterator.MoveNext();)
                    {
                        string key = iterator.Current;
                        // A combination matches the cell only if every one of its elements finds a
                        // partner among the cell's elements. flg records this and is cleared at
                        // the first element without a partner.
                        foreach (string dom in AllDomainList[key])
                        {
                            List<DomainElement> lstDom = DomainElement.GetDomainList(dom);
                            bool flg = true;

                            for (int domCnt = 0; domCnt < lstDom.Count; domCnt++)
                            {
                                DomainElement curDe = lstDom[domCnt];
                                string lblDom = "";
                                bool isLblDom = false; //label for total is default
                                // An empty element stands for the total of a dimension. The
                                // dimension it totals is taken by position from the key's
                                // dimension list.
                                if (curDe.IsDomainElementEmpty())
                                {
                                    lblDom = AllDomainHrefCombination[key][domCnt];
                                    isLblDom = true;
                                }

                                bool flgbrk = false;
                                for (int i = 0; i < lstcurDom.Count; i++)
                                {
                                    DomainElement de = lstcurDom[i];
                                    // A total is matched only against empty elements of the cell,
                                    // by comparing with the dimension of the sheet's i-th domain
                                    // placeholder; the continue skips non-empty cell elements.
                                    // Example: combination [A:a1, total] and cell label [A:a1,
                                    // empty] with shtDom [A, B] match when the key's dimension
                                    // list has B second.
                                    if (isLblDom)
                                    {
                                        if (de.IsDomainElementEmpty())
                                        {
                                            string lblGenDom = shtDom[i];
                                            if (lblDom == lblGenDom)
                                            {
                                                flgbrk = true;
                                                break;
                                            }
                                        }
                                        continue;
                                    }

                                    if (de.IsDomainElementEmpty())
                                        continue;
                                    // Explicit elements match on both dimension and domain href.
                                    // Their order inside the cell label does not matter, because
                                    // every cell element is tried.
                                    if (curDe.DimHref == de.DimHref && curDe.DomHref == de.DomHref)
                                    {
                                        flgbrk = true;
                                        break;
                                    }
                                }
                                if (!flgbrk)
                                {
                                    flg = false;
                                    break;
                                }
                            }
                            //all columns have combinations
                            if (flg)
                            {
                                string col = "";
                                int rw = 0;

                                // Left: primaries are columns and domains are rows; otherwise
                                // primaries are rows and domains are columns. The column is the
                                // start column shifted by the index through Asc and Chr. The row
                                // is StartRow plus the index, so StartRow 10 with cntDom 3 gives
                                // row 13.
                                if (dimPos == PlaceholderType.Left)
                                {
                                    col = ExtensionMethods.Chr(ExtensionMethods.Asc(curLytDet.TablePlaceholder.StartCol) + cntPrim);
                                    rw = curLytDet.TablePlaceholder.StartRow + cntDom;
                                }
                                else
                                {
                                    col = ExtensionMethods.Chr(ExtensionMethods.Asc(curLytDet.TablePlaceholder.StartCol) + cntDom);
                                    rw = curLytDet.TablePlaceholder.StartRow + cntPrim;
                                }
                                Range rng = curWs.get_Range(col + rw);
                                // A cell that holds a formula keeps it; only literal values are
                                // cleared before the cell is coloured and locked.
                                if (!rng.Formula.ToString().StartsWith("="))
                                    rng.Value2 = "";
                                rng.Interior.ColorIndex = FormatHelper.GetHycNotAllColor;
                                rng.Locked = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the domain members currently shown on the sheet: one list per dimension, keyed by
        /// dimension href. dims receives a ColumnInfo (href and standard label) for each dimension
        /// read. shtDomTag receives the full domain tag of every row or column of the first
        /// dimension read. isDomVal selects standard labels instead of domain hrefs for explicit
        /// members; typed dimensions always give the raw cell text. Both ref arguments are replaced
        /// with new lists.
        /// </summary>
        public Dictionary<string, List<string>> GetExistingDomainMembersFromLayout(LayoutDetails lyt, Worksheet curWs, ref List<string> shtDomTag, ref List<ColumnInfo> dims, bool isDomVal)
        {
            bool isDefaultSTDTENDATE = false;
            string lblTotal = LngLbl.Get("Total", CommonData._ToolLanguage);

            Dictionary<string, List<string>> dictRetVal = new Dictionary<string, List<string>>();
            shtDomTag = new List<string>();
            dims = new List<ColumnInfo>();

            // Counts the #DOM# placeholders that were read. The continue statements that skip a
            // placeholder also skip the increment at the end, so skipped placeholders are not
            // counted. dimPos is compared with an element's index inside a tag to find which empty
            // element is this dimension's total.
            int dimPos = 0;
            bool isCommongetdoms = false;
            foreach (Placeholder plc in lyt.Placeholders)
            {
                if (plc.PlaceholderId == "#DOM#")
                {
                    List<string> lstdom = null;
                    // Vertical placeholder: the dimension label sits in the placeholder's own
                    // column on the top domain row. Each table row carries a combined domain tag
                    // in the left domain column.
                    if (lyt.IsPlaceholderVertical(plc))
                    {
                        string col = lyt.GetLeftDomainCol();
                        int rw = lyt.GetTopDomainRow();

                        string DomLab = Convert.ToString(((Range)curWs.get_Range(plc.StartCol + rw)).Value2);
                        string dom = DomLab;
                        // A header may join the hypercube and the dimension with S_HycDimDom; the
                        // dimension href is the part after it. A header without the separator is
                        // used whole.
                        if (DomLab.Contains(DomainElement.S_HycDimDom))
                        {
                            string[] DomHypLabel = Regex.Split(DomLab, DomainElement.S_HycDimDom);
                            dom = DomHypLabel[1];
                        }

                        TaxonomyLoader.XsdElement xsdelm = txm.GetElementDetailByHref(dom);
                        // Headers that name no taxonomy element are skipped. They add nothing to
                        // dims or the result and are not counted in dimPos.
                        if (xsdelm == null)
                            continue;

                        dims.Add(new ColumnInfo
                        {
                            ColumnName = dom,
                            ColumnHeaderText = txm.GetLabelValue(dom, "http://www.xbrl.org/2003/role/label")
                        });
                        lstdom = new List<string>();
                        for (int i = plc.StartRow; i <= plc.EndRow; i++)
                        {
                            // shtDomTag is filled only from the first dimension read. Every
                            // placeholder reads the same left domain column for a given row, so
                            // later dimensions would repeat the same tags.
                            if (!isCommongetdoms)
                            {
                                string dimDom = Convert.ToString(((Range)curWs.get_Range(col + i)).Value2);
                                shtDomTag.Add(dimDom);
                            }
                            // Typed dimension: the member is the cell text in the placeholder's
                            // own column, added as read. This list therefore has exactly one entry
                            // per table row of the placeholder.
                            if (xsdelm.TypedDomainRef != null)
                            {
                                string typedomVal = Convert.ToString(((Range)curWs.get_Range(plc.StartCol + i)).Value2);
                                lstdom.Add(typedomVal);
                                continue;
                            }
                            else
                            {
                                // Explicit dimension: the member comes from parsing the row's
                                // combined tag. A row whose tag is null adds nothing, and one tag
                                // may add several entries, so this list need not line up with the
                                // rows.
                                string domVals = Convert.ToString(((Range)curWs.get_Range(col + i)).Value2);
                                if (domVals == null)
                                    continue;

                                List<DomainElement> lstcurDom = DomainElement.GetDomainList(domVals);
                                for (int domCnt = 0; domCnt < lstcurDom.Count; domCnt++)
                                {
                                    DomainElement curDe = lstcurDom[domCnt];
                                    if (curDe.IsDomainElementEmpty())
                                    {
                                        // An empty element at this dimension's position means the
                                        // row shows its total, which is recorded with the
                                        // localised Total label. Example: with tag [A:a1, empty]
                                        // and this being the second placeholder read (dimPos 1),
                                        // the row adds the Total label.
                                        if (domCnt == dimPos)
                                        {
                                            lstdom.Add(lblTotal);
                                            continue;
                                        }
                                    }

                                    if (curDe.DimHref == null)
                                        continue;

                                    if (curDe.DimHref == dom)
                                    {
                                        if (isDomVal) //contains href - label
                                            lstdom.Add(txm.GetLabelValue(curDe.DomHref, "http://www.xbrl.org/2003/role/label"));
                                        else
                                            lstdom.Add(curDe.DomHref);
                                    }
                                }
                            }
                        }
                        // Set after the first dimension so later dimensions stop appending to
                        // shtDomTag. Dictionary.Add throws if two placeholders name the same
                        // dimension.
                        isCommongetdoms = true;
                        dictRetVal.Add(dom, lstdom);
                    }
                    else
                    {
                        // Horizontal placeholder: the dimension label sits in the left domain
                        // column on the placeholder's row. The combined tags are on the top domain
                        // row, one per table column.
                        int rw = lyt.GetTopDomainRow();
                        string col = lyt.GetLeftDomainCol();

                        string DomLab = Convert.ToString(((Range)curWs.get_Range(col + plc.StartRow)).Value2);
                        // A row whose label equals this literal is skipped and not counted in
                        // dimPos.
                        if(DomLab == "abc::abc")
                        {
                            continue;
                        }
                        string dom = DomLab;
                        if (DomLab.Contains(DomainElement.S_HycDimDom))
                        {
                            string[] DomHypLabel = Regex.Split(DomLab, DomainElement.S_HycDimDom);
                            dom = DomHypLabel[1];
                        }
                        // The consolidated dimension is not returned. Once it has been seen, the
                        // first element of every tag read for later placeholders is dropped. Since
                        // it was also left out of dimPos, element indexes and dimPos stay aligned.
                        // The stripping applies only to placeholders processed after it.
                        if (ExtensionMethods.ElementId(dom) == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId) // skipping hypercube "statement - consolidated" dimension
                        {
                            isDefaultSTDTENDATE = true;
                            continue;
                        }
                        TaxonomyLoader.XsdElement xsdelm = txm.GetElementDetailByHref(dom);
                        if (xsdelm == null)
                            continue;

                        dims.Add(new ColumnInfo
                        {
                            ColumnName = dom,
                            ColumnHeaderText = txm.GetLabelValue(dom, "http://www.xbrl.org/2003/role/label")
                        });
                        lstdom = new List<string>();
                        // The first #STDTENDTDATE# placeholder in the top region gives the row
                        // that holds each column's period. The [0] index throws if there is none.
                        Placeholder sdtTendate = lyt.GetPlaceholderInRegion("#STDTENDTDATE#", PlaceholderType.Top)[0];
                        string startdate = "";
                        // Only columns whose period cell equals the first non-empty one read are
                        // used. With periods P1, P1, P2, P2 across four columns, only the first
                        // two feed the lists and shtDomTag.
                        for (int i = ExtensionMethods.Asc(plc.StartCol); i <= ExtensionMethods.Asc(plc.EndCol); i++)
                        {
                            if (startdate == "")
                            {
                                startdate = Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(i) + sdtTendate.StartRow)).Value2);
                            }
                            else if (startdate != Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(i) + sdtTendate.StartRow)).Value2))
                            {
                                continue;
                            }
                            if (!isCommongetdoms)
                            {
                                string dimDom = Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(i) + rw)).Value2);
                                if (isDefaultSTDTENDATE)
                                {
                                    List<DomainElement> lstDels = DomainElement.GetDomainList(dimDom);
                                    lstDels.RemoveAt(0); //removing Statement - Consolidated 
                                    dimDom = DomainElement.GetDomainString(lstDels);
                                }
                                shtDomTag.Add(dimDom);
                            }
                            // Typed: the member is read from the placeholder's own row in this
                            // column, one entry per used column.
                            if (xsdelm.TypedDomainRef != null)
                            {
                                string typedomVal = Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(i) + plc.StartRow)).Value2);
                                lstdom.Add(typedomVal);
                                continue;
                            }
                            else
                            {
                                string domVals = Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(i) + rw)).Value2);
                                // Tags for explicit dimensions get the same consolidated stripping
                                // as shtDomTag, so element indexes still line up with dimPos.
                                if (isDefaultSTDTENDATE)
                                {
                                    List<DomainElement> lstDels = DomainElement.GetDomainList(domVals);
                                    lstDels.RemoveAt(0); //removing Statement - Consolidated 
                                    domVals = DomainElement.GetDomainString(lstDels);
                                }
                                if (domVals == null)
                                    continue;

                                List<DomainElement> lstcurDom = DomainElement.GetDomainList(domVals);
                                for (int domCnt = 0; domCnt < lstcurDom.Count; domCnt++)
                                {
                                    DomainElement curDe = lstcurDom[domCnt];
                                    if (curDe.IsDomainElementEmpty())
                                    {
                                        if (domCnt == dimPos)
                                        {
                                            lstdom.Add(lblTotal);
                                            continue;
                                        }
                                    }

                                    if (curDe.DimHref == null)
                                        continue;

                                    if (curDe.DimHref == dom)
                                    {
                                        if (isDomVal)
                                        {
                                            lstdom.Add(txm.GetLabelValue(curDe.DomHref, "http://www.xbrl.org/2003/role/label"));
                                        }
                                        else
                                        {
                                            lstdom.Add(curDe.DomHref);
                                        }
                                    }
                                }
                            }
                        }
                        isCommongetdoms = true;
                        dictRetVal.Add(dom, lstdom);
                    }
                    dimPos++;
                }
            }
            // Empty when the layout has no readable #DOM# placeholder.
            return dictRetVal;
        }
        /// <summary>
        /// Recomputes domain totals on the sheet. It completes the shown domain members with their
        /// taxonomy parents and totals and rewrites the domain headers. It then fills each parent
        /// domain's cells with the sum of its checked children. Returns true when it finishes and
        /// when there is nothing to do; returns false only after a logged exception. IsToShowMesg
        /// becomes false once the excluded-axis message is shown and true when calculation starts;
        /// earlier returns leave it unchanged.
        /// </summary>
        public bool GetLayoutDomainParentCalculation(Worksheet curWs, LayoutDetails curLytDet, List<ExemptHyp> lstExHyp, ref bool IsToShowMesg)
        {
            if (curLytDet.LayoutHycHref == null || curLytDet.LayoutHycHref == "")
                return true;

            try
            {
                SheetDetails sht = new SheetEditorBL().GetSheetDetails(curWs.Name, false, false);
                List<ColumnInfo> dims = new List<ColumnInfo>();

                List<ColumnInfo> currentPlaceholderDom = null;
                List<string> currentDomainsTag = null;
                List<string> extraexcldims = new List<string>();
                // Axes listed for this sheet's extended link are excluded from auto-calculation.
                // With no matching entry the list stays empty.
                AxisToExclude objaxistoExclude = CommonData._lstAxisToExclude.Find(p => p.ExtendLink == sht.ExtendedLink);
                if (objaxistoExclude != null)
                {
                    extraexcldims = objaxistoExclude.lstAxis;
                }
                Dictionary<string, List<string>> AllDomList = new Dictionary<string, List<string>>();
                Dictionary<string, List<int>> AllDomIndetList = new Dictionary<string, List<int>>();

                Dictionary<string, List<string>> dictDimDomSheet = new Dictionary<string, List<string>>();
                string lblTotal = LngLbl.Get("Total", CommonData._ToolLanguage);
                // Shown members are read as hrefs (isDomVal false) so they can be compared with
                // the taxonomy hrefs below.
                dictDimDomSheet = GetExistingDomainMembersFromLayout(curLytDet, curWs, ref currentDomainsTag, ref currentPlaceholderDom, false);
                dims = currentPlaceholderDom;

                // Nothing to calculate when the sheet has no readable dimension placeholder.
                if (dictDimDomSheet.Count == 0 && currentPlaceholderDom.Count == 0)
                    return true;

                // If any dimension on the sheet is an excluded axis, the user is told which ones
                // by standard label and the whole calculation is skipped. Names are joined with a
                // leading comma, so A and B give ",A,B", which TrimStart turns into "A,B".
                if (extraexcldims != null && extraexcldims.Count > 0)
                {
                    string tagdiexcl = string.Empty;
                    bool isfound = false;
                    foreach (string key in dictDimDomSheet.Keys)
                    {
                        if (extraexcldims.Contains(key.ElementId()))
                        {
                            isfound = true;
                            string ExtraexcldimsDn = "";
                            ExtraexcldimsDn = txm.GetLabelValue(key, "http://www.xbrl.org/2003/role/label");
                            tagdiexcl = tagdiexcl + "," + ExtraexcldimsDn;
                        }
                    }

                    if (isfound)
                    {
                        tagdiexcl = tagdiexcl.TrimStart(',');
                        MessageBox.Show("Auto-calculate feature is not available for the dimesion(s) " + tagdiexcl + " The figure for totals should be computed by the user.", "IXTERIA iFile", MessageBoxButtons.OK);
                        IsToShowMesg = false;
                        return true;
                    }
                }


                // A layout with typed domains is calculated only when at least one dimension other
                // than the consolidated one is explicit; all-typed layouts return here. Every key
                // was found in the taxonomy when the members were read, because
                // GetExistingDomainMembersFromLayout skips unknown hrefs, so xsdelm is not null
                // here.
                if (curLytDet.IsAnyTypedDomainPresentInLayout(curWs))
                {
                    bool isExplicitDom = false;
                    foreach (string key in dictDimDomSheet.Keys)
                    {
                        if (key.ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                            continue;

                        TaxonomyLoader.XsdElement xsdelm = txm.GetElementDetailByHref(key);
                        if (xsdelm.TypedDomainRef == null)
                        {
                            isExplicitDom = true;
                            break;
                        }
                    }

                    if (!isExplicitDom)
                    {
                        return true;
                    }
                }
                IsToShowMesg = true;
                // AllDomainList collects, per dimension, the members to build combinations from.
                // dictDomList maps each member to its display label and is shared by all
                // dimensions, so each member is labelled once.
                Dictionary<string, List<string>> AllDomainList = new Dictionary<string, List<string>>();
                Dictionary<string, string> dictDomList = new Dictionary<string, string>();

                //getting domain members for each dimension
                foreach (string dim in dictDimDomSheet.Keys)
                {
                    // Every dimension starts with empty lists, so it is still a key in the
                    // combination input and in the maps GetDomainTreeView reads, even when it has
                    // no shown members.
                    AllDomainList.Add(dim, new List<string>());
                    AllDomList.Add(dim, new List<string>());
                    AllDomIndetList.Add(dim, new List<int>());
                    List<string> shtvals = dictDimDomSheet[dim];
                    TaxonomyLoader.XsdElement xsdelm = txm.GetElementDetailByHref(dim);
                    if (xsdelm.TypedDomainRef == null)
                    {
                        List<int> rowNos = null;
                        List<string> labelValues = null;
                        // Returns every domain href of the dimension within this hypercube. rowNos
                        // gets a number per entry, which GetDomainTreeView later uses to rebuild
                        // the hierarchy. labelValues gets a string per entry, which the code
                        // splits on "::" into hrefs.
                        List<string> dimdoms = txm.GetAllDomainHrefForDimHref(dim, curLytDet.LayoutHycHref, ref rowNos, ref labelValues);
                        AllDomList[dim] = dimdoms;
                        AllDomIndetList[dim] = rowNos;

                        if (!extraexcldims.Contains(dim.ElementId()))
                        {
                            if (shtvals.Count > 0)
                            {
                                foreach (string sh in shtvals)
                                {
                                    if (sh == null)
                                        continue;

                                    // For a shown member, the hrefs named in its labelValues entry
                                    // are considered first; then the member itself is added if
                                    // new.
                                    if (sh != lblTotal)
                                    {
                                        //get all left side domain elements and add as combination
                                        for (int i = 0; i < dimdoms.Count; i++)
                                        {
                                            if (sh == dimdoms[i])
                                            {
                                                string labelVal = labelValues[i];
                                                if (labelVal != "")
                                                {
                                                    List<string> lstlblval = Regex.Split(labelVal, "::").ToList();
                                                    for (int lbl = 0; lbl < lstlblval.Count; lbl++)
                                                    {
                                                        string f = lstlblval[lbl];
                                                        if (f != "")
                                                        {
                                                            // An href from the entry is added only when the
                                                            // entry is not the first and neither neighbour's
                                                            // entry contains it. Contains is a substring test on
                                                            // the neighbour's whole string. The i >=
                                                            // dimdoms.Count - 1 test stops the look-ahead at the
                                                            // last entry: with three entries and i = 2 the test
                                                            // is true and index 3 is never read.
                                                            if (i != 0 && !labelValues[i - 1].Contains(f) && (i >= dimdoms.Count - 1 || !labelValues[i + 1].Contains(f)))
                                                            {
                                                                if (!AllDomainList[dim].Contains(f))
                                                                {
                                                                    DomainElement curDe = new DomainElement();
                                                                    curDe.HycHref = curLytDet.LayoutHycHref;
                                                                    curDe.DimHref = dim;
                                                                    curDe.DomHref = f;

                                                                    // A hypercube, axis and member combination that hits
                                                                    // an unchecked exemption entry is left out.
                                                                    if (DomainTobeAdded(curDe, lstExHyp))
                                                                    {
                                                                        AllDomainList[dim].Add(f);
                                                                        if (!dictDomList.Keys.Contains(f))
                                                                        {
                                                                            string dimlb = "";
                                                                            dimlb = txm.getPreferrdLabelValue(f, sht.ExtendedLink, curLytDet.LayoutHycHref);
                                                                            dictDomList.Add(f, dimlb);
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Only the first entry equal to the shown member is
                                                // examined.
                                                break;
                                            }
                                        }
                                        if (!AllDomainList[dim].Contains(sh))
                                        {
                                            AllDomainList[dim].Add(sh);
                                            if (!dictDomList.Keys.Contains(sh))
                                            {
                                                string dimlb = "";
                                                dimlb = txm.getPreferrdLabelValue(sh, sht.ExtendedLink, curLytDet.LayoutHycHref);
                                                dictDomList.Add(sh, dimlb);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A Total label on the sheet becomes the "0" member. It is
                                        // added at most once, and only for dimensions that
                                        // CheckDimensionWithTotal accepts.
                                        if (!AllDomainList[dim].Contains("0") && TaxonomyLoader.TaxonomyManaging.CheckDimensionWithTotal(dim))
                                        {
                                            AllDomainList[dim].Add("0");
                                            if (!dictDomList.Keys.Contains("0"))
                                                dictDomList.Add("0", lblTotal);
                                        }
                                    }
                                }
                            }
                            string defmem = null;
                            // Even when the sheet shows no total for the dimension, "0" is added
                            // if the taxonomy reports a total as usable here.
                            if (txm.IsTotalDomainUsable(curLytDet.LayoutHycHref, dim, sht.ExtendedLink, ref defmem))
                            {
                                if (!AllDomainList[dim].Contains("0") && TaxonomyLoader.TaxonomyManaging.CheckDimensionWithTotal(dim))
                                {
                                    AllDomainList[dim].Add("0");
                                    if (!dictDomList.Keys.Contains("0"))
                                        dictDomList.Add("0", lblTotal);
                                }
                            }

                        }
                        else
                        {
                            foreach (string d in currentDomainsTag)
                            {
                                List<DomainElement> currDomains = DomainElement.GetDomainList(d);
                                DomainElement tmpDe = currDomains.Find(p => p.DimHref == dim);
                                if (tmpDe != null)
                                {
                                    AllDomainList[dim].Add(tmpDe.DomHref);
                                    if (!dictDomList.Keys.Contains(tmpDe.DomHref))
                                    {
                                        string dimlb = "";
                                        dimlb = txm.getPreferrdLabelValue(tmpDe.DomHref, sht.ExtendedLink, curLytDet.LayoutHycHref);
                                        dictDomList.Add(tmpDe.DomHref, dimlb);
                                    }

                                }
                            }
                            if (!AllDomainList[dim].Contains("0") && TaxonomyLoader.TaxonomyManaging.CheckDimensionWithTotal(dim))
                            {
                                AllDomainList[dim].Add("0");
                                if (!dictDomList.Keys.Contains("0"))
                                    dictDomList.Add("0", lblTotal);
                            }
                        }
                    }
                    else
                    {
                        // Typed dimension: each distinct non-null shown value is its own member
                        // and label. Because dictDomList is shared, a value already used by
                        // another dimension is not added to this one either.
                        foreach (string dom in shtvals)
                        {
                            if (dom != null && !dictDomList.Keys.Contains(dom))
                            {
                                dictDomList.Add(dom, dom);
                                AllDomainList[dim].Add(dom);
                            }
                        }
                    }
                }


                //getting all currently existing domain combinations in the dimension
                List<string> NotDomTag = new List<string>();
                // NotDomTag lists the typed dimensions in key order. DomList receives one entry
                // per distinct tuple of their shown values, and checkingDomTag remembers the tuple
                // keys already taken.
                List<List<string>> DomList = new List<List<string>>();
                List<string> checkingDomTag = new List<string>();
                var CurDimDom = dictDimDomSheet.Keys;
                foreach (string TotalDim in CurDimDom)
                {
                    var item = txm.GetElementDetailByHref(TotalDim);
                    if (item != null && !string.IsNullOrEmpty(item.TypedDomainRef))
                    {
                        NotDomTag.Add(TotalDim);
                    }
                }
                if (NotDomTag.Count > 0)
                {
                    // Rows are counted from the first typed dimension, so every typed list must be
                    // at least that long. The tuple key is the values concatenated without a
                    // separator. Example: typed X and Y showing (x1,y1), (x1,y1), (x2,y1) give
                    // DomList [[x1,y1],[x2,y1]].
                    for (int i = 0; i < dictDimDomSheet[NotDomTag[0]].Count; i++)
                    {
                        List<string> temp = new List<string>();
                        string checkingTagsep = string.Empty;
                        foreach (string tag in NotDomTag)
                        {
                            temp.Add(dictDimDomSheet[tag][i]);
                            checkingTagsep = checkingTagsep + dictDimDomSheet[tag][i];
                        }
                        if (!(checkingDomTag.Contains(checkingTagsep)))
                        {
                            DomList.Add(temp);
                            checkingDomTag.Add(checkingTagsep);
                        }
                    }
                }
                Dictionary<string, List<string>> AllDomainHrefCombination = new Dictionary<string, List<string>>();
                List<string> lstNotDomTag = new List<string>();
                GenerateSheetHelper gsh = new GenerateSheetHelper();
                // The cleanup below indexes lstNotDomTag and every list in
                // AllDomainHrefCombination with the same combination index. The n-th entry of a
                // dimension's list is read as that dimension's member in combination n.
                gsh.CreateDomainCombinations(curLytDet.LayoutHycHref, AllDomainList, dictDomList, ref lstNotDomTag, ref AllDomainHrefCombination);

                //remove TaggingCombiationAbstract
                var tupleList = AllDomainHrefCombination.Keys;
                // tupleOrd fixes one order of the dimension keys, so later dimensions can be
                // reached by index.
                List<string> tupleOrd = tupleList.ToList();
                for (int abcrem = 0; abcrem < tupleOrd.Count; abcrem++)
                {
                    if (tupleOrd[abcrem].ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                    {
                        continue;
                    }
                    for (int abccmb = 0; abccmb < AllDomainHrefCombination[tupleOrd[abcrem]].Count; abccmb++)
                    {
                        // A combination where this dimension is Total but some later explicit
                        // dimension is not Total is removed from every dimension's list and from
                        // lstNotDomTag. This keeps all lists aligned by index. A typed dimension's
                        // entries are set from DomList below, so they do not count here.
                        if (AllDomainHrefCombination[tupleOrd[abcrem]][abccmb] == lblTotal)
                        {
                            bool isabc = false;
                            for (int abcArm = abcrem + 1; abcArm < tupleOrd.Count; abcArm++)
                            {
                                if (AllDomainHrefCombination[tupleOrd[abcArm]][abccmb] != lblTotal && !NotDomTag.Contains(tupleOrd[abcArm]))
                                {
                                    isabc = true;
                                    break;
                                }
                            }
                            if (isabc)
                            {
                                for (int innr = 0; innr < tupleOrd.Count; innr++)
                                {
                                    AllDomainHrefCombination[tupleOrd[innr]].RemoveAt(abccmb);
                                }
                                lstNotDomTag.RemoveAt(abccmb);
                                abccmb = abccmb - 1;
                            }
                        }
                    }
                }
                //remove tagging sections if duplicate
                for (int knr = 0; knr < lstNotDomTag.Count; knr++)
                {
                    for (int scr = knr + 1; scr < lstNotDomTag.Count; scr++)
                    {
                        if (lstNotDomTag[knr] == lstNotDomTag[scr])
                        {
                            for (int dtr = 0; dtr < tupleOrd.Count; dtr++)
                            {
                                AllDomainHrefCombination[tupleOrd[dtr]].RemoveAt(scr);
                            }
                            lstNotDomTag.RemoveAt(scr);
                            scr = scr - 1;
                        }
                    }
                }

                //adding cons_abc for tagging( from selected )
                if (NotDomTag.Count > 0)
                {
                    // Combination count after cleanup, read from the first key's list.
                    int temtotalcombi = AllDomainHrefCombination[tupleOrd[0]].Count;
                    for (int samp = 1; samp < DomList.Count; samp++)
                    {
                        for (int abcrem = 0; abcrem < tupleOrd.Count; abcrem++)
                        {
                            if (tupleOrd[abcrem].ElementId() == TaxonomyLoader.InstanceContext.ConsolidatedDimensionId)
                            {
                                continue;
                            }
                            // lsSamet is the list being appended to. Only its first temtotalcombi
                            // entries are read, and appending does not move them. The consolidated
                            // dimension's list is not extended.
                            List<string> lsSamet = AllDomainHrefCombination[tupleOrd[abcrem]];
                            for (int ncr = 0; ncr < temtotalcombi; ncr++)
                            {
                                AllDomainHrefCombination[tupleOrd[abcrem]].Add(lsSamet[ncr]);
                            }
                        }
                        // Tags are repeated the same way so tags and member lists stay aligned.
                        for (int ncr = 0; ncr < temtotalcombi; ncr++)
                        {
                            lstNotDomTag.Add(lstNotDomTag[ncr]);
                        }
                    }
                    foreach (string nd in NotDomTag)
                    {
                        int ndr = 0;
                        for (int samp = 0; samp < DomList.Count; samp++)
                        {
                            for (int tlr = 0; tlr < temtotalcombi; tlr++)
                            {
                                // NotDomTag.IndexOf(nd) is the dimension's position inside each
                                // DomList tuple, matching the order used when the tuples were
                                // built.
                                AllDomainHrefCombination[nd][ndr] = DomList[samp][NotDomTag.IndexOf(nd)];
                                ndr++;
                            }
                        }
                    }
                }

                //set empty cells
                Startup.UnlockAllSheets(sht.SheetName);
                // The direction of the highest-precedence #PRIM# placeholder decides the writer: a
                // vertical primary placeholder gets horizontal domains, otherwise vertical ones.
                // Both receive the tags and the aligned member lists, and the write is bracketed
                // by UnlockAllSheets and LockAllSheets on this sheet's name.
                Placeholder prcTopPrim = curLytDet.GetPrecedencePlaceholder("#PRIM#");
                DimDomBL objd = new DimDomBL();
                if (curLytDet.IsPlaceholderVertical(prcTopPrim))
                {
                    objd.WriteHorizontalDomains(curWs, ref curLytDet, lstNotDomTag, AllDomainHrefCombination, true);
                }
                else
                {
                    objd.WriteVerticalDomains(curWs, ref curLytDet, lstNotDomTag, AllDomainHrefCombination, true);
                }
                Startup.LockAllSheets(sht.SheetName);

                currentDomainsTag = null;
                currentPlaceholderDom = new List<ColumnInfo>();
                // Headers are read again after the rewrite, so the trees and the sums below work
                // on the layout as it now stands.
                dictDimDomSheet = GetExistingDomainMembersFromLayout(curLytDet, curWs, ref currentDomainsTag, ref currentPlaceholderDom, false);
                List<LayotDimDom> ltdim = new List<LayotDimDom>();

                // Each dimension becomes a tree of its domains with the shown members checked.
                // GetChildDomain turns every checked parent that has children into a
                // parent-to-children pair. If a Total node exists, Total is added as a parent over
                // the checked members GetRootChildDomain finds from the root.
                for (int cnnt = 0; cnnt < currentPlaceholderDom.Count; cnnt++)
                {
                    TreeView tr = GetDomainTreeView(curLytDet, curWs, currentPlaceholderDom[cnnt], dictDimDomSheet, AllDomList, AllDomIndetList);
                    LayotDimDom objld = new LayotDimDom();
                    objld.dimName = currentPlaceholderDom[cnnt].ColumnName;
                    List<ParaChildDomain> lstpcd = new List<ParaChildDomain>();
                    bool isTotalPrest = false;
                    GetChildDomain(tr.Nodes[0], ref lstpcd, ref isTotalPrest);
                    if (isTotalPrest)
                    {
                        ParaChildDomain pcd = new ParaChildDomain();
                        List<string> lstchldDI = new List<string>();
                        GetRootChildDomain(tr.Nodes[0], ref lstchldDI);
                        if (lstchldDI.Count > 0)
                        {
                            pcd.paraDom = lblTotal;
                            pcd.lstChldDomain = lstchldDI;
                            lstpcd.Add(pcd);
                        }
                    }
                    objld.paraDomain = lstpcd;
                    ltdim.Add(objld);
                }
                // Dimensions are processed in reverse placeholder order, so the last dimension's
                // totals are written first and can then feed the sums of earlier dimensions.
                ltdim.Reverse();

                // Top: domains run across columns, and each numeric row gets sums from child
                // columns into the parent column. Otherwise domains run down the rows, and each
                // numeric column gets sums from child rows into the parent row.
                string dimPos = new DimDomBL().GetDimensionPositionInLayout(curWs, curLytDet);
                if (dimPos == PlaceholderType.Top)
                {
                    List<int> lstRaw = GetRowListForCalculation(curLytDet, curWs);
                    List<Placeholder> plcsl = new List<Placeholder>();
                    plcsl = curLytDet.GetPlaceholderInRegion("#DOM#", dimPos);
                    foreach (LayotDimDom lt in ltdim)
                    {
                        if (extraexcldims.Contains(lt.dimName.ElementId()))
                        {
                            continue;
                        }
                        bool hasTotal = false;
                        List<ParaChildDomain> lstpcd = lt.paraDomain;
                        if (lstpcd != null && lstpcd.Count > 0)
                        {
                            foreach (ParaChildDomain pd in lstpcd)
                            {
                                // Skips a parent whose first child is itself. GetRootChildDomain
                                // returns the parent itself when none of its children are checked.
                                if (pd.paraDom == pd.lstChldDomain[0])
                                {
                                    continue;
                                }
                                bool isabc = false;
                                if (hasTotal)
                                {
                                    if (pd.paraDom != lblTotal)
                                    {
                                        isabc = true;
                                    }
                                }

                                string tagcol = txm.getPreferrdLabelValue(pd.paraDom, sht.ExtendedLink, curLytDet.LayoutHycHref);

                                // For each table column, the domain header rows are scanned. The
                                // row of this dimension must show the parent's preferred label,
                                // and the labels of all other dimensions are joined into a
                                // signature such as ",X,Y". A child column counts only when it
                                // gives the same signature, so a parent sums only children that
                                // share its other members.
                                for (int colCnt = ExtensionMethods.Asc(curLytDet.TablePlaceholder.StartCol); colCnt <= ExtensionMethods.Asc(curLytDet.TablePlaceholder.EndCol); colCnt++)
                                {
                                    bool isDomainFound = false;
                                    int custabtopr = 0;
                                    string alldomainsprojuststrin = "";
                                    foreach (Placeholder plc in plcsl)
                                    {
                                        // The header in the left domain column must contain
                                        // S_HycDimDom; the [1] index throws without it.
                                        string criteria = Convert.ToString(((Range)curWs.get_Range(curLytDet.GetLeftDomainCol() + plc.StartRow)).Value2);
                                        string taghref = Regex.Split(criteria, DomainElement.S_HycDimDom)[1];
                                        string taglbl = Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(colCnt) + plc.StartRow)).Value2);

                                        if (taghref == lt.dimName)
                                        {
                                            if (taglbl == tagcol)
                                            {
                                                custabtopr = plc.StartRow;
                                                isDomainFound = true;
                                            }
                                        }
                                        else
                                        {
                                            alldomainsprojuststrin = alldomainsprojuststrin + "," + taglbl;
                                        }
                                    }

                                    if (isDomainFound)
                                    {
                                        // Children must also share the parent column's start and
                                        // end dates, compared as dd/MM/yyyy strings, so a total
                                        // does not mix periods.
                                        DateTime startDate = LayoutData.GetStartDateForCell(ExtensionMethods.Chr(colCnt), ref curWs, ref curLytDet);
                                        string startDateString = startDate.ToString("dd/MM/yyyy");
                                        DateTime endDate = LayoutData.GetEndDateForCell(ExtensionMethods.Chr(colCnt), ref curWs, ref curLytDet);
                                        string endDateString = endDate.ToString("dd/MM/yyyy");

                                        List<string> getColumnRows = childColumsorRowList(pd.lstChldDomain, curLytDet, curWs, dimPos, startDateString, endDateString);
                                        List<string> chlrow = new List<string>();

                                        foreach (string chldR in getColumnRows)
                                        {
                                            string fadimtemp = "";
                                            foreach (Placeholder plc in plcsl)
                                            {
                                                if (plc.StartRow != custabtopr)
                                                {
                                                    fadimtemp = fadimtemp + "," + Convert.ToString(((Range)curWs.get_Range(chldR + plc.StartRow)).Value2);
                                                }
                                            }
                                            string alldomainsprojuststrinnew = alldomainsprojuststrin;
                                            if (alldomainsprojuststrinnew == fadimtemp)
                                            {
                                                chlrow.Add(chldR);
                                            }
                                        }

                                        if (chlrow.Count > 0)
                                        {
                                            // Within the numeric rows, a parent cell is left alone
                                            // when its column is hidden, it has the not-all
                                            // colour, or it holds a locked formula. If reading
                                            // Formula throws, the cell is treated as having no
                                            // formula.
                                            foreach (int rwCnt in lstRaw)
                                            {
                                                Range colRang = ((Range)curWs.get_Range(ExtensionMethods.Chr(colCnt) + rwCnt));
                                                if (Convert.ToBoolean(colRang.EntireColumn.Hidden))
                                                {
                                                    continue;
                                                }
                                                if ((int)colRang.Interior.ColorIndex == FormatHelper.GetHycNotAllColor)
                                                {
                                                    continue;
                                                }
                                                string formula = "";
                                                try
                                                {
                                                    formula = colRang.Formula.ToString();
                                                }
                                                catch { }
                                                if (formula.StartsWith("=") && Convert.ToBoolean(colRang.Locked))
                                                {
                                                    continue;
                                                }
                                                double sum = 0;
                                                bool isadded = false;
                                                foreach (string ss in chlrow)
                                                {
                                                    bool isToNegate = false;
                                                    // When isabc is set, a child carrying one of the
                                                    // three named accumulated amortisation, depreciation
                                                    // or depletion members is subtracted instead of
                                                    // added. Children 100 and 30, with the second under
                                                    // such a member, give 70.
                                                    if (isabc)
                                                    {
                                                        List<string> lstTempLabels = new List<string>();
                                                        List<DomainElement> lstng = LayoutData.GetDomainElementForCell(ss, rwCnt, curWs, curLytDet, ref lstTempLabels);
                                                        DomainElement tempDom = lstng.Find(p => (p.DomHref.ElementName() == "AccumulatedAmortizationAndImpairmentMember"));
                                                        if (tempDom == null)
                                                        {
                                                            tempDom = lstng.Find(p => (p.DomHref.ElementName() == "AccumulatedDepreciationAndImpairmentMember"));
                                                            if (tempDom == null)
                                                            {
                                                                tempDom = lstng.Find(p => (p.DomHref.ElementName() == "DepletionMember"));
                                                            }
                                                        }
                                                        if (tempDom != null)
                                                        {
                                                            isToNegate = true;
                                                        }
                                                    }
                                                    string value2 = Convert.ToString(((Range)curWs.get_Range(ss + rwCnt)).Value2);
                                                    if (value2 != null)
                                                    {
                                                        double doubleValue = 0;
                                                        try
                                                        {
                                                            doubleValue = Convert.ToDouble(value2);
                                                            if (isToNegate)
                                                            {
                                                                doubleValue = (double)(doubleValue * -1);
                                                            }
                                                            sum += doubleValue;
                                                            isadded = true;
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                if (isadded)
                                                {
                                                    // The sum is written as a string formatted with the
                                                    // current culture.
                                                    colRang.Value2 = sum.ToString();
                                                }
                                                else
                                                {
                                                    colRang.Value2 = string.Empty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        CommonData.GcCollect();
                    }
                }
                else
                {
                    // Left: only numeric primary columns are summed. Children are table rows whose
                    // left domain cell shows a child's standard label, and no period filter
                    // applies.
                    List<string> collst = GetColumnsForCalculation(curLytDet, curWs);
                    List<Placeholder> plcsl = new List<Placeholder>();
                    plcsl = curLytDet.GetPlaceholderInRegion("#DOM#", dimPos);
                    foreach (LayotDimDom lt in ltdim)
                    {
                        if (extraexcldims.Contains(lt.dimName.ElementId()))
                        {
                            continue;
                        }
                        bool hasTotal = false;
                        // Only this axis, matched by element name, turns on negation of the named
                        // accumulated members for its non-Total parents.
                        if (lt.dimName.ElementName() == "AbcAxis")
                        {
                            hasTotal = true;
                        }
                        List<ParaChildDomain> lstpcd = lt.paraDomain;
                        if (lstpcd != null && lstpcd.Count > 0)
                        {
                            foreach (ParaChildDomain pd in lstpcd)
                            {
                                bool isabc = false;
                                if (hasTotal)
                                {
                                    if (pd.paraDom != lblTotal)
                                    {
                                        isabc = true;
                                    }
                                }

                                string tagcol = txm.getPreferrdLabelValue(pd.paraDom, sht.ExtendedLink, curLytDet.LayoutHycHref);

                                List<string> getColumnRows = childColumsorRowList(pd.lstChldDomain, curLytDet, curWs, dimPos, "", "");
                                // For each table row, this dimension's placeholder must show the
                                // parent's preferred label. custabtopr keeps that placeholder's
                                // column, and the other placeholders' labels form the signature
                                // that child rows must repeat.
                                for (int custabtopc = curLytDet.TablePlaceholder.StartRow; custabtopc <= curLytDet.TablePlaceholder.EndRow; custabtopc++)
                                {
                                    bool isDomainFound = false;
                                    string custabtopr = "";
                                    string alldomainsprojuststrin = "";
                                    foreach (Placeholder plc in plcsl)
                                    {
                                        // The top domain header of each left-region placeholder
                                        // must contain S_HycDimDom; the [1] index throws without
                                        // it.
                                        string criteria = Convert.ToString(((Range)curWs.get_Range(plc.StartCol + curLytDet.GetTopDomainRow())).Value2);
                                        string taghref = Regex.Split(criteria, DomainElement.S_HycDimDom)[1];
                                        string taglbl = Convert.ToString(((Range)curWs.get_Range(plc.StartCol + custabtopc)).Value2);

                                        if (taghref == lt.dimName)
                                        {
                                            if (taglbl == tagcol)
                                            {
                                                custabtopr = plc.StartCol;
                                                isDomainFound = true;
                                            }
                                        }
                                        else
                                        {
                                            alldomainsprojuststrin = alldomainsprojuststrin + "," + taglbl;
                                        }
                                    }
                                    if (isDomainFound)
                                    {
                                        List<int> lstRows = new List<int>();

                                        foreach (string temp in getColumnRows)
                                        {
                                            string adddim = "";
                                            // childColumsorRowList returns row numbers as strings
                                            // in this layout; they are parsed back to int here.
                                            int csrows = Convert.ToInt32(temp);

                                            foreach (Placeholder plc in plcsl)
                                            {
                                                if (plc.StartCol != custabtopr)
                                                {
                                                    adddim = adddim + "," + Convert.ToString(((Range)curWs.get_Range(plc.StartCol + csrows)).Value2);
                                                }
                                            }
                                            string alldomainsprojuststrinnew = alldomainsprojuststrin;
                                            if (alldomainsprojuststrinnew == adddim)
                                            {
                                                lstRows.Add(csrows);
                                            }
                                        }


                                        if (lstRows.Count > 0)
                                        {
                                            string colcalc = "";
                                            // Every numeric column of the parent row gets the sum
                                            // of the same column in the matching child rows.
                                            // Hidden columns, not-all cells and locked formulas
                                            // are skipped as in the top layout.
                                            for (int q = 0; q < collst.Count; q++)
                                            {
                                                colcalc = collst[q];
                                                Range rng = (Range)curWs.get_Range(colcalc + custabtopc);
                                                if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                                                {
                                                    continue;
                                                }
                                                if ((int)rng.Interior.ColorIndex == FormatHelper.GetHycNotAllColor)
                                                {
                                                    continue;
                                                }
                                                string formula = "";
                                                try
                                                {
                                                    formula = rng.Formula.ToString();
                                                }
                                                catch { }
                                                if (formula.StartsWith("=") && Convert.ToBoolean(rng.Locked))
                                                {
                                                    continue;
                                                }
                                                double sum = 0;
                                                bool isadded = false;
                                                foreach (int ss in lstRows)
                                                {
                                                    bool isToNegate = false;
                                                    if (isabc)
                                                    {
                                                        List<string> lstTempLabelsy = new List<string>();
                                                        List<DomainElement> lstng = LayoutData.GetDomainElementForCell(colcalc, ss, curWs, curLytDet, ref lstTempLabelsy);
                                                        DomainElement tempDom = lstng.Find(p => (p.DomHref.ElementName() == "AccumulatedAmortizationAndImpairmentMember"));
                                                        if (tempDom == null)
                                                        {
                                                            tempDom = lstng.Find(p => (p.DomHref.ElementName() == "AccumulatedDepreciationAndImpairmentMember"));
                                                            if (tempDom == null)
                                                            {
                                                                tempDom = lstng.Find(p => (p.DomHref.ElementName() == "DepletionMember"));
                                                            }
                                                        }

                                                        if (tempDom != null)
                                                        {
                                                            isToNegate = true;
                                                        }
                                                    }
                                                    string value2 = Convert.ToString(((Range)curWs.get_Range(colcalc + ss)).Value2);
                                                    if (value2 != null)
                                                    {
                                                        double doubleValue = 0;
                                                        try
                                                        {
                                                            doubleValue = Convert.ToDouble(value2);
                                                            if (isToNegate)
                                                            {
                                                                doubleValue = (double)(doubleValue * -1);
                                                            }
                                                            sum += doubleValue;
                                                            isadded = true;
                                                        }
                                                        catch { }
                                                    }
                                                }
                                                if (isadded)
                                                {
                                                    rng.Value2 = sum.ToString();
                                                }
                                                else
                                                {
                                                    rng.Value2 = string.Empty;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        CommonData.GcCollect();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false; cells already written keep their
                // new values.
                iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                return false;
            }
        }
        #endregion
        #region private
        /// <summary>
        /// Looks the member up in the exemption list by the part of each href after '#' and after
        /// the first '_'; an href ending "#pfx_Sales" gives "Sales". The first entry matching
        /// hypercube, axis and member decides: checked keeps the member and unchecked drops it.
        /// With no match the member is kept. Each href must contain '#' with an '_' after it, or
        /// the split indexing throws.
        /// </summary>
        private bool DomainTobeAdded(DomainElement dom, List<ExemptHyp> lstExHyp)
        {
            string hyc = dom.HycHref.Split('#')[1].Split('_')[1];
            string a = dom.DimHref.Split('#')[1].Split('_')[1];
            string d = dom.DomHref.Split('#')[1].Split('_')[1];
            foreach (ExemptHyp cls in lstExHyp)
            {
                if (hyc == cls.Hypercube && a == cls.Axis && d == cls.Member)
                {
                    if (cls.IsChecked)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the letters of table columns whose top primary cell parses to a taxonomy element
        /// of numeric XBRL type. Empty headers and unknown elements are skipped. The visibility
        /// test reads the Hidden flag of the row at the table's start row.
        /// </summary>
        private List<string> GetColumnsForCalculation(LayoutDetails curLytDet, Worksheet curWs)
        {
            List<string> lstRows = new List<string>();
            for (int colCnt = ExtensionMethods.Asc(curLytDet.TablePlaceholder.StartCol); colCnt <= ExtensionMethods.Asc(curLytDet.TablePlaceholder.EndCol); colCnt++)
            {
                if (!Convert.ToBoolean(((Range)curWs.get_Range(ExtensionMethods.Chr(colCnt) + curLytDet.TablePlaceholder.StartRow)).EntireRow.Hidden))
                {
                    string curPrimCol = Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(colCnt) + curLytDet.GetTopPrimaryRow())).Value2);
                    if (curPrimCol == null)
                        continue;
                    string elName = "";
                    PrimaryElement pelm = new PrimaryElement();
                    pelm.SetElHrfLabRol(curPrimCol);
                    TaxonomyLoader.XsdElement xsdelm0 = txm.GetElementDetailByHref(pelm.ElHref, ref elName);
                    if (xsdelm0 == null)
                        continue;
                    if (!TaxonomyLoader.XbrlType.IsNumericType(xsdelm0.Type))
                    {
                        continue;
                    }
                    lstRows.Add(ExtensionMethods.Chr(colCnt));
                }
            }
            return lstRows;
        }
        /// <summary>
        /// Returns the visible table rows whose left primary cell names a numeric XBRL element. The
        /// top layout fills these rows with sums.
        /// </summary>
        private List<int> GetRowListForCalculation(LayoutDetails curLytDet, Worksheet curWs)
        {
            List<int> lstCols = new List<int>();
            for (int rwCnt = curLytDet.TablePlaceholder.StartRow; rwCnt <= curLytDet.TablePlaceholder.EndRow; rwCnt++)
            {
                if (!Convert.ToBoolean(((Range)curWs.get_Range(curLytDet.TablePlaceholder.StartCol + rwCnt)).EntireRow.Hidden))
                {
                    string curPrimCol = Convert.ToString(((Range)curWs.get_Range(curLytDet.GetLeftPrimaryCol() + rwCnt)).Value2);
                    if (curPrimCol == null)
                        continue;
                    string elName = "";
                    PrimaryElement pelm = new PrimaryElement();
                    pelm.SetElHrfLabRol(curPrimCol);
                    TaxonomyLoader.XsdElement xsdelm0 = txm.GetElementDetailByHref(pelm.ElHref, ref elName);
                    if (xsdelm0 == null)
                        continue;
                    if (!TaxonomyLoader.XbrlType.IsNumericType(xsdelm0.Type))
                    {
                        continue;
                    }
                    lstCols.Add(rwCnt);
                }
            }
            return lstCols;
        }
        /// <summary>
        /// Finds where the given child domains appear. For Top, it returns the letters of columns
        /// whose period matches startDt and endDt and whose domain header shows a child's standard
        /// label. Otherwise it returns the row numbers, as strings, of rows whose left domain cell
        /// shows that label. One entry is added for each matching placeholder and child.
        /// </summary>
        private List<string> childColumsorRowList(List<string> lstChldDom, LayoutDetails curLytDet, Worksheet curWs, string dimPos, string startDt, string endDt)
        {
            List<string> lstCols = new List<string>();
            List<Placeholder> plcsl = new List<Placeholder>();
            plcsl = curLytDet.GetPlaceholderInRegion("#DOM#", dimPos);
            foreach (string tagD in lstChldDom)
            {
                // Children are matched by their standard label, looked up once per child.
                string curDomTag = txm.GetLabelValue(tagD, "http://www.xbrl.org/2003/role/label");
                if (dimPos == PlaceholderType.Top)
                {
                    for (int colCnt = ExtensionMethods.Asc(curLytDet.TablePlaceholder.StartCol); colCnt <= ExtensionMethods.Asc(curLytDet.TablePlaceholder.EndCol); colCnt++)
                    {
                        DateTime startDate = LayoutData.GetStartDateForCell(ExtensionMethods.Chr(colCnt), ref curWs, ref curLytDet);
                        string startDateString = startDate.ToString("dd/MM/yyyy");
                        DateTime endDate = LayoutData.GetEndDateForCell(ExtensionMethods.Chr(colCnt), ref curWs, ref curLytDet);
                        string endDateString = endDate.ToString("dd/MM/yyyy");

                        // Dates are compared as dd/MM/yyyy strings. The row branch below does not
                        // read startDt or endDt.
                        if (startDateString != startDt || endDateString != endDt)
                        {
                            continue;
                        }
                        foreach (Placeholder plc in plcsl)
                        {
                            string currentVal = Convert.ToString(((Range)curWs.get_Range(ExtensionMethods.Chr(colCnt) + plc.StartRow)).Value2);
                            if (currentVal == curDomTag)
                            {
                                lstCols.Add(ExtensionMethods.Chr(colCnt));
                            }
                        }
                    }
                }
                else
                {
                    for (int rWCnt = curLytDet.TablePlaceholder.StartRow; rWCnt <= curLytDet.TablePlaceholder.EndRow; rWCnt++)
                    {
                        foreach (Placeholder plc in plcsl)
                        {
                            string currentVal = Convert.ToString(((Range)curWs.get_Range(plc.StartCol + rWCnt)).Value2);
                            if (currentVal == curDomTag)
                            {
                                lstCols.Add(rWCnt.ToString());
                            }
                        }
                    }
                }
            }
            return lstCols;
        }
        /// <summary>
        /// Walks the tree depth first. Each checked node with children, other than the Total node,
        /// whose Tag holds a DomainElement yields a pair: its domain href and the hrefs
        /// GetRootChildDomain finds beneath it. Root and typed nodes carry no Tag and yield
        /// nothing. The Total node only sets isTotalPrest, and the walk continues into every child.
        /// Example: A checked over checked A1 and A2 gives (A, [A1, A2]); A checked over unchecked
        /// children gives (A, [A]).
        /// </summary>
        private void GetChildDomain(TreeNode trn, ref List<ParaChildDomain> lstchlDimDom, ref bool isTotalPrest)
        {
            if (trn.Text != "Total")
            {
                if (trn.Checked && trn.Nodes.Count > 0)
                {

                    ParaChildDomain pcd = null;
                    DomainElement tempDom = (DomainElement)trn.Tag;
                    if (tempDom != null)
                    {
                        pcd = new ParaChildDomain();
                        pcd.paraDom = tempDom.DomHref;
                        List<string> lstchldDI = new List<string>();
                        GetRootChildDomain(trn, ref lstchldDI);
                        pcd.lstChldDomain = lstchldDI;
                        lstchlDimDom.Add(pcd);
                    }
                }
            }
            else
            {
                isTotalPrest = true;
            }
            foreach (TreeNode node in trn.Nodes)
            {
                GetChildDomain(node, ref lstchlDimDom, ref isTotalPrest);
            }
        }
        /// <summary>
        /// Collects the hrefs of checked nodes that have no checked children. It descends through
        /// checked nodes that do have checked children, and through unchecked nodes. Total is never
        /// collected, and repeats are skipped. Example: a root with A checked over checked A1 and
        /// A2, plus B checked alone, gives [A1, A2, B].
        /// </summary>
        private void GetRootChildDomain(TreeNode trn, ref List<string> chldDom)
        {
            if (trn.Checked && trn.Text != "Total")
            {
                bool isLastchld = true;

                foreach (TreeNode childtn in trn.Nodes)
                {
                    if (childtn.Checked)
                    {
                        isLastchld = false;
                        break;
                    }
                }
                if (isLastchld)
                {
                    DomainElement tempDom = (DomainElement)trn.Tag;
                    if (tempDom != null)
                    {
                        if (!(chldDom.Contains(tempDom.DomHref)))
                        {
                            chldDom.Add(tempDom.DomHref);
                        }
                    }
                    return;
                }
            }
            foreach (TreeNode childtn in trn.Nodes)
            {
                GetRootChildDomain(childtn, ref chldDom);
            }
        }
        /// <summary>
        /// Builds a one-root TreeView for the dimension in dimHrefs, with the domains shown on the
        /// layout checked. Typed dimensions list the shown values first, checked, then saved typed
        /// values not shown, unchecked. Explicit dimensions rebuild the domain hierarchy from the
        /// reversed AllDomList and AllDomIndetList entries and end with an extra Total node tagged
        /// "0". The dimension must be a key of extDomOnLyt, and for explicit dimensions of the
        /// other two dictionaries as well.
        /// </summary>
        private TreeView GetDomainTreeView(LayoutDetails curLytDet, Worksheet curWs, ColumnInfo dimHrefs, Dictionary<string, List<string>> extDomOnLyt, Dictionary<string, List<string>> AllDomList, Dictionary<string, List<int>> AllDomIndetList)
        {
            TreeView trv = new TreeView();
            TreeNode tn = new TreeNode(dimHrefs.ColumnName);
            trv.Nodes.Add(tn);
            // The lists are reversed into local copies, so the caller's lists keep their order
            // and every call sees them in the same order.
            extDomOnLyt = extDomOnLyt.ToDictionary(p => p.Key, p => Enumerable.Reverse(p.Value).ToList());

            AllDomList = AllDomList.ToDictionary(p => p.Key, p => Enumerable.Reverse(p.Value).ToList());

            AllDomIndetList = AllDomIndetList.ToDictionary(p => p.Key, p => Enumerable.Reverse(p.Value).ToList());

            TaxonomyLoader.XsdElement xsdelm = txm.GetElementDetailByHref(dimHrefs.ColumnName);
            if (xsdelm.TypedDomainRef != null)
            {
                // Saved typed values for the dimension. Values already shown are not added a
                // second time below.
                var std = TypedMembers.GetSavedTypedDomainByDimHrefFromXml(dimHrefs.ColumnName);
                List<string> extDom = extDomOnLyt[dimHrefs.ColumnName];

                List<string> lstexdmchk = new List<string>();
                // Shown typed values are added as checked nodes, skipping nulls and repeats.
                for (int k = 0; k < extDomOnLyt[dimHrefs.ColumnName].Count; k++)
                {
                    if (extDomOnLyt[dimHrefs.ColumnName][k] == null)
                        continue;
                    if (lstexdmchk.Contains(extDomOnLyt[dimHrefs.ColumnName][k]))
                        continue;

                    TreeNode chdtn = new TreeNode(extDomOnLyt[dimHrefs.ColumnName][k]);
                    chdtn.Checked = true;
                    trv.Nodes[0].Nodes.Add(chdtn);
                    lstexdmchk.Add(extDomOnLyt[dimHrefs.ColumnName][k]);
                }
                for (int k = 0; k < std.Count; k++)
                {
                    if (!extDomOnLyt[dimHrefs.ColumnName].Contains(std[k]))
                    {
                        TreeNode chdtn = new TreeNode(std[k]);
                        trv.Nodes[0].Nodes.Add(chdtn);
                    }
                }
                trv.ExpandAll();

            }
            else
            {
                // An entry's parent is the nearest earlier entry with a smaller number. Example:
                // numbers [1, 2, 3, 2] put entry 1 under 0, entry 2 under 1 and entry 3 under 0.
                // Each node lands after its parent's existing subtree, so a list index equals the
                // node's pre-order position under the root, which GetTreeNodeForIndex uses to find
                // the parent.
                List<int> DomainRowNo = AllDomIndetList[dimHrefs.ColumnName];
                List<string> AllDomain = AllDomList[dimHrefs.ColumnName];
                List<DomainElement> lstdoms = new List<DomainElement>();
                for (int i = 0; i < AllDomain.Count; i++)
                {
                    DomainElement doms = new DomainElement();
                    doms.DomHref = AllDomain[i];
                    doms.DimHref = dimHrefs.ColumnName;
                    doms.LabelValue = txm.GetLabelValue(AllDomain[i], "http://www.xbrl.org/2003/role/label");
                    lstdoms.Add(doms);

                    TreeNode chdtn = new TreeNode(doms.LabelValue);
                    chdtn.Tag = doms;
                    int parentIndex = -1;
                    if (i > 0)
                    {
                        for (int k = i - 1; k >= 0; k--)
                        {

                            if (DomainRowNo[k] < DomainRowNo[i])
                            {
                                parentIndex = k;
                                break;
                            }
                        }
                    }
                    if (parentIndex != -1)
                    {
                        // parentIndex is passed by ref and counted down during the search, so its
                        // value is not meaningful after the call.
                        TreeNode trndist = GetTreeNodeForIndex(ref parentIndex, trv.Nodes[0]);
                        trndist.Nodes.Add(chdtn);
                    }
                    else
                    {
                        trv.Nodes[0].Nodes.Add(chdtn);
                    }
                    // A domain is checked when its href is among the shown members read for this
                    // dimension.
                    if (extDomOnLyt[dimHrefs.ColumnName].Contains(doms.DomHref))
                    {
                        chdtn.Checked = true;
                    }
                }

                SheetDetails sdt = new SheetEditorBL().GetSheetDetails(curWs.Name, false, false);

                // The Total node is always last under the root and carries href "0", as totals do
                // elsewhere. It is checked when the shown list contains the literal text "Total".
                DomainElement domstd = new DomainElement();
                domstd.DomHref = "0";
                domstd.DimHref = dimHrefs.ColumnName;
                domstd.LabelValue = "Total";
                lstdoms.Add(domstd);

                TreeNode chdtnstd = new TreeNode(domstd.LabelValue);
                chdtnstd.Tag = domstd;
                trv.Nodes[0].Nodes.Add(chdtnstd);
                if (extDomOnLyt[dimHrefs.ColumnName].Contains("Total"))
                {
                    chdtnstd.Checked = true;
                }

                trv.ExpandAll();
            }
            return trv;
        }
        /// <summary>
        /// Returns the node at zero-based pre-order position parIdx among the descendants of
        /// treeNode, or null when there are fewer. parIdx is shared through ref across the
        /// recursion, so every visited node uses up one step. Example: root children A (with child
        /// A1) and B give index 0 as A, 1 as A1 and 2 as B.
        /// </summary>
        private TreeNode GetTreeNodeForIndex(ref int parIdx, TreeNode treeNode)
        {
            foreach (TreeNode tn in treeNode.Nodes)
            {
                if (parIdx == 0)
                {
                    return tn;
                }
                else
                {
                    parIdx--;
                    TreeNode tns = GetTreeNodeForIndex(ref parIdx, tn);
                    if (tns != null)
                    {
                        return tns;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
