using System;
using System.Collections.Generic;
using TaxonomyLoader;
using iFile.Classes;

namespace iFile.TaxonomyViewer
{
    /// <summary>
    /// Dialog that lists the elements of the loaded taxonomy by standard label and lets the user
    /// pick one. SelectedHref holds the picked element's href ("schemaFile#id"), or "" when the
    /// dialog is closed without a pick.
    /// </summary>
    public class AddElementForLayout : ListPickForm
    {
        private List<string> elementHrefs = new List<string>();

        public string SelectedHref = "";

        public AddElementForLayout(string title)
        {
            this.Text = title;
            TaxonomyManaging txm = new TaxonomyManaging();
            if (TaxonomyManaging._DTS != null)
            {
                foreach (XsdSchema xsd in TaxonomyManaging._DTS.XsdSchemas)
                {
                    foreach (XsdElement xel in xsd.Elements)
                    {
                        string href = xsd.FileName + "#" + xel.Id;
                        elementHrefs.Add(href);
                        this.lbxItems.Items.Add(txm.GetLabelValue(href, "http://www.xbrl.org/2003/role/label") + " (" + xel.Id + ")");
                    }
                }
            }
        }

        protected override void OnPick(int index)
        {
            this.SelectedHref = elementHrefs[index];
        }
    }
}
