/*
 * Downloads XML reference files (version details, currency, master data, sector, country and
 * currency lists) from configured URLs and saves each one into the common directory once it has
 * been checked. Each public fetch method calls GetDownLoadData, which stores the target in the
 * shared url field and hands getDownLoadata to a BackgroundForm; getDownLoadata reads the response
 * through the proxy-configured WebClient into the res field, which GetDownLoadData then returns. A
 * matching chk method, or BRADENOWebService.getversiondetails, parses the text before the existing
 * file is replaced. Because url and res are instance fields, an instance handles one download at a
 * time.
 */
using System;
using System.Collections.Generic;
using iFile.Package;
using iFile;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Net;
using System.IO;
using System.Collections;

namespace ZenvaNia.Classes
{
    public class GetDetailsFromService
    {
        /// <summary>
        /// Single client reused by every download from this instance, so the proxy set in the
        /// constructor applies to all of them.
        /// </summary>
        WebClient webclint = new WebClient();

        TaxonomyLoader.ProxySettings proxyObject = new TaxonomyLoader.ProxySettings();

        /// <summary>
        /// Proxy settings loaded once when the instance is created; the constructor reads them to
        /// configure the shared WebClient.
        /// </summary>
        TaxonomyLoader.ProxySettings prxset = TaxonomyLoader.ProxySettings.GetProxySettings();

        /// <summary>
        /// Target of the current download, written by GetDownLoadData and read by getDownLoadata on
        /// the background form.
        /// </summary>
        string url = string.Empty;

        /// <summary>
        /// Routes the shared WebClient through a proxy only when settings exist and UseProxy is
        /// set; otherwise the client keeps its default proxy behaviour.
        /// </summary>
        public GetDetailsFromService()
        {
            if (prxset != null)
            {
                if (prxset.UseProxy)
                {
                    try
                    {
                        if (prxset != null && prxset.UseProxy)
                        {
                            // The address is built as server plus ":" plus port, so server "host"
                            // and port 8080 give "host:8080"; the true argument makes local
                            // addresses bypass the proxy.
                            WebProxy wProxy = new WebProxy(prxset.server + ":" + prxset.port, true);
                            // A non-empty Domain selects the three-part NetworkCredential; a null
                            // or empty Domain uses username and password only.
                            if (prxset.Domain != null && prxset.Domain != "")
                                wProxy.Credentials = new NetworkCredential(prxset.Username, prxset.Password, prxset.Domain);
                            else
                                wProxy.Credentials = new NetworkCredential(prxset.Username, prxset.Password);
                            // Any exception while building the proxy is swallowed, leaving the
                            // client without the custom proxy.
                            webclint.Proxy = wProxy;
                        }
                    }
                    catch
                    {
                    }
                }
            }

        }

        /// <summary>
        /// Sends a HEAD request and returns true when the server answers with a success response,
        /// false on any exception, including timeouts and error status codes that GetResponse
        /// raises as WebException.
        /// </summary>
        public static bool isFileNotFound(string url)
        {
            HttpWebResponse response = null;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "HEAD";
            // Ten seconds, applied to GetResponse only; the body is never read because HEAD
            // returns headers alone.
            request.Timeout = 10000;
            //Specifies the timeout value in milliseconds for the GetResponse and GetRequestStream methods.

            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch
            {
                return false;
            }
            finally
            {
                if (response != null)
                {
                    // Closing the response in finally releases the connection whether the request
                    // succeeded or not.
                    response.Close();
                }
            }
            return true;
        }
        
