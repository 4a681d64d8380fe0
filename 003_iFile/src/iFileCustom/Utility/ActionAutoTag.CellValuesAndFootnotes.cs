/*
 * Helpers for the auto-tag action that write figure values and footnotes into Excel worksheet
 * cells and look up labels, note numbers and figure values in layout DataTables keyed by a "Tags"
 * column. SetFootnote is the main path: it takes the aggregate footnote for a key and sets its
 * scale multiplier and year from the cell's local (or global) scale and end date. It then builds
 * the footnote text, converts it to RTF through a TX Text Control, and either overwrites the
 * cell's footnote or adds the new amount into the bracketed total of the existing one. Each
 * worksheet write is wrapped in UnlockAllSheets and LockAllSheets calls by sheet name, so the
 * sheets are locked again after every write. The figure-value helpers choose the value column from
 * the note-column flag and the table index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TXTextControl;
using System.Drawing;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using iFile.iFileCustom.Classes;
using iFile.iFileCore.Classes;
using FilingInformation;
using System.Text;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionAutoTag
    {

        #region set value fig value and tags text

        /// <summary>
        /// Writes one value into a cell addressed by column letters plus row number, e.g. "C" and
        /// 12 give "C12", with the sheets unlocked only for the write.
        /// </summary>
        private void SetValueInSheetCell(Worksheet ws, int row, string column, string value)
        {
            // An empty string is turned into null so the cell is cleared rather than left holding
            // an empty text value.
            if (string.IsNullOrEmpty(value))
            {
                value = null;
            }

            iFileCore.Classes.Startup.UnlockAllSheets(ws.Name);
            ws.get_Range(column + row).Value2 = value;
            iFileCore.Classes.Startup.LockAllSheets(ws.Name);
        }


        /// <summary>
        /// set footnote for autotag
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        public void SetFootnote(Worksheet ws, int row, string col,
                                Dictionary<int, AggregateFootnote> aggregateFootnote,
                                int key, LayoutDetails lyt,
                                string labelPrimarytag, bool isOverWrite)
        {
            // Records whether this call unlocked the sheets, so the finally block re-locks them
            // only in that case, including when an exception is thrown.
            bool sheetsUnlocked = false;
            try
            {
                // A key with no aggregate footnote leaves the sheet and its footnote untouched.
                if (aggregateFootnote.ContainsKey(key))
                {
                    iFileCore.Classes.Startup.UnlockAllSheets(ws.Name);
                    sheetsUnlocked = true;
                    AggregateFootnote agg = aggregateFootnote[key];
                    // An empty label keeps whatever parent label the aggregate already holds.
                    if (!string.IsNullOrEmpty(labelPrimarytag))
                    {
                        agg.FootnoteParentLabelText = labelPrimarytag;
                    }
                    // The scale comes from the cell's own layout context first, and the global
                    // scale is the fallback when no local scale is found.
                    string scaleLbl = iFileCore.Classes.GetPlaceholderValue.GetLocalScale(col, row, ref ws, ref lyt);
                    if (string.IsNullOrEmpty(scaleLbl))
                    {

                        scaleLbl = iFileCore.Classes.GetPlaceholderValue.GlobalScale();
                    }
                    // The first scale whose label matches and that has a multiplier sets the
                    // aggregate's multiplier. If none matches, the multiplier keeps its previous
                    // value.
                    foreach (ScaleDetails sd in ScaleDetails.GetScales())
                    {
                        if (sd != null && !string.IsNullOrEmpty(sd.ScaleMultiplier) && sd.ScaleLabel == scaleLbl)
                        {
                            agg.ScaleMultiplier = Convert.ToInt64(sd.ScaleMultiplier);
                            break;
                        }
                    }

                    agg.Year = iFileCore.Classes.GetPlaceholderValue.GetLocalEndDate(col, row, ref ws, ref lyt).Year;


                    // When GetScaleForShare returns 1 for this cell, any multiplier chosen above
                    // is replaced by 1, so child values are written unscaled.
                    if (agg.GetScaleForShare(col, row, ws) == 1)
                    {
                        agg.ScaleMultiplier = 1;
                    }

                    string footNoteString = agg.GetFinalFootnoteValue();

                    footNoteString = GetRTFtext(footNoteString);


                    FootNotesBL footNoteBl = new FootNotesBL(true);
                    FootNotes footNoteObj = new FootNotes();

                    // Overwrite mode replaces the cell's footnote with the new RTF. The other mode
                    // merges into the existing footnote.
                    if (isOverWrite)
                    {
                        footNoteObj.HtmlText = footNoteString;
                        // SetFootNote is wrapped in its own unlock/lock pair because helper calls
                        // in this method re-lock the sheets when they finish.
                        iFileCore.Classes.Startup.UnlockAllSheets(ws.Name);
                        footNoteBl.SetFootNote(ws, footNoteObj, row, col);
                        iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                    }
                    else
                    {
                        footNoteObj = footNoteBl.GetFootNote(row, col, ref ws);
                        string footNoteStringAlreadyExists = string.Empty;
                        string footNoteNewString = string.Empty;
                        //get rtf to palin text
                        if (!string.IsNullOrEmpty(footNoteObj.HtmlText))
                        {
                            // The stored footnote is RTF and is reduced to plain text here so that
                            // its brackets and number can be found by string search.
                            footNoteStringAlreadyExists = GetRTFToPlaintText(footNoteObj.HtmlText);
                        }
                        //get rtf to palin text

                        if (!string.IsNullOrEmpty(footNoteString))
                        {
                            footNoteNewString = GetRTFToPlaintText(footNoteString);
                        }
                        // Line breaks are stripped so the bracket search and the rebuilt footnote
                        // work on a single line of text.
                        footNoteStringAlreadyExists = footNoteStringAlreadyExists.Replace("\n", string.Empty);
                        footNoteStringAlreadyExists = footNoteStringAlreadyExists.Replace("\r", string.Empty);
                        footNoteStringAlreadyExists = footNoteStringAlreadyExists.Replace("\n", string.Empty);
                        footNoteStringAlreadyExists = footNoteStringAlreadyExists.Replace("\r", string.Empty);
                        StringBuilder footNoteStringToSave = new StringBuilder();
                        if (!string.IsNullOrEmpty(footNoteStringAlreadyExists))
                        {
                            // Merging needs both "[" and "]" after the first character. Otherwise
                            // nothing is saved and the existing footnote stays as it was.
                            if (footNoteStringAlreadyExists.IndexOf("]") > 0 && footNoteStringAlreadyExists.IndexOf("[") > 0)
                            {
                                // Takes the text before the first "]" and then the part after the
                                // first "[", which is the bracketed amount. For example, "Revenue
                                // [1,000] + X [5]" yields "1,000".
                                string footNoteStringValue = footNoteStringAlreadyExists.Substring(0, footNoteStringAlreadyExists.IndexOf("]"));
                                footNoteStringValue = Convert.ToString(footNoteStringValue.Split('[').GetValue(1));
                                decimal footNoteStringValueNew = 0;

                                // The parse uses the current culture, so a thousands separator
                                // such as "1,000" is accepted. If the text is not a number, the
                                // footnote is left unchanged.
                                if (decimal.TryParse(footNoteStringValue.Trim(), out footNoteStringValueNew))
                                {
                                    if (agg != null)
                                    {
                                        footNoteStringToSave.Append(footNoteStringAlreadyExists.Substring(0, footNoteStringAlreadyExists.IndexOf("[") + 1));
                                        // The parent value is added to the existing total. For
                                        // example, an existing total of 1,000 plus a parent value
                                        // of 250 gives 1,250, which is also written into the cell
                                        // as "1250".
                                        footNoteStringValueNew = footNoteStringValueNew + agg.FootnoteParentValue;

                                        SetValueInSheetCell(ws, row, col, Convert.ToString(footNoteStringValueNew));
                                        // The format inserts thousands separators and prints up to
                                        // 28 decimals without trailing zeros, e.g. 1250.5 becomes
                                        // "1,250.5".
                                        footNoteStringToSave.Append(footNoteStringValueNew.ToString("#,##0.############################"));
                                        // Everything from the first "]" onward, including any
                                        // earlier " + label [value]" parts, is kept after the new
                                        // total.
                                        footNoteStringToSave.Append(footNoteStringAlreadyExists.Substring(footNoteStringAlreadyExists.IndexOf("]")));

                                        // Each child is appended as " + label [value]", with its
                                        // value multiplied by the scale multiplier. For example, a
                                        // value of 2 with a multiplier of 1000 is written as
                                        // "[2,000]".
                                        foreach (FootnoteAggregateText fat in agg.FootnoteChildText)
                                        {
                                            footNoteStringToSave.Append(" + ");
                                            footNoteStringToSave.Append(fat.Label);
                                            footNoteStringToSave.Append(" [");
                                            footNoteStringToSave.Append((fat.Value * agg.ScaleMultiplier).ToString("#,##0.############################"));
                                            footNoteStringToSave.Append("]");
                                        }
                                        footNoteString = GetRTFtext(footNoteStringToSave.ToString());
                                        footNoteObj.HtmlText = footNoteString;
                                        iFileCore.Classes.Startup.UnlockAllSheets(ws.Name);
                                        footNoteBl.SetFootNote(ws, footNoteObj, row, col);
                                        iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no existing footnote text, the newly built footnote is saved as
                            // is.
                            footNoteObj.HtmlText = footNoteString;
                            iFileCore.Classes.Startup.UnlockAllSheets(ws.Name);
                            footNoteBl.SetFootNote(ws, footNoteObj, row, col);
                            iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                        }


                    }

                }

            }
            catch
            {
                throw;
            }
            finally
            {
                if (sheetsUnlocked)
                {
                    iFileCore.Classes.Startup.LockAllSheets(ws.Name);
                }
            }
        }

        /// <summary>
        /// Loads RTF into a temporary TX Text Control and returns its plain Text. CreateControl is
        /// called first because the control is never placed on a form.
        /// </summary>
        public string GetRTFToPlaintText(string footnoteText)
        {
            TextControl textCtrlRTFPaln = new TextControl();
            textCtrlRTFPaln.CreateControl();
            textCtrlRTFPaln.Load(footnoteText, StringStreamType.RichTextFormat);
            footnoteText = textCtrlRTFPaln.Text;
            textCtrlRTFPaln.Dispose();
            return footnoteText;
        }

        /// <summary>
        /// Does the reverse of GetRTFToPlaintText: it sets plain text on a temporary control and
        /// saves it as an RTF string, which is the format used for footnote HtmlText.
        /// </summary>
        public string GetRTFtext(string text)
        {
            TextControl textControl = new TextControl();
            textControl.CreateControl();
            textControl.Text = text;

            string rtfText;
            textControl.Save(out rtfText, StringStreamType.RichTextFormat);


            textControl.Dispose();
            return rtfText;
        }

        /// <summary>
        /// Get the domain of a label
        /// </summary>
        /// <param name="colonSepratedValues"></param>
        private List<string> GetDomainMember(string colonSepratedValues)
        {
            List<string> domainMembers = new List<string>();
            // Segments are separated by ":::". Without any ":::", Split returns the whole string
            // as its only element.
            List<string> splitValues = colonSepratedValues.Split(new string[] { ":::" }, StringSplitOptions.None).ToList();
            if (colonSepratedValues.IndexOf("::") > 0 && colonSepratedValues.IndexOf(":::") < 0)
            {
                splitValues.Add(colonSepratedValues);
            }

            foreach (string sv in splitValues)
            {
                // A "::" at index 0 is not counted, so only segments with text before their first
                // "::" give a domain.
                if (sv.IndexOf("::") > 0)
                {
                    // The domain is the part after the last "::". For example, "a::b:::c::d" gives
                    // "b" and "d" before CommonUtil.SplitHashAndRemoveAtTheRate is applied.
                    string domain = sv.Split(new string[] { "::" }, StringSplitOptions.None).ToList().Last();
                    CommonUtil.SplitHashAndRemoveAtTheRate(ref domain);

                    domainMembers.Add(domain);
                }
            }

            return domainMembers;
        }

        /// <summary>
        /// A cell counts as editable for figure values only while it is unlocked. Locked cells and
        /// missing arguments both return false.
        /// </summary>
        private bool IsFigureValueCellForEdit(Worksheet ws, object startCellRange, string primaryTagWithHref)
        {
            if (ws != null && startCellRange != null && !string.IsNullOrEmpty(primaryTagWithHref))
            {
                //a locked figure value cell takes no value
                if ((bool)ws.get_Range(startCellRange).Locked)
                    return false;
                else
                    return true;

            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Returns the NotesNumber of the first row whose Tags exactly matches, or an empty string
        /// when nothing matches or the table is null.
        /// </summary>
        private string SetSerialNotes(string primaryTagCellVal, DataTable dtResult, bool isNoteColumn, int tableIndex)
        {
            if (dtResult != null)
            {
                foreach (DataRow dr in dtResult.Rows)
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(dr["Tags"])) &&
                        Convert.ToString(dr["Tags"]).Equals(primaryTagCellVal))
                    {
                        string valueText = Convert.ToString(dr["NotesNumber"]);
                        // A single leading comma is removed and the rest is trimmed, e.g. " ,3"
                        // gives "3". A value without a leading comma is returned untrimmed.
                        if (valueText.Trim().StartsWith(","))
                        {
                            valueText = valueText.Trim().Substring(1).Trim();
                        }
                        return valueText;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the primary tag label for the passed primary tag
        /// </summary>
        /// <param name="tag">Primary Tag</param>
        /// <param name="dsLayout">DataSet containing values from Layout.Xml</param>
        /// <returns>string</returns>
        public string GetPrimaryTagLabel(string tag, DataSet dsLayout)
        {
            // A null or empty tag, a null DataSet or a DataSet with no tables gives an empty
            // string.
            if (!string.IsNullOrEmpty(tag) && dsLayout != null && dsLayout.Tables.Count > 0)
            {
                foreach (DataTable dt in dsLayout.Tables)
                {
                    // Tables are searched in order and the first match in any table wins.
                    // Field<string> returns null for a DBNull tag, which simply does not match.
                    IEnumerable<DataRow> dataRow = dt.AsEnumerable().ToList().Where(x => tag.Equals(x.Field<string>("Tags")));
                    if (dataRow != null && dataRow.Count() > 0 && dataRow.First() != null)
                    {
                        return System.Convert.ToString(dataRow.First()["LineItems"]);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares tags without regard to case by lowercasing both sides. A DBNull Tags cell
        /// becomes "" and never matches the non-empty input.
        /// </summary>
        private bool CheckIfPrimaryExist(string primaryTagCellVal, DataTable dtResult)
        {
            if (!string.IsNullOrEmpty(primaryTagCellVal)
                && dtResult != null)
            {
                foreach (DataRow dr in dtResult.Rows)
                {
                    if (dr["Tags"].ToString().ToLower().Equals(primaryTagCellVal.ToLower()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if label is in layout
        /// </summary>
        private bool CheckIfLabelExist(string label, DataTable dtResult)
        {
            if (!string.IsNullOrEmpty(label)
                && dtResult != null)
            {
                foreach (DataRow dr in dtResult.Rows)
                {
                    // Matches the LineItems column without regard to case, like the tag check
                    // above.
                    if (dr["LineItems"].ToString().ToLower().Equals(label.ToLower()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the DataTable overload, this match is case-sensitive and checks the auto-tag
        /// dimension list instead.
        /// </summary>
        private bool CheckIfPrimaryExist(string primaryTagCellVal, List<DimensionDataAutoTag> dimensionDataAutoTag)
        {
            if (dimensionDataAutoTag != null && dimensionDataAutoTag.Count > 0)
            {
                if (dimensionDataAutoTag.Find(x => x.Tags.Equals(primaryTagCellVal)) != null)
                {
                    return true;
                }
            }
            return false;
        }

        private object SetTagFigureValue(string primaryTagCellVal, DataTable dtResult, bool isNoteColumn, int tableIndex)
        {
            // The value column is 2 without a note column and 3 with one, offset by tableIndex.
            // For example, with a note column and tableIndex 1, the value is read from column 4.
            int columnCount = 1;
            if (isNoteColumn)
            {
                columnCount = columnCount + 1;
            }
            int columnIndex = columnCount + 1;
            foreach (DataRow dr in dtResult.Rows)
            {
                for (int i = 0; i < dtResult.Columns.Count; i++)
                {
                    // The loop only acts when i reaches the target index, so it works as a bounds
                    // check. A target beyond the last column gives an empty string.
                    if (i == columnIndex + tableIndex
                        && i < dtResult.Columns.Count
                        && Convert.ToString(dr["Tags"]).Equals(primaryTagCellVal))
                    {
                        string valueText = Convert.ToString(dr[columnIndex + tableIndex]);
                        // Marks pale green the first highlighted editor table cell whose ElementID
                        // is this tag and whose column number equals the same index.
                        foreach (HighlightCell hc in HighlightCell.HighlightCellsList)
                        {
                            if (hc.ElementID != null && hc.ElementID.Equals(primaryTagCellVal))
                            {
                                if (hc.TxTableCell.Column == columnIndex + tableIndex)
                                {
                                    hc.TxTableCell.CellFormat.BackColor = Color.PaleGreen;
                                    break;
                                }

                            }
                        }
                        return valueText;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks the same column that SetTagFigureValue reads. i is pinned to tableIndex + 1, so
        /// the column is tableIndex + 2, or tableIndex + 3 with a note column.
        /// </summary>
        private bool IsFigValueNull(string primaryTagCellVal, DataTable dtResult, bool isNoteColumn, int tableIndex)
        {
            int columnCount = 1;
            if (isNoteColumn)
            {
                columnCount = columnCount + 1;
            }
            foreach (DataRow dr in dtResult.Rows)
            {
                for (int i = 1; i < dtResult.Columns.Count; i++)
                {
                    // Returns true only when a row with this exact tag has DBNull in that column.
                    // A missing column or an absent tag gives false.
                    if (i - 1 == tableIndex
                        && i + columnCount < dtResult.Columns.Count
                        && Convert.ToString(dr["Tags"]).Equals(primaryTagCellVal)
                        && dr.IsNull(i + columnCount))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the LineItems label of the first row whose Tags exactly matches, or an empty
        /// string when none does.
        /// </summary>
        private string SetCompanyLabels(string primaryTagCellVal, DataTable dtResult, bool isNoteColumn)
        {
            foreach (DataRow dr in dtResult.Rows)
            {
                if (!string.IsNullOrEmpty(Convert.ToString(dr["Tags"])) &&
                    Convert.ToString(dr["Tags"]).Equals(primaryTagCellVal))
                {
                    string valueText = Convert.ToString(dr["LineItems"]);

                    return valueText;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds a layout row only when the label is non-empty. An empty tag is still stored, and
        /// the figure-value count is stored as a string.
        /// </summary>
        private void SetDatatableRow(DataTable dtLayout, string primaryTagCellVal, string labelCellVal, int count)
        {

            if (!string.IsNullOrEmpty(labelCellVal))
            {
                DataRow rowNew = dtLayout.NewRow();

                rowNew["Tags"] = primaryTagCellVal;
                rowNew["LineItems"] = labelCellVal;
                rowNew["FigureValueColumnCount"] = count.ToString();

                dtLayout.Rows.Add(rowNew);
            }
        }

        /// <summary>
        /// Method to remove opening square bracket substring
        /// </summary>
        private void RemoveOpeningSquareBracketSubstring(ref string labelCellVal)
        {
            // Cuts the label one character before the first "[" so the separating space is
            // dropped, e.g. "Revenue [x]" becomes "Revenue". A "[" at index 0 leaves the label
            // unchanged.
            if (labelCellVal.IndexOf("[") > 0)
            {
                labelCellVal = labelCellVal.Substring(0, (labelCellVal.IndexOf("[") - 1));
            }
        }
        #endregion

        internal bool OnDragDropEditorText(string txt)
        {
            foreach (var tableCellTxt in txt.Split(new string[] { "\r\n" }, StringSplitOptions.None))
            {

            }
            return true;
        }
    }
}
