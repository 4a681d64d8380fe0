/*
 * Gathers methods for reading start-up, group, item, config, layout, scale, unit and menu data,
 * plus one setter for footnote data keyed by a range name.
 */
using System.Windows.Forms;


namespace iFile.Classes
{
    class ReadXmls
    {
        public void ReadStartUpDetailValues() { }
        public void ReadGroups() { }
        public void ReadMandatoryItems() { }
        public void ReadItemsToHideList() { }
        public void ReadProjectConfig() { }
        /// <summary>
        /// Each shown body is empty, so every call here returns at once with no effect.
        /// </summary>
        public void ReadInstanceTextFootnoteData(string RangeName) { }

        public void SetInstanceTextFootnoteData(string RangeName, string value) { }

        public void ReadAppConfig() { }
        public void ReadStartUpDetailTemplate() { }
        public void ReadLayouts() { }
        public void ReadScales() { }
        public void ReadUnits() { }

        public void ReadMenuItems() { }
        public void ReadRightClickMenuItems() { }
    }
}
