/*
 * Works out what kind of input a worksheet column expects and checks typed values against that
 * kind. getColumnsDetails (for layout tables) or getColumnsDetailsForAnnexure (for annexure
 * sheets) inspects one sample cell and returns a new ColumnsDetails that describes the column.
 * That object is then passed into validateColumnsValue or validateColumnsValueInAnnexure for each
 * value, so the kind must be worked out before any value is checked. The validators take the
 * column description as an argument, not from the instance they are called on, and compare kind
 * names case-insensitively.
 */
using Excel = Microsoft.Office.Interop.Excel;


using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace iFile.iFileCore.Classes
{
    public class ColumnsDetails
    {
        PrimaryElement _primDetails;
        public PrimaryElement primDetails
        {
            get { return _primDetails; }
            set { _primDetails = value; }
        }
        /// <summary>
        /// Set to "Dropdown", "Text", "Date", "Number" or "Decimal" by the two detail methods. It
        /// stays empty when no check matches, and both validators then accept any value.
        /// </summary>
        string _typeOfCell;
        public string typeOfCell
        {
            get { return _typeOfCell; }
            set { _typeOfCell = value; }
        }
        string _NumberFormat;
        public string NumberFormat
        {
            get { return _NumberFormat; }
            set { _NumberFormat = value; }
        }
        bool _isDependentDropdown;
        public bool isDependentDropdown
        {
            get { return _isDependentDropdown; }
            set { _isDependentDropdown = value; }
        }

        bool _ParentElementId;
        public bool ParentElementId
        {
            get { return _ParentElementId; }
            set { _ParentElementId = value; }
        }

        /// <summary>
        /// Column of the cell that drives a dependent dropdown, in the form ExtensionMethods.Chr
        /// returns. It stays empty unless isDependentDropdown is set.
        /// </summary>
        string _ParentCol;
        public string ParentCol
        {
            get { return _ParentCol; }
            set { _ParentCol = value; }
        }

        /// <summary>
        /// Allowed values for a plain dropdown. It is left empty for a dependent dropdown, whose
        /// values come from dependentCustomDropDown instead.
        /// </summary>
        List<string> _dropdownList;
        public List<string> dropdownList
        {
            get { return _dropdownList; }
            set { _dropdownList = value; }
        }
        CustDropDown _dependentCustomDropDown;
        public CustDropDown dependentCustomDropDown
        {
            get { return _dependentCustomDropDown; }
            set { _dependentCustomDropDown = value; }
        }
        /// <summary>
        /// These defaults keep the validators away from null: typeOfCell is lowercased on every
        /// check, and dropdownList is searched with Contains.
        /// </summary>
        public ColumnsDetails()
        {
            dropdownList = new List<string>();
            typeOfCell = string.Empty;
            ParentCol = string.Empty;
        }

        public ColumnsDetails getColumnsDetails(string col, LayoutDetails lytDet, ref Excel.Worksheet actWs)
        {
            ColumnsDetails coDet = new ColumnsDetails();
            // The first row of the layout's table stands for the whole column, so that cell's
            // format and validation decide the kind.
            int curRow = lytDet.TablePlaceholder.StartRow;
            Excel.Range rng = actWs.Range[col + curRow];
            // The header in the top primary row names the element. When that cell is empty,
            // primDetails stays null, but the unfilled el is still used below for the
            // customization lookup.
            var toprow = lytDet.GetTopPrimaryRow();
            var topVal = actWs.Range[col + toprow].Value2;
            PrimaryElement el = new PrimaryElement();


            
            if (topVal  != null)
            {
                el.SetElHrfLabRol(Convert.ToString(topVal));
                coDet.primDetails = el;
            }
                

            coDet.NumberFormat = rng.NumberFormat;
            // The checks run in a fixed order and the first match wins, so a dropdown cell is
            // never also classed as text, date or number.
            if (CheckPrimaryElement.IsCurrentCellTextDropDown(col, curRow, ref actWs))
            {
                coDet.typeOfCell = "Dropdown";

                DropdownCustomizations DC = new DropdownCustomizations();
                List<CustDropDown> lCustomDropdown = DC.getCustoDropDownForChildElement(ExtensionMethods.ElementId(el.ElHref));
                if (lCustomDropdown != null && lCustomDropdown.Count > 0)
                {
                    bool flag = false;

                    foreach (CustDropDown item in lCustomDropdown)
                    {
                        // A customization tied to a type dimension applies only when the domain
                        // cell at the layout's start column holds that same element id. If that
                        // cell is blank, the customization is still tried.
                        if (!string.IsNullOrEmpty(item.ChildTypDim))
                        {
                            string cellVal = Convert.ToString(actWs.Range[lytDet.StartCol + lytDet.GetTopDomainRow()].Value2);

                            if (!string.IsNullOrEmpty(cellVal))
                            {
                                if (item.ChildTypDim != ExtensionMethods.ElementId(cellVal))
                                    continue;
                            }

                        }

                        // The parent element comes from the customization being examined.
                        var pcell = DropdownCustomizations.FindCellAdressForElementID(lytDet, col, curRow, item.ParentElement, actWs);

                        // The first customization whose parent cell is found wins, and the break
                        // means any later matches are ignored.
                        if (pcell != null)
                        {
                            coDet.isDependentDropdown = true;
                            coDet.dependentCustomDropDown = item;
                            coDet.ParentCol = ExtensionMethods.Chr(pcell.Column);
                            flag = true;
                            break;
                        }
                    }

                    // With no customizations, or none whose parent cell exists, the column falls
                    // back to the values in the cell's own dropdown list.
                    if (!flag)
                        coDet.dropdownList = CommonData.getDrodpdownValues(col, curRow, ref actWs);
                }
                else
                    coDet.dropdownList = CommonData.getDrodpdownValues(col, curRow, ref actWs);
            }
            else if (CheckPrimaryElement.IsCurrentCellText(rng))
                coDet.typeOfCell = "Text";
            else if (CheckPrimaryElement.IsCurrentCellDate(rng))
                coDet.typeOfCell = "Date";
            else if (CheckPrimaryElement.IsCurrentCellNumber(col, curRow, ref actWs))
                coDet.typeOfCell = "Number";
            else if (CheckPrimaryElement.IsCellDecimal(rng))
                coDet.typeOfCell = "Decimal";

            return coDet;
        }

        public bool validateColumnsValue(ColumnsDetails coDet, string col, int row, string value, LayoutDetails lytDet, ref Excel.Worksheet actSht, string ParentValue = "")
        {
            // Dropdown checks are exact and case-sensitive, so "yes" does not match a list entry
            // "Yes".
            if (coDet.typeOfCell.ToLower() == "dropdown")
            {
                if (coDet.isDependentDropdown)
                {
                    DropdownCustomizations DC = new DropdownCustomizations();
                    // For a dependent dropdown the allowed set depends on the parent column's
                    // value, which the caller must pass as ParentValue. With the default, the
                    // lookup runs with an empty parent value.
                    List<string> lstVal = DC.getChildValuesForCustomizedValidation(coDet.dependentCustomDropDown.lstParaVal, ParentValue, coDet.dependentCustomDropDown.ChildElement);
                    if (lstVal.Contains(value))
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (coDet.dropdownList.Contains(value))
                        return true;
                    else
                        return false;
                }
            }
            else if (coDet.typeOfCell.ToLower() == "date")
            {
                bool isValidDate = false;

                DateTimeFormatInfo dtFormat = new DateTimeFormatInfo();
                dtFormat.DateSeparator = "-";
                dtFormat.ShortDatePattern = DateConstant.TemplateDateFormat;

                DateTime StatementDate = DateTime.MinValue;

                // Only the exact template pattern is accepted. On failure TryParseExact leaves
                // StatementDate at DateTime.MinValue, which is what the next test detects, so a
                // value that parses to that exact date is also rejected.
                DateTime.TryParseExact(value, dtFormat.ShortDatePattern, dtFormat, System.Globalization.DateTimeStyles.None, out StatementDate);

                if (StatementDate != DateTime.MinValue)
                {
                    isValidDate = true;
                }

                if (isValidDate)
                    return true;
                else
                    return false;
            }
            else if (coDet.typeOfCell.ToLower() == "number" || coDet.typeOfCell.ToLower() == "decimal")
            {
                double outRes;
                // Number and Decimal share one test: any string that double.TryParse accepts under
                // the current culture passes, so "12.5" is valid even in a Number column.
                bool isValid = double.TryParse(value, out outRes);
                if (isValid)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Works like validateColumnsValue, but dropdown values come from the annexure template
        /// element whose ColNo equals col rather than from the column description.
        /// </summary>
        public bool validateColumnsValueInAnnexure(ColumnsDetails coDet, string col, int row, string value, ref Excel.Worksheet actSht, string ParentValue = "")
        {
            List<string> lstdropdownList;
            // Find returns null when the column has no template element; such a column has no
            // list to check against, so it is not checked, like any kind not checked below.
            AnnextureTemplateElement ane = AnnextureTemplateDetails._AnnextureTemplateElement.Find(p => p.ColNo == col);
            if (coDet.typeOfCell.ToLower() == "dropdown" && ane != null)
            {
                lstdropdownList = new List<string>();

                // A non-dynamic element takes its values from the fixed annexure dropdown items. A
                // dynamic one takes the descriptions of the custom dropdown type it names.
                if (!ane.IsDynamic)
                {
                    AnnextureDropdownItem AnnDropDownItem = AnnextureDropdownItems.getAnnextureDropdownItems(ane.dropdownItem);
                    foreach (dropDownValues item in AnnDropDownItem.DropdwonItem)
                    {
                        lstdropdownList.Add(item.value);
                    }
                }
                else
                {
                    lstdropdownList = FilingInformation.CustomDropdown.GetAllDescByDropDownType(ane.dropdownItem);
                }

                bool isMultipleDropDown = false;

                // A comma marks a multi-select value, but the value is split only for the two BO
                // annexure columns below. Anywhere else, the whole string, commas included, must
                // match a single entry.
                if (value.Contains(","))
                {
                    isMultipleDropDown = true;
                }

                if (CommonData._PROJECTCONFIG.AnnextureName == AnnextureNameKey.BOAnnexure
                 && (col == "AF" || col == "AH") && isMultipleDropDown)
                {
                    // Each comma-separated part must be in the list exactly as written, with no
                    // trimming. For "X,Y" with both listed, X makes the count 1 of 2 and Y makes
                    // it 2, which returns true. "X, Y" fails on " Y", and "X,,Y" fails on its
                    // empty part unless the list holds an empty string.
                    List<string> lstinputValue = new List<string>();
                    lstinputValue = value.Split(',').ToList();

                    int validValueCount = 0;

                    foreach (string dropDowValues in lstinputValue)
                    {
                        if (lstdropdownList.Contains(dropDowValues))
                        {
                            validValueCount++;
                        }
                        else
                        {
                            return false;
                        }

                        if (validValueCount == lstinputValue.Count)
                        {
                            return true;
                        }
                    }

                    return false;
                }
                else
                {
                    if (lstdropdownList.Contains(value))
                        return true;
                    else
                        return false;
                }
            }
            else if (coDet.typeOfCell.ToLower() == "date")
            {
                bool isValidDate = false;

                DateTimeFormatInfo dtFormat = new DateTimeFormatInfo();
                dtFormat.DateSeparator = "-";
                dtFormat.ShortDatePattern = DateConstant.TemplateDateFormat;

                DateTime StatementDate = DateTime.MinValue;
      

                // The same exact-pattern date test as in validateColumnsValue, with the same
                // reliance on DateTime.MinValue to signal failure.
                DateTime.TryParseExact(value, dtFormat.ShortDatePattern, dtFormat, System.Globalization.DateTimeStyles.None, out StatementDate);

                if (StatementDate != DateTime.MinValue)
                {
                    isValidDate = true;
                }
                if (isValidDate)
                    return true;
                else
                    return false;
            }
            else if (coDet.typeOfCell.ToLower() == "number" || coDet.typeOfCell.ToLower() == "decimal")
            {
                double outRes;
                bool isValid = double.TryParse(value, out outRes);
                if (isValid)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }


        /// <summary>
        /// Annexure columns are not read from a header element, so primDetails stays null and
        /// dependent dropdowns are never set up here.
        /// </summary>
        public ColumnsDetails getColumnsDetailsForAnnexure(string col, ref Excel.Worksheet actWs)
        {
            ColumnsDetails coDet = new ColumnsDetails();
            
            // The sample cell comes from the annexure's start row rather than from a layout table
            // row.
            int curRow = CommonData.getAnnextureStartRowNo();
            Excel.Range rng = actWs.Range[col + curRow];
            coDet.NumberFormat = rng.NumberFormat;

            if (CheckPrimaryElement.IsCurrentCellTextDropDown(col, curRow, ref actWs))
            {
                coDet.typeOfCell = "Dropdown";

                DropdownCustomizations DC = new DropdownCustomizations();
                // The result is used only to test for null, and a null result leaves dropdownList
                // empty. validateColumnsValueInAnnexure builds its own list from the template and
                // does not read dropdownList.
                List<CustDropDown> lCustomDropdown = DC.getCustoDropDownForChildElement("");
                if (lCustomDropdown != null)
                {
                    coDet.dropdownList = CommonData.getDrodpdownValues(col, curRow, ref actWs);
                }
            }
            else if (CheckPrimaryElement.IsCurrentCellText(rng))
                coDet.typeOfCell = "Text";
            else if (CheckPrimaryElement.IsCurrentCellDate(rng))
                coDet.typeOfCell = "Date";
            else if (CheckPrimaryElement.IsCurrentCellNumber(col, curRow, ref actWs))
                coDet.typeOfCell = "Number";
            else if (CheckPrimaryElement.IsCellDecimal(rng))
                coDet.typeOfCell = "Decimal";

            return coDet;
        }


    }
}
