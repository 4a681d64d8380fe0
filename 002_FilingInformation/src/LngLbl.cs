/*
 * Loads two kinds of reference data: a two-column label table from the XML file at
 * Constant.LngLabelsFilePath, and the dropdown lists parsed from a web service reply or from a
 * saved dump file. ReadSheetLabel fills LngLbl.lstLangLabel, and Get searches that list to swap a
 * label between its columns. When Get finds no entry, it adds one to the list and appends a Label
 * element to the XML file, recording the calling method. MasterData keeps the parsed reply in a
 * static XDocument, and its Read methods append entries to the static lists in MasterDataDropdown;
 * a flag then reports whether the load succeeded. dumpMasterDataInTempFile can save a service
 * reply, and getMasterDataFromDump reads that same MasterDataDump.txt back.
 */
using System;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Diagnostics;
using Microsoft.Win32;

namespace FilingInformation
{
    /// <summary>
    /// All of its state lives in the static lstLangLabel, so every form and caller shares one label
    /// table.
    /// </summary>
    public class LngLbl
    {
         
        /// <summary>
        /// Starts empty, so Get matches nothing until ReadSheetLabel has run. Get also adds entries
        /// to this list at run time.
        /// </summary>
        public static List<LanguageLabels> lstLangLabel = new List<LanguageLabels>();

        public static void ReadSheetLabel()
        {
            // XDocument.Load throws if the file is missing or is not well-formed XML, and nothing
            // here catches it.
            XDocument xdocLbl = XDocument.Load(Constant.LngLabelsFilePath);

            // If the root has no child elements, the existing list is left as it was.
            if (xdocLbl != null && xdocLbl.Root.Elements().Count() > 0)
            {
                // The list is replaced rather than added to, so calling ReadSheetLabel again
                // reloads the table from the file. Only elements named Label are read, so a root
                // whose children have other names gives an empty list.
                lstLangLabel = new List<LanguageLabels>();
                LanguageLabels li;
                foreach (XElement LblEl in xdocLbl.Root.Elements("Label"))
                {
                    li = new LanguageLabels();
                    // Each Label element needs both ValueEng and ValueArb. If either is missing,
                    // Attribute returns null and reading .Value throws.
                    li.EnglishLabel = HttpUtility.HtmlDecode(LblEl.Attribute("ValueEng").Value);
                    li.ArabicLabel = HttpUtility.HtmlDecode(LblEl.Attribute("ValueArb").Value);
                    lstLangLabel.Add(li);
                }
            }
        }

