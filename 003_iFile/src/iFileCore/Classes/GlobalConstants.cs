namespace iFile.iFileCore.Classes;
/// <summary>
/// these are the textdata
/// </summary>
public partial class TextData
{
    /// <summary>
    /// editfilinginformation-HyplEdit value
    /// </summary>
    public const string HyplEdit = "Edit Filing Information";
	/// <summary>
	/// editfilinginformation-HyplEditAr value
	/// </summary>
	public const string HyplEditAr = "Edit Filing Information";
	/// <summary>
	/// TaxonomyMinimumheaderChangeTask-hyplMinTag value
	/// </summary>
	public const string hyplMinTag = "Full taxonomy list - Switch to Minimum requirement list";
	/// <summary>
	/// TaxonomyMinimumheaderChangeTask-hyplFull value
	/// </summary>
	public const string hyplFull = "Minimum requirement list - Switch to Full taxonomy list";

	/// <summary>
	/// tagtransferhandler-AddLabel value
	/// </summary>
	public const string AddLabel = "Add";
	/// <summary>
	/// tagtransferhandler-DeleteLabel value
	/// </summary>
	public const string DeleteLabel = "Delete";
	/// <summary>
	/// tagtransferhandler-FullView value
	/// </summary>
	public const string FullView = "FullView";
	/// <summary>
	/// tagtransferhandler-MinView value
	/// </summary>
	public const string MinView = "MinView";
	/// <summary>
	/// tagtransferhandler-None value
	/// </summary>
	public const string None = "None";
	/// <summary>
	/// preventrestatedcontextvalidation-RestatedKeyForCtxt value
	/// </summary>
	public const string RestatedToIgnore = "abc::abc";
	/// <summary>
	/// htmltextbox-XBRLErrordes value
	/// </summary>
	public const string XBRLErrordes = "Instance file contains XBRL errors, hence can not proceed further.";
	/// <summary>
	/// searchelements-MandatoryErrordes value
	/// </summary>
	public const string MandatoryErrordes = "Please fill value for mandatory elements";
    /// <summary>
    /// defaultpropertyvalue-RichTextKey value
    /// </summary>
    public static string RichTextKey = "[Text block added]";
	/// <summary>
	/// defaultpropertyvalue-InformationKey value
	/// </summary>
	public static string InformationKey = "#INFORMATION#";
	/// <summary>
	/// defaultpropertyvalue-AutoIncrement value
	/// </summary>
	public static string AutoIncrement = "#AUTOINCREMENT#";
	/// <summary>
	/// defaultpropertyvalue-NewElementKey value
	/// </summary>
	public static string NewElementKey = "#INSNEWEL#";
	/// <summary>
	/// productenums-TextblockNoteAnchor value
	/// </summary>
	public static string TextblockNoteAnchor = "Add Note (text block)";
	/// <summary>
	/// productenums-DetailNoteAnchor value
	/// </summary>
	public static string DetailNoteAnchor = "Add Note (detail)";
	/// <summary>
	/// productenums-PrimaryStatementsAnchor value
	/// </summary>
	public static string PrimaryStatementsAnchor = "Primary Statements";
	/// <summary>
	/// productenums-ListofNotesAnchor value
	/// </summary>
	public static string ListofNotesAnchor = "List of Notes";

	/// <summary>
	/// gettaxonomyoutput-instPath value
	/// </summary>
	public static string instPath = "";
	/// <summary>
	/// gettaxonomyoutput-PresPath value
	/// </summary>
	public static string PresPath = "";
}
/// <summary>
/// these are the DateConstant
/// </summary>
public class DateConstant
{
	/// <summary>
	/// GlobalConstants-strComNewDate value
	/// </summary>
	public const string strComNewDate = "New date-New date";
	/// <summary>
	/// GlobalConstants-strNewDate value
	/// </summary>
	public const string strNewDate = "New date";
	/// <summary>
	/// GlobalConstants-prevStartDt value
	/// </summary>
	public const string prevStartDt = "Previous StartDate";
	/// <summary>
	/// GlobalConstants-prevEndDt value
	/// </summary>
	public const string prevEndDt = "Previous EndDate";
	/// <summary>
	/// GlobalConstants-prevtoprevStdt value
	/// </summary>
	public const string prevtoprevStdt = "PrevToPrev StartDate";
	/// <summary>
	/// GlobalConstants-prevtoprevEnddt value
	/// </summary>
	public const string prevtoprevEnddt = "PrevToPrev EndDate";
	/// <summary>
	/// GlobalConstants-HiddendateFormat value
	/// </summary>
	public const string HiddendateFormat = "dd/MM/yyyy";
	/// <summary>
	/// GlobalConstants-GeneralCellFormt value
	/// </summary>
	public const string GeneralCellFormt = "General";
	/// <summary>
	/// GlobalConstants-InstanceDateFormat value
	/// </summary>
	public const string InstanceDateFormat = "yyyy-MM-dd";
    /// <summary>
    /// GlobalConstants-InstanceDateSeparator value
    /// </summary>
    public const string InstanceDateSeparator = "-";
    /// <summary>
    /// GlobalConstants-TemplateDateFormat value
    /// </summary>
    public static string TemplateDateFormat = System.Configuration.ConfigurationManager.AppSettings["dateFormat"];
}
/// <summary>
/// these are the validationconsts
/// </summary>
public class ValidationConstant
{
	/// <summary>
	/// DataValidationService-NotFound value
	/// </summary>
	public const string NotFound = "NotFound";
	/// <summary>
	/// enumconstant-ElementToChk value
	/// </summary>
	public const string ElementToChk = "Element(s) to check";
	/// <summary>
	/// GlobalConstants-columnP value
	/// </summary>
	public const string columnP = ":P";
	/// <summary>
	/// htmlconverter-removeChars value
	/// </summary>
	public const string removeChars = "\n\r";
}

