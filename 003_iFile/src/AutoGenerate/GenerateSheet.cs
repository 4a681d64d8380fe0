/*
 * Builds Excel worksheets and their table layouts from taxonomy presentation links and
 * table-definition XML entries. Create first collects the link roles to process. It then adds one
 * worksheet per matched entry. For each hypercube subtree of a link, it decides which dates,
 * primary items and dimensions go to the left of a table or on top of it. CombinePrimaryValues,
 * CreateDomainCombinations and CombineAllValuesWithDomainValues expand these into aligned value
 * lists, which Create turns into placeholders, cell values and sizes. Layouts in one sheet are
 * stacked downward through a running row offset. Formatting, titles and calculation checks run
 * over all entries once every link is done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaxonomyLoader;
using ExtensionMethods = iFile.Classes.ExtensionMethods;
using System.Text.RegularExpressions;
using iFile.Classes;
using iFile.XML;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.Package;
using iFile.Package.Validation;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.AutoGenerate
{
    /// <summary>
    /// Declares no fields of its own. Its methods work on the static taxonomy in
    /// TaxonomyManaging._DTS and the static workbook in CommonData._WORKBOOK, so both must be
    /// loaded before Create is called.
    /// </summary>
    class GenerateSheet
    {
        /// <summary>
        /// Passing null switches to the interactive mode: the user picks a table XML file, and
        /// every presentation link role in the taxonomy is also processed. Otherwise only the link
        /// names of the given entries are processed. Each role is matched to a taxonomy
        /// presentation link and to an entry. When either is missing, the role is recorded as an
        /// error and skipped, and the run goes on.
        /// </summary>
        public void Create(List<SheetTablesSheet> shtXml)
        {
            // Gathers one line per problem across the whole run, so a single pass reports every
            // issue instead of stopping at the first one.
            string sErrMessage = "";
            TaxonomyManaging oTaxManage = new TaxonomyManaging();
            // Marks the interactive mode; only in that mode is the error text offered for saving
            // at the end.
            bool browseShtXml = false;
            List<string> prlnkRList = new List<string>();
            if (shtXml != null)
            {
                // With entries passed in, their link names are processed in list order, and
                // duplicates are kept.
                foreach (SheetTablesSheet sxml in shtXml)
                    prlnkRList.Add(sxml.LinkName);
            }
            else
            {
                //target tablexml file browse
                browseShtXml = true;
                // Shows a file picker limited to .xml; No or Cancel ends the method before any
                // sheet is touched.
                OpenFileDialog browsefrm = new OpenFileDialog();
                browsefrm.Filter = "*.xml|*.xml";
                browsefrm.Title = "Please select iFile Table Xml file";
                DialogResult dret = browsefrm.ShowDialog();
                if (dret == System.Windows.Forms.DialogResult.No || dret == System.Windows.Forms.DialogResult.Cancel)
                {
                    MessageBox.Show("Cancelled");
                    return;
                }
                try
                {
                    // A file that cannot be loaded is reported with the full exception text, and
                    // the method returns without building anything.
                    SheetTables tabxml = SheetTables.GetTableXml(browsefrm.FileName);
                    shtXml = tabxml.Items.ToList();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Cannot read selected Table Xml file" + Environment.NewLine + ex.ToString());
                    return;
                }

                foreach (SheetTablesSheet sht in shtXml)
                    prlnkRList.Add(sht.LinkName);
                // Appends every presentation link role of the taxonomy that is not already listed.
                // Roles that the file lacks still go through the main loop and end up as "SheetXml
                // empty" errors.
                foreach (PresentationLinkbase prlBase in TaxonomyManaging._DTS.PresentationLinkbases)
                    foreach (PresentationLink prl in prlBase.PresentationLinks)
                    {
                        if (!prlnkRList.Contains(prl.Role))
                            prlnkRList.Add(prl.Role);
                    }
            }
            // One editor instance adds all the worksheets of this run.
            SheetEditorBL _SheetEditor = new SheetEditorBL();

            foreach (string prlXlink in prlnkRList)
            {
                PresentationLink prl = null;
                // The break leaves only the inner loop. When several linkbases hold the same role,
                // the match in the last of them is the one kept.
                foreach (PresentationLinkbase prlBase in TaxonomyManaging._DTS.PresentationLinkbases)
                    foreach (PresentationLink prlTemp in prlBase.PresentationLinks)
                    {
                        if (prlTemp.Role == prlXlink)
                        {
                            prl = prlTemp;
                            break;
                        }
                    }

                // A role with no presentation link in the loaded taxonomy is reported, and no
                // sheet is made for it.
                if (prl == null)
                {
                    sErrMessage += "Presentation link not found in taxonomy " + prlXlink + Environment.NewLine;
                    continue;
                }

                //Sheetdetails not based on tablexml exist
                SheetDetails shtDetails = new SheetDetails();
                SheetTablesSheet sht = null;
                // Only the first entry with this link name is used; later entries with the same
                // name are ignored.
                foreach (SheetTablesSheet s in shtXml)
                {

                    if (s.LinkName == prl.Role)
                    {
                        sht = s;
                        break;
                    }
                }


                // In the interactive mode, this catches taxonomy roles that have no entry in the
                // chosen file.
                if (sht == null)
                {
                    sErrMessage += "SheetXml empty for presentation link " + prlXlink + Environment.NewLine;
                    continue;
                }

                shtDetails.SheetName = sht.SheetName;

                if (Convert.ToBoolean(sht.IsMandatory))
                    shtDetails.MandatoryOption = "AtleastOneValueInAnyLayout";
                else
                    shtDetails.MandatoryOption = "NotMandatory";

                shtDetails.IsActive = true;
                shtDetails.ExtendedLink = prl.Role;
                // Every run gives each sheet a fresh GUID, so identifiers from an earlier run are
                // never reused.
                shtDetails.SheetID = Guid.NewGuid().ToString();

                string afterShName = "";
                // The new worksheet goes after the sheet that precedes it in
                // GenerateTemplate.selsheet; an empty name comes back when it is first in that
                // list.
                afterShName = GetAfterSheet(sht.SheetName);
                _SheetEditor.AddWorksheet(shtDetails, afterShName);

                // Running row offset for stacking layouts in this sheet. The first layout starts
                // at row 9 (5 + 4). After each layout the offset becomes that layout's EndRow + 5,
                // so the next layout starts at EndRow + 9.
                int preRow = 5;

                TreeNode treeNode = TaxVwSelect.GetTreeForExtendedLink(shtDetails.ExtendedLink);
                // TreeNode.Clone copies the node with its whole subtree. The hypercube split and
                // primary-tree extraction below therefore work on a private copy, not on the tree
                // TaxVwSelect returned.
                treeNode = (TreeNode)treeNode.Clone();
                List<string> prHryLen = new List<string>();
                // Returns one subtree per hypercube group and fills prHryLen in step. Each
                // prHryLen entry is later split on "@@" by the same index pr, so both lists must
                // have the same length.
                List<TreeNode> lstTreeNors = TaxVwSelect.GetExtendedLinksByHypercube(treeNode, ref prHryLen);

                if (lstTreeNors.Count > 1 && sht == null)
                {
                    sErrMessage += "SheetXml not present for 'PresentationLink with Hypercube' : " + prl.Role + Environment.NewLine;
                    continue;
                }

                // Each pass builds one layout. Its name suffix is pr + 1, so the layouts of sheet
                // S are named S_1, S_2 and so on.
                for (int pr = 0; pr < lstTreeNors.Count; pr++)
                {
                    string hycRef = "";
                    Dictionary<string, List<string>> dimDomArcs = null;
                    Dictionary<string, string> dimDomLabels = null;
                    // Takes the first direct child whose arc target is in the XBRL dimensions
                    // hypercubeItem substitution group, compared as an exact string. When there is
                    // none, hycRef stays "" and dimDomArcs stays null. The layout search then
                    // looks for an entry with an empty Hypercube, or falls back to the default
                    // layout.
                    foreach (TreeNode treeHyc in lstTreeNors[pr].Nodes)
                    {
                        PresentationArc pArc = treeHyc.Tag as PresentationArc;
                        XsdElement elem = oTaxManage.GetElementDetailByHref(pArc.ToHref);
                        if (elem.SubstitutionGroup == "http://xbrl.org/2005/xbrldt:hypercubeItem")
                        {
                            hycRef = pArc.ToHref;
                            dimDomLabels = new Dictionary<string, string>();
                            dimDomArcs = TaxVwSelect.GetDimensionDomainArcsFromTree(treeHyc, ref dimDomLabels);
                            break;
                        }
                    }

                    TreeNode tNode = lstTreeNors[pr];
                    // Passed by ref so the helper can replace tNode with the primary-item part of
                    // the subtree; both primary list builders below read from this node.
                    TaxVwSelect.GetPrimaryTreeFromTreeNode(ref tNode);

                    //Sheetdetail based on Hypercube 
                    SheetTablesSheetLayout layout = null; ;
                    // Layouts are matched to the hypercube by href, and the first match wins.
                    if (sht.Layout != null)
                        foreach (SheetTablesSheetLayout shtLayout in sht.Layout)
                        {
                            if (shtLayout.Hypercube == hycRef)
                            {
                                layout = shtLayout;
                                break;
                            }
                        }
                    // A hypercube with no layout is reported, and only this layout is skipped. A
                    // subtree without any hypercube gets a built-in layout instead: primary items
                    // on the left, current year only, and no dimensions.
                    if (layout == null)
                    {
                        if (hycRef != "")
                        {
                            sErrMessage += "No LayoutXml for Hypercube " + hycRef + " in PresentationLink " + prl.Role + Environment.NewLine;
                            continue;
                        }
                        else
                        {
                            layout = new SheetTablesSheetLayout();
                            // Date[0] and Primary[0] are read without checks further down, so the
                            // default layout must create exactly one entry of each.
                            layout.Primary = new SheetTablesSheetLayoutPrimary[1];
                            layout.Primary[0] = new SheetTablesSheetLayoutPrimary();
                            layout.Primary[0].Position = PlaceholderType.Left;

                            layout.Date = new SheetTablesSheetLayoutDate[1];
                            layout.Date[0] = new SheetTablesSheetLayoutDate();
                            layout.Date[0].HasPrevYr = "false";
                            layout.Hypercube = "";
                        }
                    }

                    List<string> rowHrefs = new List<string>();
                    List<string> colHrefs = new List<string>();
                    // Sends each hypercube dimension to the row list (Left) or the column list
                    // (Top), as its layout entry says. A dimension whose entry has some other
                    // position counts as found but joins neither list. A dimension missing from
                    // the layout is reported.
                    if (layout.Dimension != null)
                        foreach (string key in dimDomArcs.Keys)
                        {
                            bool bisfound = false;
                            foreach (SheetTablesSheetLayoutDimension dim in layout.Dimension)
                                if (dim.Name == key)
                                {
                                    if (dim.Position == PlaceholderType.Left)
                                        rowHrefs.Add(dim.Name);
                                    else if (dim.Position == PlaceholderType.Top)
                                        colHrefs.Add(dim.Name);
                                    bisfound = true;
                                    break;
                                }
                            if (!bisfound)
                            {
                                sErrMessage += "Hyc dim not found in tablexml " + hycRef + "  " + key + Environment.NewLine;
                            }
                        }

                    //primary col is assigned to left side by default
                    //initializing allvalues
                    Dictionary<string, List<string>> allValuesLeft = new Dictionary<string, List<string>>();
                    //date to left
                    if (layout.Date[0].Position == PlaceholderType.Left)
                    {
                        //adding the date values
                        List<string> datevalues = new List<string>();
                        // Gives one date row, or two when HasPrevYr is true. Convert.ToBoolean
                        // treats a null string as false and throws on text other than true or
                        // false. The list is stored under "#STDT#" and later feeds both the
                        // start-date and end-date placeholders.
                        datevalues.Add("Current Year");
                        if (Convert.ToBoolean(layout.Date[0].HasPrevYr)) datevalues.Add("Previous Year");
                        allValuesLeft.Add("#STDT#", datevalues);
                        //adding ends
                    }

                    //adding primary to left

                    List<string> prvals = new List<string>();
                    List<int> lftPrimIndent = new List<int>();
                    if (layout.Primary[0].Position == PlaceholderType.Left)
                    {
                        List<string> primtagValues = new List<string>();

                        // The last argument true asks for the left-side lists. In the
                        // CombinePrimaryValues call, primtagValues goes into that method's prvals
                        // parameter and becomes the "#PRIM#" column. This method's prvals goes in
                        // as its primTagValues and is repeated in step.
                        TaxVwSelect.GetPrimaryListsFromTreenode(tNode, ref prvals, ref primtagValues, ref lftPrimIndent, true);
                        CombinePrimaryValues(ref allValuesLeft, primtagValues, ref lftPrimIndent, ref prvals);
                    }
                    //adding primary ends

                    //adding domains

                    List<string> lftDomTags = new List<string>();
                    // Dimension combinations are built only when at least one dimension is on the
                    // left. Afterwards the date and primary columns are repeated so that they line
                    // up row by row with the domain columns.
                    if (rowHrefs.Count > 0)
                    {
                        Dictionary<string, List<string>> allLftDomPlcValues = new Dictionary<string, List<string>>();
                        CreateDomainCombinations(hycRef, dimDomArcs, dimDomLabels, rowHrefs, ref lftDomTags, ref allLftDomPlcValues);
                        CombineAllValuesWithDomainValues(ref allValuesLeft, allLftDomPlcValues, ref lftDomTags, ref lftPrimIndent, ref prvals);
                    }
                    //adding domains ends

                    //initializing allvalues
                    Dictionary<string, List<string>> allValuesTop = new Dictionary<string, List<string>>();

                    //date to top
                    if (layout.Date[0].Position == PlaceholderType.Top)
                    {
                        //adding the date values
                        List<string> datevalues = new List<string>();
                        datevalues.Add("Current Year");
                        if (Convert.ToBoolean(layout.Date[0].HasPrevYr)) datevalues.Add("Previous Year");
                        allValuesTop.Add("#STDT#", datevalues);
                        //adding ends
                    }


                    //adding primary to top

                    List<string> prvalsTop = new List<string>();
                    List<int> topPrimIndent = new List<int>();
                    // Mirror of the left side for top placement; false asks for the top-side
                    // lists, with the same argument order as on the left.
                    if (layout.Primary[0].Position == PlaceholderType.Top)
                    {
                        List<string> primtagValues = new List<string>();
                        TaxVwSelect.GetPrimaryListsFromTreenode(tNode, ref prvalsTop, ref primtagValues, ref topPrimIndent, false);
                        CombinePrimaryValues(ref allValuesTop, primtagValues, ref topPrimIndent, ref prvalsTop);
                    }
                    //adding primary ends

                    //adding domains

                    List<string> topDomTags = new List<string>();
                    // Top dimensions are expanded the same way, lining up the top columns across
                    // the table's columns.
                    if (colHrefs.Count > 0)
                    {
                        Dictionary<string, List<string>> allTopDomPlcValues = new Dictionary<string, List<string>>();
                        CreateDomainCombinations(hycRef, dimDomArcs, dimDomLabels, colHrefs, ref topDomTags, ref allTopDomPlcValues);
                        CombineAllValuesWithDomainValues(ref allValuesTop, allTopDomPlcValues, ref topDomTags, ref topPrimIndent, ref prvalsTop);
                    }
                    //adding domains ends

                    LayoutDetails ly = new LayoutDetails();
                    ly.LayoutID = Guid.NewGuid().ToString();
                    ly.LayoutName = sht.SheetName + "_" + (pr + 1);
                    // Every generated layout starts as not mandatory, whatever the sheet's own
                    // mandatory option is.
                    ly.MandatoryOption = "NotMandatory";
                    ly.IsActive = true;
                    // prHryLen[pr] must contain "@@". Part [0] becomes the layout's absolute
                    // primary href. Part [1] is the number of leading table rows hidden at the end
                    // when primary items are on the left.
                    string[] absprhref = System.Text.RegularExpressions.Regex.Split(prHryLen[pr], "@@");
                    bool bIsVertical = false;
                    int iDummyRowCnt = Convert.ToInt32(absprhref[1]);
                    ly.LayoutAbsPrHref = absprhref[0];
                    // Every layout starts at column D. With the offset above, the first layout
                    // starts at row 9.
                    ly.StartCol = "D";
                    ly.StartRow = preRow + 4;

                    //placeholder region

                    List<Placeholder> vertPlc = new List<Placeholder>();
                    // horPlc holds placeholders that each take one column left of the table; they
                    // are numbered from StartCol in the order added. vertPlc holds placeholders
                    // that each take one row above the table, counted down from StartRow. Example:
                    // with dates, primary items and one dimension all on the left, they take D
                    // (#STDT#), E (#ENDT#), F (#PRIM#) and G (#DOM#).
                    List<Placeholder> horPlc = new List<Placeholder>();

                    //initializing allvalues
                    Dictionary<string, List<string>> allValuesTable = new Dictionary<string, List<string>>();
                    // allValuesTable maps a column letter to one value per table row.
                    // allValuesTableHor maps a row number to one value per table column.
                    Dictionary<int, List<string>> allValuesTableHor = new Dictionary<int, List<string>>();

                    if (layout.Date[0].Position == PlaceholderType.Left)
                    {
                        Placeholder phdate = new Placeholder();
                        phdate.PlaceholderId = "#STDT#";
                        phdate.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(ly.StartCol) + horPlc.Count);  //each col index added above indicates the dimension
                        phdate.EndCol = phdate.StartCol;
                        horPlc.Add(phdate);
                        // The start-date and end-date columns get the same list object, so they
                        // show the same year label on every row.
                        allValuesTable.Add(phdate.StartCol, allValuesLeft["#STDT#"]);

                        Placeholder phdate1 = new Placeholder();
                        phdate1.PlaceholderId = "#ENDT#";
                        phdate1.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(ly.StartCol) + horPlc.Count);
                        phdate1.EndCol = phdate1.StartCol;
                        horPlc.Add(phdate1);
                        allValuesTable.Add(phdate1.StartCol, allValuesLeft["#STDT#"]);
                    }
                    else if (layout.Date[0].Position == PlaceholderType.Top)
                    {
                        Placeholder phDate = new Placeholder();
                        phDate.PlaceholderId = "#STDT#";
                        phDate.StartRow = ly.StartRow + vertPlc.Count;  //each row added above indicates the dimension
                        phDate.EndRow = phDate.StartRow;
                        vertPlc.Add(phDate);
                        allValuesTableHor.Add(phDate.StartRow, allValuesTop["#STDT#"]);

                        Placeholder phDate1 = new Placeholder();
                        phDate1.PlaceholderId = "#ENDT#";
                        phDate1.StartRow = ly.StartRow + vertPlc.Count;
                        phDate1.EndRow = phDate1.StartRow;
                        vertPlc.Add(phDate1);
                        allValuesTableHor.Add(phDate1.StartRow, allValuesTop["#STDT#"]);
                    }

                    Placeholder ppPrim = new Placeholder();
                    if (layout.Primary[0].Position == PlaceholderType.Left)
                    {
                        ppPrim.PlaceholderId = "#PRIM#";
                        ppPrim.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(ly.StartCol) + horPlc.Count);
                        ppPrim.EndCol = ppPrim.StartCol;
                        horPlc.Add(ppPrim);
                        // bIsVertical is set only here, so dummy rows are hidden only for layouts
                        // with primary items on the left.
                        bIsVertical = true;
                        allValuesTable.Add(ppPrim.StartCol, allValuesLeft["#PRIM#"]);
                    }
                    else if (layout.Primary[0].Position == PlaceholderType.Top)
                    {
                        ppPrim.PlaceholderId = "#PRIM#";
                        ppPrim.StartRow = ly.StartRow + vertPlc.Count;
                        ppPrim.EndRow = ppPrim.StartRow;
                        vertPlc.Add(ppPrim);
                        allValuesTableHor.Add(ppPrim.StartRow, allValuesTop["#PRIM#"]);
                    }

                    // Maps a left dimension's column letter, or a top dimension's row number as
                    // text, to the dimension href. The value loops below use it to fetch the
                    // dimension label and to write the dimension tag.
                    Dictionary<string, string> domPosLabl = new Dictionary<string, string>();
                    if (layout.Dimension != null)
                    {
                        //adding the left positioned dims
                        foreach (string key in rowHrefs)
                        {
                            Placeholder ppHorDim = new Placeholder();
                            ppHorDim.PlaceholderId = "#DOM#";
                            ppHorDim.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(ly.StartCol) + horPlc.Count);
                            ppHorDim.EndCol = ppHorDim.StartCol;
                            domPosLabl.Add(ppHorDim.StartCol, key);
                            horPlc.Add(ppHorDim);
                            allValuesTable.Add(ppHorDim.StartCol, allValuesLeft[key]);
                        }

                        //making top positioned dims
                        foreach (string key in colHrefs)
                        {
                            Placeholder ppTopDim = new Placeholder();
                            ppTopDim.PlaceholderId = "#DOM#";
                            ppTopDim.StartRow = ly.StartRow + vertPlc.Count;
                            ppTopDim.EndRow = ppTopDim.StartRow;
                            domPosLabl.Add(ppTopDim.StartRow.ToString(), key);
                            vertPlc.Add(ppTopDim);
                            allValuesTableHor.Add(ppTopDim.StartRow, allValuesTop[key]);
                        }


                        // Hypercube dimensions placed neither Left nor Top are reported; they get
                        // no placeholder and no column or row.
                        if (hycRef != "")
                        {
                            foreach (string dimhref in dimDomArcs.Keys)
                                if (!rowHrefs.Contains(dimhref) && !colHrefs.Contains(dimhref))
                                {
                                    sErrMessage += "Dimension not defined PresentationLink: " + prlXlink + " Hypercube: " + hycRef + " Dimension: " + dimhref + Environment.NewLine;
                                }
                        }
                    }

                    int rowcnt = 0;
                    int colcnt = 0;
                    //Adding rows              
                    if (allValuesTable.Count > 0)
                    {
                        // The row count is taken from the first column only; the expansion helpers
                        // are what give the other columns the same length.
                        rowcnt = allValuesTable[allValuesTable.Keys.ToList()[0]].Count;
                    }

                    if (allValuesTableHor.Count > 0)
                    {
                        colcnt = allValuesTableHor[allValuesTableHor.Keys.ToList()[0]].Count;
                    }

                    // Leaves one spare row and one spare column between the header placeholders
                    // and the table. Row StartRow - 1 of a left placeholder column holds its
                    // heading, and column StartCol - 1 holds the top headings and the extra label
                    // placeholders. Example: StartRow 9, no top placeholders and three left ones
                    // from D give a table starting at row 10, column H.
                    ly.TablePlaceholder.StartRow = ly.StartRow + vertPlc.Count + 1;
                    // With no left columns, rowcnt is 0 and EndRow falls one row above StartRow,
                    // so the row loops below write nothing.
                    ly.TablePlaceholder.EndRow = (ly.TablePlaceholder.StartRow + rowcnt - 1);
                    ly.TablePlaceholder.StartCol = ExtensionMethods.Chr(ExtensionMethods.Asc(ly.StartCol) + horPlc.Count + 1);
                    if (colcnt > 0)
                        ly.TablePlaceholder.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(ly.TablePlaceholder.StartCol) + colcnt - 1);
                    else ly.TablePlaceholder.EndCol = ly.TablePlaceholder.StartCol;

                    // Looks the sheet up by the name given to AddWorksheet above.
                    Microsoft.Office.Interop.Excel.Worksheet excelsheet = CommonData._WORKBOOK.Sheets[shtDetails.SheetName] as Microsoft.Office.Interop.Excel.Worksheet;
                    // Left placeholders are stretched over all table rows, and top ones over all
                    // table columns, now that the table bounds are known.
                    foreach (Placeholder pla in horPlc)
                    {
                        pla.StartRow = ly.TablePlaceholder.StartRow;
                        pla.EndRow = ly.TablePlaceholder.EndRow;

                        (excelsheet as Worksheet).Range[pla.StartCol + pla.StartRow, pla.StartCol + pla.EndRow].EntireColumn.ColumnWidth = 40;
                    }
                    foreach (Placeholder pla in vertPlc)
                    {
                        pla.StartCol = ly.TablePlaceholder.StartCol;
                        pla.EndCol = ly.TablePlaceholder.EndCol;

                        // Primary and dimension header rows are made taller (50) than the date
                        // rows (20).
                        if (pla.PlaceholderId == "#PRIM#" || pla.PlaceholderId == "#DOM#")
                            (excelsheet as Worksheet).Range[pla.StartCol + pla.StartRow, pla.EndCol + pla.StartRow].EntireRow.RowHeight = 50;
                        else
                            (excelsheet as Worksheet).Range[pla.StartCol + pla.StartRow, pla.EndCol + pla.StartRow].EntireRow.RowHeight = 20;

                    }
                    for (int x = ExtensionMethods.Asc(ly.TablePlaceholder.StartCol); x <= ExtensionMethods.Asc(ly.TablePlaceholder.EndCol); x++)
                    {
                        (excelsheet as Worksheet).Range[ExtensionMethods.Chr(x) + ly.TablePlaceholder.StartRow].EntireColumn.ColumnWidth = 30;
                    }
                    //placeholder region ends

                    ly.Placeholders.AddRange(horPlc);
                    ly.Placeholders.AddRange(vertPlc);
                    // The layout ends one row below and one column right of the table; the next
                    // layout's row offset is derived from EndRow.
                    ly.EndRow = ly.TablePlaceholder.EndRow + 1;
                    ly.EndCol = ExtensionMethods.Chr(ExtensionMethods.Asc(ly.TablePlaceholder.EndCol) + 1);

                    LayoutEditorBL layOut = new LayoutEditorBL();
                    // The layout is printed first; the label and value writes that follow fill
                    // cells inside it.
                    layOut.PrintLayoutToTheSheet(ly, sht.SheetName);

                    //code to populate table labels

                    string startColumn = "";
                    int startRow = 0;

                    //Populate header to respective cells  

                    if (prvals.Count > 0)
                    {
                        // Writes prvals, repeated to match the expanded rows, into the left
                        // primary column, one item per table row. It needs at least as many items
                        // as the table has rows.
                        startColumn = ly.GetLeftPrimaryCol();
                        for (int x = ly.TablePlaceholder.StartRow; x <= ly.TablePlaceholder.EndRow; x++)
                        {
                            (excelsheet as Worksheet).Range[startColumn + x].Value2 = prvals[x - ly.TablePlaceholder.StartRow];
                        }
                    }
                    if (prvalsTop.Count > 0)
                    {
                        // Writes prvalsTop across the top primary row, one item per table column.
                        startRow = ly.GetTopPrimaryRow();
                        for (int x = ExtensionMethods.Asc(ly.TablePlaceholder.StartCol); x <= ExtensionMethods.Asc(ly.TablePlaceholder.EndCol); x++)
                        {
                            (excelsheet as Worksheet).Range[ExtensionMethods.Chr(x) + startRow].Value2 = prvalsTop[x - ExtensionMethods.Asc(ly.TablePlaceholder.StartCol)];
                        }
                    }

                    if (lftDomTags.Count > 0)
                    {
                        // Writes the domain tags into the left domain column, one per row, after
                        // clearing the cell just above the table.
                        startColumn = ly.GetLeftDomainCol();
                        (excelsheet as Worksheet).Range[startColumn + (ly.TablePlaceholder.StartRow - 1)].Value2 = "";
                        for (int x = ly.TablePlaceholder.StartRow; x <= ly.TablePlaceholder.EndRow; x++)
                        {
                            (excelsheet as Worksheet).Range[startColumn + x].Value2 = lftDomTags[x - ly.TablePlaceholder.StartRow];
                        }
                    }
                    if (topDomTags.Count > 0)
                    {
                        // Writes the top domain tags across the top domain row, one per table
                        // column.
                        startRow = ly.GetTopDomainRow();

                        for (int x = ExtensionMethods.Asc(ly.TablePlaceholder.StartCol) ; x <= ExtensionMethods.Asc(ly.TablePlaceholder.EndCol); x++)
                        {
                            (excelsheet as Worksheet).Range[ExtensionMethods.Chr(x) + startRow].Value2 = topDomTags[x - ExtensionMethods.Asc(ly.TablePlaceholder.StartCol)];
                        }
                    }

                    //now plot the values to respective cells
                    foreach (string spl in allValuesTable.Keys)
                    {
                        // Each left column is filled row by row; an empty list leaves that column
                        // unwritten.
                        List<string> columnValueTable = allValuesTable[spl];
                        if (columnValueTable.Count > 0)
                        {
                            for (int x = ly.TablePlaceholder.StartRow; x <= ly.TablePlaceholder.EndRow; x++)
                            {
                                (excelsheet as Worksheet).Range[spl + x].Value2 = columnValueTable[x - ly.TablePlaceholder.StartRow];
                            }
                        }

                        Placeholder plc = null;
                        // Finds the left placeholder that owns this column, to choose its heading
                        // and formatting.
                        foreach (Placeholder p in ly.Placeholders)
                        {
                            if (ly.IsPlaceholderVertical(p))
                            {
                                if (p.StartCol == spl)
                                { plc = p; break; }
                            }
                        }
                        if (plc != null)
                        {
                            if (plc.PlaceholderId == "#PRIM#")
                            {
                                for (int ar = plc.StartRow; ar <= plc.EndRow; ar++)
                                {
                                    // Indent levels come from lftPrimIndent, which the helpers
                                    // repeated in step with the primary rows.
                                    int indent = lftPrimIndent[ar - plc.StartRow];
                                    (excelsheet as Worksheet).Range[plc.StartCol + ar].IndentLevel = indent;
                                }

                                //Add label at the column header position for LineItems
                                (excelsheet as Worksheet).Range[plc.StartCol + (plc.StartRow - 1)].Value2 = "LineItems";
                                (excelsheet as Worksheet).Range[plc.StartCol + (plc.StartRow - 1)].Font.Bold = true;
                            }
                            else if (plc.PlaceholderId == "#DOM#")
                            {
                                (excelsheet as Worksheet).Range[plc.StartCol + (plc.StartRow - 1)].WrapText = true;
                                (excelsheet as Worksheet).Range[plc.StartCol + (plc.StartRow - 1)].Value2 = oTaxManage.GetLabelValue(domPosLabl[spl], "http://www.xbrl.org/2003/role/label");
                                (excelsheet as Worksheet).Range[plc.StartCol + (plc.StartRow - 1)].Font.Bold = true;

                                //add the hyc-dim-dom item to the label cell
                                (excelsheet as Worksheet).Range[plc.StartCol + ly.GetTopDomainRow()].Value2 = hycRef + DomainElement.S_HycDimDom + domPosLabl[spl];
                                
                            }
                        }
                    }

                    foreach (int dom in allValuesTableHor.Keys)
                    {
                        // Top rows are filled across the table columns. Their headings go in the
                        // spare column to the left, bold and right-aligned. For a dimension row,
                        // the dimension tag is written in the left domain column of the same row.
                        List<string> rowValueTable = allValuesTableHor[dom];
                        if (rowValueTable.Count > 0)
                        {
                            for (int x = ExtensionMethods.Asc(ly.TablePlaceholder.StartCol) ; x <= ExtensionMethods.Asc(ly.TablePlaceholder.EndCol); x++)
                            {
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(x) + dom].Value2 = rowValueTable[x - ExtensionMethods.Asc(ly.TablePlaceholder.StartCol)];
                            }
                        }

                        Placeholder plc = null;
                        foreach (Placeholder p in ly.Placeholders)
                        {
                            if (ly.IsPlaceholderHorizontal(p))
                            {
                                if (p.StartRow == dom)
                                { plc = p; break; }
                            }
                        }
                        if (plc != null)
                        {
                            if (plc.PlaceholderId == "#PRIM#")
                            {
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].Font.Bold = true;
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].HorizontalAlignment = XlHAlign.xlHAlignRight;
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].Value2 = "LineItems";
                            }
                            else if (plc.PlaceholderId == "#DOM#")
                            {
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].WrapText = true;
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].Font.Bold = true;
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].HorizontalAlignment = XlHAlign.xlHAlignRight;
                                (excelsheet as Worksheet).Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].Value2 = oTaxManage.GetLabelValue(domPosLabl[dom.ToString()], "http://www.xbrl.org/2003/role/label");
                                (excelsheet as Worksheet).Range[ly.GetLeftDomainCol() + plc.StartRow].Value2 = hycRef + DomainElement.S_HycDimDom + domPosLabl[dom.ToString()];
                            }
                        }

                    }

                    //adding extra labels
                    if (ly.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Left).Count > 0)
                    {
                        //add user label placeholder for left primary
                        layOut.AddPlaceholderToLayout("#PRMUSRLBL#", false, ref ly, ref excelsheet, ly.TablePlaceholder.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(ly.TablePlaceholder.StartCol) - 1), PlaceholderType.Left);

                        //add serial no placeholder
                        layOut.AddPlaceholderToLayout("#SERIAL#", false, ref ly, ref excelsheet, ly.TablePlaceholder.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(ly.TablePlaceholder.StartCol) - 1), PlaceholderType.Left);
                    }
                    // Top-side label placeholders sit two rows above the table, starting at its
                    // first column.
                    if (ly.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Top).Count > 0)
                    {
                        //add user label placeholder for top primary
                        layOut.AddPlaceholderToLayout("#PRMUSRLBL#", false, ref ly, ref excelsheet, ly.TablePlaceholder.StartRow - 2, ly.TablePlaceholder.StartCol, PlaceholderType.Top);

                        //add serial no placeholder
                        layOut.AddPlaceholderToLayout("#SERIAL#", false, ref ly, ref excelsheet, ly.TablePlaceholder.StartRow - 2, ly.TablePlaceholder.StartCol, PlaceholderType.Top);
                    }
                    // A left dimension column gets a user-label placeholder in the spare column
                    // beside the table.
                    if (ly.GetPlaceholderInRegion("#DOM#", PlaceholderType.Left).Count > 0)
                    {
                        //add user label placeholder for left dimension
                        layOut.AddPlaceholderToLayout("#DIMUSRLBL#", false, ref ly, ref excelsheet, ly.TablePlaceholder.StartRow, ExtensionMethods.Chr(ExtensionMethods.Asc(ly.TablePlaceholder.StartCol) - 1), PlaceholderType.Left);
                    }
                    if (ly.GetPlaceholderInRegion("#DOM#", PlaceholderType.Top).Count > 0)
                    {
                        //add user label placeholder for top dimension
                        layOut.AddPlaceholderToLayout("#DIMUSRLBL#", false, ref ly, ref excelsheet, ly.TablePlaceholder.StartRow - 2, ly.TablePlaceholder.StartCol, PlaceholderType.Top);
                    }
                    // User-label and serial placeholders get column width 25 or row height 25,
                    // depending on their direction.
                    foreach (Placeholder pla in ly.Placeholders)
                    {
                        if (pla.PlaceholderId == "#DIMUSRLBL#" || pla.PlaceholderId == "#PRMUSRLBL#" || pla.PlaceholderId == "#SERIAL#")
                        {
                            if (ly.IsPlaceholderVertical(pla))
                            {
                                (excelsheet as Worksheet).Range[pla.StartCol + pla.StartRow].EntireColumn.ColumnWidth = 25;
                            }
                            if (ly.IsPlaceholderHorizontal(pla))
                            {
                                (excelsheet as Worksheet).Range[pla.StartCol + pla.StartRow].EntireRow.RowHeight = 25;
                            }
                        }
                    }

                    //set default widthoption for table region  
                    for (int x = ExtensionMethods.Asc(ly.TablePlaceholder.StartCol); x <= ExtensionMethods.Asc(ly.TablePlaceholder.EndCol); x++)
                    {
                        (excelsheet as Worksheet).Range[ExtensionMethods.Chr(x) + ly.TablePlaceholder.StartRow].EntireColumn.ColumnWidth = 30;
                    }

                    //update the endcol and endrow to layout details
                    preRow = ly.EndRow + 5;
                    //make dummy rows hidden
                    if (bIsVertical)
                    {
                        // Hides the first iDummyRowCnt table rows, counting down. Example: with
                        // StartRow 10 and a count of 2, rows 11 and then 10 are hidden.
                        while (iDummyRowCnt > 0)
                        {
                            (excelsheet as Microsoft.Office.Interop.Excel.Worksheet).Range[ly.TablePlaceholder.StartCol + (ly.TablePlaceholder.StartRow + iDummyRowCnt - 1)].EntireRow.Hidden = true;
                            --iDummyRowCnt;
                        }
                    }

                    treeNode = null;
                    // Forces a full collection and waits for finalizers after each layout, so the
                    // cloned tree and other objects no longer referenced are freed before the next
                    // pass.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }

            //applying format
            GenerateFormat sheetFormat = new GenerateFormat();
            // Formatting, titles and calculation checks run once over all entries after every
            // sheet is built. In the interactive mode this covers every entry of the chosen file.
            sheetFormat.Format(shtXml);
            //add title
            FormatSheets sheetFormatobj = new FormatSheets();
            sheetFormatobj.WriteTitleForAllSheets(shtXml);

            //adding formula
            ValidateCalculation vCalc = new ValidateCalculation();
            vCalc.ValidateAll(shtXml);

            // Errors are saved only in the interactive mode; when entries are passed in, the
            // collected text is dropped.
            if (sErrMessage != "" && browseShtXml)
            {
                SaveFileDialog saveExl = new SaveFileDialog();
                saveExl.Filter = "*.txt|*.txt";
                // The default file name carries the current date in dd-MMM-yyyy form; cancelling
                // the dialog discards the text.
                saveExl.FileName = "TableXml_issues_" + System.DateTime.Now.ToString("dd-MMM-yyyy");
                if (saveExl.ShowDialog() == DialogResult.OK)
                {
                    // StreamWriter with a path overwrites any existing file of that name; the
                    // writer is closed right after the single Write.
                    TextWriter tw = new StreamWriter(saveExl.FileName);
                    tw.Write(sErrMessage);
                    tw.Close();
                }
            }
        }

        /// <summary>
        /// Crosses the existing columns with the domain combinations. Every existing row is
        /// repeated once per combination, and the combination block is repeated once per original
        /// row. Example: existing [a, b] and domain column [x, y, z] give [a, a, a, b, b, b] beside
        /// [x, y, z, x, y, z]. Existing values vary slowest and domains fastest. Any exception is
        /// swallowed, which leaves the lists as far as they got.
        /// </summary>
        private void CombineAllValuesWithDomainValues(ref Dictionary<string, List<string>> allValuesLeft, Dictionary<string, List<string>> allLftDomPlcValues, ref List<string> DomainTagsLeft, ref List<int> lftPrimIndent, ref List<string> PrimaryTagsLeft)
        {
            try
            {
                //total rows in the current data sheet data table is 
                List<string> keyColl = allValuesLeft.Keys.ToList();
                int RowCnt = 0;
                if (allLftDomPlcValues.Count > 0)
                {
                    RowCnt = allLftDomPlcValues[allLftDomPlcValues.Keys.ToList()[0]].Count;
                }
                // RowCnt is the length of the first domain column. With no domain values, the
                // method returns without adding any domain column.
                if (RowCnt == 0) return;
                List<string> columnSrt = allLftDomPlcValues.Keys.ToList();
                // Each existing value is repeated RowCnt times in place: RowCnt - 1 copies are
                // inserted at x, then x jumps past the run. Example: RowCnt 3 turns [a, b] into
                // [a, a, a, b, b, b].
                foreach (string columnN in keyColl)
                {
                    List<string> columnValueTable = allValuesLeft[columnN];
                    for (int x = 0; x < columnValueTable.Count; x++)
                    {
                        for (int y = RowCnt; y > 1; y--)
                        {
                            // For the primary column, the indent list and the caller's primary tag
                            // list are repeated in step so they stay aligned with the rows.
                            if (columnN == "#PRIM#")
                            {
                                lftPrimIndent.Insert(x, lftPrimIndent[x]);
                                PrimaryTagsLeft.Insert(x, PrimaryTagsLeft[x]);
                            }
                            columnValueTable.Insert(x, columnValueTable[x]);
                        }
                        x = x + RowCnt - 1;
                    }
                    allValuesLeft[columnN] = columnValueTable;
                }
                // The first column's length divided by RowCnt gives back the original row count.
                // Example: 6 / 3 = 2.
                int entireDuplicateCnt = 0;
                //for the primary duplicate from title
                if (keyColl.Count > 0) entireDuplicateCnt = allValuesLeft[keyColl[0]].Count / RowCnt;
                // Domain tags are repeated as a whole block, matching the domain values. Example:
                // [t1, t2, t3] with two original rows becomes [t1, t2, t3, t1, t2, t3].
                if (entireDuplicateCnt > 1)
                {
                    // Takes a snapshot so each AddRange appends the original block, not the list
                    // as it has grown.
                    List<string> DomainTagsLeftOrg = new List<string>();
                    foreach (string ss in DomainTagsLeft)
                    {
                        string s1 = ss;
                        DomainTagsLeftOrg.Add(s1);
                    }
                    for (int i = entireDuplicateCnt; i > 1; i--)
                    {
                        if (DomainTagsLeft.Count > 0)
                        {
                            DomainTagsLeft.AddRange(DomainTagsLeftOrg);
                        }

                    }
                }
                // Each domain column is repeated as a whole block the same number of times and
                // then added under its dimension href. With no existing columns it is added
                // unchanged.
                foreach (string columnN in columnSrt)
                {
                    List<string> columnValueTable = allLftDomPlcValues[columnN];
                    entireDuplicateCnt = 0;
                    //for the primary duplicate from title
                    if (keyColl.Count > 0)
                    {
                        entireDuplicateCnt = allValuesLeft[keyColl[0]].Count / RowCnt;
                    }
                    if (entireDuplicateCnt > 1)
                    {
                        List<string> columnValueTableOrg = new List<string>();

                        foreach (string ss in columnValueTable)
                        {
                            string s1 = ss;
                            columnValueTableOrg.Add(s1);

                        }
                        for (int i = entireDuplicateCnt; i > 1; i--)
                        {
                            columnValueTable.AddRange(columnValueTableOrg);
                        }
                    }
                    allValuesLeft.Add(columnN, columnValueTable);
                }

            }
            catch
            { }
        }

        /// <summary>
        /// Crosses the existing columns (dates, if any) with the primary items. Each existing value
        /// is repeated once per item, and the item list, its tags and its indents are repeated once
        /// per original row. Example: dates [CY, PY] with three items give [CY, CY, CY, PY, PY, PY]
        /// beside [p1, p2, p3, p1, p2, p3]. An empty item list returns before "#PRIM#" is added.
        /// </summary>
        private void CombinePrimaryValues(ref Dictionary<string, List<string>> allValuesLeft, List<string> prvals, ref List<int> lftPrimIndent, ref List<string> primTagValues)
        {
            try
            {

                //total rows in the current data sheet data table is 
                if (prvals.Count == 0) return;
                List<string> keyColl = allValuesLeft.Keys.ToList();
                // Inserts prvals.Count - 1 copies of each value at x, then jumps x past the run.
                // Example: [CY, PY] with three items becomes [CY, CY, CY, PY, PY, PY].
                foreach (string columnN in keyColl)
                {
                    List<string> columnValueTable = allValuesLeft[columnN];
                    for (int x = 0; x < columnValueTable.Count; x++)
                    {
                        for (int y = prvals.Count; y > 1; y--)
                        {
                            columnValueTable.Insert(x, columnValueTable[x]);
                        }
                        x = x + prvals.Count - 1;
                    }
                    allValuesLeft[columnN] = columnValueTable;
                }

                int entireDuplicateCnt = 0;
                // Dividing the expanded length by the item count gives back the original row
                // count, which is how many times the item block is needed.
                if (keyColl.Count > 0) entireDuplicateCnt = allValuesLeft[keyColl[0]].Count / prvals.Count;
                if (entireDuplicateCnt > 1)
                {
                    List<string> plcOrgList = new List<string>();
                    foreach (string ss in prvals)
                    {
                        string s1 = ss;
                        plcOrgList.Add(s1);
                    }
                    List<string> plcOrgListTag = new List<string>();
                    foreach (string ss in primTagValues)
                    {
                        string s1 = ss;
                        plcOrgListTag.Add(s1);
                    }
                    List<int> prIndls = new List<int>();
                    foreach (int ii in lftPrimIndent)
                        prIndls.Add(ii);

                    // The tag and indent lists are repeated only when they are non-empty; prvals
                    // is always repeated.
                    for (int i = entireDuplicateCnt; i > 1; i--)
                    {
                        prvals.AddRange(plcOrgList);
                        if (primTagValues.Count > 0)
                        {
                            primTagValues.AddRange(plcOrgListTag);
                        }
                        if (lftPrimIndent.Count > 0)
                        {
                            lftPrimIndent.AddRange(prIndls);
                        }

                    }
                }
                // With no existing columns, the items are added as they are, unrepeated.
                allValuesLeft.Add("#PRIM#", prvals);
            }
            catch
            { }
        }

        /// <summary>
        /// Builds every combination of the listed dimensions' domains as parallel columns plus one
        /// tag per row. Every dimension after the first also gets a blank member. Example: A [a1,
        /// a2] and B [b1, b2, b3] give 8 rows. Column A is a1 or a2, each four times in a row.
        /// Column B is [b1, b2, b3, ""] twice. Each tag pairs A's part with B's part, or with "0"
        /// where B is blank. Exceptions are swallowed.
        /// </summary>
        private void CreateDomainCombinations(string hycName, Dictionary<string, List<string>> dimDomArcs, Dictionary<string, string> dimLabels, List<string> dimHrefs, ref List<string> domainTags, ref Dictionary<string, List<string>> allPlcValues)
        {
            bool comnTag = false;
            bool bComRefFound = false;
            try
            {
                // Both outputs are replaced with new objects, so anything the caller passed in is
                // discarded.
                allPlcValues = new Dictionary<string, List<string>>();
                int plcRows = 0;
                domainTags = new List<string>();
                List<string> emptyDims = new List<string>();

                foreach (string dimHref in dimHrefs)
                {
                    string columnHdrName = dimHref;
                    List<string> actualHeader = new List<string>();
                    List<string> columnValueTable = new List<string>();
                    if (comnTag && (!bComRefFound)) continue;

                    // Each domain adds its label from dimLabels as a row value, and a tag joining
                    // hypercube, dimension and domain with DomainElement.S_HycDimDom. A domain
                    // href missing from dimLabels throws, which ends the method through the empty
                    // catch.
                    List<string> domains = dimDomArcs[columnHdrName];
                    foreach (string domainHref in domains)
                    {
                        //to include the domain tags                        
                        actualHeader.Add(hycName + DomainElement.S_HycDimDom + columnHdrName + DomainElement.S_HycDimDom + domainHref);

                        //table row values for the domain                     
                        columnValueTable.Add(dimLabels[domainHref]);
                    }
                    bComRefFound = false;

                    // A dimension with no domains adds no rows here. It is remembered and given an
                    // all-blank column once the combinations are built.
                    if (columnValueTable.Count == 0)
                    {
                        emptyDims.Add(columnHdrName);
                        continue;
                    }
                    //total rows is  dims * values-corresponding to that dim
                    //to make header of xbrl domain values also be a part of this table values
                    plcRows = 0;
                    bool bIsDimFound = false;
                    if (domainTags.Count > 0) bIsDimFound = true;
                    List<string> columnSrt = allPlcValues.Keys.ToList();
                    // Each existing value is repeated once per new domain plus once for a blank.
                    // The j loop inserts Count copies, then rw skips the run of Count + 1. Tags
                    // are expanded in step only with the first column, because bIsDimFound is
                    // cleared after it. Example: [a1, a2] with three new domains becomes a1 four
                    // times, then a2 four times.
                    foreach (string columnN in columnSrt)
                    {
                        List<string> DupColTbl = allPlcValues[columnN];
                        for (int rw = 0; rw < DupColTbl.Count; rw++)
                        {
                            for (int j = columnValueTable.Count; j > 0; j--)
                            {
                                DupColTbl.Insert(rw, DupColTbl[rw]);
                                if (bIsDimFound)
                                    domainTags.Insert(rw, domainTags[rw]);
                            }
                            rw = rw + columnValueTable.Count;
                        }
                        bIsDimFound = false;
                        plcRows = DupColTbl.Count;
                        allPlcValues[columnN] = DupColTbl;

                    }
                    // Once earlier columns exist, the new dimension gets a trailing blank value
                    // whose tag is "0". The whole block is then repeated plcRows / Count times.
                    // Example: [b1, b2, b3, ""] is repeated 8 / 4 = 2 times, giving 8 rows. The
                    // first dimension handled gets no blank.
                    if (plcRows > 0)
                    {
                        columnValueTable.Add("");
                        actualHeader.Add("0");
                        int doublecnt = plcRows / columnValueTable.Count;
                        List<string> valueTableCopy = new List<string>();
                        foreach (string ss in columnValueTable)
                        {
                            string s1 = ss;
                            valueTableCopy.Add(s1);
                        }
                        List<string> actualHeaderCp = new List<string>();
                        foreach (string ss in actualHeader)
                        {
                            string s1 = ss;
                            actualHeaderCp.Add(s1);
                        }
                        for (int i = doublecnt; i > 1; i--)
                        {
                            columnValueTable.AddRange(valueTableCopy);
                            if (actualHeader.Count > 0)
                            {
                                actualHeader.AddRange(actualHeaderCp);
                            }

                        }
                    }
                    plcRows = columnValueTable.Count;
                    allPlcValues.Add(columnHdrName, columnValueTable);
                    // The first dimension's tags start the list. Each later dimension is appended
                    // to every row's tag with DomainElement.S_DimCom, so a tag holds one part per
                    // dimension in dimHrefs order. lstArytemp is the same list object as
                    // domainTags, edited in place.
                    if (actualHeader.Count > 0)
                    {
                        if (domainTags.Count == 0) domainTags = actualHeader;
                        else
                        {
                            List<string> lstArytemp = domainTags;
                            for (int x = 0; x < lstArytemp.Count; x++)
                            {
                                lstArytemp[x] = lstArytemp[x] + DomainElement.S_DimCom + actualHeader[x];
                            }
                            domainTags = lstArytemp;
                        }
                    }
                }


                // With three or more dimensions, a row is removed from the tags and from every
                // column when a part reported empty by IsDomainElementEmpty is followed by a
                // non-empty part. The scan starts at the second part. With two dimensions only the
                // last part can be blank, so no row is removed.
                if (dimHrefs.Count > 2)
                {
                    for (int i = 0; i < domainTags.Count; i++)
                    {
                        List<DomainElement> domList = DomainElement.GetDomainList(domainTags[i]);
                        bool isTagFound = false;
                        bool isEmptyDimFound = false;
                        for (int j = 1; j < domList.Count; j++)
                        {
                            if (domList[j].IsDomainElementEmpty())
                            {
                                isEmptyDimFound = true;
                            }
                            else if (isEmptyDimFound && !domList[j].IsDomainElementEmpty())
                            {
                                isTagFound = true;
                                break;
                            }
                        }
                        if (isTagFound)
                        {
                            domainTags.RemoveAt(i);
                            List<string> columnSrt = allPlcValues.Keys.ToList();
                            for (int j = 0; j < columnSrt.Count; j++)
                            {
                                List<string> DupColTbl = allPlcValues[columnSrt[j]];
                                DupColTbl.RemoveAt(i);
                                allPlcValues[columnSrt[j]] = DupColTbl;
                            }
                            // plcRows and i drop with each removal, so the next row is not skipped
                            // and the blank columns added below get the right length.
                            plcRows--;
                            i--;
                        }
                    }
                }
                // Each dimension without domains gets a column of plcRows blanks (at least one),
                // and "0" is inserted at its dimHrefs position in every tag. emptyDims is filled
                // in dimHrefs order, so the earlier insertions leave each later position correct.
                foreach (string dim1 in emptyDims)
                {
                    int colP = 0;
                    foreach (string dimHref in dimHrefs)
                    {
                        string columnHdrName = dimHref;
                        if (dim1 == columnHdrName)
                        {
                            if (plcRows == 0) plcRows = 1;
                            allPlcValues.Add(columnHdrName, new List<string>());
                            for (int j = 0; j < plcRows; j++)
                            {
                                allPlcValues[columnHdrName].Add("");
                            }
                            break;
                        }
                        colP++;
                    }
                    if (domainTags.Count == 0) domainTags.Add("0");
                    else
                    {
                        // DomainElement.S_DimCom is passed to Regex.Split as a regular-expression
                        // pattern, not as literal text.
                        List<string> hd1 = System.Text.RegularExpressions.Regex.Split(domainTags[0], DomainElement.S_DimCom).ToList<string>();
                        for (int x = 0; x < domainTags.Count; x++)
                        {
                            hd1 = System.Text.RegularExpressions.Regex.Split(domainTags[x], DomainElement.S_DimCom).ToList<string>();
                            hd1.Insert(colP, "0");
                            domainTags[x] = String.Join(DomainElement.S_DimCom, hd1.ToArray());
                        }
                    }
                }

            }
            catch
            { }
        }

        /// <summary>
        /// Returns the name of the sheet that comes just before sheetName in
        /// GenerateTemplate.selsheet, which the caller uses as the insertion point. Example: for
        /// ["A", "B", "C"], "C" gives "B" and "A" gives "". A name not in the list gives the list's
        /// last entry.
        /// </summary>
        public string GetAfterSheet(string sheetName)
        {

            string retaft = "";
            //code to get the right sheet if already present
            List<string> allsheets = new List<string>();

            SheetTables tablexml = SheetTables.GetTableXml(CommonData.GetPath("Tablexml"));
            SheetTablesSheet sheetinfo = tablexml.Items.ToList().Find(p => p.SheetName == sheetName);

            // Keeps overwriting retaft with every name before the match and stops at the match, so
            // the result is the immediate predecessor.
            foreach (string selsh in GenerateTemplate.selsheet)
            {
                if (selsh != sheetName)
                {
                    retaft = selsh;
                }
                else
                    break;
            }
            return retaft;
        }
    }
}
