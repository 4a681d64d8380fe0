/*
 * Holds the retained view of an imported filing in XmlSerializer-shaped types. RetainViewImport
 * pairs the ELRToRetainOrder list with the Hypercubes detail. ELRToRetainOrder is the only XmlRoot
 * here; it maps to an ELRToRetainOrder element with one ELR child per extended link, named by its
 * Name attribute. Each Hypercubes entry is keyed by its ELR and Element attributes and nests
 * Dimension elements, each keyed by Element. Their DomainMembers children carry From and To
 * strings and a numeric Order.
 */
using System;

namespace iFile.iFileCustom.Classes
{
    // Retained view of an imported filing: the extended links whose domain member order is kept
    // (ElrToRetainOrder.xml) and the order itself, per hypercube, as written after the layout
    // properties in LayoutProperty.xml.
    public class RetainViewImport
    {
        /// <summary>
        /// RetainViewImport has no serializer attributes of its own, and both of its
        /// auto-properties start null until assigned.
        /// </summary>
        public ELRToRetainOrder ELRToRetainOrderDetails { get; set; }
        public System.Collections.Generic.List<Hypercubes> HypercubeDetails { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ELRToRetainOrder
    {

        private System.Collections.Generic.List<ELRToRetainOrderELR> itemsField;

        /// <summary>
        /// The property is named Items, but the XML name is ELR: each ELR child of the root becomes
        /// one ELRToRetainOrderELR in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ELR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ELRToRetainOrderELR> Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ELRToRetainOrderELR
    {

        private string nameField;

        /// <summary>
        /// Name is the only data of an ELR entry; an ELR element without the attribute yields a
        /// null Name.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Hypercubes
    {

        private System.Collections.Generic.List<HypercubeDimension> dimensionField;

        private string eLRField;

        private string elementField;

        /// <summary>
        /// Every Dimension child of a Hypercubes element becomes one HypercubeDimension, with no
        /// wrapper element around the list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Dimension", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<HypercubeDimension> Dimension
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
        public string ELR
        {
            get
            {
                return this.eLRField;
            }
            set
            {
                this.eLRField = value;
            }
        }

        /// <summary>
        /// This Element belongs to the hypercube entry itself, separate from the Element attribute
        /// of each nested Dimension.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Element
        {
            get
            {
                return this.elementField;
            }
            set
            {
                this.elementField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HypercubeDimension
    {

        private System.Collections.Generic.List<HypercubeDimensionDomainMembers> domainMembersField;

        private string elementField;

        /// <summary>
        /// Repeated DomainMembers children of one Dimension each give one From, To and Order entry.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DomainMembers", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<HypercubeDimensionDomainMembers> DomainMembers
        {
            get
            {
                return this.domainMembersField;
            }
            set
            {
                this.domainMembersField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Element
        {
            get
            {
                return this.elementField;
            }
            set
            {
                this.elementField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HypercubeDimensionDomainMembers
    {

        private string fromField;

        private string toField;

        /// <summary>
        /// The serializer reads a double attribute in invariant format, so Order="1.5" is accepted
        /// and "1,5" is not; a missing Order attribute leaves the field at 0.
        /// </summary>
        private double orderField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string From
        {
            get
            {
                return this.fromField;
            }
            set
            {
                this.fromField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string To
        {
            get
            {
                return this.toField;
            }
            set
            {
                this.toField = value;
            }
        }

        /// <summary>
        /// Because Order is numeric, sorting on it puts 2 before 10, where sorting the same values
        /// as strings would put "10" first.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Order
        {
            get
            {
                return this.orderField;
            }
            set
            {
                this.orderField = value;
            }
        }
    }
}
