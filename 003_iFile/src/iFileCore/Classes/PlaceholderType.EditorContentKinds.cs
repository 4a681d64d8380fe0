namespace iFile.iFileCore.Classes;
/// <summary>
/// Kinds of text-editor content (text, image, bullet, indent, hyperlink) the editor's placeholder
/// predicates test for. No layout placeholder id of the templates has these values, so the
/// predicates match no layout placeholder; Hyperlink is also the id of the view-switch link's
/// placeholder, which the generator adds right of a sheet's first table.
/// </summary>
partial struct PlaceholderType
{
	public static string Text = "#TEXT#";
	public static string Image = "#IMAGE#";
	public static string Bullet = "#BULLET#";
	public static string Indent = "#INDENT#";
	public static string Hyperlink = "#HYPERLINK#";
}