        /// <summary>
        /// When UseWebservice is not "true" (compared case-insensitively) nothing is downloaded and
        /// the method still returns true.
        /// </summary>
        public bool getdomainDetails()
        {
            try
            {
                if (iFile.Classes.iFileConstants.UseWebservice.ToLower() == "true")
                {
                    string result = GetDownLoadData(
                        iFile.Classes.iFileConstants.DomainDetailsxmlURL,
                        "Downloading Data for Return Details"
                        );
                    // An empty or null download returns false; text that fails getversiondetails
                    // is not saved, but the method still returns true.
                    if (result != null && result.Length > 0)
                    {
                        if (BRADENOWebService.getversiondetails(result))
                        {
                            if (File.Exists(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.Versiondetails)))
                            {
                                // The old file is deleted first, so if WriteAllText then throws,
                                // the previous copy is gone and the catch returns false.
                                System.IO.File.Delete(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.Versiondetails));
                            }
                            System.IO.File.WriteAllText(System.IO.Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.Versiondetails), result);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Fetches the currency details XML, saves it only if chkCurrencydetailsfile finds at least
        /// one currencyShortName, and returns false only for an empty download or an exception.
        /// </summary>
        public bool GetCurrencyDetails()
        {
            try
            {

                string result = GetDownLoadData(
                    iFile.Classes.iFileConstants.CurrencyDetailsxmlURL,
                    "Downloading Data for Currency Details"
                    );

                if (result != null && result.Length > 0)
                {
                    if (chkCurrencydetailsfile(result))
                    {
                        if (File.Exists(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.Currencydetails)))
                        {
                            System.IO.File.Delete(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.Currencydetails));
                        }
                        System.IO.File.WriteAllText(System.IO.Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.Currencydetails), result);
                    }
                }
                else
                {
                    return false;
                }

            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Same flow for master data, checked with chkMasterDataFileforSector; a download that
        /// fails the check leaves the old file in place and still returns true.
        /// </summary>
        public bool GetMasterDataDetails()
        {
            try
            {
                string result = GetDownLoadData(
                    iFile.Classes.iFileConstants.MasterDataxmlURL,
                    "Downloading Data for Master data"
                    );

                if (result != null && result.Length > 0)
                {
                    if (chkMasterDataFileforSector(result))
                    {
                        if (File.Exists(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.MasterData)))
                        {
                            System.IO.File.Delete(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.MasterData));
                        }
                        System.IO.File.WriteAllText(System.IO.Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.MasterData), result);
                    }
                }
                else
                {
                    return false;
                }

            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Sector data uses the same validator as master data, so it must also have a "returns"
        /// root with at least one "return" child to be saved.
        /// </summary>
        public bool getSectorXmlList()
        {
            try
            {
                string result = GetDownLoadData(
                    iFile.Classes.iFileConstants.SectordataXmlURL,
                    "Downloading Data for Sector Xml"
                    );
                if (result != null && result.Length > 0)
                {
                    if (chkMasterDataFileforSector(result))
                    {
                        if (File.Exists(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.SectorsMasterData)))
                        {
                            System.IO.File.Delete(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.SectorsMasterData));
                        }
                        System.IO.File.WriteAllText(System.IO.Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.SectorsMasterData), result);
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }


        }

