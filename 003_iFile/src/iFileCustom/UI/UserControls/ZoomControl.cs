/*
 * Wraps a zoom slider, a percentage label and two picture-box buttons into one control that
 * exposes the zoom as an integer Value and relays slider changes through its own ValueChanged
 * event. Button clicks and the Value setter both write the slider, which raises the slider's
 * ValueChanged, which forwards to subscribers and refreshes the label. The valid range comes from
 * the notes-preview zoom constants and replaces the designer range in the constructor.
 */
using System;
using System.Windows.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.Utility;

namespace iFile.iFileCustom.UI.UserControls
{
    public partial class ZoomControl : UserControl
    {
        public event EventHandler ValueChanged;

        public ZoomControl()
        {
            InitializeComponent();
            BaseForm.IntializeValuesCommon(this);
            TrackBarZoom.Minimum = Constant.NotesPreview.MinZoomFactor;
            TrackBarZoom.Maximum = Constant.NotesPreview.MaxZoomFactor;
            // Subscribed only after the range is replaced, so any value adjustment caused by
            // changing Minimum or Maximum does not reach the handler.
            TrackBarZoom.ValueChanged += TrackBarZoom_ValueChanged;
        }

        /// <summary>
        /// Forwards the slider's own sender, not this control. The label is refreshed here only
        /// when a subscriber exists, so dragging the slider with no subscribers leaves the text
        /// stale.
        /// </summary>
        private void TrackBarZoom_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (ValueChanged != null)
                {
                    ValueChanged(sender, e);
                    UpdatePercentageStatus();
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        public int Value
        {
            get { return TrackBarZoom.Value; }
            set
            {
                // Out-of-range values are ignored, not clamped, so the slider keeps its old value.
                if (value < Constant.NotesPreview.MinZoomFactor || value > Constant.NotesPreview.MaxZoomFactor)
                    return;

                TrackBarZoom.Value = value;
                UpdatePercentageStatus();
            }
        }

        private void UpdatePercentageStatus()
        {
            try
            {
                // The slider value is shown directly as a percentage, so 150 displays as "150%".
                lblStatus.Text = TrackBarZoom.Value.ToString() + "%";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared by both picture boxes for enter and leave, which is why the sender is used rather
        /// than a named field.
        /// </summary>
        private void pbZoomOut_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                var pictureBox = sender as PictureBox;
                pictureBox.Cursor = Cursors.Hand;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        private void pbZoomOut_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                var pictureBox = sender as PictureBox;
                pictureBox.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Steps by 10, and is also wired to DoubleClick. Within 10 of the maximum the click does
        /// nothing rather than snapping to it.
        /// </summary>
        private void pbZoomIn_Click(object sender, EventArgs e)
        {
            try
            {
                int newValue = Value + 10;
                if (newValue <= Constant.NotesPreview.MaxZoomFactor)
                    Value = newValue;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// Mirrors the zoom-in step: within 10 of the minimum the click leaves the value unchanged.
        /// </summary>
        private void pbZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                int newValue = Value - 10;
                if (newValue >= Constant.NotesPreview.MinZoomFactor)
                    Value = newValue;
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }
    }
}
