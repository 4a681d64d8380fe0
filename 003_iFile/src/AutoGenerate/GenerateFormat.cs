/*
 * Formats the table cells of the workbook's worksheets for data entry, based on the XBRL data type
 * of the element mapped to each cell. Format checks that a taxonomy is loaded and passes
 * validation. It then walks each eligible sheet and layout, recolours the placeholder regions, and
 * sends each visible table cell through the same chain: element lookup in the taxonomy (or
 * NewElementRep), a restriction lookup for unknown types, then FormatPrimaryRange. FormatCell and
 * FormatLayoutCell run that chain for one cell. The other public methods write sheet titles, turn
 * period labels into date formulas, add footnote and negative-value comments to line-number cells,
 * and lock cells that hold constant values. All of them read and change the shared workbook in
 * CommonData, and most unlock sheets through Startup before touching cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using ZenvaNia.Classes;
using ZenvaNia.Package;
using iFile.Classes;
using iFile.XML;
using iFile.Project;
using iFile.Package;
using Microsoft.Office.Interop.Excel;
using iFile.ProjectCreator;
using iFile.TaxonomyViewer;
using TaxonomyLoader;
using ExtensionMethods = iFile.Classes.ExtensionMethods;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;

namespace iFile.AutoGenerate
{
    /// <summary>
    /// The only instance state is the taxonomy helper below. The workbook, the locked-sheet list,
    /// the project and app configuration and the cached element lists all come from CommonData, so
    /// every method acts on whatever workbook is currently open.
    /// </summary>
    class GenerateFormat
    {
        /// <summary>
        /// Format, FormatCell and FormatLayoutCell look up an element's type and abstract flag here
        /// first and fall back to NewElementRep only on null. SetFormatForNegativeValue and the
        /// country/sector/currency check look only here. WriteTitleForAllSheets also reads
        /// extended-link titles from it.
        /// </summary>
        TaxonomyManaging txm = new TaxonomyManaging();

        /// <summary>
        /// Returns false without touching any cell when no taxonomy is loaded or validation finds
        /// errors, and true once every eligible sheet is done. A null shtXml means every iFile
        /// sheet is formatted. Otherwise only sheets whose name exactly matches a SheetName in the
        /// list are formatted.
        /// </summary>
        public bool Format(List<SheetTablesSheet> shtXml)
        {

            ValidateTemplate validate = new ValidateTemplate();

            // _DTS is a static field, so the check is against whichever taxonomy the application
            // has loaded, not anything held by this instance.
            if (TaxonomyManaging._DTS != null)
            {
                List<ErrorResult> lstErr = new List<ErrorResult>();
                // Any single ErrorResult aborts the whole run, so a template must validate cleanly
                // before formatting starts. The errors are shown in the non-modal validation
                // window and the method returns false.
                lstErr = validate.Validation();
                if (lstErr.Count > 0)
                {
                    ValidationWindow.CloseExistingWindows();
                    ValidationWindow window = new ValidationWindow();
                    // isOnlyValidate is read from CommonData, so the caller's current mode decides
                    // how the grid is loaded. The third argument is always false from this path.
                    window.LoadDataGrid(lstErr, CommonData.isOnlyValidate, false);
                    window.Show();
                    return false;
                }
            }
            else
            {
                // Without a taxonomy no element types can be resolved, so the user is told and
                // nothing is formatted.
                System.Windows.Forms.MessageBox.Show("NO Taxonomy Loaded !!!!");
                return false;
            }

            Startup startup = new Startup();
            // Every sheet is unlocked before any cell property is changed. Format never calls
            // LockAllSheets, so relocking is left to whoever calls it.
            startup.UnlockAllSheets("");
            List<string> lstExtLinkName = new List<string>();
            SheetEditorBL sb = new SheetEditorBL();


            // Each sheet must pass four checks in turn: not in the locked-name list, recognised by
            // IsiFileSheet, present in shtXml when given, and not the startup sheet.
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                // Names are upper-cased before the lookup, so _LOCKEDSHEETNAMES has to hold
                // upper-case names for a match.
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;

                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;

                if (shtXml != null)
                {
                    // The match is case-sensitive and exact, unlike the upper-cased check against
                    // the locked-sheet list.
                    if (shtXml.Find(p => p.SheetName == ws.Name) == null)
                        continue;

                }

                // The sheet is made visible before the startup-sheet test, so the startup sheet is
                // shown even though none of its cells are formatted.
                ws.Visible = XlSheetVisibility.xlSheetVisible;

                if (CommonData._PROJECTCONFIG.StartupSheet == ws.Name)
                    continue;
                // Sheets marked inactive in their SheetDetails are skipped after being made
                // visible.
                SheetDetails sheet = sb.GetSheetDetails(ws.Name, true, true);
                if (!sheet.IsActive) continue;

                string extLink = sheet.ExtendedLink;

                Worksheet currSheet = ws;
                // The sheet is selected, and CommonData.ExtLinkName is set to its extended link
                // before its layouts are processed. After the loop the field holds the link of the
                // last sheet formatted.
                currSheet.Select(Type.Missing);
                CommonData.ExtLinkName = sheet.ExtendedLink;


                // Each layout is processed in the order stored in SheetDetails. Overlapping
                // layouts on one sheet are formatted again by later ones, so the last one wins.
                for (int i = 0; i < sheet.Layouts.Count; i++)
                {

                    LayoutDetails layout = sheet.Layouts[i];

                    string pdRefUri = layout.LayoutAbsPrHref;
                    string leftPriCol = layout.GetLeftPrimaryCol();
                    string leftDomCol = layout.GetLeftDomainCol();
                    int topPriRow = layout.GetTopPrimaryRow();
                    int topDomRow = layout.GetTopDomainRow();

                    foreach (Placeholder ph in layout.Placeholders)
                    {
                        Placeholder currPh = ph;

                        // Only external and dynamic domain placeholders get a black font here.
                        // Range addresses are built by joining the column letter and row number,
                        // e.g. StartCol "B", StartRow 5, EndCol "D", EndRow 9 gives B5:D9.
                        if (currPh.PlaceholderId == "#EXTDOM#" || currPh.PlaceholderId == "#DYNDOM#")
                        {
                            Range range = currSheet.get_Range(currPh.StartCol + currPh.StartRow, currPh.EndCol + currPh.EndRow);
                            range.Font.ColorIndex = ExcelColor2003.Black;
                        }


                    }



                    //Set Color and Decoration for column placeholders
                    Range rg = currSheet.get_Range(layout.GetActualStartCol() + layout.GetActualStartRow(), layout.GetReferenceCol() + layout.GetActualEndRow());
                    // This and the next three ranges frame the table. They are the left block up
                    // to the reference column, the top block down to the reference row, the rows
                    // after the layout's EndRow, and the columns after its EndCol. Each gets
                    // colour index 2 (white) with shrink-to-fit.
                    rg.Font.ColorIndex = 2;//White
                    rg.ShrinkToFit = true;
                    // Spans the full actual width but only down to the reference row, covering the
                    // header area above the table.
                    rg = currSheet.get_Range(layout.GetActualStartCol() + layout.GetActualStartRow(), layout.GetActualEndCol() + layout.GetReferenceRow());
                    rg.Font.ColorIndex = 2;//White
                    rg.ShrinkToFit = true;
                    // Starts one row after EndRow, e.g. EndRow 40 starts this block at row 41 and
                    // runs to the actual end row.
                    rg = currSheet.get_Range(layout.GetActualStartCol() + (layout.EndRow + 1), layout.GetActualEndCol() + layout.GetActualEndRow());
                    rg.Font.ColorIndex = 2;//White
                    rg.ShrinkToFit = true;
                    // The start column is the one after EndCol, found by taking Asc of the letter,
                    // adding one and converting back with Chr, e.g. EndCol "H" starts the block at
                    // column "I".
                    rg = currSheet.get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(layout.EndCol) + 1) + layout.GetActualStartRow(), layout.GetActualEndCol() + layout.GetActualEndRow());
                    rg.Font.ColorIndex = 2;//White
                    rg.ShrinkToFit = true;

                    // This second pass over the placeholders runs after the white-font blocks, so
                    // the date comments and grey fills set here are not overwritten by them.
                    foreach (Placeholder ph in layout.Placeholders)
                    {
                        Placeholder currPh = ph;

                        // Both local (#STDT#, #ENDT#) and global (#GLSTDT#, #GLENDT#) period
                        // placeholders get a date-format comment on every cell of their range.
                        if (currPh.PlaceholderId == "#STDT#"
                            || currPh.PlaceholderId == "#ENDT#"
                            || currPh.PlaceholderId == "#GLSTDT#"
                            || currPh.PlaceholderId == "#GLENDT#")
                        {
                            for (int row = currPh.StartRow; row <= currPh.EndRow; row++)
                            {
                                // Columns are walked as character codes from StartCol to EndCol
                                // inclusive. A placeholder spanning C..E with rows 3..4 therefore
                                // visits C3, D3, E3, C4, D4, E4.
                                for (int col = ExtensionMethods.Asc(currPh.StartCol); col <= ExtensionMethods.Asc(currPh.EndCol); col++)
                                {
                                    Range rgDt = currSheet.get_Range(ExtensionMethods.Chr(col) + row, Type.Missing);
                                    CommentData.AddDateFormatComment(ref rgDt);

                                }
                            }
                        }

                        // Custom and line-number placeholders are filled with colour index 15 and
                        // locked. That pair is exactly what LockCells tests, so any of these cells
                        // inside the table range are skipped by the cell loop below.
                        if (currPh.PlaceholderId == "#CustPlc#" || currPh.PlaceholderId == "#LINENUMBER#")
                        {
                            Range rgTlh = currSheet.get_Range(currPh.StartCol + currPh.StartRow, currPh.EndCol + currPh.EndRow);
                            // A COM error while setting the fill or lock is swallowed, so one bad
                            // range does not stop the sheet.
                            try
                            {
                                rgTlh.Interior.ColorIndex = 15;
                                rgTlh.Locked = true;
                            }
                            catch { }

                        }


                    }
                    //Main table cell now
                    for (int iRow = layout.TablePlaceholder.StartRow; iRow <= layout.TablePlaceholder.EndRow; iRow++)//The Table placeholder identifies the actual cells
                    {
                        // A row is skipped when the cell in the table's first column on that row
                        // is on a hidden row.
                        if (Convert.ToBoolean(currSheet.get_Range(layout.TablePlaceholder.StartCol + iRow, Type.Missing).EntireRow.Hidden))
                            continue;

                        //Go across columns
                        for (int iCol = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); iCol <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); iCol++)
                        {
                            // Column visibility is tested on the table's first row only. A hidden
                            // column skips every row in that column.
                            if (Convert.ToBoolean(currSheet.get_Range(ExtensionMethods.Chr(iCol) + layout.TablePlaceholder.StartRow, Type.Missing).EntireColumn.Hidden))
                                continue;

                            Range rg1 = currSheet.get_Range(ExtensionMethods.Chr(iCol) + iRow, Type.Missing);

                            // Cells already grey and locked, such as line-number cells, keep their
                            // formatting, but any comment on them is removed by LockCells.
                            if (LockCells(rg1))
                                continue;

                            // Resolves which primary element the cell reports, from the layout and
                            // sheet. A null means the cell carries no element and is left
                            // untouched.
                            PrimaryElement pe = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(iCol), iRow, ref currSheet, ref layout, null);


                            if (pe == null)
                                continue;
                            string currSheetName = currSheet.Name;
                            string celName = ExtensionMethods.Chr(rg1.Column);
                            int celRow = rg1.Row;
                            string peHref = pe.ElHref;
                            string dataType = "";
                            bool isAbstract = false;

                            //Check in underlying Taxonomy first
                            XsdElement ele = this.txm.GetElementDetailByHref(pe.ElHref);
                            if (ele != null)
                            {
                                dataType = ele.Type;
                                isAbstract = ele.IsAbstract;
                            }
                            else
                            {
                                //Check in new elements
                                NewElementRep neRp = new NewElementRep();
                                NewElement newEle = neRp.GetNewElementDetailsByHref(peHref);
                                dataType = newEle.DataType;
                                if (newEle.ElType != "PrimaryElement") isAbstract = true;
                            }

                            SimpleRestriction sr = null;
                            if (!XbrlType.IsKnownXbrlType(dataType))
                            {
                                string[] typeSplitter = dataType.Split(new char[] { ':' });
                                string typeName = typeSplitter[typeSplitter.Length - 1];
                                string typeNamespace = "";
                                for (int si = 0; si < typeSplitter.Length - 1; si++)
                                {
                                    if (si == 0) typeNamespace = typeSplitter[si];
                                    else typeNamespace = typeNamespace + ":" + typeSplitter[si];
                                }
                                // dataType is passed by ref, so this call can change the type
                                // string that FormatPrimaryRange compares against the known XBRL
                                // type names.
                                sr = XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref dataType);
                            }

                            bool isVertical = false;

                            // For a cell merged across columns, rg1 is moved to the merge area's
                            // first column on the same row, so formatting and the formula checks
                            // below act on that cell.
                            if (rg1.MergeArea.Columns.Count > 1)
                            {
                                int currRow = rg1.Row;
                                string cellname = ExtensionMethods.Chr(rg1.MergeArea.Column);
                                rg1 = currSheet.get_Range(cellname + currRow, Type.Missing);
                            }
                            // Called before the formula handling. FormatPrimaryRange does not lock
                            // formula cells and may unlock them, so the lock and colour applied
                            // below must come after it to take effect.
                            FormatPrimaryRange(peHref, dataType, isAbstract, sr, ref rg1, isVertical, sheet.ExtendedLink);

                            // Only formula cells are touched here. Constant values were already
                            // locked and coloured by FormatPrimaryRange.
                            if (rg1.Formula.ToString().StartsWith("="))
                            {
                                // Formulas containing multiplication or division get rounded,
                                // since the result may have extra decimals.
                                if ((rg1.Formula.ToString().Contains('*')) || (rg1.Formula.ToString().Contains('/')))
                                {
                                    if (!(rg1.Formula.ToString().Contains("ROUND")))
                                    {
                                        // Without an existing ROUND, the formula minus its "=" is
                                        // wrapped. For a percent type "=A1/B1" becomes
                                        // "=ROUND((A1/B1),4)", and for other types
                                        // "=ROUND((A1/B1),0)".
                                        string strFm = rg1.Formula.ToString().Remove(0, 1);
                                        string roundFm = "";
                                        if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                            roundFm = "=ROUND((" + strFm + "),4)";
                                        else
                                            roundFm = "=ROUND((" + strFm + "),0)";

                                        rg1.Value2 = roundFm;
                                    }
                                    else
                                    {
                                        // When ROUND is already present, percent formulas have
                                        // every "),0)" turned into "),2)". Formulas of other types
                                        // are written back unchanged.
                                        string strFm = rg1.Formula.ToString().Remove(0, 1);
                                        string roundFm = "";
                                        if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                        {
                                            roundFm = strFm.Replace("),0)", "),2)");
                                            roundFm = roundFm.Replace("),2)", "),2)");
                                        }
                                        else
                                        {
                                            roundFm = strFm;
                                        }

                                        rg1.Value2 = "=" + roundFm;
                                    }

                                }

                                // Formula cells end up locked with colour index 37. A merged cell
                                // locks its whole merge area, so the user cannot type over any
                                // part of it.
                                if (rg1.MergeArea.Columns.Count > 1)
                                {
                                    rg1.MergeArea.Locked = true;
                                    rg1.MergeArea.Interior.ColorIndex = 37;
                                }
                                else
                                {
                                    rg1.Locked = true;
                                    rg1.Interior.ColorIndex = 37;
                                }
                            }




                        }

                    }

                }


                try
                {
                    // Garbage collection runs once per sheet, and any exception from it is ignored
                    // so formatting continues.
                    CommonData.GcCollect();
                }
                catch { }
            }
            // True means validation passed and every eligible sheet was processed. Per-cell COM
            // failures outside the try blocks still propagate as exceptions.
            return true;
        }

        /// <summary>
        /// Returns true only when the range is both locked and filled with colour index 15, the
        /// marker set for custom and line-number placeholders. In that case it also deletes the
        /// range's comment. Nothing is locked here; callers use the result to skip the cell.
        /// </summary>
        public bool LockCells(Range oRng)
        {
            // Locked and ColorIndex come back as objects from COM, so they are converted before
            // comparing. Any colour other than exactly 15 returns false even when the cell is
            // locked.
            bool locked = Convert.ToBoolean(oRng.Locked);
            int colorIndex = Convert.ToInt32(oRng.Interior.ColorIndex);
            if (locked && colorIndex == 15)
            {
                if (oRng.Comment != null)
                    oRng.Comment.Delete();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Formats one cell described by LayoutCellProperties through the same type chain as
        /// Format, without the visibility and LockCells checks. The orientation comes from the
        /// layout's table placeholder.
        /// </summary>
        public void FormatLayoutCell(LayoutCellProperties lytc, Range oRng, LayoutDetails lyt)
        {
            bool isVertical = lyt.IsPlaceholderVertical(lyt.TablePlaceholder);
            // PrimaryElement must be set on lytc. Its href drives both the taxonomy lookup and the
            // fallback to new elements.
            string peHref = lytc.PrimaryElement.ElHref;
            string dataType = "";
            bool isAbstract = false;

            //Check in underlying Taxonomy first
            XsdElement ele = this.txm.GetElementDetailByHref(peHref);
            if (ele != null)
            {
                dataType = ele.Type;
                isAbstract = ele.IsAbstract;
            }
            else
            {
                //Check in new elements
                NewElementRep neRp = new NewElementRep();
                NewElement newEle = neRp.GetNewElementDetailsByHref(peHref);
                dataType = newEle.DataType;
                if (newEle.ElType != "PrimaryElement") isAbstract = true;

            }

            // One specific taxonomy element is always given plain-text formatting. The method
            // returns before FormatPrimaryRange, so the cell keeps its existing comment,
            // validation, borders and lock state. A new element with the same id never matches,
            // because ele must be non-null.
            if (ele != null && ele.Id == "eldetia_PE000781") // set for text
            {
                oRng.NumberFormat = "@";
                oRng.WrapText = true;
                oRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                oRng.Font.Bold = false;
                oRng.Interior.ColorIndex = 2;
                oRng.Interior.Pattern = XlPattern.xlPatternLightUp;
                oRng.Interior.PatternColorIndex = 15;
                return;
            }

            SimpleRestriction sr = null;
            // Same split as in Format: the last ':'-separated part is the type name and the rest
            // is the namespace, and dataType may be rewritten by the lookup.
            if (!XbrlType.IsKnownXbrlType(dataType))
            {
                string[] typeSplitter = dataType.Split(new char[] { ':' });
                string typeName = typeSplitter[typeSplitter.Length - 1];
                string typeNamespace = "";
                for (int si = 0; si < typeSplitter.Length - 1; si++)
                {
                    if (si == 0) typeNamespace = typeSplitter[si];
                    else typeNamespace = typeNamespace + ":" + typeSplitter[si];
                }
                sr = XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref dataType);
            }

            // An empty extended-link name is passed, unlike Format, which passes the sheet's link.
            FormatPrimaryRange(peHref, dataType, isAbstract, sr, ref oRng, isVertical, "");
        }

        /// <summary>
        /// Formats a single cell given by column letter and row. It returns silently when the sheet
        /// has no layouts, no layout contains the cell, the layout has no table placeholder, the
        /// row is hidden, or no primary element maps to the cell.
        /// </summary>
        public void FormatCell(string col, int row, Worksheet ws)
        {
            string colString = col;
            LayoutEditorBL lEdit = new LayoutEditorBL();
            List<LayoutDetails> lyts = lEdit.GetLayoutDetailsFromSheet(ws.Name, true);
            if (lyts == null || lyts.Count == 0) return;
            // lyts is passed by ref and the layout that contains the cell is picked from it.
            LayoutDetails lyt = lEdit.GetLayoutForCell(colString, row, ref lyts);
            if (lyt == null) return;
            Placeholder phT = lyt.TablePlaceholder;
            if (phT == null) return;

            Range rg1 = ws.get_Range(colString + row, Type.Missing);
            // Only the row's visibility is checked here. A cell in a hidden column is still
            // formatted.
            if (Convert.ToBoolean(rg1.EntireRow.Hidden))
                return;

            bool isVertical = lyt.IsPlaceholderVertical(phT);
            // Unlike Format, the table placeholder is passed as the last argument rather than
            // null.
            PrimaryElement pe = Project.GetPlaceholderValue.GetPrimaryElementForCell(colString, row, ref ws, ref lyt, phT);

            if (pe == null)
                return;

            string peHref = pe.ElHref;
            string dataType = "";
            bool isAbstract = false;


            //Check in underlying Taxonomy first
            XsdElement ele = this.txm.GetElementDetailByHref(pe.ElHref);
            if (ele != null)
            {
                dataType = ele.Type;
                isAbstract = ele.IsAbstract;
            }
            else
            {
                //Check in new elements
                NewElementRep neRp = new NewElementRep();
                NewElement newEle = neRp.GetNewElementDetailsByHref(peHref);
                dataType = newEle.DataType;
                if (newEle.ElType != "PrimaryElement") isAbstract = true;

            }


            SimpleRestriction sr = null;
            if (!XbrlType.IsKnownXbrlType(dataType))
            {
                string[] typeSplitter = dataType.Split(new char[] { ':' });
                string typeName = typeSplitter[typeSplitter.Length - 1];
                string typeNamespace = "";
                for (int si = 0; si < typeSplitter.Length - 1; si++)
                {
                    if (si == 0) typeNamespace = typeSplitter[si];
                    else typeNamespace = typeNamespace + ":" + typeSplitter[si];
                }
                sr = XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref dataType);
            }

            // Formula rounding and the formula-cell lock that Format applies afterwards are not
            // done here, so a formula cell formatted this way is left with only its type
            // formatting.
            FormatPrimaryRange(peHref, dataType, isAbstract, sr, ref rg1, isVertical, "");

        }


        /// <summary>
        /// Applies the type-specific look, lock state and validation to one range. It clears the
        /// comment and validation and sets dashed borders first, so any earlier rules are replaced.
        /// The order of checks is: constant value, abstract, enumeration restriction, then data
        /// type. Each later check runs only when the earlier ones did not apply.
        /// </summary>
        private void FormatPrimaryRange(string prHref, string dataType, bool isAbs, SimpleRestriction sr, ref Range oRng, bool isVertical, string extLinkName)
        {

            CommentData.DeleteComment(ref oRng);
            oRng.Validation.Delete();
            oRng.Borders.LineStyle = XlLineStyle.xlDash;

            //if it is a calculated Cell
            bool cellFormulaExists = false;
            string cellFormula = string.Empty;

            try
            {
                // If reading Formula throws, cellFormula stays empty and the cell is handled as a
                // non-formula cell.
                cellFormula = oRng.Formula.ToString();

            }
            catch { }

            // A formula cell leaves the flag false and falls through to type formatting. Only a
            // non-formula cell with a non-empty value sets it, despite the flag's name.
            if (cellFormula.StartsWith("="))
            {
            }
            else
            {
                object oValue = oRng.Value2;
                string oValueString = ExtensionMethods.ToNullString(oValue);

                if (!string.IsNullOrEmpty(oValueString))
                {
                    cellFormulaExists = true;
                }

            }

            // Cells holding a constant value are locked with colour index 19 and get no type
            // formatting or validation at all.
            if (cellFormulaExists)
            {
                //The cell value is assigned as a Calculated formula or non edited XBRL fact
                oRng.Interior.ColorIndex = 19;
                oRng.Locked = true;
            }
            else
            {

                //Format Primary Ele occurance
                if (isAbs)
                {
                    //If this is a Abstract element (which should be straight if the LayoutDetails data is faithfully followed) protect the cell
                    oRng.Locked = true;
                    oRng.Interior.ColorIndex = 2;
                    oRng.Interior.Pattern = XlPattern.xlPatternGray8;
                }
                else
                {
                    int len = 0;
                    int minLen = 0;
                    int maxLen = 0;
                    // With a restriction, enumerations take priority: such cells are unlocked,
                    // styled as a pick-list cell with general format and wrap, and the method
                    // returns before any length or type rule is applied.
                    if ((sr != null))
                    {
                        if (sr.Enumerations != null && sr.Enumerations.Count > 0)
                        {
                            oRng.Locked = false;
                            oRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                            oRng.Interior.ColorIndex = 36;
                            oRng.Interior.Pattern = XlPattern.xlPatternLightHorizontal;
                            oRng.Interior.PatternColorIndex = 15;
                            oRng.NumberFormat = "General";
                            oRng.WrapText = true;
                            return;
                        }

                        // Lengths are cast to int. A missing value and a value of 0 both leave the
                        // variable at 0, and 0 means no limit in the text checks below.
                        if (sr.Length.HasValue)
                        {
                            len = (int)sr.Length.Value;
                        }
                        if (sr.MinLength.HasValue)
                        {
                            minLen = (int)sr.MinLength.Value;
                        }
                        if (sr.MaxLength.HasValue)
                        {
                            maxLen = (int)sr.MaxLength.Value;
                        }

                    }

                    // Date and dateTime items are unlocked text cells. The ToOle call turns RGB
                    // 250,192,144 into the colour value Excel expects, and the date-format comment
                    // is added after the fill.
                    if (dataType == "http://www.xbrl.org/2003/instance:dateItemType" || dataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                    {
                        oRng.Locked = false;
                        oRng.NumberFormat = "@";
                        oRng.WrapText = true;
                        oRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        oRng.Font.Bold = false;
                        oRng.Interior.Color = System.Drawing.ColorTranslator.ToOle(Color.FromArgb(250, 192, 144));
                        oRng.Interior.Pattern = XlPattern.xlPatternSolid;
                        CommentData.AddDateFormatComment(ref oRng);
                    }
                    else if (dataType == "http://www.xbrl.org/2003/instance:decimalItemType" || dataType == "http://www.xbrl.org/2003/instance:monetaryItemType" || dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType" || dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType" || dataType == "http://www.xbrl.org/2003/instance:pureItemType" || dataType == "http://www.xbrl.org/2003/instance:sharesItemType"
                        || dataType == "http://www.xbrl.org/2003/instance:integerItemType" || dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType")
                    {

                        // For a cell merged across columns, the whole merge area is unlocked so
                        // that any part of it can take input.
                        if (oRng.MergeArea.Columns.Count > 1)
                        {
                            oRng.MergeArea.Locked = false;
                        }
                        else
                            oRng.Locked = false;

                        // When CommonData lists the element by name, it gets four decimals
                        // ("#,##0.0000") whatever its type. prHref must contain '#', because the
                        // text after the first '#' is the name that is matched.
                        if (CommonData.lstEleDet != null && CommonData.lstEleDet.Count > 0)
                        {
                            ElementDetailsForDecimal ele = CommonData.lstEleDet.Find(p => p.Name == prHref.Split(new char[] { '#' })[1]);

                            if (ele != null)
                            {
                                oRng.NumberFormat = "#,##0.0000";
                            }
                            else
                            {
                                // Percent shows two decimals as a percentage, decimal, monetary,
                                // shares and per-share show two decimals with thousands
                                // separators, and integer types show whole numbers with
                                // separators. Pure items get no explicit format here.
                                if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType") oRng.NumberFormat = "0.00%";
                                else if (dataType == "http://www.xbrl.org/2003/instance:decimalItemType") oRng.NumberFormat = "#,##0.00";
                                else if (dataType == "http://www.xbrl.org/2003/instance:monetaryItemType" || dataType == "http://www.xbrl.org/2003/instance:sharesItemType" || dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType") oRng.NumberFormat = "#,##0.00";
                                else if (dataType == "http://www.xbrl.org/2003/instance:integerItemType" || dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType" || dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType")
                                {
                                    oRng.NumberFormat = "#,##0";
                                }
                            }
                        }
                        else
                        {
                            // The same type-to-format mapping is used when no element list is
                            // loaded.
                            if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType") oRng.NumberFormat = "0.00%";
                            else if (dataType == "http://www.xbrl.org/2003/instance:decimalItemType") oRng.NumberFormat = "#,##0.00";
                            else if (dataType == "http://www.xbrl.org/2003/instance:monetaryItemType" || dataType == "http://www.xbrl.org/2003/instance:sharesItemType" || dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType") oRng.NumberFormat = "#,##0.00";
                            else if (dataType == "http://www.xbrl.org/2003/instance:integerItemType" || dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType" || dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType")
                            {
                                oRng.NumberFormat = "#,##0";
                            }

                        }
                        oRng.Font.Bold = false;
                        oRng.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        oRng.Interior.Pattern = XlPattern.xlPatternSolid;
                        oRng.Interior.ColorIndex = 2; //White;
                        if (dataType == "http://www.xbrl.org/2003/instance:monetaryItemType" || dataType == "http://www.xbrl.org/2003/instance:sharesItemType" || dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                        {
                            // Monetary, shares and per-share values must be decimals between minus
                            // and plus fifteen nines. Out-of-range input is rejected with a stop
                            // alert.
                            oRng.Validation.Add(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "-999999999999999", "999999999999999");
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter a Whole Number between -999999999999999 and 999999999999999";
                            oRng.Validation.ShowError = true;
                        }
                        else if (dataType == "http://www.xbrl.org/2003/instance:integerItemType")
                        {
                            // Integer items accept only whole numbers in the same fifteen-nines
                            // range.
                            oRng.Validation.Add(XlDVType.xlValidateWholeNumber, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "-999999999999999", "999999999999999");
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter a Numeric value between -999999999999999 and 999999999999999";
                            oRng.Validation.ShowError = true;
                        }
                        else if (dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType")
                        {
                            // Non-negative integers accept whole numbers from 0 up to fifteen
                            // nines.
                            oRng.Validation.Add(XlDVType.xlValidateWholeNumber, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "0", "999999999999999");
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter a Numeric value between 0 and 999999999999999";
                            oRng.Validation.ShowError = true;
                        }
                        else if (dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType")
                        {
                            oRng.Validation.Add(XlDVType.xlValidateWholeNumber, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "1", "999999999999999");
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter a Numeric value between 1 and 999999999999999";
                            oRng.Validation.ShowError = true;
                        }
                        else
                        {
                            // Remaining numeric types, such as decimal, percent and pure, accept
                            // any decimal in the fifteen-nines range.
                            oRng.Validation.Add(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "-999999999999999", "999999999999999");
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter a Numeric value between -999999999999999 and 999999999999999";
                            oRng.Validation.ShowError = true;
                        }

                    }
                    else if (dataType == "http://www.xbrl.org/2003/instance:stringItemType" || dataType == "http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType" || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlItemType" || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlNodesItemType" || dataType == "http://www.xbrl.org/2003/instance:tokenItemType")
                    {

                        if (oRng.MergeArea.Columns.Count > 1)
                        {
                            oRng.MergeArea.Locked = false;
                        }
                        else
                            oRng.Locked = false;

                        oRng.NumberFormat = "@";
                        oRng.WrapText = true;
                        oRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        oRng.Font.Bold = false;
                        // Text blocks and XML types are then locked again with a light-horizontal
                        // pattern. Plain strings and tokens stay unlocked with a light-up pattern.
                        if (dataType == "http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType" || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlItemType" || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlNodesItemType")
                        {
                            oRng.Interior.ColorIndex = 2; //White
                            oRng.Interior.Pattern = XlPattern.xlPatternLightHorizontal;
                            oRng.Interior.PatternColorIndex = 15;
                            oRng.Locked = true;
                        }
                        else
                        {
                            oRng.Interior.ColorIndex = 2; //White
                            oRng.Interior.Pattern = XlPattern.xlPatternLightUp;
                            oRng.Interior.PatternColorIndex = 15;
                        }

                        // An exact length restriction adds a text-length-equals rule, e.g. len 3
                        // accepts only three-character entries.
                        if (len != 0)
                        {
                            oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlEqual, len, Type.Missing);
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter value with length =" + len;
                            oRng.Validation.ShowError = true;
                        }

                        // Min and max lengths choose one rule: only a minimum gives "at least",
                        // only a maximum gives "at most", and both give "between". For example,
                        // min 2 and max 10 accept 2 to 10 characters.
                        if (minLen != 0 && maxLen == 0)
                        {
                            oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlGreaterEqual, minLen, Type.Missing);
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter value with minimum length =" + minLen;
                            oRng.Validation.ShowError = true;
                        }
                        else if (minLen == 0 && maxLen != 0)
                        {
                            oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlLessEqual, maxLen, Type.Missing);
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter value with maximum length =" + maxLen;
                            oRng.Validation.ShowError = true;
                        }
                        else if (minLen != 0 && maxLen != 0)
                        {
                            oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, minLen, maxLen);
                            oRng.Validation.IgnoreBlank = true;
                            oRng.Validation.InCellDropdown = true;
                            oRng.Validation.ErrorTitle = "Input Error";
                            oRng.Validation.ErrorMessage = "Please enter value with length between " + minLen + " and " + maxLen;
                            oRng.Validation.ShowError = true;
                        }

                        //countryDataType
                        XsdElement cry = this.txm.GetElementDetailByHref(prHref);

                        if (cry != null && (CustomDatatype.currencyDatatype == cry.Type || CustomDatatype.sectordatatype == cry.Type ||
                                    CustomDatatype.countrydatatype == cry.Type))
                        {
                            oRng.Locked = true;
                        }
                    }
                    else if (dataType == "http://www.xbrl.org/2003/instance:booleanItemType")
                    {
                        // Boolean items get the same unlocked pick-list style as enumerations, but
                        // with the text number format.
                        oRng.Locked = false;
                        oRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        oRng.Interior.ColorIndex = 36;
                        oRng.Interior.Pattern = XlPattern.xlPatternLightHorizontal;
                        oRng.Interior.PatternColorIndex = 15;
                        oRng.NumberFormat = "@";
                        oRng.WrapText = true;
                    }
                    else
                    {
                        //do nothing...
                        //extend above as more types are supported
                    }
                }

            }

        }




        /// <summary>
        /// Write Title for All Sheets
        /// </summary>
        public void WriteTitleForAllSheets()
        {

            // The title range is reused for each sheet, and the extended links are fetched once
            // for all sheets.
            Range rngSheetTitle = null;
            List<TaxonomyManaging.ExtendedLink> lstExtLink = txm.GetExtendedLinks("");

            // Same sheet filters as Format, except there is no shtXml filter and the startup sheet
            // is not skipped. This method does not unlock sheets itself.
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;

                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;

                SheetEditorBL sb = new SheetEditorBL();
                SheetDetails sheet = sb.GetSheetDetails(ws.Name, true, true);

                if (!sheet.IsActive) continue;

                string extLinkName = sheet.ExtendedLink;

                // The sheet's ExtendedLink is matched against each link's RoleUri. The first exact
                // match supplies the title.
                TaxonomyManaging.ExtendedLink elink = lstExtLink.Find(
                    delegate(TaxonomyManaging.ExtendedLink p)
                    {
                        return p.RoleUri == extLinkName;
                    }
                    );

                // D1:H1 is merged into one title cell on a 28-point-high row. The text is the
                // extended-link title, or the sheet name when no link or title is found.
                rngSheetTitle = ws.get_Range("D1", "H1");
                rngSheetTitle.EntireRow.RowHeight = 28;
                rngSheetTitle.Merge(true);
                if (elink == null || elink.Title == null)
                    rngSheetTitle.Value2 = ws.Name;
                else
                    rngSheetTitle.Value2 = elink.Title;

                // White 14-point centred text on a fill of colour index 49.
                rngSheetTitle.Font.ColorIndex = ExcelColor2003.White;
                rngSheetTitle.Font.Size = 14;
                rngSheetTitle.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                rngSheetTitle.Interior.ColorIndex = 49;

                // The sheet is selected before its columns A to C are selected and hidden, so the
                // selection applies to this sheet.
                ws.Select(Type.Missing);
                ws.get_Range("A1", "C1").EntireColumn.Select();
                ws.get_Range("A1", "C1").EntireColumn.Hidden = true;
            }

        }

        /// <summary>
        /// Replaces "Current Year" and "Previous Year" labels in the period cells of each table
        /// with formulas built from the app configuration. #STDT# cells get start dates and #ENDT#
        /// cells get end dates. Active iFile sheets other than the startup sheet are processed.
        /// </summary>
        public void WriteDateFormulaToAllSheets()
        {
            Startup mStr = new Startup();
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;

                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;

                SheetEditorBL sb = new SheetEditorBL();
                SheetDetails sheet = sb.GetSheetDetails(ws.Name, true, true);

                if (!sheet.IsActive) continue;

                if (ws.Name == CommonData._PROJECTCONFIG.StartupSheet)
                    continue;

                foreach (LayoutDetails layout in sheet.Layouts)
                {
                    foreach (Placeholder ph in layout.Placeholders)
                    {
                        if (ph.PlaceholderId == "#STDT#")
                        {
                            // A horizontal start-date placeholder is filled along its StartRow
                            // across every table column. For example, a table in C..F sets C, D, E
                            // and F on that row.
                            if (layout.IsPlaceholderHorizontal(ph))
                            {
                                for (int i = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); i++)
                                {
                                    SetDateFormula(ws.get_Range(ExtensionMethods.Chr(i) + ph.StartRow, Type.Missing), true);
                                }
                            }
                            else if (layout.IsPlaceholderVertical(ph))
                            {
                                for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                                {
                                    SetDateFormula(ws.get_Range(ph.StartCol + i, Type.Missing), true);
                                }

                            }
                        }
                        else if (ph.PlaceholderId == "#ENDT#")
                        {
                            if (layout.IsPlaceholderHorizontal(ph))
                            {
                                for (int i = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); i++)
                                {
                                    SetDateFormula(ws.get_Range(ExtensionMethods.Chr(i) + ph.StartRow, Type.Missing), false);
                                }
                            }
                            else if (layout.IsPlaceholderVertical(ph))
                            {
                                for (int i = layout.TablePlaceholder.StartRow; i <= layout.TablePlaceholder.EndRow; i++)
                                {
                                    SetDateFormula(ws.get_Range(ph.StartCol + i, Type.Missing), false);
                                }

                            }

                        }
                    }
                }
            }

        }

        /// <summary>
        /// The label decides which configured date goes in: "Current Year" gives "=" plus the
        /// current start or end date, and "Previous Year" gives "=" plus the previous one. Any
        /// other content is left as it is.
        /// </summary>
        private void SetDateFormula(Range range, bool forStartDate)
        {
            if (forStartDate)
            {
                // Value2 is read with Convert.ToString, so an empty cell gives an empty string here.
                if (Convert.ToString(range.Value2) == "Current Year")
                    range.Value2 = "=" + CommonData._APPCONFIG.CurrentStartDate;
                else if (Convert.ToString(range.Value2) == "Previous Year")
                    range.Value2 = "=" + CommonData._APPCONFIG.PreviousStartDate;

            }
            else
            {
                // End-date cells use CurrentEndDate or PreviousEndDate, with the same two labels.
                if (Convert.ToString(range.Value2) == "Current Year")
                    range.Value2 = "=" + CommonData._APPCONFIG.CurrentEndDate;
                else if (Convert.ToString(range.Value2) == "Previous Year")
                    range.Value2 = "=" + CommonData._APPCONFIG.PreviousEndDate;
            }
            // Every visited cell is locked, whether or not its text was replaced.
            range.Locked = true;
        }


        /// <summary>
        /// Adds a footnote note to the line-number cell of each row that has a footnote element.
        /// The workbook is unprotected and the sheets unlocked first, then relocked and protected
        /// at the end.
        /// </summary>
        public void SetFormatForFootnoteElements()
        {
            LayoutEditorBL lBL = new LayoutEditorBL();
            Startup mStr = new Startup();
            Startup.UnProtect();
            mStr.UnlockAllSheets("");

            // Period, unit and scale are read once and reused for every layout's XBRL data.
            System.DateTime currStartDate = Project.GetPlaceholderValue.GlobalCurrentStartDate();
            System.DateTime currEndDate = Project.GetPlaceholderValue.GlobalCurrentEndDate();
            string Unit = GetPlaceholderValue.GlobalUnit();
            string Scale = GetPlaceholderValue.GlobalScale();
            Worksheet currWs;
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                currWs = ws;
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;


                // Four fixed sheet names are always skipped, in addition to the locked-sheet list.
                if ("Introduction" == ws.Name || "Entity Details" == ws.Name || "Group Details" == ws.Name || "Customer codes" == ws.Name)
                    continue;

                // The footnote element list is loaded from XML the first time it is needed and
                // kept in CommonData, so later calls reuse the cached list.
                if (CommonData.FootnoteElements == null)
                {
                    CommonData.FootnoteElements = FootnoteElementValue.GetFootnoteElementsFromXml();
                }

                // Only footnote elements recorded for this sheet name are handled. A sheet with
                // none is skipped before its layouts are read.
                List<FootnoteElement> lstFElement = CommonData.FootnoteElements.FindAll(p => p.SheetName == currWs.Name);

                if (lstFElement == null || lstFElement.Count == 0) continue;


                List<LayoutDetails> lyts = lBL.GetLayoutDetailsFromSheet(currWs.Name, true);
                foreach (LayoutDetails lyt in lyts)
                {
                    List<ErrorResult> lstErrorRes = null;
                    // Builds the cell properties for the layout from the global period, unit and
                    // scale. The error list it returns is not used here.
                    List<LayoutCellProperties> lstXbrlData = LayoutData.GetLayoutXbrlData(currWs, lyt, currStartDate, currEndDate, Unit, Scale, false, true, out lstErrorRes, null);
                    Placeholder plc = lyt.Placeholders.Find(p => p.PlaceholderId == "#LINENUMBER#");
                    foreach (FootnoteElement ftntEle in lstFElement)
                    {
                        // A footnote's CellAddress is matched against LineNumber, and only the
                        // first matching cell is used.
                        LayoutCellProperties colLayoutProp = lstXbrlData.Find(p => p.LineNumber == ftntEle.CellAddress);
                        if (colLayoutProp == null) continue;
                        // Without a line-number placeholder in the layout, no comment is written
                        // for this footnote.
                        if (plc != null)
                        {
                            // The comment goes on the line-number column of the matched row, e.g.
                            // placeholder column "B" and row 12 gives B12.
                            Range rgLine = currWs.get_Range(plc.StartCol + colLayoutProp.RowNo, Missing.Value);


                            string commentText = string.Empty;
                            try
                            {
                                // Reads the existing comment text through Excel's CLEAN function,
                                // which strips non-printing characters. When the cell has no
                                // comment the call throws and the text stays empty.
                                commentText = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rgLine.Comment.Text(Type.Missing, Type.Missing, Type.Missing));

                            }
                            catch { }
                            // Old comments are cleared because the merged text is added back as a
                            // new comment below.
                            rgLine.ClearComments();

                            string requiredFootnoteComment = string.Empty;
                            // With a column label, the note names the columns between the start
                            // and end constants. Without one, the general footnote text is used.
                            if (ftntEle.ColLabel != string.Empty)
                                requiredFootnoteComment = iFile.Classes.iFileConstants.FootnoteColCommentStart + ftntEle.ColLabel + iFile.Classes.iFileConstants.FootnoteColCommentEnd;
                            else
                                requiredFootnoteComment = iFile.Classes.iFileConstants.FootnoteComment;



                            if (string.IsNullOrEmpty(commentText))
                            {
                                commentText = requiredFootnoteComment;
                            }
                            else
                            {
                                // The required note is appended on a new line only if it is not
                                // already present, so repeated runs do not duplicate it.
                                if (!commentText.Contains(requiredFootnoteComment))
                                    commentText = commentText + Environment.NewLine + requiredFootnoteComment;
                            }
                            // A label without a comma names one column, so "Columns" becomes
                            // "Column" throughout the combined text, including any earlier notes.
                            if (!ftntEle.ColLabel.Contains(','))
                                commentText = commentText.Replace("Columns", "Column");
                            rgLine.AddComment(commentText);
                        }
                    }
                }
            }
            // The unlock at the start is undone in reverse order: sheets are relocked, then the
            // workbook is protected.
            mStr.LockAllSheets("");
            Startup.Protect();
        }


        /// <summary>
        /// Built like the footnote method, but it adds a decimal range validation to the matching
        /// table cells and a negative-value note to the line-number cell. Like that method, it
        /// unprotects and unlocks first and relocks and protects at the end.
        /// </summary>
        public void SetFormatForNegativeValue()
        {
            LayoutEditorBL lBL = new LayoutEditorBL();
            Startup mStr = new Startup();
            Startup.UnProtect();
            mStr.UnlockAllSheets("");

            System.DateTime currStartDate = Project.GetPlaceholderValue.GlobalCurrentStartDate();
            System.DateTime currEndDate = Project.GetPlaceholderValue.GlobalCurrentEndDate();
            string Unit = GetPlaceholderValue.GlobalUnit();
            string Scale = GetPlaceholderValue.GlobalScale();
            Worksheet currWs;
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                currWs = ws;
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;


                if ("Introduction" == ws.Name || "Entity Details" == ws.Name || "Group Details" == ws.Name || "Customer codes" == ws.Name)
                    continue;

                List<NegativeElement> lstNegativeElements = new List<NegativeElement>();
                if (lstNegativeElements == null || lstNegativeElements.Count == 0) continue;


                // Each layout's XBRL cell data is rebuilt from the global period, unit and scale
                // read above.
                List<LayoutDetails> lyts = lBL.GetLayoutDetailsFromSheet(currWs.Name, true);
                foreach (LayoutDetails lyt in lyts)
                {
                    List<ErrorResult> lstErrorRes = null;
                    List<LayoutCellProperties> lstXbrlData = LayoutData.GetLayoutXbrlData(currWs, lyt, currStartDate, currEndDate, Unit, Scale, false, true, out lstErrorRes, null);
                    Placeholder plc = lyt.Placeholders.Find(p => p.PlaceholderId == "#LINENUMBER#");


                    foreach (NegativeElement negEle in lstNegativeElements)
                    {
                        bool isExt791 = false;
                        LayoutCellProperties colLayoutProp = null;
                        List<LayoutCellProperties> lstColLayoutProp = new List<LayoutCellProperties>();
                        // Every cell on the element's line is collected, one per column.
                        lstColLayoutProp = lstXbrlData.FindAll(p => p.LineNumber == negEle.LineNumber);

                        if (lstColLayoutProp.Any())
                        {
                            // Columns are walked across the table, and the cell for each column
                            // letter is looked up among those found for the line.
                            for (int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
                            {
                                colLayoutProp = lstColLayoutProp.Find(p => p.ColName == ExtensionMethods.Chr(i));
                                if (colLayoutProp == null) continue;

                                // When the element names columns, a cell is used only if its
                                // column label is in the comma-separated list. The label is the
                                // last '~' segment of TopCustomLabel, so "Group~2023~Restated"
                                // gives "Restated".
                                if (negEle.ColLabel != string.Empty)
                                {
                                    string fColLabel = colLayoutProp.TopCustomLabel.Split('~').ToList().Last();

                                    // Two layouts take the second-to-last segment instead, e.g.
                                    // "Group~2023~Restated" gives "2023". They are also flagged so
                                    // the note goes in column E.
                                    if (lyt.LayoutName == "LytBR350_2" || lyt.LayoutName == "LytBR350_4")
                                    {
                                        isExt791 = true;
                                        List<string> arrColLabel = colLayoutProp.TopCustomLabel.Split('~').ToList();
                                        fColLabel = arrColLabel[arrColLabel.Count - 2];
                                    }

                                    List<string> exceptElements = negEle.ColLabel.Split(',').ToList();
                                    if (!exceptElements.Contains(fColLabel))
                                    {
                                        continue;
                                    }
                                }




                                Range rg = currWs.get_Range(ExtensionMethods.Chr(i) + colLayoutProp.RowNo, Type.Missing);
                                // Grey locked cells are skipped, and their comment is deleted by
                                // LockCells.
                                if (LockCells(rg))
                                    continue;

                                string dataType = string.Empty;
                                XsdElement ele = this.txm.GetElementDetailByHref(colLayoutProp.PrimaryElement.ElHref);
                                if (ele != null)
                                {
                                    dataType = ele.Type;
                                }

                                // The old validation is removed, then a decimal rule of minus to
                                // plus fifteen nines is added for every type, so negative entries
                                // stay allowed.
                                rg.Validation.Delete();
                                if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                    rg.Validation.Add(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "-999999999999999", "999999999999999");
                                else
                                    rg.Validation.Add(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "-999999999999999", "999999999999999");
                                rg.Validation.IgnoreBlank = true;
                                rg.Validation.InCellDropdown = true;
                                rg.Validation.ErrorTitle = "Input Error";
                                rg.Validation.ErrorMessage = "Please enter a Whole Number between -999999999999999 and 999999999999999";
                                rg.Validation.ShowError = true;
                            }



                            // The note needs either a line-number placeholder or one of the two
                            // flagged layouts. isExt791 stays set for this element once any column
                            // of such a layout has matched.
                            if (plc != null || isExt791 == true)
                            {

                                Range rgLine = null;
                                // The note goes on the first matched row, in column E for the
                                // flagged layouts or in the line-number placeholder's column
                                // otherwise.
                                if (isExt791)
                                    rgLine = currWs.get_Range("E" + lstColLayoutProp.First().RowNo, Missing.Value);
                                else
                                    rgLine = currWs.get_Range(plc.StartCol + lstColLayoutProp.First().RowNo, Missing.Value);


                                string commentText = string.Empty;
                                try
                                {
                                    // As for footnotes, the existing comment is read through
                                    // CLEAN. A missing comment leaves the text empty.
                                    commentText = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rgLine.Comment.Text(Type.Missing, Type.Missing, Type.Missing));
                                }
                                catch { }
                                rgLine.ClearComments();

                                string requiredNegitiveComment = string.Empty;
                                // With a column label, the note wraps the label in the start and
                                // end constants. Without one, the general negative-value text is
                                // used.
                                if (negEle.ColLabel != string.Empty)
                                    requiredNegitiveComment = iFile.Classes.iFileConstants.NegativeColCommentStart + negEle.ColLabel + iFile.Classes.iFileConstants.NegativeColCommentEnd;
                                else
                                    requiredNegitiveComment = iFile.Classes.iFileConstants.NegativeComment;


                                if (string.IsNullOrEmpty(commentText))
                                {
                                    commentText = requiredNegitiveComment;
                                }
                                else
                                {
                                    // The note is appended on a new line only if missing, so
                                    // running this again keeps one copy.
                                    if (!commentText.Contains(requiredNegitiveComment))
                                        commentText = commentText + Environment.NewLine + requiredNegitiveComment;
                                }
                                // Unlike the footnote method, "Columns" is made singular only when
                                // a label is present and has no comma.
                                if (negEle.ColLabel != string.Empty && !negEle.ColLabel.Contains(','))
                                    commentText = commentText.Replace("Columns", "Column");

                                rgLine.AddComment(commentText);
                            }
                        }

                    }
                }
            }
            // Sheets are relocked and the workbook reprotected in the reverse order of the unlock
            // at the start.
            mStr.LockAllSheets("");
            Startup.Protect();
        }



        /// <summary>
        /// Locks every table cell that holds a constant value and fills it with colour index 19,
        /// the same rule FormatPrimaryRange applies first. Other cells are left unchanged. Sheets
        /// are unlocked at the start and relocked at the end, but Startup.Protect is not called.
        /// </summary>
        public void FormatDefaultCell()
        {
            Startup mStr = new Startup();

            mStr.UnlockAllSheets(string.Empty);
            // Unlike Format, inactive sheets and the startup sheet are not skipped, and hidden
            // rows and columns are still visited.
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;

                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;

                SheetEditorBL sb = new SheetEditorBL();
                SheetDetails sheet = sb.GetSheetDetails(ws.Name, true, true);
                // Sheets without layouts are passed over. Each layout's table placeholder bounds
                // the cells visited.
                if (sheet.Layouts != null && sheet.Layouts.Count > 0)
                {
                    foreach (LayoutDetails layout in sheet.Layouts)
                    {

                        for (int iRow = layout.TablePlaceholder.StartRow; iRow <= layout.TablePlaceholder.EndRow; iRow++)//The Table placeholder identifies the actual cells
                        {
                            for (int iCol = ExtensionMethods.Asc(layout.TablePlaceholder.StartCol); iCol <= ExtensionMethods.Asc(layout.TablePlaceholder.EndCol); iCol++)
                            {
                                Range rg = ws.get_Range(ExtensionMethods.Chr(iCol) + iRow, Type.Missing);
                                // Any cell with colour index 15 is skipped whether or not it is
                                // locked. This is a looser test than LockCells, and no comment is
                                // deleted.
                                if (Convert.ToInt32(rg.Interior.ColorIndex) == 15)
                                {
                                    continue;
                                }

                                //if it is a calculated Cell
                                bool cellFormulaExists = false;
                                string cellFormula = string.Empty;

                                try
                                {
                                    // If reading the formula throws, it counts as empty and the
                                    // cell's value is checked instead.
                                    cellFormula = rg.Formula.ToString();

                                }
                                catch { }

                                // Formula cells are left alone. Only a non-formula cell with a
                                // non-empty value is marked.
                                if (cellFormula.StartsWith("="))
                                {
                                }
                                else
                                {
                                    object oValue = rg.Value2;
                                    string oValueString = ExtensionMethods.ToNullString(oValue);

                                    if (!string.IsNullOrEmpty(oValueString))
                                    {
                                        cellFormulaExists = true;
                                    }

                                }

                                // Marked cells become read-only with colour index 19, matching how
                                // FormatPrimaryRange treats constant values.
                                if (cellFormulaExists)
                                {
                                    //The cell value is assigned as a Calculated formula or non edited XBRL fact
                                    rg.Interior.ColorIndex = 19;
                                    rg.Locked = true;
                                }

                            }
                        }
                    }
                }
            }
            // All sheets are relocked once every sheet's tables have been visited.
            mStr.LockAllSheets(string.Empty);
        }



    }
}
