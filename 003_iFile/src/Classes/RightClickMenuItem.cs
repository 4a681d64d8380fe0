/*
 * Describes one right-click menu entry as a label, a tag, allow and deny lists of placeholder and
 * region names, and child entries of the same type.
 */
using System.Collections.Generic;

namespace iFile.Classes
{
    internal class RightClickMenuItem
    {
        private string _label;
        private string _tag;
        /// <summary>
        /// No field gets a starting value and there is no constructor, so every list is null until
        /// assigned; check before reading or adding.
        /// </summary>
        private List<string> _placeholdersAllowed;
        private List<string> _placeholdersNotAllowed;
        private List<string> _regionsAllowed;
        private List<string> _regionsNotAllowed;
        /// <summary>
        /// Children holds entries of this same class, so menus can nest to any depth.
        /// </summary>
        private List<RightClickMenuItem> _children;

        public string Label { get { return _label; } set { _label = value; } }
        public string Tag { get { return _tag; } set { _tag = value; } }
        public List<string> PlaceholdersAllowed { get { return _placeholdersAllowed; } set { _placeholdersAllowed = value; } }
        public List<string> PlaceholdersNotAllowed { get { return _placeholdersNotAllowed; } set { _placeholdersNotAllowed = value; } }
        public List<string> RegionsAllowed { get { return _regionsAllowed; } set { _regionsAllowed = value; } }
        public List<string> RegionsNotAllowed { get { return _regionsNotAllowed; } set { _regionsNotAllowed = value; } }
        public List<RightClickMenuItem> Children { get { return _children; } set { _children = value; } }
    }
}
