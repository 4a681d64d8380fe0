/*
 * Validates and tidies a grid of typed-dimension values held in a DataTable, and maps worksheet
 * layout placeholders to dimension definitions. The main validator makes up to four passes over
 * the same table: a required-value check, a date check, a date rewrite and a duplicate-row check.
 * Each pass after the first reads the error text built by the passes before it. The date passes
 * ask the taxonomy for each matched column's data type. The layout helpers read header cells
 * through Excel interop and return dimensions in the order the sheet places them. They also read a
 * single typed-domain value from the sheet.
 */
using iFile.iFileCustom.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace iFile.iFileCore.Classes
{
    internal partial class TypedMembers
    {
        #region Public Methods

        /// <summary>
        /// Returns an empty string when the grid passes, or a message that joins every problem
        /// found. Columns are tied to dimensions by matching the column Caption to a key's
        /// strLabel. The table is changed in place when dates are normalised.
        /// </summary>
        public static string ValidateDuplicateTyepedDomainLabel(ref System.Data.DataTable dtTemp, Dictionary<LabelHref, List<LabelHref>> globDimDoms)
        {
            // Accumulates errors across all passes. Each later pass checks whether this is still
            // empty before it runs.
            string ValidationErrorTypedValue = string.Empty;

            for (int j = 0; j < dtTemp.Rows.Count; j++)
            {
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    foreach (LabelHref el in globDimDoms.Keys)
                    {
                        if (el.strLabel == dtTemp.Columns[i].Caption)
                        {
                            // A cell counts as missing when it is blank or only whitespace. Each
                            // label is added at most once, however many rows leave it empty.
                            if (Convert.ToString(dtTemp.Rows[j][i]) == null || Convert.ToString(dtTemp.Rows[j][i]).Trim() == string.Empty)
                            {
                                if (el.IsTyped)
                                {
                                    if (!ValidationErrorTypedValue.Contains(el.strLabel))
                                    {
                                        ValidationErrorTypedValue = ValidationErrorTypedValue + ", " + el.strLabel;
                                    }
                                }
                                else
                                {
                                    if (!ValidationErrorTypedValue.Contains(el.strLabel))
                                    {
                                        ValidationErrorTypedValue = ValidationErrorTypedValue + ", " + el.strLabel;
                                    }
                                }

                                // Once the matching key has been handled for this cell, the
                                // remaining keys are skipped.
                                break;
                            }
                        }
                    }
                }
            }
            if (ValidationErrorTypedValue != string.Empty)
            {
                // Labels were added with a leading ", ", so that prefix is stripped. For example,
                // ", Country, Date" becomes "Country, Date" before it goes into the message.
                ValidationErrorTypedValue = ValidationErrorTypedValue.TrimStart(",".ToCharArray());
                ValidationErrorTypedValue = ValidationErrorTypedValue.TrimStart();
                string msg = "Value for " + ValidationErrorTypedValue + " should be completed. Please fill in the required information before saving.";
                ValidationErrorTypedValue = msg;
            }

            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();

            // Date validation runs only when every required cell was filled.
            if (ValidationErrorTypedValue == string.Empty)
            {
                //Validate date data type and value
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    // Set when any row of the current column fails. The column loop then stops
                    // after that column, so only the first failing date column is reported.
                    bool inner_loopbreak = false;
                    foreach (LabelHref el in globDimDoms.Keys)
                    {
                        if (el.strLabel == dtTemp.Columns[i].Caption)
                        {
                            // The taxonomy element behind the column's href supplies the data type
                            // used below.
                            TaxonomyLoader.XsdElement xsdel1 = tm.GetElementDetailByHref(el.strHref);
                            string setDataType1 = xsdel1.Type;

                            if (xsdel1.TypedDomainRef != null)
                            {
                                string nmspc1 = "";
                                string taxon_file_name1 = "";
                                string LocalTypedDomainElementForSchema1 = tm.GetNamespaceNameForHref(xsdel1.TypedDomainRef, ref nmspc1, ref taxon_file_name1);
                                // setDataType1 is passed by ref, so the restriction lookup for the
                                // typed domain's schema may replace the element's own type before
                                // the date comparison.
                                TaxonomyLoader.SimpleRestriction simple_res1 = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(taxon_file_name1, nmspc1, ref setDataType1);
                            }
                            if (setDataType1 == "http://www.w3.org/2001/XMLSchema:date")
                            {
                                for (int j = 0; j < dtTemp.Rows.Count; j++)
                                {
                                    string value = string.Empty;
                                    // Cells holding "Total" in any letter case are not treated as
                                    // dates.
                                    if (Convert.ToString(dtTemp.Rows[j][i]) == null || Convert.ToString(dtTemp.Rows[j][i]).ToLower() == "Total".ToLower())
                                    {
                                    }
                                    else
                                    {
                                        string valuestr = Convert.ToString(dtTemp.Rows[j][i]);
                                        DateTime dtvalue = DateTime.MinValue;
                                        // The text is tried first as dd-MM-yyyy under the
                                        // invariant culture, then under the current culture. An
                                        // error is recorded only if both attempts fail.
                                        if (!DateTime.TryParseExact(valuestr, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtvalue) && !DateTime.TryParse(valuestr, out dtvalue))
                                        {
                                            ValidationErrorTypedValue = ValidationErrorTypedValue + " Please enter valid date value in datagrid at column number: " + (i + 1) + " row number: " + (j + 1) + "\n";
                                            inner_loopbreak = true;
                                            // The continue moves on to the next row, so every bad
                                            // row in this column is listed with its 1-based column
                                            // and row numbers.
                                            continue;
                                        }
                                        else
                                        {
                                            DateTime mindate = new DateTime(1900, 1, 1);
                                            DateTime maxdate = new DateTime(2050, 12, 31);
                                            // The accepted range runs from 1 January 1900 to 31
                                            // December 2050. A date such as 15-06-1899 parses, but
                                            // it is reported here.
                                            if (dtvalue < mindate || dtvalue > maxdate)
                                            {
                                                ValidationErrorTypedValue = ValidationErrorTypedValue + " Please enter valid date value between  01-01-1900 and 31-12-2050 in datagrid at column number: " + (i + 1) + " row number: " + (j + 1) + "\n";
                                                inner_loopbreak = true;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                    if (inner_loopbreak)
                    {
                        break;
                    }
                }
            }

            // Normalisation runs only when no error so far, so the table is left untouched
            // whenever a message is returned from the earlier passes.
            if (ValidationErrorTypedValue == string.Empty)
            {
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    foreach (LabelHref el in globDimDoms.Keys)
                    {
                        if (el.strLabel == dtTemp.Columns[i].Caption)
                        {
                            TaxonomyLoader.XsdElement xsdel1 = tm.GetElementDetailByHref(el.strHref);
                            string setDataType1 = xsdel1.Type;
                            if (xsdel1.TypedDomainRef != null)
                            {
                                string nmspc1 = "";
                                string taxon_file_name1 = "";
                                string LocalTypedDomainElementForSchema1 = tm.GetNamespaceNameForHref(xsdel1.TypedDomainRef, ref nmspc1, ref taxon_file_name1);
                                TaxonomyLoader.SimpleRestriction simple_res1 = TaxonomyLoader.XbrlType.GetSimpleRestrictionForType(taxon_file_name1, nmspc1, ref setDataType1);
                            }
                            if (setDataType1 == "http://www.w3.org/2001/XMLSchema:date")
                            {
                                for (int j = 0; j < dtTemp.Rows.Count; j++)
                                {
                                    if (Convert.ToString(dtTemp.Rows[j][i]) == null || Convert.ToString(dtTemp.Rows[j][i]).ToLower() == "Total".ToLower())
                                    {

                                    }
                                    else
                                    {
                                        string value = Convert.ToString(dtTemp.Rows[j][i]);

                                        DateTime dtvalue = DateTime.MinValue;
                                        // The same two-step parse as the check above is used.
                                        // Cells that fail to parse are left as they are.
                                        if (DateTime.TryParseExact(value, "dd-MM-yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtvalue) || DateTime.TryParse(value, out dtvalue))
                                        {
                                            // Date cells are rewritten as dd-MM-yyyy, parsed as
                                            // dd-MM-yyyy first, else under the current culture.
                                            // For example, 5 March 2023 becomes "05-03-2023".
                                            dtTemp.Rows[j][i] = dtvalue.ToString("dd-MM-yyyy");
                                        }

                                    }
                                }
                            }
                            // This break stops the key search after the first key whose label
                            // matches the column.
                            break;
                        }
                    }
                }
            }

            // Runs whether or not earlier passes found errors. Each row is reduced to its
            // non-empty cells joined by commas and compared, ignoring case, with every other row.
            // Blank cells are dropped, so a row of ("A", "") and a row of ("", "A") both reduce to
            // "A" and count as duplicates.
            for (int j = 0; j < dtTemp.Rows.Count; j++)
            {
                bool innerloopbreak = false;
                string strval = string.Empty;
                for (int i = 0; i < dtTemp.Columns.Count; i++)
                {
                    if (!string.IsNullOrEmpty(Convert.ToString(dtTemp.Rows[j][i])))
                    {
                        strval = strval + "," + Convert.ToString(dtTemp.Rows[j][i]);
                    }
                }
                strval = strval.TrimStart(",".ToCharArray());
                // Rows that are wholly blank are never compared.
                if (strval != string.Empty)
                {
                    for (int k = 0; k < dtTemp.Rows.Count; k++)
                    {
                        string strvalInner = string.Empty;
                        // When k equals j, strvalInner stays empty. It cannot match the non-empty
                        // strval, so a row is never compared with itself.
                        if (k != j)
                        {

                            for (int i = 0; i < dtTemp.Columns.Count; i++)
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(dtTemp.Rows[k][i])))
                                {
                                    strvalInner = strvalInner + "," + Convert.ToString(dtTemp.Rows[k][i]);
                                }
                            }
                        }
                        strvalInner = strvalInner.TrimStart(",".ToCharArray());
                        if (strval.ToLower() == strvalInner.ToLower())
                        {
                            // The message quotes the other row's text. For example, rows "X,2023"
                            // and "x,2023" produce "x,2023 combination is already present in
                            // datagrid.". Only the first duplicate found is reported, because both
                            // loops then stop.
                            ValidationErrorTypedValue = ValidationErrorTypedValue + "," + strvalInner + " combination is already present in datagrid.\n";
                            innerloopbreak = true;
                            break;
                        }
                    }
                }
                if (innerloopbreak)
                {
                    break;
                }
            }
            // Removes the comma prefixed to a duplicate message when nothing was recorded before
            // it.
            ValidationErrorTypedValue = ValidationErrorTypedValue.TrimStart(",".ToCharArray());
            return ValidationErrorTypedValue;

        }
        /// <summary>
        /// Returns true if any row other than Rowskip holds LblVal, ignoring case, in the first
        /// column whose Caption equals TypedDim. A Rowskip outside the row range checks every row.
        /// If no column matches, the result is false. LblVal must be non-null because ToLower is
        /// called on it.
        /// </summary>
        public static bool ValidateDuplicateTyepedDomainLabel(System.Data.DataTable dt, string TypedDim, string LblVal, int Rowskip)
        {
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                if (dt.Columns[j].Caption == TypedDim)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i != Rowskip)
                        {
                            string value = Convert.ToString(dt.Rows[i][j]);
                            if (value != null)
                            {
                                if (value.ToLower() == LblVal.ToLower())
                                    return true;
                            }
                        }
                    }
                    break;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a new dictionary whose insertion order follows the order of the #DOM#
        /// placeholders on the sheet. Dimension names read from the sheet that match no key are
        /// left out. When the typed members sit neither on the left nor on the top, the result is
        /// empty.
        /// </summary>
        public static Dictionary<LabelHref, List<LabelHref>> SetDimensionOrderAccordingToLayout(Microsoft.Office.Interop.Excel.Worksheet currWs, ref LayoutDetails lytdet, Dictionary<LabelHref, List<LabelHref>> lstDimDom)
        {
            Dictionary<LabelHref, List<LabelHref>> retDict = new Dictionary<LabelHref, List<LabelHref>>();
            string typeMemberPos = GetTypedDimensionPositionInLayout(currWs, lytdet);
            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();
            if (typeMemberPos == PlaceholderType.Left)
            {
                List<string> dimNames = new List<string>();
                List<Placeholder> dims = lytdet.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left);
                if (dims.Count > 0)
                {
                    foreach (Placeholder ph in dims)
                    {
                        // Left-side placeholders are read at their own column on the layout's top
                        // domain row. The column text and the row number are concatenated into the
                        // cell address.
                        string dimtext = Convert.ToString(currWs.Range[ph.StartCol + lytdet.GetTopDomainRow(), Type.Missing].Value2);
                        if (!string.IsNullOrEmpty(dimtext))
                        {
                            // Header text is split on the dimension/domain separator pattern. The
                            // part after the separator is taken as the href when there is one,
                            // otherwise the whole text is used.
                            string[] splittedstr = Regex.Split(dimtext, DomainElement.S_HycDimDom);
                            if (splittedstr != null)
                            {
                                if (splittedstr.Length > 1)
                                {
                                    dimNames.Add(splittedstr[1]);
                                }
                                else
                                {
                                    dimNames.Add(splittedstr[0]);
                                }
                            }
                        }
                    }
                    // This layout also takes the currency axis, which is appended after the
                    // sheet's dimensions.
                    if (CommonData.IsARIndebtednessLayout1(lytdet))
                    {
                        dimNames.Add(Constant.currencyAxis);
                    }
                    foreach (string dim in dimNames)
                    {
                        // When a dictionary is supplied, its matching entries are copied in layout
                        // order with their member lists. Otherwise each dimension is built from
                        // the taxonomy with an empty member list.
                        if (lstDimDom != null && lstDimDom.Count > 0)
                        {
                            foreach (LabelHref lbl in lstDimDom.Keys)
                            {
                                if (dim == lbl.strHref)
                                {
                                    retDict.Add(lbl, lstDimDom[lbl]);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            LabelHref labelhref = new LabelHref();
                            // The standard XBRL label role supplies the display label stored as
                            // strLabel.
                            string label = tm.GetLabelValue(dim, "http://www.xbrl.org/2003/role/label");
                            labelhref.strHref = dim;
                            labelhref.strLabel = label;
                            TaxonomyLoader.XsdElement xsdel = tm.GetElementDetailByHref(dim);
                            // A dimension counts as typed when its element has a typed domain
                            // reference. Only typed dimensions can be numeric, and the domain's
                            // item type decides this.
                            if (xsdel.TypedDomainRef != null)
                            {
                                labelhref.IsTyped = true;
                                TaxonomyLoader.CustomItemType item = new TaxonomyLoader.CustomItemType();
                                bool IsNumService = IsNumericTypeTypedMember(xsdel.TypedDomainRef, ref item);
                                if (IsNumService)
                                {
                                    labelhref.IsNumeric = true;
                                }
                                else
                                    labelhref.IsNumeric = false;

                            }
                            else
                            {
                                labelhref.IsTyped = false;
                                labelhref.IsNumeric = false;
                            }
                            retDict.Add(labelhref, new List<LabelHref>());
                        }
                    }
                }
            }
            else if (typeMemberPos == PlaceholderType.Top)
            {
                List<string> dimNames = new List<string>();
                List<Placeholder> dims = lytdet.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top);
                if (dims.Count > 0)
                {
                    foreach (Placeholder ph in dims)
                    {
                        // Top-side placeholders are read at the layout's left domain column on the
                        // placeholder's own row. Only texts that pass isValidDim are used.
                        string dimtext = Convert.ToString(currWs.Range[lytdet.GetLeftDomainCol() + ph.StartRow, Type.Missing].Value2);
                        if (!string.IsNullOrEmpty(dimtext))
                        {
                            if (isValidDim(dimtext))
                            {
                                string[] splittedstr = Regex.Split(dimtext, DomainElement.S_HycDimDom);
                                if (splittedstr != null)
                                {
                                    dimNames.Add(splittedstr[1]);
                                }
                            }
                        }
                    }
                    foreach (string dim in dimNames)
                    {
                        // Unlike the left branch, this branch expects lstDimDom to be non-null. It
                        // never builds entries from the taxonomy.
                        foreach (LabelHref lbl in lstDimDom.Keys)
                        {
                            if (dim == lbl.strHref)
                            {
                                retDict.Add(lbl, lstDimDom[lbl]);
                                break;
                            }
                        }
                    }
                }
            }
            return retDict;
        }
        /// <summary>
        /// Reads the sheet cell that holds the typed-domain value for the given href. A vertical
        /// placeholder fixes the column and takes rowNo as the row. A horizontal one fixes the row
        /// and takes col as the column.
        /// </summary>
        public static string GetValueForTypedDomain(Microsoft.Office.Interop.Excel.Worksheet currWs, ref LayoutDetails lyt, string TypedDomHref, int rowNo, string col)
        {
            string value = null;
            Placeholder ph = new Placeholder();
            GetTypedMemberPlaceholder(currWs, lyt, TypedDomHref, ref ph);
            string ret_val = null;
            if (lyt.IsPlaceholderVertical(ph))
            {
                ret_val = Convert.ToString(currWs.get_Range(ph.StartCol + rowNo, Type.Missing).Value2);
            }
            else
            {
                ret_val = Convert.ToString(currWs.get_Range(col + ph.StartRow, Type.Missing).Value2);
            }
            // Empty cells give null rather than an empty string, so callers can test for null
            // alone.
            if (!string.IsNullOrEmpty(ret_val))
            {
                value = ret_val;
            }
            return value;
        }
        #endregion
    }
}
