/*
 * Holds plain data classes for typed members, units and scales, plus static loaders that build
 * units and scales from XML fetched by CommonData.GetXml. TypedDimLayoutData groups PrimaryData
 * entries under a domain and label. Unit.GetUnits reads the "Units" document and filters it by
 * currency type. Unit.GetInstanceUnit turns one loaded Unit into a TaxonomyLoader.InstanceUnit.
 * ScaleDetails.GetScales reads the "Scale" document without filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    internal partial class TypedMembers
    {
    }

    /// <summary>
    /// Pairs a label with an href and two flags; the class only stores values that callers set.
    /// </summary>
    public class LabelHref
    {
        private string _strLabel;

        public string strLabel
        {
            get { return _strLabel; }
            set { _strLabel = value; }
        }

        private string _strHref;

        public string strHref
        {
            get { return _strHref; }
            set { _strHref = value; }
        }

        private bool _IsTyped;

        public bool IsTyped
        {
            get { return _IsTyped; }
            set { _IsTyped = value; }
        }

        private bool _IsNumeric;

        public bool IsNumeric
        {
            get { return _IsNumeric; }
            set { _IsNumeric = value; }
        }
    }

    /// <summary>
    /// The constructor creates an empty list, so primData starts non-null, although its setter can
    /// still replace it with null.
    /// </summary>
    public class TypedDimLayoutData
    {
        public TypedDimLayoutData()
        {
            _PrimData = new List<PrimaryData>();
        }

        private string _strDom;

        public string strDom
        {
            get { return _strDom; }
            set { _strDom = value; }
        }

        private string _CompLabel;

        public string compLabel
        {
            get { return _CompLabel; }
            set { _CompLabel = value; }
        }

        private List<PrimaryData> _PrimData;

        public List<PrimaryData> primData
        {
            get { return _PrimData; }
            set { _PrimData = value; }
        }
    }

    /// <summary>
    /// Holds a value with its column and row position, start and end date strings, flags, and
    /// optional footnote and text-block objects, both typed FootNotes; the property starDate reads
    /// and writes _startDate.
    /// </summary>
    public class PrimaryData
    {

        private string _primaryHref;

        public string primaryHref
        {
            get { return _primaryHref; }
            set { _primaryHref = value; }
        }

        private string _startDate;

        public string starDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        private string _EndDate;

        public string endDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }

        private bool _IsRestated;

        public bool IsRestated
        {
            get { return _IsRestated; }
            set { _IsRestated = value; }
        }

        private bool _IsConsolidated;

        public bool IsConsolidated
        {
            get { return _IsConsolidated; }
            set { _IsConsolidated = value; }
        }

        private string _strCol;

        public string strCol
        {
            get { return _strCol; }
            set { _strCol = value; }
        }

        private int _Row;

        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        private string _strVal;

        public string strVal
        {
            get { return _strVal; }
            set { _strVal = value; }
        }

        private bool _IsFootNote;

        public bool IsFootNote
        {
            get { return _IsFootNote; }
            set { _IsFootNote = value; }
        }

        private FootNotes _footNote;

        public FootNotes footNote
        {
            get { return _footNote; }
            set { _footNote = value; }
        }

        private bool _IsTextBlock;

        public bool IsTextBlock
        {
            get { return _IsTextBlock; }
            set { _IsTextBlock = value; }
        }

        private FootNotes _textBlock;

        public FootNotes textBlock
        {
            get { return _textBlock; }
            set { _textBlock = value; }
        }

        private string _Rangename;

        public string Rangename
        {
            get { return _Rangename; }
            set { _Rangename = value; }
        }
    }

    /// <summary>
    /// Holds one unit read by GetUnits: its id and label, a numerator alone or a numerator with a
    /// denominator, and a numeric currency type.
    /// </summary>
    public class Unit
    {
        private string _UnitID;

        public string UnitID
        {
            get { return _UnitID; }
            set { _UnitID = value; }
        }

        private string _UnitLabel;

        public string UnitLabel
        {
            get { return _UnitLabel; }
            set { _UnitLabel = value; }
        }

        private string _UnitNumerator;

        public string UnitNumerator
        {
            get { return _UnitNumerator; }
            set { _UnitNumerator = value; }
        }

        private string _UnitDenominator;

        public string UnitDenominator
        {
            get { return _UnitDenominator; }
            set { _UnitDenominator = value; }
        }

        /// <summary>
        /// GetUnits matches the values 0, 1, 2 and 3 to its flags getPure, getCurrency, getShare
        /// and getPerShare; no flag excludes any other value.
        /// </summary>
        private int _CurrencyType;

        public int CurrencyType
        {
            get { return _CurrencyType; }
            set { _CurrencyType = value; }
        }

        /// <summary>
        /// Builds the unit list in document order, skipping each element whose CurrencyType has its
        /// matching flag set to false. A non-numeric CurrencyType makes Convert.ToInt32 throw, and
        /// a missing Id, Label or CurrencyType attribute throws on .Value.
        /// </summary>
        public static List<Unit> GetUnits(bool getPure, bool getCurrency, bool getShare, bool getPerShare)
        {
            var XDoc = CommonData.GetXml("Units");

            var XEles = from x in XDoc.Root.Elements("Unit") select x;

            List<XElement> UnitXeles = XEles.ToList();
            List<Unit> Units = null;
            Units = new List<Unit>();
            foreach (var item in UnitXeles)
            {
                // The four checks each exclude one type. For example, GetUnits(true, false, true,
                // true) skips only CurrencyType 1 elements, and a CurrencyType of 5 passes every
                // check and is kept.
                if (getPure == false && Convert.ToInt32(item.Attribute("CurrencyType").Value) == 0)
                {
                    continue;
                }
                if (getCurrency == false && Convert.ToInt32(item.Attribute("CurrencyType").Value) == 1)
                {
                    continue;
                }
                if (getShare == false && Convert.ToInt32(item.Attribute("CurrencyType").Value) == 2)
                {
                    continue;
                }
                if (getPerShare == false && Convert.ToInt32(item.Attribute("CurrencyType").Value) == 3)
                {
                    continue;
                }
                var unit = new Unit();
                unit.UnitID = item.Attribute("Id").Value;
                unit.UnitLabel = item.Attribute("Label").Value;
                unit.CurrencyType = Convert.ToInt32(item.Attribute("CurrencyType").Value);
                // When UnitDetail has a Numerator child, the unit is a ratio and Denominator is
                // read as well; otherwise the whole UnitDetail text becomes the numerator and
                // UnitDenominator stays null, which GetInstanceUnit reads as a single measure.
                if (item.Element("UnitDetail").Element("Numerator") != null)
                {
                    unit.UnitNumerator = item.Element("UnitDetail").Element("Numerator").Value;
                    unit.UnitDenominator = item.Element("UnitDetail").Element("Denominator").Value;
                }
                else
                {
                    unit.UnitNumerator = item.Element("UnitDetail").Value;
                }
                Units.Add(unit);
            }
            return Units;
        }

        /// <summary>
        /// Copies the id, then chooses the form by the denominator. A non-empty denominator copies
        /// the numerator and denominator pair, while a null or "" denominator puts UnitNumerator
        /// into Measure. A Unit from GetUnits with both Numerator and Denominator elements takes
        /// the first branch, and one with plain UnitDetail text takes the second.
        /// </summary>
        public static TaxonomyLoader.InstanceUnit GetInstanceUnit(Unit un)
        {
            TaxonomyLoader.InstanceUnit result = new TaxonomyLoader.InstanceUnit();
            result.Id = un.UnitID;
            if (un.UnitDenominator != null && un.UnitDenominator != "")
            {
                result.UnitNumerator = un.UnitNumerator;
                result.UnitDenominator = un.UnitDenominator;
            }
            else
            {
                result.Measure = un.UnitNumerator;
            }
            return result;
        }
    }

    /// <summary>
    /// Holds one scale: an id, labels, and the multiplier kept as the unparsed attribute string.
    /// </summary>
    public class ScaleDetails
    {
        private string _ScaleID;

        public string ScaleID
        {
            get { return _ScaleID; }
            set { _ScaleID = value; }
        }

        private string _ScaleLabel;

        public string ScaleLabel
        {
            get { return _ScaleLabel; }
            set { _ScaleLabel = value; }
        }

        private string _ScaleMultiplier;

        public string ScaleMultiplier
        {
            get { return _ScaleMultiplier; }
            set { _ScaleMultiplier = value; }
        }

        private string _ScaleArabicLabel;

        public string ScaleArabicLabel
        {
            get { return _ScaleArabicLabel; }
            set { _ScaleArabicLabel = value; }
        }

        /// <summary>
        /// Reads every Scale element under the root in document order, with no filtering, and
        /// returns an empty list when there are none. Each of Id, Label, Multiplier and ArabicLabel
        /// must be present, because .Value on a missing attribute throws.
        /// </summary>
        public static List<ScaleDetails> GetScales()
        {
            var XDoc = CommonData.GetXml("Scale");
            var XEles = from x in XDoc.Root.Elements("Scale") select x;

            List<XElement> XIneleScales = XEles.ToList();
            List<ScaleDetails> ScaleData = null;
            ScaleData = new List<ScaleDetails>();
            foreach (var item in XIneleScales)
            {
                ScaleData.Add(new ScaleDetails()
                {
                    ScaleID = item.Attribute("Id").Value,
                    ScaleLabel = item.Attribute("Label").Value,
                    ScaleMultiplier = item.Attribute("Multiplier").Value,
                    ScaleArabicLabel = item.Attribute("ArabicLabel").Value
                });
            }
            return ScaleData;
        }
    }
}
