// Stand-in for the master-data and version-check web services that FilingInformation's
// WebServiceMethods calls (getMasterData1, the version check, the installer download). It listens on
// 127.0.0.1 only and answers from the data files it is given.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebServices
{
    /// <summary>
    /// Each request goes to a thread-pool worker running Answer, which chooses the reply by the
    /// last path segment. getMasterData1 and versionCheck give XML built from the data folder, and
    /// an existing file of Data/Installers named after an installer segment gives its bytes.
    /// Anything else gives 404, and an exception while building the body gives 500 with its
    /// message. VersionCheck's installer addresses point back at the requested host and port, so
    /// they reach this server's own installer branch.
    /// </summary>
    class Program
    {
        static string dataFolder;

        /// <summary>
        /// WebServices.exe [port] [data folder]: port 18080 and the Data folder beside the program
        /// unless given.
        /// </summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            dataFolder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/ with data from " + dataFolder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string[] parts = path.Trim('/').Split('/');
            string name = parts[parts.Length - 1];
            int status = 200;
            byte[] body;
            string contentType = "text/xml; charset=utf-8";
            try
            {
                if (name.Equals("getMasterData1", StringComparison.OrdinalIgnoreCase))
                {
                    body = Encoding.UTF8.GetBytes(MasterData().ToString());
                }
                else if (name.Equals("versionCheck", StringComparison.OrdinalIgnoreCase))
                {
                    body = Encoding.UTF8.GetBytes(VersionCheck(context.Request.Url).ToString());
                }
                else if (parts.Length >= 2 && parts[parts.Length - 2] == "installer" && File.Exists(Path.Combine(dataFolder, "Installers", name)))
                {
                    body = File.ReadAllBytes(Path.Combine(dataFolder, "Installers", name));
                    contentType = "application/octet-stream";
                }
                else
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("Not found: " + path);
                    contentType = "text/plain";
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(ex.Message);
                contentType = "text/plain";
            }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + context.Request.HttpMethod + " " + path + " -> " + status);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// The master data: every list file of Data/MasterData (countryList.xml, currencyList.xml,
        /// ...) under one root, in file-name order.
        /// </summary>
        static XElement MasterData()
        {
            XElement root = new XElement("masterData");
            foreach (string file in Directory.GetFiles(Path.Combine(dataFolder, "MasterData"), "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                root.Add(XDocument.Load(file).Root);
            return root;
        }

        /// <summary>
        /// The newest release of Data/Releases.xml, with the download address of its 32-bit and
        /// 64-bit installers on this server.
        /// </summary>
        static XElement VersionCheck(Uri requestUrl)
        {
            XElement newest = XDocument.Load(Path.Combine(dataFolder, "Releases.xml")).Root.Elements("release")
                .OrderByDescending(r => new Version(r.Attribute("version").Value)).First();
            string baseUrl = requestUrl.GetLeftPart(UriPartial.Authority) + "/sso/installer/";
            return new XElement("versionDetails",
                new XElement("versionDesc", newest.Attribute("description").Value),
                new XElement("versionNum", newest.Attribute("version").Value),
                new XElement("mTool32bitUrl", baseUrl + newest.Attribute("installer32").Value),
                new XElement("mTool64bitUrl", baseUrl + newest.Attribute("installer64").Value));
        }
    }
}
