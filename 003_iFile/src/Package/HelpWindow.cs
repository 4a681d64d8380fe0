/*
 * Shows details about the Excel cell that is currently selected in a worksheet: the element
 * properties, the dimension-domain properties and the documentation text for the layout cell at
 * that position. LoadElementDetails, which the ws_SelectionChange handler also runs, finds the
 * layout that contains the active cell. It then looks the cell up in the shared static
 * lstLytCellProp cache, fills that cache through ReadLayoutCellProperties when the cell is
 * missing, and passes the properties it found to SetElementDetails. SetElementDetails binds the
 * two grids and calls GetDocumentationForCell, which builds an HTML string in dataSource, renders
 * it in the WebBrowser held in _web and copies the rendered result into the rich text box through
 * the clipboard. Each section is shown or hidden by setting its panel's Tag and calling
 * panelToggle_Click; when no cell data is found, everything is cleared and all sections are
 * toggled by CollapseAllPanel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iFile.Classes;
using Microsoft.Office.Interop.Excel;
using System.IO;
using ZenvaNia.Classes;
using iFile.Project;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package
{
    /// <summary>
    /// Single shared form reached through GetInstance; Dispose clears formObject, so the next
    /// GetInstance call builds a fresh form.
    /// </summary>
    public class HelpWindow : Form
    {
        #region "Variables"

        /// <summary>
        /// HTML text built by GetDocumentationForCell or ReadHtmlDoc; SetElementDetails checks
        /// whether it is empty to decide which Tag the documentation panel gets before its toggle.
        /// </summary>
        public string dataSource;
        /// <summary>
        /// Singleton reference; it is null before the first GetInstance call and again after
        /// Dispose.
        /// </summary>
        public static HelpWindow formObject = null;
        /// <summary>
        /// Worksheet whose active cell is inspected; LoadElementDetails reads
        /// ws.Application.ActiveCell and passes ws to the layout readers.
        /// </summary>
        private Worksheet ws;
        /// <summary>
        /// Supplies label and documentation text for element, dimension and domain hrefs, looked up
        /// by label role.
        /// </summary>
        private TaxonomyLoader.TaxonomyManaging txm;
        /// <summary>
        /// Browser reused by GetWebBrowser to render dataSource so that its formatted output can be
        /// copied into rtfDocument.
        /// </summary>
        public WebBrowser _web;
        /// <summary>
        /// Static cache of cell properties for one layout, shared by every instance; each
        /// ReadLayoutCellProperties call replaces the whole list, so a lookup for a cell in another
        /// layout misses and triggers a reload.
        /// </summary>
        public static List<LayoutCellProperties> lstLytCellProp = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelHelpWindow;
        private System.Windows.Forms.TextBox textBoxSelectedElement;
        private System.Windows.Forms.Panel panelProperty;
        private System.Windows.Forms.DataGridView dataGridViewProp;
        private System.Windows.Forms.Label labelProp;
        private System.Windows.Forms.Panel panelDimDom;
        private System.Windows.Forms.DataGridView dgvDimDomProp;
        private System.Windows.Forms.Label labelDimDom;
        private System.Windows.Forms.Panel panelDocuments;
        private System.Windows.Forms.Label labelDocument;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblCurrCell;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox rtfDocument;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Tag values placed on a section panel just before panelToggle_Click runs on that panel's
        /// label.
        /// </summary>
        public struct HelpWindowsKeyWords
        {
            public const string Open = "Open";
            public const string Close = "Close";
        }
        #endregion
        #region "Instance"
        /// <summary>
        /// Returns the cached form, creating it on the first call or after Dispose has cleared
        /// formObject.
        /// </summary>
        public static HelpWindow GetInstance()
        {
            if (formObject == null)
            {
                formObject = new HelpWindow();
            }
            return formObject;
        }
        #endregion

        #region "Control Events"

        /// <summary>
        /// Blanks the documentation text and dataSource, then tags all three section panels Open
        /// through each label's Parent and toggles each one; SetElementDetails uses this same
        /// Open-then-toggle pair for a section that has nothing to show.
        /// </summary>
        private void CollapseAllPanel()
        {
            rtfDocument.Text = string.Empty;
            dataSource = string.Empty;
            labelProp.Parent.Tag = HelpWindowsKeyWords.Open;
            labelDimDom.Parent.Tag = HelpWindowsKeyWords.Open;
            labelDocument.Parent.Tag = HelpWindowsKeyWords.Open;
            panelToggle_Click(labelProp, null);
            panelToggle_Click(labelDimDom, null);
            panelToggle_Click(labelDocument, null);
        }

        /// <summary>
        /// Excel selection handler that refreshes the details by reading the active cell again.
        /// </summary>
        private void ws_SelectionChange(Range Target)
        {
            LoadElementDetails();
        }

        /// <summary>
        /// Get the instance of active cell of structure tag , get DataGridView and write values in it
        /// </summary>
        public void LoadElementDetails()
        {
            // Stays true unless a cell with a primary element is found; every other branch ends in
            // CollapseAllPanel.
            bool toCollapse;
            toCollapse = true;
            Range activeCell = ws.Application.ActiveCell;
            // Converts the numeric column to its letter form with ExtensionMethods.Chr, so that
            // actCol matches the ColName values stored in the cache.
            string actCol = ExtensionMethods.Chr(activeCell.Column);
            int actRow = activeCell.Row;
            string sheetName = ws.Name.ToNullString();
            lblCurrCell.Text = actCol + actRow;

            // Details are loaded only while the form sits inside a parent control; otherwise the
            // panels are just collapsed.
            if (Parent != null)
            {                               
                if (ws != null)
                {
                    Placeholder actPh = null;
                    LayoutDetails actLyt = null;
                    // Finds the placeholder and layout that cover the active cell; actCol and
                    // actRow are passed by ref, so the range check and the cache lookups below use
                    // whatever values this call leaves in them.
                    RightClickPopup.GetPlaceholderLayoutForActiveCell(ref actCol, ref actRow, ref actPh,ref actLyt);
                    if (actLyt != null)
                    {
                        // The cell must lie inside the layout's table placeholder, inclusive on
                        // all four edges; columns are compared through the Asc() values of their
                        // letters.
                        if (actCol.Asc() >= actLyt.TablePlaceholder.StartCol.Asc() && actCol.Asc() <= actLyt.TablePlaceholder.EndCol.Asc() &&
                                actRow >= actLyt.TablePlaceholder.StartRow && actRow <= actLyt.TablePlaceholder.EndRow)
                        {
                            LayoutCellProperties lytcTemp = null;
                            if (lstLytCellProp != null)
                            {
                                // Cache hits need the column, row and sheet name to match; on a
                                // miss, a cell whose interior ColorIndex is not 15 reloads the
                                // whole layout and the lookup is retried once.
                                lytcTemp = lstLytCellProp.Find(p => p.ColName == actCol && p.RowNo == actRow && p.SheetName == sheetName);
                                if (lytcTemp == null && (int)activeCell.Interior.ColorIndex != 15)
                                {
                                    ReadLayoutCellProperties(actLyt, ws);
                                    lytcTemp = lstLytCellProp.Find(p => p.ColName == actCol && p.RowNo == actRow && p.SheetName == sheetName);
                                }
                            }
                            else if ((int)activeCell.Interior.ColorIndex != 15)
                            {
                                // There is no cache yet, so it is built from this layout; a cell
                                // with ColorIndex 15 skips this step, lytcTemp stays null and the
                                // panels are cleared.
                                ReadLayoutCellProperties(actLyt, ws);
                                lytcTemp = lstLytCellProp.Find(p => p.ColName == actCol && p.RowNo == actRow && p.SheetName == sheetName);
                            }

                            if (lytcTemp != null)
                            {
                                // Only cells bound to a primary element show details; cached cells
                                // without one are cleared and collapsed.
                                if (lytcTemp.PrimaryElement != null)
                                {
                                    // In layouts holding a #DYNDOM# placeholder,
                                    // LayoutData.UpdateLeftTopExplicitDomainElements recomputes
                                    // the domain elements for this cell, and the result overwrites
                                    // the list stored on the cached entry.
                                    if (actLyt.Placeholders.Find(p => p.PlaceholderId == "#DYNDOM#") != null)
                                    {
                                        lytcTemp.DomainElements = LayoutData.UpdateLeftTopExplicitDomainElements(actLyt, ws, actCol, actRow, lytcTemp.DomainElements);
                                    }

                                    bool IsLytMasterData = false;
                                    MasterData md = new MasterData();
                                    // For master-data layouts, GetDocumentationForCell also
                                    // appends the typed domain elements.
                                    IsLytMasterData = md.IsMasterDataLayout(actLyt, ws);
                                    SetElementDetails(lytcTemp.PrimaryElement, lytcTemp, IsLytMasterData);
                                    toCollapse = false;
                                }
                                else
                                {
                                    ClearData();
                                    toCollapse = true;
                                }
                            }
                            else
                            {
                                ClearData();
                                toCollapse = true;
                            }
                        }
                        else
                        {
                            ClearData();
                            toCollapse = true;
                        }
                    }                    
                    else
                    {
                        ClearData();
                        toCollapse = true;
                    }

                }
            }
            if (toCollapse)
                CollapseAllPanel();
        }

        /// <summary>
        /// Unbinds both grids and blanks the documentation text and dataSource; the catch only
        /// rethrows, so any error still reaches the caller.
        /// </summary>
        private void ClearData()
        {
            try
            {
                dataGridViewProp.DataSource = null;
                dgvDimDomProp.DataSource = null;
                rtfDocument.Text = string.Empty;
                dataSource = string.Empty;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds lstLytCellProp for the whole layout from the global start date, end date, unit
        /// and scale, replacing whichever layout was cached before.
        /// </summary>
        private void ReadLayoutCellProperties(LayoutDetails lyt, Worksheet ws)
        {
            try
            {
                List<ErrorResult> btLstErrorResult = null;
                lstLytCellProp = LayoutData.GetLayoutXbrlData(ws, lyt,
                    GetPlaceholderValue.GlobalCurrentStartDate(),
                    GetPlaceholderValue.GlobalCurrentEndDate(),
                    GetPlaceholderValue.GlobalUnit(),
                    GetPlaceholderValue.GlobalScale(),
                    false,
                    false,
                    out btLstErrorResult,
                    null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Set Element properties in dataGridView
        /// </summary>
        public void SetElementDetails(PrimaryElement preElement, LayoutCellProperties lytcTemp, bool IsLytMasterData)
        {
            // Takes the fragment after '#' in the element href; for example "x.xsd#el" gives "el".
            // An href without '#' makes index 1 throw IndexOutOfRangeException.
            string elpart = preElement.ElHref.Split('#')[1];
            string Title = string.Empty;
            dataGridViewProp.DataSource = null;
            // Title is empty here, so the selected-element box is blanked on each call.
            textBoxSelectedElement.Text = Title;

            if (elpart != null)
            {
                ActionHelpTab aht = new ActionHelpTab(elpart, Title);
                if (!string.IsNullOrEmpty(elpart))
                {
                    // The help tab object is filled only for a non-empty element part; otherwise
                    // the grids bind to whatever ActionHelpTab holds after construction.
                    aht.CreateHelpTabObject(lytcTemp);
                }

                dataGridViewProp.DataSource = aht.helpTabObject.ElementProperty;
                dataGridViewProp.ReadOnly = true;
                // The panel gets Open when the grid has no rows and Close when it has rows, and
                // then the toggle runs; CollapseAllPanel uses the Open case.
                if (aht.helpTabObject.ElementProperty.Count == 0)
                {
                    panelProperty.Tag = HelpWindowsKeyWords.Open;
                }
                else
                    panelProperty.Tag = HelpWindowsKeyWords.Close;
                panelToggle_Click(labelProp, null);

                dgvDimDomProp.DataSource = aht.helpTabObject.DimDomProperty;
                dgvDimDomProp.ReadOnly = true;
                if (aht.helpTabObject.DimDomProperty.Count == 0)
                {
                    panelDimDom.Tag = HelpWindowsKeyWords.Open;
                }
                else
                    panelDimDom.Tag = HelpWindowsKeyWords.Close;


                panelToggle_Click(labelDimDom, null);

                try
                {
                    // Fills dataSource and rtfDocument; the emptiness of dataSource afterwards
                    // selects the documentation panel's Tag.
                    GetDocumentationForCell(lytcTemp,IsLytMasterData);

                    if (string.IsNullOrEmpty(dataSource))
                    {
                        panelDocuments.Tag = HelpWindowsKeyWords.Open;
                    }
                    else
                        panelDocuments.Tag = HelpWindowsKeyWords.Close;

                    panelToggle_Click(labelDocument, null);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Click handler shared by the three section labels, and also called directly with a label.
        /// Only a sender whose exact type is Label, not a subclass because GetType().Equals is
        /// used, goes to ActionToggleControl.TogglePanel; any other sender does nothing.
        /// </summary>
        private void panelToggle_Click(object sender, EventArgs e)
        {
            try
            {
                ActionToggleControl atc = new ActionToggleControl();

                if (sender.GetType().Equals(typeof(System.Windows.Forms.Label)))
                {
                    atc.TogglePanel(sender as System.Windows.Forms.Label);
                }
                atc = null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void HelpWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void HelpWindow_VisibleChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region "User Defined Function"

        /// <summary>
        /// Builds dataSource as a series of heading-plus-text blocks: the primary element, then
        /// each dimension and domain pair in DomainElements, then for master-data layouts each
        /// typed dimension. Any exception while building empties dataSource, so no documentation is
        /// shown.
        /// </summary>
        public void GetDocumentationForCell(LayoutCellProperties lytc, bool IsLytMasterData)
        {
            try
            {
                // Each heading is "fragment : standard label" in bold underline, followed by the
                // text of the documentation label role; for href "x.xsd#el" the heading reads "el
                // : " plus that element's label.
                dataSource = "<p><u><b>" + lytc.PrimaryElement.ElHref.Split('#')[1] + " : "
                                + txm.GetLabelValue(lytc.PrimaryElement.ElHref, "http://www.xbrl.org/2003/role/label") + "</b></u></p>"
                                + txm.GetLabelValue(lytc.PrimaryElement.ElHref, "http://www.xbrl.org/2003/role/documentation");
                if (lytc.DomainElements != null)
                {

                    foreach (DomainElement domEl in lytc.DomainElements)
                    {
                        DomainElement domElmt = domEl;
                        dataSource = dataSource + "<p><u><b>" + domElmt.DimHref.Split('#')[1] + " : "
                                             + txm.GetLabelValue(domElmt.DimHref, "http://www.xbrl.org/2003/role/label") + "</b></u></p>"
                                             + txm.GetLabelValue(domElmt.DimHref, "http://www.xbrl.org/2003/role/documentation");

                        dataSource = dataSource + "<p><u><b>" + domElmt.DomHref.Split('#')[1] + " : "
                                             + txm.GetLabelValue(domElmt.DomHref, "http://www.xbrl.org/2003/role/label") + "</b></u></p>"
                                             + txm.GetLabelValue(domElmt.DomHref, "http://www.xbrl.org/2003/role/documentation");
                    }
                }

                if (IsLytMasterData)
                {
                    var md = lytc.TypedDomainElements;
                    if(md!=null)
                    {
                        foreach (DomainElement domElmt in md)
                        {
                            dataSource = dataSource + "<p><u><b>" + domElmt.DimHref.Split('#')[1] + " : "
                                 + txm.GetLabelValue(domElmt.DimHref, "http://www.xbrl.org/2003/role/label") + "</b></u></p>"
                                 + txm.GetLabelValue(domElmt.DimHref, "http://www.xbrl.org/2003/role/documentation");

                            // Typed domains get no taxonomy lookup: the raw DomHref becomes the
                            // heading and UserLabel the body text.
                            dataSource = dataSource + "<p><u><b>" + domElmt.DomHref + "</b></u></p>" + domElmt.UserLabel;
                        }
                    }
                   
                }
            }
            catch
            {
                dataSource = string.Empty;
            }


            // HTML is set on the browser, and DoEvents is pumped until DocumentText reads back the
            // same string. SelectAll and Copy then place the rendered content on the clipboard,
            // and Paste into the briefly writable rich text box turns it into formatted text,
            // replacing what the clipboard held.
            if (!string.IsNullOrEmpty(dataSource))
            {
                _web = GetWebBrowser();
                _web.DocumentText = dataSource;
                while (_web.DocumentText != dataSource)
                    System.Windows.Forms.Application.DoEvents();
                _web.Document.ExecCommand("SelectAll", false, null);
                _web.Document.ExecCommand("Copy", false, null);
                rtfDocument.ReadOnly = false;
                rtfDocument.Text = string.Empty;
                rtfDocument.Paste();
                rtfDocument.ReadOnly = true;
            }
        }
        /// <summary>
        /// Builds dataSource from HTML files on disk rather than from taxonomy labels, using the
        /// Primary, Dimension and Domain subfolders of the documents folder under
        /// CommonData.FolderSettingsPath. Each found file is preceded by a bold heading. Missing
        /// folders are created and missing files are skipped. The method ends with the same
        /// browser-to-rich-text copy as GetDocumentationForCell.
        /// </summary>
        public void ReadHtmlDoc(LayoutCellProperties lytc)
        {
            PrimaryElement prElement = lytc.PrimaryElement;
            List<DomainElement> domEle = lytc.DomainElements;

            string elpart = prElement.ElHref.Split('#')[1];
            string fileName = string.Empty, htmlPath = string.Empty, docFile = string.Empty;
            dataSource = string.Empty;
            // A fragment "el" becomes "el.html", so the path checked is the Primary folder plus
            // "\el.html".
            if (!elpart.Contains(".html"))
            {
                docFile = elpart + ".html";
            }

            htmlPath = CommonData.FolderSettingsPath + iFileConstants.Documents + "\\" + "Primary";
            docFile = htmlPath + "\\" + docFile;
            if (!Directory.Exists(htmlPath)) Directory.CreateDirectory(htmlPath);
            if (File.Exists(docFile))
            {

                FileStream htmlFileStream = File.Open(docFile, FileMode.Open, FileAccess.Read);
                System.IO.FileInfo htmlFileInfo = new System.IO.FileInfo(docFile);
                byte[] htmlString = new byte[htmlFileStream.Length];
                string lastWriteTime = htmlFileInfo.LastWriteTime.ToLongDateString();

                // The primary heading uses the element's own LabelRole, while the dimension
                // heading below uses the standard label role.
                fileName = txm.GetLabelValue(prElement.ElHref, prElement.LabelRole);
                dataSource = "<p><u><b>" + fileName + "</b></u></p>";

                UTF8Encoding enc = new UTF8Encoding(true);
                // The buffer is sized to the file length, and each chunk that Read returns is
                // decoded as UTF-8 and appended to dataSource.
                while (htmlFileStream.Read(htmlString, 0, htmlString.Length) > 0)
                {
                    dataSource += enc.GetString(htmlString);
                }

                htmlFileStream.Close();
            }
            if (domEle != null)
            {
                foreach (DomainElement domEl in domEle)
                {
                    docFile = string.Empty;
                    htmlPath = string.Empty;
                    docFile = string.Empty;
                    fileName = string.Empty;
                    elpart = string.Empty;

                    // Dimension files are named after the DimHref fragment and live in the
                    // Dimension folder.
                    elpart = domEl.DimHref.Split('#')[1];
                    if (!elpart.Contains(".html"))
                    {
                        docFile = elpart + ".html";
                    }

                    htmlPath = CommonData.FolderSettingsPath + iFileConstants.Documents + "\\" + "Dimension";
                    docFile = htmlPath + "\\" + docFile;
                    if (!Directory.Exists(htmlPath)) Directory.CreateDirectory(htmlPath);
                    if (File.Exists(docFile))
                    {
                        FileStream htmlFileStream = File.Open(docFile, FileMode.Open, FileAccess.Read);
                        System.IO.FileInfo htmlFileInfo = new System.IO.FileInfo(docFile);
                        byte[] htmlString = new byte[htmlFileStream.Length];
                        string lastWriteTime = htmlFileInfo.LastWriteTime.ToLongDateString();

                        fileName = txm.GetLabelValue(domEl.DimHref, "http://www.xbrl.org/2003/role/label");
                        dataSource += "<p><u><b>" + fileName + "</b></u></p>";

                        UTF8Encoding enc2 = new UTF8Encoding(true);
                        while (htmlFileStream.Read(htmlString, 0, htmlString.Length) > 0)
                        {
                            dataSource += enc2.GetString(htmlString);
                        }

                        htmlFileStream.Close();
                    }

                    docFile = string.Empty;
                    htmlPath = string.Empty;
                    docFile = string.Empty;
                    fileName = string.Empty;
                    elpart = string.Empty;

                    // Domain files are named after the DomHref fragment; their heading comes from
                    // StandardLabelValue instead of a taxonomy lookup.
                    elpart = domEl.DomHref.Split('#')[1];
                    if (!elpart.Contains(".html"))
                    {
                        docFile = elpart + ".html";
                    }

                    htmlPath = CommonData.FolderSettingsPath + iFileConstants.Documents + "\\" + "Domain";
                    docFile = htmlPath + "\\" + docFile;
                    if (!Directory.Exists(htmlPath)) Directory.CreateDirectory(htmlPath);
                    if (File.Exists(docFile))
                    {
                        FileStream htmlFileStream = File.Open(docFile, FileMode.Open, FileAccess.Read);
                        System.IO.FileInfo htmlFileInfo = new System.IO.FileInfo(docFile);
                        byte[] htmlString = new byte[htmlFileStream.Length];
                        string lastWriteTime = htmlFileInfo.LastWriteTime.ToLongDateString();
                        fileName = domEl.StandardLabelValue;
                        dataSource += "<p><u><b>" + fileName + "</b></u></p>";

                        UTF8Encoding enc2 = new UTF8Encoding(true);
                        while (htmlFileStream.Read(htmlString, 0, htmlString.Length) > 0)
                        {
                            dataSource += enc2.GetString(htmlString);
                        }

                        htmlFileStream.Close();
                    }
                }
            }

            if (!string.IsNullOrEmpty(dataSource))
            {
                _web = GetWebBrowser();
                _web.DocumentText = dataSource;
                while (_web.DocumentText != dataSource)
                    System.Windows.Forms.Application.DoEvents();
                _web.Document.ExecCommand("SelectAll", false, null);
                _web.Document.ExecCommand("Copy", false, null);
                rtfDocument.ReadOnly = false;
                rtfDocument.Text = string.Empty;
                rtfDocument.Paste();
                rtfDocument.ReadOnly = true;
            }
        }




        /// <summary>
        /// Creates the browser and its handle on the first call; later calls only blank
        /// DocumentText before the browser is reused.
        /// </summary>
        public WebBrowser GetWebBrowser()
        {
            if (_web == null)
            {
                _web = new WebBrowser();
                _web.CreateControl();
            }
            else
            {
                _web.DocumentText = String.Empty;
            }
            return _web;
        }
        #endregion

        /// <summary>
        /// Clears the singleton reference first, so GetInstance builds a new form once this one is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            formObject = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region "Generated Code"

        /// <summary>
        /// Builds a scrolling fill panel whose top-docked children, from top to bottom, are the
        /// selected-element box, three sections and the current-cell row. Each section is a
        /// SteelBlue panel with a header label wired to panelToggle_Click above a grid without row
        /// or column headers, or above the read-only rich text box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpWindow));
            this.panelHelpWindow = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblCurrCell = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelDocuments = new System.Windows.Forms.Panel();
            this.rtfDocument = new System.Windows.Forms.RichTextBox();
            this.labelDocument = new System.Windows.Forms.Label();
            this.panelDimDom = new System.Windows.Forms.Panel();
            this.dgvDimDomProp = new System.Windows.Forms.DataGridView();
            this.labelDimDom = new System.Windows.Forms.Label();
            this.panelProperty = new System.Windows.Forms.Panel();
            this.dataGridViewProp = new System.Windows.Forms.DataGridView();
            this.labelProp = new System.Windows.Forms.Label();
            this.textBoxSelectedElement = new System.Windows.Forms.TextBox();
            this.panelHelpWindow.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelDocuments.SuspendLayout();
            this.panelDimDom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDimDomProp)).BeginInit();
            this.panelProperty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProp)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHelpWindow
            // 
            this.panelHelpWindow.AutoScroll = true;
            this.panelHelpWindow.Controls.Add(this.panel1);
            this.panelHelpWindow.Controls.Add(this.panelDocuments);
            this.panelHelpWindow.Controls.Add(this.panelDimDom);
            this.panelHelpWindow.Controls.Add(this.panelProperty);
            this.panelHelpWindow.Controls.Add(this.textBoxSelectedElement);
            this.panelHelpWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHelpWindow.Location = new System.Drawing.Point(0, 0);
            this.panelHelpWindow.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.panelHelpWindow.Name = "panelHelpWindow";
            this.panelHelpWindow.Padding = new System.Windows.Forms.Padding(10);
            this.panelHelpWindow.Size = new System.Drawing.Size(454, 647);
            this.panelHelpWindow.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblCurrCell);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(10, 535);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(434, 35);
            this.panel1.TabIndex = 11;
            // 
            // lblCurrCell
            // 
            this.lblCurrCell.AutoSize = true;
            this.lblCurrCell.Location = new System.Drawing.Point(74, 10);
            this.lblCurrCell.Name = "lblCurrCell";
            this.lblCurrCell.Size = new System.Drawing.Size(53, 13);
            this.lblCurrCell.TabIndex = 1;
            this.lblCurrCell.Text = "lblCurrCell";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current Cell : ";
            // 
            // panelDocuments
            // 
            this.panelDocuments.BackColor = System.Drawing.Color.SteelBlue;
            this.panelDocuments.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelDocuments.Controls.Add(this.rtfDocument);
            this.panelDocuments.Controls.Add(this.labelDocument);
            this.panelDocuments.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDocuments.Location = new System.Drawing.Point(10, 276);
            this.panelDocuments.Name = "panelDocuments";
            this.panelDocuments.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelDocuments.Size = new System.Drawing.Size(434, 259);
            this.panelDocuments.TabIndex = 10;
            // 
            // rtfDocument
            // 
            this.rtfDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtfDocument.Location = new System.Drawing.Point(0, 27);
            this.rtfDocument.Name = "rtfDocument";
            this.rtfDocument.ReadOnly = true;
            this.rtfDocument.Size = new System.Drawing.Size(434, 232);
            this.rtfDocument.TabIndex = 7;
            this.rtfDocument.Text = "";
            // 
            // labelDocument
            // 
            this.labelDocument.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDocument.ForeColor = System.Drawing.Color.White;
            this.labelDocument.Image = ((System.Drawing.Image)(resources.GetObject("labelDocument.Image")));
            this.labelDocument.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDocument.Location = new System.Drawing.Point(0, 2);
            this.labelDocument.Name = "labelDocument";
            this.labelDocument.Size = new System.Drawing.Size(434, 25);
            this.labelDocument.TabIndex = 5;
            this.labelDocument.Text = "Documentation";
            this.labelDocument.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDocument.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // panelDimDom
            // 
            this.panelDimDom.BackColor = System.Drawing.Color.SteelBlue;
            this.panelDimDom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelDimDom.Controls.Add(this.dgvDimDomProp);
            this.panelDimDom.Controls.Add(this.labelDimDom);
            this.panelDimDom.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDimDom.Location = new System.Drawing.Point(10, 153);
            this.panelDimDom.Name = "panelDimDom";
            this.panelDimDom.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelDimDom.Size = new System.Drawing.Size(434, 123);
            this.panelDimDom.TabIndex = 8;
            // 
            // dgvDimDomProp
            // 
            this.dgvDimDomProp.AllowUserToAddRows = false;
            this.dgvDimDomProp.AllowUserToDeleteRows = false;
            this.dgvDimDomProp.AllowUserToResizeRows = false;
            this.dgvDimDomProp.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDimDomProp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDimDomProp.ColumnHeadersVisible = false;
            this.dgvDimDomProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDimDomProp.Location = new System.Drawing.Point(0, 27);
            this.dgvDimDomProp.Name = "dgvDimDomProp";
            this.dgvDimDomProp.RowHeadersVisible = false;
            this.dgvDimDomProp.Size = new System.Drawing.Size(434, 96);
            this.dgvDimDomProp.TabIndex = 2;
            // 
            // labelDimDom
            // 
            this.labelDimDom.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDimDom.ForeColor = System.Drawing.Color.White;
            this.labelDimDom.Image = ((System.Drawing.Image)(resources.GetObject("labelDimDom.Image")));
            this.labelDimDom.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelDimDom.Location = new System.Drawing.Point(0, 2);
            this.labelDimDom.Name = "labelDimDom";
            this.labelDimDom.Size = new System.Drawing.Size(434, 25);
            this.labelDimDom.TabIndex = 5;
            this.labelDimDom.Text = "Cell Dimension-Domain Properties";
            this.labelDimDom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDimDom.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // panelProperty
            // 
            this.panelProperty.BackColor = System.Drawing.Color.SteelBlue;
            this.panelProperty.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelProperty.Controls.Add(this.dataGridViewProp);
            this.panelProperty.Controls.Add(this.labelProp);
            this.panelProperty.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProperty.Location = new System.Drawing.Point(10, 30);
            this.panelProperty.Name = "panelProperty";
            this.panelProperty.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panelProperty.Size = new System.Drawing.Size(434, 123);
            this.panelProperty.TabIndex = 7;
            // 
            // dataGridViewProp
            // 
            this.dataGridViewProp.AllowUserToAddRows = false;
            this.dataGridViewProp.AllowUserToDeleteRows = false;
            this.dataGridViewProp.AllowUserToResizeRows = false;
            this.dataGridViewProp.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewProp.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProp.ColumnHeadersVisible = false;
            this.dataGridViewProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewProp.Location = new System.Drawing.Point(0, 27);
            this.dataGridViewProp.Name = "dataGridViewProp";
            this.dataGridViewProp.RowHeadersVisible = false;
            this.dataGridViewProp.Size = new System.Drawing.Size(434, 96);
            this.dataGridViewProp.TabIndex = 2;
            // 
            // labelProp
            // 
            this.labelProp.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelProp.ForeColor = System.Drawing.Color.White;
            this.labelProp.Image = ((System.Drawing.Image)(resources.GetObject("labelProp.Image")));
            this.labelProp.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelProp.Location = new System.Drawing.Point(0, 2);
            this.labelProp.Name = "labelProp";
            this.labelProp.Size = new System.Drawing.Size(434, 25);
            this.labelProp.TabIndex = 5;
            this.labelProp.Text = "Cell Element Properties";
            this.labelProp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelProp.Click += new System.EventHandler(this.panelToggle_Click);
            // 
            // textBoxSelectedElement
            // 
            this.textBoxSelectedElement.Dock = System.Windows.Forms.DockStyle.Top;
            this.textBoxSelectedElement.Location = new System.Drawing.Point(10, 10);
            this.textBoxSelectedElement.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.textBoxSelectedElement.Name = "textBoxSelectedElement";
            this.textBoxSelectedElement.ReadOnly = true;
            this.textBoxSelectedElement.Size = new System.Drawing.Size(434, 20);
            this.textBoxSelectedElement.TabIndex = 4;
            // 
            // HelpWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 647);
            this.Controls.Add(this.panelHelpWindow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "HelpWindow";
            this.Text = "HelpWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HelpWindow_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.HelpWindow_VisibleChanged);
            this.panelHelpWindow.ResumeLayout(false);
            this.panelHelpWindow.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDocuments.ResumeLayout(false);
            this.panelDimDom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDimDomProp)).EndInit();
            this.panelProperty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
