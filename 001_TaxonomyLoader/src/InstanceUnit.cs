/*
 * Describes an XBRL unit and serialises a list of units as xbrli:unit elements, one after another,
 * each followed by a newline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TaxonomyLoader
{
    [Serializable]
    public class InstanceUnit
    {
        public string Id { get; set; }

        public string Measure { get; set; }
        public string UnitNumerator { get; set; }
        public string UnitDenominator { get; set; }

        public static string GetXML(List<InstanceUnit> instUnits)
        {
            StringBuilder sb = new StringBuilder();
            foreach (InstanceUnit u in instUnits)
            {
                sb.Append("<xbrli:unit id=\"").Append(u.Id).Append("\">").Append(Environment.NewLine);
                // A non-empty Measure gives a single-measure unit. Otherwise the unit is written
                // as a divide of UnitNumerator over UnitDenominator, and null parts appear as
                // empty measures. Id "u1" with Measure "iso4217:EUR" gives a unit element wrapping
                // <xbrli:measure>iso4217:EUR</xbrli:measure>. An empty list returns an empty
                // string.
                if (u.Measure != null && u.Measure != "")
                {
                    sb.Append("<xbrli:measure>").Append(u.Measure).Append("</xbrli:measure>").Append(Environment.NewLine);
                }
                else
                {
                    sb.Append("<xbrli:divide>").Append(Environment.NewLine)
                        .Append("<xbrli:unitNumerator><xbrli:measure>").Append(u.UnitNumerator).Append("</xbrli:measure></xbrli:unitNumerator>").Append(Environment.NewLine)
                        .Append("<xbrli:unitDenominator>").Append(Environment.NewLine)
                        .Append("<xbrli:measure>").Append(u.UnitDenominator).Append("</xbrli:measure></xbrli:unitDenominator>").Append(Environment.NewLine)
                        .Append("</xbrli:divide>").Append(Environment.NewLine);
                }
                sb.Append("</xbrli:unit>");
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }
    }
}
