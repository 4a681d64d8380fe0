using System.Windows.Forms;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.UI.UserControls;

namespace iFile.iFileCore.UI.Forms
{
    public partial class NewValidationWindow
    {
        /// <summary>
        /// Takes the window out of the task pane and shows it on its own again, with the size and
        /// window state AttachForm saved. The task pane then shows its previous content again.
        /// </summary>
        internal void DetachForm()
        {
            try
            {
                if (Parent != null && Parent.Controls.Count > 0 && Parent.Controls.ContainsKey(Name))
                {
                    Parent.Controls.RemoveByKey(Name);
                    TopLevel = true;
                    Size = formSize;
                    WindowState = frmStoreWindowState;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    ShowInTaskbar = true;
                    panel10.Visible = true;
                    ShowPanel();
                    Show();
                    if (CommonData._WORKBOOK.ActionsPane.Controls.Count > 0)
                    {
                        StandardToolBox stbox = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                        if (stbox.PanelContainer.Controls.Count == 1 && stbox.PanelContainer.Tag != null)
                        {
                            stbox.ExecuteCommand(stbox.PanelContainer.Tag.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
