namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Paste and clear handling of the workbook. IsCtrlDelPressed is raised while a cell is
    /// cleared with Ctrl+Del, so that the footnote delete it triggers asks nothing.
    /// </summary>
    public class PasteSpecial
    {
        public static bool IsCtrlDelPressed { get; set; }
    }
}
