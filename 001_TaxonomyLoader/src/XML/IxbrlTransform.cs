using System;
using System.Collections.Generic;
using System.Linq;

namespace TaxonomyLoader.XML
{
    public class IxbrlTransform
    {
        private static List<string> LongMonthNames = new List<string>() { "January","February","March","April","May","June","July","August","September","October","November","December" };
        private static List<string> ShortMonthNames = new List<string>() { "Jan","Feb","Mar","Apr","May","Jun","Jul","Aug","Sep","Oct","Nov","Dec" };
        public const string DateStyleUK = "UK";
        public const string DateStyleUS = "US";
        public static string DateStyle = string.Empty;

        /// <summary>
        /// Picks the ixt date format from the separator and token positions. A month name in the
        /// first token means month-first (US), in the second token day-first (UK). Numeric dot or
        /// slash dates fall back to the static DateStyle, where anything other than "UK" gives the
        /// US form. Text with no known separator gives an empty format.
        /// </summary>
        public static string GetDateFormat(string dateVal)
        {
            string[] split = null;
            bool foundSlash = false;
            bool foundDot = false;

            // The separator check order matters: "12-Jan.2020" is split on '-' because the dash is
            // tested first.
            if (dateVal.Contains('-'))
            {
                split = dateVal.Split('-');
                
            }
            else if (dateVal.Contains('.'))
            {
                split = dateVal.Split('.');
                foundDot = true;
            }
            else if (dateVal.Contains('/'))
            {
                split = dateVal.Split('/');
                foundSlash = true;
            }
            else if (dateVal.Contains(' '))
            {
                split = dateVal.Split(' ');
            }
            else
            {
                return string.Empty;
            }
            

            // The month-name match is case-sensitive and exact, so "january" or "Sept" matches
            // nothing and falls through to the numeric branches.
            if (LongMonthNames.Contains(split[0]))
            {
                return "ixt:datelongus";
            }
            else if (ShortMonthNames.Contains(split[0]))
            {
                return "ixt:dateshortus";
            }
            else if (LongMonthNames.Contains(split[1]))
            {
                return "ixt:datelonguk";
            }
            else if (ShortMonthNames.Contains(split[1]))
            {
                return "ixt:dateshortuk";
            }
            else if (foundDot)
            {
                return DateStyle == DateStyleUK ? "ixt:datedoteu" : "ixt:datedotus";
            }
            else if (foundSlash)
            {
                return DateStyle == DateStyleUK ? "ixt:dateslasheu" : "ixt:dateslashus";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
