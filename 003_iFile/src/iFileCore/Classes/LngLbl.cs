/*
 * Translates sheet labels between English and the Arabic text used when the language is "ms",
 * backed by shared lists in CommonData that ReadSheetLabel and ReadAR2016SheetLabel fill from the
 * ArabicLabels and ArabicLabelsAR2016 XML documents. Get and GetAR2016 look a label up in those
 * lists. When nothing matches, they add an empty-Arabic placeholder to the list and append a Label
 * element, tagged with the calling type and method, to the XML file, saving it at its configured
 * path and in the user's application-data folder. Both therefore rely on the matching Read method
 * having run first. GetHorizontalAlignmentForLanguage mirrors Excel alignment for right-to-left
 * output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Web;
using TaxonomyLoader;
using System.Diagnostics;
using iFile.iFileCustom.Utility;
using System.Configuration;

namespace iFile.iFileCore.Classes
{
    class LngLbl
    {        
        /// <summary>
        /// Appends to CommonData.lstLangLabel without clearing it. Each Label element needs
        /// ValueEng and ValueArb, which are HTML-decoded so entities in the file compare equal to
        /// plain text passed to Get. Nothing happens when GetXml returns null or the root has no
        /// children.
        /// </summary>
        public static void ReadSheetLabel()
        {
            XDocument xdoc = CommonData.GetXml("ArabicLabels");
            if (xdoc != null && xdoc.Root.Elements().Count() > 0)
            {
                List<XElement> langLabels = xdoc.Root.Elements("Label").ToList();

                foreach (XElement item in langLabels)
                {


                    LanguageLabels obLbl = new LanguageLabels();
                    obLbl.EnglishLabel = HttpUtility.HtmlDecode(item.Attribute("ValueEng").Value);
                    obLbl.ArabicLabel = HttpUtility.HtmlDecode(item.Attribute("ValueArb").Value);
                    CommonData.lstLangLabel.Add(obLbl);
                }
            }
        }
      
        /// <summary>
        /// Works like ReadSheetLabel for the AR2016 list and also reads WorksheetName, PackageName
        /// and ReportName, which GetAR2016 uses as extra match keys; all five attributes must be
        /// present.
        /// </summary>
        public static void ReadAR2016SheetLabel()
        {
            XDocument xdoc = CommonData.GetXml("ArabicLabelsAR2016");
            if (xdoc != null && xdoc.Root.Elements().Count() > 0)
            {
                List<XElement> langLabels = xdoc.Root.Elements("Label").ToList();

                foreach (XElement item in langLabels)
                {
                    LanguageLabels obLbl = new LanguageLabels();
                    obLbl.EnglishLabel = HttpUtility.HtmlDecode(item.Attribute("ValueEng").Value);
                    obLbl.ArabicLabel = HttpUtility.HtmlDecode(item.Attribute("ValueArb").Value);
                    obLbl.WorksheetName = HttpUtility.HtmlDecode(item.Attribute("WorksheetName").Value);
                    obLbl.PackageName = HttpUtility.HtmlDecode(item.Attribute("PackageName").Value);
                    obLbl.ReportName = HttpUtility.HtmlDecode(item.Attribute("ReportName").Value);
                    CommonData.lstLangLabelAR2016.Add(obLbl);
                }
            }
        }
        /// <summary>
        /// For "ms", left and right swap and every other alignment, such as xlHAlignCenter, becomes
        /// left. "en" keeps the input, and any other language forces left. Example: "ms" with
        /// xlHAlignLeft returns xlHAlignRight.
        /// </summary>
        public static Microsoft.Office.Interop.Excel.XlHAlign GetHorizontalAlignmentForLanguage(Microsoft.Office.Interop.Excel.XlHAlign halign)
        {
            Microsoft.Office.Interop.Excel.XlHAlign alignment;
            if (TaxonomyManaging.language == "ms")
            {
                if (halign == Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft)
                {
                    alignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                }
                else if (halign == Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight)
                {
                    alignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                }
                else
                {
                    alignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                }
            }
            else if (TaxonomyManaging.language == "en")
            {
                alignment = halign;
            }
            else
            {
                alignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
            }
            return alignment;
        }

        public static string Get(string strLabel, string strLanguage)
        {
            // Null input comes back as null and whitespace-only input as an empty string. Other
            // input is trimmed for the return value, while the lookup below uses the untrimmed
            // text.
            string strRetUnLangText = strLabel?.Trim();
            LanguageLabels obLabel;
            XDocument xdoc;

            if(string.IsNullOrEmpty(strRetUnLangText))
               return strRetUnLangText;  
                
            // Real line breaks become a backslash followed by n before comparison, so
            // "Total\nAssets" with a real break is looked up as the escaped form.
            strLabel = strLabel.Replace("\n", "\\n");

            try
            {
                // Before ReadSheetLabel has filled the list, the label comes back untranslated,
                // with newlines escaped and without trimming.
                if (CommonData.lstLangLabel == null || CommonData.lstLangLabel.Count == 0)
                {
                    return strLabel;
                }

                if (strLanguage == "ms")
                {
                    // English to Arabic: the first exact, case-sensitive EnglishLabel match wins.
                    // An entry whose ArabicLabel is empty, such as a placeholder added below,
                    // leaves the trimmed input as the result.
                    obLabel = CommonData.lstLangLabel.Find(p => p.EnglishLabel == strLabel);
                    if (obLabel != null && !string.IsNullOrEmpty(obLabel.ArabicLabel))
                    {
                        strRetUnLangText = obLabel.ArabicLabel.Trim();
                    }
                    else if (obLabel == null)
                    {
                        // no match found
                        CommonData.lstLangLabel.Add(new LanguageLabels { EnglishLabel = strLabel, ArabicLabel = string.Empty });

                        // The placeholder added just above lets later calls with the same label
                        // find an entry and skip this file write for the rest of the session.
                        xdoc = CommonData.GetXml("ArabicLabels");
                        // The label is HTML-encoded before the duplicate check so it matches
                        // attribute text in the serialized root. The check searches the raw text
                        // of both ValueEng and ValueArb, so an exact occurrence in either stops
                        // the append.
                        strLabel = HttpUtility.HtmlEncode(strLabel);

                        string content = xdoc.Root.ToString();
                        if (!content.Contains("ValueEng=\"" + strLabel + "\"") && !content.Contains("ValueArb=\"" + strLabel + "\""))
                        {
                            // StackFrame(1) is the caller of Get; its declaring type and method
                            // name go into the Module attribute to record where the untranslated
                            // label came from.
                            StackFrame frame = new StackFrame(1);
                            System.Reflection.MethodBase method = frame.GetMethod();

                            XElement labelElement = XElement.Parse("<Label ValueEng=\""
                                                                    + CommonData.XmlEncode(strLabel) + "\" ValueArb=\""
                                                                    + string.Empty + "\" Module=\""
                                                                    + CommonData.XmlEncode(method.ReflectedType.Name) + " "
                                                                    + CommonData.XmlEncode( method.Name) + "\"/>");
                            xdoc.Root.Add(labelElement);

                            // Saves to the configured ArabicLabels path first, then writes a copy
                            // named CALDAVIO_iFile_Labels.xml in the roaming application-data
                            // folder.
                            xdoc.Save(CommonData.GetPath("ArabicLabels"));

                            // Copies changes to user vol 8.3.2
                            xdoc.Save(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\CALDAVIO_iFile_Labels.xml");
                        }

                    }
                }
                else
                {
                    // Arabic to English: a match on ArabicLabel returns the trimmed EnglishLabel.
                    // With no match, the same placeholder-and-file path as above runs, recording
                    // the input text as the English value with an empty Arabic value.
                    obLabel = CommonData.lstLangLabel.Find(p => p.ArabicLabel == strLabel);

                    if (obLabel != null)
                    {
                        strRetUnLangText = obLabel.EnglishLabel.Trim();
                    }
                    else if (obLabel == null || !string.IsNullOrEmpty(obLabel.ArabicLabel))
                    {
                        CommonData.lstLangLabel.Add(new LanguageLabels { EnglishLabel = strLabel, ArabicLabel = string.Empty });

                        xdoc = CommonData.GetXml("ArabicLabels");

                        strLabel = HttpUtility.HtmlEncode(strLabel);

                        string content = xdoc.Root.ToString();
                        if (!content.Contains("ValueEng=\"" + strLabel + "\"") && !content.Contains("ValueArb=\"" + strLabel + "\""))
                        {
                            StackFrame frame = new StackFrame(1);
                            System.Reflection.MethodBase method = frame.GetMethod();

                            XElement labelElement = XElement.Parse("<Label ValueEng=\""
                                                                    + CommonData.XmlEncode(strLabel) + "\" ValueArb=\""
                                                                    + string.Empty + "\" Module=\""
                                                                    + CommonData.XmlEncode(method.ReflectedType.Name) + " "
                                                                    + CommonData.XmlEncode( method.Name) + "\"/>");

                            xdoc.Root.Add(labelElement);
                            xdoc.Save(CommonData.GetPath("ArabicLabels"));

                            // Copies changes to user vol 8.3.2
                            xdoc.Save(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\CALDAVIO_iFile_Labels.xml");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures, including a file that cannot be saved, are logged with the trimmed
                // label and then rethrown to the caller.
                ApplicationLog.WriteLog(ex);
                ApplicationLog.WriteEvent("Msg " + strRetUnLangText);
                throw ex;
            }

            return strRetUnLangText;
        }

        /// <summary>
        /// The report name from the filing information joins the worksheet name and
        /// CommonData._PackageName as match keys. strLabel must not be null, since it is trimmed
        /// without a null check.
        /// </summary>
        public static string GetAR2016(string strLabel, string strLanguage,string wsName)
        {
            LanguageLabels obLabel;
            XDocument xdoc;
            string rptName = string.Empty;
            rptName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);
            string strRetUnLangText = strLabel.Trim();

            if (string.IsNullOrEmpty(strRetUnLangText))
                return strRetUnLangText;

            strLabel = strLabel.Replace("\n", "\\n");

            try
            {
                // With an empty AR2016 list, the escaped but untrimmed label is returned.
                if (CommonData.lstLangLabelAR2016 == null || CommonData.lstLangLabelAR2016.Count == 0)
                {
                    return strLabel;
                }
                // Unlike Get, both the lookup and the stored placeholder use the trimmed text.
                strLabel = strLabel.Trim();
                if (strLanguage == "ms")
                {
                    // A match needs all four keys equal, so the same English text on another
                    // worksheet, package or report gets its own entry.
                    obLabel = CommonData.lstLangLabelAR2016.Find(p => p.EnglishLabel == strLabel && p.WorksheetName == wsName && p.PackageName == CommonData._PackageName && p.ReportName == rptName);

                    // The FixedsheetTypedTotalAdded app setting must exist and parse as a boolean,
                    // or this throws. When it is false, the found entry is discarded, so every
                    // call takes the no-match path and returns the input untranslated.
                    bool sheetTypedTotalAdded = Convert.ToBoolean(ConfigurationManager.AppSettings["FixedsheetTypedTotalAdded"].ToString());
                    if (!sheetTypedTotalAdded)
                        obLabel = null;

                    if (obLabel != null && !string.IsNullOrEmpty(obLabel.ArabicLabel))
                    {
                        strRetUnLangText = obLabel.ArabicLabel.Trim();
                    }
                    else if (obLabel == null)
                    {
                        // no match found
                        CommonData.lstLangLabelAR2016.Add(new LanguageLabels { EnglishLabel = strLabel, ArabicLabel = string.Empty, WorksheetName = wsName, PackageName = CommonData._PackageName, ReportName = rptName });

                        // No check for an existing element happens here, so each call that reaches
                        // this path appends a new Label element. The in-memory placeholder only
                        // prevents repeats while FixedsheetTypedTotalAdded is true.
                        xdoc = CommonData.GetXml("ArabicLabelsAR2016");
                        strLabel = HttpUtility.HtmlEncode(strLabel);

                        StackFrame frame = new StackFrame(1);
                        System.Reflection.MethodBase method = frame.GetMethod();

                        // WorksheetName, PackageName and ReportName pass through
                        // SecurityElement.Escape, so characters such as & or quotes in them keep
                        // the built XML parseable.
                        XElement labelElement = XElement.Parse("<Label ValueEng=\""
                                                                + CommonData.XmlEncode(strLabel) + "\" ValueArb=\""
                                                                + string.Empty + "\" Module=\""
                                                                + CommonData.XmlEncode(method.ReflectedType.Name) + " "
                                                                + CommonData.XmlEncode(method.Name) + "\" WorksheetName=\"" + System.Security.SecurityElement.Escape(wsName)
                                                                + "\" PackageName=\"" + System.Security.SecurityElement.Escape(CommonData._PackageName) + "\" ReportName=\"" + System.Security.SecurityElement.Escape(rptName) + "\" />");
                        xdoc.Root.Add(labelElement);

                        // The application-data copy has the same file name as Get's copy, so
                        // whichever method saves last determines its contents.
                        xdoc.Save(CommonData.GetPath("ArabicLabelsAR2016"));

                        // Copies changes to user vol 8.3.2
                        xdoc.Save(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\CALDAVIO_iFile_Labels.xml");

                    }
                }
                else
                {
                    // Arabic to English with the same four-key match and the same setting
                    // override. The placeholder again stores the input text as the English value.
                    obLabel = CommonData.lstLangLabelAR2016.Find(p => p.ArabicLabel == strLabel && p.WorksheetName == wsName && p.PackageName == CommonData._PackageName && p.ReportName == rptName);
                    bool sheetTypedTotalAdded = Convert.ToBoolean(ConfigurationManager.AppSettings["FixedsheetTypedTotalAdded"].ToString());
                    if (!sheetTypedTotalAdded)
                        obLabel = null;

                    if (obLabel != null)
                    {
                        strRetUnLangText = obLabel.EnglishLabel.Trim();
                    }
                    else if (obLabel == null || !string.IsNullOrEmpty(obLabel.ArabicLabel))
                    {
                        CommonData.lstLangLabelAR2016.Add(new LanguageLabels { EnglishLabel = strLabel, ArabicLabel = string.Empty, WorksheetName = wsName, PackageName = CommonData._PackageName, ReportName = rptName });

                        xdoc = CommonData.GetXml("ArabicLabelsAR2016");

                        strLabel = HttpUtility.HtmlEncode(strLabel);

                        StackFrame frame = new StackFrame(1);
                        System.Reflection.MethodBase method = frame.GetMethod();

                        XElement labelElement = XElement.Parse("<Label ValueEng=\""
                                                                + CommonData.XmlEncode(strLabel) + "\" ValueArb=\""
                                                                + string.Empty + "\" Module=\""
                                                                + CommonData.XmlEncode(method.ReflectedType.Name) + " "
                                                                + CommonData.XmlEncode(method.Name) + "\" WorksheetName=\"" + System.Security.SecurityElement.Escape(wsName)
                                                                + "\" PackageName=\"" + System.Security.SecurityElement.Escape(CommonData._PackageName) + "\" ReportName=\"" + System.Security.SecurityElement.Escape(rptName) + "\"/>");

                        xdoc.Root.Add(labelElement);
                        xdoc.Save(CommonData.GetPath("ArabicLabelsAR2016"));

                        // Copies changes to user vol 8.3.2
                        xdoc.Save(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\CALDAVIO_iFile_Labels.xml");
                    }
                }

            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                ApplicationLog.WriteEvent("Msg " + strRetUnLangText);
                throw ex;
            }

            return strRetUnLangText;
        }
        /// <summary>
        /// Always returns false; none of its parameters are read.
        /// </summary>
        public static bool ContainsEnglishLabel(string xdocStr, string strlabel, string worksheetName,string PackageName,string reportName)
        {
            bool Result = false;
            return Result;
        }
       
      /// <summary>
      /// Get Extended Link title
      /// </summary>
        public static string GetExtendedLinkTittle(string  strText)
        {
            LabelDescripttion searchList;
            try
            {
                // Depends on CommonData._ToolLanguage, not on a parameter: for "ms", an Arabic
                // extended-link title found in _LABELDESC is replaced by its English label.
                // Otherwise, or when nothing matches, the text comes back unchanged.
                if (CommonData._ToolLanguage == "ms")
                {
                    searchList = CommonData._LABELDESC.Find(p => p.ArLabel == strText);

                if (searchList != null)
                {
                    
                    strText = searchList.EngLabel;

                    

                }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return  strText;
        }

              
    }

    /// <summary>
    /// One translation entry. Get uses only the two label properties, while GetAR2016 also matches
    /// on worksheet, package and report name.
    /// </summary>
    public class LanguageLabels
    {
        public string EnglishLabel { get; set; }
        public string ArabicLabel { get; set; }
        public string WorksheetName { get; set; }
        public string PackageName { get; set; }
        public string ReportName { get; set; }
    }
}
