using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace iFile.iFileCustom.Classes
{
    //Purpose : Classes for custom configuration
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class CustomConfigureApp
    {

        private MappingTaxonomy mappingTaxonomyField;



        private Scoping scopingField;

        private AutoMappingLiteral autoMappingLiteralsField;

        private Software softwareField;




        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MappingTaxonomy", typeof(MappingTaxonomy), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MappingTaxonomy MappingTaxonomy
        {
            get
            {
                return this.mappingTaxonomyField;
            }
            set
            {
                this.mappingTaxonomyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Scoping", typeof(Scoping), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Scoping Scoping
        {
            get
            {
                return this.scopingField;
            }
            set
            {
                this.scopingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AutoMappingLiterals", typeof(AutoMappingLiteral), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AutoMappingLiteral AutoMappingLiterals
        {
            get
            {
                return this.autoMappingLiteralsField;
            }
            set
            {
                this.autoMappingLiteralsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Software", typeof(Software), Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Software Software
        {
            get
            {
                return this.softwareField;
            }
            set
            {
                this.softwareField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class MappingTaxonomy
    {

        private List<TaxonomyName> taxonomyNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxonomyName", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<TaxonomyName> TaxonomyNames
        {
            get
            {
                return this.taxonomyNameField;
            }
            set
            {
                this.taxonomyNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public class TaxonomyName
    {

        private List<TaxonomyTableXMLPath> taxonomyTableXMLPathField;

        private string nameField;

        private string industryTypeField;

        private string tableXMLFileNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TaxonomyTableXMLPath", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<TaxonomyTableXMLPath> TaxonomyTableXMLPath
        {
            get
            {
                return this.taxonomyTableXMLPathField;
            }
            set
            {
                this.taxonomyTableXMLPathField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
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

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IndustryType
        {
            get
            {
                return this.industryTypeField;
            }
            set
            {
                this.industryTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TableXMLFileName
        {
            get
            {
                return this.tableXMLFileNameField;
            }
            set
            {
                this.tableXMLFileNameField = value;
            }
        }
    }
}
