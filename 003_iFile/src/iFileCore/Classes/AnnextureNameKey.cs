namespace iFile.iFileCore.Classes;
/// <summary>
/// Annexture Unique values
/// </summary>
struct AnnextureNameKey
{
	/// <summary>
	/// Annexture value
	/// </summary>
	public static string Annexture = "Annexture";
	/// <summary>
	/// Annexture1 value
	/// </summary>
	public static string BOAnnexure = "Annexture1";
	/// <summary>
	/// Annexture2 value
	/// </summary>
	public static string SeniorManagementAnnexure = "Annexture2";
	/// <summary>
	/// Annexture3 value
	/// </summary>
	public static string NomineeDirectorAnnexure = "Annexture3";
	/// <summary>
	/// Annexture4 value
	/// </summary>
	public static string Annexture4 = "Annexture4";
}
