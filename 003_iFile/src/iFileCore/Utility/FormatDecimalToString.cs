/*
 * Rewrites a number string in exponent notation as plain digits. It splits off the exponent and
 * the sign, turns the mantissa into a digit string with a decimal point position, and moves that
 * point by the exponent. It then pads with zeros and trims leading and trailing zeros. Any text
 * that cannot be read this way is returned unchanged.
 */
using System;
using System.Globalization;
using System.Text;

namespace iFile.iFileCore.Utility
{
    /// <summary>
    /// Writes numbers that Excel gives in exponent notation as plain digits.
    /// </summary>
    public static class FormatDecimalToString
    {
        /// <summary>
        /// "1.5E+20" gives "150000000000000000000", "-2.5E-3" gives "-0.0025". Text without an
        /// exponent is returned as it is.
        /// </summary>
        public static string ToLongString(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Parsing uses the trimmed text, but every early return gives back the original value.
            string text = value.Trim();
            int ePos = text.IndexOfAny(new char[] { 'E', 'e' });
            if (ePos < 0)
                return value;

            int exponent;
            // The exponent may carry a sign, so "+20" and "-3" both parse. A missing or malformed
            // exponent returns the input.
            if (!int.TryParse(text.Substring(ePos + 1), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out exponent))
                return value;

            string mantissa = text.Substring(0, ePos);
            string sign = string.Empty;
            if (mantissa.StartsWith("-") || mantissa.StartsWith("+"))
            {
                if (mantissa.StartsWith("-"))
                    sign = "-";
                mantissa = mantissa.Substring(1);
            }

            // A mantissa written with the current culture's separator, such as "1,5", is turned
            // into "1.5" before the point is located.
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (separator != "." && mantissa.Contains(separator))
                mantissa = mantissa.Replace(separator, ".");

            int pointPos = mantissa.IndexOf('.');
            string digits = mantissa.Replace(".", string.Empty);
            // The count of digits before the point. For "1.5" the digits are "15" and the count is
            // 1.
            int intDigits = pointPos < 0 ? digits.Length : pointPos;
            foreach (char c in digits)
            {
                // Thousands separators or a second sign make the input unreadable, so the input is
                // returned as it was.
                if (!char.IsDigit(c))
                    return value;
            }

            // The decimal point moves by the exponent.
            int newPointPos = intDigits + exponent;
            StringBuilder result = new StringBuilder();
            // For "-2.5E-3", 1-3 gives -2, which yields "0." plus "00" plus "25".
            if (newPointPos <= 0)
            {
                result.Append("0.");
                result.Append('0', -newPointPos);
                result.Append(digits);
            }
            else if (newPointPos >= digits.Length)
            {
                result.Append(digits);
                result.Append('0', newPointPos - digits.Length);
            }
            else
            {
                result.Append(digits.Substring(0, newPointPos));
                result.Append('.');
                result.Append(digits.Substring(newPointPos));
            }

            string plain = result.ToString();
            // Trailing zeros are trimmed only after a decimal point, because in an integer they
            // are significant.
            if (plain.Contains("."))
                plain = plain.TrimEnd('0').TrimEnd('.');
            plain = plain.TrimStart('0');
            // ".0025" becomes "0.0025", and an all-zero result becomes "0".
            if (plain.Length == 0 || plain.StartsWith("."))
                plain = "0" + plain;
            // A zero result drops the sign, so "-0E+5" gives "0".
            if (plain == "0")
                return plain;
            return sign + plain;
        }
    }
}
