/*
 * Small structs that only hold static string keys: placeholder positions, project or package mode,
 * an English culture code and a layout message key. Each value equals its own field name except
 * the culture code "en".
 */
namespace iFile.Classes
{
    internal struct PlaceholderType
    {
        public static string Top = "Top";
        public static string Bottom = "Bottom";
        public static string Left = "Left";
        public static string Right = "Right";
        public static string Global = "Global";
    }

    internal struct ProjectModeKeys
    {
        public static string Project = "Project";
        public static string Package = "Package";
    }

    internal struct CultureKeys
    {
        public static string English = "en";

        /// <summary>
        /// Returns English only for the exact string "en"; any other value, null included, gives
        /// null.
        /// </summary>
        private static string Parse(string value)
        {
            if (value == "en")
                return CultureKeys.English;
            else
                return null;
        }
    }
    internal struct MessageKeys
    {
        public static string LayoutNoPrimaryItem = "LayoutNoPrimaryItem";
    }
}
