// Stand-in for TX Text Control's SaveSettings (TXTextControl.dll): options of TextControl.Save.
namespace TXTextControl
{
    public class SaveSettings
    {
    }
}
