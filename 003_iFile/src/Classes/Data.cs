/*
 * Builds lists for a scoping wizard and its comboboxes from two sources: XML documents got through
 * CommonData.GetXml or loaded from a file under iFileConstants.Root_Dir, and the taxonomy held in
 * the static TaxonomyManaging._DTS. The taxonomy-based methods scan _DTS for definition linkbases
 * with a given file name, then use a fresh TaxonomyManaging instance to look up each element's
 * type and standard label. The XML-based methods filter elements by attribute values and copy
 * attributes into new objects. Each method builds and returns a new list or dictionary, and
 * nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TaxonomyLoader;
using System.Windows.Forms;
namespace iFile.Classes
{
    /// <summary>
    /// This class is used for data handling of load scoping wizard
    /// </summary>
    public class LoadScoping
    {
        public string Question { get; set; }
        public string ElementId { get; set; }
        public string DataType { get; set; }

        #region "Class Methods"
        /// <summary>
        /// This code loads the LoadScoping xml and returns the question elements in it
        /// as objects.
        /// </summary>
        /// <returns></returns>
        public static List<LoadScoping> GetScopingDetails()
        {
            XDocument xDoc = CommonData.GetXml("LoadScoping");

            // Only direct children of the root named "Element" are read, so elements nested deeper
            // are ignored.
            var iquestions = (from xele in xDoc.Root.Elements("Element")
                              select xele).ToList();

            List<LoadScoping> lstElements = new List<LoadScoping>();

            foreach (XElement xele in iquestions)
            {
                LoadScoping inp = new LoadScoping();
                // XElement.Attribute returns null when an attribute is missing, so an element
                // lacking Question, ElementId or DataType makes .Value throw and no list is
                // returned.
                inp.Question = xele.Attribute("Question").Value;
                inp.ElementId = xele.Attribute("ElementId").Value;
                inp.DataType = xele.Attribute("DataType").Value;
                lstElements.Add(inp);
            }
            return lstElements;
        }

        public static List<LoadScoping> getscopingfromtaxonomy()
        {
            List<LoadScoping> lsc = new List<LoadScoping>();

            // Linkbases are read from the static _DTS, while element and label lookups go through
            // this instance.
            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();

            foreach (DefinitionLinkbase defLink in TaxonomyManaging._DTS.DefinitionLinkbases)
            {
                // Only the linkbase whose FileName equals the filing-question constant is used; an
                // exact, case-sensitive string match is needed.
                if (defLink.FileName == iFileConstants.DefinationlinkbaseforFilingQuestion)
                {
                    List<DefinitionLink> listDefinitionLinks = defLink.DefinitionLinks;
                    LoadScoping LoadS = null;


                    if (listDefinitionLinks != null)
                    {
                        // Only the first definition link, its first arc and that arc's first child
                        // are followed; the questions are that child's children, in their stored
                        // order.
                        List<DefinitionArc> lstarc = listDefinitionLinks[0].DefArcs[0].Children[0].Children;

                        foreach (DefinitionArc inp in lstarc)
                        {                          
                      
                          // Each ToHref must contain '#', because the text after it is taken as
                          // the element id; a href without '#' makes index 1 fall outside the
                          // split array.
                          XsdElement xelm= tm.GetXsdElementById(inp.ToHref.Split('#')[1]);
                          // The label comes from the standard XBRL label role, not from any other
                          // label role.
                          string labelValue = tm.GetLabelValue(inp.ToHref, "http://www.xbrl.org/2003/role/label");

                            LoadS = new LoadScoping();
                            
                            // DataType is the text after the last colon of the element type: for
                            // "xbrli:stringItemType" the colon is at index 5, so startInd is 6,
                            // length is 20 - 6 = 14 and the result is "stringItemType"; with no
                            // colon LastIndexOf gives -1, startInd becomes 0 and the whole type is
                            // kept.
                            int startInd = xelm.Type.LastIndexOf(':')+1;
                            int length = xelm.Type.Length - startInd;

                            LoadS.DataType = xelm.Type.Substring(startInd, length);
                            // ElementId holds the full href, file part included, not only the id
                            // after '#'.
                            LoadS.ElementId = inp.ToHref;
                            LoadS.Question = labelValue;

                            lsc.Add(LoadS);
                        }
                    }
                }
            }


            return lsc;
        }
        



        #endregion
    }

    #region ScopingQuestion

    public class ScopingQuestion
    {
        public string ScopingQst { get; set; }
        public string ElementID { get; set; }
        public string Datatype { get; set; }

                #region Class Methods

            /// <summary>
            /// This function is used for taking question from taxonomy.
            /// </summary>
            /// <returns></returns>
        public static List<ScopingQuestion> getscopingfromtaxonomy()
        {
            // One list gathers questions from both the CAR and the SUP scoping linkbases, in the
            // order the linkbases appear in _DTS.
            List<ScopingQuestion> lsc = new List<ScopingQuestion>();

            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyLoader.TaxonomyManaging();

            foreach (DefinitionLinkbase defLink in TaxonomyManaging._DTS.DefinitionLinkbases)
            {
                if (defLink.FileName == iFileConstants.CARScopingQstDefinationlinkbase)
                {
                    List<DefinitionLink> listDefinitionLinks = defLink.DefinitionLinks;
                    ScopingQuestion objScopingQuestion = null;


                    if (listDefinitionLinks != null)
                    {
                        // As in LoadScoping, only the first link, its first arc and that arc's
                        // first child are walked.
                        List<DefinitionArc> lstarc = listDefinitionLinks[0].DefArcs[0].Children[0].Children;

                        foreach (DefinitionArc inp in lstarc)
                        {
                            XsdElement xelm = tm.GetXsdElementById(inp.ToHref.Split('#')[1]);
                            string labelValue = tm.GetLabelValue(inp.ToHref, "http://www.xbrl.org/2003/role/label");

                            objScopingQuestion = new ScopingQuestion();

                            // Same derivation as in LoadScoping: "xbrli:stringItemType" gives
                            // "stringItemType".
                            int startInd = xelm.Type.LastIndexOf(':') + 1;
                            int length = xelm.Type.Length - startInd;

                            objScopingQuestion.Datatype = xelm.Type.Substring(startInd, length);
                            objScopingQuestion.ElementID = inp.ToHref;
                            objScopingQuestion.ScopingQst = labelValue;
                            lsc.Add(objScopingQuestion);
                        }
                    }
                }
                else if (defLink.FileName == iFileConstants.SUPScopingQstDefinationLinkbase)
                {
                    // This branch matches the CAR branch step for step, so SUP questions are
                    // appended to the same list after any questions already added.
                    List<DefinitionLink> listDefinitionLinks = defLink.DefinitionLinks;
                    ScopingQuestion objScopingQuestion = null;


                    if (listDefinitionLinks != null)
                    {
                        List<DefinitionArc> lstarc = listDefinitionLinks[0].DefArcs[0].Children[0].Children;

                        foreach (DefinitionArc inp in lstarc)
                        {
                            XsdElement xelm = tm.GetXsdElementById(inp.ToHref.Split('#')[1]);
                            string labelValue = tm.GetLabelValue(inp.ToHref, "http://www.xbrl.org/2003/role/label");

                            objScopingQuestion = new ScopingQuestion();

                            int startInd = xelm.Type.LastIndexOf(':') + 1;
                            int length = xelm.Type.Length - startInd;

                            objScopingQuestion.Datatype = xelm.Type.Substring(startInd, length);
                            objScopingQuestion.ElementID = inp.ToHref;
                            objScopingQuestion.ScopingQst = labelValue;
                            lsc.Add(objScopingQuestion);
                        }
                    }
                }
            }
            return lsc;
        }

        #endregion
            }

    #endregion


    /// <summary>
    /// This class is used for binding values in combobox.
    /// </summary>
    public class LoadChildElements
    {
        /// <summary>
        /// The text bound to the combobox; the other properties are filled only by the methods that
        /// need them.
        /// </summary>
        public string value { get; set; }
        public string Description { get; set; }
        public string Frequency { get; set; }//for form Frequency
        public string Departments { get; set; }//for Departments list
        #region "Class Methods"

        /// <summary>
        /// This code is to get the child elements of the scoping wizards nodes based on child elements
        /// attribute "value" and the return object will be stored in a xelement object.
        /// </summary>
        /// <returns></returns>
        public static List<LoadChildElements> GetChildDetails(string SheetId,string typeofSubmission)
        {
            
            // Options come from the same LoadScoping XML used by LoadScoping.GetScopingDetails.
            XDocument xDoc = CommonData.GetXml("LoadScoping");
            

            // Every ChildElement below the root's children is matched by its parent's ElementId,
            // so a parent without that attribute throws while the query runs.
            var childs = (from xele in xDoc.Root.Elements().Descendants("ChildElement")
                          where xele.Parent.Attribute("ElementId").Value == SheetId.ToString()
                          select xele).ToList();

            List<LoadChildElements> lstElements = new List<LoadChildElements>();

            foreach (XElement xele in childs)
            {
                
                // A null or empty typeofSubmission returns every child; otherwise only children
                // whose TypeofSubmission matches exactly are kept.
                if (typeofSubmission != string.Empty && typeofSubmission != null)
                {
                    // When filtering, each child must carry a TypeofSubmission attribute, or
                    // .Value throws.
                    if (xele.Attribute("TypeofSubmission").Value == typeofSubmission)
                    {
                        lstElements.Add(new LoadChildElements { value = xele.Attribute("value").Value});
                    }
                }
                else
                {
                    lstElements.Add(new LoadChildElements { value = xele.Attribute("value").Value});
                }
              
            }
            return lstElements;
        }


        public static List<LoadChildElements> getComplexTypeValues(string trname, string enumType) 
        {
            List<LoadChildElements> lstElements = new List<LoadChildElements>();
            TaxonomyLoader.TaxonomyManaging tm = new TaxonomyManaging();

           // The complex type is looked up before enumType is checked, so the lookup also runs for
           // booleanItemType, where its result is not used.
           ComplexTypeSimpleContent cplsp= tm.GetComplexTypeForElementByDataType(trname,enumType);

           // booleanItemType always yields the fixed pair "Yes" then "No"; a type that matches
           // none of the three cases yields an empty list.
           if (enumType.Equals("booleanItemType"))
           {
               lstElements.Add(new LoadChildElements { value = "Yes" });
               lstElements.Add(new LoadChildElements { value = "No" });
           }

           else if(enumType.StartsWith("TY"))
           {
            // Types whose names start with "TY" list each restriction enumeration, trimmed, in
            // their stored order.
            foreach (string str in cplsp.Restriction.Enumerations)
            {
                lstElements.Add(new LoadChildElements { value = str.ToString().Trim() });
            }
           }

           else if(enumType.StartsWith("O"))
           {
               // Types whose names start with "O" yield exactly two entries: the restriction
               // length and then the pattern, both as text.
               lstElements.Add(new LoadChildElements { value = cplsp.Restriction.Length.ToString().Trim() });
               lstElements.Add(new LoadChildElements { value = cplsp.Restriction.Pattern.ToString().Trim() });
           }
           return lstElements;
        }

      
        /// <summary>
        /// formlist must be a List&lt;FormVersiondetails&gt;, or the cast throws
        /// InvalidCastException; "form" selects form names and any other detailtype selects form
        /// codes.
        /// </summary>
        public static  List<LoadChildElements> getFormDetails(Object formlist, string detailtype)
        {
            List<LoadChildElements> lstElements = new List<LoadChildElements>();

           if (detailtype =="form")
           {
                      var iquestions =
                          from f in (List<ZenvaNia.Classes.FormVersiondetails>)formlist
                          select f.formName.ToString();
                      foreach (string f in iquestions)
                      {
                          string frm = f;
                          lstElements.Add(new LoadChildElements { value = frm.ToString().Trim() });
                      }
           }
           else
           {
                      var iquestions =
                          from f in (List<ZenvaNia.Classes.FormVersiondetails>)formlist
                          select f.formCode.ToString();
                      foreach (string f in iquestions)
                      {
                          string frm = f;
                          lstElements.Add(new LoadChildElements { value = frm.ToString().Trim() });
                      }
           }




           // Both names refer to the same list; no copy is made.
           List<LoadChildElements> lstElements1 = lstElements;
            return lstElements1;
        }


        public List<LoadChildElements> getCurrency(string formName)
        {
          List<LoadChildElements> lstElements = new List<LoadChildElements>();
            // getFrequencyDetails reads the same FormWiseCurrency XML.
            XDocument xDoc = CommonData.GetXml("FormWiseCurrency");
            // The form name is matched while ignoring case but not spaces, and Descendants returns
            // every element nested under a matching Form, each of which must carry label and
            // Description.
            var childs = (from xele in xDoc.Root.Elements("Form")
                          where xele.Attribute("Name").Value.ToUpper() == formName.ToUpper()
                          select xele).Descendants().ToList();
           
            foreach (XElement xele in childs)
            {
                lstElements.Add(new LoadChildElements { value = xele.Attribute("label").Value, Description = xele.Attribute("Description").Value });
            }   

            // When nothing matches, a single blank entry is returned, so the caller always gets at
            // least one item.
            if (lstElements.Count == 0)
            {
                lstElements.Add(new LoadChildElements { value = "", Description = "" });
            }

            return lstElements;
        }

        public List<LoadChildElements> getFrequencyDetails(string formName)
        {
            List<LoadChildElements> lstElements = new List<LoadChildElements>();
            XDocument xDoc = CommonData.GetXml("FormWiseCurrency");
            // Unlike getCurrency, names here are trimmed but compared with case, and every
            // matching Form adds its own Frequency entry, so duplicate Form names give several
            // entries.
            var childs = (from xele in xDoc.Descendants("Form")
                          select xele).ToList();

            foreach(XElement xele in childs)
            {
                if (xele.Attribute("Name").Value.Trim() == formName.Trim())
                {
                    lstElements.Add(new LoadChildElements { Frequency = xele.Attribute("Frequency").Value });
                }
            }


            return lstElements;
        }

        /// <summary>
        /// Holds one question's text, value, ID and type; it is used as the dictionary value in
        /// getScopingQuestion.
        /// </summary>
        public class ScopingQst
        {
            public string Question { get; set; }
            public string Value { get; set; }
            public string ID { get; set; }
            public string Type { get; set; }
            

        }

        public Dictionary<LoadChildElements, ScopingQst> getScopingQuestion(string returnName)
        {
            Dictionary<LoadChildElements, ScopingQst>  dictScopingQues= new Dictionary<LoadChildElements, ScopingQst>();
            try
            {
                // The XML is loaded directly from a file under Root_Dir, not through
                // CommonData.GetXml.
                XDocument xDoc = XDocument.Load(iFileConstants.Root_Dir + "\\LoadScoping.xml");

                var dict1 = (from xele in xDoc.Root.Descendants("SQuestion")
                             select xele).ToList();

                // Return elements are matched by name while ignoring case and outer spaces, and
                // all their descendants, nested ones included, are walked by the loop below.
                var dict2 = (from xele in dict1.Descendants("Return")
                             where xele.Attribute("Name").Value.ToUpper().Trim() == returnName.ToUpper().Trim()
                             select xele).Descendants().ToList();
              

                foreach (XElement xele in dict2)
                {
                    try
                    {
                        // A question that is not stringItemType adds one entry for each descendant
                        // option, and each entry pairs that option's value with a new ScopingQst;
                        // a stringItemType question adds one entry with an empty value.
                        if (xele.Attribute("type").Value.Trim().ToString() != "stringItemType")
                        {
                            foreach (XElement des in xele.Descendants())
                            {
                                // Every key is a new LoadChildElements, and the class does not
                                // override Equals, so keys compare by reference and never collide,
                                // even when option values repeat.
                                dictScopingQues.Add(new LoadChildElements { value = des.Attribute("value").Value.Trim().ToString() }, new ScopingQst { Question = xele.Attribute("question").Value.Trim().ToString(), Value = xele.Attribute("value").Value.Trim().ToString(), ID = xele.Attribute("ID").Value.Trim().ToString(), Type = xele.Attribute("type").Value.Trim().ToString() });
                            }
                        }
                        else
                        {
                            dictScopingQues.Add(new LoadChildElements { value = string.Empty }, new ScopingQst { Question = xele.Attribute("question").Value.Trim().ToString(), Value = xele.Attribute("value").Value.Trim().ToString(), ID = xele.Attribute("ID").Value.Trim().ToString(), Type = xele.Attribute("type").Value.Trim().ToString() });

                        }
                    }
                   
                    catch
                    { }
                }
                return dictScopingQues;
            }
            catch (Exception ex)
            {
                // A failure to load or query the file is logged, and the dictionary built so far,
                // possibly empty, is returned instead of an exception being thrown.
                ZenvaNia.Classes.AppLog.AddtoExceptionLog(ex);
                return dictScopingQues;
            }
        
        }
        #endregion







    }
}
