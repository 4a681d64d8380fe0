using System;
using System.Collections.Generic;

namespace TaxonomyLoader
{
    public static partial class XbrlType
    {
        /// <summary>
        /// Item types a filing document's metadata (filing information) is made of. The order
        /// matches the prefixed names MetaDataType returns.
        /// </summary>
        public enum XBRL_DOCUMENT_METADATA_TYPES
        {
            XBRLI_BOOLEAN,
            XBRLI_STRING,
            XBRLI_DATE,
            XBRLI_GYEAR,
            XBRLI_DECIMAL,
            XBRLI_INTEGER,
            XBRLI_MONETARY,
            NONNUM_TEXTBLOCK,
            ENUM_ENUMERATION
        }

        static readonly string[] MetaDataTypes = {
            "xbrli:booleanItemType", "xbrli:stringItemType", "xbrli:dateItemType", "xbrli:gYearItemType",
            "xbrli:decimalItemType", "xbrli:integerItemType", "xbrli:monetaryItemType",
            "nonnum:textBlockItemType", "enum:enumerationItemType" };

        /// <summary>
        /// Prefixes of the standard namespaces that type names are written with.
        /// </summary>
        static readonly Dictionary<string, string> StandardPrefixes = new Dictionary<string, string> {
            { "xbrli", "http://www.xbrl.org/2003/instance" },
            { "nonnum", "http://www.xbrl.org/dtr/type/non-numeric" },
            { "num", "http://www.xbrl.org/dtr/type/numeric" },
            { "enum", "http://xbrl.org/2014/extensible-enumerations" },
            { "xsd", "http://www.w3.org/2001/XMLSchema" },
            { "xs", "http://www.w3.org/2001/XMLSchema" } };

        /// <summary>
        /// The prefixed type name of a metadata type, e.g. "xbrli:booleanItemType" for
        /// XBRLI_BOOLEAN.
        /// </summary>
        public static string MetaDataType(int metaDataType)
        {
            return MetaDataTypes[metaDataType];
        }

        /// <summary>
        /// Turns "prefix:name" into the "namespace:name" notation used for element types, e.g.
        /// "xbrli:booleanItemType" into Boolean. Standard prefixes are known; other prefixes are
        /// looked up among the loaded schemas. A name whose prefix is unknown comes back as it is.
        /// </summary>
        public static string PrefixNotation(string prefixedName)
        {
            int colon = prefixedName.IndexOf(':');
            if (colon < 0)
                return prefixedName;
            string prefix = prefixedName.Substring(0, colon);
            string name = prefixedName.Substring(colon + 1);
            if (StandardPrefixes.ContainsKey(prefix))
                return StandardPrefixes[prefix] + ":" + name;
            if (TaxonomyManaging._DTS != null)
            {
                XsdSchema xsd = TaxonomyManaging._DTS.XsdSchemas.Find(p => p.Prefix == prefix);
                if (xsd != null)
                    return xsd.TargetNamespace + ":" + name;
            }
            return prefixedName;
        }

        /// <summary>
        /// ValidateStringData with a message for the user when the value does not fit the type.
        /// </summary>
        public static bool ValidateData(string type, string typeNs, string datavalue, ref string errMsg)
        {
            bool res = ValidateStringData(type, typeNs, datavalue);
            if (!res)
                errMsg = " Value '" + datavalue + "' is not valid for data type '" + type + "'.";
            return res;
        }
    }

    /// <summary>
    /// The built-in XML Schema types, in the "namespace:name" notation of XbrlType.
    /// </summary>
    public static class XmlType
    {
        public const string Ns = "http://www.w3.org/2001/XMLSchema";

