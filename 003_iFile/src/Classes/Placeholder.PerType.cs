using System;
using System.Text.RegularExpressions;

namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// The period type of a domain placeholder's dimension (its xbrli:periodType in the taxonomy), which
        /// LayoutEditorBL reads from the placeholder's dimension cell on the sheet; Duration on the other placeholders.
        /// </summary>
        public PerTypes PerType { get; set; }

        public enum PerTypes { Duration, Instant }

        /// <summary>The period type of the dimension in a "hypercube::dimension" cell value.</summary>
        internal static PerTypes GetPerType(object hycDim)
        {
            string[] parts = Regex.Split(Convert.ToString(hycDim) ?? "", DomainElement.S_HycDimDom);
            TaxonomyLoader.XsdElement dim = parts.Length > 1 ? new TaxonomyLoader.TaxonomyManaging().GetElementDetailByHref(parts[1]) : null;
            return dim != null && dim.PeriodType == "instant" ? PerTypes.Instant : PerTypes.Duration;
        }
    }
}
