/*
 * Animates collapsible WinForms panels and renumbers serial-number cells in an Excel table layout.
 * ActionToggleControl flips a panel's Tag between "Open" and "Close" and works out a target
 * height. It then starts a 1 ms timer whose tick handler grows or shrinks the parent panel by 5
 * pixels per tick until it reaches that height, then swaps the label's arrow image. AddSerialNo
 * finds the placeholder layout under the active cell and uses the largest merged-row span among
 * #TYPDIM# placeholders as the row step. It then walks the #SERIAL# column from the active row to
 * the table end, rewriting each step's number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using System.Reflection;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Classes
{
    public class ActionToggleControl
    {
        /// <summary>
        /// Target height that timer_Tick animates toward. TogglePanel sets it and timer_Tick reads
        /// it, so it always holds the target of the most recent toggle made through this instance.
        /// </summary>
        public int TotalHeight = 28;

        /// <summary>
        /// The state lives in the parent panel's Tag. "Open" means the panel is now collapsed;
        /// "Close" means it is now expanded. With any other Tag, including null, the panel size is
        /// left alone.
        /// </summary>
        public void TogglePanel(Control label)
        {
            // A new timer is created on every call. Each tick moves the parent height by 5 pixels,
            // so the interval sets the animation speed.
            Timer tm = new System.Windows.Forms.Timer();
            tm.Enabled = true;
            tm.Interval = 1;
            tm.Tick += new EventHandler(timer_Tick);

            if (label.Parent.Tag != null && label.Parent.Tag.ToString().Equals("Open"))
            {
                // Collapsing: GetPanelHeight reads the Tag just set to "Close", so it returns 27
                // and the panel shrinks to its header height.
                label.Parent.Tag = "Close";
                if(label != null)
                    TotalHeight = GetPanelHeight(label.Parent);


                tm.Tag = label;
                tm.Start();
            }
            else if (label.Parent.Tag != null && label.Parent.Tag.ToString().Equals("Close"))
            {
                // Expanding: with the Tag now "Open", GetPanelHeight sizes the panel from its
                // first grid or panel child. The Documents section gets 230 extra pixels; for
                // example, a 27-pixel nested panel gives 27 + 27 + 230 = 284.
                label.Parent.Tag = "Open";
                if (label != null)
                    if (label.Text == iFileConstants.Documents)
                    {
                        TotalHeight = GetPanelHeight(label.Parent);
                        TotalHeight = TotalHeight + 230;
                    }
                    else
                    {
                        TotalHeight = GetPanelHeight(label.Parent);
                    }

                tm.Tag = label;
                tm.Start();
            }
        }

        /// <summary>
        /// The timer's Tag holds the toggle label, and the parent panel's Tag says which direction
        /// to animate. Each branch moves the height 5 pixels per tick. When the branch's condition
        /// fails, it snaps to exactly TotalHeight, sets the arrow image and stops the timer, so the
        /// final size never overshoots.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if ((sender as Timer).Tag != null && (sender as Timer).Tag is Control && ((sender as Timer).Tag as Control).Parent.Tag.ToString() == "Close")
            {
                
                // Shrinks only while the height lies between TotalHeight and 300, so a panel
                // taller than 300 snaps straight to the target. For example, from 100 toward 27
                // the heights run 100, 95, … 30, 25; then 25 is below 27, so it snaps to 27 and
                // stops.
                if ((((sender as Timer).Tag as Control).Parent.Height <= 300) && ((((sender as Timer).Tag as Control).Parent.Height >= TotalHeight)))
                    ((sender as Timer).Tag as Control).Parent.Size = new Size(((sender as Timer).Tag as Control).Parent.Width, ((sender as Timer).Tag as Control).Parent.Height - 5);
                else
                {
                    ((sender as Timer).Tag as System.Windows.Forms.Label).Image = global::iFile.Properties.Resources.down12;
                    ((sender as Timer).Tag as Control).Parent.Size = new Size(((sender as Timer).Tag as Control).Parent.Width, TotalHeight);
                    (sender as Timer).Stop();
                }
            }
            
            if ((sender as Timer).Tag != null && (sender as Timer).Tag is Control && ((sender as Timer).Tag as Control).Parent.Tag.ToString() == "Open")
            {
                // Grows until the height exceeds the target. From 27 toward 80 it steps 27, 32, …
                // 77, 82, then sets 80.
                if (!(((sender as Timer).Tag as Control).Parent.Height > TotalHeight))
                    ((sender as Timer).Tag as Control).Parent.Size = new Size(((sender as Timer).Tag as Control).Parent.Width, ((sender as Timer).Tag as Control).Parent.Height + 5);
                else
                {
                    ((sender as Timer).Tag as System.Windows.Forms.Label).Image = global::iFile.Properties.Resources.up11;
                    ((sender as Timer).Tag as Control).Parent.Size = new Size(((sender as Timer).Tag as Control).Parent.Width, TotalHeight);
                    (sender as Timer).Stop();
                }
            }
        }

        /// <summary>
        /// For a panel tagged "Open", the height comes from its first child whose type is exactly
        /// DataGridView (25 pixels per row plus 28, so 4 rows give 128) or exactly Panel (the child
        /// height plus 27). Subclasses of either type are not matched. A null, closed or
        /// non-matching panel gives 27.
        /// </summary>
        private int GetPanelHeight(System.Windows.Forms.Control control)
        {
            if (control != null)
            {
                if (control.Tag != null && control.Tag.ToString().Equals("Open"))
                {
                    foreach (Control cntrl in control.Controls)
                    {
                        if (cntrl.GetType().Equals(typeof(DataGridView)))
                        {
                            return ((cntrl as DataGridView).RowCount * 25) + 28;
                        }
                        else if (cntrl.GetType().Equals(typeof(System.Windows.Forms.Panel)))
                        {
                            return cntrl.Height + 27;
                        }
                    }
                }
            }
            return 27;

        }

    }

    internal class AddSerialNo
    {
        #region Public Methods

    /// <summary>
    /// Returns the row step for serial numbering: the largest row count of the merge area under any
    /// #TYPDIM# placeholder's start cell. TypDimCol is set to that placeholder's column. With no
    /// such placeholder, the step is 1 and the column is the active cell's. For example, merge
    /// areas of 2 and 3 rows give 3.
    /// </summary>
    public int GetTypeDimWithMaxMergeCells(ref string TypDimCol, LayoutDetails LytDet, Worksheet ws)
        {
            int intMax = 0;
            List<Placeholder> OldTypeDim = LytDet.GetPlaceholderOfType("#TYPDIM#", "");

            if (OldTypeDim.Count == 0)
            {
                TypDimCol = ExtensionMethods.Chr(ws.Application.ActiveCell.Column);
                intMax = 1;
            }

            for (int i = 0; i < OldTypeDim.Count(); i++)
            {
                Range rg = ws.get_Range(OldTypeDim[i].StartCol + OldTypeDim[i].StartRow, Type.Missing);
                // An unmerged cell's MergeArea is the cell itself, so it counts as 1 row.
                int RowCount = rg.MergeArea.Rows.Count;
                if (RowCount > intMax)
                {
                    intMax = RowCount; TypDimCol = OldTypeDim[i].StartCol;
                }
            }
            return intMax;
        }

        /// <summary>
        /// After a row is inserted, serials are renumbered from the active row as returned by
        /// reference by GetPlaceholderLayoutForActiveCell. Each step copies the value at row i,
        /// plus one, into row i + step, and the next step reads that new value. For example, with
        /// step 2 and row 10 holding 4, row 12 gets 5, row 14 gets 6, and so on. Nothing changes
        /// when the active cell is outside a placeholder layout.
        /// </summary>
        public void UpdateSerialNoAfterAddingRow(ref LayoutDetails LytDetails, Worksheet wSheet)
        {
            Range rg = wSheet.Application.ActiveCell;
            string TypDim = "";

            string ActiveCol = ExtensionMethods.Chr(rg.Column);
            int ActiveRow = rg.Row;
            Placeholder plcholder = null;
            if (Package.RightClickPopup.GetPlaceholderLayoutForActiveCell(ref ActiveCol, ref ActiveRow, ref plcholder,
                                                                          ref LytDetails))
            {
                int intMax = GetTypeDimWithMaxMergeCells(ref TypDim, LytDetails, wSheet);
                Placeholder objSerial = LytDetails.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
                for (int i = ActiveRow; i < LytDetails.TablePlaceholder.EndRow; i = i + intMax)
                {
                    // An empty cell converts to 0, so the next serial written is 1.
                    int Selno = Convert.ToInt32(wSheet.get_Range(objSerial.StartCol + i, Type.Missing).Value2);
                    wSheet.get_Range(objSerial.StartCol + (i + intMax), Type.Missing).Value2 = Selno + 1;
                }
            }
        }

        /// <summary>
        /// After rows are deleted, Count is subtracted from each serial cell at the same step, from
        /// the active row through EndRow inclusive. For example, Count 1 turns 5, 6, 7 into 4, 5,
        /// 6. An empty cell converts to 0 and so becomes -Count.
        /// </summary>
        public void UpdateSerialNoAfterDeletingRow(ref LayoutDetails LytDetails, Worksheet wSheet,int Count)
        {
            string TypDim = "";

            Range rg = wSheet.Application.ActiveCell; 
            string ActiveCol = ExtensionMethods.Chr(rg.Column);
            int ActiveRow = rg.Row;
            Placeholder plcholder = null;
            if (Package.RightClickPopup.GetPlaceholderLayoutForActiveCell(ref ActiveCol, ref ActiveRow, ref plcholder,
                                                                          ref LytDetails))
            {
                int intMax = GetTypeDimWithMaxMergeCells(ref TypDim, LytDetails, wSheet);
                Placeholder objSerial = LytDetails.Placeholders.Find(p => p.PlaceholderId == "#SERIAL#");
                for (int i = ActiveRow; i <= LytDetails.TablePlaceholder.EndRow; i = i + intMax)
                {
                    wSheet.get_Range(objSerial.StartCol + i, Type.Missing).Value2 = Convert.ToInt32(wSheet.get_Range(objSerial.StartCol + i, Type.Missing).Value2) - Count;
                }
            }
        }

        #endregion
    }
}
