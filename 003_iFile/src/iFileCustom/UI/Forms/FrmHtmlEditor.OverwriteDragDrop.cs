/*
 * Writes data dragged into a worksheet table back into the layout's placeholder cells, either
 * adding it to the values already there or replacing them. Each call reads the sheet's layout and
 * locates the line-item, note-number and value placeholders around the target cell, then empties
 * them and deletes the footnotes on the value cells. The dragged table is then walked column by
 * column and row by row. It builds a bar-separated line-item label, a comma-separated note list
 * and one value per value column. When several rows are dropped in overwrite mode, the values are
 * summed and each affected value cell gets a footnote showing how the total was built. The rebuilt
 * texts and values are then written back to the same placeholders.
 */
using iFile.iFileCore;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using System.Web.UI;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using TXTextControl;
using ListBox = System.Windows.Forms.ListBox;
using Screen = System.Windows.Forms.Screen;
using TaxonomyLoader;
using System.Configuration.Internal;
using System.Web.UI.WebControls;
using ExtensionMethods = iFile.iFileCore.Classes.ExtensionMethods;

namespace iFile.iFileCustom.UI.Forms
{
	public partial class FrmHtmlEditor : BaseForm
	{
        #region "FootNote Temp Preserve"

        /// <summary>
        /// Target is the cell the data was dropped on. dtDrag must contain "LineItems" and "Tags"
        /// columns, plus "NotesNumber" when the note column checkbox is ticked. isOverwrite decides
        /// between summing several rows with footnotes and plain replacement. Every sheet edit goes
        /// through the form's ws worksheet.
        /// </summary>
        private void OverwriteDragDrop(Range Target, ActionAutoTag autoTagObject, DataTable dtDrag, bool isOverwrite)
        {
            try
            {
                SheetEditorBL objSheetEditorBL = new SheetEditorBL();
                // The sheet's layouts are looked up by worksheet name and then narrowed to the
                // single layout that contains the target's column letter and row.
                SheetDetails objSheetDetails = objSheetEditorBL.GetSheetDetails(ws.Name);

                LayoutEditorBL objLayoutEditorBL = new LayoutEditorBL();
                bool showNoteColumn = chkBoxNoteColumn.Checked;

                List<LayoutDetails> _LayoutsInSheet = objSheetDetails.Layouts;
                LayoutDetails objLayout = objLayoutEditorBL.GetLayoutForCell(ExtensionMethods.Chr(Target.Column), Target.Row, ref _LayoutsInSheet);

                Placeholder objDimensionPH = null;
                // Placeholders are found by their marker text: the line-item label, the note
                // serial and the primary value. Any of them can come back null when the layout
                // does not use that marker.
                Placeholder objLineItemPH = GetPlaceHolder(objLayout, "#PRMUSRLBL#");
                Placeholder objNotePH = GetPlaceHolder(objLayout, "#SERIAL#");
                Placeholder objValuePH = GetPlaceHolder(objLayout, "#PRIM#");

                // When line-item labels run across a row instead of down a column, the dimension
                // label placeholder takes the line-item's place for the rest of the method.
                if (objLineItemPH != null && objLayout.IsPlaceholderHorizontal(objLineItemPH))
                {
                    objDimensionPH = GetPlaceHolder(objLayout, "#DIMUSRLBL#");
                    objLineItemPH = objDimensionPH;
                }

                string dimensionValue = string.Empty;
                dimensionValue = GetValueForPlaceholderTarget(objLineItemPH, Target, ws, objLayout);

                // The label currently in the line-item placeholder is read before it is cleared.
                // It becomes part of the footnote text built for cells that have no footnote yet.
                string lineItemValue = GetValueForPlaceholderTarget(objLineItemPH, Target, ws, objLayout);
                Range lineItemRange = GetTableRangeOnlyRowWise(objLineItemPH, Target, ws, objLayout);

                string notetValue = GetValueForPlaceholderTarget(objNotePH, Target, ws, objLayout);
                // valueList holds the existing value placeholder texts in row order. It is later
                // reused as the output buffer, indexed by dragged column minus the offset i.
                List<string> valueList = GetTableValueForPlaceholderTarget(objValuePH, Target, ws, objLayout);
                Range valueRange = GetTableRangeOnlyRowWise(objValuePH, Target, ws, objLayout);


                //Remove Source Tagging
                UpdateValueForPlaceholderTarget(objLineItemPH, Target, ws, objLayout, string.Empty);
                // The three placeholders are emptied before new content is written, so nothing
                // from the previous tagging survives if a later step fails.
                UpdateValueForPlaceholderTarget(objNotePH, Target, ws, objLayout, string.Empty);
                UpdateValueTablePlaceholderTargetRowWise(objValuePH, Target, ws, objLayout, valueList, true);

                //Delete Notes

                int j = 0;

                // Each value cell's footnote is deleted and its matching valueList slot is
                // cleared. Later arithmetic on those slots therefore starts from zero, because an
                // empty string parses to 0.
                if (valueRange != null)
                {
                    foreach (Range lineItemCell in valueRange)
                    {
                        // valueRange may hold more cells than valueList has entries, so slots
                        // beyond the list are skipped while their footnotes are still deleted.
                        if (valueList.Count > j)
                        {
                            valueList[j] = string.Empty;
                        }
                        j += 1;
                        FootNotesBL objFootNotesBL = new FootNotesBL(true);
                        // The sheets are unlocked only around the footnote deletion and locked
                        // again straight afterwards, once per cell.
                        Startup.UnlockAllSheets(ws.Name);
                        objFootNotesBL.DeleteFootNote(lineItemCell.Row, ExtensionMethods.Chr(lineItemCell.Column), ref ws);
                        Startup.LockAllSheets(ws.Name);
                    }
                }

                //Source Tagging Logic

                #region "Source Tagging Logic"

                DataRow dr = null;
                StringBuilder sb = new StringBuilder();
                StringBuilder sbNote = new StringBuilder();
                List<Range> noteCellList = new List<Range>();

                // The scale comes from the template at the target cell, unless ScaleDictionary has
                // an entry for the target's primary tag, in which case that entry wins.
                long scale = GetTemplateScale(ws, ExtensionMethods.Chr(Target.Column), Target.Row, objLayout);
                string uniqueIdString = GetPrimaryTagFromRange(Target);
                if (ScaleDictionary.ContainsKey(uniqueIdString))
                {
                    scale = ScaleDictionary[uniqueIdString];
                }

                // i is the index of the first dragged value column: 2 for the line-item and tag
                // columns, or 3 when the note column is shown. For example, with notes shown,
                // dragged column 5 maps to valueList[2].
                int i = 2;

                if ((showNoteColumn))
                {
                    i = i + 1;
                }

                // Footnote parts are grouped by valueList index, so all dropped rows that feed the
                // same value end up in one footnote.
                Dictionary<int, List<FootnoteAggregateText>> tempPlaceHolder = new Dictionary<int, List<FootnoteAggregateText>>();
                string currentFootnoteTextWithoutValue = string.Empty;
                string newtagginFootnote = string.Empty;
                Range placeHolderFootNote = null;
                decimal previousValue = 0;

                // Summing with footnotes only happens for an overwrite with more than one dropped
                // row. A single row, or any drop that is not an overwrite, takes the plain
                // replacement path further down.
                if (dtDrag.Rows.Count > 1 && isOverwrite == true)
                {
                    for (int k = 0; k < dtDrag.Columns.Count; k++)
                    {
                        // Each value column claims the next value cell not yet in noteCellList,
                        // taken in range order. The first value column gets the first cell, the
                        // next column the second, and so on. If every cell is already claimed,
                        // placeHolderFootNote stays null and that column adds no footnote parts.
                        if (i <= k)
                        {
                            placeHolderFootNote = null;
                            foreach (Range lineItemCell in valueRange)
                            {
                                if (CheckWhetherRangeExist(noteCellList, lineItemCell) == false)
                                {
                                    previousValue = 0;
                                    noteCellList.Add(lineItemCell);
                                    placeHolderFootNote = lineItemCell;
                                    // Footnote text already on the claimed cell is reused as the
                                    // start of the new footnote. When the cell has none, a fresh
                                    // template is built instead.
                                    currentFootnoteTextWithoutValue = GetExistingFootnote(lineItemCell, ws, autoTagObject);
                                    if (string.IsNullOrEmpty(currentFootnoteTextWithoutValue))
                                    {
                                        DateTime _ReferenceDate = GetPlaceholderValue.GetLocalEndDate(ExtensionMethods.Chr(lineItemCell.Column), lineItemCell.Row, ref ws, ref objLayout);
                                        int _ReferenceYear = _ReferenceDate.Year;

                                        // A null or empty cell value is treated as "0" before
                                        // parsing.
                                        string existingValue = Convert.ToString(ws.Range[ExtensionMethods.Chr(lineItemCell.Column) + lineItemCell.Row, Type.Missing].Value2).ToString();
                                        if (string.IsNullOrEmpty(existingValue))
                                        {
                                            existingValue = "0";
                                        }
                                        // The template reads "<reference year>: <line-item label>
                                        // [{0}] = ". The {0} slot is filled later with the
                                        // formatted total.
                                        StringBuilder newTemplate = new StringBuilder();
                                        newTemplate.Append(_ReferenceYear);
                                        newTemplate.Append(": ");
                                        newTemplate.Append(lineItemValue);
                                        newTemplate.Append(" [");
                                        newTemplate.Append("{0}");
                                        newTemplate.Append("] = ");
                                        newtagginFootnote = newTemplate.ToString();
                                        decimal.TryParse(existingValue, out previousValue);
                                    }
                                    break;
                                }
                            }
                        }

                        // Every dropped row is visited for each column k, so the label and note
                        // builders are appended to once per column whose cell is the row's own
                        // LineItems or NotesNumber cell.
                        for (int l = 0; l < dtDrag.Rows.Count; l++)
                        {
                            dr = dtDrag.Rows[l];

                            // The comparison is between the two cell objects, so it matches when
                            // column k holds the same object as the row's LineItems cell.
                            if ((dr["LineItems"]) == (dr[k]))
                            {
                                if (string.IsNullOrEmpty(Convert.ToString(dr["LineItems"])) == false)
                                {
                                    if (dr != dtDrag.Rows[0])
                                    {
                                        sb.Append("| ");
                                        if (sb.ToString().Equals("|"))
                                        {
                                            sb = new StringBuilder();
                                        }
                                    }
                                    sb.Append((Convert.ToString(dr["LineItems"]) + " "));
                                }
                            }

                            if (showNoteColumn && (dr["NotesNumber"]) == (dr[k]))
                            {
                                if (string.IsNullOrEmpty(Convert.ToString(dr["NotesNumber"])) == false)
                                {
                                    if (dr != dtDrag.Rows[0] && string.IsNullOrEmpty(Convert.ToString(dr["NotesNumber"])) == false)
                                    {
                                        sbNote.Append(",");
                                        if (sbNote.ToString().Equals(","))
                                        {
                                            sbNote = new StringBuilder();
                                        }
                                    }
                                    sbNote.Append(Convert.ToString(dr["NotesNumber"]));
                                }
                            }

                            // Only value cells are summed: a column is skipped when its cell is
                            // the row's LineItems, Tags or shown NotesNumber cell, and also when
                            // no footnote cell was claimed for it.
                            if (((showNoteColumn && (dr["NotesNumber"]) != (dr[k])) || showNoteColumn == false) &&
                                ((dr["LineItems"] != dr[k]) && (dr["Tags"] != dr[k])) && placeHolderFootNote != null)
                            {

                                if (valueList.Count > (k - i))
                                {
                                    decimal actualValue = 0;
                                    decimal.TryParse(valueList[(k - i)], out actualValue);
                                    decimal value = 0;
                                    decimal.TryParse(Convert.ToString(dr[k]), out value);

                                    // The dropped value is added to the running slot. For example,
                                    // rows holding 10 and 5 in the same column leave "15" in
                                    // valueList. An unparsable entry counts as 0.
                                    valueList[(k - i)] = string.Empty + (actualValue + value);

                                    int dictionaryKey = k - i;

                                    // The first part for a slot creates its list and the following
                                    // parts are appended to it. Both branches record the row's
                                    // label, the row's value times scale, the running total times
                                    // scale and the claimed cell.
                                    if (tempPlaceHolder.Keys.Contains(dictionaryKey) == false)
                                    {
                                        List<FootnoteAggregateText> tempList = new List<FootnoteAggregateText>();

                                        FootnoteAggregateText footNoteText = new FootnoteAggregateText();
                                        footNoteText.Label = Convert.ToString(dr["LineItems"]);
                                        footNoteText.Value = (value * scale);
                                        // Existing footnote text is continued with a trailing "
                                        // +", while a new footnote starts from the year template.
                                        if (!string.IsNullOrEmpty(currentFootnoteTextWithoutValue))
                                        {
                                            footNoteText.ParentFootnoteText = currentFootnoteTextWithoutValue + " +";
                                        }
                                        else
                                        {
                                            footNoteText.ParentFootnoteText = newtagginFootnote;
                                        }
                                        footNoteText.TotalValue = (actualValue + value) * scale;
                                        footNoteText.RangeCell = placeHolderFootNote;
                                        tempList.Add(footNoteText);

                                        tempPlaceHolder.Add(dictionaryKey, tempList);
                                    }
                                    else
                                    {
                                        List<FootnoteAggregateText> tempList = tempPlaceHolder[dictionaryKey];

                                        FootnoteAggregateText footNoteText = new FootnoteAggregateText();
                                        footNoteText.Label = Convert.ToString(dr["LineItems"]);
                                        footNoteText.Value = (value * scale);
                                        if (!string.IsNullOrEmpty(currentFootnoteTextWithoutValue))
                                        {
                                            footNoteText.ParentFootnoteText = currentFootnoteTextWithoutValue + " +";
                                        }
                                        else
                                        {
                                            footNoteText.ParentFootnoteText = newtagginFootnote;
                                        }
                                        footNoteText.TotalValue = (actualValue + value) * scale;
                                        footNoteText.RangeCell = placeHolderFootNote;
                                        tempList.Add(footNoteText);
                                    }
                                }
                            }
                        }
                    }

                    StringBuilder tempBuilder = new StringBuilder();
                    // For each slot, one footnote string is assembled: the first part's parent
                    // text, then each part's FootnoteText joined with " + ". No extra joiner is
                    // added when the text already ends with a plus or equals sign.
                    foreach (int key in tempPlaceHolder.Keys)
                    {
                        if (tempPlaceHolder[key].Count > 0)
                        {
                            tempBuilder.Append(tempPlaceHolder[key][0].ParentFootnoteText);
                        }
                        decimal parentFootnote = 0;
                        foreach (FootnoteAggregateText item in tempPlaceHolder[key])
                        {
                            parentFootnote = parentFootnote + item.Value;

                            if (tempBuilder.ToString().EndsWith(" +") || tempBuilder.ToString().EndsWith(" + ") || tempBuilder.ToString().EndsWith(" = ") || tempBuilder.ToString().EndsWith(" ="))
                            {
                                tempBuilder.Append(item.FootnoteText);
                            }
                            else
                            {
                                tempBuilder.Append(" + ");
                                tempBuilder.Append(item.FootnoteText);
                            }

                            // The footnote is written once the last part of the slot has been
                            // appended, and the builder is then reset for the next slot.
                            if (tempPlaceHolder[key].Last().Equals(item))
                            {
                                decimal existingParentValue = 0;
                                // The total comes from valueList, which already holds the summed
                                // value, rather than from the parts' TotalValue.
                                decimal.TryParse(valueList[key], out existingParentValue);

                                // Locked cells and dropdown cells are left without a footnote, but
                                // their summed value is still written below.
                                if (!((bool)item.RangeCell.Locked || CommonUtilExcel.CheckIfDropdownCell(item.RangeCell, ws, false)))
                                {
                                    FootNotesBL objFootNotesBL = new FootNotesBL(true);
                                    FootNotes objFootNote = new FootNotes();
                                    // The {0} slot receives the total times scale, with thousands
                                    // separators and trailing zeros dropped. For example, 1.5 with
                                    // scale 1000 gives "1,500".
                                    objFootNote.HtmlText = string.Format(tempBuilder.ToString(), (existingParentValue * scale).ToString("#,##0.############################"));

                                    // The assembled text is converted to RTF before it is stored,
                                    // and the sheets are unlocked only for the write.
                                    objFootNote.HtmlText = autoTagObject.GetRTFtext(objFootNote.HtmlText);
                                    Startup.UnlockAllSheets(ws.Name);
                                    objFootNotesBL.SetFootNote(ws, objFootNote, item.RangeCell.Row, ExtensionMethods.Chr(item.RangeCell.Column));
                                    Startup.LockAllSheets(ws.Name);
                                }

                                tempBuilder = new StringBuilder();
                            }
                        }
                    }

                    // The rebuilt label, notes and summed values are written back into the
                    // placeholders that were emptied at the start.
                    UpdateValueForPlaceholderTarget(objLineItemPH, Target, ws, objLayout, sb.ToString());
                    UpdateValueForPlaceholderTarget(objNotePH, Target, ws, objLayout, sbNote.ToString());
                    UpdateValueTablePlaceholderTargetRowWise(objValuePH, Target, ws, objLayout, valueList, false);
                }
                else
                {
                    // Replacement path: the label and notes are gathered as above, but each value
                    // column overwrites its slot directly. The value is not summed and no
                    // footnotes are made.
                    for (int k = 0; k < dtDrag.Columns.Count; k++)
                    {
                        for (int l = 0; l < dtDrag.Rows.Count; l++)
                        {
                            dr = dtDrag.Rows[l];

                            if ((dr["LineItems"]) == (dr[k]))
                            {
                                if (string.IsNullOrEmpty(Convert.ToString(dr["LineItems"])) == false)
                                {
                                    // On rows after the first a bar separator is added. If nothing
                                    // has been collected yet, the bar alone is dropped so the
                                    // label does not start with it.
                                    if (dr != dtDrag.Rows[0])
                                    {
                                        sb.Append("|");
                                        if (sb.ToString().Equals("|"))
                                        {
                                            sb = new StringBuilder();
                                        }
                                    }
                                    sb.Append((Convert.ToString(dr["LineItems"]) + " "));
                                }
                            }

                            if (showNoteColumn && (dr["NotesNumber"]) == (dr[k]))
                            {
                                if (string.IsNullOrEmpty(Convert.ToString(dr["NotesNumber"])) == false)
                                {
                                    if (dr != dtDrag.Rows[0])
                                    {
                                        sbNote.Append(",");
                                        if (sbNote.ToString().Equals(","))
                                        {
                                            sbNote = new StringBuilder();
                                        }
                                    }
                                    sbNote.Append(Convert.ToString(dr["NotesNumber"]));
                                }
                            }

                            if (((showNoteColumn && (dr["NotesNumber"]) != (dr[k])) || showNoteColumn == false) && (dr["LineItems"] != dr[k]) && (dr["Tags"] != dr[k]))
                            {
                                if (valueList.Count > (k - i))
                                {
                                    // An empty dragged cell clears the target slot rather than
                                    // leaving the old value.
                                    if (string.IsNullOrEmpty(Convert.ToString(dr[k])) == false)
                                    {
                                        decimal value = 0;
                                        bool containsPercentage = false;
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(Convert.ToString(dr[k])))
                                            {
                                                // A percent sign is stripped only when it appears
                                                // after the first character. The stripped text is
                                                // written back into the dragged row, and any error
                                                // raised by that write is ignored.
                                                if (Convert.ToString(dr[k]).IndexOf("%") > 0)
                                                {
                                                    dr[k] = Convert.ToString(dr[k]).Replace("%", string.Empty);
                                                    containsPercentage = true;
                                                }
                                            }
                                        }
                                        catch
                                        {

                                        }
                                        // The parsed number is stored unscaled. A percentage gets
                                        // its sign re-added, so "12.5%" stays "12.5%", while
                                        // unparsable text becomes "0".
                                        decimal.TryParse(Convert.ToString(dr[k]), out value);
                                        if (containsPercentage == false)
                                        {
                                            valueList[(k - i)] = string.Empty + (value);
                                        }
                                        else
                                        {
                                            valueList[(k - i)] = (value) + "%";
                                        }
                                    }
                                    else
                                    {
                                        valueList[(k - i)] = string.Empty;
                                    }
                                }
                            }
                        }
                    }

                    // The placeholders are rewritten in the same order as the summing path: label,
                    // notes, then the value table.
                    UpdateValueForPlaceholderTarget(objLineItemPH, Target, ws, objLayout, sb.ToString());
                    UpdateValueForPlaceholderTarget(objNotePH, Target, ws, objLayout, sbNote.ToString());
                    UpdateValueTablePlaceholderTargetRowWise(objValuePH, Target, ws, objLayout, valueList, false);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is passed back to the caller. The sheets may then
                // be left partly cleared or still unlocked.
                throw ex;
            }
        }
        #endregion
    }
}
