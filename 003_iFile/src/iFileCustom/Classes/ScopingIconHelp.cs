namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// Root of the scoping icon help file (app setting "ScopingIconHelp"), read by
    /// CommonUtil.GetScopingIconHelp. No member of it is read yet.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class ScopingIconHelp
    {
    }
}
