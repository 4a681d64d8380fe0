/*
 * Lets the user create or pick a new primary line item and insert it into the sheet as a child or
 * sibling of the line item whose label the caller passes in. Saved items come from NewElementRep
 * and fill the left list; selecting one shows its details read-only, while btnAddSheet_Click opens
 * a blank editor and button2_Click reopens a saved item so only labels can be added. Labels are
 * kept as "shortRole  : text" strings in two ListBoxes, English and Arabic, which
 * btnAddLabel_Click grows together. button1_Click validates and stores the item through
 * SaveElement before handing it to LineItemProcessing, whereas btnApply_Click hands over a saved
 * item as it is. The fields toAddAnotherLabel and lsbxIndx carry the add-another-label mode
 * between handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;


using ICSharpCode.SharpZipLib.Zip;

using iFile.Classes;
using TaxonomyLoader;


namespace iFile.Package.AddItem
{
    public partial class NewLineItem : Form
    {
        /// <summary>
        /// True only while button2_Click's add-another-label mode is active; it stops
        /// txtLabel_Leave from regenerating the element name of an existing item. Only
        /// btnAddSheet_Click and btnCancel_Click set it back to false.
        /// </summary>
        Boolean toAddAnotherLabel = false;
        /// <summary>
        /// A value of -1 means no labels are protected, so btnDel_Click and btnDelLabAr_Click
        /// accept any selected index 0 or above.
        /// </summary>
        Int32 lsbxIndx = -1; // used when adding another label, to hold intial count of label list,

        /// <summary>
        /// parPrLab is only displayed in txtParLineItem and quoted in the confirmation and checkbox
        /// messages; the sheet insertion itself receives null for both position arguments.
        /// </summary>
        public NewLineItem(string parPrLab)
        {
            InitializeComponent();
            txtParLineItem.Text = parPrLab;

            ddlLabelRole.DataSource = TaxonomyLoader.LabelRole.GetShortLabelRoles();

            List<string> dtypes = TaxonomyLoader.XbrlType.GetShortXbrlDataTypes();
            // The "--select--" placeholder sits at index 0, so SaveElement can treat SelectedIndex
            // <= 0 as "nothing chosen". The label-role list gets no placeholder; ResetForm selects
            // the standard label role instead.
            dtypes.Insert(0, "--select--");
            ddlDataType.DataSource = dtypes;

            List<string> ptypes = TaxonomyLoader.XbrlPeriodType.GetXbrlPeriodTypes();
            ptypes.Insert(0, "--select--");
            ddlPerType.DataSource = ptypes;

            List<string> btypes = TaxonomyLoader.XbrlBalanceType.GetXbrlBalanceTypes();
            btypes.Insert(0, "--select--");
            ddlBalType.DataSource = btypes;

            // ResetForm needs the data sources bound above, because it selects items by value and
            // would find nothing in an empty combo box.
            ResetForm();

            TaxonomyViewer.NewElementRep rep = new TaxonomyViewer.NewElementRep();
            // Clearing DataSource first forces the ListBox to rebind; assigning the same list
            // instance again would leave the displayed items stale. The same null-then-assign
            // pattern is used for every list refresh below.
            lsbxNewLineItems.DataSource = null;
            List<TaxonomyViewer.NewElement> lsbxData = rep.GetPrimaryElements();
            lsbxData.Sort();
            lsbxNewLineItems.DataSource = lsbxData;
            // Saved items show their Arabic standard label when the taxonomy language is "ar" and
            // their English standard label otherwise; SaveElement repeats this choice after
            // reloading.
            if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                lsbxNewLineItems.DisplayMember = "StdArabicLabel";
            else
                lsbxNewLineItems.DisplayMember = "StdLabel";
            // The detail editor stays disabled until btnAddSheet_Click or button2_Click enables
            // it, so loading a selection never allows editing by accident.
            grpBxDetail.Enabled = false;

            chkOverridePos.Enabled = false;

        }

        /// <summary>
        /// Returns the editor to a blank state without touching the item list or the mode fields.
        /// It re-enables the three type combo boxes that button2_Click disables.
        /// </summary>
        private void ResetForm()
        {
            ddlBalType.Enabled = true;
            ddlDataType.Enabled = true;
            ddlPerType.Enabled = true;
            txtElName.Text = "";
            txtLabel.Text = "";
            txtArabicLabel.Text = "";
            lsBxLabs.DataSource = null;
            lsbxLabArabic.DataSource = null;
            ddlLabelRole.SelectedItem = TaxonomyLoader.LabelRole.GetShortFromLabelRole("http://www.xbrl.org/2003/role/label");
            ddlDataType.SelectedItem = "--select--";
            ddlBalType.SelectedItem = "--select--";
            ddlPerType.SelectedItem = "--select--";
        }

        /// <summary>
        /// Copies a saved element into the editor. Data type is stored as a full type name and
        /// converted to its short form for the combo box; period and balance type are selected by
        /// their stored text.
        /// </summary>
        private void LoadNewElement(TaxonomyViewer.NewElement nel)
        {
            txtElName.Text = nel.ElName;
            ddlDataType.SelectedItem = XbrlType.GetShortFromXbrlDataType(nel.DataType);
            ddlPerType.SelectedItem = nel.PeriodType;
            // An empty or null balance type leaves the combo on whatever ResetForm selected,
            // normally "--select--".
            if (nel.BalanceType != "" && nel.BalanceType != null)
                ddlBalType.SelectedItem = nel.BalanceType;
            lsBxLabs.DataSource = null;
            lsBxLabs.DataSource = nel.GetShortLabelLabelRole();

            lsbxLabArabic.DataSource = null;
            lsbxLabArabic.DataSource = nel.GetShortLabelLabelRoleArabic();
        }

        /// <summary>
        /// Validates the editor, then adds the element or edits it if the name already exists in
        /// NewElementRep. On success it resets and disables the editor, reloads the list and
        /// returns the stored element through nelRet; on any failure it shows a message, focuses
        /// the offending control and returns false with nelRet unchanged.
        /// </summary>
        private bool SaveElement(ref TaxonomyViewer.NewElement nelRet)
        {
            // validations
            if (txtElName.Text == "")
            {
                MessageBox.Show(LngLbl.Get("Element Name cannot be blank"));
                txtElName.Focus();
                return false;
            }
            // At least one English label entry is required, and one of them must carry the
            // standard label role.
            if (lsBxLabs.DataSource == null || (lsBxLabs.DataSource as List<string>).Count == 0)
            {
                MessageBox.Show(LngLbl.Get("Please add 1 english label into listbox using Add Label button"));
                btnAddLabel.Focus();
                return false;
            }
            else
            {
                bool foundlabelRoleStd = false;
                string ss;
                string[] sk;
                List<string> ls = lsBxLabs.DataSource as List<string>;
                foreach (string s in ls)
                {
                    ss = s;
                    // Entries are "shortRole  : text", so the part before the two spaces, colon
                    // and space is the short role name, which is mapped back to the full role for
                    // comparison.
                    sk = Regex.Split(ss, "  : ");

                    if (LabelRole.GetLabelRoleFromShort(sk[0]) == "http://www.xbrl.org/2003/role/label")
                    {
                        foundlabelRoleStd = true;
                        break;
                    }
                }
                if (!foundlabelRoleStd)
                {
                    MessageBox.Show(LngLbl.Get("No Label with LabelRole as Standard Label found"));
                    btnAddLabel.Focus();
                    return false;
                }
                // Arabic labels are checked only in Arabic mode; in English mode an empty Arabic
                // list passes and is stored as is.
                if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                {
                    if (lsbxLabArabic.DataSource == null || (lsbxLabArabic.DataSource as List<string>).Count == 0)
                    {
                        MessageBox.Show(LngLbl.Get("Please add 1 arabic label into listbox using Add Label button"));
                        btnAddLabel.Focus();
                        return false;
                    }
                    foundlabelRoleStd = false;
                    List<string> lsArab = lsbxLabArabic.DataSource as List<string>;
                    foreach (string s in lsArab)
                    {
                        ss = s;
                        sk = Regex.Split(ss, "  : ");

                        if (LabelRole.GetLabelRoleFromShort(sk[0]) == "http://www.xbrl.org/2003/role/label")
                        {
                            foundlabelRoleStd = true;
                            break;
                        }
                    }
                    if (!foundlabelRoleStd)
                    {
                        MessageBox.Show(LngLbl.Get("No Arabic Label with LabelRole as Standard Label found"));
                        btnAddLabel.Focus();
                        return false;
                    }
                }
            }

            // Index 0 is the "--select--" placeholder, so both index 0 and -1 count as no
            // selection.
            if (ddlDataType.SelectedIndex <= 0)
            {
                MessageBox.Show(LngLbl.Get("Please select data-type for the primary element"));
                ddlDataType.Focus();
                return false;

            }
            if (ddlPerType.SelectedIndex <= 0)
            {
                MessageBox.Show(LngLbl.Get("Please select Period-type for the primary element"));
                ddlPerType.Focus();
                return false;
            }

            // Only the monetary data type may carry a balance type; any other type must leave the
            // balance combo on "--select--".
            if (ddlDataType.SelectedItem.ToString() != XbrlType.GetShortFromXbrlDataType("http://www.xbrl.org/2003/instance:monetaryItemType"))
            {
                if (ddlBalType.SelectedItem.ToString() != "--select--")
                {
                    MessageBox.Show(LngLbl.Get("Cannot give Balance-Type for Non Monetary Elements,") + Environment.NewLine +
                        LngLbl.Get("Please select only '--select--' as balance-type when data-type is not 'monetary'"));
                    ddlPerType.Focus();
                    return false;
                }
            }

            TaxonomyViewer.NewElement nel = new TaxonomyViewer.NewElement();
            nel.ElName = txtElName.Text;
            nel.ElType = "PrimaryElement";
            // The placeholder is stored as an empty balance type, which LoadNewElement later
            // treats as "no balance type".
            if (ddlBalType.SelectedValue.ToString() == "--select--") nel.BalanceType = "";
            else nel.BalanceType = ddlBalType.SelectedValue.ToString();
            nel.DataType = TaxonomyLoader.XbrlType.GetXbrlTypeFromShort(ddlDataType.SelectedValue.ToString());
            nel.PeriodType = ddlPerType.SelectedValue.ToString();
            // Both label lists are converted from their "shortRole  : text" strings into
            // dictionaries keyed by label role.
            nel.Labels = TaxonomyViewer.NewElement.GetLabelDict(lsBxLabs.DataSource as List<string>);
            nel.ArabicLabels = TaxonomyViewer.NewElement.GetLabelDict(lsbxLabArabic.DataSource as List<string>);

            TaxonomyViewer.NewElementRep rep = new TaxonomyViewer.NewElementRep();
            // An existing name means the user came through button2_Click, since txtElName is
            // read-only and is otherwise derived from a new English label.
            if (rep.DoesElementNameExist(nel.ElName) == true) // only edit
            {
                if (rep.EditNewElement(nel) == false)
                {
                    MessageBox.Show(LngLbl.Get("Failed to edit lineitem because the 'Element Name' already exists"));
                    return false;
                }
            }
            else
            {
                if (rep.AddNewElement(nel) == false)
                {
                    MessageBox.Show(LngLbl.Get("Failed to add lineitem because the 'Element Name' already exists"));
                    return false;
                }
            }
            // The element is saved at this point, so the editor is cleared even though the caller
            // may still cancel the sheet insertion.
            ResetForm();
            lsbxNewLineItems.DataSource = null;
            lsbxNewLineItems.DataSource = rep.GetPrimaryElements();
            if (TaxonomyLoader.TaxonomyManaging.language == "ar")
                lsbxNewLineItems.DisplayMember = "StdArabicLabel";
            else
                lsbxNewLineItems.DisplayMember = "StdLabel";
            grpBxDetail.Enabled = false;
            nelRet = nel;
            return true;
        }

        /// <summary>
        /// Starts a fresh element: clears the editor, enables it and leaves add-another-label mode
        /// so every label is deletable and the name is rebuilt from the label.
        /// </summary>
        private void btnAddSheet_Click(object sender, EventArgs e)
        {
            ResetForm();
            grpBxDetail.Enabled = true;
            toAddAnotherLabel = false;
            lsbxIndx = -1;
        }

        /// <summary>
        /// Inserts an already saved element without editing it. The form is disabled during the
        /// sheet update and closed afterwards; the checkboxes choose whether a calculation link is
        /// added, sibling or child placement, and the position override.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (lsbxNewLineItems.SelectedIndex < 0)
                MessageBox.Show(LngLbl.Get("Please select a lineitem from 'New Lineitems List'"));
            else
            {
                TaxonomyViewer.NewElement nel = lsbxNewLineItems.SelectedValue as TaxonomyViewer.NewElement;
                if (MessageBox.Show(LngLbl.Get("Confirm adding lineitem '") + nel.ElName + LngLbl.Get("' to '") + txtParLineItem.Text +
                    LngLbl.Get("' as '") + (chkSibling.Checked ? "Sibling' ?" : "Child' ?"), LngLbl.Get("Confirm Add"), MessageBoxButtons.YesNo) == DialogResult.No) return;
                this.Enabled = false;
                LineItemProcessing liprc = new LineItemProcessing();
                liprc.AddNewElementToSheet(nel, null, null, chkCalc.Checked, chkSibling.Checked, chkOverridePos.Checked);
                Close();
            }
        }

        /// <summary>
        /// Selecting a saved item only previews it; the editor is disabled again even if
        /// button2_Click had enabled it.
        /// </summary>
        private void lsbxNewLineItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lsbxNewLineItems.SelectedIndex < 0) return;
            TaxonomyViewer.NewElement nel = lsbxNewLineItems.SelectedValue as TaxonomyViewer.NewElement;
            ResetForm();
            LoadNewElement(nel);
            grpBxDetail.Enabled = false;
        }

        /// <summary>
        /// Confirms, saves and inserts in that order, so the confirmation appears before
        /// validation; if SaveElement fails the form stays open with the editor intact.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            TaxonomyViewer.NewElement nel = null;
            if (MessageBox.Show(LngLbl.Get("Confirm adding lineitem '") + txtElName.Text + LngLbl.Get("' to '") + txtParLineItem.Text +
                LngLbl.Get("' as '") + (chkSibling.Checked ? "Sibling' ?" : "Child' ?"), LngLbl.Get("Confirm Add"), MessageBoxButtons.YesNo) == DialogResult.No) return;
            if (SaveElement(ref nel) == false) return;
            this.Enabled = false;
            LineItemProcessing liprc = new LineItemProcessing();
            liprc.AddNewElementToSheet(nel, null, null, chkCalc.Checked, chkSibling.Checked, chkOverridePos.Checked);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ResetForm();
            grpBxDetail.Enabled = false;
            toAddAnotherLabel = false;
            lsbxIndx = -1;
        }

        /// <summary>
        /// Adds one label under the selected role to both lists. If no Arabic text is given, the
        /// English text is used in Arabic as well, after a warning; in Arabic mode the Arabic text
        /// is required.
        /// </summary>
        private void btnAddLabel_Click(object sender, EventArgs e)
        {
            txtLabel.Text = txtLabel.Text.Trim();
            if (txtLabel.Text == "")
            {
                MessageBox.Show(LngLbl.Get("English label for the new lineitem is mandatory. Please enter english label"));
                txtLabel.Focus();
            }
            else if (ddlLabelRole.SelectedIndex < 0)
            {
                MessageBox.Show(LngLbl.Get("Please select a label-role for the label"));
                ddlLabelRole.Focus();
            }
            else
            {
                string ar = txtArabicLabel.Text.Trim();
                if (ar == "")
                {
                    if(TaxonomyLoader.TaxonomyManaging.language == "ar")
                    {
                        MessageBox.Show(LngLbl.Get("Please enter Arabic label for the new lineitem"));
                        txtArabicLabel.Focus();
                        return;
                    }
                    if(MessageBox.Show(LngLbl.Get("You have not provided 'Arabic' label for the new lineitem") +
                        Environment.NewLine + LngLbl.Get("The template will show the english-label in Arabic mode") +
                        Environment.NewLine + LngLbl.Get("Do you want to proceed ?"), LngLbl.Get("Confirm No Arabic Label"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                }
                // These characters are rejected here and in txtLabel_Leave for the English label;
                // the Arabic text is checked only after the empty-text prompt.
                if (ar.Contains('!') || ar.Contains('&') || ar.Contains('"') || ar.Contains('\'') ||
                    ar.Contains('>') || ar.Contains('<'))
                {
                    MessageBox.Show(LngLbl.Get("Arabic Label contains invalid characters. Please remove the following characters ") + @"! & "" ' > <");
                    txtArabicLabel.Focus();
                }
                else
                {
                    // From here on ar is never empty, because txtLabel.Text was trimmed and
                    // checked non-empty above, so each add appends to both lists and their indices
                    // stay paired for btnDel_Click.
                    if (ar == "")
                    {
                        ar = txtLabel.Text;
                    }

                    List<string> ls = lsBxLabs.DataSource as List<string>;

                    // GetLabelDict keys are full role names, which are shortened before comparing
                    // to the combo value. Each role may appear once, and two roles may not share
                    // the same text.
                    Dictionary<string, string> dic = TaxonomyViewer.NewElement.GetLabelDict(ls);
                    string lrole;
                    if (dic != null)
                        foreach (string s in dic.Keys)
                        {
                            lrole = s;
                            if (ddlLabelRole.SelectedItem.ToString() == TaxonomyLoader.LabelRole.GetShortFromLabelRole(lrole))
                            {
                                MessageBox.Show(LngLbl.Get("Cannot add another label with same labelrole"));
                                return;
                            }
                            if (txtLabel.Text == dic[lrole])
                            {
                                MessageBox.Show(LngLbl.Get("Cannot add another label with same label-value"));
                                return;
                            }
                        }

                    //and arabic label
                    List<string> lsar = lsbxLabArabic.DataSource as List<string>;
                    // The Arabic list gets the same role and duplicate-text checks against its own
                    // entries.
                    if (ar != "")
                    {
                        dic = TaxonomyViewer.NewElement.GetLabelDict(lsar);
                        if (dic != null)
                            foreach (string s in dic.Keys)
                            {
                                lrole = s;
                                if (ddlLabelRole.SelectedItem.ToString() == TaxonomyLoader.LabelRole.GetShortFromLabelRole(lrole))
                                {
                                    MessageBox.Show(LngLbl.Get("Cannot add another arabic label with same label-role"));
                                    return;
                                }
                                if (ar == dic[lrole])
                                {
                                    MessageBox.Show(LngLbl.Get("Cannot add another arabic label with same label-value"));
                                    return;
                                }
                            }
                    }

                    if (ls == null) ls = new List<string>();
                    // For example, a short role "X" with the text "Total Assets" gives the entry
                    // "X  : Total Assets", the format that SaveElement and btnLabDel_Click split
                    // on.
                    string str = ddlLabelRole.SelectedValue.ToString() + "  : " + txtLabel.Text;
                    ls.Add(str);
                    lsBxLabs.DataSource = null;
                    lsBxLabs.DataSource = ls;

                    if (ar != "")
                    {
                        if (lsar == null) lsar = new List<string>();
                        string arStr = ddlLabelRole.SelectedValue.ToString() + "  : " + ar;
                        lsar.Add(arStr);
                        lsbxLabArabic.DataSource = null;
                        lsbxLabArabic.DataSource = lsar;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected English label and then the Arabic entry with the same role. It
        /// finds that entry by counting its position among the dictionary keys and removes that
        /// index from the Arabic list.
        /// </summary>
        private void btnLabDel_Click(object sender, EventArgs e)
        {
            if (lsBxLabs.SelectedIndex < 0) return;
            if (MessageBox.Show(LngLbl.Get("Confirm Delete Label (Arabic label will also be deleted)"),
                LngLbl.Get("Confirm Delete"), MessageBoxButtons.YesNo) == DialogResult.No) return;
            string str = lsBxLabs.SelectedItem.ToString();
            string[] sk = Regex.Split(str, "  : ");
            string controle = sk[0];
            List<string> ls = lsBxLabs.DataSource as List<string>;
            ls.RemoveAt(lsBxLabs.SelectedIndex);
            lsBxLabs.DataSource = null;
            lsBxLabs.DataSource = ls;

            List<string> lsar = lsbxLabArabic.DataSource as List<string>;
            // When the Arabic list is empty or null, nothing is removed from it and its ListBox is
            // left as it is.
            Dictionary<string, string> dic = TaxonomyViewer.NewElement.GetLabelDict(lsar);
            if (dic != null && dic.Count > 0)
            {
                Int32 c = 0;
                foreach (string s in dic.Keys)
                {
                    if (TaxonomyLoader.LabelRole.GetShortFromLabelRole(s) == controle)
                    {
                        lsar.RemoveAt(c);
                        break;
                    }
                    c++;
                }
                lsbxLabArabic.DataSource = null;
                lsbxLabArabic.DataSource = lsar;
            }
        }

        /// <summary>
        /// Suggests an English label from the element name when the label box is still empty, by
        /// putting a space before each capital letter except the first.
        /// </summary>
        private void txtLabel_Enter(object sender, EventArgs e)
        {

            if (txtElName.Text != "" && txtLabel.Text == "")
            {
                string str = txtElName.Text;
                string ne = "";
                for (int i = 0; i < str.Length; i++)
                {
                    // The range 'A' to '[' covers the capitals plus '['. For example,
                    // "TotalAssets" becomes "Total Assets": 'T' starts the result, and the later
                    // 'A' gets a leading space.
                    if (str[i] >= 'A' && str[i] <= '[' && ne != "")
                    {
                        ne += " " + str[i];
                    }
                    else
                    {
                        ne += str[i];
                    }
                }
                txtLabel.Text = ne;
            }
        }

        /// <summary>
        /// Rebuilds the element name from a new item's standard English label; a label under any
        /// other role, or in add-another-label mode, is not checked or changed here.
        /// </summary>
        private void txtLabel_Leave(object sender, EventArgs e)
        {
            #region just review new-lineitem english-label
            if (!toAddAnotherLabel)
            {
                if(ddlLabelRole.SelectedItem.ToString() == TaxonomyLoader.LabelRole.GetShortFromLabelRole("http://www.xbrl.org/2003/role/label"))
                {
                    string sTemp = txtLabel.Text;
                    sTemp = sTemp.Trim();
                    sTemp = sTemp.GetDisplayLabel();
                    foreach (char c in sTemp)
                    {
                        int i = c;
                        // Only printable ASCII, codes 32 to 126, is accepted in the English label;
                        // the first offending character is shown and focus returns to the box.
                        if (i < 32 || i > 126)
                        {
                            MessageBox.Show(LngLbl.Get("Invalid character in English label '") + c + "'");
                            txtLabel.Focus();
                            return;
                        }
                    }

                    if (sTemp.Contains('!') || sTemp.Contains('&') || sTemp.Contains('"') || sTemp.Contains('\'') ||
                        sTemp.Contains('>') || sTemp.Contains('<'))
                    {
                        MessageBox.Show(LngLbl.Get("English Label contains invalid characters. Please remove the following characters ") + @"! & "" ' > <");
                        txtLabel.Focus();
                    }
                    else
                    {
                        string name = sTemp;
                        bool changeDt = false;
                        // A label ending in "text block" (10 characters) or "[text block]" (12
                        // characters), in any case, has that suffix replaced with "Explanatory"
                        // and switches the data type to the text block type. For example, "Notes
                        // [Text Block]" has 18 characters, keeps the first 6 and becomes "Notes
                        // Explanatory".
                        if (name.ToLower().EndsWith("text block"))
                        {
                            name = name.Substring(0, name.Length - 10) + "Explanatory";
                            changeDt = true;
                        }
                        else if (name.ToLower().EndsWith("[text block]"))
                        {
                            name = name.Substring(0, name.Length - 12) + "Explanatory";
                            changeDt = true;
                        }
                        if (changeDt)
                        {
                            ddlDataType.SelectedItem = XbrlType.GetShortFromXbrlDataType("http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType");
                        }
                        // The name is computed from the adjusted text, but the label box gets back
                        // sTemp, the trimmed display form without the suffix change.
                        name = name.GetXmlElementName();
                        txtElName.Text = name;

                        txtLabel.Text = sTemp;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Reopens the selected saved item so more labels can be added. Its name stays fixed and
        /// the type combos are locked, and saving goes through the edit path in SaveElement.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // add another label
            if (lsbxNewLineItems.SelectedIndex < 0) return;
            toAddAnotherLabel = true;
            ResetForm(); 
            grpBxDetail.Enabled = true;
            TaxonomyViewer.NewElement nel = lsbxNewLineItems.SelectedValue as TaxonomyViewer.NewElement;
            LoadNewElement(nel);
            // Records how many labels the item already has; for example, with 2 stored labels,
            // indices 0 and 1 are protected from deletion and a newly added label at index 2 can
            // be removed.
            lsbxIndx = nel.Labels.Count;
            ddlBalType.Enabled = false;
            ddlDataType.Enabled = false;
            ddlPerType.Enabled = false;
        }

        /// <summary>
        /// Removes the same index from both lists, relying on btnAddLabel_Click having appended
        /// English and Arabic entries in pairs.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (lsBxLabs.SelectedIndex < 0) return;
            Int32 c = lsBxLabs.SelectedIndex;
            // Labels loaded in add-another-label mode sit before lsbxIndx and cannot be removed
            // here.
            if (c < lsbxIndx)
            {
                MessageBox.Show(LngLbl.Get("Cannot delete this label as it is already applied to the sheet.") + 
                    Environment.NewLine + LngLbl.Get("Please delete the element completely and add if any change is required"));
                return;
            }
            if (MessageBox.Show(LngLbl.Get("Confirm Delete Label (Arabic label will also be deleted)"),
                LngLbl.Get("Confirm Delete"), MessageBoxButtons.YesNo) == DialogResult.No) return;

            List<string> ls = lsBxLabs.DataSource as List<string>;
            ls.RemoveAt(lsBxLabs.SelectedIndex);
            lsBxLabs.DataSource = null;
            lsBxLabs.DataSource = ls;

            List<string> lsar = lsbxLabArabic.DataSource as List<string>;
            lsar.RemoveAt(c);
            lsbxLabArabic.DataSource = null;
            lsbxLabArabic.DataSource = lsar;
        }

        /// <summary>
        /// chkCalc is set to checked in InitializeComponent before this handler is attached, so the
        /// message appears only on user changes. The adjust-sign option exists only while a
        /// calculation link is being added.
        /// </summary>
        private void chkCalc_CheckedChanged(object sender, EventArgs e)
        {
            if (chkCalc.Checked)
            {
                MessageBox.Show(LngLbl.Get("Calculation Relationship WILL BE ADDED between 'Current Parent Lineitem' and 'New Lineitem'"));
                chkAdjSign.Enabled = true;
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Calculation Relationship WILL NOT BE ADDED between 'Current Parent Lineitem' and 'New Lineitem'"));
                chkAdjSign.Checked = false;
                chkAdjSign.Enabled = false;
            }
        }

        /// <summary>
        /// The position override only makes sense for sibling placement, so unchecking sibling
        /// clears and disables it; the constructor starts it disabled to match the unchecked
        /// default.
        /// </summary>
        private void chkSibling_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSibling.Checked)
            {
                MessageBox.Show(LngLbl.Get("Adding New-Lineitem as SIBLING of ") + txtParLineItem.Text);
                labCurrPar.Text = LngLbl.Get("Current Sibling LineItem");
                chkOverridePos.Enabled = true;
            }
            else
            {
                MessageBox.Show(LngLbl.Get("Adding New-Lineitem as CHILD of ") + txtParLineItem.Text);
                labCurrPar.Text = LngLbl.Get("Current Parent LineItem");
                chkOverridePos.Checked = false;
                chkOverridePos.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors btnDel_Click from the Arabic list: the selected Arabic index removes the same
        /// index from both lists, under the same lsbxIndx protection.
        /// </summary>
        private void btnDelLabAr_Click(object sender, EventArgs e)
        {
            if (lsbxLabArabic.SelectedIndex < 0) return;
            Int32 c = lsbxLabArabic.SelectedIndex;
            if (c < lsbxIndx)
            {
                MessageBox.Show(LngLbl.Get("Cannot delete this label as it is already applied to the sheet.") +
                    Environment.NewLine + LngLbl.Get("Please delete the element completely and add if any change is required"));
                return;
            }
            if (MessageBox.Show(LngLbl.Get("Confirm Delete Label (English label will also be deleted)"),
                LngLbl.Get("Confirm Delete"), MessageBoxButtons.YesNo) == DialogResult.No) return;
            List<string> ls = lsBxLabs.DataSource as List<string>;
            ls.RemoveAt(c);
            lsBxLabs.DataSource = null;
            lsBxLabs.DataSource = ls;

            List<string> lsar = lsbxLabArabic.DataSource as List<string>;
            lsar.RemoveAt(c);
            lsbxLabArabic.DataSource = null;
            lsbxLabArabic.DataSource = lsar;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
