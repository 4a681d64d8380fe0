/*
 * Reads form version (taxonomy) records from an XML file and picks which versions apply to a form
 * and a reporting date. Depending on the UseWebservice setting, the XML is loaded straight from
 * the common directory, or first refreshed through GetDetailsFromService.getdomainDetails and then
 * loaded from the same path. Each taxonomyDetails element under DomainDetails/formDetails becomes
 * one FormVersiondetails. CheckVersion and getformdetails filter by the formId field and rank by
 * ValidFrom against ReportingEndDate, so callers set those fields first. CheckVersion returns
 * either a list or a useService status string.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using iFile.Classes;


namespace ZenvaNia.Classes
{
    class BRADENOWebService
    {
        /// <summary>
        /// Compared exactly, and case-sensitively, with the formCode attribute of formDetails. When
        /// it is empty, getformdetails takes every form.
        /// </summary>
        public string formId = string.Empty;
        /// <summary>
        /// Versions whose ValidFrom is later than this are ignored when choosing the latest. Left
        /// at MinValue, only versions valid from MinValue qualify.
        /// </summary>
        public DateTime ReportingEndDate = DateTime.MinValue;
        public string DomainName = string.Empty;
        /// <summary>
        /// Holds the document loaded by the most recent CheckVersion or getformdetails call; each
        /// call reloads it.
        /// </summary>
        XDocument xdoc = null;

        public BRADENOWebService()
        {
        }


        /// <summary>
        /// Returns every version of formId, provided at least one starts on or before
        /// ReportingEndDate; otherwise it returns NotValidVersion. An exception whose message
        /// contains "correct format" yields versionMismatch, and any other exception yields null. A
        /// missing element or attribute, for example, throws NullReferenceException and so gives
        /// null.
        /// </summary>
        public object CheckVersion()
        {
            object RetVal = null;
            List<FormVersiondetails> fVersiondetails;

            try
            {
                fVersiondetails = new List<FormVersiondetails>();

                // The setting is lower-cased and compared with "false". Any other value takes the
                // service branch, which refreshes the file and then reads the same path.
                if (iFileConstants.UseWebservice.ToLower() == useService.False)
                {
                    xdoc = XDocument.Load(Path.Combine(iFileConstants.Common_dir, iFileConstants.Versiondetails));

                }
                else
                {
                    GetDetailsFromService objService = new GetDetailsFromService();
                    objService.getdomainDetails();
                    if (!File.Exists(Path.Combine(iFileConstants.Common_dir, iFileConstants.Versiondetails)))
                    {
                        RetVal = useService.fileNotFound;
                    }
                    xdoc = XDocument.Load(Path.Combine(iFileConstants.Common_dir, iFileConstants.Versiondetails));
                }

                List<string> depId = new List<string>();
                depId.AddRange(iFileConstants.DepartmentId.Split(new Char[] { ',' }));

                foreach (XElement element in xdoc.Descendants("DomainDetails"))
                {
                    foreach (XElement formElement in from d in element.Descendants("formDetails") select d)
                    {
                        if (formElement.Attribute("formCode").Value.ToString() == formId)
                        {
                            foreach (XElement version in from d in formElement.Descendants("taxonomyDetails") select d)
                            {
                                fVersiondetails.Add(new FormVersiondetails
                                {
                                    EntryPointName = version.Element("entryPointName").Value.ToString(),
                                    ValidFrom = Convert.ToDateTime(version.Element("validFromDate").Value),
                                    Version_Desc = version.Element("versionDesc").Value.ToString(),
                                    Version_Name = version.Element("versionNum").Value.ToString(),
                                    formCode = version.Attribute("formCode").Value.ToUpper().ToString(),
                                    formName = version.Attribute("formName").Value.ToUpper().ToString()
                                });
                            }
                            // getlatestversion returns empty when no version of this form starts
                            // on or before ReportingEndDate. In that case everything gathered so
                            // far is discarded, including versions from earlier matching
                            // formDetails.
                            string verno = getlatestversion(fVersiondetails);
                            if (verno == string.Empty)
                            {
                                fVersiondetails.Clear();
                            }
                        }
                    }
                }
                if (fVersiondetails.Count > 0)
                {
                    RetVal = fVersiondetails;
                }
                else
                {
                    RetVal = useService.NotValidVersion;
                }

            }
            catch (Exception ex)
            {
                if (ex.Message.ToString().ToLower().Contains("correct format"))
                    RetVal = useService.versionMismatch;
                else
                    RetVal = null;
            }
            return RetVal;


        }


        /// <summary>
        /// Checks for the newer versions of forms.
        /// </summary>
        /// <returns></returns>
        public static bool getversiondetails(string result)
        {
            // Parses the given XML text and reports whether it holds at least one taxonomyDetails
            // record. Malformed XML, a bad date, or a missing element or attribute returns false
            // instead of throwing.
            bool Retval = false;
            List<FormVersiondetails> fVersiondetails;

            try
            {
                fVersiondetails = new List<FormVersiondetails>();

                XDocument xdoc = XDocument.Parse(result);

                foreach (XElement element in xdoc.Descendants("DomainDetails"))
                {
                    foreach (XElement formElement in from d in element.Descendants("formDetails") select d)
                    {

                        foreach (XElement version in from d in formElement.Descendants("taxonomyDetails") select d)
                        {
                            fVersiondetails.Add(new FormVersiondetails
                            {
                                EntryPointName = version.Element("entryPointName").Value.ToString(),
                                ValidFrom = Convert.ToDateTime(version.Element("validFromDate").Value),
                                Version_Desc = version.Element("versionDesc").Value.ToString(),
                                Version_Name = version.Element("versionNum").Value.ToString(),
                                formCode = version.Attribute("formCode").Value.ToUpper().ToString(),
                                formName = version.Attribute("formName").Value.ToUpper().ToString()
                            });
                        }
                    }
                }

                if (fVersiondetails.Count > 0)
                {
                    Retval = true;
                }
                else
                {
                    Retval = false;
                }

            }
            catch
            {
                Retval = false;
            }
            return Retval;


        }


        /// <summary>
        /// Collects versions for formId, or for every form when formId is empty, then keeps one
        /// record per form code. Mode "true" keeps every collected version before that reduction.
        /// Returns an empty list when the service branch leaves no local file.
        /// </summary>
        public object getformdetails(string Mode)
        {

            List<FormVersiondetails> fVersiondetails = new List<FormVersiondetails>();

            if (iFileConstants.UseWebservice.ToLower() == useService.False)
            {
                xdoc = XDocument.Load(Path.Combine(iFileConstants.Common_dir, iFileConstants.Versiondetails));

            }
            else
            {
                GetDetailsFromService objService = new GetDetailsFromService();
                objService.getdomainDetails();

                if (!File.Exists(Path.Combine(iFileConstants.Common_dir, iFileConstants.Versiondetails)))
                {
                    return fVersiondetails;
                }
                xdoc = XDocument.Load(Path.Combine(iFileConstants.Common_dir, iFileConstants.Versiondetails));
            }

            List<FormVersiondetails> _fVersiondetails = new List<FormVersiondetails>();
            foreach (XElement element in xdoc.Descendants("DomainDetails"))
            {
                foreach (XElement formElement in from d in element.Descendants("formDetails") select d)
                {
                    if (formId != string.Empty)
                    {
                        if (formId == formElement.Attribute("formCode").Value.ToString())
                        {

                            foreach (XElement version in from d in formElement.Descendants("taxonomyDetails") select d)
                            {
                                // Unlike CheckVersion, formCode and formName keep their original
                                // case here. The per-form reduction below compares codes trimmed
                                // and upper-cased.
                                _fVersiondetails.Add(new FormVersiondetails
                                {
                                    EntryPointName = version.Element("entryPointName").Value.ToString(),
                                    ValidFrom = Convert.ToDateTime(version.Element("validFromDate").Value),
                                    Version_Desc = version.Element("versionDesc").Value.ToString(),
                                    Version_Name = version.Element("versionNum").Value.ToString(),
                                    formCode = version.Attribute("formCode").Value.ToString(),
                                    formName = version.Attribute("formName").Value.ToString()
                                });

                            }
                        }
                    }
                    else
                    {
                        foreach (XElement version in from d in formElement.Descendants("taxonomyDetails") select d)
                        {
                            _fVersiondetails.Add(new FormVersiondetails
                            {
                                EntryPointName = version.Element("entryPointName").Value.ToString(),
                                ValidFrom = Convert.ToDateTime(version.Element("validFromDate").Value),
                                Version_Desc = version.Element("versionDesc").Value.ToString(),
                                Version_Name = version.Element("versionNum").Value.ToString(),
                                formCode = version.Attribute("formCode").Value.ToString(),
                                formName = version.Attribute("formName").Value.ToString()
                            });
                        }
                    }
                }
            }

            // Any Mode other than "true" keeps only the records at the single latest ValidFrom on
            // or before ReportingEndDate across all forms together. So a form whose versions all
            // start earlier than another form's latest version is dropped.
            if (Mode == useService.True)
            {
                fVersiondetails.AddRange(_fVersiondetails);
            }
            else
            {
                fVersiondetails.AddRange(getLatestFormdetails(_fVersiondetails, useService.True));
            }
            // One record per form code: the first record met for each code decides, and later
            // records with the same trimmed, case-insensitive code are skipped.
            List<FormVersiondetails> ffVersiondetails = new List<FormVersiondetails>();

            foreach (var fmdetails in fVersiondetails)
            {
                int count = ffVersiondetails.Where(f => fmdetails.formCode.ToUpper().Trim().ToString() == f.formCode.ToUpper().Trim().ToString()).Count();

                if (count == 0)
                {
                    List<FormVersiondetails> fVersiondetails1 = fVersiondetails.Where(f => f.formCode.ToUpper().Trim() == fmdetails.formCode.ToUpper().Trim()).ToList();

                    //If the Form id is not empty that mean the user is adding tab sheet from exiting workbook
                    // if Blank get the latest form details
                    // Else get the form corresponding form detail to the form Id.
                    if (string.IsNullOrEmpty(formId))
                    {

                        List<FormVersiondetails> ffvsnd = new List<FormVersiondetails>();
                        ffvsnd.AddRange(getLatestFormdetails(fVersiondetails1, useService.False));
                        // fVersiondetails1 always contains fmdetails, so the latest-date list has
                        // at least one entry and index 0 exists.
                        ffVersiondetails.Add(ffvsnd[0]);
                    }
                    else
                    {
                        ffVersiondetails.Add(fmdetails);
                    }
                }
            }
            return ffVersiondetails;
        }


        /// <summary>
        /// Finds the latest ValidFrom on or before ReportingEndDate and returns it, formatted in
        /// the current culture, joined by "_" to the zero-based index of the last record with that
        /// date. For example, records A, C, C with C latest give C + "_2". If no record qualifies,
        /// Max throws on the empty list and the catch returns an empty string.
        /// </summary>
        public string getlatestversion(List<FormVersiondetails> lst)
        {
            try
            {
                string fecthdate = string.Empty;
                int index = 0;
                List<DateTime> _dt = new List<DateTime>();
                foreach (FormVersiondetails fdetails in lst)
                {
                    if (fdetails.ValidFrom <= ReportingEndDate)
                    {
                        _dt.Add(fdetails.ValidFrom);
                    }
                }
                DateTime date1 = _dt.Max();

                foreach (FormVersiondetails fdetails in lst)
                {
                    index = index + 1;
                    if (fdetails.ValidFrom == date1)
                    {
                        fecthdate = date1.ToString() + "_" + (index - 1).ToString();
                    }
                }
                return fecthdate;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns every record that shares the latest ValidFrom. In mode "true" only dates on or
        /// before ReportingEndDate are considered; otherwise all dates are. If nothing qualifies,
        /// Max throws and the empty list is returned.
        /// </summary>
        public List<FormVersiondetails> getLatestFormdetails(List<FormVersiondetails> lst, string mode)
        {
            List<FormVersiondetails> fVersiondetails = new List<FormVersiondetails>();
            try
            {

                List<DateTime> _dt = new List<DateTime>();
                foreach (FormVersiondetails fdetails in lst)
                {
                    if (mode == useService.True)
                    {
                        if (fdetails.ValidFrom <= ReportingEndDate)
                        {
                            _dt.Add(fdetails.ValidFrom);
                        }
                    }
                    else
                    {
                        _dt.Add(fdetails.ValidFrom);
                    }


                }
                DateTime date1 = _dt.Max();
                foreach (FormVersiondetails fdetails in lst)
                {
                    if (fdetails.ValidFrom == date1)
                    {
                        fVersiondetails.Add(fdetails);

                    }
                }
            }
            catch (Exception)
            {


            }
            return fVersiondetails;
        }

        /// <summary>
        /// Holds the "true"/"false" strings compared with the setting and the Mode arguments, plus
        /// status messages that CheckVersion returns in place of a list.
        /// </summary>
        public struct useService
        {
            public const string True = "true";
            public const string False = "false";
            public const string fileNotFound = "File not Found";
            public const string NotValidVersion = "Not a Valid Version";
            public const string versionMismatch = "version Miss Matched";
            public const string APPConfileMissing = "installed version not found";
        }
    }
}
