/*
 * Walks a layout's block of cells on an Excel worksheet and collects footnote HTML for each
 * visible cell whose text is "[Text block added]", but only when CommonData._IsFullSetMinimum is
 * set and the placeholder is vertical. Each collected block goes into fullSetTextblockDict under a
 * key ending in cntrAsc.Chr(), and the same row's column D value goes into
 * _ListofTextblocksIfMinimum, so both collections grow in step. ReturnIndentSpaces separately
 * turns an indent count into HTML non-breaking spaces.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using TXTextControl;
using iFile.iFileCore.Classes;
using Microsoft.Office.Tools.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionReportGenerator
    {
        private void AddTopLayoutTypeTextBlocktoList(Excel.Worksheet ws, LayoutDetails lyt)
        {
            FootNotes FNS = null;
            FootNotesBL FootNotesBL = null;

            // Rows run from StartRow to EndRow inclusive; rows hidden in Excel are skipped.
            for (int rw = lyt.StartRow; rw <= lyt.EndRow; rw++)
            {
                if (!Convert.ToBoolean(ws.Range["A" + rw].EntireRow.Hidden) == true)
                {
                    Excel.Range rg = null;
                    Placeholder pl = lyt.TablePlaceholder;
                    // The end test uses <, so cells in EndCol itself are never visited.
                    for (int col = ((int)lyt.StartCol.Asc()); col < ((int)lyt.EndCol.Asc()); col++)
                    {
                        rg = ws.Range[col.Chr().ToString() + rw] as Excel.Range;

                        if (!Convert.ToBoolean(rg.EntireColumn.Hidden) == true)
                        {
                            // Cells carrying a hyperlink are skipped before their text is read.
                            if (rg.Hyperlinks.Count > 0)
                            { continue; }
                            string cVal;
                            // Excel shows a run of # when a value is too wide for its column, so
                            // the raw Value2 is used instead of the displayed text.
                            if (rg.Text.ToString().StartsWith("#########"))
                            {
                                cVal = Convert.ToString(rg.Value2);
                            }
                            else
                            {
                                cVal = rg.Text.ToString();
                            }
                            if ((cVal.ToString() == "[Text block added]"))
                            {
                                if (CommonData._IsFullSetMinimum)
                                {
                                    FootNotesBL = new FootNotesBL(false);
                                    // The footnote is looked up by this cell's row and column
                                    // letter.
                                    FNS = FootNotesBL.GetFootNote(rw, col.Chr(), ref ws);

                                    // Footnotes with null or empty HTML add nothing, and cntrAsc
                                    // does not advance.
                                    if (FNS != null && FNS.HtmlText != string.Empty && FNS.HtmlText != null)
                                    {
                                        if (lyt.IsPlaceholderVertical(pl))
                                        {
                                            if (lyt.LayoutType == "LytTxb")
                                            {
                                                // Dictionary.Add throws on a duplicate key, so
                                                // cntrAsc must be incremented after every add to
                                                // keep keys unique.
                                                fullSetTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntrAsc.Chr(), FNS.HtmlText);
                                                Excel.Range Addr = ws.Range["D" + rw] as Excel.Range;
                                                _ListofTextblocksIfMinimum.Add(Convert.ToString(Addr.Value2));
                                                cntrAsc += 1;
                                            }
                                            else
                                            {
                                                NoteTextBlock CurtextBlockModel = new NoteTextBlock();
                                                Excel.Range Addr = ws.Range["D" + rw] as Excel.Range;

                                                CurtextBlockModel.textBlock = FNS.HtmlText;
                                                fullSetTextblockDict.Add("MYTEXTBLOCKNUMBER" + cntrAsc.Chr(), FNS.HtmlText);

                                                _ListofTextblocksIfMinimum.Add(Convert.ToString(Addr.Value2));
                                                cntrAsc += 1;
                                            }

                                        }

                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        private string ReturnIndentSpaces(int intend)
        {
            string tempSpace = string.Empty;
            // Adds one "&nbsp;" per unit, so 3 gives "&nbsp;&nbsp;&nbsp;"; zero or a negative
            // count gives an empty string.
            if (intend > 0)
            {
                for (int d = intend; d > 0; d--)
                {
                    tempSpace += "&nbsp;";
                }

                return tempSpace;
            }
            else
            { return string.Empty; }

        }
    }
}
