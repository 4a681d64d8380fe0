namespace iFile.iFileCore.Utility
{
    /// <summary>
    /// Column positions of the instance element grid that VMergedCell draws in (UnMatchedElement's
    /// grid: No, ElementName, Value, Unit, Start Date, End Date, Dimension, Member, Foot Note).
    /// The text columns named here are drawn left-aligned, the rest centred.
    /// </summary>
    public enum eColumnIndexMain
    {
        No = 0,
        XBRLElement = 1,
        TaggedData = 2,
        Tag = 8
    }
}
