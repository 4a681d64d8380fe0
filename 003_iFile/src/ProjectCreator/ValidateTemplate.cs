/*
 * Checks every visible iFile sheet in the workbook and returns a list of template errors. It first
 * reads the global dates, scale and unit, and reports an error if the global unit is missing.
 * Then, for each layout on each sheet, it gets the layout's XBRL cell data and scans the visible
 * cells of the table area. It reports each table-placeholder cell that has no cell properties, and
 * it reports any layout where no visible cell has properties. An exception stops the scan, is
 * shown in a message box, and the errors gathered up to that point are still returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenvaNia.Classes;
using TaxonomyLoader;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using iFile.Classes;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.ProjectCreator
{
    class ValidateTemplate 
    {
        /// <summary>
        /// Each error is marked with ErrorId and DispRuleId "Template Error" and ErrorType "Error".
        /// Cell errors also carry an ElementLink that gives the sheet and a "column:row" reference.
        /// </summary>
        public List<ErrorResult> Validation()
        {
            TaxonomyManaging taxMan = new TaxonomyManaging();

            List<ErrorResult> errors = new List<ErrorResult>();
            bool blankLayout = true;
            string xbrlScale = string.Empty;
            string xbrlUnit = string.Empty;
            DateTime currDate = DateTime.MinValue;
            DateTime prevDate = DateTime.MinValue;

            try
            {
                // These global values are passed unchanged to GetLayoutXbrlData for every layout,
                // so they are read once before the sheet loop.
                currDate = GetPlaceholderValue.GlobalCurrentStartDate();
                prevDate = GetPlaceholderValue.GlobalCurrentEndDate();


                xbrlScale = GetPlaceholderValue.GlobalScale();
                xbrlUnit = GetPlaceholderValue.GlobalUnit();


                List<string> taxdimelems = taxMan.GetAllDimensionElements();


                ErrorResult errorResult;

                if (string.IsNullOrEmpty(xbrlUnit))
                {
                    errorResult = new ErrorResult
                    {
                        ErrorId = "Template Error",
                        DispRuleId = "Template Error",
                        ErrorType = "Error",
                        ErrorMessage = "Missing Global Value, Please set Global Unit",
                        ErrorQuest = string.Empty,
                        ExtendedLink = string.Empty
                    };

                    errors.Add(errorResult);
                }


                // A sheet is skipped when it is locked, when SheetEditorBL does not treat it as an
                // iFile sheet, when it is not fully visible, or when it is named "BR340".
                foreach (Worksheet ws in CommonData._WORKBOOK.Sheets)
                {
                    if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name)) continue;

                    if (!SheetEditorBL.IsiFileSheet(ws.Name)) continue;

                    if (ws.Visible != XlSheetVisibility.xlSheetVisible) continue;

                    if (ws.Name == "BR340") continue;

                    SheetEditorBL sheetEditorBL = new SheetEditorBL();
                    LayoutEditorBL layoutEditorBL = new LayoutEditorBL();

                    SheetDetails sd = sheetEditorBL.GetSheetDetails(ws.Name, true, true);

                    for (int h = 0; h < sd.Layouts.Count; h++)
                    {

                        LayoutDetails layoutDetails = sd.Layouts[h];


                        // The table placeholder's bounds set the scan area. Columns are turned
                        // into numbers with Asc so the loop can step through them, and back into
                        // text with Chr to build cell addresses.
                        int layoutStartRow = layoutDetails.TablePlaceholder.StartRow;
                        int layoutStartCol = layoutDetails.TablePlaceholder.StartCol.Asc();
                        int layoutEndRow = layoutDetails.TablePlaceholder.EndRow;
                        int layoutEndCol = layoutDetails.TablePlaceholder.EndCol.Asc();
                        // This flag is reset for each layout, so a blank-layout error refers only
                        // to the current layout.
                        blankLayout = true;

                        List<ErrorResult> layoutErrors;
                        // Errors found while collecting the layout's cell data are added to the
                        // same result list as the checks below.
                        List<LayoutCellProperties> lcpList = LayoutData.GetLayoutXbrlData(ws, layoutDetails, currDate, prevDate, xbrlUnit, xbrlScale,false, false, out layoutErrors,null);

                        if (layoutErrors.Count > 0) errors.AddRange(layoutErrors);

                        for (int rowIndex = layoutStartRow; rowIndex <= layoutEndRow; rowIndex++)
                        {
                            // A row counts as hidden when the row of its first table cell is
                            // hidden, and all of its cells are then skipped.
                            if (Convert.ToBoolean(((Worksheet)ws).get_Range(layoutStartCol.Chr() + rowIndex, Type.Missing).EntireRow.Hidden)) continue;

                            #region Column Loop
                            for (int colIndex = layoutStartCol; colIndex <= layoutEndCol; colIndex++)
                            {
                                Range currCell = ws.get_Range(colIndex.Chr() + rowIndex, Type.Missing);
                                if (Convert.ToBoolean(currCell.EntireColumn.Hidden)) continue;

                                LayoutCellProperties lcp = lcpList.Find(p => p.ColName == colIndex.Chr() && p.RowNo == rowIndex);

                                // Any visible cell that has properties proves the layout is not
                                // blank, and such a cell needs no further check.
                                if (lcp != null)
                                {
                                    blankLayout = false;
                                    continue;
                                }


                                Placeholder plc = layoutEditorBL.GetPlaceholderForCell(colIndex.Chr(), rowIndex, ref layoutDetails);

                                // Only cells covered by the table placeholder itself are expected
                                // to have properties. Cells under other placeholders inside the
                                // table are not reported.
                                if (plc.PlaceholderId != "#TABLE#") continue;
                                
                                var color = Convert.ToInt32(ws.get_Range(colIndex.Chr() + rowIndex, Type.Missing).Interior.ColorIndex);

                                // Cells whose interior ColorIndex is 15 are skipped, so they never
                                // raise a missing-properties error.
                                if (color == 15)
                                {
                                    continue;
                                }
                                
                               

                                ElementLink link = new ElementLink
                                {
                                    CellReference = colIndex.Chr() + ":" + rowIndex,
                                    SheetName = ws.Name,
                                    LinkText = "LayoutCellProperties not present for cell"
                                };

                                ErrorElement errorElement = new ErrorElement
                                {
                                    ElementId = string.Empty,
                                    ElementContext = string.Empty,
                                    ElementValue = string.Empty,
                                    IsPrecondElement = false
                                };

                                errorElement.ElementLinks.Add(link);

                                errorResult = new ErrorResult
                                {
                                    ErrorId = "Template Error",
                                    DispRuleId = "Template Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "LayoutCellProperties missing",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };

                                errorResult.Elements.Add(errorElement);
                                errors.Add(errorResult);

                            }
                            #endregion
                        }

                        // A layout whose visible cells all lack properties is reported once, at
                        // its top-left cell. This includes a layout whose rows or columns are all
                        // hidden.
                        if (blankLayout)
                        {
                            ElementLink link = new ElementLink
                            {
                                CellReference = layoutStartCol.Chr() + ":" + layoutStartRow,
                                SheetName = ws.Name,
                                LinkText = "Blank layout is not allowed inside iFile sheets. Please set Primary elements or delete the Layout"
                            };

                            ErrorElement errorElement = new ErrorElement
                            {
                                ElementId = string.Empty,
                                ElementContext = string.Empty,
                                ElementValue = string.Empty,
                                IsPrecondElement = false
                            };

                            errorElement.ElementLinks.Add(link);

                            errorResult = new ErrorResult
                            {
                                ErrorId = "Template Error",
                                DispRuleId = "Template Error",
                                ErrorType = "Error",
                                ErrorMessage = "Blank iFile Layout",
                                ErrorQuest = string.Empty,
                                ExtendedLink = string.Empty
                            };

                            errorResult.Elements.Add(errorElement);
                            errors.Add(errorResult);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is shown and the exception is not rethrown, so the caller
                // receives whatever errors were collected before the failure.
                MessageBox.Show(ex.Message);
            }

            return errors;
        }
    }
}
