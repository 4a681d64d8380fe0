using System.Collections.Generic;
using System.Xml.Linq;

namespace iFile.Classes
{
    /// <summary>
    /// One filing information item of the FilingInfo settings file: the element name and its
    /// value.
    /// </summary>
    public class FilingInfo
    {
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Every child of the root of the FilingInfo settings file, by element name and text; an
        /// empty list when the file cannot be read.
        /// </summary>
        public List<FilingInfo> GetFilingInfoDetails()
        {
            List<FilingInfo> lstFilingInfo = new List<FilingInfo>();
            XDocument xdoc = CommonData.GetXml(FolderSettingKeys.FilingInfo);
            if (xdoc == null)
                return lstFilingInfo;
            foreach (XElement ele in xdoc.Root.Elements())
            {
                lstFilingInfo.Add(new FilingInfo() { Name = ele.Name.ToString(), Value = ele.Value });
            }
            return lstFilingInfo;
        }
    }
}
