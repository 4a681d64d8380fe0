using System;

namespace TaxonomyLoader
{
    [Serializable]
    public class LabelArc: IComparable<LabelArc>
    {
        public string ArcRole { get; set; }
        public string To { get; set; }
        public string Title { get; set; }
        public string FromHref { get; set; }
        public string FromLabel { get; set; }
        public string LabelValue { get; set; }
        public string Role { get; set; }
        public string Language { get; set; }
        public string Id { get; set; }
        public bool Use { get; set; }

        public string SourceXsdFile { get; set; }

        /// <summary>
        /// Compares LabelValue one UTF-16 code unit at a time. An empty value sorts after any other
        /// value, and LabelValue must not be null. Equal values return 0, and where one value is a
        /// prefix of the other the shorter sorts first. So "ab" against "abc" gives -1 and "abc"
        /// against "ab" gives 1.
        /// </summary>
        public int CompareTo(LabelArc other)
        {
            if (this == other) return 0;

            string oneThis = this.LabelValue;
            string oneOther = other.LabelValue;

            if (oneThis == "") return oneOther == "" ? 0 : 1;
            if (oneOther == "") return -1;
            int c_this;
            int c_other;
            if (oneThis.Length <= oneOther.Length)
            {
                for (int i = 0;i < oneThis.Length; i++)
                {
                    c_this = Convert.ToInt32(oneThis[i]);
                    c_other = Convert.ToInt32(oneOther[i]);
                    if (c_this < c_other)
                        return -1;
                    if (c_this > c_other)
                        return 1;
                }
            }
            else
            {
                for (int i = 0; i < oneOther.Length; i++)
                {
                    c_this = Convert.ToInt32(oneThis[i]);
                    c_other = Convert.ToInt32(oneOther[i]);
                    if (c_this < c_other)
                        return -1;
                    if (c_this > c_other)
                        return 1;
                }
            }
                return oneThis.Length.CompareTo(oneOther.Length);
        }
    }
}
