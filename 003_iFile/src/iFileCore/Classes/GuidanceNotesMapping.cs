/*
 * Reads the guidance-note mapping XML through CommonData.GetXml and finds which file belongs to an
 * element. getMappingDetails turns each GuidanceNote element into an object holding four
 * attributes. GetFileName searches that list, reloading it on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    public class GuidanceNotesMapping
    {
        private string _ElementId;
        private string _ELRCode;
        private string _FileName;
        private string _LabelRole;
        private string _EntryPoint;

        public string ElementId { get { return _ElementId; } set { _ElementId = value; } }
        public string ELRCode { get { return _ELRCode; } set { _ELRCode = value; } }
        public string FileName { get { return _FileName; } set { _FileName = value; } }
        public string LabelRole { get { return _LabelRole; } set { _LabelRole = value; } }

        public string EntryPoint { get { return _EntryPoint; } set { _EntryPoint = value; } }
        public List<GuidanceNotesMapping> getMappingDetails() 
        {
            XDocument xDoc = CommonData.GetXml("GuidanceNotesMapping");
            // Only direct GuidanceNote children of the root are read. A missing attribute makes
            // .Value throw a NullReferenceException.
            List<XElement> lstMaplist = xDoc.Root.Elements("GuidanceNote").Select(xele => xele).ToList();
            List<GuidanceNotesMapping> lstGuidanceNoteMap = new List<GuidanceNotesMapping>();

            foreach (XElement xele in lstMaplist)
            {
                // EntryPoint is not read from the XML, so it stays null on every returned object.
                lstGuidanceNoteMap.Add(new GuidanceNotesMapping()
                {
                    ElementId = (xele.Attribute("ElementID").Value),
                    ELRCode = (xele.Attribute("ELRCode").Value),
                    FileName = (xele.Attribute("FileName").Value),
                    LabelRole = (xele.Attribute("LabelRole").Value)
                });
            }
            return lstGuidanceNoteMap;
        }

        public string GetFileName(string ElementId, string ELRCode, string LabelRole)
        {
            GuidanceNotesMapping objGuidMap = new GuidanceNotesMapping();
              List<GuidanceNotesMapping> lstGuidMap= objGuidMap.getMappingDetails();

              foreach (GuidanceNotesMapping gid in lstGuidMap)
              {
                  // The tests are substring matches: "Assets" matches a stored "CurrentAssets",
                  // and an empty argument matches any entry. The first match in document order
                  // wins.
                  if (gid.ElementId.Contains(ElementId) && gid.ELRCode.Contains(ELRCode) && gid.LabelRole.Contains(LabelRole))
                  {
                      return gid.FileName;

                  }
              }
              // Null means no entry matched all three values.
              return null;
        }
    }
    



}
