/*
 * Keeps user-added taxonomy elements in a very hidden "+Elements" worksheet and turns them into
 * xsd:element markup. NewElementRep loads the rows into a static list shared by all its instances
 * on the first call that needs them, filters that list by the ElementType string constants, and
 * rewrites the whole sheet from the list after each add, edit or delete. NewElement holds one row:
 * name, type, English and Arabic labels keyed by role URI, and type-specific fields. Its identity
 * for Equals and hashing is the href built from its name, and its sort order comes from its
 * standard label. The GetAll*Hrefs methods merge these hrefs with those returned by
 * TaxonomyManaging.
 */
using System.Text;
using System.Web;
using TaxonomyLoader;
using System;
using System.Data;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using iFile.Classes;
using SubstitutionGroupType = iFile.iFileCore.Classes.SubstitutionGroupType;

namespace iFile.TaxonomyViewer
{
    /// <summary>
    /// One user-defined element as stored in one row of the "+Elements" sheet. ElType decides which
    /// of the type-specific fields (PeriodType, BalanceType, ParentDim, ParentHyc,
    /// ContextElementType) are written and read. Sorting a List&lt;NewElement&gt; orders it by
    /// standard label through CompareTo.
    /// </summary>
    public class NewElement: IComparable<NewElement>
    {
        /// <summary>
        /// Holds one of the ElementType constants. GetElementString and the sheet reader and writer
        /// branch on it by string equality, so any other value gets none of the type-specific
        /// handling.
        /// </summary>
        string elType;
        string elName;
        /// <summary>
        /// Maps a label role URI to its label text. The constructor starts both label maps empty,
        /// and the sheet reader replaces this one with a fresh dictionary for each row.
        /// </summary>
        Dictionary<string, string> labels;
        Dictionary<string, string> arabicLabels;
        string dataType;
        string periodType;
        string balanceType;
        string parentDim;
        string parentHyc;
        string contextElementType;

        public string ElType { get => elType; set => elType = value; }
        public string ElName { get => elName; set => elName = value; }
        public Dictionary<string, string> Labels { get => labels; set => labels = value; }
        /// <summary>
        /// Returns the text under the standard label role, or an empty string when the map has no
        /// such key. CompareTo sorts by this value, so an element with no standard label sorts
        /// before any labeled one.
        /// </summary>
        public string StdLabel { get
            {
                foreach(string key in Labels.Keys)
                {
                    if(key == "http://www.xbrl.org/2003/role/label")
                    {
                        return Labels[key];
                    }
                }
                return "";
            }
        }
        public Dictionary<string, string> ArabicLabels { get => arabicLabels; set => arabicLabels = value; }
        /// <summary>
        /// Does the same lookup as StdLabel over the Arabic map. For an element loaded without
        /// column J it returns an empty string, because the constructor's empty map is kept.
        /// </summary>
        public string StdArabicLabel
        {
            get
            {
                foreach (string key in ArabicLabels.Keys)
                {
                    if (key == "http://www.xbrl.org/2003/role/label")
                    {
                        return ArabicLabels[key];
                    }
                }
                return "";
            }
        }
        /// <summary>
        /// Built from the name alone: ElName "Revenue" gives ".xsd#pref_Revenue". Equals,
        /// GetHashCode and the href lookups all rely on it, so two elements with the same name
        /// count as equal whatever their other fields.
        /// </summary>
        public string ElHref { get { return ".xsd#pref_" + ElName; } }
        public string DataType { get => dataType; set => dataType = value; }
        public string PeriodType { get => periodType; set => periodType = value; }
        public string BalanceType { get => balanceType; set => balanceType = value; }
        public string ParentDim { get => parentDim; set => parentDim = value; }
        public string ParentHyc { get => parentHyc; set => parentHyc = value; }
        public string ContextElementType { get => contextElementType; set => contextElementType = value; }

        public NewElement()
        {
            Labels = new Dictionary<string, string>();
            ArabicLabels = new Dictionary<string, string>();
        }

        /// <summary>
        /// Hash code derived from ElHref, consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ElHref.GetHashCode();
        }

