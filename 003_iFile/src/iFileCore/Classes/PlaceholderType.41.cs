namespace iFile.iFileCore.Classes;
/// <summary>
/// Kinds of text-editor content (text, image, bullet, indent, hyperlink) the editor's placeholder
/// predicates test for. No layout placeholder id of the templates has these values, so the
/// predicates match no layout placeholder.
/// </summary>
partial struct PlaceholderType
{
	public static string Text = "#TEXT#";
	public static string Image = "#IMAGE#";
	public static string Bullet = "#BULLET#";
	public static string Indent = "#INDENT#";
	public static string Hyperlink = "#HYPERLINK#";
}
