/*
 * Loads small name/value lists from three XML sources and also defines CategoryInfo, a holder of
 * four string properties with no logic. One reader parses a fixed temp file under the user's
 * application-data folder and takes each root child's element name and text. The other two first
 * call a StartUpMetaData read method, then parse the XML string it exposes, taking each root
 * child's attributes. A missing file or a null string gives an empty list. Load, parse and
 * attribute errors are rethrown unchanged to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using iFile.Project.FormA;
using System.IO;

namespace iFile.Classes
{
    /// <summary>
    /// The four properties are independent plain strings with no validation, so IsLLC and IsBranch
    /// hold text rather than booleans and callers compare their contents.
    /// </summary>
    public class CategoryInfo
    {
        string _pkgSolo;
        public string Solo
        {
            get { return _pkgSolo; }
            set { _pkgSolo = value; }
        }
        string _pkgIsllc;
        public string IsLLC
        {
            get { return _pkgIsllc; }
            set { _pkgIsllc = value; }
        }
        string _pkgLicenceType;
        public string LicenceType
        {
            get { return _pkgLicenceType; }
            set { _pkgLicenceType = value; }
        }
        string _pkgIsBranch;
        public string IsBranch
        {
            get { return _pkgIsBranch; }
            set { _pkgIsBranch = value; }
        }
    }

    /// <summary>
    /// Each instance is one name/value pair taken from a direct child of the temp file's root
    /// element.
    /// </summary>
    public class FilingInfoXmlDetails
    {
        string name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        string value;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Gets the filing info XML details.
        /// </summary>
        /// <returns></returns>
        public static List<FilingInfoXmlDetails> GetFilingInfoXMLDetails()
        {
            try
            {
                // The path is built by string concatenation with backslash separators, so the
                // folder and the file name are fixed under ApplicationData.
                string folderpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\iFileTemp\\";
                string filePath = folderpath + "FilingInfoTemp.xml";

                // A missing file returns an empty list instead of throwing, so callers can iterate
                // the result without a null check.
                if (File.Exists(filePath))
                {
                    var xdoc = XDocument.Load(filePath);
                    // Only direct children of the root are read, not nested ones. XName.ToString
                    // gives "{namespace}local" for namespaced elements, and Value joins all
                    // descendant text; for example <Root><EntityType>LLC</EntityType></Root>
                    // yields Name "EntityType" and Value "LLC".
                    List<XElement> elelist = xdoc.Root.Elements().Select(xele => xele).ToList<XElement>();
                    List<FilingInfoXmlDetails> listFilingInfo = new List<FilingInfoXmlDetails>();
                    foreach (XElement ele in elelist)
                    {
                        listFilingInfo.Add(
                            new FilingInfoXmlDetails()
                            {
                                Name = ele.Name.ToString(),
                                Value = ele.Value
                            }
                            );
                    }
                    return listFilingInfo;
                }
                else
                {
                    return new List<FilingInfoXmlDetails>();
                }
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack, so a malformed
                // file reaches the caller as the XmlException from Load.
                throw;
            }
        }
    }

    /// <summary>
    /// Each instance is one question and its answer, read from attributes of the scoping-question
    /// XML held by StartUpMetaData.
    /// </summary>
    public class ScopingQuestionXmlDetails
    {
        string name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        string value;

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Gets the scoping questions XML details.
        /// </summary>
        /// <returns></returns>
        public static List<ScopingQuestionXmlDetails> GetScopingQuestionXMLDetails()
        {
            try
            {
                // To Select only from last Changed Document.
                StartUpMetaData obj = new StartUpMetaData();
                // ReadScopingQuestionDetails must run before ScopingQuestion is checked, because
                // the string is read from the same object straight after the call.
                obj.ReadScopingQuestionDetails();
                // Only null short-circuits here; an empty but non-null string goes on to
                // XDocument.Parse, which throws.
                if (obj.ScopingQuestion == null)
                {
                    return new List<ScopingQuestionXmlDetails>();
                }
                else
                {
                    var xdoc = XDocument.Parse(obj.ScopingQuestion);

                    // Every child element needs both a "question" and a "value" attribute; a
                    // missing one makes Attribute return null and the .Value access throw. Both
                    // values are trimmed, so <q question=" Is it solo? " value="Yes "/> gives Name
                    // "Is it solo?" and Value "Yes".
                    List<XElement> elelist = xdoc.Root.Elements().Select(xele => xele).ToList<XElement>();
                    List<ScopingQuestionXmlDetails> listFilingInfo = new List<ScopingQuestionXmlDetails>();
                    foreach (XElement ele in elelist)
                    {
                        listFilingInfo.Add(
                            new ScopingQuestionXmlDetails()
                            {
                                Name = ele.Attribute("question").Value.ToString().Trim(),
                                Value = ele.Attribute("value").Value.ToString().Trim()
                            }
                            );
                    }
                    return listFilingInfo;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Unlike the other two readers, GetScopingSheetXmlDetails is an instance method, so a caller
    /// must create an object before using it.
    /// </summary>
    public class ScopingSheetXmlDetail
    {
        string name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        string value;
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Gets the scoping sheets XML details.
        /// </summary>
        /// <returns></returns>
        public List<ScopingSheetXmlDetail> GetScopingSheetXmlDetails()
        {
            try
            {
                // To Select only from last Changed Document.
                StartUpMetaData obj = new StartUpMetaData();
                // ReadSubmitedSheetDetails must run first, since SubmittedSheets is read from the
                // same object right after.
                obj.ReadSubmitedSheetDetails();
                if (obj.SubmittedSheets == null)
                {
                    return new List<ScopingSheetXmlDetail>();
                }
                else
                {
                    var xdoc = XDocument.Parse(obj.SubmittedSheets);

                    // Children are read through their "name" and "value" attributes, and these are
                    // not trimmed, unlike in the scoping-question reader.
                    List<XElement> elelist = xdoc.Root.Elements().Select(xele => xele).ToList<XElement>();
                    List<ScopingSheetXmlDetail> listFilingInfo = new List<ScopingSheetXmlDetail>();
                    foreach (XElement ele in elelist)
                    {
                        listFilingInfo.Add(
                            new ScopingSheetXmlDetail()
                            {
                                Name = ele.Attribute("name").Value.ToString(),
                                Value = ele.Attribute("value").Value.ToString()
                            }
                            );
                    }

                    return listFilingInfo;


                }
            }
            catch (Exception ex)
            {
                // Rethrows unchanged, so parse errors and missing-attribute errors from the loop
                // reach the caller.
                throw;
            }
        }
    }
}
