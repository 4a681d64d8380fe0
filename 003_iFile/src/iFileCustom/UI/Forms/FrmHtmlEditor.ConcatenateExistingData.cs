/*
 * Merges numbers dragged in as a DataTable into a row-grouped table on an Excel sheet and records,
 * as a cell footnote, how each new total was reached. ConcatenateTableWithExistingData finds the
 * layout and placeholders for the target cell and reads the existing labels, note numbers and
 * figures. It then walks the dragged columns, pairing each figure column with the next unclaimed
 * cell of the table range and adding every row's number to that cell's running total. Footnote
 * entries are gathered per column, joined into one text, filled with the new total and written to
 * the cell. The labels, note numbers and totals are then written back.
 * CreateFootnoteFromTemplateData and GetExistingFootnote both return text with a {0} slot, which
 * string.Format fills once the total is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TXTextControl;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Tools.Excel;
using System.Text;
using System.Data;
using iFile.iFileCustom.Classes;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.UI.Forms;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        #region Similar-to-shared-drag-paste rows, if table has only rowwise grouping

        /// <summary>
        /// Relies on the form's ws worksheet and the chkBoxNoteColumn state, and reads dtDrag
        /// columns by the names LineItems, Tags and, when the note column is checked, NotesNumber.
        /// </summary>
        private void ConcatenateTableWithExistingData(Microsoft.Office.Interop.Excel.Range Target,
            ActionAutoTag autoTagObject, System.Data.DataTable dtDrag)
        {
            try
            {
                SheetEditorBL sbl = new SheetEditorBL();
                SheetDetails sd = sbl.GetSheetDetails(ws.Name, true, true);
                LayoutEditorBL lybl = new LayoutEditorBL();
                bool footNoteColumn = chkBoxNoteColumn.Checked;

                //Layouts
                List<LayoutDetails> LayoutList = sd.Layouts;
                // Picks the layout whose area holds the target cell; the list is passed by ref to
                // the layout lookup.
                LayoutDetails lyt_target = lybl.GetLayoutForCell(Target.Column.Chr(), Target.Row, ref LayoutList);

                //Placeholders
                Placeholder clIG = null;
                Placeholder plcHld_LineItems = GetPlaceHolder(lyt_target, "#PRMUSRLBL#");
                Placeholder plcHld_NotesCols = GetPlaceHolder(lyt_target, "#SERIAL#");
                Placeholder plcHld_MatVals = GetPlaceHolder(lyt_target, "#PRIM#");

                // When the user-label placeholder runs horizontally, the #DIMUSRLBL# placeholder
                // is read and updated in its place; if that one is not found, the label slot
                // becomes null and its later update writes nothing.
                if ((plcHld_LineItems != null) && lyt_target.IsPlaceholderHorizontal(plcHld_LineItems))
                {
                    clIG = GetPlaceHolder(lyt_target, "#DIMUSRLBL#");
                    plcHld_LineItems = clIG;
                }

                //Existing data
                string existingLineItems = GetValueForPlaceholderTarget(plcHld_LineItems, Target, ws, lyt_target);
                // The text read from the #PRIM# placeholder later serves as the label at the start
                // of each template footnote.
                string existingNotesIndex = GetValueForPlaceholderTarget(plcHld_MatVals, Target, ws, lyt_target);

                //Table-matrix range left-boundary labels
                Microsoft.Office.Interop.Excel.Range rng_lables = GetTableRangeOnlyRowWise(plcHld_LineItems, Target, ws, lyt_target);
                //Existing Notes
                string existingNotesCols = GetValueForPlaceholderTarget(plcHld_NotesCols, Target, ws, lyt_target);

                // Holds one string per table cell, indexed by dragged column minus column_count;
                // it is updated in place with running sums and written back at the end.
                List<string> existingValues = GetTableValueForPlaceholderTarget(plcHld_MatVals, Target, ws, lyt_target);

                //Table-matrix range
                Microsoft.Office.Interop.Excel.Range rng_table = GetTableRangeOnlyRowWise(plcHld_MatVals, Target, ws, lyt_target);

                DataRow dr = null;
                StringBuilder tags = new StringBuilder();
                StringBuilder sb = new StringBuilder();

                //Store table ranges to avoid duplication
                //in case of merged cells across rows/cols

                List<Microsoft.Office.Interop.Excel.Range> rngList = new List<Microsoft.Office.Interop.Excel.Range>();

                //Footnote aggregate dictionary to
                //consider rollup on columns

                Dictionary<int, List<FootnoteAggregateText>> dicFootAggregate =
                    new Dictionary<int, List<FootnoteAggregateText>>();

                //Scale multiplier if exists
                long scaleMultiplier = GetTemplateScale(ws, Target.Column.Chr(), Target.Row, lyt_target);

                //From Scale dictionary
                string primaryTagVal = GetPrimaryTagFromRange(Target);
                // A scale stored for the target's primary tag overrides the scale found in the
                // template.
                if (ScaleDictionary.ContainsKey(primaryTagVal))
                    scaleMultiplier = ScaleDictionary[primaryTagVal];

                // Counts the leading dragged columns that are not figures: 2, or 3 with the note
                // column. Figure column outer maps to existingValues[outer - column_count], so
                // with the note column, outer 3 maps to index 0.
                int column_count = 2;
                int cnt = 0;

                if (footNoteColumn)
                    column_count = column_count + 1;

                string existingFootnote = string.Empty;
                string templateFootnote = string.Empty;

                Microsoft.Office.Interop.Excel.Range existingRange = null;
                decimal existingAmount = 0;

                for (int outer = 0; outer < dtDrag.Columns.Count; outer++)
                {
                    // For each figure column, the first cell of rng_table not yet claimed is
                    // taken; if every cell is already claimed, existingRange stays null and the
                    // column's numbers are skipped below.
                    if (column_count <= outer)
                    {
                        existingRange = null;
                        foreach (Microsoft.Office.Interop.Excel.Range rng in rng_table)
                        {
                            if (!CheckWhetherRangeExist(rngList, rng))
                            {
                                existingAmount = 0;

                                rngList.Add(rng);
                                existingRange = rng;

                                // A non-empty result is the cell's current footnote with its first
                                // bracketed amount turned into [{0}]; only when it is empty is a
                                // template footnote built from the cell's figure.
                                existingFootnote = GetExistingFootnote(rng, ws, autoTagObject);

                                if (string.IsNullOrEmpty(existingFootnote))
                                {
                                    //Get existing figure
                                    int assertionYear = GetPlaceholderValue.GetLocalEndDate(rng.Column.Chr(), rng.Row, ref ws, ref lyt_target).Year;
                                    // A blank cell counts as 0 in the template footnote.
                                    string figval = Convert.ToString(ws.Range[rng.Column.Chr() + "" + rng.Row].Value2);

                                    if (string.IsNullOrEmpty(figval))
                                    {
                                        figval = "0";
                                    }
                                    templateFootnote = CreateFootnoteFromTemplateData(existingNotesIndex, assertionYear, scaleMultiplier, figval, existingLineItems);
                                    decimal.TryParse(figval, out existingAmount);
                                }
                                // Only one cell is claimed per dragged column.
                                break;
                            }
                        }
                    }

                    for (int inner = 0; inner < dtDrag.Rows.Count; inner++)
                    {
                        // dr[...] returns object, so == and != in the tests below compare
                        // references, not values.
                        dr = dtDrag.Rows[inner];

                        //Line items (first col)
                        if (dr["LineItems"] == dr[outer])
                            if (!(string.IsNullOrEmpty(System.Convert.ToString(dr["LineItems"]))))
                            {
                                // A separator goes before every row's text except the first row's.
                                if (dr != dtDrag.Rows[0])
                                {
                                    sb.Append("| ");

                                    if (sb.ToString().Equals("|"))
                                    {
                                        sb = new StringBuilder();
                                    }
                                }

                                sb.Append(System.Convert.ToString(dr["LineItems"]) + " ");
                            }

                        //Notes serial number (second col, optional)
                        if (footNoteColumn && dr["NotesNumber"] == dr[outer])
                            if (!(string.IsNullOrEmpty(System.Convert.ToString(dr["NotesNumber"]))))
                            {
                                // With notes "3" on the first row and "5" later, tags becomes
                                // "3,5"; if the first row has no note, the lone "," appended
                                // before "5" is discarded, giving "5".
                                if (dr != dtDrag.Rows[0])
                                {
                                    tags.Append(",");

                                    if (tags.ToString().Equals(","))
                                    {
                                        tags = new StringBuilder();
                                    }
                                }

                                tags.Append(System.Convert.ToString(dr["NotesNumber"]));
                            }

                        //Material attribute (all other data cols - concatenate by adding) (test sum - aggregate)
                        if ((footNoteColumn && dr["NotesNumber"] != dr[outer]
                            || !footNoteColumn) && dr["LineItems"] != dr[outer]
                            && dr["Tags"] != dr[outer] && existingRange != null)
                        {
                            // Columns beyond the number of existing table values are ignored.
                            if (!(existingValues.Count + column_count <= outer))
                            {
                                decimal existVal;
                                // TryParse leaves 0 on failure, so blank or non-numeric text adds
                                // nothing.
                                decimal.TryParse(existingValues[outer - column_count], out existVal);

                                decimal currentValue;
                                decimal.TryParse(Convert.ToString(dr[outer]), out currentValue);

                                // The sum is stored back, so rows accumulate: existing "100" with
                                // rows 20 and 30 becomes "120", then "150".
                                existingValues[outer - column_count] = "" + (existVal + currentValue);

                                int columnIndex = outer - column_count;

                                // Both branches build the same entry; they differ only in whether
                                // the column's list already exists.
                                if (dicFootAggregate.Keys.Contains(columnIndex))
                                {
                                    //Existing footnote, just add a constituent

                                    List<FootnoteAggregateText> lstFn = dicFootAggregate[columnIndex];

                                    FootnoteAggregateText fn = new FootnoteAggregateText();
                                    fn.Label = Convert.ToString(dr["LineItems"]);
                                    fn.Value = currentValue * scaleMultiplier;

                                    if (!string.IsNullOrEmpty(existingFootnote))
                                    {
                                        // The " +" ending lets the joining loop below append the
                                        // next term without another separator.
                                        fn.ParentFootnoteText = existingFootnote + " +";
                                    }
                                    else
                                    {
                                        // A template text ends "[figure] ", so the joining loop
                                        // puts " + " before the first term.
                                        fn.ParentFootnoteText = templateFootnote;
                                    }
                                    // TotalValue is the scaled running sum up to this row.
                                    fn.TotalValue = (existVal + currentValue) * scaleMultiplier;

                                    fn.RangeCell = existingRange;
                                    lstFn.Add(fn);
                                }
                                else
                                {
                                    //New footnote, just add a constituent
                                    List<FootnoteAggregateText> lstFn = new List<FootnoteAggregateText>();

                                    FootnoteAggregateText fn = new FootnoteAggregateText();
                                    fn.Label = Convert.ToString(dr["LineItems"]);
                                    fn.Value = currentValue * scaleMultiplier;

                                    if (!string.IsNullOrEmpty(existingFootnote))
                                    {
                                        fn.ParentFootnoteText = existingFootnote + " +";
                                    }
                                    else
                                    {
                                        fn.ParentFootnoteText = templateFootnote;
                                    }
                                    fn.TotalValue = (existVal + currentValue) * scaleMultiplier;
                                    fn.RangeCell = existingRange;

                                    lstFn.Add(fn);
                                    dicFootAggregate.Add(columnIndex, lstFn);
                                }
                            }
                        }
                    }
                }

                StringBuilder sbGlobalFootnote = new StringBuilder();

                // Each column's text starts with its first entry's parent text, then adds every
                // entry's FootnoteText, inserting " + " unless the text already ends with a plus
                // or equals sign.
                foreach (int fnCol in dicFootAggregate.Keys)
                {
                    if (dicFootAggregate[fnCol].Count > 0)
                    {
                        sbGlobalFootnote.Append(dicFootAggregate[fnCol][0].ParentFootnoteText);
                    }

                    decimal groupTotal = 0;
                    foreach (FootnoteAggregateText fan in dicFootAggregate[fnCol])
                    {
                        groupTotal = groupTotal + fan.Value;

                        if ((!sbGlobalFootnote.ToString().EndsWith(" +")
                        && !sbGlobalFootnote.ToString().EndsWith(" + ")
                        && !sbGlobalFootnote.ToString().EndsWith(" = ") && !sbGlobalFootnote.ToString().EndsWith(" =")))
                        {
                            sbGlobalFootnote.Append(" + ");
                            sbGlobalFootnote.Append(fan.FootnoteText);
                        }
                        else
                        {
                            sbGlobalFootnote.Append(fan.FootnoteText);
                        }

                        // At the column's last entry, existingValues holds the final sum, so the
                        // footnote is completed and written.
                        if (dicFootAggregate[fnCol].Last().Equals(fan))
                        {
                            decimal existingValue = 0;
                            decimal.TryParse(existingValues[fnCol], out existingValue);

                            // Locked cells and dropdown cells get no footnote, but the builder is
                            // still reset below.
                            if (!(fan.RangeCell.Locked || CommonUtilExcel.CheckIfDropdownCell(fan.RangeCell, ws, false)))
                            {
                                FootNotesBL footnoteBL = new FootNotesBL(true);

                                FootNotes fn = new FootNotes();
                                // The {0} slot receives the scaled total; the format adds grouping
                                // and up to 28 decimals with no trailing zeros, so 1234.5 at scale
                                // 1000 gives "1,234,500".
                                fn.HtmlText = string.Format(sbGlobalFootnote.ToString(),
                                    ((existingValue) * scaleMultiplier)
                                    .ToString("#,##0.############################"));
                                fn.HtmlText = autoTagObject.GetRTFtext(fn.HtmlText);

                                // Sheets are unlocked for the write and locked again right after
                                // it.
                                Startup.UnlockAllSheets(ws.Name);

                                footnoteBL.SetFootNote(ws, fn, fan.RangeCell.Row,
                                fan.RangeCell.Column.Chr());

                                Startup.LockAllSheets(ws.Name);
                            }
                            // The text is cleared after each column, so the next column starts its
                            // own footnote.
                            sbGlobalFootnote = new StringBuilder();
                        }
                    }
                }

                // Labels are appended to the existing cell text with "|", note numbers with ",";
                // empty text leaves the cell unchanged.
                UpdateValueForPlaceholderTarget(plcHld_LineItems, Target, ws,
                    lyt_target, sb.ToString(), "|");
                UpdateValueForPlaceholderTarget(plcHld_NotesCols, Target, ws,
                    lyt_target, tags.ToString(), ",");
                // Writes the summed figures back into the row-wise table range.
                UpdateValueTablePlaceholderTargetRowWise(plcHld_MatVals, Target, ws, lyt_target, existingValues, false);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Returns the number between the first "[" and the first "]", or 0 when either is missing,
        /// the "[" is at position 0, or the text does not parse; "Y: X [1,250] = ..." gives 1250
        /// under a culture that uses comma grouping.
        /// </summary>
        internal decimal GetFootnoteParentTotal(string value)
        {
            decimal values = 0;

            int start = value.IndexOf("[");
            int end = value.IndexOf("]");

            if (start > 0 && end > 0
                && decimal.TryParse(value.Substring(start + 1, end - start - 1), out values))
                return values;

            return values;
        }

        /// <summary>
        /// Builds "year: label [{0}] = userLabel [scaled figure] "; with label "Revenue", user
        /// label "Sales", figure "12.5" and scale 1000 the result is "year: Revenue [{0}] = Sales
        /// [12,500] ".
        /// </summary>
        private string CreateFootnoteFromTemplateData(string templateTaxonomyLabel, int year, long scale, string figVal, string userLabel)
        {
            decimal figValNumeric;

            // A figure that fails to parse stays 0, giving "[0]".
            if (decimal.TryParse(figVal, out figValNumeric))
            {
                figValNumeric = figValNumeric * scale;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(year); sb.Append(": "); sb.Append(templateTaxonomyLabel);
            sb.Append(" [");
            sb.Append("{0}");
            sb.Append("] = "); sb.Append(userLabel); sb.Append(" [");
            sb.Append(figValNumeric.ToString("#,##0.############################"));
            sb.Append("] ");

            string templateFootnote = sb.ToString();
            return (templateFootnote);
        }

        /// <summary>
        /// Cells are matched by row and column, not by object reference.
        /// </summary>
        private bool CheckWhetherRangeExist(List<Microsoft.Office.Interop.Excel.Range> rngListToAdd, Microsoft.Office.Interop.Excel.Range rng)
        {
            bool exists = rngListToAdd.Exists(r => r.Row == rng.Row && r.Column == rng.Column);

            return (exists);
        }

        /// <summary>
        /// Returns the plain text of the cell's footnote, or an empty string when it has none.
        /// </summary>
        private string GetExistingFootnote(Microsoft.Office.Interop.Excel.Range Target, Microsoft.Office.Interop.Excel.Worksheet ws, ActionAutoTag autoTagObject)
        {
            FootNotesBL footnoteBL = new FootNotesBL(true);
            FootNotes fn = new FootNotes();

            fn = footnoteBL.GetFootNote(Target.Row, Target.Column.Chr(), ref ws);

            string existFn = string.Empty;
            string existActualFn = string.Empty;
            string tempString = string.Empty;

            if (!string.IsNullOrEmpty(fn.HtmlText))
            {
                tempString = autoTagObject.GetRTFToPlaintText(fn.HtmlText);

                int startInd = tempString.IndexOf("[");
                int endInd = tempString.IndexOf("]");

                // The first bracketed amount is replaced by [{0}] so the new total can be
                // formatted in; a "[" at position 0 leaves the text unchanged.
                if (startInd > 0 && endInd > 0)
                {
                    string presuffix = tempString.Substring(0, startInd);
                    string suffix = tempString.Substring(endInd + 1);

                    tempString = presuffix + "[{0}]" + suffix;
                }
            }

            return (tempString);
        }

        private long GetTemplateScale(Microsoft.Office.Interop.Excel.Worksheet ws, string col, int row, LayoutDetails lyt)
        {
            // If no scale label matches, the result stays 1, and footnote amounts are left
            // unscaled.
            long scaleMultiplier = 1;

            // The local scale label of the cell takes priority over the global one.
            string scaleLabel = GetPlaceholderValue.GetLocalScale(col, row, ref ws, ref lyt);

            if (string.IsNullOrEmpty(scaleLabel))
                scaleLabel = GetPlaceholderValue.GlobalScale();

            foreach (ScaleDetails sd in ScaleDetails.GetScales())
            {
                // The first scale whose label matches and whose multiplier is not empty wins;
                // Convert.ToInt64 throws on non-numeric multiplier text.
                if (sd != null && !string.IsNullOrEmpty(sd.ScaleMultiplier)
                    && sd.ScaleLabel == scaleLabel)
                {
                    //Get the correct scale multiplier for the corresponding scale label
                    scaleMultiplier = Convert.ToInt64(sd.ScaleMultiplier);
                    break;
                }
            }

            return (scaleMultiplier);
        }

        private void UpdateValueForPlaceholderTarget(Placeholder plcHld,
            Microsoft.Office.Interop.Excel.Range Target, Microsoft.Office.Interop.Excel.Worksheet ws, LayoutDetails lytMaster, string value, string seperator)
        {
            // Any exception is swallowed, so a failed write leaves the cell as it was and the
            // caller is not told.
            try
            {
                string existingValue;

                // Empty text is turned into null so that a clearing write stores null in the cell.
                if (string.IsNullOrEmpty(value))
                    value = null;

                // With no separator and no value, the cell in the placeholder's start column on
                // the target row is cleared.
                if (string.IsNullOrEmpty(seperator) && string.IsNullOrEmpty(value)
                    && plcHld != null)
                {
                    ws.Range[plcHld.StartCol + "" + Target.Row].Value2 = value;
                }
                else if (plcHld != null && lytMaster.IsPlaceholderVertical(plcHld))
                {
                    // A vertical placeholder keeps its value in its start column on the target's
                    // row.
                    if (!string.IsNullOrEmpty(seperator))
                    {
                        existingValue = Convert.ToString(ws.Range[plcHld.StartCol + "" + Target.Row].Value2);

                        if (!string.IsNullOrEmpty(existingValue) && !string.IsNullOrEmpty(value))
                        {
                            // Existing "Cash" with separator "|" and value "Bank" becomes
                            // "Cash|Bank"; an empty existing value leaves the new value alone.
                            value = existingValue + seperator + value;
                        }
                    }

                    // Empty values are never written, so existing text is kept.
                    if (!string.IsNullOrEmpty(value))
                        ws.Range[plcHld.StartCol + "" + Target.Row].Value2 = value.ToString();
                }
                else if (plcHld != null)
                {
                    // Otherwise the value sits in the target's column on the placeholder's start
                    // row.
                    if (!string.IsNullOrEmpty(seperator))
                    {
                        existingValue = Convert.ToString(ws.Range[Target.Column.Chr() + "" + plcHld.StartRow].Value2);

                        if (!string.IsNullOrEmpty(existingValue) && !string.IsNullOrEmpty(value))
                        {
                            value = existingValue + seperator + value;
                        }
                    }

                    if (!string.IsNullOrEmpty(value))
                        ws.Range[Target.Column.Chr() + "" + plcHld.StartRow].Value2 = value.ToString();
                }
            }
            catch { }
        }

        #endregion
    }
}
