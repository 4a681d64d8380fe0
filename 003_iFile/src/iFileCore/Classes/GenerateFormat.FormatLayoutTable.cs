/*
 * Formats a worksheet generated from a table layout. It hides rows outside the table and styles
 * header and placeholder regions, then fills blank cells in the top header rows so grouped
 * headings repeat, and finally formats the table body one element at a time. The layout object
 * supplies every row and column bound. Taxonomy lookups through txm, or through NewElementRep for
 * hrefs txm does not know, decide each element's data type and whether it is abstract. The body is
 * walked row by row when the primary placeholder is vertical and column by column otherwise, with
 * a separate pass for a total row; tuple layouts format only their header cells and return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using TaxonomyLoader;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {
        /// <summary>
        /// Steps run in a fixed order. The blank-fill pass reads header cells before any merge
        /// joins them, and label cells hold their final text before the closing pass that colors
        /// leading asterisks. extendedLink is only handed on to FormatPrimaryRange.
        /// </summary>
        public void FormatLayout_Tbl(Excel.Worksheet ws, LayoutDetails lyt, string extendedLink)
        {
            try
            {
                string layoutHref = lyt.LayoutAbsPrHref;
                string primaryLeftCol = lyt.GetLeftPrimaryCol();
                string domainLeftCol = lyt.GetLeftDomainCol();
                int topPrimaryRow = lyt.GetTopPrimaryRow();
                int topDomainRow = lyt.GetTopDomainRow();

                // Hides the band of rows from the top primary row down to the reference row,
                // whatever they contain.
                ws.Range["A" + lyt.GetTopPrimaryRow(), "A" + lyt.GetReferenceRow()].EntireRow.Hidden = true;
                // Hides the three rows just past the table's last row. Example: with a table
                // ending at row 40, rows 41 to 43 are hidden.
                ws.Range["A" + (lyt.TablePlaceholder.EndRow + 1), "A" + (lyt.TablePlaceholder.EndRow + 3)].EntireRow.Hidden = true;

                foreach (Placeholder placeholder in lyt.Placeholders)
                {
                    // Rows of the #STDT#, #ENDT#, #STDTENDTDATE# and #UNITSCALE# placeholders are
                    // hidden. Only the start cell's row is used, so a placeholder spanning several
                    // rows hides just its first row.
                    if (placeholder.PlaceholderId == "#STDT#" || placeholder.PlaceholderId == "#ENDT#" || placeholder.PlaceholderId == "#STDTENDTDATE#" || placeholder.PlaceholderId == "#UNITSCALE#")
                    {
                        ws.Range[placeholder.StartCol + placeholder.StartRow].EntireRow.Hidden = true;
                    }
                    if (placeholder.PlaceholderId == "#CustPlc#" || placeholder.PlaceholderId == "#PRIM#" || placeholder.PlaceholderId == "#DOM#" || placeholder.PlaceholderId == "#TYPDIM#" || placeholder.PlaceholderId == "#TblHeadPlc#")
                    {
                        // Only horizontal header placeholders are touched here. Their start row is
                        // auto-fitted so the row height follows its content.
                        if (lyt.IsPlaceholderHorizontal(placeholder))
                        {
                            ws.Range[placeholder.StartCol + placeholder.StartRow].EntireRow.AutoFit();

                            // For custom, primary and table-header placeholders, the cell in
                            // column D of that row gets the top header fill, white font and dotted
                            // borders. Column D is fixed here no matter where the placeholder
                            // itself starts.
                            if (placeholder.PlaceholderId == "#CustPlc#" || placeholder.PlaceholderId == "#PRIM#" || placeholder.PlaceholderId == "#TblHeadPlc#")
                            {
                                Excel.Range range = ws.Range["D" + placeholder.StartRow];
                                range.Interior.Color = TopHeaderColor;
                                range.Font.ColorIndex = ExcelColor2003.White;
                                range.Borders.LineStyle = Excel.XlLineStyle.xlDot;
                            }
                        }
                    }

                    if (placeholder.PlaceholderId == "#EXTDOM#" || placeholder.PlaceholderId == "#DYNDOM#") // change font color for extensible and dynamic domains to black as requested by user
                    {
                        ws.Range[placeholder.StartCol + placeholder.StartRow, placeholder.EndCol + placeholder.EndRow].Font.ColorIndex = ExcelColor2003.Black;
                    }
                    // #SERIAL# cells are centered and given the text format "@", so Excel keeps
                    // entries as typed instead of turning them into numbers (001 stays 001).
                    if (placeholder.PlaceholderId == "#SERIAL#")
                    {
                        ws.Range[placeholder.StartCol + placeholder.StartRow, placeholder.EndCol + placeholder.EndRow].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        ws.Range[placeholder.StartCol + placeholder.StartRow, placeholder.EndCol + placeholder.EndRow].NumberFormat = "@";
                    }
                    else if (placeholder.PlaceholderId == "#PRMUSRLBL#" || placeholder.PlaceholderId == "#DIMUSRLBL#")
                    {
                        ws.Range[placeholder.StartCol + placeholder.StartRow, placeholder.EndCol + placeholder.EndRow].NumberFormat = "@";
                    }
                    else if (placeholder.PlaceholderId == "#TYPDIM#")
                    {
                        // The typed dimension's domain reference is read for this placeholder, and
                        // the part after '#' is the element matched against the currency element
                        // list. The href must contain '#'; otherwise indexing [1] throws, and the
                        // catch at the end logs and rethrows.
                        string domainHref = CommonData.getTypedDimensionDomRef(lyt, placeholder, ws);
                        if (!string.IsNullOrEmpty(domainHref))
                        {
                            string elemMem = domainHref.Split('#')[1];
                            if (CommonData._CURRENCYELEMENT != null && CommonData._CURRENCYELEMENT.Contains(elemMem))
                            {
                                // Currency typed-dimension cells are unlocked for input, left
                                // aligned, wrapped, given a patterned fill and set to the general
                                // number format.
                                Excel.Range range = ws.Range[placeholder.StartCol + placeholder.StartRow, placeholder.EndCol + placeholder.EndRow];

                                range.Locked = false;
                                range.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                                range.Interior.ColorIndex = 36;
                                range.Interior.Pattern = Excel.XlPattern.xlPatternLightHorizontal;
                                range.Interior.PatternColorIndex = 15;
                                range.NumberFormat = iFile.iFileCustom.Classes.Constant.NumberFormat.General;
                                range.WrapText = true;

                                // Any earlier rule is deleted first, because Validation.Add fails
                                // on a range that already has one. The new rule accepts only
                                // entries from the workbook name NewCurrencyList, stops invalid
                                // input, allows blanks and shows no in-cell dropdown arrow.
                                range.Validation.Delete();
                                range.Validation.Add(Excel.XlDVType.xlValidateList, Excel.XlDVAlertStyle.xlValidAlertStop, Excel.XlFormatConditionOperator.xlBetween, "=NewCurrencyList", Type.Missing);
                                range.Validation.IgnoreBlank = true;
                                range.Validation.InCellDropdown = false;
                                range.Validation.ErrorTitle = "Input Error";

                                // The note about the Help button is added only when Excel reports
                                // a version other than 11.0; version 11.0 gets the short message.
                                if (CommonData._WORKBOOK.Application.Version != "11.0")
                                {
                                    range.Validation.ErrorMessage = "Please enter a valid value" + System.Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                                }
                                else
                                {
                                    range.Validation.ErrorMessage = "Please enter a valid value";
                                }

                                // With ShowError on, an entry outside the list raises the stop
                                // alert using the title and message set above.
                                range.Validation.ShowError = true;

                            }
                        }
                    }
                }

                // Collects the top-region table-header, custom and primary placeholders, in that
                // order. The order matters because each row's fill pass reads the rows above it,
                // and an earlier entry may already have filled those rows.
                List<Placeholder> myTableHead = lyt.GetPlaceholderInRegion("#TblHeadPlc#", PlaceholderType.Top);
                List<Placeholder> myCustoms = lyt.GetPlaceholderInRegion("#CustPlc#", PlaceholderType.Top);
                List<Placeholder> myPrims = lyt.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Top);
                List<Placeholder> combined = new List<Placeholder>();
                if (myTableHead != null && myTableHead.Count > 0)
                    combined.AddRange(myTableHead);
                if (myCustoms != null && myCustoms.Count > 0)
                    combined.AddRange(myCustoms);
                if (myPrims != null && myPrims.Count > 0)
                    combined.AddRange(myPrims);

                if (combined != null && combined.Count > 0)
                {
                    foreach (Placeholder place in combined)
                    {
                        // Each placeholder contributes only its start row. The scan covers every
                        // table column from TablePlaceholder.StartCol to EndCol, walked as numbers
                        // through Asc and Chr.
                        int myStartRow = place.StartRow;
                        int myStartCol = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);

                        // First pass, left to right. A blank cell takes its left neighbour's value
                        // when the nearest non-blank cell above it equals the cell to the left of
                        // that one, meaning the heading above continues into this column. Each
                        // filled cell becomes the left neighbour of the next column, so one value
                        // can spread across several blank cells in the row.
                        for (int i = myStartCol; i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
                        {
                            // Convert.ToString turns an empty cell's null Value2 into an empty
                            // string, so a missing value and an empty text are treated alike.
                            string myValue = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + myStartRow].Value2);
                            if (String.IsNullOrEmpty(myValue))
                            {
                                string abv = String.Empty;
                                string cde = String.Empty;
                                int myRowCount = 0;
                                int myRowCount1 = 0;

                                // Scans upward from the row above, stopping at lyt.StartRow, for
                                // the first non-blank cell in this column. abv keeps its value and
                                // myRowCount its row.
                                if (myStartRow - 1 >= lyt.StartRow)
                                {
                                    for (int j = (myStartRow - 1); (j >= lyt.StartRow); j--)
                                    {
                                        abv = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + j].Value2);
                                        if (!String.IsNullOrEmpty(abv))
                                        {
                                            myRowCount = j;
                                            break;
                                        }
                                    }


                                    if (myRowCount > 0)
                                    {
                                        // cde is the cell one column to the left, on the row where
                                        // abv was found. For the first table column this reads the
                                        // column just left of the table.
                                        cde = Convert.ToString(ws.Range[ExtensionMethods.Chr(i - 1) + myRowCount].Value2);

                                    }
                                }

                                // Example: C4 and D4 both hold Assets, C5 holds Current and D5 is
                                // blank. For column D, abv = D4 = Assets at row 4 and cde = C4 =
                                // Assets, so D5 becomes Current; had D4 held Liabilities, D5 would
                                // stay blank. If nothing non-blank lies above, or the header row
                                // is the layout's first row, abv and cde are both empty and match,
                                // so the left neighbour is copied.
                                if (abv == cde)
                                {
                                    String cccs = String.Empty;
                                    cccs = Convert.ToString(ws.Range[ExtensionMethods.Chr(i - 1) + myStartRow].Value2);
                                    // Nothing is written when the left neighbour is blank, so the
                                    // cell stays blank and the next pass can still fill it.
                                    if (!String.IsNullOrEmpty(cccs))
                                    {
                                        ws.Range[ExtensionMethods.Chr(i) + myStartRow].Value2 = cccs;
                                    }
                                }

                            }
                        }
                        // Second pass, for cells still blank. Here cde is the cell directly above,
                        // so abv and cde match only when that cell is non-blank (it is then the
                        // first non-blank found) or when no cell above is non-blank. In the first
                        // case the value directly above is copied down; in the second the copied
                        // value is empty and nothing is written. Example: D5 blank and D4 = Assets
                        // gives D5 = Assets, while D4 blank and D3 = Assets leaves D5 blank.
                        for (int i = myStartCol; i <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); i++)
                        {
                            string myValue = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + myStartRow].Value2);
                            if (String.IsNullOrEmpty(myValue))
                            {
                                string abv = String.Empty;
                                string cde = String.Empty;
                                int myRowCount = 0;


                                if (myStartRow - 1 >= lyt.StartRow)
                                {

                                    for (int j = (myStartRow - 1); (j >= lyt.StartRow); j--)
                                    {
                                        abv = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + j].Value2);
                                        if (!String.IsNullOrEmpty(abv))
                                        {
                                            myRowCount = j;
                                            break;
                                        }
                                    }


                                    if (myRowCount > 0)
                                    {
                                        cde = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + (myStartRow - 1)].Value2);
                                    }

                                }

                                if (abv == cde)
                                {
                                    String cccs = String.Empty;
                                    cccs = Convert.ToString(ws.Range[ExtensionMethods.Chr(i) + (myStartRow - 1)].Value2);
                                    if (!String.IsNullOrEmpty(cccs))
                                    {
                                        ws.Range[ExtensionMethods.Chr(i) + myStartRow].Value2 = cccs;
                                    }
                                }


                            }
                        }
                    }


                    // Once the header text is filled in, the columns of custom and primary
                    // placeholders are merged by MergeColumnForPlaceHolder. This runs only when
                    // the combined list is not empty; table-header placeholders are merged
                    // separately below.
                    foreach (Placeholder place in myCustoms)
                    {
                        MergeColumnForPlaceHolder(place, lyt, ws);
                    }

                    foreach (Placeholder place in myPrims)
                    {
                        MergeColumnForPlaceHolder(place, lyt, ws);
                    }
                }
                if (myTableHead != null && myTableHead.Count > 0)
                {
                    //to merge the cells in the table header for horizontal layout
                    foreach (Placeholder place in myTableHead)
                    {
                        if (lyt.IsPlaceholderHorizontal(place))
                        {
                            // Excel alerts are turned off around the merge so the prompt about
                            // keeping only the upper-left value does not stop the run, then turned
                            // back on. Merge(true) merges each row of the range on its own, from
                            // column D to the table's last column.
                            CommonData._WORKBOOK.Application.DisplayAlerts = false;
                            ws.Range["D" + place.StartRow, lyt.TablePlaceholder.EndCol + place.StartRow].Merge(true);
                            CommonData._WORKBOOK.Application.DisplayAlerts = true;
                        }
                    }
                }

                WhiteLayoutMetaInfo(ws, lyt);

                foreach (Placeholder placeholder in lyt.Placeholders)
                {
                    // Every cell of each #STDT#, #ENDT#, #GLSTDT# and #GLENDT# placeholder has its
                    // comments cleared before a date-format comment is added, so the new comment
                    // is not stacked on an older one.
                    if (placeholder.PlaceholderId == "#STDT#" || placeholder.PlaceholderId == "#ENDT#" || placeholder.PlaceholderId == "#GLSTDT#" || placeholder.PlaceholderId == "#GLENDT#")
                    {
                        for (int row = placeholder.StartRow; row <= placeholder.EndRow; row++)
                        {
                            for (int col = ExtensionMethods.Asc(placeholder.StartCol); col <= ExtensionMethods.Asc(placeholder.EndCol); col++)
                            {
                                Excel.Range dateCell = ws.Range[ExtensionMethods.Chr(col) + row];
                                dateCell.ClearComments();
                                CommentData.AddDateFormatComment(ref dateCell);
                            }
                        }
                    }
                }

                // The precedence #PRIM# placeholder sets the orientation and feeds the element
                // lookups below; the tuple branch does not use it.
                Placeholder primaryPlaceholder = lyt.GetPrecedencePlaceholder("#PRIM#");
                // Tuple layouts format only the header cell of each table column and then return.
                // The total-row handling and the asterisk coloring further down are therefore
                // skipped for them.
                if (lyt.isTupleLayout())
                {
                    int tupleStartCol = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                    int tupleEndCol = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                    for (int col = tupleStartCol; col <= tupleEndCol; col++)
                    {
                        // The tuple relation row holds a colon-separated value whose last segment
                        // is taken as the element href. A blank cell gives an empty href.
                        string relationValue = Convert.ToString(ws.Range[ExtensionMethods.Chr(col) + lyt.GetTupleRelationRow()].Value2);
                        string elementHref = Regex.Split(relationValue, ':'.ToString()).Last();
                        XsdElement element = txm.GetElementDetailByHref(elementHref);
                        // Columns whose href matches no taxonomy element are left unformatted.
                        if (element != null)
                        {
                            string dataType = element.Type;
                            SimpleRestriction restriction = null;
                            if (dataType != null)
                            {
                                // Types unknown to XbrlType are split at their colons: the last
                                // part is the type name, and the rest, rejoined with ':', is the
                                // namespace. Example: ns:sub:MyType gives name MyType and
                                // namespace ns:sub, and a type with no colon gives an empty
                                // namespace. Because dataType is passed by ref,
                                // GetSimpleRestrictionForType can replace it.
                                if (!XbrlType.IsKnownXbrlType(dataType))
                                {
                                    string[] typeParts = dataType.Split(':');
                                    string typeName = typeParts[typeParts.Length - 1];
                                    string typeNamespace = string.Empty;
                                    for (int n = 0; n < typeParts.Length - 1; n++)
                                    {
                                        if (n == 0)
                                            typeNamespace = typeParts[n];
                                        else
                                            typeNamespace = typeNamespace + ':' + typeParts[n];
                                    }
                                    restriction = XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref dataType);
                                }
                            }
                            Excel.Range headerCell = ws.Range[ExtensionMethods.Chr(col) + lyt.TablePlaceholder.StartRow];
                            // The header cell is widened to 40 standard characters and formatted
                            // as a non-abstract, non-vertical primary cell.
                            headerCell.ColumnWidth = 40;
                            FormatPrimaryRange(elementHref, dataType, false, restriction, ref headerCell, false, extendedLink);
                        }
                    }
                    return;
                }

                Placeholder primaryUserLabel = lyt.GetPrecedencePlaceholder("#PRMUSRLBL#");
                Placeholder domainUserLabel = lyt.GetPrecedencePlaceholder("#DIMUSRLBL#");
                // A vertical layout walks rows and then columns, resolving an element for every
                // cell. Otherwise each column gets one element, resolved from the table's top row.
                bool isVertical = lyt.IsPlaceholderVertical(primaryPlaceholder);
                if (isVertical)
                {
                    for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                    {
                        // Hidden rows are skipped, including those hidden earlier in this method;
                        // whether a row is hidden is read at the table's start column.
                        if (Convert.ToBoolean(ws.Range[lyt.TablePlaceholder.StartCol + row].EntireRow.Hidden))
                            continue;

                        for (int col = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); col++)
                        {
                            // Cells with no primary element are left as they are.
                            PrimaryElement primaryElement = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(col), row, ref ws, ref lyt, primaryPlaceholder, true);
                            if (primaryElement == null)
                                continue;

                            string elementHref = primaryElement.ElHref;
                            string dataType = string.Empty;
                            bool isAbstract = false;
                            // Data type and abstractness come from the taxonomy element. When the
                            // href is not found there, it is looked up as a new element, and any
                            // ElType other than PrimaryElement counts as abstract.
                            XsdElement element = txm.GetElementDetailByHref(primaryElement.ElHref);
                            if (element != null)
                            {
                                dataType = element.Type;
                                isAbstract = element.IsAbstract;
                            }
                            else
                            {
                                NewElementRep newElementRep = new NewElementRep();
                                NewElement newElement = newElementRep.GetNewElementDetailsByHref(elementHref);
                                dataType = newElement.DataType;
                                if (newElement.ElType != "PrimaryElement")
                                    isAbstract = true;
                            }

                            SimpleRestriction restriction = null;
                            if (dataType != null)
                            {
                                if (!XbrlType.IsKnownXbrlType(dataType))
                                {
                                    string[] typeParts = dataType.Split(':');
                                    string typeName = typeParts[typeParts.Length - 1];
                                    string typeNamespace = string.Empty;
                                    for (int n = 0; n < typeParts.Length - 1; n++)
                                    {
                                        if (n == 0)
                                            typeNamespace = typeParts[n];
                                        else
                                            typeNamespace = typeNamespace + ':' + typeParts[n];
                                    }
                                    restriction = XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref dataType);
                                }
                            }

                            // For an abstract element the whole row, from the layout's start
                            // column to the table's last column, is formatted; otherwise only the
                            // current cell is.
                            Excel.Range formatRange = null;
                            if (isAbstract)
                                formatRange = ws.Range[lyt.StartCol + row, lyt.TablePlaceholder.EndCol + row];
                            else
                                formatRange = ws.Range[ExtensionMethods.Chr(col) + row, ExtensionMethods.Chr(col) + row];
                            FormatPrimaryRange(elementHref, dataType, isAbstract, restriction, ref formatRange, isVertical, extendedLink);

                            // Abstract rows get a 25% gray pattern and a label fill chosen by the
                            // indent level of the label cell. Level 0 uses Level0Color and level 2
                            // uses Level1Color, both with black font. Level 4 uses Level2Color and
                            // level 6 uses Level3Color. Any other level, for example 1 or 8, uses
                            // Level4Color. The same row is restyled for each column that resolves
                            // an element on it.
                            if (isAbstract)
                            {
                                formatRange = ws.Range[lyt.StartCol + row, lyt.TablePlaceholder.EndCol + row];
                                formatRange.Interior.Pattern = Excel.XlPattern.xlPatternGray25;
                                Excel.Range labelCell = ws.Range[primaryPlaceholder.StartCol + row];
                                Excel.Range labelRange = ws.Range[primaryPlaceholder.StartCol + row, lyt.TablePlaceholder.EndCol + row];
                                int indentLevel = Convert.ToInt32(Convert.ToString(labelCell.IndentLevel));
                                if (indentLevel == 0)
                                {
                                    labelRange.Interior.Color = Level0Color;
                                    labelRange.Font.Color = FontColorBlack;
                                }
                                else if (indentLevel == 2)
                                {
                                    labelRange.Interior.Color = Level1Color;
                                    labelRange.Font.Color = FontColorBlack;
                                }
                                else if (indentLevel == 4)
                                {
                                    labelRange.Interior.Color = Level2Color;
                                }
                                else if (indentLevel == 6)
                                {
                                    labelRange.Interior.Color = Level3Color;
                                }
                                else
                                {
                                    labelRange.Interior.Color = Level4Color;
                                }
                            }

                            // The user-label cell on this row is locked for abstract rows and
                            // unlocked otherwise. The whole user-label placeholder range is
                            // centered again on every cell, with the same result each time.
                            if (primaryUserLabel != null)
                            {
                                if (isAbstract)
                                    ws.Range[primaryUserLabel.StartCol + row].Locked = true;
                                else
                                    ws.Range[primaryUserLabel.StartCol + row].Locked = false;
                                ws.Range[primaryUserLabel.StartCol + primaryUserLabel.StartRow, primaryUserLabel.EndCol + primaryUserLabel.EndRow].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                            }

                            if (domainUserLabel != null)
                            {
                                if (isAbstract)
                                    ws.Range[domainUserLabel.StartCol + row].Locked = true;
                                else
                                    ws.Range[domainUserLabel.StartCol + row].Locked = false;
                                ws.Range[domainUserLabel.StartCol + domainUserLabel.StartRow, domainUserLabel.EndCol + domainUserLabel.EndRow].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                            }
                        }
                    }
                }
                else
                {
                    // Total-row placeholders are found first, because their presence limits which
                    // cells the column pass below formats.
                    List<Placeholder> totalRows = lyt.Placeholders.FindAll(IsTotalRowPlaceholder);
                    for (int col = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); col++)
                    {
                        // Hidden columns are skipped here; the total-row pass further down does
                        // not check for them.
                        if (Convert.ToBoolean(ws.Range[ExtensionMethods.Chr(col) + lyt.TablePlaceholder.StartRow].EntireColumn.Hidden))
                            continue;

                        // A column's primary element is always resolved from the table's top row.
                        PrimaryElement primaryElement = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(col), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, primaryPlaceholder, true);
                        if (primaryElement == null)
                            continue;

                        string elementHref = primaryElement.ElHref;
                        string dataType = string.Empty;
                        bool isAbstract = false;
                        XsdElement element = txm.GetElementDetailByHref(primaryElement.ElHref);
                        if (element != null)
                        {
                            dataType = element.Type;
                            isAbstract = element.IsAbstract;
                        }
                        else
                        {
                            NewElementRep newElementRep = new NewElementRep();
                            NewElement newElement = newElementRep.GetNewElementDetailsByHref(elementHref);
                            dataType = newElement.DataType;
                            if (newElement.ElType != "PrimaryElement")
                                isAbstract = true;
                        }

                        SimpleRestriction restriction = null;
                        if (dataType != null)
                        {
                            if (!XbrlType.IsKnownXbrlType(dataType))
                            {
                                string[] typeParts = dataType.Split(':');
                                string typeName = typeParts[typeParts.Length - 1];
                                string typeNamespace = string.Empty;
                                for (int n = 0; n < typeParts.Length - 1; n++)
                                {
                                    if (n == 0)
                                        typeNamespace = typeParts[n];
                                    else
                                        typeNamespace = typeNamespace + ':' + typeParts[n];
                                }
                                restriction = XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref dataType);
                            }
                        }

                        // Without total rows, the whole column from StartRow to EndRow is
                        // formatted. With them, only the top row is formatted here and the last
                        // row is handled in the total-row pass, so rows in between get no
                        // FormatPrimaryRange call in this method.
                        Excel.Range formatRange = ws.Range[ExtensionMethods.Chr(col) + lyt.TablePlaceholder.StartRow, ExtensionMethods.Chr(col) + lyt.TablePlaceholder.EndRow];
                        if (totalRows != null && totalRows.Count > 0)
                            formatRange = ws.Range[ExtensionMethods.Chr(col) + lyt.TablePlaceholder.StartRow, ExtensionMethods.Chr(col) + lyt.TablePlaceholder.StartRow];
                        FormatPrimaryRange(elementHref, dataType, isAbstract, restriction, ref formatRange, isVertical, extendedLink);

                        // The first #PRIM# placeholder in list order is found by a plain scan, not
                        // through GetPrecedencePlaceholder. Its start row gets the top header fill
                        // and white font, and this repeats for every column that has an element.
                        Placeholder primaryHeader = null;
                        foreach (Placeholder each in lyt.Placeholders)
                        {
                            if (each.PlaceholderId == "#PRIM#")
                            {
                                primaryHeader = each;
                                break;
                            }
                        }
                        formatRange = ws.Range[primaryHeader.StartCol + primaryHeader.StartRow, primaryHeader.EndCol + primaryHeader.StartRow];
                        formatRange.Interior.Color = TopHeaderColor;
                        formatRange.Font.ColorIndex = ExcelColor2003.White;

                        // In a horizontal layout, the user-label cell for this column sits on the
                        // label placeholder's start row. It is locked for abstract elements and
                        // unlocked otherwise.
                        if (primaryUserLabel != null)
                        {
                            if (isAbstract)
                                ws.Range[ExtensionMethods.Chr(col) + primaryUserLabel.StartRow].Locked = true;
                            else
                                ws.Range[ExtensionMethods.Chr(col) + primaryUserLabel.StartRow].Locked = false;
                            ws.Range[primaryUserLabel.StartCol + primaryUserLabel.StartRow, primaryUserLabel.EndCol + primaryUserLabel.EndRow].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        }

                        if (domainUserLabel != null)
                        {
                            if (isAbstract)
                                ws.Range[ExtensionMethods.Chr(col) + domainUserLabel.StartRow].Locked = true;
                            else
                                ws.Range[ExtensionMethods.Chr(col) + domainUserLabel.StartRow].Locked = false;
                            ws.Range[domainUserLabel.StartCol + domainUserLabel.StartRow, domainUserLabel.EndCol + domainUserLabel.EndRow].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                        }
                    }

                    // The total-row pass runs only when total rows exist and the table spans more
                    // than one row. With a single row, StartRow equals EndRow and that row was
                    // already formatted above. Example: for a table in rows 10 to 20, row 10 is
                    // formatted above and row 20 here.
                    if (totalRows != null && totalRows.Count > 0 && lyt.TablePlaceholder.StartRow != lyt.TablePlaceholder.EndRow)
                    {
                        for (int col = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); col++)
                        {
                            Excel.Range totalCell = ws.Range[ExtensionMethods.Chr(col) + lyt.TablePlaceholder.EndRow, ExtensionMethods.Chr(col) + lyt.TablePlaceholder.EndRow];
                            // The element is still resolved from the top row, so each total cell
                            // is formatted with its column's element.
                            PrimaryElement primaryElement = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(col), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, primaryPlaceholder, true);
                            if (primaryElement == null)
                                continue;

                            string elementHref = primaryElement.ElHref;
                            string dataType = string.Empty;
                            bool isAbstract = false;
                            XsdElement element = txm.GetElementDetailByHref(primaryElement.ElHref);
                            if (element != null)
                            {
                                dataType = element.Type;
                                isAbstract = element.IsAbstract;
                            }
                            else
                            {
                                NewElementRep newElementRep = new NewElementRep();
                                NewElement newElement = newElementRep.GetNewElementDetailsByHref(elementHref);
                                dataType = newElement.DataType;
                                if (newElement.ElType != "PrimaryElement")
                                    isAbstract = true;
                            }

                            SimpleRestriction restriction = null;
                            if (dataType != null)
                            {
                                if (!XbrlType.IsKnownXbrlType(dataType))
                                {
                                    string[] typeParts = dataType.Split(':');
                                    string typeName = typeParts[typeParts.Length - 1];
                                    string typeNamespace = string.Empty;
                                    for (int n = 0; n < typeParts.Length - 1; n++)
                                    {
                                        if (n == 0)
                                            typeNamespace = typeParts[n];
                                        else
                                            typeNamespace = typeNamespace + ':' + typeParts[n];
                                    }
                                    restriction = XbrlType.GetSimpleRestrictionForType(typeName, typeNamespace, ref dataType);
                                }
                            }

                            // Non-numeric columns get a locked, solid gray total cell with its
                            // value cleared. Numeric columns get the same element formatting as
                            // their data cells.
                            if (!XbrlType.IsNumericType(dataType))
                            {
                                totalCell.Locked = true;
                                totalCell.Interior.Pattern = Excel.XlPattern.xlPatternSolid;
                                totalCell.Interior.ColorIndex = 15;
                                totalCell.Value2 = "";
                            }
                            else
                            {
                                FormatPrimaryRange(elementHref, dataType, isAbstract, restriction, ref totalCell, isVertical, extendedLink);
                            }
                        }
                    }
                }

                // Labels beginning with '*' get that first character colored with palette index 3,
                // which is red in Excel's default palette. Vertical layouts scan the primary
                // column down the table rows, and horizontal layouts scan the primary row across
                // the table columns.
                if (isVertical)
                {
                    for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                    {
                        string labelText = Convert.ToString(ws.Range[primaryPlaceholder.StartCol + row].Value2);
                        if (!string.IsNullOrEmpty(labelText))
                        {
                            if (labelText.StartsWith("*"))
                                ws.Range[primaryPlaceholder.StartCol + row].Characters[1, 1].Font.ColorIndex = 3;
                        }
                    }
                }
                else
                {
                    for (int col = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); col <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); col++)
                    {
                        string labelText = Convert.ToString(ws.Range[ExtensionMethods.Chr(col) + primaryPlaceholder.StartRow].Value2);
                        if (!string.IsNullOrEmpty(labelText))
                        {
                            if (labelText.StartsWith("*"))
                                ws.Range[ExtensionMethods.Chr(col) + primaryPlaceholder.StartRow].Characters[1, 1].Font.ColorIndex = 3;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then thrown again, so the caller still sees the
                // failure.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }
    }// class
} // namespace
