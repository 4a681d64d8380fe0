using System;
using System.IO;

namespace TaxonomyLoader.Manage
{
    /// <summary>
    /// Appends the library's errors to the same log file as the programs that use it, under the
    /// user's ApplicationData folder. Failures while logging are swallowed.
    /// </summary>
    public static class TaxonomyLoaderLog
    {
        const string ErrTypHdr = "Error ";
        const string StackTrace = "StackTrace";

        public static string LogFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CALDAVIO_iFile_Log.txt"); }
        }

        public static void WriteLog(Exception ex)
        {
            try
            {
                if (ex == null)
                    return;
                string message = Environment.NewLine + ErrTypHdr + DateTime.Now.ToString() + Environment.NewLine
                                 + ex.ToString() + StackTrace + Environment.NewLine + ex.StackTrace + Environment.NewLine + "---------------";
                File.AppendAllText(LogFilePath, message);
            }
            catch
            {
            }
        }
    }
}
