/*
 * Dialog that lets the user drag one placeholder type onto a drop panel, pick a region and a shift
 * direction, and add the placeholder to the layout at the active Excel cell. The constructor looks
 * up the layout and placeholder under the active cell to preselect the region. The eight source
 * labels start a drag that carries their placeholder code, and the panel turns the drop into a
 * single tagged label. The add button reads that tag, converts it for the Global region, validates
 * it against the layout and hands it to LayoutEditorBL.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using iFile.Classes;

using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using Range = Microsoft.Office.Interop.Excel.Range;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Project
{
    public partial class AddPlaceholder : Form
    {
        public AddPlaceholder()
        {
            InitializeComponent();
            // Replace the designer's readable Tags with placeholder codes, because the drag
            // carries the Tag string and the add button later uses it as the placeholder id.
            lblDomItmPlc.Tag = "#DOM#";
            lblDynItmPlc.Tag = "#DYNDOM#";
            lblExtItmPlc.Tag = "#EXTDOM#";
            lblFromDtPlc.Tag = "#STDT#";
            lblToDtPlc.Tag = "#ENDT#";
            lblScalePlc.Tag = "#SCL#";
            lblUnitPlc.Tag = "#UN#";
            lblPrItmPlc.Tag = "#PRIM#";

            // Resolve the layout and placeholder under the active cell so the region radio button
            // starts on that placeholder's region; if the region matches none of the five types,
            // nothing is checked and the add button asks for a region.
            Worksheet ws = iFile.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
            Range range = iFile.Classes.CommonData._WORKBOOK.Application.ActiveCell as Range;
            LayoutEditorBL editorBL = new LayoutEditorBL();
            var layouts = editorBL.GetLayoutDetailsFromSheet(ws.Name, true);
            var layout = editorBL.GetLayoutForCell(range.Column.Chr(), range.Row, ref layouts);
            var plc = editorBL.GetPlaceholderForCell(range.Column.Chr(), range.Row, ref layout);
            var plcType = layout.GetPlaceholderRegion(plc);
            if (plcType == PlaceholderType.Global)
                rbGlobal.Checked = true;
            else if (plcType == PlaceholderType.Left)
                rbLeft.Checked = true;
            else if (plcType == PlaceholderType.Right)
                rbRight.Checked = true;
            else if (plcType == PlaceholderType.Top)
                rbTop.Checked = true;
            else if (plcType == PlaceholderType.Bottom)
                rbBtm.Checked = true;

            // Default shift direction; the add button passes true for left/above only when
            // rdbLeftAbv is checked.
            rdbRtBlw.Checked = true;
        }

        /// <summary>
        /// Shared by all eight source labels: the drag payload is the label's Tag, the placeholder
        /// code set in the constructor.
        /// </summary>
        private void lblPrItmPlc_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as Label).DoDragDrop((sender as Label).Tag.ToString(), DragDropEffects.Copy);
        }

        private void pnlPlc_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any dragged data and lightens the panel as a drop cue; the drop handler
            // restores the gray.
            e.Effect = DragDropEffects.Copy;
            (sender as Panel).BackColor = Color.WhiteSmoke;
        }

        private void pnlPlc_DragDrop(object sender, DragEventArgs e)
        {
            (sender as Panel).BackColor = Color.Gainsboro;
            IDataObject obj = e.Data;
            // Take the first offered format as a string, which for a label drag is the placeholder
            // code, for example "#DOM#".
            string data = obj.GetData(obj.GetFormats()[0]).ToString();
            Panel pnl = sender as Panel;
            // Clear first so the panel holds at most one label, which the add button reads as
            // Controls[0].
            pnl.Controls.Clear();
            Label lbl = null;
            lbl = new Label();
            lbl.Font = new Font(FontFamily.GenericSerif, 10);
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            lbl.Text = Placeholder.GetLabelForForm(data);
            // These two codes get white text so the label stays readable on its background colour.
            if (data == "#DOM#" || data == "#GLDOM#")
                lbl.ForeColor = Color.White;
            // The tag keeps the code for btnAddPlc_Click; the text is only for display.
            lbl.Tag = data;
            lbl.BackColor = Placeholder.GetColorForForm(data);
            lbl.Dock = DockStyle.Fill;
            lbl.BorderStyle = BorderStyle.FixedSingle;
            pnl.Controls.Add(lbl);
        }

        private void btnAddPlc_Click(object sender, EventArgs e)
        {
            // An empty panel means nothing has been dropped yet.
            if (panel1.Controls == null || panel1.Controls.Count <= 0)
            {
                MessageBox.Show("Please add placeholder in dragdrop panel");
                return;
            }

            if (!rbGlobal.Checked && !rbTop.Checked && !rbLeft.Checked && !rbBtm.Checked && !rbRight.Checked)
            {
                MessageBox.Show("Please check the region where placeholder will be added");
                return;
            }

            // The sheet and cell are read again at click time rather than reused from the
            // constructor.
            Worksheet ws = iFile.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
            Range range = iFile.Classes.CommonData._WORKBOOK.Application.ActiveCell as Range;
            LayoutEditorBL editorBL = new LayoutEditorBL();
            var layouts = editorBL.GetLayoutDetailsFromSheet(ws.Name, true);
            var layout = editorBL.GetLayoutForCell(range.Column.Chr(), range.Row, ref layouts);
            string plcId = (panel1.Controls[0] as Label).Tag.ToString();
            string plcType = "";
            if (rbGlobal.Checked)
                plcType = PlaceholderType.Global;
            else if (rbTop.Checked)
                plcType = PlaceholderType.Top;
            else if (rbLeft.Checked)
                plcType = PlaceholderType.Left;
            else if (rbBtm.Checked)
                plcType = PlaceholderType.Bottom;
            else if (rbRight.Checked)
                plcType = PlaceholderType.Right;
            // Global placeholders use a separate id derived from the dropped code; a null result
            // means that type has no Global form, and labelText keeps the original code so the
            // message can name it.
            if (plcType == PlaceholderType.Global)
            {
                string labelText = plcId;
                plcId = Placeholder.GetGlobalPlaceholderId(plcId);
                if (plcId == null)
                {
                    MessageBox.Show("Cannot add placeholder of type '"
                                + Placeholder.GetLabelForForm(labelText)
                                + "' in the 'Global' region");
                    return;
                }
            }
            // An empty string means valid; any other value is the message to show, and nothing is
            // added.
            string plcStatus = layout.IsPlaceholderValid(plcId, plcType);
            if (plcStatus != "")
                MessageBox.Show(plcStatus);
            else
            {
                // rdbLeftAbv.Checked selects the shift direction; the dialog closes only when the
                // add succeeds, otherwise it stays open so the user can retry.
                if (editorBL.AddPlaceholderToLayout(plcId, rdbLeftAbv.Checked, ref layout, ref ws,
                        range.Row, range.Column.Chr(), plcType))
                {
                    Close();
                }
                else
                {
                    MessageBox.Show("Error adding placeholder to layout");
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
