/*
 * Waits until a file can be opened for read and write, then launches a given executable with "/x"
 * and the quoted file path as arguments. Main polls the file every 100 ms until it opens or a
 * one-minute timer sets a shared flag that stops the polling.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using System.Timers;

namespace OpenExcelInNewWindow
{
    class Program
    {

        /// <summary>
        /// Set only by tm_Elapsed after 60 seconds; once true, the loop in Main makes no further
        /// attempts.
        /// </summary>
        static bool mre = false;
        const int SW_HIDE = 0;

        static void Main(string[] args)
        {
            bool HideApp = false;
            bool RunQuiet = false;
            string appDir = string.Empty;
            string appName = string.Empty;
            string filePath = string.Empty;

            System.Timers.Timer tm;
            FileStream stream;

            if (args.Count() == 2)
            {
                filePath = args[0];
                appDir = args[1];
            }

            // The first argument is a switch: /t puts the switch itself into the launch arguments,
            // and /q hides the launched window.
            if (args.Count() == 3)
            {
                if (args[0] == "/t") { HideApp = true; }
                else if (args[0] == "/q") { RunQuiet = true; }
                filePath = args[1];
                appDir = args[2];
            }

            if (string.IsNullOrEmpty(filePath) && string.IsNullOrEmpty(appDir)) return;

            if (File.Exists(filePath) && File.Exists(appDir))
            {
                filePath = "\"" + filePath + "\"";
                appDir = "\"" + appDir + "\"";
                appName = filePath;

                // Example: /t with C:\a b.xlsx gives /t "C:\a b.xlsx", so the launch arguments
                // become /x /t "C:\a b.xlsx".
                if (HideApp) { appName = args[0] + " " + filePath; }

                tm = new System.Timers.Timer();
                tm.Interval = 60000;
                tm.Elapsed += new ElapsedEventHandler(tm_Elapsed);
                tm.Start();
                while (!mre)
                {
                    try
                    {
                        filePath = filePath.Trim('"');
                        // This open throws while the file is locked, and the catch retries after
                        // 100 ms, so reaching Close means the file is free.
                        stream = File.Open(filePath, FileMode.Open, FileAccess.ReadWrite);
                        stream.Close();
                        // The executable path fills the appName parameter, and RunQuiet fills the
                        // hide flag.
                        OpenFileInNewWindow(appDir, appName, RunQuiet);
                        break;
                    }
                    catch
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                }
            }
        }

        static void OpenFileInNewWindow(string appName, string filePath, bool HideApp)
        {
            using (var procObj = new System.Diagnostics.Process())
            {
                procObj.StartInfo = new System.Diagnostics.ProcessStartInfo();
                procObj.StartInfo.FileName = appName.Trim('"');
                procObj.StartInfo.UseShellExecute = true;
                var args = "/x " + filePath;
                procObj.StartInfo.Arguments = args;
                
                if(HideApp)
                {
                    procObj.StartInfo.CreateNoWindow = true;
                    procObj.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                }
                
                procObj.Start();
                // Blocks for at most 60 seconds before the process object is disposed.
                procObj.WaitForExit(60000);
            }
        }

        static void tm_Elapsed(object sender, ElapsedEventArgs e)
        {
            mre = true;
            return;
        }

    }
}
