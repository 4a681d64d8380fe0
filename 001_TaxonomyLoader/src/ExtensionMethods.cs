using System;

namespace TaxonomyLoader
{
    /// <summary>
    /// String helpers for hrefs and role URIs.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// The element id of an href: "a.xsd#p_Sales" gives "p_Sales". Text without '#' comes
        /// back whole.
        /// </summary>
        public static string ElId(this string href)
        {
            return href.Substring(href.IndexOf('#') + 1);
        }

        /// <summary>
        /// The last segment of a role URI: ".../role/BalanceSheet" gives "BalanceSheet".
        /// </summary>
        public static string RoleUriPart(this string roleUri)
        {
            return roleUri.RoleUriCustomPart(1);
        }

        /// <summary>
        /// The last count segments of a role URI, joined with '/'. With count 2,
        /// "http://x.com/role/fs/BS" gives "fs/BS". A count larger than the number of segments
        /// gives the whole URI.
        /// </summary>
        public static string RoleUriCustomPart(this string roleUri, int count)
        {
            string[] parts = roleUri.Split('/');
            if (count >= parts.Length)
                return roleUri;
            return string.Join("/", parts, parts.Length - count, count);
        }
    }
}