/// <summary>
/// these are the consolidated constants
/// </summary>
public class GroupCompanyConstant
{
    /// <summary>
    /// GlobalConstants-Consolidated value	
    /// </summary>
    public const string Consolidated = "Consolidated";
	/// <summary>
	/// GlobalConstants-Standalone value
	/// </summary>
	public const string Standalone = "Separate";
	/// <summary>
	/// GlobalConstants-Restated value
	/// </summary>
	public const string Restated = "Restated";
    /// <summary>
    /// GlobalConstants-Date value
    /// </summary>
    public const string Date = "Date";
	/// <summary>
	/// GlobalConstants-ConCustomDate value
	/// </summary>
	public const string ConCustomDate = "Custom Date";
	/// <summary>
	/// GlobalConstants-ConDimension value
	/// </summary>
	public const string ConDimension = "Dimension";
	/// <summary>
	/// GlobalConstants- Group value
	/// </summary>
	public const string Group = "Consolidated";
	/// <summary>
	/// GlobalConstants-Company value
	/// </summary>
	public const string Company = "Separate";
	/// <summary>
	/// GlobalConstants-SeparateMember value
	/// </summary>
	public const string SeparateMember = "SeparateMember";
	/// <summary>
	/// GlobalConstants-RestatedMember value
	/// </summary>
	public const string RestatedMember = "RestatedMember";
    /// <summary>
    /// Groupcompanyconstant- GetInstanceValueFor
    /// </summary>
    public static string GetInstanceValueFor(string val)
	{
		// The value comes back exactly as given, with no mapping. Null gives null, and
		// "Consolidated" or "Separate" come back unchanged. Group and Company hold the same
		// strings as Consolidated and Standalone, so either pair produces the same instance value.
		// Any translation between interface labels and instance values would have to be added
		// here, and every caller would then see the change.
		return val;
	}
}
/// <summary>
/// these are the GroupTypes
/// </summary>
public class GroupTypes
{
	/// <summary>
	/// GroupTypes-Statements value
	/// </summary>
	public const string Statements = "Statements";
	/// <summary>
	/// GroupTypes-Notes value
	/// </summary>
	public const string Notes = "Notes";
	/// <summary>
	/// GroupTypes-Disclosures value
	/// </summary>
	public const string Disclosures = "Disclosures";
	/// <summary>
	/// GroupTypes-General value
	/// </summary>
	public const string General = "General";
}
/// <summary>
/// Version Constants
/// </summary>
public class VersionConstant
{
	/// <summary>
	/// VersionCheckTask-True value
	/// </summary>
	public const string True = "true";

	/// <summary>
	/// VersionCheckTask-False value
	/// </summary>
	public const string False = "false";

	/// <summary>
	/// VersionCheckTask-versionDetails value
	/// </summary>
	public static string VersionDetailsxmlURL = System.Configuration.ConfigurationManager.AppSettings["VersionDetailsxmlURL"];

    /// <summary>
    /// VersionCheckTask-Installerdetails URL
    /// </summary>
    public static string InstallerDetailsxmlURL = System.Configuration.ConfigurationManager.AppSettings["InstallerDetailsxmlURL"];

    /// <summary>
    /// VersionCheck-usewebservice value
    /// </summary>
    public static string UseWebservice = System.Configuration.ConfigurationManager.AppSettings["UseWebservice"];

    /// <summary>
    /// VersioNCheckTask-version details
    /// </summary>
    public static string Versiondetails = "getAllTaxonomyData.xml";

    /// <summary>
    /// Version Installer details
    /// </summary>
    public static string InstallerVersiondetails = "getLatestInstallerVersion.xml";
}
