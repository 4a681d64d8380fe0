namespace iFile.iFileCore.Classes;
/// <summary>
/// project mode value
/// </summary>
struct ProjectModeKeys
{
	/// <summary>
	/// project key value
	/// </summary>
	public static string Project = "Project";
	/// <summary>
	/// package key value
	/// </summary>
	public static string Package = "Package";
}
