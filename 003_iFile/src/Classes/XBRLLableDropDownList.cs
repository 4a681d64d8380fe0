/*
 * Reads the drop-down definitions in the "DropDownList" XML that CommonData.GetXml returns, where
 * each Element node has a Name attribute and Member children with Name and Value attributes.
 * GetDropDownList turns every Element into a DropDownListElement with its members and returns all
 * of them or just the named one. IsDropDownListElement only checks whether a name is defined. Both
 * load the XML again on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace iFile.Classes
{
    public class DropDownList
    {
        public static List<DropDownListElement> GetDropDownList(string strElementname)
        {
            XDocument xDoc = CommonData.GetXml("DropDownList");
            List<XElement> xlist = xDoc.Root.Elements("Element").Select(xele => xele).ToList<XElement>();
            List<DropDownListElement> ele_listthis = new List<DropDownListElement>();
            foreach (XElement xEle in xlist)
            {
                DropDownListElement eleObj = new DropDownListElement();
                List<DropDownListElementMember> member_list = new List<DropDownListElementMember>();
                // A missing Name or Value attribute makes .Value throw a NullReferenceException,
                // so every Element and every Member needs both.
                eleObj.ElementName = xEle.Attribute("Name").Value;
                foreach (XElement xEleMem in xEle.Elements("Member"))
                {
                    DropDownListElementMember memObj = new DropDownListElementMember();
                    memObj.MemberName = xEleMem.Attribute("Name").Value;
                    memObj.MemberValue = xEleMem.Attribute("Value").Value;
                    member_list.Add(memObj);
                }
                eleObj.MemberList = member_list;
                ele_listthis.Add(eleObj);
            }
            // Any name other than the empty string, null included, takes this branch, and the full
            // list has already been built by then. Find returns null rather than throwing when no
            // element has the name, so the result is then a one-item list holding null, and
            // callers must check for it.
            if (strElementname != "")
            {
                List<DropDownListElement> ele_list = new List<DropDownListElement>();
                DropDownListElement eleObj = new DropDownListElement();

                try
                {
                    eleObj = ele_listthis.Find(p => p.ElementName == strElementname);
                    ele_list.Add(eleObj);
                }
                catch
                {
                }
                return ele_list;
            }
            return ele_listthis;
        }

        public static bool IsDropDownListElement(string strElementname)
        {

            XDocument xDoc = CommonData.GetXml("DropDownList");
            // As in GetDropDownList, every Element needs a Name attribute; names must match
            // exactly, case included.
            List<XElement> xlist = xDoc.Root.Elements("Element").Where(xele => xele.Attribute("Name").Value == strElementname).ToList<XElement>();
            if (xlist.Count > 0)
                return true;
            else
                return false;
        }
    }

    public class DropDownListElement
    {
        private string _elementName;
        private List<DropDownListElementMember> memberlist;
        public string ElementName
        {
            get
            {
                return _elementName;
            }
            set
            {
                _elementName = value;
            }
        }
        public List<DropDownListElementMember> MemberList
        {
            get
            {
                return memberlist;
            }
            set
            {
                memberlist = value;
            }
        }
        /// <summary>
        /// MemberList starts as an empty list rather than null, so members can be added to a new
        /// element straight away.
        /// </summary>
        public DropDownListElement()
        {
            MemberList = new List<DropDownListElementMember>();
        }
    }

    public class DropDownListElementMember
    {
        private string _memberName;
        private string _memberValue;
        public string MemberName
        {
            get
            {
                return _memberName;
            }
            set
            {
                _memberName = value;
            }
        }
        public string MemberValue
        {
            get
            {
                return _memberValue;
            }
            set
            {
                _memberValue = value;
            }
        }
    }
}
