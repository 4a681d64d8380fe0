/*
 * Translates labels and sheet names for Arabic display and flips horizontal alignment to match.
 * ReadLabels must run first: it creates the resource manager that Get reads and fills the
 * sheet-name map from Sht.txt in the settings folder. Every method checks
 * TaxonomyManaging.language, and only "ar" turns on the label and sheet-name mapping; for other
 * languages those methods return their input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using TaxonomyLoader;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Classes;

namespace iFile.Classes
{
    internal class LngLbl
    {
        public static ResourceManager Rm = null;
        /// <summary>
        /// Maps each sheet name to its Arabic label and is filled by ReadSheetLabel. It stays empty
        /// until ReadLabels runs, so earlier lookups fall back to the name they were given.
        /// </summary>
        static Dictionary<string, string> ShtLabs = new Dictionary<string, string>();
        public static void ReadLabels()
        {
            Rm = new ResourceManager(typeof(MessageResource));
            ReadSheetLabel();
        }

        /// <summary>
        /// Under "ar", looks the label up in the resources, retries with a trimmed key, and pads
        /// any hit with spaces. A miss is recorded in LabelsNotFound.txt and the original string is
        /// returned. Rm must already be set, or this throws under "ar".
        /// </summary>
        public static string Get(string orgStr)
        {
            if (TaxonomyManaging.language == "ar")
            {
                string translataedLng = Rm.GetString(orgStr);
              
                
                if (translataedLng == null || translataedLng == "")
                {
                    // check whether the key exists after trim
                    //   this ma happen if label read from input file contains space in between
                    string trimmedval = orgStr.Trim();
                    translataedLng = Rm.GetString(trimmedval);
                }
                
                // The key is appended to the file only if it is not already listed. A failed write
                // is ignored, so the label still falls back to orgStr.
                if (translataedLng == null || translataedLng == "")
                {
                    // write unmatched label to a file for later addition
                    string filename = System.IO.Path.Combine(iFile.Classes.CommonData.FolderSettingsPath, "LabelsNotFound.txt");
                    List<string> lst = new List<string>();
                    if (System.IO.File.Exists(filename))
                    {
                        string[] lines = System.IO.File.ReadAllLines(filename);
                        lst = lines.ToList();
                    }

                    if (!lst.Contains(orgStr))
                    {
                        if (lst != null)
                        {
                            lst.Add(orgStr);   
                        }
                        try
                        {
                            System.IO.File.WriteAllLines(filename, lst.ToArray());
                        }
                        catch { }
                    }
                }
                else
                {
                    if (translataedLng != null)
                    {
                        // Pads the translation so it stands apart from neighbouring text: "Total"
                        // becomes " Total ", while a translation ending in "[" gets no trailing
                        // space.
                        if (!translataedLng.StartsWith(" "))
                            translataedLng = " " + translataedLng;
                        
                        if (!translataedLng.EndsWith("[") && !translataedLng.EndsWith(" "))
                            translataedLng = translataedLng + " ";
                    }
                    return translataedLng;
                }
            }
            return orgStr;
        }

        /// <summary>
        /// Under "ar", swaps left and right, and every other alignment falls through to left. Any
        /// language other than "ar" or "en" also gives left; for example, center under "fr" returns
        /// left.
        /// </summary>
        public static XlHAlign GetHorizontalAlignmentForLanguage(XlHAlign halign)
        {
            if (TaxonomyManaging.language == "ar")
            {
                if(halign == XlHAlign.xlHAlignRight)
                    return XlHAlign.xlHAlignLeft;
                else if (halign == XlHAlign.xlHAlignLeft)
                    return XlHAlign.xlHAlignRight;
            }
            else if (TaxonomyManaging.language == "en")
            {
                return halign;
            }
            return XlHAlign.xlHAlignLeft;
        }

        private static void ReadSheetLabel()
        {
            string[] arr = System.IO.File.ReadAllLines(CommonData.FolderSettingsPath + "\\Sht.txt");
            foreach (string line in arr)
            {
                string[] arrLine = System.Text.RegularExpressions.Regex.Split(line, ":::");
                // Each line must hold a key and a label separated by ":::", for example
                // "Sheet1:::label". A line without the separator, or a repeated key, throws, so
                // this may run only once per process.
                ShtLabs.Add(arrLine[0], arrLine[1]);
            }
        }

        /// <summary>
        /// A name with no entry raises KeyNotFoundException, which is caught so the given name
        /// comes back.
        /// </summary>
        public static string GetSheetNameInAr(string shtnam)
        {
            if (TaxonomyManaging.language == "ar")
            {

                try
                {
                    return ShtLabs[shtnam];
                }
                catch { }
            }

            return shtnam;
        }

        /// <summary>
        /// Reverse lookup by a linear scan of the map: the first key whose label matches wins, and
        /// an unmatched name comes back as given.
        /// </summary>
        public static string GetSheetNameFromAr(string shtnam)
        {
            if (TaxonomyManaging.language == "ar")
            {
                foreach (string itm in ShtLabs.Keys)
                {
                    if (ShtLabs[itm] == shtnam)
                        return itm;
                }
            }

            return shtnam;
        }
    }
}
