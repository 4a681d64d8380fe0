/*
 * Writes "unit - scale" header cells into the table layouts of workbook sheets.
 * WriteUnitScaleForSheets filters a worksheet, loads its sheet details and passes each layout to
 * WriteUnitScaleForLayout. For each "#UNITSCALE#" placeholder, that method writes either a formula
 * built from the global unit scale, "%" or an empty value into the cells along the placeholder's
 * row or column. It then centres, locks and colours those cells. When a horizontal unit-scale
 * placeholder turns out to be unneeded, it is deleted from the layout instead.
 * CheckTopImageButtonPresent separately reports whether a sheet holds a shape named "HomeBtn".
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {
        public void WriteUnitScaleForSheets(Microsoft.Office.Interop.Excel.Worksheet ws)
        {
            // Locked names are compared in upper case, so the sheet name is upper-cased before the
            // lookup; locked sheets, non-iFile sheets, inactive sheets and the startup sheet are
            // all left unchanged.
            if (!CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
            {
                if (SheetEditorBL.IsiFileSheet(ws.Name))
                {
                    // The shtbl field is replaced with a new instance on every call.
                    shtbl = new SheetEditorBL();
                    SheetDetails sd = shtbl.GetSheetDetails(ws.Name, true, true);
                    if (sd.IsActive && ws.Name != CommonData._PROJECTCONFIG.StartupSheet)
                    {
                        for (int j = 0; j < sd.Layouts.Count; j++)
                        {
                            LayoutDetails lyt = sd.Layouts[j];
                            // The layout is copied into a local so it can be passed by ref; any
                            // reassignment made downstream reaches only this local, not
                            // sd.Layouts[j].
                            WriteUnitScaleForLayout(ws, ref lyt);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Static, so the cached predicate is shared by every instance; it is created on first use
        /// in WriteUnitScaleForLayout.
        /// </summary>
        private static Predicate<Placeholder> placeholderMatch;
        public void WriteUnitScaleForLayout(Microsoft.Office.Interop.Excel.Worksheet ws, ref LayoutDetails lyt)
        {
            List<Placeholder> lstPlaceholder = lyt.Placeholders;
            if (placeholderMatch == null)
            {
                placeholderMatch = new Predicate<Placeholder>(IsPrimaryPlaceholder);
            }

            // bl is the placeholder selected by IsPrimaryPlaceholder; its orientation decides which branch below
            // runs, and it is passed to every element lookup, so it must be found before the loop.
            Placeholder bl = lstPlaceholder.Find(placeholderMatch);
            for (int i = 0; i < lyt.Placeholders.Count; i++)
            {
                Placeholder ph = lyt.Placeholders[i];
                // Placeholders with any other id are skipped.
                if (ph.PlaceholderId == "#UNITSCALE#")
                {
                    if (lyt.IsPlaceholderHorizontal(ph))
                    {
                        // iFlag stays true until some cell resolves to an element type that needs
                        // a unit; if it is still true after the scan, the placeholder is deleted.
                        bool iFlag = true;
                        if (lyt.IsPlaceholderHorizontal(bl))
                        {
                            // Cell addresses are built as Chr(j) followed by the placeholder's row
                            // number, with j running from Asc(StartCol) to Asc(EndCol) of the
                            // table placeholder.
                            for (int j = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); j++)
                            {
                                // A cell that already reads "Unit - Scale" is kept as its label
                                // and is not overwritten or restyled.
                                if (ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Value2.ToString() != "Unit - Scale")
                                {
                                    // The element is resolved at the table's first row for this
                                    // column, so with a horizontal primary placeholder each column
                                    // carries its own element.
                                    PrimaryElement pe = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(j), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, bl, true);
                                    TaxonomyLoader.XsdElement fldElement = txm.GetElementDetailByHref(pe.ElHref);
                                    string strUnitScale = string.Empty;
                                    // Monetary items get a formula pointing at the global unit
                                    // scale, percent items get "%", and any other type gets an
                                    // empty value but the same styling.
                                    if (fldElement.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                                    {
                                        strUnitScale = "=" + CommonData._APPCONFIG.GlobalUnitScale;
                                        iFlag = false;
                                    }
                                    else if (fldElement.Type == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                    {
                                        strUnitScale = "%";
                                        iFlag = false;
                                    }
                                    else
                                    {
                                        strUnitScale = string.Empty;
                                    }
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Value2 = strUnitScale;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Locked = true;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Interior.Color = TopHeaderColor;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Font.ColorIndex = ExcelColor2003.White;
                                }
                            }
                            // The break ends the scan over lyt.Placeholders, so no later
                            // placeholder in this layout is processed after a deletion.
                            if (iFlag == true)
                            {
                                LayoutEditorBL lyte = new LayoutEditorBL();
                                lyte.DeletePlaceholderFromLayout(ref ws, ref lyt, ref ph);
                                break;
                            }
                        }
                        else
                        {
                            // With a non-horizontal primary placeholder, elements run down the
                            // rows, so each row's element is read at the table's start column.
                            // Only monetary items keep the placeholder here; percent items do not
                            // count.
                            for (int j = lyt.TablePlaceholder.StartRow; j <= lyt.TablePlaceholder.EndRow; j++)
                            {
                                PrimaryElement pe = GetPlaceholderValue.GetPrimaryElementForCell(lyt.TablePlaceholder.StartCol, j, ref ws, ref lyt, bl, true);
                                TaxonomyLoader.XsdElement fldElement = txm.GetElementDetailByHref(pe.ElHref);
                                if (fldElement.Type == "http://www.xbrl.org/2003/instance:monetaryItemType")
                                {
                                    iFlag = false;
                                }
                            }
                            if (iFlag == true)
                            {
                                LayoutEditorBL lyte = new LayoutEditorBL();
                                lyte.DeletePlaceholderFromLayout(ref ws, ref lyt, ref ph);
                                break;
                            }

                            // Once the placeholder is kept, every column in its row gets the
                            // global scale formula, whatever the element type of that column.
                            for (int j = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); j <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); j++)
                            {
                                if (ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Value2.ToString() != "Unit - Scale")
                                {
                                    string strUnitScale = "=" + CommonData._APPCONFIG.GlobalUnitScale;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Value2 = strUnitScale;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Locked = true;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Interior.Color = TopHeaderColor;
                                    ws.get_Range(ExtensionMethods.Chr(j) + ph.StartRow).Font.ColorIndex = ExcelColor2003.White;
                                }
                            }
                        }
                    }
                    else if (lyt.IsPlaceholderVertical(ph))
                    {
                        // A vertical unit-scale placeholder fills its own column for each table
                        // row; for example, StartCol "B" and row 7 address "B7". No element type
                        // check or deletion is done in this branch.
                        for (int j = lyt.TablePlaceholder.StartRow; j <= lyt.TablePlaceholder.EndRow; j++)
                        {
                            if (ws.get_Range(ph.StartCol + j).Value2.ToString() != "Unit - Scale")
                            {
                                string strUnitScale = "=" + CommonData._APPCONFIG.GlobalUnitScale;
                                ws.get_Range(ph.StartCol + j).Value2 = strUnitScale;
                                ws.get_Range(ph.StartCol + j).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                ws.get_Range(ph.StartCol + j).Locked = true;
                                ws.get_Range(ph.StartCol + j).Interior.Color = TopHeaderColor;
                                ws.get_Range(ph.StartCol + j).Font.ColorIndex = ExcelColor2003.White;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only the shape name is checked; the loop stops at the first shape named "HomeBtn".
        /// </summary>
        public bool CheckTopImageButtonPresent(string sheetName)
        {
            Microsoft.Office.Interop.Excel.Shape shTop = null;
            // The sheet is looked up by name in the shared workbook.
            Microsoft.Office.Interop.Excel.Worksheet ws = CommonData._WORKBOOK.Sheets[sheetName] as Microsoft.Office.Interop.Excel.Worksheet;
            string val = string.Empty;
            bool result = false;
            foreach (Microsoft.Office.Interop.Excel.Shape sh in ws.Shapes)
            {
                if (sh.Name == "HomeBtn")
                {
                    shTop = sh;
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
}