        /// <summary>
        /// Equals and GetHashCode both depend only on ElHref, so hashed collections treat equal
        /// elements as the same key.
        /// </summary>
        public override bool Equals(object obj)
        {
            NewElement other = obj as NewElement;
            if (other == null)
                return false;
            else
            {
                // Checks reference identity first; otherwise the names decide through ElHref.
                if (other == this)
                    return true;
                else
                {
                    if (other.ElHref == this.ElHref)
                        return true;
                    else
                        return false;
                }
            }
        }

        /// <summary>
        /// Emits one xsd:element line per element, with id prefix + "_" + name and the data type
        /// passed through XbrlType.GetPrefixType. Abstract primary and domain elements take the
        /// instance item substitution group, and hypercubes and dimensions take the xbrldt groups.
        /// Those four kinds are abstract with a fixed duration period type, while a primary element
        /// is concrete and uses its own PeriodType.
        /// </summary>
        public static string GetElementString(List<NewElement> newElements, string prefix)
        {
            StringBuilder sbElements = new StringBuilder();
            foreach(NewElement newEl in newElements)
            {
                sbElements.Append("<xsd:element name=\"" + newEl.ElName + "\" id=\"" + prefix + "_" + newEl.ElName
                    + "\" type=\"" + XbrlType.GetPrefixType(newEl.DataType) + "\" substitutionGroup=\"");
                if (newEl.ElType == ElementType.AbstractPrimaryElement || newEl.ElType == ElementType.DomainElement)
                {
                    sbElements.Append(SubstitutionGroupType.GetPrefixItem("http://www.xbrl.org/2003/instance:item"));
                    sbElements.Append("\" abstract=\"true\" nillable=\"true\" xbrli:periodType=\"duration\" />");
                }
                else if (newEl.ElType == ElementType.HypercubeElement)
                {
                    sbElements.Append(SubstitutionGroupType.GetPrefixItem("http://xbrl.org/2005/xbrldt:hypercubeItem"));
                    sbElements.Append("\" abstract=\"true\" nillable=\"true\" xbrli:periodType=\"duration\" />");
                }
                else if (newEl.ElType == ElementType.DimensionElement)
                {
                    sbElements.Append(SubstitutionGroupType.GetPrefixItem("http://xbrl.org/2005/xbrldt:dimensionItem"));
                    sbElements.Append("\" abstract=\"true\" nillable=\"true\" xbrli:periodType=\"duration\" />");
                }
                else if (newEl.ElType == ElementType.PrimaryElement)
                {
                    sbElements.Append(SubstitutionGroupType.GetPrefixItem("http://www.xbrl.org/2003/instance:item"));
                    sbElements.Append("\" abstract=\"false\" nillable=\"true\" xbrli:periodType=\"");
                    sbElements.Append(newEl.PeriodType);
                    // The balance attribute is written only for monetary items with a non-empty
                    // BalanceType. A monetaryItemType element with BalanceType "credit" ends with
                    // xbrli:balance="credit" />, while a string item gets no balance attribute.
                    if (newEl.DataType == "http://www.xbrl.org/2003/instance:monetaryItemType")
                    {
                        if (newEl.BalanceType != "" && newEl.BalanceType != null)
                        {
                            sbElements.Append("\" xbrli:balance=\"");
                            sbElements.Append(newEl.BalanceType);
                        }
                    }
                    sbElements.Append("\" />");
                }
                sbElements.Append(Environment.NewLine);
            }
            return sbElements.ToString();
        }

         /// <summary>
         /// Builds display lines of the form short role name, two spaces, colon, space, label text,
         /// one per English label in the map's enumeration order. GetLabelDict reverses this
         /// format. A null map gives an empty list.
         /// </summary>
         public List<string> GetShortLabelLabelRole()
         {
             List<string> lsttemp = new List<string>();
             if (Labels != null)
             {
                 string text;
                 foreach (string labelRole in Labels.Keys)
                 {
                     text = LabelRole.GetShortFromLabelRole(labelRole);
                     text += "  : ";
                     text += Labels[labelRole];
                     lsttemp.Add(text);
                 }
             }
             return lsttemp;
         }
         
