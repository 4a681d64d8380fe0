/*
 * Describes one taxonomy element to add to a schema and writes element definitions as XSD text.
 * Properties hold the element's name, kind, data type, period type and balance type, and its
 * labels keyed by role URI. Equality and hashing go through ElHref, which depends only on ElName,
 * while CompareTo orders by StdLabel. Sorting and hashed lookups therefore use different keys.
 * GetElementString turns a list of elements into one xsd:element line each.
 */
namespace iFile.iFileCore.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using TaxonomyLoader;

    public class NewElement : System.IComparable<NewElement>
    {
        private string elType;
        private string elName;
        private Dictionary<string, string> labels;
        private Dictionary<string, string> arabicLabels;
        private string dataType;
        private string periodType;
        private string balanceType;
        private string parentDim;
        private string parentHyc;
        private string contextElementType;

        /// <summary>
        /// GetElementString uses ElType to pick the output form, recognising
        /// "AbstractPrimaryElement", "DomainElement", "HypercubeElement", "DimensionElement" and
        /// "PrimaryElement".
        /// </summary>
        public string ElType { get => elType; set => elType = value; }
        public string ElName { get => elName; set => elName = value; }
        public Dictionary<string, string> Labels { get => labels; set => labels = value; }
        /// <summary>
        /// Scans Labels for the standard label role and returns an empty string when no label has
        /// that role. CompareTo then orders such an element as if its label were empty.
        /// </summary>
        public string StdLabel
        {
            get
            {
                foreach (string key in Labels.Keys)
                {
                    if (key == "http://www.xbrl.org/2003/role/label")
                        return Labels[key];
                }
                return "";
            }
        }
        public Dictionary<string, string> ArabicLabels { get => arabicLabels; set => arabicLabels = value; }
        public string StdArabicLabel
        {
            get
            {
                foreach (string key in ArabicLabels.Keys)
                {
                    if (key == "http://www.xbrl.org/2003/role/label")
                        return ArabicLabels[key];
                }
                return "";
            }
        }

        /// <summary>
        /// The fragment always uses "pref", whatever prefix is passed to GetElementString. Two
        /// elements are therefore equal exactly when their ElName values produce the same text.
        /// </summary>
        public string ElHref
        {
            get
            {
                return ".xsd#pref_" + ElName;
            }
        }
        public string DataType { get => dataType; set => dataType = value; }
        public string PeriodType { get => periodType; set => periodType = value; }
        public string BalanceType { get => balanceType; set => balanceType = value; }
        public string ParentDim { get => parentDim; set => parentDim = value; }
        public string ParentHyc { get => parentHyc; set => parentHyc = value; }
        public string ContextElementType { get => contextElementType; set => contextElementType = value; }

        /// <summary>
        /// Both label dictionaries start empty, so StdLabel and StdArabicLabel can scan them
        /// without a null check.
        /// </summary>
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
            NewElement newElObj = obj as NewElement;
            if (newElObj == null)
                return false;
            if ((object)newElObj == this)
                return true;

            if (newElObj.ElHref == ElHref)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Emits one line per element, in list order, and uses prefix only in the id attribute. For
        /// example, PrimaryElement "Revenue" with prefix "abc", period "duration", the monetary
        /// data type and balance "credit" gives name="Revenue" id="abc_Revenue" and ends with
        /// xbrli:periodType="duration" xbrli:balance="credit" /&gt;.
        /// </summary>
        public static string GetElementString(List<NewElement> newElements,string prefix)
        {
            StringBuilder sb = new StringBuilder();
            foreach (NewElement el in newElements)
            {
                sb.Append("<xsd:element name=\"" + el.ElName + "\" id=\"" + prefix + "_" + el.ElName + "\" type=\"" + XbrlType.GetPrefixType(el.DataType) + "\" substitutionGroup=\"");
                // The abstract kinds all get abstract="true" and a duration period. They differ
                // only in substitution group: the instance item for abstract primary and domain
                // elements, and hypercubeItem or dimensionItem for the other two.
                if (el.ElType == "AbstractPrimaryElement" || el.ElType == "DomainElement")
                {
                    sb.Append(SubstitutionGroupType.GetPrefixItem("http://www.xbrl.org/2003/instance:item"));
                    sb.Append("\" abstract=\"true\" nillable=\"true\" xbrli:periodType=\"duration\" />");
                }
                else if (el.ElType == "HypercubeElement")
                {
                    sb.Append(SubstitutionGroupType.GetPrefixItem("http://xbrl.org/2005/xbrldt:hypercubeItem"));
                    sb.Append("\" abstract=\"true\" nillable=\"true\" xbrli:periodType=\"duration\" />");
                }
                else if (el.ElType == "DimensionElement")
                {
                    sb.Append(SubstitutionGroupType.GetPrefixItem("http://xbrl.org/2005/xbrldt:dimensionItem"));
                    sb.Append("\" abstract=\"true\" nillable=\"true\" xbrli:periodType=\"duration\" />");
                }
                else if (el.ElType == "PrimaryElement")
                {
                    sb.Append(SubstitutionGroupType.GetPrefixItem("http://www.xbrl.org/2003/instance:item"));
                    sb.Append("\" abstract=\"false\" nillable=\"true\" xbrli:periodType=\"" + el.PeriodType);
                    // Balance is written only for monetary items with a non-empty BalanceType;
                    // other data types omit it even when BalanceType is set.
                    if (el.DataType == "http://www.xbrl.org/2003/instance:monetaryItemType" && el.BalanceType != "" && el.BalanceType != null)
                    {
                        sb.Append("\" xbrli:balance=\"" + el.BalanceType);
                    }
                    sb.Append("\" />");
                }
                // Every element line, including the last, ends with the platform newline.
                sb.Append(System.Environment.NewLine);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Orders elements by comparing the UTF-16 code values of their standard labels one
        /// position at a time, so "B" sorts before "a". Reference equality returns 0. When one
        /// label is a prefix of the other, the shorter label sorts first, and equal labels
        /// return 0.
        /// </summary>
        public int CompareTo(NewElement other)
        {
            if (this == other)
                return 0;

            // The loop runs over the shorter label's length, and the two branches differ only in
            // which label bounds it. For example, "Cash" against "cash" stops at index 0 because
            // 67 < 99, and returns -1. A null other throws when its StdLabel is read.
            if (StdLabel.Length <= other.StdLabel.Length)
            {
                for (int i = 0; i < StdLabel.Length; i++)
                {
                    if (Convert.ToInt32(StdLabel[i]) < Convert.ToInt32(other.StdLabel[i]))
                        return -1;
                    if (Convert.ToInt32(StdLabel[i]) > Convert.ToInt32(other.StdLabel[i]))
                        return 1;
                }
            }
            else
            {
                for (int i = 0; i < other.StdLabel.Length; i++)
                {
                    if (Convert.ToInt32(StdLabel[i]) < Convert.ToInt32(other.StdLabel[i]))
                        return -1;
                    if (Convert.ToInt32(StdLabel[i]) > Convert.ToInt32(other.StdLabel[i]))
                        return 1;
                }
            }
            // Reached only when all shared positions match, so "Asset" against "Assets" returns
            // 5.CompareTo(6), which is -1.
            return StdLabel.Length.CompareTo(other.StdLabel.Length);
        }
    }
}