        /// <summary>
        /// Get the label depending on language selected 
        /// strLanguage = "ms" for Malay, otherwise English
        /// strLabel = label
        /// </summary>
        public static string Get(string strLabel, string strLanguage)
        {
            // Trim runs outside the try and throws if strLabel is null. A blank or whitespace-only
            // label comes back as an empty string without any lookup.
            string lable = strLabel.Trim();
            if (string.IsNullOrEmpty(lable))
                return lable;

            try
            {

                // The lookup compares the untrimmed strLabel, but the value returned is trimmed.
                // For example, " Name " only matches an EnglishLabel of exactly " Name ", and if
                // nothing matches, "Name" is returned.
                if (strLanguage == "ms")
                {
                    //Get the ArabicLabel       
                    var matchingRsp = lstLangLabel.Find(p => p.EnglishLabel == strLabel);
                    // A match whose ArabicLabel is empty goes to the else branch. That branch
                    // writes nothing for an existing match, so the trimmed input is returned
                    // unchanged.
                    if (matchingRsp != null && !string.IsNullOrEmpty(matchingRsp.ArabicLabel))
                    {
                        lable = matchingRsp.ArabicLabel.Trim();

                    }
                    else
                    {
                        // Only a label missing from the list is recorded. It is added with an
                        // empty ArabicLabel, so the next call with the same text matches it and
                        // never touches the file.
                        if (matchingRsp == null)
                        {
                            lstLangLabel.Add(new LanguageLabels() { EnglishLabel = strLabel, ArabicLabel = string.Empty });

                            // The file is reloaded rather than rebuilt from lstLangLabel. The list
                            // holds no Module attribute, so rebuilding from it would drop
                            // attributes that are already in the file.
                            XDocument xdocLbl = XDocument.Load(Constant.LngLabelsFilePath);
                            // The label is HTML-encoded so it matches the attribute text that
                            // ToString writes. For example, a & b becomes a &amp; b.
                            strLabel = HttpUtility.HtmlEncode(strLabel);
                            // This is a plain substring search over the serialized root. The label
                            // counts as present if it appears as either attribute of any Label
                            // element.
                            string strTemp = xdocLbl.Root.ToString();
                            if (!strTemp.Contains("ValueEng=\"" + strLabel + "\"") && !strTemp.Contains("ValueArb=\"" + strLabel + "\""))
                            {
                                // StackFrame(1) is the method that called Get. Its reflected type
                                // name, a space and its method name go into the Module attribute.
                                var moduleName = new StackFrame(1).GetMethod();
                                // strLabel is already HTML-encoded, so XElement.Parse decodes the
                                // entities and the stored ValueEng holds the original text.
                                // ValueArb is written empty.
                                var ele = XElement.Parse("<Label ValueEng=\"" + strLabel + "\" ValueArb=\"" + string.Empty + "\" Module=\"" + CommonData.XmlEncode(moduleName.ReflectedType.Name) + " " + CommonData.XmlEncode(moduleName.Name) + "\"/>");
                                xdocLbl.Root.Add(ele);
                                // The same document is saved to the configured path and then to
                                // the application data copy. If the first save throws, the copy is
                                // not written.
                                xdocLbl.Save(Constant.LngLabelsFilePath);
                                //Save a copy in the application data folder
                                xdocLbl.Save(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SSM_iFile_Labels.xml");
                            }

                        }
                    }
                }
                else
                {
                    //Get the English Label
                    var matchingRsp = lstLangLabel.Find(p => p.ArabicLabel == strLabel);
                    // In this branch strLabel is looked up in the ArabicLabel column. Entries
                    // added by Get have an empty ArabicLabel, and strLabel is never empty here, so
                    // those entries never match.
                    if (matchingRsp != null)
                    {
                        lable = matchingRsp.EnglishLabel.Trim();

                    }
                    else
                    {
                        if (matchingRsp == null || string.IsNullOrEmpty(matchingRsp.ArabicLabel))
                        {
                            // Each miss in this branch adds another list entry, even for text
                            // added before. The file is written only when the text is not already
                            // in it.
                            lstLangLabel.Add(new LanguageLabels() { EnglishLabel = strLabel, ArabicLabel = string.Empty });

                            XDocument xdocLbl = XDocument.Load(Constant.LngLabelsFilePath);
                            // Unlike the "ms" branch, this ValueEng test includes the element name
                            // and a trailing space. It matches only where ValueEng is serialized
                            // first, followed by another attribute.
                            string strTemp = xdocLbl.Root.ToString();
                            strLabel = HttpUtility.HtmlEncode(strLabel);
                            if (!strTemp.Contains("<Label ValueEng=\"" + strLabel + "\" ") && !strTemp.Contains("ValueArb=\"" + strLabel + "\""))
                            {
                                var moduleName = new StackFrame(1).GetMethod();
                                var ele = XElement.Parse("<Label ValueEng=\"" + strLabel + "\" ValueArb=\"" + string.Empty + "\" Module=\"" + CommonData.XmlEncode(moduleName.ReflectedType.Name) + " " + CommonData.XmlEncode(moduleName.Name) + "\"/>");
                                xdocLbl.Root.Add(ele);
                                xdocLbl.Save(Constant.LngLabelsFilePath);
                                //Save a copy in the application data folder
                                xdocLbl.Save(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SSM_iFile_Labels.xml");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {

                // The error is logged together with the label as it stood at that point, then
                // rethrown to the caller.
                ApplicationLog.WriteLog(ex);
                ApplicationLog.WriteEvent(@"Msg " + lable);
                throw ex;
            }

            return lable;
        }
    }


    /// <summary>
    /// Holds the English and Arabic labels for the corresponsing form load
    /// </summary>
    public class LanguageLabels
    {
        /// <summary>
        /// Entries that Get creates keep an empty ArabicLabel until the file is edited and
        /// ReadSheetLabel runs again.
        /// </summary>
        public string EnglishLabel { get; set; }
        public string ArabicLabel { get; set; }
    }

    public class MasterData
    {
        /// <summary>
        /// Creating this instance runs the MasterDataDropdown constructor, which swaps every static
        /// list for a new empty one when MasterData's static fields are initialised.
        /// </summary>
        static MasterDataDropdown mddobj = new MasterDataDropdown();
        /// <summary>
        /// Holds the most recently parsed master-data document. It is null until a service or dump
        /// load parses one.
        /// </summary>
        static XDocument xdoc = null;

        /// <summary>
        /// Runs the Read methods in a fixed order, and each one appends to its MasterDataDropdown
        /// list. If one throws, lists read before it keep their new entries and later lists are not
        /// touched.
        /// </summary>
        private static void ReadMasterData()
        {
            try
            {
                // With no parsed document, nothing is read and no error is raised.
                if (xdoc != null)
                {
                    ReadIDTypeList();
                    ReadNationalityList();
                    ReadRaceList();
                    ReadGenderList();
                    ReadStateList();
                    ReadTitleList();
                    ReadCountryList();
                    ReadMSICCodeList();
                    ReadCurrencyList();
                    ReadExemptedCatList();

                    ReadProfessionalType();
                    ReadCatObjofCLBG();
                    ReadDisSubCat();
                    ReadAuditExemptCat();
                }



            }
            catch (Exception ex)
            {

                ApplicationLog.WriteLog(ex);

                // The exception is rethrown; both loaders catch it and clear their success flag.
                throw ex;
            }


        }

        /// <summary>
        /// Each Read method walks every matching container under the root and every item inside it,
        /// so repeated containers all contribute. A missing child element makes .Value throw, which
        /// stops ReadMasterData.
        /// </summary>
        private static void ReadIDTypeList()
        {

            foreach (XElement Idtype in xdoc.Root.Elements("idTypeList"))
            {
                foreach (XElement val in Idtype.Elements("idType"))
                {
                    IdType e = new IdType();
                    e.idTypeName = val.Element("idTypeName").Value.ToString().Trim();
                    // Convert.ToBoolean accepts "true" or "false" in any letter case; any other
                    // text throws FormatException.
                    e.individual = Convert.ToBoolean(val.Element("individual").Value.ToString().Trim());
                    e.bodyCorporate = Convert.ToBoolean(val.Element("bodyCorporate").Value.ToString().Trim());

                    // Entries are only ever appended, so loading twice without creating a new
                    // MasterDataDropdown instance doubles every list.
                    MasterDataDropdown._idTypeList.Add(e);
                }
            }

        }

        private static void ReadNationalityList()
        {

            foreach (XElement Nationality in xdoc.Root.Elements("nationalityList"))
            {
                foreach (XElement val in Nationality.Elements("nationality"))
                {
                    Nationality n = new Nationality();
                    n.nationalityName = val.Element("nationalityName").Value.ToString().Trim();

                    MasterDataDropdown._NationalityList.Add(n);
                }
            }

        }

        private static void ReadRaceList()
        {

            foreach (XElement races in xdoc.Root.Elements("raceList"))
            {
                foreach (XElement val in races.Elements("race"))
                {
                    Race n = new Race();
                    n.raceName = val.Element("raceName").Value.ToString().Trim();
                    MasterDataDropdown._RaceList.Add(n);
                }
            }

        }

        private static void ReadGenderList()
        {

            foreach (XElement gender in xdoc.Root.Elements("genderList"))
            {
                foreach (XElement val in gender.Elements("gender"))
                {
                    Gender n = new Gender();
                    n.genderName = val.Element("genderName").Value.ToString().Trim();

                    MasterDataDropdown._GenderList.Add(n);
                }
            }

        }

        private static void ReadStateList()
        {

            foreach (XElement States in xdoc.Root.Elements("stateList"))
            {
                foreach (XElement val in States.Elements("state"))
                {
                    State n = new State();
                    n.stateName = val.Element("stateName").Value.ToString().Trim();

                    MasterDataDropdown._StateList.Add(n);
                }
            }

        }

        private static void ReadTitleList()
        {

            foreach (XElement title in xdoc.Root.Elements("titleList"))
            {
                foreach (XElement val in title.Elements("title"))
                {
                    Title n = new Title();
                    n.titleName = val.Element("titleName").Value.ToString().Trim();
                    MasterDataDropdown._TitleList.Add(n);
                }
            }

        }

        private static void ReadCountryList()
        {

            foreach (XElement country in xdoc.Root.Elements("countryList"))
            {
                foreach (XElement val in country.Elements("country"))
                {
                    // Country items are stored as County objects in _CountyList. Both the name and
                    // the code elements must be present.
                    County n = new County();
                    n.countryName = val.Element("countryName").Value.ToString().Trim();
                    n.countryCode = val.Element("countryCode").Value.ToString().Trim();

                    MasterDataDropdown._CountyList.Add(n);
                }
            }

        }

        private static void ReadMSICCodeList()
        {


            foreach (XElement msicCode in xdoc.Root.Elements("msicCodeList"))
            {
                foreach (XElement val in msicCode.Elements("msicCode"))
                {
                    MsicCode n = new MsicCode();
                    // Each item must carry businessCode, descEng and descMalay, or .Value throws
                    // on the missing one.
                    n.businessCode = val.Element("businessCode").Value.ToString().Trim();
                    n.descEng = val.Element("descEng").Value.ToString().Trim();
                    n.descMalay = val.Element("descMalay").Value.ToString().Trim();
                    MasterDataDropdown._MSICCodList.Add(n);
                }
            }

        }

        private static void ReadCurrencyList()
        {

            foreach (XElement Currency in xdoc.Root.Elements("currencyList"))
            {
                foreach (XElement val in Currency.Elements("currency"))
                {
                    Currency n = new Currency();
                    n.currencyName = val.Element("currencyName").Value.ToString().Trim();
                    n.currencyCode = val.Element("currencyCode").Value.ToString().Trim();


                    MasterDataDropdown._CurrencyList.Add(n);
                }
            }

        }

        private static void ReadExemptedCatList()
        {
            foreach (XElement exemptedCat in xdoc.Root.Elements("exemptedCatList"))
            {
                foreach (XElement val in exemptedCat.Elements("exemptedCat"))
                {
                    ExemptedCatList n = new ExemptedCatList();
                    n.exemptedCatName = val.Element("exemptedCatName").Value.ToString().Trim();

                    MasterDataDropdown._ExemptedCatList.Add(n);
                }
            }

        }

        private static void ReadProfessionalType()
        {
            // This container name starts with a capital letter, unlike the other lists. XML names
            // are case-sensitive, so it must match the reply exactly.
            foreach (XElement ProfTypes in xdoc.Root.Elements("ProfessionalTypeList"))
            {
                foreach (XElement val in ProfTypes.Elements("professionalType"))
                {
                    ProfessionalType n = new ProfessionalType();
                    n.professionalTypeName = val.Element("professionalTypeName").Value.ToString().Trim();

                    MasterDataDropdown._ProfessionalTypeList.Add(n);
                }
            }

        }

        private static void ReadCatObjofCLBG()
        {
            foreach (XElement CatObjofCLBGs in xdoc.Root.Elements("catObjofCLBGList"))
            {
                // Here the item name is capitalised while its container's name is not; both must
                // match the reply exactly.
                foreach (XElement val in CatObjofCLBGs.Elements("CatObjofCLBG"))
                {
                    CatObjofCLBG n = new CatObjofCLBG();
                    n.catObjName = val.Element("catObjName").Value.ToString().Trim();

                    MasterDataDropdown._CatObjofCLBGList.Add(n);
                }
            }

        }

        private static void ReadDisSubCat()
        {
            foreach (XElement disSubCatList in xdoc.Root.Elements("disSubCatList"))
            {
                foreach (XElement val in disSubCatList.Elements("disSubCat"))
                {
                    DisSubCat n = new DisSubCat();
                    n.disSubCatName = val.Element("disSubCatName").Value.ToString().Trim();

                    MasterDataDropdown._DisSubCatList.Add(n);
                }
            }

        }

        private static void ReadAuditExemptCat()
        {
            foreach (XElement auditExemptCatList in xdoc.Root.Elements("auditExemptCatList"))
            {
                foreach (XElement val in auditExemptCatList.Elements("auditExemptCat"))
                {
                    AuditExemptCat n = new AuditExemptCat();
                    n.auditExCatName = val.Element("auditExCatName").Value.ToString().Trim();

                    MasterDataDropdown._AuditExemptCatList.Add(n);
                }
            }

        }


        /// <summary>
        /// Every exit path shown closes the background form. A failed service call and an empty
        /// reply both leave HasFetchMasterData false, but they show different messages.
        /// </summary>
        public static void getMasterDataFromService()
        {
            string ReqType = "getMasterData1";
            string getMasterdData = string.Empty;

            try
            {
                getMasterdData = WebServiceMethods.GetData(ReqType);
            }
            catch (Exception Ex)
            {
                ApplicationLog.WriteLog(Ex);
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.ErrormsgAnnexure1, LauncherScreen.ToolLanguage));
                MasterDataDropdown.HasFetchMasterData = false;
                BackgroundForm.CloseBackgroundForm();
                return;
            }

            if (string.IsNullOrEmpty(getMasterdData))
            {

                Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_06, LauncherScreen.ToolLanguage));
                MasterDataDropdown.HasFetchMasterData = false;
                BackgroundForm.CloseBackgroundForm();
                return;
            }
            //Dump the service response
            dumpMasterDataInTempFile(getMasterdData);

            try
            {
                // Replaces xdoc without clearing the lists, so ReadMasterData adds to whatever
                // earlier loads left behind.
                xdoc = XDocument.Parse(getMasterdData);

                MasterData.ReadMasterData();
                // The flag is set only after every list has been read. A parse or read error
                // leaves it false, but lists read before the error keep their entries.
                MasterDataDropdown.HasFetchMasterData = true;
            }
            catch (Exception ex)
            {

                ApplicationLog.WriteLog(ex);
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.ErrormsgAnnexure1, LauncherScreen.ToolLanguage));
                MasterDataDropdown.HasFetchMasterData = false;
            }

            BackgroundForm.CloseBackgroundForm();
        }

