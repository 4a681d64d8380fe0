/*
 * Reads per-sheet table-copy settings from TableCopy.xml into CommonData.tblcpydetails and uses
 * them to grow or shrink repeated groups of layouts on Excel worksheets through interop.
 * copydefaulttable loads the settings and, for each entry flagged isfromScoping "true", finds a
 * copy count in the scoping-question XML and calls CopyLayouts that many times; updatetableLayouts
 * later adds or removes sets by the difference between an old count and a new one. CopyLayouts
 * pastes the template group below the last layout, renames the pasted duplicates, clears their
 * data through ClearLayoutData and registers their datapoints in the line-items sheet through
 * CopyCellWiseMapping. Removal goes through getlayouttoDelete, which relies on the set grouping
 * built by getlaoutset, and DeleteCellWiseMapping. The methods that look up a sheet's entry need
 * tblcpydetails filled first, and sheets are unlocked around each edit and relocked afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using iFile.Classes;
namespace ZenvaNia.Classes
{
    /// <summary>
    /// Each instance is one sheet entry from the settings file: the sheet, its template layout
    /// names, the scoping flag and question ID, and layouts to ignore; getlaoutset reuses the type
    /// to describe sets of layouts.
    /// </summary>
    class CopyTable
    {
        private string _sheetname;
        /// <summary>
        /// Template layout names in the order given in the settings; the first and last entries
        /// mark the span that CopyLayouts copies.
        /// </summary>
        private List<string> _layouts;
        /// <summary>
        /// Compared against the exact string "true" by copydefaulttable and updatetableLayouts.
        /// </summary>
        private string _isfromScoping;
        /// <summary>
        /// Matched against the ID attribute of item elements in the scoping-question XML to find
        /// the copy count.
        /// </summary>
        private string _scopingid;
        /// <summary>
        /// Layout names excluded from counting and grouping in CopyLayouts, getlaoutset and
        /// getlayouttoDelete; null when the settings entry has no skipLayout attribute.
        /// </summary>
        private List<string> _layoutskip;
        
        /// <summary>
        /// Worksheet name for settings entries; in lists returned by getlaoutset it instead holds
        /// the zero-based set index as text, which callers parse back with Convert.ToInt32.
        /// </summary>
        public string SheetName
       {
           set 
           {
               _sheetname = value;
           }
           get 
           { 
               return _sheetname; 
           }
       }
        public List<string> layouts
        {
            set 
            {
                _layouts = value;
            }
            get 
            { 
                return _layouts; 
            }
        }
        public string isfromScoping
        {
            set
            {
                _isfromScoping = value;
            }
            get
            {
                return _isfromScoping;
            }
        } 
        public string scopingID
        {
            set
            {
                _scopingid =value;
            }
            get
            {
                return _scopingid;
            }
        }
        /// <summary>
        /// Key start column of the copied table, optional attribute cell_kstart.
        /// </summary>
        public string cell_kstart { get; set; }
        public List<string> skipLayout
        {
            set
            {
                _layoutskip = value;
            }
            get
            {
                return _layoutskip;
            }
        }
        /// <summary>
        /// Copy The layouts and Paste to new Empty Layouts.
        /// </summary>
        /// <param name="objSheet"></param>
        /// <param name="row"></param>
        public static void CopyLayouts(Microsoft.Office.Interop.Excel.Worksheet objSheet, int row,string col)
        {
            // Any failure is logged and rethrown, so callers such as copydefaulttable see it.
            try
            {
                iFile.Classes.LayoutDetails lytDetTempStart = null;
                iFile.Classes.LayoutDetails lytDetTempEnd = null;
                iFile.Project.FormA.StartUpMetaData mdata = new iFile.Project.FormA.StartUpMetaData();

                mdata.ReadStartUpDetails();
             
                iFile.Classes.SheetEditorBL sheetDetails = new iFile.Classes.SheetEditorBL();
                iFile.Classes.SheetDetails shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
                List<ZenvaNia.Classes.CopyTable> allData = iFile.Classes.CommonData.tblcpydetails;
                // First() throws when the sheet has no settings entry; the catch below logs and
                // rethrows that.
                List<string> layoutNames = allData.Where(f => f.SheetName.Trim().ToString() == objSheet.Name.Trim().ToString()).Select(f => f.layouts).First();
                int layoutMaxCol = 0;
                List<string> lstNewLayouts = new List<string>();
                List<iFile.Classes.LayoutDetails> allLayouts = new List<LayoutDetails>();
                // On a sheet with no layouts nothing is copied.
                if (shtDetails.Layouts != null && shtDetails.Layouts.Count>0)
                {
                    foreach (iFile.Classes.LayoutDetails layoutDet in shtDetails.Layouts)
                    {
                        iFile.Classes.LayoutDetails lytDetTemp = layoutDet;
                        // The first template name marks where copying starts and the last marks
                        // where it ends; with a one-name template both are the same name, so the
                        // else branch never matches and the fallback below applies.
                        if (lytDetTemp.LayoutName == layoutNames[0])
                        {
                            lytDetTempStart = lytDetTemp;
                        }
                        else
                            if (lytDetTemp.LayoutName == layoutNames[layoutNames.Count - 1])
                            {
                                lytDetTempEnd = lytDetTemp;
                            } 
                       
                        // Tracks the widest end column over every layout on the sheet, not just
                        // the template, so the copied block spans the full width.
                        if (layoutMaxCol < lytDetTemp.GetActualEndCol().Asc())
                        {
                            layoutMaxCol = lytDetTemp.GetActualEndCol().Asc();
                        }
                    }
                    // With no separate end layout, the copy ends at the start layout, and that
                    // layout's own end column replaces the sheet-wide maximum.
                    if (lytDetTempEnd == null)
                    {
                        lytDetTempEnd = lytDetTempStart;
                        layoutMaxCol = lytDetTempEnd.GetActualEndCol().Asc();
                    }
                    // The sheet is unlocked before the insert and relocked near the end of this
                    // method.
                    iFile.Package.Startup startup = new iFile.Package.Startup();
                    startup.UnlockAllSheets(objSheet.Name);
                    objSheet.Activate();
                    // The copied block runs from the start layout's top-left cell to the widest
                    // column at five rows below the end layout, so the gap after the template is
                    // copied too; an end layout finishing at row 30 gives a block ending at row
                    // 35.
                    int endrow = lytDetTempEnd.GetActualEndRow() + 5;
                    Microsoft.Office.Interop.Excel.Range copyRange = objSheet.get_Range(lytDetTempStart.GetActualStartCol() + lytDetTempStart.GetActualStartRow().ToString(),
                (layoutMaxCol.Chr()).ToString()+endrow);
                    copyRange.Select();
                    copyRange.Copy(Type.Missing);

                    // Because the block was just copied, inserting at the target cell puts the
                    // copied cells there and shifts the existing cells down; copydefaulttable and
                    // updatetableLayouts pass the last layout's start column and a row five below
                    // its end.
                    Microsoft.Office.Interop.Excel.Range currentLocation =
                objSheet.get_Range(col + row, Type.Missing);
                    currentLocation.Insert(Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown);

                    iFile.Classes.LayoutEditorBL LayoutEditorBL = new iFile.Classes.LayoutEditorBL();
                    ZenvaNia.Classes.CopyTable tblNames  = iFile.Classes.CommonData.tblcpydetails.Find(f => f.SheetName.Trim().ToString() == objSheet.Name.Trim().ToString());
                    // Re-read because the insert moved and duplicated layouts; the same re-reading
                    // follows each later structural change.
                    shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
                    List<int> intValaues = new List<int>();
                    foreach (iFile.Classes.LayoutDetails templyt in shtDetails.Layouts)
                    {
                        // Each name is taken to be "Layout" followed by digits: Substring(6) drops
                        // that prefix, so any other name throws here. The highest number plus one
                        // seeds the names given to the copies.
                        intValaues.Add(Convert.ToInt32(templyt.LayoutName.Substring(6)));
                    }
                    int layoutNxtno = intValaues.Max() + 1;
                    int lytcount = 1;

                    // Layouts are counted in the order GetSheetDetails returns them, ignoring
                    // skipped ones; only those past the first layoutNames.Count positions can be
                    // renamed, and only while their name still occurs more than once, which tells
                    // pasted copies from originals. For example, template Layout1,Layout2 on a
                    // sheet with Layout1..Layout4 plus pasted Layout1,Layout2 renames the last two
                    // to Layout5 and Layout6.
                    foreach (iFile.Classes.LayoutDetails layoutDet in shtDetails.Layouts)
                    {
                        if (tblNames.skipLayout != null && tblNames.skipLayout.Contains(layoutDet.LayoutName))
                        {
                            // skipping the layout.
                        }
                        else
                        {
                            if (lytcount > layoutNames.Count)
                            {
                                if (shtDetails.Layouts.Where(f => f.LayoutName == layoutDet.LayoutName).Count() > 1)
                                {
                                    // A fresh ID and name are written back to the sheet, then the
                                    // layout's details are recalculated from its coordinates.
                                    layoutDet.LayoutID = System.Guid.NewGuid().ToString();
                                    layoutDet.LayoutName = "Layout" + layoutNxtno;
                                    layoutDet.WriteLayoutInformation(ref objSheet);
                                    lstNewLayouts.Add("Layout" + layoutNxtno);
                                    layoutNxtno++;
                                    iFile.Classes.LayoutDetails lytDet = layoutDet;
                                    LayoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref objSheet, ref lytDet, true);
                                }
                            }
                            lytcount++;
                        }
                    }
                    #region Delete If a content if any
                    iFile.Classes.SheetDetails sheetDtl = sheetDetails.GetSheetDetails(objSheet.Name, true, true);
                    if (sheetDtl.Layouts != null && sheetDtl.Layouts.Count > 0)
                    {
                        // Reversed so that, with layouts listed top to bottom, rows deleted while
                        // clearing a lower copy do not shift the coordinates of copies still to be
                        // cleared above it.
                        sheetDtl.Layouts.Reverse();
                        foreach (iFile.Classes.LayoutDetails layoutdtl in sheetDtl.Layouts)
                        {
                            iFile.Classes.LayoutDetails lytDet = layoutdtl;
                            if (lstNewLayouts.Contains(lytDet.LayoutName))
                            {
                                ClearLayoutData(objSheet, lytDet);
                            }
                        }
                        // Re-read because clearing can delete rows and move the copies;
                        // CopyCellWiseMapping needs their current start rows.
                        sheetDtl = sheetDetails.GetSheetDetails(objSheet.Name, true, true);
                        CopyCellWiseMapping(objSheet, lstNewLayouts, sheetDtl.Layouts);
                    }
                    #endregion

                    #region Hide Region if Tables equals 2
                    // Only for two-layout templates, on any sheet except FIM1100. An odd-numbered
                    // layout records the row after its table, and the next even-numbered layout
                    // hides from there to the row above the end of its #TblHeadPlc# placeholder,
                    // plus the row just above its own table. For example, Layout1's table ending
                    // at row 20 and Layout2's header ending at row 26 with its table at row 30
                    // hide rows 21 to 25 and row 29.
                    if (layoutNames.Count == 2 && objSheet.Name != "FIM1100")
                    {
                        // Any error while hiding is swallowed, so the formula update and relocking
                        // still run.
                        try
                        {
                            sheetDtl = sheetDetails.GetSheetDetails(objSheet.Name, true, true);
                            if (sheetDtl != null && sheetDtl.Layouts.Count > 0)
                            {
                                int hideStartRow = 0;
                                int hideEndRow = 0;
                                foreach (iFile.Classes.LayoutDetails layout in sheetDtl.Layouts)
                                {
                                    iFile.Classes.LayoutDetails lytDet = layout;
                                    string layoutNoText = lytDet.LayoutName.Replace("Layout", string.Empty);
                                    int layoutNo = Convert.ToInt32(layoutNoText);
                                    if (layoutNo % 2 == 0)
                                    {
                                        List<iFile.iFileCore.Classes.Placeholder> tblHeadPlc = lytDet.GetPlaceholderInRegion("#TblHeadPlc#", PlaceholderType.Top);
                                        if (tblHeadPlc != null && tblHeadPlc.Count > 0)
                                        {
                                            iFile.iFileCore.Classes.Placeholder headPh = tblHeadPlc[0];
                                            if (headPh != null)
                                            {
                                                hideEndRow = headPh.EndRow - 1;
                                            }
                                        }
                                        objSheet.get_Range("A" + hideStartRow, "A" + hideEndRow).RowHeight = 0;
                                        objSheet.get_Range("A" + (lytDet.TablePlaceholder.StartRow - 1), "A" + (lytDet.TablePlaceholder.StartRow - 1)).RowHeight = 0;
                                        // Reset so the next odd/even pair starts from nothing.
                                        hideStartRow = 0;
                                        hideEndRow = 0;
                                    }
                                    else
                                    {
                                        hideStartRow = lytDet.TablePlaceholder.EndRow + 1;
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    #endregion

                    // Acts only on one named sheet, using the names of the layouts created in this
                    // call.
                    ChangeFormulaInTable(objSheet, lstNewLayouts);

                    startup.LockAllSheets(objSheet.Name);

                    // Selecting A1 moves the selection off the copied block.
                    Microsoft.Office.Interop.Excel.Range resRange = objSheet.get_Range("A1", "A1");
                    resRange.Select();
                }
            }

            catch (Exception ex)
            {
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adjusts a total formula on the SUP1200-Shareholders sheet only, when exactly three
        /// layouts were just created. The layout whose number is a multiple of three (held in
        /// fisrtLytDet) has its formula cell, one column left of its table's end column in the
        /// table's first row, rewritten so every "$14" becomes a row two below the start of the
        /// table of the layout numbered two lower (held in thirdLytDet). For example,
        /// Layout7..Layout9 with Layout7's table starting at row 40 turns "$14" into "$42". Any
        /// error is swallowed.
        /// </summary>
        private static void ChangeFormulaInTable(Microsoft.Office.Interop.Excel.Worksheet objSheet, List<string> lstNewLayouts)
        {
            try
            {
                if (objSheet.Name == "SUP1200-Shareholders")
                {

                    iFile.Classes.SheetEditorBL sheetDetails = new iFile.Classes.SheetEditorBL();
                    iFile.Classes.SheetDetails shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, true);
                    if (shtDetails != null && shtDetails.Layouts.Count > 0)
                    {
                        List<iFile.Classes.LayoutDetails> lstNewLayoutDets = new List<LayoutDetails>();

                        //get the newly added layout details
                        foreach (iFile.Classes.LayoutDetails layoutDet in shtDetails.Layouts)
                        {
                            iFile.Classes.LayoutDetails lytDet = layoutDet;
                            if (lstNewLayouts.Contains(lytDet.LayoutName))
                            {
                                lstNewLayoutDets.Add(lytDet);
                            }
                        }

                        if (lstNewLayoutDets != null && lstNewLayoutDets.Count == 3)
                        {
                            iFile.Classes.LayoutDetails fisrtLytDet = null;
                            iFile.Classes.LayoutDetails thirdLytDet = null;
                            int firstLytCnt = 0;
                            //find the third newlayout
                            foreach (iFile.Classes.LayoutDetails lytDet in lstNewLayoutDets)
                            {
                                iFile.Classes.LayoutDetails lytDetTemp = lytDet;
                                int lytDetNo = Convert.ToInt32(lytDetTemp.LayoutName.Replace("Layout", string.Empty));
                                if (lytDetNo % 3 == 0)
                                {
                                    fisrtLytDet = lytDetTemp;
                                    firstLytCnt = (lytDetNo - 2);
                                    thirdLytDet = lstNewLayoutDets.Find(p => p.LayoutName == "Layout" + firstLytCnt.ToString());
                                    break;
                                }
                            }

                            if (fisrtLytDet != null && thirdLytDet != null)
                            {

                                string formulaCol = (fisrtLytDet.TablePlaceholder.EndCol.Asc() - 1).Chr();
                                Microsoft.Office.Interop.Excel.Range formulaRange = objSheet.get_Range(formulaCol + fisrtLytDet.TablePlaceholder.StartRow, Type.Missing);
                                string formulaText = string.Empty;
                                // A cell whose Formula cannot be read leaves formulaText empty,
                                // which skips the rewrite.
                                try
                                {
                                    formulaText = formulaRange.Formula.ToString();
                                }
                                catch
                                {
                                }

                                if (!string.IsNullOrEmpty(formulaText))
                                {
                                    //change ref as per 3rd new layout
                                    string lastTotalRowNo = (thirdLytDet.TablePlaceholder.StartRow + 2).ToString();
                                    // The replacement is plain text substitution over the whole
                                    // formula string.
                                    formulaText = formulaText.Replace("$14", "$" + lastTotalRowNo);

                                    formulaRange.Formula = formulaText;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Clear the region of the layout
        /// </summary>
        /// <param name="objSheet"></param>
        /// <param name="lytDet"></param>
        private static void ClearLayoutData(Microsoft.Office.Interop.Excel.Worksheet objSheet, iFile.Classes.LayoutDetails lytDet)
        {
            // Every error is swallowed, so a failure part way leaves the layout partly cleared.
            try
            {
                // A layout with a #TYPDIM# placeholder on its left has its table cut back to a
                // single row.
                List<iFile.iFileCore.Classes.Placeholder> typDimLeft = lytDet.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);

                if (typDimLeft != null && typDimLeft.Count > 0)
                {
                    int trStartRow = lytDet.TablePlaceholder.StartRow;
                    int trEndRow = lytDet.TablePlaceholder.EndRow;
                    if (trStartRow != trEndRow)
                    {
                        // Rows are deleted from the bottom up to, but not including, the first
                        // table row, so each deletion leaves the rows still to go at their
                        // original numbers; a table on rows 10 to 14 loses rows 14, 13, 12 and 11.
                        for (int i = trEndRow; i > trStartRow; i--)
                        {
                            Microsoft.Office.Interop.Excel.Range remRow = objSheet.get_Range(lytDet.GetActualStartCol() + i, Type.Missing);
                            remRow.EntireRow.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
                        }

                        //Recalculate Layout details
                        LayoutEditorBL layoutEditor = new LayoutEditorBL();
                        // lytDet is refreshed here so the steps below use the shortened table's
                        // coordinates.
                        layoutEditor.GetLayoutDetailsFromLayoutCordinates(ref objSheet, ref lytDet, true);
                    }
                }

                

                // Top #TYPDIM# labels are cleared unless they hold a formula.
                List<iFile.iFileCore.Classes.Placeholder> typDimTop = lytDet.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Top);

                if (typDimTop != null && typDimTop.Count > 0)
                {
                    foreach (iFile.iFileCore.Classes.Placeholder ph in typDimTop)
                    {
                        // A placeholder spanning several columns is cleared cell by cell along its
                        // start row; a single-column one is handled as one range from its start
                        // cell to its end cell.
                        if (ph.StartCol != ph.EndCol)
                        {
                            for (int i = ph.StartCol.Asc(); i <= ph.EndCol.Asc(); i++)
                            {
                                Microsoft.Office.Interop.Excel.Range typLabelRange = objSheet.get_Range(i.Chr() + ph.StartRow, Type.Missing);
                                string typLabelText = string.Empty;
                                // A cell whose Formula cannot be read is treated as having no
                                // formula and is cleared.
                                try
                                {
                                    typLabelText = typLabelRange.Formula.ToString();
                                }
                                catch
                                {
                                }

                                if (typLabelText.StartsWith("="))
                                {
                                }
                                else
                                {
                                    typLabelRange.Value2 = null;
                                }
                            }
                        }
                        else
                        {
                            Microsoft.Office.Interop.Excel.Range typLabelRange = objSheet.get_Range(ph.StartCol + ph.StartRow, ph.EndCol + ph.EndRow);
                            string typLabelText = string.Empty;
                            try
                            {
                                typLabelText = typLabelRange.Formula.ToString();
                            }
                            catch
                            {
                            }

                            if (typLabelText.StartsWith("="))
                            {
                            }
                            else
                            {
                                typLabelRange.Value2 = null;
                            }
                        }
                    }
                }

                // Each table cell is cleared unless it is a formula cell with fill ColorIndex 37,
                // holds its default value, or is grayed out, as judged by CheckPrimaryElement.
                for (int rrow = lytDet.TablePlaceholder.StartRow; rrow <= lytDet.TablePlaceholder.EndRow; rrow++)
                {
                    for (int rcol = lytDet.TablePlaceholder.StartCol.Asc(); rcol <= lytDet.TablePlaceholder.EndCol.Asc(); rcol++)
                    {
                        Microsoft.Office.Interop.Excel.Range cellRange = objSheet.get_Range(rcol.Chr() + rrow, Type.Missing);
                        string tempVal = string.Empty;
                        try
                        {
                            tempVal = cellRange.Formula.ToString();
                        }
                        catch
                        {
                        }
                        if (tempVal.StartsWith("=") && (int)cellRange.Interior.ColorIndex == 37)
                        {
                            continue;
                        }
                        if (!iFile.Package.CheckPrimaryElement.IsCurrentCellWithDefaultValue(rcol.Chr(), rrow, ref objSheet) && !iFile.Package.CheckPrimaryElement.IsCurrentCellGrayout(rcol.Chr(), rrow, ref objSheet))
                        {
                            cellRange.Value2 = null;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds one CopyTable per child of the root element whose name attribute equals the
        /// return code from the startup metadata; a missing file or no match gives an empty list.
        /// The name, layouts, isfromScoping and ID attributes are read through .Value, so a child
        /// lacking any of them throws to the caller, while cell_kstart uses the cast that yields
        /// null when absent.
        /// </summary>
        public static List<ZenvaNia.Classes.CopyTable> getDetailToCopyTable(iFile.Project.FormA.StartUpMetaData mdata)
        { 
            List<ZenvaNia.Classes.CopyTable> lsttable = new List<CopyTable>();

            if (File.Exists(iFile.Classes.CommonData.FolderSettingsPath + "TableCopy.xml"))
            {
                XDocument xdoc = XDocument.Load(iFile.Classes.CommonData.FolderSettingsPath + "TableCopy.xml");

                foreach (XElement attribute in xdoc.Root.Elements())
                {
                    if (attribute.Attribute("name").Value.Trim().ToString() == mdata.Returncode)
                    {
                        foreach (var shtname in attribute.Elements())
                        {
                            List<string> lyt = new List<string>();
                            // Split keeps each item as written between commas; only the whole
                            // attribute is trimmed, so names must have no spaces after the commas
                            // to match layout names exactly.
                            lyt.AddRange(shtname.Attribute("layouts").Value.Trim().ToString().Split(','));
                            CopyTable tempcpy = new CopyTable();
                            tempcpy.SheetName = shtname.Attribute("name").Value.Trim().ToString();
                            tempcpy.layouts = lyt;
                            tempcpy.isfromScoping = shtname.Attribute("isfromScoping").Value.Trim().ToString();
                            tempcpy.scopingID = shtname.Attribute("ID").Value.Trim().ToString();
                            tempcpy.cell_kstart = (string)shtname.Attribute("cell_kstart");
                            // skipLayout stays null when the attribute is missing; every caller
                            // checks for null before using it.
                            if (shtname.Attribute("skipLayout") != null)
                            {
                                List<string> skiplyt = new List<string>();
                                skiplyt.AddRange(shtname.Attribute("skipLayout").Value.Trim().ToString().Split(','));
                                tempcpy.skipLayout = skiplyt;
                            }
                            lsttable.Add(tempcpy);
                        }
                    }
                }
            }
            return lsttable;
        }


        /// <summary>
        /// Get Layoutnames of the sheet for which the default is retrieved in first list.
        /// </summary>
        /// <param name="objSheet"></param>
        /// <returns></returns>
        public static List<CopyTable> getlaoutset(Microsoft.Office.Interop.Excel.Worksheet objSheet)
        {

            iFile.Classes.SheetEditorBL sheetDetails = new iFile.Classes.SheetEditorBL();
            iFile.Classes.SheetDetails shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
            // First() throws when the sheet has no settings entry.
            List<string> layoutNames = iFile.Classes.CommonData.tblcpydetails.Where(f => f.SheetName.Trim().ToString() == objSheet.Name.Trim().ToString()).Select(f => f.layouts).First();
            List<CopyTable> lstsetlayout = new List<CopyTable>();
            // The number of sets is the total layout count divided by the template size, rounded
            // down, with skipped layouts still counted in the total.
            int totalSet = shtDetails.Layouts.Count / layoutNames.Count;
            int layoutNo = 1;
            // Each set takes, in sheet order, the first layoutNames.Count layouts that are neither
            // skipped nor already in an earlier set. For example, template Layout1,Layout2 on a
            // sheet with Layout1..Layout6 gives set "0" = Layout1,Layout2, "1" = Layout3,Layout4
            // and "2" = Layout5,Layout6.
            for (int set = 1; set <= totalSet; set++)
            {
                List<string> sheetLayouts = new List<string>();
                foreach (iFile.Classes.LayoutDetails lytd in shtDetails.Layouts)
                {
                    ZenvaNia.Classes.CopyTable tblNames = iFile.Classes.CommonData.tblcpydetails.Find(f => f.SheetName.Trim().ToString() == objSheet.Name.Trim().ToString());
                    if (tblNames.skipLayout != null && tblNames.skipLayout.Contains(lytd.LayoutName))
                    {
                        // skipping the layout.
                    }
                    else
                    {
                        // Once the set is full, the remaining layouts are passed over.
                        if (layoutNo > layoutNames.Count) { continue; }
                        if (lstsetlayout.Where(f => f.layouts.Contains(lytd.LayoutName)).Count() == 0)
                        {
                            sheetLayouts.Add(lytd.LayoutName);
                            layoutNo++;
                        }
                    }
                }
                layoutNo = 1;
                // The set index is stored in SheetName as zero-based text so callers can index
                // this list with it.
                lstsetlayout.Add(new CopyTable { SheetName = (set - 1).ToString(), layouts = sheetLayouts });
            }
            return lstsetlayout;
        }
        /// <summary>
        /// Provides List of layout to delete in odrder to get number of copied layout are same as in template
        /// </summary>
        /// <param name="objSheet"></param>
        /// <returns></returns>
        public static List<iFile.Classes.LayoutDetails> getlayouttoDelete(Microsoft.Office.Interop.Excel.Worksheet objSheet,int row,string col,iFile.Classes.LayoutDetails lydet)
        {
            // Returns the layouts in the same set as lydet, leaving out template and skipped
            // layouts, so the template set itself yields an empty list. Errors are logged and
            // yield the list built so far.
            List<iFile.Classes.LayoutDetails> layoutList = new List<iFile.Classes.LayoutDetails>();
            try
            {
                iFile.Classes.SheetEditorBL sheetDetails = new iFile.Classes.SheetEditorBL();
                iFile.Classes.SheetDetails shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
                List<string> layoutNames = iFile.Classes.CommonData.tblcpydetails.Where(f => f.SheetName.Trim().ToString() == objSheet.Name.Trim().ToString()).Select(f => f.layouts).First();
                List<ZenvaNia.Classes.CopyTable> lstsetlayout = getlaoutset(objSheet);
                List<iFile.Classes.LayoutDetails> allLayouts = shtDetails.Layouts;
                iFile.Classes.LayoutEditorBL LayoutEditorBL = new iFile.Classes.LayoutEditorBL();
                // First() throws when lydet is in no set; the catch then returns an empty list.
                string actuallySet = lstsetlayout.Where(f => f.layouts.Contains(lydet.LayoutName)).Select(f => f.SheetName).First();
                ZenvaNia.Classes.CopyTable tblNames = iFile.Classes.CommonData.tblcpydetails.Find(f => f.SheetName.Trim().ToString() == objSheet.Name.Trim().ToString());
                //get all layouts
                foreach (iFile.Classes.LayoutDetails lytDetail in shtDetails.Layouts)
                {
                    if (tblNames.skipLayout != null && tblNames.skipLayout.Contains(lytDetail.LayoutName))
                    {
                        // skipping the layout.
                    }
                    else
                    {
                        if (!(layoutNames.Contains(lytDetail.LayoutName)))
                        {
                            // With the sets from getlaoutset's example, passing Layout6 finds set
                            // "2" and returns Layout5 and Layout6.
                            if (lstsetlayout[Convert.ToInt32(actuallySet)].layouts.Contains(lytDetail.LayoutName))
                            {
                                layoutList.Add(lytDetail);
                            }
                        }
                    }
                }
                return layoutList;
            }
            catch (Exception ex)
            {
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(ex);
                return layoutList;
            }
        }
        /// <summary>
        /// Loads the settings for the current return code into CommonData.tblcpydetails, which the
        /// sheet-name lookups in this class read, then adds layout copies on each sheet flagged
        /// "true". The copy count is the value attribute of the first item whose ID matches the
        /// entry's scopingID; when no item matches, one copy is made, and a count of 0 makes none.
        /// Errors are logged and not rethrown, ending processing of later entries.
        /// </summary>
        public static void copydefaulttable(iFile.Project.FormA.StartUpMetaData mdata)
        {
            try
            {
               
                iFile.Classes.CommonData.tblcpydetails = getDetailToCopyTable(mdata);


                foreach (ZenvaNia.Classes.CopyTable temp in iFile.Classes.CommonData.tblcpydetails)
                {
                    // for sheet wise.
                    if (temp.isfromScoping == "true")
                    {
                        Microsoft.Office.Interop.Excel.Worksheet objSheet =
                iFile.Classes.CommonData._WORKBOOK.Application.Sheets[temp.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                      
                        iFile.Classes.SheetEditorBL sheetDetails = new iFile.Classes.SheetEditorBL();
                        iFile.Classes.SheetDetails shtDetails = null;
                        using (XmlReader reader = XmlReader.Create(new StringReader(mdata.ScopingQuestion)))
                        {
                            string Noofcopies = string.Empty;
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "item")
                                {
                                    reader.MoveToAttribute("ID");
                                    if (reader.Value == temp.scopingID)
                                    {
                                        reader.MoveToAttribute("value");
                                        Noofcopies = reader.Value;
                                        // Only the first matching item is used.
                                        break;
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(Noofcopies))
                            {
                                // Each pass re-reads the sheet and pastes below whatever is now
                                // the last layout, so copies stack in order.
                                for (int i = 0; i < Convert.ToInt32(Noofcopies); i++)
                                {
                                    shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
                                    int rowcnt = 0;
                                    string col = string.Empty;
                                    if (shtDetails.Layouts != null && shtDetails.Layouts.Count > 0)
                                    {
                                        // The new block goes five rows below the last layout's
                                        // end, in that layout's start column.
                                        rowcnt = shtDetails.Layouts[shtDetails.Layouts.Count - 1].GetActualEndRow() + 5;
                                        col = shtDetails.Layouts[shtDetails.Layouts.Count - 1].GetActualStartCol();
                                        CopyLayouts(objSheet, rowcnt, col);
                                    }
                                }
                            }
                            else
                            {
                                shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
                                int rowcnt = 0;
                                string col = string.Empty;
                                if (shtDetails.Layouts != null && shtDetails.Layouts.Count > 0)
                                {
                                    rowcnt = shtDetails.Layouts[shtDetails.Layouts.Count - 1].GetActualEndRow() + 5;
                                    col = shtDetails.Layouts[shtDetails.Layouts.Count - 1].GetActualStartCol();
                                    CopyLayouts(objSheet, rowcnt, col);
                                }
                            }
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(ex);
            }
        }

        /// <summary>
        /// Reconciles the number of copied sets with a changed scoping answer: oldvalue is the
        /// previous count (empty means 0) and the matching item's value is the new one. Going from
        /// 1 to 3 adds two copies through CopyLayouts; going from 3 to 1 removes two sets. Unlike
        /// copydefaulttable, reading does not stop at the first matching item. A value that is not
        /// a number throws, which is logged and ends processing of later entries.
        /// </summary>
        public static void updatetableLayouts(iFile.Project.FormA.StartUpMetaData mdata,string oldvalue)
        {
            try
            {
                foreach (ZenvaNia.Classes.CopyTable temp in iFile.Classes.CommonData.tblcpydetails)
                {
                    Microsoft.Office.Interop.Excel.Worksheet objSheet =
           iFile.Classes.CommonData._WORKBOOK.Application.Sheets[temp.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                    // for sheet wise.
                    if (temp.isfromScoping == "true")
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(mdata.ScopingQuestion)))
                        {
                            iFile.Classes.SheetEditorBL sheetDetails = null;
                            iFile.Classes.SheetDetails shtDetails = null;
                            while (reader.Read())
                            {
                                if (reader.NodeType == XmlNodeType.Element && reader.Name == "item")
                                {
                                    reader.MoveToAttribute("ID");
                                    if (reader.Value == temp.scopingID)
                                    {
                                        int previousset =0;
                                        if (!string.IsNullOrEmpty(oldvalue))
                                        {
                                            previousset = Convert.ToInt32(oldvalue);
                                        }
                                    
                                        reader.MoveToAttribute("value");
                                        string newSet = reader.Value;
                                        int diffVal = Convert.ToInt32(newSet) - previousset;
                                        if (diffVal > 0)
                                        {
                                            for (int i = 0; i < diffVal; i++)
                                            {
                                                sheetDetails = new iFile.Classes.SheetEditorBL();
                                                shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
                                                int rowcnt = 0;
                                                string col = string.Empty;
                                                if (shtDetails.Layouts != null && shtDetails.Layouts.Count > 0)
                                                {
                                                    rowcnt = shtDetails.Layouts[shtDetails.Layouts.Count - 1].GetActualEndRow() + 5;
                                                    col = shtDetails.Layouts[shtDetails.Layouts.Count - 1].GetActualStartCol();
                                                    CopyLayouts(objSheet, rowcnt, col);
                                                }
                                            }
                                       
                                        }
                                        else if (diffVal < 0)
                                        {
                                            sheetDetails = new iFile.Classes.SheetEditorBL();
                                            shtDetails = null; 
                                            // Each pass removes the set that contains the sheet's
                                            // last layout, so sets are removed from the end.
                                            for (int i = 0; i < diffVal*-1; i++)
                                            {
                                                shtDetails = sheetDetails.GetSheetDetails(objSheet.Name, true, false);
                                                int rowcnt = 0;
                                                string col = string.Empty;
                                                iFile.Classes.LayoutDetails lytDet = shtDetails.Layouts[shtDetails.Layouts.Count - 1];
                                                // getlayouttoDelete returns nothing when the last
                                                // layout belongs to the template set, so removal
                                                // stops once only the template remains.
                                                List<iFile.Classes.LayoutDetails> layoutList = getlayouttoDelete(objSheet, rowcnt, col, lytDet);
                                                if (layoutList.Count > 0)
                                                {
                                                    iFile.Classes.LayoutDetails fromLyt = null;
                                                    iFile.Classes.LayoutDetails toLyt = null;
                                                    fromLyt = layoutList[0];
                                                    toLyt = layoutList[layoutList.Count - 1];

                                                    // The range spans from the first layout of the set
                                                    // to the last; its line-item mappings are deleted,
                                                    // then the block itself, with the sheet unlocked for
                                                    // both.
                                                    Microsoft.Office.Interop.Excel.Range Rng = objSheet.get_Range(fromLyt.GetActualStartCol() + fromLyt.GetActualStartRow(), toLyt.GetActualEndCol() + toLyt.GetActualEndRow());
                                                    iFile.Package.Startup startup = new iFile.Package.Startup();
                                                    startup.UnlockAllSheets(objSheet.Name);
                                                    DeleteCellWiseMapping(objSheet, layoutList);
                                                    Rng.Delete(Microsoft.Office.Interop.Excel.XlDeleteShiftDirection.xlShiftUp);
                                                    startup.LockAllSheets(objSheet.Name);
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

            catch(Exception ex)
            {
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(ex);
            }
        }
        /// <summary>
        /// Calls the currency service, then reads the currencyShortName values under each
        /// CurrencyDetails element of the local currency file, in document order. A missing file
        /// gives an empty list, and any exception is swallowed, returning whatever was gathered
        /// before it.
        /// </summary>
        public static List<string> GetCurrencyDetails()
        {
            List<string> CurrencyList = new List<string>();
            try
            {
                XDocument xdoc = null;
                GetDetailsFromService cur = new GetDetailsFromService();
              
                cur.GetCurrencyDetails();
                if (File.Exists(Path.Combine(iFile.Classes.iFileConstants.Common_dir,
                                   iFile.Classes.iFileConstants.Currencydetails)))
                {
                    xdoc = XDocument.Load(Path.Combine(iFile.Classes.iFileConstants.Common_dir,
                                   iFile.Classes.iFileConstants.Currencydetails));
                }

                if (xdoc != null)
                {
                    foreach (XElement attribute in xdoc.Root.Elements("CurrencyDetails"))
                    {
                            foreach (XElement field in attribute.Elements())
                            {
                                if (field.Name == "currencyShortName")
                                {
                                    CurrencyList.Add(field.Value.ToString());
                                }
                            }
                    }

                }
            }
            catch
            {
            }
            return CurrencyList;
        }

        /// <summary>
        /// Writes CurrencyName into every column of each top #TYPDIM# placeholder of the layout,
        /// then makes those cells bold and locked; the sheet is unlocked only if such placeholders
        /// exist. A cell keeps its formula only when it shows something other than "0"; empty
        /// cells, plain text and formulas showing 0 are overwritten.
        /// </summary>
        public static void SetTableHeader(iFile.Classes.LayoutDetails lyt, Microsoft.Office.Interop.Excel.Worksheet wSheet, string CurrencyName)
        {
            iFile.Package.Startup startup = new iFile.Package.Startup();

            List<iFile.iFileCore.Classes.Placeholder> typDimTop = lyt.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Top);

            if (typDimTop != null && typDimTop.Count > 0)
            {
                startup.UnlockAllSheets(wSheet.Name);

                foreach (iFile.iFileCore.Classes.Placeholder ph in typDimTop)
                {
                    for (int i = ph.StartCol.Asc(); i <= ph.EndCol.Asc(); i++)
                    {
                        // Each column's range runs from the placeholder's start row to its end
                        // row.
                        Microsoft.Office.Interop.Excel.Range typLabelRange = wSheet.get_Range(i.Chr() + ph.StartRow, i.Chr() + ph.EndRow);
                        string typLabelText = string.Empty;
                        try
                        {
                            typLabelText = typLabelRange.Formula.ToString();
                        }
                        catch
                        {
                        }
                        if (String.IsNullOrEmpty(typLabelText))
                            typLabelRange.Value2 = CurrencyName;
                        else
                        {
                            if (typLabelText.StartsWith("="))
                            {
                                if (typLabelRange.Value2.ToNullString() == "0")
                                    typLabelRange.Value2 = CurrencyName;
                            }
                            else
                                typLabelRange.Value2 = CurrencyName;
                        }
                        typLabelRange.Font.Bold = true;
                        typLabelRange.Locked = true;
                    }
                }

                startup.LockAllSheets(wSheet.Name);
            }
        }

        /// <summary>
        /// Copy Cell Withh Respective Mapping
        /// </summary>
        /// <param name="objSheet"></param>
        /// <param name="lstNewLayouts"></param>
        /// <param name="allLayouts"></param>
        public static void CopyCellWiseMapping(Microsoft.Office.Interop.Excel.Worksheet objSheet, List<string> lstNewLayouts, List<iFile.Classes.LayoutDetails> allLayouts)
        {
             // lstNewLayouts must hold at least as many names as the template, in template order,
             // because the i-th template layout is paired with the i-th new name.
             List<string> layoutNames = iFile.Classes.CommonData.tblcpydetails.Where(f => f.SheetName.Trim().ToString() == objSheet.Name.Trim().ToString()).Select(f => f.layouts).First();
             for (int lytCnt = 0; lytCnt < layoutNames.Count; lytCnt++)
             {
                 string sourceLytNm = layoutNames[lytCnt];
                 // Template layouts with no custom datapoints add nothing.
                 List<iFile.Classes.CustomRange> listOfCustomRange = iFile.Classes.LayoutData.GetCustomDatapointListLayoutWise(sourceLytNm, objSheet.Name);
                 if (listOfCustomRange != null && listOfCustomRange.Count > 0)
                 {
                     Microsoft.Office.Interop.Excel.Worksheet objItemTypeDataSheet = iFile.Classes.CommonData._WORKBOOK.Sheets[
                                                                                                    iFile.Classes.iFileConstants.iFileDataSheets.LineItemsSheet]
                                                                                                    as Microsoft.Office.Interop.Excel.Worksheet;


                     int nextavailablerow = 0;
                     // Finds the first row of the line-items sheet with A, B and C all empty,
                     // checking up to row 65535; if none is found the row stays 0.
                     for (int cr = 1; cr <= 65535; cr++)
                     {
                         object cellVal1 = objItemTypeDataSheet.get_Range("A" + cr, Type.Missing).Value2;
                         object cellVal2 = objItemTypeDataSheet.get_Range("B" + cr, Type.Missing).Value2;
                         object cellVal3 = objItemTypeDataSheet.get_Range("C" + cr, Type.Missing).Value2;
                         if (cellVal1 == null && cellVal2 == null && cellVal3 == null)
                         {
                             nextavailablerow = cr;
                             break;
                         }
                     }


                     iFile.Classes.LayoutDetails toLayout = null;
                     iFile.Classes.LayoutDetails fromLayout = null;
                     foreach (iFile.Classes.LayoutDetails lyt in allLayouts)
                     {

                         // Both layouts are looked up in allLayouts; if either name is missing,
                         // the subtraction below throws.
                         if (lyt.LayoutName == lstNewLayouts[lytCnt])
                         {
                             toLayout = lyt;
                         }

                         if (lyt.LayoutName == sourceLytNm)
                         {
                             fromLayout = lyt;
                         }
                     }
                     // Each datapoint is moved by the row distance between the two layouts'
                     // starts, keeping its column: a source layout at row 10 and a copy at row 60
                     // give 50, so a datapoint in D12 maps to D62.
                     int diffRow = toLayout.StartRow - fromLayout.StartRow;

                     foreach (iFile.Classes.CustomRange customRange in listOfCustomRange)
                     {
                         int loadrow = customRange.CellAddress.GetRowFromCellAddress() + diffRow;
                         string loadcol = customRange.CellAddress.GetColumnFromCellAddress();
                         string loadcell = loadcol + loadrow;



                         // Each mapping row holds, in columns A to E, a formula pointing at the
                         // copied cell, the sheet name, the new layout name and the two hrefs.
                         objItemTypeDataSheet.get_Range("A" + nextavailablerow, Type.Missing).Value2 = "='" + customRange.SheetName + "'!" + loadcell;
                         objItemTypeDataSheet.get_Range("B" + nextavailablerow, Type.Missing).Value2 = customRange.SheetName;
                         objItemTypeDataSheet.get_Range("C" + nextavailablerow, Type.Missing).Value2 = toLayout.LayoutName;
                         objItemTypeDataSheet.get_Range("D" + nextavailablerow, Type.Missing).Value2 = customRange.PrimaryHref;
                         objItemTypeDataSheet.get_Range("E" + nextavailablerow, Type.Missing).Value2 = customRange.DimensionHref;

                         nextavailablerow++;
                     }
                 }
             }

        }

        /// <summary>
        /// Removes from the line-items sheet every row whose column B is this sheet's name and
        /// whose column C is the name of one of deletelayouts, for layouts that have custom
        /// datapoints. The scan stops at the first row with both B and C empty, or at row 65535.
        /// </summary>
        public static void DeleteCellWiseMapping(Microsoft.Office.Interop.Excel.Worksheet objSheet, List<iFile.Classes.LayoutDetails> deletelayouts)
        {
            for (int lytCnt = 0; lytCnt < deletelayouts.Count; lytCnt++)
            {
                string sourceLytNm = deletelayouts[lytCnt].LayoutName;
                List<iFile.Classes.CustomRange> listOfCustomRange = iFile.Classes.LayoutData.GetCustomDatapointListLayoutWise(sourceLytNm, objSheet.Name);
                if (listOfCustomRange != null && listOfCustomRange.Count > 0)
                {
                    Microsoft.Office.Interop.Excel.Worksheet objItemTypeDataSheet = iFile.Classes.CommonData._WORKBOOK.Sheets[
                                                                                             iFile.Classes.iFileConstants.iFileDataSheets.LineItemsSheet]
                                                                                             as Microsoft.Office.Interop.Excel.Worksheet;


                    for (int cr = 1; cr <= 65535; cr++)
                    {
                        object cellVal1 = objItemTypeDataSheet.get_Range("B" + cr, Type.Missing).Value2;
                        object cellVal2 = objItemTypeDataSheet.get_Range("C" + cr, Type.Missing).Value2;
                        if (cellVal1 == null && cellVal2 == null)
                        {
                            break;
                        }
                        if (cellVal1 != null && cellVal2 != null && cellVal1.ToString() == objSheet.Name && cellVal2.ToString() == sourceLytNm)
                        {
                            objItemTypeDataSheet.get_Range("A" + cr, Type.Missing).EntireRow.Delete();
                            // Stepping back after a delete rechecks the row that moved up into
                            // this position, so adjacent matches are not skipped.
                            cr--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the names of all layouts in the same set as lyt, in sheet order, using the
        /// grouping from getlaoutset; for the template set this includes the template layouts. If
        /// lyt is in no set, First() throws to the caller.
        /// </summary>
        public static List<string> GetCopyLayoutsGroup(iFile.Classes.LayoutDetails lyt, Microsoft.Office.Interop.Excel.Worksheet wSheet)
        {
            List<string> lstCopyLyts = new List<string>();
            iFile.Classes.SheetEditorBL sheetDetails = new iFile.Classes.SheetEditorBL();
            iFile.Classes.SheetDetails shtDetails = sheetDetails.GetSheetDetails(wSheet.Name, true, false);
            List<ZenvaNia.Classes.CopyTable> lstSetLayout = ZenvaNia.Classes.CopyTable.getlaoutset(wSheet);
            string actuallySet = lstSetLayout.Where(f => f.layouts.Contains(lyt.LayoutName)).Select(f => f.SheetName).First();
            //get all layouts
            foreach (iFile.Classes.LayoutDetails layoutDetail in shtDetails.Layouts)
            {
                if (lstSetLayout[Convert.ToInt32(actuallySet)].layouts.Contains(layoutDetail.LayoutName))
                {
                    lstCopyLyts.Add(layoutDetail.LayoutName);
                }
            }
            return lstCopyLyts;
        }
       
    }
}
