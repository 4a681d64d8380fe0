/*
 * Four static marker strings, each starting with a hash sign, for rich text, information,
 * auto-increment and new-element entries.
 */
namespace iFile.Classes
{
    public class TextData
    {
        public static string RichTextKey = "#TEXTDATA";
        public static string InformationKey = "#INFORMATION#";
        public static string AutoIncrement = "#AUTOINCREMENT#";
        public static string NewElementKey = "#INSNEWEL#";
    }
}
