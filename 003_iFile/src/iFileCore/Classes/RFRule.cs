/*
 * Reads from an XML file the RF element whose RFId attribute equals the given rule's ruleId, and
 * collects that element's Id and the Id of each of its Change children.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace iFile.iFileCore.Classes
{
    public class RFRule
    {

        #region PROPERTIES
        public string Id { get; set; }
        public List<string> ChangeIds { get; set; }
        #endregion PROPERTIES

        public RFRule()
        {
            ChangeIds = new List<string>();
        }

        static public List<RFRule> ReadRollForwardXml(String path, BusinessRules busRuleEle)
        {
            List<RFRule> ruleRFList = new List<RFRule>();
            XDocument rfXml = XDocument.Load(path);
            foreach (var rfEle in rfXml.Root.Elements("RF"))
            {
                if (rfEle.Attribute("RFId").Value == busRuleEle.ruleId)
                {
                    RFRule ruleRF = new RFRule();
                    ruleRF.Id = rfEle.Attribute("Id").Value;
                    foreach (var changeEle in rfEle.Elements("Change"))
                    {
                        ruleRF.ChangeIds.Add(changeEle.Attribute("Id").Value);
                    }
                    ruleRFList.Add(ruleRF);
                    // Stops at the first match, so the list holds at most one rule and is empty
                    // when nothing matches. If a visited element lacks the attribute being read,
                    // .Value throws NullReferenceException.
                    break;
                }
            }

            return ruleRFList;
        }

        }
}
