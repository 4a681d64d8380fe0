using System.Collections.Generic;
using System.Linq;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Class used to store the parent elements which are calculated based on the other values of the tool. and able to get feed/feed to other elements.
    /// </summary>
    public class CustDropDown
    {
        /// <summary>
        /// Parent Element of the dropdown.
        /// </summary>
        public string ParentElement
        {
            get;
            set;
        }
        /// <summary>
        /// Child element that needs to calculated. 
        /// </summary>
        public string ChildElement
        {
            get;
            set;
        }
        /// <summary>
        /// Domain element on any column/row which which decides whether to add a value to the child element
        /// </summary>
        public string DomainElement
        {
            get;
            set;
        }
        public string ChildTypDim
        {
            get;
            set;
        }
        /// <summary>
        /// true - find the parent and domain elements and apply the value from iFileCore.Classes.CustomDropdown.ClustDropDowns.ParentValue.lstChildVal.ChildVal. 
        /// false - will use iFileCore.Classes.CustomDropdown.ClustDropDowns.ParentValue.lstChildVal.ChildVal
        /// </summary>
        public bool IsDynamic
        {
            get;
            set;
        }
        /// <summary>
        /// The values of the parent element which includes all the conditions and values of the child element can use.
        /// </summary>
        public List<ParentValue> lstParaVal
        {
            get;
            set;
        }
        /// <summary>
        /// lstParaVal starts empty rather than null, so callers can add or enumerate straight away
        /// unless someone assigns null.
        /// </summary>
        public CustDropDown()
        {
            lstParaVal = new List<ParentValue>();
        }
    }
    /// <summary>
    /// Class used to store the individual condition combinations and its related child elements values
    /// </summary>
    public class ParentValue
    {
        /// <summary>
        ///Condition Values of the parent element
        /// </summary>
        public List<string> ParaValue { get; set; }
        /// <summary>
        /// The final value which the parent element values can used.
        /// </summary>
        public string ParentCode { get; set; }
        /// <summary>
        /// the elements value which should used if the conditions met.
        /// </summary>
        public List<ChildValue> lstChildVal { get; set; }
        /// <summary>
        /// lstChildVal starts empty, but ParaValue has no initializer and stays null until
        /// assigned, so code reading the conditions must allow for null.
        /// </summary>
        public ParentValue()
        {
            lstChildVal = new List<ChildValue>();
        }
    }
    /// <summary>
    /// Class used to store the values which will be used accordingly.
    /// </summary>
    public class ChildValue
    {
        /// <summary>
        /// Contains the value to be used and handled accordingly.
        /// </summary>
        public string ChildVal { get; set; }
        public ChildValue() { }
    }
}
