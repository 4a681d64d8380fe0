/*
 * Provides helpers for Excel worksheet templates that hold XBRL facts. Several of them work out
 * which taxonomy element a cell belongs to by finding the layout that covers the cell and reading
 * its "#PRIM#" placeholder, the row or column that carries the primary element labels. Others
 * delete sheets, look up a sheet by name, or move the selection to a given element. Any change to
 * protected content runs between calls that unprotect and then re-protect the sheets. Shared state
 * comes from CommonData._WORKBOOK and its active sheet.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.Forms;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using TaxonomyLoader;
using System.Text.RegularExpressions;
using Range = Microsoft.Office.Interop.Excel.Range;
using Match = System.Text.RegularExpressions.Match;

namespace iFile.iFileCustom.Utility
{
    public static class CommonUtilExcel
    {
        #region "CheckTargetDataTypeISNumeric"

        /// <summary>
        /// Returns true only when the cell lies inside a table layout and the element that governs
        /// it has one of the XBRL item types listed below. A cell outside every layout, or outside
        /// the table bounds, returns false.
        /// </summary>
        public static bool CheckTargetDataTypeISNumeric(Range Target, Worksheet ws)
        {
            Placeholder placeholder = null;
            LayoutDetails layoutDetails = null;
            string column = Target.Column.Chr();
            int row = Target.Row;
            // Column and row go in by ref, and on success the placeholder and layoutDetails come
            // back filled in. Later steps use layoutDetails, so nothing runs when the lookup
            // fails.
            if (ActionToolMenu.GetPlaceholderLayoutForActiveCell(ref column, ref row, ref placeholder, ref layoutDetails))
            {
                XsdElement xsdElement = null;
                // "#PRIM#" marks the placeholder that holds the primary element labels for the
                // table.
                var sourcePlaceholder = layoutDetails.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");

                // The table bounds are inclusive. Columns are compared as Asc() of the table's
                // letters against the numeric Target.Column.
                if (layoutDetails.TablePlaceholder.StartCol.Asc() <= Target.Column && layoutDetails.TablePlaceholder.EndCol.Asc() >= Target.Column && layoutDetails.TablePlaceholder.StartRow <= Target.Row && layoutDetails.TablePlaceholder.EndRow >= Target.Row)
                {
                    // When the labels run down a column, the element for this cell is read from
                    // that label column on the target's own row.
                    if (sourcePlaceholder != null && layoutDetails.IsPlaceholderVertical(sourcePlaceholder))
                    {
                        var el = GetPlaceholderValue.GetPrimaryElementForCell(sourcePlaceholder.StartCol, Target.Row,
                            ref ws, ref layoutDetails, sourcePlaceholder, true);
                        if (el != null)
                        {
                            TaxonomyManaging taxMgr = new TaxonomyManaging();
                            xsdElement = taxMgr.GetElementDetailByHref(el.ElHref);

                        }
                    }
                    else if (sourcePlaceholder != null)
                    {
                        // When the labels run across a row, the element is read from the target's
                        // own column on the placeholder's start row.
                        var el = GetPlaceholderValue.GetPrimaryElementForCell(Target.Column.Chr(), sourcePlaceholder.StartRow, ref ws, ref layoutDetails, sourcePlaceholder, true);

                        if (el != null)
                        {
                            TaxonomyManaging taxMgr = new TaxonomyManaging();
                            xsdElement = taxMgr.GetElementDetailByHref(el.ElHref);
                        }
                    }

                    // Types are matched as exact "namespace:localName" strings. A monetary element
                    // such as one typed monetaryItemType returns true, while a type outside this
                    // list, or no element found, falls through to false.
                    if (xsdElement != null && (
                        xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:decimalItemType")
                        || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:monetaryItemType")
                        || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:pureItemType")
                        || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:sharesItemType")
                        || xsdElement.Type.Equals("http://www.xbrl.org/dtr/type/numeric:percentItemType")
                        || xsdElement.Type.Equals("http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                        || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:positiveIntegerItemType")
                        || xsdElement.Type.Equals("http://www.xbrl.org/2003/instance:stringItemType")))
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        #endregion
        #region "CheckTargetDataTypeDropdown"

        /// <summary>
        /// Delegates entirely to CheckPrimaryElement.IsCurrentCellTextDropDown for the target's
        /// column and row.
        /// </summary>
        public static bool CheckIfDropdownCell(Range Target, Worksheet ws, Boolean suppressDatatypeCheck = false)
        {
            var tmp = CheckPrimaryElement.IsCurrentCellTextDropDown(Target.Column.Chr(), Target.Row, ref ws);
            return tmp;


        }

        #endregion

        #region "DeleteSheet"

        /// <summary>
        /// Delete a sheet
        /// </summary>
        /// <param name="sheetName"></param>
        public static void DeleteSheet(string sheetName)
        {
            // Only the first sheet whose name matches exactly (case-sensitive) is deleted, after
            // which the loop breaks.
            foreach (_Worksheet sheet in CommonData._WORKBOOK.Sheets)
            {
                if (sheet.Name.Equals(sheetName))
                {
                    // Turning alerts off keeps Excel from showing its delete-confirmation prompt.
                    CommonData._WORKBOOK.Application.DisplayAlerts = false;

                    var startup = new Startup();
                    // Protection is lifted before the delete and put back afterwards.
                    startup.UnProtect();

                    // The empty catch means a failed delete still reaches the code that
                    // re-protects the workbook and turns alerts back on.
                    try
                    {
                        // Deregister event everytime before deleting sheet
                        FrmHelpWindow.GetInstance().DeregisterEvent();
                        sheet.Delete();
                    }
                    catch
                    {
                    }

                    startup.Protect();

                    CommonData._WORKBOOK.Application.DisplayAlerts = true;
                    startup = null;

                    break;
                }
            }
        }

        /// <summary>
        ///   Check whether the current cell row or column is hidden 
        /// </summary>
        public static bool IsCellRangeVisible(Range rng)
        {
            try
            {

                // Hidden comes back through interop as an object, so it is converted before
                // testing. The row is checked before the column.
                if (Convert.ToBoolean(rng.EntireRow.Hidden))
                {
                    return true;
                }
                if (Convert.ToBoolean(rng.EntireColumn.Hidden))
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        #endregion

        public static Worksheet WorkbookSheet(string sheetName)
        {
            try
            {
                // Activation failures are ignored, and the lookup goes ahead anyway.
                CommonData._WORKBOOK.Activate();
            }
            catch
            {

            }
            // Matching is exact and case-sensitive. When no sheet has that name, the method
            // returns null.
            foreach (Worksheet sheet in CommonData._WORKBOOK.Sheets)
            {
                if (sheet.Name.Equals(sheetName))
                {
                    return sheet;
                }
            }
            return null;
        }


        /// <summary>
        ///   Highlight/Select an element on a template, given a text label
        /// </summary>
        /// <param name="strLabelText">The text label</param>
        public static void SelectElementOnTemplate(PrimaryElement prmEle, string parentLabelText)
        {
            // Works only on the active sheet. Nothing happens without a worksheet or an element.
            var ws = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            if (ws == null || prmEle == null)
            {
                return;
            }

            bool isFound = false;
            bool isAbstractOrTextBlock = false;
            LayoutEditorBL l = new LayoutEditorBL();
            // Each layout on the sheet is searched in order, and the first visible matching cell
            // ends the whole search.
            List<LayoutDetails> layoutAll = l.GetLayoutDetailsFromSheet(ws.Name, true);
            for (int i = 0; i < layoutAll.Count; i++)
            {
                LayoutDetails layout = layoutAll[i];
                var sourcePlaceholder = layout.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");

                if (sourcePlaceholder != null)
                {
                    // With horizontal labels, each column of the table is scanned on its start
                    // row. An element matches when both its href and its label role are equal to
                    // those of prmEle.
                    if (layout.IsPlaceholderHorizontal(sourcePlaceholder))
                    {
                        for (int j = layout.TablePlaceholder.StartCol.Asc(); j <= layout.TablePlaceholder.EndCol.Asc(); j++)
                        {
                            var el = GetPlaceholderValue.GetPrimaryElementForCell(j.Chr(),
                            layout.TablePlaceholder.StartRow, ref ws, ref layout, sourcePlaceholder, true);
                            // Appending "" to each href lets two null hrefs compare as equal
                            // without throwing.
                            if (el != null && (el.ElHref + "" == prmEle.ElHref + "") && (el.LabelRole == prmEle.LabelRole))
                            {
                                if (Convert.ToBoolean(Convert.ToString(ws.Range[j.Chr() + layout.TablePlaceholder.StartRow].EntireRow.Hidden)) == false)
                                {
                                    isAbstractOrTextBlock = true;
                                    (ws).Select();
                                    (ws).Range[j.Chr() + sourcePlaceholder.StartRow].Select();
                                    isFound = true;
                                    // Leaves only the column loop. isFound then stops the outer
                                    // layout loop.
                                    break;
                                }

                            }

                        }
                    }
                    else
                    {
                        // With vertical labels, each row of the table is scanned in its start
                        // column.
                        for (int j = layout.TablePlaceholder.StartRow; j <= layout.TablePlaceholder.EndRow; j++)
                        {
                            var el = GetPlaceholderValue.GetPrimaryElementForCell(
                            layout.TablePlaceholder.StartCol,
                            j, ref ws, ref layout, sourcePlaceholder, true);
                            if (el != null)
                            {
                                if ((el.ElHref + "" == prmEle.ElHref + "") && (el.LabelRole == prmEle.LabelRole))
                                {
                                    // This flag is set as soon as a match is found, even if the
                                    // row is hidden, and it stops the text-search fallback later.
                                    isAbstractOrTextBlock = true;
                                    if (Convert.ToBoolean(Convert.ToString(ws.Range[layout.TablePlaceholder.StartCol + j].EntireRow.Hidden)) == false)
                                    {
                                        bool selectCell = true;
                                        // When a parent label is given, the match is selected only
                                        // if the nearest row above it with a smaller indent
                                        // carries that label. This tells apart the same element
                                        // shown under different parents.
                                        if (parentLabelText != null)
                                        {
                                            selectCell = false;
                                            int height = Convert.ToInt32(Convert.ToString(ws.Range[sourcePlaceholder.StartCol + j].IndentLevel));
                                            // The walk goes upward from the matched row itself,
                                            // stopping at the first row whose indent is less than
                                            // the matched row's.
                                            for (int loopcounter = j; loopcounter >= layout.TablePlaceholder.StartRow; loopcounter--)
                                            {
                                                int breakloop = Convert.ToInt32(Convert.ToString(ws.Range[sourcePlaceholder.StartCol + loopcounter].IndentLevel));
                                                var label = Convert.ToString(ws.Range[sourcePlaceholder.StartCol + loopcounter].Value2);

                                                // A leading "*" is trimmed from the label, and that
                                                // row counts as one indent level deeper. For
                                                // example, with the match at indent 2, a row
                                                // "*Assets" at indent 1 counts as 2 and is skipped,
                                                // while a row "Assets" at indent 1 is the parent.
                                                if (label.StartsWith("*"))
                                                {
                                                    label = label.TrimStart('*');
                                                    breakloop = breakloop + 1;
                                                }
                                                if (breakloop < height)
                                                {

                                                    if (label == parentLabelText)
                                                    {
                                                        selectCell = true;
                                                    }

                                                    // The first shallower row settles the question
                                                    // whether its label matches or not, so later rows
                                                    // are never checked.
                                                    break;
                                                }
                                            }
                                        }
                                        if (selectCell)
                                        {
                                            (ws).Select();
                                            (ws).Range[sourcePlaceholder.StartCol + j].Select();
                                            isFound = true;
                                            break;

                                        }
                                    }

                                }
                            }
                        }
                    }
                }

                if (isFound)
                {
                    break;
                }
            }

            // With no table match, the taxonomy decides whether a text search is worthwhile. Items
            // in the item substitution group that are non-abstract, or abstract but not
            // domainItemType, are marked so the search is skipped.
            if (!isAbstractOrTextBlock)
            {
                TaxonomyManaging taxMgr = new TaxonomyManaging();
                XsdElement xsdElement = taxMgr.GetElementDetailByHref(prmEle.ElHref);
                if (xsdElement.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item")
                {
                    if (xsdElement.IsAbstract && xsdElement.Type != "http://www.xbrl.org/dtr/type/non-numeric:domainItemType")
                    {
                        isAbstractOrTextBlock = true;
                    }
                    if (!xsdElement.IsAbstract)
                    {
                        isAbstractOrTextBlock = true;
                    }
                }
            }

            // The fallback searches the sheet for the element's label text and selects the first
            // exact match on a visible row.
            if (!isFound && !isAbstractOrTextBlock)
            {
                var lb = CommonData.FindStringInExcel(prmEle.LabelValue, ws, false);
                if (lb.Count > 0)
                {
                    foreach (var address in lb)
                    {

                        var add = address;
                        add = add.GetCellAddress();
                        var col = add.GetColumnFromCellAddress();
                        var row = add.GetRowFromCellAddress();
                        var labelText = Convert.ToString(ws.Range[col + row].Value2);
                        if (labelText.Contains("*"))
                        {
                            // Labels containing "*" have their first two characters dropped, so "*
                            // Revenue" becomes "Revenue".
                            labelText = labelText.Remove(0, 2);
                        }
                        else
                        {
                            if (labelText.StartsWith("Edit "))
                            {
                                // Replace removes every "Edit " in the text, not only the leading
                                // one.
                                labelText = labelText.Replace("Edit ", string.Empty);
                            }
                        }
                        var text = (labelText == prmEle.LabelValue);
                        if ((text) && Convert.ToBoolean(Convert.ToString(ws.Range[col + row].EntireRow.Hidden)) == false)
                        {
                            (ws).Select();
                            (ws).Range[col + row].Select();
                            break;
                        }

                    }
                }
            }
        }

        #region "RemoveFootNote"
        /// <summary>
        ///   Delete Footnote when clear the cell
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="ws"></param>
        public static void RemoveFootnote(string columnName, int rowIndex, Worksheet ws)
        {
            // Deletes the footnote stored for the cell and then the cell comment that shows it.
            FootNotesBL fnBL = new FootNotesBL(true);
            // Sheets are unlocked before any change and locked again at the end.
            Startup.UnlockAllSheets(ws.Name);
            bool isSuccess = fnBL.DeleteFootNote(rowIndex, columnName, ref ws);
            if (isSuccess == false)
            {
                // A failed footnote delete only shows a message, and the comment is still removed
                // and the sheets relocked.
                MsgBox.Show("Clearing footnote failed", MessageBoxIcon.Information);
            }

            Range activeCell = ws.Range[columnName + rowIndex];
            CommentData.DeleteFootnoteComment(ref activeCell);
            Startup.LockAllSheets(ws.Name);
        }

        #endregion
    }



}
