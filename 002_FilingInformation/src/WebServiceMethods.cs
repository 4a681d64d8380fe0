/*
 * Creates WebClient instances that use the user's proxy settings and TLS 1.2, and uses them to
 * fetch text or files. URLs that do not start with "http" are appended to a base address from the
 * app configuration. The SSO path shows a modal SSOForm and returns whatever the form left in
 * outData. GetData lets errors propagate, while GetFile and GetDataWithSSO log them and return
 * false or an empty string.
 */
using System;
using System.IO;
using System.Net;
using System.Configuration;
using System.Windows.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ProxySettings = TaxonomyLoader.ProxySettings;

namespace FilingInformation
{
    /// <summary>
    /// Constant aliases for protocol enum values.
    /// </summary>
    public static class SecurityProtocolTypeExtensions
    {
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
    public static class SslProtocolsExtensions
    {

        public const System.Security.Authentication.SslProtocols Tls12 = System.Security.Authentication.SslProtocols.Tls12;
        public const System.Security.Authentication.SslProtocols Tls11 = System.Security.Authentication.SslProtocols.Tls11;
    }
    public class WebServiceMethods
    {

        /// <summary>
        /// Both base addresses are read once from app settings; for example, a relative "a.xml"
        /// becomes NonSSOWebService + "a.xml".
        /// </summary>
        public  static string NonSSOWebService = ConfigurationManager.AppSettings["WebServiceNonSSO"];
        public static string SSOWebService = ConfigurationManager.AppSettings["WebServiceSSO"];

        private static WebClient GetWebClientObject()
        {
            WebClient client = new WebClient();
            ProxySettings ps = ProxySettings.GetProxySettings();
            if (ps != null)
            {
                if (ps.UseProxy == true)
                {
                    // The proxy address is server:port. The second argument sets
                    // BypassProxyOnLocal, so local addresses skip the proxy.
                    WebProxy p = new WebProxy(ps.server + ":" + ps.port, true);
                    // A non-empty Domain selects the three-part credential; otherwise only the
                    // user name and password are used.
                    if (ps.Domain != null && ps.Domain != "") p.Credentials = new System.Net.NetworkCredential(ps.Username, ps.Password, ps.Domain);
                    else p.Credentials = new System.Net.NetworkCredential(ps.Username, ps.Password);
                    client.Proxy = p;
                }
            }
            // Sets the process-wide ServicePointManager setting to TLS 1.2 alone on every call,
            // which affects every later connection in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            return client;
        }
        public static string GetData(string url)
        {
            // Both "http" and "https" URLs pass through unchanged.
            if (!url.StartsWith("http")) url = NonSSOWebService + url;
            string data = String.Empty;
            WebClient client = GetWebClientObject();

            using (StreamReader reader = new StreamReader(client.OpenRead(url)))
            {
                data = reader.ReadToEnd();
                reader.Close();
            }
            client.Dispose();
            return data;
        }

        public static bool GetFile(string url, string installerFilePath)
        {
            try
            {
                if (!url.StartsWith("http")) url = NonSSOWebService + url;
                WebClient client = GetWebClientObject();
                // Returns true only when the download completes without an exception.
                client.DownloadFile(new Uri(url), installerFilePath);
                client.Dispose();
                return true;
            }
            catch (Exception exp) { ApplicationLog.WriteLog(exp); }
            return false;
        }

        /// <summary>
        /// Opens SSOForm modally with the URL and chkOutData, and after the dialog closes returns
        /// the form's outData. Relative URLs are prefixed with SSOWebService instead.
        /// </summary>
        public static string GetDataWithSSO(string url, string chkOutData)
        {
            try
            {
                if (!url.StartsWith("http")) url = SSOWebService + url;
                string data = string.Empty;
                SSOForm frm = new SSOForm(url, chkOutData);
                frm.ShowDialog();
                data = frm.outData;
                return data;
            }
            catch (Exception exp) { ApplicationLog.WriteLog(exp); }
            return String.Empty;
        }

    }
}
