namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Colour indexes (Range.Font.ColorIndex, Range.Interior.ColorIndex) of the default Excel
    /// 2003 colour palette.
    /// </summary>
    public enum ExcelColor2003
    {
        Black = 1,
        White = 2,
        DarkRed = 9,
        NavyBlue = 11,
        Gray25 = 15,
        LightGreen = 35,
        PaleBlue = 37
    }
}
