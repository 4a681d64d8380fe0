using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iFile.iFileCustom.Utility;
using System.Xml;
using System.Data.OleDb;
using iFile.iFileCustom.UI.Forms;

namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// This file contains all the classes related to reading 
    /// CompanyRuLes.#file
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class CompanyRuleMaster
    {

        private List<CompanyMaster> companyMasterField;

        private bool isAggregationRuleActiveField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CompanyMaster", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<CompanyMaster> CompanyMaster
        {
            get
            {
                return this.companyMasterField;
            }
            set
            {
                this.companyMasterField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsAggregationRuleActive
        {
            get
            {
                return this.isAggregationRuleActiveField;
            }
            set
            {
                this.isAggregationRuleActiveField = value;
            }
        }
    }

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Diagnostics.DebuggerStepThrough]
    public partial class CompanyMaster
    {

        private List<CompanyRule> companyRulesField;

        private List<AggregationRule> aggregationRulesField;

        private string companyRegNoField;

        [System.Runtime.Serialization.OptionalField]
        private string companyNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CompanyRules", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<CompanyRule> CompanyRules
        {
            get
            {
                return this.companyRulesField;
            }
            set
            {
                this.companyRulesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AggregationRules", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<AggregationRule> AggregationRules
        {
            get
            {
                return this.aggregationRulesField;
            }
            set
            {
                this.aggregationRulesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompanyRegNo
        {
            get
            {
                return this.companyRegNoField;
            }
            set
            {
                this.companyRegNoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CompanyName
        {
            get
            {
                return this.companyNameField;
            }
            set
            {
                this.companyNameField = value;
            }
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    public partial class CompanyRule
    {

        private string elementNameField;

        private string labelField;

        [System.Runtime.Serialization.OptionalField]
        private bool SharedField;



        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementName
        {
            get
            {
                return this.elementNameField;
            }
            set
            {
                this.elementNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label
        {
            get
            {
                return this.labelField;
            }
            set
            {
                this.labelField = value.Trim();
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Shared
        {
            get
            {
                return this.SharedField;
            }
            set
            {
                this.SharedField = value;
            }
        }
    }

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    public partial class AggregationRule
    {

        private List<AggregationLabel> aggregationLabelsField;

        private string elementNameField;

        [System.Runtime.Serialization.OptionalField]
        private bool SharedField;

        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute("AggregationLabels", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public List<AggregationLabel> AggregationLabels
        {
            get
            {
                return this.aggregationLabelsField;
            }
            set
            {
                this.aggregationLabelsField = value;
            }
        }

        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementName
        {
            get
            {
                return this.elementNameField;
            }
            set
            {
                this.elementNameField = value;
            }
        }

        /// <remarks />
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Shared
        {
            get
            {
                return this.SharedField;
            }
            set
            {
                this.SharedField = value;
            }
        }

        /// <summary>
        /// Method to combine the string
        /// </summary>
        /// <returns>combined string</returns>
        public string CombineAggregationLabels()
        {
            string combinedAggregationLabels = String.Empty;
            foreach (AggregationLabel aggrlabel in this.AggregationLabels)
            {
                combinedAggregationLabels += aggrlabel.Value + " | ";
            }
            combinedAggregationLabels = combinedAggregationLabels.TrimEnd(" ||".ToCharArray());
            return combinedAggregationLabels;
        }


        /// <summary>
        /// This method splits the string on the ';' delimiter
        /// </summary>
        /// <param name="aggrLabel">String that is to be split</param>
        /// <returns>true if the aggregation labels were set</returns>
        public bool SetAggregationLabels(string aggrLabel)
        {
            bool error = false;
            try
            {
                string[] splittedLabels = System.Text.RegularExpressions.Regex.Split(aggrLabel, ";");
                List<AggregationLabel> _aggregationLabels = new List<AggregationLabel>();
                foreach (string val in splittedLabels)
                {
                    _aggregationLabels.Add(new AggregationLabel { Value = val });
                }
                this.AggregationLabels = _aggregationLabels;

            }
            catch
            {
                error = true;
            }

            return (!error);
        }
    }

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThrough]
    public partial class AggregationLabel
    {
        private string valueField;

        /// <remarks/>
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
}
