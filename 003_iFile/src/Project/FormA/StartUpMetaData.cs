/*
 * Moves report metadata between this object's string properties and fixed cells of the StartUp
 * worksheet, and builds a text string from a key/value block on that sheet. The constructor
 * resolves the sheet once into strUpSht and gives each private underscore property a cell address.
 * Every read and write method then pairs a public property with one of those addresses, so the
 * constructor must succeed before any method is called. Write methods push property values into
 * cells, and read methods pull cell values back through ToNullString.
 * GetMetaDataStringForEncryption relies on GetEndRowForMetaData to find where the key/value rows
 * stop, while ValidateMetadata checks two cells on the FORM IX sheet instead.
 */
using System;
using ZenvaNia.Classes;
using MSExcel = Microsoft.Office.Interop.Excel;
using System.Text;
using System.Web;
using iFile.Classes;


namespace iFile.Project.FormA
{
    class StartUpMetaData
    {
        #region Local Variable

        /// <summary>
        /// Worksheet handle shared by every read and write method; it is set only in the
        /// constructor.
        /// </summary>
        private MSExcel.Worksheet strUpSht;

        public const string Provisional = "P";
        public const string Final = "F";
        public const string RevisedFinal = "RF";
        /// <summary>
        /// Cells on the FORM IX sheet that ValidateMetadata requires to hold a value.
        /// </summary>
        public const string NameDesgOfficerAdd = "H4";
        public const string AuthSignAdd = "H33";
        /// <summary>
        /// Top of the metadata block: keys start in column B at row 40. MetaDataStrRow is a string
        /// and is parsed with Convert.ToInt32 wherever a row number is needed.
        /// </summary>
        public const string MetaDataStrCol = "B";
        public const string MetaDataStrRow = "40";
        /// <summary>
        /// Also serves as the Reportingcurrency cell address, assigned in the constructor.
        /// </summary>
        public const string SeedYearAdd = "D20";
        public const string StrDateAndMonth = "01-JAN-";
        public const string EndDateAndMonth = "31-DEC-";
        #endregion

        #region Public Properties

        /// <summary>
        /// Each public property holds a value, and its underscore twin holds the StartUp cell
        /// address that value maps to, assigned in the constructor.
        /// </summary>
        public string FirmName { get; set; }
        private string _FirmName { get; set; }
        public string QFCNo { get; set; }
        private string _QFCNo { get; set; }
        public string TypeofLicense { get; set; }
        private string _TypeofLicense { get; set; }
        public string ReportingStrDate { get; set; }
        private string _ReportingStrDate { get; set; }
        public string ReportingEndDate { get; set; }
        private string _ReportingEndDate { get; set; }
        public string FinancialStrDate { get; set; }
        private string _FinancialStrDate { get; set; }
        public string FinancialEndDate { get; set; }
        private string _FinancialEndDate { get; set; }
        public string NatureOfReport { get; set; }
        private string _NatureOfReport { get; set; }
        public string TypeOfFirm { get; set; }
        private string _TypeOfFirm { get; set; }
        public string ReportingFrequency { get; set; }
        private string _ReportingFrequency { get; set; }
        public string TypeOfSubmission { get; set; }
        private string _TypeOfSubmission { get; set; }
        public string FCStandards { get; set; }
        private string _FCStandards { get; set; }

        public string SubmittedSheets { get; set; }
        private string _SubmittedSheets { get; set; }
        public string SubmittedQuestion { get; set; }
        private string _SubmittedQuestion { get; set; }

        public string DuPontMultiplier { get; set; }
        private string _DuPontMultiplier { get; set; }

        /// <summary>
        /// Holds cell address text that WriteCellAddress stores in D29 and ReadCellAddress
        /// restores.
        /// </summary>
        public string CellReferenceAdd { get; set; }
        private string _CellReferenceAdd { get; set; }

        /// <summary>
        /// GlobalUnit is both written and read back from D6; GlobalScale is only read, from D7.
        /// </summary>
        public string GlobalUnit { get; set; }
        private string _GlobalUnitAdd { get; set; }
        public string GlobalScale { get; set; }
        private string _GlobalScaleAdd { get; set; }

