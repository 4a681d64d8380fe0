/*
 * Appends timestamped error and event records to text log files and swallows any failure, so
 * logging never disrupts the caller. WriteLog writes each exception to two files of the same name,
 * one under the user's application data folder and one under Constant.CommonDir. WriteEvent writes
 * only to the latter, and WriteTimeLog writes to a separate time log in Constant.CommonDir.
 */
using System;
using System.IO;
using FilingInformation;

namespace iFile.iFileCustom.Utility
{
    public class ApplicationLog
    {
        private const string LogPath = "Log.txt";
        private const string ErrTypHdr = "Error ";
        private const string EventTypHdr = "Event ";
        private const string StackTrace = "StackTrace";

        /// <summary>
        /// Write Exception Log
        /// </summary>
        public static void WriteLog(Exception ex)
        {
            try
            {
                if (ex != null)
                {
                    var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\CALDAVIO_iFile_Log.txt";
                    if (!File.Exists(path))
                    {
                        var file = File.Create(path);
                        file.Close();
                    }
                    // Each record starts with a newline and ends with a dash rule: "Error " plus
                    // the current time, the exception's ToString text, then "StackTrace" joined
                    // directly onto that text, a newline, the stack trace again, and the dashes.
                    var errStr = Environment.NewLine +
                                 ErrTypHdr + DateTime.Now +
                                 Environment.NewLine +
                                 ex +
                                 StackTrace + Environment.NewLine +
                                 ex.StackTrace +
                                 Environment.NewLine +
                                 "---------------";
                    // Append to error file
                    File.AppendAllText(path, errStr);
                    // The same record then goes to the shared log under Constant.CommonDir; if the
                    // first write threw, the catch skips this copy.
                    path = Constant.CommonDir + "\\CALDAVIO_iFile_Log.txt";
                    if (!File.Exists(path))
                    {
                        var file = File.Create(path);
                        file.Close();
                    }
                    File.AppendAllText(path, errStr);
                }
            }
            catch
            {
                //Don't worry if cannot create log file
            }
        }

        public static void WriteEvent(string str)
        {
            try
            {
                // Null or empty messages are ignored, and events go only to the shared file, not
                // to the application data copy.
                if (!string.IsNullOrEmpty(str))
                {
                    var errStr = Environment.NewLine +
                                 EventTypHdr + DateTime.Now +
                                 Environment.NewLine +
                                 str +
                                 Environment.NewLine +
                                 "---------------";
                    var path = Constant.CommonDir + "\\CALDAVIO_iFile_Log.txt";
                    if (!File.Exists(path))
                    {
                        var file = File.Create(path);
                        file.Close();
                    }
                    // Append to error file
                    File.AppendAllText(path, errStr);
                }
            }
            catch
            {

            }
        }

        public static void WriteTimeLog(string str)
        {
            try
            {
                // Uses the Event header as well, but writes to a separate file, so timing entries
                // stay out of the error and event log.
                if (!string.IsNullOrEmpty(str))
                {
                    var path = Constant.CommonDir + "\\CALDAVIO_iFile_Time_Log.txt";
                    if (!File.Exists(path))
                    {
                        var file = File.Create(path);
                        file.Close();
                    }
                    var errStr = Environment.NewLine +
                                 EventTypHdr + DateTime.Now +
                                 Environment.NewLine +
                                 str +
                                 Environment.NewLine +
                                 "---------------";
                    File.AppendAllText(path, errStr);
                }
            }
            catch
            {
            }
        }
    }
}
