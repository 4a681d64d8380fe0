namespace iFile.Package
{
    /// <summary>
    /// The HTML font-size steps 1 to 7 of the editor's FontSize command; NA when the size cannot be
    /// read.
    /// </summary>
    public enum FontSize
    {
        NA,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven
    }
}