        /// <summary>
        /// This second group is what WriteStartUpDetails and ReadStartUpDetails round-trip. Casing
        /// sets it apart from the first group, so Reportingfrequency and ReportingFrequency are
        /// distinct properties mapped to D21 and D18.
        /// </summary>
        public string Returnname { get; set; }
        public string Returncode { get; set; }
        public string Institutionname { get; set; }
        public string Institutioncode { get; set; }
        public string Institutioncategory { get; set; }
        public string Reportingcurrency { get; set; }
        public string Reportingfrequency { get; set; }
        public string Reportingstartdate { get; set; }
        public string Reportingenddate { get; set; }
        public string ReportingTime { get; set; }
        public string DailyFrequency { get; set; }
        public string Taxonomyversion { get; set; }
        public string Toolname { get; set; }
        public string Toolversion { get; set; }
        public string ScopingQuestion { get; set; }
        public string ReportingType { get; set; }
        private string _Returnname { get; set; }
        private string _Returncode { get; set; }
        private string _Institutionname { get; set; }
        private string _Institutioncode { get; set; }
        private string _Institutioncategory { get; set; }
        private string _Reportingcurrency { get; set; }
        private string _Reportingfrequency { get; set; }
        private string _Reportingstartdate { get; set; }
        private string _Reportingenddate { get; set; }
        private string _ReportingTime { get; set; }
        private string _DailyFrequency { get; set; }
        private string _Taxonomyversion { get; set; }
        private string _Toolname { get; set; }
        private string _Toolversion { get; set; }
        private string _scopingQuestion { get; set; }
        private string _ReportingType { get; set; }




        /// <summary>
        /// Public, mutable list of seven frequency labels; it has no "Twice daily" entry, which
        /// WriteStartUpDetails tests for separately.
        /// </summary>
        public System.Collections.Generic.List<string> ReportingTypeLst = new System.Collections.Generic.List<string>() { "Monthly", "Quarterly", "Daily", "Weekly", "FortNight", "HalfYearly", "Yearly" };
        #endregion

        #region Constructor
        /// <summary>
        /// Resolves the StartUp sheet and fixes every cell address; addresses are plain strings, so
        /// a change to the sheet layout is made here.
        /// </summary>
        public StartUpMetaData()
        {
            strUpSht = null;
            try
            {
                // Application.Sheets resolves against the Excel application's active workbook. A
                // missing sheet name raises a COM exception, which the catch rethrows unchanged. A
                // sheet that is not a Worksheet leaves strUpSht null, and the first method call
                // then fails on it.
                strUpSht = iFile.Classes.CommonData._WORKBOOK.Application.Sheets["StartUp"] as MSExcel.Worksheet;
                _FirmName = "D14";
                _QFCNo = "D12";
                _FCStandards = "D13";
                _TypeofLicense = "D15";
                _ReportingStrDate = "G8";
                _ReportingEndDate = "G9";
                _FinancialStrDate = "G10";
                _FinancialEndDate = "G11";
                _NatureOfReport = "D16";
                _TypeOfFirm = "D17";
                _ReportingFrequency = "D18";
                _TypeOfSubmission = "D19";
                _SubmittedSheets = "C29";
                _SubmittedQuestion = "C28";
                _GlobalUnitAdd = "D6";
                _GlobalScaleAdd = "D7";
                _DuPontMultiplier = "D28";
                _CellReferenceAdd = "D29";
                _Reportingstartdate = "D8";
                _Reportingenddate = "D9";
                // These addresses coincide with ones given to the first group (D12 with _QFCNo,
                // D16 to D19 with _NatureOfReport through _TypeOfSubmission), so both names in
                // each pair refer to the same cell.
                _Institutioncode = "D12";
                _Returnname = "D17";
                _Returncode = "D16";
                _Institutionname = "D18";
                _Institutioncategory = "D19";
                _Reportingcurrency = SeedYearAdd;
                _Reportingfrequency = "D21";
                _DailyFrequency = "D22";
                _Taxonomyversion = "D23";
                _Toolname = "D24";
                _Toolversion = "D25";
                _ReportingType = "D26";
                _scopingQuestion = "D27";

            }
            catch (Exception)
            {
                throw;
            }

        }
        #endregion

