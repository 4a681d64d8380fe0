/*
 * Greys out and locks data cells in the workbook's table layouts that fall inside "not all"
 * (excluded) hypercube combinations taken from the taxonomy. ApplyNotAllToSheets calls
 * GetNegativeHyperCubeDetails, which refreshes the shared CommonData.lstNotAll and then runs
 * SetNotAllReferences for every worksheet. For each layout, SetNotAllReferences resolves each
 * visible cell's primary element and dimension/domain pairs and compares them with the excluded
 * entries for that element; on a full match the cell is locked, shaded and cleared.
 * SetNotAllReferencesold works from the primary and domain header cells instead, comparing domain
 * ids only. Every method logs and swallows exceptions, so a failure stops processing but keeps any
 * cells already changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;
using Excel = Microsoft.Office.Interop.Excel;
 


namespace iFile.iFileCore.Classes
{
    public class NotAllHypercubes
    {
        /// <summary>
        /// Sheet and taxonomy helpers created once per instance and shared by all the methods
        /// below.
        /// </summary>
        SheetEditorBL shtBl = new SheetEditorBL();
        TaxonomyManaging taxMang = new TaxonomyManaging();
        /// <summary>
        /// Container shape with presentation links, two hrefs and a string-to-list map; the methods
        /// in this class create one but do not read or return its fields.
        /// </summary>
        public class NotAllDetails
        {
            public List<string> presentationLinks = new List<string>();
            public string elhref = string.Empty;
            public string notHycHref = string.Empty;
            public Dictionary<string, List<string>> dimDomain = new Dictionary<string, List<string>>();
        }

        /// <summary>
        /// Entry point of the per-sheet pass: it returns lnot, which nothing in this method adds
        /// to, so callers get an empty list; the effect is the formatting SetNotAllReferences
        /// applies to each sheet.
        /// </summary>
        public List<NotAllDetails> GetNegativeHyperCubeDetails()
        {
            List<NotAllDetails> lnot = new List<NotAllDetails>();
            try
            {
                NotAllDetails notdetail = new NotAllDetails();

                // CommonData.lstNotAll is only reloaded from the taxonomy when ListFixSheets has
                // entries; otherwise the list left from an earlier run, or null, is what layouts
                // without their own hypercube href fall back to.
                if (CommonData.ListFixSheets.Count > 0)
                {
                    CommonData.lstNotAll = taxMang.GetNotAllElementForTaxonomy();
                }

                // Every sheet in the workbook is visited, including sheets with no layouts;
                // SetNotAllReferences handles its own errors, so one bad sheet does not stop the
                // rest.
                foreach (Excel.Worksheet sht in CommonData._WORKBOOK.Sheets)
                {

                   
                    SetNotAllReferences(sht.Name);
                }

            }
            catch (Exception ex) { iFileCustom.Utility.ApplicationLog.WriteLog(ex); }

            return lnot;
        }

        /// <summary>
        /// For each layout of the named sheet, walks every visible cell of the table placeholder
        /// and locks, greys and clears the cells whose primary element and dimension/domain pairs
        /// match an excluded combination.
        /// </summary>
        public void SetNotAllReferences(String sheetName)
        {
            List<NotAllHypercubeData> lstNotAll = null;
            try
            {
                SheetDetails pSheetDetails = shtBl.GetSheetDetails(sheetName, true, true);
                List<LayoutDetails> layoutLst = pSheetDetails.Layouts;

                foreach (LayoutDetails layout in layoutLst)
                {
                    LayoutDetails layoutdetail = layout;

                    // A layout tied to a specific hypercube gets the excluded entries for that
                    // hypercube only; otherwise the workbook-wide list loaded in
                    // GetNegativeHyperCubeDetails is used.
                    if (!string.IsNullOrEmpty(layoutdetail.LayoutHycHref))
                    {
                        lstNotAll = taxMang.GetNotAllElementHycHref(layoutdetail.LayoutHycHref);
                    }
                    else
                    {
                        lstNotAll = CommonData.lstNotAll;
                    }

                    // Layouts with no excluded entries are skipped before the worksheet is
                    // touched.
                    if (lstNotAll == null || lstNotAll.Count == 0)
                    {
                        continue;
                      
                    }
                    // The sheet name is passed through SheetDetails and its SheetName is used to
                    // index the workbook's Sheets collection.
                    SheetDetails pSheet = new SheetDetails(sheetName);
                    Excel.Worksheet worksheet = (Excel.Worksheet)CommonData._WORKBOOK.Sheets[pSheet.SheetName];

                    // Rows run from StartRow to EndRow inclusive; hidden rows are skipped
                    // entirely, so their cells are never checked or locked.
                    for (int pcolRow = layoutdetail.TablePlaceholder.StartRow; pcolRow <= layoutdetail.TablePlaceholder.EndRow; pcolRow++)
                    {

                        if (Convert.ToBoolean(worksheet.Range[layoutdetail.TablePlaceholder.StartCol + pcolRow].EntireRow.Hidden) == false)
                        {
                            // Columns are walked by the integer value of StartCol and EndCol from
                            // Asc, and Chr turns each value back into the letter used in the range
                            // address.
                            for (int pcolPhlr = ((int)layoutdetail.TablePlaceholder.StartCol.Asc()); pcolPhlr <= (int)layoutdetail.TablePlaceholder.EndCol.Asc(); pcolPhlr++)
                            {


                                Excel.Range primaryCell = (Excel.Range)worksheet.Range[pcolPhlr.Chr() + pcolRow];
                                // Cells for which no primary element can be resolved return null
                                // and are left unchanged.
                                PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell(pcolPhlr.Chr(), pcolRow, ref worksheet, ref layoutdetail, null);
                                if (prel != null)
                                {
                                    // Several excluded entries can share one element href; each is
                                    // tried in turn until one matches.
                                    List<NotAllHypercubeData> negativeElements = lstNotAll.FindAll(p => p.ElementHref == prel.ElHref);
                                    if (negativeElements != null && negativeElements.Count > 0)
                                    {
                                        foreach (var item in negativeElements)
                                        {
                                            bool found = false;
                                            // The cell's dimension list is fetched again for each
                                            // candidate entry, and its order fixes the order of
                                            // cellDims.
                                            List<DomainElement> dimensions = GetPlaceholderValue.GetDimensionDomainForCell(pcolPhlr.Chr(), pcolRow, ref worksheet, ref layoutdetail, false);
                                            string[] cellDims = new string[dimensions.Count];

                                            for (int i = 0; i < dimensions.Count; i++)
                                            {
                                                // A dimension with no domain becomes "0:0", keeping
                                                // cellDims the same length as the dimension list so
                                                // the count test below still covers it.
                                                if (dimensions[i].DomHref == null)
                                                {
                                                    cellDims[i] = "0:0";
                                                }
                                                else
                                                {
                                                    cellDims[i] = dimensions[i].DimHref.ElementId() + ":" + dimensions[i].DomHref.ElementId();
                                                }
                                            }

                                            int val = 0;
                                            List<string> nhcList = new List<string>();
                                            List<DomainElement> dme = new List<DomainElement>();
                                            // Flattens the entry's dimension-to-domains map into
                                            // "dimension:domain" strings, one per domain, in the
                                            // same form as cellDims; dme and val are filled
                                            // alongside but only nhcList feeds the comparison.
                                            foreach (var dim in item.DimensionDomainHref)
                                            {
                                                foreach (var dom in dim.Value)
                                                {
                                                    DomainElement dm = new DomainElement();
                                                    dm.DimHref = dim.Key;
                                                    dm.DomHref = dom;
                                                    dme.Add(dm);
                                                    nhcList.Add(dim.Key.ToString().ElementId() + ":" + dom.ToString().ElementId());
                                                    val++;
                                                }



                                            }

                                            // The array sized by val is immediately replaced by
                                            // the ToArray result, so domArray's length is simply
                                            // nhcList's count.
                                            string[] domArray = new string[val];
                                            domArray = nhcList.ToArray();




                                            // Intersect yields distinct values, so the count
                                            // equals cellDims.Length only if every cell pair is
                                            // distinct and appears in the entry. Example: cellDims
                                            // {"A:x","B:y"} and domArray {"A:x","A:z","B:y"}
                                            // intersect to two items, matching length 2, so the
                                            // cell is found; a cell with no dimensions gives 0 ==
                                            // 0 and also matches.
                                            var commonElements = cellDims.Intersect(domArray);

                                            if (commonElements.Count() == cellDims.Length)
                                            {
                                                found = true;
                                            }

                                            if (found)
                                            {
                                                // UnlockAllSheets is called with this sheet's name
                                                // before the cell's Locked flag, fill and value are
                                                // changed, and again for each matched cell.
                                                Startup.UnlockAllSheets(worksheet.Name);
                                                primaryCell.Locked = true;
                                                primaryCell.Interior.ColorIndex = 15;
                                                primaryCell.Interior.Pattern = Excel.XlPattern.xlPatternSolid;
                                                // The matched cell's value is cleared as well as
                                                // greyed, and the break stops checking further
                                                // entries for this cell.
                                                primaryCell.Value2 = null;
                                                break;
                                            }

                                        }
                                    }
                                }

                            }

                        }
                    }
                }

            }
            catch (Exception ex) { iFileCustom.Utility.ApplicationLog.WriteLog(ex); }
        }

        /// <summary>
        /// Same outcome as SetNotAllReferences, but reads element and domain info from header cells
        /// and compares domain ids only, without the dimension part, and leaves matched values in
        /// place.
        /// </summary>
        public void SetNotAllReferencesold(String sheetName)
        {
            List<NotAllHypercubeData> lstNotAll = null;
            try
            {
                SheetDetails pSheetDetails = shtBl.GetSheetDetails(sheetName, true, true);
                List<LayoutDetails> layoutLst = pSheetDetails.Layouts;

                foreach (LayoutDetails layout in layoutLst)
                {
                    LayoutDetails layoutdetail = layout;

                    if (!string.IsNullOrEmpty(layoutdetail.LayoutHycHref))
                    {
                        lstNotAll = taxMang.GetNotAllElementHycHref(layoutdetail.LayoutHycHref);
                    }
                    else
                    {
                        lstNotAll = CommonData.lstNotAll;
                    }

                    if (lstNotAll == null || lstNotAll.Count == 0)
                    {
                        continue;
                    }
                    SheetDetails pSheet = new SheetDetails(sheetName);
                    Excel.Worksheet worksheet = (Excel.Worksheet)CommonData._WORKBOOK.Sheets[pSheet.SheetName];
                    // These three values are computed for each layout; only the orientation test
                    // uses primaryplaceholder, and the loops call GetLeftPrimaryCol and
                    // GetTopPrimaryRow again.
                    Placeholder primaryplaceholder = layoutdetail.GetPrecedencePlaceholder("#PRIM#");
                    string leftPrimaryCol = layoutdetail.GetLeftPrimaryCol();
                    int topPrimaryRow = layoutdetail.GetTopPrimaryRow();
                    // A vertical primary placeholder means primary elements sit down the left
                    // primary column, one per row; otherwise they sit across the top primary row,
                    // one per column.
                    if (layoutdetail.IsPlaceholderVertical(primaryplaceholder))
                    {


                        for (int pcolRow = layoutdetail.TablePlaceholder.StartRow; pcolRow <= layoutdetail.TablePlaceholder.EndRow; pcolRow++)
                        {

                            // Empty primary cells are skipped; a non-empty value is parsed by
                            // SetElHrfLabRol to get the element href.
                            string cellValue = Convert.ToString(worksheet.Range[layoutdetail.GetLeftPrimaryCol() + pcolRow].Value2);
                            if (!string.IsNullOrEmpty(cellValue))
                            {
                                PrimaryElement prel = new PrimaryElement();
                                prel.SetElHrfLabRol(cellValue);
                                for (int i = 0; i < lstNotAll.Count; i++)
                                {


                                    // Entries are matched to the row's element by ElementId of
                                    // both hrefs, not by full href equality.
                                    if (prel.ElHref.ElementId() == lstNotAll[i].ElementHref.ElementId())
                                    {


                                        for (int pcolPhlr = ((int)layoutdetail.TablePlaceholder.StartCol.Asc()); pcolPhlr <= (int)layoutdetail.TablePlaceholder.EndCol.Asc(); pcolPhlr++)
                                        {

                                            // The domain header for each column is read from the
                                            // top domain row; columns with an empty header are
                                            // skipped.
                                            string integerCellValue = Convert.ToString(worksheet.Range[pcolPhlr.Chr() + layoutdetail.GetTopDomainRow()].Value2);
                                            if (string.IsNullOrEmpty(integerCellValue))
                                                continue;

                                            DomainElement domEl = new DomainElement();
                                            List<DomainElement> domListcopy = DomainElement.GetDomainList(integerCellValue);
                                            string[] cellDims = new string[domListcopy.Count];
                                            for (int j = 0; j < domListcopy.Count; j++)
                                            {
                                                // A missing domain becomes "0", so it only matches
                                                // if some entry domain also gives "0".
                                                if (domListcopy[j].DomHref == null)
                                                {
                                                    cellDims[j] = "0";
                                                }
                                                else
                                                {
                                                    cellDims[j] = domListcopy[j].DomHref.ElementId();
                                                }


                                            }
                                            int val = 0;
                                            List<string> nhcList = new List<string>();
                                            // Only domain ids are collected here, so a domain
                                            // shared by two dimensions counts for either.
                                            foreach (var dim in lstNotAll[i].DimensionDomainHref)
                                            {


                                                foreach (var dom in dim.Value)
                                                {
                                                    nhcList.Add(dom.ToString().ElementId());
                                                    val++;
                                                }
                                            }
                                            string[] domArray = new string[val];
                                            domArray = nhcList.ToArray();
                                            var commonElements = cellDims.Intersect(domArray);



                                            // Same distinct-subset test as in SetNotAllReferences:
                                            // every domain in the header must appear among the
                                            // entry's domains.
                                            if (commonElements.Count() == cellDims.Length)
                                            {
                                                Startup.UnlockAllSheets(worksheet.Name);
                                                Excel.Range primaryCell = (Excel.Range)worksheet.Range[pcolPhlr.Chr() + pcolRow];

                                                primaryCell.Locked = true;
                                                // Color and then ColorIndex 15 are both assigned to
                                                // the fill, with a solid pattern; unlike
                                                // SetNotAllReferences the value is kept and no break
                                                // occurs, so one cell can be processed once per
                                                // matching entry.
                                                primaryCell.Interior.Color = GenerateFormat.Level0Color;
                                                primaryCell.Interior.ColorIndex = 15;
                                                primaryCell.Interior.Pattern = Excel.XlPattern.xlPatternSolid;

                                            }



                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Horizontal case: the column loop comes first and each column's primary
                        // element is read from the top primary row.
                        for (int pcolPhlr = ((int)layoutdetail.TablePlaceholder.StartCol.Asc()); pcolPhlr <= (int)layoutdetail.TablePlaceholder.EndCol.Asc(); pcolPhlr++)
                        {
                            string cellValue = Convert.ToString(worksheet.Range[pcolPhlr.Chr() + layoutdetail.GetTopPrimaryRow()].Value2);
                            if (!string.IsNullOrEmpty(cellValue))
                            {
                                PrimaryElement prel = new PrimaryElement();
                                prel.SetElHrfLabRol(cellValue);
                                for (int i = 0; i < lstNotAll.Count; i++)
                                {
                                    if (prel.ElHref.ElementId() == lstNotAll[i].ElementHref.ElementId())
                                    {
                                        // For each row of the table the domain header is read from
                                        // GetTopDomainRow of the current column, so the same
                                        // header string is compared on every row of that column.
                                        for (int pcolRow = layoutdetail.TablePlaceholder.StartRow; pcolRow <= layoutdetail.TablePlaceholder.EndRow; pcolRow++)
                                        {
                                            string integerCellValue = Convert.ToString(worksheet.Range[pcolPhlr.Chr() + layoutdetail.GetTopDomainRow()].Value2);
                                            if (string.IsNullOrEmpty(integerCellValue))
                                                continue;

                                            DomainElement domEl = new DomainElement();
                                            List<DomainElement> domListcopy = DomainElement.GetDomainList(integerCellValue);
                                            string[] cellDims = new string[domListcopy.Count];
                                            for (int j = 0; j < domListcopy.Count; j++)
                                            {
                                                if (domListcopy[j].DomHref == null)
                                                {
                                                    cellDims[j] = "0";
                                                }
                                                else
                                                {
                                                    cellDims[j] = domListcopy[j].DomHref.ElementId();
                                                }

                                            }
                                            int val = 0;
                                            List<string> nhcList = new List<string>();
                                            foreach (var dim in lstNotAll[i].DimensionDomainHref)
                                            {


                                                foreach (var dom in dim.Value)
                                                {
                                                    nhcList.Add(dom.ToString().ElementId());
                                                    val++;
                                                }
                                            }

                                            string[] domArray = new string[val];
                                            domArray = nhcList.ToArray();

                                            var commonElements = cellDims.Intersect(domArray);


                                            // On a match the cell at the current column and row is
                                            // locked and shaded exactly as in the vertical branch.
                                            if (commonElements.Count() == cellDims.Length)
                                            {
                                                Startup.UnlockAllSheets(worksheet.Name);
                                                Excel.Range primaryCell = (Excel.Range)worksheet.Range[pcolPhlr.Chr() + pcolRow];

                                                primaryCell.Locked = true;
                                                primaryCell.Interior.Color = GenerateFormat.Level0Color;
                                                primaryCell.Interior.ColorIndex = 15;
                                                primaryCell.Interior.Pattern = Excel.XlPattern.xlPatternSolid;

                                            }



                                        }
                                    }
                                }
                            }
                        }



                    }
                }

            }
            catch (Exception ex) { iFileCustom.Utility.ApplicationLog.WriteLog(ex); }
        }

        /// <summary>
        /// Runs the whole pass through GetNegativeHyperCubeDetails and discards its returned list;
        /// the extra try/catch logs anything thrown outside the inner handlers.
        /// </summary>
        public void ApplyNotAllToSheets()
        {
            try
            {

                GetNegativeHyperCubeDetails();

            }
            catch (Exception ex) { iFileCustom.Utility.ApplicationLog.WriteLog(ex); }
        }

    }
}
