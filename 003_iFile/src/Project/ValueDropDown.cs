using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace iFile.Project
{
	public partial class ValueDropDown : Form
	{
		/// <summary>
		/// Set during construction so that SelectedIndexChanged fired by binding and preselection
		/// does not count as a user pick and close the form.
		/// </summary>
		private bool ToSkip = false;
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dropdownValues">Values that are to be set in the dropdown</param>
		/// <param name="currentValue">Current selected value</param>
		public ValueDropDown(List<string> dropdownValues, string currentValue)
		{
			InitializeComponent();
			ToSkip = true;
			listBox1.DataSource = dropdownValues;
			if (currentValue != "")
			{
				try
				{
					// Selection errors are ignored, leaving the list's default selection.
					listBox1.SelectedItem = currentValue;
				}
				catch { }
			}
			ToSkip = false;
			// Static results are reset per instance. Escape leaves SelectedValue as currentValue
			// with IsSelectionChanged false.
			SelectedValue = currentValue;
			IsSelectionChanged = false;
		}
		/// <summary>
		/// Value that selected in the dropdown list.
		/// </summary>
		public static string SelectedValue;
		/// <summary>
		/// True if list selection changed, otherwise false.
		/// </summary>
		public static bool IsSelectionChanged;

		private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index -1 occurs while the list is cleared or rebound. SelectedItem would be null
			// there.
			if (listBox1.SelectedIndex < 0) return;
			if (ToSkip) return;
			SelectedValue = listBox1.SelectedItem.ToString();
			IsSelectionChanged = true;
			this.Close();
		}

		private void ValueDropDown_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)27)
				this.Close();
		}

		private void listBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)27)
				this.Close();
		}
	}
}
