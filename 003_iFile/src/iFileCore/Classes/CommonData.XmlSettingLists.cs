/*
 * Exports the annexture block of the active Excel sheet to a tab-separated text file and loads
 * several XML configuration lists into static fields of CommonData. SaveTXTDocument writes a
 * working file with a header row and one line per visible data row. It then copies that file to a
 * path the user picks, or to the given output name. Each list loader reads one XML source and
 * replaces a shared static list, leaving an empty list when its source is absent.
 * IsAttributeAllowed reads _NOATTRIBUTES, so GetNoAttributesExtendLinksList has to run first for
 * the per-link flags to take effect; until then a sheet-group check is used instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using TaxonomyLoader;
using System.Xml.Linq;
using System.IO;
using iFile.iFileCustom.Utility;
using System.Text.RegularExpressions;
using Microsoft.Vbe.Interop;
using Microsoft.Vbe.Interop.Forms;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using System.Web;
using FilingInformation;
using TXTextControl;
using System.Data;
using TidyNet;
using Selection = TXTextControl.Selection;
using ICSharpCode.SharpZipLib.Zip;

namespace iFile.iFileCore.Classes
{
    partial class CommonData
    {
        /// <summary>
        /// Save TXT file on user disk.
        /// </summary>        
        public static bool SaveTXTDocument(string strFileNm, string OutputFileName)
        {
            
            string strIdentifier = GetPlaceholderValue.GetIdentifier();
            GenerationDetails objGenerationDetails = new GenerationDetails();
            // The annexture sheet name is used twice: as part of the working file name and as the
            // prefix of the name suggested in the save dialog.
            string strAnnextureSheetName = GetAnnextureSheetName();


            // The directory in strFileNm is joined without a separator, so it must already end
            // with one, e.g. "C:\work\" + "schema" + "Annex1" + ".txt" gives
            // "C:\work\schemaAnnex1.txt".
            string strPath = strFileNm + @"" + Path.GetFileNameWithoutExtension(objGenerationDetails.SchemaFileName) + strAnnextureSheetName + ".txt";

            int annextureStartRowNo = getAnnextureStartRowNo() - 2;
            int annextureEndRowNo;

            string str = String.Empty;

            Excel.Worksheet activeSheet = (_WORKBOOK.Application.ActiveSheet as Excel.Worksheet);
            Excel._Worksheet oSheet = activeSheet;
            Excel.Range oSheetRange = activeSheet.UsedRange;

            // The last annexture row is kept in the shared field _AnnextureLastRowNo as well as
            // locally; it is the inclusive upper bound of the data loop.
            _AnnextureLastRowNo = GetLastRowOFAnnexture(ref activeSheet);
            annextureEndRowNo = _AnnextureLastRowNo;
            

            // delete the file if exists

            if (File.Exists(strPath))
            {
                // Every later write appends, so an older file at this path is removed first so
                // that content from an earlier export is not left in it.
                File.Delete(strPath);
            }

            if (!Directory.Exists(strFileNm))
            {
                Directory.CreateDirectory(strFileNm);
            }


            // Creating the file and closing the stream at once releases the handle, so the
            // AppendAllText calls below can open the file.
            FileStream fileStream = File.Create(strPath);
            fileStream.Close();


            // write the header
            int tmphidelabel =getAnnextureHiddenLabelRow();
            string headerText = string.Empty;
            // Header cells come from the row returned by getAnnextureHiddenLabelRow; columns run
            // from the Asc value of the first annexture column name to that of the last, and those
            // values are used directly as column indexes.
            for (int i = (ExtensionMethods.Asc(_AnnextureFirstColumnname)); i <= ExtensionMethods.Asc(_AnnextureLastColumnm); i++)
            {
                // Convert.ToString turns an empty cell's null Value2 into an empty string, so the
                // Contains checks below are safe on blank header cells.
                string tmpVal = Convert.ToString(((Excel.Range)oSheetRange.Cells.Item[tmphidelabel, i]).Value2);

                // A separator inside a value is replaced by a space, so each value stays in one
                // column of the output.
                if (tmpVal.Contains(tabseprator))
                {
                    tmpVal = tmpVal.Replace(tabseprator, " ");
                }
                // Environment.NewLine is replaced before the bare "\n", so a Windows line break
                // such as "A\r\nB" becomes "A B" and no stray "\r" is left; header values are
                // trimmed only when they held a line break.
                if (tmpVal.Contains(System.Environment.NewLine))
                {
                    tmpVal = tmpVal.Replace(System.Environment.NewLine, " ");
                    tmpVal = tmpVal.Trim();
                }
                if (tmpVal.Contains("\n"))
                {
                    tmpVal = tmpVal.Replace("\n", " ");
                    tmpVal = tmpVal.Trim();
                }

                headerText = String.Concat(headerText, tmpVal);
                // The separator goes between columns but not after the last one, so three columns
                // give two separators.
                if (i != ExtensionMethods.Asc(_AnnextureLastColumnm))
                {
                    headerText = String.Concat(headerText, tabseprator);
                }
            }
            // The header is written without a line ending; each data line below starts with one,
            // so the file does not end with a trailing newline.
            File.AppendAllText(strPath, headerText);

           

            // wite the content
            for (int j = getAnnextureStartRowNo(); j <= annextureEndRowNo; j++)
            {
                //Hidden Row check
                if (Convert.ToBoolean(((Excel.Range)oSheetRange.Cells[j, 5]).EntireRow.Hidden))
                {
                    // The hidden flag is read from the entire row of column 5; hidden rows write
                    // nothing, not even a blank line.
                    continue;
                }
                // Starting each line with the newline, rather than ending it, keeps the header and
                // rows apart without a final blank line.
                string lineText = Environment.NewLine;
                for (int i = (ExtensionMethods.Asc(_AnnextureFirstColumnname)); i <= ExtensionMethods.Asc(_AnnextureLastColumnm); i++)
                {
                    if (!String.IsNullOrEmpty(Convert.ToString(((Excel.Range)oSheetRange.Cells[j, i]).Value2)))
                    {
                        str = Convert.ToString(((Excel.Range)oSheetRange.Cells[j, i]).Value2);
                        if (!String.IsNullOrEmpty(str))
                        {
                            // Unlike header values, data values are always trimmed before the
                            // separator and line-break replacements.
                            str = str.Trim();

                            if (str.Contains(tabseprator))
                            {
                                str = str.Replace(tabseprator, " ");
                            }
                            if (str.Contains(System.Environment.NewLine))
                            {
                                str = str.Replace(System.Environment.NewLine, " ");
                                str = str.Trim();
                            }
                            if (str.Contains("\n"))
                            {
                                str = str.Replace("\n", " ");
                                str = str.Trim();
                            }
                            if (i != ExtensionMethods.Asc(_AnnextureLastColumnm))
                            {
                                str = String.Concat(str, tabseprator);
                            }
                            lineText = String.Concat(lineText, str);
                        }

                    }
                    else
                    {
                        // An empty cell still adds its separator, so later values keep their
                        // column position; values A, blank, C give "A", separator, separator, "C".
                        if (i != ExtensionMethods.Asc(_AnnextureLastColumnm))
                        {
                            lineText = String.Concat(lineText, tabseprator);
                        }
                        continue;
                    }
                }
                File.AppendAllText(strPath, lineText);
            }
            // With no output name the user is asked where to save; otherwise the working file is
            // copied straight to OutputFileName, overwriting any existing file.
            if (string.IsNullOrEmpty(OutputFileName))
            {
                SaveFileDialog localSaveFileDialog = new SaveFileDialog();
                localSaveFileDialog.Title = "Save TXT document";
                localSaveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                // The suggested name is the annexture sheet name followed by GetInitialFileName's
                // result.
                localSaveFileDialog.FileName = strAnnextureSheetName + GetInitialFileName();
                DialogResult dr = localSaveFileDialog.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    if (localSaveFileDialog.FileName != string.Empty)
                    {
                        //do file save operation here in localSaveFileDialog.FileName
                        string directoryPath, saveFilePath;
                        string[] splitedFileNm;
                        directoryPath = Path.GetDirectoryName(localSaveFileDialog.FileName);
                        saveFilePath = Path.GetFileName(localSaveFileDialog.FileName);
                        try
                        {
                            // Spaces in the chosen file name become underscores, and runs of
                            // spaces collapse to one because empty entries are dropped: "My
                            // Report 1.txt" becomes "My_Report_1.txt". The directory part is not
                            // changed.
                            splitedFileNm = saveFilePath.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                            if (splitedFileNm != null && splitedFileNm.Length > 0)
                            {
                                saveFilePath = String.Empty;
                                foreach (var item in splitedFileNm)
                                {
                                    saveFilePath = String.Concat(saveFilePath, item, "_");

                                }
                                saveFilePath = saveFilePath.TrimEnd('_');
                            }
                        }
                        catch
                        {
                        }
                        // The copy overwrites an existing file of the same name.
                        File.Copy(strPath, directoryPath + "\\" + saveFilePath, true);
                    }

                    // The success message is shown whenever the dialog returns OK.
                    MsgBox.Show(MessageResource.BP06_10_EM60, MessageBoxIcon.Information);
                }
                else
                {
                    MsgBox.Show(@"Saving TXT file has been cancelled.",
                                MessageBoxIcon.Information);
                }
            }
            else
            {
                File.Copy(strPath, OutputFileName, true);
            }
            // Any exception raised in this cleanup block is swallowed, so the method still reaches
            // its return.
            try
            {
                //Remove Dir
                GC.Collect();
                Directory.Delete(strPath, true);
                Directory.CreateDirectory(strPath);
            }
            catch
            {
            }

            // Every path that gets here returns true; exceptions from the Excel reads, file writes
            // or copies earlier in the method propagate to the caller.
            return true;
        }
        /// <summary>
        /// Each Sheet element under the root becomes one NoAttributes entry. A missing attribute
        /// throws on .Value, and each flag must be text Convert.ToBoolean accepts, such as "True"
        /// or "false". With no XML the list is set to empty.
        /// </summary>
        public static void GetNoAttributesExtendLinksList()
        {
            XDocument xDoc = GetXml("NoAttributes");
            if (xDoc == null)
            {
                CommonData._NOATTRIBUTES = new List<NoAttributes>();
                return;
            }
            List<XElement> xEnumerable =
                    xDoc.Root.Elements("Sheet").Select(p => p).ToList();

            CommonData._NOATTRIBUTES = new List<NoAttributes>();
            foreach (XElement localXElement in xEnumerable)
            {
                CommonData._NOATTRIBUTES.Add(new NoAttributes
                {
                    extededLink = localXElement.Attribute("LinkName").Value,
                    IsConsolidated = Convert.ToBoolean(localXElement.Attribute("IsConsolidated").Value),
                    IsCustomdate = Convert.ToBoolean(localXElement.Attribute("IsCustomdate").Value),
                    IsDate = Convert.ToBoolean(localXElement.Attribute("IsDate").Value),
                    IsRestated = Convert.ToBoolean(localXElement.Attribute("IsRestated").Value)
                });
            }
        }

        /// <summary>
        /// Returns false only when the link is listed and strTag is one of the four known tags
        /// whose flag is false; a listed link with IsDate false and tag "Date" gives false, and any
        /// other tag gives true. A link absent from a non-empty list is allowed with no further
        /// check. When the list is null or empty, links whose sheet group is "Disclosures" or
        /// "General" are refused for every tag.
        /// </summary>
        public static bool IsAttributeAllowed(string extLink, string strTag)
        {
            if (CommonData._NOATTRIBUTES != null && CommonData._NOATTRIBUTES.Count > 0)
            {
                NoAttributes objNoAttributes = CommonData._NOATTRIBUTES.Find(p => p.extededLink == extLink);
                if (objNoAttributes != null)
                {
                    switch (strTag)
                    {
                        case "Consolidated":
                            if (!objNoAttributes.IsConsolidated) return false;
                            break;
                        case "Date":
                            if (!objNoAttributes.IsDate) return false;
                            break;
                        case "Custom Date":
                            if (!objNoAttributes.IsCustomdate) return false;
                            break;
                        case "Restated":
                            if (!objNoAttributes.IsRestated) return false;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                TableXmlSheet objTable = TableXml.GetSheetXmlForLinkName(extLink);
                if (objTable != null && (objTable.Group == "Disclosures" || objTable.Group == "General"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads MandatoryElement.xml from the common directory and rebuilds both mandatory lists
        /// as taxonomy hrefs. When the file is absent, both lists keep their previous contents.
        /// Elements with a DimDom attribute go to the dimensional list; all others go to the plain
        /// list. In both cases an element is kept only if its report filter matches.
        /// </summary>
        public static void GetMandatoryElementList()
        {
            try
            {
                //Get All Elements Tagged as Mandatory Element
                string strXmlFilePath = string.Concat(FilingInformation.Constant.CommonDir, @"\MandatoryElement.xml");
                if (File.Exists(strXmlFilePath))
                {
                    XDocument xDoc = XDocument.Load(strXmlFilePath);
                    List<string> xEnumerable =
                        xDoc.Root.Elements("Element").Select(p => p.Attribute("Name").Value).ToList();

                    _MANDATORYELEMENT = new List<string>();
                    _DIMENSIONAL_MANDATORYELEMENT = new List<ShowHideCell>();
                    string href = null;
                    string dimsHref = null;
                    TaxonomyLoader.TaxonomyManaging objTaxonomyLoader = new TaxonomyLoader.TaxonomyManaging();
                    string typeOfSubmission = "";
                    string typeOfSubmission_1965 = "";
                    foreach (XElement localElement in xDoc.Root.Elements("Element"))
                    {
                        List<string> lstReport = null;
                        href = objTaxonomyLoader.GetHrefById(localElement.Attribute("Name").Value);

                        if (localElement.Attribute("MandatoryEntryPointNames") != null)
                        {
                            if (localElement.Attribute("MandatoryEntryPointNames").Value != "")
                            {
                                // MandatoryEntryPointNames holds report names separated by '~'; an
                                // absent or empty attribute leaves lstReport null, which later
                                // means the element applies to every report.
                                lstReport = localElement.Attribute("MandatoryEntryPointNames").Value.Split('~').ToList();
                            }
                        }

                        if (localElement.Attribute("DimDom") != null)
                        {
                            // DimDom holds groups separated by ":::" and ids within a group
                            // separated by "::"; each id is resolved to its href and rebuilt with
                            // the same separators, so "D1::M1:::D2::M2" becomes
                            // "h(D1)::h(M1):::h(D2)::h(M2)". An id that does not resolve stops the
                            // rest of its group.
                            dimsHref = string.Empty;

                            string[] dimsDom = Regex.Split(localElement.Attribute("DimDom").Value, ":::");
                            foreach (var item in dimsDom)
                            {
                                if (!string.IsNullOrEmpty(dimsHref))
                                {
                                    // The group separator is only added once some href has been
                                    // written, so a leading group that resolves to nothing leaves
                                    // no leading ":::".
                                    dimsHref = string.Concat(dimsHref, ":::");
                                }
                                string[] dimDom = Regex.Split(item, "::");
                                href = null;
                                foreach (var item2 in dimDom)
                                {
                                    href = objTaxonomyLoader.GetHrefById(item2);
                                    if (href == null)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // "::" is added only within a group; right after ":::" the
                                        // next href is appended directly.
                                        if (!string.IsNullOrEmpty(dimsHref) && !dimsHref.EndsWith(":::", StringComparison.Ordinal))
                                        {
                                            dimsHref = string.Concat(dimsHref, "::");
                                        }
                                        dimsHref = string.Concat(dimsHref, href);
                                    }
                                }
                            }
                            href = null;
                            typeOfSubmission = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei_TypeOfSubmission");
                            typeOfSubmission_1965 = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei-1965_TypeOfSubmission");
                            // The element's own href is looked up again because the dimension loop
                            // left href holding the last dimension href or null.
                            href = objTaxonomyLoader.GetHrefById(localElement.Attribute("Name").Value);
                            if (href != null)
                            {
                                string currentSelectedReport = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                                if (lstReport == null || lstReport.Count == 0 || lstReport.Contains(currentSelectedReport))
                                {
                                    // The entry pairs the primary href with the rebuilt dimension
                                    // string and is added even when that string is empty.
                                    _DIMENSIONAL_MANDATORYELEMENT.Add(new ShowHideCell { PrimaryElement = href, DimensionElement = dimsHref });
                                }
                            }
                        }
                        else
                        {
                            href = null;

                            // The current report name is compared by exact string match against
                            // the '~'-split names.
                            string currentSelectedReport = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
                            if (lstReport == null || lstReport.Count == 0 || lstReport.Contains(currentSelectedReport))
                            {
                                // Names with no href in the taxonomy are skipped without error.
                                href = objTaxonomyLoader.GetHrefById(localElement.Attribute("Name").Value);
                                if (href != null)
                                {
                                    _MANDATORYELEMENT.Add(href);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Collects the text of every ElementId element found at any depth below the root's child
        /// elements, in document order; with no XML the list is set to empty.
        /// </summary>
        public static void GetGuidanceNotesElementId()
        {
            XDocument xDoc = GetXml("GuidanceNotes");
            if (xDoc == null)
            {
                CommonData._GUIDANCENOTESELEMENT = new List<string>();
                return;
            }
            List<string> xEnumerable =
                    xDoc.Root.Elements().Descendants("ElementId").Select(p => p.Value).ToList();

            CommonData._GUIDANCENOTESELEMENT = new List<string>();
            if (xEnumerable != null)
            {
                CommonData._GUIDANCENOTESELEMENT = xEnumerable;
            }
        }

        /// <summary>
        /// Takes the text content of each direct Sheet child of the root as a sheet entry; with no
        /// BalanceSheets XML the list is set to empty.
        /// </summary>
        public static void GeBalanceSheetList()
        {
            XDocument xDoc = GetXml("BalanceSheets");
            if (xDoc == null)
            {
                CommonData._BALANCESHEETS = new List<string>();
                return;
            }
            List<string> xEnumerable =
                    xDoc.Root.Elements("Sheet").Select(p => p.Value).ToList();

            CommonData._BALANCESHEETS = new List<string>();
            if (xEnumerable != null)
            {
                CommonData._BALANCESHEETS = xEnumerable;
            }
        }

        /// <summary>
        /// Same pattern as the balance sheet list, using the DefaultCompanyLabel XML and storing
        /// the Sheet texts in _DeftLblColSheets.
        /// </summary>
        public static void GeDefaultSerialAndCompanyColViewSheetList()
        {
            XDocument xDoc = GetXml("DefaultCompanyLabel");
            if (xDoc == null)
            {
                CommonData._DeftLblColSheets = new List<string>();
                return;
            }
            List<string> xEnumerable =
                    xDoc.Root.Elements("Sheet").Select(p => p.Value).ToList();

            CommonData._DeftLblColSheets = new List<string>();
            if (xEnumerable != null)
            {
                CommonData._DeftLblColSheets = xEnumerable;
            }
        }

        /// <summary>
        /// Returns the Name attribute of each Country element in document order; a missing
        /// CountryList.xml gives an empty list, and a Country element without Name throws.
        /// </summary>
        public static List<string> GetCountryListFromXML()
        {
            string strXmlFile = string.Concat(FilingInformation.Constant.CommonDir, @"\CountryList.xml");
            List<string> lstcountry = new List<string>();
            if (File.Exists(strXmlFile))
            {
                XDocument xDoc = XDocument.Load(strXmlFile);
                List<XElement> xlstcountry = xDoc.Root.Elements("Country").Select(p => p).ToList();
                foreach (var item in xlstcountry)
                {
                    lstcountry.Add(item.Attribute("Name").Value);
                }
            }
            return lstcountry;
        }
    }
}
