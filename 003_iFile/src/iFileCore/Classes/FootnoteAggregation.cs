/*
 * Reads and edits numeric markers in footnote text. A template footnote carries a number just
 * before "] =", as in "[1,234] =". GetFootnoteValueTemplate parses that number and reports where
 * its '[' sits, and AddFootnoteValueInstance can then insert an instance marker at that spot.
 * GetFootnoteValueInstance reads the number back out of the first marker, and
 * RemoveFootnoteValueInstance cuts that marker out again. All methods are static and share only
 * the marker constants.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// This Class has Method that checks whether a footnote is aggregated footnote; 
    /// Aggreated footnote are identifed by the instance value stored as [[Instance Value = 24 ]]
    /// </summary>
    public class FootnoteAggregation
    {
        /// <summary>
        /// Both marker parts include their surrounding spaces, so inserting a marker and then
        /// removing it gives back the original text.
        /// </summary>
        const String FootnoteInstanceStart = " [[Instance Value = ";
        const String FootnoteInstanceEnd = " ]] ";

        const String FootnoteTemplateStart = "] =";
        public static bool IsFootnoteAggregatedTemplate(String footnote)
        {
            if (footnote.Contains(FootnoteTemplateStart) == true)
                return true;
            return false;
        }

        public static bool IsFootnoteAggregatedInstance(String footnote)
        {
            if (footnote.Contains(FootnoteInstanceStart) == true)
                return true;
            return false;
        }

        /// <summary>
        /// The marker goes in after position insIndex. Passing the StIndex from
        /// GetFootnoteValueTemplate, which is one before the '[', puts it directly in front of the
        /// '['. For example, value 1234 inserts " [[Instance Value = 1234 ]] ".
        /// </summary>
        public static String AddFootnoteValueInstance(String footnote, double value, int insIndex)
        {
            footnote = footnote.Insert(insIndex+1, FootnoteInstanceStart + value + FootnoteInstanceEnd);
            return footnote;
        }

        public static String RemoveFootnoteValueInstance(String footnote)
        {
            int InstanceIndexStart = footnote.IndexOf(FootnoteInstanceStart);

            if (InstanceIndexStart == -1 || InstanceIndexStart > footnote.Length)
                return null;

            int InstanceIndexEnd = footnote.IndexOf(FootnoteInstanceEnd, InstanceIndexStart);

            if ((InstanceIndexEnd == -1) || (InstanceIndexEnd > footnote.Length))
                return null;

            // Moves the end past the closing marker so it is removed with the opening one; for
            // example, "A [[Instance Value = 5 ]] B" becomes "AB". When no complete marker is
            // found, the method returns null, not the input.
            InstanceIndexEnd = InstanceIndexEnd + FootnoteInstanceEnd.Length;
            if ((InstanceIndexEnd > footnote.Length) || (InstanceIndexEnd < InstanceIndexStart))
                return null;

            String footnoteModified = footnote.Substring(0, InstanceIndexStart);
            footnoteModified = footnoteModified + footnote.Substring(InstanceIndexEnd);
            return footnoteModified;
        } 
        public static double? GetFootnoteValueTemplate(String footnote, ref int StIndex)
        {
            // Exactly two parts are required, so a footnote with no "] =" or with several of them
            // yields null.
            var strList = Regex.Split(footnote, FootnoteTemplateStart).ToList();

            if (strList != null && strList.Count > 0)
            {
                if (strList.Count == 2)
                {
                    var str = strList[0];
                    // For "Total [1,234] = x" the first part is "Total [1,234". Its last '[' is at
                    // index 6, so StIndex becomes 5, and "1,234" loses its comma and parses to
                    // 1234. StIndex is set even when parsing then fails. With no '[' it becomes -2
                    // and the whole first part is parsed.
                    StIndex = str.LastIndexOf('[') - 1;
                    str = str.Substring(str.LastIndexOf('[') + 1);
                    str=str.Replace(",", string.Empty);
                    double templateVar = -1;

                    if (double.TryParse(str, out templateVar) == true)
                        return templateVar;
                }
            }
            return null;
        }
        public static double? GetFootnoteValueInstance(String footnote)
        {
            int InstanceIndexStart = footnote.IndexOf(FootnoteInstanceStart);

            if (InstanceIndexStart == -1 || InstanceIndexStart > footnote.Length)
                return null;

            // Skips past the opening marker so the substring holds only the number text, which
            // double.TryParse must accept in full; anything else returns null.
            InstanceIndexStart = InstanceIndexStart + FootnoteInstanceStart.Length;

            if (InstanceIndexStart > footnote.Length)
                return null;

            int InstanceIndexEnd = footnote.IndexOf(FootnoteInstanceEnd, InstanceIndexStart);

            if ((InstanceIndexEnd == -1) || (InstanceIndexEnd > footnote.Length))
                return null;

            if (InstanceIndexEnd < InstanceIndexStart)
                return null;

            String str = footnote.Substring(InstanceIndexStart, InstanceIndexEnd - InstanceIndexStart);
            double instanceVar = 0.0;
            if (double.TryParse(str, out instanceVar) == true)
                return instanceVar;

            return null;
        }
    }
}
