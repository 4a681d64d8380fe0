/*
 * Keeps the workbook's extension elements in one static list and mirrors that list to a hidden
 * "+Elements" sheet. The first public call loads the list from the sheet row by row, and the
 * getters then filter it by the type string in column B. Add, edit and delete change the list and
 * then rebuild the whole sheet, unprotecting the workbook before the write and protecting it again
 * after. The href helpers merge taxonomy hrefs from TaxonomyManaging with the hrefs of the
 * matching extension elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

using System.Reflection;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    public class NewElementRep
    {
        #region Declarations
        /// <summary>
        /// Static, so every instance shares one list. It is loaded once while it is null, and
        /// nothing here sets it back to null, so later changes made directly in the sheet are not
        /// seen.
        /// </summary>
        private static List<NewElement> NewElements = null;
        #endregion Declarations

        #region Methods
        /// <summary>
        /// Each getter loads the list on first use and returns a new list of the entries whose
        /// ElType equals the given string exactly; an unknown type string yields an empty list.
        /// </summary>
        public List<NewElement> GetPrimaryElements()   //  Returns Extension Primary Elements
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.FindAll(p => p.ElType == "PrimaryElement");
        }

        public List<NewElement> GetAbsPrimaryElements()   //  Returns Extension Abstract Primary Elements
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.FindAll(p => p.ElType == "AbstractPrimaryElement");
        }
        public List<NewElement> GetHypercubeElements()   //  Returns Extension Hypercube Elements
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.FindAll(p => p.ElType == "HypercubeElement");
        }

        public List<NewElement> GetDimensionElements()   //  Returns Extension Dimension Elements
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.FindAll(p => p.ElType == "DimensionElement");
        }

        public List<NewElement> GetDomainElements()   //  Returns Extension Domain Elements
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.FindAll(p => p.ElType == "DomainElement");
        }


        /// <summary>
        /// Compares ParentDim, which is read from column G, with the given href using exact,
        /// case-sensitive string equality.
        /// </summary>
        public List<NewElement> GetDomainElements(string dimHref)   //  Returns Extension Domain Elements by Dimension
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.FindAll(p => (p.ElType == "DomainElement" && p.ParentDim == dimHref));
        }
        /// <summary>
        /// Element names act as the key of the list: the comparison is ordinal and case-sensitive,
        /// so "Cash" and "cash" count as two different names.
        /// </summary>
        public Boolean DoesElementNameExist(string elName)      //  Checks if Element Name exists in List
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            if (NewElements.Find(p => p.ElName == elName) != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// DoesElementNameExist also loads the list, so NewElements is not null by the time Add
        /// runs. A duplicate name returns false and leaves both the list and the sheet unchanged.
        /// Otherwise the element goes to the end of the list and so becomes the last row of the
        /// sheet.
        /// </summary>
        public Boolean AddNewElement(NewElement nel)    //  Adds new New Element to List
        {
            if (DoesElementNameExist(nel.ElName))
            {
                return false;
            }
            else
            {
                NewElements.Add(nel);
                WriteNewElements();     //  Write to Excel
                return true;
            }
        }

        /// <summary>
        /// The element is matched by ElName, so an edit cannot rename it. A name that is not in the
        /// list returns false, and nothing is added or written.
        /// </summary>
        public Boolean EditNewElement(NewElement nel)   //  Edit Existing New Element
        {
            int index;

            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            index = NewElements.FindIndex(p => p.ElName == nel.ElName);
            if (index < 0)
            {
                return false;
            }
            else
            {
                // Removing and inserting at the same index keeps the element's position, and so
                // its row, in the rewritten sheet.
                NewElements.RemoveAt(index);
                NewElements.Insert(index, nel);
                WriteNewElements();     //  Write to Excel
                return true;
            }
        }
        /// <summary>
        /// Removes only the first entry with that name, then rewrites the sheet so that the row
        /// disappears.
        /// </summary>
        public Boolean DeleteNewElement(string elName)     // Delete new Element from List
        {
            int index;

            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            index = NewElements.FindIndex(p => p.ElName == elName);
            if (index < 0)
            {
                return false;
            }
            else
            {
                NewElements.RemoveAt(index);
                WriteNewElements();     //  Write to Excel
                return true;
            }
        }

        /// <summary>
        /// Returns null when no element has the name; if the sheet held duplicate names, only the
        /// first match is returned.
        /// </summary>
        public NewElement GetNewElementDetailsByName(string elName)       //  Returns New Element details by Element Name
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.Find(p => p.ElName == elName);
        }

        /// <summary>
        /// Same lookup as by name, but on ElHref, and it returns null when there is no match.
        /// </summary>
        public NewElement GetNewElementDetailsByHref(string elHref)       //  Returns New Element details by Element Href
        {
            if (NewElements == null)
            {
                NewElements = GetNewElements();
            }
            return NewElements.Find(p => p.ElHref == elHref);
        }

        /// <summary>
        /// Rebuilds the "+Elements" sheet from the list. The sheet is deleted and re-created rather
        /// than cleared, and the new sheet is placed after "+FootnoteTexts" and set very hidden.
        /// List index n goes to row n+1; columns A to D hold name, type, labels and data type, and
        /// columns E to J hold the type-specific values.
        /// </summary>
        private void WriteNewElements()     //  Writes existing Elements to Excel
        {
            string str1, str2;
            Worksheet worksheet;

            // The workbook must be unprotected for the sheet delete and add. Both return paths of
            // this method protect it again with the same code, with the structure locked and the
            // windows not.
            CommonData._WORKBOOK.Unprotect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode));

            // Remembered so it can be selected again at the end, because the sheet work can change
            // which sheet is active.
            worksheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            // Delete and add Elements sheet to get rid of extra rows
            Worksheet basesheetfn = CommonData._WORKBOOK.Sheets["+Elements"] as Worksheet;
            // Alerts are turned off so Excel deletes the sheet without asking for confirmation,
            // and they are turned back on right after.
            CommonData._WORKBOOK.Application.DisplayAlerts = false;

            basesheetfn.Visible = XlSheetVisibility.xlSheetVisible;
            basesheetfn.Delete();
            CommonData._WORKBOOK.Application.DisplayAlerts = true;

            Worksheet fnsheetfn = CommonData._WORKBOOK.Sheets["+FootnoteTexts"] as Worksheet;
            basesheetfn = CommonData._WORKBOOK.Sheets.Add(Missing.Value, fnsheetfn, 1, Missing.Value) as Worksheet;
            basesheetfn.Name = "+Elements";
            basesheetfn.Visible = XlSheetVisibility.xlSheetVeryHidden;

            // With nothing to write, the new sheet stays empty, so a later load stops at row 1 and
            // finds no elements.
            if (NewElements == null || NewElements.Count == 0)
            {
                worksheet.Select(Type.Missing);
                CommonData._WORKBOOK.Protect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode), true, false);
                return;
            }

            for (int i = 0; i < NewElements.Count; i++)
            {
                // Excel rows are 1-based, so list index 0 is written to row 1.
                int y = i + 1;
                basesheetfn.Range["A" + y].Value2 = NewElements[i].ElName;
                basesheetfn.Range["B" + y].Value2 = NewElements[i].ElType;
                str1 = string.Empty;
                // Labels become "key::value" pairs joined by ":::"; for example {"en": "Cash",
                // "de": "Kasse"} gives "en::Cash:::de::Kasse". An element with no labels writes an
                // empty string, and GetNewElements fails on that row when it reads it back.
                foreach (string str in NewElements[i].Labels.Keys)
                {
                    str1 = str1 + str + "::" + NewElements[i].Labels[str];
                    str1 = str1 + ":::";
                }
                // Only the final ":::" separator is removed, so a label value that ends in ':' or
                // is empty keeps its text and its "::" separator.
                if (str1.EndsWith(":::")) str1 = str1.Substring(0, str1.Length - 3);
                basesheetfn.Range["C" + y].Value2 = str1;

                // Arabic labels use the same format in column J and are written only when there is
                // at least one; the reader treats an empty J as no Arabic labels.
                if (NewElements[i].ArabicLabels.Count > 0)
                {
                    str2 = string.Empty;
                    foreach (string str in NewElements[i].ArabicLabels.Keys)
                    {
                        str2 = str2 + str + "::" + NewElements[i].ArabicLabels[str];
                        str2 = str2 + ":::";
                    }
                    if (str2.EndsWith(":::")) str2 = str2.Substring(0, str2.Length - 3);
                    basesheetfn.Range["J" + y].Value2 = str2;
                }


                basesheetfn.Range["D" + y].Value2 = NewElements[i].DataType;
                // Only the columns for the element's own type are filled. Because the sheet is
                // new, the other columns stay empty.
                if (NewElements[i].ElType == "PrimaryElement")
                {
                    basesheetfn.Range["E" + y].Value2 = NewElements[i].PeriodType;
                    basesheetfn.Range["F" + y].Value2 = NewElements[i].BalanceType;
                }
                else if (NewElements[i].ElType == "DomainElement")
                {
                    basesheetfn.Range["G" + y].Value2 = NewElements[i].ParentDim;
                    basesheetfn.Range["H" + y].Value2 = NewElements[i].ParentHyc;
                }
                else if (NewElements[i].ElType == "HypercubeElement")
                {
                    basesheetfn.Range["I" + y].Value2 = NewElements[i].ContextElementType;
                }
            }

            // Select the Active Sheet
            worksheet.Select(Type.Missing);

            CommonData._WORKBOOK.Protect(CommonData.SecureStringToString(CommonData._PROJECTCONFIG.SecurityCode), true, false);
        }

        private List<NewElement> GetNewElements()     //  Reads and returns Elements from Excel
        {
            // This assigns the static cache directly as well as returning it, so a row that fails
            // is left out of the cache.
            NewElements = new List<NewElement>();
            Worksheet basesheet = CommonData._WORKBOOK.Sheets["+Elements"] as Worksheet;

            // Reads down from row 1 and stops at the first row whose column A is empty, or after
            // row 65535. Rows below such a gap are never read.
            for (int i = 1; i <= 65535; ++i)
            {
                if (basesheet.Range["A" + i].Value2 == null)
                {
                    break;
                }
                else
                {
                    // Any failure in a row shows the row number and the message, then moves on to
                    // the next row. For example, an empty required cell gives a null Value2, or a
                    // label without "::" leaves lbls[1] out of range.
                    try
                    {
                        NewElement nel = new NewElement();
                        nel.ElName = basesheet.Range["A" + i].Value2.ToString();
                        nel.ElType = basesheet.Range["B" + i].Value2.ToString();

                        // Labels are stored as "key::value" pairs joined by ":::". A key or value
                        // that itself contains "::" splits into more parts than expected, and a
                        // repeated key makes Dictionary.Add throw, which skips this row.
                        string[] arrLabels = System.Text.RegularExpressions.Regex.Split(basesheet.Range["C" + i].Value2.ToString(), ":::");

                        Dictionary<string, string> dctLabels = new Dictionary<string, string>();

                        foreach (string lbl in arrLabels)
                        {
                            string[] lbls = System.Text.RegularExpressions.Regex.Split(lbl, "::");
                            dctLabels.Add(lbls[0], lbls[1]);
                        }
                        nel.Labels = dctLabels;

                        // Column J is optional; when it is empty, ArabicLabels keeps whatever
                        // value NewElement gives it by default.
                        if (basesheet.Range["J" + i].Value2 != null)
                        {
                            arrLabels = System.Text.RegularExpressions.Regex.Split(basesheet.Range["J" + i].Value2.ToString(), ":::");

                            dctLabels = new Dictionary<string, string>();

                            foreach (string lbl in arrLabels)
                            {
                                string[] lbls = System.Text.RegularExpressions.Regex.Split(lbl, "::");
                                dctLabels.Add(lbls[0], lbls[1]);
                            }
                            nel.ArabicLabels = dctLabels;
                        }
                        
                        nel.DataType = basesheet.Range["D" + i].Value2.ToString();

                        if (nel.ElType == "PrimaryElement")
                        {
                            nel.PeriodType = basesheet.Range["E" + i].Value2.ToString();
                            // BalanceType is read back only for the monetary item data type, so a
                            // value in column F for any other data type is not loaded.
                            if (nel.DataType == "http://www.xbrl.org/2003/instance:monetaryItemType" && basesheet.Range["F" + i].Value2 != null)
                            {
                                nel.BalanceType = basesheet.Range["F" + i].Value2.ToString();
                            }
                        }
                        else if (nel.ElType == "DomainElement")
                        {
                            // Column G is required for domain elements; column H is optional and
                            // is read only when it is filled.
                            nel.ParentDim = basesheet.Range["G" + i].Value2.ToString();
                            if (basesheet.Range["H" + i].Value2 != null)
                            {
                                nel.ParentHyc = basesheet.Range["H" + i].Value2.ToString();
                            }
                        }
                        else if (nel.ElType == "HypercubeElement")
                        {
                            nel.ContextElementType = basesheet.Range["I" + i].Value2.ToString();
                        }

                        NewElements.Add(nel);
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("GetNewElements :" + i + Environment.NewLine + e.Message);
                        continue;
                    }
                }
            }
            return NewElements;
        }

        #region TLHrefs
        /// <summary>
        /// Appends the hrefs of the extension dimension elements to the list returned by
        /// TaxonomyManaging and sorts the result with the default string comparer. An href found in
        /// both sources is kept twice.
        /// </summary>
        public List<string> GetAllDimensionHrefs()
        {
            TaxonomyManaging tm = new TaxonomyManaging();

            List<string> dimHrefs = tm.GetAllDimensionElements();

            List<NewElement> dimNew = GetDimensionElements();

            foreach (NewElement dim in dimNew)
            {
                dimHrefs.Add(dim.ElHref);
            }

            dimHrefs.Sort();      // Sort before Return

            return dimHrefs;
        }
        /// <summary>
        /// Same merge and sort as for dimensions, but for hypercube hrefs.
        /// </summary>
        public List<string> GetAllHypercubeHrefs()
        {
            TaxonomyManaging tm = new TaxonomyManaging();

            List<string> hycHrefs = tm.GetAllHypercubeElements();

            List<NewElement> hycNew = GetHypercubeElements();

            foreach (NewElement hyc in hycNew)
            {
                hycHrefs.Add(hyc.ElHref);
            }

            hycHrefs.Sort();

            return hycHrefs;
        }
        /// <summary>
        /// Same merge and sort, but for abstract primary element hrefs.
        /// </summary>
        public List<string> GetAllAbsPrimEls()
        {
            TaxonomyManaging tm = new TaxonomyManaging();

            List<string> absPEHrefs = tm.GetAllAbstractPrimaryElements();

            List<NewElement> absPENew = GetAbsPrimaryElements();

            foreach (NewElement absPE in absPENew)
            {
                absPEHrefs.Add(absPE.ElHref);
            }

            absPEHrefs.Sort();

            return absPEHrefs;
        }

        /// <summary>
        /// Same merge and sort, but for primary element hrefs.
        /// </summary>
        public List<string> GetAllPrimaryEls()
        {
            TaxonomyManaging tm = new TaxonomyManaging();

            List<string> PEHrefs = tm.GetAllPrimaryElements();

            List<NewElement> PENew = GetPrimaryElements();

            foreach (NewElement PE in PENew)
            {
                PEHrefs.Add(PE.ElHref);
            }

            PEHrefs.Sort();

            return PEHrefs;
        }
        #endregion
        #endregion Methods
    }
}
