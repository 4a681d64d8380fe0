namespace iFile.iFileCore.Classes
{
    public partial class Placeholder
    {
        /// <summary>
        /// The placeholder's region in its layout (LayoutDetails.GetPlaceholderRegion: Top, Bottom, Left, Right, Global)
        /// followed by its kind, as LayoutEditorBL reads the placeholders from the sheet: "TopUNITSCALE" for the unit-scale
        /// row above the table, "TopUnit" or "LeftUnit" for a unit placeholder (#UN#), "LeftSerialNumbers" for the
        /// serial-number column left of the table (#SERIAL#); the other kinds are their id without the hashes.
        /// </summary>
        public string PlaceholderName { get; set; }
    }
}
