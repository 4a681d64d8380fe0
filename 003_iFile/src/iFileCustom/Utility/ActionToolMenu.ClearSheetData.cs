/*
 * Clears the data entered on a worksheet and tells whether any of its layouts is fully hidden.
 * ClearSheetData unlocks the sheet and then takes one of two paths. On the layout path it cuts
 * layouts with a typed left dimension back to their first rows, clears each layout's cells through
 * ClearLayoutData and, if asked, resets unit labels and serial numbers. On the annexure path it
 * blanks a fixed block of cells. It relocks the sheet in its finally block.
 * CheckAtleastOneLayoutIsHidden walks a sheet's layouts and asks CheckIfLayoutIsHidden, which
 * tests each row of a layout's table range for the hidden flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using iFile.iFileCore.Classes;
using iFile.iFileCore.Utility;
using iFile.iFileCore.UI.Forms;

using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

using System.Web;
using Microsoft.Vbe.Interop.Forms;
using TaxonomyLoader;


namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        /// <summary>
        /// IsDeUsrSrLbl turns on the extra work: fetching the active progress form, showing user
        /// labels and serial notes for the time being, and resetting unit and serial-number cells
        /// for each layout. When it is false, progressform stays null and is passed as null to
        /// ClearLayoutData. Any exception is written to the application log and not rethrown, so
        /// the caller gets no sign that clearing failed.
        /// </summary>
        public void ClearSheetData(bool IsDeUsrSrLbl, Excel.Worksheet ws)
        {
            ProgressForm progressform = null;
            if (IsDeUsrSrLbl) 
            {
                progressform = iFile.iFileCore.UI.Forms.ProgressForm.ActiveInstance();
            }
            LayoutEditorBL layouteditor = new LayoutEditorBL();
            UserLabelsBL userlabel = new UserLabelsBL();
            SerialToNotesBL serialToNote = new SerialToNotesBL();
            TaxonomyManaging taxonomymgmt = new TaxonomyManaging();
            try
            {
                bool ulblshow = false;
                bool serialnoshow = false;
                if (IsDeUsrSrLbl)
                {
                    // Both show calls report whether they displayed anything. The results are kept
                    // so that after the loop only what was shown here is hidden again.
                    ulblshow = userlabel.ShowUserLabel(ws, true);
                    serialnoshow = serialToNote.ShowSerialToNote(ws, true);
                }
                // The sheet is unlocked before any cell is written or row deleted. The finally
                // block relocks it on every path, including after a logged exception.
                Startup.UnlockAllSheets(ws.Name);
                if (!CommonData._PROJECTCONFIG.IsAnnexture)
                {
                    List<LayoutDetails> layouts = layouteditor.GetLayoutDetailsFromSheet(ws.Name, true);
                    if (layouts != null && layouts.Count > 0)
                    {
                        // Each layout's share of the progress bar is computed once from the first
                        // count. With 4 layouts each step is 24.75, so the total stays below 100.
                        double percentage = 99.0 / layouts.Count;
                        for (int layoutcount = 0; layoutcount < layouts.Count; layoutcount++)
                        {
                            LayoutDetails lyt = layouts[layoutcount];

                            bool isTupleAxisPresent = false;
                            if (lyt.isTupleLayout())
                            {
                                isTupleAxisPresent = true;
                            }
                            // Layouts with a typed left dimension can hold extra rows, and these
                            // are cut back toward the start row of the table range before
                            // clearing.
                            if (CommonData.IsLeftTyedDimesionPresent(ref lyt, ref ws))
                            {
                                int fileStartRows = lyt.TablePlaceholder.StartRow;
                                int fileEndRows = lyt.TablePlaceholder.EndRow;
                                int colstart = lyt.StartCol.Asc();
                                int colend = (lyt.TablePlaceholder.EndCol).Asc();                                
                                
                                // indebtedness)
                                if (CommonData.IsARIndebtednessLayout1(lyt))
                                {
                                    // Moving the start down one keeps one more row: for rows 10 to
                                    // 14, only rows 12 to 14 are deleted.
                                    fileStartRows++;
                                }
                                // Section E ii
                                if (CommonData.isARSectionE_ii(lyt))
                                {
                                    // Moving the end up one keeps the last row of the range as
                                    // well.
                                    fileEndRows--;
                                }
                                // Section B.1 
                                if (!CommonData.IsARSectionBLayout1(lyt))
                                {
                                    // The rows after the start row, up to the end row, are
                                    // deleted: for rows 10 to 14, rows 11 to 14 go and row 10
                                    // stays. When there are zero or fewer extra rows, nothing is
                                    // deleted.
                                    if (fileEndRows - fileStartRows > 0)
                                    {
                                        ws.get_Range(("A" + (fileStartRows + 1)), ("A" + fileEndRows)).EntireRow.Delete(System.Reflection.Missing.Value);
                                        SheetEditorBL sheetEditor = new SheetEditorBL();
                                        // Deleting rows shifts every layout below it. So the
                                        // sheet's layouts are read again and the current layout is
                                        // taken from the fresh list at the same index. From here
                                        // on the loop bound uses the reloaded count.
                                        SheetDetails sheet = sheetEditor.GetSheetDetails(ws.Name, true, true);
                                        layouts = sheet.Layouts;
                                        lyt = layouts[layoutcount];
                                    }
                                }
                            }

                            //clear data from excel
                            ClearLayoutData(lyt, ws, progressform, percentage, true);
  
                            // Unit and serial-number resets are skipped for tuple layouts. The
                            // tuple flag was taken before a reload could replace lyt.
                            if (IsDeUsrSrLbl)
                            {
                                if (!isTupleAxisPresent)
                                {
                                    // Placeholders are matched on their lower-cased names. Find
                                    // returns null when nothing matches, which is why the left
                                    // unit and serial-number placeholders are null-checked before
                                    // use.
                                    Predicate<Placeholder> topun = delegate(Placeholder pl)
                                    {
                                        return pl.PlaceholderName.ToLower().Contains("top", "unit");
                                    };
                                    Placeholder phTopUnit = lyt.Placeholders.Find(topun);
                                    Predicate<Placeholder> topsrno = delegate(Placeholder pl)
                                    {
                                        return pl.PlaceholderName.ToLower().Equals("top", "serialnumbers");
                                    };
                                    Placeholder phTopSrNo = lyt.Placeholders.Find(topsrno);
                                    Predicate<Placeholder> lftun = delegate(Placeholder pl)
                                    {
                                        return pl.PlaceholderName.ToLower().Contains("left", "unit");
                                    };
                                    Placeholder phLeftUnit = lyt.Placeholders.Find(lftun);
                                    Predicate<Placeholder> lftsrno = delegate(Placeholder pl)
                                    {
                                        return pl.PlaceholderName.ToLower().Equals("left", "serialnumbers");
                                    };
                                    Placeholder phLeftSrNo = lyt.Placeholders.Find(lftsrno);

                                    // The orientation of the top unit placeholder decides whether
                                    // units are reset column by column across the table or row by
                                    // row down it.
                                    if (lyt.IsPlaceholderVertical(phTopUnit))
                                    {
                                        if (phLeftUnit != null)
                                        {
                                            int coltype = lyt.TablePlaceholder.StartCol.Asc();
                                            for (; coltype <= (lyt.TablePlaceholder.EndCol).Asc(); coltype++)
                                            {
                                                // Columns are looped as numbers through Asc and
                                                // turned back into address letters with Chr. Each
                                                // column's top dimension elements at the table's
                                                // start row get an empty user label. A column with
                                                // no elements instead has its cell in the left unit
                                                // row blanked.
                                                List<DomainElement> axisDomainElems = GetPlaceholderValue.GetTopDimensionDomainForCell(coltype.Chr(), lyt.TablePlaceholder.StartRow, ref ws, ref lyt);
                                                if (axisDomainElems != null)
                                                {
                                                    foreach (DomainElement axisDomainElem in axisDomainElems)
                                                    {
                                                        userlabel.SetUserLabel(ws, lyt, axisDomainElem.DomHref, string.Empty, phLeftUnit);
                                                    }
                                                }
                                                else
                                                {
                                                    ws.get_Range(coltype.Chr() + phLeftUnit.StartRow, Type.Missing).Value2 = null;
                                                }
                                            }
                                        }
                                        // The serial-number cells sit in each placeholder's start
                                        // column, one per table row, and every one of them is
                                        // blanked.
                                        int rowtype = lyt.TablePlaceholder.StartRow;
                                        for (; rowtype <= lyt.TablePlaceholder.EndRow; rowtype++)
                                        {
                                            if (phTopSrNo != null)
                                            {
                                                ws.get_Range(phTopSrNo.StartCol + rowtype, Type.Missing).Value2 = null;
                                            }
                                            if (phLeftSrNo != null)
                                            {
                                                ws.get_Range(phLeftSrNo.StartCol + rowtype, Type.Missing).Value2 = null;
                                            }
                                        }
                                    }
                                    else //if it is horizontal
                                    {
                                        if (phLeftUnit != null)
                                        {
                                            int rowtype = lyt.TablePlaceholder.StartRow;
                                            for (; rowtype <= lyt.TablePlaceholder.EndRow; rowtype++)
                                            {
                                                // This mirrors the vertical case. Each table row's
                                                // left dimension elements get an empty user label,
                                                // or, if there are none, that row's cell in the left
                                                // unit column is blanked.
                                                List<DomainElement> axisDomainElems = GetPlaceholderValue.GetLftDimenstionDomainForCell(lyt.TablePlaceholder.StartCol, rowtype, ref ws, ref lyt);
                                                if (axisDomainElems != null)
                                                {
                                                    foreach (DomainElement axisDomainElem in axisDomainElems)
                                                    {
                                                        userlabel.SetUserLabel(ws, lyt, axisDomainElem.DomHref, string.Empty, phLeftUnit);
                                                    }
                                                }
                                                else
                                                {
                                                    ws.get_Range(phLeftUnit.StartCol + rowtype, Type.Missing).Value2 = null;
                                                }
                                            }
                                        }

                                        // In the horizontal case, serial numbers run along each
                                        // placeholder's start row, one cell per table column.
                                        int coltype = lyt.TablePlaceholder.StartCol.Asc();
                                        for (; coltype <= (lyt.TablePlaceholder.EndCol).Asc(); coltype++)
                                        {
                                            if (phTopSrNo != null)
                                            {
                                                ws.get_Range(coltype.Chr() + phTopSrNo.StartRow, Type.Missing).Value2 = null;
                                            }
                                            if (phLeftSrNo != null)
                                            {
                                                ws.get_Range(coltype.Chr() + phLeftSrNo.StartRow, Type.Missing).Value2 = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Labels and notes are hidden only when the show calls at the top reported
                    // showing them, so the sheet's earlier display comes back.
                    if (IsDeUsrSrLbl)
                    {
                        if (ulblshow)
                        {
                            userlabel.HideUserLabel(ws, true);
                        }
                        if (serialnoshow)
                        {
                            serialToNote.HideSerialToNote(ws, true);
                        }
                    }
                }
                else
                {
                    Startup.UnlockAllSheets(ws.Name);
                    // Annexure sheets are not cleared by layout. A fixed block is blanked cell by
                    // cell, and each cell is unlocked. The block runs from the column after the
                    // first annexure column through the last one, and from the annexure start row
                    // to the last row.
                    for (int annextcolno = (CommonData._AnnextureFirstColumnname.Asc()) + 1; annextcolno <= (CommonData._AnnextureLastColumnm.Asc()); annextcolno++)
                    {                        
                        for (int rowno = CommonData.getAnnextureStartRowNo(); rowno <= CommonData._AnnextureLastRowNo; rowno++)
                        {
                            // get_Item returns an object, so the cell is cast with as and written
                            // only when the cast gives a range.
                            Range thisrange = ws.Cells.get_Item(rowno, annextcolno) as Range;                            
                            if (thisrange != null)
                            {
                                thisrange.Value2 = string.Empty;
                            }
                            CommonData.AnnextureUnLockRange(thisrange);
                        }
                    }
                    Startup.LockAllSheets(ws.Name); 
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }
            finally
            {
                // This relock runs even after the annexure branch has locked the sheet, and even
                // after an exception was logged.
                Startup.LockAllSheets(ws.Name);
            }

        }

        /// <summary>
        /// Returns true when any layout on an active sheet, other than those of type LytTxb, has
        /// every row of its table range hidden, and then selects A1. It returns false for an
        /// inactive sheet, for a sheet with no layouts, and when each checked layout has at least
        /// one visible row.
        /// </summary>
        public static bool CheckAtleastOneLayoutIsHidden(Worksheet ws)
        {
            SheetDetails sheetdet = new SheetDetails(ws.Name);
            if (sheetdet == null || !sheetdet.IsActive)
            {
                return false;
            }
            LayoutEditorBL layouteditor = new LayoutEditorBL();

            List<LayoutDetails> layouts = layouteditor.GetLayoutDetailsFromSheet(ws.Name, true);
            bool returnvalue = false;
            if (layouts != null && layouts.Count > 0)
            {
                for (int layoutcount = 0; layoutcount < layouts.Count; layoutcount++)
                {
                    LayoutDetails lyt = layouts[layoutcount];

                    if (lyt.LayoutType == "LytTxb")
                    {
                    }
                    else if (CheckIfLayoutIsHidden(ws, lyt))
                    {
                        returnvalue = true;
                        (ws.Range["A1"] as Range).Select();
                        break;
                    }
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Starts from true and turns false at the first row of the table range that is not hidden.
        /// Each row is read through its cell in the range's start column. For rows 5 to 7 with row
        /// 6 visible, the loop stops at row 6 and returns false. When the start row comes after the
        /// end row, the loop never runs and the result stays true.
        /// </summary>
        public static bool CheckIfLayoutIsHidden(Worksheet ws, LayoutDetails lyt)
        {
            bool retnvalue = true;

            for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
            {
                if (!Convert.ToBoolean(ws.Range[lyt.TablePlaceholder.StartCol + row].EntireRow.Hidden))
                {
                    retnvalue = false;
                    break;
                }
            }
            return retnvalue;
        }
    }

}