        /// <summary>
        /// Country list flow: saved only when chkcountryfile can build at least one entry; an empty
        /// download or an exception returns false.
        /// </summary>
        public bool getcountryXmlList()
        {
            try
            {
                string result = GetDownLoadData(
                    iFile.Classes.iFileConstants.CountryXmlURl,
                    "Downloading Data for Country Xml"
                    );
                if (result != null && result.Length > 0)
                {
                    if (chkcountryfile(result))
                    {
                        if (File.Exists(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.CountryMasterData)))
                        {
                            System.IO.File.Delete(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.CountryMasterData));
                        }
                        System.IO.File.WriteAllText(System.IO.Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.CountryMasterData), result);
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Currency list flow: saved only when chkcurrencyfile succeeds; a failed check leaves the
        /// existing file and returns true.
        /// </summary>
        public bool getCurrencyXmlList()
        {
            try
            {
                string result = GetDownLoadData(
                    iFile.Classes.iFileConstants.CurrencyXmlURL,
                    "Downloading Data for Currency Xml"
                    );
                if (result != null && result.Length > 0)
                {
                    if (chkcurrencyfile(result))
                    {
                        if (File.Exists(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.CurrencyMasterData)))
                        {
                            System.IO.File.Delete(Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.CurrencyMasterData));
                        }
                        System.IO.File.WriteAllText(System.IO.Path.Combine(iFile.Classes.iFileConstants.Common_dir, iFile.Classes.iFileConstants.CurrencyMasterData), result);
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true only if the URL downloads and getversiondetails accepts the text;
        /// exceptions from either step give false.
        /// </summary>
        public Boolean Testconnection(string url, string message)
        {
            Boolean testFlag = false;
            try
            {
                string result = GetDownLoadData(url, message);

                if (BRADENOWebService.getversiondetails(result))
                {
                    testFlag = true;
                }
                return testFlag;
            }
            catch { return testFlag; }

        }
        /// <summary>
        /// Holds the downloaded text; reset before each download so a failed read leaves it empty.
        /// </summary>
        string res = string.Empty;
        /// <summary>
        /// The message is passed to BackgroundForm as display text. res is read right after
        /// RunBackgroundForm returns, so the caller sees the text only if getDownLoadata has
        /// finished by then; otherwise, or on failure, it gets an empty string.
        /// </summary>
        public string GetDownLoadData(string url_para, string message)
        {
            string result = string.Empty;
            Hashtable ht = new Hashtable();
            ht.Add("url", url);
            // The url field must be set before the background form starts, since getDownLoadata
            // reads it rather than a parameter.
            url = url_para;
            res = string.Empty;
            BackgroundForm bf = new iFile.BackgroundForm(new iFile.BackgroundForm.VoidDelegate(this.getDownLoadata), message);
            bf.RunBackgroundForm();
            return res;
        }
        /// <summary>
        /// Worker run by BackgroundForm; it takes its input from the url field and returns its
        /// output through the res field because the delegate has no parameters or return value.
        /// </summary>
        private void getDownLoadata()
        {
            string targetResult = string.Empty;
            try
            {
                // AppSettings "SecurityProtocol" value "1" selects TLS 1.2 and "2" selects SSL 3;
                // any other value or a missing key leaves the current protocol.
                // ServicePointManager is process-wide, so the choice also affects other
                // connections in the application.
                if (System.Configuration.ConfigurationSettings.AppSettings["SecurityProtocol"] == "1")
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                else if (System.Configuration.ConfigurationSettings.AppSettings["SecurityProtocol"] == "2")
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
                }
                // The using block disposes the reader and the response stream it wraps, even if
                // ReadToEnd throws.
                using (StreamReader sr = new StreamReader(webclint.OpenRead(url)))
                {
                    targetResult = sr.ReadToEnd();
                }
                // res is assigned only after the full read succeeds; any failure is swallowed and
                // res stays empty from the reset in GetDownLoadData.
                res = targetResult;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes when at least one CurrencyDetails child of the root contains a currencyShortName
        /// element. For example, a root holding two CurrencyDetails elements, each with one
        /// currencyShortName, collects two names and returns true; malformed XML returns false.
        /// </summary>
        public bool chkCurrencydetailsfile(string result)
        {
            bool flag = false;
            List<string> lst = new List<string>();
            try
            {
                XDocument doc = XDocument.Parse(result);

                if (doc != null)
                {
                    foreach (XElement element in doc.Root.Elements("CurrencyDetails"))
                    {
                        foreach (XElement element2 in element.Elements())
                        {
                            // Other children are ignored, and a CurrencyDetails element without
                            // currencyShortName adds nothing to the count.
                            if (element2.Name == "currencyShortName")
                            {
                                lst.Add(element2.Value.ToString());
                            }
                        }
                    }

                }
                if (lst.Count > 0)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch
            {
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// Validates the currency list by building the full object tree and discarding it. The
        /// expected structure is root, then entries with returnCode, then sheets with sheetCode,
        /// then items holding currencyIso, currencyName and currencyShortName.
        /// </summary>
        public bool chkcurrencyfile(string result)
        {
            bool flag = false;
            List<CurrencyMasterData> lst = new List<CurrencyMasterData>();
            try
            {
                XDocument doc = XDocument.Parse(result);
                if (doc != null)
                {
                    foreach (XElement element in doc.Root.Elements())
                    {
                        CurrencyMasterData tobj = new CurrencyMasterData();
                        // A missing returnCode attribute makes Attribute return null, so .Value
                        // throws and the whole check returns false.
                        tobj.ReturnCode = element.Attribute("returnCode").Value.ToString();
                      
                        foreach (XElement current in element.Elements())
                        {
                            CurryChildElementdetails cobj = new CurryChildElementdetails();
                            cobj.sheetName = current.Attribute("sheetCode").Value.ToString();
                            foreach (XElement current1 in current.Elements())
                            {
                                CourrencyDetails childobj = new CourrencyDetails();
                                // Each innermost element must contain all three child elements; if
                                // one is missing, Element returns null and the file is rejected.
                                childobj.currencyIso = current1.Element("currencyIso").Value.ToString();
                                childobj.currencyName = current1.Element("currencyName").Value.ToString();
                                childobj.currencyShortName = current1.Element("currencyShortName").Value.ToString();
                                cobj.CurrencyDetails.Add(childobj);
                            }
                            tobj.sheetwisedetails.Add(cobj);
                        }
                        lst.Add(tobj);
                    }
                }
                // Only the number of top-level entries counts, so one entry with no sheets is
                // enough to pass.
                if (lst.Count > 0)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch
            {
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// Country version of the same check: root, then entries with returnCode, then sheets with
        /// sheetCode, then items that must each hold countryName, isoCode and numericCode, or the
        /// parse throws and returns false.
        /// </summary>
        public bool chkcountryfile(string result)
        {
            bool flag = false;
            List<CountryMasterData> lst = new List<CountryMasterData>();
            try
            {
                XDocument doc = XDocument.Parse(result);
                if (doc != null)
                {
                    foreach (XElement element in doc.Root.Elements())
                    {
                        CountryMasterData tobj = new CountryMasterData();
                        tobj.ReturnCode = element.Attribute("returnCode").Value.ToString();

                        foreach (XElement current in element.Elements())
                        {
                            CtryChildElementdetails cobj = new CtryChildElementdetails();
                            cobj.sheetName = current.Attribute("sheetCode").Value.ToString();
                            foreach (XElement current1 in current.Elements())
                            {
                                Countrydetails childobj = new Countrydetails();
                                childobj.countryName = current1.Element("countryName").Value.ToString();
                                childobj.isoCode = current1.Element("isoCode").Value.ToString();
                                childobj.numericCode = current1.Element("numericCode").Value.ToString();
                                cobj.countrydetails.Add(childobj);
                            }
                            tobj.sheetwisedetails.Add(cobj);
                        }
                        lst.Add(tobj);
                    }
                }
                // True when the root has at least one child, regardless of how many countries were
                // read.
                if (lst.Count > 0)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Requires the root element to be named "returns", because Elements("returns") on the
        /// document matches only the root; any other root leaves the list empty and returns false.
        /// </summary>
        public bool chkMasterDataFileforSector(string result)
        {
            bool flag = false;
            List<FormMasterDataDetails> lst = new List<FormMasterDataDetails>();
            MasterData mdObj = new MasterData();
            try
            {
                XDocument doc = XDocument.Parse(result);
                if (doc != null)
                {
                    foreach (XElement element in doc.Elements("returns"))
                    {
                        foreach (XElement element1 in element.Elements("return"))
                        {
                            FormMasterDataDetails formobj = new FormMasterDataDetails();
                            // Each "return" needs both returnCode and name attributes; only
                            // "sheet" children are visited, and each sheet needs a sheetCode.
                            formobj.ReturnCode = element1.Attribute("returnCode").Value;
                            formobj.ReturnName = element1.Attribute("name").Value;
                            foreach (XElement element2 in element1.Elements("sheet"))
                            {
                                SheetDataDetails sheetobj = new SheetDataDetails();
                                sheetobj.SheetName = element2.Attribute("sheetCode").Value.ToString();
                                foreach (XElement element3 in element2.Elements())
                                {
                                    // Every child of a sheet goes to MasterData.GetChildElements
                                    // with 0 as the second argument, and a null result is skipped
                                    // rather than treated as an error.
                                    ChildElements childelement = mdObj.GetChildElements(element3, 0);
                                    if (childelement != null)
                                    {
                                        sheetobj.lstChildElements.Add(childelement);
                                    }


                                }
                                formobj.lstSheetDetails.Add(sheetobj);
                            }
                            lst.Add(formobj);
                        }
                    }
                }
                // One "return" element is enough to pass, even if it has no sheets or none of its
                // children produced a result.
                if (lst.Count > 0)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            catch
            {
                flag = false;
            }
            return flag;
        }
        
    }
}
