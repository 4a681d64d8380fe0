using System;
using System.Collections.Generic;
using System.Linq;

namespace TaxonomyLoader
{
    public static partial class XbrlType
    {
        /// <summary>
        /// XBRL 2003 instance item types, written as namespace URI, a colon and the local type
        /// name, which is the exact form the classification helpers compare against.
        /// </summary>
        public const string Decimal = "http://www.xbrl.org/2003/instance:decimalItemType";
        public const string Float = "http://www.xbrl.org/2003/instance:floatItemType";
        public const string Double = "http://www.xbrl.org/2003/instance:doubleItemType";
        public const string Monetary = "http://www.xbrl.org/2003/instance:monetaryItemType";
        public const string Shares = "http://www.xbrl.org/2003/instance:sharesItemType";
        public const string Pure = "http://www.xbrl.org/2003/instance:pureItemType";
        public const string Fraction = "http://www.xbrl.org/2003/instance:fractionItemType";
        public const string Integer = "http://www.xbrl.org/2003/instance:integerItemType";
        public const string NonPositiveInteger = "http://www.xbrl.org/2003/instance:nonPositiveIntegerItemType";
        public const string NegativeInteger = "http://www.xbrl.org/2003/instance:negativeIntegerItemType";
        public const string Long = "http://www.xbrl.org/2003/instance:longItemType";
        public const string Int = "http://www.xbrl.org/2003/instance:intItemType";
        public const string Short = "http://www.xbrl.org/2003/instance:shortItemType";
        public const string Byte = "http://www.xbrl.org/2003/instance:byteItemType";
        public const string NonNegativeInteger = "http://www.xbrl.org/2003/instance:nonNegativeIntegerItemType";
        public const string UnsignedLong = "http://www.xbrl.org/2003/instance:unsignedLongItemType";
        public const string UnsignedInt = "http://www.xbrl.org/2003/instance:unsignedIntItemType";
        public const string UnsignedShort = "http://www.xbrl.org/2003/instance:unsignedShortItemType";
        public const string UnsignedByte = "http://www.xbrl.org/2003/instance:unsignedByteItemType";
        public const string PositiveInteger = "http://www.xbrl.org/2003/instance:positiveIntegerItemType";
        public const string GYear = "http://www.xbrl.org/2003/instance:gYearItemType";
        public const string GDay = "http://www.xbrl.org/2003/instance:gDayItemType";
        public const string GMonth = "http://www.xbrl.org/2003/instance:gMonthItemType";
        public const string Boolean = "http://www.xbrl.org/2003/instance:booleanItemType";
        public const string String = "http://www.xbrl.org/2003/instance:stringItemType";
        public const string HexBinary = "http://www.xbrl.org/2003/instance:hexBinaryItemType";
        public const string Base64Binary = "http://www.xbrl.org/2003/instance:base64BinaryItemType";
        public const string AnyURI = "http://www.xbrl.org/2003/instance:anyURIItemType";
        public const string QName = "http://www.xbrl.org/2003/instance:QNameItemType";
        public const string NormalizedString = "http://www.xbrl.org/2003/instance:normalizedStringItemType";
        public const string Token = "http://www.xbrl.org/2003/instance:tokenItemType";
        public const string Language = "http://www.xbrl.org/2003/instance:languageItemType";
        public const string Name = "http://www.xbrl.org/2003/instance:NameItemType";
        public const string NCName = "http://www.xbrl.org/2003/instance:NCNameItemType";
        public const string GYearMonth = "http://www.xbrl.org/2003/instance:gYearMonthItemType";
        public const string GMonthDay = "http://www.xbrl.org/2003/instance:gMonthDayItemType";
        public const string Duration = "http://www.xbrl.org/2003/instance:durationItemType";
        public const string DateTime = "http://www.xbrl.org/2003/instance:dateTimeItemType";
        public const string Time = "http://www.xbrl.org/2003/instance:timeItemType";
        public const string Date = "http://www.xbrl.org/2003/instance:dateItemType";
        /// <summary>
        /// Data type registry types live under their own namespace URIs, so GetPrefixType and
        /// GetKnownBaseType split them at the last colon just as they split the instance types.
        /// </summary>
        public const string PerShare = "http://www.xbrl.org/dtr/type/numeric:perShareItemType";
        public const string Percent = "http://www.xbrl.org/dtr/type/numeric:percentItemType";
        public const string TextBlockItemType = "http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType";
        /// <summary>
        /// Has the same local name as TextBlockItemType, only the namespace differs, so both forms
        /// are checked wherever text blocks are detected.
        /// </summary>
        public const string TextBlockItemTypeIFRS = "http://www.xbrl.org/dtr/type/2020-01-21:textBlockItemType";
        public const string XmlItemType = "http://www.xbrl.org/dtr/type/non-numeric:xmlItemType";
        public const string XmlNodesItemType = "http://www.xbrl.org/dtr/type/non-numeric:xmlNodesItemType";
        public const string EscapedItemType = "http://www.xbrl.org/dtr/type/non-numeric:escapedItemType";
        public const string DomainItemType = "http://www.xbrl.org/dtr/type/non-numeric:domainItemType";
        public const string ExtEnumeration = "http://xbrl.org/2014/extensible-enumerations:enumerationItemType";
        public const string NonNegativeMonetary = "http://www.xbrl.org/dtr/type/numeric:nonNegativeMonetaryItemType";
        public const string ExchangeRateType = "http://www.cbj.gov.jo/xbrl/2019/cbj-type:ExchangeRateType";
        public const string CountryType = "http://www.cbj.gov.jo/xbrl/2019/cbj-type:ws_CountryType";
        public const string CurrencyType = "http://www.cbj.gov.jo/xbrl/2019/cbj-type:ws_CurrencyType";
        public const string WeightItemType = "http://www.xbrl.org/dtr/type/numeric:weightItemType";


