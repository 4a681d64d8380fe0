/*
 * Declares, for this part of the partial GenDataInstance class, fixed message texts, tokens, unit
 * names, date bounds and format strings as public constants. It also holds a few private fields
 * that are instance state shared by every part of the class, among them an Excel interop Worksheet
 * reference.
 */
using MouseKeyboardActivityMonitor.WinApi;
using Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Reflection;
using System.Data.OleDb;
namespace iFile.iFileCore.Classes
{
	partial class GenDataInstance
	{

		/// <summary>
		/// Constants are compiled into any code that reads them, so a changed text only takes
		/// effect in callers after they are rebuilt.
		/// </summary>
		public const string XbrlErrorStr = "XBRL Error";
		public const string XbrlErrorStrAnnexture = "Validation Error";
		public const string ErrorStr = "Error";
		public const string ChkPrElStr = "Check Primary Element not found in taxonomy";
		public const string NoPrimaryElStr = "No primary element but value present";
		public const string MissingDatatypeStr = "Missing datatype for element";
		public const string ChkDimStr = "Check dimension not found in taxonomy for : ";
		public const string ChkDomStr = "Check domain not found in taxonomy for element";
		/// <summary>
		/// TypedDomStr1 ends with a colon and space, and TypedDomStr2 to TypedDomStr4 begin with a
		/// space, so they read as pieces to be joined around a dimension name.
		/// </summary>
		public const string TypedDomStr1 = "Typed Domain for dimension: ";
		public const string TypedDomStr2 = " must be of type date for element";
		public const string TypedDomStr3 = " can not be empty for element";
		public const string TypedDomStr4 = " must be in proper format";
		public const string NumericErrStr = "Data entered  must be of type 'NUMERIC' only";
		public const string DecimalErrstr = "Cannot enter decimal values at this cell";
		public const string TwoDecimalErrstr = "Cannot enter decimal values greater than 2 at this cell";
		public const string ThreeDecimalErrstr = "Cannot enter decimal values greater than 3 at this cell";
		public const string FourDecimalErrstr = "Cannot enter decimal values greater than 4 at this cell";
		public const string NavigateErrstr = "Cannot enter negative value at this cell";
		public const string PositiveErrStr = "Cannot enter negative value or Zero at this cell";
		public const string InValDate = "Data entered must be of type 'DATE , Format dd-MM-yyyy' only";
		public const string InValYr = "Invalid year entered";
		public const string BoolErrStr = "Data entered  must be of type 'YES/NO' only";
		public const string ExtEnumErr = "Data entered in cell does not match the dropdown list";
		public const string EA4A_Error = "Cannot have more than one answer as 'Yes'";
		/// <summary>
		/// MismatchErr1 and MismatchErr2 are also fragments, with the lower and upper bounds
		/// expected after each.
		/// </summary>
		public const string MismatchErr1 = "Data entered must be a numeric value between ";
		public const string MismatchErr2 = " and ";
		public const string ElId = "id_";
		public const string FootnoteLabel = "footnotelabel_";
		public const string FootnoteStr = "footnote_";
		public const string UnderScore = "_";
		public const string DataTypeError = "Data entered must be of valid type for '";
		public const string ThreeDots = "...";
		public const string Colon = ":";
		/// <summary>
		/// MinDate and MaxDate use day/month/year order, while DateRangeStr repeats the same bounds
		/// as dd-MM-yyyy text, so a changed bound needs both places updated.
		/// </summary>
		public const string MinDate = "01/01/1900";
		public const string MaxDate = "31/12/2050";
		public const string DateRangeStr = "Data entered must be between  01-01-1900 and 31-12-2050 only";
		/// <summary>
		/// In .NET, "G17" formats a double with 17 significant digits, enough to round-trip its
		/// exact value.
		/// </summary>
		public const string NumericFullValue = "G17";
		public const string ExponentStr = "E";
		public const string HashStr = "#";
		public const string MissingUnitStr = "Missing unit";
		public const string MisMatchErr = "Mismatch in value provided for same field.";
		public const string AtleastOneValueErr = "Atleast 1 value must be present in the layout";
		public const string AllValueErr = "All values must be present in the layout";
		public const string EqualTo = "=";

		/// <summary>
		/// The upper-case YES, NO, TRUE and FALSE tokens differ from the lower-case "true" and
		/// "false" below, which match the XML Schema boolean forms used in XBRL instances.
		/// </summary>
		public const string ZeroVal = "0";

		public const string TemplateNo = "NO";

		public const string TemplateYes = "YES";

		public const string TemplateFalse = "FALSE";

		public const string TemplateTrue = "TRUE";

		public const string InstantFalse = "false";
		public const string InstantTrue = "true";

		public const string UnitShares = "SHARES";

		public const string UnitPerShare = "PER SHARE";

		public const string UnitPerShareApp = " per Share";

		public const string UnitPure = "PURE";

		public const string ScaleActual = "Actual";
		public const string UnitShareId = "SHARE";
		/// <summary>
		/// In XBRL, a decimals value of "INF" marks a number as exact, with no rounding.
		/// </summary>
		public const string DecimalInf = "INF";
		public const char DecimalPoint = '.';
		private string sOrgFoot, sDupFoot;

		/// <summary>
		/// Holds an Excel interop Worksheet reference as instance state, so it stays set between
		/// calls.
		/// </summary>
		private Worksheet curWs;

		private string restatedDomainContextRefPart;
	}
}
