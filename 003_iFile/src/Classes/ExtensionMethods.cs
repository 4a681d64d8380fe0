using System;
using System.Text;
using CoreExtensionMethods = iFile.iFileCore.Classes.ExtensionMethods;
using CoreNewElementExtensionMethods = iFile.iFileCore.Classes.NewElementExtensionMethods;

namespace iFile.Classes
{
    /// <summary>
    /// Extension methods of the older layer. The cell-address and href helpers are the ones of
    /// iFile.iFileCore.Classes.ExtensionMethods; ToNullString, GetDisplayLabel and
    /// GetXmlElementName are used by the older layer only.
    /// </summary>
    public static class ExtensionMethods
    {
        public static string Chr(this int p_intByte)
        {
            return CoreExtensionMethods.Chr(p_intByte);
        }

        public static int Asc(this string p_strChar)
        {
            return CoreExtensionMethods.Asc(p_strChar);
        }

        public static int GetRowFromCellAddress(this string cellAddr)
        {
            return CoreExtensionMethods.GetRowFromCellAddress(cellAddr);
        }

        public static string GetColumnFromCellAddress(this string cellAddr)
        {
            return CoreExtensionMethods.GetColumnFromCellAddress(cellAddr);
        }

        public static string GetCellAddress(this string address)
        {
            return CoreExtensionMethods.GetCellAddress(address);
        }

        public static string GetLocatorLabelFromHref(this string href)
        {
            return CoreExtensionMethods.GetLocatorLabelFromHref(href);
        }

        public static string ReplaceHtmlEntities(this string str)
        {
            return CoreExtensionMethods.ReplaceHtmlEntities(str);
        }

        public static bool IsHrefNewElement(this string Href)
        {
            return CoreNewElementExtensionMethods.IsHrefNewElement(Href);
        }

        /// <summary>
        /// The text of a cell value or any object; null gives an empty string.
        /// </summary>
        public static string ToNullString(this object value)
        {
            return value == null ? "" : value.ToString();
        }

        /// <summary>
        /// A label as it is shown: runs of white space become one space, and the ends are trimmed.
        /// </summary>
        public static string GetDisplayLabel(this string label)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string word in label.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                if (sb.Length > 0) sb.Append(' ');
                sb.Append(word);
            }
            return sb.ToString();
        }

        /// <summary>
        /// An element name built from a label, as the taxonomy viewer builds one
        /// (NewElementRep.GetNameFromLabel): only letters, digits and '-' are kept.
        /// </summary>
        public static string GetXmlElementName(this string label)
        {
            return iFile.TaxonomyViewer.NewElementRep.GetNameFromLabel(label);
        }
    }
}
