/*
 * Formats an Excel range that holds one taxonomy element's value. It sets locking, borders, fill,
 * alignment and number format, and adds Excel data validation, all chosen from the element's XBRL
 * data type and its optional simple-type restriction. FormatPrimaryRange first clears any
 * validation on the range. Absent elements, and cells whose interior color index is 15, are locked
 * and get nothing else; enumeration and custom-dropdown elements get a locked dropdown style and
 * also stop there. Every other element falls into one branch per data type. Numeric cells take
 * their number format from SetNumberFormatAsPerDataType, and numeric cells that hold a formula are
 * treated as totals whose external workbook references are stripped. Restriction lengths become
 * text-length rules only in the string branch. Shared workbook state and the country and currency
 * element lists are read from CommonData.
 */
using System;
using System.Collections.Generic;
using static iFile.iFileCustom.Classes.Constant;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using iFile.iFileCustom.Utility;
using FilingInformation;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;

namespace iFile.iFileCore.Classes
{
    internal partial class GenerateFormat
    {
        #region Global Variables

        #endregion

        #region Data Range format
        /// <summary>
        /// To set Number format, validation rules and Cell Formatting on any excel range
        /// </summary>
        /// <param name="prHref">Primary element href of the Range</param>
        /// <param name="dataType">DataType of the Primary element href</param>
        /// <param name="isAbs">Whether Primary element is absent (true) or present (false)</param>
        /// <param name="sr">SimpleRestrictionType object of Primary element</param>
        /// <param name="oRng">Excel Range object</param>
        /// <param name="isVertical">TypedMember vertical Axis (true)</param>
        /// <param name="extLinkName">External Link Name of Primary element</param>
        /// <remarks>Function is designed for both Excel version 2003 and 2007 & above</remarks>
        public void FormatPrimaryRange(String prHref, String dataType,bool isAbs,TaxonomyLoader.SimpleRestriction sr, ref Microsoft.Office.Interop.Excel.Range oRng,bool isVertical,String extLinkName)
        {
            // Text-length limits taken from the restriction, where 0 means no limit. They are
            // filled before the data-type branches but read only by the string-like branch.
            int vLength = 0;
            int vLengthMin = 0;
            int vLengthMax = 0;

            // Clears old rules so that the Validation.Add calls further down start from a range
            // with no validation.
            oRng.Validation.Delete();

            // An absent element only gets locked, bold text and a dotted border: no number format
            // and no validation.
            if (isAbs)
            {
                oRng.Locked = true;
                oRng.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;
                oRng.Font.Bold = true;
            }
            else
            {
                try
                {
                    // ColorIndex comes back as an object, so Equals compares it with the boxed
                    // integer 15. A match locks the cells and returns before any data-type
                    // formatting. A COM failure here is logged and rethrown to the caller.
                    if (oRng.Interior.ColorIndex.Equals(15))
                    {
                        oRng.Locked = true;
                        oRng.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLog.WriteLog(ex);
                    throw ex;
                }

                oRng.Borders.LineStyle = Microsoft.Office.Interop.Excel.XlLineStyle.xlDot;
                vLength = 0;
                vLengthMin = 0;
                vLengthMax = 0;
                // Looks the element up by the id that ElementId extracts from the href, so an
                // element configured as a custom dropdown is styled like an enumeration even
                // without a restriction.
                bool isCustomDropdown = FilingInformation.CustomDropdown.IsCustomDropdown(prHref.ElementId());
                // The outer test lets a null sr through only when the type is an enumeration or
                // the element is a custom dropdown. In that case the inner test short-circuits to
                // true before sr.Enumerations is read, and the method returns, so the length reads
                // below only run with a non-null sr.
                if (sr != null || dataType == "http://xbrl.org/2014/extensible-enumerations:enumerationItemType" || isCustomDropdown)
                {
                    if ((dataType == "http://xbrl.org/2014/extensible-enumerations:enumerationItemType") || isCustomDropdown || (sr.Enumerations != null && sr.Enumerations.Count > 0))
                    {
                        // Dropdown-style cells are locked with a patterned fill and General
                        // format. The early return means no data-type formatting or validation is
                        // applied to them.
                        oRng.Locked = true;
                        oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        oRng.Interior.ColorIndex = 36;
                        oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightHorizontal;
                        oRng.Interior.PatternColorIndex = 15;
                        oRng.NumberFormat = NumberFormat.General;
                        oRng.WrapText = true;
                        return;
                    }
                    // Each nullable restriction facet is cast to int. For example, MaxLength 200
                    // with no Length or MinLength leaves vLength 0, vLengthMin 0 and vLengthMax
                    // 200.
                    if (sr.Length != null)
                        vLength = (int)sr.Length;
                    if (sr.MinLength != null)
                        vLengthMin = (int)sr.MinLength;
                    if (sr.MaxLength != null)
                        vLengthMax = (int)sr.MaxLength;

                }

                // Date and dateTime cells are locked and use the text format "@", so anything
                // written into them is kept as text rather than turned into an Excel date serial.
                if (dataType == "http://www.xbrl.org/2003/instance:dateItemType" || dataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                {
                    oRng.Locked = true;
                    oRng.NumberFormat = "@";
                    oRng.WrapText = true;
                    oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    oRng.Font.Bold = false;
                    oRng.Interior.Color = DateCellBgColor;
                    oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternSolid;
                }
                else if (TaxonomyLoader.XbrlType.IsNumericType(dataType))
                {
                    // Numeric cells are the unlocked, editable ones. They are right-aligned on a
                    // solid fill with color index 2, and their number format comes from the data
                    // type.
                    oRng.Locked = false;
                    SetNumberFormatAsPerDataType(dataType, oRng);
                    oRng.Font.Bold = false;
                    oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                    oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternSolid;
                    oRng.Interior.ColorIndex = 2;

                    // Sets the range check. Most numeric types accept decimals from
                    // NumericMinValue upward. positiveIntegerItemType accepts whole numbers from 1
                    // and nonNegativeIntegerItemType accepts whole numbers from 0; both keep
                    // NumericMaxValue as the upper bound.
                    double minValue = NumericMinValue;
                    XlDVType xlDv = XlDVType.xlValidateDecimal;
                    if (dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType")
                    {
                        minValue = 1;
                        xlDv = XlDVType.xlValidateWholeNumber;
                    }
                    else if (dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType")
                    {
                        xlDv = XlDVType.xlValidateWholeNumber;
                        minValue = 0;
                    }

                    // The bounds are passed as "G17" strings so the double values reach Excel
                    // without losing digits to the shorter default formatting.
                    oRng.Validation.Add(xlDv, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, minValue.ToString("G17"), NumericMaxValue.ToString("G17"));

                    // The error text follows the number format: integer types get the whole-number
                    // message, perShareItemType the four-decimal one, and every other numeric type
                    // the two-decimal one.
                    if (dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType" || dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType" || dataType == "http://www.xbrl.org/2003/instance:integerItemType" || dataType == "http://www.xbrl.org/2003/instance:sharesItemType")
                    {
                        oRng.Validation.ErrorMessage = LngLbl.Get("Please enter an integer value only without any decimal point", "en");
                    }
                    else if (dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                    {
                        oRng.Validation.ErrorMessage = LngLbl.Get("Please enter a numeric value upto 4 decimal places only", "en");
                    }
                    else
                    {
                        oRng.Validation.ErrorMessage = LngLbl.Get("Please enter a numeric value upto 2 decimal places only", "en");
                    }
                    oRng.Validation.ShowError = true;

                    // Reading Formula is wrapped in try/catch, and a failed read leaves the empty
                    // string so the range is not treated as a total.
                    string formula = string.Empty;
                    try { formula = oRng.Formula.ToString(); }
                    catch { }
                    // A formula that starts with "=" marks a total cell. It gets the total fill
                    // and is locked so the user cannot overwrite it.
                    if (formula.StartsWith("=")) //Total
                    {
                        oRng.Interior.ColorIndex = TotalCellBgColor;
                        oRng.Locked = true;
                        // On a vertical typed-member layout, column D of the same row is also made
                        // bold and given the total fill.
                        if (isVertical)
                        {
                            ((Microsoft.Office.Interop.Excel.Worksheet)oRng.Worksheet).Range["D" + oRng.Row.ToString()].Font.Bold = true;
                            ((Microsoft.Office.Interop.Excel.Worksheet)oRng.Worksheet).Range["D" + oRng.Row.ToString()].Interior.ColorIndex = TotalCellBgColor;
                        }
                        formula = oRng.Formula.ToString();
                        // Strips external workbook prefixes from the formula. For
                        // ='C:\Dir\[Book.xlsx]Sheet1'!A1, ":\" is found at 3 and stepped back to
                        // the drive letter at 2, and everything up to and including ']' is
                        // removed, giving ='Sheet1'!A1. Without a drive path the '[' is used
                        // instead, so =[Book.xlsx]Sheet1!A1 becomes =Sheet1!A1.
                        int LocSSheetName = formula.IndexOf(":\\");
                        if (LocSSheetName == -1)
                            LocSSheetName = formula.IndexOf('[');
                        else
                            LocSSheetName--;
                        // Loops until no further prefix is found. A start of 0 ends the loop,
                        // which is harmless because position 0 always holds '='.
                        while (LocSSheetName > 0)
                        {


                            int LocOfLink = formula.IndexOf(']', LocSSheetName);
                            if (LocOfLink > 0)
                            {
                                formula = formula.Remove(LocSSheetName, LocOfLink + 1 - LocSSheetName);
                                // Searches again after the removal point. When ":\" is not found,
                                // LocSSheetName is -1, so the '[' search starts from index 0.
                                LocSSheetName = formula.IndexOf(":\\", LocSSheetName + 1);
                                if (LocSSheetName == -1)
                                    LocSSheetName = formula.IndexOf('[', LocSSheetName + 1);
                                else
                                    LocSSheetName--;
                            }
                            else
                                break;


                        }
                        // Writes the cleaned formula back, then removes the numeric validation
                        // added above so a total cell carries no entry rule.
                        oRng.Formula = formula;
                        CommonData.deleteValidationFromRange(oRng);
                    }

                }
                else if (dataType == "http://www.xbrl.org/2003/instance:gYearItemType")
                {
                    // Years are editable and checked as decimals between 1900 and 2050. Blank
                    // cells are allowed.
                    oRng.Locked = false;
                    oRng.Font.Bold = false;
                    oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternSolid;
                    oRng.Interior.ColorIndex = 2;
                    oRng.Validation.Add(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "1900", "2050");
                    oRng.Validation.IgnoreBlank = true;
                    oRng.Validation.InCellDropdown = true;
                    oRng.Validation.ErrorTitle = "Input Error";
                    // Application.Version "11.0" identifies Excel 2003. Every other version gets
                    // an extra note about the Help button. The message names the element by its
                    // standard-role label from txm.
                    if (CommonData._WORKBOOK.Application.Version != "11.0")
                        oRng.Validation.ErrorMessage = "Invalid year - " + txm.GetLabelValue(prHref, "http://www.xbrl.org/2003/role/label") + Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                    else
                        oRng.Validation.ErrorMessage = "Invalid year - " + txm.GetLabelValue(prHref, "http://www.xbrl.org/2003/role/label");
                    oRng.Validation.ShowError = true;
                }
                else if (dataType == "http://www.xbrl.org/2003/instance:stringItemType" || TaxonomyLoader.XbrlType.IsTextBlockType(dataType) || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlItemType" || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlNodesItemType" || dataType == "http://www.xbrl.org/2003/instance:tokenItemType")
                {
                    // String, text-block, XML and token cells share text format "@", wrapping and
                    // left alignment. The branches below then refine the fill, the locking and the
                    // validation.
                    oRng.Locked = false;
                    oRng.NumberFormat = "@";
                    oRng.WrapText = true;
                    oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    oRng.Font.Bold = false;
                    // Text-block and XML cells are locked and centred with a patterned fill, so
                    // they are not typed into directly.
                    if (TaxonomyLoader.XbrlType.IsTextBlockType(dataType) || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlItemType" || dataType == "http://www.xbrl.org/dtr/type/non-numeric:xmlNodesItemType")
                    {
                        oRng.Interior.ColorIndex = 2;
                        oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightHorizontal;
                        oRng.Interior.PatternColorIndex = 15;
                        oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                        oRng.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                        oRng.Locked = true;
                    }
                    else if (CommonData._COUNTRYELEMENT != null && CommonData._COUNTRYELEMENT.Contains(prHref.Split('#')[1]))
                    {
                        oRng.Locked = false;
                        oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        oRng.Interior.ColorIndex = 36;
                        oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightHorizontal;
                        oRng.Interior.PatternColorIndex = 15;
                        oRng.NumberFormat = NumberFormat.General;
                        oRng.WrapText = true;
                        oRng.Validation.Delete();
                        // Entries must come from the workbook range named CountryList.
                        // InCellDropdown false hides the in-cell arrow, but values are still
                        // checked against the list.
                        oRng.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "=CountryList");
                        oRng.Validation.IgnoreBlank = true;
                        oRng.Validation.InCellDropdown = false;
                        oRng.Validation.ErrorTitle = "Input Error";
                        if (CommonData._WORKBOOK.Application.Version != "11.0")
                            oRng.Validation.ErrorMessage = "Please enter a valid value" + Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                        else
                            oRng.Validation.ErrorMessage = "Please enter a valid value";
                        oRng.Validation.ShowError = true;
                        // The lengths are reset so that no text-length rule is added on top of the
                        // country list.
                        vLength = 0;
                        vLengthMin = 0;
                        vLengthMax = 0;
                    }
                    else if (CommonData._CURRENCYELEMENT != null && CommonData._CURRENCYELEMENT.Contains(prHref.Split('#')[1]))
                    {
                        oRng.Locked = false;
                        oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                        oRng.Interior.ColorIndex = 36;
                        oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightHorizontal;
                        oRng.Interior.PatternColorIndex = 15;
                        oRng.NumberFormat = NumberFormat.General;
                        oRng.WrapText = true;
                        oRng.Validation.Delete();
                        // Same list rule as the country branch, but against the NewCurrencyList
                        // range. The lengths are cleared for the same reason.
                        oRng.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, "=NewCurrencyList");
                        oRng.Validation.IgnoreBlank = true;
                        oRng.Validation.InCellDropdown = false;
                        oRng.Validation.ErrorTitle = "Input Error";
                        if (CommonData._WORKBOOK.Application.Version != "11.0")
                            oRng.Validation.ErrorMessage = "Please enter a valid value" + Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                        else
                            oRng.Validation.ErrorMessage = "Please enter a valid value";
                        oRng.Validation.ShowError = true;
                        vLength = 0;
                        vLengthMin = 0;
                        vLengthMax = 0;
                    }
                    else if (prHref.ElementId() == "ssmt_DescriptionOfBusiness" || prHref.ElementId() == "ssmt_MSICCode")
                    {
                        // These two elements are locked with the dropdown-style fill and get no
                        // list validation here. Their lengths are not cleared, so any restriction
                        // lengths still produce a text-length rule below.
                        oRng.Locked = true;
                        oRng.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        oRng.Interior.ColorIndex = 36;
                        oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightHorizontal;
                        oRng.Interior.PatternColorIndex = 15;

                    }
                    else
                    {
                        // Every other string-like element keeps the unlocked state set above and
                        // gets a white fill with a light-up pattern.
                        oRng.Interior.ColorIndex = 2;
                        oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightUp;
                        oRng.Interior.PatternColorIndex = 15;
                    }
                    // An exact length from the restriction becomes an equal-length rule. For
                    // example, Length 6 accepts only six-character entries, and blanks are
                    // ignored.
                    if (vLength != 0)
                    {
                        oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlEqual, vLength);
                        oRng.Validation.IgnoreBlank = true;
                        oRng.Validation.InCellDropdown = true;
                        oRng.Validation.ErrorTitle = "Input Error";
                        if (CommonData._WORKBOOK.Application.Version != "11.0")
                            oRng.Validation.ErrorMessage = "Please enter value with length =" + vLength + Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                        else
                            oRng.Validation.ErrorMessage = "Please enter value with length =" + vLength;
                        oRng.Validation.ShowError = true;
                    }
                    // Min and max lengths combine into one rule. MinLength 1 alone gives ">= 1",
                    // MaxLength 50 alone gives "<= 50", and both 2 and 10 give "between 2 and 10".
                    // With both zero, no rule is added.
                    if (vLengthMin != 0 && vLengthMax == 0)
                    {
                        oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlGreaterEqual, vLengthMin);
                        oRng.Validation.IgnoreBlank = true;
                        oRng.Validation.InCellDropdown = true;
                        oRng.Validation.ErrorTitle = "Input Error";
                        if (CommonData._WORKBOOK.Application.Version != "11.0")
                            oRng.Validation.ErrorMessage = "Please enter value with minimum length =" + vLengthMin + Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                        else
                            oRng.Validation.ErrorMessage = "Please enter value with minimum length =" + vLengthMin;
                        oRng.Validation.ShowError = true;
                    }
                    else if (vLengthMin == 0 && vLengthMax != 0)
                    {
                        oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlLessEqual, vLengthMax);
                        oRng.Validation.IgnoreBlank = true;
                        oRng.Validation.InCellDropdown = true;
                        oRng.Validation.ErrorTitle = "Input Error";
                        if (CommonData._WORKBOOK.Application.Version != "11.0")
                            oRng.Validation.ErrorMessage = "Please enter value with maximum length =" + vLengthMax + Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                        else
                            oRng.Validation.ErrorMessage = "Please enter value with maximum length =" + vLengthMax;
                        oRng.Validation.ShowError = true;


                    }
                    else if (vLengthMin != 0 && vLengthMax != 0)
                    {
                        oRng.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, vLengthMin, vLengthMax);
                        oRng.Validation.IgnoreBlank = true;
                        oRng.Validation.InCellDropdown = true;
                        oRng.Validation.ErrorTitle = "Input Error";
                        if (CommonData._WORKBOOK.Application.Version != "11.0")
                            oRng.Validation.ErrorMessage = "Please enter value with length between " + vLengthMin + " and " + vLengthMax + Environment.NewLine + "Note: 'Help' button links to 'Excel Help'";
                        else
                            oRng.Validation.ErrorMessage = "Please enter value with length between " + vLengthMin + " and " + vLengthMax;
                        oRng.Validation.ShowError = true;
                    }


                }
                else if (dataType == "http://www.xbrl.org/2003/instance:booleanItemType")
                {
                    // Boolean cells get the same locked dropdown-style look as enumerations. No
                    // validation is added for them here.
                    oRng.Locked = true;
                    oRng.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    oRng.Interior.ColorIndex = 36;
                    oRng.Interior.Pattern = Microsoft.Office.Interop.Excel.XlPattern.xlPatternLightHorizontal;
                    oRng.Interior.PatternColorIndex = 15;
                    oRng.NumberFormat = NumberFormat.General;
                    oRng.WrapText = true;
                }

            }
        }
        #endregion
        /// <summary>
        /// Maps a numeric data type to an Excel custom number format. In these formats "_)" pads
        /// positives to line up with negatives, which are shown in red parentheses. A monetary
        /// -1234.5 displays as (1,234.50), a percent 0.125 as 12.50%, and a per-share value with
        /// four decimals. Integer-like types, and any type not listed, use the plain integer format
        /// with no thousands separator.
        /// </summary>
        public static void SetNumberFormatAsPerDataType(string dataType, Range oRng)
        {
            if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
            {
                oRng.NumberFormat = "0.00%";
            }
            else if (dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
            {
                oRng.NumberFormat = "#,##0.0000_);[Red](#,##0.0000)";
            }
            else if (dataType == "http://www.xbrl.org/2003/instance:sharesItemType" || dataType == "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType" || dataType == "http://www.xbrl.org/2003/instance:integerItemType" || dataType == "http://www.xbrl.org/2003/instance:positiveIntegerItemType")
            {
                oRng.NumberFormat = "#0_);[Red](#0)";
            }
            else if (dataType == "http://www.xbrl.org/2003/instance:monetaryItemType" || dataType == "http://www.xbrl.org/2003/instance:decimalItemType" || dataType == "http://www.xbrl.org/2003/instance:pureItemType")
            {
                oRng.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
            }
            else
            {
                oRng.NumberFormat = "#0_);[Red](#0)";
            }
        }


    }
}
