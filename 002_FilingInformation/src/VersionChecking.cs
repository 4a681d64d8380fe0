using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.IO;
using System.Configuration;

namespace FilingInformation
{
    public class VersionChecking
    {
        public static string InstallerPath = String.Empty;
        static string NewVersion = String.Empty;
        public static bool showLatestMsg = false;
        /// <summary>
        /// Meant to run under a background form. showLatestMsg applies to one run only: it is
        /// cleared after each check, so the "already latest" message appears only when a caller
        /// sets it just before.
        /// </summary>
        public static void DoVersionCheckAndRunInstaller()
        {
            try
            {
                // The value returned here is not used. DoVersionCheck keeps the URL in the static
                // InstallerPath when the user accepts the update.
                string installerPath = String.Empty;
                LngLbl.ReadSheetLabel();
                DoVersionCheck(out installerPath, showLatestMsg);
                showLatestMsg = false;
            }
            catch (Exception exp)
            {
                ApplicationLog.WriteLog(exp);
            }
            BackgroundForm.CloseBackgroundForm();
        }

        /// <summary>
        /// Meyhod to check latest version of the Webservice and give popup
        /// </summary>
        public static bool DoVersionCheck(out string installerPath, bool showLatestMsg)
        {
            installerPath = String.Empty;
            try
            {
                //Check T-level for new version and if new version not available, show 'latest' with arrow. 
                //If new version available, show pop-up 
                string IsNewVersion = IsLatestVersion(ref installerPath);
                // An empty result means the check failed, because IsLatestVersion returns empty
                // after any exception.
                if (!String.IsNullOrEmpty(IsNewVersion))
                {
                    // "LATEST" is the equality sentinel. Any other value is the server's version
                    // string and is offered as an update, even when it is lower than AppVersion.
                    if (IsNewVersion == "LATEST")
                    {
                        if (showLatestMsg == true)
                        {
                            Msg_Box.ShowOK(string.Format(LngLbl.Get(MessageResource.VerChk_09, LauncherScreen.ToolLanguage), System.Configuration.ConfigurationManager.AppSettings["AppVersion"]));
                        }
                    }
                    else
                    {
                        if (Msg_Box.ShowYesNO(string.Format(LngLbl.Get(MessageResource.VerChk_03, LauncherScreen.ToolLanguage), ConfigurationSettings.AppSettings["AppVersion"], IsNewVersion)) == DialogResult.Yes)
                        {
                            InstallerPath = installerPath;
                            NewVersion = IsNewVersion;
                            // If no installer URL was read, the user only gets a message naming
                            // the version.
                            if (!String.IsNullOrEmpty(installerPath))
                            {
                                DownloadAndSaveInstaller();
                                BackgroundForm.CloseBackgroundForm();
                            }
                            else Msg_Box.ShowOK(String.Format(LngLbl.Get(MessageResource.VerChk_04, LauncherScreen.ToolLanguage), IsNewVersion));
                        }
                    }
                }
                else
                {
                    Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_13, LauncherScreen.ToolLanguage));
                }
            }
            catch (Exception exp)
            {
                ApplicationLog.WriteLog(exp);
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_13, LauncherScreen.ToolLanguage) + System.Environment.NewLine + exp.ToString());
            }
            BackgroundForm.CloseBackgroundForm();
            // Always returns true. The outcome reaches the user only through message boxes.
            return true;
        }

        /// <summary>
        /// This function will check if latest version of Web Service is available by comparing version number from the 'VersionCheckUrl' service with the 'AppVersion' value from app config.
        /// If it is available, it will set 'downloadInstallerURL' variable with path to download the latest version
        /// </summary>
        /// <param name="downloadInstallerURL"></param>
        /// <returns></returns>
        private static string IsLatestVersion(ref string downloadInstallerURL)
        {
            try
            {
                // A relative VersionCheckUrl gets the non-SSO base address prepended by GetData.
                string data = WebServiceMethods.GetData(ConfigurationSettings.AppSettings["VersionCheckUrl"]);

                string versDesc = string.Empty;
                Version verNum = null;
                // If parsing fails, verNum stays null. CompareTo then throws, and the catch below
                // turns that into an empty result.
                GetVersionDetailsFromXml(ref versDesc, ref verNum, data, ref downloadInstallerURL);

                Version newVersion = new Version(ConfigurationSettings.AppSettings["AppVersion"]);

                // Version compares each part as a number, so 1.2.10 is newer than 1.2.9. A missing
                // part counts as -1, so 1.2 and 1.2.0 differ and the server value is offered.
                int result = verNum.CompareTo(newVersion);
                if (result == 0)
                {
                    return "LATEST";
                }
                else
                {
                    return verNum.ToString();
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
            }
            return String.Empty;
        }

        /// <summary>
        /// Method to read version description and string
        /// </summary>
        /// <param name="versDesc"></param>
        /// <param name="verNum"></param>
        /// <param name="verXml"></param>
        private static void GetVersionDetailsFromXml(ref string versDesc, ref Version verNum, string verXml, ref string downloadInstallerURL)
        {
            try
            {
                XDocument xDoc = XDocument.Parse(verXml);
                // Takes the first element of each name. A missing element throws and is caught
                // below. Values already assigned stay set, so a version number can come back
                // without an installer URL.
                versDesc = xDoc.Descendants("versionDesc").ToList()[0].Value;
                verNum = new Version(xDoc.Descendants("versionNum").ToList()[0].Value);
                // The 64-bit URL is chosen when any subdirectory of BaseDir\Validator has "win64"
                // in its name. A missing Validator folder throws after verNum is already set.
                DirectoryInfo down = new DirectoryInfo(Constant.BaseDir + @"\Validator");
                bool is64 = false;
                foreach (DirectoryInfo d in down.GetDirectories())
                {
                    if (d.Name.Contains("win64")) is64 = true;
                }
                if (is64) downloadInstallerURL = xDoc.Descendants("mTool64bitUrl").ToList()[0].Value;
                else downloadInstallerURL = xDoc.Descendants("mTool32bitUrl").ToList()[0].Value;

            }
            catch (Exception exp)
            {
                ApplicationLog.WriteLog(exp);
            }
        }

        /// <summary>
        /// This function will download latest version of web service installer and stores it into local machine
        /// </summary>
        private static void DownloadAndSaveInstaller()
        {
            string installerFilePath = String.Empty;

            try
            {
                BackgroundForm.SetLabel(MessageResource.VerChk_15);
                // After the sign-in (the SSO dialog), the installer's bytes are stored beside the
                // program under the URL's file name. Both calls catch their own errors, so the
                // success message follows whenever the dialog closes.
                installerFilePath = Path.Combine(Constant.BaseDir, Path.GetFileName(InstallerPath));
                WebServiceMethods.GetDataWithSSO(InstallerPath, string.Empty);
                WebServiceMethods.GetFile(InstallerPath, installerFilePath);
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_16, LauncherScreen.ToolLanguage));
                BackgroundForm.CloseBackgroundForm();
            }
            catch (Exception exp)
            {
                ApplicationLog.WriteLog(exp);
                Msg_Box.ShowOK(exp.ToString());
                BackgroundForm.CloseBackgroundForm();
            }
        }

        /// <summary>
        /// This method will check connectivity from application to server of webservice location
        /// </summary>
        public static void Testconnection()
        {
            try
            {
                string data = WebServiceMethods.GetData(ConfigurationSettings.AppSettings["VersionCheckUrl"]);
                string versDesc = string.Empty;
                Version verNum = null;
                string downloadInstallerURL = string.Empty;
                GetVersionDetailsFromXml(ref versDesc, ref verNum, data, ref downloadInstallerURL);

                // The connection counts as working only when a versionNum could be parsed, not
                // just when the server answered.
                if (verNum == null) Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_06, LauncherScreen.ToolLanguage));
                else Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_05, LauncherScreen.ToolLanguage));
            }
            catch (Exception ex)
            {
                Msg_Box.ShowOK(LngLbl.Get(MessageResource.VerChk_06, LauncherScreen.ToolLanguage));
                ApplicationLog.WriteLog(ex);
            }
            BackgroundForm.CloseBackgroundForm();
        }
    }
}
