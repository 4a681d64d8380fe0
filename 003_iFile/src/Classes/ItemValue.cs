/*
 * Pairs one item reference with its list of string values.
 */
using System.Collections.Generic;

namespace iFile.Classes
{
    class ItemValue
    {
        public string ItemHref { get; set; }
        public List<string> Values { get; set; }
    }
}
