/*
 * Sums reported amounts over a tree of definition arcs and provides string helpers for spreadsheet
 * column letters, "Sheet!Cell" addresses, href fragments and numeric character entities.
 * ManipulateTreeValue recurses through DefinitionArc children and looks up each member in the
 * auto-calculate list by its ToHref, passing "reported" flags back up through ref parameters. The
 * extension methods are stateless and share only the private constants and the alphabet string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    partial class DimDomBL
    {
        /// <summary>
        /// Leaves return the Value and IsReported of the first list entry whose DomainMember equals
        /// ToHref, or 0 and not reported when there is none. Inner nodes sum their children and
        /// count as reported when any child was reported. Any exception returns 0 and leaves
        /// isReported at its incoming value.
        /// </summary>
        public double ManipulateTreeValue(DefinitionArc dfArc, ref List<AutoCalculateDomain> autCalDom, ref bool isReported)
        {
            double sumValue;

            try
            {
                if (dfArc.Children.Count == 0)
                {
                    if (autCalDom.Find(p => p.DomainMember == dfArc.ToHref) != null)
                    {
                        isReported = autCalDom.Find(p => p.DomainMember == dfArc.ToHref).IsReported;
                        return autCalDom.Find(p => p.DomainMember == dfArc.ToHref).Value;
                    }
                    else
                    {
                        isReported = false;
                        return 0;
                    }
                }

                sumValue = 0;

                bool hasChil = false;
                for (int i = 0; i < dfArc.Children.Count; i++)
                {
                    bool childReported = false;
                    // Each child gets a fresh false flag, so one child's result does not leak into
                    // the next.
                    sumValue = sumValue + (ManipulateTreeValue(dfArc.Children[i], ref autCalDom, ref childReported));

                    if (childReported)
                    {
                        hasChil = true;
                    }
                }

                // When no descendant was reported, the node's own entry replaces the children's
                // sum if that entry is reported. For example, children worth 3 and 4 (both
                // unreported) plus an own reported entry of 10 give 10, reported. If the node has
                // no entry, Find returns null and the catch returns 0.
                if (!hasChil)
                {
                    if (autCalDom.Find(p => p.DomainMember == dfArc.ToHref).IsReported)
                    {
                        sumValue = autCalDom.Find(p => p.DomainMember == dfArc.ToHref).Value;
                        hasChil = true;
                    }
                }

                isReported = hasChil;
                return sumValue;
            }
            catch (Exception)
            {

                return 0;
            }
        }

    }
    public static class ExtensionMethods
    {
        public static string GetLastCharUpper(this string str)
        {
            char[] letters = str.ToCharArray();
            letters[letters.Length - 1] = letters[letters.Length - 1].ToString().ToUpper().ToCharArray()[0];
            string CharUpper = new string(letters);
            return CharUpper;
        }
        /// <summary>
        /// Index i holds the letter for column number i + 1, which is what Chr and Asc rely on.
        /// </summary>
        private const string alphabets = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        /// <summary>
        /// Maps 1..26 to "A".."Z" and 27..700 to two letters; anything else gives "NA". Example: 28
        /// gives firstByte floor(27/26) = 1 and secondByte 28 % 26 = 2, so "AB".
        /// </summary>
        public static string Chr(this int p_intByte)
        {
            int firstByte, secondByte;
            string intToChar;

            if (p_intByte <= 0 || p_intByte > 26)
            {
                if (p_intByte <= 26 || p_intByte > 700)
                    return Na;
                firstByte = Convert.ToInt32(Math.Floor((p_intByte - 1) / 26d));
                secondByte = p_intByte % 26;
                // A remainder of 0 means the last letter, Z: 52 gives firstByte 1 and secondByte
                // 26, so "AZ".
                if (secondByte == 0)
                    secondByte = 26;
                return intToChar = alphabets[firstByte - 1].ToString() + alphabets[secondByte - 1].ToString();
            }
            return intToChar = alphabets[p_intByte - 1].ToString();
        }
        /// <summary>
        /// One letter gives its position (1..26), or 0 when it is not in the alphabet. Two letters
        /// give first * 26 + second, so "AB" gives 28. Null or any other length gives -1.
        /// </summary>
        public static int Asc(this string p_strChar)
        {
            int firstByte, secondByte, returnValue;
            if (p_strChar == null || p_strChar.Length != 1)
                return p_strChar != null && p_strChar.Length == 2 ? (firstByte = alphabets.IndexOf(p_strChar[0].ToString(), StringComparison.CurrentCultureIgnoreCase) + 1, secondByte = alphabets.IndexOf(p_strChar[1].ToString(), StringComparison.CurrentCultureIgnoreCase) + 1, returnValue = firstByte * 26 + secondByte).Item3 : -1; // the tuple is evaluated left to right; its last item is the result
            return returnValue = alphabets.IndexOf(p_strChar, StringComparison.CurrentCultureIgnoreCase) + 1;
        }
        /// <summary>
        /// Digits count only after the first letter has been seen, so "$B$7" gives 7 and "12" gives
        /// 0.
        /// </summary>
        public static int GetRowFromCellAddress(this string cellAddr)
        {
            string result = string.Empty;
            bool isFound = false;
            foreach (char singleChar in cellAddr)
            {
                int charVal = (int)singleChar;
                if ((charVal >= 65 && charVal <= 91) || (charVal >= 97 && charVal <= 122))
                {
                    isFound = true;
                }
                if (isFound)
                {
                    if (charVal >= 48 && charVal <= 57)
                    {
                        result += singleChar;
                    }
                }
            }
            if (result == string.Empty)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(result);
            }
        }
        /// <summary>
        /// Keeps every letter in the string, wherever it appears. "$AB$12" gives "AB", but a full
        /// "Sheet1!B7" would also pick up the sheet's letters, so pass it only the part after '!'.
        /// </summary>
        public static string GetColumnFromCellAddress(this string cellAddr)
        {
            string result = string.Empty;

            foreach (char singleChar in cellAddr)
            {
                int charVal = (int)singleChar;
                if ((charVal >= 65 && charVal <= 91) || (charVal >= 97 && charVal <= 122))
                {
                    result += singleChar;
                }
            }
            if (result == string.Empty)
            {
                return string.Empty;
            }
            else
            {
                return result;
            }
        }
        /// <summary>
        /// Returns the second '_' segment after '#': "x.xsd#pref_Name" gives "Name", and "a#p_b_c"
        /// gives "b". It returns an empty string when there is no '#' or no '_', and any exception
        /// is swallowed the same way.
        /// </summary>
        public static string GetLocatorLabelFromHref(this string href)
        {
            try
            {
                string[] parts = href.Split('#');
                if (parts.Length > 1)
                {
                    parts = parts[1].Split('_');
                    if (parts.Length > 1)
                    {
                        return parts[1];
                    }
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }
        /// <summary>
        /// Unlike GetLocatorLabelFromHref, this also accepts a bare "pref_Name" without '#', and it
        /// returns the segment after the first '_'.
        /// </summary>
        public static string ElementName(this string href)
        {
            if (href.Contains('#'))
            {
                return href.Split('#')[1].Split('_')[1];
            }
            return href.Split('_')[1];
        }
        public static string ReplaceHtmlEntities(this string str)
        {
            // A null input makes str.Length throw inside the try, so the result is an empty
            // string.
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    int ascii_value = str[i];
                    // Only characters 128..255 are written as numeric entities; "é" (233) becomes
                    // "&#233;".
                    if (ascii_value > 127 && ascii_value < 256)
                    {
                        stringBuilder.Append(AmpHash).Append(ascii_value).Append(SemiColon);
                    }
                    else
                    {
                        stringBuilder.Append(str[i]);
                    }
                }
            }
            catch (Exception)
            {
            }

            return stringBuilder.ToString();
        }
        private const string Na = "NA";
        private const string AmpHash = "&#";
        private const string SemiColon = ";";
        private const char Amp = '&';
        private const char SemiColonChar = ';';
        public const char Hash = '#';
        public const char Colon = ':';
        public const char UnderScore = '_';
        public const char FwSlash = '/';
        public const char Comma = ',';
        /// <summary>
        /// Reverses ReplaceHtmlEntities: "&amp;#233;" becomes "é". Decoded values outside 128..255,
        /// and non-numeric entities (TryParse gives 0), are dropped from the output. If an entity
        /// has no closing ';', the read runs past the end and the catch returns the text built so
        /// far.
        /// </summary>
        public static string PlaceHtmlEntities(this string str)
        {
            StringBuilder stringBuilder = new StringBuilder();
            try
            {
                int strLength = str.Length;
                for (int i = 0; i < strLength; i++)
                {
                    if ((str[i] == Amp) &&
                    (i != strLength - 1) && (str[i + 1] == Hash))
                    {
                        string numString = string.Empty;
                        // Skips the "&#" so that only the digits up to ';' are collected; the for
                        // loop's increment then moves past the ';'.
                        i = i + 2;
                        while (str[i] != SemiColonChar)
                        {
                            numString = numString + str[i];
                            i = i + 1;
                        }
                        int numInt = 1;
                        int.TryParse(numString, out numInt);
                        char convertedChar = Convert.ToChar(numInt);
                        if (numInt > 127 && numInt < 256)
                        {
                            stringBuilder.Append(convertedChar.ToString());
                        }
                    }
                    else
                    {
                        stringBuilder.Append(str[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// "a.xsd#pref_X" gives "pref_X", "pref:X" gives "pref_X", and null is returned unchanged.
        /// </summary>
        public static string ElementId(this string href)
        {
            string eltId = href;

            if (href != null)
            {
                // Switched this condition around since we are given both href and fupart (href without Uri part)
                if (href.Contains('#'))
                {
                    eltId = href.Split('#')[1];
                }
                else
                {
                    eltId = href.Replace(Colon, UnderScore);
                }
            }
            return eltId;
        }
        /// <summary>
        /// Returns the text after the last '/', so "a/b/c" gives "c", and a string without '/' is
        /// returned as is.
        /// </summary>
        public static string ElrPart(this string extLink)
        {
            string[] links = extLink.Split(FwSlash);
            extLink = links[links.Length - 1];
            return extLink;
        }
        /// <summary>
        /// Splits at the first '!': "Sheet1!B7" gives "Sheet1". Without '!' the result is null.
        /// </summary>
        public static string GetSheetName(this string address)
        {
            string name = null;

            char splitChar = '!';
            if (address.Contains(splitChar))
            {
                name = address.Substring(0, address.IndexOf(splitChar));
            }

            return name;
        }
        /// <summary>
        /// The counterpart of GetSheetName: "Sheet1!B7" gives "B7", and a string without '!' gives
        /// null.
        /// </summary>
        public static string GetCellAddress(this string address)
        {
        string name = null;

            char splitChar = '!';
            if (address.Contains(splitChar))
            {
                name = address.Substring(address.IndexOf(splitChar) + 1);
            }

            return name;
        }
        /// <summary>
        /// True when the text holds every one of the parts: "topunit".Contains("top", "unit").
        /// </summary>
        public static bool Contains(this string str, params string[] parts)
        {
            // With no parts, All is vacuously true.
            return parts.All(str.Contains);
        }
        /// <summary>
        /// True when the text is the parts joined: "topserialnumbers".Equals("top", "serialnumbers").
        /// </summary>
        public static bool Equals(this string str, params string[] parts)
        {
            return str == string.Concat(parts);
        }
    }
    public static class NewElementExtensionMethods
    {
        private const string XsdPref = ".xsd#pref_";
        /// <summary>
        /// The match is on the leading text only, so an href with a file name before ".xsd" returns
        /// false.
        /// </summary>
        public static bool IsHrefNewElement(this string Href)
        {
            if (Href.StartsWith(XsdPref) == true)
            {
                return true;
            }

            return false;
        }
    }
}