        public static List<string> GetXmlTypes()
        {
            var names = new List<string> { "string", "boolean", "decimal", "float", "double", "duration", "dateTime", "time", "date",
                "gYearMonth", "gYear", "gMonthDay", "gDay", "gMonth", "hexBinary", "base64Binary", "anyURI", "QName", "NOTATION",
                "normalizedString", "token", "language", "NMTOKEN", "NMTOKENS", "Name", "NCName", "ID", "IDREF", "IDREFS", "ENTITY", "ENTITIES",
                "integer", "nonPositiveInteger", "negativeInteger", "long", "int", "short", "byte", "nonNegativeInteger",
                "unsignedLong", "unsignedInt", "unsignedShort", "unsignedByte", "positiveInteger", "anyType", "anySimpleType" };
            var types = new List<string>();
            foreach (string name in names)
                types.Add(Ns + ":" + name);
            return types;
        }
    }

    /// <summary>
    /// The label roles of XBRL 2.1 and the 2009 roles registry, and their short names (the last
    /// segment of the role).
    /// </summary>
    public static class LabelRole
    {
        public const string Label = "http://www.xbrl.org/2003/role/label";
        public const string TerseLabel = "http://www.xbrl.org/2003/role/terseLabel";
        public const string VerboseLabel = "http://www.xbrl.org/2003/role/verboseLabel";
        public const string PositiveLabel = "http://www.xbrl.org/2003/role/positiveLabel";
        public const string PositiveTerseLabel = "http://www.xbrl.org/2003/role/positiveTerseLabel";
        public const string PositiveVerboseLabel = "http://www.xbrl.org/2003/role/positiveVerboseLabel";
        public const string NegativeLabel = "http://www.xbrl.org/2003/role/negativeLabel";
        public const string NegativeTerseLabel = "http://www.xbrl.org/2003/role/negativeTerseLabel";
        public const string NegativeVerboseLabel = "http://www.xbrl.org/2003/role/negativeVerboseLabel";
        public const string ZeroLabel = "http://www.xbrl.org/2003/role/zeroLabel";
        public const string ZeroTerseLabel = "http://www.xbrl.org/2003/role/zeroTerseLabel";
        public const string ZeroVerboseLabel = "http://www.xbrl.org/2003/role/zeroVerboseLabel";
        public const string TotalLabel = "http://www.xbrl.org/2003/role/totalLabel";
        public const string PeriodStartLabel = "http://www.xbrl.org/2003/role/periodStartLabel";
        public const string PeriodEndLabel = "http://www.xbrl.org/2003/role/periodEndLabel";
        public const string Documentation = "http://www.xbrl.org/2003/role/documentation";
        public const string NetLabel = "http://www.xbrl.org/2009/role/netLabel";
        public const string NegatedLabel = "http://www.xbrl.org/2009/role/negatedLabel";
        public const string NegatedTerseLabel = "http://www.xbrl.org/2009/role/negatedTerseLabel";
        public const string NegatedTotalLabel = "http://www.xbrl.org/2009/role/negatedTotalLabel";

        public static List<string> GetLabelRoles()
        {
            return new List<string> { Label, TerseLabel, VerboseLabel, PositiveLabel, PositiveTerseLabel, PositiveVerboseLabel,
                NegativeLabel, NegativeTerseLabel, NegativeVerboseLabel, ZeroLabel, ZeroTerseLabel, ZeroVerboseLabel,
                TotalLabel, PeriodStartLabel, PeriodEndLabel, Documentation, NetLabel, NegatedLabel, NegatedTerseLabel, NegatedTotalLabel };
        }

        public static List<string> GetShortLabelRoles()
        {
            var shortRoles = new List<string>();
            foreach (string role in GetLabelRoles())
                shortRoles.Add(GetShortFromLabelRole(role));
            return shortRoles;
        }

        /// <summary>
        /// The last segment of the role: "http://www.xbrl.org/2003/role/terseLabel" gives
        /// "terseLabel". A role without '/' comes back whole.
        /// </summary>
        public static string GetShortFromLabelRole(string labelRole)
        {
            return labelRole.Substring(labelRole.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// The known role whose short name is shortRole, or null if there is none.
        /// </summary>
        public static string GetLabelRoleFromShort(string shortRole)
        {
            return GetLabelRoles().Find(p => GetShortFromLabelRole(p) == shortRole);
        }
    }
}
