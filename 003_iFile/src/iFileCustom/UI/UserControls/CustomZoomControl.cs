namespace iFile.iFileCustom.UI.UserControls
{
    #region Using Directives

    using Classes;
    using System;
    using Utility;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// Custom Zoombar Control
    /// </summary>
    public partial class CustomZoomControl : UserControl
    {
        /// <summary>
        /// Raised when the zoom value changes
        /// </summary>
        public event ZoomvalueChanged onZoomvalueChanged;

        #region Fields

        /// <summary>
        /// Starts at 100 and moves only in steps of 10, so it always holds 100 plus or minus a
        /// multiple of 10.
        /// </summary>
        private int nextPercentage = 100;

        #endregion

        #region EventHandlers

        /// <summary>
        /// EventHandler zoomout picturebox
        /// </summary>
        /// <param name="sender">sender of event.</param>
        /// <param name="e">e</param>
        private void pbZoomOut_Click(object sender, EventArgs e)
        {
            try
            {
                // The check uses the value after the step, so the minimum itself can be reached;
                // with a minimum of 25 the value stops at 30.
                if ((this.nextPercentage - 10) >= Constant.NotesPreview.MinZoomFactor)
                {
                    this.nextPercentage -= 10;
                    // Listeners receive the new percentage, not the size of the step.
                    this.onZoomvalueChanged(this.nextPercentage);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by listeners end up here too.
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// EventHandler for zoomin picturebox
        /// </summary>
        /// <param name="sender">sender of event.</param>
        /// <param name="e">e</param>
        private void pbZoomIn_Click(object sender, EventArgs e)
        {
            try
            {
                // The maximum is inclusive; a click at the limit changes nothing and raises no
                // event.
                if ((this.nextPercentage + 10) <= Constant.NotesPreview.MaxZoomFactor)
                {
                    this.nextPercentage += 10;
                    this.onZoomvalueChanged(this.nextPercentage);
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Delegate for zoom value changed event
        /// </summary>
        /// <param name="value">remaining zoom value</param>
        public delegate void ZoomvalueChanged(int value);
        #endregion
    }
}
