/*
 * Writes auto-tag dimension data into worksheet table cells where a cell's primary element and
 * domain members match an incoming entry. SetAutoMapDimensionSheetLayoutDetails shows the
 * user-label and serial-to-note columns and reloads the sheet details. It then walks each layout,
 * or only the one containing targetCell, and passes layouts that have a primary placeholder to
 * SetFigureValues. SetFigureValues scans the table placeholder cell by cell and gathers domain
 * members from the row and the header rows. When GetDomainValAndCheck accepts them, it writes
 * labels, notes, data and the domain label and colours the source cells. The shared overWriteData
 * field gates writing, and once it turns false every loop stops.
 */
using iFile.iFileCore.Classes;
using iFile.iFileCore.Utility;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using Excel = Microsoft.Office.Interop.Excel;
namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {
        #region SetAutoMapDimensionSheetLayoutDetails
        /// <summary>
        /// Fills matching cells of the sheet's layouts. When this call had shown the user-label and
        /// serial-to-note columns, it hides them again afterwards, then relocks the sheets and
        /// turns screen updating back on.
        /// </summary>
        internal void SetAutoMapDimensionSheetLayoutDetails(Excel.Range targetCell, SheetEditorBL sheetBL, SheetDetails sheetDt, Excel.Worksheet ws, List<DimensionDataAutoTag> dimensionDataAutoTag, bool isNoteColumn)
        {
            (ws.Application as dynamic).ScreenUpdating = false;

            // These are reset for every layout so that a placeholder found in one layout never
            // leaks into the next.
            Placeholder primaryPlaceHld = null;
            Placeholder notesPlaceHld = null;
            Placeholder primaryUserLabelDomainHld = null;
            Placeholder userLabelPlaceHld = null;
            Placeholder tablePlaceHld = null;

            LayoutEditorBL layoutBL = new LayoutEditorBL();
            UserLabelsBL userLabelsBL = new UserLabelsBL();
            SerialToNotesBL serialToNotesBL = new SerialToNotesBL();

            // These stay false unless the matching Show call returns false, so the finally block
            // hides only what this call actually showed, or what it tried to show when the call
            // threw.
            bool hideSerialToNote = false;
            bool hideUserLabel = false;

            try
            {
                #region UserLabelAndSerailtoNote related code
                // When the columns become visible, the sheet details are reloaded with both flags
                // true so the layouts reflect the shown columns. Any exception in this block is
                // swallowed.
                bool userLabelShown = userLabelsBL.ShowUserLabel(ws, true);
                if (userLabelShown == false) { hideUserLabel = true; }
                else { sheetDt = sheetBL.GetSheetDetails(ws.Name, true, true); }

                // Same pattern as the user labels, and it may reload sheetDt a second time.
                bool serialToNoteShown = serialToNotesBL.ShowSerialToNote(ws, true);
                if (serialToNoteShown == false) { hideSerialToNote = true; }
                else { sheetDt = sheetBL.GetSheetDetails(ws.Name, true, true); }
                #endregion
            }
            catch
            {
            }

            try
            {
                // If sheetDt or its layouts are null, the exception lands in the empty catch and
                // the finally block still runs.
                foreach (LayoutDetails lyt in sheetDt.Layouts)
                {
                    primaryPlaceHld = null;
                    notesPlaceHld = null;
                    primaryUserLabelDomainHld = null;
                    userLabelPlaceHld = null;
                    tablePlaceHld = null;

                    tablePlaceHld = lyt.TablePlaceholder;

                    // With a target cell, only the layout whose column span and row span contain
                    // it is processed. For example, a cell at row 10 is skipped by a layout
                    // spanning rows 12 to 40.
                    if (targetCell != null && !((targetCell.Column >= lyt.StartCol.Asc()) && (targetCell.Column <= lyt.EndCol.Asc()) && (targetCell.Row >= lyt.StartRow) && (targetCell.Row <= lyt.EndRow)))
                            continue;

                    primaryPlaceHld = lyt.Placeholders.Find(h => h.PlaceholderId == PlaceholderType.PrimaryValue);
                    notesPlaceHld = lyt.Placeholders.Find(h => h.PlaceholderId == PlaceholderType.NotesValue);
                    userLabelPlaceHld = lyt.Placeholders.Find(h => h.PlaceholderId == PlaceholderType.UserLabel);
                    primaryUserLabelDomainHld = lyt.Placeholders.Find(h => h.PlaceholderId == PlaceholderType.PrimaryUserLabelDomainValue);

                    if (primaryPlaceHld != null)
                    {
                        // A null overWriteData counts as true. Once it is false, no further layout
                        // is written.
                        if (overWriteData ?? true)
                            SetFigureValues(dimensionDataAutoTag, ws, lyt, primaryPlaceHld, notesPlaceHld, userLabelPlaceHld, tablePlaceHld, primaryUserLabelDomainHld);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Cleanup runs whether or not the loop threw, and it mirrors the Show calls made
                // at the start.
                if (!hideUserLabel)
                {
                    userLabelsBL.HideUserLabel(ws, true);
                }

                if (!hideSerialToNote)
                {
                    serialToNotesBL.HideSerialToNote(ws, true);
                }

                // Sheets are relocked here because SetFigureValues unlocks them before writing.
                if (ws != null)
                {
                    Startup.LockAllSheets(ws.Name);
                }

                (ws.Application as dynamic).ScreenUpdating = true;

                // Clears the references so that nothing holds the worksheet after the call.
                ws = null;
                primaryPlaceHld = null;
                notesPlaceHld = null;
                primaryUserLabelDomainHld = null;
                userLabelPlaceHld = null;
                tablePlaceHld = null;
            }
        }
        #endregion

        #region SetFigureValues 
        /// <summary>
        /// Returns overWriteData ?? true after a full or interrupted scan. It returns true when
        /// there is no primary placeholder or when an exception was caught.
        /// </summary>
        private bool SetFigureValues(List<DimensionDataAutoTag> dimensionDataAutoTag, Excel.Worksheet ws, LayoutDetails lyt, Placeholder primaryPlaceHld, Placeholder notesPlaceHld, Placeholder userLabelPlaceHld, Placeholder tablePlaceHld, Placeholder primaryUserLabelDomainHld)
        {
            // Tracks GetDomainValAndCheck's verdict for the current entry, and it is reset to true
            // before each check.
            bool result = true; ;
            int row;
            LayoutEditorBL layoutDisplay;
            try
            {
                if (primaryPlaceHld != null)
                {
                    layoutDisplay = new LayoutEditorBL();
                    string primaryTag = string.Empty;
                    List<Excel.Range> cellsToRefresh = new List<Excel.Range>();

                    var primaryDomainElementHistoryDictionary = new Dictionary<int, List<DomainElement>>();

                    var noteValueDictionary = new Dictionary<int, String>();
                    string primaryDomainLabel = string.Empty;
                    string primaryElementLabel = string.Empty;
                    string primaryStdLabel = string.Empty;
                    // Visits every cell of the table placeholder, row by row and then column by
                    // column within the row.
                    for (row = tablePlaceHld.StartRow; row <= tablePlaceHld.EndRow; row++)
                    {
                        PrimaryElement PrimaryEle = null;
                        for (int col = tablePlaceHld.StartCol.Asc(); col <= tablePlaceHld.EndCol.Asc(); col++)
                        {
                            // Resolves the primary element that the layout assigns to this cell.
                            // Cells without an element id are ignored.
                            PrimaryEle = GetPlaceholderValue.GetPrimaryElementForCell(col.Chr(), row, ref ws, ref lyt, primaryPlaceHld, true);

                            if (PrimaryEle != null && PrimaryEle.ElHref != null && !(string.IsNullOrEmpty(PrimaryEle.ElHref.ElementId()))) //Set domain value if any of the label col values exist for the given row.
                            {
                                primaryTag = PrimaryEle.ElHref.ElementId();

                                // Every entry whose PrimaryTag equals the cell's element id is
                                // tried in turn until one is accepted.
                                foreach (DimensionDataAutoTag dimensionElement in dimensionDataAutoTag)
                                {
                                    if (dimensionElement != null && !string.IsNullOrEmpty(dimensionElement.PrimaryTag) && primaryTag.Equals(dimensionElement.PrimaryTag))
                                    {
                                        List<DomainElement> GridRowDomEle = new List<DomainElement>();

                                        // Collects the row's dimension domain members for this
                                        // cell. The list is then extended with header values from
                                        // the same column.
                                        GridRowDomEle = GetPlaceholderValue.GetDimensionDomainForCell(col.Chr(), row, ref ws, ref lyt, false);
                                        //Remove Dom rows with no labels
                                        for (int i = 0; i < GridRowDomEle.Count; i++)
                                        {
                                            // Drops members with neither a label nor a standard
                                            // label. Stepping i back keeps the index on the next
                                            // item: for [A, empty, B], removing index 1 resets i
                                            // to 0, and the loop then checks B at index 1.
                                            if (string.IsNullOrEmpty(GridRowDomEle[i].LabelValue) && string.IsNullOrEmpty(GridRowDomEle[i].StandardLabelValue))
                                            {
                                                GridRowDomEle.RemoveAt(i);
                                                i = i - 1;
                                            }
                                        }
                                        //Add dom member date from header if exists
                                        var maxDateList = lyt.GetPlaceholderOfType("#STDTENDTDATE#", PlaceholderType.Top);
                                        // When the layout has a top date placeholder, the value in
                                        // this column on that placeholder's start row is added as
                                        // a domain member, but only if it is not empty.
                                        if (maxDateList != null && maxDateList.Count > 0)
                                        {
                                            if (GridRowDomEle == null)
                                                GridRowDomEle = new List<DomainElement>();
                                            DomainElement domEl = new DomainElement { LabelValue = Convert.ToString(ws.Range[col.Chr() + maxDateList[0].StartRow].Value2) };
                                            if (!string.IsNullOrEmpty(domEl.LabelValue))
                                            {
                                                GridRowDomEle.Add(domEl);
                                            }
                                        }
                                        //Get header domain members
                                        var headerDomList = lyt.GetPlaceholderOfType("#DOM#", PlaceholderType.Top);
                                        // Each top domain placeholder row adds this column's
                                        // header value as a member.
                                        if (headerDomList != null && headerDomList.Count > 0)
                                        {
                                            foreach (var domainHeaderPlaceholder in headerDomList)
                                            {
                                                // The row is used only if its left domain column is
                                                // non-empty and does not contain the consolidated
                                                // dimension id.
                                                string cellVal = Convert.ToString(ws.Range[lyt.GetLeftDomainCol() + domainHeaderPlaceholder.StartRow].Value2);
                                                if (!string.IsNullOrEmpty(cellVal) && !(cellVal.Contains(InstanceContext.ConsolidatedDimensionId)))
                                                {
                                                    if (GridRowDomEle == null)
                                                        GridRowDomEle = new List<DomainElement>();
                                                    DomainElement domEl = new DomainElement { LabelValue = Convert.ToString(ws.Range[col.Chr() + domainHeaderPlaceholder.StartRow].Value2) };
                                                    if (!string.IsNullOrEmpty(domEl.LabelValue))
                                                    {
                                                        GridRowDomEle.Add(domEl);
                                                    }
                                                }
                                            }
                                        }

                                        // Matching needs at least one member on the grid side and
                                        // at least one on the entry side.
                                        if (GridRowDomEle != null && GridRowDomEle.Count > 0 && dimensionElement.DomainMembers != null && dimensionElement.DomainMembers.Count > 0)
                                        {
                                            if (dimensionElement.DomainMembers != null)
                                            {
                                                var primaryDomainLabelMember = string.Empty;
                                                result = true;
                                                var domainLabel = GetDomainValAndCheck(GridRowDomEle, dimensionElement, ref result);

                                                if (result)
                                                {
                                                    // Notifies any progress listener once per accepted
                                                    // match.
                                                    if (ProgressPolling != null)
                                                    {
                                                        ProgressPolling();
                                                    }
                                                    FrmHtmlEditor.isAutoMappingPerformed = true;
                                                    Startup.UnlockAllSheets(ws.Name);                                                   
                                                    // When this returns true, the cell is skipped and
                                                    // the next entry is tried, and the sheets are left
                                                    // unlocked at that point.
                                                    if (Check4SelectiveRowsAutoTag(row, col.Chr(), ws))
                                                    {
                                                        continue;
                                                    }
                                                    // Writes the entry's primary label into the
                                                    // user-label placeholder for this cell. The break
                                                    // after each write stops the entry loop when
                                                    // overWriteData has turned false.
                                                    CheckDataExistAndUpdateValueForTarget(cellsToRefresh, userLabelPlaceHld, ws.Range[col.Chr() + row], ws, lyt, dimensionElement.PrimaryLabel);
                                                    if (!(overWriteData ?? true))
                                                        break;

                                                    // Marks the entry's label source cell green once the
                                                    // label has been handled.
                                                    if (dimensionElement.LabelCell != null)
                                                    {
                                                        dimensionElement.LabelCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                                    }
                                                    // Writes the notes into the notes placeholder for
                                                    // this cell. The note source cell is coloured only
                                                    // if the note column exists.
                                                    CheckDataExistAndUpdateValueForTarget(cellsToRefresh, notesPlaceHld, ws.Range[col.Chr() + row], ws, lyt, dimensionElement.NotesData);
                                                    if (!(overWriteData ?? true))
                                                        break;

                                                    if (dimensionElement.NoteCell != null && dimensionElement.IsNoteColumnExist)
                                                    {
                                                        dimensionElement.NoteCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                                    }
                                                    // May ask about overwriting this cell and update
                                                    // overWriteData through the ref.
                                                    CheckAndPromptOverwrite(ws, row, col.Chr(), ref overWriteData);
                                                    if (!(overWriteData ?? true))
                                                        break;

                                                    // Data goes in only when the cell is unlocked and
                                                    // the entry has data. Otherwise the source data cell
                                                    // turns orange instead of green.
                                                    if (!ws.Range[col.Chr() + row].Locked && dimensionElement.Data != null)
                                                    {
                                                        ws.Range[col.Chr() + row].Value2 = dimensionElement.Data;
                                                        dimensionElement.DataCell.CellFormat.BackColor = System.Drawing.Color.PaleGreen;
                                                    }
                                                    else
                                                    {
                                                        dimensionElement.DataCell.CellFormat.BackColor = System.Drawing.Color.Orange;
                                                    }

                                                    // Writes the domain label into the primary
                                                    // user-label domain placeholder.
                                                    CheckDataExistAndUpdateValueForTarget(cellsToRefresh, primaryUserLabelDomainHld, ws.Range[col.Chr() + row], ws, lyt, domainLabel.ToString());
                                                    if (!(overWriteData ?? true))
                                                        break;

                                                    // After one successful entry, the sheets are
                                                    // relocked and the entry loop ends, so each cell
                                                    // receives at most one entry.
                                                    Startup.LockAllSheets(ws.Name);
                                                    result = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Propagates a false overWriteData outward, first out of the column
                            // loop and then out of the row loop.
                            if (!(overWriteData ?? true)) break;
                        }
                        if (!(overWriteData ?? true)) break;
                    }
                    // Reports whether writing was allowed to continue to the end.
                    return overWriteData ?? true;
                }
            }
            catch
            {
                // On failure, the sheets are relocked because the match branch may have left them
                // unlocked.
                if (ws != null)
                {
                    Startup.LockAllSheets(ws.Name);
                }
            }

            // Reached when there is no primary placeholder or when an exception was caught.
            return true;
        }
        #endregion
    }
}
