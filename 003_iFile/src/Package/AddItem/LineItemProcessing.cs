/*
 * Removes primary-element line items from layout tables in the workbook's sheets and adds new ones
 * beside a chosen cell. Delete matches the given label back to its label role and confirms with
 * the user. It then unlocks the sheets, strips the item's row or column together with its more
 * deeply indented children and every "+"-joined formula term that points at it, and locks the
 * sheets again. If asked, it also removes the element from the element list, but only when no
 * iFile sheet still references its href. AddNewElementToSheet resolves a label role, finds the
 * active cell's layout and #PRIM# placeholder, and rejects duplicates and parent cycles. It
 * inserts a row or column, writes the label, the href-role key and a marker, and may extend the
 * anchor cell's sum formula. SetToAddCalcToSub decides whether that formula term is added and with
 * which sign, and the formulas it builds are the "term+term" form that deletion later splits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Office.Core;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using System.Windows.Forms;
using iFile.Classes;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using NewElementExtensionMethods = iFile.iFileCore.Classes.NewElementExtensionMethods;

namespace iFile.Package.AddItem
{
    /// <summary>
    /// Row and column editing for layout line items; the only instance state is the shared layout
    /// editor below, so one instance can serve repeated deletes.
    /// </summary>
    class LineItemProcessing
    {
        #region "Delete"

        /// <summary>
        /// Shared editor used by DeleteLineItemForLayout for row and column removal and for
        /// recomputing and reformatting the layout afterwards; AddNewElementToSheet creates its own
        /// local LayoutEditorBL instead.
        /// </summary>
        LayoutEditorBL lytbl = new LayoutEditorBL();

        /// <summary>
        /// Delete Lineitem
        /// </summary>
        public bool Delete(TaxonomyViewer.NewElement prNel, string prLabel, LayoutDetails lyt, Excel.Worksheet ws, string origHref)
        {

            // Reverse lookup from label text to label role key: the first key whose label equals
            // prLabel wins, so two roles with identical text resolve to whichever is enumerated
            // first, and no match leaves the role as "".
            string prLblRole = "";
            // The label dictionary searched depends on the UI language, so prLabel must be in the
            // same language as the labels currently shown.
            if (TaxonomyManaging.language == "ar")
            {
                foreach (string key in prNel.ArabicLabels.Keys)
                {
                    if (prNel.ArabicLabels[key] == prLabel)
                    {
                        prLblRole = key;
                        break;
                    }
                }
            }
            else
            {
                foreach (string key in prNel.Labels.Keys)
                {
                    if (prNel.Labels[key] == prLabel)
                    {
                        prLblRole = key;
                        break;
                    }
                }
            }

            // Defaults cover the origHref case: the item is removed only from the layout, and the
            // element itself is not removed from the list.
            bool toDelFromLyt = true;
            bool toDelFrmNewEl = false;

            // Without an origHref the item is shown under its own href, so the user may also
            // choose to remove the element from the list; the choices come back through static
            // DeleteOption properties read after the modal dialog closes.
            if (origHref == null || origHref == "")
            {
                DeleteOption DelOption = new DeleteOption();
                DelOption.ShowDialog();
                toDelFromLyt = DeleteOption.DelFrmCurrLyt;
                toDelFrmNewEl = DeleteOption.DelNewEl;

                // Declining removal from the current layout cancels everything and returns false,
                // even if removal from the element list was ticked.
                if (toDelFromLyt)
                {
                    if (toDelFrmNewEl)
                    {
                        if (MessageBox.Show(LngLbl.Get("Are you sure you want to delete lineitem '") + prLabel +
                                    LngLbl.Get("' from current layout and delete the element from list as well ?") + Environment.NewLine +
                                    LngLbl.Get("This Action cannot be reverted"),
                                    LngLbl.Get("Confirm Delete"), System.Windows.Forms.MessageBoxButtons.YesNo)
                                    ==
                        System.Windows.Forms.DialogResult.No) return false;
                    }
                    else
                    {
                        if (MessageBox.Show(LngLbl.Get("Are you sure you want to delete lineitem '") + prLabel +
                                   LngLbl.Get("' from current layout ?") + Environment.NewLine +
                                   LngLbl.Get("This Action cannot be reverted"),
                                   LngLbl.Get("Confirm Delete"), System.Windows.Forms.MessageBoxButtons.YesNo)
                                   ==
                       System.Windows.Forms.DialogResult.No) return false;
                    }
                }
                else return false;
            }
            else
            {
                // With an origHref only removal from the current layout is offered, so only this
                // single confirmation is asked.
                if (MessageBox.Show(LngLbl.Get("Are you sure you want to delete lineitem '") + prLabel +
                                    LngLbl.Get("' from current layout ? ") + Environment.NewLine +
                                    LngLbl.Get("This Action cannot be reverted"),
                                    LngLbl.Get("Confirm Delete"), System.Windows.Forms.MessageBoxButtons.YesNo)
                                    ==
                    System.Windows.Forms.DialogResult.No) return false;
            }

            // Builds the same href-plus-role key that is stored in the hidden primary column or
            // row; origHref takes precedence over the element's own href when present.
            PrimaryElement primEl = new PrimaryElement();
            if (origHref == null || origHref == "")
                primEl.ElHref = prNel.ElHref;
            else
                primEl.ElHref = origHref;
            primEl.LabelRole = prLblRole;

            // This string is compared for exact equality with hidden cell text in
            // DeleteLineItemForLayout, so if the role lookup above found nothing, no layout cell
            // matches and nothing is removed.
            string strPrimEl = primEl.GetElHrfLabRol();

            Startup st = new Startup();

            // Sheets are unlocked before structural edits because rows, columns and formulas are
            // rewritten, and they are locked again straight after.
            st.UnlockAllSheets(ws.Name);

            this.DeleteLineItemForLayout(ref lyt, ref ws, strPrimEl);

            st.LockAllSheets(ws.Name);

            // Reported once the layout pass finishes, whether or not a matching cell was actually
            // found.
            MessageBox.Show(LngLbl.Get("Lineitem deleted from the layout"));

            // List removal runs after the layout pass, so the cells just deleted no longer show up
            // as usages in the workbook-wide search.
            if (toDelFrmNewEl)
            {
                DeleteLineItemFromEntireSheet(prNel, prLblRole);

            }


            return true;
        }

        /// <summary>
        /// Removes the element from the element list only if no iFile sheet still uses it;
        /// otherwise it jumps to the first usage, reports it and returns false. Returns true only
        /// when NewElementRep.DeleteNewElement succeeds.
        /// </summary>
        public bool DeleteLineItemFromEntireSheet(TaxonomyViewer.NewElement prNel, string prLblRole)
        {

            PrimaryElement primEl = new PrimaryElement();
            primEl.ElHref = prNel.ElHref;
            primEl.LabelRole = prLblRole;

            // Stays true while no sheet contains the href; the first hit sets it false and stops
            // the scan, leaving that hit in searchDetail.
            bool hasUser = true;
            List<string> searchDetail = null;

            // Two searches per sheet: the bare href with the flag true, and the href followed by
            // "@" with the flag false; a hit from either counts as a usage.
            string Href1 = primEl.ElHref;
            string Href2 = primEl.ElHref + "@";

            foreach (Excel.Worksheet objWs in CommonData._WORKBOOK.Sheets)
            {
                // Sheet names are upper-cased before the lookup, so _LOCKEDSHEETNAMES must hold
                // upper-case names for these sheets to be skipped.
                if (CommonData._LOCKEDSHEETNAMES.Contains(objWs.Name.ToUpper()))
                    continue;
                // Only iFile sheets are searched; usages on any other sheet do not block deletion.
                if (!SheetEditorBL.IsiFileSheet(objWs.Name)) continue;
                searchDetail = new List<string>();
                searchDetail = CommonData.FindStringInExcel(Href1, objWs, true);
                if (searchDetail != null && searchDetail.Count > 0)
                {
                    hasUser = false;
                    break;
                }
                searchDetail = CommonData.FindStringInExcel(Href2, objWs, false);
                if (searchDetail != null && searchDetail.Count > 0)
                {
                    hasUser = false;
                    break;
                }
            }

            // A usage was found; try to select a visible cell that shows it rather than the hidden
            // key cell itself.
            if (!hasUser)
            {
                try
                {
                    // The hit is "Sheet!Address"; colons are removed from the address part before
                    // it is used as a range reference.
                    string[] addressToSplit = searchDetail[0].Split('!');
                    // The sheet name is used exactly as returned; if it carries quotes the lookup
                    // fails, and the catch below retries with the quotes trimmed.
                    Excel.Worksheet worksheet = CommonData._WORKBOOK.Sheets[addressToSplit[0]] as Excel.Worksheet;
                    Excel.Range rg = worksheet.get_Range(addressToSplit[1].Replace(":", ""), Type.Missing);
                    int col = rg.Column;
                    int row = rg.Row;
                    LayoutEditorBL LEBL = new LayoutEditorBL();
                    SheetEditorBL SEBL = new SheetEditorBL();
                    SheetDetails ShtDet = SEBL.GetSheetDetails(worksheet.Name, true, true);

                    // Finds which layout on that sheet holds the hit cell, so its primary column
                    // and row can be compared with the hit position.
                    LayoutDetails lytDet = LEBL.GetLayoutForCell(Classes.ExtensionMethods.Chr(col), rg.Row, ref ShtDet.Layouts);

                    // A hit in the hidden left primary column selects the first table column of
                    // the same row; a hit in the top primary row selects the table start row of
                    // that column; any other hit is selected as it is.
                    if (Classes.ExtensionMethods.Chr(col) == lytDet.GetLeftPrimaryCol())
                    {
                        worksheet.Select(Type.Missing);
                        worksheet.get_Range(lytDet.TablePlaceholder.StartCol + rg.Row, Type.Missing).Select();
                    }
                    else if (rg.Row == lytDet.GetTopPrimaryRow())
                    {
                        worksheet.Select(Type.Missing);
                        worksheet.get_Range(Classes.ExtensionMethods.Chr(col) + lytDet.TablePlaceholder.StartRow, Type.Missing).Select();
                    }
                    else
                    {
                        worksheet.Select(Type.Missing);
                        worksheet.get_Range(addressToSplit[1].Replace(":", ""), Type.Missing).Select();
                    }
                    // The message quotes the raw address of the first usage found.
                    MessageBox.Show(LngLbl.Get("Cannot delete the lineitem from the list as it is being used at ") + searchDetail[0]);
                }
                catch
                {
                    // Fallback when the layout lookup or selection fails: report first, then
                    // select the raw address after stripping single quotes from the sheet name.
                    MessageBox.Show(LngLbl.Get("Cannot delete the lineitem from the list as it is being used at ") + searchDetail[0]);
                    string sheetName = searchDetail[0].Split('!')[0].Trim('\'');
                    string address = searchDetail[0].Split('!')[1].Replace(":", "");
                    (CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet).Select(Type.Missing);
                    (CommonData._WORKBOOK.Sheets[sheetName] as Excel.Worksheet).get_Range(address, Type.Missing).Select();

                }
                // The element is kept because it is still referenced somewhere.
                return false;
            }
            else
            {
                // No usage remains, so the element is deleted from the list by its name, not by
                // its href.
                TaxonomyViewer.NewElementRep NER = new TaxonomyViewer.NewElementRep();
                if (!NER.DeleteNewElement(prNel.ElName))
                {
                    MessageBox.Show(LngLbl.Get("Error deleting lineitem ") + prNel.ElName);
                    return false;
                }
                else
                {
                    MessageBox.Show(LngLbl.Get("Lineitem deleted successfully"));
                    return true;
                }
            }
        }
        /// <summary>
        /// Removes every occurrence of prStr from one layout. The #PRIM# placeholder's orientation
        /// picks rows or columns. For each match it drops formula terms that reference the item,
        /// deletes deeper-indented children that follow it and then the item, shrinks the layout's
        /// end, and rebuilds and reformats the layout.
        /// </summary>
        private void DeleteLineItemForLayout(ref LayoutDetails lytDet, ref Excel.Worksheet ws, string prStr)
        {
            int topPriRow = lytDet.GetTopPrimaryRow();
            int rowToDelete = 0;
            string LeftPriCol = lytDet.GetLeftPrimaryCol();

            // The placeholder with precedence decides the branch: a vertical one means line items
            // are rows keyed in the left primary column, otherwise they are columns keyed in the
            // top primary row.
            Placeholder plcPrim = lytDet.GetPrecedencePlaceholder("#PRIM#");

            if (lytDet.IsPlaceholderVertical(plcPrim))
            {
                // Counts rows already deleted in this pass; objVal was read before any deletion,
                // so later matches must be shifted up by this count to reach their current row.
                int deletedRow = 0;
                // Reads the hidden key column over the table's rows in one call; the loop below
                // indexes it from 1 as (row, 1).
                System.Array objVal = CommonData.ReadAllValues(ws.get_Range(LeftPriCol + lytDet.TablePlaceholder.StartRow,
                    LeftPriCol + (lytDet.TablePlaceholder.EndRow)));
                for (int i = 1; i <= objVal.Length; i++)
                {
                    object objValue = objVal.GetValue((i), 1);
                    if (objValue != null)
                    {
                        string strVal = objValue.ToString();
                        if (strVal == prStr)
                        {
                            // Current sheet row of the match. Example: StartRow 10, match at i = 5
                            // means original row 14; with 2 rows already deleted it is now row 12.
                            rowToDelete = lytDet.TablePlaceholder.StartRow + (i - 1) - deletedRow;

                            // Every cell in the table is scanned, because a total anywhere in the
                            // table may reference the row being removed.
                            for (int iCol = lytDet.TablePlaceholder.StartCol.Asc();
                                iCol <= lytDet.TablePlaceholder.EndCol.Asc();
                                iCol++)
                            {
                                for (int jRow = lytDet.TablePlaceholder.StartRow;
                                    jRow <= lytDet.TablePlaceholder.EndRow;
                                    jRow++)
                                {
                                    Excel.Range rg = ws.get_Range(iCol.Chr() + jRow, Type.Missing);
                                    string formula = "";
                                    // Reading Formula can throw on some cells; the error is
                                    // swallowed and the cell is then treated as having no formula.
                                    try { formula = rg.Formula.ToString(); }
                                    catch { }
                                    if (formula.StartsWith("="))
                                    {
                                        // Only "+"-joined sums are understood: the "=" is trimmed,
                                        // terms are split on '+', and any term whose
                                        // GetRowFromCellAddress equals rowToDelete is dropped.
                                        // Example: with rowToDelete 14, "=1*C12+1*C14" becomes
                                        // "=1*C12".
                                        formula = formula.Trim('=');
                                        string[] Arrr = formula.Split('+');
                                        string newFFor = "";
                                        bool toChange = false;
                                        foreach (string strX in Arrr)
                                        {
                                            // Empty pieces, such as those from a doubled "+", are
                                            // skipped and not copied into the rebuilt formula.
                                            if (strX == "") continue;
                                            if (rowToDelete == strX.GetRowFromCellAddress())
                                            {
                                                toChange = true;
                                            }
                                            else
                                            {
                                                if (newFFor == "")
                                                    newFFor = "=" + strX;
                                                else
                                                    newFFor += "+" + strX;
                                            }
                                        }
                                        // Only cells that referenced the deleted row are
                                        // rewritten; the rebuilt text starts with "=" so Excel
                                        // treats it as a formula again.
                                        if (toChange)
                                        {
                                            rg.Value2 = newFFor;
                                            // When every term was removed the cell is left empty
                                            // and is reformatted as a plain Decimal input cell,
                                            // since it no longer sums anything.
                                            if (newFFor == "")
                                            {
                                                TableCell tc = new TableCell();
                                                tc.Formula = "";
                                                tc.TableFormat = "Decimal";
                                                LayoutTaxonomy lt = new LayoutTaxonomy(lytDet);
                                                lt.FormatRange(tc, ref rg, true);
                                            }
                                        }
                                    }
                                }
                            }

                            // Children are the rows directly below with a larger indent in the
                            // placeholder column. Example: the deleted row has indent 2 and the
                            // following rows have 4, 4, 2, so two rows go and the scan stops at
                            // the 2.
                            int indLvlTodel = Convert.ToInt32(ws.get_Range(plcPrim.StartCol + rowToDelete, Type.Missing).IndentLevel);
                            for (int k = rowToDelete + 1; k <= lytDet.TablePlaceholder.EndRow; k++)
                            {
                                int indLvl = Convert.ToInt32(ws.get_Range(plcPrim.StartCol + k, Type.Missing).IndentLevel);
                                if (indLvlTodel < indLvl)
                                {
                                    lytbl.DeleteRowsFromTable(1, ref ws, k, lytDet.TablePlaceholder.StartCol, false);
                                    // After a delete the next row moves up into k, so k is stepped
                                    // back to check the same index again.
                                    k = k - 1;
                                    deletedRow += 1;
                                }
                                else break;
                            }

                            // The item's own row is deleted after its children; the children lie
                            // below it, so rowToDelete still points at the item.
                            lytbl.DeleteRowsFromTable(1, ref ws, rowToDelete, lytDet.TablePlaceholder.StartCol, false);
                            deletedRow += 1;
                        }
                    }
                }
                // EndRow is reduced by the total removed before the layout is re-read from its
                // coordinates, so the refreshed details cover only the remaining rows.
                lytDet.EndRow -= deletedRow;

                // Layout details are recomputed from the sheet and then reformatted, because
                // deletions shift rows inside the table.
                lytbl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDet, true);
                lytbl.ReFormatLayout(lytDet, ref ws);
            }
            else
            {
                // Column branch: same steps as the row branch but over columns, with children
                // identified by indent in the placeholder's start row.
                bool toDelLastEmptyCol = false;
                bool isSCE = false;
                string last = "";


                // On this sheet the first empty header cell in the #PRIM# start row is remembered
                // as last; it is used after deletion to shift a cell in the row above the table.
                if (ws.Name == "Statement of Changes in Equity")
                {
                    isSCE = true;
                    for (int l = plcPrim.StartCol.Asc(); l <= plcPrim.EndCol.Asc(); l++)
                    {
                        if (ws.get_Range(l.Chr() + plcPrim.StartRow, Type.Missing).Value2 == null)
                        {
                            last = l.Chr();
                            break;
                        }
                    }
                }

                // Counts columns already deleted, shifting later matches left in the same way
                // deletedRow shifts rows.
                int deletedCol = 0;
                System.Array objVal = CommonData.ReadAllValues(ws.get_Range(lytDet.TablePlaceholder.StartCol + topPriRow,
                    lytDet.TablePlaceholder.EndCol + topPriRow));
                for (int i = 1; i <= objVal.Length; i++)
                {
                    // The key row is read as one row, so values are indexed as (1, column).
                    object objValue = objVal.GetValue(1, i);
                    if (objValue != null)
                    {
                        string strVal = objValue.ToString();
                        if (strVal == prStr)
                        {
                            // Current letter of the matched column. Example: StartCol "C", i = 3,
                            // no prior deletions gives "E"; after one deletion it is "D".
                            string prevCol = (lytDet.TablePlaceholder.StartCol.Asc() + (i - 1) - deletedCol).Chr();

                            for (int jRow = lytDet.TablePlaceholder.StartRow;
                                jRow <= lytDet.TablePlaceholder.EndRow;
                                jRow++)
                            {
                                for (int iCol = lytDet.TablePlaceholder.StartCol.Asc();
                                    iCol <= lytDet.TablePlaceholder.EndCol.Asc();
                                    iCol++)
                                {
                                    Excel.Range rg = ws.get_Range((iCol).Chr() + jRow, Type.Missing);
                                    string formula = "";
                                    try { formula = rg.Formula.ToString(); }
                                    catch { }
                                    if (formula.StartsWith("="))
                                    {
                                        formula = formula.Trim('=');
                                        string[] Arrr = formula.Split('+');
                                        string newFFor = "";
                                        bool toChange = false;
                                        foreach (string strX in Arrr)
                                        {
                                            if (strX == "") continue;
                                            // Drops formula terms whose column equals the deleted
                                            // column; other terms are rejoined with "+".
                                            if (prevCol == strX.GetColumnFromCellAddress())
                                            {
                                                toChange = true;
                                            }
                                            else
                                            {
                                                if (newFFor == "")
                                                    newFFor = "=" + strX;
                                                else
                                                    newFFor += "+" + strX;
                                            }
                                        }
                                        if (toChange)
                                        {
                                            rg.Value2 = newFFor;
                                            if (newFFor == "")
                                            {
                                                TableCell tc = new TableCell();
                                                tc.Formula = "";
                                                tc.TableFormat = "Decimal";
                                                LayoutTaxonomy lt = new LayoutTaxonomy(lytDet);
                                                // Same empty-cell reformat as in the row branch, but
                                                // FormatRange is called with false here.
                                                lt.FormatRange(tc, ref rg, false);
                                            }
                                        }
                                    }
                                }
                            }

                            // Children are the columns directly to the right whose indent in the
                            // placeholder start row is larger than the deleted column's indent.
                            int indLvlTodel = Convert.ToInt32(ws.get_Range(prevCol + plcPrim.StartRow, Type.Missing).IndentLevel);
                            for (int k = prevCol.Asc() + 1; k <= lytDet.TablePlaceholder.EndCol.Asc(); k++)
                            {
                                int indLvl = Convert.ToInt32(ws.get_Range(Classes.ExtensionMethods.Chr(k) + plcPrim.StartRow, Type.Missing).IndentLevel);
                                if (indLvlTodel < indLvl)
                                {
                                    lytbl.DeleteColumnsFromTable(1, ref ws, lytDet.TablePlaceholder.StartRow, Classes.ExtensionMethods.Chr(k), false);
                                    // The next column shifts left into k after a delete, so k is
                                    // stepped back to recheck it.
                                    k = k - 1;
                                    deletedCol += 1;
                                }
                                else break;
                            }

                            // The trailing cell is shifted only when the deleted column lay left
                            // of the first empty header column found earlier.
                            if (isSCE && (prevCol).Asc() < last.Asc()) toDelLastEmptyCol = true;


                            lytbl.DeleteColumnsFromTable(1, ref ws, lytDet.TablePlaceholder.StartRow, prevCol, false);
                            deletedCol += 1;
                        }
                    }
                }
                // Example: EndCol "H" with 2 columns deleted becomes "F".
                lytDet.EndCol = (lytDet.EndCol.Asc() - deletedCol).Chr();

                lytbl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDet, true);
                lytbl.ReFormatLayout(lytDet, ref ws);

                if (toDelLastEmptyCol)
                {
                    // Deletes the single cell at column last in the row above the table's actual
                    // start and shifts cells left; this is the reverse of the insert
                    // AddNewElementToSheet makes on this sheet.
                    ws.get_Range(last + (lytDet.GetActualStartRow() - 1), Type.Missing).Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
                }
            }
        }
        #endregion

        #region "Add to layout"

        /// <summary>
        /// Adds the new element itearm as a lineitem to the sheet
        /// </summary>
        public void AddNewElementToSheet(TaxonomyViewer.NewElement nelRet, string labelRole, string origHref,
                bool toDoCalculation, bool toDoSibling, bool OverridePos)
        {
            // Collects href, label role and label text for the item being added; only its role and
            // label depend on the branch below.
            PrimaryElement prEle = new PrimaryElement();
            TaxonomyViewer.NewElement NelRetX = nelRet;

            // Only primary elements can become line items; any other element type is refused
            // before the sheet is touched.
            if (NelRetX.ElType != "PrimaryElement")
            {
                MessageBox.Show(LngLbl.Get("Currently selected element is not an lineitem"));
                return;
            }

            #region "get primary element full with role"

            // With no role given, the standard label is the default; if the element has more than
            // one label the user picks one, and cancelling (an empty SelectedLabel) adds nothing.
            if (labelRole == null || labelRole == "")
            {
                prEle.ElHref = NelRetX.ElHref;
                string selLabel;
                if (TaxonomyManaging.language == "ar")
                {
                    selLabel = NelRetX.ArabicLabels["http://www.xbrl.org/2003/role/label"];
                    if (NelRetX.ArabicLabels.Count > 1)
                    {
                        SelectLabel selLbl = new SelectLabel(NelRetX.ArabicLabels);
                        selLbl.ShowDialog();
                        if (SelectLabel.SelectedLabel == "") return;
                        selLabel = SelectLabel.SelectedLabel;
                    }
                    // The chosen text is mapped back to its role by reverse lookup, so identical
                    // texts under different roles resolve to the first key found.
                    foreach (string key in NelRetX.ArabicLabels.Keys)
                    {
                        if (NelRetX.ArabicLabels[key] == selLabel)
                        {
                            prEle.LabelRole = key;
                            prEle.LabelValue = selLabel;
                            break;
                        }
                    }
                }
                else
                {
                    selLabel = NelRetX.Labels["http://www.xbrl.org/2003/role/label"];
                    if (NelRetX.Labels.Count > 1)
                    {
                        SelectLabel selLbl = new SelectLabel(NelRetX.Labels);
                        selLbl.ShowDialog();
                        if (SelectLabel.SelectedLabel == "") return;
                        selLabel = SelectLabel.SelectedLabel;
                    }
                    foreach (string key in NelRetX.Labels.Keys)
                    {
                        if (NelRetX.Labels[key] == selLabel)
                        {
                            prEle.LabelRole = key;
                            prEle.LabelValue = selLabel;
                            break;
                        }
                    }
                }
            }
            else
            {
                // With a role given, the caller's origHref and role are used directly and the
                // label text is looked up by that role.
                prEle.ElHref = origHref;
                prEle.LabelRole = labelRole;
                if (TaxonomyManaging.language == "ar")
                    prEle.LabelValue = NelRetX.ArabicLabels[labelRole];
                else
                    prEle.LabelValue = NelRetX.Labels[labelRole];
            }

            #endregion

            #region "Get the placeholders and layout details for active cell "

            // The active cell is the insertion anchor; its row and column letter may be adjusted
            // by the placeholder lookup below.
            Excel.Range r = CommonData._WORKBOOK.Application.ActiveCell;
            int rowAfter = r.Row;
            string colAfter = r.Column.Chr();

            Excel.Worksheet objWS = (Excel.Worksheet)r.Worksheet;


            // Non-iFile sheets are ignored without any message.
            if (!SheetEditorBL.IsiFileSheet(objWS.Name)) return;


            LayoutEditorBL lytM = new LayoutEditorBL();
            Placeholder objPh = null;
            LayoutDetails objLytDet = null;

            // Resolves the layout and placeholder under the anchor and may move colAfter and
            // rowAfter by ref; a rowAfter of 0 means the cell is outside any layout.
            if (!RightClickPopup.GetPlaceholderLayoutForActiveCell(ref colAfter, ref rowAfter, ref objPh, ref objLytDet))
            {
                MessageBox.Show(LngLbl.Get("Invalid Cell or Sheet")); return;
            }
            if (rowAfter == 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell that is part of layout")); return;
            }
            // New items may only be anchored on a primary element label cell.
            if (objPh.PlaceholderId != "#PRIM#")
            {
                MessageBox.Show(LngLbl.Get("Please select a Cell in Primary placeholder only")); return;
            }
            #endregion

            #region "BL declaration and prim el details for curr cell"

            LayoutTaxonomy ltxx = new LayoutTaxonomy(objLytDet);

            // Gathers the primary elements already in the layout along the placeholder's
            // orientation, for the duplicate check below.
            List<PrimaryElement> priEls = null;
            if (objLytDet.IsPlaceholderVertical(objPh))
            {
                priEls = ltxx.GetLeftPrimaryElements(ref objWS, objPh);
            }
            if (objLytDet.IsPlaceholderHorizontal(objPh))
            {
                priEls = ltxx.GetTopPrimaryElements(ref objWS, objPh);
            }
            // A duplicate is the same href with the same label role; the same href under another
            // role may be added again.
            foreach (PrimaryElement PEle in priEls)
            {
                PrimaryElement PEleFound =
                    ltxx.FindPrimaryElementByHref(PEle, prEle.ElHref, prEle.LabelRole);
                if (PEleFound != null)
                {
                    if (PEleFound.LabelRole == prEle.LabelRole)
                    {
                        MessageBox.Show(LngLbl.Get("This element is already added in the current layout"));
                        return;
                    }
                }
            }
            #endregion

            bool isVertiCal = false;
            bool toBeAddedToCalc = false;

            // The cell just outside the table (the column after EndCol, or the row after EndRow)
            // holding NewElementKey marks a user-added item; new items get this marker further
            // down.
            if (objLytDet.IsPlaceholderVertical(objPh))
            {
                isVertiCal = true;
                object objV = objWS.get_Range((objLytDet.EndCol.Asc() + 1).Chr() + rowAfter, Type.Missing).Value2;
                if (objV != null && objV.ToString() == TextData.NewElementKey)
                    toBeAddedToCalc = true;
            }
            else
            {
                isVertiCal = false;
                object objV = objWS.get_Range(colAfter + (objLytDet.EndRow + 1), Type.Missing).Value2;
                if (objV != null && objV.ToString() == TextData.NewElementKey)
                    toBeAddedToCalc = true;
            }

            // The anchor's primary element is kept for the calculation step, which checks whether
            // a sum can be built on it.
            PrimaryElement PrimEl = Project.GetPlaceholderValue.GetPrimaryElementForCell(colAfter, rowAfter, ref objWS, ref objLytDet, objPh);

            // Siblings can only be added next to items that do not carry the user-added marker.
            if (toBeAddedToCalc && toDoSibling)
            {
                MessageBox.Show(LngLbl.Get("Cannot 'add as sibling' to user added lineitems") + Environment.NewLine +
                    LngLbl.Get("User can 'add as sibling' only to existing lineitems"));
                return;
            }

            #region "Unlock Sheet,Add to layout,Insert into layout and also insert to correct parent based on custom or not"

            // The workbook is unprotected and the sheets unlocked before rows or columns are
            // inserted, and both are restored at the end of the method.
            Startup objEXL = new Startup();
            Startup.UnProtect();
            objEXL.UnlockAllSheets(objWS.Name);


            // True inserts the new row or column after the anchor; false inserts it at the
            // anchor's position and pushes the anchor on by one.
            bool toInsertWhenSameRow = true;
            // if there is a calc for any new inserted lineitem on the row or column where new element is about to be added. So the same should get added as well
            if (isVertiCal)
            {
                List<CalcCell> objCls = CalcCell.GetCalculationCells(objWS.get_Range(objLytDet.TablePlaceholder.StartCol + rowAfter, Type.Missing));
                if (objCls != null && objCls.Count > 0)
                {
                    // If the first calculation cell of the anchor's row lies above the anchor, the
                    // new row goes in before the anchor rather than after it.
                    if (objCls[0].Row < rowAfter)
                    {
                        toInsertWhenSameRow = false;
                    }
                }
            }
            else
            {
                List<CalcCell> objCls = CalcCell.GetCalculationCells(objWS.get_Range(colAfter + objLytDet.TablePlaceholder.StartRow, Type.Missing));
                if (objCls != null && objCls.Count > 0)
                {
                    if (objCls[0].Column.Asc() < colAfter.Asc())
                    {
                        toInsertWhenSameRow = false;
                    }
                }
            }

            // Only one of these is set, depending on orientation, and later code reads the
            // matching one.
            int newRow = -1;
            string newCol = "";

            if (isVertiCal)
            {
                #region "Add To layout vertical tables"

                {
                    // At the first table row there is no row above to act as a parent or sibling,
                    // so both options are refused there.
                    if (OverridePos || toDoSibling)
                    {
                        if (rowAfter == objLytDet.TablePlaceholder.StartRow)
                        {
                            MessageBox.Show(LngLbl.Get("Cannot override position or add sibling here"));
                            return;
                        }
                    }
                    // Siblings always go in at the anchor's position, at its indent level.
                    if (toDoSibling) toInsertWhenSameRow = false;

                    if (OverridePos)
                    {
                        // Parent is the nearest row above with a smaller indent. Example: anchor
                        // indent 4 and rows above with indents 4, 4, 2 give the indent-2 row; no
                        // such row means the position cannot be overridden.
                        int parentRow = -1;
                        int currInd = Convert.ToInt32(objWS.get_Range(objPh.StartCol + rowAfter, Type.Missing).IndentLevel);
                        for (int i = rowAfter - 1; i >= objPh.StartRow; i--)
                        {
                            int ind = Convert.ToInt32(objWS.get_Range(objPh.StartCol + i, Type.Missing).IndentLevel);
                            if (currInd > ind)
                            {
                                parentRow = i;
                                break;
                            }
                        }
                        if (parentRow == -1)
                        {
                            MessageBox.Show(LngLbl.Get("Cannot override position here"));
                            return;
                        }

                        // Choices are the non-empty rows between the parent and the anchor at the
                        // anchor's indent, listed as "row - label" for the position dialog.
                        List<string> sameLevelRows = new List<string>();
                        for (int i = parentRow + 1; i <= rowAfter; i++)
                        {
                            object objVal = objWS.get_Range(objPh.StartCol + i, Type.Missing).Value2;
                            if (objVal != null)
                            {
                                int ind = Convert.ToInt32(objWS.get_Range(objPh.StartCol + i, Type.Missing).IndentLevel);
                                if (ind == currInd) sameLevelRows.Add(i + " - " + objVal.ToString());
                            }
                        }

                        int selRow = -1;
                        RowPositionOrder posOrder = new RowPositionOrder(sameLevelRows, prEle.LabelValue, true);
                        posOrder.ShowDialog();
                        selRow = posOrder.RowNo;

                        // Ancestors of the chosen position: walking upward, the first row found at
                        // each smaller indent level is recorded. If any ancestor has the new
                        // element's href, inserting here would make it its own ancestor.
                        List<int> levels = new List<int>();
                        List<string> parentRows = new List<string>();

                        int latestInd = Convert.ToInt32(objWS.get_Range(objPh.StartCol + selRow, Type.Missing).IndentLevel);
                        for (int i = selRow - 1; i >= objLytDet.TablePlaceholder.StartRow; i--)
                        {
                            int ind = Convert.ToInt32(objWS.get_Range(objPh.StartCol + i, Type.Missing).IndentLevel);
                            if (ind < latestInd)
                            {
                                if (!levels.Contains(ind))
                                {
                                    parentRows.Add(objWS.get_Range(objLytDet.GetLeftPrimaryCol() + i, Type.Missing).Value2.ToString());
                                    levels.Add(ind);
                                }
                            }
                        }

                        foreach (string strPrimEl in parentRows)
                        {
                            PrimaryElement primEl = new PrimaryElement();
                            primEl.SetElHrfLabRol(strPrimEl);
                            if (primEl.ElHref == prEle.ElHref)
                            {
                                MessageBox.Show(LngLbl.Get("Cannot add the new element here because it creates cyclic parent-child relationship for elemetn at row ") + rowAfter);
                                return;
                            }
                        }

                        // Inserts before the chosen row, so the new item takes selRow; the chosen
                        // row is at or above the anchor, which therefore moves down by one.
                        if (!lytM.AddRowsToTable(1, true, ref objWS, selRow, colAfter, true))
                        {
                            MessageBox.Show(LngLbl.Get("Error adding row to the layout table"));
                            return;
                        }
                        newRow = selRow;
                        rowAfter += 1;
                    }
                    else
                    {
                        List<int> levels = new List<int>();
                        List<string> parentRows = new List<string>();

                        int latestInd = Convert.ToInt32(objWS.get_Range(objPh.StartCol + rowAfter, Type.Missing).IndentLevel);
                        int startRow = -1;
                        // For a sibling the anchor is a peer, so the ancestor scan starts above
                        // it; otherwise the anchor is the parent and is checked too.
                        if (toDoSibling) startRow = rowAfter - 1;
                        else
                        {
                            parentRows.Add(objWS.get_Range(objLytDet.GetLeftPrimaryCol() + rowAfter, Type.Missing).Value2.ToString());
                            startRow = rowAfter;
                        }

                        // The anchor row has indent equal to latestInd, so the scan never adds it
                        // a second time.
                        for (int i = startRow; i >= objLytDet.TablePlaceholder.StartRow; i--)
                        {
                            int ind = Convert.ToInt32(objWS.get_Range(objPh.StartCol + i, Type.Missing).IndentLevel);
                            if (ind < latestInd)
                            {
                                if (!levels.Contains(ind))
                                {
                                    parentRows.Add(objWS.get_Range(objLytDet.GetLeftPrimaryCol() + i, Type.Missing).Value2.ToString());
                                    levels.Add(ind);
                                }
                            }
                        }
                        foreach (string strPrimEl in parentRows)
                        {
                            PrimaryElement primEl = new PrimaryElement();
                            primEl.SetElHrfLabRol(strPrimEl);
                            if (primEl.ElHref == prEle.ElHref)
                            {
                                MessageBox.Show(LngLbl.Get("Cannot add the new element here because it creates cyclic parent-child relationship for element at row ") + rowAfter);
                                return;
                            }
                        }

                        // The second argument is true when inserting before the anchor, matching
                        // the newRow and rowAfter bookkeeping below.
                        if (!lytM.AddRowsToTable(1, !toInsertWhenSameRow, ref objWS, rowAfter, colAfter, true))
                        {
                            MessageBox.Show(LngLbl.Get("Error adding row to the layout table"));
                            return;
                        }
                        if (toInsertWhenSameRow) newRow = rowAfter + 1;
                        else
                        {
                            newRow = rowAfter;
                            rowAfter += 1;
                        }
                    }

                    // Writes the visible label into the placeholder column and the href-role key
                    // into the hidden left primary column; deletion later matches on that key.
                    objWS.get_Range(objPh.StartCol + newRow, Type.Missing).Value2 = prEle.LabelValue;
                    objWS.get_Range(objLytDet.GetLeftPrimaryCol() + newRow, Type.Missing).Value2 = prEle.GetElHrfLabRol();

                    // Indent comes from the anchor's current row: a child gets two more levels, a
                    // sibling the same level. Example: anchor indent 2 gives a child indent 4.
                    int indValue = Convert.ToInt32(objWS.get_Range(objPh.StartCol + rowAfter, Type.Missing).IndentLevel);
                    if (!toDoSibling) indValue += 2;

                    objWS.get_Range(objPh.StartCol + newRow, Type.Missing).IndentLevel = indValue;

                    // Marks the new row as user-added in the column just after the layout's end;
                    // the check near the top of this method reads this marker.
                    objWS.get_Range((objLytDet.EndCol.Asc() + 1).Chr() + newRow, Type.Missing).Value2 = TextData.NewElementKey;
                    // The new row is formatted across every table column from the element's own
                    // table cell details.
                    TableCell tCOld = prEle.GetTableCellDetail();
                    for (int i = objLytDet.TablePlaceholder.StartCol.Asc();
                        i <= objLytDet.TablePlaceholder.EndCol.Asc();
                        i++)
                    {
                        Excel.Range rg = objWS.get_Range(i.Chr() + newRow, Type.Missing);
                        ltxx.FormatRange(tCOld, ref rg, false);
                    }
                    // If start or end date placeholders run vertically, the anchor row's formula
                    // text is copied into the new row and the cell is locked; any read failure is
                    // ignored and leaves that cell unchanged.
                    Placeholder objPhStdt = objLytDet.GetPrecedencePlaceholder("#STDT#");
                    Placeholder objPhEndt = objLytDet.GetPrecedencePlaceholder("#ENDT#");
                    if (objPhStdt != null && objLytDet.IsPlaceholderVertical(objPhStdt))
                    {
                        Excel.Range rg = objWS.get_Range(objPhStdt.StartCol + newRow, Type.Missing);
                        rg.Locked = true;
                        try
                        {
                            rg.Value2 = objWS.get_Range(objPhStdt.StartCol + rowAfter, Type.Missing).Formula.ToString();
                        }
                        catch { }
                    }
                    if (objPhEndt != null && objLytDet.IsPlaceholderVertical(objPhEndt))
                    {
                        Excel.Range rg = objWS.get_Range(objPhEndt.StartCol + newRow, Type.Missing);
                        rg.Locked = true;
                        try
                        {
                            rg.Value2 = objWS.get_Range(objPhEndt.StartCol + rowAfter, Type.Missing).Formula.ToString();
                        }
                        catch { }
                    }
                }
                #endregion
            }

            else
            {
                #region "Add To layout horizontal tables"

                {
                    // Column layout: same steps as for rows, but on columns, with the header row
                    // holding the labels.
                    if (toDoSibling) toInsertWhenSameRow = false;

                    if (OverridePos)
                    {
                        // Choices are every non-empty header cell from the placeholder's start
                        // column to the anchor, without the indent filter used for rows.
                        List<string> sameLevelCols = new List<string>();
                        for (int i = objPh.StartCol.Asc(); i <= colAfter.Asc(); i++)
                        {
                            object objVal = objWS.get_Range(i.Chr() + objPh.StartRow, Type.Missing).Value2;
                            if (objVal != null)
                            {
                                sameLevelCols.Add(i.Chr() + " - " + objVal.ToString());
                            }
                        }

                        string selCol = "";
                        RowPositionOrder posOrder = new RowPositionOrder(sameLevelCols, prEle.LabelValue, false);
                        posOrder.ShowDialog();
                        selCol = posOrder.ColName;

                        // Inserts before the chosen column, so the new item takes selCol and the
                        // anchor shifts one letter right, for example "F" to "G".
                        if (!lytM.AddColumnsToTable(1, true, ref objWS, rowAfter, selCol, true))
                        {
                            MessageBox.Show(LngLbl.Get("Error adding column to the layout table"));
                            return;
                        }
                        newCol = selCol;
                        colAfter = (colAfter.Asc() + 1).Chr();
                    }
                    else
                    {
                        // As with rows, the second argument is true when inserting before the
                        // anchor.
                        if (!lytM.AddColumnsToTable(1, !toInsertWhenSameRow, ref objWS, rowAfter, colAfter, true))
                        {
                            MessageBox.Show(LngLbl.Get("Error adding column to the layout table"));
                            return;
                        }

                        if (toInsertWhenSameRow) newCol = (colAfter.Asc() + 1).Chr();
                        else
                        {
                            newCol = colAfter;
                            colAfter = (colAfter.Asc() + 1).Chr();
                        }
                    }

                    // The label goes in the placeholder's start row and the href-role key in the
                    // top primary row.
                    objWS.get_Range(newCol + objPh.StartRow, Type.Missing).Value2 = prEle.LabelValue;
                    objWS.get_Range(newCol + objLytDet.GetTopPrimaryRow(), Type.Missing).Value2 = prEle.GetElHrfLabRol();

                    // The user-added marker sits in the row just below the layout's end.
                    objWS.get_Range(newCol + (objLytDet.EndRow + 1), Type.Missing).Value2 = TextData.NewElementKey;

                    TableCell tCOld = prEle.GetTableCellDetail();
                    for (int i = objLytDet.TablePlaceholder.StartRow;
                        i <= objLytDet.TablePlaceholder.EndRow;
                        i++)
                    {
                        Excel.Range rg = objWS.get_Range(newCol + i, Type.Missing);
                        ltxx.FormatRange(tCOld, ref rg, false);
                    }

                    Placeholder objPhStdt = objLytDet.GetPrecedencePlaceholder("#STDT#");
                    Placeholder objPhEndt = objLytDet.GetPrecedencePlaceholder("#ENDT#");
                    // Date placeholder formulas are copied from the anchor column, which colAfter
                    // now points to after any shift.
                    if (objPhStdt != null && objLytDet.IsPlaceholderHorizontal(objPhStdt))
                    {
                        Excel.Range rg = objWS.get_Range(newCol + objPhStdt.StartRow, Type.Missing);
                        rg.Locked = true;
                        try
                        {
                            rg.Value2 = objWS.get_Range(colAfter + objPhStdt.StartRow, Type.Missing).Formula.ToString();
                        }
                        catch { }
                    }
                    if (objPhEndt != null && objLytDet.IsPlaceholderHorizontal(objPhEndt))
                    {
                        Excel.Range rg = objWS.get_Range(newCol + objPhEndt.StartRow, Type.Missing);
                        rg.Locked = true;
                        try
                        {
                            rg.Value2 = objWS.get_Range(colAfter + objPhEndt.StartRow, Type.Missing).Formula.ToString();
                        }
                        catch { }
                    }

                    // On this sheet the first empty header cell is found again, and when the
                    // anchor lies left of it a cell in the row above the table is shifted right;
                    // deletion reverses this shift.
                    if (objWS.Name == "Statement of Changes in Equity")
                    {
                        string last = "";
                        for (int l = objPh.StartCol.Asc(); l <= objPh.EndCol.Asc(); l++)
                        {
                            if (objWS.get_Range(l.Chr() + objPh.StartRow, Type.Missing).Value2 == null)
                            {
                                last = l.Chr();
                                break;
                            }
                        }

                        if (colAfter.Asc() < last.Asc())
                        {
                            objWS.get_Range(last + (objLytDet.GetActualStartRow() - 1), Type.Missing).Insert(Excel.XlInsertShiftDirection.xlShiftToRight, true);

                        }
                    }
                }

                #endregion
            }

            #region "Add Calculation relationships"

            // The calculation step adds the new item into the anchor's sum; if the types are
            // incompatible the item stays in the layout without a formula.
            if (toDoCalculation)
            {
                TaxonomyManaging TXMng = new TaxonomyManaging();
                bool addtoCalc = false;
                bool toNegate = false;

                XsdElement eleDet = null;
                TaxonomyViewer.NewElement nelRetLoc = null;

                // User-created anchors are looked up in the element list, all others in the
                // taxonomy; both supply data type, balance type and abstract status.
                if (NewElementExtensionMethods.IsHrefNewElement(PrimEl.ElHref))
                {
                    TaxonomyViewer.NewElementRep NER = new TaxonomyViewer.NewElementRep();

                    nelRetLoc = NER.GetNewElementDetailsByHref(PrimEl.ElHref);

                    // Abstract anchors cannot hold a sum, so no formula is added, but the new line
                    // item itself remains in place.
                    if (nelRetLoc.ElType == "AbstractPrimaryElement")
                    {
                        MessageBox.Show(LngLbl.Get("Cannot add calculation relationship to abstract element"));
                        addtoCalc = false;
                    }
                    else
                    {
                        SetToAddCalcToSub(nelRetLoc.DataType, nelRetLoc.BalanceType, NelRetX.DataType,
                                            NelRetX.BalanceType, ref addtoCalc, ref toNegate);
                    }
                }
                else
                {
                    eleDet = TXMng.GetElementDetailByHref(PrimEl.ElHref);
                    if (eleDet.IsAbstract)
                    {
                        MessageBox.Show(LngLbl.Get("Cannot add calculation relationship to abstract element"));
                        addtoCalc = false;
                    }
                    else
                    {
                        SetToAddCalcToSub(eleDet.Type, eleDet.Balance, NelRetX.DataType,
                            NelRetX.BalanceType, ref addtoCalc, ref toNegate);
                    }
                }

                // When the balance types differ, a negative-value comment is attached to the new
                // item's label cell.
                if (toNegate)
                {
                    Excel.Range rg = null;

                    if (objLytDet.IsPlaceholderVertical(objPh))
                    {
                        rg = objWS.get_Range(objPh.StartCol + newRow, Type.Missing);
                    }
                    else
                    {
                        rg = objWS.get_Range(newCol + objPh.StartRow, Type.Missing);
                    }
                    CommentData.AddNegativeValueComment(ref rg);
                }

                #region "Add Calc format for the cells. if no relation possible then make it a regular element no need to create issues"

                if (addtoCalc)
                {
                    // Cycle check: the calculation arcs on the sheet are walked for the anchor's
                    // href, and the new element's href must not appear in what is collected.
                    List<CalculationArc> objCalcArcs = ltxx.GetCalculationArcs(ref objWS, true);
                    if (isVertiCal)
                    {
                        string currentPRimElhRfWithRole = objWS.get_Range(objLytDet.GetLeftPrimaryCol() + rowAfter, Type.Missing).Value2.ToString();
                        PrimaryElement prCurr = new PrimaryElement();
                        prCurr.SetElHrfLabRol(currentPRimElhRfWithRole);       // previously added one

                        List<string> linea = new List<string>();
                        // The loop stops at an arc starting from the anchor itself; for other arcs
                        // FindCalculationArcFor adds what it finds to linea.
                        foreach (CalculationArc cA in objCalcArcs)
                        {
                            CalculationArc ca = cA;
                            if (ca.FromHref == prCurr.ElHref)
                            {
                                linea.Add(ca.FromHref);
                                break;
                            }
                            ltxx.FindCalculationArcFor(ca, prCurr.ElHref, ref linea, objCalcArcs);
                        }
                        if (!linea.Contains(prCurr.ElHref))
                        {
                            linea.Add(prCurr.ElHref);
                        }
                        currentPRimElhRfWithRole = objWS.get_Range(objLytDet.GetLeftPrimaryCol() + newRow, Type.Missing).Value2.ToString();
                        prCurr.SetElHrfLabRol(currentPRimElhRfWithRole);

                        // If the new item is already part of the anchor's calculation chain, the
                        // row just inserted is removed again and the add is abandoned.
                        if (linea.Contains(prCurr.ElHref) )
                        {
                            lytM.DeleteRowsFromTable(1, ref objWS, newRow, objLytDet.TablePlaceholder.StartCol, true);
                            MessageBox.Show(LngLbl.Get("Add new lineitem failed because of cyclic calcuation with element at row ") + (rowAfter-1));
                            return;
                        }

                        // Appends the new row to the anchor's formula in each table column.
                        // Example: anchor "=1*C10" with new row 13 becomes "=1*C10+1*C13", or
                        // "=1*C10+-1*C13" when negated; an empty cell becomes "=1*C13".
                        for (int i = objLytDet.TablePlaceholder.StartCol.Asc();
                            i <= objLytDet.TablePlaceholder.EndCol.Asc();
                            i++)
                        {
                            string currForm = "";
                            try { currForm = objWS.get_Range(i.Chr() + rowAfter, Type.Missing).Formula.ToString(); }
                            catch { }
                            if (currForm.StartsWith("="))
                            {
                                currForm = currForm + "+" + (toNegate ? "-1*" : "1*") +
                                    i.Chr() + newRow;
                            }
                            else
                            {
                                currForm = "=" + (toNegate ? "-1*" : "1*") + i.Chr() + newRow;
                            }
                            // The text starts with "=" so Excel stores it as a formula; the cell
                            // is then locked and shaded with colour index 37 to mark it as
                            // calculated.
                            objWS.get_Range(i.Chr() + rowAfter, Type.Missing).Value2 = currForm;
                            objWS.get_Range(i.Chr() + rowAfter, Type.Missing).Locked = true;
                            objWS.get_Range(i.Chr() + rowAfter, Type.Missing).Interior.ColorIndex = 37;
                        }
                    }
                    else
                    {
                        // Column version of the same cycle check, keyed on the top primary row.
                        string currentPRimElhRfWithRole = objWS.get_Range(colAfter + objLytDet.GetTopPrimaryRow(), Type.Missing).Value2.ToString();
                        PrimaryElement prCurr = new PrimaryElement();
                        prCurr.SetElHrfLabRol(currentPRimElhRfWithRole);       // previously added one

                        List<string> linea = new List<string>();
                        foreach (CalculationArc cA in objCalcArcs)
                        {
                            CalculationArc ca = cA;
                            if (ca.FromHref == prCurr.ElHref)
                            {
                                linea.Add(ca.FromHref);
                                break;
                            }
                            ltxx.FindCalculationArcFor(ca, prCurr.ElHref, ref linea, objCalcArcs);
                        }
                        if (!linea.Contains(prCurr.ElHref))
                        {
                            linea.Add(prCurr.ElHref);
                        }
                        currentPRimElhRfWithRole = objWS.get_Range(newCol + objLytDet.GetTopPrimaryRow(), Type.Missing).Value2.ToString();
                        prCurr.SetElHrfLabRol(currentPRimElhRfWithRole);

                        // The column just inserted is removed again if the new item is already in
                        // the anchor's calculation chain.
                        if (linea.Contains(prCurr.ElHref))
                        {
                            lytM.DeleteColumnsFromTable(1, ref objWS, objLytDet.TablePlaceholder.StartRow, newCol, true);
                            MessageBox.Show(LngLbl.Get("Add new lineitem failed because of cyclic calcuation with element at column ") + colAfter);
                            return;
                        }

                        // Appends the new column to the anchor column's formula in each table row,
                        // using the same "+1*" or "+-1*" term format that deletion splits on.
                        for (int i = objLytDet.TablePlaceholder.StartRow;
                            i <= objLytDet.TablePlaceholder.EndRow;
                            i++)
                        {
                            string formula = "";
                            try
                            {
                                formula = objWS.get_Range("" + colAfter + i, Type.Missing).Formula.ToString();
                            }
                            catch { }
                            if (formula.StartsWith("="))
                            {
                                formula = formula + "+" + (toNegate ? "-1*" : "1*") + newCol + i;
                            }
                            else
                            {
                                formula = "=" + (toNegate ? "-1*" : "1*") + newCol + i;
                            }
                            objWS.get_Range("" + colAfter + i, Type.Missing).Value2 = formula;
                            objWS.get_Range("" + colAfter + i, Type.Missing).Locked = true;

                            objWS.get_Range("" + colAfter + i, Type.Missing).Interior.ColorIndex = 37;
                        }
                    }
                }
                #endregion


            }
            #endregion

            // Sheets are relocked and the workbook protected again, undoing the unlock made before
            // the insert.
            objEXL.LockAllSheets(objWS.Name);
            Startup.Protect();
            MessageBox.Show(LngLbl.Get("New LineItem added to the sheet"));
            #endregion
        }

        #endregion

        #region "To decide which calc and negation to be used"

        /// <summary>
        /// Sets toAddCalc only when both data types are equal and one of the six listed numeric
        /// types. toSub is set true only when both balance types are non-empty and differ.
        /// Otherwise the ref flags are left untouched, so callers must pass them in as false.
        /// </summary>
        private void SetToAddCalcToSub(string currDataType, string currBalType,
            string newDataType, string newBalType, ref bool toAddCalc, ref bool toSub)
        {

            if (currDataType == newDataType &&
               (currDataType == "http://www.xbrl.org/2003/instance:monetaryItemType" ||
                currDataType == "http://www.xbrl.org/2003/instance:sharesItemType" ||
                currDataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType" ||
                currDataType == "http://www.xbrl.org/2003/instance:decimalItemType" ||
                currDataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType" ||
                currDataType == "http://www.xbrl.org/2003/instance:pureItemType"))
            {
                toAddCalc = true;
                // Example: current monetary credit with new monetary debit adds the item with a
                // minus sign; a missing balance on either side adds it with a plus sign.
                if (currBalType == newBalType || newBalType == null || newBalType == "" || currBalType == null || currBalType == "")
                    toSub = false;
                else
                    toSub = true;
            }

        }



        #endregion

    }
}
