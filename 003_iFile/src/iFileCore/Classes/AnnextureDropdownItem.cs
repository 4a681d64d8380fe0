/*
 * Holds one named dropdown and its entries for each language. Each dropDownValues pairs a language
 * tag with the text shown for it.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    public class AnnextureDropdownItem
    {
        private string _Name;
        private List<dropDownValues> _DropdwonItem;

        public string Name { get { return _Name; } set { _Name = value; } }

        public List<dropDownValues> DropdwonItem { get { return _DropdwonItem; } set {   _DropdwonItem = value;} }

        public AnnextureDropdownItem()
        {
            // The list starts empty so that readers can add values without a null check.
            DropdwonItem = new List<dropDownValues>();
        }
    }
    public class dropDownValues
    {
        private string _lang;
        private string _value;

        public string lang { get { return _lang; } set { _lang = value; } }
        public string value { get { return _value; } set {   _value = value;} }

    }
}
