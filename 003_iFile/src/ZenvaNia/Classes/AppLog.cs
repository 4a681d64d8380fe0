/*
 * Appends exception reports to ExceptionLog.txt under the user's application data folder, creating
 * the folder first if needed. Each entry is a dashed block with the current time, the package name
 * and version from CommonData._PROJECTCONFIG, a stack trace or custom message, and a blank line.
 * If building that block throws, the catch writes a second block without the package line. Lines
 * already written before the failure stay in the file.
 */
using System;
using System.IO;
using iFile.Classes;
using iFile.Package;
using OFFICE = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;


namespace ZenvaNia.Classes
{
    /// <summary>
    /// This class provides logging of exceptions occurred.
    /// </summary>
    public class AppLog
    {

        /// <summary>
        /// Ends with a backslash so that exFile can be built by plain concatenation.
        /// </summary>
        public static string exDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\iFileTemp\";
        public static string exFile = exDir + @"ExceptionLog.txt";


        /// <summary>
        /// Append mode creates the file if it is missing and writes at its end, so earlier entries
        /// are kept. The using blocks flush and close the writer and stream after each entry.
        /// </summary>
        public static void AddtoExceptionLog(Exception ex)
        {

            if (!Directory.Exists(AppLog.exDir))
                Directory.CreateDirectory(AppLog.exDir);
            using (FileStream fs = new FileStream(exFile, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter m_streamWriter = new StreamWriter(fs))
                {
                    try
                    {


                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine(DateTime.Now);
                        m_streamWriter.WriteLine("Exception occurred in: '" + CommonData._PROJECTCONFIG.PackageName + "' Version : " + CommonData._PROJECTCONFIG.VersionNo);
                        m_streamWriter.WriteLine("Stacktrace : " + ex.StackTrace.ToString());

                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine();
                    }
                    catch
                    {
                        // Reached when the header line throws, for example if the project
                        // configuration is not loaded. The separator and time already written
                        // stay, and the stack trace follows.
                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine(DateTime.Now);
                        m_streamWriter.WriteLine("Stacktrace : " + ex.StackTrace.ToString());
                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine();
                    }
                }
            }

        }
        /// <summary>
        /// Writes the same block as the exception overload, with the caller's text placed after the
        /// "Stacktrace :" label.
        /// </summary>
        public static void AddtoExceptionLog(string customMessage)
        {

            if (!Directory.Exists(AppLog.exDir))
                Directory.CreateDirectory(AppLog.exDir);
            using (FileStream fs = new FileStream(exFile, FileMode.Append, FileAccess.Write))
            {
                using (StreamWriter m_streamWriter = new StreamWriter(fs))
                {
                    try
                    {


                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine(DateTime.Now);
                        m_streamWriter.WriteLine("Exception occurred in: '" + CommonData._PROJECTCONFIG.PackageName + "' Version : " + CommonData._PROJECTCONFIG.VersionNo);
                        m_streamWriter.WriteLine("Stacktrace : " + customMessage);
                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine();
                    }
                    catch
                    {
                        // Fallback used when the package and version line throws; writes the
                        // message without that line.
                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine(DateTime.Now);
                        m_streamWriter.WriteLine("Stacktrace : " + customMessage);
                        m_streamWriter.WriteLine("---------------------------------------------------------------------------");
                        m_streamWriter.WriteLine();
                    }
                }
            }

        }



        
    }
}
