/*
 * Loads question/value pairs from a filing-information XML file into the shared
 * FilingInformationElementData store, then looks values up from that store by key. Element ids are
 * resolved from comma-separated app settings by package name or reporting standard, and stored in
 * FilingInfoConstant. ReadFilingInformationXML must run before InitializeVariablesForPackage,
 * because resolution by reporting standard reads "TaxonomyPath" from the loaded data.
 * IsFirstYearIPO depends on both steps having run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;
using FilingInformation;
using iFile.iFileCustom.Utility;
using iFile.iFileCustom;
using System.Configuration;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
using MessageBox = System.Windows.Forms.MessageBox;

namespace iFile.iFileCore.Classes
{
    public class FilingInformationExec
    {
        /// <summary>
        /// Each descendant of a FilingInformation element, at any depth, gives one entry keyed by
        /// its "question" attribute, with its "value" attribute as the value.
        /// </summary>
        public static void ReadFilingInformationXML()
        {
            try
            {
                string QuestionControlId = string.Empty;
                string ElementID = string.Empty;
                Dictionary<string, string> dict = new Dictionary<string, string>();
                string xmlDataFile = FilingInformation.Constant.CommonDir + "\\FilingInformation.xml";
             
                if (!File.Exists(xmlDataFile))
                {
                    // The store is not replaced here, so data from an earlier load stays in
                    // effect.
                    MessageBox.Show("Filing information xml not found.");
                    return;
                }

                XDocument document = XDocument.Load(xmlDataFile);
                foreach (XElement item in document.Descendants("FilingInformation"))
                {
                    foreach (XElement xElement in item.Descendants())
                    {
                        // HTML entities are decoded, so a stored "&amp;" becomes "&" in both the
                        // key and the value.
                        QuestionControlId = HttpUtility.HtmlDecode(Convert.ToString(xElement.Attribute("question").Value));
                        ElementID = HttpUtility.HtmlDecode(Convert.ToString(xElement.Attribute("value").Value));
                        // A repeated question makes Dictionary.Add throw. The exception is logged
                        // and rethrown, the store is not updated and the file is not deleted.
                        dict.Add(QuestionControlId, ElementID);
                    }
                }
                FilingInformationElementData.SetData(dict);

                // The file is deleted after a successful load, so a second call finds no file and
                // only shows the message.
                if (File.Exists(xmlDataFile))
                {
                    File.Delete(xmlDataFile);
                }


            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }

        }
        /// <summary>
        /// Scans every key for an exact, case-sensitive match. Returns an empty string when the key
        /// is absent.
        /// </summary>
        public static string GetValueForFilingInfoElement(string ElementID)
        {
            string value = string.Empty;
            try
            {
                Dictionary<string, string> data = FilingInformationElementData.GetData();
                foreach (string str in data.Keys)
                {
                    if (str == ElementID)
                    {
                        value = data[str];
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                throw ex;
            }

            return value;
        }
        /// <summary>
        /// Each id comes from an app setting that is either a single id used as-is or a list such
        /// as "EA:idA,MFRS:idB", from which the entry for the current package is picked. The
        /// results overwrite the static fields in FilingInfoConstant.
        /// </summary>
        public static void InitializeVariablesForPackage(string typeOfSubmission)
        {
            try
            {
                string tempRptEle = ConfigurationManager.AppSettings["ReportNameID"];
                FilingInfoConstant.ReportNameElement = GetElementValueAsPerPackageName(tempRptEle);




                tempRptEle = ConfigurationManager.AppSettings["ReportStartDateID"];
                FilingInfoConstant.ReportStartDateID = GetElementValueAsPerPackageName(tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["ReportEndDateID"];
                FilingInfoConstant.ReportEndDateID = GetElementValueAsPerPackageName(tempRptEle);


                tempRptEle = ConfigurationManager.AppSettings["UENElementId"];
                FilingInfoConstant.CompanyIDElement = GetElementValueAsPerPackageName(tempRptEle);



                tempRptEle = ConfigurationManager.AppSettings["NewRegistrationElementId"];
                FilingInfoConstant.NewRegIDElement = GetElementValueAsPerPackageName(tempRptEle);


                // For FS1965 with these two submission types, the currency setting is stored raw
                // without resolution, and the scale comes from the default-scale setting instead.
                if (CommonData._PackageName == "FS1965" && (typeOfSubmission == "FS-EPC-1965" || typeOfSubmission == "FS-BNM-1965"))
                {
                    tempRptEle = ConfigurationManager.AppSettings["DefaultCurrencyId"];
                    FilingInfoConstant.CurrencyElementId = tempRptEle;

                    tempRptEle = ConfigurationManager.AppSettings["DefaultScaleId"];
                    FilingInfoConstant.ScaleElementId = GetElementValueAsPerPackageName(tempRptEle);
                }


                else
                {
                    tempRptEle = ConfigurationManager.AppSettings["CurrencyElementId"];
                    FilingInfoConstant.CurrencyElementId = GetElementValueAsPerPackageName(tempRptEle);


                    tempRptEle = ConfigurationManager.AppSettings["ScaleElementId"];
                    FilingInfoConstant.ScaleElementId = GetElementValueAsPerPackageName(tempRptEle);
                }

                tempRptEle = ConfigurationManager.AppSettings["RestatedElementId"];
                FilingInfoConstant.RestatedElementId = GetElementValueAsPerPackageName(tempRptEle);


                tempRptEle = ConfigurationManager.AppSettings["ConsolidatedElementId"];
                // This is the one id chosen by reporting standard rather than by package name.
                FilingInfoConstant.ConsolidatedElementId = GetElementValueAsReportingStandard(tempRptEle);



                tempRptEle = ConfigurationManager.AppSettings["FirstYearElementId"];
                FilingInfoConstant.FirstYearElementId = GetElementValueAsPerPackageName(tempRptEle);


                tempRptEle = ConfigurationManager.AppSettings["PrevStartDateID"];
                FilingInfoConstant.PrevStartDateID = GetElementValueAsPerPackageName(tempRptEle);


                tempRptEle = ConfigurationManager.AppSettings["PrevEndDateID"];
                FilingInfoConstant.PrevEndDateID = GetElementValueAsPerPackageName(tempRptEle);



                tempRptEle = ConfigurationManager.AppSettings["ReportingStdID"];
                FilingInfoConstant.ReportingStdID = GetElementValueAsPerPackageName(tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["CompanyNameElementID"];
                FilingInfoConstant.CompanyNameElementID = GetElementValueAsPerPackageName(tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["RectificationfilingDateId"];
                FilingInfoConstant.RectificationfilingDateId = GetElementValueAsPerPackageName(tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["StatusofcompanyID"];
                FilingInfoConstant.StatusofcompanyID = GetElementValueAsPerPackageName(tempRptEle);

                tempRptEle = ConfigurationManager.AppSettings["PackageNameId"];
                // Overwrites the config-read PackageNameId with the id resolved for the package.
                FilingInfoConstant.PackageNameId = GetElementValueAsPerPackageName(tempRptEle);


                tempRptEle = ConfigurationManager.AppSettings["TypeOFsubmmission1965ID"];
                FilingInfoConstant.TypeOFsubmmission1965ID = GetElementValueAsPerPackageName(tempRptEle);


                tempRptEle = ConfigurationManager.AppSettings["TaxonomyID"];
                FilingInfoConstant.TaxonomyID = GetElementValueAsPerPackageName(tempRptEle);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The standard is decided in order: an EA package wins first, then a taxonomy file name
        /// containing "-mpers", then an FS1965 package, and otherwise MFRS. For example, with
        /// TaxonomyPath "x\\abc-mpers.xsd" and package "FS1965", "abc-mpers" gives MPERS. The
        /// setting "MPERS:id1,MFRS:id2" then yields "id1".
        /// </summary>
        public static string GetElementValueAsReportingStandard(string tempRptEle)
        {
            string rptStdPath = FilingInformationExec.GetValueForFilingInfoElement("TaxonomyPath");
            string rptStdXml = Path.GetFileNameWithoutExtension(rptStdPath);

            string returnElementId = string.Empty;
            // A value without a comma is treated as a single id for all standards.
            if (tempRptEle.Contains(","))
            {
                List<string> propertyValues = tempRptEle.Split(',').ToList();

                string RptStdTmp = string.Empty;

                if (CommonData._PackageName == "EA")
                {
                    RptStdTmp = "EA";
                }
                else if (rptStdXml.Contains("-mpers"))
                {
                    RptStdTmp = "MPERS";
                }
                else if (CommonData._PackageName == "FS1965")
                {
                    RptStdTmp = "FS1965";
                }

                else { RptStdTmp = "MFRS"; }


                if (propertyValues != null && propertyValues.Count > 0)
                {
                    foreach (string str in propertyValues)
                    {

                        if (!string.IsNullOrEmpty(str))
                        {
                            // The first entry whose prefix matches wins. If no entry matches, an
                            // empty string is returned.
                            if (str.Split(':')[0] == RptStdTmp)
                            {
                                returnElementId = str.Split(':')[1];
                                break;
                            }
                        }



                    }
                }
            }
            else
            {
                returnElementId = tempRptEle;
            }
            return returnElementId;

        }

        /// <summary>
        /// The same rule is applied with the package name as the key. For example, with package
        /// "EA" the setting "EA:e1,FS1965:f1" gives "e1", and "single" gives "single". If no prefix
        /// matches, the result is an empty string.
        /// </summary>
        private static string GetElementValueAsPerPackageName(string tempRptEle)
        {
            List<string> propertyValues = null;
            string returnElementId = string.Empty;
            if (tempRptEle.Contains(","))
            {
                propertyValues = tempRptEle.Split(',').ToList();
                if (propertyValues != null && propertyValues.Count > 0)
                {
                    foreach (string str in propertyValues)
                    {
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (str.Split(':')[0] == CommonData._PackageName)
                            {
                                returnElementId = str.Split(':')[1];
                                break;
                            }
                        }



                    }
                }
            }
            else
            {
                returnElementId = tempRptEle;
            }
            return returnElementId;
        }


        public static bool IsFirstYearIPO()
        {
            // Exact, case-sensitive text comparison. It needs FirstYearElementId to be set by
            // InitializeVariablesForPackage first.
            return FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.FirstYearElementId) == "First time preparation of financial statements after incorporation";
        }

        public static bool IsRestated()
        {
            // The comparison ignores case, so "yes" and "Yes" both return true.
            return CommonData._Restated.ToUpper() == "YES";
        }
    }
}
