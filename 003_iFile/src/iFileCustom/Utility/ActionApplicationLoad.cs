/*
 * Supplies the word delimiters, taken from the configured setting or falling back to a single
 * space.
 */
using iFile.iFileCore.Classes;
using iFile.Properties;
using System;

namespace iFile.iFileCustom.Utility
{
    public static class ActionApplicationLoad
    {
        public static void InitialApplicationLoad()
        {
        }

        internal static string[] LoadDelimiters()
        {
            var delimeters = new[] { " ".ToString() };
            // A configured value such as "a~b" yields { "a", "b" }; an empty or null setting keeps
            // the space.
            if (!string.IsNullOrEmpty(CommonData.Delimeter))
                delimeters = CommonData.Delimeter.Split('~');
            return delimeters;
        }
    }
}
