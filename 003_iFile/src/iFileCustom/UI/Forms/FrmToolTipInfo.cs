using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.UI.Forms;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.Utility;
using Microsoft.Win32;

namespace iFile.iFileCustom.UI.Forms
{
    /// <summary>
    /// The FrmToolTipInfo is a Form which is used as tool info
    /// which has same features as Tool Tip instead of tricking 
    /// inbuilt toll tip
    /// </summary>
    public partial class FrmToolTipInfo : BaseForm
    {
        /// <summary>
        /// The one shared tooltip. GetInstance hands this same object back every time, so its
        /// contents, timer and parent are reused from one cell to the next.
        /// </summary>
        private static FrmToolTipInfo tooltipActive = null;
        System.Windows.Forms.Timer checkCloseTimer = null; 
        #region Public methods
        /// <summary>
        /// This GetInstance method is static method which ensures only object is 
        /// avilable at any point of time this will ensure that,when switching 
        /// pane earlier form is disposed and latest is only used
        /// </summary>
        /// <returns></returns>
        public static FrmToolTipInfo GetInstance()
        {
            if (tooltipActive == null || tooltipActive.IsDisposed)
            {
                tooltipActive = new FrmToolTipInfo();
            }
            return tooltipActive;
        }       
        #endregion  


        #region Private Methods     
        private FrmToolTipInfo()
        {
            InitializeComponent();     
            IntializeValuesCommon();
            // The Tick handler is not attached here. LoadTooltipTextAndShow adds it on each show,
            // and every close branch in CloseMouseMoveAction removes it once.
            checkCloseTimer = new Timer();
            this.richTextBoxToolTip.LinkClicked += new LinkClickedEventHandler(richTextBoxToolTip_LinkClicked);
        }

