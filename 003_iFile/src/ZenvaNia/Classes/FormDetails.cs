using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace ZenvaNia.Classes
{
    public class FormDetails
    {
        string formName;
        /// <summary>
        /// Gets or sets the name of the form.
        /// </summary>
        /// <value>The name of the form.</value>
        public string FormName
        {
            get { return formName; }
            set { formName = value; }
        }
        string formCode;
        /// <summary>
        /// Gets or sets the form code.
        /// </summary>
        /// <value>The form code.</value>
        public string FormCode
        {
            get { return formCode; }
            set { formCode = value; }
        }
        string department;
        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>The department.</value>
        public string Department
        {
            get { return department; }
            set { department = value; }
        }
        string frequency;
        /// <summary>
        /// Gets or sets the frequency.
        /// </summary>
        /// <value>The frequency.</value>
        public string Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
        /// <summary>
        /// Gets the form details.
        /// </summary>
        /// <returns></returns>
        public List<FormDetails> GetFormDetails()
        {
            List<FormDetails> objLstFormDetails = new List<FormDetails>();
            try
            {
                XDocument xmlDoc = iFile.Classes.CommonData.GetXml("FormDetails");
                if (xmlDoc != null)
                {
                    foreach (var ele in xmlDoc.Descendants("FormDetails"))
                    {
                        // Descendants also finds Form elements nested deeper, and nested
                        // FormDetails elements would make the same forms appear more than once.
                        foreach (var childele in ele.Descendants("Form"))
                        {
                            FormDetails formDetails = new FormDetails();
                            formDetails.FormName = childele.Attribute("FormName").Value;
                            formDetails.FormCode = childele.Attribute("FormCode").Value;
                            formDetails.Department = childele.Attribute("Department").Value;
                            formDetails.Frequency = childele.Attribute("Frequency").Value;
                            objLstFormDetails.Add(formDetails);
                        }
                    }
                }
            }
            catch { }
            return objLstFormDetails;
        }
    }
}
