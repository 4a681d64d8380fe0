using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace iFile.iFileCustom.Classes
{
    //Purpose : To Classes for Config
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class AllowedCharacters
    {
        private List<Characters> itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Characters", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Characters> Items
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

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class Characters
    {

        private int codeFromField;

        private int codeToField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CodeFrom
        {
            get
            {
                return this.codeFromField;
            }
            set
            {
                this.codeFromField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CodeTo
        {
            get
            {
                return this.codeToField;
            }
            set
            {
                this.codeToField = value;
            }
        }
    }
}