        #region Public Methods


        /// <summary>
        /// Write the start up details on the startup sheet
        /// </summary>
        public void WriteStartUpDetails()
        {
            // Each assignment is a separate COM write, made in the order listed. A failure
            // part-way through leaves the earlier cells already changed and is rethrown to the
            // caller.
            try
            {
                // Values are trimmed after ToNullString; the two date cells and ReportingType are
                // written without Trim.
                strUpSht.get_Range(_Returnname).Value2 = ExtensionMethods.ToNullString(Returnname).Trim();
                strUpSht.get_Range(_Returncode).Value2 = ExtensionMethods.ToNullString(Returncode).Trim();
                strUpSht.get_Range(_Institutionname).Value2 = ExtensionMethods.ToNullString(Institutionname).Trim();
                strUpSht.get_Range(_Institutioncode).Value2 = ExtensionMethods.ToNullString(Institutioncode).Trim();
                strUpSht.get_Range(_Institutioncategory).Value2 = ExtensionMethods.ToNullString(Institutioncategory).Trim();
                strUpSht.get_Range(_GlobalUnitAdd).Value2 = ExtensionMethods.ToNullString(GlobalUnit).Trim();
                strUpSht.get_Range(_Reportingcurrency).Value2 = ExtensionMethods.ToNullString(Reportingcurrency).Trim();
                strUpSht.get_Range(_Reportingfrequency).Value2 = ExtensionMethods.ToNullString(Reportingfrequency).Trim();
                // Frequency checks here are exact, case-sensitive string comparisons.
                if (Reportingfrequency == "Daily" || Reportingfrequency == "Twice daily")
                {
                    // For Daily and Twice daily, the start-date cell receives the end date, so the
                    // period starts and ends on the same value. This branch calls ToString on
                    // Reportingenddate directly rather than going through ToNullString.
                    strUpSht.get_Range(_Reportingstartdate).Value2 = Reportingenddate.ToString().Trim();
                }
                else
                {
                    strUpSht.get_Range(_Reportingstartdate).Value2 = ExtensionMethods.ToNullString(Reportingstartdate);
                }
                
                strUpSht.get_Range(_Reportingenddate).Value2 = ExtensionMethods.ToNullString(Reportingenddate);
                // DailyFrequency is kept only for Twice daily. Any other frequency clears D22 so
                // that a value from an earlier write does not remain.
                if (Reportingfrequency == "Twice daily")
                {
                    strUpSht.get_Range(_DailyFrequency).Value2 = ExtensionMethods.ToNullString(DailyFrequency).Trim();
                }
                else
                {
                    strUpSht.get_Range(_DailyFrequency).Value2 = string.Empty;
                }
                
                strUpSht.get_Range(_Taxonomyversion).Value2 = ExtensionMethods.ToNullString(Taxonomyversion).Trim();
                strUpSht.get_Range(_Toolname).Value2 = ExtensionMethods.ToNullString(Toolname).Trim();
                strUpSht.get_Range(_Toolversion).Value2 = ExtensionMethods.ToNullString(Toolversion).Trim();
                strUpSht.get_Range(_ReportingType).Value2 = ExtensionMethods.ToNullString(ReportingType);

            }
            catch (Exception)
            {
                throw;
            }


        }
        /// <summary>
        /// For Submitted Sheet Details.
        /// </summary>
        public void WriteSubmittedSheetXml() {
            // SubmittedSheets is written into C29 as-is, without ToNullString or Trim.
            try
            {
                strUpSht.get_Range(_SubmittedSheets).Value2 = SubmittedSheets;
            }
            catch (Exception)
            {
                throw;
            }
        
        }

