/*
 * Pairs an item href with a list of string values, both exposed as settable references.
 */
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    class ItemValue
    {
        private string _itemHref;
        private List<string> _value;

        public string ItemHref { get => _itemHref; set => _itemHref = value; }
        public List<string> Values { get => _value; set => _value = value; }
    }
}
