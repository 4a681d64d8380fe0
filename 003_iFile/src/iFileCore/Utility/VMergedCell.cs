/*
 * Paints a DataGridView text cell as one slice of a vertically merged block covering rows TopRow
 * through BottomRow, both 0 by default. Each row fills its own background and draws its right grid
 * line, but only BottomRow draws a bottom line, so the block shows no inner horizontal lines.
 * Every row draws the top row's text into a rectangle as tall as the whole block, moved up by the
 * rows above it. Together the slices form one string centred over the block.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;


namespace iFile.iFileCore.Utility
{
    public class VMergedCell : DataGridViewTextBoxCell
    {
        int m_nTopRow = 0;
        public int TopRow { get { return m_nTopRow; } set { m_nTopRow = value; } }

        int m_nBottomRow = 0;
        public int BottomRow { get { return m_nBottomRow; } set { m_nBottomRow = value; } }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                              DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
                              DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
                              DataGridViewPaintParts paintParts)
        {
            Pen whitePen = new Pen(Brushes.Black);
            StringFormat format = new StringFormat();
            try
            {
                if (this.DataGridView[ColumnIndex, rowIndex].Selected == true)
                    using (SolidBrush fillBrush = new SolidBrush(SystemColors.MenuHighlight))
                        graphics.FillRectangle(fillBrush, cellBounds);
                else
                    using (SolidBrush fillBrush = new SolidBrush(Color.White))
                        graphics.FillRectangle(fillBrush, cellBounds);

                // Only the last row of the block closes it with a bottom grid line.
                if (rowIndex == this.m_nBottomRow)
                    using (Pen gridPen = new Pen(this.DataGridView.GridColor))
                        graphics.DrawLine(gridPen, cellBounds.Left,
                                          cellBounds.Bottom - 1, cellBounds.Right, cellBounds.Bottom - 1);

                using (Pen gridPen = new Pen(this.DataGridView.GridColor))
                    graphics.DrawLine(gridPen, cellBounds.Right - 1,
                                      cellBounds.Top, cellBounds.Right - 1, cellBounds.Bottom);

                RectangleF newRect = RectangleF.Empty;

                // These three columns are left-aligned; every other column is centred
                // horizontally.
                if (this.ColumnIndex == (int)eColumnIndexMain.XBRLElement || this.ColumnIndex == (int)eColumnIndexMain.Tag ||
                    this.ColumnIndex == (int)eColumnIndexMain.TaggedData)
                    format.Alignment = StringAlignment.Near;
                else
                    format.Alignment = StringAlignment.Center;

                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;

                // This cell's own Size.Height is used for every row, so it assumes equal row
                // heights. For example, TopRow 2, BottomRow 4 and height 22 give 66.
                int heightMerge = 0;
                for (int i = m_nTopRow; i <= m_nBottomRow; i++)
                    heightMerge += Size.Height;

                int heightStart = 0;
                // With TopRow 2 and rowIndex 3 this gives 22, so the text rectangle starts 22
                // pixels above this cell's top.
                for (int i = m_nTopRow; i < rowIndex; i++)
                    heightStart += Size.Height;

                // The text always comes from the top row's cell, whichever row is painting.
                string stringValue = this.DataGridView.Rows[TopRow].Cells[this.ColumnIndex].Value.ToString();
                newRect = new RectangleF(cellBounds.Left, cellBounds.Top - heightStart, cellBounds.Width, heightMerge);

                Font f = this.DataGridView.DefaultCellStyle.Font;

                if (this.DataGridView[ColumnIndex, rowIndex].Selected == true)
                    graphics.DrawString(stringValue, f, Brushes.White, newRect, format);
                else
                    graphics.DrawString(stringValue, f, Brushes.Black, newRect, format);
            }
            catch (Exception e)
            {
                // Any painting error is written to Trace and not rethrown, leaving the rest of the
                // cell unpainted.
                Trace.WriteLine(e.ToString());
            }
            finally
            {
                whitePen.Dispose();
                format.Dispose();
            }
        }
    }
}