        /// <summary>
        /// For Scoping Question Details.
        /// </summary>
        public void WriteSubmittedQuestionDetails()
        {
            try
            {
                // Writes to D27, the _scopingQuestion cell, not to C28, which is held in
                // _SubmittedQuestion.
                strUpSht.get_Range(_scopingQuestion).Value2 = ScopingQuestion;
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// To Get Start Up Details
        /// </summary>
        public void ReadStartUpDetails()
        {
            // Reads back every cell the write method stores, plus GlobalScale. Unlike most methods
            // here, a failure is handed to AppLog.AddtoExceptionLog and not rethrown. Properties
            // after the failing cell then keep their previous values, and the caller gets no
            // signal.
            try
            {

                GlobalUnit = ExtensionMethods.ToNullString(strUpSht.get_Range(_GlobalUnitAdd).Value2);
                GlobalScale = ExtensionMethods.ToNullString(strUpSht.get_Range(_GlobalScaleAdd).Value2);
                Returnname = ExtensionMethods.ToNullString(strUpSht.get_Range(_Returnname).Value2);
                Returncode = ExtensionMethods.ToNullString(strUpSht.get_Range(_Returncode).Value2);
                Institutionname = ExtensionMethods.ToNullString(strUpSht.get_Range(_Institutionname).Value2);
                Institutioncode = ExtensionMethods.ToNullString(strUpSht.get_Range(_Institutioncode).Value2);
                Institutioncategory = ExtensionMethods.ToNullString(strUpSht.get_Range(_Institutioncategory).Value2);
                Reportingcurrency = ExtensionMethods.ToNullString(strUpSht.get_Range(_Reportingcurrency).Value2);
                Reportingfrequency = ExtensionMethods.ToNullString(strUpSht.get_Range(_Reportingfrequency).Value2);
                Reportingstartdate = ExtensionMethods.ToNullString(strUpSht.get_Range(_Reportingstartdate).Value2);
                Reportingenddate = ExtensionMethods.ToNullString(strUpSht.get_Range(_Reportingenddate).Value2);
                DailyFrequency = ExtensionMethods.ToNullString(strUpSht.get_Range(_DailyFrequency).Value2);
                Taxonomyversion = ExtensionMethods.ToNullString(strUpSht.get_Range(_Taxonomyversion).Value2);
                Toolname = ExtensionMethods.ToNullString(strUpSht.get_Range(_Toolname).Value2);
                Toolversion = ExtensionMethods.ToNullString(strUpSht.get_Range(_Toolversion).Value2);
                ReportingType = ExtensionMethods.ToNullString(strUpSht.get_Range(_ReportingType).Value2);
                ScopingQuestion = ExtensionMethods.ToNullString(strUpSht.get_Range(_scopingQuestion).Value2);


            }
            catch (Exception exp)
            {

                AppLog.AddtoExceptionLog(exp);
            }



        
        }

        /// <summary>
        /// To Get Scoping Question Details.
        /// </summary>
        public void ReadScopingQuestionDetails()
        {
            try
            {

                // Uses the same log-and-continue handling as ReadStartUpDetails, but refreshes
                // only ScopingQuestion.
                ScopingQuestion = ExtensionMethods.ToNullString(strUpSht.get_Range(_scopingQuestion).Value2);
            }
            catch (Exception exp)
            {

                AppLog.AddtoExceptionLog(exp);
            }



        
        }

        /// <summary>
        /// To Get Submitted Sheed Details.
        /// </summary>
        public void ReadSubmitedSheetDetails() {
            try
            {

                // Reads C29 back; failures here are rethrown, not logged.
                SubmittedSheets = ExtensionMethods.ToNullString(strUpSht.get_Range(_SubmittedSheets).Value2);

            }
            catch (Exception) {
                throw;
            }
        
        }


        /// <summary>
        /// Get Complete MetaData String
        /// </summary>
        /// <returns>retMetaData</returns>
        public string GetMetaDataStringForEncryption()
        {
            // Builds key:value pairs joined by commas, from row 40 down to the #END row. Example:
            // B40 "Name", C40 "X", B41 "Code", C41 "1", with #END found at row 41, gives
            // "Name:X,Code:1". A row with an empty key cell is skipped entirely, value included.
            try
            {
                // When no #END marker is found, r is 0, the loop below never runs, and the result
                // is an empty string.
                int r = GetEndRowForMetaData();
                string retMetaData = "";
                // The value column is built by passing MetaDataStrCol through Asc, adding one, and
                // passing the result to Chr. Each key is paired with the cell on its row in that
                // column.
                string valCol = ExtensionMethods.Chr(ExtensionMethods.Asc(MetaDataStrCol) + 1);
                for (int i = Convert.ToInt32(MetaDataStrRow); i <= r; i++)
                {
                    if (strUpSht.get_Range(MetaDataStrCol + i).Value2 != null)
                    {
                        retMetaData += strUpSht.get_Range(MetaDataStrCol + i).Value2.ToString() + ":";
                        // Only row r omits the trailing comma. If row r's key cell is empty, the
                        // string ends with the comma left by the previous pair.
                        if (i == r)
                        {
                            retMetaData += ExtensionMethods.ToNullString(strUpSht.get_Range(valCol + i).Value2);
                        }
                        else
                        {
                            retMetaData += ExtensionMethods.ToNullString(strUpSht.get_Range(valCol + i).Value2) + ",";
                        }
                    }
                }
                return retMetaData;
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Get End Row of the metadata. The column before the metadata column marks the end with #END.
        /// </summary>
        /// <returns>Return End Row</returns>
        private int GetEndRowForMetaData()
        {
            // Scans down from row 40 through row 65536, one COM read per row. It looks in the
            // column formed by passing MetaDataStrCol through Asc, subtracting one, and applying
            // Chr. The match uses ToUpper, so "#end" in any case stops the scan. It returns the
            // first matching row, or 0 when none matches.
            try
            {
                int retVal = 0;
                for (int i = Convert.ToInt32(MetaDataStrRow); i <= 65536; i++)
                {
                    string checkVla = ExtensionMethods.ToNullString(strUpSht.get_Range(ExtensionMethods.Chr(ExtensionMethods.Asc(MetaDataStrCol) - 1) + i).Value2);
                    // Guards the ToUpper call against a null result from ToNullString.
                    if (checkVla != null)
                    {
                        if ((checkVla).ToUpper() == "#END")
                        {
                            return i;
                        }
                    }
                }

                return retVal;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        ///  Validate Metadata
        /// </summary>
        /// <returns>Return Validation Messages.</returns>
        public string ValidateMetadata()
        {
            // Returns an empty string when both FORM IX cells hold values. Otherwise it returns
            // one "Error>>" line per empty cell, each naming the sheet and cell and ending in
            // Environment.NewLine. Only a null Value2 counts as missing. The sheet is looked up on
            // each call through the application, not through strUpSht.
            try
            {
                string strMsg = "";
                System.Text.StringBuilder strBld = new System.Text.StringBuilder();
                MSExcel.Worksheet ws = iFile.Classes.CommonData._WORKBOOK.Application.Sheets["FORM IX"] as MSExcel.Worksheet;
                object NameOfOfficer = ws.get_Range(NameDesgOfficerAdd).Value2;
                object AuthSign = ws.get_Range(AuthSignAdd).Value2;

                if (NameOfOfficer == null)
                {
                    // The cell address in this message is written literally as H4 rather than
                    // taken from NameDesgOfficerAdd, so the two must be kept in step.
                    strBld.Append("Error>> Please provide the Name and designation of the officer submitting the return [" + ws.Name + ":" + "H4]" + Environment.NewLine);
                }

                if (AuthSign == null)
                {
                    strBld.Append("Error>> Please provide the Authorised Signatory [" + ws.Name + ":" + AuthSignAdd + "]" + Environment.NewLine);
                }
                if (strBld.ToString() != "")
                {
                    strMsg = strBld.ToString();
                }
                return strMsg;
            }
            catch (Exception)
            {
                throw;
            }
        
        }
        /// <summary>
        /// Stores CellReferenceAdd unchanged in D29. ReadCellAddress is its counterpart, and both
        /// rethrow failures rather than logging them.
        /// </summary>
        public void WriteCellAddress()
        {
            try
            {
                strUpSht.get_Range(_CellReferenceAdd).Value2 = CellReferenceAdd;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void ReadCellAddress()
        {
            try
            {
                CellReferenceAdd = ExtensionMethods.ToNullString(strUpSht.get_Range(_CellReferenceAdd).Value2);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

    }

}
