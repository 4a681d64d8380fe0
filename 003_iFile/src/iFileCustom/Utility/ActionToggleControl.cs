/*
 * Expands and collapses a panel from a clickable header label. The label's parent stores its state
 * in Tag as "Open" or "Close". TogglePanel flips that state, swaps the arrow image, and resizes
 * the parent to the height GetPanelHeight computes from its children, or to a 27-pixel header when
 * closed. timer_Tick holds a stepwise animated version of the same resize, driven by a Timer whose
 * Tag is the label. TotalHeight, increment and decrement are per-instance state shared by these
 * methods, while flagEnd is static and shared by all instances.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
    public class ActionToggleControl
    {
        /// <summary>
        /// Static, so every instance reads and writes the same flag; timer_Tick stops its timer
        /// when the flag is still false at the end of a tick.
        /// </summary>
        public static bool flagEnd = false;
        /// <summary>
        /// Target height of the parent panel, recomputed whenever the state flips; 28 is only the
        /// starting value.
        /// </summary>
        public int TotalHeight = 28;
        /// <summary>
        /// Animation step sizes. increment grows by 4 and decrement falls by 8 on each tick, and
        /// nothing here resets them, so the steps keep growing across toggles.
        /// </summary>
        public int increment = 5;
        public int decrement = 5;


        /// <summary>
        /// The state is flipped before GetPanelHeight runs, so the height measured is for the new
        /// state: an open panel sizes to its content and a closed one to 27. With a Tag that is
        /// neither value, nothing flips and the resize below reuses the previous TotalHeight.
        /// </summary>
        public void TogglePanel(Control label)
        {
            Timer timer = new Timer();
            flagEnd = false;
            if (label.Parent.Tag != null && label.Parent.Tag.ToString().Equals("Open"))
            {
                label.Parent.Tag = "Close";

                if (label != null)
                {
                    TotalHeight = GetPanelHeight(label.Parent);
                }
                timer.Tag = label;
            }
            else if (label.Parent.Tag != null && label.Parent.Tag.ToString().Equals("Close"))
            {
                label.Parent.Tag = "Open";

                if (label != null)
                {
                    TotalHeight = GetPanelHeight(label.Parent);
                }
                timer.Tag = label;
            }
            if (label.Parent.Tag != null && label.Parent.Tag.ToString() == "Close")
            {
                flagEnd = true;
                (label as System.Windows.Forms.Label).Image = Properties.Resources.bullet_arrow_down;
            }
            else if (label.Parent.Tag != null && label.Parent.Tag.ToString() == "Open")
            {
                flagEnd = true;
                (label as System.Windows.Forms.Label).Image = Properties.Resources.bullet_arrow_Up;
            }

            // Resizes only when the height differs, passing through TotalHeight - 10 and ending at
            // TotalHeight.
            if (label.Parent.Height != TotalHeight)
            {
                label.Parent.Size = new System.Drawing.Size(label.Parent.Width, TotalHeight - 10);
                label.Parent.Size = new System.Drawing.Size(label.Parent.Width, TotalHeight);
            }
        }

        /// <summary>
        /// Expects sender to be a Timer whose Tag is the header label. Setting sender to null after
        /// the timer is stopped keeps the later blocks from running on the same tick.
        /// </summary>
        private void timer_Tick(Object sender, EventArgs e)
        {
            if (sender != null)
            {
                if ((sender as Timer).Tag != null && (sender as Timer).Tag is Control && ((sender as Timer).Tag as Control).Parent.Tag.ToString() != "Close")
                {
                    // Growth stops at once above 300 pixels or above the target. Otherwise the
                    // step grows each tick: starting from 5, the first tick adds 9, the next 13,
                    // then 17.
                    if (((sender as Timer).Tag as Control).Parent.Height > 300 || ((sender as Timer).Tag as Control).Parent.Height > TotalHeight)
                    {
                        (sender as Timer).Tick -= new EventHandler(timer_Tick);
                        (sender as Timer).Stop();
                        sender = null;
                    }
                    else
                    {
                        increment = increment + 4;
                        flagEnd = true;
                        ((sender as Timer).Tag as Control).Parent.Size = new System.Drawing.Size(((sender as Timer).Tag as Control).Parent.Width, ((sender as Timer).Tag as Control).Parent.Height + increment);
                        // Past 250 pixels or the target, the height snaps to the recomputed target
                        // and the arrow turns up.
                        if (((sender as Timer).Tag as Control).Parent.Height > 250 || ((sender as Timer).Tag as Control).Parent.Height > TotalHeight)
                        {
                            TotalHeight = GetPanelHeight(((sender as Timer).Tag as Control).Parent);
                            flagEnd = true;
                            ((sender as Timer).Tag as Label).Image = Properties.Resources.bullet_arrow_Up;
                            ((sender as Timer).Tag as Control).Parent.Size = new System.Drawing.Size(((sender as Timer).Tag as Control).Parent.Width, TotalHeight);
                            (sender as Timer).Tick -= new EventHandler(timer_Tick);
                            (sender as Timer).Stop();
                            (sender as Timer).Enabled = false;
                            sender = null;
                        }
                    }
                }
            }
            if (sender != null)
            {
                if ((sender as Timer).Tag != null && (sender as Timer).Tag is Control && ((sender as Timer).Tag as Control).Parent.Tag.ToString() != "Open")
                {
                    // The collapse step is negative after the first tick: decrement goes from 5 to
                    // -3, then -11, so each tick shrinks the panel by a larger amount.
                    if (((sender as Timer).Tag as Control).Parent.Height < TotalHeight)
                    {
                        decrement = decrement - 8;
                        flagEnd = true;
                        ((sender as Timer).Tag as Control).Parent.Size = new System.Drawing.Size(((sender as Timer).Tag as Control).Parent.Width, ((sender as Timer).Tag as Control).Parent.Height + decrement);
                        // Below 250 pixels or the target, the height snaps to the recomputed
                        // target, which is 27 for any panel not marked "Open", and the arrow turns
                        // down.
                        if (((sender as Timer).Tag as Control).Parent.Height < 250 || ((sender as Timer).Tag as Control).Parent.Height < TotalHeight)
                        {
                            TotalHeight = GetPanelHeight(((sender as Timer).Tag as Control).Parent);
                            flagEnd = true;
                            ((sender as Timer).Tag as Label).Image = Properties.Resources.bullet_arrow_down;
                            ((sender as Timer).Tag as Control).Parent.Size = new System.Drawing.Size(((sender as Timer).Tag as Control).Parent.Width, TotalHeight);
                            (sender as Timer).Tick -= new EventHandler(timer_Tick);
                            (sender as Timer).Enabled = false;
                            (sender as Timer).Stop();
                            sender = null;
                        }
                    }
                    else
                    {
                        // At or above the target, the panel snaps to it directly and the timer
                        // stops.
                        TotalHeight = GetPanelHeight(((sender as Timer).Tag as Control).Parent);
                        flagEnd = true;
                        ((sender as Timer).Tag as Label).Image = Properties.Resources.bullet_arrow_down;
                        ((sender as Timer).Tag as Control).Parent.Size = new System.Drawing.Size(((sender as Timer).Tag as Control).Parent.Width, TotalHeight);
                        (sender as Timer).Tick -= new EventHandler(timer_Tick);
                        (sender as Timer).Enabled = false;
                        (sender as Timer).Stop();
                        sender = null;
                    }
                }
            }
            if (sender != null)
            {
                // A tick that reached neither branch leaves flagEnd as it was; if it is false, the
                // timer is stopped here.
                if (!flagEnd)
                {
                    (sender as Timer).Tick -= new EventHandler(timer_Tick);
                    (sender as Timer).Stop();
                    (sender as Timer).Enabled = false;
                }
            }

        }

        /// <summary>
        /// Only an "Open" control gets a content-based height; otherwise 27, the header-only
        /// height. The first matching child in Controls order decides: a DataGridView gives its row
        /// total plus 50, the legend panel 290, the text panel 196, any other panel its height plus
        /// 27 (a 100-pixel panel gives 127), and a PictureBox its height plus 28. "panel1" is
        /// skipped, and with no match the result is also 27.
        /// </summary>
        private int GetPanelHeight(Control control)
        {
            if (control != null && control.Tag != null && control.Tag.ToString().Equals("Open"))
            {
                foreach (Control c in control.Controls)
                {
                    if (c.GetType().Equals(typeof(DataGridView)))
                    {
                        return GetTotalRowHeight(c as DataGridView);
                    }
                    else if (c.GetType().Equals(typeof(System.Windows.Forms.Panel)))
                    {
                        if (c.Name == "pnlLegendPic")
                        {
                            // The legend picture is rebuilt on each measure, so the panel holds at
                            // most one picture box; the image file depends on whether the tool
                            // language is "ms".
                            c.Controls.Clear();
                            System.Windows.Forms.PictureBox imgLegend = new System.Windows.Forms.PictureBox();
                            imgLegend.Size = new System.Drawing.Size(250, 180);
                            if (iFile.iFileCore.Classes.CommonData._ToolLanguage == "ms")
                            {
                                imgLegend.ImageLocation = iFile.iFileCore.Classes.CommonData.iFileFolder + "\\Images\\LegendContentAr.png";
                            }
                            else
                            {
                                imgLegend.ImageLocation = iFile.iFileCore.Classes.CommonData.iFileFolder + "\\Images\\LegendContent.png";
                            }
                            imgLegend.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
                            imgLegend.Anchor = System.Windows.Forms.AnchorStyles.Left;
                            imgLegend.Anchor = System.Windows.Forms.AnchorStyles.Top;
                            imgLegend.Dock = System.Windows.Forms.DockStyle.Fill;
                            c.Controls.Add(imgLegend);
                            // The 250-pixel picture plus 20 and 20, giving 290.
                            return 250 + 20 + 20;
                        }
                        if (c.Name == "paneltxtControl")
                        {
                            return 196;
                        }
                        else if (c.Name == "panel1")
                        {
                            continue;
                        }
                        else
                        {
                            return c.Height + 27;
                        }
                    }
                    else if (c.GetType().Equals(typeof(System.Windows.Forms.PictureBox)))
                    {
                        return (c.Height + 28);
                    }
                }
            }
            else
            {
                return 27;
            }
            return 27;
        }
        /// <summary>
        /// Column sizing is set first because it changes wrapping and so row heights. Column 1
        /// always fills, every column of dataGridViewSynonym fills, and dataGridViewLabels columns
        /// use NotSet, inheriting the grid's mode, with column 0 fixed at 72 pixels.
        /// </summary>
        private int GetTotalRowHeight(DataGridView dataGridView)
        {
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                if (column.Index == 1)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else if (dataGridView.Name.Equals("dataGridViewSynonym"))
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else if (dataGridView.Name.Equals("dataGridViewLabels"))
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
                    if (column.Index == 0)
                    {
                        column.MinimumWidth = 72;
                        column.Width = 72;
                    }
                }
            }
            int totalRowHt = 0;
            foreach (DataGridViewRow dr in dataGridView.Rows)
            {

                // Row autosizing is set before each height is read so heights reflect cell
                // content; it is the same grid each time.
                dr.DataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
                totalRowHt += dr.Height;
            }
            // Example: three rows of 22 pixels give 66 + 50 = 116; a grid with no rows gives 50.
            return totalRowHt + 50;
        }
    }
}
