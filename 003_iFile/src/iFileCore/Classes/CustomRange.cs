/*
 * Plain mutable holder of seven string properties, each null until set, with no validation or
 * logic.
 */
namespace iFile.iFileCore.Classes
{
    public class CustomRange
    {
        public string CellAddress { get; set; }
        public string SheetName { get; set; }
        public string LayoutName { get; set; }
        public string PrimaryHref { get; set; }
        public string DimensionHref { get; set; }
        /// <summary>
        /// Scale is stored as text, so any numeric use needs parsing elsewhere.
        /// </summary>
        public string Scale { get; set; }
        public string Unit { get; set; }
    }
}
