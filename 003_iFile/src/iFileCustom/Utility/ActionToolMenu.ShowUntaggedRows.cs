/*
 * Clears row hiding on the active sheet and deletes the footnotes or company labels the user has
 * selected. ShowUntaggedRows reads the sheet's layouts, unlocks the sheets and unhides hidden
 * table rows whose marker cell holds "BCH". When every row of a table is hidden, it also unhides
 * the table's header rows, then relocks the sheets. The two delete methods first pass
 * CheckDoubleClick and confirm that the active workbook is CommonData._WORKBOOK, then hand the
 * current selection to FootNotesBL or UserLabelsBL.
 */
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        /// <summary>
        /// Method to Display the Untagged Rows
        /// </summary>
        private void ShowUntaggedRows()
        {
            Worksheet oSheet = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            LayoutEditorBL layoutEditorBL = new LayoutEditorBL();
            List<LayoutDetails> lstLayoutDetails = layoutEditorBL.GetLayoutDetailsFromSheet(oSheet.Name, true);
            // The sheets are unlocked before any row or cell edit below and relocked at the end of
            // the method, so every change happens between the two calls.
            Startup.UnlockAllSheets(oSheet.Name);
            if (lstLayoutDetails != null && lstLayoutDetails.Count > 0)
            {
                for (int iLayout = 0; iLayout < lstLayoutDetails.Count; iLayout++)
                {
                    LayoutDetails layoutDetail = lstLayoutDetails[iLayout];
                    int iPlaceholderCount = 0;
                    Range range = null;
                    // Walks each table row and reads that row's marker cell, which sits three
                    // columns past EndCol through Asc and Chr; for rows 10 to 14 the loop visits
                    // five rows.
                    for (int iRow = layoutDetail.TablePlaceholder.StartRow; iRow <= layoutDetail.TablePlaceholder.EndRow; iRow++)
                    {
                        range = oSheet.get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(layoutDetail.EndCol) + 3) + iRow.ToString());
                        if (Convert.ToBoolean(range.EntireRow.Hidden))
                        {
                            // Only rows tagged "BCH" are cleared and shown again, while other
                            // hidden rows stay hidden but still add to iPlaceholderCount.
                            if (!String.IsNullOrEmpty(Convert.ToString(range.Value2)) && (Convert.ToString(range.Value2) == "BCH"))
                            {
                                range.Value2 = null;
                                range.EntireRow.Hidden = false;
                            }
                            // Every hidden row is counted, tagged or not, so the check below can
                            // compare the count with the table height: rows 10 to 14 need a count
                            // of 5.
                            iPlaceholderCount++;
                        }
                    }
                    // Top placeholders and the row above the table are touched only when every
                    // table placeholder row was hidden, as the hiding hid them, so a partly hidden
                    // table leaves its header rows alone.
                    if (iPlaceholderCount == ((layoutDetail.TablePlaceholder.EndRow - layoutDetail.TablePlaceholder.StartRow) + 1))
                    {
                        foreach (Placeholder placeholder in layoutDetail.TopPlaceholders())
                        {
                            // These four ids are skipped, so their rows keep their hidden state
                            // and marker values.
                            if (placeholder.PlaceholderId == "#STDT#" || placeholder.PlaceholderId == "#ENDT#" || placeholder.PlaceholderId == "#UN#" || placeholder.PlaceholderId == "#SCL#")
                                continue;
                            // Uses the same marker column as the table loop but on the
                            // placeholder's start row, and clears and shows any hidden one
                            // whatever its marker holds.
                            range = oSheet.get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(layoutDetail.EndCol) + 3) + placeholder.StartRow.ToString());
                            if ((Convert.ToBoolean(range.EntireRow.Hidden)))
                            {
                                range.Value2 = null;
                                range.EntireRow.Hidden = false;
                            }
                        }
                        // Builds the address from the table's StartCol and the row just above
                        // StartRow, then shows that whole row without checking it.
                        Range rowOfStBegin = oSheet.get_Range((layoutDetail.TablePlaceholder.StartCol + (layoutDetail.TablePlaceholder.StartRow - 1)));
                        rowOfStBegin.EntireRow.Hidden = false;
                    }
                }
            }
            Startup.LockAllSheets(oSheet.Name);
        }
        /// <summary>
        /// Method to delete the selected Footnotes
        /// </summary>
        public void DeleteSelectedFootNote()
        {
            // Does nothing when CheckDoubleClick returns false.
            if (!CheckDoubleClick())
            {
                return;
            }
            // Skips the action when another workbook is active, so the selection used below comes
            // from CommonData._WORKBOOK.
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
            {
                return;
            }
            Worksheet oSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            FootNotesBL footnotesBL = new FootNotesBL(true);
            if (CommonData._WORKBOOK.Application.Selection != null)
            {
                // The selection is cast with as, so a selection that is not a Range reaches
                // DeleteSelectedFootNote as null.
                footnotesBL.DeleteSelectedFootNote(oSheet, CommonData._WORKBOOK.Application.Selection as Range);
            }
        }
        /// <summary>
        /// Method to delete Company labels
        /// </summary>
        public void DeleteSelectedCompanyLabel()
        {
            if (!CheckDoubleClick())
            {
                return;
            }
            if (CommonData._WORKBOOK.Application.ActiveWorkbook.Name != CommonData._WORKBOOK.Name)
            {
                return;
            }
            Worksheet oSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            UserLabelsBL userLabelsBL = new UserLabelsBL();
            if (CommonData._WORKBOOK.Application.Selection != null)
            {
                // Unlike the footnote path, the label deletion is wrapped in an unlock and a
                // relock of the sheets.
                Startup.UnlockAllSheets(oSheet.Name);
                userLabelsBL.DeleteSelectedCompanyLabel(oSheet, CommonData._WORKBOOK.Application.Selection as Range);
                Startup.LockAllSheets(oSheet.Name);
            }
        }
    }
}
