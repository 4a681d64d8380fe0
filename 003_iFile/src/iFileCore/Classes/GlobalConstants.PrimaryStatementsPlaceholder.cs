namespace iFile.iFileCore.Classes;

public partial class TextData
{
    /// <summary>
    /// The placeholder id of the primary statement elements of a layout.
    /// </summary>
    public const string PrimaryStatementsPlaceholderID = "#PRIM#";
}
