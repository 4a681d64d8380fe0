/*
 * Holds one label resource, which LabelLinkbase writes as a link:label element.
 */
using System;

namespace TaxonomyLoader
{
    [Serializable]
    public class LabelNode
    {
        public string LabelValue { get; set; }
        public string Label { get; set; }

        public string Role { get; set; }
        public string Title { get; set; }
        private string _language;
        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                // Any language tag starting with "en" is stored as "en", so "en-US" and "en-GB"
                // both become "en"; other tags are kept as given, and null throws.
                if (value.StartsWith("en"))
                    _language = "en";
                else
                    _language = value;
            }
        }
        public string Id { get; set; }
    }
}
