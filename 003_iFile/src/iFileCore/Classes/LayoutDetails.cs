/*
 * Models one layout block on an Excel worksheet and the placeholders arranged around its central
 * table. The layout's own StartRow, EndRow, StartCol and EndCol, inherited from Placeholder, fix a
 * set of tag rows above it and tag columns to its left. Placeholders are sorted into global, top,
 * bottom, left and right regions purely by their cell geometry relative to TablePlaceholder, and
 * most other methods build on those region lists. Layout settings round-trip through one reference
 * cell: WriteLayoutInformation joins them with ':~:' and ReadLayoutInformation splits them back in
 * the same order. The remaining methods read or edit primary and domain tag cells, format
 * placeholder ranges and validate adding or deleting placeholders, and they expect StartRow,
 * StartCol and TablePlaceholder to be set before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;
using System.Windows.Forms;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    public partial class LayoutDetails : Placeholder
    {
        /// <summary>
        /// Taken from the first part of the reference cell, and written back first by
        /// WriteLayoutInformation.
        /// </summary>
        private string layoutID;
        public string LayoutID
        {
            get { return layoutID; }
            set { layoutID = value; }
        }
        /// <summary>
        /// Trimmed when read back. When the index part of the reference cell is empty, a name
        /// containing "Dimension" supplies LayoutIndex.
        /// </summary>
        private string layoutName;
        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }
        private string mandatoryOption;
        public string MandatoryOption
        {
            get { return mandatoryOption; }
            set { mandatoryOption = value; }
        }
        private string layoutAbsPrHref;
        public string LayoutAbsPrHref
        {
            get { return layoutAbsPrHref; }
            set { layoutAbsPrHref = value; }
        }
        private string layoutHycHref;
        public string LayoutHycHref
        {
            get { return layoutHycHref; }
            set { layoutHycHref = value; }
        }
        /// <summary>
        /// Stored as "True" or "False" in the fourth reference-cell part and read with
        /// Boolean.Parse, so any other text in that part throws on read.
        /// </summary>
        private bool layoutCustomDate;
        public bool LayoutCustomDate
        {
            get { return layoutCustomDate; }
            set { layoutCustomDate = value; }
        }
        /// <summary>
        /// Read from the fifth reference-cell part. When that part is empty it is derived from a
        /// layout name such as "Dimension 2", which gives 2.
        /// </summary>
        private int layoutIndex;
        public int LayoutIndex
        {
            get { return layoutIndex; }
            set { layoutIndex = value; }
        }
        /// <summary>
        /// When the index part of the reference cell is empty, ReadLayoutInformation sets both
        /// IsActive and IsRoot to true instead of parsing them.
        /// </summary>
        private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }
        /// <summary>
        /// Serialized to XML with ActionXMLSerializer as the seventh reference-cell part. The
        /// constructor creates a default instance, so a fresh layout already has one to save.
        /// </summary>
        private Customization lytCustomization;
        public Customization LytCustomization
        {
            get { return lytCustomization; }
            set { lytCustomization = value; }
        }
        private bool hasRestated;
        public bool HasRestated
        {
            get { return hasRestated; }
            set { hasRestated = value; }
        }
        /// <summary>
        /// LayoutType and LayoutTypeValue start as empty strings and are only read back when the
        /// reference cell has more than seven parts.
        /// </summary>
        private string layoutType;
        public string LayoutType
        {
            get { return layoutType; }
            set { layoutType = value; }
        }
        private string layoutTypeValue;
        public string LayoutTypeValue
        {
            get { return layoutTypeValue; }
            set { layoutTypeValue = value; }
        }
        private bool isRoot;
        public bool IsRoot
        {
            get { return isRoot; }
            set { isRoot = value; }
        }
        /// <summary>
        /// All placeholders of the layout. The region methods filter this list by geometry, and
        /// list order matters for GetCurrentDomainPosition and GetActualDomainStartEndRow.
        /// </summary>
        private List<Placeholder> placeholders;
        public List<Placeholder> Placeholders
        {
            get { return placeholders; }
            set { placeholders = value; }
        }
        /// <summary>
        /// A separate object created by the constructor. Its rows and columns are the reference for
        /// the top, bottom, left, right, vertical and horizontal tests.
        /// </summary>
        private Placeholder tablePlaceholder;
        public Placeholder TablePlaceholder
        {
            get { return tablePlaceholder; }
            set { tablePlaceholder = value; }
        }


        /// <summary>
        /// Separator between the parts of the reference cell. It contains no regex metacharacters,
        /// so Regex.Split treats it as literal text.
        /// </summary>
        public const string LytInfoSpl = ":~:";

        /// <summary>
        /// Matched in layout names to recover LayoutIndex, and passed to
        /// LayoutEditorBL.GetLayoutPartialColumns when reading primary elements.
        /// </summary>
        private const string DimensionWord = "Dimension";

        /// <summary>
        /// The four rows above StartRow are tag rows: StartRow-4 is the actual start, where the
        /// reference cell lives; StartRow-3 holds primary tags; StartRow-2 holds domain tags;
        /// StartRow-1 is the reference row. With StartRow 10 these are rows 6, 7, 8 and 9.
        /// </summary>
        public int GetActualStartRow()
        {
            return this.StartRow - 4;
        }

        public int GetTopPrimaryRow()
        {
            return this.StartRow - 3;
        }

        public int GetTopDomainRow()
        {
            return this.StartRow - 2;
        }

        public int GetReferenceRow()
        {
            return this.StartRow - 1;
        }

        /// <summary>
        /// The actual end row is one row past EndRow, so it sits outside the table.
        /// </summary>
        public int GetActualEndRow()
        {
            return this.EndRow + 1;
        }

        /// <summary>
        /// Columns left of StartCol mirror the tag rows: StartCol-3 holds primary tags, -2 domain
        /// tags and -1 is the reference column, so the actual start column equals the primary
        /// column. Asc and Chr shift a single column letter, so StartCol E gives B, C and D.
        /// GetActualEndCol is one column past EndCol.
        /// </summary>
        public string GetActualStartCol()
        {
            return ExtensionMethods.Chr(ExtensionMethods.Asc(this.StartCol) - 3);
        }

        public string GetLeftPrimaryCol()
        {
            return ExtensionMethods.Chr(ExtensionMethods.Asc(this.StartCol) - 3);
        }

        public string GetLeftDomainCol()
        {
            return ExtensionMethods.Chr(ExtensionMethods.Asc(this.StartCol) - 2);
        }

        public string GetReferenceCol()
        {
            return ExtensionMethods.Chr(ExtensionMethods.Asc(this.StartCol) - 1);
        }

        public string GetActualEndCol()
        {
            return ExtensionMethods.Chr(ExtensionMethods.Asc(this.EndCol) + 1);
        }
        
        /// <summary>
        /// Tuple layouts reuse the primary tag row (StartRow-3) for relations and the actual start
        /// row (StartRow-4) for hrefs.
        /// </summary>
        public int GetTupleRelationRow()
        {
            return this.StartRow - 3;
        }

        public int GetTupleHrefRow()
        {
            return this.StartRow - 4;
        }

        /// <summary>
        /// Sets non-null defaults so region tests, comparisons and WriteLayoutInformation can run
        /// on a fresh layout. TablePlaceholder gets the id #TABLE#, which FormatRange and
        /// IsPlaceholderValid treat specially.
        /// </summary>
        public LayoutDetails()
        {
            this.Placeholders = new List<Placeholder>();
            this.TablePlaceholder = new Placeholder();
            this.TablePlaceholder.PlaceholderId = "#TABLE#";
            this.LayoutType = string.Empty;
            this.LayoutTypeValue = string.Empty;
            this.LytCustomization = new Customization();
        }

        /// <summary>
        /// Returns the global placeholders present in the layout
        /// </summary>
        public List<Placeholder> GlobalPlaceholders()
        {
            // A placeholder is global when it has one of five fixed ids and covers a single cell.
            // Its position on the sheet is not checked.
            return Placeholders.FindAll(p => IsPlaceholderGlobal(p));
        }

        /// <summary>
        /// Returns the top placeholders presnt in the layout
        /// </summary>
        public List<Placeholder> TopPlaceholders()
        {
            // Horizontal placeholders whose row lies above the table's first row. A horizontal
            // placeholder on a row inside the table, after its first row and up to its last, falls
            // in neither the top nor the bottom region.
            return Placeholders.FindAll(p => (!IsPlaceholderGlobal(p) && IsPlaceholderHorizontal(p) && (p.StartRow < TablePlaceholder.StartRow)));
        }

        /// <summary>
        /// Returns the bottom placeholders presnt in the layout
        /// </summary>
        public List<Placeholder> BottomPlaceholders()
        {
            // Horizontal placeholders on rows strictly after the table's last row.
            return Placeholders.FindAll(p => (!IsPlaceholderGlobal(p) && IsPlaceholderHorizontal(p) && (p.StartRow > TablePlaceholder.EndRow)));
        }

        /// <summary>
        /// Returns the left placeholders presnt in the layout
        /// </summary>
        public List<Placeholder> LeftPlaceholders()
        {
            // Vertical placeholders whose start column comes before the table's first column,
            // compared through Asc. RightPlaceholders does the same for columns past the table's
            // last column.
            return Placeholders.FindAll(p => (!IsPlaceholderGlobal(p) && IsPlaceholderVertical(p) && (ExtensionMethods.Asc(p.StartCol) < ExtensionMethods.Asc(TablePlaceholder.StartCol))));
        }

        /// <summary>
        /// Returns the right placeholders presnt in the layout
        /// </summary>
        public List<Placeholder> RightPlaceholders()
        {
            return Placeholders.FindAll(p => (!IsPlaceholderGlobal(p) && IsPlaceholderVertical(p) && (ExtensionMethods.Asc(p.StartCol) > ExtensionMethods.Asc(TablePlaceholder.EndCol))));
        }

        /// <summary>
        /// Reads the layout information form the reference cell populated while creating the layout on Domain Compose
        /// </summary>
        public void ReadLayoutInformation(ref Worksheet ws)
        {
            // The reference cell sits in the reference column (StartCol-1) on the actual start row
            // (StartRow-4), the same cell WriteLayoutInformation fills. An empty cell leaves every
            // property unchanged.
            var cellInfo = ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(StartCol) - 1) + (StartRow - 4)].Value2;
            if (cellInfo != null)
            {
                //Test string "LYTL3:~:Layout3:~:True:~:True:~:0:~:True:~:100:50:100:100:50:20:55:250:180:200:10"

                var parts = Regex.Split(cellInfo.ToString(), LytInfoSpl);
                // The sample above splits into seven parts: id LYTL3, name Layout3, True, True,
                // index 0, active True, and everything after that as part 6. It therefore skips
                // the parts.Length > 7 branch, and its part 6 is never loaded as customization.
                LayoutID = parts[0];
                LayoutName = parts[1].Trim();
                MandatoryOption = parts[2];
                LayoutCustomDate = Boolean.Parse(parts[3]);

                // With an empty index part and the name "Dimension 2", removing the word leaves
                // "2", so LayoutIndex becomes 2. A name without the word leaves LayoutIndex as it
                // was, and a remainder that is not a number makes Convert.ToInt32 throw.
                if (!String.IsNullOrEmpty(parts[4])) LayoutIndex = Int32.Parse(parts[4]);
                //information of layout index is not avlbl in reference cell. 
                else if (LayoutName.Contains(DimensionWord))
                {
                    var lytIndex = LayoutName.Replace(DimensionWord, string.Empty).Trim();
                    LayoutIndex = Convert.ToInt32(lytIndex);
                }

                // An empty index part marks the layout as both root and active; otherwise part 5
                // must parse as a bool.
                if (!String.IsNullOrEmpty(parts[4])) IsActive = Boolean.Parse(parts[5]);
                else
                {
                    IsRoot = true;
                    IsActive = true;
                }
                // Longer cells carry the customization XML, type, type value, restated flag and
                // root flag in parts 6 to 10. An empty part 6 keeps the current LytCustomization.
                // A cell with 8 to 10 parts throws here because parts 9 or 10 are missing.
                if (parts.Length > 7)
                {
                    if (!string.IsNullOrEmpty(parts[6])) LytCustomization = iFileCustom.Utility.ActionXMLSerializer<Customization>.Load(parts[6]);
                    LayoutType = parts[7];
                    LayoutTypeValue = parts[8];               
                    HasRestated = Boolean.Parse(parts[9]);
                    IsRoot = Boolean.Parse(parts[10]);
                    // Only a cell of exactly 13 parts, the count WriteLayoutInformation produces,
                    // restores the two hrefs. Otherwise they keep their previous values.
                    if (parts.Length == 13)
                    {
                        LayoutAbsPrHref = parts[11];
                        LayoutHycHref = parts[12];
                    }
                }
            }
        }

        /// <summary>
        /// Stores the layout information to be populated into the reference cell on desgin layout
        /// </summary>
        public void WriteLayoutInformation(ref Worksheet ws)
        {
            string lytCustomXML = String.Empty;
                        
            // The customization is serialized first because its XML text becomes part 6 of the
            // joined string.
            lytCustomXML = iFileCustom.Utility.ActionXMLSerializer<Customization>.Save(LytCustomization);                        
            // Parts are concatenated in the order ReadLayoutInformation expects, giving 13 parts.
            // Bools become "True" or "False" for Boolean.Parse, and a null href adds no text, so
            // the cell still splits into 13 parts. LayoutIndex is always written as a number, even
            // 0, so reading it back never falls to the name-based index.
            var parts = LayoutID
                        + LytInfoSpl + LayoutName
                        + LytInfoSpl + MandatoryOption
                        + LytInfoSpl + LayoutCustomDate
                        + LytInfoSpl + LayoutIndex
                        + LytInfoSpl + IsActive
                        + LytInfoSpl + lytCustomXML
                        + LytInfoSpl + LayoutType
                        + LytInfoSpl + LayoutTypeValue
                        + LytInfoSpl + HasRestated
                        + LytInfoSpl + IsRoot
                        + LytInfoSpl + LayoutAbsPrHref
                        + LytInfoSpl + LayoutHycHref;
            // Addresses the same reference cell ReadLayoutInformation reads. The row is fixed at
            // height 15 with shrink-to-fit, so the long joined text does not resize the row.
            ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(StartCol) - 1) + (StartRow - 4)].ShrinkToFit = true;
            ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(StartCol) - 1) + (StartRow - 4)].RowHeight = 15;
            ws.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(StartCol) - 1) + (StartRow - 4)].Value2 = parts;
        }

        /// <summary>
        /// Checks if the new placeholder being added is a valid placeholder to be added in the current layout
        /// </summary>
        /// <param name="newPlaceholderId">place holder Identifier</param>
        /// <param name="region">region to add the new placeholder</param>
        /// <returns>string containing error messages</returns>
        public string IsPlaceholderValid(string newPlaceholderId, string region)
        {
            // Returns an empty string when the placeholder may be added, otherwise a message
            // naming its form label and the region.
            string message = string.Empty;
            //1. check if the selected placeholder is allowed in the region if the region is global
            if (region == PlaceholderType.Global)
            {
                // These four ids are rejected in the global region before any other check.
                if (newPlaceholderId == "#DYNDOM#" || newPlaceholderId == "#EXTDOM#" || newPlaceholderId == "#PRIM#" || newPlaceholderId == "#TABLE#")
                    return "Placeholder of type '" + Placeholder.GetLabelForForm(newPlaceholderId) + "' cannot be added in region '" + region + "'";
            }
            //2. check if its multi occurance placeholder : if yes, skip the duplicate test
            bool multiOccur = Placeholder.CanPlaceholderMultiOccurInLayoutRegion(newPlaceholderId);
            // Ids that may occur several times in a region skip the duplicate test entirely.
            if (multiOccur)
                return string.Empty;
            //3. check the specified region
            //get the placeholders for the respective region
            List<Placeholder> placeholders = new List<Placeholder>();
            // Left and right are checked as one pool, as are top and bottom, so an id already on
            // the left also blocks adding it on the right. An unrecognised region leaves the list
            // empty, and the id passes.
            if (region == PlaceholderType.Global)
                placeholders = this.GlobalPlaceholders();
            else if (region == PlaceholderType.Left || region == PlaceholderType.Right)
            {
                placeholders = this.LeftPlaceholders();
                List<Placeholder> temp = this.RightPlaceholders();
                placeholders.AddRange(temp);
            }
            else if (region == PlaceholderType.Top || region == PlaceholderType.Bottom)
            {
                placeholders = this.TopPlaceholders();
                List<Placeholder> temp = this.BottomPlaceholders();
                placeholders.AddRange(temp);
            }
            //search in the placeholders exists for the duplicate items
            if (placeholders.Find(p => p.PlaceholderId == newPlaceholderId) != null)
                return "Placeholder of type '" + Placeholder.GetLabelForForm(newPlaceholderId) + "' can occur only once in the region '" + region + "'";
            return string.Empty;
        }

        /// <summary>
        /// Returns the region in which the given placeholder exists
        /// </summary>
        /// <param name="plc">placeholder whose region is to found out</param>
        /// <returns>region string 'Global, Top, Bottom, Left, Right'</returns>
        public string GetPlaceholderRegion(Placeholder plc)
        {
            // The checks run in this order. A placeholder matching none of them returns an empty
            // string, for example a block spanning several rows and columns, or a horizontal one
            // on a row inside the table.
            if (this.IsPlaceholderGlobal(plc))
                return PlaceholderType.Global;
            if (this.IsPlaceholderHorizontal(plc) && (plc.StartRow < this.TablePlaceholder.StartRow))
                return PlaceholderType.Top;
            if (this.IsPlaceholderHorizontal(plc) && (plc.StartRow > this.TablePlaceholder.EndRow))
                return PlaceholderType.Bottom;
            if (this.IsPlaceholderVertical(plc) && ExtensionMethods.Asc(plc.StartCol) < ExtensionMethods.Asc(this.TablePlaceholder.StartCol))
                return PlaceholderType.Left;
            if (this.IsPlaceholderVertical(plc) && ExtensionMethods.Asc(plc.StartCol) > ExtensionMethods.Asc(this.TablePlaceholder.EndCol))
                return PlaceholderType.Right;
            return string.Empty;
        }

        /// <summary>
        /// Checks if the placeholder is a global placeholder or not
        /// </summary>
        /// <param name="p">placeholder to be checked</param>
        /// <returns>true or false</returns>
        public bool IsPlaceholderGlobal(Placeholder p)
        {
            // A null placeholder is not global. A single cell means StartCol equals EndCol and
            // StartRow equals EndRow.
            if (p == null)
                return false;
            if ((p.PlaceholderId == "#GLUN#" || p.PlaceholderId == "#GLSCL#" || p.PlaceholderId == "#GLSTDT#" ||
               p.PlaceholderId == "#GLENDT#" || p.PlaceholderId == "#GLDOM#") && p.StartCol == p.EndCol && p.StartRow == p.EndRow)
                return true;
            return false;
        }

        /// <summary>
        /// Checks if the placeholder is a vertical placeholder or not
        /// </summary>
        /// <param name="p">placeholder to be checked</param>
        /// <returns>true or false</returns>
        public bool IsPlaceholderVertical(Placeholder p)
        {
            // Vertical means one column wide and starting on the table's first row.
            if (!IsPlaceholderGlobal(p) && p.StartCol == p.EndCol && p.StartRow == this.TablePlaceholder.StartRow)
            {
                // A one-cell placeholder on the table's first row passes here. Horizontal excludes
                // that row, so such a placeholder is vertical and never horizontal.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if the placeholder is a horizontal placeholder or not
        /// </summary>
        /// <param name="p">placeholder to be checked</param>
        /// <returns>true or false</returns>
        public bool IsPlaceholderHorizontal(Placeholder p)
        {
            // Horizontal means one row high and not starting on the table's first row.
            if (!IsPlaceholderGlobal(p) && p.StartRow == p.EndRow && p.StartRow != this.TablePlaceholder.StartRow)
            {
                // For example, with the table starting at row 8, a placeholder on row 5 from C to
                // F qualifies, but a block covering rows 5 to 6 does not.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Formats the layout cell related to the placeholders
        /// </summary>
        public void FormatRange(Placeholder plc, ref Range range)
        {
            // Works in steps: fill and locking, font and borders, alignment, label cells,
            // id-specific date, unit and scale settings, and finally locking of formula cells. The
            // variable cell is reused for the label cell and for per-cell date comments.
            Range cell;
            //1. Format cell formatting for all the placeholders
            if (plc.PlaceholderId != "#TABLE#")
            {
                // The table keeps its current locking and fill. Every other placeholder gets the
                // lock state from GetLocked and a fill colour chosen by its id.
                range.Locked = plc.GetLocked();
                range.Interior.ColorIndex = Placeholder.GetColorForExcel(plc.PlaceholderId);
            }
            //formating done on the basis of the color setting on the Master Layout
            if (plc.PlaceholderId == "#GLDOM#" || plc.PlaceholderId == "#DOM#")
            {
                // Whichever branch runs, the placeholder gets black font and dotted borders.
                range.Font.ColorIndex = ExcelColor2003.Black; //Default Color : Black
            }
            else
            {
                range.Font.ColorIndex = ExcelColor2003.Black; //Default Color : Black
            }
            if ((plc.PlaceholderId == "#STDT#") || (plc.PlaceholderId == "#ENDT#") || (plc.PlaceholderId == "#GLSTDT#") || (plc.PlaceholderId == "#GLENDT#"))
            {
                range.Borders.LineStyle = XlLineStyle.xlDot;
            }
            else
            {
                range.Borders.LineStyle = XlLineStyle.xlDot;
            }
            range.WrapText = true;
            range.ShrinkToFit = true;
            //2. Horizontal and vertical alighnment
            if (plc.PlaceholderId != "#TABLE#")
            {
                range.VerticalAlignment = XlVAlign.xlVAlignCenter;
                // In project mode, non-table cells are left-aligned. Horizontal placeholders are
                // then centred, because that test comes afterwards and overrides the left
                // alignment.
                if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Project)
                {
                    range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                }
                if (IsPlaceholderHorizontal(plc))
                {
                    range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                }                
            }
            //3. for header labels, vertical alignment
            if (plc.PlaceholderId == "#TABLE#")
            {
                range.VerticalAlignment = XlVAlign.xlVAlignCenter;
            }

            //4. For setting comments and labels for the placeholders
            cell = null;
            //if table then skip the reset comment test
            if (plc.PlaceholderId == "#TABLE#")
            { }
            //else test if it is in vertical or horizontal and populate the label and comment appropriately
            else if (!this.IsPlaceholderGlobal(plc) && this.IsPlaceholderHorizontal(plc))
            {
                // For a horizontal placeholder the label goes in the cell one column to its left
                // on the same row, so a placeholder at E5 is labelled in D5. A value already in
                // that cell is not overwritten.
                var prvTxt = range.Worksheet.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow].Value2;
                if (prvTxt == null)
                {
                    cell = range.Worksheet.Range[ExtensionMethods.Chr(ExtensionMethods.Asc(plc.StartCol) - 1) + plc.StartRow];
                    // Label text has the form "label|comment": the text before the first bar
                    // becomes the cell value, and the second piece becomes a cell comment. Text
                    // without a bar writes only the label.
                    string cellText = Placeholder.GetLabelForExcel(plc.PlaceholderId);

                    // The two user-label ids have both the label and the comment translated with
                    // LngLbl into CommonData._ToolLanguage. Other ids use the text exactly as
                    // returned.
                    if (plc.PlaceholderId == "#PRMUSRLBL#" || plc.PlaceholderId == "#DIMUSRLBL#")
                    {
                        if (!string.IsNullOrEmpty(cellText))
                        {
                        	string [] strArrayCell = cellText.Split('|');
                            cellText = strArrayCell[0];
                            cellText = LngLbl.Get(cellText, CommonData._ToolLanguage);
							if (strArrayCell.Length > 1)
                            {
                        		string custCmtCell = LngLbl.Get(strArrayCell[1], CommonData._ToolLanguage);
                                CommentData.AddCustomComment(ref cell, custCmtCell);                    
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(cellText))
                        {
                            string [] strArrayCell = cellText.Split('|');
                            cellText = strArrayCell[0];
							if (strArrayCell.Length > 1)
                            {
                                CommentData.AddCustomComment(ref cell, strArrayCell[1]);                    
                            }
                        }
                    }

                    cell.Value2 = cellText;


                    cell.Font.Underline = false;
                    cell.Font.Color = 1;
                    cell.Font.Bold = true;
                    // Right alignment is passed through LngLbl.GetHorizontalAlignmentForLanguage,
                    // so the tool language can change the side. Vertical labels below get no
                    // alignment change.
                    cell.HorizontalAlignment = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignRight);
                }
            }
            else if (!this.IsPlaceholderGlobal(plc) && this.IsPlaceholderVertical(plc))
            {
                // For a vertical placeholder the label is the cell directly above its first cell,
                // so a placeholder starting at C10 is labelled in C9.
                var prvTxt = range.Worksheet.Range[plc.StartCol + (plc.StartRow - 1)].Value2;
                if (prvTxt == null)
                {
                    cell = range.Worksheet.Range[plc.StartCol + (plc.StartRow - 1)];
                    string cellText = Placeholder.GetLabelForExcel(plc.PlaceholderId);

                    if (plc.PlaceholderId == "#PRMUSRLBL#" || plc.PlaceholderId == "#DIMUSRLBL#")
                    {
                        if (!string.IsNullOrEmpty(cellText))
                        {
                        	string [] strArrayCell = cellText.Split('|');
                            cellText = strArrayCell[0];
                            cellText = LngLbl.Get(cellText, CommonData._ToolLanguage);
							if (strArrayCell.Length > 1)
                            {
                        		string custCmtCell = LngLbl.Get(strArrayCell[1], CommonData._ToolLanguage);
                                CommentData.AddCustomComment(ref cell, custCmtCell);                    
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(cellText))
                        {
                        	string [] strArrayCell = cellText.Split('|');
                            cellText = strArrayCell[0];
							if (strArrayCell.Length > 1)
                            {
                                CommentData.AddCustomComment(ref cell, strArrayCell[1]);                    
                            }
                        }
                    }

                    cell.Value2 = cellText;
                    cell.Font.Underline = false;
                    cell.Font.Color = 1;
                    cell.Font.Bold = true;
                }
            }
            // Date placeholders, global or not, lose their existing comments and validation and
            // get a date-format comment.
            if ((plc.PlaceholderId == "#STDT#") || (plc.PlaceholderId == "#ENDT#") || (plc.PlaceholderId == "#GLENDT#") || (plc.PlaceholderId == "#GLSTDT#"))
            {
                //removed comment for cell
                try
                {
                    // Any error from clearing comments is ignored, and formatting continues.
                    range.ClearComments();
                }
                catch
                {
                }
                //if this is a multi cell range
                if (plc.StartRow != plc.EndRow || plc.StartCol != plc.EndCol)
                {
                    //setting comment for each cell for multiple occurance of date occouranec
                    for (int r = plc.StartRow; r <= plc.EndRow; r++)
                    {
                        // A multi-cell range gets a comment on each of its cells: B10:C11 visits
                        // B10, C10, B11, C11 in that order. A single cell is commented through the
                        // range itself.
                        for (int c = ExtensionMethods.Asc(plc.StartCol); c <= ExtensionMethods.Asc(plc.EndCol); c++)
                        {
                            cell = range.Worksheet.Range[ExtensionMethods.Chr(c) + r];
                            CommentData.AddDateFormatComment(ref cell);
                        }
                    }
                }
                else
                    CommentData.AddDateFormatComment(ref range);

                //setting the format for the date cell
                if (plc.PlaceholderId == "#STDT#" || plc.PlaceholderId == "#ENDT#" || plc.PlaceholderId == "#TABLE#" || plc.PlaceholderId == "#GLENDT#" || plc.PlaceholderId == "#GLSTDT#")
                {
                    // Date cells are set to the General number format.
                    range.NumberFormat = "General";
                }
                else
                {
                    range.NumberFormat = "@";
                }
                try
                {
                    //clear the validation on the cell
                    range.Validation.Delete();
                }
                catch
                {

                }
            }
            // Unit cells get an in-cell drop-down bound to the workbook name UnitList, with a stop
            // alert for other entries. Existing validation is deleted first because Excel rejects
            // Add on a cell that already has a rule. A failed Delete is ignored.
            if (plc.PlaceholderId == "#UN#" || plc.PlaceholderId == "#GLUN#")
            {
                try
                {
                    //clear the validation on the cell
                    range.Validation.Delete();
                }
                catch
                {

                }
                //validation for the currency list
                range.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween,"=UnitList", Type.Missing);
            }
            // Scale cells get the same treatment, with a list bound to the name ScaleList.
            if (plc.PlaceholderId == "#SCL#" || plc.PlaceholderId == "#GLSCL#")
            {
                try
                {
                    //clear the validation on the cell
                    range.Validation.Delete();
                }
                catch
                {

                }
                //validation for the scale list
                range.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween,"=ScaleList", Type.Missing);
            }
            //5. For locking layout cell which contains formulas
            for (int r = plc.StartRow; r <= plc.EndRow; r++)
            {
                // Runs last, so a cell whose formula starts with "=" is locked even if GetLocked
                // unlocked the range above. Cells without a formula keep the Locked value they
                // already had.
                for (int c = ExtensionMethods.Asc(plc.StartCol); c <= ExtensionMethods.Asc(plc.EndCol); c++)
                {
                    object curVal = range.Worksheet.Range[ExtensionMethods.Chr(c) + r].Formula;
                    if (curVal != null)
                    {
                        //formula exists and it need to be locked
                        if (!string.IsNullOrEmpty(curVal.ToString()) && curVal.ToString().StartsWith("="))
                        {
                            range.Worksheet.Range[ExtensionMethods.Chr(c) + r].Locked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For unlocking the type dynamic domains that are manually created on tyed layout
        /// </summary>
        public void UnlockTypedDomainLayout(Worksheet curWs)
        {
            Placeholder topPlc = this.GetPrecedencePlaceholder("#PRIM#");
            var primCol = this.GetLeftPrimaryCol();
            var primRow = this.GetTopPrimaryRow();
            bool isPrimaryHorizontal = this.IsPlaceholderHorizontal(topPlc);
            GenerateFormat genFormat = new GenerateFormat();
            LayoutEditorBL layEdtBl = new LayoutEditorBL();
            // The whole layout is reformatted first. The loop then runs afterwards, so its locking
            // is the final state of table cells that hold a formula; cells without a formula keep
            // whatever ReFormatLayout set.
            layEdtBl.ReFormatLayout(this, ref curWs);
            //The below code keeps layout cells which are not containing any formula unlocked (non auto generation suppored in case of Dynamic Domains). 
            //This function is essential for adding dyndomains when they are manually created on Dynamic aware layouts
            for (int rowcount = this.TablePlaceholder.StartRow; rowcount <= this.TablePlaceholder.EndRow; rowcount++)
            {
                for (int colcount = ExtensionMethods.Asc(this.TablePlaceholder.StartCol); colcount <= ExtensionMethods.Asc(this.TablePlaceholder.EndCol); colcount++)
                {
                    Range objRange = curWs.Range[ExtensionMethods.Chr(colcount) + rowcount, System.Type.Missing];
                    // Convert.ToString turns a null formula into an empty string, so StartsWith is
                    // never called on null.
                    if (Convert.ToString(objRange.Formula).StartsWith("="))
                        objRange.Locked = true;
                }
            }
        }

        /// <summary>
        /// For checking whether any dynamic domain containing a type is added
        /// </summary>
        public bool IsAnyTypedDomainPresentInLayout(Worksheet ws)
        {
            // Passing "" as the region searches all placeholders with the id, in any region.
            List<Placeholder> dynDomPlcs = this.GetPlaceholderInRegion("#DOM#", "");
            
            if(dynDomPlcs.Count==0)
            {
                return true;
            }
            bool isPresentTyped = false;
            TaxonomyManaging tm = new TaxonomyManaging();
            foreach (Placeholder plc in dynDomPlcs)
            {
                // The tag text is split on S_HycDimDom, and the piece after the first separator is
                // used as an element href for the taxonomy lookup.
                string hycDim = this.GetHycDimensionForDomainPlaceholder(plc, ref ws);

                if (Regex.Split(hycDim, DomainElement.S_HycDimDom) != null)
                {
                    var domainElement = tm.GetElementDetailByHref(Regex.Split(hycDim, DomainElement.S_HycDimDom)[1]);
                    if (domainElement != null)
                    {
                        // A non-null TypedDomainRef marks the domain as typed. The first typed
                        // domain found ends the scan.
                        if (domainElement.TypedDomainRef != null)
                        {
                            isPresentTyped = true;
                            break;
                        }
                    }
                }
            }
            return isPresentTyped;
        }

        /// <summary>
        /// Returns false, and sets hasTypedDomain to true, as soon as a typed domain has a label
        /// entered in the table. Otherwise it returns true, including when the layout has no #DOM#
        /// placeholders. The caller's flag is reset to false on entry.
        /// </summary>
        public bool IsAnyTypedDomainRowPresent(Worksheet ws, ref bool hasTypedDomain)
        {
            hasTypedDomain = false;
            List<Placeholder> dynDomPlcs = this.GetPlaceholderInRegion("#DOM#", "");

            if(dynDomPlcs.Count==0)
            {
                return true;
            }

            bool isPresentTyped = false;
            TaxonomyManaging tm = new TaxonomyManaging();
            foreach (Placeholder plc in dynDomPlcs)
            {
                string hycDim = this.GetHycDimensionForDomainPlaceholder(plc, ref ws);

                if (Regex.Split(hycDim, DomainElement.S_HycDimDom) != null)
                {
                    var domainElement = tm.GetElementDetailByHref(Regex.Split(hycDim, DomainElement.S_HycDimDom)[1]);
                    if (domainElement != null)
                    {
                        if (domainElement.TypedDomainRef != null)
                        {
                            // The label cell sits where the domain meets the table's first row
                            // (vertical) or first column (horizontal). An empty cell means no
                            // member has been entered.
                            string displaylabel = Convert.ToString(ws.Range[plc.StartCol + TablePlaceholder.StartRow].Value2);
                            if (this.IsPlaceholderVertical(plc))
                            {
                                displaylabel = Convert.ToString(ws.Range[plc.StartCol + TablePlaceholder.StartRow].Value2);
                            }
                            else
                            {
                                displaylabel = Convert.ToString(ws.Range[TablePlaceholder.StartCol + plc.StartRow].Value2);
                            }
                            // A typed domain with an empty label cell is skipped, so only domains
                            // with an entered member affect the result.
                            if (!string.IsNullOrEmpty(displaylabel))
                            {
                                isPresentTyped = true;
                                hasTypedDomain = true;
                                break;
                            }
                        }
                    }
                }
            }
            if (isPresentTyped)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns an empty string when deletion is allowed, otherwise the reason it is refused.
        /// </summary>
        public string ValidatePlaceholderToDelete(string plcid, string region)
        {
            string errTxt = string.Empty;
            if (plcid == "#PRIM#")
            {
                // A #PRIM# placeholder can be deleted only while at least two exist anywhere in
                // the layout.
                List<Placeholder> plcs = Placeholders.FindAll(p => p.PlaceholderId == "#PRIM#");
                if (plcs == null)
                    return ("This layout has no primary element");
                if (plcs.Count <= 1)
                    return ("A layout must have atleast one primary element");
            }
            //check if the teminal placeholder is present and can be deleted by checking the table dimension
            if (region == PlaceholderType.Left || region == PlaceholderType.Right)
            {
                // The last vertical placeholder can go only while the table is one row high. A
                // table on rows 10 to 12 is 3 rows high and blocks the deletion.
                if ((this.LeftPlaceholders().Count + this.RightPlaceholders().Count) == 1)
                {
                    int noOfRows = this.TablePlaceholder.EndRow - this.TablePlaceholder.StartRow + 1;
                    if (noOfRows > 1)
                        return ("Table placeholder has more than 1 rows in layout. Cannot delete this placeholder");
                }
            }
            else if (region == PlaceholderType.Top || region == PlaceholderType.Bottom)
            {
                // The last horizontal placeholder can go only while the table is one column wide.
                // A table from C to E is 3 columns wide and blocks the deletion.
                if ((this.TopPlaceholders().Count + this.BottomPlaceholders().Count) == 1)
                {
                    int noOfColumns = ExtensionMethods.Asc(this.TablePlaceholder.EndCol) - ExtensionMethods.Asc(this.TablePlaceholder.StartCol) + 1;
                    if (noOfColumns > 1)
                        return ("Table placeholder has more than 1 columns in layout. Cannot delete this placeholder");
                }
            }
            return errTxt;
        }

        /// <summary>
        /// Returns the Precendence placeholder if there are duplicates plceholder present or just the first placeholder 
        /// of a certian id
        /// </summary>
        public Placeholder GetPrecedencePlaceholder(string plcIdentifier)
        {
            // With duplicates, the one flagged Precedence is returned, or null if none is flagged.
            // A single match is returned whatever its flag, and no match returns null.
            List<Placeholder> plcs;
            plcs = Placeholders.FindAll(p => p.PlaceholderId == plcIdentifier);
            if (plcs.Count > 1)
            {
                return plcs.Find(p => p.Precedence == true);
            }
            if (plcs.Count == 1)
            {
                return plcs[0];
            }
            return null;
        }

        public List<Placeholder> GetPlaceholderInRegion(string placeholderId, string placeholderType)
        {
            // A null or empty id returns null rather than an empty list. A region other than the
            // four named ones, such as "", searches the whole list, global placeholders included.
            if (placeholderId == null || placeholderId == "")
                return null;

            List<Placeholder> plcs = null;
            if (placeholderType == PlaceholderType.Left)
            {
                plcs = this.LeftPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else if (placeholderType == PlaceholderType.Right)
            {
                plcs = this.RightPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else if (placeholderType == PlaceholderType.Top)
            {
                plcs = this.TopPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else if (placeholderType == PlaceholderType.Bottom)
            {
                plcs = this.BottomPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else
            {
                plcs = this.Placeholders.FindAll(p => p.PlaceholderId == placeholderId);
            }
            return plcs;
        }

        /// <summary>
        /// Counts the #DOM# placeholders of the same orientation that come before plc, giving its
        /// zero-based slot in the domain tag lists. Each loop stops at the first domain not before
        /// plc, so it relies on list order: with left domains at B, C and D and plc at C, B counts
        /// and C stops the loop, giving 1. A placeholder that is neither vertical nor horizontal
        /// gets 0.
        /// </summary>
        public int GetCurrentDomainPosition(Placeholder plc)
        {
            int curPos = 0;
            if (this.IsPlaceholderVertical(plc))
            {
                foreach (Placeholder tmpPlc in this.LeftPlaceholders())
                {
                    if (tmpPlc.PlaceholderId == "#DOM#")
                    {
                        if (ExtensionMethods.Asc(tmpPlc.StartCol) < ExtensionMethods.Asc(plc.StartCol))
                            curPos++;
                        else
                            break;
                    }
                }
                foreach (Placeholder tmpPlc in this.RightPlaceholders())
                {
                    if (tmpPlc.PlaceholderId == "#DOM#")
                    {
                        if (ExtensionMethods.Asc(tmpPlc.StartCol) < ExtensionMethods.Asc(plc.StartCol))
                            curPos++;
                        else
                            break;
                    }
                }
            }
            else if (this.IsPlaceholderHorizontal(plc))
            {
                foreach (Placeholder tmpPlc in this.TopPlaceholders())
                {
                    if (tmpPlc.PlaceholderId == "#DOM#")
                    {
                        if (tmpPlc.StartRow < plc.StartRow)
                            curPos++;
                        else
                            break;
                    }
                }
                foreach (Placeholder tmpPlc in this.BottomPlaceholders())
                {
                    if (tmpPlc.PlaceholderId == "#DOM#")
                    {
                        if (tmpPlc.StartRow < plc.StartRow)
                            curPos++;
                        else
                            break;
                    }
                }
            }
            return curPos;
        }

        public void UpdateDomainTagPlaceholder(Placeholder plc, ref Worksheet currWs, bool isPlcAdd)
        {
            // idx is the slot this domain occupies in each tag list it touches.
            var idx = GetCurrentDomainPosition(plc);
            if (this.IsPlaceholderVertical(plc))
            {
                // Vertical domains keep one tag cell per row of the placeholder, in the left
                // domain column. Each cell is a list joined with S_DimCom, with one entry per
                // domain.
                var col = GetLeftDomainCol();
                for (int r = plc.StartRow; r <= plc.EndRow; r++)
                {
                    string str = Convert.ToString(currWs.Range[col + r].Value2);
                    var arr = new List<string>();
                    if (!String.IsNullOrEmpty(str))
                    {
                        arr = Regex.Split(str, DomainElement.S_DimCom).ToList<string>();
                    }
                    if (isPlcAdd)
                    {
                        // Adding inserts "0" at the domain's slot, so entries [x, y] with idx 1
                        // become [x, 0, y]; removing drops the entry at that slot. An empty cell
                        // starts as an empty list, so adding at idx 0 yields just "0".
                        arr.Insert(idx, "0");
                    }
                    else
                    {
                        arr.RemoveAt(idx);
                    }
                    currWs.Range[col + r].Value2 = String.Join(DomainElement.S_DimCom, arr.ToArray());
                }
            }
            else if (this.IsPlaceholderHorizontal(plc))
            {
                // Horizontal domains do the same along the top domain row, one tag cell for each
                // column the placeholder spans.
                var row = GetTopDomainRow();
                for (int c = ExtensionMethods.Asc(plc.StartCol); c <= ExtensionMethods.Asc(plc.EndCol); c++)
                {
                    string str = Convert.ToString(currWs.Range[ExtensionMethods.Chr(c) + row].Value2);
                    var arr = new List<string>();
                    if (!String.IsNullOrEmpty(str))
                    {
                        arr = Regex.Split(str, DomainElement.S_DimCom).ToList<string>();
                    }
                    if (isPlcAdd)
                    {
                        arr.Insert(idx, "0");
                    }
                    else
                    {
                        arr.RemoveAt(idx);
                    }
                    currWs.Range[ExtensionMethods.Chr(c) + row].Value2 = String.Join(DomainElement.S_DimCom, arr.ToArray());
                }
            }
        }

        /// <summary>
        /// A vertical domain keeps its tag in its own column on the top domain row. Any other
        /// domain keeps it in the left domain column on its own row. Ids other than #DOM# yield an
        /// empty string.
        /// </summary>
        public string GetHycDimensionForDomainPlaceholder(Placeholder plc, ref Worksheet currWs)
        {
            if (plc.PlaceholderId != "#DOM#")
                return string.Empty;

            string hycDim;
            if (IsPlaceholderVertical(plc))
            {
                hycDim = Convert.ToString(currWs.Range[plc.StartCol + GetTopDomainRow()].Value2);
            }
            else
            {
                hycDim = Convert.ToString(currWs.Range[GetLeftDomainCol() + plc.StartRow].Value2);
            }
            return hycDim;
        }

        /// <summary>
        /// Blanks the primary tag cells: along the top primary row for a horizontal placeholder, or
        /// down the left primary column for a vertical one. Other placeholders are left untouched.
        /// </summary>
        public void ClearPrimaryTagPlaceholder(Placeholder plc, ref Worksheet ws)
        {
            if (IsPlaceholderHorizontal(plc))
            {
                ws.Range[plc.StartCol + GetTopPrimaryRow(), plc.EndCol + GetTopPrimaryRow()].Value2 = string.Empty;
            }
            else if (IsPlaceholderVertical(plc))
            {
                ws.Range[GetLeftPrimaryCol() + plc.StartRow, GetLeftPrimaryCol() + EndRow].Value2 = string.Empty;
            }
        }

        /// <summary>
        /// Filters exactly as GetPlaceholderInRegion does: an empty id gives null, and an unknown
        /// region searches the whole list.
        /// </summary>
        public List<Placeholder> GetPlaceholderOfType(string placeholderId, string placeholderType)
        {
            if (placeholderId == null || placeholderId == string.Empty)
                return null;

            List<Placeholder> plcs = null;
            if (placeholderType == PlaceholderType.Left)
            {
                plcs = this.LeftPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else if (placeholderType == PlaceholderType.Right)
            {
                plcs = this.RightPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else if (placeholderType == PlaceholderType.Top)
            {
                plcs = this.TopPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else if (placeholderType == PlaceholderType.Bottom)
            {
                plcs = this.BottomPlaceholders().FindAll(p => p.PlaceholderId == placeholderId);
            }
            else
            {
                plcs = this.Placeholders.FindAll(p => p.PlaceholderId == placeholderId);
            }
            return plcs;
        }

        /// <summary>
        /// Reads the tag on the top primary row in the placeholder's start column.
        /// </summary>
        public string GetHycDimensionForExtDynDomainPlaceholder(Placeholder plc1, ref Worksheet curWs)
        {
            string hycDim = Convert.ToString(curWs.Range[plc1.StartCol + GetTopPrimaryRow()].Value2);
            return hycDim;
        }

        /// <summary>
        /// For finding whether a layout is tuple layout or not
        /// </summary>
        public bool isTupleLayout()
        {
            // A single #TUPLE# placeholder is enough to make the layout a tuple layout.
            if (Placeholders.Find(p => p.PlaceholderId == "#TUPLE#") == null)
            { 
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns primary tags in table order, with an empty string for each blank tag, so list
        /// positions line up with table columns or visible rows.
        /// </summary>
        public List<string> ReadLayoutPrimaryElements(Worksheet ws, LayoutDetails lyt)
        {
            List<string> pElements = new List<string>();

            Placeholder topPlc = lyt.GetPrecedencePlaceholder("#PRIM#");
            LayoutEditorBL layEdtBl = new LayoutEditorBL();
            bool isPrimaryHorizontal = lyt.IsPlaceholderHorizontal(topPlc);

            if (isPrimaryHorizontal)
            {
                int topPrimRow = this.GetTopPrimaryRow();
                // GetLayoutPartialColumns returns text. When it contains a comma, its first two
                // pieces replace the table's start and end columns; otherwise the full table width
                // is read.
                string strTempColmns = (layEdtBl.GetLayoutPartialColumns(ref ws, ref lyt,DimensionWord)).ToString();
                string startCol = lyt.TablePlaceholder.StartCol;
                string endCol = lyt.TablePlaceholder.EndCol;
                string[] strsTempColmns = strTempColmns.Split(',');
                if (strsTempColmns.Length > 1)
                {
                    startCol = strsTempColmns[0];
                    endCol = strsTempColmns[1];
                }
                for (int c = ExtensionMethods.Asc(startCol); c <= ExtensionMethods.Asc(endCol); c++)
                {
                    var cellVal = ws.Range[ExtensionMethods.Chr(c) + topPrimRow].Value2;
                    if (cellVal != null)
                    {
                        pElements.Add(cellVal.ToString());
                    }
                    else
                    {
                        pElements.Add(string.Empty);
                    }
                }
            }
            else
            {
                string leftPrimCol = lyt.GetLeftPrimaryCol();
                int topRow = lyt.TablePlaceholder.StartRow;
                int bottomRow = lyt.TablePlaceholder.EndRow;
                for (int r = topRow; r <= bottomRow; r++)
                {
                    // Hidden rows are skipped, so the vertical list covers visible rows only,
                    // while the horizontal list includes every column in range.
                    if (!Convert.ToBoolean(ws.Range[leftPrimCol + r].EntireRow.Hidden))
                    {
                        var cellVal = ws.Range[leftPrimCol + r].Value2;
                        if (cellVal != null)
                        {
                            pElements.Add(cellVal.ToString());
                        }
                        else
                        {
                            pElements.Add(string.Empty);
                        }
                    }
                }
            }
            return pElements;
        }

        /// <summary>
        /// Returns whether Dimnsion/Primary element are present in top/left in layout
        /// </summary>
        public string GetPrimaryPrecedancePlaceholder(LayoutDetails lyt)
        {
            // Top is checked before Left. A layout whose primaries are only on the right or bottom
            // gives null.
            if (lyt.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Top).Count > 0)
            {
                return PlaceholderType.Top;
            }
            if (lyt.GetPlaceholderInRegion("#PRIM#", PlaceholderType.Left).Count > 0)
            {
                return PlaceholderType.Left;
            }
            return null;
        }
        
        /// <summary>
        /// Returns whether Dom is present in left/top in layout
        /// </summary>
        public string GetDomainPrecedancePlaceholder(LayoutDetails lyt)
        {
            // Domains are placed on the axis opposite the primaries: top primaries give Left and
            // left primaries give Top. Null is returned when the primary region is unknown.
            string primRegion = this.GetPrimaryPrecedancePlaceholder(lyt);
            if (primRegion == PlaceholderType.Top)
            {
                return PlaceholderType.Left;
            }
            else if (primRegion == PlaceholderType.Left)
            {
                return PlaceholderType.Top;
            }
            return null;
        }

        /// <summary>
        /// Scans top #DOM# placeholders in list order. Blank tags are skipped, and the first
        /// invalid tag stops the scan. Rows 5, 6 and 7 with tags valid, blank, valid give StartRow
        /// 5 and EndRow 7; with no valid tag both stay 0.
        /// </summary>
        public void GetActualDomainStartEndRow(Worksheet ws, out int StartRow, out int EndRow)
        {
            StartRow = 0;
            EndRow = 0;
            List<Placeholder> domains = this.TopPlaceholders().FindAll(p => p.PlaceholderId == "#DOM#");
            foreach (Placeholder plc1 in domains)
            {
                string dom = Convert.ToString(ws.Range[this.GetLeftDomainCol() + plc1.StartRow].Value2);
                if (!string.IsNullOrEmpty(dom))
                {
                    if (!DimDomBL.isValidDim(dom))
                    {
                        break;
                    }
                    if (StartRow == 0)
                    {
                        StartRow = plc1.StartRow;
                        EndRow = plc1.StartRow;
                    }
                    else
                    {
                        EndRow = plc1.StartRow;
                    }
                }
            }
        }

        /// <summary>
        /// Static check: true only for a #DOM# placeholder whose tag text passes
        /// DimDomBL.isValidDim.
        /// </summary>
        public static bool IsValidDomainPlaceholder(Worksheet ws, Placeholder domPlc, LayoutDetails lyt)
        {
            if (domPlc.PlaceholderId != "#DOM#")
                return false;

            string hycDim = lyt.GetHycDimensionForDomainPlaceholder(domPlc, ref ws);
            if (DimDomBL.isValidDim(hycDim))
                return true;
            else
                return false;
        }

        /// <summary>
        /// When the precedence primary is not vertical, reads the given column on that primary's
        /// row and trims it. A vertical primary gives an empty string.
        /// </summary>
        public string GetCustomTopLabel(string colName, Worksheet ws)
        {
            string returnVal = String.Empty;
            Placeholder plc = this.GetPrecedencePlaceholder("#PRIM#"); 
            
            if (!this.IsPlaceholderVertical(plc))
            {
                string strVal = Convert.ToString(ws.Range[colName + plc.StartRow].Value2);

                if (strVal == null)
                {
                    strVal = string.Empty;
                }
                returnVal += strVal.Trim();
            }
            return returnVal;
        }

        /// <summary>
        /// Mirror of GetCustomTopLabel: only a vertical precedence primary is read, at the given
        /// row in its column. Any other primary gives an empty string.
        /// </summary>
        public string GetCustomLeftLabel(int rowNo, Worksheet ws)
        {
            string returnVal = String.Empty;
            Placeholder plc = this.GetPrecedencePlaceholder("#PRIM#"); 
            if (this.IsPlaceholderVertical(plc))
            {
                string strVal = Convert.ToString(ws.Range[plc.StartCol + rowNo].Value2);
                
                if (strVal == null)
                {
                    strVal = string.Empty;
                }
                returnVal += strVal.Trim();
            }
            return returnVal;
        }
    }
}
