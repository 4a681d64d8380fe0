/*
 * Checks worksheet cells against sign rules read from the "DataValidation" XML, and works out
 * which table cells a footnote or label pair points to. getDataValidationDetails turns the XML for
 * one return code into sheet rules. Applyvalidation reads those rules from
 * CommonData.lstSheetdetailsfordatavalidation, finds target cells through ChkForRowCol or by
 * scanning whole layout tables, and sends each cell to IsPositiveNegative. Any non-empty
 * ErrorResult is added to the caller's error list. GetFootNoteDetail and ChkToApplyFootnote reuse
 * the same label-to-cell lookup for footnotes. ChkMadatorysheets and fomatcell are separate
 * helpers that report missing sheets and set cell locking and borders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using iFile.Classes;
using iFile.Package;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using ExtensionMethods = iFile.Classes.ExtensionMethods;


namespace ZenvaNia.Classes
{
    /// <summary>
    /// Holds no instance state, so each call depends only on its arguments and the shared
    /// CommonData lists it reads.
    /// </summary>
    class DataValidations
    {
        #region Constants
        /// <summary>
        /// Sign names placed into the "Required ... Value" error message that IsPositiveNegative
        /// builds.
        /// </summary>
        public class PositiveNegative
        {
            /// <summary>
            /// Fields are static but not readonly, so any assignment elsewhere changes the wording
            /// of every later message.
            /// </summary>
            public static string positive ="positive";
            public static string negative ="negative";
        }
        #endregion Constants

        #region XMl Reading
        /// <summary>
        /// Read the DataValidations XML and returns a list of sheetdetailfordatavalidations.
        /// </summary>
        /// <param name="ReturnCode"></param>
        /// <returns></returns>
        public List<SheetdetailForDataValidation> getDataValidationDetails(string ReturnCode)
        {
            // Stays empty, and is still returned, when the XML cannot be loaded or no Return
            // element carries the requested name.
            List<SheetdetailForDataValidation> lstSheetDetails = new List<SheetdetailForDataValidation>();

            XDocument xDoc = CommonData.GetXml("DataValidation");


            if (xDoc != null)
            {
                // Every Return whose Name matches adds its SheetDetails, so duplicate Return names
                // merge into one list instead of one replacing the other.
                foreach (XElement xelReturn in xDoc.Root.Elements("Return"))
                {
                    // Read with .Value directly, so a Return element without a Name attribute ends
                    // the read with an exception instead of being skipped.
                    if (xelReturn.Attribute("Name").Value.ToString() == ReturnCode)
                    {
                        foreach (XElement xelsheetdetail in xelReturn.Elements("SheetDetails"))
                        {
                            SheetdetailForDataValidation objSheetDetails = new SheetdetailForDataValidation();

                            // SheetName, LayoutName, IsCell and IsPositive are all required
                            // attributes here; a missing one makes .Value throw.
                            objSheetDetails.SheetName = xelsheetdetail.Attribute("SheetName").Value.ToString();
                            objSheetDetails.LayoutName = xelsheetdetail.Attribute("LayoutName").Value.ToString();

                            // Convert.ToBoolean accepts only "True" or "False" in any letter case
                            // (surrounding spaces allowed), and throws FormatException on any
                            // other text.
                            bool Iscell = Convert.ToBoolean(xelsheetdetail.Attribute("IsCell").Value.ToString());

                            objSheetDetails.IsCell = Iscell;

                            bool IsPositive = Convert.ToBoolean(xelsheetdetail.Attribute("IsPositive").Value.ToString());
                            
                            objSheetDetails.IsPossitive = IsPositive;

                            // Cell-level rules keep their CellDetail children; when IsCell is
                            // false the children are ignored and Applyvalidation scans the whole
                            // layout instead.
                            if (Iscell == true)
                            {
                                foreach (XElement xelchild in xelsheetdetail.Elements())
                                {
                                    // Only CellDetail children are read; child elements with other
                                    // names are skipped.
                                    if (xelchild.Name.LocalName == "CellDetail")
                                    {
                                        CellDetailForDataValidation objCellDetails = new CellDetailForDataValidation();
                                        objCellDetails.LeftLabel = xelchild.Attribute("LeftLabel").Value.ToString();
                                        objCellDetails.TopLabel = xelchild.Attribute("TopLabel").Value.ToString();

                                        objSheetDetails.celldetails.Add(objCellDetails);
                                    }
                                }
                            }

                            lstSheetDetails.Add(objSheetDetails);

                        }
                    }
                }
            }


            return lstSheetDetails;
        }
        #endregion XMl Reading

        #region ApplyValidation
        /// <summary>
        /// Entry point function. Checks for various validations based on the sheetdetails of for data validations.
        /// Adds list of error to errorlist.
        /// </summary>
        /// <param name="objSheet"></param>
        /// <param name="errorList"></param>
        public void Applyvalidation(Worksheet objSheet, ref List<ErrorResult> errorList)
        {
            // Assigned only inside the guard below, which is also the only place where the sheets
            // are unlocked and later locked again.
            Startup objStartUp;

            // With no rules loaded, the whole method does nothing, including the unprotect and
            // protect steps.
            if (CommonData.lstSheetdetailsfordatavalidation != null && CommonData.lstSheetdetailsfordatavalidation.Count > 0)
            {
                objStartUp = new Startup();
                // Protection is lifted before any cell is read and put back after the loop, so
                // each unprotect is paired with a lock and protect at the end of this block.
                Startup.UnProtect();
                objStartUp.UnlockAllSheets(string.Empty);

                SheetEditorBL objSheetBl = new SheetEditorBL();
                TaxonomyManaging objTaxmgr = new TaxonomyManaging();

                // Matches on the exact worksheet name, so rules for other sheets are ignored for
                // this call.
                List<SheetdetailForDataValidation> lstSheetdetail = CommonData.lstSheetdetailsfordatavalidation.Where(f => f.SheetName == objSheet.Name).ToList();

                if (lstSheetdetail != null)
                {
                    foreach (SheetdetailForDataValidation Sheetdetail in lstSheetdetail)
                    {
                        List<LayoutCellProperties> LayoutcellproperitesByLayoutList = null;

                        // A rule without a layout name takes the cell properties of every layout
                        // on the sheet; a named rule keeps only that layout's properties.
                        if (string.IsNullOrEmpty(Sheetdetail.LayoutName))
                        {
                            LayoutcellproperitesByLayoutList = CommonData.LayoutCellPropertiesList.Where(f => f.SheetName == Sheetdetail.SheetName).ToList();
                        }
                        else
                        {
                            LayoutcellproperitesByLayoutList = CommonData.LayoutCellPropertiesList.Where(f => f.SheetName == Sheetdetail.SheetName && f.LayoutName == Sheetdetail.LayoutName).ToList();
                        }

                        LayoutDetails lytdet;
                        // Layout geometry (TablePlaceholder and layout names) comes from this
                        // sheet description, not from the rule list.
                        SheetDetails SheetDtl = objSheetBl.GetSheetDetails(Sheetdetail.SheetName, true, true);

                        if (Sheetdetail != null)
                        {
                            if (Sheetdetail.IsCell == true)
                            {
                                List<string> lstLeftCustomStr = new List<string>();
                                List<string> lstTopCustomStr = new List<string>();

                                int row = 0;
                                int col = 0;

                                bool IsLeftMatch = false;
                                bool IsTopMatch = false;
                                bool IsEntireRow = false;
                                bool IsEntireCol = false;

                                if (SheetDtl.Layouts != null && SheetDtl.Layouts.Count > 0)
                                {
                                    foreach (LayoutDetails LytDet in SheetDtl.Layouts)
                                    {
                                        lytdet = LytDet;

                                        // The label lists are cleared for every layout, so labels
                                        // from an earlier layout never leak into the row and
                                        // column lookup of the next one.
                                        lstLeftCustomStr.Clear();
                                        lstTopCustomStr.Clear();

                                        // Names are compared after trimming, so spaces around
                                        // either name do not block a match; in the non-cell branch
                                        // below the comparison is exact.
                                        if (lytdet.LayoutName.Trim() == Sheetdetail.LayoutName.Trim())
                                        {
                                            // These start values are overwritten by the parsed
                                            // ChkForRowCol result for each cell detail below.
                                            row = lytdet.TablePlaceholder.StartRow;
                                            col = lytdet.TablePlaceholder.StartCol.Asc();

                                            // Fills the two lists with the row labels (left) and
                                            // column labels (top) of this layout, in the order
                                            // ChkForRowCol turns into offsets.
                                            CommonData.GetTopLeftLabelForCell(lytdet, objSheet, ref lstLeftCustomStr, ref lstTopCustomStr);
                                            string LeftLabeltopLabel = string.Empty;

                                            foreach (string strLeftCustomStr in lstLeftCustomStr)
                                            {
                                                string str = strLeftCustomStr;
                                                LeftLabeltopLabel = LeftLabeltopLabel + str + Environment.NewLine;

                                            }

                                            string TopLabeltopLabel = string.Empty;
                                            foreach (string strTopLabel in lstTopCustomStr)
                                            {
                                                string str = strTopLabel;
                                                TopLabeltopLabel = TopLabeltopLabel + str + Environment.NewLine;

                                            }
                                            foreach (CellDetailForDataValidation celldetail in Sheetdetail.celldetails)
                                            {
                                                string RowCol = string.Empty;

                                                // The match flags are passed by ref and ChkForRowCol
                                                // only sets them to true on a match, so they must be
                                                // reset here for every cell detail.
                                                IsLeftMatch = false;
                                                IsTopMatch = false;
                                                IsEntireRow = false;
                                                IsEntireCol = false;

                                                // Returns text shaped like "R:6!C:4". It is split on
                                                // '!' into "R:6" and "C:4", and each part is split
                                                // on ':' to fill row and col.
                                                RowCol = ChkForRowCol(lytdet, objSheet, celldetail, lstLeftCustomStr, lstTopCustomStr, ref IsLeftMatch, ref IsTopMatch, ref IsEntireRow, ref IsEntireCol);

                                                foreach (string strrowcol in RowCol.Split('!'))
                                                {
                                                    string str = strrowcol;
                                                    if (str.Split(':')[0] == "R")
                                                    {
                                                        row = Convert.ToInt32(str.Split(':')[1]);
                                                    }
                                                    else if (str.Split(':')[0] == "C")
                                                    {
                                                        col = Convert.ToInt32(str.Split(':')[1]);
                                                    }
                                                }
                                                // If either label was given but not found, nothing
                                                // is checked for this cell detail.
                                                if (IsLeftMatch == true && IsTopMatch == true)
                                                {
                                                    // An empty TopLabel means the whole row that the
                                                    // left label found; every column of the table is
                                                    // checked on that row.
                                                    if (IsEntireRow)
                                                    {
                                                        // Asc turns the column letters into a number so the
                                                        // loop can count, and Chr turns the number back into
                                                        // letters for the range address.
                                                        for (int c = lytdet.TablePlaceholder.StartCol.Asc(); c <= lytdet.TablePlaceholder.EndCol.Asc(); c++)
                                                        {
                                                            ErrorResult resulterr = new ErrorResult();

                                                            resulterr = IsPositiveNegative(row, c.Chr(), Sheetdetail.IsPossitive, objSheet, lytdet, LayoutcellproperitesByLayoutList);

                                                            // IsPositiveNegative returns an empty ErrorResult,
                                                            // not null, when a cell passes; the ErrorMessage
                                                            // test is what filters those out.
                                                            if (resulterr != null && !string.IsNullOrEmpty(resulterr.ErrorMessage))
                                                            {
                                                                // Duplicates are judged by ErrorResult equality, so
                                                                // the same cell reached through two rules is added
                                                                // once only if that type compares by value.
                                                                if (!errorList.Contains(resulterr))
                                                                {
                                                                    errorList.Add(resulterr);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (IsEntireCol)
                                                    {
                                                        for (int r = lytdet.TablePlaceholder.StartRow; r <= lytdet.TablePlaceholder.EndRow; r++)
                                                        {
                                                            ErrorResult resulterr = new ErrorResult();

                                                            resulterr = IsPositiveNegative(r, col.Chr(), Sheetdetail.IsPossitive, objSheet, lytdet, LayoutcellproperitesByLayoutList);

                                                            if (resulterr != null && !string.IsNullOrEmpty(resulterr.ErrorMessage))
                                                            {
                                                                if (!errorList.Contains(resulterr))
                                                                {
                                                                    errorList.Add(resulterr);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Both labels were given and found, so only the
                                                        // single cell where that row and column cross is
                                                        // checked.
                                                        ErrorResult resulterr = new ErrorResult();

                                                        resulterr = IsPositiveNegative(row, col.Chr(), Sheetdetail.IsPossitive, objSheet, lytdet, LayoutcellproperitesByLayoutList);

                                                        if (resulterr != null && !string.IsNullOrEmpty(resulterr.ErrorMessage))
                                                        {
                                                            if (!errorList.Contains(resulterr))
                                                            {
                                                                errorList.Add(resulterr);
                                                            }
                                                        }
                                                    }
                                                }//Identify the Cell again
                                            }//Iterate Celldetails list
                                        }

                                    }//Iterate Layoutlist


                                }

                            }
                            else
                            {
                                // Without cell details, a rule with both names checks only the
                                // first layout whose name matches exactly.
                                if (!string.IsNullOrEmpty(Sheetdetail.LayoutName) && !string.IsNullOrEmpty(Sheetdetail.SheetName))
                                {
                                    if (SheetDtl.Layouts != null && SheetDtl.Layouts.Count > 0)
                                    {
                                        foreach (LayoutDetails LytDet in SheetDtl.Layouts)
                                        {
                                            lytdet = LytDet;

                                            if (lytdet.LayoutName == Sheetdetail.LayoutName)
                                            {
                                                scanCompletelayout(lytdet, Sheetdetail, objSheet, LayoutcellproperitesByLayoutList, ref errorList);

                                                // Stops after the first layout with that name, so a
                                                // second layout with the same name is never scanned.
                                                break;
                                            }

                                        }//Iterate Layout
                                    }
                                }
                                else if (string.IsNullOrEmpty(Sheetdetail.LayoutName) && !string.IsNullOrEmpty(Sheetdetail.SheetName))
                                {
                                    if (SheetDtl.Layouts != null && SheetDtl.Layouts.Count > 0)
                                    {
                                        foreach (LayoutDetails lytDet in SheetDtl.Layouts)
                                        {
                                            // Narrows the sheet-wide property list to the current
                                            // layout, so a cell address used by two layouts is
                                            // judged by its own layout's property.
                                            List<LayoutCellProperties> lstLayoutProp = LayoutcellproperitesByLayoutList.Where(f => f.LayoutName == lytDet.LayoutName).ToList();

                                            scanCompletelayout(lytDet, Sheetdetail, objSheet, lstLayoutProp, ref errorList);

                                        }//Iterate Layout
                                    }
                                }
                            }
                        }
                    }//Iterate Sheetdetailfordatavalidation List
                }

                // Put back after all rules are processed; this is reached only if nothing above
                // threw.
                objStartUp.LockAllSheets(string.Empty);
                Startup.Protect();
            }
        }

        /// <summary>
        /// Scans the complete layout checking for positive / negative
        /// </summary>
        /// <param name="lytDet"></param>
        /// <param name="Sheetdetail"></param>
        /// <param name="objSheet"></param>
        /// <param name="lytCellProp"></param>
        /// <param name="errorList"></param>
        public void scanCompletelayout(LayoutDetails lytDet, SheetdetailForDataValidation Sheetdetail, Worksheet objSheet, List<LayoutCellProperties> lytCellProp, ref List<ErrorResult> errorList)
        {
            // Walks the table rectangle row by row, left to right within each row, checking every
            // cell against the rule's sign.
            for (int r = lytDet.TablePlaceholder.StartRow; r <= lytDet.TablePlaceholder.EndRow; r++)
            {
                for (int c = lytDet.TablePlaceholder.StartCol.Asc(); c <= lytDet.TablePlaceholder.EndCol.Asc(); c++)
                {
                    // Cells with no layout property come back as an empty ErrorResult and are
                    // dropped by the ErrorMessage test below.
                    ErrorResult resulterr = new ErrorResult();
                    resulterr = IsPositiveNegative(r, c.Chr(), Sheetdetail.IsPossitive, objSheet, lytDet, lytCellProp);

                    if (resulterr != null && !string.IsNullOrEmpty(resulterr.ErrorMessage))
                    {
                        if (!errorList.Contains(resulterr))
                        {
                            errorList.Add(resulterr);
                        }
                    }
                }
            }
        }

        
        /// <summary>
        /// Check For each footnote element , if it matches to this row and column return the element label
        /// as footnote
        /// </summary>
        /// <param name="objSheet"></param>
        /// <param name="lytDet"></param>
        /// <param name="ColName"></param>
        /// <param name="rowno"></param>
        /// <returns></returns>
        public string GetFootNoteDetail(Worksheet objSheet, LayoutDetails lytDet, string ColName, int rowno)
        {
            // Returns "Left:" for a footnote that covers a whole row, ":Top" for a whole column,
            // "Left:Top" for a single cell, and empty text when no footnote covers the cell.
            string footnote = string.Empty;
            List<string> lstLeftCustomStr = new List<string>();
            List<string> lstTopCustomStr = new List<string>();
            lstLeftCustomStr.Clear();
            lstTopCustomStr.Clear();
         
            bool IsFootnote = false;

            // The label lists are built once here and shared by every footnote checked below.
            CommonData.GetTopLeftLabelForCell(lytDet, objSheet, ref lstLeftCustomStr, ref lstTopCustomStr);

            // Only footnotes for this sheet that have an empty CellAddress are tried; they are
            // placed by label, not by address.
            List<FootnoteElement> lst = CommonData.FootnoteElements.Where(f => f.CellAddress == string.Empty && f.SheetName == objSheet.Name).ToList();
            if (lst != null)
            {
                foreach (FootnoteElement Footnote in lst)
                {
                    int row = 0;
                    int col = 0;

                    bool IsLeftMatch = false;
                    bool IsTopMatch = false;
                    bool IsEntireRow = false;
                    bool IsEntireCol = false;
                    // A footnote with an empty ElementLabel is skipped here.
                    if (!string.IsNullOrEmpty(Footnote.ElementLabel))
                    {
                        // ElementLabel must hold "Left:Top"; without a ':' the split yields one
                        // item and strLabel[1] throws.
                        string[] strLabel = Footnote.ElementLabel.Split(':');
                        CellDetailForDataValidation celldetail = new CellDetailForDataValidation() { LeftLabel = strLabel[0], TopLabel = strLabel[1] };

                        string RowCol = string.Empty;

                        RowCol = ChkForRowCol(lytDet, objSheet, celldetail, lstLeftCustomStr, lstTopCustomStr, ref IsLeftMatch, ref IsTopMatch, ref IsEntireRow, ref IsEntireCol);

                        foreach (string strrowcol in RowCol.Split('!'))
                        {
                            string str = strrowcol;
                            if (str.Split(':')[0] == "R")
                            {
                                row = Convert.ToInt32(str.Split(':')[1]);
                            }
                            else if (str.Split(':')[0] == "C")
                            {
                                col = Convert.ToInt32(str.Split(':')[1]);
                            }
                        }

                        if (IsLeftMatch == true && IsTopMatch == true)
                        {
                            if (IsEntireRow)
                            {
                                for (int c = lytDet.TablePlaceholder.StartCol.Asc(); c <= lytDet.TablePlaceholder.EndCol.Asc(); c++)
                                {
                                    // Addresses are compared as joined text; for example ColName
                                    // "C" with rowno 7 gives "C7", which must equal c.Chr() joined
                                    // to the footnote's row.
                                    if ((ColName + rowno) == (c.Chr() + row))
                                    {
                                        // Only the left label is returned for a row match, with a
                                        // trailing colon to mark that the top part is empty.
                                        footnote = celldetail.LeftLabel + ":";
                                        IsFootnote = true;
                                        break;
                                    }
                                }
                            }
                            else if (IsEntireCol)
                            {
                                for (int r = lytDet.TablePlaceholder.StartRow; r <= lytDet.TablePlaceholder.EndRow; r++)
                                {
                                    if ((ColName + rowno) == (col.Chr() + r))
                                    {
                                        footnote = ":" + celldetail.TopLabel;
                                        IsFootnote = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if ((ColName + rowno) == (col.Chr() + row))
                                {
                                    footnote = celldetail.LeftLabel + ":" + celldetail.TopLabel;
                                    IsFootnote = true;
                                }
                            }
                        }

                        // The first footnote that covers the cell wins; later footnotes are not
                        // tried.
                        if (IsFootnote)
                        {
                            break;
                        }
                    }
                }
            }

            return footnote;
        }

        /// <summary>
        /// Iterates the Custom Validation Sheet Layouts list and check if each sheet at column one is empty
        /// if cell is empty then add the missing mandatory sheet error to error list
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="sheetAt1Val"></param>
        /// <param name="errorList"></param>
        public void ChkMadatorysheets(Worksheet ws, bool sheetAt1Val, ref List<ErrorResult> errorList)
        {
            // Only an entry for this sheet with an empty layout name counts; entries for a named
            // layout are ignored.
            CustomValidationSheetLayout objCustomValSheet = CommonData.lstCustomValSheet.Find(p => p.sheetName == ws.Name && p.layoutName == string.Empty);
                
            if (objCustomValSheet != null)
            {
                if (objCustomValSheet.lstCustomValRule != null && objCustomValSheet.lstCustomValRule.Count > 0)
                {
                    foreach(RuleDetails rule in objCustomValSheet.lstCustomValRule)
                    {
                        // sheetAt1Val is fixed for the whole loop, so either every rule adds an
                        // error or none does.
                        if (sheetAt1Val == false)
                        {
                            // The link points at cell A1 of the sheet and uses the sheet name as
                            // its text.
                            ElementLink link = new ElementLink() { CellReference = "A1", SheetName = ws.Name, LinkText = ws.Name };

                            ErrorElement errorElement = new ErrorElement()
                            {
                                ElementId = string.Empty,
                                ElementContext = string.Empty,
                                ElementValue = string.Empty,
                                IsPrecondElement = false
                            };

                            errorElement.ElementLinks.Add(link);

                            // The rule id is used for both ErrorId and DispRuleId; the message is
                            // the rule's own text.
                            ErrorResult errorResult = new ErrorResult()
                            {
                                ErrorId = rule.id,
                                DispRuleId = rule.id,
                                ErrorType = "Error",
                                ErrorMessage = rule.errromesg,
                                ErrorQuest = string.Empty,
                                ExtendedLink = string.Empty
                            };

                            errorResult.Elements.Add(errorElement);

                            // Added without a duplicate check, so calling this twice for the same
                            // sheet reports each rule twice.
                            errorList.Add(errorResult);
                        }
                    }
                }
            }
        }

        #endregion ApplyValidation

        #region PositiveorNegative
        /// <summary>
        /// Checks wheter a particular cell is positive or negative value.
        /// return errorResult if it is to be added into Errorlist.
        /// else return null
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="isPositive"></param>
        /// <param name="objSheet"></param>
        /// <param name="lytDet"></param>
        /// <param name="LytCellprop"></param>
        /// <returns></returns>
        public ErrorResult IsPositiveNegative(int row, string col, bool isPositive, Worksheet objSheet,LayoutDetails lytDet,List<LayoutCellProperties> LytCellprop)
        {
            // Returns an empty ErrorResult for every passing or skipped cell; only a sign
            // violation fills in ErrorMessage.
            TaxonomyManaging taxmgr = new TaxonomyManaging();
            // The address is built by joining the column letters and the row number, for example
            // "C" and 7 give "C7".
            Range xlRange = objSheet.get_Range(col + row, Type.Missing); ;
            ErrorResult errorRes = new ErrorResult();

            string detailtype = string.Empty;//(posotive/negative)
            bool Iscellmatch = false;
            string Href = string.Empty;
            string errormess = string.Empty;

            // Matched on exact column letters and row number; a cell with no layout property is
            // skipped before any taxonomy lookup.
            LayoutCellProperties objLyencp = LytCellprop.Find(p => p.ColName == col && p.RowNo == row);
            if (objLyencp == null)
            {
                return errorRes;
            }
            // The element's XBRL type decides whether the cell is checked; non-numeric types
            // return the empty result.
            XsdElement objelement = taxmgr.GetElementDetailByHref(objLyencp.PrimaryElement.ElHref);
            string type = objelement.Type;
                        
            // Cells with an empty CellValue are never checked, in either sign branch.
            if (XbrlType.IsNumericType(type))
            {
                if (isPositive == true)
                {
                    if (!string.IsNullOrEmpty(objLyencp.CellValue))
                    {
                        try
                        {
                            double val = Convert.ToDouble(objLyencp.CellValue);
                            // Only values below zero fail a positive rule, so zero passes.
                            if (val < 0)
                            {
                                // Gives text like "Sheet1!C:7"; the part after '!' becomes the
                                // link's CellReference below.
                                Href = objSheet.Name + "!" + col + ":" + row;
                                errormess = ExtensionMethods.ToNullString(xlRange.Text);
                                detailtype = PositiveNegative.positive;
                                Iscellmatch = true;
                                
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(objLyencp.CellValue))
                    {
                        try
                        {
                            double val = Convert.ToDouble(objLyencp.CellValue);
                            // Only values above zero fail a negative rule, so zero passes here
                            // too.
                            if (val > 0)
                            {
                                Href = objSheet.Name + "!" + col + ":" + row;
                                errormess = ExtensionMethods.ToNullString(xlRange.Text);
                                detailtype = PositiveNegative.negative;
                                Iscellmatch = true;
                                
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Only reached with a numeric value that broke the rule, so Href and detailtype
                // are filled at this point.
                if (Iscellmatch == true)
                {
                    
                    string ElementID = objLyencp.PrimaryElement.ElHref;
                    string customlabels = string.Empty;
                    // The element href must contain '#'; the text after it becomes the error's
                    // ElementId, and a href without '#' makes this index throw.
                    string _Href = ElementID.Split('#')[1];    
                    // The two labels are joined with no separator between them, for example "Left
                    // Label: CashTop Label: Closing".
                    customlabels = "Left Label: " + objLyencp.LeftCustomLabel + "Top Label: " + objLyencp.TopCustomLabel;

                    ElementLink link = new ElementLink() { CellReference = Href.Split('!')[1], SheetName = objSheet.Name, LinkText = customlabels };
                    ErrorElement errorElement = new ErrorElement()
                    {
                        ElementId = _Href,
                        ElementContext = string.Empty,
                        ElementValue = objLyencp.CellText,
                        IsPrecondElement = false
                    };

                    errorElement.ElementLinks.Add(link);

                    ErrorResult errorResult = new ErrorResult()
                    {
                        ErrorId = "Layout Error",
                        DispRuleId = "Layout Error",
                        ErrorType = "Error",
                        ErrorMessage = "Required " + detailtype + " Value",
                        ErrorQuest = string.Empty,
                        ExtendedLink = string.Empty
                    };

                    errorResult.Elements.Add(errorElement);

                    errorRes = errorResult;
                }
            }
            return errorRes;
        }
        #endregion PositiveorNegative

        #region Fomatcell
        /// <summary>
        /// Formats the cell as grayout or editable cell
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="objSheet"></param>
        /// <param name="Isenable"></param>
        /// <param name="LytDet"></param>
        public static void fomatcell(int row, string col, Worksheet objSheet, bool Isenable, LayoutDetails LytDet)
        {
            // Set for the whole call: true when the layout has any entry in gryoutcelllist, even
            // if this cell is not one of them.
            bool IsGryout = false;
            
            int cellcount = CommonData.gryoutcelllist.Where(f => f.sheetName == objSheet.Name && f.layoutName == LytDet.LayoutName).Count();
            if (cellcount > 0)
            {
                IsGryout = true;
            }
            else
            {
                IsGryout = false;
            }

            TaxonomyManaging taxmgr = new TaxonomyManaging();
            Range xlRange = objSheet.get_Range(col + row, Type.Missing); ;

            // Isenable true resets the cell, clearing its value and setting lock and diagonal
            // borders; false only adjusts locking and removes the diagonals.
            if (Isenable == true)
            {
                #region Resets Grayedout Cell
                // Cells that CheckPrimaryElement already reports as grayed out are left untouched,
                // value included.
                if (CheckPrimaryElement.IsCurrentCellGrayout(col, row, ref objSheet) == false)
                {                   
                    xlRange.Value2 = string.Empty;
                    if (IsGryout == true)
                    {
                        // In a layout with gray cells, the cleared cell gets both diagonals drawn
                        // and is locked.
                        xlRange.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlContinuous;
                        xlRange.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlContinuous;
                        xlRange.Locked = true;
                    }
                    else
                    {
                        // Otherwise the cleared cell is unlocked and any diagonals are removed.
                        xlRange.Locked = false;
                        xlRange.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
                        xlRange.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;                        
                    }
                }
                #endregion Resets Grayedout Cell
            }
            else
            {
                // Read before any change, so the branches below react to the cell's current lock
                // state.
                bool LockCell = Convert.ToBoolean(xlRange.Locked);

                // A formula cell with interior ColorIndex 37 is always locked, ahead of every
                // other test.
                if (xlRange.Formula.ToString().StartsWith("=") && Convert.ToInt32(xlRange.Interior.ColorIndex) == 37)
                {
                    xlRange.Locked = true;
                }
                else if (LockCell == true)
                {
                    // An already locked cell stays locked unless IsCellDisable returns true, in
                    // which case it is unlocked.
                    if (CheckPrimaryElement.IsCellDisable(row, col, objSheet) == false)
                    {
                        xlRange.Locked = true;
                    }
                    else
                    {
                        xlRange.Locked = false;
                    }

                }
                else if (IsGryout == true)
                {
                    xlRange.Locked = false;
                }
                // The diagonals are removed for every cell on this path, whichever branch set the
                // lock.
                xlRange.Borders[XlBordersIndex.xlDiagonalUp].LineStyle = XlLineStyle.xlLineStyleNone;
                xlRange.Borders[XlBordersIndex.xlDiagonalDown].LineStyle = XlLineStyle.xlLineStyleNone;
            }
        }
        #endregion Fomatcell
        
        #region GetCelllist
        /// <summary>
        /// Checks for footnode scenario.Checks footnote in all sheet,layout and cell.
        /// If Sheetname and layoutname is emtpry and celladdress is not emtpy then processess only for footnote
        /// </summary>
        /// <param name="objSheet"></param>
        /// <param name="LytDtl"></param>
        /// <param name="celllst"></param>
        public void ChkToApplyFootnote(Worksheet objSheet, LayoutDetails LytDtl, ref List<Cell> celllst)
        {
            // Any exception is logged and swallowed, so celllst keeps whatever cells were added
            // before the failure.
            try
            {
                List<string> lstLeftCustomStr = new List<string>();
                List<string> lstTopCustomStr = new List<string>();
                lstLeftCustomStr.Clear();
                lstTopCustomStr.Clear();

                // Fills the label lists for this layout once, before any footnote is looked at.
                CommonData.GetTopLeftLabelForCell(LytDtl, objSheet, ref lstLeftCustomStr, ref lstTopCustomStr);

                // Only this sheet's footnotes with an empty CellAddress are considered, which also
                // makes the CellAddress test further down always true.
                List<FootnoteElement> lst = CommonData.FootnoteElements.Where(f => f.CellAddress == string.Empty && f.SheetName == objSheet.Name).ToList();
                if (lst != null)
                {
                    foreach (FootnoteElement Footnote in lst)
                    {
                        int row = 0;
                        int col = 0;

                        bool IsLeftMatch = false;
                        bool IsTopMatch = false;
                        bool IsEntireRow = false;
                        bool IsEntireCol = false;

                        bool IsCurrentLayout = false;
                        // ColLabel acts as a layout name here; an empty ColLabel lets the footnote
                        // apply to any layout.
                        if(!string.IsNullOrEmpty(Footnote.ColLabel))
                        {
                            if (Footnote.ColLabel == LytDtl.LayoutName)
                            {
                                IsCurrentLayout = true;
                            }
                        }
                        else
                        {
                            IsCurrentLayout = true;
                        }

                        
                        // A footnote with no element label covers the whole table, but only when
                        // its ColLabel names this layout exactly.
                        if (string.IsNullOrEmpty(Footnote.ElementLabel) && string.IsNullOrEmpty(Footnote.CellAddress))
                        {
                            if (Footnote.ColLabel == LytDtl.LayoutName)
                            {
                                for (int r = LytDtl.TablePlaceholder.StartRow; r <= LytDtl.TablePlaceholder.EndRow; r++)
                                {
                                    for (int c = LytDtl.TablePlaceholder.StartCol.Asc(); c <= LytDtl.TablePlaceholder.EndCol.Asc(); c++)
                                    {
                                        if (IsCurrentLayout)
                                        {
                                            // Cells are appended without a duplicate check, so
                                            // overlapping footnotes add the same cell more than
                                            // once.
                                            celllst.Add(new Cell() { row = r, col = c.Chr() });
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // As in GetFootNoteDetail, ElementLabel must hold "Left:Top" or the
                            // index below throws, and that exception is logged by the catch.
                            string[] strLabel = Footnote.ElementLabel.Split(':');
                            CellDetailForDataValidation celldetail = new CellDetailForDataValidation() { LeftLabel = strLabel[0], TopLabel = strLabel[1] };

                            string RowCol = string.Empty;

                            RowCol = ChkForRowCol(LytDtl, objSheet, celldetail, lstLeftCustomStr, lstTopCustomStr, ref IsLeftMatch, ref IsTopMatch, ref IsEntireRow, ref IsEntireCol);
                            
                            foreach (string strrowcol in RowCol.Split('!'))
                            {
                                string str = strrowcol;
                                if (str.Split(':')[0] == "R")
                                {
                                    row = Convert.ToInt32(str.Split(':')[1]);
                                }
                                else if (str.Split(':')[0] == "C")
                                {
                                    col = Convert.ToInt32(str.Split(':')[1]);
                                }
                            }

                            if (IsLeftMatch == true && IsTopMatch == true)
                            {
                                // Same cases as Applyvalidation: row match adds the whole row,
                                // column match adds the whole column, otherwise one cell.
                                if (IsEntireRow)
                                {
                                    for (int c = LytDtl.TablePlaceholder.StartCol.Asc(); c <= LytDtl.TablePlaceholder.EndCol.Asc(); c++)
                                    {
                                        if (IsCurrentLayout)
                                        {
                                            celllst.Add(new Cell() { row = row, col = c.Chr() });
                                        }
                                    }
                                }
                                else if (IsEntireCol)
                                {
                                    for (int r = LytDtl.TablePlaceholder.StartRow; r <= LytDtl.TablePlaceholder.EndRow; r++)
                                    {
                                        if (IsCurrentLayout)
                                        {
                                            celllst.Add(new Cell() { row = r, col = col.Chr() });
                                        }
                                    }
                                }
                                else
                                {
                                    if (IsCurrentLayout)
                                    {
                                        celllst.Add(new Cell() { row = row, col = col.Chr() });
                                    }
                                }
                            }

                        }
                    }
                }

            }
            catch(Exception ex)
            {
                // Logged and not rethrown, so the caller cannot tell a failed lookup from a
                // footnote that matched nothing.
                AppLog.AddtoExceptionLog(ex);
            }
        }
        #endregion GetCelllist

        #region Class
        /// <summary>
        /// Plain holder for one cell position; ChkToApplyFootnote fills only row and col, so
        /// sheetName, layoutName and IsChild keep their defaults there.
        /// </summary>
        public class Cell
        {
            private string _sheetName;
            public string sheetName
            {
                get { return _sheetName; }
                set { _sheetName = value; }
            }

            private string _layoutName;
            public string layoutName
            {
                get { return _layoutName; }
                set { _layoutName = value; }
            }            
            
            private int _row;
            public int row
            {
                get { return _row; }
                set { _row = value; }
            }

            /// <summary>
            /// Column letters, not a number, as produced by Chr from the numeric column.
            /// </summary>
            private string _col;
            public string col
            {
                get { return _col; }
                set { _col = value; }
            }

            private bool _IsChild;
            public bool IsChild
            {
                get { return _IsChild; }
                set { _IsChild = value; }
            }
        }
        #endregion Class

        #region CommonFunctions
        /// <summary>
        /// Computes the row and column of the cell given top and left label
        /// </summary>
        /// <param name="lytDet"></param>
        /// <param name="objSheet"></param>
        /// <param name="cell"></param>
        /// <param name="lstLeftCustomStr"></param>
        /// <param name="lstTopCustomStr"></param>
        /// <param name="IsLeftMatch"></param>
        /// <param name="IsTopMatch"></param>
        /// <param name="IsEntireRow"></param>
        /// <param name="IsEntireCol"></param>
        /// <returns></returns>
        public string ChkForRowCol(LayoutDetails lytDet, Worksheet objSheet, CellDetailForDataValidation cell, List<string> lstLeftCustomStr, List<string> lstTopCustomStr
             , ref bool IsLeftMatch, ref bool IsTopMatch, ref bool IsEntireRow, ref bool IsEntireCol)
        {
            // Starts at the table's top-left cell; each label that is found moves one coordinate
            // by that label's position in its list.
            int row = 0;
            int col = 0;

            row = lytDet.TablePlaceholder.StartRow;
            col = lytDet.TablePlaceholder.StartCol.Asc();

            /* Detect if the Left Label Matches with System Label or Custom Label */

            /* When Left Label is empty, it implies Entire row. So there is a match (in the next line).
            only row value is incremented by offset value to column remains same as start column 
            R:start row + offset ! C: start col */
            if (!string.IsNullOrEmpty(cell.LeftLabel))
            {
                int offset = 0;
                if (lstLeftCustomStr != null && lstLeftCustomStr.Count > 0)
                {
                    foreach (string LeftCustomStr in lstLeftCustomStr)
                    {
                        // Both sides are trimmed and compared case-sensitively; the first equal
                        // label wins, so repeated labels always resolve to the first one.
                        if (LeftCustomStr.Trim() == cell.LeftLabel.Trim())
                        {
                            row = row + offset;
                            IsLeftMatch = true;
                            break;
                        }
                        offset++;
                    }
                }
                else
                {
                    // An empty label list clears the flag; a label not found in a non-empty list
                    // leaves the flag as the caller passed it.
                    IsLeftMatch = false;
                }
            }
            else
            {
                // An empty left label marks the whole column; the row stays at StartRow. When both
                // labels are empty both flags are set, and callers test IsEntireRow first.
                IsEntireCol = true;
                IsLeftMatch = true;
            }


            /* When Top Label is empty, it implies Entire column. So there is a match (in the next line).
             * only column value is incremented by offset value to row remains same as start row 
             * R: start row ! C: start col + offset*/
            if (!string.IsNullOrEmpty(cell.TopLabel))
            {
                int offset = 0;
                if (lstTopCustomStr != null && lstTopCustomStr.Count > 0)
                {
                    foreach (string TopCustomStr in lstTopCustomStr)
                    {
                        if (TopCustomStr.Trim() == cell.TopLabel.Trim())
                        {
                            col = col + offset;
                            IsTopMatch = true;
                            break;
                        }
                        offset++;
                    }
                }
                else
                {
                    IsTopMatch = false;
                }
            }
            else
            {
                // An empty top label marks the whole row, so callers walk every column on the row
                // found from the left label.
                IsEntireRow = true;
                IsTopMatch = true;
            }

            // Continuing the example gives "R:6!C:" followed by the start column number plus one;
            // the column is numeric, and callers convert it back with Chr.
            return "R:" + Convert.ToString(row) + "!C:" + Convert.ToString(col);
            }
        #endregion CommonFunctions
    }
}