         /// <summary>
         /// Uses the same line format as GetShortLabelLabelRole, built from the Arabic labels.
         /// </summary>
         public List<string> GetShortLabelLabelRoleArabic()
         {
             List<string> lsttemp = new List<string>();
             if (ArabicLabels != null)
             {
                 string text;
                 foreach (KeyValuePair<string, string> kvp in ArabicLabels)
                 {
                     text = LabelRole.GetShortFromLabelRole(kvp.Key);
                     text += "  : ";
                     text += ArabicLabels[kvp.Key];
                     lsttemp.Add(text);
                 }
             }
             return lsttemp;
         }

         /// <summary>
         /// Parses lines made by GetShortLabelLabelRole back into a role-URI map, turning each
         /// short name back into a URI through LabelRole.GetLabelRoleFromShort. A null or empty
         /// list returns null, not an empty map. Each line must contain the "  : " separator, and
         /// two lines with the same role make Dictionary.Add throw.
         /// </summary>
         public static Dictionary<string, string> GetLabelDict(List<string> list)
         {
             if (list == null || list.Count == 0)
                 return null;
             Dictionary<string, string> dic = new Dictionary<string, string>();
             string[] lbl;
             string role;
             foreach (string txt in list)
             {
                 // Regex.Split cuts at every occurrence, so a line containing the separator twice
                 // keeps only the text between the first and second separator as the label.
                 lbl = Regex.Split(txt, "  : ");
                 role = LabelRole.GetLabelRoleFromShort(lbl[0]);
                 dic.Add(role, lbl[1]);
             }
             return dic;
         }

