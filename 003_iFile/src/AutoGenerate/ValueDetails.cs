/*
 * Holds the data for one value: an element id, the value text, its explicit dimension members,
 * scale, unit, a from and to date, and the sheet, row and column it belongs to. It only stores
 * what callers set and does no parsing or checking of its own.
 */
using System.Collections.Generic;
using TaxonomyLoader;

namespace iFile.AutoGenerate
{
    class ValueDetails
    {
        private string m_elementID;
        private string m_value;
        /// <summary>
        /// No list is created here, so ExplMems stays null until a caller assigns one.
        /// </summary>
        private List<ExplicitMember> m_explMems;
        private string m_scale;
        private string m_unit;
        /// <summary>
        /// The period bounds are kept as plain strings. No date parsing or format check happens in
        /// this class.
        /// </summary>
        private string m_fromDate;
        private string m_toDate;
        /// <summary>
        /// RowNo is 0 until it is set, so 0 cannot be told apart from an unset row.
        /// </summary>
        private int m_rowNo;
        /// <summary>
        /// The column is kept as a name string, unlike the numeric row.
        /// </summary>
        private string m_colName;
        private string m_sheetName;

        public string ElementID
        {
            get { return m_elementID; }
            set { m_elementID = value; }
        }
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
        public List<ExplicitMember> ExplMems
        {
            get { return m_explMems; }
            set { m_explMems = value; }
        }
        public string Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }
        public string FromDate
        {
            get { return m_fromDate; }
            set { m_fromDate = value; }
        }
        public string ToDate
        {
            get { return m_toDate; }
            set { m_toDate = value; }
        }
        public int RowNo
        {
            get { return m_rowNo; }
            set { m_rowNo = value; }
        }
        public string ColName
        {
            get { return m_colName; }
            set { m_colName = value; }
        }
        public string SheetName
        {
            get { return m_sheetName; }
            set { m_sheetName = value; }
        }
    }
}
