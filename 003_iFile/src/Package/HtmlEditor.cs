/*
 * Edits one note, either a footnote or a rich text block, that belongs to one cell of the active
 * Excel worksheet, using a WebBrowser control switched to design mode. On Load, the stored HTML
 * for that cell is read from LayoutData and written into the document, and the parsed innerHTML is
 * kept as the baseline for change checks. Toolbar buttons and the two font boxes pass editing
 * commands to the browser for the current selection. Saving validates the HTML, cleans it,
 * unprotects the workbook, stores the HTML through LayoutData, updates the cell and protects the
 * workbook again. Closing with unsaved changes offers to run that same save first.
 */
using iFile.Classes;
using Microsoft.Office.Interop.Excel;
using mshtml;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace iFile.Package
{
    public class HtmlEditor : System.Windows.Forms.Form
    {
        public static string TempHtmlText = null;
        public static string TempInitialEditorText = null;
        public static Microsoft.Office.Interop.Excel.Worksheet TempWorksheet = null;
        /// <summary>
        /// Chooses between footnote storage and text block storage in BindFootNote and
        /// VwSrcBut_Click. The constructor sets it before Load fires, so BindFootNote reads the
        /// right value.
        /// </summary>
        public bool FootNoteFlag = false;

        /// <summary>
        /// ROW and COL identify the target cell, for example COL "B" and ROW 5 for B5. They are
        /// used to look up the stored note and to build its address.
        /// </summary>
        private int ROW;
        private string COL;

        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.GroupBox GroupBox_Main;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton ToolStripButtonBold;
        private System.Windows.Forms.ToolStripButton ToolStripButtonItalic;
        private System.Windows.Forms.ToolStripButton ToolStripButtonUn;
        private System.Windows.Forms.ToolStripButton ToolStripButtonForeC;
        private System.Windows.Forms.ToolStripButton ToolStripButtonOrd;
        private System.Windows.Forms.ToolStripButton ToolStripButtonBul;
        private System.Windows.Forms.ToolStripButton ToolStripButtonJsL;
        private System.Windows.Forms.ToolStripButton ToolStripButtonJc;
        private System.Windows.Forms.ToolStripButton ToolStripButtonRj;
        private System.Windows.Forms.ToolStripComboBox FontComboBox;
        private System.Windows.Forms.ToolStripComboBox FontSizeComboBox;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button VwSrcBut;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Holds the worksheet that was active when the form was constructed. Every later load and
        /// save uses this sheet's name, even if another sheet becomes active afterwards.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet ws = null;
        /// <summary>
        /// This is only assigned in Form1_Load. Any member that reads it, such as ReadyState and
        /// the font and colour getters, throws NullReferenceException if called before Load.
        /// </summary>
        private IHTMLDocument2 doc;
        /// <summary>
        /// Re-entry guards. FontComboBox_TextChanged sets updatingFontName while it writes the
        /// box's Text, so that write is not treated as a new font request.
        /// </summary>
        private bool updatingFontName = false;
        private bool updatingFontSize = false;
        
        private TextblockText currTxtblkText = null;
        private FootnoteText currFtntText = null;
        /// <summary>
        /// The body innerHTML right after the stored note was written. It stays string.Empty when
        /// the cell has no note, so an untouched empty editor closes without a prompt.
        /// </summary>
        private string initialEditorText = string.Empty;
        /// <summary>
        /// This is true for closes started by the user (Exit or the window's close box).
        /// VwSrcBut_Click clears it around its own Close so that HtmlEditor_FormClosing does not
        /// ask to save again.
        /// </summary>
        private bool fromClose = true;
        /// <summary>
        /// VwSrcBut_Click sets this to true only when it reaches the end of a save.
        /// HtmlEditor_FormClosing clears it before calling the save and cancels the close if it is
        /// still false.
        /// </summary>
        private bool saveSucceeded = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Form Constructor
        /// </summary>
        /// <param name="footNoteFlag"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        public HtmlEditor(bool footNoteFlag, int row, string col)
        {
            // Looks through the application's open forms and closes any HtmlEditor it finds before
            // this one is built.
            for (int i = 0; i < System.Windows.Forms.Application.OpenForms.Count; i++)
            {
                Form frm = System.Windows.Forms.Application.OpenForms[i];
                
                if (frm as HtmlEditor != null)
                {
                    frm.Close();
                }
            }

            InitializeComponent();

            ROW = row;
            COL = col;

            // Takes the sheet from the shared workbook at construction time. Save and load then
            // work against this sheet, not whichever sheet is active later.
            ws = CommonData._WORKBOOK.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
            
            SetupFontComboBox();
            SetupFontSizeComboBox();

            // Loading the note is deferred to Load, because the browser document must exist before
            // it can be put into design mode and written to.
            this.Load += new EventHandler(Form1_Load);

            this.FootNoteFlag = footNoteFlag;
            // InitializeComponent sets the footnote title, so only the text block case needs to
            // replace it.
            if (!footNoteFlag)
                this.Text = "Rich Text Editor";
        }

        public ReadyState ReadyState
        {
            get
            {
                // Maps the document's readyState string without regard to case. Any value not
                // listed here reads as Uninitialized, so the getters below treat it as not ready.
                switch (doc.readyState.ToLower())
                {
                    case "uninitialized":
                        return ReadyState.Uninitialized;
                    case "loading":
                        return ReadyState.Loading;
                    case "loaded":
                        return ReadyState.Loaded;
                    case "interactive":
                        return ReadyState.Interactive;
                    case "complete":
                        return ReadyState.Complete;
                    default:
                        return ReadyState.Uninitialized;
                }
            }
        }

        /// <summary>
        /// Turns a colour value from queryCommandValue into a Color. An empty string gives black.
        /// </summary>
        private static Color ConvertToColor(string clrs)
        {
            if (clrs == "")
                return Color.Black;

            int r, g, b, color;

            if (clrs.StartsWith("#"))
            {
                // Hex form is read as RRGGBB. For example, "#FF8000" gives 0xFF8000, which is
                // r=255, g=128, b=0.
                color = Convert.ToInt32(clrs.Substring(1), 16);

                r = (color >> 16) & 0xFF;
                g = (color >> 8) & 0xFF;
                b = color & 0xFF;
            }
            else
            {
                // Numeric form is read with red in the low byte. For example, "255" gives r=255,
                // g=0, b=0, and "65280" gives g=255.
                color = Convert.ToInt32(clrs);
                r = color & 0xFF;
                g = (color >> 8) & 0xFF;
                b = (color >> 16) & 0xFF;
            }

            Color c = Color.FromArgb(r, g, b);

            return c;
        }


        [System.ComponentModel.Browsable(false)]
        public Color EditorForeColor
        {
            get
            {
                // Before the document is complete there is no selection to query, so black is
                // returned.
                if (ReadyState != iFile.Classes.ReadyState.Complete)
                    return Color.Black;
                else
                    return ConvertToColor(doc.queryCommandValue("ForeColor").ToString());
            }
            set
            {
                // Formats the colour as #RRGGBB. For example, Color(255,128,0) gives "#FF8000".
                // The alpha channel is dropped.
                string clrs = String.Format("#{0:X2}{1:X2}{2:X2}", value.R, value.G, value.B);
                webBrowser1.Document.ExecCommand("ForeColor", false, clrs);
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Design mode must be switched on before BindFootNote writes content, so that the
            // written note can be edited.
            doc = (IHTMLDocument2)webBrowser1.Document.DomDocument;
            doc.designMode = "On";

            BindFootNote();
        }

        private void BoldBut_Click(object sender, EventArgs e)
        {
            doc.execCommand("Bold", false, null);
        }

        /// <summary>
        /// Shows the selection's text and HTML. It then replaces the selection with a marker
        /// string, selects the whole document, finds the marker and replaces it with fixed text.
        /// </summary>
        private void SelBut_Click(object sender, EventArgs e)
        {
            //Get the selected text
            IHTMLTxtRange range = (IHTMLTxtRange)doc.selection.createRange();

            System.Windows.Forms.MessageBox.Show("Text Selected: " + range.text);
            System.Windows.Forms.MessageBox.Show("HTML Selected: " + range.htmlText);

            // Generate a unique bookmark (insert it in the textbox
            // so that I can see where it goes in the html)
            System.Windows.Forms.MessageBox.Show("Inserting Peter Pan into selection point");
            string bookmark = "##INSERTPOINT##";
            range.text = bookmark;

            // Get the new html (now that the unique bookmark does)
            // exist in the text
            doc.execCommand("SelectAll", false, null);
            range = (IHTMLTxtRange)doc.selection.createRange();
            range.findText(bookmark, 0, 0);
            range.select();
            range.text = "Peter Pan";
        }

        private void VwSrcBut_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the workbook's name count; the value is not used later in this method.
                int NCount = CommonData._WORKBOOK.Names.Count;
                
                string htmlText = doc.body.innerHTML;
                
                // The checks run in order and each one returns with a warning. The order is: empty
                // HTML, HTML with no visible text (for example only "<p></p>"), unchanged HTML,
                // more than 1000000 characters, and HTML that is only line breaks.
                if (string.IsNullOrEmpty(htmlText))
                {
                    MessageBox.Show("Cannot save blank data ", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                if(string.IsNullOrEmpty(doc.body.innerText.ToNullString()))
                {
                    MessageBox.Show("Cannot save blank data", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                // Compares against the baseline captured by BindFootNote. Both values come from
                // innerHTML of the same parser, so a note reloaded without edits compares equal.
                if (initialEditorText == htmlText)
                {
                    MessageBox.Show("Cannot save because no data changes are made", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
               
                if (htmlText.Length > 1000000)
                {
                    MessageBox.Show("You can not add more than 1000000 characters", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                string test = htmlText.Replace("\r\n", "");
                
                if (test == "")
                {
                    MessageBox.Show("Can not save blank data", "BRADENO iFile", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                
                // The cleaned output, not the raw editor HTML, is what gets stored.
                CleanHtml clean = new CleanHtml();
                clean.InputString = htmlText;
                clean.Clean();
                
                Startup s = new Startup();
                // The workbook and sheets are unprotected before LayoutData and the cell are
                // written. They are locked and protected again only after both branches finish.
                Startup.UnProtect();
                
                s.UnlockAllSheets(ws.Name);

                if (FootNoteFlag)
                {
                    FootnoteText fnt = new FootnoteText();
                    fnt.FootnoteValue = clean.OutputString;

                    currFtntText = new FootnoteText();
                    // Builds a formula string instead of a plain address, so the row comes from
                    // ROW() of an absolute reference. For example, COL "B", ROW 5 and sheet Data
                    // give ="B"&ROW('Data'!$B$5).
                    currFtntText.CellAddress = "=\"" + COL + "\"&ROW('" + ws.Name + "'!$" + COL + "$" + ROW + ")";
                    currFtntText.SheetName = ws.Name;
                    currFtntText.FootnoteValue = fnt.FootnoteValue;

                    if (LayoutData.AddFootnoteText(currFtntText))
                    {
                        Microsoft.Office.Interop.Excel.Range rng = ws.get_Range(COL + ROW, System.Type.Missing);
                        // The cell is marked only when LayoutData reports that the footnote was
                        // added.
                        CommonData.SetFootnoteTextAddedComment(ref rng);
                    }
                }
                else
                {
                    TextblockText txb = new TextblockText();
                    txb.TextblockValue = clean.OutputString;
                   
                    currTxtblkText = new TextblockText();
                    currTxtblkText.CellAddress = "=\"" + COL + "\"&ROW('" + ws.Name + "'!$" + COL + "$" + ROW + ")";
                    currTxtblkText.SheetName = ws.Name;
                    currTxtblkText.TextblockValue = txb.TextblockValue;

                   if (LayoutData.AddTextblockText(currTxtblkText))
                   {
                        // For a text block, the cell gets TextData.RichTextKey as its value and is
                        // locked, but only when LayoutData accepted the text.
                        ws.get_Range(COL + ROW, System.Type.Missing).Value2 = TextData.RichTextKey;
                        ws.get_Range(COL + ROW, System.Type.Missing).Locked = true;
                    }
                }

                s.LockAllSheets(ws.Name);
                Startup.Protect();

                saveSucceeded = true;
                // fromClose is cleared only for this Close, so HtmlEditor_FormClosing skips its
                // unsaved-changes prompt. It is then restored for later closes.
                fromClose = false;
                this.Close();
                fromClose = true;
            }
            catch (Exception er)
            {
                // Any failure shows its message and leaves saveSucceeded unchanged. When called
                // from HtmlEditor_FormClosing, that keeps the form open.
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// Lowercases only bare tags in the list. For example, "&lt;P&gt;x&lt;/P&gt;" becomes
        /// "&lt;p&gt;x&lt;/p&gt;", but "&lt;P class=a&gt;" is left as it is, because only exact
        /// "&lt;TAG&gt;" and "&lt;/TAG&gt;" strings are replaced.
        /// </summary>
        private static string LowerCaseHtml(string html)
        {
            string[] tags = new string[] { "DIV", "SPAN", "P", "BR", "TABLE", "TD", "TR", "THEAD", "TFOOT", "TBODY", "TH", "COL", "COLGROUP" };
            
            string[] spl = html.Split('<');

            foreach (string t in tags)
            {
                html = html.Replace("<" + t + ">", "<" + t.ToLower() + ">");
                html = html.Replace("</" + t + ">", "</" + t.ToLower() + ">");
            }
         
            return html;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            SelectForeColor();
        }

        /// <summary>
        ///  Changes the underline setting for selected text

        public void Underline()
        {
            webBrowser1.Document.ExecCommand("Underline", false, null);
        }

        /// <summary>
        /// Displays the Forecolor dialog
        public void SelectForeColor()
        {
            // Starts the dialog at the selection's current colour. The colour is applied only when
            // the user confirms.
            Color clr = EditorForeColor;
            if (ShowColorDialog(ref clr))
                EditorForeColor = clr;
        }

        /// <summary>
        /// Private method used to display the Color Selection dialog
        private bool ShowColorDialog(ref Color color)
        {
            bool res;
            // Limits the dialog to its basic solid colours, with no custom colour panel. The ref
            // colour is changed only on OK, and the method then returns true.
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.SolidColorOnly = true;
                dlg.AllowFullOpen = false;
                dlg.AnyColor = false;
                dlg.FullOpen = false;
                dlg.CustomColors = null;
                dlg.Color = color;

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    res = true;
                    color = dlg.Color;
                }
                else
                {
                    res = false;
                }
            }
            return res;
        }

        private void buttonUnderline_Click(object sender, EventArgs e)
        {
            Underline();
        }

        public void OrderedList()
        {
            webBrowser1.Document.ExecCommand("InsertOrderedList", false, null);
        }


        public void UnorderedList()
        {
            webBrowser1.Document.ExecCommand("InsertUnorderedList", false, null);
        }


        private void buttonBulleted_Click(object sender, EventArgs e)
        {
            UnorderedList();
        }

        public void JustifyLeft()
        {
            webBrowser1.Document.ExecCommand("JustifyLeft", false, null);
        }

        /// <summary>
        /// Justify text to left, right, or center

        public void JustifyRight()
        {
            webBrowser1.Document.ExecCommand("JustifyRight", false, null);
        }

        public void JustifyCenter()
        {
            webBrowser1.Document.ExecCommand("JustifyCenter", false, null);
        }

        public void Italic()
        {
            webBrowser1.Document.ExecCommand("Italic", false, null);
        }

        public void Delete()
        {
            webBrowser1.Document.ExecCommand("Delete", false, null);
        }

        /// <summary>
        /// Insert html image object into editor

        public void InsertImage()
        {
            // Passes true for the UI flag, so the browser shows its own image dialog instead of
            // taking a source from code.
            webBrowser1.Document.ExecCommand("InsertImage", true, null);
        }

        /// <summary>
        /// Insert hypertext link into editor
        public void InsertLink(string url)
        {
            // Turns the current selection into a link to url.
            webBrowser1.Document.ExecCommand("CreateLink", false, url);
        }

        public void JustifyFull()
        {
            webBrowser1.Document.ExecCommand("JustifyFull", false, null);
        }

        private void ToolStripButtonBold_Click(object sender, EventArgs e)
        {
            doc.execCommand("Bold", false, null);
        }
        
        private void ToolStripButtonItalic_Click(object sender, EventArgs e)
        {
            Italic();
        }

        private void ToolStripButtonUn_Click(object sender, EventArgs e)
        {
            Underline();
        }
        
        private void ToolStripButtonForeC_Click(object sender, EventArgs e)
        {
            SelectForeColor();
        }

        private void ToolStripButtonImg_Click(object sender, EventArgs e)
        {
        }

        private void ToolStripButtonJsL_Click(object sender, EventArgs e)
        {
            JustifyLeft();
        }

        private void ToolStripButtonJc_Click(object sender, EventArgs e)
        {
            JustifyCenter();
        }
        
        private void ToolStripButtonRj_Click(object sender, EventArgs e)
        {
            JustifyRight();
        }
        
        private void ToolStripButtonOrd_Click(object sender, EventArgs e)
        {
            OrderedList();
        }
        
        private void ToolStripButtonBul_Click(object sender, EventArgs e)
        {
            UnorderedList();
        }

        private void SetupFontComboBox()
        {
            AutoCompleteStringCollection acsc = new AutoCompleteStringCollection();

            // Fills the list and the autocomplete source from every installed font family, so
            // typed names suggest matching fonts.
            foreach (FontFamily f in FontFamily.Families)
            {
                FontComboBox.Items.Add(f.Name);
                acsc.Add(f.Name);
            }

            // The font is applied when the box loses focus, not on every keystroke, so a partly
            // typed name is not sent to the editor.
            FontComboBox.Leave +=new EventHandler(FontComboBox_TextChanged);
            FontComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            FontComboBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            FontComboBox.AutoCompleteCustomSource = acsc;
        }

        [System.ComponentModel.Browsable(false)]
        public FontFamily FontName
        {
            get
            {
                if (ReadyState != iFile.Classes.ReadyState.Complete)
                    return null;
                // Returns null when the document is not complete or when the command value is not
                // a string.
                string fontName = doc.queryCommandValue("FontName") as string;
                if (fontName == null)
                    return null;
                else
                    return new FontFamily(fontName);
            }
            set
            {
                // A null value is ignored, so clearing the font box does not send an empty font
                // name.
                if (value != null)
                    webBrowser1.Document.ExecCommand("FontName", false, value.Name);
            }
        }

        private void SetupFontSizeComboBox()
        {
            // Offers the seven HTML font sizes, 1 to 7, that the FontSize command accepts.
            for (int i = 1; i <= 7; ++i)
            {
                FontSizeComboBox.Items.Add(i.ToString());
            }

            FontSizeComboBox.TextChanged += new EventHandler(FontSizeComboBox_TextChanged);
            FontSizeComboBox.KeyPress += new KeyPressEventHandler(FontSizeComboBox_KeyPress);
        }

        private void FontSizeComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsNumber(e.KeyChar))
            {
                e.Handled = true;
                // Every digit key is consumed. Only 1 to 7 replace the whole text, so pressing 8
                // or 0 does nothing. Other printable keys are blocked, and control keys such as
                // Backspace pass through.
                if (e.KeyChar <= '7' && e.KeyChar > '0')
                    FontSizeComboBox.Text = e.KeyChar.ToString();
            }
            else if (!Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void FontSizeComboBox_TextChanged(object sender, EventArgs e)
        {
            if (updatingFontSize)
                return;

            // Any text that is not 1 to 7, including empty text after Backspace, applies size 7.
            switch (FontSizeComboBox.Text.Trim())
            {
                case "1":
                    this.FontSize = iFile.Package.FontSize.One;
                    break;
                case "2":
                    this.FontSize = iFile.Package.FontSize.Two; break;
                case "3":
                    this.FontSize = iFile.Package.FontSize.Three; break;
                case "4":
                    this.FontSize = iFile.Package.FontSize.Four; break;
                case "5":
                    this.FontSize = iFile.Package.FontSize.Five; break;
                case "6":
                    this.FontSize = iFile.Package.FontSize.Six; break;
                case "7":
                    this.FontSize = iFile.Package.FontSize.Seven; break;
                default:
                    this.FontSize = iFile.Package.FontSize.Seven; break;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public FontSize FontSize
        {
            get
            {
                if (ReadyState != iFile.Classes.ReadyState.Complete)
                    return FontSize.NA;
                // A mixed selection or an unexpected value falls through to NA.
                switch (doc.queryCommandValue("FontSize").ToString())
                {
                    case "1":
                        return iFile.Package.FontSize.One;
                    case "2":
                        return iFile.Package.FontSize.Two;
                    case "3":
                        return iFile.Package.FontSize.Three;
                    case "4":
                        return iFile.Package.FontSize.Four;
                    case "5":
                        return iFile.Package.FontSize.Five;
                    case "6":
                        return iFile.Package.FontSize.Six;
                    case "7":
                        return iFile.Package.FontSize.Seven;
                }
                return FontSize.NA;
            }
            set
            {
                int nValue;

                switch (value)
                {
                    case iFile.Package.FontSize.One:
                        nValue = 1;
                        break;
                    case iFile.Package.FontSize.Two:
                        nValue = 2; break;
                    case iFile.Package.FontSize.Three:
                        nValue = 3; break;
                    case iFile.Package.FontSize.Four:
                        nValue = 4; break;
                    case iFile.Package.FontSize.Five:
                        nValue = 5; break;
                    case iFile.Package.FontSize.Six:
                        nValue = 6; break;
                    case iFile.Package.FontSize.Seven:
                        nValue = 7; break;
                    default:
                        // NA and any other unlisted value are sent as size 7.
                        nValue = 7; break;
                }
                webBrowser1.Document.ExecCommand("FontSize", false, nValue.ToString());
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Loads the stored note for this sheet and cell into the editor. When nothing is stored,
        /// the editor stays blank and initialEditorText stays empty.
        /// </summary>
        private void BindFootNote()
        {
            if (FootNoteFlag)
            {
                currFtntText = LayoutData.GetSingleFootnoteText(ws.Name, COL, ROW);

                if (currFtntText != null && !string.IsNullOrEmpty(currFtntText.FootnoteValue))
                {
                    // Writing goes through the document, so the text is parsed. The baseline is
                    // then read back from innerHTML instead of the stored string, so later
                    // comparisons use the same form.
                    doc.write(currFtntText.FootnoteValue);
                    initialEditorText = doc.body.innerHTML;
                }
            }
            //textblock text
            else
            {
                currTxtblkText = LayoutData.GetSingleTextblockText(ws.Name, COL, ROW);

                if (currTxtblkText != null && !string.IsNullOrEmpty(currTxtblkText.TextblockValue))
                {
                    doc.write(currTxtblkText.TextblockValue);
                    initialEditorText = doc.body.innerHTML;
                }
            }
        }

        private void HtmlEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes started by VwSrcBut_Click pass straight through.
            if (fromClose != true)
                return;

            string currentHtmlText = "";

            try
            {
                if (!string.IsNullOrEmpty(doc.body.innerHTML))
                    currentHtmlText = doc.body.innerHTML;

                // Any difference from the loaded baseline counts as a change, including
                // formatting-only edits.
                if (initialEditorText != currentHtmlText)
                {
                    DialogResult res = MessageBox.Show("The Content is changed, " + Environment.NewLine + "Do you want to Save Changes ?", "BRADENO iFile - Save Before Close", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Information);
                    if (res == DialogResult.Yes)
                    {
                        saveSucceeded = false;
                        // Runs the full save, including its validation. If validation warns or the
                        // save throws, saveSucceeded stays false and the close is cancelled.
                        // Choosing No closes without saving.
                        VwSrcBut_Click(sender,e);
                        if (!saveSucceeded)
                            e.Cancel = true;
                    }
                }
            }
            catch
            {
            }
        }
             
        private void FontComboBox_TextChanged(object sender, EventArgs e)
        {
            if (updatingFontName)
                return;

            FontFamily neededFont;

            try
            {
                // The FontFamily constructor throws for a name that is not installed. In that case
                // the box is reset to the selection's current font, or cleared when that is
                // unknown.
                neededFont = new FontFamily(FontComboBox.Text);
            }
            catch (Exception)
            {
                updatingFontName = true;
                if (FontName == null)
                {
                    FontComboBox.Text = string.Empty;
                }
                else
                {
                    FontComboBox.Text = FontName.GetName(0);
                }
                updatingFontName = false;

                return;
            }

            FontName = neededFont;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser starts at about:blank so a document exists by the time Form1_Load sets
        /// design mode. FontSizeComboBox's Leave event also runs the size handler, which then runs
        /// on both text change and leaving the box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HtmlEditor));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.GroupBox_Main = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.VwSrcBut = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonExit = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolStripButtonBold = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonItalic = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonUn = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonForeC = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonOrd = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonBul = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonJsL = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonJc = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonRj = new System.Windows.Forms.ToolStripButton();
            this.FontComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.FontSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.GroupBox_Main.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(3, 16);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(2);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(15, 16);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(804, 470);
            this.webBrowser1.TabIndex = 1;
            this.webBrowser1.Url = new System.Uri("about:blank", System.UriKind.Absolute);
            // 
            // GroupBox_Main
            // 
            this.GroupBox_Main.Controls.Add(this.webBrowser1);
            this.GroupBox_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupBox_Main.Location = new System.Drawing.Point(0, 25);
            this.GroupBox_Main.Name = "GroupBox_Main";
            this.GroupBox_Main.Size = new System.Drawing.Size(810, 489);
            this.GroupBox_Main.TabIndex = 11;
            this.GroupBox_Main.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 514);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(20, 5, 5, 5);
            this.panel1.Size = new System.Drawing.Size(810, 45);
            this.panel1.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.VwSrcBut);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(523, 5);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.panel3.Size = new System.Drawing.Size(154, 35);
            this.panel3.TabIndex = 5;
            // 
            // VwSrcBut
            // 
            this.VwSrcBut.BackColor = System.Drawing.Color.Gray;
            this.VwSrcBut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VwSrcBut.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.VwSrcBut.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.VwSrcBut.ForeColor = System.Drawing.Color.White;
            this.VwSrcBut.Location = new System.Drawing.Point(20, 5);
            this.VwSrcBut.Margin = new System.Windows.Forms.Padding(2);
            this.VwSrcBut.Name = "VwSrcBut";
            this.VwSrcBut.Size = new System.Drawing.Size(114, 25);
            this.VwSrcBut.TabIndex = 3;
            this.VwSrcBut.Text = "Save Note";
            this.VwSrcBut.UseVisualStyleBackColor = false;
            this.VwSrcBut.Click += new System.EventHandler(this.VwSrcBut_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonExit);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(677, 5);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.panel2.Size = new System.Drawing.Size(128, 35);
            this.panel2.TabIndex = 4;
            // 
            // buttonExit
            // 
            this.buttonExit.BackColor = System.Drawing.Color.Gray;
            this.buttonExit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.buttonExit.ForeColor = System.Drawing.Color.White;
            this.buttonExit.Location = new System.Drawing.Point(20, 5);
            this.buttonExit.Margin = new System.Windows.Forms.Padding(2);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(88, 25);
            this.buttonExit.TabIndex = 4;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButtonBold,
            this.ToolStripButtonItalic,
            this.ToolStripButtonUn,
            this.ToolStripButtonForeC,
            this.ToolStripButtonOrd,
            this.ToolStripButtonBul,
            this.ToolStripButtonJsL,
            this.ToolStripButtonJc,
            this.ToolStripButtonRj,
            this.FontComboBox,
            this.FontSizeComboBox});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(810, 25);
            this.toolStrip1.TabIndex = 14;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // ToolStripButtonBold
            // 
            this.ToolStripButtonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonBold.Image = iFile.Properties.Resources.bold1;
            this.ToolStripButtonBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonBold.Name = "ToolStripButtonBold";
            this.ToolStripButtonBold.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonBold.ToolTipText = "Bold";
            this.ToolStripButtonBold.Click += new System.EventHandler(this.ToolStripButtonBold_Click);
            // 
            // ToolStripButtonItalic
            // 
            this.ToolStripButtonItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonItalic.Image = iFile.Properties.Resources.italic;
            this.ToolStripButtonItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonItalic.Name = "ToolStripButtonItalic";
            this.ToolStripButtonItalic.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonItalic.Text = "toolStripButton2";
            this.ToolStripButtonItalic.ToolTipText = "Italic";
            this.ToolStripButtonItalic.Click += new System.EventHandler(this.ToolStripButtonItalic_Click);
            // 
            // ToolStripButtonUn
            // 
            this.ToolStripButtonUn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonUn.Image = iFile.Properties.Resources.underscore;
            this.ToolStripButtonUn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonUn.Name = "ToolStripButtonUn";
            this.ToolStripButtonUn.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonUn.Text = "toolStripButton1";
            this.ToolStripButtonUn.ToolTipText = "Underline";
            this.ToolStripButtonUn.Click += new System.EventHandler(this.ToolStripButtonUn_Click);
            // 
            // ToolStripButtonForeC
            // 
            this.ToolStripButtonForeC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonForeC.Image = iFile.Properties.Resources.color;
            this.ToolStripButtonForeC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonForeC.Name = "ToolStripButtonForeC";
            this.ToolStripButtonForeC.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonForeC.Text = "toolStripButton3";
            this.ToolStripButtonForeC.ToolTipText = "Color";
            this.ToolStripButtonForeC.Click += new System.EventHandler(this.ToolStripButtonForeC_Click);
            // 
            // ToolStripButtonOrd
            // 
            this.ToolStripButtonOrd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonOrd.Image = iFile.Properties.Resources.ol;
            this.ToolStripButtonOrd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonOrd.Name = "ToolStripButtonOrd";
            this.ToolStripButtonOrd.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonOrd.Text = "toolStripButton5";
            this.ToolStripButtonOrd.ToolTipText = "Numbering";
            this.ToolStripButtonOrd.Click += new System.EventHandler(this.ToolStripButtonOrd_Click);
            // 
            // ToolStripButtonBul
            // 
            this.ToolStripButtonBul.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonBul.Image = iFile.Properties.Resources.uol;
            this.ToolStripButtonBul.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonBul.Name = "ToolStripButtonBul";
            this.ToolStripButtonBul.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonBul.Text = "toolStripButton1";
            this.ToolStripButtonBul.ToolTipText = "Bullets";
            this.ToolStripButtonBul.Click += new System.EventHandler(this.ToolStripButtonBul_Click);
            // 
            // ToolStripButtonJsL
            // 
            this.ToolStripButtonJsL.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonJsL.Image = iFile.Properties.Resources.lj;
            this.ToolStripButtonJsL.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonJsL.Name = "ToolStripButtonJsL";
            this.ToolStripButtonJsL.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonJsL.Text = "toolStripButton1";
            this.ToolStripButtonJsL.ToolTipText = "Align Text Left";
            this.ToolStripButtonJsL.Click += new System.EventHandler(this.ToolStripButtonJsL_Click);
            // 
            // ToolStripButtonJc
            // 
            this.ToolStripButtonJc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonJc.Image = iFile.Properties.Resources.cj;
            this.ToolStripButtonJc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonJc.Name = "ToolStripButtonJc";
            this.ToolStripButtonJc.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonJc.Text = "toolStripButton2";
            this.ToolStripButtonJc.ToolTipText = "Align Text Center";
            this.ToolStripButtonJc.Click += new System.EventHandler(this.ToolStripButtonJc_Click);
            // 
            // ToolStripButtonRj
            // 
            this.ToolStripButtonRj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButtonRj.Image = iFile.Properties.Resources.rj;
            this.ToolStripButtonRj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonRj.Name = "ToolStripButtonRj";
            this.ToolStripButtonRj.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButtonRj.Text = "toolStripButton3";
            this.ToolStripButtonRj.ToolTipText = "Align Text Right";
            this.ToolStripButtonRj.Click += new System.EventHandler(this.ToolStripButtonRj_Click);
            // 
            // FontComboBox
            // 
            this.FontComboBox.Name = "FontComboBox";
            this.FontComboBox.Size = new System.Drawing.Size(121, 25);
            this.FontComboBox.ToolTipText = "Font Family";
            this.FontComboBox.Leave += new System.EventHandler(this.FontComboBox_TextChanged);
            // 
            // FontSizeComboBox
            // 
            this.FontSizeComboBox.Name = "FontSizeComboBox";
            this.FontSizeComboBox.Size = new System.Drawing.Size(75, 25);
            this.FontSizeComboBox.ToolTipText = "Font Size";
            this.FontSizeComboBox.Leave += new System.EventHandler(this.FontSizeComboBox_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(449, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(164, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "*Please do not copy images";
            // 
            // HtmlEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(810, 559);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.GroupBox_Main);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "HtmlEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Foot Note Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HtmlEditor_FormClosing);
            this.GroupBox_Main.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
