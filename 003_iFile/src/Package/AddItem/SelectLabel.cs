using System;
using System.Collections.Generic;
using iFile.Classes;

namespace iFile.Package.AddItem
{
    /// <summary>
    /// Lets the user pick one of an element's labels (label role to text). SelectedLabel holds the
    /// picked text, or "" when the dialog is closed without a pick.
    /// </summary>
    public class SelectLabel : ListPickForm
    {
        public static string SelectedLabel = "";

        public SelectLabel(Dictionary<string, string> labels)
        {
            SelectedLabel = "";
            this.Text = "Select Label";
            foreach (string label in labels.Values)
                this.lbxItems.Items.Add(label);
            if (this.lbxItems.Items.Count > 0)
                this.lbxItems.SelectedIndex = 0;
        }

        protected override void OnPick(int index)
        {
            SelectedLabel = this.lbxItems.Items[index].ToString();
        }
    }
}
