/*
 * Three nested XmlSerializer classes read one DimensionDefault entry of a minimum tagging sheet.
 * The entry is a HyperCube attribute with Dimension children; each Dimension is an Id attribute
 * with Domain children, and each Domain is an Id attribute. GetDomainListForMinTagForHighlighting
 * finds the entry whose HyperCube equals the hypercube's element id, then turns the ids into
 * hrefs, mapping each dimension href to its domain hrefs. It checks both lists for null, so an
 * entry without Dimension or Domain elements counts as having none.
 */
using System;

namespace iFile.iFileCore.Classes
{
    // The DimensionDefault children of MinimumTagSheetsMinimumTagSheet (SheetDetails.cs): the
    // default domains of each dimension of a hypercube in the minimum tagging view.
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MinimumTagSheetsMinimumTagSheetDimensionDefault
    {

        /// <summary>
        /// Dimension elements in file order. When this is null,
        /// GetDomainListForMinTagForHighlighting returns null for the hypercube.
        /// </summary>
        private System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetDimensionDefaultDimension> dimensionField;

        /// <summary>
        /// Compared with the element id taken from the hypercube href by ElementId(), not with the
        /// full href.
        /// </summary>
        private string hyperCubeField;

        [System.Xml.Serialization.XmlElementAttribute("Dimension", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetDimensionDefaultDimension> Dimension
        {
            get
            {
                return this.dimensionField;
            }
            set
            {
                this.dimensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string HyperCube
        {
            get
            {
                return this.hyperCubeField;
            }
            set
            {
                this.hyperCubeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MinimumTagSheetsMinimumTagSheetDimensionDefaultDimension
    {

        /// <summary>
        /// A null list gives a dimension with no domains: the caller maps its href to an empty
        /// list.
        /// </summary>
        private System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetDimensionDefaultDimensionDomain> domainField;

        /// <summary>
        /// The element id of the dimension, turned into an href by GetHrefById. If two Dimension
        /// entries resolve to the same href, the dictionary keeps only the domains of the later
        /// one.
        /// </summary>
        private string idField;

        [System.Xml.Serialization.XmlElementAttribute("Domain", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetDimensionDefaultDimensionDomain> Domain
        {
            get
            {
                return this.domainField;
            }
            set
            {
                this.domainField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MinimumTagSheetsMinimumTagSheetDimensionDefaultDimensionDomain
    {

        /// <summary>
        /// The element id of a domain member, resolved to its href in the same way as the
        /// dimension's.
        /// </summary>
        private string idField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }
    }
}