        /// <summary>
        /// Mirrors getMasterDataFromService but reads the local dump and reports through
        /// HasFetchMasterDataFromDump.
        /// </summary>
        public static void getMasterDataFromDump()
        {
            string dumpMasterData = string.Empty;
            try
            {
                // The path is built by plain string joining, so Constant.CommonDir must end with a
                // path separator.
                string filePath = Constant.CommonDir + @"iFile2Temp\Dump\MasterDataDump.txt";
                // A missing dump file is not treated as an error: the flag is cleared and the
                // background form closed without any message.
                if (!File.Exists(filePath))
                {
                    MasterDataDropdown.HasFetchMasterDataFromDump = false;
                    BackgroundForm.CloseBackgroundForm();
                    return;
                }
                // Loading and then re-serializing rejects a file that is not well-formed XML; that
                // case goes to the catch with the readMasterErr message.
                var dumpDoc = XDocument.Load(filePath);
                dumpMasterData = dumpDoc.ToString();
            }
            catch (Exception Ex)
            {
                ApplicationLog.WriteLog(Ex);
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.readMasterErr, LauncherScreen.ToolLanguage));
                MasterDataDropdown.HasFetchMasterDataFromDump = false;
                BackgroundForm.CloseBackgroundForm();
                return;
            }

            if (string.IsNullOrEmpty(dumpMasterData))
            {
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.readMasterErr, LauncherScreen.ToolLanguage));
                MasterDataDropdown.HasFetchMasterDataFromDump = false;
                BackgroundForm.CloseBackgroundForm();
                return;
            }

            try
            {
                xdoc = XDocument.Parse(dumpMasterData);

                MasterData.ReadMasterData();
                MasterDataDropdown.HasFetchMasterDataFromDump = true;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.readMasterErr, LauncherScreen.ToolLanguage));
                MasterDataDropdown.HasFetchMasterDataFromDump = false;
            }

            BackgroundForm.CloseBackgroundForm();
        }


        /// <summary>
        /// Writes the raw text only when Constant.DumpMasterData parses as true; any other value
        /// skips the write. The lower-cased serviceType picks the file name: "prepopulation",
        /// "auditor" and "companyregistrationnumber" each get their own file, and anything else,
        /// including the default empty string, goes to MasterDataDump.txt. An existing file is
        /// overwritten.
        /// </summary>
        public static void dumpMasterDataInTempFile(string xmlStr, string serviceType = "")
        {
            // Every exception is swallowed, including one from a null serviceType or a failed
            // write, so a failed dump never stops the caller.
            try
            {
                bool dumpMasterData = false;
                bool.TryParse(Constant.DumpMasterData, out dumpMasterData);
                if (dumpMasterData)
                {
                    string dumpFolder = Constant.CommonDir + @"iFile2Temp\Dump";
                    if (!Directory.Exists(dumpFolder))
                    {
                        Directory.CreateDirectory(dumpFolder);
                    }
                    string fileName = "MasterDataDump.txt";
                    if (serviceType.ToLower() == "prepopulation")
                    {
                        fileName = "PrePopulationDump.txt";
                    }
                    else if (serviceType.ToLower() == "auditor")
                    {
                        fileName = "auditorDump.txt";
                    }
                    else if (serviceType.ToLower() == "companyregistrationnumber")
                    {
                        fileName = "companyregistrationDump.txt";
                    }

                    string filePath = Path.Combine(dumpFolder, fileName);
                    File.WriteAllText(filePath, xmlStr);
                }
            }catch { }
        }

    }

    /// <summary>
    /// The lists are static, so every form reads the same loaded data, and the two flags report how
    /// the last load went.
    /// </summary>
    public class MasterDataDropdown
    {
        /// <summary>
        /// Creating any instance replaces all fourteen static lists with empty ones and discards
        /// loaded data. MasterData creates one when its static fields are initialised.
        /// </summary>
        public MasterDataDropdown()
        {
            _idTypeList = new List<IdType>();
            _TitleList = new List<Title>();
            _CountyList = new List<County>();
            _NationalityList = new List<Nationality>();
            _RaceList = new List<Race>();
            _GenderList = new List<Gender>();
            _StateList = new List<State>();
            _MSICCodList = new List<MsicCode>();
            _CurrencyList = new List<Currency>();
            _ExemptedCatList = new List<ExemptedCatList>();
            _ProfessionalTypeList = new List<ProfessionalType>();
            _CatObjofCLBGList = new List<CatObjofCLBG>();
            _DisSubCatList = new List<DisSubCat>();
            _AuditExemptCatList = new List<AuditExemptCat>();
        }

        public static List<IdType> _idTypeList = new List<IdType>();
        public static List<Title> _TitleList = new List<Title>();
        public static List<County> _CountyList = new List<County>();
        public static List<Nationality> _NationalityList = new List<Nationality>();
        public static List<Race> _RaceList = new List<Race>();
        public static List<Gender> _GenderList = new List<Gender>();
        public static List<State> _StateList = new List<State>();
        public static List<MsicCode> _MSICCodList = new List<MsicCode>();
        public static List<Currency> _CurrencyList = new List<Currency>();
        public static List<ExemptedCatList> _ExemptedCatList = new List<ExemptedCatList>();
        public static List<ProfessionalType> _ProfessionalTypeList = new List<ProfessionalType>();
        public static List<CatObjofCLBG> _CatObjofCLBGList = new List<CatObjofCLBG>();
        public static List<DisSubCat> _DisSubCatList = new List<DisSubCat>();
        public static List<AuditExemptCat> _AuditExemptCatList = new List<AuditExemptCat>();
        /// <summary>
        /// Set by getMasterDataFromService and getMasterDataFromDump respectively; each is true
        /// only after a full parse and read.
        /// </summary>
        public static bool HasFetchMasterData = false;
        public static bool HasFetchMasterDataFromDump = false;
    }
    /// <summary>
    /// individual and bodyCorporate come from child elements of the same names, parsed with
    /// Convert.ToBoolean.
    /// </summary>
    public class IdType
    {
        public string idTypeName { get; set; }
        public bool individual { get; set; }
        public bool bodyCorporate { get; set; }

    }

    public class Nationality
    {
        public string nationalityName { get; set; }
    }
    public class Title
    {

        public string titleName { get; set; }
    }
    /// <summary>
    /// Filled from country items; it holds both countryName and countryCode.
    /// </summary>
    public class County
    {

        public string countryName { get; set; }
        public string countryCode { get; set; }
    }
    public class Race
    {

        public string raceName { get; set; }
    }
    public class Gender
    {


        public string genderName { get; set; }
    }
    public class State
    {
        public string stateName { get; set; }
    }
    /// <summary>
    /// Filled by ReadMSICCodeList with the code plus its English and Malay descriptions.
    /// </summary>
    public class MsicCode
    {
        public string businessCode { get; set; }
        public string descMalay { get; set; }
        public string descEng { get; set; }
    }
    /// <summary>
    /// Filled by ReadCurrencyList with currencyName and currencyCode.
    /// </summary>
    public class Currency
    {

        public string currencyName { get; set; }
        public string currencyCode { get; set; }
    }
    public class ExemptedCatList
    {

        public string exemptedCatName { get; set; }
    }
    public class ProfessionalType
    {

        public string professionalTypeName { get; set; }
    }
    public class CatObjofCLBG
    {

        public string catObjName { get; set; }
    }
    public class DisSubCat
    {

        public string disSubCatName { get; set; }
    }
    /// <summary>
    /// Filled by ReadAuditExemptCat from each auditExCatName element, trimmed.
    /// </summary>
    public class AuditExemptCat
    {

        public string auditExCatName { get; set; }
    }


}
