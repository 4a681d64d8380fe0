using System.Collections.Generic;

namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// The text of a tooltip (FrmToolTipInfo) with the links in it: each link's ID marks where
    /// its Value is put in Info, and FileName is the file it opens.
    /// </summary>
    public class TagHelp
    {
        public string Info { get; set; }
        public List<LinkFileInfo> LinkInfo { get; set; }
    }

    public class LinkFileInfo
    {
        public string ID { get; set; }
        public string Value { get; set; }
        public string FileName { get; set; }
    }
}
