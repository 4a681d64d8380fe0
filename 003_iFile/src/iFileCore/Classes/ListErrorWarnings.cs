using System.Collections.Generic;
using System.IO;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Reads the errors and warnings that the XBRL validator wrote as .csv files into the folder
    /// of a validated instance.
    /// </summary>
    public static class ListErrorWarnings
    {
        /// <summary>
        /// strPath is the instance document; every .csv file beside it is read the way the
        /// validation run reads them, against the instance data last generated.
        /// </summary>
        public static List<ErrorAndWarnings> ReturnErrors(string strPath)
        {
            List<string> csvFiles = new List<string>();
            foreach (FileInfo valOutPut in new DirectoryInfo(Path.GetDirectoryName(strPath)).GetFiles("*.csv"))
            {
                csvFiles.Add(valOutPut.FullName);
            }
            return FormulaError.ReturnErrorsFromCSV(csvFiles, strPath, GenDataInstance._insd);
        }
    }
}
