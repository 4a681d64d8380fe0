namespace iFile.iFileCore.Classes;
/// <summary>
/// denotes type of placeholder
/// </summary>
partial struct PlaceholderType
{
	/// <summary>
	/// These are static fields, not const, so they can be reassigned at runtime and are read when
	/// used rather than built into callers. Each value spells out its own field name, and
	/// comparisons against stored placeholder positions depend on that exact casing.
	/// </summary>
	public static string Top = "Top";
	public static string Bottom = "Bottom";
	public static string Left = "Left";
	public static string Right = "Right";
	public static string Global = "Global";
	/// <summary>
	/// Kinds of placeholder, given by the placeholder id they match (Placeholder.PlaceholderId).
	/// </summary>
	public static string DimMem = "#DOM#";
	public static string DomMemIDItem = "#EXTDOM#";
	public static string PrimaryValue = "#PRIM#";
	public static string NotesValue = "#SERIALTONOTES#";
	public static string UserLabel = "#PRMUSRLBL#";
	public static string PrimaryUserLabelDomainValue = "#DIMUSRLBL#";
	public static string Table = "#TABLE#";
}
