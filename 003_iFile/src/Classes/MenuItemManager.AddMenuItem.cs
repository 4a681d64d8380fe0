namespace iFile.Classes
{
	public partial class MenuItemManager
	{
		/// <summary>
		/// Add a menu button
		/// </summary>
		/// <param name="menuItemCaption">Caption of the button</param>
		/// <param name="menuTooltip">ToolTip of menu</param>
		/// <param name="menuTag">Tag that menuItem_Click acts on</param>
		/// <param name="m_AddInMenu">Popup the button is added to</param>
		private void AddMenuItem(string menuItemCaption, string menuTooltip, string menuTag, Microsoft.Office.Core.CommandBarPopup m_AddInMenu)
		{
			Microsoft.Office.Core.CommandBarButton menuButton;
			// The final argument true makes the control temporary, as for the popups.
			menuButton = (Microsoft.Office.Core.CommandBarButton)m_AddInMenu.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, System.Type.Missing, System.Type.Missing, System.Type.Missing, true);
			menuButton.Caption = menuItemCaption;
			menuButton.Tag = menuTag;
			if (menuTooltip != "") menuButton.TooltipText = menuTooltip;
			menuButton.Visible = true;
			menuButton.Click += new Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler(menuItem_Click);
			// The buttons are kept in the list so that their Click handlers stay alive.
			m_btnList.Add(menuButton);
		}
	}
}
