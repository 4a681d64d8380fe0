/*
 * Formats the worksheets of an Excel workbook from taxonomy layout definitions. It copies missing
 * sheets from a release template, sets column widths, colours, borders and hidden rows, rewrites
 * formulas so they no longer point into other workbooks, marks mandatory elements with a red star
 * and places localized "See details" hyperlinks beside elements that have element links. The
 * cell-level methods all follow one path: map a table cell to a primary element, take its type
 * from the taxonomy or from the user-created elements, resolve a simple restriction for types the
 * XBRL type table doesn't know, and pass the cell to GenerateFormat.FormatPrimaryRange. Shared
 * state (the workbook, mandatory-element lists, element links, tool language) lives in CommonData.
 * Sheets are unlocked or unprotected before they are edited and locked again afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Holds no fields; every method builds its own helpers (GenerateFormat, TaxonomyManaging,
    /// SheetEditorBL and so on), so calls don't depend on one another through instance state.
    /// </summary>
    public class GenerateFixedFormat
    {
        /// <summary>
        /// For formatting fixed layout
        /// </summary>
        public void FormatFixedLayout(Excel.Worksheet ws, LayoutDetails lyt, string extendedLink, List<ElementLink> elLinks)
        {
            // genFormat applies the per-cell formatting, and tax answers every element lookup in
            // this method; both are created once and reused for every cell of the layout.
            GenerateFormat genFormat = new GenerateFormat();
            TaxonomyLoader.TaxonomyManaging tax = new TaxonomyLoader.TaxonomyManaging();
            // The sheet name is mapped to a role URI, and the matching extended link is found
            // among all loaded links. If no link has that role URI, Find returns null and the
            // Title access on the next line throws, so the sheet must belong to a loaded extended
            // link.
            string roleURI = TableXml.GetExtLinkFromSheetName(ws.Name);
            List<TaxonomyLoader.TaxonomyManaging.ExtendedLink> extLinks = tax.GetExtendedLinks(string.Empty);
            TaxonomyLoader.TaxonomyManaging.ExtendedLink extLink = extLinks.Find(p => p.RoleUri == roleURI);
            // Takes the part of the title after the first "]". For "[100] Balance" IndexOf gives
            // 4, Substring(5) gives " Balance", and TrimStart gives "Balance". A title with no "]"
            // gives IndexOf -1, so Substring(0) keeps the whole title. The result is compared with
            // ElementLink.ELRName below.
            string shtTitle = extLink.Title.Substring(extLink.Title.IndexOf("]") + 1);
            shtTitle = shtTitle.TrimStart();
            var layoutHref = lyt.LayoutAbsPrHref;
            var layoutPrimaryCol = lyt.GetLeftPrimaryCol();
            var layoutDomainCol = lyt.GetLeftDomainCol();
            var layoutPrimaryRow = lyt.GetTopPrimaryRow();
            var layoutDomainRow = lyt.GetTopDomainRow();
            // Clears cell comments inside the rectangle of every start-date and end-date
            // placeholder, including the "GL" variants. The column loop casts the character code
            // of StartCol..EndCol back to a letter, so each address is a single-letter column plus
            // the row number.
            foreach (Placeholder p in lyt.Placeholders)
            {
                if (p.PlaceholderId == "#STDT#" || p.PlaceholderId == "#ENDT#"
                    || p.PlaceholderId == "#GLSTDT#" || p.PlaceholderId == "#GLENDT#")
                {
                    for (int i = p.StartRow; i <= p.EndRow; i++)
                    {
                        for (int j = p.StartCol.Asc(); j <= p.EndCol.Asc(); j++)
                        {
                            ws.Range[((char)j).ToString() + i].ClearComments();
                        }
                    }

                }
            }
            // This placeholder fixes where each cell's primary element is read from.
            // GetPrimaryElementForCell and IsPlaceholderVertical both use it further down.
            Placeholder prePlc = lyt.GetPrecedencePlaceholder("#PRIM#");
            bool isTuple = lyt.isTupleLayout();
            // Tuple layouts are handled column by column. Each table column names its element in
            // the tuple relation row, and only the first table row of that column is formatted, as
            // a non-abstract element with the orientation flag false and a column width of 40.
            if (isTuple)
            {
                int cstart = lyt.TablePlaceholder.StartCol.Asc();
                int cend = lyt.TablePlaceholder.EndCol.Asc();
                for (int tupcol = cstart; tupcol <= cend; tupcol++)
                {
                    // The relation-row cell holds text made of colon-separated parts, and the last
                    // part is used as the element href. An empty cell converts to an empty string,
                    // which gives an empty href, and a null lookup result skips the column.
                    string rlValue = ((string)Convert.ToString(ws.Range[((char)tupcol).ToString() + lyt.GetTupleRelationRow()].Value2)).Split(':').Last();
                    TaxonomyLoader.XsdElement xsdelem = tax.GetElementDetailByHref(rlValue);
                    if (xsdelem != null)
                    {
                        string prmType = xsdelem.Type;
                        TaxonomyLoader.SimpleRestriction simRestriction = null;
                        if (prmType != null)
                        {
                            // A type the XBRL type table doesn't know is split at its colons into
                            // a local type id and a namespace. For example, "urn:x:myItemType"
                            // gives typeId "myItemType" and nmSpace "urn:x", because the parts
                            // before the last one are joined back with ':'. prmType is passed by
                            // ref, so the restriction lookup may replace it before formatting.
                            if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(prmType))
                            {
                                string[] typesNamespaceArr = prmType.Split(':');
                                string typeId = typesNamespaceArr[typesNamespaceArr.Length - 1];
                                string nmSpace = string.Empty;
                                for (int i = 0; i < typesNamespaceArr.Length - 1; i++)
                                {
                                    if (i == 0)
                                    {
                                        nmSpace = typesNamespaceArr[i];
                                    }
                                    else
                                    {
                                        nmSpace = nmSpace + ":" + typesNamespaceArr[i];
                                    }
                                }
                                simRestriction = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(typeId, nmSpace, ref prmType);
                            }
                        }
                        // Only this single cell is handed to FormatPrimaryRange. Setting
                        // ColumnWidth on it widens its whole column.
                        Excel.Range trng = ws.Range[((char)tupcol).ToString() + lyt.TablePlaceholder.StartRow];
                        trng.ColumnWidth = 40;
                        genFormat.FormatPrimaryRange(rlValue, prmType, false, simRestriction, ref trng, false, extendedLink);
                    }
                }
            }
            else
            {
                Placeholder typUserLblPlc = lyt.GetPrecedencePlaceholder("#PRMUSRLBL#");
                Placeholder dimUserLblPlc = lyt.GetPrecedencePlaceholder("#DIMUSRLBL#");
                // The result of IsPlaceholderVertical picks between two walks. When it is true the
                // table is walked row by row and links go in a column to the right of the table;
                // otherwise it is walked column by column and links go in the row above the table.
                // The same flag is passed on to FormatPrimaryRange.
                bool isprmPlHor = lyt.IsPlaceholderVertical(prePlc);
                if (isprmPlHor)
                {
                    // The link column is three character codes past the table's last column. For
                    // example, EndCol "F" (70) gives 73, which is "I". LinkSheetElements uses a
                    // different offset of one column.
                    string rpSr = ((char)(lyt.TablePlaceholder.EndCol.Asc() + 3)).ToString();
                    for (int rpRow = lyt.TablePlaceholder.StartRow; rpRow <= lyt.TablePlaceholder.EndRow; rpRow++)
                    {
                        #region Hide unwanted Lineitems on basis of filing information sheet
                        // Rows hidden earlier from the filing information sheet are skipped whole,
                        // so none of their cells are formatted or linked.
                        if (Convert.ToBoolean(ws.Range[lyt.TablePlaceholder.StartCol+rpRow].EntireRow.Hidden) == true)
                        {
                            continue;
                        }
                        #endregion
                        for (int col = lyt.TablePlaceholder.StartCol.Asc();
                            col <= lyt.TablePlaceholder.EndCol.Asc(); col++)
                        {
                            Excel.Range prmrng = ws.Range[((char)col).ToString() + rpRow,
                                ((char)col).ToString() + rpRow];
                            // The last argument is true in every call in this file. A null result
                            // means the cell has no primary element, such as a header or blank
                            // cell, and that cell is left untouched.
                            PrimaryElement prmEle =
                                GetPlaceholderValue.GetPrimaryElementForCell(col.Chr(), rpRow, ref ws, ref lyt, prePlc, true);
                            if (prmEle == null)
                            {
                                continue;
                            }
                            string ElementHerf = prmEle.ElHref;
                            // A link is placed only when an element-link list was given and the
                            // cell's element has a label value. Matching compares ElementId with
                            // LabelValue without regard to case, and also requires ELRName to
                            // equal the sheet title worked out above.
                            if ((elLinks != null) && (elLinks.Count > 0))
                            {
                                if (!string.IsNullOrEmpty(prmEle.LabelValue))
                                {
                                    ElementLink elementlink = elLinks.Find(p1 => (p1.ElementId.ToLower() == prmEle.LabelValue.ToLower()) && p1.ELRName == shtTitle);
                                    if (elementlink != null)
                                    {
                                        // Process is set on the shared ElementLink object, so the
                                        // caller's list records which links were placed on a
                                        // sheet.
                                        elementlink.Process = true;
                                        ws.Range[rpSr + rpRow].EntireColumn.ColumnWidth = 25;
                                        ws.Range[rpSr + rpRow].Clear();
                                        // The link cell is widened to 25 and cleared first, so any
                                        // earlier value or format there is lost. Hyperlinks.Add
                                        // gets empty address and sub-address, and the localized
                                        // "See details" text as both screen tip and display text.
                                        ws.Hyperlinks.Add(ws.Range[rpSr + rpRow], string.Empty, string.Empty, LngLbl.Get("See details", CommonData._ToolLanguage),
                                                                              LngLbl.Get("See details", CommonData._ToolLanguage));
                                    }
                                }
                            }
                            string prmType = string.Empty;
                            bool isAbstract = false;
                            // The type and abstract flag come from the taxonomy first. An element
                            // the taxonomy doesn't contain is looked up among the user-created
                            // elements instead.
                            TaxonomyLoader.XsdElement xsdelem = tax.GetElementDetailByHref(prmEle.ElHref);
                            if (xsdelem != null)
                            {
                                prmType = xsdelem.Type;
                                isAbstract = xsdelem.IsAbstract;
                            }
                            else
                            {
                                // For user-created elements, any ElType other than
                                // "PrimaryElement" counts as abstract. The result of
                                // GetNewElementDetailsByHref is used without a null check, so the
                                // href has to exist in one of the two sources.
                                NewElementRep ner = new NewElementRep();
                                NewElement ne = ner.GetNewElementDetailsByHref(ElementHerf);
                                prmType = ne.DataType;
                                if (ne.ElType != "PrimaryElement")
                                {
                                    isAbstract = true;
                                }
                            }
                            TaxonomyLoader.SimpleRestriction simRestriction = null;
                            // The restriction is resolved only for a non-null type that
                            // IsKnownXbrlType rejects. Known XBRL types go to formatting with
                            // simRestriction left null.
                            if (prmType != null)
                            {
                                if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(prmType))
                                {
                                    string[] typesNamespaceArr = prmType.Split(':');
                                    string typeId = typesNamespaceArr[typesNamespaceArr.Length - 1];
                                    string nmSpace = string.Empty;
                                    for (int i = 0; i < typesNamespaceArr.Length - 1; i++)
                                    {
                                        if (i == 0)
                                        {
                                            nmSpace = typesNamespaceArr[i];
                                        }
                                        else
                                        {
                                            nmSpace = nmSpace + ":" + typesNamespaceArr[i];
                                        }
                                    }
                                    simRestriction = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(typeId, nmSpace, ref prmType);
                                }
                            }
                            Excel.Range ElemRng = null;
                            if (isAbstract != true)
                            {
                                ElemRng = ws.Range[((char)col).ToString() + rpRow];
                            }
                            else
                            {
                                ElemRng = ws.Range[((char)col).ToString() + rpRow];
                            }
                            // Existing cell comments are removed before FormatPrimaryRange runs on
                            // the cell. Abstract and non-abstract elements both format the same
                            // single cell.
                            ElemRng.ClearComments();
                            genFormat.FormatPrimaryRange(ElementHerf, prmType, isAbstract, simRestriction, ref ElemRng, isprmPlHor,
                                                         extendedLink);
                            if ((xsdelem != null) && (!isAbstract) && (TaxonomyLoader.XbrlType.IsNumericType(prmType))
                                && (prmType != "http://www.xbrl.org/2003/instance:monetaryItemType"))
                            {
                                Excel.Range r1 = ws.Range[prePlc.StartCol + rpRow];
                            }
                        }
                    }
                }
                else
                {
                    // In the column-wise walk, the row directly above the table's first row holds
                    // the "See details" link for each column.
                    int via = lyt.TablePlaceholder.StartRow - 1;
                    for (int tcol = lyt.TablePlaceholder.StartCol.Asc();
                        tcol <= lyt.TablePlaceholder.EndCol.Asc(); tcol++) 
                    {
                        // Columns hidden as a whole are skipped, checked through the cell in the
                        // table's first row.
                        if (Convert.ToBoolean(ws.Range[((char)tcol).ToString() + lyt.TablePlaceholder.StartRow].EntireColumn.Hidden) == true)
                        {
                            continue;
                        }
                        for (int rpRow = lyt.TablePlaceholder.StartRow;
                            rpRow <= lyt.TablePlaceholder.EndRow; rpRow++)
                        {
                            Excel.Range prmrng = ws.Range[((char)tcol).ToString() + rpRow,
                                ((char)tcol).ToString() + rpRow];
                            PrimaryElement prmEle =
                                GetPlaceholderValue.GetPrimaryElementForCell(tcol.Chr(), rpRow, ref ws, ref lyt, prePlc, true);
                            if (prmEle == null)
                            {
                                continue;
                            }
                            string ElementHerf = prmEle.ElHref;
                            // The matching rules are the same as in the row-wise branch, so the
                            // link lookup is keyed on the cell's label value and the sheet title.
                            if ((elLinks != null) && (elLinks.Count > 0))
                            {
                                if (!string.IsNullOrEmpty(prmEle.LabelValue))
                                {
                                    ElementLink elementlink = elLinks.Find(p1 => (p1.ElementId.ToLower() == prmEle.LabelValue.ToLower()) && p1.ELRName == shtTitle);
                                    if (elementlink != null)
                                    {
                                        elementlink.Process = true;                                        
                                        // The link is written only while the row of the primary
                                        // placeholder's start cell is visible, so a hidden header
                                        // row gets no hyperlink.
                                        if (Convert.ToBoolean(ws.Range[prePlc.StartCol + prePlc.StartRow].EntireRow.Hidden) != true)
                                        {
                                            ws.Range[((char)tcol).ToString() + via].Clear();
                                            ws.Hyperlinks.Add(ws.Range[((char)tcol).ToString() + via], string.Empty, string.Empty, LngLbl.Get("See details", CommonData._ToolLanguage),
                                                                                                              LngLbl.Get("See details", CommonData._ToolLanguage));
                                        }
                                        
                                    }
                                }
                            }
                            string prmType = string.Empty;
                            bool isAbstract = false;
                            // The type lookup and the restriction resolution below repeat the
                            // row-wise branch, so a change to one should be mirrored in the other.
                            TaxonomyLoader.XsdElement xsdelem = tax.GetElementDetailByHref(prmEle.ElHref);
                            if (xsdelem != null)
                            {
                                prmType = xsdelem.Type;
                                isAbstract = xsdelem.IsAbstract;
                            }
                            else
                            {
                                NewElementRep ner = new NewElementRep();
                                NewElement ne = ner.GetNewElementDetailsByHref(ElementHerf);
                                prmType = ne.DataType;
                                if (ne.ElType != "PrimaryElement")
                                {
                                    isAbstract = true;
                                }
                            }
                            TaxonomyLoader.SimpleRestriction simRestriction = null;
                            if (prmType != null)
                            {
                                if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(prmType))
                                {
                                    string[] typesNamespaceArr = prmType.Split(':');
                                    string typeId = typesNamespaceArr[typesNamespaceArr.Length - 1];
                                    string nmSpace = string.Empty;
                                    for (int i = 0; i < typesNamespaceArr.Length - 1; i++)
                                    {
                                        if (i == 0)
                                        {
                                            nmSpace = typesNamespaceArr[i];
                                        }
                                        else
                                        {
                                            nmSpace = nmSpace + ":" + typesNamespaceArr[i];
                                        }
                                    }
                                    simRestriction = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(typeId, nmSpace, ref prmType);
                                }
                            }
                            // The single-cell range is cleared of comments and formatted with the
                            // same orientation flag as the row-wise branch.
                            Excel.Range ElemRng = ws.Range[((char)tcol).ToString() + rpRow,
                                                              ((char)tcol).ToString() + rpRow];
                            ElemRng.ClearComments();
                            genFormat.FormatPrimaryRange(ElementHerf, prmType, isAbstract, simRestriction, ref ElemRng,
                                                         isprmPlHor, extendedLink);
                            if ((xsdelem != null) && (!isAbstract) && (TaxonomyLoader.XbrlType.IsNumericType(prmType))
                                && (prmType != "http://www.xbrl.org/2003/instance:monetaryItemType")
                                && (prmType != "http://www.xbrl.org/dtr/type/numeric:perShareItemType"))
                            {
                                Excel.Range r1 = ws.Range[((char)tcol).ToString() + (lyt.TablePlaceholder.StartRow - 2)];
                            }
                        }
                    }
                }
                // Child-column locking runs once per layout, and only for non-tuple layouts.
                SheetCustomization.LockChildColumns(ws.Name, lyt);
            }
        }

        /// <summary>
        /// Copies the visible worksheets of the release template that are not present in the current workbook
        /// and refreshes the line item sheet from the template
        /// </summary>
        public void CopyPasteWorksheet(bool IsToOnlyFormat)
        {
            // Unprotects the workbook, opens the release template whose name matches the taxonomy
            // entry file, and copies each visible template sheet the workbook lacks. Depending on
            // IsToOnlyFormat, each copied sheet is either formatted through FormatWorkSheet or
            // hidden. The "+Lineitems" sheet is then replaced from the template and the workbook
            // is protected again. Any exception is logged and rethrown.
            try
            {
                Startup objStart = new Startup();
                objStart.UnProtect();
                GenerateSheet generateSheet = new GenerateSheet();
                List<string> lstNewWSnames = new List<string>();
                // The names are captured before any copy, so the membership test below is made
                // against the workbook's original sheets only.
                foreach (Excel.Worksheet existingWS in CommonData._WORKBOOK.Sheets)// add the names of all the existing worksheets in list
                {
                    lstNewWSnames.Add(existingWS.Name);
                }
                // The template name comes from the taxonomy entry path. An entry file "entry.xsd"
                // maps to "entry.xlsx" in CommonData.excelTemplateFolder.
                String prRelTempPath = CommonData.excelTemplateFolder + "\\" +
                    System.IO.Path.GetFileNameWithoutExtension(
                    TaxonomyLoader.TaxonomyManaging._DTS.EntryPath) + ".xlsx";
                // When the template file is missing, nothing is copied. Protect at the end of this
                // block is reached only when the template exists.
                if (System.IO.File.Exists(prRelTempPath))
                {
                    Excel.Workbook prRelTempWB = null;
                    // The template is opened read-only with UpdateLinks 0, so its external links
                    // are not refreshed. It is closed unsaved further down.
                    prRelTempWB = CommonData._WORKBOOK.Application.Workbooks.Open(prRelTempPath, 0, true, 5, "", "", true,
                                            Excel.XlPlatform.xlWindows,
                                            "\t", false, false, 0, true, 1, 0);
                    foreach (Excel.Worksheet prtmpWS in prRelTempWB.Sheets)
                    {
                        // Sheets are matched by exact name. A template sheet whose name already
                        // exists in the workbook is not copied again.
                        if (!lstNewWSnames.Contains(prtmpWS.Name))
                        {
                            #region Copy all sheets which do not exist in instance.xlam file along with everything

                            #region Copy only visible sheets
                            if (prtmpWS.Visible == Excel.XlSheetVisibility.xlSheetVisible)
                            {
                                // SheetDetails is built against the template workbook. A null
                                // SheetName causes the sheet to be skipped.
                                SheetDetails sheetDetails = new SheetDetails(prtmpWS.Name, prRelTempWB);
                                if (sheetDetails.SheetName != null) //pre preparation of template
                                {
                                    SheetEditorBL objSheetEditorBL = new SheetEditorBL();
                                    string webAddress = string.Empty;
                                    // A blank sheet with the template sheet's name is added to the
                                    // workbook. The copy below writes into it through
                                    // sheetDetails.SheetName.
                                    objSheetEditorBL.AddBlankWorksheet(prtmpWS.Name, webAddress);//create blank sheet in instance workbook
                                    Startup.UnlockAllSheets(prtmpWS.Name);
                                    // The copy area runs from A1 to a corner built from the
                                    // template sheet's UsedRange column span and its row count.
                                    Excel.Range rng = prtmpWS.UsedRange;
                                    string lastColumn = ((char)(rng.Column + rng.Columns.Count - 1)).ToString();
                                    int last = rng.Rows.Count;
                                    // The template is activated for the copy, and the instance
                                    // workbook is activated again afterwards so that the gridline
                                    // setting applies to its active window.
                                    prRelTempWB.Activate();
                                    prtmpWS.Range["A1", lastColumn + last].Copy(
                                        ((Excel.Worksheet)CommonData._WORKBOOK.Sheets[sheetDetails.SheetName])
                                            .Range["A1", lastColumn + last]);//copy all values from template
                                    CommonData._WORKBOOK.Activate();
                                    CommonData._WORKBOOK.Application.ActiveWindow.DisplayGridlines = false;
                                    Excel.Worksheet xlWorkSheet = CommonData._WORKBOOK.Sheets[sheetDetails.SheetName] as Excel.Worksheet;// get same sheet
                                    // With IsToOnlyFormat set, the copied sheet is formatted.
                                    // Otherwise it is selected with A1 as the active cell and then
                                    // hidden.
                                    if (IsToOnlyFormat)//For Copy & Format
                                    {
                                        FormatWorkSheet(xlWorkSheet, lastColumn, last);
                                    }
                                    else//For Copy & Paste
                                    {
                                        xlWorkSheet.Select(Type.Missing);
                                        xlWorkSheet.Range["A1", Type.Missing].Select();
                                        xlWorkSheet.Visible = Excel.XlSheetVisibility.xlSheetHidden;
                                    }
                                    // Each copied sheet is locked again under the template sheet's
                                    // name.
                                    Startup.LockAllSheets(prtmpWS.Name);
                                }
                            }
                            #endregion

                            #endregion
                        }
                    }

                    
                    //Added for LineItem sheet handling
                    //deletes all the content from the item sheets of instance file since the sheet gets
                    //copied always from template

                    (CommonData._WORKBOOK.Sheets["+Lineitems"] as Excel.Worksheet).UsedRange.ClearContents();
                    // The "+Lineitems" sheet exists in both workbooks. Its old contents were
                    // cleared just above, and its used range is copied again from the template
                    // each time this method runs.
                    Excel.Range rng_lineitem = (prRelTempWB.Sheets["+Lineitems"] as Excel.Worksheet).UsedRange;
                    string lastColumn_lineitem = ((char)(rng_lineitem.Column + rng_lineitem.Columns.Count - 1)).ToString();
                    int last_lineitem = rng_lineitem.Rows.Count;
                    (prRelTempWB.Sheets["+Lineitems"] as Excel.Worksheet).Range["A1", lastColumn_lineitem + last_lineitem].Copy(
                        ((Excel.Worksheet)CommonData._WORKBOOK.Sheets["+Lineitems"])
                               .Range["A1", lastColumn_lineitem + last_lineitem]);
                    Excel.Worksheet lineitemSheet = CommonData._WORKBOOK.Sheets["+Lineitems"] as Excel.Worksheet;// get same sheet

                    // Removes every "[...]" segment from the column A formulas so they refer to
                    // sheets in this workbook. For example, "='[Tpl.xlsx]List'!B2" finds '[' at 2
                    // and ']' at 11, and Remove(2, 10) leaves "='List'!B2". A '[' at position 0 is
                    // never removed, because the test is idx > 0.
                    for (int l = 1; l <= last_lineitem; l++)
                    {
                        string formulastr = (Convert.ToString(lineitemSheet.Range["A" + l].Formula));
                        int idx = formulastr.IndexOf('[');
                        // The loop stops when no closing ']' follows, so an unmatched '[' is left
                        // in the formula. The next search starts after the removed segment.
                        while (idx > 0)
                        {
                            int nidx = formulastr.IndexOf(']', idx);
                            if (nidx > 0)
                            {
                                formulastr = formulastr.Remove(idx, nidx + 1 - idx);
                                idx = formulastr.IndexOf('[', idx + 1);
                            }
                            else
                            {
                                break;
                            }
                        }
                        Excel.Range rng1 = lineitemSheet.Range["A" + l];
                        rng1.Formula = formulastr;
                        // Each rewritten column A cell is then passed to
                        // CommonData.deleteValidationFromRange.
                        CommonData.deleteValidationFromRange(rng1);
                    }

                    // The template is closed without saving changes.
                    prRelTempWB.Close(false, Type.Missing, Type.Missing);

                    objStart.Protect();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with ApplicationLog and rethrown to the caller.
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Used to format the template after copy match the structure contained by the "PreleaseTemplate.xlam"
        /// </summary>
        public void FormatTemplate()
        {
            // Unlocks each sheet of the workbook, runs FormatFixedLayout on every layout that
            // GetSheetDetails returns for it, and locks the sheet again. Sheets without layouts
            // are only unlocked and relocked.
            try
            {
                SheetEditorBL sheetEditor = new SheetEditorBL();
                foreach (Excel.Worksheet xlWorkSheet in CommonData._WORKBOOK.Sheets)
                {
                    string sheetName = xlWorkSheet.Name;
                    Startup.UnlockAllSheets(sheetName);
                    SheetDetails sheetDetails = sheetEditor.GetSheetDetails(sheetName, true, true);
                    if (sheetDetails != null && sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                    {
                        for (int j = 0; j < sheetDetails.Layouts.Count; j++)
                        {
                            LayoutDetails lyt = sheetDetails.Layouts[j];
                            // With null element links, FormatFixedLayout skips its hyperlink step,
                            // so this pass formats cells without adding "See details" links.
                            FormatFixedLayout(xlWorkSheet, lyt, sheetDetails.ExtendedLink, null);
                        }
                    }
                    Startup.LockAllSheets(sheetName);
                }
            }
            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Format work Sheet is the formatter for the sheets for both 
        /// "Copy & Paste" and "Copy & Formatt"
        /// </summary>
        /// <param name="xlWorkSheet">Excel wookSheet to be formatted</param>
        /// <param name="LastColumn">Last ColumnName of the Copied Sheet</param>
        /// <param name="LastRow">Last Row of the Copied Sheet</param>
        private void FormatWorkSheet(Excel.Worksheet xlWorkSheet, String LastColumn, int LastRow)
        {
            // Reads the layouts directly from the copied sheet, writes the "#PRIM#" marker, styles
            // typed-dimension header cells, top and left placeholders, sets column widths, shifts
            // the first reference of locked SUM formulas through FormatFormulaCell, and finally
            // hides columns A to C.
            LayoutEditorBL leBL = new LayoutEditorBL();
            List<LayoutDetails> lstLyt = leBL.GetWorksheetLayoutDetailsFromSheet(xlWorkSheet, xlWorkSheet.Name, true);
            LayoutEditorBL leBL1 = new LayoutEditorBL();
            // Every cell holding "#TYPDIM#" is overwritten with "#DOM#". Colons are stripped from
            // each returned address before it is used as a range reference.
            List<string> typedDoms = leBL1.FindItemsOnSheet("#TYPDIM#", ref xlWorkSheet);
            if (typedDoms.Count > 0) //only if there are typed doms on sheet clearing the values at the cell for readability
            {
                foreach (string typeddom in typedDoms)
                {
                    xlWorkSheet.Range[typeddom.Replace(":", ""), Type.Missing].Value2 = "#DOM#";
                }
            }
            #region main layout formatting loop
            for (int n = 0; n < lstLyt.Count; n++)
            {
                // Layouts with no name are skipped entirely.
                if (lstLyt[n].LayoutName == null) continue;

                LayoutDetails lyt = lstLyt[n];
                // By default the "#PRIM#" marker goes in the reference column, two rows above the
                // table. For example, a table starting at row 10 puts it in row 8. If any column A
                // cell within the table rows has a value, the marker moves to the layout's start
                // column, one row above the layout start.
                String LastActualColumn = lyt.GetReferenceCol();
                int LastActualRow = lyt.TablePlaceholder.StartRow - 2;
                int startRow = lyt.TablePlaceholder.StartRow;
                for (int j = startRow; j <= lyt.TablePlaceholder.EndRow; j++) //for required field
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(((Excel.Range)xlWorkSheet.Range["A" + j]).Value2)))
                    {
                        LastActualColumn = lyt.StartCol;
                        LastActualRow = lyt.StartRow - 1;
                        break;
                    }
                }
                Excel.Range rngTopLeft = xlWorkSheet.Range[(LastActualColumn + LastActualRow).ToString(), Type.Missing];
                rngTopLeft.Value2 = "#PRIM#";
                TaxonomyLoader.TaxonomyManaging tax = new TaxonomyLoader.TaxonomyManaging();
                // Typed-dimension placeholders are taken from the left region of the layout.
                // Whether this list is empty also decides whether column D and the left
                // placeholders are recoloured further down.
                List<Placeholder> typedMembers = lyt.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);
                foreach (Placeholder plc in typedMembers)
                {
                    Excel.Range rng = xlWorkSheet.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow];
                    // The "@" format makes the cells text, so typed member values such as "0001"
                    // keep their leading zeros.
                    rng.NumberFormat = "@";
                    string domainValue = Convert.ToString(((Excel.Range)xlWorkSheet.Range[plc.StartCol + lyt.GetTopDomainRow()]).Value2);
                    DomainElement domainElement = new DomainElement(domainValue, false);
                    TaxonomyLoader.CustomItemType tmType = new TaxonomyLoader.CustomItemType();
                    // The domain is read from the top domain row in the placeholder's column. When
                    // the typed member is numeric, the range is filled with "0001" and locked.
                    if (TypedMembers.IsNumericTypeTypedMember(domainElement.DimHref, ref tmType))
                    {
                        rng.Value2 = "0001";
                        rng.Locked = true;
                    }

                    string usrlblValue = "Edit AxisName";
                    if (!String.IsNullOrEmpty(domainElement.DimHref))
                    {
                        usrlblValue = tax.GetLabelValue(domainElement.DimHref, "http://www.xbrl.org/2003/role/label");
                        usrlblValue = "Edit " + usrlblValue;
                    }

                    //system member resides on a super top row
                    rngTopLeft = xlWorkSheet.Range[plc.StartCol + (plc.StartRow - 2), Type.Missing];
                    // The cell two rows above each typed placeholder gets the white-on-header
                    // colouring that is also used for top placeholders.
                    rngTopLeft.WrapText = true;
                    rngTopLeft.ShrinkToFit = false;
                    rngTopLeft.Font.Color = GenerateFormat.FontColorWhite;
                    rngTopLeft.Interior.Color = GenerateFormat.TopHeaderColor;
                }

                // The table rows are walked from the layout's start column, not the table's, so
                // the row-label columns to the left of the table are sized as well.
                int startCol = lyt.TablePlaceholder.StartCol.Asc();
                for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                {
                    for (int j = lyt.StartCol.Asc(); j <= lyt.TablePlaceholder.EndCol.Asc(); j++)
                    {
                        Excel.Range rngBttmRight = xlWorkSheet.Range[((char)j).ToString() + i, Type.Missing];

                        #region Set Column Width for Even Occures
                        // A label column to the left of the table is widened to 40 only when the
                        // cell has a value. Table columns are always set to 25. The widths apply
                        // to whole columns, so the last row visited decides.
                        if (j < startCol)
                        {
                            if (!string.IsNullOrEmpty(Convert.ToString(rngBttmRight.Value2)))
                            {
                                rngBttmRight.EntireColumn.ColumnWidth = 40;
                            }
                        }
                        else
                            rngBttmRight.EntireColumn.ColumnWidth = 25;
                        #endregion

                        rngBttmRight.WrapText = true;
                        rngBttmRight.ShrinkToFit = false;

                        // Only locked cells whose formula starts with "=SUM" and contains no
                        // "=SUMIF" are adjusted by FormatFormulaCell.
                        string cellFormula = Convert.ToString(rngBttmRight.Formula);
                        if (cellFormula.StartsWith("=SUM") && !cellFormula.Contains("=SUMIF")
                            && Convert.ToBoolean(rngBttmRight.Locked))
                        {
                            FormatFormulaCell(rngBttmRight, cellFormula);
                        }
                    }
                }

                // Top placeholder cells become header cells with white text on the header colour.
                // While no typed members exist, the column D cell of each of those rows is reset
                // to a white background with black text.
                List<Placeholder> plcTops = lyt.TopPlaceholders();
                if ((plcTops != null) && (plcTops.Count > 0))
                {
                    foreach (Placeholder plc in plcTops)
                    {
                        for (int i = plc.StartRow; i <= plc.EndRow; i++)
                        {
                            if ((typedMembers == null) || (typedMembers.Count <= 0))
                            {
                                Excel.Range rngLabel = xlWorkSheet.Range["D" + i, Type.Missing];
                                rngLabel.WrapText = true;
                                rngLabel.ShrinkToFit = false;
                                rngLabel.Interior.ColorIndex = ExcelColor2003.White;
                                rngLabel.Font.Color = GenerateFormat.FontColorBlack;
                            }
                            for (int j = plc.StartCol.Asc(); j <= plc.EndCol.Asc(); j++)
                            {
                                Excel.Range rngHeader = xlWorkSheet.Range[j.Chr() + i, Type.Missing];
                                rngHeader.WrapText = true;
                                rngHeader.ShrinkToFit = false;
                                rngHeader.Font.Color = GenerateFormat.FontColorWhite;
                                rngHeader.Interior.Color = GenerateFormat.TopHeaderColor;
                            }
                        }
                    }
                }

                // Left placeholders other than "#DOM#" get a white background with black text, but
                // only when the layout has no typed-dimension placeholders.
                List<Placeholder> plcLefts = lyt.LeftPlaceholders();
                if ((typedMembers == null) || (typedMembers.Count <= 0))
                {
                    if ((plcLefts != null) && (plcLefts.Count > 0))
                    {
                        foreach (Placeholder plc in plcLefts)
                        {
                            if (plc.PlaceholderId != "#DOM#")
                            {
                                for (int i = plc.StartRow; i <= plc.EndRow; i++)
                                {
                                    Excel.Range rngLeft = xlWorkSheet.Range[plc.StartCol + i, Type.Missing];
                                    rngLeft.WrapText = true;
                                    rngLeft.ShrinkToFit = false;
                                    rngLeft.Interior.ColorIndex = ExcelColor2003.White;
                                    rngLeft.Font.Color = GenerateFormat.FontColorBlack;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            // Columns A to C hold the layout markers and are hidden once every layout is done.
            xlWorkSheet.Range["A1", "C1"].EntireColumn.Hidden = true;
        }

        /// <summary>
        /// Adds "See details" hyperlinks beside the elements of the sheet that have element links
        /// </summary>
        public void LinkSheetElements(ref Excel.Worksheet ws, List<LayoutDetails> lstLayouts)
        {
            // Places "See details" hyperlinks for the sheet's element links across the given
            // layouts. Links are matched on the element id taken from each cell's href, and on
            // ELRName equal to the sheet name. Nothing is written unless CommonData holds links
            // for this sheet and at least one layout is passed.
            try
            {
                SheetDetails sheetDetails = new SheetDetails(ws.Name);
                TaxonomyLoader.TaxonomyManaging tax = new TaxonomyLoader.TaxonomyManaging();
                String shtTitle = ws.Name;
                List<ElementLink> elLinks = null;
                if ((CommonData._lstElementLink != null) && (CommonData._lstElementLink.Count > 0))
                {
                    // Only the links whose ELRName equals the worksheet name are kept for this
                    // sheet.
                    elLinks = CommonData._lstElementLink.FindAll(p => p.ELRName == shtTitle);

                }
                // Either list being null or empty makes the whole method do nothing.
                if ((elLinks != null) && (elLinks.Count > 0) && (lstLayouts != null) &&
                    (lstLayouts.Count > 0))
                {
                    for (int j = 0; j < lstLayouts.Count; j++)
                    {
                        LayoutDetails lyt = lstLayouts[j];
                        Placeholder prePlc = lyt.GetPrecedencePlaceholder("#PRIM#");
                        bool isprmPlHor = lyt.IsPlaceholderVertical(prePlc);

                        if (isprmPlHor)
                        {
                            // The link column is the first column after the table. For example,
                            // EndCol "F" (70) gives "G".
                            String rpSr = ((char)(lyt.TablePlaceholder.EndCol.Asc() + 1)).ToString();
                            for (int rpRow = lyt.TablePlaceholder.StartRow; rpRow <= lyt.TablePlaceholder.EndRow
                                ; rpRow++)
                            {
                                #region Skip rows hidden based on Filling Instruction Sheet
                                if (Convert.ToBoolean(ws.Range[lyt.TablePlaceholder.StartCol + rpRow].EntireRow.Hidden) == true)
                                {
                                    continue;
                                }
                                #endregion

                                for (int col = lyt.TablePlaceholder.StartCol.Asc();
                                    col <= lyt.TablePlaceholder.EndCol.Asc(); col++)
                                {
                                    Excel.Range prmrng = ws.Range[((char)col).ToString() + rpRow,
                                       ((char)col).ToString() + rpRow];
                                    PrimaryElement prmEle =
                                        GetPlaceholderValue.GetPrimaryElementForCell(col.Chr(), rpRow, ref ws, ref lyt, prePlc,true);
                                    if (prmEle == null)
                                    {
                                        continue;
                                    }
                                    string ElementHerf = prmEle.ElHref;
                                    if ((elLinks != null) && (elLinks.Count > 0))
                                    {
                                        if (!string.IsNullOrEmpty(prmEle.LabelValue))
                                        {
                                            // The element id is taken from ElHref through
                                            // ExtensionMethods.ElementId and compared without
                                            // regard to case. LabelValue still has to be non-empty
                                            // for a link to be placed.
                                            ElementLink elementlink = elLinks.Find(p1 => p1.ElementId.ToLower() == ExtensionMethods.ElementId(prmEle.ElHref).ToLower() && p1.ELRName == shtTitle);
                                            if (elementlink != null)
                                            {
                                                elementlink.Process = true;                                                
                                                ws.Range[rpSr + rpRow].EntireColumn.ColumnWidth = 25;
                                                ws.Range[rpSr + rpRow].Clear();
                                                ws.Hyperlinks.Add(ws.Range[rpSr + rpRow], string.Empty, string.Empty, LngLbl.Get("See details", CommonData._ToolLanguage),
                                                                                                              LngLbl.Get("See details", CommonData._ToolLanguage));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The column-wise branch writes the link into the row directly above
                            // the table, once per matching cell in the column.
                            int via = lyt.TablePlaceholder.StartRow - 1;
                            for (int tcol = lyt.TablePlaceholder.StartCol.Asc();
                                tcol <= lyt.TablePlaceholder.EndCol.Asc(); tcol++)
                            {
                                if (Convert.ToBoolean(ws.Range[((char)tcol).ToString() + lyt.TablePlaceholder.StartRow].EntireColumn.Hidden) == true)
                                {
                                    continue;
                                }
                                for (int rpRow = lyt.TablePlaceholder.StartRow;
                                    rpRow <= lyt.TablePlaceholder.EndRow; rpRow++)
                                {

                                    Excel.Range prmrng = ws.Range[((char)tcol).ToString() + rpRow,
                                        ((char)tcol).ToString() + rpRow];
                                    PrimaryElement prmEle =
                                        GetPlaceholderValue.GetPrimaryElementForCell(tcol.Chr(), rpRow, ref ws, ref lyt, prePlc,true);
                                    if (prmEle == null)
                                    {
                                        continue;
                                    }
                                    string ElementHerf = prmEle.ElHref;
                                    if ((elLinks != null) && (elLinks.Count > 0))
                                    {
                                        if (!string.IsNullOrEmpty(prmEle.LabelValue))
                                        {
                                            ElementLink elementlink = elLinks.Find(p1 => p1.ElementId.ToLower() ==ExtensionMethods.ElementId(prmEle.ElHref).ToLower()  && p1.ELRName == shtTitle);
                                            if (elementlink != null)
                                            {
                                                // This branch writes the link only while the primary
                                                // placeholder's start row is visible, and it doesn't
                                                // set Process on the link.
                                                if (Convert.ToBoolean(ws.Range[prePlc.StartCol + prePlc.StartRow].EntireRow.Hidden) != true)
                                                {
                                                    ws.Range[((char)tcol).ToString() + via].Clear();
                                                    ws.Hyperlinks.Add(ws.Range[((char)tcol).ToString() + via], string.Empty, string.Empty, LngLbl.Get("See details", CommonData._ToolLanguage),
                                                                                                              LngLbl.Get("See details", CommonData._ToolLanguage));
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
        }

        /// <summary>
        /// Final formatting of a sheet after its content is copied
        /// </summary>
        public void FormatSheetAfterCopy(Excel.Worksheet xlWorkSheet)
        {
            // Does the final per-layout pass over a sheet. It sets widths and wrapping, stars
            // mandatory elements, strips workbook references from formulas and colours those
            // cells, adds links for the first layout, and sets fonts, borders and row heights. It
            // then hides the marker, gap, header and date rows and locks child columns. Exceptions
            // are logged and rethrown.
            try
            {
                SheetEditorBL sheetEditor = new SheetEditorBL();
                string sheetName = xlWorkSheet.Name;
                SheetDetails sheetDetails = sheetEditor.GetSheetDetails(sheetName, true, true);
                if (sheetDetails != null && sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                {
                    for (int j = 0; j < sheetDetails.Layouts.Count; j++)
                    {
                        LayoutDetails lyt = sheetDetails.Layouts[j];

                        if (sheetDetails.Layouts[j].LayoutName == null) continue;

                        bool isprmPlHor = false;
                        // Indexing [0] requires every named layout to contain at least one
                        // "#PRIM#" placeholder; otherwise an exception goes to the outer catch.
                        Placeholder prePlc = lyt.GetPlaceholderOfType("#PRIM#", null)[0];
                        if (lyt.IsPlaceholderHorizontal(prePlc))
                        {
                            isprmPlHor = true;
                        }
                        // Label columns to the left of the table are set to 50 on the filing
                        // information sheet and to 40 elsewhere, and only when their
                        // first-table-row cell has a value. Table columns are set to 25.
                        int startCol = lyt.TablePlaceholder.StartCol.Asc();
                        for (int j1 = lyt.StartCol.Asc(); j1 <= lyt.TablePlaceholder.EndCol.Asc();
                            j1++)
                        {
                            Excel.Range rnj1i = (Excel.Range)xlWorkSheet.Range[((char)j1).ToString() + lyt.TablePlaceholder.StartRow];

                            #region Column Width Setting 
                            if(j1 < startCol)
                            {
                               if (!string.IsNullOrEmpty(Convert.ToString(rnj1i.Value2)))//Filling Information sheet row labels                               
                               {    
                                if ( sheetDetails.SheetName == iFile.iFileCustom.Classes.Constant.WorkBookSheetNames.FilingInformation) 
                                {
                                    rnj1i.EntireColumn.ColumnWidth = 50; // Since row labels of filing information sheet is too long
                                }
                                else
                                {
                                    rnj1i.EntireColumn.ColumnWidth = 40; // Since row labels is long
                                }
                               }
                              
                            }
                            else
                              rnj1i.EntireColumn.ColumnWidth = 25;

                            #endregion

                            rnj1i.WrapText = true;
                            rnj1i.ShrinkToFit = false;

                            for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow;
                                i++)
                            {
                                Excel.Range rng_s = xlWorkSheet.Range[((char)j1).ToString() + i, Type.Missing];

                                #region Mark mandatory elements with a star
                                // A null placeholder is passed here, and each cell with a primary
                                // element is checked for a mandatory star.
                                PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell(j1.Chr(), i, ref xlWorkSheet, ref lyt, null, true);
                                if (prel != null)
                                {
                                    AddSpecialSymbolAsterik(prel, j1, i, ref xlWorkSheet, ref lyt, prePlc, isprmPlHor);
                                }
                                #endregion

                                String cellValue1 = String.Empty;
                                // A failure while reading the formula is ignored. cellValue1 then
                                // stays empty and the cell is not rewritten.
                                try
                                {

                                    cellValue1 = Convert.ToString(rng_s.Formula);

                                }
                                catch { }
                                if (cellValue1.StartsWith("="))
                                {
                                    // For references into a "StartUp" sheet, the text from just
                                    // after the first quote through the next "]" is removed
                                    // everywhere it occurs. For example, "='[Tpl.xlam]StartUp'!A1"
                                    // has k=1 and l=11, so "[Tpl.xlam]" is removed, giving
                                    // "='StartUp'!A1". The next pass finds no "]" and stops.
                                    if (cellValue1.Contains("StartUp'"))
                                    {
                                        //To Remove PreReleaseTemplate file reference from Excel formula
                                        int k = cellValue1.IndexOf('\'');
                                        while (k > 0)
                                        {
                                            int l = cellValue1.IndexOf(']', k);
                                            if (l > 0)
                                            {
                                                string cellValue2 = cellValue1.Substring(k + 1, l - k);
                                                cellValue1 = cellValue1.Replace(cellValue2, string.Empty);
                                            }
                                            else
                                            {
                                                break;
                                            }
                                            k = cellValue1.IndexOf('\'');
                                        }
                                    }
                                    else
                                    {
                                     
                                        // Otherwise a drive path ":\" is searched first, and k-1
                                        // includes the drive letter. Without one, the first '[' is
                                        // used. For example, "='C:\T\[B.xlsx]S'!A1" has k=2 and
                                        // l=15, and Remove(2, 14) gives "='S'!A1". "=[B.xlsx]S!A1"
                                        // gives k=1, l=8 and "=S!A1". The loop runs only while k >
                                        // 0.
                                        int k = cellValue1.IndexOf(@":\");
                                        if (k == -1)
                                            k = cellValue1.IndexOf('[');
                                        else
                                            k = k - 1;
                                        while (k > 0)
                                        {
                                            int l = cellValue1.IndexOf(']', k);
                                            if (l > 0)
                                            {
                                                cellValue1 = cellValue1.Remove(k, l + 1 - k);
                                                k = cellValue1.IndexOf(@":\", k + 1);
                                                if (k == -1)
                                                    k = cellValue1.IndexOf('[', k + 1);
                                                else
                                                    k = k - 1;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    
                                    // Every cell whose formula starts with "=" is written back and
                                    // given the total-cell colour, whether or not anything was
                                    // stripped, and is then passed to
                                    // CommonData.deleteValidationFromRange.
                                    rng_s.Formula = cellValue1;
                                    rng_s.Interior.ColorIndex = GenerateFormat.TotalCellBgColor;
                                    CommonData.deleteValidationFromRange(rng_s);
                                }
                            }
                        }
                        // Hyperlinks are added once per sheet, during the first layout's pass, and
                        // only for that layout.
                        if (j == 0)
                        {
                            List<LayoutDetails> li1 = new List<LayoutDetails>();
                            li1.Add(sheetDetails.Layouts[0]);
                            LinkSheetElements(ref xlWorkSheet, li1);
                        }
                        // Font and size are applied to the whole used range again on each layout
                        // pass.
                        xlWorkSheet.UsedRange.Font.Name = "Verdana";
                        xlWorkSheet.UsedRange.Font.Size = "10";
                        FormatTableForInstructions(xlWorkSheet, lyt);

                        // Dotted borders outline each top placeholder and the table body.
                        foreach (Placeholder plc in lyt.TopPlaceholders())
                        {
                            xlWorkSheet.Range[plc.StartCol + plc.StartRow, plc.EndCol + plc.EndRow].Borders.LineStyle = Excel.XlLineStyle.xlDot;
                        }
                        xlWorkSheet.Range[lyt.TablePlaceholder.StartCol + lyt.TablePlaceholder.StartRow,
                            lyt.TablePlaceholder.EndCol + lyt.TablePlaceholder.EndRow].Borders.LineStyle = Excel.XlLineStyle.xlDot;

                        List<Placeholder> plctops = lyt.TopPlaceholders();
                        if ((plctops != null) && (plctops.Count > 0))
                        {
                            // Each top placeholder's first row is autofitted and then raised to a
                            // minimum height of 20.
                            foreach (Placeholder plc in plctops)
                            {
                                xlWorkSheet.Range[plc.StartCol + plc.StartRow, Type.Missing].EntireRow.AutoFit();
                               
                                #region Setting the Row Height if less than 20
                               if (Convert.ToDouble(xlWorkSheet.Range[plc.StartCol + plc.StartRow, Type.Missing].RowHeight) < 20)
                               {
                                   xlWorkSheet.Range[plc.StartCol + plc.StartRow, Type.Missing].EntireRow.RowHeight = 20;
                               }

                                #endregion
                            }
                        }
                        // The rows from the top primary row down to the reference row hold layout
                        // markers and are hidden.
                        xlWorkSheet.Range["A" + lyt.GetTopPrimaryRow(), "A" + lyt.GetReferenceRow()].EntireRow.Hidden = true;
                        // From the second layout on, the gap rows between the previous layout's
                        // end and this layout's actual start are hidden. For example, EndRow 30
                        // and start 36 hide rows 30–35. When top placeholders exist, row 34 (start
                        // - 2) is shown again.
                        if (j != 0)
                        {
                            xlWorkSheet.Range["A" + sheetDetails.Layouts[j - 1].EndRow, "A" + (sheetDetails.Layouts[j].GetActualStartRow() - 1)].EntireRow.Hidden = true;
                            if (plctops.Count > 0) {
                                xlWorkSheet.Range["A" + (sheetDetails.Layouts[j].GetActualStartRow() - 2), Type.Missing].EntireRow.Hidden = false;
                            }
                        }
                        // On the sheet named "SectionG", the column just right of the table is
                        // widened to 50.
                        if (sheetName == "SectionG")
                        {
                            xlWorkSheet.Range[(lyt.TablePlaceholder.EndCol.Asc() + 1).Chr() + 1, Type.Missing].EntireColumn.ColumnWidth = 50;
                        }
                        xlWorkSheet.Range["A" + lyt.TablePlaceholder.StartRow, "A" + lyt.TablePlaceholder.EndRow].EntireRow.AutoFit();
                        // The row four above the layout start is autofitted. If its height ends
                        // above 80, it is set to 30.
                        xlWorkSheet.Range["A" + (lyt.StartRow - 4), Type.Missing].EntireRow.AutoFit();
                        if (Convert.ToInt32(xlWorkSheet.Range["A" + (lyt.StartRow - 4), Type.Missing].EntireRow.RowHeight) > 80)
                        {
                            xlWorkSheet.Range["A" + (lyt.StartRow - 4), Type.Missing].EntireRow.RowHeight = 30;
                        }
                        // When the layout has a "#TYPEDTOT#" placeholder and the table spans more
                        // than one row, the row before the table's last row is hidden. For
                        // example, table rows 10–20 hide row 19.
                        List<Placeholder> plcDynamicTotals = lyt.Placeholders.FindAll(p => p.PlaceholderId == "#TYPEDTOT#");
                        if ((plcDynamicTotals != null) && (plcDynamicTotals.Count > 0))
                        {
                            if (lyt.TablePlaceholder.StartRow != lyt.TablePlaceholder.EndRow)
                            {
                                xlWorkSheet.Range["A" + (lyt.TablePlaceholder.EndRow - 1), "A" +
                                    (lyt.TablePlaceholder.EndRow - 1)].EntireRow.Hidden = true;
                            }
                        }
                        #region to hide extra indebtness columns
                        if (CommonData.IsARIndebtednessLayout1(lyt))
                        {
                            xlWorkSheet.Range[(((ExtensionMethods.Asc(lyt.GetActualEndCol()) - 1)).Chr() + 1), Type.Missing].EntireColumn.Hidden = true;
                            xlWorkSheet.Range[lyt.GetActualEndCol() + 1, Type.Missing].EntireColumn.Hidden = true;
                            String rp_1sr_start = ((ExtensionMethods.Asc(lyt.GetActualEndCol()) + 1)).Chr();
                            int via = lyt.GetActualStartRow();
                            xlWorkSheet.Range[rp_1sr_start + 1, Type.Missing].EntireColumn.ColumnWidth = 25;
                            xlWorkSheet.Range[((ExtensionMethods.Asc(rp_1sr_start) + 1)).Chr() + 1,
                                Type.Missing].EntireColumn.ColumnWidth = 25;
                        }
                        #endregion
                        // For this layout, the rows from six above the layout start through the
                        // row above the table are hidden, and so are the rows after the table
                        // through the layout end.
                        if (CommonData.isAR1SectionE_i_layout2(lyt))
                        {
                            xlWorkSheet.Range[lyt.StartCol + (lyt.StartRow - 6), lyt.StartCol + (lyt.TablePlaceholder.StartRow - 1)].EntireRow.Hidden = true;
                            xlWorkSheet.Range[lyt.StartCol + (lyt.TablePlaceholder.EndRow + 1), lyt.StartCol + lyt.EndRow].EntireRow.Hidden = true;
                        }
                        // The row directly above the table is hidden for every named layout.
                        xlWorkSheet.Range["A" + (lyt.TablePlaceholder.StartRow - 1), "A" +
                         (lyt.TablePlaceholder.StartRow - 1)].EntireRow.Hidden = true;
                        #region Hide Certail Layout Header For those layouts which we keep blank from the Filling Instruction Sheet
                        // For layouts named in CommonData.LayoutHeaderTobeHide, the start row of
                        // every "#PRIM#" placeholder is hidden.
                        if (CommonData.LayoutHeaderTobeHide.Contains(lyt.LayoutName))
                        {
                            List<Placeholder> plc = new List<Placeholder>();
                            plc = lyt.Placeholders.FindAll(p => p.PlaceholderId == "#PRIM#");
                            foreach (Placeholder itm in plc)
                            {
                                Excel.Range rg = (Excel.Range)xlWorkSheet.Range["A" + itm.StartRow, "A" + itm.StartRow];
                                rg.EntireRow.Hidden = true;
                            }
                        }
                        #endregion
                        #region To Hide Layouts of type StartDate/EndDate
                        // The start rows of the start-date and end-date placeholders are hidden.
                        // The "GL" variants are not included here.
                        List<Placeholder> plc1 = new List<Placeholder>();
                        plc1 = lyt.Placeholders.FindAll(p => p.PlaceholderId == "#STDT#"
                                                             || p.PlaceholderId == "#ENDT#");
                        foreach (Placeholder itm in plc1)
                        {
                            Excel.Range rg = (Excel.Range)xlWorkSheet.Range["A" + itm.StartRow, "A" + itm.StartRow];
                            rg.EntireRow.Hidden = true;
                        }
                        #endregion
                        // Child-column locking runs once per named layout, after all the other
                        // formatting.
                        SheetCustomization.LockChildColumns(xlWorkSheet.Name, lyt);
                    }
                }
            }
            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Adds * (Star) symbol to the mandatory element as defined by the Filling Attribute
        /// </summary>
        /// <param name="prel">PrimaryElement</param>
        /// <param name="colNo">Column number of the cell</param>
        /// <param name="row">Row number of the cell</param>
        /// <param name="xlWorkSheet">Excel Worksheet</param>
        /// <param name="lyt">Layout of the cell containing *(star)[number]</param>
        /// <param name="prmPlc">Primary Placeholder</param>
        /// <param name="isPrPlcHor">Whether it is a horizontal primary placeholder</param>
        private void AddSpecialSymbolAsterik(PrimaryElement prel, int colNo, int row, ref Excel.Worksheet xlWorkSheet, ref LayoutDetails lyt, Placeholder prmPlc, bool isPrPlcHor)
        {
            // Puts a leading "*" on the label of a mandatory element and colours that star red. An
            // element is mandatory when it appears in CommonData._MANDATORYELEMENT, or when a
            // dimensional mandatory entry exists for its href. With dimensional entries present,
            // one entry's domains must match the cell's domains. Exceptions are rethrown.
            try
            {
                List<ShowHideCell> dimMnds = CommonData._DIMENSIONAL_MANDATORYELEMENT.FindAll(p => p.PrimaryElement == prel.ElHref);
                // Elements with neither a plain nor a dimensional mandatory entry return without
                // any change.
                if (!CommonData._MANDATORYELEMENT.Contains(prel.ElHref) && (dimMnds.Count <= 0)) //not mandatory element
                {
                    return;
                }
                // Once dimensional entries exist, one of them must match even if the element is
                // also plainly mandatory. CompareAllSubset is called with the entry's domains
                // first and the cell's domains second, and the first true result stops the search.
                if (dimMnds.Count > 0)
                {
                    bool intersectFound = false;
                    foreach (ShowHideCell shc in dimMnds)
                    {
                        List<DomainElement> lstDomEle = GetPlaceholderValue.GetDimensionDomainForCell(colNo.Chr(), row, ref xlWorkSheet, ref lyt, false);
                        List<DomainElement> attachmentDomains = DomainElement.GetDomainList(shc.DimensionElement);
                        if (DomainElement.CompareAllSubset(attachmentDomains, lstDomEle))
                        {
                            intersectFound = true;
                            break;
                        }
                    }
                    if (!intersectFound)
                    {
                        return;
                    }
                }
                Excel.Range rlmPrmDimRng = null;
                // With the horizontal flag, the label is the cell in the same column, two rows
                // above the table. Otherwise it is the primary placeholder's column in the cell's
                // own row.
                if (isPrPlcHor)
                {
                    rlmPrmDimRng = xlWorkSheet.Range[colNo.Chr() + (lyt.TablePlaceholder.StartRow - 2), Type.Missing];
                }
                else
                {
                    rlmPrmDimRng = xlWorkSheet.Range[(prmPlc.StartCol + row), Type.Missing];
                }
                string rlmPrmDimValue = Convert.ToString(rlmPrmDimRng.Value2);
                // An empty label gets no star, and a label that already starts with "*" is left as
                // it is, so running the method again doesn't add a second star.
                if ((!string.IsNullOrEmpty(rlmPrmDimValue)) && (!rlmPrmDimValue.StartsWith("*")))
                {
                    rlmPrmDimRng.Value2 = "*" + rlmPrmDimValue;
                    if (!isPrPlcHor)
                    {
                        // On row labels the indent level is lowered by one, and only when it is
                        // above zero.
                        int inDnct = Convert.ToInt32(rlmPrmDimRng.IndentLevel);
                        if (inDnct > 0)
                        {
                            rlmPrmDimRng.IndentLevel = inDnct - 1;
                        }
                    }
                    // Only the first character, the star, is coloured. ColorIndex 3 is red in
                    // Excel's default palette.
                    rlmPrmDimRng.get_Characters(1, 1).Font.ColorIndex = 3;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Yes the name is totally wrong, but this does certail column item formatting on the layyout. using the information provided by
        /// tempplate info maker we need to format some cell to see if they are required or not. This is done at last stage of loading the
        /// main sheet
        /// </summary>
        public static void FormatTableForInstructions(Excel.Worksheet xlWorkSheet, LayoutDetails lyt)
        {
            // Looks at the column just right of the table and at the row four above the layout
            // start. If a "#PRIM#" placeholder exists on the matching side and that column or row
            // holds any text within the table's span, the column is widened to 60 with rows
            // autofitted, or the row is raised to height 60.
            bool facntFound = false;
            // The character code after the table's end column gives the next letter. For example,
            // "F" (70) gives "G".
            String LastActualColumn = ((ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 1)).Chr();
            foreach (Placeholder p in lyt.LeftPlaceholders())
            {
                if (p.PlaceholderId == "#PRIM#")
                {
                    for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                    {
                        Excel.Range rngBttmRight = xlWorkSheet.Range[LastActualColumn + i, Type.Missing];
                        if (!string.IsNullOrEmpty(Convert.ToString(rngBttmRight.Value2)))
                        {
                            facntFound = true;
                            break;
                        }
                    }
                }
            }
            // One non-empty cell in that column within the table rows is enough to widen it.
            if (facntFound == true)
            {
                xlWorkSheet.Range[LastActualColumn + lyt.TablePlaceholder.StartRow, Type.Missing].EntireColumn.ColumnWidth = 60;
                xlWorkSheet.Range[LastActualColumn + lyt.TablePlaceholder.StartRow, LastActualColumn + lyt.TablePlaceholder.EndRow].EntireRow.AutoFit();
            }
            facntFound = false;
            // iAct is the row four above the layout start. The break leaves only the inner loop,
            // but the flag stays true.
            Int32 iAct = lyt.StartRow - 4;
            foreach (Placeholder p in lyt.TopPlaceholders())
            {
                if (p.PlaceholderId == "#PRIM#")
                {
                    for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                    {
                        Excel.Range rngBttmRight = xlWorkSheet.Range[i.Chr() + iAct, Type.Missing];
                        if (!string.IsNullOrEmpty(Convert.ToString(rngBttmRight.Value2)))
                        {
                            facntFound = true;
                            break;
                        }
                    }
                }
            }
            // The same row is set to height 60, addressed through the table's start column.
            if (facntFound == true)
            {
                xlWorkSheet.Range[lyt.TablePlaceholder.StartCol + iAct, Type.Missing].EntireRow.RowHeight = 60;
            }
        }

        /// <summary>
        /// Formats the string typed cells of all active sheets as per their data type and applies the final sheet formatting
        /// </summary>
        public void FormatCellAsPerDatatype()
        {
            // Unprotects and unlocks the workbook, then formats every table cell of string item
            // type on each active iFile sheet that isn't locked. Each such sheet with layouts is
            // then finished through FormatSheetAfterCopy. The finally block relocks all sheets
            // even when an exception is logged and rethrown.
            try
            {
                Startup Objstart = new Startup();
                Objstart.UnProtect();
                Startup.UnlockAllSheets(string.Empty);

                GenerateFormat genFormat = new GenerateFormat();
                TaxonomyLoader.TaxonomyManaging tax = new TaxonomyLoader.TaxonomyManaging();
                SheetEditorBL bl = new SheetEditorBL();
                GenerateFixedFormat gff = new GenerateFixedFormat();
                foreach (Excel.Worksheet xlWorkSheet in CommonData._WORKBOOK.Sheets)
                {
                    // The locked-sheet list is checked against the upper-cased sheet name, so it
                    // has to hold upper-case names.
                    if (CommonData._LOCKEDSHEETNAMES.Contains(xlWorkSheet.Name.ToUpper()))
                    {
                        continue;
                    }
                    if (SheetEditorBL.IsiFileSheet(xlWorkSheet.Name) == false)
                    {
                        continue;
                    }
                    // These details are read without layouts, only to test IsActive. The full
                    // details with layouts are loaded after the sheet is made visible.
                    SheetDetails sheet = bl.GetSheetDetails(xlWorkSheet.Name, false, false);
                    if (!sheet.IsActive)
                    {
                        continue;
                    }
                    Excel.Worksheet ws = xlWorkSheet;
                    // Each processed sheet is made visible, so sheets hidden by CopyPasteWorksheet
                    // are shown again here.
                    ws.Visible = Excel.XlSheetVisibility.xlSheetVisible;
                    string sheetName = ws.Name;
                    SheetDetails sheetDetails = bl.GetSheetDetails(sheetName, true, true);
                    if (sheetDetails != null && sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                    {
                        for (int j = 0; j < sheetDetails.Layouts.Count; j++)
                        {
                            LayoutDetails lyt = sheetDetails.Layouts[j];
                            if (sheetDetails.Layouts[j].LayoutName == null) continue;
                            bool isprmPlHor = false;
                            // As in FormatSheetAfterCopy, each named layout must contain a
                            // "#PRIM#" placeholder, or [0] throws.
                            Placeholder prePlc = lyt.GetPlaceholderOfType("#PRIM#", null)[0];
                            if (lyt.IsPlaceholderHorizontal(prePlc))
                            {
                                isprmPlHor = true;
                            }
                            int startCol = lyt.TablePlaceholder.StartCol.Asc();
                            for (int j1 = lyt.StartCol.Asc();
                                j1 <= lyt.TablePlaceholder.EndCol.Asc(); j1++)
                            {
                                for (int i = lyt.TablePlaceholder.StartRow;
                                    i <= lyt.TablePlaceholder.EndRow; i++)
                                {
                                    Excel.Range rng = ((Excel.Range)ws.Range[((char)j1).ToString() + i]);
                                    PrimaryElement prel = GetPlaceholderValue.GetPrimaryElementForCell(j1.Chr(), i, ref ws, ref lyt, null, true);
                                    if (prel != null)
                                    {
                                        TaxonomyLoader.XsdElement xsdelem = tax.GetElementDetailByHref(prel.ElHref);
                                        // Elements missing from the taxonomy are looked up among
                                        // the user-created elements.
                                        string prmType = string.Empty;
                                        bool isAbstract = false;
                                        if (xsdelem != null)
                                        {
                                            prmType = xsdelem.Type;
                                            isAbstract = xsdelem.IsAbstract;
                                        }
                                        else
                                        {
                                            NewElementRep ner = new NewElementRep();
                                            NewElement ne = ner.GetNewElementDetailsByHref(prel.ElHref);
                                            prmType = ne.DataType;
                                            // A user-created element counts as abstract unless its
                                            // ElType is exactly "PrimaryElement".
                                            isAbstract = ne.ElType != "PrimaryElement";
                                        }
                                        TaxonomyLoader.SimpleRestriction simRestriction = null;
                                        if (prmType != null)
                                        {
                                            if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(prmType))
                                            {
                                                string[] typesNamespaceArr = prmType.Split(':');
                                                string typeId = typesNamespaceArr[typesNamespaceArr.Length - 1];
                                                string nmSpace = string.Empty;
                                                for (int k = 0; k < typesNamespaceArr.Length - 1; k++)
                                                {
                                                    if (k == 0)
                                                    {
                                                        nmSpace = typesNamespaceArr[k];
                                                    }
                                                    else
                                                    {
                                                        nmSpace = nmSpace + ":" + typesNamespaceArr[k];
                                                    }
                                                }
                                                simRestriction = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(typeId, nmSpace, ref prmType);
                                            }
                                        }
                                        // Only string item cells are reformatted, and the negated
                                        // horizontal flag is passed. prmType is passed by ref to
                                        // the restriction lookup, so a custom type the lookup
                                        // resolves to this value also qualifies.
                                        if (prmType == "http://www.xbrl.org/2003/instance:stringItemType")
                                        {
                                            genFormat.FormatPrimaryRange(prel.ElHref, prmType, isAbstract, simRestriction, ref rng, !isprmPlHor,
                                                               sheetDetails.ExtendedLink);
                                        }
                                    }
                                }
                            }
                        }
                        // The final sheet formatting runs once per sheet with layouts, after all
                        // its string cells have been formatted.
                        gff.FormatSheetAfterCopy(xlWorkSheet);
                    }

                }
            }
            catch (Exception ex)
            {
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally
            {
                // Every sheet is relocked whether the loop completes or throws.
                Startup.LockAllSheets(string.Empty);
            }
        }
        /// <summary>
        /// Moves the start of a SUM range up by one row, and only for formulas containing ':'. For
        /// example, "=SUM(E12:E20)" becomes " E12:E20" after the replacements, splits into " E12"
        /// and "E20", and is written back as "=SUM( E11:E20)". The cell is then passed to
        /// CommonData.deleteValidationFromRange.
        /// </summary>
        private void FormatFormulaCell(Excel.Range rng, String formula)
        {
            if (formula.Contains(":") == true)
            {
                // Only for every first column total formatting
                formula = formula.Replace("=SUM(", " ").Replace(")", "");
                string[] str2 = formula.Split(':');
                // The regex splits between a letter and the digit that follows it, so rowSr1[1] is
                // the row number. The first reference must have a letter directly followed by its
                // row digits, or the index and the conversion fail.
                string[] rowSr1 = System.Text.RegularExpressions.Regex.Split(str2[0], @"(?<=\p{L})(?=\p{N})");
                Int32 rowSr = Convert.ToInt32(rowSr1[1]) - 1;
                rng.Formula = "=SUM(" + rowSr1[0] + rowSr + ':' + str2[1] + ")";
                CommonData.deleteValidationFromRange(rng);
            }
        }

    }
}
