/*
 * Starts the application. If a stack-trace file exists in the common directory, its text goes to
 * Common.CheckAndCopyDll and the file is deleted. With no arguments, the launcher window opens;
 * otherwise the first argument is imported and no window is shown. Exceptions are logged and
 * displayed.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FilingInformation
{
    using TXTextControl;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (File.Exists(Constant.CommonDir + "\\stackTrace.txt"))
            {
                // A failure here is only logged and startup goes on, and the file is kept because
                // the delete is skipped.
                try
                {
                    Common.CheckAndCopyDll(File.ReadAllText(Constant.CommonDir + "\\stackTrace.txt"), false);
                    File.Delete(Constant.CommonDir + "\\stackTrace.txt");
                }
                catch (Exception e)
                {
                    ApplicationLog.WriteLog(e);
                }
            }

            try
            {
                if (args.Length == 0)
                {
                    FilingInformationWin.IsStartup = true;
                    Application.Run(new LauncherScreen());
                }
                else
                {
                    // args[0] is used as a zip path: its files are set, its folder sets the static
                    // state, and then it is imported.
                    FilingInformationWin.SetApplicationCulture(true);
                    ImportData.SetFilesFromZipFile(args[0]);
                    ImportData.SetstaticVariables(Path.GetDirectoryName(args[0]));
                    ImportData.CallImportFile(args[0], null);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
