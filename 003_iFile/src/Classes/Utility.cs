/*
 * Holds two static helpers: a recursive search for a file by name, and a converter from
 * scientific-notation number strings to plain decimal text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace iFile.Classes
{
    class Utility
    {
        /// <summary>
        /// Searches depth-first: the files of the current directory are compared first, by exact
        /// case-sensitive name, before recursing into each subdirectory. The first match's full
        /// path is returned, and null means there is no match anywhere below baseDir.
        /// </summary>
        public static string SearchFile(string fileName, string baseDir)
        {
            DirectoryInfo dir = new DirectoryInfo(baseDir);
            foreach (FileInfo fi in dir.GetFiles())
            {
                if (fi.Name == fileName) return fi.FullName;
            }
            foreach (DirectoryInfo di in dir.GetDirectories())
            {
                string tmp = SearchFile(fileName, di.FullName);
                if (tmp != null) { return tmp; }
            }
            return null;
        }

        /// <summary>
        /// Splits the exponent at 'E' and the mantissa at '.', then moves the decimal point by
        /// padding zeros or inserting the separator. Example: "1.23E5" gives digits "123", and
        /// power 5 is at least the 2 fraction digits, so the result is "123"+"000" = "123000".
        /// "1.5E-3" gives "0." + two zeros + "15" = "0.0015". Any parsing failure returns the input
        /// unchanged.
        /// </summary>
        static public string ToLongString(string input)
        {
            string str = input.ToString().ToUpper();

            try
            {

                // The input is already uppercased, so a lowercase 'e' is also detected; strings
                // without it come back uppercased.
                if (!str.Contains("E"))
                    return str;

                bool negativeFlag = false;
                if (str[0] == '-')
                {
                    str = str.Remove(0, 1);
                    negativeFlag = true;
                }
                char decSeparator = '.';

                string[] exp = str.Split('E');
                string[] decPart = exp[0].Split(decSeparator);
                if (decPart.Length == 1)
                    decPart = new string[] { exp[0], "0" };
                int powerOf10 = int.Parse(exp[1]);
                string fullNumber = decPart[0] + decPart[1];
                if (powerOf10 > 0)
                {
                    if (powerOf10 >= decPart[1].Length)
                        str = fullNumber + GetZeros(powerOf10 - decPart[1].Length);
                    else
                        str = fullNumber.Insert(decPart[0].Length + powerOf10, decSeparator.ToString());
                }
                else
                {
                    str = "0" + decSeparator + GetZeros(powerOf10 + decPart[0].Length) + fullNumber;
                    str = str.TrimEnd('0');
                }

                if (negativeFlag)
                    str = "-" + str;

                return str;

            }
            catch (Exception)
            {
                return input;
            }
        }

        private static string GetZeros(int zeroCount)
        {
            if (zeroCount < 0)
                zeroCount = Math.Abs(zeroCount);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < zeroCount; i++)
                sb.Append("0");

            return sb.ToString();
        }

    }
}
