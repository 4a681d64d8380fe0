using System;
using System.Collections.Generic;
using System.Xml;
using System.Web;
using iFile.iFileCustom.Utility;


namespace iFile.iFileCore.Classes
{
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MinimumTagSheets
    {

        private System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheet> itemsField;

        [System.Xml.Serialization.XmlElementAttribute("MinimumTagSheet", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheet> Items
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MinimumTagSheetsMinimumTagSheet
    {

        private System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetElement> elementField;

        private System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetDimensionDefault> dimensionDefaultField;

        private string extLinkField;

        [System.Xml.Serialization.XmlElementAttribute("Element", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetElement> Element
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

        [System.Xml.Serialization.XmlElementAttribute("DimensionDefault", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<MinimumTagSheetsMinimumTagSheetDimensionDefault> DimensionDefault
        {
            get
            {
                return this.dimensionDefaultField;
            }
            set
            {
                this.dimensionDefaultField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExtLink
        {
            get
            {
                return this.extLinkField;
            }
            set
            {
                this.extLinkField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MinimumTagSheetsMinimumTagSheetElement
    {

        private string idField;

        private string labelRoleField;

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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LabelRole
        {
            get
            {
                return this.labelRoleField;
            }
            set
            {
                this.labelRoleField = value;
            }
        }
    }


}