        public static SimpleRestriction GetSimpleRestrictionFromComplexType(string type)
        {
            if (type == null)
                return null;

            if (type.Contains(":"))
            {
                type = type.Split(':').Last();
            }

            foreach (var item in TaxonomyManaging._DTS.CustType)
            {
                if(item.ItemTye == type)
                {
                    return new SimpleRestriction
                    {
                        Enumerations = item.Enumerations,
                        Length = item.Length,
                        MaxLength = item.MaxLength,
                        MinLength = item.MinLength
                    };
                }
            }

            return null;

        }
        /// <summary>
        /// Accepts either text block URI; a short name such as "textBlockItemType" does not match
        /// because the comparison is against the full URI.
        /// </summary>
        public static bool IsTextBlockType(string type)
        {
            if (type == XbrlType.TextBlockItemType || type == XbrlType.TextBlockItemTypeIFRS)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exact complement of IsTextBlockType, so a null or unknown type returns true here.
        /// </summary>
        public static bool IsNotTextBlockType(string type)
        {
            if (type != XbrlType.TextBlockItemType && type != XbrlType.TextBlockItemTypeIFRS)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works by exclusion: any value that is not a string, boolean or date type counts as
        /// numeric, including null, unknown URIs, gDay and gMonth. Callers that hand it a type from
        /// another namespace, such as an XML Schema type, get true, which is why ValidateStringData
        /// tests those types before calling it.
        /// </summary>
        public static bool IsNumericType(string type)
        {
            if (IsStringType(type) || type == XbrlType.Boolean || IsDateType(type))
                return false;

            return true;
        }

        /// <summary>
        /// Only the four XBRL instance URIs count; gYear, gYearMonth and gMonthDay are classed as
        /// strings instead, and gDay and gMonth are in neither list.
        /// </summary>
        public static bool IsDateType(string type)
        {
            if (type == XbrlType.Date || type == XbrlType.DateTime || type == XbrlType.Time || type == XbrlType.Duration)
                return true;
            return false;
        }

        /// <summary>
        /// Groups the text, XML, binary, URI, name and enumeration types with gYear, gYearMonth and
        /// gMonthDay, so IsNumericType rejects those calendar types and ValidateStringData can give
        /// gYear its own year check.
        /// </summary>
        public static bool IsStringType(string type)
        {
            if (IsTextBlockType(type) || type == XbrlType.XmlItemType || type == XbrlType.XmlNodesItemType || type == XbrlType.DomainItemType || type == XbrlType.EscapedItemType
                || type == XbrlType.String || type == XbrlType.HexBinary || type == XbrlType.Base64Binary || type == XbrlType.AnyURI
                || type == XbrlType.QName || type == XbrlType.NormalizedString || type == XbrlType.Token || type == XbrlType.Language || type == XbrlType.Name || type == XbrlType.NCName
                || type == XbrlType.ExtEnumeration || type == XbrlType.GYear || type == XbrlType.GYearMonth
                || type == XbrlType.GMonthDay
                )
                return true;

            return false;
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change it freely. Its order decides
        /// which entry GetXbrlTypeFromShort returns when two URIs share a local name, and its
        /// contents define what IsKnownXbrlType accepts.
        /// </summary>
        public static List<string> GetXbrlTypes()
        {

            var types =new List<string> { Decimal, Float, Double, Monetary, Shares, Pure, Fraction, Integer, NonPositiveInteger, NegativeInteger,
               Long, Int, Short, Byte, NonNegativeInteger, UnsignedLong, UnsignedInt, UnsignedShort, UnsignedByte,
               PositiveInteger, String, Boolean, HexBinary, Base64Binary, AnyURI, QName, Duration, DateTime, Time,
               Date, GYearMonth, GYear, GMonthDay, GDay, GMonth, NormalizedString, Token, Language, Name, NCName} ;

            // These entries follow the XML Schema based types, so the non-numeric text block URI
            // sits ahead of the IFRS one.
            types.AddRange(new List<string> { ExtEnumeration, TextBlockItemType, TextBlockItemTypeIFRS, XmlItemType, XmlNodesItemType, DomainItemType, EscapedItemType, PerShare, Percent});

            return types;
        }

        /// <summary>
        /// Keeps the part after the last colon of each URI, in the same order as GetXbrlTypes. Both
        /// text block URIs reduce to "textBlockItemType", so that name appears twice.
        /// </summary>
        public static List<string> GetShortXbrlDataTypes()
        {
            var list = GetXbrlTypes();
            var short_list = new List<string>();
            for (int k = 0; k < list.Count; k++)
            {
                string[] splits = list[k].Split(':');
                short_list.Add(splits[splits.Length - 1]);
            }
            return short_list;
        }
        /// <summary>
        /// Scans GetXbrlTypes in order and returns the first URI whose local name equals shortDt
        /// exactly, case included. For "textBlockItemType" this is the non-numeric registry URI,
        /// since it precedes the IFRS one; an unknown name returns null.
        /// </summary>
        public static string GetXbrlTypeFromShort(string shortDt)
        {
            var list = GetXbrlTypes();
            for (int k = 0; k < list.Count; k++)
            {
                string[] splits = list[k].Split(':');
                if (splits[splits.Length - 1] == shortDt)
                    return list[k];
            }
            return null;

        }
        /// <summary>
        /// A value with no colon comes back unchanged; a null argument throws because Split is
        /// called on it.
        /// </summary>
        public static string GetShortFromXbrlDataType(string xbrlDtyp)
        {
            var splits = xbrlDtyp.Split(':');
            return splits[splits.Length - 1];

        }
        /// <summary>
        /// Exact, case-sensitive membership test against GetXbrlTypes, so a short name or a
        /// prefixed name is not recognised.
        /// </summary>
        public static bool IsKnownXbrlType(string type)
        {
            if (GetXbrlTypes().Contains(type))
                return true;
            return false;
        }

        /// <summary>
        /// Same membership test as IsKnownXbrlType, but against the list from XmlType.GetXmlTypes.
        /// </summary>
        public static bool IsKnownXmlType(string type)
        {
            if (XmlType.GetXmlTypes().Contains(type))
                return true;
            return false;
        }
        /// <summary>
        /// Reads _DTS2 in two stages. First it matches CustType by local name only, ignoring
        /// typeNs, and returns a new restriction with the enumeration and length facets. Otherwise
        /// it walks the XSD schemas, and within each schema it checks simple types before complex
        /// types, needing both the name and the schema's target namespace to match. Each hit sets
        /// BasTyp to that type's base. With no hit it returns null and leaves BasTyp as the caller
        /// passed it.
        /// </summary>
        public static SimpleRestriction GetSimpleRestrictionForType2(string type, string typeNs, ref string BasTyp)
        {
            var types = TaxonomyManaging._DTS2.CustType;
            foreach (var item in types)
            {
                if (item.ItemTye == type)
                {
                    BasTyp = item.BaseItemType;
                    return new SimpleRestriction
                    {
                        Enumerations = item.Enumerations,
                        Length = item.Length,
                        MaxLength = item.MaxLength,
                        MinLength = item.MinLength
                    };
                }
            }

            // Reached only when no custom type has this local name.
            var schemas = TaxonomyManaging._DTS2.XsdSchemas;
            foreach (var item in schemas)
            {
                foreach (var item2 in item.SimpleTypes)
                {
                    if (item2.Name == type && item.TargetNamespace == typeNs)
                    {
                        BasTyp = item2.BaseType;
                        return item2.Restriction;
                    }
                }
                foreach (var item2 in item.ComplexTypes)
                {
                    if (item2.Name == type && item.TargetNamespace == typeNs)
                    {
                        BasTyp = item2.BaseType;
                        return item2.Restriction;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// For a language starting with "en" the restriction's own list is returned as is. For any
        /// other language each enumeration value is swapped for its entry in _DTS.EnumLookupList,
        /// keeping the order, so every value must have an entry or the indexer throws.
        /// </summary>
        public static List<string> GetEnumsByLang(SimpleRestriction sr, string language)
        {
            if (language.StartsWith("en"))
                return sr.Enumerations;

            var res = new List<string>();

            foreach (var enu in sr.Enumerations)
            {
                res.Add(TaxonomyManaging._DTS.EnumLookupList[enu]);
            }
            return res;

        }
        /// <summary>
        /// Matches _DTS.CustType on both local name and namespace and copies all six facets,
        /// Pattern and DisplayEnums included. BasTyp receives the custom type's base type on a
        /// match.
        /// </summary>
        public static SimpleRestriction GetSimpleRestrictionForType(string type, string typeNs, ref string BasTyp)
        {
            var types = TaxonomyManaging._DTS.CustType;
            foreach (var item in types)
            {
                if (item.ItemTye == type && item.TypeNamespace==typeNs)
                {
                    BasTyp = item.BaseItemType;
                    return new SimpleRestriction
                    {
                        Enumerations = item.Enumerations,
                        Length = item.Length,
                        MaxLength = item.MaxLength,
                        MinLength = item.MinLength,
                        Pattern=item.Pattern,
                        DisplayEnums=item.DisplayEnums
                    };
                }
            }

            BasTyp = typeNs + ":" + type;

            return null;
        }

        /// <summary>
        /// Returns false if any check fails. Every check runs and clears the shared res flag, so
        /// there is no early exit. The facets come from GetSimpleRestrictionForType and are skipped
        /// when no custom type matches. The parse check then uses the resolved base type.
        /// </summary>
        public static bool ValidateStringData(string type, string typeNs, string datavalue)
        {
            bool res = true;
            // Filled by GetSimpleRestrictionForType: with the custom type's base on a match,
            // otherwise with typeNs and type joined by a colon.
            string datatype = "";
            var sr = GetSimpleRestrictionForType(type, typeNs, ref datatype);
            if(sr!=null)
            {
                // An empty enumeration list counts as no constraint. A non-empty one needs an
                // exact, case-sensitive member, so with values "Yes" and "No" the value "yes"
                // fails.
                if (sr.Enumerations != null && sr.Enumerations.Count > 0)
                {
                    if (!sr.Enumerations.Contains(datavalue))
                        res = false;
                }
                // Length facets compare the character count. With MinLength 2 and MaxLength 5, "a"
                // fails the minimum, "abcdef" fails the maximum and "abc" passes both.
                if (sr.Length != null)
                {
                    if (datavalue.Length != sr.Length && sr.Length != null)
                        res = false;
                }
                if (sr.MinLength != null)
                {
                    if (datavalue.Length < sr.MinLength && sr.MinLength != null)
                        res = false;
                }
                if (sr.MaxLength != null)
                {
                    if (datavalue.Length > sr.MaxLength && sr.MaxLength != null)
                        res = false;
                }

                // The pattern is anchored at both ends so that it has to match the whole value.
                // For example, "[0-9]{3}" becomes "^(?:[0-9]{3})$", which rejects "1234" even though
                // the unanchored form would find "123" inside it.
                if (sr.Pattern != null)
                {
                    // The non-capturing group keeps an alternation together under the anchors:
                    // "a|b" becomes "^(?:a|b)$", whereas "^a|b$" would accept any value that
                    // starts with "a" or ends with "b".
                    string patt = "(?:" + sr.Pattern + ")";
                    if (!patt.StartsWith("^"))
                        patt = "^" + patt;

                    if (!patt.EndsWith("$"))
                        patt += "$";

                    System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(datavalue, patt);
                    if (!match.Success)
                        res = false;
                }
            }

            // Falls back to the joined type URI only when the resolved base type is null or empty.
            string datatyp = typeNs + ":" + type;
            if (!string.IsNullOrEmpty(datatype))
                datatyp = datatype;

            // The XML Schema integer, string, token, normalizedString, boolean and date checks
            // have to come before IsNumericType, because that helper returns true for every XML
            // Schema URI and would otherwise send strings and dates to double parsing. String-like
            // types and boolean fall into the empty branch and get no parse check; integers pass
            // if they parse as a double.
            if (datatyp== "http://www.w3.org/2001/XMLSchema:integer")
            {
                double dr = 0;
                if (!double.TryParse(datavalue, out dr))
                    res = false;
            }
            else if (datatyp == "http://www.w3.org/2001/XMLSchema:string" || datatyp == "http://www.w3.org/2001/XMLSchema:token"
                || datatyp == "http://www.w3.org/2001/XMLSchema:normalizedString" || datatyp == "http://www.w3.org/2001/XMLSchema:boolean")
            {
                
            }
            else if (datatyp == "http://www.w3.org/2001/XMLSchema:date")
            {
                // Uses DateTime.TryParse with the current culture, so any date format that culture
                // accepts passes.
                System.DateTime dr = System.DateTime.MinValue;
                if (!System.DateTime.TryParse(datavalue, out dr))
                    res = false;
            }
            else if (IsNumericType(datatyp))
            {
                // Covers the XBRL numeric types and any other type that IsNumericType does not
                // exclude; the value must parse as a double under the current culture.
                double dr = 0;
                if (!double.TryParse(datavalue, out dr))
                    res = false;
            }
            else if (datatyp == XbrlType.GYear)
            {
                // gYear is a string type for IsNumericType, so it reaches this branch. The value
                // must be an integer between 1900 and 2100 inclusive: "1950" passes, while "1899"
                // and "19x0" fail.
                int year = 0;
                if (!int.TryParse(datavalue, out year))
                    res = false;
                else
                {
                    if (year < 1900 || year > 2100)
                        res = false;
                }
            }
            else if (IsDateType(datatyp))
            {
                // Takes the XBRL date, dateTime, time and duration URIs, all parsed as DateTime.
                System.DateTime dr = System.DateTime.MinValue;
                if (!System.DateTime.TryParse(datavalue, out dr))
                    res = false;
            }
            return res;
        }
        /// <summary>
        /// Turns a full type URI into a prefixed name using InstanceClass.NamespacesPrefix, or
        /// returns the input unchanged when that map is null. Any exception, including one from a
        /// null type, yields an empty string.
        /// </summary>
        public static string GetPrefixType(string type)
        {
            if (InstanceClass.NamespacesPrefix == null)
                return type;
            try
            {
                var split = type.Split(':');
                string ns = "";
                for (int i = 0; i < split.Length - 1; i++)
                {
                    if (ns == "")
                        ns = split[i];
                    else
                        ns = ns + ":" + split[i];
                }
                if (InstanceClass.NamespacesPrefix.ContainsKey(ns))
                {
                    return InstanceClass.NamespacesPrefix[ns] + ":" + split[split.Length - 1];
                }
                else
                {
                    // An unmapped namespace keeps the full URI form. A value with no colon gives
                    // an empty namespace, so unless the map holds an empty key the result is ":"
                    // followed by the value.
                    return ns + ":" + split[split.Length - 1];
                }


            }
            catch
            {
                return "";
            }

        }

        public static string GetKnownBaseType(string datatype)
        {
            if (IsKnownXbrlType(datatype))
                return datatype;
            // Splits the input into namespace and local name the same way GetPrefixType does,
            // since GetSimpleRestrictionForType needs them separately.
            var split = datatype.Split(':');
            string ns = "";
            for (int i = 0; i < split.Length - 1; i++)
            {
                if (ns == "")
                    ns = split[i];
                else
                    ns = ns + ":" + split[i];
            }
            string type = split[split.Length - 1];

            string bastype = "";
            var sr = GetSimpleRestrictionForType(type, ns, ref bastype);
            if (!string.IsNullOrEmpty(bastype))
            {
                // Recursion stops once the base is a known XBRL type or equals the input, the
                // second case being the built-in fallback from GetSimpleRestrictionForType.
                if (!IsKnownXbrlType(bastype) && bastype != datatype)
                {
                    bastype = GetKnownBaseType(bastype);
                }
            }
            return bastype;

        }

    }

    /// <summary>
    /// The two values the period type attribute can take; the list is rebuilt on each call.
    /// </summary>
    public static class XbrlPeriodType
    {
        public const string Instant = "instant";
        public const string Duration = "duration";
        public static List<string> GetXbrlPeriodTypes()
        {
            return new List<string> { Instant, Duration };
        }
    }


    /// <summary>
    /// Balance attribute values; the names are lowercase to match the attribute text they stand
    /// for.
    /// </summary>
    public static class XbrlBalanceType
    {
        public const string debit = "debit";
        public const string credit = "credit";
        public static List<string> GetXbrlBalanceTypes()
        {
            return new List<string> { debit, credit };
        }
    }
    /// <summary>
    /// The two context containers that can hold dimension members; the list is rebuilt on each
    /// call.
    /// </summary>
    public static class XbrlContextType
    {
        public const string Scenario = "scenario";
        public const string Segment = "segment";

        public static List<string> GetXbrlContextTypes()
        {
            return new List<string> { Scenario, Segment };
        }

    }

    /// <summary>
    /// Full arcrole URIs for the dimensional, presentation, calculation and label relationships,
    /// compared against arc attributes as whole strings.
    /// </summary>
    public static class ArcRoleType
    {
        public const string Dom_Mem = "http://xbrl.org/int/dim/arcrole/domain-member";
        public const string Hyc_All = "http://xbrl.org/int/dim/arcrole/all";
        public const string Hyc_NotAll = "http://xbrl.org/int/dim/arcrole/notAll";
        public const string Hyc_Dim = "http://xbrl.org/int/dim/arcrole/hypercube-dimension";
        public const string Dim_Def = "http://xbrl.org/int/dim/arcrole/dimension-default";
        public const string Dim_Dom = "http://xbrl.org/int/dim/arcrole/dimension-domain";
        public const string Par_Ch = "http://www.xbrl.org/2003/arcrole/parent-child";
        public const string Summ_It = "http://www.xbrl.org/2003/arcrole/summation-item";
        public const string Cnc_Lbl = "http://www.xbrl.org/2003/arcrole/concept-label";
    }

    /// <summary>
    /// Most attributes come as a pair: a namespace constant and a local name, for lookups by
    /// namespace and local name rather than by prefix.
    /// </summary>
    public static class AttributeName
    {
        public const string hrefNs = "http://www.w3.org/1999/xlink";
        public const string href = "href";
        public const string labelNs = "http://www.w3.org/1999/xlink";
        public const string label = "label";
        public const string periodTypeNs = "http://www.xbrl.org/2003/instance";
        public const string periodType = "periodType";
        public const string balanceNs = "http://www.xbrl.org/2003/instance";
        public const string balance = "balance";
        public const string typedDomainRefNs = "http://xbrl.org/2005/xbrldt";
        public const string typedDomainRef = "typedDomainRef";

        /// <summary>
        /// Namespace shared by the extensible enumeration attributes that follow.
        /// </summary>
        public const string enumPref = "http://xbrl.org/2014/extensible-enumerations";
        public const string enum_linkrole = "linkrole";
        public const string enum_headUsable = "headUsable";
        public const string enum_domain = "domain";

        public const string arcroleNs = "http://www.w3.org/1999/xlink";
        public const string arcrole = "arcrole";
        public const string fromNs = "http://www.w3.org/1999/xlink";
        public const string from = "from";
        public const string toNs = "http://www.w3.org/1999/xlink";
        public const string to = "to";
        public const string titleNs = "http://www.w3.org/1999/xlink";
        public const string title = "title";
        public const string showNs = "http://www.w3.org/1999/xlink";
        public const string show = "show";
        public const string contextElementNs = "http://xbrl.org/2005/xbrldt";
        public const string contextElement = "contextElement";
        public const string closedNs = "http://xbrl.org/2005/xbrldt";
        public const string closed = "closed";
        public const string targetRoleNs = "http://xbrl.org/2005/xbrldt";
        public const string targetRole = "targetRole";
        public const string roleNs = "http://www.w3.org/1999/xlink";
        public const string role = "role";
        /// <summary>
        /// Plain, unqualified attribute names with no namespace pair.
        /// </summary>
        public const string contextId = "id";
        public const string identifierschema = "scheme";
        public const string expdimension = "dimension";
        /// <summary>
        /// Holds the literal "xlink" prefix, unlike href and hrefNs above, so it only matches where
        /// that exact prefix is used.
        /// </summary>
        public const string schemahref = "xlink:href";
    }

    public static class InstanceType
    {
        /// <summary>
        /// Combines the linkbase namespace in braces with the local name in one expanded-name
        /// string, instead of the separate namespace and name pairs used elsewhere.
        /// </summary>
        public const string schemaRefbase = "{http://www.xbrl.org/2003/linkbase}schemaRef";
    }

    /// <summary>
    /// Role URIs that distinguish linkbase references by kind: label, presentation, calculation,
    /// definition and reference.
    /// </summary>
    public static class LinkbaseRole
    {
        public const string Label = "http://www.xbrl.org/2003/role/labelLinkbaseRef";
        public const string Presentation = "http://www.xbrl.org/2003/role/presentationLinkbaseRef";
        public const string Calculation = "http://www.xbrl.org/2003/role/calculationLinkbaseRef";
        public const string Definition = "http://www.xbrl.org/2003/role/definitionLinkbaseRef";
        public const string Reference = "http://www.xbrl.org/2003/role/referenceLinkbaseRef";
    }

    /// <summary>
    /// Element names, each paired with its namespace constant, for schemas, linkbases, generic
    /// links and instance documents.
    /// </summary>
    public static class NodeName
    {
        public const string locatorNs = "http://www.xbrl.org/2003/linkbase";
        public const string locator = "loc";
        public const string roleRefNs = "http://www.xbrl.org/2003/linkbase";
        public const string roleRef = "roleRef";
        public const string arcroleRefNs = "http://www.xbrl.org/2003/linkbase";
        public const string arcroleRef = "arcroleRef";
        public const string linkbaseNs = "http://www.xbrl.org/2003/linkbase";
        public const string linkbase = "linkbase";
        public const string definitionLinkNs = "http://www.xbrl.org/2003/linkbase";
        public const string definitionLink = "definitionLink";
        public const string definitionArcNs = "http://www.xbrl.org/2003/linkbase";
        public const string definitionArc = "definitionArc";
        public const string presentationLinkNs = "http://www.xbrl.org/2003/linkbase";
        public const string presentationLink = "presentationLink";
        public const string presentationArcNs = "http://www.xbrl.org/2003/linkbase";
        public const string presentationArc = "presentationArc";
        public const string calculationLinkNs = "http://www.xbrl.org/2003/linkbase";
        public const string calculationLink = "calculationLink";
        public const string calculationArcNs = "http://www.xbrl.org/2003/linkbase";
        public const string calculationArc = "calculationArc";
        public const string labelNs = "http://www.xbrl.org/2003/linkbase";
        public const string label = "label";
        public const string labelLinkNs = "http://www.xbrl.org/2003/linkbase";
        public const string labelLink = "labelLink";
        public const string labelArcNs = "http://www.xbrl.org/2003/linkbase";
        public const string labelArc = "labelArc";
        /// <summary>
        /// The generic label element shares the local name "label" with the standard label, so only
        /// its namespace sets it apart.
        /// </summary>
        public const string genLabelNs = "http://xbrl.org/2008/label";
        public const string generic = "label";
        public const string genLinkNs = "http://xbrl.org/2008/generic";
        public const string genLink = "link";
        public const string genArcNs = "http://xbrl.org/2008/generic";
        public const string genArc = "arc";
        public const string referenceLink = "referenceLink";
        public const string referenceLinkNs = "http://www.xbrl.org/2003/linkbase";
        public const string referenceArcNs = "http://www.xbrl.org/2003/linkbase";
        public const string referenceArc = "referenceArc";
        public const string referenceNs = "http://www.xbrl.org/2003/linkbase";
        public const string reference = "reference";
        /// <summary>
        /// Names of the parts within a reference resource; these have no namespace constants here.
        /// </summary>
        public const string Publisher = "Publisher";
        public const string Name = "Name";
        public const string Number = "Number";
        public const string IssueDate = "IssueDate";
        public const string Chapter = "Chapter";
        public const string Article= "Article";
        public const string Note = "Note";
        public const string Section = "Section";
        public const string SubSection = "Subsection";
        public const string Paragraph= "Paragraph";
        public const string SubParagraph = "Subparagraph";
        public const string Clause = "Clause";
        public const string SubClause= "Subclause";
        public const string Appendix = "Appendix";
        public const string Example = "Example";
        public const string Page = "Page";
        public const string Exhibit= "Exhibit";
        public const string Footnote = "Footnote";
        public const string Sentence = "Sentence";
        public const string URI = "URI";
        public const string URIDate = "URIDate";
        public const string EffectiveDate = "EffectiveDate";
        public const string ExpiryDate = "ExpiryDate";

        /// <summary>
        /// Elements of XML Schema and of the schema's XBRL annotations, used when reading taxonomy
        /// schemas.
        /// </summary>
        public const string schemaNs = "http://www.w3.org/2001/XMLSchema";
        public const string schema = "schema";
        public const string schemaRefNs = "http://www.xbrl.org/2003/linkbase";
        public const string schemaRef = "schemaRef";
        public const string annotationNs = "http://www.w3.org/2001/XMLSchema";
        public const string annotation = "annotation";
        public const string documentationNs = "http://www.w3.org/2001/XMLSchema";
        public const string documentation = "documentation";
        public const string appinfoNs = "http://www.w3.org/2001/XMLSchema";
        public const string appinfo = "appinfo";
        public const string importNs = "http://www.w3.org/2001/XMLSchema";
        public const string import = "import";
        public const string linkbaseRefNs = "http://www.xbrl.org/2003/linkbase";
        public const string linkbaseRef = "linkbaseRef";
        public const string roleTypeNs = "http://www.xbrl.org/2003/linkbase";
        public const string roleType = "roleType";
        public const string elementNs = "http://www.w3.org/2001/XMLSchema";
        public const string element = "element";
        public const string definitionNs = "http://www.xbrl.org/2003/linkbase";
        public const string definition = "definition";
        public const string usedOnNs = "http://www.xbrl.org/2003/linkbase";
        public const string usedOn = "usedOn";
        public const string complexTypeNs = "http://www.w3.org/2001/XMLSchema";
        public const string complexType = "complexType";
        public const string restrictionNs = "http://www.w3.org/2001/XMLSchema";
        public const string restriction = "restriction";
        public const string simpleContentNs = "http://www.w3.org/2001/XMLSchema";
        public const string simpleContent = "simpleContent";
        public const string simpleTypeNs = "http://www.w3.org/2001/XMLSchema";
        public const string simpleType = "simpleType";
        public const string sequenceNs = "http://www.w3.org/2001/XMLSchema";
        public const string sequence = "sequence";

        /// <summary>
        /// Instance document elements: contexts, their dimension members and periods, units and the
        /// schema reference.
        /// </summary>
        public const string instanceprefix = "http://www.xbrl.org/2003/instance";
        public const string contextElement = "context";
        public const string identifier = "identifier";
        public const string scenario = "scenario";
        public const string segment = "segment";
        public const string explicitmemeberNs = "http://xbrl.org/2006/xbrldi";
        public const string explicitmemeber = "explicitMember";
        public const string typedmember = "typedMember";
        public const string typedmemberNs = "http://xbrl.org/2006/xbrldi";
        public const string instantdate = "instant";
        public const string startdate = "startDate";
        public const string enddate = "endDate";
        public const string schemaref = "schemaRef";
        public const string schemarefprefix = "http://www.xbrl.org/2003/linkbase";
        public const string period = "period";
        public const string entity = "entity";
        public const string unit = "unit";
        public const string measure = "measure";
        public const string unitdevide = "divide";
        public const string unitnumerator = "unitNumerator";
        public const string unitdenumerator = "unitDenominator";

        /// <summary>
        /// Footnote element names have no namespace constants here.
        /// </summary>
        public const string footnotelink = "footnoteLink";
        public const string footnote = "footnote";
        public const string footnotearc = "footnoteArc";

        /// <summary>
        /// These carry the literal "xlink" prefix, like AttributeName.schemahref.
        /// </summary>
        public const string footnotefrom = "xlink:from";
        public const string footnoteto = "xlink:to";

    }

}
