/*
 * Applies cell formatting, locking, validation and comments to one layout worksheet, driven by the
 * placeholders that the LayoutDetails object describes. Sheets on the fixed list go to
 * FormatLayout_Tbl instead. For the others, a first pass over the placeholders styles header,
 * serial, label and typed-dimension ranges, then WhiteLayoutMetaInfo runs, then date placeholders
 * get comments. Each primary item in the table is then resolved to its taxonomy element and handed
 * to FormatPrimaryRange, walking rows or columns according to the #PRIM# placeholder's
 * orientation. A last pass marks cells whose text starts with "*".
 */
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TaxonomyLoader;
using Microsoft.VisualBasic.CompilerServices;

namespace iFile.iFileCore.Classes
{
    partial class GenerateFormat
    {

        /// <summary>
        /// Formats one worksheet in place from its layout; ws and lyt must describe the same sheet,
        /// because placeholder coordinates are applied directly to ws. extendedLink is only passed
        /// through to FormatLayout_Tbl and FormatPrimaryRange. Any exception is logged and
        /// rethrown, so a failure partway leaves the formatting done so far on the sheet.
        /// </summary>
        public void FormatLayout(Worksheet ws, LayoutDetails lyt, string extendedLink)
        {
            // One try block covers the whole method, so an error in any pass ends the method with
            // the sheet partly formatted.
            try
            {
                string sheetName = ws.Name;
                // Fixed sheets are matched by worksheet name and formatted entirely by
                // FormatLayout_Tbl; the early return skips every placeholder-driven pass below.
                if (CommonData.ListFixSheets.Contains(sheetName))
                {
                    /*Fixed syntax*/
                    FormatLayout_Tbl(ws, lyt, extendedLink);
                    return;
                }

                /*1.for dynamic- should be called before white out process*/
                string announceName = lyt.LayoutAbsPrHref;
                string leftPrimaryCol = lyt.GetLeftPrimaryCol();
                string leftDomainCol = lyt.GetLeftDomainCol();
                int topPrimaryRow = lyt.GetTopPrimaryRow();
                int topDomainRow = lyt.GetTopDomainRow();
                // First pass; per the existing note it runs before the whiteout, which would
                // otherwise act on these ranges afterwards.
                foreach (Placeholder ph in lyt.Placeholders)
                {
                    // Each placeholder range is built as "StartCol+StartRow" to "EndCol+EndRow",
                    // e.g. StartCol B, StartRow 3, EndCol D, EndRow 3 gives B3:D3.
                    if (ph.PlaceholderId == "#EXTDOM#" || ph.PlaceholderId == "#DYNDOM#") /*extended axis-in header*/
                        ws.get_Range(ph.StartCol.ToString() + ph.StartRow.ToString(), ph.EndCol.ToString() + ph.EndRow.ToString()).Font.ColorIndex = ExcelColor2003.Black;
      
                    // "@" is Excel's text number format, so serial entries such as "001" keep
                    // their leading zeros instead of turning into numbers.
                    if (ph.PlaceholderId == "#SERIAL#") /*Serial col*/
                    {
                        ws.get_Range(ph.StartCol.ToString() + ph.StartRow.ToString(), ph.EndCol.ToString() + ph.EndRow.ToString()).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        ws.get_Range(ph.StartCol.ToString() + ph.StartRow.ToString(), ph.EndCol.ToString() + ph.EndRow.ToString()).NumberFormat = "@";
                    }
                    else if (ph.PlaceholderId == "#PRMUSRLBL#" || ph.PlaceholderId == "#DIMUSRLBL#")
                    {
                        // User-label cells are set to text format so that typed labels are stored
                        // as typed and not converted by Excel.
                        ws.get_Range(ph.StartCol.ToString() + ph.StartRow.ToString(), ph.EndCol.ToString() + ph.EndRow.ToString()).NumberFormat = "@";
                    }
                    else if (ph.PlaceholderId == "#TYPDIM#")
                    {
                        // Typed dimensions are only specially formatted when a domain member href
                        // can be resolved for this placeholder; a null or empty href leaves the
                        // range as it is.
                        String domainMemberHref = CommonData.getTypedDimensionDomRef(lyt, ph, ws);
                        if (!string.IsNullOrEmpty(domainMemberHref))
                        {
                            // The href is split on '#' and the part after the first '#' is taken
                            // as the QName; with no '#' in the href this indexing throws and ends
                            // up in the catch below.
                            string typedDomainQName = domainMemberHref.Split('#')[1];
                            // Only typed domains listed in CommonData._CURRENCYELEMENT become
                            // editable currency-entry cells; a null list skips this without error.
                            if (CommonData._CURRENCYELEMENT != null && CommonData._CURRENCYELEMENT.Contains(typedDomainQName))
                            {
                                Range rge = ws.get_Range(ph.StartCol.ToString() + ph.StartRow.ToString(), ph.EndCol.ToString() + ph.EndRow.ToString());
                                // The range is unlocked so the user can still type into it once
                                // the sheet is protected.
                                rge.Locked = false;
                                rge.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                                rge.Interior.ColorIndex = 36;
                                rge.Interior.Pattern = XlPattern.xlPatternLightHorizontal;
                                rge.Interior.PatternColorIndex = 15;
                                rge.NumberFormat = iFile.iFileCustom.Classes.Constant.NumberFormat.General;
                                rge.WrapText = true;
                                // Existing validation is deleted first because Excel only allows
                                // one validation rule per range and Add would fail on top of an
                                // existing rule.
                                rge.Validation.Delete();
                                // Entries are checked against the workbook's NewCurrencyList name;
                                // with InCellDropdown set to false no dropdown arrow is shown, but
                                // invalid typing is still rejected by the stop alert.
                                rge.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "=NewCurrencyList", Type.Missing);
                                rge.Validation.IgnoreBlank = true;
                                rge.Validation.InCellDropdown = false;
                                rge.Validation.ErrorTitle = "Input Error";
                                // The extra note about the Help button is added only when the host
                                // Excel reports version "11.0"; every other version gets the plain
                                // message.
                                if (CommonData._WORKBOOK.Application.Version == "11.0")
                                {
                                    rge.Validation.ErrorMessage = "Please enter a valid value" + Environment.NewLine + @"Note: 'Help' button links to 'Excel Help'";
                                }
                                else
                                {
                                    rge.Validation.ErrorMessage = "Please enter a valid value";
                                }
                                
                                rge.Validation.ShowError = true;

                            }
                        }
                    }
                }
                /*2.for dynamic- should be called before white out process*/

                /*Whiteout Process*/
                WhiteLayoutMetaInfo(ws, lyt);


                /*minors- should be called after white out process*/
                foreach (Placeholder phm in lyt.Placeholders)
                {
                    // Only date placeholders (start, end and their GL counterparts) get per-cell
                    // comments in this pass.
                    if (phm.PlaceholderId == "#STDT#" || phm.PlaceholderId == "#ENDT#" || phm.PlaceholderId == "#GLSTDT#" || phm.PlaceholderId == "#GLENDT#")
                    {
                        // Walks every cell of the placeholder rectangle row by row; e.g. B2:C3
                        // visits B2, C2, B3, C3.
                        int rphm = phm.StartRow;

                        while (rphm <= phm.EndRow)
                        {
                            // Columns are stepped by turning the column letter into an integer
                            // with Asc, incrementing it and turning it back with Chr, so B to D
                            // visits B, C and D.
                            int cphm = ExtensionMethods.Asc(phm.StartCol);

                            while (cphm <= ExtensionMethods.Asc(phm.EndCol))
                            {
                                // The cell address is built from Chr of the column number and the
                                // row number.
                                Range rg = ws.get_Range(ExtensionMethods.Chr(cphm).ToString() + rphm, Type.Missing);
                                // Any existing comment is cleared first so that each cell ends up
                                // with only the date-format comment.
                                rg.ClearComments();
                                CommentData.AddDateFormatComment(ref rg);

                                cphm = cphm + 1;
                            }

                            rphm = rphm + 1;
                        }
                    }
                }

                /*minors- should be called after white out process*/

                /*CELL FORMATTING FOR PRIMARY ITEMS*/
                Placeholder precedencePlaceholder = lyt.GetPrecedencePlaceholder("#PRIM#");

                // Tuple layouts are formatted column by column from the tuple relation row and
                // then the method returns, so they skip the user-label locking and the "*" marking
                // passes further down.
                if (lyt.isTupleLayout())
                {
                    int fromColIndex = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                    int toColIndex = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                    for (int colIndex = fromColIndex; colIndex <= toColIndex; colIndex++)
                    {
                        // The relation-row cell holds an href; an empty cell gives an empty
                        // string, whose last ':' segment is also empty.
                        var href = Convert.ToString((ws.get_Range(ExtensionMethods.Chr(colIndex) + lyt.GetTupleRelationRow(), Type.Missing)).Value2);
                        // Only the text after the last ':' is used as the element name to look up.
                        String elementName = (System.Text.RegularExpressions.Regex.Split(href, ":")).Last();

                        // Columns whose element is not found in the taxonomy are left unformatted.
                        XsdElement xsdElement = txm.GetElementDetailByHref(elementName);
                        if (xsdElement != null)
                        {
                            var dataType = xsdElement.Type;
                            SimpleRestriction st = null;
                            if (dataType != null)
                            {
                                // Known XBRL types are passed through as they are; only custom
                                // types are resolved to a SimpleRestriction, which may also
                                // rewrite dataType through the ref parameter.
                                if (!XbrlType.IsKnownXbrlType(dataType))
                                {
                                    // The last ':' segment is the type name and the earlier
                                    // segments are rejoined with ':' as the namespace; e.g.
                                    // "x:y:decimalType" gives type "decimalType" and namespace
                                    // "x:y".
                                    var dataTypeSplit = dataType.Split(':');
                                    var actualDataType = dataTypeSplit[dataTypeSplit.Length - 1];
                                    var typeNamespace = string.Empty;
                                    for (int i = 0; i < dataTypeSplit.Length - 1; i++)
                                    {
                                        if (i == 0)
                                        {
                                            typeNamespace = dataTypeSplit[i];
                                        }
                                        else
                                        {
                                            typeNamespace = typeNamespace + ':' + dataTypeSplit[i];
                                        }
                                    }
                                    st = XbrlType.GetSimpleRestrictionForType(actualDataType, typeNamespace, ref dataType);
                                }
                            }
                            // Only the first table row of each tuple column is formatted, after
                            // the column is widened to 40.
                            Range cellToFormat = ws.get_Range(ExtensionMethods.Chr(colIndex) + lyt.TablePlaceholder.StartRow, Type.Missing);
                            cellToFormat.ColumnWidth = 40;

                            FormatPrimaryRange(elementName, dataType, false, st, ref cellToFormat, false, extendedLink);
                        }
                    }
                    return;
                }
                // The user-label placeholders may be null, in which case the locking steps for
                // them are skipped.
                Placeholder precedenceUserLabelPlaceholder = lyt.GetPrecedencePlaceholder("#PRMUSRLBL#");
                Placeholder precedenceDomUserLabelPlaceholder = lyt.GetPrecedencePlaceholder("#DIMUSRLBL#");

                // Orientation of the #PRIM# placeholder decides the walk: vertical means one
                // primary item per table row, otherwise one per table column.
                bool isVertical = lyt.IsPlaceholderVertical(precedencePlaceholder);
                if (isVertical)
                {
                    for (int row = lyt.TablePlaceholder.StartRow; row <= lyt.TablePlaceholder.EndRow; row++)
                    {
                        // Hidden rows are skipped entirely and receive no formatting.
                        if (Convert.ToBoolean((ws.get_Range(lyt.TablePlaceholder.StartCol + row, Type.Missing).EntireRow.Hidden)))
                        {
                            continue;
                        }
                        Range r1 = ws.get_Range(lyt.TablePlaceholder.StartCol + row, lyt.TablePlaceholder.StartCol + row);

                        // Resolves which primary element the row belongs to; rows with no primary
                        // element are skipped.
                        PrimaryElement primaryEl = GetPlaceholderValue.GetPrimaryElementForCell(lyt.TablePlaceholder.StartCol, row, ref ws, ref lyt, precedencePlaceholder, true);
                        if (primaryEl == null) continue;

                        String elHref = primaryEl.ElHref, dataType = string.Empty;
                        bool isAbstract = false;
                        // Elements are looked up in the taxonomy first; otherwise NewElementRep
                        // supplies the data type, and an ElType of "PrimaryElement" is treated as
                        // abstract.
                        XsdElement xsdElement = txm.GetElementDetailByHref(primaryEl.ElHref);
                        if (xsdElement != null)
                        {
                            dataType = xsdElement.Type;
                            isAbstract = xsdElement.IsAbstract;
                        }
                        else
                        {
                            NewElementRep newElementRep = new NewElementRep();
                            var newelement = newElementRep.GetNewElementDetailsByHref(elHref);
                            dataType = newelement.DataType;
                            if (newelement.ElType == "PrimaryElement")
                            {
                                isAbstract = true;
                            }
                        }
                        // The same custom-type resolution as in the tuple branch; a null dataType
                        // skips it and st stays null.
                        SimpleRestriction st = null;
                        if (dataType != null)
                        {
                            if (!XbrlType.IsKnownXbrlType(dataType))
                            {
                                var dataTypeSplit = dataType.Split(':');
                                var actualDataType = dataTypeSplit[dataTypeSplit.Length - 1];
                                var typeNamespace = string.Empty;
                                for (int i = 0; i < dataTypeSplit.Length - 1; i++)
                                {
                                    if (i == 0)
                                    {
                                        typeNamespace = dataTypeSplit[i];
                                    }
                                    else
                                    {
                                        typeNamespace = typeNamespace + ':' + dataTypeSplit[i];
                                    }
                                }
                                st = XbrlType.GetSimpleRestrictionForType(actualDataType, typeNamespace, ref dataType);
                            }
                        }

                        Range rf;
                        // Abstract rows are formatted from the layout's StartCol, so the label
                        // columns are included, while other rows cover only the table columns.
                        if (isAbstract)
                        {
                            rf = ws.get_Range(lyt.StartCol + row, lyt.TablePlaceholder.EndCol + row);
                        }
                        else
                        {
                            rf = ws.get_Range(lyt.TablePlaceholder.StartCol + row, lyt.TablePlaceholder.EndCol + row);
                        }
                        FormatPrimaryRange(elHref, dataType, isAbstract, st, ref rf, isVertical, extendedLink);

                        if (xsdElement != null && !isAbstract && XbrlType.IsNumericType(dataType) && dataType != "http://www.xbrl.org/2003/instance:monetaryItemType")
                        {
                            r1 = ws.get_Range(precedencePlaceholder.StartCol + row, Type.Missing);
                        }

                        // Abstract rows get a gray pattern plus a fill chosen by the indent level
                        // of their label cell in the #PRIM# column.
                        if (isAbstract)
                        {
                            rf = ws.get_Range(lyt.StartCol + row, lyt.TablePlaceholder.EndCol + row);
                            rf.Interior.Pattern = XlPattern.xlPatternGray25;
                            rf = ws.get_Range(lyt.StartCol + row, lyt.TablePlaceholder.EndCol + row);
                            r1 = ws.get_Range(precedencePlaceholder.StartCol + row, Type.Missing);
                            // The colored band runs from the #PRIM# column to the table's last
                            // column on this row.
                            Range r2 = ws.get_Range(precedencePlaceholder.StartCol + row, lyt.TablePlaceholder.EndCol + row);
                            // IndentLevel is read through a string conversion into an int before
                            // being matched below.
                            int HierLevel = Convert.ToInt32(Convert.ToString(r1.IndentLevel));
                            // Indent 0 and 2 use Level0Color and Level1Color with a black font, 4
                            // and 6 use Level2Color and Level3Color, and any other level such as
                            // 1, 3 or 8 falls through to Level4Color.
                            switch (HierLevel)
                            {
                                case 0:
                                    r2.Interior.Color = Level0Color;
                                    r2.Font.Color = FontColorBlack;
                                    break;
                                case 2:
                                    r2.Interior.Color = Level1Color;
                                    r2.Font.Color = FontColorBlack;
                                    break;
                                case 4:
                                    r2.Interior.Color = Level2Color;
                                    break;
                                case 6:
                                    r2.Interior.Color = Level3Color;
                                    break;
                                default:
                                    r2.Interior.Color = Level4Color;
                                    break;
                            }
                        }

                        //Format UserLabel

                        if (precedenceUserLabelPlaceholder != null)
                        {
                            // User labels on abstract rows are locked and on other rows unlocked,
                            // so under sheet protection only labels of data rows stay editable.
                            if (isAbstract)
                            {
                                ws.get_Range(precedenceUserLabelPlaceholder.StartCol + row, Type.Missing).Locked = true;
                            }
                            else
                            {
                                ws.get_Range(precedenceUserLabelPlaceholder.StartCol + row, Type.Missing).Locked = false;
                            }
                            // Centering is applied to the whole user-label placeholder range,
                            // repeated for each row.
                            ws.get_Range(precedenceUserLabelPlaceholder.StartCol + precedenceUserLabelPlaceholder.StartRow, precedenceUserLabelPlaceholder.EndCol + precedenceUserLabelPlaceholder.EndRow).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }

                        // The same lock rule applies to the dimension user-label column.
                        if (precedenceDomUserLabelPlaceholder != null)
                        {
                            if (isAbstract)
                            {
                                ws.get_Range(precedenceDomUserLabelPlaceholder.StartCol + row, Type.Missing).Locked = true;
                            }
                            else
                            {
                                ws.get_Range(precedenceDomUserLabelPlaceholder.StartCol + row, Type.Missing).Locked = false;
                            }
                            ws.get_Range(precedenceDomUserLabelPlaceholder.StartCol + precedenceDomUserLabelPlaceholder.StartRow, precedenceDomUserLabelPlaceholder.EndCol + precedenceDomUserLabelPlaceholder.EndRow).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }
                    }
                }
                else
                {
                    // Horizontal layouts walk the table columns instead, with the same element
                    // lookup and type resolution as the vertical branch.
                    int fromColIndex = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                    int toColIndex = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                    for (int colIndex = fromColIndex; colIndex <= toColIndex; colIndex++)
                    {
                        // Hidden columns are skipped.
                        if (Convert.ToBoolean((ws.get_Range(ExtensionMethods.Chr(colIndex) + lyt.TablePlaceholder.StartRow, Type.Missing).EntireColumn.Hidden)))
                        {
                            continue;
                        }
                        Range r1 = ws.get_Range(ExtensionMethods.Chr(colIndex) + lyt.TablePlaceholder.StartRow, ExtensionMethods.Chr(colIndex) + lyt.TablePlaceholder.StartRow);

                        // The primary element is looked up for the first table row of the column.
                        PrimaryElement primaryEl = GetPlaceholderValue.GetPrimaryElementForCell(ExtensionMethods.Chr(colIndex), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, precedencePlaceholder, true);
                        if (primaryEl == null) continue;

                        String elHref = primaryEl.ElHref, dataType = string.Empty;
                        bool isAbstract = false;
                        XsdElement xsdElement = txm.GetElementDetailByHref(primaryEl.ElHref);
                        if (xsdElement != null)
                        {
                            dataType = xsdElement.Type;
                            isAbstract = xsdElement.IsAbstract;
                        }
                        else
                        {
                            NewElementRep newElementRep = new NewElementRep();
                            var newelement = newElementRep.GetNewElementDetailsByHref(elHref);
                            dataType = newelement.DataType;
                            if (newelement.ElType == "PrimaryElement")
                            {
                                isAbstract = true;
                            }
                        }
                        SimpleRestriction st = null;
                        if (dataType != null)
                        {
                            if (!XbrlType.IsKnownXbrlType(dataType))
                            {
                                var dataTypeSplit = dataType.Split(':');
                                var actualDataType = dataTypeSplit[dataTypeSplit.Length - 1];
                                var typeNamespace = string.Empty;
                                for (int i = 0; i < dataTypeSplit.Length - 1; i++)
                                {
                                    if (i == 0)
                                    {
                                        typeNamespace = dataTypeSplit[i];
                                    }
                                    else
                                    {
                                        typeNamespace = typeNamespace + ':' + dataTypeSplit[i];
                                    }
                                }
                                st = XbrlType.GetSimpleRestrictionForType(actualDataType, typeNamespace, ref dataType);
                            }
                        }
                        // Each column is formatted from the table's first to last row, whether or
                        // not the element is abstract.
                        Range rf = ws.get_Range(ExtensionMethods.Chr(colIndex) + lyt.TablePlaceholder.StartRow, ExtensionMethods.Chr(colIndex) + lyt.TablePlaceholder.EndRow);
                        FormatPrimaryRange(elHref, dataType, isAbstract, st, ref rf, isVertical, extendedLink);

                        if (xsdElement != null && !isAbstract && XbrlType.IsNumericType(dataType) && dataType != "http://www.xbrl.org/2003/instance:monetaryItemType")
                        {
                            r1 = ws.get_Range(ExtensionMethods.Chr(colIndex) + precedencePlaceholder.StartRow, Type.Missing);
                        }
                        Placeholder priPlaceholder = null;

                        // Takes the first placeholder with the #PRIM# id, whose first row is used
                        // as the header band.
                        foreach (Placeholder placeholder in lyt.Placeholders)
                        {
                            if (placeholder.PlaceholderId == "#PRIM#")
                            {
                                priPlaceholder = placeholder;
                                break;
                            }
                        }
                        // The header band spans the #PRIM# placeholder's columns on its start row
                        // and is recolored on every column pass with TopHeaderColor and a white
                        // font.
                        rf = ws.get_Range(priPlaceholder.StartCol + priPlaceholder.StartRow, priPlaceholder.EndCol + priPlaceholder.StartRow);
                        rf.Interior.Color = TopHeaderColor;
                        rf.Font.ColorIndex = ExcelColor2003.White;

                        //Format UserLabel                        
                        if (precedenceUserLabelPlaceholder != null)
                        {
                            // User labels for abstract columns are locked and for other columns
                            // unlocked, on the placeholder's start row.
                            if (isAbstract)
                            {
                                ws.get_Range(ExtensionMethods.Chr(colIndex) + precedenceUserLabelPlaceholder.StartRow, Type.Missing).Locked = true;
                            }
                            else
                            {
                                ws.get_Range(ExtensionMethods.Chr(colIndex) + precedenceUserLabelPlaceholder.StartRow, Type.Missing).Locked = false;
                            }
                            ws.get_Range(precedenceUserLabelPlaceholder.StartCol + precedenceUserLabelPlaceholder.StartRow, precedenceUserLabelPlaceholder.EndCol + precedenceUserLabelPlaceholder.EndRow).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }
                        // The same lock rule applies to the dimension user-label row.
                        if (precedenceDomUserLabelPlaceholder != null)
                        {
                            if (isAbstract)
                            {
                                ws.get_Range(ExtensionMethods.Chr(colIndex) + precedenceDomUserLabelPlaceholder.StartRow, Type.Missing).Locked = true;
                            }
                            else
                            {
                                ws.get_Range(ExtensionMethods.Chr(colIndex) + precedenceDomUserLabelPlaceholder.StartRow, Type.Missing).Locked = false;
                            }
                            ws.get_Range(precedenceDomUserLabelPlaceholder.StartCol + precedenceDomUserLabelPlaceholder.StartRow, precedenceDomUserLabelPlaceholder.EndCol + precedenceDomUserLabelPlaceholder.EndRow).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        }
                    }
                }


                // Final pass over the #PRIM# cells of every table row or column, including hidden
                // ones; a value starting with "*" gets only that first character recolored to
                // ColorIndex 3.
                if (isVertical)
                {
                    for (int r = lyt.TablePlaceholder.StartRow; r <= lyt.TablePlaceholder.EndRow; r++)
                    {
                        string isUOMApplicable = Convert.ToString((ws.get_Range(precedencePlaceholder.StartCol + r, Type.Missing).Value2));
                        if (!string.IsNullOrEmpty(isUOMApplicable))
                        {
                            if (isUOMApplicable.StartsWith("*"))
                            {
                                ws.get_Range(precedencePlaceholder.StartCol + r, Type.Missing).get_Characters(1, 1).Font.ColorIndex = 3;
                            }
                        }
                    }
                }
                else
                {
                    // In horizontal layouts the same check reads the #PRIM# placeholder's start
                    // row across the table's columns.
                    int fromColIndex = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol);
                    int toColIndex = ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol);
                    for (int c = fromColIndex; c <= toColIndex; c++)
                    {
                        string isUOMApplicable = Convert.ToString(ws.get_Range(ExtensionMethods.Chr(c) + precedencePlaceholder.StartRow, Type.Missing).Value2);
                        if (!string.IsNullOrEmpty(isUOMApplicable))
                        {
                            if (isUOMApplicable.StartsWith("*"))
                            {
                                ws.get_Range(ExtensionMethods.Chr(c) + precedencePlaceholder.StartRow, Type.Missing).get_Characters(1, 1).Font.ColorIndex = 3;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged before being rethrown to the caller.
                ApplicationLog.WriteLog(ex);
                throw ex;
            }
        }
    }
}
