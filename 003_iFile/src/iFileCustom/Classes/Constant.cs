/*
 * Holds the names, codes, display texts and HTML fragments that the rest of the program reads by
 * name: sheet and control names, report and title-page markup, menu and editor keys, XML element
 * names and fixed messages. They are grouped into nested structs under one abstract class that
 * cannot be instantiated. Most members are compile-time constants; the rest are public static
 * fields, some filled from the application configuration file or from other classes when their
 * type is first initialised. HtmlTags.ReturnTDdetails builds table-cell markup with caller-chosen
 * alignment and left padding instead of the fixed 10px the HtmlTags constants use. Many HTML
 * fragments are open-ended and only form valid markup when joined in order with their closing
 * counterparts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.VisualBasic;

namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// Abstract and holding only static and nested members, so callers reach everything as
    /// Constant.X or Constant.Nested.X. Const members are copied into each calling assembly at
    /// compile time, so changing one means rebuilding those callers. Static fields are read at run
    /// time, and because none is readonly any code can reassign them; every later reader then sees
    /// the new value.
    /// </summary>
    public abstract class Constant
    {
        #region [Constant variables]
        public const string CheckOtherUENForRulesInComapnyMaster = "CheckOtherUENForRulesInComapnyMaster";
        /// <summary>
        /// Also used by the static constructor as the AppSettings key whose value becomes ToolName,
        /// so renaming this value changes which configuration entry is read.
        /// </summary>
        public const string AppName = "AppName";
        public const string AppVersion = "AppVersion";
        public const string ApplicationCulture = "ApplicationCulture";
        public const string TaxonomyLanguage = "TaxonomyLanguage";
        public const string ViewElementLink = "See details";
        public const string SectorID = "SectorID";
        /// <summary>
        /// Matches whole positive integers with no leading zero: "7" and "120" match, while "0",
        /// "05", "-3" and "1.5" do not. In .NET, $ also matches just before a final newline, so
        /// "12\n" passes. \d also accepts Unicode digits from other scripts unless
        /// RegexOptions.ECMAScript is used.
        /// </summary>
        public const string IntegerRegexPattern = "^[1-9]\\d*$"; 
        /// <summary>
        /// Filled once by the static constructor from the AppSettings entry keyed by AppName. It is
        /// null if that key is absent from the configuration file.
        /// </summary>
        public static string ToolName;
        /// <summary>
        /// Read from the CurrencyAxis setting. Convert.ToString on a string returns it unchanged,
        /// so a missing key still leaves this field null, not empty.
        /// </summary>
        public static string currencyAxis;
        /// <summary>
        /// A one-character string holding U+200E, the Unicode left-to-right mark. It is invisible
        /// when shown but still counts toward Length, and plain equality fails between a text
        /// carrying it and the same text without it.
        /// </summary>
        public static string LRM;
        #endregion

        /// <summary>
        /// Runs once, before the first use of a static field of Constant itself. Reading a const
        /// does not run it, because consts are inlined where they are used. It does not set up the
        /// nested structs; each sets its own static fields independently when first used. If
        /// ConfigurationManager throws here, every later access to these fields throws
        /// TypeInitializationException.
        /// </summary>
        static Constant()
        {
            ToolName = System.Configuration.ConfigurationManager.AppSettings[AppName];
            currencyAxis = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["CurrencyAxis"]);
            LRM = ((char)0x200E).ToString();
        }

        #region Excel sheet names
        /// <summary>
        /// Mixes a compile-time sheet name with one read from configuration. The static field is
        /// evaluated when this struct's statics are first needed, separately from Constant's static
        /// constructor.
        /// </summary>
        public struct WorkBookSheetNames
        {           
            public const string Scoping = "MainSheet";
            /// <summary>
            /// Reads the same FilingInfoSheetName setting as ControlsUI.GeneralInfoSheet and
            /// ReportGenerator.elrFiling. Each of the three holds its own copy, so reassigning one
            /// leaves the other two unchanged. Each is null when the setting is absent.
            /// </summary>
            public static string FilingInformation = System.Configuration.ConfigurationManager.AppSettings["FilingInfoSheetName"];
        }
        #endregion

        #region [Controls Information]

        /// <summary>
        /// Names matched as exact text against controls and UI items. The values containing spaces
        /// and parentheses, such as the task-pane entries, must match the shown captions character
        /// for character.
        /// </summary>
        public struct ControlsUI
        {
            public const string PanelContainer = "PanelContainer"; // Name of sole panel that holds docked controls
            public const string StandardToolBox = "StandardToolBox"; // Name of  top dock panel that holds excel difference and navigation controls
            public const string PreviewNotes = "NotesPreview"; // Name of preview ribbon control
            public const string PreviewFootNotes = "PreviewFootNotes"; // Name of preview ribbon control
            public const string SheetSelector = "SelectSheetCntrl"; // Name of for sheet selector control ribbon control
            public const string XbrlToolBox = "XbrlToolBox"; // Name of middle dock panel that holds xbrl tagging related controls
            public const string SynonymsBox = "SynonymsToElements"; // Name of user control which holds synonyms linked to specific element
            public const string ElementList = "ElementList"; // Name of user control which holds all elements for tagging
            public const string SwitchValidation = "SwitchValidationUserControl"; // Name of user control holding toggle button on Report Validation view
            public const string ButtonSearch = "ButtonSearch"; // Name of search button on Tool  Box Panel
            public const string ButtonValidate = "ButtonValidate"; // Name of validate button on Tool Box Panel
            public const string ButtonSourceDocument = "ButtonSourceDocument"; // Name of source document button
            public const string ButtonToolBox = "ButtonToolBox"; // Name of tool box button on ribbon
            public const string ButtonAnnexture = "ButtonAnnexture";
            public const string TagPageElementList = "EleList"; // Name of  Page Element list
            public const string ExcelTaskPane = "Task Pane"; // Name of excel's Task Pane
            public const string MoreOptions = "More Options (Document Actions)";// Name of Excel's More Options Control      
            public const string Help = "Help"; //  Name of excel's task pane help control 
            public const string SheetNavigator = "Content Page";// Name of excel's sheets on bottom
            public const string DataSheet = "Data";
            public const string TaxonomyViewer = "TaxonomyViewer";// Taxonomy Viewer (Control name in menu.csv)
            public const string LoadingTaxonomyText = "Taxonomy loading... Please wait.";
            public const string IntroductionSheet = "Introduction";
            public const string UseFulLinks = "UsefulLinks";
            public const string Attach = "Attach"; 
            public const string Detach = "Detach"; 
            public const string BtnCreateXBRL = "btnCreateXBRL";
            public const string BtnEditXBRL = "btnEditXBRL";
            #region Scoping of filing

            /// <summary>
            /// Static rather than const because its value comes from configuration at run time; it
            /// is set when ControlsUI is first initialised, not by Constant's static constructor.
            /// </summary>
            public static string GeneralInfoSheet = System.Configuration.ConfigurationManager.AppSettings["FilingInfoSheetName"]; // Name of General Info sheet

            public static string ScopeOfFilingQuestions = "SOF"; // Name prefix of general controls    
            #endregion

        }
        #endregion

        #region Word sheet html tags
        /// <summary>
        /// These tags are Rich text editor to generate table tic added for colored tables, Meaning all colors of cell is here
        /// </summary>
        public struct HtmlTags
        {
            /// <summary>
            /// Open and close tags meant to be joined in pairs. For example, Table + TRStart +
            /// TDStart + text + TDEnd + TREnd + TableEnd gives a one-cell table. Nothing here
            /// checks the nesting, so leaving out a closing piece yields malformed HTML.
            /// </summary>
            public const string H2Start = "<h2>";
            public const string H2End = "</h2>";
            /// <summary>
            /// Borderless and full width; the cell strings below carry their own 0pt or thicker
            /// borders and their background colours.
            /// </summary>
            public const string Table = "<table border=\"0\" width=\"100%\" >";
            public const string TDStart = "<td>";
            public const string TRStart = "<tr>";
            public const string TDEnd = "</td>";
            public const string TREnd = "</tr>";
            public const string Br = "<br/>";
            public const string TableEnd = "</table>";
            public const string boldStart = "<b>";
            public const string boldEnd = "</b>";
            /// <summary>
            /// Shaded, left-aligned cell with a fixed 10px padding on both sides.
            /// ReturnTDdetails("ReportTdColor", "10", false) produces exactly the same text.
            /// </summary>
            public const string ReportTdColor = "<td align = \"left\" style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E4E9BD'>";
            /// <summary>
            /// Has no align attribute. The ReturnTDdetails version of this style always writes one,
            /// so the two strings differ even at a 10px indent.
            /// </summary>
            public const string formulaTD = "<td style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #FFFFFD; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >";
            public const string formulaTdColor = "<td style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #FFFFFD; border-right: 0pt solid #000000;border-bottom: 0pt solid #FFFFFD; border-left: 0pt solid #000000;\" bgcolor='#E4E9BD'>";
            /// <summary>
            /// A th header cell, centred and with its own font family. ReturnTDdetails keeps this
            /// style centred whatever isNum says.
            /// </summary>
            public const string headerTD = "<th align = \"center\" style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #000000;font-family: Times New Roman; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#FFFFFE'>";
            public const string leftTD = "<td align = \"left\" style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >";
            /// <summary>
            /// Same text as leftTD with the shaded background attribute added before the closing
            /// bracket.
            /// </summary>
            public const string leftTdColor = "<td align = \"left\" style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E4E9BD' >";
            /// <summary>
            /// Ends with an open &lt;b&gt;. The cell text must be followed by boldEnd before TDEnd,
            /// or the bold runs on into later cells.
            /// </summary>
            public const string abstractTd = "<td align = \"left\" style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" ><b>";
            /// <summary>
            /// Holds exactly the same text as leftTD, so the generated markup cannot show which of
            /// the two was used.
            /// </summary>
            public const string blankTd = "<td align = \"left\" style=\"padding-right: 10px; padding-left: 10px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >";
            /// <summary>
            /// Heavier borders than the other cells: 1pt on top and 2pt at the bottom. The shade
            /// #E3E9BD differs by one digit from the #E4E9BD used by the 0pt-border shaded cells.
            /// </summary>
            public const string grandColored = "<td style=\"padding-right: 10px; padding-left: 10px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 2pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E3E9BD'>";
            public const string grandBlank = "<td style=\"padding-right: 10px; padding-left: 10px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 2pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#FFFFFD'>";
            /// <summary>
            /// Like grandColored but with a 1pt bottom border instead of 2pt; formulaTopBlank is
            /// the same with the near-white background.
            /// </summary>
            public const string formulaTopColored = "<td style=\"padding-right: 10px; padding-left: 10px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 1pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E3E9BD'>";
            public const string formulaTopBlank = "<td style=\"padding-right: 10px; padding-left: 10px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 1pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#FFFFFD'>";

            /// <summary>
            /// Returns an opening cell tag for one of the style names above, with left padding of
            /// indent pixels. Alignment is right when isNum is true and left otherwise, except for
            /// headerTD, which is always centred. Example: ("leftTdColor", "25", true) gives a td
            /// with align = "right", padding-left: 25px and the shaded background. An unknown type,
            /// including one in different letter case such as "LeftTD", returns string.Empty rather
            /// than throwing.
            /// </summary>
            public static string ReturnTDdetails(string type, string indent, bool isNum)
            {
                 string s;
                string align = "left";
                if (isNum)
                { align = "right"; }
                // The case labels are the field names of the constants above, written as literal
                // strings. Matching is exact and case-sensitive, and renaming a constant does not
                // change what this switch accepts.
                switch (type)
                {
                    case "ReportTdColor":
                        // indent is inserted as given with no check, so it should be a plain
                        // number. A null indent concatenates as empty text, giving "padding-left:
                        // px".
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E4E9BD'>";
                        break;
                    case "formulaTD":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #FFFFFD; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >";
                        break;
                    case "formulaTdColor":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #FFFFFD; border-right: 0pt solid #000000;border-bottom: 0pt solid #FFFFFD; border-left: 0pt solid #000000;\" bgcolor='#E4E9BD'>";
                        break;
                    case "headerTD":
                        s = "<th align = \"center\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #000000;font-family: Times New Roman; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#FFFFFE'>";
                        break;
                    case "leftTD":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >";
                        break;
                    case "leftTdColor":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E4E9BD' >";
                        break;
                    case "abstractTd":
                        // Like the abstractTd constant, this leaves a <b> open, which the caller
                        // must close before the cell ends.
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" ><b>";
                        break;
                    case "blankTd":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 0pt solid #000000; border-right: 0pt solid #000000;border-bottom: 0pt solid #000000; border-left: 0pt solid #000000;\" >";
                        break;
                    case "grandColored":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 2pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E3E9BD'>";
                        break;
                    case "grandBlank":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 2pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#FFFFFD'>";
                        break;
                    case "formulaTopColored":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 1pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#E3E9BD'>";
                        break;
                    case "formulaTopBlank":
                        s = "<td align = \"" + align + "\" style=\"padding-right: 10px; padding-left: " + indent + "px;border-top: 1pt solid #000000; border-right: 0pt solid #000000;border-bottom: 1pt solid #000000; border-left: 0pt solid #000000;\" bgcolor='#FFFFFD'>";
                        break;
                    // Empty rather than null, so the result can be appended without a null check;
                    // the cell then simply has no opening tag.
                    default:
                        s = string.Empty;
                        break;
                }
                return s;


            }
        }
        #endregion

        #region [ReportGenerator]
        /// <summary>
        /// Markers, sheet names and ELR names used while building the review copy.
        /// INSERTPAGEBREAKHERE and INSERTPAGENUMBER also appear as separate literals in
        /// FrmHtmlEditor, and AnyCol is repeated there too. A change here must be made in both
        /// places for the values to stay equal.
        /// </summary>
        public struct ReportGenerator
        {
            public const string OpeningTextControl = "Generating Review Copy";
            /// <summary>
            /// An A1-style cell address (column E, row 1). AnyCol and FilterTableCol are bare
            /// column letters in the same scheme.
            /// </summary>
            public const string TitleCell = "E1";
            public const string ListOfNoteSheet = "Notes - List of notes";
            public const string NotesSheetName = "NotesListOfNotes";
            public const string StartsWithBracket = "[";
            public const string EndsWithBracket = "]";
            public const string AnyCol = "A";
            public const string RowErrorFormula = "FORMULA"; // this is appended to error code to insert excel formula in report colum
            public const string InsertPageBreak = "INSERTPAGEBREAKHERE";
            public const string InsertPageNumber = "INSERTPAGENUMBER";
            public const string tdMerge = "<td colspan=\"2\" >"; // used to merge cel in text box                
            public const string TextblockText = "TEXTBLOCK";
            public const string BoldText = "BOLD";
            public const string CmnyLabel = "Company Label";
            public const string MyTextBlockNumber = "MYTEXTBLOCKNUMBER"; // to differentiate text block in textedit control with myTxtBlock
            public const string AddLandScapeHere = "ADDLANDSCAPESECTION";
            public const string AddSimpleSectionHere = "INSERTSIMPLESECTION";
            public const string FilterTableCol = "E";
            /// <summary>
            /// Opens a font tag and then a sup tag; FontSizeEnd closes them in reverse order, so
            /// the two must wrap the same text.
            /// </summary>
            public const string FontSizeStart = "<font size='3' ><sup>";
            public const string FontSizeEnd = "</sup></font>";
            public const string TextBlockExcel = "[text block]";
            /// <summary>
            /// For "Revenue [12]" the group captures "[12]". "Revenue [12] net" gives no match, and
            /// "[a]" never matches, because only digits are allowed between the brackets.
            /// </summary>
            public const string RegexEndsWith = "(\\[\\d+\\])$"; // to replace only at end of an string
            public const string RtfData = "rtf"; // to differentiate from text data
            public const string nbsp = "&nbsp;"; // html code space
            public const string elrFullset = "FullSetOfFinancialStatements"; // general note for ar and fs not to add new page for these sheets anyway
            public const string elrSigni = "NoteSigAcctgPolicies"; // this elr should come on first page
            public const string elrNoteFi = "NoteFIandRisk";
            /// <summary>
            /// Read from the FilingInfoSheetName setting when ReportGenerator is first initialised;
            /// it is null if that setting is missing, so comparisons against it must allow for
            /// null.
            /// </summary>
            public static string elrFiling = System.Configuration.ConfigurationManager.AppSettings["FilingInfoSheetName"];
            /// <summary>
            /// These sheet names begin with a space that is part of the value. shtFullSetSpace
            /// differs from shtFullSetFS only by a trailing space, so an exact comparison treats
            /// them as two different names.
            /// </summary>
            public const string shtFullSetFS = " Full set of financial statements";
            public const string shtFullSetFS1965 = " Full set of financial statements 1965";
            public const string shtFullSetAR = " Full set of annual return";
            public const string shtFullSetAR1965 = " Full set of annual return 1965";
            public const string shtFullSetEA = " Full set of exemption application";
            public const string shtFullSetSpace = " Full set of financial statements ";
            public const string Footnote = "FOOTNOTE";
        }
        #endregion

        #region [Add Dimension & Doamin]
        /// <summary>
        /// Dimension and Domain are const; the grid column name, header and filter texts are static
        /// fields that can be reassigned at run time.
        /// </summary>
        public struct AddDimDom
        {
            public const string Dimension = "Dimension";
            public const string Domain = "Domain";
            /// <summary>
            /// The internal column name; SelectColumnHeader is the caption shown for that same
            /// column.
            /// </summary>
            public static string SelectColumnName = "clmSelect";
            public static string SelectColumnHeader = "Select";
            public static string FilterHeader = "Filter";
            /// <summary>
            /// The filter text that stands for no filtering; its value is "All", not an empty
            /// string.
            /// </summary>
            public static string NoneFilterText = "All";
        }
        #endregion

        #region [Add User Label]
        public struct AddUserLabel
        {
            /// <summary>
            /// Ends with a space so that a following word can be appended directly.
            /// </summary>
            public static string ClearText = "Clear ";
            public static string ConfirmationText = "Confirmation";
            public static string AreYouSureText = "Are you sure?";
        }
        #endregion

        #region [Unmatched elements]
        /// <summary>
        /// Every member is a static string, so any value can be replaced at run time. FootNotesText
        /// and FootNoteText differ by the letter s and a space is in both; the values, not the
        /// names, are what get compared or shown.
        /// </summary>
        public struct UnMatchedElement
        {
            public static string UnMatchedFileName = "Unmatched Elements";
            public static string FootNotesText = "Foot Notes";
            public static string TextBlocksText = "Text Blocks";
            public static string FootNoteText = "Foot Note";
            public static string SP1 = "...";
            public static string HtmlBR = "<br />";
        }
        #endregion

        #region [Calculation sheet helper]
        /// <summary>
        /// All values are lower-case single words. An ordinal comparison with mixed-case text such
        /// as "PeriodStart" will not match them.
        /// </summary>
        public struct CalculationSheetHelper
        {
            public static string PeriodStartWord = "periodstart";
            public static string PeriodEndWord = "periodend";
            public static string NetLabel = "netlabel";
            public static string NegatedNetLabel = "negatednetlabel";
            public static string TotalLabel = "totallabel";
            public static string NegatedTotalLabel = "negatedtotallabel";
        }
        #endregion

        #region [Cell comments data]
        /// <summary>
        /// Initialised as a unit on first use. FootnoteArComment calls LngLbl.Get three times, and
        /// DateFormatComment reads DateConstant.TemplateDateFormat at that moment. If either
        /// throws, every member of CommentData becomes unusable through
        /// TypeInitializationException. The date format text is fixed at first use and not re-read.
        /// </summary>
        public struct CommentData
        {
            public static string HighPrecedence = "[High Precedence]";
            /// <summary>
            /// Three lines joined by Strings.Chr(10), a bare line feed with no carriage return in
            /// front of it.
            /// </summary>
            public static string FootnoteComment =
                "Footnote has been assigned." + (Strings.Chr(10)) +
                "To view footnote go to View" + (Strings.Chr(10)) +
                "footnote in Tool Box pane";
            /// <summary>
            /// Each line goes through LngLbl.Get with the language code "ms", the same value as
            /// Language.Arabic. The combined text is computed once, when CommentData is first used.
            /// </summary>
            public static string FootnoteArComment =
                iFileCore.Classes.LngLbl.Get("Footnote has been assigned.", "ms") + (Strings.Chr(10)) +
                iFileCore.Classes.LngLbl.Get("To view footnote go to View", "ms") + (Strings.Chr(10)) +
                iFileCore.Classes.LngLbl.Get("footnote in Tool Box pane", "ms");
            public static string DateFormatComment ="[Date Format: " + iFileCore.Classes.DateConstant.TemplateDateFormat + "]";
            /// <summary>
            /// Start and end pieces wrap a value, so UnitStart + "x" + UnitEnd gives "[Unit: x]";
            /// ScaleStart and ScaleEnd work the same way.
            /// </summary>
            public static string UnitStart = "[Unit: ";
            public static string UnitEnd = "]";
            public static string ScaleStart = "[Scale: ";
            public static string ScaleEnd = "]";
            public static string NegativeComment = "This value is subtracted from Total";
            public static string CustomDate = "[User-Added Date]";
            /// <summary>
            /// Begins with a space so it can be appended straight after a label.
            /// </summary>
            public static string NegativeSign = " (-)";
            public static string PositiveComment = "Please enter value in positive"; 
        }
        #endregion

        #region [Number format]
       
        public struct NumberFormat
        {
            /// <summary>
            /// The name of the spreadsheet's default number format; it must match that name
            /// exactly.
            /// </summary>
            public static string General = "General";
        }
        #endregion

        #region Prior Year Auto Map
        /// <summary>
        /// TRUE, FALSE, YES and NO are upper-case words stored as strings. They are not bool
        /// values, and case-sensitive comparisons fail against "True" or "yes".
        /// </summary>
        public struct PriorYearData
        {
            public static string UnMatchedEleFrom = "UnMatchedElement";
            public static string FALSE = "FALSE";
            public static string TRUE = "TRUE";
            public static string YES = "YES";
            public static string NO = "NO";
            public static string UENElementId = "UENElementId";
            public static string NewRegistrationElementId = "NewRegistrationElementId";
            /// <summary>
            /// XBRL unit names written with the xbrli prefix. A unit that uses another prefix for
            /// the same namespace will not match them as plain strings.
            /// </summary>
            public static string Pure = "xbrli:pure";
            public static string Share = "xbrli:shares";
            public static string SerialNotesWrod = "serialnotes";
            /// <summary>
            /// Used as CDataStart + text + CDataEnd. Under the XML rules the wrapped text must not
            /// itself contain "]]&gt;", because that sequence ends the section early.
            /// </summary>
            public static string CDataStart = "<![CDATA[";
            public static string CDataEnd = "]]>";
            /// <summary>
            /// In the C# literal the doubled backslashes are single characters, so the value is
            /// {\rtf1\ followed by nothing. An RTF document begins with this text, so a StartsWith
            /// test can tell RTF content from plain text.
            /// </summary>
            public static string RtfStart = "{\\rtf1\\";
        }
        #endregion

        #region Edit Rules Repository
        /// <summary>
        /// Every member is a static field. The upper-case ...TAG values serve as identifiers, and
        /// the matching ...TEXT values hold the display wording for the same two views.
        /// </summary>
        public struct EditRuleRepository
        {
            /// <summary>
            /// The two words are bracketed and distinct, so a Contains test for "[SHARED]" does not
            /// also match "[NOT SHARED]".
            /// </summary>
            public static string SharedWord = "[SHARED]";
            public static string NotSharedWord = "[NOT SHARED]";
            /// <summary>
            /// Both mapping headings end with a space so that further text can follow directly.
            /// </summary>
            public static string OneToOneMappingText = "ONE TO ONE MAPPING RULES ";
            public static string AggregationMappingText = "AGGREGATE MAPPING RULES ";
            public static string TypeToSearchText = "";
            public static string INCONSISTENCIESTAG = "INCONSISTENCIES";
            public static string STANDARDVIEWTAG = "STANDARDVIEW";
            public static string INCONSISTENCIESTEXT = "Inconsistencies";
            public static string STANDARDVIEWTEXT = "Standard View";
        }
        #endregion

        #region Notes Preview

        /// <summary>
        /// Zoom runs from 10 to 500 in steps of 10, which gives 50 settings (10, 20, … 500).
        /// Stepping up from 500 would reach 510; the fields here do nothing to clamp to
        /// MaxZoomFactor or MinZoomFactor.
        /// </summary>
        public struct NotesPreview
        {
            public static int MaxZoomFactor = 500;
            public static int MinZoomFactor = 10;
            public static int IncZoomFactor = 10;
            /// <summary>
            /// Note "FootNote" here is one word, unlike UnMatchedElement.FootNoteText, which is
            /// "Foot Note".
            /// </summary>
            public static string FootNoteText = "FootNote";
            public static string TextBlockText = "TextBlock";
        }

        #endregion

        #region [ActionImportExportRepo] - Import Export Rule repo Strings
        public struct ActionImportExportRepo
        {
            /// <summary>
            /// Ends with an underscore so that a further part of a file name can be appended.
            /// </summary>
            public const string CompMaster = "Company_Rule_Master_";
            /// <summary>
            /// Two-digit day, two-digit month and four-digit year, separated by hyphens. MM is
            /// month, while mm would be minutes.
            /// </summary>
            public const string dateFormat = "dd-MM-yyyy";
        }
        #endregion

        #region [Auto map and drag drop utility class] - strings used
        public struct AutoMapAndDragDrop
        {
            /// <summary>
            /// Needs seven arguments for {0}–{6}; fewer throws FormatException from string.Format.
            /// Example: string.Format(AggregatedFootnoteText, "A", "30", "x", "10", "y", "20", "z")
            /// gives "A: 30 [x] = 10 [y] + 20 [z]". The layout allows exactly two addends.
            /// </summary>
            public const string AggregatedFootnoteText = "{0}: {1} [{2}] = {3} [{4}] + {5} [{6}]";
            public const string IsAggregationRuleActive = "IsAggregationRuleActive";
        }
        #endregion

        #region [ClipboardFormat] strings
        public struct ClipboardFormat
        {
            /// <summary>
            /// A custom clipboard format name. Data placed under it can only be read back by asking
            /// for the same string.
            /// </summary>
            public const string AutoMapFormat = "AutoMapFormat";
        }
        #endregion

        #region [Commandbar Names]
        public struct CommandBarNames
        {
            /// <summary>
            /// Command bar names have to match the host's names exactly, including the space in
            /// "Whole Table".
            /// </summary>
            public const string CommandBarText = "Text";
            public const string CommandBarTable = "Whole Table";
        }
        #endregion

        #region [CompanyLabel]
        /// <summary>
        /// Start and end markers wrapped in #. Neither shorter end marker is a substring of the
        /// longer one: "#LEND#" does not occur inside "#LBLEND#". A search for one marker therefore
        /// never hits the other; SerialNote uses the same pattern.
        /// </summary>
        public struct CompanyLabel
        {
            public const string LBLEND = "#LBLEND#";
            public const string LEND = "#LEND#";
            public const string LBLSTART = "#LBLSTART#";
        }
        #endregion

        #region [ControlsName]

        public struct ControlsName
        {
            public const string ControlWordLayout = "WordLayout";
        }
        #endregion

        #region [DataTable string for columns names]
        public struct DataTableCoulms
        {
            /// <summary>
            /// Column keys are listed first and the display headers after them. ELRName, IsChecked,
            /// ElementLabel and CompanyLabel each have a matching ...Header caption.
            /// </summary>
            public const string TableName = "AutoMap Result";             // used for AutoMap preview window in XBRLToolbox
            public const string LineItemColumn = "LineItems";             // used for AutoMap preview window in XBRLToolbox
            public const string TagColumn = "Tags";                       // used for AutoMap preview window in XBRLToolbox
            public const string FigureValueColumn = "FigureValue";        // used for AutoMap preview window in XBRLToolbox
            public const string FigureValueColumnCount = "FigureValueColumnCount";
            public const string NotesNumberColumn = "NotesNumber";        // used for AutoMap preview window in XBRLToolbox
            public const string PreferredLabel = "PreferredLabel";        // used for AutoMap preview window in XBRLToolbox
            public const string ELRName = "ELRName";                      // used for AutoMap preview window in XBRLToolbox
            public const string ElementLabel = "ElementLabel";            // used for AutoMap preview window in XBRLToolbox
            public const string CompanyLabel = "CompanyLabel";            // used for AutoMap preview window in XBRLToolbox
            public const string IsChecked = "IsChecked";                  // used for AutoMap preview window in XBRLToolbox
            public const string ElementID = "ElementID";                  // used for AutoMap preview window in XBRLToolbox

            public const string ELRNameHeader = "ELR name";                       // used for AutoMap preview window in XBRLToolbox
            public const string IsCheckedHeader = "Please select (checkbox)";     // used for AutoMap preview window in XBRLToolbox
            public const string ElementLabelHeader = "Element label (preferred label)";     // used for AutoMap preview window in XBRLToolbox
            public const string CompanyLabelHeader = "Company Label";             // used for AutoMap preview window in XBRLToolbox
        }
        #endregion

        #region DefaultSheet
        public struct DefaultSheet
        {
            /// <summary>
            /// Upper-case, whereas WorkBookSheetNames.Scoping is "MainSheet". An ordinal comparison
            /// treats the two as different.
            /// </summary>
            public const string MAINSHEET = "MAINSHEET";
        }
        #endregion

        #region DeleteDuplicateRuleFor
        public struct DeleteDuplicateRuleFor
        {
            public const string OneToOne = "OneToOne";
            public const string Aggregate = "Aggregate";
        }
        #endregion

        #region DocumentExtensionType
        /// <summary>
        /// Values 0 to 3 are explicit. None is 0, which is also default(DocumentExtensionType), so
        /// a field that was never set reads as None.
        /// </summary>
        public enum DocumentExtensionType
        {
            None = 0, WordDoc = 1, ExcelDoc = 2, HtmlDoc = 3
        }
        #endregion

        #region Documents
        public struct Documents
        {
            /// <summary>
            /// In the file-dialog filter format each filter is a description and a pattern list
            /// separated by |, so this string holds two filters. The dialog's FilterIndex counts
            /// them from 1, and patterns within one filter are separated by semicolons.
            /// </summary>
            public const string SupportedExtensionToOpen = "MS-Word Files (*.doc,*.docx)| *.doc;*.docx|MS-Excel Files (*.xls,*.xlsx) | *.xls;*.xlsx";
            /// <summary>
            /// Also two filters: index 1 is PDF and index 2 is the .doc format.
            /// </summary>
            public const string SupportedExtensionToSave = "PDF Files | *.pdf|MS-Word File (*.doc)| *.doc";

            public const string BrowseFileTypeExcel2003 = "Excel Files(*.xls)|*.xls";
            public const string BrowseFileTypeXml = "Xml Files(*.xml) | *.xml";
            public const string BrowseFileTypeXbrl = "Zip Files(*.zip)|*.zip|Xml Files(*.xml)|*.xml";
            /// <summary>
            /// One filter whose pattern list accepts two extensions.
            /// </summary>
            public const string BrowseFileInstanceDocument = "Instance Document|*.xml;*.xbrl";
            /// <summary>
            /// The same character that separates the parts of the filter strings above.
            /// </summary>
            public const string Seperator = "|";
            /// <summary>
            /// Extensions carry a leading dot, as Path.GetExtension returns them. An ordinal
            /// comparison treats ".XLS" and ".xls" as different.
            /// </summary>
            public const string ExcelXLSExtension = ".xls";
            public const string ExcelXLSXExtension = ".xlsx";
            public const string RtfExtension = ".rtf";
            public const string WordDocExtension = ".doc";
            public const string WordDocxExtension = ".docx";
            public const string HtmlExtension = ".html";
            public const string AdobePDF = ".pdf";
            public const string BrowseFileTypeCsv = "Txt Files(*.txt)|*.txt";
            /// <summary>
            /// none is 0, so a default-initialised FilterType is none.
            /// </summary>
            public enum FilterType
            {
                none = 0,
                Docx = 1,
                Doc = 2,
                Xls = 3
            }
        }
        #endregion

        #region DomainCombination
        public struct DomainCombination
        {
            /// <summary>
            /// Blank is the character "0" as a string, not an empty value. AddWord and AddWordAr
            /// hold the same text, ending in a space.
            /// </summary>
            public const string Total = "Total";
            public const string Blank = "0";
            public const string AddWord = "Edit ";
            public const string AddWordAr = "Edit ";
            public const string AutoCalDom = "Auto Calculate Total";
            public const int HighlightColor = 35;
        }
        #endregion

        #region ElementItemType
        public struct ElementItemType
        {
            public const string TEXTBLOCKITEMTYPE = "TEXTBLOCKITEMTYPE";
        }
        #endregion

        #region Encoding
        /// <summary>
        /// Inside Constant and its nested types, the simple name Encoding refers to this struct
        /// rather than System.Text.Encoding, so code there needs the full System.Text name for the
        /// library type.
        /// </summary>
        public struct Encoding
        {
            /// <summary>
            /// "UTF-8" is a name that System.Text.Encoding.GetEncoding accepts.
            /// </summary>
            public const string UTF8 = "UTF-8";
        }
        #endregion

        #region [ErrorCodes]
        /// <summary>
        /// Each value equals the number in its name. They are ints, so comparing them with codes
        /// held as text needs a conversion first.
        /// </summary>
        public struct ErrorCodes
        {
            public const int Err110 = 110;
            public const int Err111 = 111;
            public const int Err112 = 112;
            public const int Err113 = 113;
            public const int Err114 = 114;
            public const int Err115 = 115;
            public const int Err116 = 116;
            public const int Err117 = 117;
            public const int Err118 = 118;
            public const int Err119 = 119;
            public const int Err199 = 199;
        }

        #endregion

        #region  [ExtendedLinkSourceKey]
        public struct ExtendedLinkSourceKey
        {
            public const string ExtendedLinkID = "ExtendedLinkID";
            public const string SheetName = "SheetName";
        }
        #endregion

        #region FileNames
        /// <summary> Control names ,file names can be put here </summary>
        public struct FileNames
        {
            /// <summary>
            /// Mostly bare names without an extension. ElrToRetainOrder is the only full file name
            /// and already ends in .xml, so appending XMLExtension to it would double the
            /// extension.
            /// </summary>
            public const string UnitsXML = "UnitsXML";
            public const string ConfigurationFolder = "ConfigurationFolder";
            public const string CharactersAllowed = "CharactersAllowed";
            public const string MenuItems = "MenuItems";
            public const string CustomConfigureAppXMLFile = "CustomConfigureAppXMLFile";
            public const string SavedDataXMLFile = "SavedDataXMLFile";
            public const string XMLExtension = ".xml";
            public const string CompanyRuleFileName = "CompanyRuleFileName";
            public const string SynonymRuleFileName = "SynonymRuleFileName";
            public const string ScopingIconHelp = "ScopingIconHelp";

            public const string ElrToRetainOrder = "ElrToRetainOrder.xml";
        }
        #endregion

        #region FirstYearFilingValue
        /// <summary>
        /// Codes are held as the strings "1" and "2", like the other ...Value structs below. The
        /// int 1 and the string "1" are not equal, so compare them as strings.
        /// </summary>
        public struct FirstYearFilingValue
        {
            public const string Yes = "1";
            public const string No = "2";
        }
        #endregion

        #region [FormsCaption]
        public struct FormsCaption
        {
            public const string ImportSourceDocuments = "Source document";
        }
        #endregion

        #region [FrmHtmlEditor]
        /// <summary>
        /// Title-page pieces. TitlePageStart opens a centred block, a paragraph and bold text. The
        /// number and name pieces start by closing tags, and the document-type pieces start with
        /// &lt;/p&gt;. InsertPageBreakText closes the last paragraph and the centred block and then
        /// adds the page-break token.
        /// </summary>
        public struct FrmHtmlEditor
        {
            public const string Name = "ImportSourceDocument";
            public const string frmReviewName = "frmReviewCopy";
            public const string frmAGMName = "frmAGMCopy";
            public const string TitlePageStart = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>";
            public const string DateFormat = "dd MMMMM yyyy";
            /// <summary>
            /// The registration number is appended straight after the label text that ends this
            /// string.
            /// </summary>
            public const string RegNumberText = "</b></p><p style='font-size:18.0pt;text-align:left;padding-left:0.0pt; margin-right:40.0pt; font-family:\"Times New Roman\"'>Registration Number: ";
            /// <summary>
            /// Each ...Ar string keeps the same tag layout as its plain counterpart but with the
            /// label in the other language; one of each pair is used.
            /// </summary>
            public const string RegNumberTextAr = "</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Nombor pendaftaran: ";
            public const string CompanyNumberText = "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company No: ";
            public const string CompanyNumberTextAr = "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"'>Nombor syarikat: ";
            public const string NewRegNumberText = "</b></p><p style='font-size:18.0pt;margin-left:50.0pt; padding-left:50.0pt; font-family:\"Times New Roman\"><b>'>New Registration Number: ";
            public const string NewRegNumberTextAr = "</b></p><p style='font-size:18.0pt;margin-left:50.0pt;font-family:\"Times New Roman\"><b>'>Nombor pendaftaran syarikat baharu:  ";
            public const string CompanyName = "</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company Name:   ";
            public const string CompanyNameAr = "</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Nama syarikat:  ";

            /// <summary>
            /// Ends with a label followed by a space, so the period text is appended directly.
            /// ReviewCopyText and ReviewCopyTextAr below follow the same form.
            /// </summary>
            public const string ReviewCopyText1965 = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Year ended ";

            public const string ReviewCopyText1965Ar = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>PENYATA KEWANGAN 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Tahun berakhir ";

            public const string ReviewCopyTextAR1965 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'><b>Companies Act 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Annual Return  ";

            public const string ReviewCopyTextAR1965Ar = "</p><p style='font-size:28.0pt;text-align:left;font-family:\"Times New Roman\"'><b>Penyata Tahunan 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Penyata Tahunan ";

            /// <summary>
            /// The document-type pieces share one pattern: a closing &lt;/p&gt;, a 28pt heading
            /// paragraph with the title, and an open 18pt paragraph that the next appended text
            /// fills.
            /// </summary>
            public const string Section165 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section165</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string Section332 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section 332</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string Sharecapital = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string GauranteAR1965 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string Outsidemalya = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of Foreign Company </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA1Name = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for exemption from coinciding foreign subsidiary financial year end with holding company</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA2Name = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for exemption from filing financial statements and reports in full XBRL format</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA3Name = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application to waive lodgment of financial statements by foreign company</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA4AName = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for relief from requirements as to form and contents of directors' report</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA4BName = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for relief from requirements as to form and contents of financial statements</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA5AName = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time for circulation of financial statements and reports</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA5AName1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time to lodge financial statements and reports</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EAName6 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time for circulation and holding annual general meeting</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string EA7Name1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time to lodge annual return</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string ReviewCopyAR = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>Companies Act 2016</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Annual Return   ";

            public const string ReviewCopyARAR1 = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>Penyata Tahunan 2016</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Penyata Tahunan  ";

            public const string Section576 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section 576</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string AR1Section68 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section 68</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string AR4Section68 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section68(6)</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string SharecapitalAR1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string AR2 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company not Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string AR3 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of Foreign Company</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            public const string AR4unchanged = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return for Unchanged Particulars </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";

            /// <summary>
            /// Ends with the same token as InsertPageBreak below and
            /// ReportGenerator.InsertPageBreak, so all three must stay equal.
            /// </summary>
            public const string InsertPageBreakText = "</p></center>INSERTPAGEBREAKHERE";

            public const string ReviewCopyText = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Year ended ";

            public const string ReviewCopyTextAr = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>PENYATA KEWANGAN</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Tahun berakhir ";

            public const string AGMCopyText = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Year ended ";
            public const string InsertPageBreak = "INSERTPAGEBREAKHERE";

            /// <summary>
            /// Opens a span and a bordered table with a two-cell heading row. Each entry is then
            /// IndexTdStart + topic + IndexTdEnd, which leaves the second cell empty.
            /// </summary>
            public const string IndexTitle = "<span style='font-size:18.0pt;font-family:\"Times New Roman\"'> Table of Contents</span><br/><span style='font-size:12.0pt;font-family:\"Times New Roman\"'><table border=\"1\" width='100%' ><tr><td style=\"border: 2px dotted;padding:5px;\"><b>Topic</b><br/></td><td style=\"border:dotted;padding:5px;\"><b>Page No.</b></br/></br/></td></tr>";

            public const string IndexTitleAr = "<span style='font-size:18.0pt;font-family:\"Times New Roman\"'> Isi kandungan</span><br/><span style='font-size:12.0pt;font-family:\"Times New Roman\"'><table border=\"1\" width='100%' ><tr><td style=\"border: 2px dotted;padding:5px;\"><b>Topic</b><br/></td><td style=\"border:dotted;padding:5px;\"><b>Page No.</b></br/></br/></td></tr>";

            public const string IndexTdStart = "<tr><td>";

            public const string IndexTdEnd = "</td><td></td></tr>";

            public const string RtfPageBreak = "\f";     // used to break pages word version,"\f" end of page marking in control
            public const string DraftCopy1 = "<table ><td style=\"border-top: 5px solid black;border-bottom: 5px solid black;\" ><span style=\"font-size:18.0pt;font-family:\"Times New Roman\">DRAFT COPY</span></td></tr></table>";
            public const string DraftCopy = "<p style='font-size:9.0pt;font-family:\"Times New Roman\"' align=\"right\">[ Draft Copy ]</p>";
            /// <summary>
            /// Ends inside an open right-hand cell and font tag. Append the right-side text, then
            /// HeaderTabelEnd, which closes the font, cell, row and table in that order. The four
            /// header variants differ only in their left-hand label.
            /// </summary>
            public const string DraftCopyHeaderReview = "<table width=\"95%\"><tr><td style=\"text-align:left;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">Review Copy [ Draft Copy ]</font></td><td style=\"text-align:right;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">";
            public const string DraftCopyHeaderAGM = "<table width=\"95%\"><tr><td style=\"text-align:left;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">AGM Copy [ Draft Copy ]</font></td><td style=\"text-align:right;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">";
            public const string NoDraftCopyHeaderReview = "<table width=\"95%\"><tr><td style=\"text-align:left;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">Review Copy</font></td><td style=\"text-align:right;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">";
            public const string NoDraftCopyHeaderAGM = "<table width=\"95%\"><tr><td style=\"text-align:left;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">AGM Copy</font></td><td style=\"text-align:right;border-top: 1pt solid #ffffff; border-right: 1pt solid #ffffff; border-bottom: 1pt solid #ffffff; border-left: 1pt solid #ffffff;\" ><font face=\"Times New Roman\" size=\"10pt\">";
            public const string HeaderTabelEnd = "</font></td></tr></table>";
            public const string RtfRowBreak = "\r\n";     // used to break rows
            public const string AnyCol = "A";
            public const string InsertPageNumber = "INSERTPAGENUMBER";
            /// <summary>
            /// A bare line feed, whereas RtfRowBreak is carriage return plus line feed.
            /// </summary>
            public const string HtmlNewRow = "\n";
            public const string HtmlTab = "\r";
            public const string SpellCheckText = "Checking Spelling...";
            public const string HroFrmText = "Human Readable Output";
            public const string TextBlockFrmText = "Note Textblock";
            public const string FootNoteFrmText = "Footnote";
            public const string ImportSourceDocFrmText = "Checking Spelling...";
        }
        #endregion

        #region GenerateSheet
        public struct GenerateSheet
        {
            /// <summary>
            /// Starts with an underscore so it can be appended to a name as a suffix.
            /// </summary>
            public const string TextblockPostfix = "_TBLYT";
            public const string StartCol = "D";
            public const int LayoutOffsetRow = 4;
            public const string LineItemIdentifier = "[line items]";
            public const string CurrentYear = "Current Year";
            public const string CurrentYearCurrentYear = "Current Year - Current Year";
            public const string UnitScale = "Unit - Scale";
            /// <summary>
            /// Year positions are the strings "1", "2" and "3", not ints.
            /// </summary>
            public const string curYear = "1";
            public const string PrevYear = "2";
            public const string PrevPrevYear = "3";
        }
        #endregion

        #region Help
        public struct Help
        {
            /// <summary>
            /// No explicit values, so ELEMENT is 0 and ELEMENT_REFERENCE is 3. Reordering the
            /// members changes the numbers of those that move.
            /// </summary>
            public enum HelpTabENUM
            {
                ELEMENT, SYNONYM, ELEMENT_PROPERTY,
                ELEMENT_REFERENCE
            }

            /// <summary>
            /// Display captions; DisplayText holds "Preferred Label" even though its name differs.
            /// </summary>
            public struct Labels
            {
                public const string DisplayText = "Preferred Label";
                public const string StandardLabel = "Standard Label";
                public const string DocumentationLabel = "Documentation Label";
            }

            public struct Properties
            {
                public const string ElementID = "Element Id";
                public const string BalanceType = "Balance Type";
                public const string PeriodType = "Period Type";
                public const string DataType = "Data Type";
                public const string SubstitutionGroup = "Substitution Group";
                public const string Nillable = "Nillable";
                public const string Abstract = "Abstract";
            }

            public struct References
            {
                public const string Appendix = "Appendix";
                public const string Article = "Article";
                public const string Chapter = "Chapter";
                public const string Clause = "Clause";
                public const string Example = "Example";
                public const string Exhibit = "Exhibit";
                public const string Footnote = "Footnote";
                public const string IssueDate = "Issue Date";
                public const string Label = "Label";
                public const string Name = "Name";
                public const string Note = "Note";
                public const string Number = "Number";
                public const string Page = "Page";
                public const string Paragraph = "Paragraph";
                public const string Publisher = "Publisher";
                public const string Role = "Role";
                public const string Sentence = "Sentence";
                public const string SubClause = "SubClause";
                public const string SubParagraph = "SubParagraph";
                public const string SubSection = "SubSection";
                public const string URI = "URI";
                public const string URIDate = "URIDate";
                public const string EffectiveDate = "EffectiveDate";
                public const string ExpiryDate = "ExpiryDate";
                public const string Section = "Section";
            }
        }
        #endregion

        #region HelpWindowsKeyWords
        public struct HelpWindowsKeyWords
        {
            public const string Open = "Open";
            public const string Close = "Close";
        }
        #endregion

        #region [HTML Tags]
        /// <summary>
        /// Pieces of a full page in document order: XmlPi, HtmlHeader, Head, MetaName, Title, the
        /// title text, TitleEnd, HeadEnd, Body, the content, BodyEnd, HtmlEnd. Body sets the
        /// default font and a 12pt size for the whole page.
        /// </summary>
        public struct HtmlTagReplace
        {
            public const string XmlPi = "<?xml version=\"1.0\" ?>";
            public const string HtmlHeader = "<html xmlns=\"http://www.w3.org/1999/xhtml\">";
            public const string Head = "<head>";
            public const string MetaName = "<meta content=\"TX17_HTM 17.0.401.500\" name=\"GENERATOR\" />";
            public const string Title = "<title>";
            public const string TitleEnd = "</title>";
            public const string Body = "<body style=\"font-family:'Times New Roman';font-size:12.0pt;text-align:left;\">";
            public const string BodyEnd = "</body>";
            public const string HeadEnd = "</head>";
            public const string HtmlEnd = "</html>";
        }
        #endregion

        #region Language
        public struct Language
        {
            /// <summary>
            /// The same "ms" code that CommentData passes to LngLbl.Get. ArabicCulture and
            /// EnglishCulture hold the same culture name, so culture-dependent formatting is
            /// identical for both languages.
            /// </summary>
            public const string Arabic = "ms";
            public const string ArabicCulture = "en-GB";
            public const string English = "en";
            public const string EnglishCulture = "en-GB";
            /// <summary>
            /// Gives a four-digit year, then a two-digit month and a two-digit day, separated by
            /// hyphens.
            /// </summary>
            public const string InstanceDateFormat = "yyyy-MM-dd";
            /// <summary>
            /// The T is in quotes so it is written literally between the date and the 24-hour HH
            /// time.
            /// </summary>
            public const string InstanceDateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss";
            public const string InstanceTimeFormat = "HH:mm:ss";
            public const string TotalInArabic = "Total";
            public const string TotalInEnglish = "Total";
        }
        #endregion

        #region Menu
        public struct Menu
        {
            public struct MenuKey
            {
                /// <summary>
                /// The value is spelled the same way as the field name and is not equal to
                /// ControlsUI.TaxonomyViewer.
                /// </summary>
                public const string TaxonmyViewer = "TaxonmyViewer";
                public const string AdvanceTaxonomyViewer = "AdvanceTaxonomyViewer";
                public const string TaxonomyPrefix = "TaxonomyPrefix";
                public const string RightClick_Popup = "RightClick_Popup";
                public const string About_iFile = "About_iFile";
                public const string TextProcessor = "TextProcessor";
                /// <summary>
                /// The value is "PriorYearData" with a capital Y, unlike the field name. The value
                /// is what gets compared.
                /// </summary>
                public const string PrioryearData = "PriorYearData";
                public const string ViewReport = "ViewReport";
                public const string ValidateReport = "ValidateReport";
                public const string GenerateDocument = "GenerateDocument";
                public const string SourceDocument = "SourceDocument";
                public const string PreviewNotes = "PreviewNotes";
                public const string PreviewFootNotes = "PreviewFootNotes";
                public const string ViewNotes = "ViewNotes";
                public const string ViewAGMReport = "ViewAGMReport";
                public const string ImportRuleRepo = "ImportRuleRepo";
                public const string ExportRuleRepo = "ExportRuleRepo";
                public const string EditRuleRepository = "EditRuleRepository";
                public const string Print = "Print";
                public const string ClearRichText = "ClearRichText";
                public const string ClearFootNote = "ClearFootNote";
                public const string DeleteSelectedFootnote = "DeleteSelectedFootnote";
                public const string ShowFootNoteEditor = "ShowFootNoteEditor";
                public const string ShowRichTextEditor = "ShowRichTextEditor";
                public const string MoveUpElements = "MoveUpElements";
                public const string MoveDownElements = "MoveDownElements";
                public const string ShowXbrlDetails = "ShowXbrlDetails";
                public const string DeleteCurrentDomain = "DeleteCurrentDomain";
                public const string AddDom = "AddDom";
                public const string SaveDomainCombination = "SaveDomainCombination";

                public const string AddCustomDate = "AddCustomDate";
                public const string EditCustomDate = "EditCustomDate";
                public const string DeleteCustomDate = "DeleteCustomDate";

                public const string SetRestatedDomain = "SetRestatedDomain";
                public const string ClearRestatedDomain = "ClearRestatedDomain";
                public const string AddStandaloneDomain = "AddStandaloneDomain";
                public const string SetStandaloneDomain = "SetStandaloneDomain";
                public const string SetConsolidatedDomain = "SetConsolidatedDomain";
                public const string AddConsoilidatedDomain = "AddConsoilidatedDomain";
                public const string DeleteConsolidatedDomain = "DeleteConsolidatedDomain";
                public const string DeleteStandaloneDomain = "DeleteStandaloneDomain";

                public const string AddTuple = "AddTuple";
                public const string DeleteTuple = "DeleteTuple";
                public const string ShowUserLabel = "ShowUserLabel";
                public const string HideUserLabel = "HideUserLabel";
                public const string DeleteUserLabel = "DeleteUserLabel";
                public const string ShowSerialToNote = "ShowSerialToNote";
                public const string HideSerialToNote = "HideSerialToNote";
                public const string IncDecimal = "IncDecimal";
                public const string DecDecimal = "DecDecimal";
                public const string ValidateInstance = "ValidateInstance";
                public const string ClearSheetData = "ClearSheetData";
                public const string ValidateTXT = "ValidateTXT";
                public const string HideUntaggedRows = "HideUntaggedRows";
                public const string ShowUntaggedRows = "ShowUntaggedRows";
                public const string AutoSaveWorkBook = "AutoSaveWorkBook";
                public const string FreezePane = "FreezePane";
                public const string UnfreezePane = "UnfreezePane";
                public const string HideSelectedUntaggedRows = "HideSelectedUntaggedRows";
                public const string AddParentDom = "AddParentDom";
                public const string ChangeLanguage = "ChangeLanguage";
                public const string EditFiling = "EditFiling";
            }

            /// <summary>
            /// Display captions; for example, the TextProcessor caption reads "Import Documents"
            /// while its key is "TextProcessor".
            /// </summary>
            public struct MenuText
            {
                public const string EditStartup = "Edit Startup";
                public const string Toolbar = "Toolbar";
                public const string SheetNavigation = "Sheet Navigation";
                public const string Extensions = "Extensions";
                public const string TextProcessor = "Import Documents";
                public const string PrioryearData = "Prior year Data";
                public const string ViewReport = "View Report";
                public const string ValidateReport = "Validate Report";
                public const string GenerateDocument = "Generate Document";
                public const string SouSourceDocumentrceDocument = "Source Document";
            }
        }
        #endregion

        #region MessageBoxCaption
        public struct MessageBoxCaption
        {
            public const string CloseApp = "Close Application";
            public const string OverwriteOnAutoTag = "Overwrite data";
            public const string MissingValue = "MissingValue";
            public const string InvalidDate = "Invalid Date";
            public const string NoTableSelected = "Select Table";
            public const string FileSaved = "File Saved";
            public const string PleaseSelectFinanciaStatementSheet = "Improper sheet for auto tagging";
            public const string WarnSwitchView = "Switching View Alert";
        }
        #endregion

        #region MessageBoxText
        public struct MessageBoxText
        {
            /// <summary>
            /// {0} is a string.Format placeholder, so this needs at least one argument.
            /// </summary>
            public const string MultipleTableSelected = "Cannot run auto tagging on multiple tables.{0}Please select any one table.";
            public const string AggregatingValues = "Aggregating values of {0} ";
            public const string WrongEntryPointCloseApp = "All the companies following accounting standards other than IFRS, SFRS or SFRS for SE are exempted from filing in XBRL. The preparation tool will now be closed";
            /// <summary>
            /// The value is a code and a message joined by a semicolon, the same character as
            /// StringLiterals.SemiColon; StartDateGreater and PriorStartDateGreater share this
            /// form.
            /// </summary>
            public const string StartDateGreater = "BP02-01-EM16;Current period start date should be earlier than or same as the current period end date.";
            public const string PriorStartDateGreater = "BP02-01-EM17;Prior period start date should be earlier than or same as the prior period end date.";
            /// <summary>
            /// Uses {0} and {1}, so string.Format needs two arguments;
            /// PriorEndCurrentEndDateGreater is the same.
            /// </summary>
            public const string PriorStartCurrentStartDateGreater = "Prior period start date cannot be greater than or equal to current period dates. {0}Please enter again [ {1} ] ";
            public const string PriorEndCurrentEndDateGreater = "Prior period end date cannot be greater than or equal to current period dates. {0}Please enter again [ {1} ] ";
            public const string PleaseSelectFinanciaStatementSheet = "Please select financial statement template sheet";
            public const string ApplicationClose = "Application will close now. Do you want to continue?";

            /// <summary>
            /// {0} and {1} are filled by string.Format, so two arguments are required.
            /// </summary>
            public const string ProcessBeingUsedByAnotherApp = "File '{0}' is already open. Please close the document before opening it in {1}.";

        }
        #endregion

        #region Message keys
        public struct MessageKeys
        {
            public const string ValidCellKeys = "ValidCellMsg";
            public const string ClearTxtFail = "ClearFailed";
            public const string FnValueBlank = "FnValueBlank";
            public const string FileRTF = "FileRTF";
            public const string CaptionErr = "Error";
            public const string CaptionWar = "Warning";
            public const string CaptionInfo = "Information";
        }
        #endregion

        #region MethodOfPresOfStatOfFinPosValue
        /// <summary>
        /// Option codes are held as strings; this and the other ...Value structs number their
        /// options from "1".
        /// </summary>
        public struct MethodOfPresOfStatOfFinPosValue
        {
            public const string Current_non_current = "1";
            public const string Order_of_Liquidity = "2";
        }
        #endregion

        #region MethodOfPresOfStatOfFinProfLossValue
        public struct MethodOfPresOfStatOfFinProfLossValue
        {
            public const string Function_of_expense = "1";
            public const string Nature_of_expense = "2";
        }
        #endregion

        #region NatureOfFinancialStatementsValue
        public struct NatureOfFinancialStatementsValue
        {
            public const string Reviewed = "1";
            public const string Audited = "2";
            public const string Unaudited = "3";
        }
        #endregion

        #region Report certain key words
        /// <summary>
        /// KeyColumn "Indx" and ValueColumn "Text" name the columns; the ErrorTable uses ErrCode
        /// and Description.
        /// </summary>
        public struct ReportKeywords
        {
            public const string ViewFinStatements = "ViewFinStatements";
            public const string ViewNotes = "ViewNotes";
            public const string ViewAgmReport = "ViewAgm";
            public const string ErrorTableName = "ErrorTable";
            public const string ErrCodeColumn = "ErrCode";
            public const string ErrDescColumn = "Description";
            public const string FootNoteTable = "FootNotes";
            public const string NotesTable = "Notes";
            public const string KeyColumn = "Indx";
            public const string ValueColumn = "Text";
            public const string TextData = "[Text block added]";
            public const string TextBlock = "[Text Block]";
        }
        #endregion

        #region ReportingFrequencyValue
        /// <summary>
        /// Frequencies are coded "1" to "5" in the order listed.
        /// </summary>
        public struct ReportingFrequencyValue
        {
            public const string Monthly = "1";
            public const string Quarter1 = "2";
            public const string Quarter2 = "3";
            public const string Quarter3 = "4";
            public const string Annual = "5";
        }
        #endregion

        #region RetainViewOnImport
        public struct RetainViewOnImport
        {
            public const string Hypercube = "Hypercubes";
            public const string ELR = "ELR";
            public const string Element = "Element";
            public const string From = "From";
            public const string To = "To";
            public const string Order = "Order";
        }
        #endregion

        #region SaveDomainCombination
        public struct SaveDomainCombination
        {
            /// <summary>
            /// ExtendedLinkName and DimensionNameElement are both "Name", as is
            /// TypedDimension.TypedName, so a lookup by that element name alone cannot tell them
            /// apart.
            /// </summary>
            public const string ExtendedLink = "ExtendedLink";
            public const string ExtendedLinkName = "Name";

            public const string Hypercube = "hypercube";
            public const string HypercubeName = "hypName";

            public const string LeftPosition = "Left";
            public const string TopPosition = "Top";
            public const string RootElement = "DomainCombinations";
            public const string DefaultFileName = "DomainCombination.xml";
            public const string SheetDomainElement = "ShtDomains";
            public const string DomainTagElement = "DomTags";
            public const string TagElement = "Tag";

            public const string DimensionRootElement = "Dimensions";
            public const string DimensionElement = "Dimension";
            public const string DimensionNameElement = "Name";


            public const string ValuesRootElement = "Values";
            public const string ValueElement = "Value";
            public const string PositionAttribute = "Position";

            /// <summary>
            /// Ends with "#", so whatever follows is appended right after that character.
            /// </summary>
            public const string FileNamePrefix = "Domain Combination#";
        }
        #endregion

        #region SerialNote
        /// <summary>
        /// Like CompanyLabel: "#SEND#" does not occur inside "#SEREND#", so searching for one
        /// marker never matches the other.
        /// </summary>
        public struct SerialNote
        {
            public const string SEREND = "#SEREND#";
            public const string SEND = "#SEND#";
            public const string SERSTART = "#SERSTART#";
        }
        #endregion

        #region [StringLiterals]
        /// <summary>
        /// A mix of char and string constants. Hash, the slashes, DelimeterNegation, Colon,
        /// Exclamation and DelimeterSingleQuote are chars for char-based calls; the rest are
        /// one-character strings.
        /// </summary>
        public struct StringLiterals
        {
            public const char Hash = '#';
            public const string OpeningSquareBracket = "[";
            public const string ClosingSquareBracket = "]";
            public const string AtTheRate = "@";
            public const string DelimeterSpace = " ";
            public const string DelimeterComma = ",";
            public const string DelimeterHyphen = "-";
            /// <summary>
            /// A dash character other than the ASCII hyphen in DelimeterHyphen, so a test for one
            /// does not match the other.
            /// </summary>
            public const string DelimeterLongHyphen = "–";
            public const string DelimeterUnderScore = "_";
            public const string DelimeterAsterik = "*";
            public const string OpeningBracket = "(";
            public const string ClosingBracket = ")";
            public const string CarriageCharacter = "\r";
            public const string PipeCharacter = "|";
            public const string NewLineCharacter = "\n";
            public const string TabCharacter = "\t";
            /// <summary>
            /// "\a" is the control character U+0007, not printable text.
            /// </summary>
            public const string BellCharacter = "\a";
            public const char DelimeterForwardSlash = '/';
            public const char DelimeterBackSlash = '\\';
            public const char DelimeterNegation = '~';
            public const char Colon = ':';
            public const char Exclamation = '!';
            public const char DelimeterSingleQuote = '\'';
            public const string DelimeterEqualTo = "=";
            public const string DelimeterPlus = "+";
            public const string Doller = "$";
            public const string GraterThan = ">";
            public const string LessThan = "<";
            /// <summary>
            /// The digits one and zero as strings, not numbers.
            /// </summary>
            public const string One = "1";
            public const string Zero = "0";
            public const string SemiColon = ";";
        }
        #endregion

        #region TaxonomyVersionValue
        /// <summary>
        /// Same codes, "1" to "3", as TypeOfFirmValue below.
        /// </summary>
        public struct TaxonomyVersionValue
        {
            public const string Licensed_investment_firmsV1 = "1";
            public const string Mutual_fund_firmsV1 = "2";
            public const string Brokerage_firmsV1 = "3";
        }
        #endregion

        #region TextEditorKeyWords
        /// <summary>
        /// Several values differ from their field names; ShowFormatBar is "FormatBr" and PrevPrint
        /// is "PrintPrev". The value, not the field name, is what is matched.
        /// </summary>
        public struct TextEditorKeyWords
        {
            public const string OpenFile = "OpenFile";
            public const string SaveText = "SaveText";
            public const string SaveFileAs = "SaveFileAs";
            public const string PageSetup = "PageSetup";
            public const string Print = "Print";
            public const string PrevPrint = "PrintPrev";
            public const string Exit = "Exit";
            public const string Undo = "Undo";
            public const string Redo = "Redo";
            public const string Cut = "Cut";
            public const string Copy = "Copy";
            public const string Paste = "Paste";
            public const string Delete = "Delete";
            public const string SelectAll = "SelectAll";
            public const string Find = "Find";
            public const string Replace = "Replace";
            public const string JumptoPage = "JumptoPage";
            public const string ShowFormatBar = "FormatBr";
            public const string StatusBar = "StatusBr";
            public const string HrRular = "HrRular";
            public const string VertRular = "VrRular";
            /// <summary>
            /// Zoom texts include the % sign, so they must be parsed before use as numbers.
            /// </summary>
            public const string ZoomFactor25 = "25%";
            public const string ZoomFactor50 = "50%";
            public const string ZoomFactor75 = "75%";
            public const string ZoomFactor100 = "100%";
            public const string FontDialog = "FontDlg";
            public const string Para = "Para";
            public const string BulletsNumbers = "BulNum";
            public const string TextColor = "TextColor";
            public const string TextBgColor = "TextBgColor";
            public const string DocumentBg = "DocumentBg";
            public const string IncIndent = "IncIndent";
            public const string DecIndent = "DecIndent";
            public const string InsertTable = "InsTable";
            public const string ColLeft = "ColumnLeft";
            public const string ColRight = "ColRight";
            public const string RowAbove = "RowAbove";
            public const string RowBelow = "RowBelow";
            public const string DeleteTable = "DelTable";
            public const string DelCols = "DeleteCol";
            public const string DelRow = "DelRow";
            public const string MergeCells = "MergeCells";
            public const string SplitCells = "SplitCells";
            public const string TableProp = "TableProp";
            public const string AutoFitAllTable = "AutoFitTable";
            public const string AutoFitSingleTable = "AutoFitSingleTable";
            public const string SectionText = "SectionText";
            /// <summary>
            /// A single file-dialog filter: a description, |, then the pattern.
            /// </summary>
            public const string FileFilter = "Rich Text Files (.rtf)|*.rtf";
            public const string TextLength = "TextLength";
            public const string EmptyText = "EmptyText";
            public const string EditorLossData = "EditorLossData";
            public const string AutoTag = "AutoTag";
            public const string AutoTagWithNotes = "AutoTagWithNotes";
            public const string AutoTagDimension = "AutoTagDimension";
            public const string AutoTagDimensionWithNotes = "AutoTagDimensionWithNotes";
            public const string LandScape = "LandScape";
            public const string Portrait = "Portrait";
            public const string SectionBreak = "SectionBreak";
            public const string DeleteHeader = "removeHeader";
            public const string DeleteFooter = "removeFooter";
            public const string horizontalRuler = "horizontalRuler";
            public const string verticalRuler = "verticalRuler";
            public const string AutoTaggingSequence = "AutoTaggingSequence";
            public const string AutoTagPercentage = "AutoTagPercentage";
            /// <summary>
            /// Group holds "consolidated" and Company holds "separate".
            /// </summary>
            public const string Group = "consolidated";
            public const string Company = "separate";
        }
        #endregion

        #region TypeOfFileValue
        public struct TypeOfFileValue
        {
            /// <summary>
            /// Codes "1" and "2" as strings.
            /// </summary>
            public const string Consolidated = "1";
            public const string Standalone = "2";
        }
        #endregion

        #region TypeOfFirmValue
        public struct TypeOfFirmValue
        {
            public const string Licensed_investment_firms = "1";
            public const string Mutual_fund_firms = "2";
            public const string Brokerage_firms = "3";
        }
        #endregion

        #region TypedDimension
        public struct TypedDimension
        {
            /// <summary>
            /// IntegerType is the XML Schema namespace URI joined to the local type name "integer"
            /// by a colon, so comparisons need the whole string.
            /// </summary>
            public const string ConstTypedDimension = "TypedDimension";
            /// <summary>xml element name for typed dimension node</summary>
            public const string TypedName = "Name";
            /// <summary>xml element name for typed member node</summary>
            public const string TypedMember = "Member";
            /// <summary>Integer type for typed dimension</summary>
            public const string IntegerType = "http://www.w3.org/2001/XMLSchema:integer";
            /// <summary>default error message when dimension loading fails</summary>
            public const string DtLoadErrMesg = "";
            /// <summary>StringLabel</summary>
            public const string stringLabel = "strLabel";
        }
        #endregion

        #region ValidationError
        public struct ValidationError
        {
            /// <summary>
            /// Labels and file-name parts for the validation error report; ErrElementName and
            /// ErrChildElement end with their own separators so values follow directly.
            /// </summary>
            public const string ErrElementName = "Element Name : ";
            /// <summary>Context Ref</summary>
            public const string ErrContextRef = "contextRef";
            /// <summary>Child Element</summary>
            public const string ErrChildElement = "child element = ";
            /// <summary>Excel Save File type</summary>
            public const string ErrSaveFileType = "Excel file(*.xls)|*.xls";
            /// <summary>Date format</summary>
            public const string ErrDateFormat = "dd-MM-yyy";
            /// <summary>Error File</summary>
            public const string ErrFile = "Errors for file ";
            /// <summary>Error at</summary>
            public const string ErrAtTime = " at time:";
            /// <summary> Sr No</summary>
            public const string ErrSrNo = "No.";
            /// <summary>Element name</summary>
            public const string ErrEleName = "Elemant Name";
            /// <summary>Type</summary>
            public const string ErrType = "Type of Error";
            /// <summary>Error code</summary>
            public const string ErrCode = "Error Code";
            /// <summary>Error description</summary>
            public const string ErrDescpt = "Error Description";
            /// <summary>File date</summary>
            public const string ErrFileDate = "dd-MM-yyyy hh:mm:s";
            /// <summary> Error file name </summary>
            public const string ErrFileName = "ACRA_Report_Errors";
            /// <summary>Warnings found</summary>
            public const string ErrWarnMesg = "Total number of Errors and Warnings found ";
            /// <summary>Error content</summary>
            public const string ErrorWord = "Error";
            /// <summary>Warning content</summary>
            public const string WarningWord = "Warning";
            /// <summary>Type content</summary>
            public const string TypeWord = "Type";
        }
        #endregion

        #region [WindowsService]
        /// <summary>
        /// Names of a Windows system library and of window and menu functions exported from it,
        /// kept as plain strings. ClassName holds a window class name in the same form.
        /// </summary>
        public struct WindowsService
        {
            /// <summary>The service name </summary>
            public const string ServiceName = "user32.dll";

            /// <summary>Switch the native function</summary>
            public const string SetWindowPos = "SetWindowPos";

            /// <summary>Move window</summary>
            public const string MoveWindow = "MoveWindow";

            /// <summary>Draw menu bar</summary>
            public const string DrawMenuBar = "DrawMenuBar";

            /// <summary>Get menu's item's count</summary>
            public const string GetMenuItemCount = "GetMenuItemCount";

            /// <summary>Get system's menu</summary>
            public const string GetSystemMenu = "GetSystemMenu";

            /// <summary>Remove a system's menu by it's index</summary>
            public const string RemoveMenu = "RemoveMenu";

            public const string ClassName = "Opusapp";
        }
        #endregion

        #region WordCommandBarsName
        public struct WordCommandBarsName
        {
            /// <summary>
            /// Command bar names that must match the host's names exactly, including the space in
            /// "Menu Bar".
            /// </summary>
            public const string Standard = "Standard";
            public const string MenuBar = "Menu Bar";
        }
        #endregion

        #region XML
        public struct XML
        {
            /// <summary>
            /// The encoding named in each declaration must match the encoding the document is
            /// actually written in, or an XML parser may reject or misread it.
            /// </summary>
            public const string XMLHeaderUtf16 = "<?xml version=\"1.0\" encoding=\"utf-16\"?>";
            public const string XMLHeaderUtf8 = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
        }
        #endregion
    }
}
