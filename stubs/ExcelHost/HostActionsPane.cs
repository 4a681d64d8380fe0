// Stand-in for Excel as the host of the iFile workbook customization (Excel and its VSTO runtime): the document's
// ActionsPane (003_iFile's Microsoft.Office.Tools.ActionsPane interface), a panel docked at the side of the host's
// window. As in Excel, it stays hidden until a control is put on it or it is shown.
using System.Windows.Forms;

namespace ExcelHost
{
    class HostActionsPane : UserControl, Microsoft.Office.Tools.ActionsPane
    {
        public HostActionsPane()
        {
            Dock = DockStyle.Right;
            Width = 300;
            Visible = false;
            AutoScroll = true;
            AutoRecover = true;
        }

        public bool AutoRecover { get; set; }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
        }

        public void Clear()
        {
            Controls.Clear();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Show();
        }
    }
}