        /// <summary>
        /// Compares standard labels by character code over the shared prefix. When one label is a
        /// prefix of the other, the shorter sorts first; equal labels compare as 0.
        /// </summary>
        public int CompareTo(NewElement other)
        {
            // Reference equality short-circuits to 0; any other pair is compared through StdLabel.
            if (other == this)
                return 0;
            else
            {
                string thisLabel = this.StdLabel;
                string otherLabel = other.StdLabel;
             
                // The loop runs over the shorter label's length so both indexes stay in range.
                // Only when that whole prefix matches does the length comparison at the end
                // decide.
                if (thisLabel.Length <= otherLabel.Length)
                {
                    for (int i = 0; i < thisLabel.Length; i++)
                    {
                        // Characters are compared by UTF-16 code value, not by culture, so "Zinc"
                        // sorts before "apple" because 'Z' is 90 and 'a' is 97.
                        int thisLabelInt = Convert.ToInt32(thisLabel[i]);
                        int otherLabelInt = Convert.ToInt32(otherLabel[i]);
                        if (thisLabelInt < otherLabelInt)
                            return -1;
                        if (thisLabelInt > otherLabelInt)
                            return 1;
                    }
                }
                else
                {
                    for (int i = 0; i < otherLabel.Length; i++)
                    {
                        int thisLabelInt = Convert.ToInt32(thisLabel[i]);
                        int otherLabelInt = Convert.ToInt32(otherLabel[i]);
                        if (thisLabelInt < otherLabelInt)
                            return -1;
                        if (thisLabelInt > otherLabelInt)
                            return 1;
                    }
                }
                // Example: "Cash" against "Cash flow" matches on all four characters, then 4
                // compared with 9 gives a negative result, so "Cash" sorts first.
                return thisLabel.Length.CompareTo(otherLabel.Length);
            }

        }
    }

    /// <summary>
    /// Repository over the "+Elements" sheet. Each method that reads the list loads it first when
    /// the static cache is null. The first such call on any instance reads the sheet, and later
    /// calls on any instance work from memory. Add, edit and delete change the list and then
    /// rewrite the sheet.
    /// </summary>
    public class NewElementRep
    {
        /// <summary>
        /// Static, so it is shared by every instance. Nothing in this class sets it back to null,
        /// so changes made to the sheet by other means after loading are not seen here.
        /// </summary>
        static List<NewElement> NewElements = null;

        public List<NewElement> GetPrimaryElements()
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            // FindAll returns a new list, so callers may reorder it without touching the cache,
            // but the NewElement objects in it are the cached ones.
            List<NewElement> lst = NewElements.FindAll(p => p.ElType == ElementType.PrimaryElement);
            return lst;
        }

        public List<NewElement> GetAbsPrimaryElements()
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            List<NewElement> lst = NewElements.FindAll(p => p.ElType == ElementType.AbstractPrimaryElement);
            return lst;
        }

        public List<NewElement> GetHypercubeElements()
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            List<NewElement> lst = NewElements.FindAll(p => p.ElType == ElementType.HypercubeElement);
            return lst;
        }

        public List<NewElement> GetDimensionElements()
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            List<NewElement> lst = NewElements.FindAll(p => p.ElType == ElementType.DimensionElement);
            return lst;
        }

        public List<NewElement> GetDomainElements()
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            List<NewElement> lst = NewElements.FindAll(p => p.ElType == ElementType.DomainElement);
            return lst;
        }

        public List<NewElement> GetDomainElements(string dimHref)
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            // Keeps domain members whose ParentDim equals dimHref exactly, as the value was stored
            // in column G.
            List<NewElement> lst = NewElements.FindAll(p => p.ElType == ElementType.DomainElement && p.ParentDim == dimHref);
            return lst;
        }

        public bool DoesElementNameExist(string elName)
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            // Names are compared ordinally and case-sensitively, so "Revenue" and "revenue" count
            // as different names.
            if (NewElements.Find(p => p.ElName == elName) != null)
                return true;
            else
                return false;
        }

        public bool AddNewElement(NewElement nel)
        {
            // DoesElementNameExist also loads the cache, which is why NewElements needs no null
            // check before the Add below. The new element is appended, so it becomes the last row
            // of the sheet.
            if (DoesElementNameExist(nel.ElName))
                return false;
            else
            {
                NewElements.Add(nel);
                WriteNewElements();
                return true;
            }
        }

        public bool EditNewElement(NewElement nel)
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            // Looks up the element by the incoming element's name and swaps it in at the same
            // index, which keeps the row order. Without a match it returns false without writing.
            int index = NewElements.FindIndex(p => p.ElName == nel.ElName);
            if (index < 0)
                return false;
            else
            {
                NewElements.RemoveAt(index);
                NewElements.Insert(index, nel);
                WriteNewElements();
                return true;
            }
        }

        public bool DeleteNewElement(string elName)
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            // Removes only the first element with that name and rewrites the sheet. False means
            // nothing changed and nothing was written.
            int index = NewElements.FindIndex(p => p.ElName == elName);
            if (index < 0)
                return false;
            else
            {
                NewElements.RemoveAt(index);
                WriteNewElements();
                return true;
            }
        }

        public NewElement GetNewElementDetailsByName(string elName)
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            // Returns null when no element has that name.
            return NewElements.Find(p => p.ElName == elName);
        }

        public NewElement GetNewElementDetailsByHref(string elHref)
        {
            if (NewElements == null)
                NewElements = GetNewElements();
            // Returns null when no element has that href.
            return NewElements.Find(p => p.ElHref == elHref);
        }

        public string GetNewElementLabelValue(string elHref, string labelRole)
        {
            if (labelRole == "" || labelRole == null)
                labelRole = "http://www.xbrl.org/2003/role/label";
            // Loads NewElements on first use.
            // Only the element whose href matches elHref is searched for the role. When it does
            // not have the role, the href itself is returned.
            if (NewElements == null)
                NewElements = GetNewElements();
            foreach(NewElement newEl in NewElements)
            {
                if (newEl.ElHref != elHref)
                    continue;
                foreach(string role in newEl.Labels.Keys)
                {
                    if(role == labelRole)
                    {
                        return newEl.Labels[role];
                    }
                }
            }
            // Also reached when no element has this href.
            return elHref;
        }

        /// <summary>
        /// Rewrites the sheet wholesale. It deletes "+Elements", adds a fresh sheet under the same
        /// name right after "+FootnoteTexts", and writes one row per element in list order starting
        /// at row 1. Both sheets must exist when this runs.
        /// </summary>
        void WriteNewElements()
        {
            // The workbook is unprotected for the rewrite and protected again at the end, also on
            // the early return for an empty list.
            CommonData._WORKBOOK.Unprotect(CommonData._PROJECTCONFIG.SecurityCode);
            Worksheet curSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
            Worksheet newElementsSheet = CommonData._WORKBOOK.Sheets["+Elements"] as Worksheet;
            // Alerts are off only around Delete, so Excel does not ask the user to confirm
            // deleting the sheet.
            CommonData._WORKBOOK.Application.DisplayAlerts = false;
            newElementsSheet.Visible = XlSheetVisibility.xlSheetVisible;
            newElementsSheet.Delete();
            CommonData._WORKBOOK.Application.DisplayAlerts = true;
            Worksheet footnoteSheet = CommonData._WORKBOOK.Sheets["+FootnoteTexts"] as Worksheet;
            // With the After argument set to the footnote sheet and Count 1, Sheets.Add places
            // exactly one new sheet directly after it. Adding a sheet activates it, which is why
            // the previously active sheet is selected again before returning.
            newElementsSheet = CommonData._WORKBOOK.Sheets.Add(Type.Missing, footnoteSheet, 1, Type.Missing) as Worksheet;

            newElementsSheet.Name = "+Elements";
            // A very hidden sheet cannot be unhidden from Excel's user interface, only from code.
            newElementsSheet.Visible = XlSheetVisibility.xlSheetVeryHidden;
            if (NewElements == null || NewElements.Count == 0)
            {
                curSheet.Select(Type.Missing);
                CommonData._WORKBOOK.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, false);
                return;
            }
            for (int i = 0; i < NewElements.Count; i++)
            {
                int index = i + 1;

                newElementsSheet.Range["A" + index, Type.Missing].Value2 = NewElements[i].ElName;
                newElementsSheet.Range["B" + index, Type.Missing].Value2 = NewElements[i].ElType;
                // Labels are packed as role::text entries joined by :::, so two roles give
                // "roleA::Cash:::roleB::Cash at bank".
                string labels = string.Empty;
                foreach (string role in NewElements[i].Labels.Keys)
                {
                    labels += role + "::" + NewElements[i].Labels[role];
                    labels += ":::";
                }
                // Only the final ":::" separator is removed, so a label value that ends in ':' or
                // is empty keeps its text and its "::" separator.
                if (labels.EndsWith(":::")) labels = labels.Substring(0, labels.Length - 3);
                newElementsSheet.Range["C" + index, Type.Missing].Value2 = labels;

                // Column J is left empty when there are no Arabic labels, and the reader then
                // keeps the constructor's empty map.
                if (NewElements[i].ArabicLabels.Count > 0)
                {
                    string ArabicLabels = string.Empty;
                    string role;
                    foreach (string k in NewElements[i].ArabicLabels.Keys)
                    {
                        role = k;
                        ArabicLabels += role + "::" + NewElements[i].ArabicLabels[role];
                        ArabicLabels += ":::";
                    }
                    if (ArabicLabels.EndsWith(":::")) ArabicLabels = ArabicLabels.Substring(0, ArabicLabels.Length - 3);
                    newElementsSheet.Range["J" + index, Type.Missing].Value2 = ArabicLabels;
                }

                newElementsSheet.Range["D" + index, Type.Missing].Value2 = NewElements[i].DataType;
                if (NewElements[i].ElType == ElementType.PrimaryElement)
                {
                    newElementsSheet.Range["E" + index, Type.Missing].Value2 = NewElements[i].PeriodType;
                    newElementsSheet.Range["F" + index, Type.Missing].Value2 = NewElements[i].BalanceType;
                }
                else if (NewElements[i].ElType == ElementType.DomainElement)
                {
                    newElementsSheet.Range["G" + index, Type.Missing].Value2 = NewElements[i].ParentDim;
                    newElementsSheet.Range["H" + index, Type.Missing].Value2 = NewElements[i].ParentHyc;
                }
                else if (NewElements[i].ElType == ElementType.HypercubeElement)
                {
                    newElementsSheet.Range["I" + index, Type.Missing].Value2 = NewElements[i].ContextElementType;
                }
            }

            curSheet.Select(Type.Missing);
            CommonData._WORKBOOK.Protect(CommonData._PROJECTCONFIG.SecurityCode, true, false);
        }

        /// <summary>
        /// Rebuilds the cache from row 1 downward. It stops at the first row whose column A is
        /// empty, or after row 65535, so rows after a gap are not loaded. The static field is
        /// assigned here as well as by the callers that store the return value.
        /// </summary>
        List<NewElement> GetNewElements()
        {
            NewElements = new List<NewElement>();
            Worksheet newElementsSheet = CommonData._WORKBOOK.Sheets["+Elements"] as Worksheet;
            int i = 1;
            for (i = 1; i <= 65535; i++)
            {
                if (newElementsSheet.Range["A" + i, Type.Missing].Value2 != null)
                {
                    try
                    {
                        NewElement newEl = new NewElement();
                        newEl.ElName = newElementsSheet.Range["A" + i, Type.Missing].Value2.ToString();
                        newEl.ElType = newElementsSheet.Range["B" + i, Type.Missing].Value2.ToString();

                        // An empty column C gives an element with no labels.
                        object cLabels = newElementsSheet.Range["C" + i, Type.Missing].Value2;
                        // Each :::-separated entry is split again on ::, with the part before
                        // taken as the role and the part after as the text. An entry without ::
                        // throws and sends the row to the catch below, and so does a repeated
                        // role.
                        string[] allLabels = cLabels == null ? new string[0] : Regex.Split(cLabels.ToString(),
                            ":::");
                        Dictionary<string, string> dicLabels = new Dictionary<string, string>();
                        string[] splits;
                        foreach (string str in allLabels)
                        {
                            splits = Regex.Split(str, "::");
                            dicLabels.Add(splits[0], splits[1]);
                        }
                        newEl.Labels = dicLabels;

                        if (newElementsSheet.Range["J" + i, Type.Missing].Value2 != null)
                        {
                            allLabels = Regex.Split(newElementsSheet.Range["J" + i, Type.Missing].Value2.ToString(), ":::");
                            dicLabels = new Dictionary<string, string>();
                            foreach (var str in allLabels)
                            {
                                splits = Regex.Split(str, "::");
                                dicLabels.Add(splits[0], splits[1]);
                            }
                            newEl.ArabicLabels = dicLabels;
                        }

                        // Column D is required on every row: a null cell throws on ToString and
                        // the row is skipped.
                        newEl.DataType = newElementsSheet.Range["D" + i, Type.Missing].Value2.ToString();
                        if (newEl.ElType == ElementType.PrimaryElement)
                        {
                            newEl.PeriodType = newElementsSheet.Range["E" + i, Type.Missing].Value2.ToString();
                            // Balance is read only for monetary primary elements with a value in
                            // F. Otherwise BalanceType stays null, which GetElementString treats
                            // the same as empty.
                            if (newEl.DataType == "http://www.xbrl.org/2003/instance:monetaryItemType"
                                && newElementsSheet.Range["F" + i, Type.Missing].Value2 != null)
                                newEl.BalanceType = newElementsSheet.Range["F" + i, Type.Missing].Value2.ToString();
                        }
                        else if (newEl.ElType == ElementType.DomainElement)
                        {
                            // Domain elements require column G, while H is optional.
                            newEl.ParentDim = newElementsSheet.Range["G" + i, Type.Missing].Value2.ToString();
                            if (newElementsSheet.Range["H" + i, Type.Missing].Value2 != null)
                                newEl.ParentHyc = newElementsSheet.Range["H" + i, Type.Missing].Value2.ToString();
                        }
                        else if (newEl.ElType == ElementType.HypercubeElement)
                        {
                            newEl.ContextElementType = newElementsSheet.Range["I" + i, Type.Missing].Value2.ToString();
                        }
                        NewElements.Add(newEl);
                    }
                    catch (Exception ex)
                    {
                        // On any bad row the user sees its number, and that row is skipped;
                        // loading goes on with the rows after it.
                        System.Windows.Forms.MessageBox.Show("GetNewElements :" + i + Environment.NewLine + ex.Message);
                        continue;
                    }
                }
                else
                {
                    break;
                }
            }
            return NewElements;
        }

        /// <summary>
        /// Builds an element name from a label by keeping only ASCII letters, digits and hyphens,
        /// and dropping everything else, spaces and Arabic letters included. "Net profit (loss) -
        /// 2" gives "Netprofitloss-2". The position-0 check appends a letter and skips the second
        /// test. Any other first character goes through the same test as the rest, so a leading
        /// digit or hyphen is kept.
        /// </summary>
        public static string GetNameFromLabel(string label)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < label.Length; i++)
            {
                int asc = label[i];
                if (i == 0)
                {
                    if ((asc >= 65 && asc <= 90) || (asc >= 97 && asc <= 122))
                    {
                        sb.Append(label[i]);
                        continue;
                    }
                }

                if ((asc >= 65 && asc <= 90) || (asc >= 97 && asc <= 122) ||
                    (asc >= 48 && asc <= 57) || (asc == 45))
                {
                    sb.Append(label[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Combines the dimension hrefs from TaxonomyManaging with the hrefs of user-defined
        /// dimensions and sorts the result with the default string comparer. Duplicates are not
        /// removed.
        /// </summary>
        public List<string> GetAllDimensionHrefs()
        {
            TaxonomyManaging taxMan = new TaxonomyManaging();
            List<string> dims = taxMan.GetAllDimensionElements();
            List<NewElement> listDims = GetDimensionElements();
            foreach (NewElement newEl in listDims)
            {
                dims.Add(newEl.ElHref);
            }

            dims.Sort();
            return dims;
        }

        /// <summary>
        /// Does the same merge and sort as GetAllDimensionHrefs, for hypercubes.
        /// </summary>
        public List<string> GetAllHypercubeHrefs()
        {
            TaxonomyManaging taxMan = new TaxonomyManaging();
            List<string> hypercubes = taxMan.GetAllHypercubeElements();
            List<NewElement> listHypercubes = GetHypercubeElements();
            foreach (NewElement newEl in listHypercubes)
            {
                hypercubes.Add(newEl.ElHref);
            }

            hypercubes.Sort();
            return hypercubes;
        }

        /// <summary>
        /// Does the same merge and sort as GetAllDimensionHrefs, for abstract primary elements.
        /// </summary>
        public List<string> GetAllAbsPrimEls()
        {
            TaxonomyManaging taxMan = new TaxonomyManaging();
            List<string> absPrimEls = taxMan.GetAllAbstractPrimaryElements();
            List<NewElement> listAbsPrimEls = GetAbsPrimaryElements();
            foreach (NewElement newEl in listAbsPrimEls)
            {
                absPrimEls.Add(newEl.ElHref);
            }

            absPrimEls.Sort();
            return absPrimEls;
        }

        /// <summary>
        /// Does the same merge and sort as GetAllDimensionHrefs, for concrete primary elements.
        /// </summary>
        public List<string> GetAllPrimaryEls()
        {
            TaxonomyManaging taxMan = new TaxonomyManaging();
            List<string> primEls = taxMan.GetAllPrimaryElements();
            List<NewElement> listPrimEls = GetPrimaryElements();
            foreach (NewElement newEl in listPrimEls)
            {
                primEls.Add(newEl.ElHref);
            }
            primEls.Sort();
            return primEls;
        }
    }

    /// <summary>
    /// The element type strings stored in column B of the sheet and compared by NewElement and
    /// NewElementRep. Changing a value would stop rows written with the old value from matching any
    /// type branch.
    /// </summary>
    public static class ElementType
    {
        public const string PrimaryElement = "PrimaryElement";
        public const string AbstractPrimaryElement = "AbstractPrimaryElement";
        public const string HypercubeElement = "HypercubeElement";
        public const string DimensionElement = "DimensionElement";
        public const string DomainElement = "DomainElement";

        /// <summary>
        /// Returns a new list on each call, in a fixed order with primary elements first.
        /// </summary>
        public static List<string> GetElementTypes()
        {
            List<string> lst = new List<string>() { PrimaryElement, AbstractPrimaryElement, HypercubeElement, DimensionElement, DomainElement };
            return lst;
        }
    }
}
