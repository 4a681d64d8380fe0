/*
 * Reads per-form show/hide rules from the ScopingShowHide XML and applies them to the open
 * workbook. GetScopingShowHideDetails builds ScopingQuestionForShowHide objects. The applying
 * methods do not take these as a parameter; they read the shared CommonData.lstScopQuestToSH list.
 * CheckScopingQuestForShowHide compares the rules with answers stored as XML in a cell of the
 * StartUp sheet. SetAllShowHideSheetRowColumns then disables cells or layouts, or clears and hides
 * sheets, for each matched rule. ResetAllShowHideSheetRowColumns restores cells and layouts for
 * every rule and makes sheet-only targets visible; HideConsolidatedSheet and ClearLayoutData clear
 * layout data on sheets that get hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using iFile.Classes;
using TaxonomyLoader;
using Microsoft.Office.Interop.Excel;
using _Excel = Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace ZenvaNia.Classes
{
    /// <summary>
    /// One scoping rule: the parent question with its ElementId and the Answer that triggers it,
    /// child questions that must also carry their given answers, and the sheet, layout or cell
    /// targets acted on when the rule matches.
    /// </summary>
    public class ScopingQuestionForShowHide
    {
        public string Question { get; set; }
        public string Answer { get; set; }
        public string ElementId { get; set; }
        /// <summary>
        /// Child conditions; CheckScopingQuestForShowHide requires each child's ElementId to hold
        /// its Answer in the stored answers, in addition to the parent's.
        /// </summary>
        public List<ChildQuestion> lstChildQuestion { get; set; }
        /// <summary>
        /// Targets disabled by SetAllShowHideSheetRowColumns and restored by
        /// ResetAllShowHideSheetRowColumns, processed in the order they were read from the XML.
        /// </summary>
        public List<SheetRowsColumnsToHide> lstSheetRowColToHide { get; set; }

        /// <summary>
        /// Both lists start empty so GetScopingShowHideDetails can Add to them directly while
        /// parsing.
        /// </summary>
        public ScopingQuestionForShowHide()
        {
            lstChildQuestion = new List<ChildQuestion>();
            lstSheetRowColToHide = new List<SheetRowsColumnsToHide>();
        }
    }

    public class ScopingShowHide
    {
        /// <summary>
        /// Gets the scoping show/hide details of the given form.
        /// </summary>
        /// <param name="formCode">The form code.</param>
        /// <returns> List of ScopingQuestions.</returns>
        public List<ScopingQuestionForShowHide> GetScopingShowHideDetails(string formCode)
        {
            // Returned as it stands if the XML is missing, if no Return element matches formCode,
            // or if an exception stops reading. After an exception it keeps the questions
            // completed before the failure, because each question is added only once all of its
            // children are read.
            List<ScopingQuestionForShowHide> lstScopQuest = new List<ScopingQuestionForShowHide>();
            try
            {
                XDocument doc = CommonData.GetXml("ScopingShowHide");
                if (doc != null)
                {
                    // Every Return whose Name equals formCode exactly (case-sensitive)
                    // contributes, so repeated Return entries for one form are merged in document
                    // order. A missing Name, Question, Answer or ElementId attribute throws and
                    // ends reading through the catch below.
                    foreach (XElement fetch in doc.Root.Elements("Return"))
                    {                        
                        if (fetch.Attribute("Name").Value.ToString() == formCode)
                        {
                            foreach (XElement fetchScopingQues in fetch.Elements("ScopingQuestion"))
                            {
                                ScopingQuestionForShowHide scopingQuesObj = new ScopingQuestionForShowHide();
                                scopingQuesObj.Question = fetchScopingQues.Attribute("Question").Value.ToString();
                                scopingQuesObj.Answer = fetchScopingQues.Attribute("Answer").Value.ToString();
                                scopingQuesObj.ElementId = fetchScopingQues.Attribute("ElementId").Value.ToString();
                                // Child elements are dispatched by name; elements that are neither
                                // ChildQuestion nor SheetRowsColumnsToHide are ignored.
                                foreach (XElement fetchQuesDetail in fetchScopingQues.Elements())
                                {
                                    if (fetchQuesDetail.Name == "ChildQuestion")
                                    {
                                        ChildQuestion childObj = new ChildQuestion();
                                        childObj.Question = fetchQuesDetail.Attribute("Question").Value.ToString();
                                        childObj.Answer = fetchQuesDetail.Attribute("Answer").Value.ToString();
                                        childObj.ElementId = fetchQuesDetail.Attribute("ElementId").Value.ToString();
                                        scopingQuesObj.lstChildQuestion.Add(childObj);
                                    }
                                    else if (fetchQuesDetail.Name == "SheetRowsColumnsToHide")
                                    {
                                        SheetRowsColumnsToHide sheetColHideObj = new SheetRowsColumnsToHide();
                                        sheetColHideObj.Sheetname = fetchQuesDetail.Attribute("Sheetname").Value.ToString();
                                        sheetColHideObj.Layoutname = fetchQuesDetail.Attribute("Layoutname").Value.ToString();
                                        // Convert.ToBoolean accepts only True or False text in any
                                        // letter case; any other value throws FormatException,
                                        // which stops the whole read.
                                        bool isCell = Convert.ToBoolean(fetchQuesDetail.Attribute("IsCell").Value.ToString());
                                        sheetColHideObj.IsCell = isCell;
                                        if (isCell)
                                        {
                                            // Every child of a cell target becomes a cell entry
                                            // whatever its element name. In the apply methods an
                                            // empty LeftLabel means the whole column and an empty
                                            // TopLabel means the whole row.
                                            foreach (XElement lstCellDetails in fetchQuesDetail.Elements())
                                            {
                                                ShowHideCell showHideObj = new ShowHideCell();
                                                showHideObj.LeftLabel = lstCellDetails.Attribute("LeftLabel").Value.ToString();
                                                showHideObj.TopLabel = lstCellDetails.Attribute("TopLabel").Value.ToString();
                                                sheetColHideObj.lstShowHideCell.Add(showHideObj);
                                            }
                                        }
                                        // Non-cell targets are added with no cell entries. Whether
                                        // Layoutname is empty later decides between a whole-sheet
                                        // target and a whole-layout target.
                                        scopingQuesObj.lstSheetRowColToHide.Add(sheetColHideObj);
                                    }
                                }
                                lstScopQuest.Add(scopingQuesObj);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lstScopQuest;
        }

        /// <summary>
        /// Undoes the rule effects for every entry in CommonData.lstScopQuestToSH and does nothing
        /// when that list is null or empty. Cell targets and layout targets go through FormatCell,
        /// and sheet-only targets are made visible. Startup.UnProtect and UnlockAllSheets run first
        /// so FormatCell can change Locked and borders; Protect and LockAllSheets run at the end.
        /// </summary>
        public void ResetAllShowHideSheetRowColumns()
        {
            try
            {
                if (CommonData.lstScopQuestToSH != null && CommonData.lstScopQuestToSH.Count > 0)
                {
                    iFile.Package.Startup objstart = new iFile.Package.Startup();
                    iFile.Package.Startup.UnProtect();
                    objstart.UnlockAllSheets(string.Empty);
                    SheetEditorBL objSheetEditor = new SheetEditorBL();
                    TaxonomyManaging taxonomyManage = new TaxonomyManaging();
                    // Every rule is visited, not just the currently matched ones, so targets of
                    // rules that no longer match are restored as well.
                    foreach (ScopingQuestionForShowHide scopQuest in CommonData.lstScopQuestToSH)
                    {
                        if (scopQuest.lstSheetRowColToHide != null && scopQuest.lstSheetRowColToHide.Count > 0)
                        {
                            foreach (SheetRowsColumnsToHide sheetRowColToHide in scopQuest.lstSheetRowColToHide)
                            {
                                // A cell target whose cell list is null or empty falls to the else
                                // branch below, where it is handled as a sheet or layout target.
                                if (sheetRowColToHide.IsCell && sheetRowColToHide.lstShowHideCell != null 
                                    && sheetRowColToHide.lstShowHideCell.Count > 0)
                                {
                                    List<string> leftLabelsInTaxo = new List<string>();
                                    List<string> topLabelsInTaxo = new List<string>();
                                    int cellRow = 0;
                                    int cellCol = 0;
                                    // The sheet is looked up by Sheetname. Its layout is found by
                                    // exact Layoutname match, and only the first match is used
                                    // because of the break below.
                                    Worksheet wsMod = CommonData._WORKBOOK.Application.Sheets[sheetRowColToHide.Sheetname] as Worksheet;
                                    SheetDetails sheetDet = objSheetEditor.GetSheetDetails(sheetRowColToHide.Sheetname, true, true);
                                    if (sheetDet.Layouts != null && sheetDet.Layouts.Count > 0)
                                    {
                                        foreach (LayoutDetails lyt in sheetDet.Layouts)
                                        {
                                            LayoutDetails lytDet = lyt;
                                            if (lytDet.LayoutName == sheetRowColToHide.Layoutname)
                                            {
                                                // The label lists are passed by ref and then
                                                // searched below. A label's position in its list is
                                                // used as the offset from the table's first row or
                                                // first column.
                                                CommonData.GetTopLeftLabelForCell(lytDet, wsMod, ref leftLabelsInTaxo, ref topLabelsInTaxo);
                                                foreach (ShowHideCell showHideObj in sheetRowColToHide.lstShowHideCell)
                                                {
                                                    bool isLeftLblFound = false;
                                                    bool isTopLblFound = false;
                                                    bool noLeftLblOnScoping = false;
                                                    bool noTopLblOnScoping = false;
                                                    // Row and column are reset for each cell entry, so
                                                    // offsets count from the table origin and not from
                                                    // the previous entry. Example: StartRow 10 with the
                                                    // LeftLabel at index 2 gives row 12; a start column
                                                    // of 3 from Asc with the TopLabel at index 1 gives
                                                    // 4, which Chr turns back into a column string.
                                                    cellRow = lytDet.TablePlaceholder.StartRow;
                                                    cellCol = lytDet.TablePlaceholder.StartCol.Asc();
                                                    // If a LeftLabel is given but is absent from the
                                                    // list, or the list is empty, isLeftLblFound stays
                                                    // false and the entry is skipped. An empty LeftLabel
                                                    // instead means all rows and sets
                                                    // noLeftLblOnScoping.
                                                    if (!string.IsNullOrEmpty(showHideObj.LeftLabel))
                                                    {
                                                        int i = 0;
                                                        if (leftLabelsInTaxo != null && leftLabelsInTaxo.Count > 0)
                                                        {
                                                            foreach (string leftLbl in leftLabelsInTaxo)
                                                            {
                                                                if (leftLbl == showHideObj.LeftLabel)
                                                                {
                                                                    cellRow = cellRow + i;
                                                                    isLeftLblFound = true;
                                                                    break;
                                                                }
                                                                i++;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            isLeftLblFound = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        noLeftLblOnScoping = true;
                                                        isLeftLblFound = true;
                                                    }
                                                    // The same search runs for the TopLabel against the
                                                    // column labels; an empty TopLabel means all columns
                                                    // and sets noTopLblOnScoping.
                                                    if (!string.IsNullOrEmpty(showHideObj.TopLabel))
                                                    {
                                                        int j = 0;
                                                        if (topLabelsInTaxo != null && topLabelsInTaxo.Count > 0)
                                                        {
                                                            foreach (string topLbl in topLabelsInTaxo)
                                                            {
                                                                if (topLbl == showHideObj.TopLabel)
                                                                {
                                                                    cellCol = cellCol + j;
                                                                    isTopLblFound = true;
                                                                    break;
                                                                }
                                                                j++;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            isTopLblFound = false;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        noTopLblOnScoping = true;
                                                        isTopLblFound = true;
                                                    }
                                                    // There are three cases. With no TopLabel, the whole
                                                    // row at cellRow is restored across the table's
                                                    // columns. With no LeftLabel, the whole column at
                                                    // cellCol is restored across its rows. With both
                                                    // labels given, a single cell is restored. When both
                                                    // labels are empty the first test wins, so only the
                                                    // table's first row is restored.
                                                    if (isLeftLblFound && isTopLblFound)
                                                    {
                                                        if (noTopLblOnScoping)
                                                        {
                                                            for (int k = lytDet.TablePlaceholder.StartCol.Asc(); k <= lytDet.TablePlaceholder.EndCol.Asc(); k++ )
                                                            {
                                                                FormatCell(cellRow, k.Chr(), wsMod, lytDet);
                                                            }
                                                        }
                                                        else if (noLeftLblOnScoping)
                                                        {
                                                            for (int k = lytDet.TablePlaceholder.StartRow; k <= lytDet.TablePlaceholder.EndRow; k++)
                                                            {
                                                                FormatCell(k, cellCol.Chr(), wsMod, lytDet);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            FormatCell(cellRow, cellCol.Chr(), wsMod, lytDet);
                                                        }                                                        
                                                    }
                                                }
                                                // Stops after the first layout with the matching
                                                // name.
                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Sheet-only target: only visibility is changed here, and
                                    // layout data cleared by SetAllShowHideSheetRowColumns is not
                                    // put back.
                                    if (string.IsNullOrEmpty(sheetRowColToHide.Layoutname) && !string.IsNullOrEmpty(sheetRowColToHide.Sheetname))
                                    {
                                        Worksheet wsMod = CommonData._WORKBOOK.Application.Sheets[sheetRowColToHide.Sheetname] as Worksheet;
                                        wsMod.Visible = XlSheetVisibility.xlSheetVisible;                                        
                                    }
                                    else if (!string.IsNullOrEmpty(sheetRowColToHide.Layoutname) && !string.IsNullOrEmpty(sheetRowColToHide.Sheetname))
                                    {
                                        // Layout target: every cell of the layout's table
                                        // placeholder goes through FormatCell, with both row and
                                        // column bounds inclusive.
                                        Worksheet wsMod = CommonData._WORKBOOK.Application.Sheets[sheetRowColToHide.Sheetname] as Worksheet;
                                        SheetDetails sheetDet = objSheetEditor.GetSheetDetails(sheetRowColToHide.Sheetname, true, true);
                                        if (sheetDet.Layouts != null && sheetDet.Layouts.Count > 0)
                                        {
                                            foreach (LayoutDetails lyt in sheetDet.Layouts)
                                            {
                                                LayoutDetails lytDet = lyt;
                                                if (lytDet.LayoutName == sheetRowColToHide.Layoutname)
                                                {
                                                    for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                                                    {
                                                        for (int j = lytDet.TablePlaceholder.StartCol.Asc(); j <= lytDet.TablePlaceholder.EndCol.Asc(); j++)
                                                        {
                                                            FormatCell(i, j.Chr(), wsMod, lytDet);
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reached only if no step above throws, since the catch rethrows.
                    iFile.Package.Startup.Protect();
                    objstart.LockAllSheets(string.Empty);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies only the rules that CheckScopingQuestForShowHide reports as matched. Cell and
        /// layout targets are disabled through DisableCell, while sheet-only targets have all their
        /// layouts cleared and the sheet hidden. Sheet locks are lifted for the whole run, but
        /// Startup.UnProtect and Protect are called only around the sheet-only branch. A null or
        /// empty match list makes this a no-op.
        /// </summary>
        public void SetAllShowHideSheetRowColumns()
        {
            try
            {
                //call function to get answered ShowHide question
                List<ScopingQuestionForShowHide> lstScopQuest = CheckScopingQuestForShowHide();
                if (lstScopQuest != null && lstScopQuest.Count > 0)
                {
                    iFile.Package.Startup objstart = new iFile.Package.Startup();
                    objstart.UnlockAllSheets(string.Empty);
                    SheetEditorBL objSheetEditor = new SheetEditorBL();
                    foreach (ScopingQuestionForShowHide scopQuest in lstScopQuest)
                    {
                        if (scopQuest != null)
                        {
                            if (scopQuest.lstSheetRowColToHide != null && scopQuest.lstSheetRowColToHide.Count > 0)
                            {                                
                                foreach (SheetRowsColumnsToHide sheetRowColToHide in scopQuest.lstSheetRowColToHide)
                                {
                                    // A cell target with an empty cell list stays in this branch
                                    // and touches no cells. The reset method treats the same
                                    // target as a layout or sheet target instead.
                                    if (sheetRowColToHide.IsCell)
                                    {
                                        List<string> leftLabelsInTaxo = new List<string>();
                                        List<string> topLabelsInTaxo = new List<string>();
                                        int cellRow = 0;
                                        int cellCol = 0;
                                        Worksheet wsMod = CommonData._WORKBOOK.Application.Sheets[sheetRowColToHide.Sheetname] as Worksheet;
                                        SheetDetails sheetDet = objSheetEditor.GetSheetDetails(sheetRowColToHide.Sheetname, true, true);
                                        if (sheetDet.Layouts != null && sheetDet.Layouts.Count > 0)
                                        {
                                            foreach (LayoutDetails lyt in sheetDet.Layouts)
                                            {
                                                LayoutDetails lytDet = lyt;
                                                if (lytDet.LayoutName == sheetRowColToHide.Layoutname)
                                                {
                                                    // Cell positions are found exactly as in
                                                    // ResetAllShowHideSheetRowColumns: a label's index
                                                    // in its list offsets the table's start row or start
                                                    // column.
                                                    CommonData.GetTopLeftLabelForCell(lytDet, wsMod, ref leftLabelsInTaxo, ref topLabelsInTaxo);
                                                    foreach (ShowHideCell showHideObj in sheetRowColToHide.lstShowHideCell)
                                                    {
                                                        bool isLeftLblFound = false;
                                                        bool isTopLblFound = false;
                                                        bool noLeftLblOnScoping = false;
                                                        bool noTopLblOnScoping = false;
                                                        cellRow = lytDet.TablePlaceholder.StartRow;
                                                        cellCol = lytDet.TablePlaceholder.StartCol.Asc();
                                                        if (!string.IsNullOrEmpty(showHideObj.LeftLabel))
                                                        {
                                                            int i = 0;
                                                            if (leftLabelsInTaxo != null && leftLabelsInTaxo.Count > 0)
                                                            {
                                                                foreach (string leftLbl in leftLabelsInTaxo)
                                                                {
                                                                    if (leftLbl == showHideObj.LeftLabel)
                                                                    {
                                                                        cellRow = cellRow + i;
                                                                        isLeftLblFound = true;
                                                                        break;
                                                                    }
                                                                    i++;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                isLeftLblFound = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            noLeftLblOnScoping = true;
                                                            isLeftLblFound = true;
                                                        }
                                                        if (!string.IsNullOrEmpty(showHideObj.TopLabel))
                                                        {
                                                            int j = 0;
                                                            if (topLabelsInTaxo != null && topLabelsInTaxo.Count > 0)
                                                            {
                                                                foreach (string topLbl in topLabelsInTaxo)
                                                                {
                                                                    if (topLbl == showHideObj.TopLabel)
                                                                    {
                                                                        cellCol = cellCol + j;
                                                                        isTopLblFound = true;
                                                                        break;
                                                                    }
                                                                    j++;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                isTopLblFound = false;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            noTopLblOnScoping = true;
                                                            isTopLblFound = true;
                                                        }
                                                        // With no TopLabel the whole row is disabled; with
                                                        // no LeftLabel the whole column; with both given,
                                                        // the single cell. When both are empty only the
                                                        // first table row is disabled, and a label that is
                                                        // given but not found skips the entry.
                                                        if (isLeftLblFound && isTopLblFound)
                                                        {
                                                            if (noTopLblOnScoping)
                                                            {
                                                                for (int k = lytDet.TablePlaceholder.StartCol.Asc(); k <= lytDet.TablePlaceholder.EndCol.Asc(); k++)
                                                                {
                                                                    DisableCell(cellRow, k.Chr(), wsMod, lytDet);
                                                                }
                                                            }
                                                            else if (noLeftLblOnScoping)
                                                            {
                                                                for (int k = lytDet.TablePlaceholder.StartRow; k <= lytDet.TablePlaceholder.EndRow; k++)
                                                                {
                                                                    DisableCell(k, cellCol.Chr(), wsMod, lytDet);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                DisableCell(cellRow, cellCol.Chr(), wsMod, lytDet);
                                                            }
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(sheetRowColToHide.Layoutname) && !string.IsNullOrEmpty(sheetRowColToHide.Sheetname))
                                        {
                                            // Sheet-only target: the sheet is unprotected and made
                                            // visible, its layouts are cleared, and then it is
                                            // hidden and protected again.
                                            iFile.Package.Startup.UnProtect();
                                            Worksheet wsMod = CommonData._WORKBOOK.Application.Sheets[sheetRowColToHide.Sheetname] as Worksheet;
                                            wsMod.Visible = XlSheetVisibility.xlSheetVisible;
                                            SheetDetails sheet = objSheetEditor.GetSheetDetails(sheetRowColToHide.Sheetname, true, true);
                                            if (sheet != null && sheet.Layouts != null && sheet.Layouts.Count > 0)
                                            {
                                                // Layouts are cleared from last to first because
                                                // ClearLayoutData can delete rows. If Layouts runs
                                                // top to bottom, this keeps the stored rows of
                                                // layouts not yet cleared valid.
                                                for (int idx = sheet.Layouts.Count - 1; idx >= 0; idx--)
                                                {
                                                    LayoutDetails lyoutDet = sheet.Layouts[idx];
                                                    ClearLayoutData(wsMod, lyoutDet);
                                                }
                                            }                                            
                                            // Hiding the sheet after clearing is the visible
                                            // effect of a matched sheet-only rule.
                                            wsMod.Visible = XlSheetVisibility.xlSheetHidden;
                                            iFile.Package.Startup.Protect();
                                        }
                                        else if (!string.IsNullOrEmpty(sheetRowColToHide.Layoutname) && !string.IsNullOrEmpty(sheetRowColToHide.Sheetname))
                                        {
                                            Worksheet wsMod = CommonData._WORKBOOK.Application.Sheets[sheetRowColToHide.Sheetname] as Worksheet;
                                            SheetDetails sheetDet = objSheetEditor.GetSheetDetails(sheetRowColToHide.Sheetname, true, true);
                                            if (sheetDet.Layouts != null && sheetDet.Layouts.Count > 0)
                                            {
                                                foreach (LayoutDetails lyt in sheetDet.Layouts)
                                                {
                                                    LayoutDetails lytDet = lyt;
                                                    if (lytDet.LayoutName == sheetRowColToHide.Layoutname)
                                                    {
                                                        for (int i = lytDet.TablePlaceholder.StartRow; i <= lytDet.TablePlaceholder.EndRow; i++)
                                                        {
                                                            for (int j = lytDet.TablePlaceholder.StartCol.Asc(); j <= lytDet.TablePlaceholder.EndCol.Asc(); j++)
                                                            {
                                                                // Layout target: every table cell is disabled, which
                                                                // also clears any values that are not formulas or
                                                                // defaults.
                                                                DisableCell(i, j.Chr(), wsMod, lytDet);
                                                            }
                                                        }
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
                    // Only the sheet locks are restored here; this method's Protect call sits
                    // inside the sheet-only branch.
                    objstart.LockAllSheets(string.Empty);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one cell to an editable state unless it is a gray-out cell. It removes the
        /// diagonal borders that DisableCell draws and unlocks the cell. It then relocks the cell
        /// if it is a formula, default-value, text-block, text-dropdown or date-comment cell. col
        /// and row form an A1 address, so "D" and 12 give D12, and lytDet is not read. Exceptions
        /// are swallowed, so one failing cell does not stop the caller's loop.
        /// </summary>
        private void FormatCell(int row, string col, Worksheet objSheet, LayoutDetails lytDet)
        {
            try
            {
                TaxonomyManaging objTaxonomy = new TaxonomyManaging();
                Range rg = objSheet.get_Range(col + row, Type.Missing);
                if (!iFile.Package.CheckPrimaryElement.IsCurrentCellGrayout(col, row, ref objSheet))
                {
                    rg.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
                    rg.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;
                    rg.Locked = false;

                    if (iFile.Package.CheckPrimaryElement.IsCurrentCellFormulaCell(col, row, ref objSheet))
                    {
                        rg.Locked = true;
                    }
                    if (iFile.Package.CheckPrimaryElement.IsCurrentCellWithDefaultValue(col, row, ref objSheet))
                    {
                        rg.Locked = true;
                    }
                    else if (iFile.Package.CheckPrimaryElement.IsCurrentCellTextBlock(col, row, ref objSheet))
                    {
                        rg.Locked = true;
                    }
                    else if (iFile.Package.CheckPrimaryElement.IsCurrentCellTextDropDown(col, row, ref objSheet))
                    {
                        rg.Locked = true;
                    }
                    else if (CommentData.HasDateComment(ref rg))
                    {
                        rg.Locked = true;
                    }
                    if (!iFile.Package.CheckPrimaryElement.IsCurrentCellWithDefaultValue(col, row, ref objSheet))
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks one cell as not applicable unless it is a gray-out cell: it is locked and crossed
        /// with both diagonal borders. Its value is then cleared unless it holds a formula or a
        /// default value. FormatCell reverses the lock and borders but does not restore the cleared
        /// value. Exceptions are swallowed per cell.
        /// </summary>
        private void DisableCell(int row, string col, Worksheet objSheet, LayoutDetails lytDet)
        {
            try
            {
                Range rg = objSheet.get_Range(col + row, Type.Missing);

                if (!iFile.Package.CheckPrimaryElement.IsCurrentCellGrayout(col, row, ref objSheet))
                {
                    rg.Locked = true;
                    rg.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlContinuous;
                    rg.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlContinuous;

                    // Formula cells keep their content; this empty branch keeps the default-value
                    // test and clearing from running for them.
                    if (iFile.Package.CheckPrimaryElement.IsCurrentCellFormulaCell(col, row, ref objSheet))
                    {
                    }
                    else if (!iFile.Package.CheckPrimaryElement.IsCurrentCellWithDefaultValue(col, row, ref objSheet))
                    {
                        rg.Value2 = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets All The Scopings With All Children's Matching.
        /// </summary>
        public List<ScopingQuestionForShowHide> CheckScopingQuestForShowHide()
        {
            // Stays null when the stored answers cell is empty, when no rules are loaded, or when
            // reading the cell fails. Once answers are present it becomes an empty list; if a
            // later step throws, it keeps any rules already added.
            List<ScopingQuestionForShowHide> lstScopingToBeShow = null;

            try
            {
                // The answers are an XML string held in the StartUp sheet at
                // iFileConstants.ScopingDetailCell. Each child of the root element carries an ID
                // attribute and a value attribute.
                object objCellValue = (CommonData._WORKBOOK.Sheets["StartUp"] as Worksheet)
                                      .get_Range(iFileConstants.ScopingDetailCell, Type.Missing).Value2;

                if (objCellValue != null && CommonData.lstScopQuestToSH != null && CommonData.lstScopQuestToSH.Count > 0)
                {
                    string strCellValue = objCellValue.ToNullString();
                    if (!string.IsNullOrEmpty(strCellValue))
                    {
                        lstScopingToBeShow = new List<ScopingQuestionForShowHide>();
                        Dictionary<string, string> dicAnswer = new Dictionary<string, string>();
                        strCellValue = strCellValue.Replace("\n", string.Empty);
                        strCellValue = strCellValue.Replace("\r", string.Empty);
                        XDocument xDoc = XDocument.Parse(strCellValue.ToString());
                        foreach (XElement fetch in xDoc.Root.Elements())
                        {
                            // Dictionary.Add throws on a repeated ID, and a missing ID or value
                            // attribute also throws. Either case ends the method with the
                            // still-empty list through the catch.
                            dicAnswer.Add(fetch.Attribute("ID").Value.ToString(), fetch.Attribute("value").Value.ToString());
                        }
                        Dictionary<string, string> dicScopingQuest = null;
                        foreach (ScopingQuestionForShowHide scopQuestion in CommonData.lstScopQuestToSH)
                        {
                            // Built for each rule: the parent's ElementId and each child's
                            // ElementId map to the answers they require. If a child shares an
                            // ElementId with the parent or with another child, Add throws, ending
                            // matching with only the rules matched so far.
                            dicScopingQuest = new Dictionary<string, string>();
                            dicScopingQuest.Add(scopQuestion.ElementId, scopQuestion.Answer);
                            if (scopQuestion.lstChildQuestion != null && scopQuestion.lstChildQuestion.Count > 0)
                            {
                                foreach (ChildQuestion childQues in scopQuestion.lstChildQuestion)
                                {
                                    dicScopingQuest.Add(childQues.ElementId, childQues.Answer);                                    
                                }
                            }                            
                            bool isMatched = false;
                            // A rule is kept only if every key is found in the answers with an
                            // equal value; == on strings is ordinal and case-sensitive. The first
                            // key that fails stops the scan. Example: a rule Q1=Yes with child
                            // Q2=No is kept for answers {Q1:Yes, Q2:No} but not for {Q1:Yes,
                            // Q2:Yes}, because the Q2 key finds no equal value.
                            foreach (string key in dicScopingQuest.Keys)
                            {
                                isMatched = false;
                                foreach (string ansKey in dicAnswer.Keys)
                                {
                                    if (key == ansKey && dicScopingQuest[key] == dicAnswer[ansKey])
                                    {
                                        // For a rule with children, a key match also requires at
                                        // least one child pair to appear in the answers. The
                                        // ansKey loop keeps scanning after a match, but answer
                                        // keys are unique, so no later key can reset isMatched.
                                        if (scopQuestion.lstChildQuestion != null && scopQuestion.lstChildQuestion.Count > 0)
                                        {
                                            foreach (ChildQuestion chld in scopQuestion.lstChildQuestion)
                                            {
                                                // Child answers are matched exactly against the answer
                                                // stored under the child's own ElementId.
                                                var list = dicAnswer.Where(f => f.Key == chld.ElementId && f.Value == chld.Answer).Count();
                                                if (list > 0)
                                                {
                                                    isMatched = true;
                                                    break;
                                                }
                                                
                                            }
                                        }
                                        else
                                        {
                                            isMatched = true;
                                            break;
                                        }
                                    }
                                }
                                if (!isMatched)
                                {
                                    break;
                                }
                            }
                            // isMatched holds the result for the last key checked. It is true only
                            // if the scan passed every key without breaking.
                            if (isMatched)
                            {
                                lstScopingToBeShow.Add(scopQuestion);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lstScopingToBeShow;
        }

        /// <summary>
        /// Hide the consolidated sheet on opening of an answer file when the type of report is stanadlone.
        /// </summary>
        /// <param name="reportType">Type of the report.</param>
        public static void HideConsolidatedSheet(string reportType)
        {
            // Makes the CAR0111 sheet visible and unlocks it. For a standalone report (compared
            // after ToLower) it then clears every layout on that sheet and hides it again; for any
            // other report type the sheet stays visible. Exceptions are logged through AppLog and
            // not rethrown.
            iFile.Package.Startup objstart = new iFile.Package.Startup();
            // Records that UnlockAllSheets was reached, so the finally block relocks and calls
            // Protect only in that case.
            bool unlock = false;
            try
            {
                iFile.Package.Startup.UnProtect();
                Microsoft.Office.Interop.Excel.Worksheet wsMod = (CommonData._WORKBOOK.Application.Sheets["CAR0111"] as Microsoft.Office.Interop.Excel.Worksheet);
                wsMod.Visible=XlSheetVisibility.xlSheetVisible;

                objstart.UnlockAllSheets("CAR0111");
                unlock = true;
                if (reportType.ToLower() == "standalone")
                {
                    SheetEditorBL sheetBL = new SheetEditorBL();
                    SheetDetails wsDet = sheetBL.GetSheetDetails(wsMod.Name, true, true);
                    if (wsDet != null && wsDet.Layouts != null && wsDet.Layouts.Count > 0)
                    {
                        // Cleared from last to first, as in SetAllShowHideSheetRowColumns, so that
                        // row deletions do not move layouts still to be processed, assuming
                        // Layouts runs top to bottom.
                        for (int idx = wsDet.Layouts.Count - 1; idx >= 0; idx--)
                        {
                            LayoutDetails lyoutDet = wsDet.Layouts[idx];
                            ClearLayoutData(wsMod, lyoutDet);
                        }
                    }
                    
                    wsMod.Visible = XlSheetVisibility.xlSheetHidden;
                }
            }
            catch (Exception ex)
            {
                AppLog.AddtoExceptionLog(ex);
            }
            finally
            {
                // Relocking is tied to the earlier unlock, so the lock and protect calls still run
                // when clearing throws part-way.
                if (unlock)
                {
                    objstart.LockAllSheets("CAR0111");
                    iFile.Package.Startup.Protect();
                }
            }
        }

        /// <summary>
        /// Empties one layout's data in place. If the layout has left-side "#TYPDIM#" placeholders,
        /// its table is first shrunk to one row (provided the last table row is visible) and the
        /// layout is re-read. Top-side placeholders of that tag and every remaining eligible table
        /// cell are then cleared. Any exception stops the clear part-way and is swallowed.
        /// </summary>
        private static void ClearLayoutData(Worksheet objSheet, LayoutDetails lytDet)
        {
            try
            {
               
                List<Placeholder> phTA = lytDet.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Left);
                if (phTA != null && phTA.Count > 0)
                {
                    // Start and end rows are captured before the layout is re-read. The first-row
                    // clear below therefore uses the original start row, which row deletions
                    // beneath it do not move.
                    int phStartRow = lytDet.TablePlaceholder.StartRow;
                    int phEndRow = lytDet.TablePlaceholder.EndRow;
                    // The hidden test looks only at the table's bottom-right cell, built from
                    // EndCol and EndRow.
                    Range rgePlaceholder = objSheet.get_Range(lytDet.TablePlaceholder.EndCol + lytDet.TablePlaceholder.EndRow, Type.Missing);
                    bool isRowHidden = (bool)rgePlaceholder.EntireRow.Hidden;
                    if (!isRowHidden)
                    {
                        if (phStartRow != phEndRow)
                        {
                            // Rows are deleted bottom-up down to StartRow+1 with shift-up, leaving
                            // only the first table row. For rows 10 to 14 it deletes 14, 13, 12
                            // and 11. Working bottom-up keeps each remaining row number pointing
                            // at its intended row.
                            for (int row = phEndRow; row > phStartRow; row--)
                            {
                                objSheet.get_Range(lytDet.GetActualStartCol() + row, Type.Missing).EntireRow.Delete(XlDeleteShiftDirection.xlShiftUp);
                            }
                            LayoutEditorBL objLayoutEditorBL = new LayoutEditorBL();
                            // lytDet is passed by ref and refreshed, so the cell loop at the end
                            // walks the shrunken table rather than rows that were deleted.
                            objLayoutEditorBL.GetLayoutDetailsFromLayoutCordinates(ref objSheet, ref lytDet, true);
                        }
                    }
                    // With exactly two left placeholders, the cell in the first placeholder's
                    // start column on the table's first row is cleared.
                    if (phTA.Count == 2)
                    {
                        Placeholder phTALeft = phTA[0];
                        if (phTALeft != null)
                        {
                            Range rg = objSheet.get_Range(phTALeft.StartCol + phStartRow, Type.Missing);
                            rg.Value2 = null;
                        }
                    }
                }
                List<Placeholder> phTATop = lytDet.GetPlaceholderInRegion("#TYPDIM#", PlaceholderType.Top);
                if (phTATop != null && phTATop.Count > 0)
                {
                    foreach (Placeholder placehTop in phTATop)
                    {
                        // Each top placeholder range is cleared as a whole unless its Formula text
                        // starts with "=". If reading Formula throws, formula stays empty and the
                        // range is cleared.
                        Range rg = objSheet.get_Range(placehTop.StartCol + placehTop.StartRow, placehTop.EndCol + placehTop.EndRow);
                        string formula = string.Empty;
                        try
                        {
                            formula = rg.Formula.ToString();
                        }
                        catch
                        {
                        }
                        if (formula.StartsWith("="))
                        {
                        }
                        else
                        {
                            rg.Value2 = null;
                        }
                    }
                }
                // Columns are walked as numbers from Asc and turned back into column strings with
                // Chr to build each A1 address. Cells in hidden rows and formula cells are
                // skipped; the rest are cleared unless they hold a default value or are gray-out
                // cells.
                for (int row = lytDet.TablePlaceholder.StartRow; row <= lytDet.TablePlaceholder.EndRow; row++)
                {
                    for (int col = lytDet.TablePlaceholder.StartCol.Asc(); col <= lytDet.TablePlaceholder.EndCol.Asc(); col++)
                    {
                        Range rg = objSheet.get_Range(col.Chr() + row, Type.Missing);
                        bool isRowHidden = (bool)rg.EntireRow.Hidden;
                        if (!isRowHidden)
                        {
                            string formula = string.Empty;
                            try
                            {
                                formula = rg.Formula.ToString();
                            }
                            catch
                            {
                            }
                            if (formula.StartsWith("="))
                            {
                            }
                            else
                            {
                                if (!iFile.Package.CheckPrimaryElement.IsCurrentCellWithDefaultValue(col.Chr(), row, ref objSheet) &&
                                 !iFile.Package.CheckPrimaryElement.IsCurrentCellGrayout(col.Chr(), row, ref objSheet))
                                {
                                    rg.Value2 = null;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
