/*
 * Prepares date and numeric entry cells in the table layouts of workbook sheets.
 * WriteDateFormulaToAllSheets filters a sheet, then passes each layout to
 * WriteDateFormulaToLayout. That method finds the primary-element header, looks up each element's
 * type in the taxonomy (txm) or the new-element repository, and turns every date or dateTime line
 * of the table into text-formatted cells. It then applies start, end and combined date formulas.
 * WriteCombimeDateformulaToAllsheets runs the combined-date pass over all eligible sheets,
 * retrying only the sheets that failed. GetValidationForDecimals builds an Excel validation
 * formula that limits decimal places.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TaxonomyLoader;
using TreeViewDataGrid;
using iFile.iFileCustom.Utility;
using TXTextControl;

using System.Net.Security;

using System.Xml.XPath;





namespace iFile.iFileCore.Classes
{
    internal partial class GenerateFormat
    {

        /// <summary>
        /// Returns a custom-validation formula for the cell at oRng. The address is the column
        /// number turned into text by Chr, followed by the row. The formula is an AND of three
        /// tests: the value is numeric, it has no "." or few enough digits after it, and any extra
        /// sign condition.
        /// </summary>
        private string GetValidationForDecimals(string dataType, Range oRng)
        {
            string cellAdd = oRng.Column.Chr() + oRng.Row.ToString();
            string addCond = string.Empty;
            // Only the positive and non-negative integer types add a sign test, as a further AND
            // argument. For every other type addCond stays empty, so the AND has just two
            // arguments.
            if (dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType")
            {
                addCond = "," + cellAdd + " >0";
            }
       
            if (dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType")
            {
                addCond = "," + cellAdd + " >=0";
            }

            int noOfDecimals = 0;

            // Integer-like types allow 0 decimals, percent and per-share types allow 4, and any
            // other type, including unknown ones, allows 2.
            if (dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType" ||  dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType" ||  dataType == "http://www.xbrl.org/2003/instance:integerItemType" ||  dataType == "http://www.xbrl.org/2003/instance:sharesItemType")
            {
                noOfDecimals = 0;
            }
            else if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType" ||  dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
            {
                noOfDecimals = 4;
            }
            else
            {
                noOfDecimals = 2;
            }

            // Example with 4 decimals: "12.3456" has length 7 and its "." at position 3, so 7-3=4
            // passes, while "12.34567" gives 5 and fails. With 0 decimals, "5.1" gives 3-2=1 and
            // fails.
            string formTxt = "=AND(ISNUMBER(" + cellAdd + "),IF(ISERR(FIND(\".\"," + cellAdd + ")),TRUE,IF(LEN(" + cellAdd + ")-FIND(\".\"," + cellAdd + ")<=" + noOfDecimals + ",TRUE,FALSE))" + addCond + ")";
            return formTxt;
        }

       public void WriteDateFormulaToAllSheets(Worksheet ws)
        {
            // Locked names are compared against the upper-cased sheet name. Inactive sheets and
            // the startup sheet are also skipped.
            if(CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) { return; }
            if (!SheetEditorBL.IsiFileSheet(ws.Name)) return;

            // shtbl is a shared field and is replaced on each call.
            shtbl = new SheetEditorBL();
            SheetDetails sheetDetail = shtbl.GetSheetDetails(ws.Name, true,true);
            if (!sheetDetail.IsActive) return;
            if(ws.Name == CommonData._PROJECTCONFIG.StartupSheet) return;

            foreach (LayoutDetails layout in sheetDetail.Layouts)
            {
                WriteDateFormulaToLayout(ws, layout,sheetDetail.ExtendedLink);
            }

        }

        public  void WriteDateFormulaToLayout(Worksheet ws, LayoutDetails lyt,string extendedLink)
        {
            // For tuple layouts the method returns before anything is written.
            Placeholder ph = lyt.GetPrecedencePlaceholder("#PRIM#");
            if (lyt.isTupleLayout()) return;

            // Vertical primary placeholder: element references run down the primary column, one
            // per table row.
            if (lyt.IsPlaceholderVertical(ph))
            {
                string col = lyt.GetLeftPrimaryCol();
                for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                {
                    object value = ws.Range[col + i].Value2;
                    // Empty header cells are skipped, so those table lines keep their current
                    // format.
                    if (value == null) continue;
                    string primaryString = value.ToString();
                    PrimaryElement pEl = new PrimaryElement();
                    pEl.SetElHrfLabRol(primaryString);
                    bool isProcess = false;

                    // The element is first looked up in the taxonomy. If it is not found there,
                    // its data type is read from the new-element repository.
                    var relTo = txm.GetElementDetailByHref(pEl.ElHref);
                    if (relTo != null)
                    {
                        if (relTo.Type == "http://www.xbrl.org/2003/instance:dateItemType" || relTo.Type == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                            isProcess = true;
                    }
                    else
                        {
                        NewElementRep newElRep = new NewElementRep();
                        NewElement newEl = newElRep.GetNewElementDetailsByHref(pEl.ElHref);
                        if (newEl.DataType == "http://www.xbrl.org/2003/instance:dateItemType" || newEl.DataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                            isProcess = true;
                    }

                    if (isProcess)
                    {
                        // Asc turns the column letters into a number so the loop can walk from
                        // StartCol to EndCol, and Chr turns each number back into letters.
                        for (int j = lyt.TablePlaceholder.StartCol.Asc(); j <= lyt.TablePlaceholder.EndCol.Asc(); j++)
                        {
                            Range cell = ws.Range[j.Chr() + i];
                            try
                            {
                                // An exception from deleting validation is swallowed, so the text
                                // format is still applied to the cell.
                                cell.Validation.Delete();
                            }
                            catch { }
                            // The "@" text format makes Excel keep typed dates as text instead of
                            // converting them to date serial numbers.
                            cell.NumberFormat = "@";
                        }
                    }
                }
            }
            else if (lyt.IsPlaceholderHorizontal(ph))
            {
                // Horizontal primary placeholder: element references run across the top primary
                // row, one per table column.
                int row = lyt.GetTopPrimaryRow();
                for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                {
                    object value = ws.Range[i.Chr() + row].Value2;
                    if (value == null) continue;

                    string primaryString = value.ToString();
                    PrimaryElement pEl = new PrimaryElement();
                    pEl.SetElHrfLabRol(primaryString);


                    bool isProcess = false;

                    var relTo = txm.GetElementDetailByHref(pEl.ElHref);
                    if (relTo != null)
                    {
                        if (relTo.Type == "http://www.xbrl.org/2003/instance:dateItemType" || relTo.Type == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                            isProcess = true;
                    }
                        else
                        {
                        NewElementRep newElRep = new NewElementRep();
                        NewElement newEl = newElRep.GetNewElementDetailsByHref(pEl.ElHref);
                        if (newEl.DataType == "http://www.xbrl.org/2003/instance:dateItemType" || newEl.DataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                            isProcess = true;
                        }

                    if (isProcess)
                    {

                        for (int j = lyt.TablePlaceholder.StartRow; j <= lyt.TablePlaceholder.EndRow; j++)
                        {
                            Range cell = ws.Range[i.Chr() + j];
                            try
                            {
                                cell.Validation.Delete();
                            }
                            catch { }
                            cell.NumberFormat = "@";
                            // Only this orientation also centers the date cells.
                            cell.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }
                    }
                }
            }

            // Date placeholders are handled after the type pass. #STDT# cells pass true and #ENDT#
            // cells pass false to SetDateFormula. A horizontal placeholder fills its row across
            // all table columns, and a vertical one fills its column down all table rows.
            foreach (Placeholder pl in lyt.Placeholders)
            {
                if (pl.PlaceholderId == "#STDT#")
                {
                    if (lyt.IsPlaceholderHorizontal(pl))
                    {
                        for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                        {
                            SetDateFormula(ws.Range[i.Chr() + pl.StartRow], true);
                        }
                    }
                    else if (lyt.IsPlaceholderVertical(pl))
                    {
                        for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                        {
                            SetDateFormula(ws.Range[pl.StartCol + i], true);
                        }
                    }
                }
                else if (pl.PlaceholderId == "#ENDT#")
                {
                    if (lyt.IsPlaceholderHorizontal(pl))
                    {
                        for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
                        {
                            SetDateFormula(ws.Range[i.Chr() + pl.StartRow], false);
                        }
                    }
                    else if (lyt.IsPlaceholderVertical(pl))
                    {
                        for (int i = lyt.TablePlaceholder.StartRow; i <= lyt.TablePlaceholder.EndRow; i++)
                        {
                            SetDateFormula(ws.Range[pl.StartCol + i],false);
                        }
                    }
                }
                else if (pl.PlaceholderId == "#STDTENDTDATE#")
                {
                    
                    // Combined start/end placeholders are handled as a whole by
                    // SetCombineDateFormula, which also receives the sheet's extended link.
                    SetCombineDateFormula(ref ws, pl, lyt, extendedLink);
                }
            }
        }

        public void WriteCombimeDateformulaToAllsheets()
        {
            // Uses the same sheet filter as WriteDateFormulaToAllSheets, but calls GetSheetDetails
            // with both flags false.
            List<string> allSheets = new List<string>();

            foreach (Worksheet ws in  CommonData._WORKBOOK.Sheets)
            {

                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) { continue; }
                if (!SheetEditorBL.IsiFileSheet(ws.Name)) continue;

                shtbl = new SheetEditorBL();
                SheetDetails sheetDetail = shtbl.GetSheetDetails(ws.Name,false,false);
                if (!sheetDetail.IsActive) continue;
                if (ws.Name == CommonData._PROJECTCONFIG.StartupSheet) continue;

                allSheets.Add(ws.Name);
            }

            int index = 0;
            Exception expection = null;
            // Runs at most 5 passes. Each pass returns only the sheets that threw, and expection
            // keeps the last exception caught.
            while (index < 5 && allSheets.Count > 0)
            {
                allSheets = CallWriteCommbineDateFormulaMultiple(allSheets, ref expection);
                index++;
            }

            // Sheets still failing after the last pass are reported. The log receives only the
            // last exception, and the message box lists the sheet names joined by commas.
            if (allSheets.Count > 0)
            {
                //Write fail list in log
                ApplicationLog.WriteLog(expection);
                ApplicationLog.WriteLog(expection);
                MsgBox.Show(MessageResource.GEN_02 + System.Environment.NewLine + "WriteCommbineDateFormula failed for: " + System.Environment.NewLine + string.Join(",", allSheets.ToArray()), expection);
            }
        }

        /// <summary>
        /// Runs one pass over the named sheets and returns the ones that threw, so the caller can
        /// retry them.
        /// </summary>
        private List<string> CallWriteCommbineDateFormulaMultiple(List<string> allSheets, ref Exception expection)
      {
            List<string> retryList = new List<string>();
            foreach (var sheet in allSheets)
            {
                try
                {
                    // Sheets are looked up by name on each pass, so the retry list holds names
                    // only.
                    var ws = CommonData._WORKBOOK.Sheets[sheet] as Worksheet;
                    CustomDateEditor customDateEd = new CustomDateEditor();
                    LayoutEditorBL lyBL = new LayoutEditorBL();
                    List<LayoutDetails> rootLayouts = new List<LayoutDetails>();
                    rootLayouts = lyBL.GetRootLayoutDetail(ws, true);
                    // Root layouts are processed in the reverse of the order GetRootLayoutDetail
                    // returns them. For each root, its related layouts are passed together to
                    // ChangeCombineDateFormula.
                    rootLayouts.Reverse();

                    foreach (LayoutDetails rootLayout in rootLayouts)
                    {
                        List<LayoutDetails> allRelatedLayouts = lyBL.GetRelatedLayoutDetails(ws.Name, rootLayout.LayoutIndex);
                        customDateEd.ChangeCombineDateFormula(allRelatedLayouts, ws);
                    }
                }
                catch (Exception ex)
                {
                    // A failing sheet is added to the retry list and the loop moves on to the next
                    // sheet. GcCollect runs after every sheet, and a second time when a sheet
                    // fails.
                    expection = ex;
                    retryList.Add(sheet);
                    
                    CommonData.GcCollect();
                }
                CommonData.GcCollect();
            }
            return retryList;
        }
       
    }

}
