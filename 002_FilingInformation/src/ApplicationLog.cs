/*
 * Appends timestamped error and event entries to CALDAVIO_iFile_Log.txt in the user's roaming
 * application data folder. Both methods swallow any failure, so logging never throws into the
 * caller.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace FilingInformation
{
    public class ApplicationLog
    {
        const string LogPath = "Log.txt";
        const string ErrTypHdr = "Error ";
        const string EventTypHdr = "Event ";
        const string StackTrace = "StackTrace";

        /// <summary>
        /// Skips null. Creates the file if it is missing, then appends a blank line, "Error " with
        /// the local time, ex.ToString(), the word StackTrace, the stack trace and a dashed
        /// separator.
        /// </summary>
        public static void WriteLog(Exception ex)
        {
            try
            {
                if (ex == null)
                    return;
                string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\CALDAVIO_iFile_Log.txt";

                if (File.Exists(logFilePath) == false)
                {
                    var fileStream = File.Create(logFilePath);
                    fileStream.Close();
                }
                string message = Environment.NewLine + ErrTypHdr + DateTime.Now.ToString() + Environment.NewLine
                                 + ex.ToString() + StackTrace + Environment.NewLine + ex.StackTrace + Environment.NewLine + "---------------";
                File.AppendAllText(logFilePath, message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the same entry shape with an "Event " header. Null or empty text writes nothing.
        /// </summary>
        public static void WriteEvent(string str)
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return;
                string logFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\CALDAVIO_iFile_Log.txt";
                if (File.Exists(logFilePath) == false)
                {
                    var fileStream = File.Create(logFilePath);
                    fileStream.Close();
                }
                string message = Environment.NewLine + EventTypHdr + DateTime.Now.ToString()
                                + Environment.NewLine + str + Environment.NewLine + "---------------";
                File.AppendAllText(logFilePath, message);
            }
            catch
            {
            }
        }
    }
}
