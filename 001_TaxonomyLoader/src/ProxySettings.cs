using System;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;

namespace TaxonomyLoader
{
    /// <summary>
    /// The user's proxy, kept in Proxy.xml in the common folder (appSettings BaseFolder plus
    /// CommonFolder, the same folder the programs use). The file is this class written by
    /// XmlSerializer.
    /// </summary>
    [Serializable]
    public class ProxySettings
    {
        public bool UseProxy { get; set; }
        public string server { get; set; }
        public string port { get; set; }
        public string Domain { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public static string ProxyFilePath
        {
            get { return Path.Combine(ConfigurationManager.AppSettings["BaseFolder"] + ConfigurationManager.AppSettings["CommonFolder"], "Proxy.xml"); }
        }

        /// <summary>
        /// The saved settings, or null when there is no Proxy.xml or it cannot be read.
        /// </summary>
        public static ProxySettings GetProxySettings()
        {
            try
            {
                if (!File.Exists(ProxyFilePath))
                    return null;
                using (StreamReader reader = new StreamReader(ProxyFilePath))
                {
                    return (ProxySettings)new XmlSerializer(typeof(ProxySettings)).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Manage.TaxonomyLoaderLog.WriteLog(ex);
                return null;
            }
        }
    }
}
