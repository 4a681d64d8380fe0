/*
 * Moves the primary element in the active cell's row, with its expanded child rows, above the
 * nearest visible sibling at the same indent level. It repeats that row move in every layout
 * related to the active one on the sheet. A chain of checks runs first, and each failing check
 * shows a message and returns. The sheets are then unlocked, and a first pass confirms that the
 * element sits in a visible row of each related layout. Only then does a second pass cut and
 * reinsert whole rows, and the sheets are relocked at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        #region Methods

        /// <summary>
        /// Moves up elements.
        /// </summary>
        private void MoveUpElements()
        {
            // CheckDoubleClick gates the whole action; a false result ends it silently, with no
            // message.
            bool tempBoolean = CheckDoubleClick();
            if (!tempBoolean)
            {
                return;
            }

            Worksheet ws = iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
            string activeCell = string.Empty;
            int rowNumber = 0;
            iFileCore.Classes.Placeholder ph = null;
            iFileCore.Classes.Placeholder activePlaceholder = null;
            iFileCore.Classes.LayoutDetails ld = null;

            // Fills the active cell address, its row, the placeholder under it and the layout
            // holding that placeholder through the ref parameters. A false result means the cell
            // is not inside a known layout.
            tempBoolean = GetPlaceholderLayoutForActiveCell(ref activeCell, ref rowNumber, ref activePlaceholder, ref ld);
            if (!tempBoolean)
            {
                MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Hand);
                return;
            }

            // A row of zero means no row was resolved, so there is nothing to move.
            tempBoolean = (rowNumber == 0);
            if (tempBoolean)
            {
                MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Hand);
                return;
            }
            else
            {
                // Only rows from the table placeholder's StartRow to EndRow inclusive hold movable
                // elements. For StartRow 5 and EndRow 20, row 4 or row 21 is rejected with EM12.
                tempBoolean = (rowNumber < ld.TablePlaceholder.StartRow) || (rowNumber > ld.TablePlaceholder.EndRow);
                if (!tempBoolean)
                {
                }
                else
                {
                    MsgBox.Show(MessageResource.BP06_10_EM12, MessageBoxIcon.Hand);
                    return;
                }
            }

            Range selection = iFileCore.Classes.CommonData._WORKBOOK.Application.Selection as Range;
            // Hidden comes back from interop as an object, so it is converted. A hidden row and a
            // multi-cell selection are each refused with their own message.
            tempBoolean = Convert.ToBoolean(selection.EntireRow.Hidden);
            if (tempBoolean)
            {
                MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Hand);
                return;
            }

            tempBoolean = (selection.Cells.Count > 1);
            if (tempBoolean)
            {
                MsgBox.Show(MessageResource.BP06_10_EM27, MessageBoxIcon.Hand);
                return;
            }

            // Builds an A1 address from the table's start column letter and the row, such as "B"
            // and 12 giving "B12". A cell there that both holds a formula and is locked marks a
            // computed row that may not be moved.
            tempBoolean = Convert.ToBoolean(Convert.ToBoolean(ws.Range[ld.TablePlaceholder.StartCol + rowNumber].HasFormula) &&
                Convert.ToBoolean(ws.Range[ld.TablePlaceholder.StartCol + rowNumber].Locked));
            if (tempBoolean)
            {
                MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Hand);
                return;
            }

            // The precedence "#PRIM#" placeholder names where the primary elements live. prmEl is
            // the element in the active row, and its GetElHrfLabRol text later finds the same
            // element in each related layout.
            ph = ld.GetPrecedencePlaceholder("#PRIM#");
            iFileCore.Classes.PrimaryElement prmEl = iFileCore.Classes.GetPlaceholderValue.GetPrimaryElementForCell(activeCell, rowNumber, ref ws, ref ld, ph, true);
            // brow is set once to true here and read only in the second pass.
            bool brow = true;
            // Moving up only applies when primary elements run down the rows, so a missing or
            // horizontal placeholder ends the action with EM12.
            tempBoolean = ((ph != null) && ld.IsPlaceholderVertical(ph));
            if (!tempBoolean)
            {
                MsgBox.Show(MessageResource.BP06_10_EM12, MessageBoxIcon.Hand);
                return;
            }

            TaxonomyLoader.TaxonomyManaging taxomannaging = new TaxonomyLoader.TaxonomyManaging();
            iFileCore.Classes.LayoutEditorBL layouteditbl = new iFileCore.Classes.LayoutEditorBL();
            // Related layouts are looked up by sheet name and layout index. Each row move below is
            // applied to each of them so that they stay aligned.
            List<iFileCore.Classes.LayoutDetails> lstLDetail = layouteditbl.GetRelatedLayoutDetails(ws.Name, ld.LayoutIndex);
            iFileCore.Classes.SheetDetails shtdet = new iFileCore.Classes.SheetDetails(ws.Name);
            tempBoolean = ((lstLDetail == null) || (lstLDetail.Count == 0));

            if (!tempBoolean)
            {
                // Sheets are unlocked before any row is touched, and the exits below that follow
                // an error relock them before returning.
                iFileCore.Classes.Startup.UnlockAllSheets(ws.Name);
                // The first pass only checks and changes nothing. For each related layout it scans
                // the left primary column from StartRow to EndRow for prmEl's text. It stops the
                // whole action if the element is missing in any layout or its row there is hidden.
                for (int i2 = 0; i2 < lstLDetail.Count; i2++)
                {
                    // Reset for each layout so that a row found in an earlier layout is not reused
                    // when this layout lacks the element.
                    rowNumber = 0;
                    var loopLay = lstLDetail[i2];
                    for (int i1 = loopLay.TablePlaceholder.StartRow; i1 <= loopLay.TablePlaceholder.EndRow; i1++)
                    {
                        // GetLeftPrimaryCol plus the row number forms a cell address; empty cells
                        // read as null and are skipped.
                        object valColIndi = ws.Range[loopLay.GetLeftPrimaryCol() + i1].Value2;
                        tempBoolean = (valColIndi != null);
                        if (tempBoolean)
                        {
                            tempBoolean = (valColIndi.ToString() ==
                                prmEl.GetElHrfLabRol());
                            if (tempBoolean)
                            {
                                rowNumber = i1;
                                break;
                            }
                        }
                    }

                    tempBoolean = (rowNumber == 0);
                    if (tempBoolean)
                    {
                        iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                        return;
                    }

                    tempBoolean = !Convert.ToBoolean(Convert.ToBoolean
                        (ws.Range[loopLay.TablePlaceholder.StartCol +
                        rowNumber].EntireRow.Hidden));

                    if (!tempBoolean)
                    {
                        iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                        return;
                    }
                }
                // The second pass does the move in each related layout, finding the element's row
                // again because row numbers can differ between layouts.
                for (int i2 = 0; i2 < lstLDetail.Count; i2++)
                {
                    var loopLay = lstLDetail[i2];
                    List<iFileCore.Classes.Placeholder> lstPCol =
                        loopLay.GetPlaceholderInRegion("#PRIM#",
                        iFileCore.Classes.PlaceholderType.Left);
                    // Layouts without a left-region "#PRIM#" placeholder are left unchanged.
                    tempBoolean = ((lstPCol == null) || (lstPCol.Count <= 0));
                    if (!tempBoolean)
                    {
                        Predicate<iFileCore.Classes.PrimaryElement> findPreviosElement = null;
                        iFileCore.Classes.PrimaryElement prvEL = null;
                        ph = lstPCol[0];

                        rowNumber = 0;
                        for (int i1 = loopLay.TablePlaceholder.StartRow; i1 <= loopLay.TablePlaceholder.EndRow; i1++)
                        {
                            object valColIndi = ws.Range[loopLay.GetLeftPrimaryCol() + i1].Value2;
                            tempBoolean = (valColIndi != null);
                            if (tempBoolean)
                            {
                                tempBoolean = (valColIndi.ToString() == prmEl.GetElHrfLabRol());
                                if (tempBoolean)
                                {
                                    rowNumber = i1;
                                    break;
                                }
                            }
                        }

                        tempBoolean = (rowNumber == 0);
                        if (!tempBoolean)
                        {
                            // prvEL is the element being moved and elNwPvEL is the element on the
                            // row directly above it. A null above means there is no element to
                            // move past, so the move stops with EM17.
                            prvEL = iFileCore.Classes.GetPlaceholderValue.GetPrimaryElementForCell(activeCell, rowNumber, ref ws, ref loopLay, ph, true);
                            iFileCore.Classes.PrimaryElement elNwPvEL = iFileCore.Classes.GetPlaceholderValue.GetPrimaryElementForCell(activeCell, rowNumber - 1, ref ws, ref loopLay, ph, true);

                            tempBoolean = (elNwPvEL == null);
                            if (tempBoolean)
                            {
                                MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Hand);
                                iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                                return;
                            }

                            iFileCore.Classes.LayoutTaxonomy ltaxoMy = new iFileCore.Classes.LayoutTaxonomy(loopLay);

                            // The layout's left primary elements, or an empty list when none come
                            // back, feed the sibling search below.
                            List<iFileCore.Classes.PrimaryElement> lstPLEFT =
                                ltaxoMy.GetLeftPrimaryElements(ref ws, ph);
                            tempBoolean = (lstPLEFT == null);
                            if (tempBoolean)
                            {
                                lstPLEFT = new List<iFileCore.Classes.PrimaryElement>();
                            }

                            tempBoolean = ((prvEL.IndentLevel != 0) || (elNwPvEL != null));
                            if (!tempBoolean)
                            {
                                return;
                            }
                            else
                            {
                                tempBoolean = (brow);
                                if (!tempBoolean)
                                {
                                    continue;
                                }
                                else
                                {
                                    // A smaller indent on the row above means that row is the
                                    // element's parent, so there is no sibling to swap with and
                                    // EM17 is shown. An equal or deeper indent means a sibling
                                    // block, or a sibling's child, lies above.
                                    tempBoolean = (elNwPvEL.IndentLevel <
                                        prvEL.IndentLevel);
                                    if (!tempBoolean)
                                    {
                                        List<iFileCore.Classes.PrimaryElement> lstResult =
                                            new List<iFileCore.Classes.PrimaryElement>();
                                        iFileCore.Classes.PrimaryElement finalEl = new
                                            iFileCore.Classes.PrimaryElement();
                                        iFileCore.Classes.PrimaryElement lastChildEl = new
                                            iFileCore.Classes.PrimaryElement();
                                        // lstResult receives the elements at prvEL's level within
                                        // the sheet's extended link. fPrimeEL is prvEL's entry in
                                        // that list, and lastChildEl receives the last expanded
                                        // child, so the two bound the block being moved.
                                        GetSameLevelElementList(lstPLEFT, prvEL,
                                            ref lstResult, shtdet.ExtendedLink);

                                        findPreviosElement = el => el.ElHref == prvEL.ElHref;
                                        iFileCore.Classes.PrimaryElement fPrimeEL =
                                            lstResult.Find(findPreviosElement);
                                        GetExpansionOfElement(fPrimeEL, ref lastChildEl);

                                        int lastElHeader = 0;
                                        int nxtBlpcHRow = 0;
                                        int nxtHRow = prvEL.Row + 1;
                                        // After the reversal, the scan below takes the first entry
                                        // in list order that is not fPrimeEL, lies on a row above
                                        // it and has a visible row.
                                        lstResult.Reverse();
                                        // The outer loop only repeats the sibling scan until
                                        // finalEl gets a row; i1 is not used inside it.
                                        for (int i1 = prvEL.Row - 1; i1 >= loopLay.TablePlaceholder.StartRow; i1--)
                                        {
                                            lastElHeader = 0;
                                            // lastElHeader is incremented on every inner pass,
                                            // including skipped ones, so it equals i4 when finalEl
                                            // is read.
                                            for (int i4 = 0; i4 < lstResult.Count; i4++)
                                            {
                                                tempBoolean = (lstResult[i4].ElHref == fPrimeEL.ElHref);
                                                if (!tempBoolean)
                                                {
                                                    tempBoolean = (fPrimeEL.Row <= lstResult[i4].Row);
                                                    if (!tempBoolean)
                                                    {
                                                        // The check column is three columns to the right of
                                                        // the layout's EndCol. Chr and Asc work on column
                                                        // letters, one or two of them (Z + 3 gives AC).
                                                        Range zExc = ws.Range[iFileCore.Classes.ExtensionMethods.Chr(
                                                            iFileCore.Classes.ExtensionMethods.Asc(loopLay.EndCol) + 3).ToString() +
                                                            lstResult[i4].Row];

                                                        // Hidden sibling rows are passed over. nxtBlpcHRow
                                                        // counts them and is never reset, and a non-zero
                                                        // count triggers the second row move further down.
                                                        tempBoolean = Convert.ToBoolean
                                                            (Convert.ToBoolean(zExc.EntireRow.Hidden));

                                                        if (tempBoolean)
                                                        {
                                                            lastElHeader++;
                                                            nxtBlpcHRow++;
                                                            continue;
                                                        }

                                                        finalEl = lstResult[lastElHeader];

                                                        nxtHRow = lstResult[i4 - 1].Row - 1;

                                                        break;
                                                    }
                                                }

                                                lastElHeader++;
                                            }

                                            // finalEl starts as a fresh PrimaryElement, so a row
                                            // above zero means a target sibling was picked.
                                            if (finalEl.Row > 0)
                                            {
                                                break;
                                            }
                                        }

                                        // A target without a label or href cannot be looked up in
                                        // the taxonomy, so the move stops with EM17.
                                        tempBoolean = ((finalEl.LabelValue == null) ||
                                            ((finalEl.ElHref == null)));

                                        if (!tempBoolean)
                                        {
                                            // Both presentation arcs are read from the sheet's
                                            // extended link. When both exist and differ in parent
                                            // href and in parent label, the two elements have
                                            // different parents and the move is refused.
                                            TaxonomyLoader.PresentationArc pa = taxomannaging
                                                .GetPresentationArcForElement(shtdet.ExtendedLink,
                                                finalEl.ElHref, finalEl.LabelRole);

                                            TaxonomyLoader.PresentationArc pa2 = taxomannaging
                                                .GetPresentationArcForElement(shtdet.ExtendedLink, prvEL.ElHref,
                                                prvEL.LabelRole);

                                            tempBoolean = (pa2 != null) && (pa != null);
                                            if (tempBoolean)
                                            {
                                                tempBoolean = (pa.FromHref != pa2.FromHref) &&
                                                    (pa2.FromLabel != pa.FromLabel);

                                                if (tempBoolean)
                                                {
                                                    MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Hand);
                                                    iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                                                    return;
                                                }
                                            }

                                            // The rows actInsLoc to lastCss bound the moving
                                            // block, and actLoc to lastPrvN bound the target
                                            // sibling block. lastCss and lastPrvN stay 0 when no
                                            // expanded child with a label is returned.
                                            int actInsLoc = 0; int lastCss = 0; int actLoc = 0; int lastPrvN = 0;
                                            actInsLoc = fPrimeEL.Row;

                                            tempBoolean = (lastChildEl.LabelValue != null);
                                            if (!tempBoolean)
                                            {
                                            }
                                            else
                                            {
                                                lastCss = lastChildEl.Row;
                                            }

                                            // lastChildEl is passed again here, and the target
                                            // block's end row is read from it after this call.
                                            GetExpansionOfElement(finalEl, ref lastChildEl);

                                            tempBoolean = (lastChildEl.LabelValue != null);
                                            actLoc = finalEl.Row;
                                            if (!tempBoolean)
                                            {
                                            }
                                            else
                                            {
                                                lastPrvN = lastChildEl.Row;
                                            }

                                            // The addresses cover only the layout's actual
                                            // columns, but EntireRow widens them to whole sheet
                                            // rows, so cells outside the layout move too.
                                            Range rng = ws.
                                                Range[loopLay.GetActualStartCol() + actInsLoc.ToString(),
                                                loopLay.GetActualEndCol() + lastCss.ToString()].EntireRow;

                                            Range rnw = ws
                                                .Range[loopLay.GetActualStartCol() + actLoc.ToString(),
                                                loopLay.GetActualEndCol() + lastPrvN.ToString()].EntireRow;

                                            Range orgCel = ws.Range[loopLay.TablePlaceholder.StartCol + lastPrvN];

                                            // A one-row target whose start-column cell is a locked
                                            // formula is a computed row, so it is not displaced.
                                            tempBoolean = (rnw.Rows.Count == 1);
                                            if (tempBoolean)
                                            {
                                                tempBoolean = (orgCel.HasFormula) && ((orgCel.Locked));
                                                if (tempBoolean)
                                                {
                                                    MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Hand);
                                                    iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                                                    return;
                                                }
                                            }

                                            // Example: a moving block on rows 10 to 12 (actInsLoc
                                            // 10, lastCss 12) goes above a target on rows 7 to 9
                                            // (actLoc 7). The cut rows are inserted at row 7, so
                                            // they land on rows 7 to 9 and the target shifts to
                                            // rows 10 to 12. That new start is rowIncNon = 7 + (12
                                            // - 10) + 1 = 10.
                                            int rowIncNon = 0;
                                            int wdth = 0;
                                            rowIncNon = actLoc + (lastCss - actInsLoc) + 1;
                                            rnw.Insert(XlDirection.xlDown, rng.Cut(Type.Missing));

                                            // When hidden siblings were skipped, the target block
                                            // is moved again to sit just above row wdth, which
                                            // equals lastCss + 1. Example: target on 5-6, hidden
                                            // rows 7-9, moving block 10-12. The first insert gives
                                            // moving 5-7, target 8-9, hidden 10-12, with rowIncNon
                                            // 8. Cutting rows 8 to 9 and inserting them above row
                                            // 13 gives moving 5-7, hidden 8-10, target 11-12.
                                            tempBoolean = (nxtBlpcHRow > 0);
                                            if (tempBoolean)
                                            {
                                                wdth = actInsLoc + (lastCss - actInsLoc) + 1;
                                                Range rwng = ws
                                                    .Range[loopLay.GetActualStartCol() + rowIncNon.ToString(),
                                                loopLay.GetActualEndCol() + (rowIncNon +
                                                lastPrvN - actLoc)
                                                .ToString()].EntireRow;

                                                Range rrie = ws
                                                    .Range[loopLay.GetActualStartCol() + wdth.ToString(),
                                                loopLay.GetActualEndCol() + wdth.ToString()].EntireRow;

                                                rrie.Insert(XlDirection.xlDown, rwng.Cut(Type.Missing));
                                            }

                                            // Selects prvEL's column at row actLoc, the moved
                                            // element's new top row.
                                            ws.Range[prvEL.Column + actLoc.ToString()].Select();
                                        }
                                        else
                                        {
                                            MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Hand);
                                            iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        MsgBox.Show(MessageResource.BP06_10_EM17, MessageBoxIcon.Hand);
                                        iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

                // Relocks the sheets once every related layout has been processed.
                iFileCore.Classes.Startup.LockAllSheets(ws.Name);
            }
        }
        #endregion Methods
    }
}
