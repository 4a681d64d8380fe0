/*
 * Clears the values in a layout's table area on a worksheet, working column by column and then row
 * by row. Columns with a dropdown customization or marked as child-copy columns are left alone,
 * and child columns are blanked in one write. For each visible cell, footnote comments are removed
 * and unlocked cells are emptied. Locked, formula-free cells are emptied only when their taxonomy
 * element is not a filing-information key. For one indebtedness layout, extra currency columns
 * past the table are also cleared, and any exception is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using TaxonomyLoader;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using System.IO.Compression;
using System.Linq;
using iFile.iFileCore.UI.UserControls;
using TextBox = System.Windows.Forms.TextBox;
using System.Data;
using iFile.iFileCustom.UI.UserControls;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Windows.Forms.VisualStyles;
using ExtensionMethods = iFile.iFileCore.Classes.ExtensionMethods;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {
        public void ClearLayoutData(LayoutDetails lyt, Worksheet ws, ProgressForm bgFrm, double lytPer, Boolean IsClearLockCell)
        {
            try
            {
                // Element Ids found as keys here mark cells whose locked values must survive the
                // clear.
                Dictionary<String, String> dtKeyHelper = FilingInformationElementData.GetData();
                TaxonomyManaging tm = new TaxonomyManaging();
                Boolean IsText = false;
                // Tuple layouts resolve the element role from the tuple relation row of each
                // column, not by looking up each cell separately.
                if (lyt.isTupleLayout())
                {
                    IsText = true;
                }

                // Asc turns the start and end columns into integers so the loop can step through
                // them, and Chr turns each index back into the column part of a range address.
                for (int i = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
                {

                    // Updating progress bar
                    if (bgFrm != null)
                    {
                        // Each column adds an equal share of lytPer to the current exact
                        // percentage. For example, with lytPer 20 and an Asc difference of 4
                        // between end and start columns, each column adds 5.
                        var per = lytPer / (ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) - ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol));
                        per = per + bgFrm._bgWorker.GetExactPercentage();
                        bgFrm._bgWorker.ReportProgress(per);
                    }

                    // The dropdown check uses only the table's first row, and a match skips the
                    // whole column, including footnote and lock handling.
                    if (DropdownCustomizations.HasDropdownCustomization(ws, ExtensionMethods.Chr(i), lyt.TablePlaceholder.StartRow, lyt))
                    {
                        continue;
                    }

                    if (SheetCustomization.IsChildColumnCheck(ws.Name, lyt.LayoutName, ExtensionMethods.Chr(i)))
                    {
                        // Child columns are blanked across the full row span in a single write, so
                        // hidden rows are cleared too and footnotes are not touched.
                        ws.Range[ExtensionMethods.Chr(i) + "" + lyt.TablePlaceholder.StartRow, ExtensionMethods.Chr(i) + "" + lyt.TablePlaceholder.EndRow].Value2 = string.Empty;
                        continue;
                    }
                    if (SheetCustomization.IsChildCopyColumnCheck(ws.Name, lyt.LayoutName, ExtensionMethods.Chr(i)))
                    {
                        continue;
                    }

                    for (int j = lyt.TablePlaceholder.StartRow; j <= lyt.TablePlaceholder.EndRow; j++)
                    {
                        var xlCells = ws.Range[ExtensionMethods.Chr(i) + "" + j];
                        // Cells on hidden rows keep their values and lock state.
                        if (Convert.ToBoolean(xlCells.EntireRow.Hidden))
                        {
                            continue;
                        }
                        // Delete Footnote
                        if (CommentData.HasFootnoteComment(ref xlCells))
                        {
                            FootNotesBL fnbl = new FootNotesBL(true);
                            fnbl.DeleteFootNote(xlCells.Row, ExtensionMethods.Chr(xlCells.Column), ref ws);
                            Startup.UnlockAllSheets(ws.Name);
                            fnbl = null;
                        }

                        // Unlocked cells are emptied without any taxonomy lookup.
                        if (!(bool)xlCells.Locked)
                        {
                            xlCells.Value2 = null;
                        }
                        else
                        {
                            // Locked cells that hold formulas keep their contents, and only their
                            // lock may change in the IsClearLockCell step below.
                            if (!Convert.ToBoolean(xlCells.HasFormula))
                            {
                                DropdownCustomizations.SetDropdownCellLock(lyt, ExtensionMethods.Chr(i), j, ws, false);

                                PrimaryElement peElement = new PrimaryElement();
                                if (IsText)
                                {
                                    // The role is the text after the last colon of the tuple
                                    // relation cell, so "x:Role" gives "Role", and text without a
                                    // colon is used whole.
                                    String ttext = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + "" + lyt.GetTupleRelationRow()].Value2);
                                    String rol = Regex.Split(ttext, (':').ToString()).Last();
                                    peElement.SetElHrfLabRol(rol);
                                }
                                else
                                {
                                    PrimaryElement items = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(i), j, ref ws, ref lyt, null, true);
                                    peElement = items;
                                }
                                if (peElement != null)
                                {
                                    XsdElement xsdEl = tm.GetElementDetailByHref(peElement.ElHref);
                                    if (xsdEl != null)
                                    {
                                        // This continue skips the rest of the row iteration, so
                                        // the IsClearLockCell step is also skipped for
                                        // filing-information cells.
                                        if (dtKeyHelper.ContainsKey(xsdEl.Id))
                                        {
                                            continue;
                                        }
                                        
                                        String text = Convert.ToString(xlCells.Value2);
                                        if (!string.IsNullOrEmpty(text))
                                        {
                                            // A text-block element whose cell shows the "[Text
                                            // block added]" marker is removed through the footnote
                                            // path instead of being nulled. Any other non-empty
                                            // value is cleared directly.
                                            if (XbrlType.IsTextBlockType(xsdEl.Type) ? text == "[Text block added]" : false)
                                            {
                                                FootNotesBL fnbl = new FootNotesBL(false);
                                                fnbl.DeleteFootNote(xlCells.Row, ExtensionMethods.Chr(xlCells.Column), ref ws);
                                                Startup.UnlockAllSheets(ws.Name);
                                                fnbl = null;
                                            }
                                            else
                                            {
                                                xlCells.Value2 = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // To Clear the lock cell
                        if (IsClearLockCell)
                        {
                            // Cells on a locked date row stay as they are. Every other cell
                            // reached here is passed to EnableDisableCell when IsClearLockCell is
                            // set.
                            if (!DateCustomization.IsDateRowAndLocked(ws.Name, ExtensionMethods.Chr(i), j))
                            {
                                ScopingShowHide.EnableDisableCell(j, ExtensionMethods.Chr(i), ws.Name, true, false);
                            }
                        }
                    }
                }
                // To Clear the additional currency columns on the Section C indebtedness sheet
                if (CommonData.IsARIndebtednessLayout1(lyt))
                {
                    // Despite its name, startRow holds a column index three positions past the
                    // table's end column: if Asc(EndCol) is n, clearing starts at n + 3 and runs
                    // to the last currency column.
                    int startRow = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol) + 3;
                    int lastcol = CommonData.getLastColumnOfCurrencyForSectionCLayout1(lyt, ws);

                    for (int startCol = startRow; startCol <= lastcol; startCol++)
                    {
                        for (int startRow1 = lyt.TablePlaceholder.StartRow; startRow1 <= lyt.TablePlaceholder.EndRow; startRow1++)
                        {
                            var xlCells = ws.Range[ExtensionMethods.Chr(startCol) + "" + startRow1];
                            if (Convert.ToBoolean(xlCells.EntireRow.Hidden))
                            {
                                continue;
                            }
                            // Delete Footnote
                            if (CommentData.HasFootnoteComment(ref xlCells))
                            {
                                FootNotesBL fnbl = new FootNotesBL(true);
                                fnbl.DeleteFootNote(xlCells.Row, ExtensionMethods.Chr(xlCells.Column), ref ws);
                                Startup.UnlockAllSheets(ws.Name);
                                fnbl = null;
                            }

                            // In these extra columns, locked cells are left untouched, with no
                            // taxonomy check and no lock clearing.
                            if (!(bool)xlCells.Locked)
                            {
                                xlCells.Value2 = null;
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // The exception is logged here and then rethrown so the caller still sees the
                // failure.
                iFile.iFileCustom.Utility.ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }

    }
}
