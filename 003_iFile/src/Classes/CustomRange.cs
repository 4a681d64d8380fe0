/*
 * Holds seven strings describing one cell location: its address and sheet, a layout name, two href
 * strings, a scale and a unit. Each property reads and writes its own private field without
 * checks, so any value, including null or empty, is kept exactly as given.
 */
namespace iFile.Classes
{
    public class CustomRange
    {
        private string cellAddress;
        public string CellAddress
        {
            get { return cellAddress; }
            set { cellAddress = value; }
        }

        private string sheetName;
        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        private string layoutName;
        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }

        private string primaryHref;
        public string PrimaryHref
        {
            get { return primaryHref; }
            set { primaryHref = value; }
        }

        private string dimensionHref;
        public string DimensionHref
        {
            get { return dimensionHref; }
            set { dimensionHref = value; }
        }

        /// <summary>
        /// Scale is kept as text, and nothing here parses it or checks that it is a number.
        /// </summary>
        private string scale;
        public string Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        private string unit;
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
    }
}
