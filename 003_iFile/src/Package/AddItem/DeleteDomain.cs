/*
 * Removes a domain value from a layout on an Excel worksheet and, if the user asks, also deletes
 * the domain's element from the element list. Delete reads the user's choice from the DeleteOption
 * dialog's static flags and asks for confirmation. It then unlocks the sheets, passes the layout
 * to DeleteDomainForLayout, locks the sheets again, and only after that calls
 * DeleteDomainFromSheet. DeleteDomainForLayout handles the table's left domain column and top
 * domain row separately. For each, CheckToDeleteBeforeDomainDelete decides whether matching rows
 * or columns are deleted or the domain is reset to "0" in every cell. DeleteDomainFromSheet keeps
 * the element while any searched sheet still refers to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using iFile.Classes;
using iFile.TaxonomyViewer;
using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package.AddItem
{
    class DeleteDomain
    {
        /// <summary>
        /// DeleteDomainForLayout uses this one instance to delete table rows and columns, re-read
        /// the layout's coordinates and reformat it.
        /// </summary>
        LayoutEditorBL lytbl = new LayoutEditorBL();

        /// <summary>
        /// Delete Domains
        /// </summary>
        /// <param name="domNel">NewElement of Domain versions</param>
        /// <param name="lyt">Present Layout Details</param>
        /// <param name="ws">Current WorkSheet</param>
        public  void Delete(NewElement domNel,string domLabel, LayoutDetails lyt, Worksheet ws)
        {
            // ShowDialog blocks until the dialog closes. Its constructor clears both static flags,
            // so a cancelled dialog leaves DelFrmCurrLyt false and the method returns without any
            // change.
            DeleteOption dOpt = new DeleteOption();
            dOpt.ShowDialog();
            bool DeleteFromLayout = DeleteOption.DelFrmCurrLyt;
            bool DeleteElement = DeleteOption.DelNewEl;
            
            if (DeleteFromLayout)
            {
                if (DeleteElement)
                {
                    // When both options are chosen, the prompt names both effects. Answering No
                    // returns before any sheet is touched.
                    if (MessageBox.Show(LngLbl.Get("Are you sure you want to delete domain '")+
                        domLabel + LngLbl.Get("' from current layout and delete the element from list as well ?")+
                        Environment.NewLine+LngLbl.Get("This Action cannot be reverted"), 
                        LngLbl.Get("Confirm Delete"), 
                        MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                        return;
                }
                else
                {
                    if (MessageBox.Show(LngLbl.Get("Are you sure you want to delete domain '") + domLabel 
                        + LngLbl.Get("' from current layout ?") + Environment.NewLine + LngLbl.Get("This Action cannot be reverted"),
                        LngLbl.Get("Confirm Delete"), 
                        MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                        return;
                }
            }
            else
                return;
            // The layout search key joins the parent dimension, the separator and the domain href.
            // Only cells that tie this domain to this dimension match inside the layout.
            string partialDomStr =  domNel.ParentDim +DomainElement.S_HycDimDom+ domNel.ElHref;
            Startup st = new Startup();
            // Sheets are unlocked for the layout edit because rows, columns and cell values are
            // rewritten. They are locked again before the result message appears.
            st.UnlockAllSheets(ws.Name);
            DeleteDomainForLayout(ref lyt, ref ws, partialDomStr, domNel.ParentDim);
            st.LockAllSheets(ws.Name);
            MessageBox.Show(LngLbl.Get("Domain deleted from the layout"));
            // The element is removed only after the layout edit, so cells that were deleted or
            // reset there no longer count as uses in the search that follows.
            if (DeleteElement)
            {
                DeleteDomainFromSheet(domNel);
            }
        }

        /// <summary>
        /// Deletes the element only when no searched sheet still refers to it. Otherwise it selects
        /// a cell tied to the first hit and reports that hit's address.
        /// </summary>
        public  void DeleteDomainFromSheet(NewElement domNel)
        {
            bool success = true;
            List<string> values = null;
            // Unlike the layout key, these keys leave out the parent dimension, so a reference
            // under any dimension blocks the deletion. The second key adds the S_DimCom suffix.
            string partialDimStr = DomainElement.S_HycDimDom + domNel.ElHref;
            string partialDimCom= DomainElement.S_HycDimDom + domNel.ElHref+DomainElement.S_DimCom;
            foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                // Sheets whose upper-cased names are in the locked list, and sheets that are not
                // iFile sheets, are not searched.
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;
                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;
                values = new List<string>();
                values = CommonData.FindStringInExcel(partialDimStr, ws,false);
                // The first sheet with a hit stops the search, and values keeps that sheet's hits
                // for the report below.
                if (values != null && values.Count > 0)
                {
                    success = false;
                    break;
                }
                values = CommonData.FindStringInExcel(partialDimCom, ws, false);
                if (values != null && values.Count > 0)
                {
                    success = false;
                    break;
                }
            }
            if (success == false)
            {
                try
                {
                    // Each hit is read as a sheet name, then '!', then a cell address. Colons are
                    // stripped from the address before it is used as a range.
                    string[] cellDetails = values[0].Split('!');
                    Worksheet ws = CommonData._WORKBOOK.Sheets[cellDetails[0]] as Worksheet;
                    Range r = ws.get_Range(cellDetails[1].Replace(":", ""));
                    LayoutEditorBL lEdBL = new LayoutEditorBL();
                    SheetEditorBL sEdBL = new SheetEditorBL();
                    SheetDetails sDet = sEdBL.GetSheetDetails(ws.Name, true, true);
                    LayoutDetails lyt = lEdBL.GetLayoutForCell(r.Column.Chr(), r.Row, ref sDet.Layouts);
                    // A hit in the left domain column selects the table's first column on that
                    // row. A hit in the top domain row selects the table's first row in that
                    // column. Any other hit selects the cell itself.
                    if (r.Column.Chr() == lyt.GetLeftDomainCol())
                    {
                        ws.Select();
                        ws.get_Range(lyt.TablePlaceholder.StartCol + r.Row).Select();
                    }
                    else if (r.Row == lyt.GetTopDomainRow())
                    {
                        ws.Select();
                        ws.get_Range(r.Column.Chr() + lyt.TablePlaceholder.StartRow).Select();
                    }
                    else
                    {
                        ws.Select();
                        ws.get_Range(cellDetails[1].Replace(":", "")).Select();
                    }
                    MessageBox.Show(LngLbl.Get("Cannot delete the domain from the list as it is being used at ") + values[0]);
                }
                catch
                {
                    // If the layout lookup or the selection throws, the same message is still
                    // shown and the raw hit cell is selected instead.
                    MessageBox.Show(LngLbl.Get("Cannot delete the domain from the list as it is being used at ") + values[0]);
                    string[] cellDetails = values[0].Split('!');
                    Worksheet ws = CommonData._WORKBOOK.Sheets[cellDetails[0]] as Worksheet;
                    ws.Select();
                    ws.get_Range(cellDetails[1].Replace(":", "")).Select();
                }
            }
            else
            {
                // With no references left, the element is deleted by its name and the outcome is
                // reported either way.
                NewElementRep nRep = new NewElementRep();
                if (!nRep.DeleteNewElement(domNel.ElName))
                {
                    MessageBox.Show(LngLbl.Get("Error deleting domain ") + domNel.ElName);
                }
                else
                    MessageBox.Show(LngLbl.Get("Domain deleted successfully"));
            }
        }

        /// <summary>
        /// Delete Domain from Layout
        /// </summary>
        /// <param name="lytDet">Present Layout Details</param>
        /// <param name="ws">Current WorkSheet</param>
        /// <param name="partialDomStr">Dimension Href + value of the domain</param>
        private void DeleteDomainForLayout(ref LayoutDetails lytDet, ref Worksheet ws,string partialDomStr,string dimHref)
        {
            // The left strip is the left domain column across the table's rows, and the top strip
            // is the top domain row across the table's columns. The left strip is handled first.
            int topDomRw = lytDet.GetTopDomainRow();
            string leftdomCol = lytDet.GetLeftDomainCol();
            int d = 0;
            // The strip is read with 1-based indices, so strip cell i sits on worksheet row
            // StartRow + i - 1. For example, with StartRow 10, i = 3 is row 12.
            Array arr = CommonData.ReadAllValues(ws.get_Range(leftdomCol + lytDet.TablePlaceholder.StartRow, leftdomCol + lytDet.TablePlaceholder.EndRow));
            // False means every cell of the strip, even a single one, holds the domain. Then the
            // domain slot is reset to "0" in place, because deleting rows would remove the whole
            // table. True means the matching rows are deleted.
            bool tobedotted = CheckToDeleteBeforeDomainDelete(arr, partialDomStr, true);
            if (tobedotted == false)
            {
                // leftDimIndex counts #DOM# placeholders up to and including the one whose
                // hypercube dimension, the text after S_HycDimDom, equals dimHref. That count is
                // this dimension's slot in each cell's domain list, so a match on the second #DOM#
                // gives index 1.
                int leftDimIndex = -1;
                Placeholder domPlaceholder = null;
                foreach (Placeholder pl in lytDet.LeftPlaceholders())
                {
                    Placeholder domPlcHoLdr = pl;
                    if (domPlcHoLdr.PlaceholderId == "#DOM#")
                    {
                        leftDimIndex++;
                        string hycDimHref = lytDet.GetHycDimensionForDomainPlaceholder(domPlcHoLdr, ref ws);
                        if (Regex.Split(hycDimHref,DomainElement.S_HycDimDom)[1] == dimHref)
                        {
                            domPlaceholder = domPlcHoLdr;
                            break;
                        }
                    }
                }
                for (int i = 1; i <= arr.Length; i++)
                {
                    object item = arr.GetValue(i, 1);
                    if (item != null)
                    {
                        string domValue = item.ToString();
                        List<DomainElement> lst = DomainElement.GetDomainList(domValue);
                        DomainElement dom = new DomainElement("0");
                        // Replace the Domains value with the Default one and blank the checkbox
                        lst[leftDimIndex] = dom;
                        ws.get_Range(leftdomCol + (lytDet.TablePlaceholder.StartRow + i - 1)).Value2 = DomainElement.GetDomainString(lst);
                        // The cell in the domain placeholder's column on the same row is blanked.
                        // Then every unlocked cell of the table on that row is cleared.
                        ws.get_Range(domPlaceholder.StartCol + (lytDet.TablePlaceholder.StartRow + i - 1)).Value2 = "";
                        // Columns are walked as character codes from StartCol to EndCol and turned
                        // back into letters with Chr.
                        for (int j =lytDet.TablePlaceholder.StartCol.Asc(); j <= lytDet.TablePlaceholder.EndCol.Asc(); j++)
                        {
                            if (!Convert.ToBoolean(ws.get_Range(j.Chr() + (lytDet.TablePlaceholder.StartRow + i - 1)).Locked))
                            ws.get_Range(j.Chr() + (lytDet.TablePlaceholder.StartRow + i - 1)).Value2 = "";
                        }
                    }
                }
            }
            else
            {
                bool bDeleted = false;
                // Each deletion shifts later rows up by one, so d counts deletions and is
                // subtracted from the target row. Example: StartRow 10 with matches at i = 2 and i
                // = 4 deletes row 11, then row 10 + 4 - 1 - 1 = 12, which held the second match
                // before the shift.
                for (int i = 1; i <= arr.Length; i++)
                {
                    object item = arr.GetValue(i, 1);
                    if (item != null)
                    {
                        string domValue = item.ToString();
                        if (domValue.Contains(partialDomStr))
                        {
                            bDeleted = true;
                            string rslt = lytbl.DeleteRowsFromTable
                                (1, ref ws, lytDet.TablePlaceholder.StartRow + i - 1 - d, lytDet.TablePlaceholder.StartCol, false);
                            d++;
                        }
                    }
                }
                if (bDeleted == true)
                {
                    // The layout's end row shrinks by the number of rows removed, then its details
                    // are re-read and it is reformatted. If no cell matched, nothing here runs.
                    lytDet.EndRow = lytDet.EndRow - d;
                    lytbl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDet, true);
                    lytbl.ReFormatLayout(lytDet, ref ws);
                }
            }
            // Top Part
            d = 0;
            // d was reset above because it counted rows. The top strip is read from the table's
            // first to last column, using the layout details as refreshed by the left pass.
            arr = CommonData.ReadAllValues(ws.get_Range(lytDet.TablePlaceholder.StartCol + topDomRw, lytDet.TablePlaceholder.EndCol + topDomRw));
            tobedotted = CheckToDeleteBeforeDomainDelete(arr, partialDomStr, false);
            if (tobedotted == false)
            {
                // This is the same slot search as on the left side, run over the top placeholders,
                // so topDimIndex is this dimension's position among the top #DOM# placeholders.
                int topDimIndex = -1;
                Placeholder domPlaceholder = null;
                foreach (Placeholder pl in lytDet.TopPlaceholders())
                {
                    Placeholder domPlcHoLdr = pl;
                    if (domPlcHoLdr.PlaceholderId == "#DOM#")
                    {
                        topDimIndex++;
                        string hycDimHref = lytDet.GetHycDimensionForDomainPlaceholder(domPlcHoLdr, ref ws);
                        if (Regex.Split(hycDimHref, DomainElement.S_HycDimDom)[1] == dimHref)
                        {
                            domPlaceholder = domPlcHoLdr;
                            break;
                        }
                    }
                }
                for (int i = 1; i <= arr.Length; i++)
                {
                    object item = arr.GetValue(1, i);
                    if (item != null)
                    {
                        string domValue =item.ToString();
                        List<DomainElement> lst = DomainElement.GetDomainList(domValue);
                        DomainElement dom = new DomainElement("0");
                        // Replace the Domains value with the Default one and blank the checkbox
                        lst[topDimIndex] = dom;
                        ws.get_Range((lytDet.TablePlaceholder.StartCol.Asc() + i - 1).Chr() + topDomRw).Value2 = DomainElement.GetDomainString(lst);
                        // Blanks this column's cell in the domain placeholder's row. Then it
                        // clears every unlocked cell of the column from the table's start row to
                        // its end row.
                        ws.get_Range((lytDet.TablePlaceholder.StartCol.Asc() + i - 1).Chr() + domPlaceholder.StartRow).Value2 = "";
                        for (int j = lytDet.TablePlaceholder.StartRow; j <= lytDet.TablePlaceholder.EndRow; j++)
                        {
                            if (!Convert.ToBoolean(ws.get_Range((lytDet.TablePlaceholder.StartCol.Asc() + i - 1).Chr() + j).Locked))
                            ws.get_Range((lytDet.TablePlaceholder.StartCol.Asc() + i - 1).Chr() + j).Value2 = "";
                        }
                    }
                }
            }
            else
            {
                bool bDeleted = false;
                // Columns shift left after each deletion, so the target letter is StartCol's code
                // plus i - 1 - d.
                for (int i = 1; i <= arr.Length; i++)
                {
                    object item = arr.GetValue(1, i);
                    if (item != null)
                    {
                        string domValue = item.ToString();
                        if (domValue.Contains(partialDomStr))
                        {
                            bDeleted = true;
                            lytbl.DeleteColumnsFromTable
                            (1, ref ws, lytDet.TablePlaceholder.StartRow,
                            (lytDet.TablePlaceholder.StartCol.Asc() + i - 1 - d).Chr(), false);
                            d++;
                        }
                    }
                }
                if (bDeleted == true)
                {
                    // The end column moves left by d letters. For example, EndCol F with two
                    // deletions becomes D.
                    lytDet.EndCol = (lytDet.EndCol.Asc() - d).Chr();
                    lytbl.GetLayoutDetailsFromLayoutCordinates(ref ws, ref lytDet, true);
                    lytbl.ReFormatLayout(lytDet, ref ws);
                }
            }
        }
        /// <summary>
        /// Check to Dot the Table since deletion causes table discrepancy
        /// </summary>
        /// <param name="arr"></param>
        /// <param name="partialDomStr"></param>
        /// <returns>True if table needs to be dotted</returns>
        private bool CheckToDeleteBeforeDomainDelete(Array arr, string partialDomStr, bool lftSide)
        {
            // Returns false only when every cell of the strip contains the key. Any empty or
            // non-matching cell makes it true, which also covers a strip with no match at all; the
            // row or column pass then deletes nothing.
            bool DeleteTableTextWise = true;
            if (arr.Length == 1)
            {
                // A one-cell strip gives false exactly when that cell is filled and holds the key.
                object single = arr.GetValue(1, 1);
                DeleteTableTextWise = single == null || !single.ToString().Contains(partialDomStr);
            }
            else
            {
                bool folled = true;
                // With lftSide the array is read as a column, at index (i, 1). Otherwise it is
                // read as a row, at index (1, i). Scanning stops at the first empty or
                // non-matching cell.
                if (lftSide == true)
                {
                    for (int i = 1; i <= arr.Length; i++)
                    {
                        object item = arr.GetValue(i, 1);
                        if (item != null)
                        {
                            string domValue =item.ToString();
                            if (!domValue.Contains(partialDomStr))
                            {
                                folled =false;
                                break;
                            }
                        }
                        else
                        {
                            folled = false;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 1; i <= arr.Length; i++)
                    {
                        object item = arr.GetValue(1, i);
                        if (item != null)
                        {
                            string domValue = item.ToString();
                            if (!domValue.Contains(partialDomStr))
                            {
                                folled = false;
                                break;
                            }
                        }
                        else
                        {
                            folled = false;
                            break;
                        }
                    }

                }
                if (folled == true)
                    DeleteTableTextWise = false;
            }
            return DeleteTableTextWise;
        }
    }
}
