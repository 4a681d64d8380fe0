/*
 * Writes "New date" labels into one column of an Excel worksheet, at the rows that the layout's
 * "#STDT#" and "#STDTENDTDATE#" placeholders point to. When not in edit mode, it then resets that
 * column's table rows, clearing values and cell comments. For comparative layouts, it also looks
 * up each row's element type in the taxonomy. Rows whose element is not numeric are reformatted
 * and locked.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    partial class CustomDateEditor
    {
        private void SetNewDateString(string col, Excel.Worksheet currWs, LayoutDetails lytDet, Boolean IsEdit, Boolean IsComparative)
        {
            // startR stays 0 when no "#STDT#" placeholder exists, and Excel rows start at 1, so in
            // that case the method writes nothing and returns.
            int startR = 0;
            foreach (Placeholder ph in lytDet.TopPlaceholders())
            {
                if (ph.PlaceholderId == "#STDT#")
                {
                    startR = ph.StartRow;
                    break;
                }
            }
            if (startR == 0) return;
            // The label goes into the start row and the row directly below it; for example, column
            // "D" with startR 5 writes D5 and D6.
            Excel.Range col1 = currWs.Range[col + startR.ToString()];
            Excel.Range col2 = currWs.Range[col + (startR + 1).ToString()];
            col1.Value2 = "New date";
            col2.Value2 = "New date";
            int endR = 0;
            foreach (Placeholder ph in lytDet.TopPlaceholders())
            {
                if (ph.PlaceholderId == "#STDTENDTDATE#")
                {
                    endR = ph.StartRow;
                    break;
                }
            }
            // A layout with no end-date placeholder gets no end-date label, but is still cleared
            // below when not editing.
            Excel.Range cols = null;
            if (endR != 0)
            {
                cols = currWs.Range[col + endR.ToString()];
                cols.Value2 = "New date-New date";
            }
            if (!IsEdit)
            {
                // rIndex is filled by IsRestatedDimensionPresent and passed on, so restated domain
                // values are cleared from this column only when both checks succeed.
                int rIndex = 0;
                if (IsRestatedDimensionPresent(lytDet, currWs, out rIndex))
                {
                    if (IsRestatedDomainPresentInColumn(lytDet, col, currWs))
                    {
                        ClearRestatedDomainFromColumn(col, lytDet, currWs, rIndex);
                    }
                }
                TaxonomyLoader.TaxonomyManaging taxonomy = new TaxonomyManaging();
                // The loop includes EndRow itself. Unlocked cells are emptied, while locked cells
                // keep their value unless it equals TextData.RichTextKey.
                for (int currRow = lytDet.TablePlaceholder.StartRow; currRow <= lytDet.TablePlaceholder.EndRow; currRow++)
                {
                    Excel.Range currCell = currWs.Range[col + currRow.ToString()];
                    if (!currCell.Locked)
                    {
                        currCell.Value2 = null;
                    }
                    else
                    {
                        if (currCell.Value2 != null)
                        {
                            if (currCell.Value2.ToString() == TextData.RichTextKey)
                            {
                                currCell.Value2 = null;
                            }
                        }
                    }
                    currCell.ClearComments();
                    // The element name is read from the left primary column of the same row, so a
                    // blank name leaves the row's formatting unchanged.
                    if (IsComparative)
                    {
                        PrimaryElement element = null;
                        String elementName = Convert.ToString(currWs.Range[lytDet.GetLeftPrimaryCol() + currRow.ToString()].Value2);
                        if (!string.IsNullOrEmpty(elementName))
                        {
                            element = new PrimaryElement();
                            element.SetElHrfLabRol(elementName);
                            if (element != null)
                            {
                                TaxonomyLoader.XsdElement elementTaxonomy = taxonomy.GetElementDetailByHref(element.ElHref);
                                string ElementType = elementTaxonomy.Type;
                                // An element type that is not a known XBRL type is replaced by its
                                // known base type before the numeric test; a null or empty result
                                // skips the formatting.
                                if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(ElementType))
                                {
                                    ElementType = TaxonomyLoader.XbrlType.GetKnownBaseType(ElementType);
                                }
                                if (ElementType != null && ElementType != string.Empty)
                                {
                                    // A non-numeric element gets a solid fill with ColorIndex 2,
                                    // no borders and no validation, and is then locked, so only
                                    // numeric rows stay open for input in the comparative column.
                                    if (!TaxonomyLoader.XbrlType.IsNumericType(ElementType))
                                    {
                                        currCell.Interior.Pattern = Excel.XlPattern.xlPatternSolid;
                                        currCell.Interior.ColorIndex = 2;
                                        currCell.Borders.LineStyle = Excel.XlLineStyle.xlLineStyleNone;
                                        currCell.Validation.Delete();
                                        currCell.Locked = true;
                                    }
                                }
                            }
                        }
                    }
                    currCell = null;
                }
            }

            // Setting these to null drops this method's references to the Excel ranges once it is
            // done with them.
            col1 = null;
            col2 = null;
            cols = null;
        }
    }
}
