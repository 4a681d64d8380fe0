/*
 * Reads show/hide rules from an XML file into a static list, then matches each rule's expected
 * answers against the current filing information to decide which sheet cells, layouts or whole
 * sheets to disable or hide. GetScopingShowHideDetails fills the shared list;
 * CheckScopingQuestForShowHide picks the rules whose answers all match, and it reloads the list
 * first if it is empty. SetAllShowHideSheetRowColumns unprotects the workbook, applies every rule
 * (hiding for matched rules, restoring for the rest) and protects the workbook again in its
 * finally block. EnableDisableCell marks a cell as disabled with dotted diagonal borders, and
 * IsCellDisable reads that same mark back. GetSheetsToDelete reuses the matching step to list
 * rules that name a whole sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using iFile.iFileCore.UI;
using iFile.iFileCustom.Classes;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;
using iFile.iFileCore.Classes;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    public class ScopingShowHide
    {
        /// <summary>
        /// Shared by every instance and by the static helpers. It is rebuilt each time
        /// GetScopingShowHideDetails runs, and callers reload it whenever it is empty.
        /// </summary>
        private static List<ScopingQuestionForShowHide> lstScopQuestToSH = new List<ScopingQuestionForShowHide>();

        /// <summary>
        /// Parses ScopingShowHide.xml from the XML folder into lstScopQuestToSH. Each
        /// Questions/ScopingQuestion element becomes one rule, with its ChildQuestion children and
        /// its SheetRowsColumnsToHide targets. If the file is absent, the list is left empty.
        /// </summary>
        public static void GetScopingShowHideDetails()
        {
            TaxonomyManaging objTaxMan = new TaxonomyManaging();
            try
            {
                // The list is replaced rather than appended to, so calling this again does not
                // duplicate rules.
                lstScopQuestToSH = new List<ScopingQuestionForShowHide>();
                string shPath = DataStructure.XMLFolderPath + "\\" + "ScopingShowHide.xml";
                if (File.Exists(shPath))
                {
                    XDocument doc = XDocument.Load(shPath);
                    if (doc != null)
                    {
                        foreach (var qt in doc.Root.Elements("Questions"))
                        {
                            foreach (var sq in qt.Elements("ScopingQuestion"))
                            {
                                ScopingQuestionForShowHide scopingQuestion = new ScopingQuestionForShowHide();
                                // Attribute returns null when the attribute is missing, so every
                                // ScopingQuestion must carry Question, Answer and ElementId or a
                                // NullReferenceException is thrown.
                                scopingQuestion.Question = sq.Attribute("Question").Value.ToString();
                                scopingQuestion.Answer = sq.Attribute("Answer").Value.ToString();
                                scopingQuestion.ElementId = sq.Attribute("ElementId").Value.ToString();
                                foreach (var item in sq.Elements())
                                {
                                    if (item.Name == "ChildQuestion")
                                    {
                                        ChildQuestion childQuestion = new ChildQuestion();
                                        childQuestion.Question = item.Attribute("Question").Value.ToString();
                                        childQuestion.Answer = item.Attribute("Answer").Value.ToString();
                                        childQuestion.ElementId = item.Attribute("ElementId").Value.ToString();
                                        scopingQuestion.lstChildQuestion.Add(childQuestion);
                                    }
                                    else if (item.Name == "SheetRowsColumnsToHide")
                                    {
                                        SheetRowsColumnsToHide sheetRowCol = new SheetRowsColumnsToHide();
                                        sheetRowCol.Sheetname = item.Attribute("Sheetname").Value.ToString();
                                        sheetRowCol.Layoutname = item.Attribute("Layoutname").Value.ToString();
                                        // Convert.ToBoolean accepts "true" or "false" in any
                                        // letter case. Any other text throws FormatException and
                                        // stops the whole load.
                                        var isCell = Convert.ToBoolean(item.Attribute("IsCell").Value.ToString());
                                        sheetRowCol.IsCell = isCell;
                                        // Only cell-level targets read child elements. Every child
                                        // is taken as a cell entry, and each must have
                                        // PrimaryElement and DimensionElement attributes.
                                        if (isCell)
                                        {
                                            foreach (var sh in item.Elements())
                                            {
                                                ShowHideCell showHideCell = new ShowHideCell();
                                                showHideCell.PrimaryElement = sh.Attribute("PrimaryElement").Value.ToString();
                                                showHideCell.DimensionElement = sh.Attribute("DimensionElement").Value.ToString();
                                                sheetRowCol.lstShowHideCell.Add(showHideCell);
                                            }
                                        }
                                        scopingQuestion.lstSheetRowColToHide.Add(sheetRowCol);
                                    }
                                }
                                lstScopQuestToSH.Add(scopingQuestion);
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
        /// Returns Scoping questions whose show/hide needs to be done
        /// </summary>
        private List<ScopingQuestionForShowHide> CheckScopingQuestForShowHide()
        {
            // The returned list holds the same instances as lstScopQuestToSH, so the Contains
            // check in SetAllShowHideSheetRowColumns can find them.
            List<ScopingQuestionForShowHide> lstToSH = new List<ScopingQuestionForShowHide>();
            if (lstScopQuestToSH == null || lstScopQuestToSH.Count == 0)
                GetScopingShowHideDetails();
            if (lstScopQuestToSH != null && lstScopQuestToSH.Count > 0)
            {
                foreach (var squest in lstScopQuestToSH)
                {
                    // A rule qualifies only when its own expected answer equals the current value
                    // of its filing-information element. When it also has child questions, every
                    // child must match too.
                    if (squest.Answer == FilingInformationExec.GetValueForFilingInfoElement(squest.ElementId))
                    {
                        if (squest.lstChildQuestion != null && squest.lstChildQuestion.Count > 0)
                        {
                            bool bAddToSH = true;
                            foreach (var childQ in squest.lstChildQuestion)
                            {
                                // One mismatch is enough to exclude the rule. The loop keeps going
                                // after that, but the result does not change.
                                if (childQ.Answer != FilingInformationExec.GetValueForFilingInfoElement(childQ.ElementId))
                                {
                                    bAddToSH = false;
                                }
                            }
                            if (bAddToSH)
                                lstToSH.Add(squest);
                        }
                        else
                        {
                            lstToSH.Add(squest);
                        }
                    }
                }
            }
            return lstToSH;
        }

        /// <summary>
        /// Applies all rules to one named sheet, or to every sheet when sheetName is null or empty.
        /// Rules that currently match hide or disable their targets; every other rule restores its
        /// targets, so the same call also undoes earlier hiding.
        /// </summary>
        public void SetAllShowHideSheetRowColumns(string sheetName)
        {
            Startup startup = new Startup();
            // Protection must be removed before cells are locked, cleared or hidden. The finally
            // block puts it back in reverse order.
            startup.UnProtect();
            Startup.UnlockAllSheets(string.Empty);
            var rdomdim = CommonData._APPCONFIG.RestatedDimDom;
            // The configured value must contain a colon, because the part after the first one is
            // used. For example, "X:Y" gives "Y". That dimension is removed from each cell's
            // dimension list before comparing.
            string rDimension = rdomdim.Split(':')[1];
            try
            {
                List<ScopingQuestionForShowHide> lstToSH = null;
                if (lstScopQuestToSH == null || lstScopQuestToSH.Count == 0)
                    GetScopingShowHideDetails();
                lstToSH = CheckScopingQuestForShowHide();
                SheetEditorBL sheetEditorBL = new SheetEditorBL();
                LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
                // Loops over all rules, not just the matching ones, so that rules which no longer
                // match get their targets restored.
                foreach (var item in lstScopQuestToSH)
                {
                    bool bHide = lstToSH.Contains(item);

                    if (item.lstSheetRowColToHide != null && item.lstSheetRowColToHide.Count > 0)
                    {
                        foreach (var sheetRCH in item.lstSheetRowColToHide)
                        {
                            if (!string.IsNullOrEmpty(sheetName))
                            {
                                if (sheetRCH.Sheetname != sheetName)
                                    continue;
                            }
                            Worksheet sheet = null;
                            try
                            {
                                // Asking Sheets for a name that is not in the workbook throws, and
                                // the catch then skips that target.
                                sheet = CommonData._WORKBOOK.Application.Sheets[sheetRCH.Sheetname] as Worksheet;
                            }
                            catch
                            {
                                continue;
                            }
                            // Hidden sheets are left alone; only visible sheets are processed.
                            if (sheet.Visible == XlSheetVisibility.xlSheetVisible)
                            {
                                SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(sheetRCH.Sheetname, true, true);
                                if (sheetRCH.IsCell)
                                {
                                    LayoutDetails lytToCheck = null;
                                    if (!string.IsNullOrEmpty(sheetRCH.Layoutname))
                                    {
                                        // Find returns null when no layout has that name. In that
                                        // case the loop below processes every layout on the sheet.
                                        lytToCheck = sheetDetails.Layouts.Find(p => p.LayoutName == sheetRCH.Layoutname);
                                    }

                                    foreach (var cell in sheetRCH.lstShowHideCell)
                                    {
                                        if (sheetDetails != null && sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                                        {
                                            for (var lytCounter = 0; lytCounter < sheetDetails.Layouts.Count; lytCounter++)
                                            {
                                                var layout = sheetDetails.Layouts[lytCounter];
                                                if (lytToCheck != null)
                                                {
                                                    if (layout.LayoutName != lytToCheck.LayoutName)
                                                        continue;
                                                }
                                                // The orientation of the #PRIM# placeholder decides
                                                // the matching. Horizontal layouts are checked cell
                                                // by cell using dimensions and the row's primary
                                                // element. Otherwise, each column's header primary
                                                // decides the whole column.
                                                var precPlch = layout.GetPrecedencePlaceholder("#PRIM#");
                                                bool IsPlcHzntl = layout.IsPlaceholderHorizontal(precPlch);
                                                if (IsPlcHzntl)
                                                {
                                                    for (int iCol = layout.TablePlaceholder.StartCol.Asc(); iCol <= layout.TablePlaceholder.EndCol.Asc(); iCol++)
                                                    {
                                                        string colName = iCol.Chr();
                                                        for (var iRow = layout.TablePlaceholder.StartRow; iRow <= layout.TablePlaceholder.EndRow; iRow++)
                                                        {
                                                            bool bCurrRowAviable = true;
                                                            var lstDimension = GetPlaceholderValue.GetDimensionDomainForCell(colName, iRow, ref sheet, ref layout, true);
                                                            List<string> lstConfigDim = new List<string>();
                                                            if (!string.IsNullOrEmpty(cell.DimensionElement))
                                                                lstConfigDim = cell.DimensionElement.Split('@').ToList();

                                                            if (lstDimension == null)
                                                                lstDimension = new List<DomainElement>();

                                                            // Removing the restated dimension shifts later items
                                                            // down, so dimIndex is stepped back to re-check the
                                                            // item that moved into the freed slot.
                                                            for (var dimIndex = 0; dimIndex < lstDimension.Count; dimIndex++)
                                                            {
                                                                var itemdimEl = lstDimension[dimIndex];
                                                                if (rDimension == itemdimEl.DimHref.ElementId())
                                                                {
                                                                    lstDimension.RemoveAt(dimIndex);
                                                                    dimIndex--;
                                                                }

                                                            }
                                                            // The cell must have exactly as many remaining
                                                            // dimensions as configured entries. An empty
                                                            // DimensionElement gives zero entries, so it matches
                                                            // only cells with no other dimensions. A trailing
                                                            // '@' adds an empty entry that is counted here but
                                                            // skipped below.
                                                            if (lstConfigDim.Count == lstDimension.Count)
                                                            {
                                                                foreach (var itemdim in lstConfigDim)
                                                                {
                                                                    if (string.IsNullOrEmpty(itemdim))
                                                                        continue;
                                                                    var d = itemdim.Split('~')[0];
                                                                    var dm = itemdim.Split('~')[1];
                                                                    bool bHasDim = false;
                                                                    foreach (var item1 in lstDimension)
                                                                    {
                                                                        // Empty domain elements are ignored while looking
                                                                        // for the configured dimension/domain pair.
                                                                        if (item1.IsDomainElementEmpty())
                                                                            continue;
                                                                        if (item1.DimHref.ElementId() == d && item1.DomHref.ElementId() == dm)
                                                                        {
                                                                            bHasDim = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                    if (!bHasDim)
                                                                    {
                                                                        bCurrRowAviable = false;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                bCurrRowAviable = false;
                                                            }

                                                            PrimaryElement primaryElement = null;

                                                            // Sheets in ListFixSheets resolve the primary
                                                            // element through the placeholder. Other sheets read
                                                            // the label text from the layout's left primary
                                                            // column on the same row.
                                                            if (CommonData.ListFixSheets.Contains(sheetRCH.Sheetname))
                                                            {
                                                                primaryElement = GetPlaceholderValue.GetPrimaryElementForCell(colName, iRow, ref sheet, ref layout, null, true);
                                                            }
                                                            else
                                                            {
                                                                primaryElement = new PrimaryElement();
                                                                primaryElement.SetElHrfLabRol(Convert.ToString(sheet.Range[layout.GetLeftPrimaryCol() + iRow].Value2));
                                                            }
                                                            if (primaryElement != null && bCurrRowAviable)
                                                            {
                                                                // ElHref must contain '#', because the part after
                                                                // the first one is compared with the configured
                                                                // primary. A match toggles the cell.
                                                                if (cell.PrimaryElement == primaryElement.ElHref.Split('#')[1])
                                                                {
                                                                    // Passing !bHide as isReset means a matched rule
                                                                    // disables the cell, and an unmatched rule clears
                                                                    // the mark and relocks the cell by its type.
                                                                    EnableDisableCell(iRow, colName, sheet.Name, !bHide, true, layout);
                                                                }
                                                                else if (!string.IsNullOrEmpty(cell.DimensionElement) && string.IsNullOrEmpty(cell.PrimaryElement))
                                                                {
                                                                    EnableDisableCell(iRow, colName, sheet.Name, !bHide, true, layout);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    for (int iCol = layout.TablePlaceholder.StartCol.Asc(); iCol <= layout.TablePlaceholder.EndCol.Asc(); iCol++)
                                                    {
                                                        // In the non-horizontal branch only the top primary
                                                        // row identifies each column, and the configured
                                                        // dimensions are not checked.
                                                        var iRow = layout.TablePlaceholder.StartRow;
                                                        PrimaryElement primaryElement = null;
                                                        if (CommonData.ListFixSheets.Contains(sheetRCH.Sheetname))
                                                        {
                                                            primaryElement = GetPlaceholderValue.GetPrimaryElementForCell(iCol.Chr(), iRow, ref sheet, ref layout, null, true);
                                                        }
                                                        else
                                                        {
                                                            primaryElement = new PrimaryElement();
                                                            primaryElement.SetElHrfLabRol(Convert.ToString(sheet.Range[iCol.Chr() + layout.GetTopPrimaryRow()].Value2));
                                                        }
                                                        if (primaryElement != null && cell.PrimaryElement == primaryElement.ElHref.Split('#')[1])
                                                        {
                                                            // When a column's primary matches, every row of the
                                                            // table placeholder in that column is toggled.
                                                            for (int currRow = layout.TablePlaceholder.StartRow; currRow <= layout.TablePlaceholder.EndRow; currRow++)
                                                            {
                                                                EnableDisableCell(currRow, iCol.Chr(), sheet.Name, !bHide, true, layout);
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Layout-level targets act only when a layout name is given.
                                    // Entries with neither IsCell nor a layout name are
                                    // whole-sheet targets, which GetSheetsToDelete collects.
                                    if (!string.IsNullOrEmpty(sheetRCH.Layoutname))
                                    {
                                        if (sheetDetails != null && sheetDetails.Layouts != null && sheetDetails.Layouts.Count > 0)
                                        {
                                            for (var lytCounter = 0; lytCounter < sheetDetails.Layouts.Count; lytCounter++)
                                            {
                                                var layout = sheetDetails.Layouts[lytCounter];
                                                if (layout != null)
                                                {
                                                    if (layout.LayoutName == sheetRCH.Layoutname)
                                                    {
                                                        if (bHide)
                                                        {
                                                            HideLayout(layout, sheet);
                                                        }
                                                        else
                                                        {
                                                            UnhideLayout(layout, sheet);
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
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown. The finally block still relocks the sheets and
                // restores protection.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
            finally
            {
                Startup.LockAllSheets(string.Empty);
                startup.Protect();
            }
        }

        /// <summary>
        /// Clears the layout's data through ActionToolMenu before hiding every row from the actual
        /// start row to the actual end row. Each row is addressed as column letter plus row number,
        /// such as "B12".
        /// </summary>
        public static void HideLayout(LayoutDetails lyt, Worksheet objSheet)
        {
            ActionToolMenu actionToolMenu = new ActionToolMenu();
            actionToolMenu.ClearLayoutData(lyt, objSheet, null, 0d, true);
            for (int iRow = lyt.GetActualStartRow(); iRow <= lyt.GetActualEndRow(); iRow++)
            {
                objSheet.Range[lyt.GetActualStartCol() + iRow].EntireRow.Hidden = true;
            }
        }

        /// <summary>
        /// Rows inside the layout but outside StartRow through the table's EndRow stay hidden. For
        /// example, with an actual start of 3 and a StartRow of 5, rows 3 and 4 stay hidden.
        /// </summary>
        public static void UnhideLayout(LayoutDetails lyt, Worksheet objSheet)
        {
            for (int iRow = lyt.GetActualStartRow(); iRow <= lyt.GetActualEndRow(); iRow++)
            {
                if (iRow < lyt.StartRow || iRow > lyt.TablePlaceholder.EndRow)
                {
                    objSheet.Range[lyt.GetActualStartCol() + iRow].EntireRow.Hidden = true;
                    continue;
                }
                // Header rows above the table stay hidden when their reference column holds one of
                // the listed markers, and are shown otherwise. All table rows are shown.
                if (iRow < lyt.TablePlaceholder.StartRow)
                {
                    string cellVal = Convert.ToString(objSheet.Range[lyt.GetReferenceCol()+iRow].Value2);
                    if (cellVal == "#UN#" || cellVal == "#SCL#" || cellVal == "#STDT#" || cellVal == "#ENDT#")
                    {
                        objSheet.Range[lyt.GetActualStartCol() + iRow].EntireRow.Hidden = true;
                    }
                    else
                    {
                        objSheet.Range[lyt.GetActualStartCol() + iRow].EntireRow.Hidden = false;
                    }
                    
                }
                else
                {
                    objSheet.Range[lyt.GetActualStartCol() + iRow].EntireRow.Hidden = false;
                }
            }
        }

        /// <summary>
        /// A dotted diagonal-up border is the mark of a disabled cell. EnableDisableCell sets that
        /// mark and later tests for it here.
        /// </summary>
        public static bool IsCellDisable(Range rng)
        {
            if ((XlLineStyle)(rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle) != XlLineStyle.xlDot)
                return false;
            else
                return true;
        }

        /// <summary>
        /// With isReset false, the cell is always disabled: it is locked, its value is cleared
        /// unless it holds a formula, and it gets grey dotted diagonals. With isReset true, only
        /// cells that carry the disabled mark are changed.
        /// </summary>
        public static void EnableDisableCell(int row, string column, string sheet, bool isReset,bool toHideRow,LayoutDetails lytD = null)
        {
            Worksheet objSheet = null;
            Range rng = (objSheet = (CommonData._WORKBOOK.Sheets[sheet] as Worksheet)).Range[column + row];
            // This guard makes a reset do nothing to cells that were never disabled, so their lock
            // state and row visibility are kept.
            if (IsCellDisable(rng) || !isReset)
            {
                var sheetRng = rng.Worksheet;

                if (isReset)
                {
                    rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
                    rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;
                    // Resetting shows the entire row again, even if other cells in that row still
                    // carry the disabled mark.
                    rng.EntireRow.Hidden = false;
                }
                else
                {
                    rng.Locked = true;
                    if (!CheckPrimaryElement.IsCurrentCellFormula(column, row, ref sheetRng))
                    {
                        rng.Value2 = null;
                    }

                    // Colour index 16 is applied to both diagonals before the dotted style that
                    // IsCellDisable checks for.
                    rng.Borders[XlBordersIndex.xlDiagonalUp].ColorIndex = 16;
                    rng.Borders[XlBordersIndex.xlDiagonalDown].ColorIndex = 16;
                    rng.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlDot;
                    rng.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlDot;

                    // The row is hidden only when every column of the layout's table placeholder
                    // in this row is disabled. A single active cell keeps the row visible.
                    if (toHideRow && lytD!=null)
                    {
                        bool bhide = true;
                        for (var col = lytD.TablePlaceholder.StartCol.Asc();col<=lytD.TablePlaceholder.EndCol.Asc();col++)
                        {
                            if (!IsCellDisable(objSheet.Range[col.Chr() + row]))
                            {
                                bhide = false;
                                break;
                            }
                        }
                        if (bhide)
                            rng.EntireRow.Hidden = true;
                    }
                }
                if (isReset)
                {
                    // After a reset, date, formula, text-block, drop-down and abstract cells stay
                    // locked. All other cells are unlocked for entry.
                    if (CheckPrimaryElement.IsCurrentCellDate(column, row, ref sheetRng) || CheckPrimaryElement.IsCurrentCellFormula(column, row, ref sheetRng) ||
                        CheckPrimaryElement.IsCurrentCellTextBlock(column, row, ref sheetRng) || CheckPrimaryElement.IsCurrentCellTextDropDown(column, row, ref sheetRng) ||
                        CheckPrimaryElement.IsCurrentCellAbstract(column, row, ref sheetRng))
                    {
                        rng.Locked = true;
                    }
                    else
                    {
                        rng.Locked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the sheet names of whole-sheet targets (not cell-level, with a sheet name and an
        /// empty layout name) from rules whose answers currently match. A sheet named by several
        /// matching rules appears once for each rule.
        /// </summary>
        public List<string> GetSheetsToDelete()
        {
            List<string> lst = new List<string>();
            List<ScopingQuestionForShowHide> lstToDelSheets = CheckScopingQuestForShowHide();
            if (lstToDelSheets != null && lstToDelSheets.Count > 0)
            {
                foreach (var item in lstToDelSheets)
                {
                    if (item != null && item.lstSheetRowColToHide != null && item.lstSheetRowColToHide.Count > 0)
                    {
                        foreach (var shtItem in item.lstSheetRowColToHide)
                        {
                            if (!shtItem.IsCell && !string.IsNullOrEmpty(shtItem.Sheetname) && string.IsNullOrEmpty(shtItem.Layoutname))
                                lst.Add(shtItem.Sheetname);
                        }
                    }
                }
            }
            return lst;
        }

    }
}