        /// <summary>
        /// this methoidis invoked on tick event of the timer intialized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkCloseTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                CloseMouseMoveAction(Cursor.Position.X, Cursor.Position.Y);
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// This method gets inoked on mousemove event the tooltip form
        /// it close the tooltip when mouse coordinates which inside 
        /// the tooltip box
        /// </summary>
        /// <param name="x">x coordinates</param>
        /// <param name="y">y coordinates</param>
        public void CloseMouseMoveAction(int x, int y)
        {
            try
            {
                // The cursor position is in screen coordinates. Once TopLevel is false, this
                // form's Location is relative to its parent, so the parent's location is added to
                // it. Each of the four branches hides the form and stops polling.
                if (x <= this.Parent.Location.X + this.Location.X)
                {
                    this.Hide();
                    checkCloseTimer.Tick -= new EventHandler(checkCloseTimer_Tick);
                    checkCloseTimer.Stop();
                    checkCloseTimer.Enabled = false;
                    return;
                }

                // This closes while the cursor is still up to 20 px inside the top edge. For
                // example, with parent Y 100 and own Y 0 it closes for any y of 120 or less.
                if (y - 20 <= this.Parent.Location.Y + this.Location.Y)
                {
                    this.Hide();
                    checkCloseTimer.Tick -= new EventHandler(checkCloseTimer_Tick);
                    checkCloseTimer.Stop();
                    checkCloseTimer.Enabled = false;
                    return;
                }

                if (x >= this.Parent.Location.X + this.Location.X + this.Width)
                {
                    this.Hide();
                    checkCloseTimer.Tick -= new EventHandler(checkCloseTimer_Tick);
                    checkCloseTimer.Stop();
                    checkCloseTimer.Enabled = false;
                    return;
                }
                // The bottom edge gets 30 px of slack outside the form. For example, with a top of
                // 100 and a height of 80 it closes only when y is greater than 210.
                if (y - 30 > this.Parent.Location.Y + this.Location.Y + this.Height)
                {
                    this.Hide();
                    checkCloseTimer.Tick -= new EventHandler(checkCloseTimer_Tick);
                    checkCloseTimer.Stop();
                    checkCloseTimer.Enabled = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// This method is used to load the tool tip text  intialized in xml files
        /// </summary>
        /// <param name="toolInfoTag">tag attribute of the controls</param>
        /// <param name="x">x coordiantes where tooltip should appear</param>
        /// <param name="y">y coordinates where tooltip should appear</param>
        /// <param name="scopingFormDG">datagrid on scoping form</param>
        public void LoadTooltipTextAndShow(TagHelp toolInfoTag, int x, int y, DataGridView scopingFormDG)
        {
            try
            {
                richTextBoxToolTip.Tag = toolInfoTag;
                if (scopingFormDG.CurrentCell != null)
                {
                    decimal width = 300;
                    // Without help text there is nothing to show, so the form is hidden and the
                    // timer is left as it is.
                    if (toolInfoTag == null || toolInfoTag == null || string.IsNullOrEmpty(toolInfoTag.Info))
                    {
                        this.Hide();
                        return;
                    }
                    string sWith = Convert.ToString(ConfigurationManager.AppSettings["ScopingToolTipWidthInPixel"]);
                    // When the setting parses, the form is parked off-screen at the configured
                    // width and 500 px tall. This lets the rich text box lay out the text and
                    // report line positions before anything is visible. Width keeps its default
                    // when parsing fails.
                    decimal parsedWidth;
                    if (Decimal.TryParse(sWith, out parsedWidth))
                    {
                        width = parsedWidth;
                        this.Location = new Point(-500, -500);
                        this.Size = new Size((int)width, 500);
                    }
                    SetRichtextboxValue(toolInfoTag);
                    int noOfLines = 0;
                    // This is the zero-based line of the last character. Empty text gives index -1
                    // here.
                    noOfLines = richTextBoxToolTip.GetLineFromCharIndex(richTextBoxToolTip.Text.Length - 1);
                    var pos = richTextBoxToolTip.GetPositionFromCharIndex(richTextBoxToolTip.Text.Length - 1);
                    if (noOfLines == 0)
                    {
                        noOfLines = 1;
                    }
                    if (richTextBoxToolTip.Text.Length <= 100)
                    {
                        // This is a rough line estimate for short text, at 6 characters per unit
                        // and 50 px per unit of width. For example, 90 characters at width 300
                        // gives 15 / 6 - 1 = 1.
                        int calLines = richTextBoxToolTip.Text.Length / 6;
                        int noOfSingleLines = (int)width / 50;
                        noOfLines = calLines / noOfSingleLines - 1;
                    }
                    // The form becomes a child control of the grid's form. Any earlier copy with
                    // the same Name is removed first, so the form's Controls never holds it twice.
                    TopLevel = false;
                    if (scopingFormDG.FindForm().Controls.ContainsKey(this.Name))
                    {
                        scopingFormDG.FindForm().Controls.RemoveByKey(this.Name);
                    }
                    scopingFormDG.FindForm().Controls.Add(this);
                   
                    this.Show();

                    this.BringToFront();
                    // The height is taken from the Y of the last character plus a margin of 33 or
                    // 30 px, so the final line and the link fit inside.
                    if (pos.Y == 1)
                    {
                        ////Increase the size to include the link string
                        this.Size = new Size(this.Size.Width, (pos.Y + 33));
                    }
                    else
                    {
                        this.Size = new Size(this.Size.Width, (pos.Y + 30));
                    }

                    ////If controll is not visible after increasing the tool tip size
                    ////change the tool tip location

                    int totalRemainingSpacePerpa = (this.Parent.Height - (y + this.Size.Height));
                    // With at least 10 px to spare below, the tooltip sits just up and left of the
                    // point given. Otherwise it is lifted by the overflow plus 10, then 60 more.
                    // For example, with parent height 400, y 350 and height 80, the space left is
                    // -30, y becomes 310 and the top lands at 250.
                    if (totalRemainingSpacePerpa >= 10)
                    {
                        this.Location = new Point(x - 5, y - 15);
                    }
                    else
                    {
                        y = y + (totalRemainingSpacePerpa) - 10;
                        this.Location = new Point(x - 5, y - 60);
                    }
                    this.Activate();
                    this.Opacity = 1;
                    checkCloseTimer.Enabled = true;
                    // A 1 ms interval makes the timer poll the cursor as often as the message loop
                    // allows. That is how the form closes when the mouse leaves without a
                    // MouseMove on the form.
                    checkCloseTimer.Interval = 1;
                    // One handler is added per show. It stays balanced only if a close branch runs
                    // before the next show.
                    checkCloseTimer.Tick += new EventHandler(checkCloseTimer_Tick);
                    checkCloseTimer.Start();
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// This method is used to load value into the richtext box 
        /// and inserts the links of the attached files
        /// </summary>
        /// <param name="toolInfoTag">the tag element of xml whcih goes into tx;NUmber tag pf the controls</param>
        private void SetRichtextboxValue(TagHelp toolInfoTag)
        {
            richTextBoxToolTip.Text = "";
            // The part of Info after the markers handled so far.
            string restStr = toolInfoTag.Info;
            foreach (LinkFileInfo linkInfo in toolInfoTag.LinkInfo)
            {
                // Each marker ID must occur in what is left of Info, so the markers are listed in
                // the order of the text. Element 1 of the split does not exist when the ID is
                // missing, and that exception reaches the outer catch. postStr holds the text
                // after this marker, up to the next marker with the same ID.
                string preStr = restStr.Split(new[] { linkInfo.ID }, StringSplitOptions.None).First();
                string postStr = restStr.Split(new[] { linkInfo.ID }, StringSplitOptions.None).GetValue(1).ToString();
                int point = richTextBoxToolTip.TextLength + preStr.Length;

                // Setting SelectedText inserts at the caret, so the pieces are added one after
                // another; the text after the last marker is added below the loop.
                richTextBoxToolTip.SelectedText = preStr;
                restStr = postStr;

                // The link text is inserted at the marker's place in the text built so far.
                richTextBoxToolTip.InsertLink(linkInfo.Value, point);
            }
            richTextBoxToolTip.SelectedText = restStr;
            //// If there no link file present then reset the whole string

            if (string.IsNullOrEmpty(richTextBoxToolTip.Text))
            {
                richTextBoxToolTip.Text = toolInfoTag.Info;
            }
        }

        #endregion

        #region Event
        /// <summary>
        /// This method is invoked when the link of attached 
        /// file is clicked
        /// </summary>
        /// <param name="sender">object invoking this method</param>
        /// <param name="e">arguments</param>
        private void richTextBoxToolTip_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            try
            {
                TagHelp tag = richTextBoxToolTip.Tag as TagHelp;
                foreach (LinkFileInfo linkInfo in tag.LinkInfo)
                {
                    try
                    {
                        // The clicked link is matched by its shown text, and only the first match
                        // is opened.
                        if (e.LinkText.Equals(linkInfo.Value))
                        {
                            Process proc = new Process();
                            proc.StartInfo = new ProcessStartInfo();
                            // A file under the configuration folder is preferred. If none is
                            // there, FileName is passed to the shell as it stands.
                            proc.StartInfo.FileName = CommonUtil.GetApplicationStartupPathConfigurationFolder() + linkInfo.FileName;
                            if (File.Exists(proc.StartInfo.FileName))
                                proc.Start();
                            else
                            {
                                proc.StartInfo.FileName = linkInfo.FileName;
                                proc.Start();
                            }
                            break;

                        }
                    }
                    catch
                    {
                        // If starting the process throws, the same target is opened with the
                        // default browser instead. The path is wrapped in quotes so spaces in it
                        // survive as one argument.
                        string browserPath = GetSystemDefaultBrowser();
                        if (browserPath != null && browserPath != "")
                        {
                            var link = CommonUtil.GetApplicationStartupPathConfigurationFolder() + linkInfo.FileName;
                            if (File.Exists(link))
                            {
                                link = "\"" + link + "\"";
                                Process.Start(browserPath, link);
                            }
                            else
                            {
                                link = linkInfo.FileName;
                                link = "\"" + link + "\"";
                                Process.Start(browserPath, link);
                            }
                        }
                        else
                            MsgBox.Show(MessageResource.GEN_13, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
        }

        /// <summary>
        /// This method closes the tool tip when the mouse moves outside of it
        /// </summary>
        /// <param name="sender">the object invoking the event handler</param>
        /// <param name="e">event arguments</param>
        private void FrmToolTipInfo_MouseMove(object sender, MouseEventArgs e)
        {
            CloseMouseMoveAction(Cursor.Position.X, Cursor.Position.Y);
           
        }

        private void richTextBoxToolTip_MouseUp(object sender, MouseEventArgs e)
        {
            CloseMouseMoveAction(Cursor.Position.X, Cursor.Position.Y);
        }

        private void btnMoreInfo_Click(object sender, EventArgs e)
        {
            TagHelp tag = richTextBoxToolTip.Tag as TagHelp;
            if (tag.LinkInfo != null && tag.LinkInfo.Count >= 1)
            {
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo();
                // Only the first link is used, and nothing happens unless that file exists under
                // the configuration folder.
                string filename = CommonUtil.GetApplicationStartupPathConfigurationFolder() + tag.LinkInfo.First<LinkFileInfo>().FileName;
                proc.StartInfo.FileName = filename;
                if (File.Exists(filename))
                    proc.Start();
            }
        }

        private void richTextBoxToolTip_MouseDown(object sender, MouseEventArgs e)
        {
        }

        internal string GetSystemDefaultBrowser()
        {
            string name = string.Empty;
            RegistryKey regKey = null;

            try
            {
                // This reads the command the shell uses for http. The result has its quotes
                // removed and is lowercased, and when it does not end in "exe" it is cut just
                // after the last ".exe" to drop the arguments. Any failure leaves the empty
                // string, which the caller treats as no browser.
                regKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
                //get default browser path 
                name = regKey.GetValue(null).ToString().ToLower().Replace("" + '"' + "", "");
                //remove argument
                if (!name.EndsWith("exe"))
                    name = name.Substring(0, name.LastIndexOf(".exe") + 4);
            }
            catch
            {
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
            return name;
        }

        #endregion

        #region Dispose method
        /// <summary>
        /// DIspose method to be called when class has to disposed of
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Event handlers are detached before the base class disposes the form.
            CommonUtil.DetachEvents(this);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
