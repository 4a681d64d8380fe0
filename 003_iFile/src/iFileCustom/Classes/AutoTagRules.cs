/*
 * Defines the XmlSerializer-shaped classes for two rule files. The first is the synonym
 * repository: a SynonymsRuleMaster root holding Group elements, each tagged with TemplateID and
 * ExtendedLinkID attributes. Each group holds Element entries keyed by an ElementTag attribute,
 * and their Label children carry the synonym texts. The second is the IgnoreWords file, with a
 * KeyWord list under AutoTagKeywords and an Element list under SearchKeywords. Every property only
 * reads and writes a private backing field, so the file format comes entirely from the attributes:
 * XmlElement lists become repeated child elements with no wrapper, XmlAttribute properties become
 * attributes, and XmlText becomes element text.
 */
using System;

namespace iFile.iFileCustom.Classes
{
    // Synonym rule repository (SynonymRuleFileName): per template, the synonym labels of each
    // element.
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SynonymsRuleMaster
    {

        /// <summary>
        /// No initializer and no constructor, so a SynonymsRuleMaster created with new has a null
        /// Group until the serializer or a caller assigns a list; code that adds groups to a fresh
        /// object must create the list first.
        /// </summary>
        private System.Collections.Generic.List<GroupItem> groupField;

        /// <summary>
        /// Each Group element directly under the root becomes one list item, in document order; the
        /// unqualified form means the child elements carry no namespace prefix.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GroupItem> Group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GroupItem
    {

        private System.Collections.Generic.List<ElementItem> elementField;

        private string templateIDField;

        private string extendedLinkIDField;

        /// <summary>
        /// One ElementItem per Element child of the group, so one element's synonyms for one
        /// template and extended link sit together.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Element", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ElementItem> Element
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

        /// <summary>
        /// TemplateID and ExtendedLinkID are plain string attributes; if one is absent from the
        /// file, the property stays null rather than becoming an empty string.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TemplateID
        {
            get
            {
                return this.templateIDField;
            }
            set
            {
                this.templateIDField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExtendedLinkID
        {
            get
            {
                return this.extendedLinkIDField;
            }
            set
            {
                this.extendedLinkIDField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ElementItem
    {

        private System.Collections.Generic.List<ElementItemLabel> labelField;

        private string elementTagField;

        /// <summary>
        /// Several Label children under one Element give several synonym texts for the same
        /// ElementTag, e.g. two Label lines give a Label list of two items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Label", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<ElementItemLabel> Label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementTag
        {
            get
            {
                return this.elementTagField;
            }
            set
            {
                this.elementTagField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ElementItemLabel
    {

        private string valueField;

        /// <summary>
        /// XmlText makes the synonym the inner text of the Label element, as in
        /// &lt;Label&gt;text&lt;/Label&gt;, not an attribute; ElementItemLabel has no other members
        /// to serialize.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    // Ignore words (folder setting "IgnoreWords"): key words left out when labels are compared
    // in auto-tagging, and elements whose children the taxonomy search does not look into.
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class IgnoreWords
    {

        /// <summary>
        /// AutoTagKeywords and SearchKeywords are single child elements, not lists; if either is
        /// missing from the file, its property is null.
        /// </summary>
        private AutoTagKeywords autoTagKeywordsField;

        private SearchKeywords searchKeywordsField;

        [System.Xml.Serialization.XmlElementAttribute("AutoTagKeywords", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AutoTagKeywords AutoTagKeywords
        {
            get
            {
                return this.autoTagKeywordsField;
            }
            set
            {
                this.autoTagKeywordsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("SearchKeywords", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SearchKeywords SearchKeywords
        {
            get
            {
                return this.searchKeywordsField;
            }
            set
            {
                this.searchKeywordsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AutoTagKeywords
    {

        private System.Collections.Generic.List<KeyWords> keyWordField;

        /// <summary>
        /// The XML name KeyWord comes from this attribute, not from the property or the KeyWords
        /// type name, so renaming either in code keeps reading the same files as long as this name
        /// stays.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("KeyWord", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<KeyWords> KeyWord
        {
            get
            {
                return this.keyWordField;
            }
            set
            {
                this.keyWordField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class KeyWords
    {

        private string labelTextField;

        /// <summary>
        /// Each KeyWord element holds one ignore word in its LabelText attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelText
        {
            get
            {
                return this.labelTextField;
            }
            set
            {
                this.labelTextField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SearchKeywords
    {

        private System.Collections.Generic.List<SearchKeywordsElement> elementField;

        /// <summary>
        /// The XML name Element is also used by GroupItem, but XmlElement names are scoped to their
        /// containing type, so the two lists do not clash.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Element", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SearchKeywordsElement> Element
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
    public class SearchKeywordsElement
    {

        private string elementIDField;

        /// <summary>
        /// ElementID identifies one element listed under SearchKeywords.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementID
        {
            get
            {
                return this.elementIDField;
            }
            set
            {
                this.elementIDField = value;
            }
        }
    }
}
