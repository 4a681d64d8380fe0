/*
 * Describes one worksheet cell mapped to a reporting layout. It records where the cell sits
 * (sheet, layout, column name, row), what it holds (value, displayed text, rich and footnote text,
 * formula) and the tagging for the fact it reports (primary element, dimension hrefs, domain
 * members, period, unit, scale). It only stores values, and any checks happen in callers. It is
 * marked Serializable for .NET serialization, which succeeds only if PrimaryElement, DomainElement
 * and every other referenced type can be serialized too.
 */
using System;
using System.Collections.Generic;

namespace iFile.Classes
{
    [Serializable]
    public class LayoutCellProperties
    {
        private PrimaryElement m_PrimaryElement;
        public PrimaryElement PrimaryElement
        {
            get { return m_PrimaryElement; }
            set { m_PrimaryElement = value; }
        }

        /// <summary>
        /// Starts null, like every list in this class; the hrefs are plain strings with no link to
        /// the DomainElements objects.
        /// </summary>
        private List<string> m_DimensionHrefs;
        public List<string> DimensionHrefs
        {
            get { return m_DimensionHrefs; }
            set { m_DimensionHrefs = value; }
        }

        private List<DomainElement> m_DomainElements;
        public List<DomainElement> DomainElements
        {
            get { return m_DomainElements; }
            set { m_DomainElements = value; }
        }

        /// <summary>
        /// Kept apart from DomainElements; both lists start null and are filled independently.
        /// </summary>
        private List<DomainElement> m_TypedDomainElements;
        public List<DomainElement> TypedDomainElements
        {
            get { return m_TypedDomainElements; }
            set { m_TypedDomainElements = value; }
        }

        /// <summary>
        /// DateTime is a struct, so an unset date reads as DateTime.MinValue rather than null; test
        /// for that value to detect a missing start or end date.
        /// </summary>
        private DateTime m_startDate;
        public DateTime StartDate
        {
            get { return m_startDate; }
            set { m_startDate = value; }
        }

        private DateTime m_endDate;
        public DateTime EndDate
        {
            get { return m_endDate; }
            set { m_endDate = value; }
        }

        private string m_Unit;
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        private string m_Scale;
        public string Scale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }

        private string m_SheetName;
        public string SheetName
        {
            get { return m_SheetName; }
            set { m_SheetName = value; }
        }

        private string m_LayoutName;
        public string LayoutName
        {
            get { return m_LayoutName; }
            set { m_LayoutName = value; }
        }

        /// <summary>
        /// ColName is text and RowNo an int, so a cell reference is formed from two separate
        /// fields; RowNo stays 0 until assigned.
        /// </summary>
        private string m_ColName;
        public string ColName
        {
            get { return m_ColName; }
            set { m_ColName = value; }
        }

        private int m_RowNo;
        public int RowNo
        {
            get { return m_RowNo; }
            set { m_RowNo = value; }
        }

        /// <summary>
        /// CellValue and CellText are separate fields, so the stored value and the text shown for
        /// it can differ.
        /// </summary>
        private string m_CellValue;
        public string CellValue
        {
            get { return m_CellValue; }
            set { m_CellValue = value; }
        }

        private string m_CellText;
        public string CellText
        {
            get { return m_CellText; }
            set { m_CellText = value; }
        }

        private string m_Datatype;
        public string Datatype
        {
            get { return m_Datatype; }
            set { m_Datatype = value; }
        }

        private string m_PeriodType;
        public string PeriodType
        {
            get { return m_PeriodType; }
            set { m_PeriodType = value; }
        }

        /// <summary>
        /// Defaults to false when never set.
        /// </summary>
        private bool m_IsYearToDate;
        public bool IsYearToDate
        {
            get { return m_IsYearToDate; }
            set { m_IsYearToDate = value; }
        }

        private string m_RangeName;
        public string RangeName
        {
            get { return m_RangeName; }
            set { m_RangeName = value; }
        }

        //iFile1214:Footnote
        private string m_RichText;
        public string RichText
        {
            get { return m_RichText; }
            set { m_RichText = value; }
        }

        //iFile1215 - FootnoteText - version 1 changes - uses text text + footnote text
        private string m_FtntText;
        public string FootnoteText
        {
            get { return m_FtntText; }
            set { m_FtntText = value; }
        }
        //iFile1216 - Save the formula
        private string m_formula;
        public string FormulaText
        {
            get { return m_formula; }
            set { m_formula = value; }
        }

        /// <summary>
        /// The four HasCustom flags default to false and are independent of one another; setting
        /// one does not change PrimaryElement, DimensionHrefs, Unit or Scale.
        /// </summary>
        private bool m_HasCustomPrimary;
        public bool HasCustomPrimary
        {
            get { return m_HasCustomPrimary; }
            set { m_HasCustomPrimary = value; }
        }

        private bool m_HasCustomDimension;
        public bool HasCustomDimension
        {
            get { return m_HasCustomDimension; }
            set { m_HasCustomDimension = value; }
        }

        private bool m_HasCustomUnit;
        public bool HasCustomUnit
        {
            get { return m_HasCustomUnit; }
            set { m_HasCustomUnit = value; }
        }

        private bool m_HasCustomScale;
        public bool HasCustomScale
        {
            get { return m_HasCustomScale; }
            set { m_HasCustomScale = value; }
        }

        /// <summary>
        /// Held as a string, unlike RowNo, so it can carry values that are not plain integers.
        /// </summary>
        private string m_LineNumber;
        public string LineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; }
        }

        /// <summary>
        /// Left and top custom labels are stored exactly as given and are both null until set.
        /// </summary>
        private string m_leftcustomlabel;
        public string LeftCustomLabel
        {
            get { return m_leftcustomlabel; }
            set { m_leftcustomlabel = value; }
        }

        private string m_topcustomlabel;
        public string TopCustomLabel
        {
            get { return m_topcustomlabel; }
            set { m_topcustomlabel = value; }
        }
    }
}
