using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TaxonomyLoader
{
    /// <summary>
    /// Outlines a search in an instance for an element
    /// </summary>
    [Serializable()]
    public class InstanceElement
    {
        public const string StartInsEl = "<";
        public const string EndQuote = "\" ";
        public const string EndInsEl = ">";
        public const string EndStEl = "</";
        public const string EndComment = "-->";
        public const string StartComment = "<!--";
        public const string UnitStr = "unitRef=\"";
        public const string ContextStr = " contextRef=\"";
        public const string DecimalStr = "decimals=\"";
        public const string ElementIdStr = "id=\"";

        #region Constructors
        public InstanceElement() { }
        public InstanceElement(InstanceElement copy)
        {
            contextRef = copy.contextRef;
            decimals = copy.decimals;
            // Element is assigned after contextRef and decimals but before ElementNs, so
            // prefixElement is only rebuilt once both parts are set. The direct prefixElement
            // assignment below then overwrites whatever the setters derived.
            Element = copy.Element;
            ElementHref = copy.ElementHref;
            ElementNs = copy.ElementNs;
            ExcelAddress = copy.ExcelAddress;
            footnoteId = copy.footnoteId;
            FootNotes = copy.FootNotes;
            // The copy shares the same FootNotes list instance, so adding a footnote to the copy
            // also adds it to the source. ElPref, ElementId and PreffereLabel are not copied.
            mtchValWithTemplate = copy.mtchValWithTemplate;
            PageDetails = copy.PageDetails;
            precision = copy.precision;
            prefixElement = copy.prefixElement;
            unitRef = copy.unitRef;
            value = copy.value;
            ScaleInTens = copy.ScaleInTens;
        }
        #endregion
        /// <summary>
        /// The namespace the element is contained in, within the taxonomy
        /// </summary>
        private string _elementNs;
        /// <summary>
        /// the namespace of the element
        /// </summary>
        public string ElementNs
        {
            get { return _elementNs; }
            set
            {
                _elementNs = value;

                // prefixElement is rebuilt only when both namespace and element name are
                // non-empty; otherwise it keeps its earlier value. A namespace with a mapped
                // prefix gives "prefix:name", and an unmapped one falls back to "namespace:name".
                if (_elementNs != null && _elementNs != String.Empty &&
                    _element != null && _element != String.Empty)
                {
                    // The prefix map is static and read when the setter runs, so changing
                    // InstanceClass.NamespacesPrefix later does not update elements already built.
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixElement = _elementNs + ":" + _element;
                    else if(InstanceClass.NamespacesPrefix.ContainsKey(_elementNs))
                        prefixElement = InstanceClass.NamespacesPrefix[_elementNs] + ":" + _element;
                    else
                        prefixElement = _elementNs + ":" + _element;
                }
            }
        }

        private string _element;        
        /// <summary>
        /// properly formatted for use in an instance as ns:el_name
        /// </summary>
        public string Element
        {
            get { return _element; }
            set
            {
                _element = value;

                // Same derivation as in ElementNs, so setting the two properties in either order
                // gives the same prefixElement.
                if (_elementNs != null && _elementNs != String.Empty &&
                    _element != null && _element != String.Empty)
                {
                    if (InstanceClass.NamespacesPrefix == null)
                        prefixElement = _elementNs + ":" + _element;
                    else if (InstanceClass.NamespacesPrefix.ContainsKey(_elementNs))
                        prefixElement = InstanceClass.NamespacesPrefix[_elementNs] + ":" + _element;
                    else
                        prefixElement = _elementNs + ":" + _element;
                }
            }
        }
        /// <summary>
        /// This is the value specified on the SEC excel template else where
        /// </summary>
        public string prefixElement { get; set; }
        /// <summary>
        /// Gives a description of where the information can be found in a doc, ie. page 3 section 4
        /// </summary>
        public string PageDetails { get; set; }
        /// <summary>
        /// The element can point to a different file should this be loaded in an exploded instance. 
        /// </summary>
        public string ElementHref { get; set; }
        /// <summary>
        /// Element prefix
        /// </summary>
        public string ElPref { get; set; }
        /// <summary>
        /// Id to the element, for example (f-12), would be used for footnotes
        /// </summary>
        public string ElementId { get; set; }
        /// <summary>
        /// used to identify what context the element falls in
        /// </summary>
        public string contextRef { get; set; }
        /// <summary>
        /// identifies what unit has been used, if the value if decimal based
        /// </summary>
        public string unitRef { get; set; }
        /// <summary>
        /// for decimals elements, identifies the correct presition to use 
        /// </summary>
        public string decimals { get; set; }
        /// <summary>
        /// for decimals elements, identifies the caculation of significance
        /// </summary>
        public string precision { get; set; }
        /// <summary>
        /// an identifier if this element has a footnote linked to it.
        /// The footnote that is created has the footnote number of the id number minus 1.
        /// This is done only when creating the xml frag, so that the footnote is available
        /// when making the substitution of letters, as the xml fragment is created to be 
        /// sent to the dts for this substitution. The substition itself is only done after footnotes
        /// has been returned and the fragment rebuilt.
        /// </summary>
        public string footnoteId { get; set; }
        /// <summary>
        /// The value this element is reported with
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// A list of footnotes referenced to this element
        /// </summary>
        public List<string> FootNotes { get; set; }
        /// <summary>
        /// Identifies the excel cell that has been loaded with a footnote
        /// </summary>
        public string ExcelAddress { get; set; }
        /// <summary>
        /// Identifies if the footnote created from template ids, etc is required to
        /// be used as a preferred label value
        /// </summary>
        public string PreffereLabel { get; set; }
        /// <summary>
        /// When matching up instances with the xml fragment, the value
        /// may be converted to times 10,000 to expedite the sec to match with
        /// the correct tag.
        /// </summary>
        public bool mtchValWithTemplate { get; set; }
        /// <summary>
        ///  identifies how many tens this element has been scaled to
        /// </summary>
        public int ScaleInTens { get; set; }

        #region Static Methods
        /// <summary>
        /// This is used when the list panel is used with a search expression, it uses
        /// the start and end settings to get the xml frag for that range.
        /// </summary>
        /// <param name="instEls"></param>
        /// <returns></returns>
        public static string GetXML(List<InstanceElement> instEls, int start, int end)
        {
            StringBuilder sbRetVal = new StringBuilder();
            int i = 0;
            foreach (InstanceElement insEl in instEls)
            {
                // Paging is by position in the list: items with index start up to end-1 are
                // written. With start at 10 and end at 20, ten facts are written. If end is not
                // greater than start, the result is empty.
                if (i < start)
                { i++; continue; }

                if (i >= end) break;

                InstanceElement.GetXML(insEl, ref sbRetVal);
                i++;
            }

            return (sbRetVal).ToString();
        }
        /// <summary>
        /// used to build xml fragment from footnote list saved on the instanceFile clsss
        /// </summary>
        /// <param name="instFootnotes"></param>
        /// <returns></returns>
        public static string GetXML(List<InstanceFootNote> instFootnotes, int start, int end)
        {
            StringBuilder sbRetVal = new StringBuilder();
            int i = 0;
            foreach (InstanceFootNote insF in instFootnotes)
            {
                // Same half-open range [start, end) as the fact overload, applied to footnotes.
                if (i < start)
                { i++; continue; }

                if (i >= end)
                    break;

                // Each footnote writes three parts in order: a locator to the fact id labelled
                // with FromFootnoteId, the footnote resource labelled with ToFootnoteId, and the
                // arc from the first label to the second. The labels have to match for the arc to
                // resolve.
                sbRetVal.Append("<link:loc xlink:href=\"#")
                    .Append(insF.Id)
                    .Append("\" xlink:label=\"")
                    .Append(insF.FromFootnoteId)
                    .Append("\" xlink:type=\"locator\"/>");
                sbRetVal.Append(System.Environment.NewLine);
                sbRetVal.Append("<link:footnote xlink:label=\"")
                    .Append(insF.ToFootnoteId)
                    .Append("\" xlink:role=\"http://www.xbrl.org/2003/role/footnote\" xlink:type=\"resource\" xml:lang=\"" +
                    TaxonomyManaging.language + "\">");
                // The footnote text is appended as it is, without escaping, so it must already be
                // valid XML content.
                sbRetVal.Append(insF.FootnoteText);
                sbRetVal.Append("</link:footnote>");
                sbRetVal.Append(System.Environment.NewLine);
                sbRetVal.Append("<link:footnoteArc order=\"1.0\" xlink:arcrole=\"http://www.xbrl.org/2003/arcrole/fact-footnote\" xlink:from=\"")
                    .Append(insF.FromFootnoteId)
                    .Append("\" xlink:to=\"")
                    .Append(insF.ToFootnoteId)
                    .Append("\" xlink:type=\"arc\"/>");
                sbRetVal.Append(System.Environment.NewLine);

                i++;
            }

            return (sbRetVal).ToString();
        }

        public static string GetXML(List<InstanceElement> instEls)
        {
            StringBuilder sbRetVal = new StringBuilder();
            foreach (InstanceElement insEl in instEls)
            {
                // contextRef is always written, even when null, which gives contextRef="". Each
                // attribute ends with a quote and a space, so the tag closes as `... ">`.
                sbRetVal.Append(StartInsEl + insEl.prefixElement)
                    .Append(ContextStr)
                    .Append(insEl.contextRef)
                    .Append(EndQuote);
                // unitRef, decimals and the id are written only when non-empty. Non-numeric facts
                // therefore get no unitRef or decimals.
                if (!String.IsNullOrEmpty(insEl.unitRef))
                {
                    sbRetVal.Append(UnitStr)
                        .Append(insEl.unitRef)
                        .Append(EndQuote);
                }
                if (!String.IsNullOrEmpty(insEl.decimals))
                {
                    sbRetVal.Append(DecimalStr)
                        .Append(insEl.decimals)
                        .Append(EndQuote);
                }
                // footnoteId is written as the fact's id attribute so that a footnote locator's
                // href can point to it.
                if (!String.IsNullOrEmpty(insEl.footnoteId))
                {
                    sbRetVal.Append(ElementIdStr)
                        .Append(insEl.footnoteId)
                        .Append(EndQuote);
                }
                sbRetVal.Append(EndInsEl)
                    .Append(insEl.value)
                    .Append(EndStEl)
                    .Append(insEl.prefixElement)
                    .Append(EndInsEl);
                sbRetVal.Append(System.Environment.NewLine);

                //just used for documentation
                if (!String.IsNullOrEmpty(insEl.PageDetails))
                {
                    sbRetVal.Append(StartComment + insEl.PageDetails + EndComment);
                }

            }

            return (sbRetVal).ToString();
        }
        /// <summary>
        /// Appends one fact to the caller's builder. The output matches the list overload apart
        /// from the page-details comment. The ref is not needed to append to the builder, since
        /// StringBuilder is a reference type.
        /// </summary>
        public static void GetXML(InstanceElement insEl, ref StringBuilder sbRetVal)
        {
            //<dei:EntityCommonStockSharesOutstanding 
            sbRetVal.Append(StartInsEl + insEl.prefixElement)
                    .Append(ContextStr)
                    .Append(insEl.contextRef)
                    .Append(EndQuote);
            if (insEl.unitRef != null && insEl.unitRef != String.Empty)
            {
                sbRetVal.Append(UnitStr)
                    .Append(insEl.unitRef)
                    .Append(EndQuote);
            }
            if (insEl.decimals != null && insEl.decimals != String.Empty)
            {
                sbRetVal.Append(DecimalStr)
                    .Append(insEl.decimals)
                    .Append(EndQuote);
            }
            if (insEl.footnoteId!= null && insEl.footnoteId != String.Empty)
            {
                sbRetVal.Append(ElementIdStr)
                    .Append(insEl.footnoteId)
                    .Append(EndQuote);
            }
            sbRetVal.Append(EndInsEl)
                    .Append(insEl.value)
                    .Append(EndStEl)
                    .Append(insEl.prefixElement)
                    .Append(EndInsEl);
            sbRetVal.Append(System.Environment.NewLine);
        }
        #endregion
        #region Equals
        /// <summary>
        /// Two elements are equal when prefixed name, context and unit match; value, decimals and
        /// footnote id are ignored, so a duplicate fact with a different value still counts as
        /// equal. GetHashCode is not overridden to match, so hash-based collections may not treat
        /// equal elements as the same key.
        /// </summary>
        public override bool Equals(Object obj)
        {
            bool equals = false;
            InstanceElement insEl = obj as InstanceElement;
            if (insEl == null) return false;
            if (this.prefixElement == insEl.prefixElement &&
                this.contextRef == insEl.contextRef &&
                this.unitRef == insEl.unitRef)
            {
                equals = true;
            }
            return equals;
        }
        #endregion
    }
}
