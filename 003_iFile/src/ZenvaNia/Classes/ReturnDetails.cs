/*
 * Reads group and return lists from the XML document that CommonData.GetXml returns for
 * "GroupDetails". Both readers walk the GroupReturnDetails root, then a container element, then
 * item elements, taking the Name and Code attributes. Each name is HTML-decoded and then passed
 * through PlaceHtmlEntities, which turns leftover numeric entities in the 128–255 range into
 * characters. Exceptions are swallowed: a reader returns whatever it built before the failure.
 * ReturnDetails is the plain record filled by the second reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using iFile.Classes;
using System.Web;

namespace ZenvaNia.Classes
{
    public class GroupDetails
    {
        private string m_GroupName;
        public string GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        private string m_GroupCode;
        public string GroupCode
        {
            get { return m_GroupCode; }
            set { m_GroupCode = value; }
        }

        /// <summary>
        /// Uses no instance state. On an XDocument, Elements matches only the root, so items are
        /// returned only when the root is named GroupReturnDetails. A missing Name or Code
        /// attribute throws NullReferenceException, which is caught, so the list ends at the last
        /// complete entry before it.
        /// </summary>
        public List<GroupDetails> GetGroupDetailsFromXML()
        {
            List<GroupDetails> rDetailsList = new List<GroupDetails>();
            try
            {
                XDocument ReturndetailsXml = CommonData.GetXml("GroupDetails");
                if (ReturndetailsXml != null)
                {
                    foreach (XElement xmainelt in ReturndetailsXml.Elements("GroupReturnDetails"))
                    {
                        foreach (XElement xelt in xmainelt.Elements("GroupDetails"))
                        {
                            foreach (XElement xelttag in xelt.Elements("Details"))
                            {
                                GroupDetails reportDetails = new GroupDetails();
                                // HtmlDecode runs first, so a doubly encoded name such as
                                // "&amp;#233;" becomes "&#233;" here, and PlaceHtmlEntities then
                                // turns that into 'é'.
                                string decodestr = HttpUtility.HtmlDecode(xelttag.Attribute("Name").Value);
                                reportDetails.GroupName = PlaceHtmlEntities(decodestr);
                                reportDetails.GroupCode = xelttag.Attribute("Code").Value;                                
                                rDetailsList.Add(reportDetails);
                            }
                        }
                    }
                }
                return rDetailsList;
            }
            catch
            {
                // Returns the partial list gathered before the exception rather than rethrowing.
                return rDetailsList;
            }
        }


        /// <summary>
        /// Same walk over the same document, but reading ReturnDetails containers and their Return
        /// items.
        /// </summary>
        public List<ReturnDetails> GetReturnDetailsFromXMLForGroup()
        {
            List<ReturnDetails> rDetailsList = new List<ReturnDetails>();
            try
            {
                XDocument ReturndetailsXml = CommonData.GetXml("GroupDetails");
                if (ReturndetailsXml != null)
                {
                    foreach (XElement xmainelt in ReturndetailsXml.Elements("GroupReturnDetails"))
                    {
                        foreach (XElement xelt in xmainelt.Elements("ReturnDetails"))
                        {
                            foreach (XElement xelttag in xelt.Elements("Return"))
                            {
                                ReturnDetails reportDetails = new ReturnDetails();
                                string decodestr = HttpUtility.HtmlDecode(xelttag.Attribute("Name").Value);
                                reportDetails.ReturnName = PlaceHtmlEntities(decodestr);
                                reportDetails.ReturnCode = xelttag.Attribute("Code").Value;                                
                                rDetailsList.Add(reportDetails);
                            }
                        }
                    }
                }
                return rDetailsList;
            }
            catch
            {
                return rDetailsList;
            }
        }


        /// <summary>
        /// For each "&amp;#", reads the text up to the next ';' as a number. int.TryParse sets
        /// theNumber to 0 on failure, overriding the initial 1. Only codes 128–255 are written back
        /// as a character, and every other entity, e.g. "&amp;#65;", is dropped entirely. A missing
        /// ';' runs past the end of the string, and a code outside the char range makes
        /// Convert.ToChar throw; both are caught and the text built so far is returned. A null
        /// input gives "".
        /// </summary>
        string PlaceHtmlEntities(string str)
        {
            StringBuilder builder = new StringBuilder();

            try
            {
                int length = str.Length;
                for (int i = 0; i < length; i++)
                {
                    // The i != length - 1 check keeps str[i + 1] inside the string when '&' is the
                    // last character.
                    if (str[i] == '&' && (i != (length - 1)) && str[i + 1] == '#')
                    {
                        string strNumber = string.Empty;

                        i += 2;
                        while (str[i] != ';')
                        {
                            strNumber = strNumber + str[i];
                            i++;
                        }

                        char ch;
                        int theNumber = 1;
                        int.TryParse(strNumber, out theNumber);
                        ch = Convert.ToChar(theNumber);                        

                        if ((theNumber > 127) && (theNumber < 256))
                        {
                            builder.Append(ch.ToString());                            
                        }
                    }
                    else
                    {
                        builder.Append(str[i]);
                    }
                }
            }
            catch
            {
            }
            
            return builder.ToString();
        }


        /// <summary>
        /// Each character with code 128–255 becomes "&amp;#N;", so 'é' (233) gives "&amp;#233;",
        /// while other characters are copied unchanged; a null input gives "".
        /// </summary>
        string ReplaceHtmlEntities(string str)
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                for (int i = 0; i < str.Length; i++)
                {
                    int iKey = str[i];
                    if ((iKey > 127) && (iKey < 256))
                        builder.Append("&#").Append(iKey).Append(";");
                    else
                        builder.Append(str[i]);
                }
            }
            catch
            {
            }
            return builder.ToString();
        }
    }

    public class ReturnDetails
    {
        private string m_ReturnName;
        public string ReturnName
        {
            get { return m_ReturnName; }
            set { m_ReturnName = value; }
        }

        /// <summary>
        /// ReturnCode is stored in this field despite the field's name.
        /// </summary>
        private string m_GroupCode;
        public string ReturnCode
        {
            get { return m_GroupCode; }
            set { m_GroupCode = value; }
        }
    }

}
