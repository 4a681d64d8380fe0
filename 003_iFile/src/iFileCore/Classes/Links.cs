using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace iFile.iFileCore.Classes
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class Links
    {
        private List<LinksLink> itemsField;
        [System.Xml.Serialization.XmlElementAttribute("Link", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<LinksLink> Items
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class LinksLink
    {
        private string elementExtLinkRoleUriField;
        private string ElementIdField;
        private string textBlockExtLinkRoleUriField;
        private string textBlockHrefField;
        private string detailExtLinkRoleUriField;
        private string detailHrefField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementExtLinkRoleUri
        {
            get
            {
                return this.elementExtLinkRoleUriField;
            }
            set
            {
                this.elementExtLinkRoleUriField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementId
        {
            get
            {
                return this.ElementIdField;
            }
            set
            {
                this.ElementIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextBlockExtLinkRoleUri
        {
            get
            {
                return this.textBlockExtLinkRoleUriField;
            }
            set
            {
                this.textBlockExtLinkRoleUriField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TextBlockHref
        {
            get
            {
                return this.textBlockHrefField;
            }
            set
            {
                this.textBlockHrefField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DetailExtLinkRoleUri
        {
            get
            {
                return this.detailExtLinkRoleUriField;
            }
            set
            {
                this.detailExtLinkRoleUriField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DetailHref
        {
            get
            {
                return this.detailHrefField;
            }
            set
            {
                this.detailHrefField = value;
            }
        }

    }

}
