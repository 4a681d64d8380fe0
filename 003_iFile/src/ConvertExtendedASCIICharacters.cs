/*
 * Replaces characters above code 159 with replacement text looked up in one of two settings files,
 * one for "textblock" text and one for "label" text, and copies the other characters unchanged.
 * Static initializers build both file paths from CommonData.FolderSettingsPath and two appSettings
 * entries. Each call rereads the chosen file through readTextFileInString and keeps its working
 * data and result in static fields, which all instances share.
 */
using System;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Windows.Forms;
using System.IO;
using CommonData = iFile.iFileCore.Classes.CommonData;

namespace iFile
{
    public class ConvertExtendedASCIICharacters
    {
        /// <summary>
        /// Mapping file for the "textblock" context, with its entries separated by '|'.
        /// </summary>
        public static string spCharFile = CommonData.FolderSettingsPath + ConfigurationSettings.AppSettings["SpecialChars"];
        public static string fileContentInString = "";
        public static string[] strsplit;
        /// <summary>
        /// Mapping file for the "label" context, with its entries separated by '@'.
        /// </summary>
        public static string spASCIICharFile = CommonData.FolderSettingsPath + ConfigurationSettings.AppSettings["NewSpecialChars"];
        public static string getFileContentInString = "";
        public static string[] strSplitContext;
        /// <summary>
        /// Static and shared by all instances. If the file is missing or the context is unknown,
        /// an empty string is returned.
        /// </summary>
        public static string wholeString = "";
        /// <summary>
        /// The context is matched case-insensitively. Each character above 159 gets the replacement
        /// from its matching entry, or a single space when no entry matches. For example, with an
        /// entry é:e the input "Café" returns "Cafe", and without one it returns "Caf ".
        /// </summary>
        public string convertExtASCIIChar(string txtBlockOrLabel, string txtBlockOrLabelVal)
        {
            // Cleared first because the field is static; without this, a call whose file is
            // missing would return the previous call's result.
            wholeString = "";
            try
            {
                string context = "";
                string txtVal = "";
                context = txtBlockOrLabel; txtVal = txtBlockOrLabelVal;
                // A null context throws here and lands in the catch, so the user sees a message
                // and the call returns an empty string.
                switch (context.ToLower())
                {
                    case "textblock":
                        if (File.Exists(spCharFile))
                        {
                            fileContentInString = readTextFileInString(spCharFile);
                            // Each entry is the character, a ':' and its replacement. The text
                            // before the first ':' must be exactly that one character, so spaces
                            // or line breaks around the separators stop the entry matching, and
                            // only the text up to any second ':' is used.
                            strsplit = fileContentInString.Split('|');
                            string cellTxtValue = txtVal.ToString();
                            string returnChr = "";
                            StringBuilder sb = new StringBuilder();
                            bool flag = false;
                            foreach (char s in cellTxtValue.ToString())
                            {
                                if (((int)s) > 159)
                                {
                                    for (int i = 0; i < strsplit.Length; i++)
                                    {
                                        string getStr = "";
                                        getStr = strsplit[i].ToString();
                                        string[] splitStr = getStr.Split(':');
                                        // A matching entry that has no ':' makes splitStr[1]
                                        // throw, and the catch then ends the whole conversion with
                                        // an empty result.
                                        if (s.ToString().Equals(splitStr[0].ToString()))
                                        {
                                            flag = true;
                                            returnChr = s.ToString().Replace(s.ToString(), splitStr[1].ToString());
                                            // Only textblock replacements escape '&' to "&amp;";
                                            // label replacements are used exactly as written.
                                            returnChr = returnChr.Replace("&", "&amp;").ToString();
                                            break;
                                        }
                                    }
                                    if (!flag)
                                    {
                                        // An unmapped character becomes exactly one space, so the
                                        // output stays the same length as the input except where a
                                        // replacement is not one character long.
                                        returnChr = s.ToString().Replace(s.ToString(), " ");
                                    }
                                    flag = false;
                                }
                                else
                                {
                                    returnChr = s.ToString();
                                }
                                sb.Append(returnChr);
                            }
                            wholeString = sb.ToString();
                        }
                        break;
                    case "label":
                        if (File.Exists(spASCIICharFile))
                        {
                            getFileContentInString = readTextFileInString(spASCIICharFile);
                            strSplitContext = getFileContentInString.Split('@');
                            string cellTxtValue = txtVal;
                            string returnChr = "";
                            string returnStr = "";
                            StringBuilder sb = new StringBuilder();
                            bool flag = false;
                            foreach (char s in cellTxtValue.ToString())
                            {
                                if (((int)s) > 159)
                                {
                                    for (int i = 0; i < strSplitContext.Length; i++)
                                    {
                                        string getStr = "";
                                        getStr = strSplitContext[i].ToString();
                                        string[] splitStr = getStr.Split(':');
                                        if (s.ToString().Equals(splitStr[0].ToString()))
                                        {
                                            flag = true;
                                            returnChr = s.ToString().Replace(s.ToString(), splitStr[1].ToString());
                                            break;
                                        }
                                    }
                                    if (!flag)
                                    {
                                        returnChr = s.ToString().Replace(s.ToString(), " ");
                                    }
                                    flag = false;
                                }
                                else
                                {
                                    returnChr = s.ToString();
                                }
                                returnStr += returnChr.ToString();
                            }
                            wholeString = returnStr;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                // Errors are shown to the user rather than thrown, and an empty string is
                // returned.
                MessageBox.Show("convertExtASCIIChar() : " + exp.Message);
            }
            return wholeString;
        }
        /// <summary>
        /// Returns the whole file text, or an empty string after a message box if the file cannot
        /// be read. An empty text maps every character above 159 to a space, because no entry can
        /// then match.
        /// </summary>
        public string readTextFileInString(string fname)
        {
            string result = "";
            string fileNameWithPath = fname;
            try
            {
                TextReader tr = new StreamReader(fileNameWithPath);
                result = tr.ReadToEnd();
                tr.Close();
            }
            catch (Exception exp)
            {
                MessageBox.Show("readTextFileInString() : " + exp.Message);
            }
            return result;
        }
    }
}
