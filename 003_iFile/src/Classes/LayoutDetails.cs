/*
 * Models one layout block on an Excel worksheet and the placeholders drawn on it. The layout's own
 * StartRow/EndRow/StartCol/EndCol (inherited from Placeholder) mark the body, and fixed offsets
 * from them give the framing rows and columns that hold the info cell, the primary tags, the
 * domain tags and the references. Each placeholder is sorted into a global, top, bottom, left or
 * right region by testing its bounds against TablePlaceholder, so that placeholder must carry its
 * final bounds before any region query runs. Domain placeholders are tracked through tag strings
 * held in the domain row or column, joined by DomainElement.S_DimCom. Each domain placeholder owns
 * one slot in those strings, at the index that GetCurrentDomainPosition computes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Placeholder = iFile.iFileCore.Classes.Placeholder;
using ExcelColor2003 = iFile.iFileCore.Classes.ExcelColor2003;

namespace iFile.Classes
{
    public class LayoutDetails : Placeholder
    {
        private string layoutID;
        private string layoutName;
        private string mandatoryOption;
        private string layoutAbsPrHref;
        private string layoutHycHref;
        private bool isActive;
        /// <summary>
        /// Every placeholder of the layout; the region queries filter this list in its stored
        /// order, and GetCurrentDomainPosition relies on that order.
        /// </summary>
        private List<Placeholder> placeholders;
        /// <summary>
        /// Reference block for all region tests: the top and bottom regions are judged against its
        /// rows, and the left and right regions against its columns.
        /// </summary>
        private Placeholder tablePlaceholder;

        public string LayoutID
        {
            get { return layoutID; }
            set { layoutID = value; }
        }

        public string LayoutName
        {
            get { return layoutName; }
            set { layoutName = value; }
        }

        public string MandatoryOption
        {
            get { return mandatoryOption; }
            set { mandatoryOption = value; }
        }

        public string LayoutAbsPrHref
        {
            get { return layoutAbsPrHref; }
            set { layoutAbsPrHref = value; }
        }

        public string LayoutHycHref
        {
            get { return layoutHycHref; }
            set { layoutHycHref = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public List<Placeholder> Placeholders
        {
            get { return placeholders; }
            set { placeholders = value; }
        }

        public Placeholder TablePlaceholder
        {
            get { return tablePlaceholder; }
            set { tablePlaceholder = value; }
        }

        /// <summary>
        /// Returns the actual StartRow i.e. the row where blue block starts on this Layout Worksheet
        /// </summary>
        /// <returns></returns>
        public int GetActualStartRow()
        {
            // The framing sits four rows above StartRow. For StartRow 10 this gives row 6, which
            // is also the row of the info cell that ReadLayoutInformation and
            // WriteLayoutInformation use.
            return this.StartRow - 4;
        }

        /// <summary>
        /// Returns the actual StartRow where primary b1 stuff starts
        /// </summary>
        /// <returns></returns>
        public int GetTopPrimaryRow()
        {
            // One row below the actual start row, so for StartRow 10 this is row 7.
            // ClearPrimaryTagPlaceholder and GetHycDimensionForExtDynDomainPlaceholder read and
            // write primary tags here.
            return this.StartRow - 3;
        }

        /// <summary>
        /// Returns the actual StartRow where the top domain stuff starts
        /// </summary>
        /// <returns></returns>
        public int GetTopDomainRow()
        {
            // Two rows above StartRow, so for StartRow 10 this is row 8. Horizontal domain tag
            // strings live in this row.
            return this.StartRow - 2;
        }

        /// <summary>
        /// Returns the actual StartRow where reference column b5,c5 stuff starts
        /// </summary>
        /// <returns></returns>
        public int GetReferenceRow()
        {
            // The row just above the body, so row 9 for StartRow 10.
            return this.StartRow - 1;
        }


        /// <summary>
        /// Returns the actual EndRow i.e. the row where blue block ends on this Layout Worksheet
        /// </summary>
        /// <returns></returns>
        public int GetActualEndRow()
        {
            // One row past EndRow, so the framing closes the block below the body.
            return this.EndRow + 1;
        }

        /// <summary>
        /// Returns the actual StartColumn i.e. the column where blue block starts on this Layout Worksheet
        /// </summary>
        /// <returns></returns>
        public string GetActualStartCol()
        {
            // Steps StartCol back three columns through Asc/Chr. The arithmetic works on a single
            // column letter.
            return (ExtensionMethods.Asc(StartCol) - 3).Chr();
        }

        /// <summary>
        /// Returns the actual StartColumn where left primary b,c stuff starts
        /// </summary>
        /// <returns></returns>
        public string GetLeftPrimaryCol()
        {
            // Same column as GetActualStartCol: the left primary tags share the block's first
            // column.
            return (ExtensionMethods.Asc(StartCol) - 3).Chr();
        }

        /// <summary>
        /// Returns the actual StartColumn where left domain stuff starts
        /// </summary>
        /// <returns></returns>
        public string GetLeftDomainCol()
        {
            // Two columns left of StartCol. Vertical domain tag strings live in this column.
            return (ExtensionMethods.Asc(StartCol) - 2).Chr();
        }

        /// <summary>
        /// Returns the actual StartColumn where left domain b5 stuff starts
        /// </summary>
        /// <returns></returns>
        public string GetReferenceCol()
        {
            // One column left of StartCol. Together with row StartRow - 4 it gives the address of
            // the layout info cell.
            return (ExtensionMethods.Asc(StartCol) - 1).Chr();
        }

        /// <summary>
        /// Returns the actual EndColumn i.e. the column where blue block ends on this Layout Worksheet
        /// </summary>
        /// <returns></returns>
        public string GetActualEndCol()
        {
            // One column past EndCol, closing the block on the right.
            return (ExtensionMethods.Asc(EndCol) + 1).Chr();
        }

        public LayoutDetails()
        {
            // The list and the table placeholder are created here so that region queries can run
            // on a fresh instance without null checks.
            this.Placeholders = new List<Placeholder>();
            this.TablePlaceholder = new Placeholder();
            this.TablePlaceholder.PlaceholderId = "#TABLE#";
        }

        /// <summary>
        /// Returns a List of Placeholders which are global placeholders, i.e., that fall outside the table placeholder and are single dimensional
        /// </summary>
        /// <returns></returns>
        public List<Placeholder> GlobalPlaceholders()
        {
            // Each call builds a new list, so callers can add to the result without changing
            // Placeholders.
            return this.Placeholders.FindAll(delegate(Placeholder p) { return IsPlaceholderGlobal(p); });
        }

        /// <summary>
        /// Returns a List of Placeholders which are above the table placeholder.
        /// These are horizontal placeholders starting before the tableplaceholder start row
        /// </summary>
        /// <returns></returns>
        public List<Placeholder> TopPlaceholders()
        {
            // A top placeholder is horizontal, meaning it spans one row aligned with the table's
            // start column, and it starts above the table's first row.
            return this.Placeholders.FindAll(delegate(Placeholder p) { return IsPlaceholderHorizontal(p) && p.StartRow < this.TablePlaceholder.StartRow; });
        }

        /// <summary>
        /// Returns a List of Placeholders which are below the table placeholder.
        /// These are horizontal placeholders ending after the tableplaceholder end row
        /// </summary>
        /// <returns></returns>
        public List<Placeholder> BottomPlaceholders()
        {
            // The test uses the placeholder's StartRow against the table's EndRow, so only rows
            // strictly below the table count.
            return this.Placeholders.FindAll(delegate(Placeholder p) { return IsPlaceholderHorizontal(p) && p.StartRow > this.TablePlaceholder.EndRow; });
        }

        /// <summary>
        /// Returns a List of Placeholders which are to the left of the table placeholder.
        /// These are vertical placeholders starting before the tableplaceholder start column
        /// </summary>
        /// <returns></returns>
        public List<Placeholder> LeftPlaceholders()
        {
            // Columns are compared through Asc, so a vertical placeholder counts as left only if
            // its column lies strictly before the table's start column.
            return this.Placeholders.FindAll(delegate(Placeholder p) { return IsPlaceholderVertical(p) && p.StartCol.Asc() < this.TablePlaceholder.StartCol.Asc(); });
        }

        /// <summary>
        /// Returns a List of Placeholders which are to the right of the table placeholder.
        /// These are vertical placeholders ending after the tableplaceholder end column
        /// </summary>
        /// <returns></returns>
        public List<Placeholder> RightPlaceholders()
        {
            // Right means the placeholder's start column is strictly after the table's end column.
            return this.Placeholders.FindAll(delegate(Placeholder p) { return IsPlaceholderVertical(p) && p.StartCol.Asc() > this.TablePlaceholder.EndCol.Asc(); });
        }

        /// <summary>
        /// Read Layout Information from Worksheet
        /// </summary>
        /// <param name="ws"></param>
        public void ReadLayoutInformation(ref Worksheet ws)
        {
            // The info cell sits one column left of StartCol and four rows above StartRow. An
            // empty cell leaves every property unchanged.
            Object val = ws.Range[(StartCol.Asc() - 1).Chr() + (StartRow - 4).ToString()].Value2;
            if (val != null)
            {
                // The fields are LayoutID, LayoutName, MandatoryOption and IsActive, then
                // optionally the two hrefs. Fewer than four fields, or a fourth field that is not
                // "True" or "False", makes this method throw.
                string[] arr = Regex.Split(val.ToString(), ":~:");
                LayoutID = arr[0];
                LayoutName = arr[1].Trim();
                MandatoryOption = arr[2];
                IsActive = (Boolean.Parse(arr[3]) == true);

                // The hrefs are taken only when exactly six fields exist. Otherwise they keep
                // whatever values they already had.
                if (arr.Length == 6)
                {
                    LayoutAbsPrHref = arr[4];
                    LayoutHycHref = arr[5];
                }

            }
        }

        /// <summary>
        /// Write Layout Information from worksheet
        /// </summary>
        /// <param name="ws"></param>
        public void WriteLayoutInformation(ref Worksheet ws)
        {
            // Always writes six fields. IsActive becomes "True" or "False", which Boolean.Parse
            // reads back, and null hrefs turn into empty fields, so they come back as empty
            // strings on a later read.
            string cellvalue = LayoutID + ":~:" +
                                          LayoutName + ":~:" +
                                          MandatoryOption + ":~:" +
                                          IsActive + ":~:" +
                                          LayoutAbsPrHref + ":~:" +
                                          LayoutHycHref;
            ws.Range[(StartCol.Asc() - 1).Chr() + (StartRow - 4).ToString()].Value2 = cellvalue;
        }

        /// <summary>
        /// Check if a given placeholder is valid for a type (TO BE USED ONLY BEFORE ADDING A PLACEHOLDER IN ANY REGION)
        /// </summary>
        /// <param name="placeholderType"></param>
        /// <returns></returns>
        public string IsPlaceholderValid(string newPlaceholderId, string region)
        {
            #region Check if this placeholder can occur in the selected region
            // Returns an error message for the form, or an empty string when the add is allowed.
            // The global region rejects the four block-level types outright, before any occurrence
            // check.
            if (region == PlaceholderType.Global)
            {
                if (newPlaceholderId == "#DYNDOM#"
                    ||
                    newPlaceholderId == "#EXTDOM#"
                    ||
                    newPlaceholderId == "#PRIM#"
                    ||
                    newPlaceholderId == "#TABLE#"
                    )
                {
                    return "Placeholder of type '" + Placeholder.GetLabelForForm(newPlaceholderId) + "' cannot be added in region '" + region + "'";
                }
            }
            #endregion

            #region Check if this placeholder can occur multiple times in a region
            // Types that may repeat skip the duplicate search entirely.
            bool b = CanPlaceholderMultiOccurInLayoutRegion(newPlaceholderId);
            if (b) return "";
            #endregion

            #region Find all placeholders in the selected region
            // Left and right share one pool, as do top and bottom, so a single-occurrence type may
            // appear once across both sides. A region string not matched here leaves the list
            // empty, and the add is accepted.
            List<Placeholder> plcs = new List<Placeholder>();
            if (region == PlaceholderType.Global)
            {
                plcs = this.GlobalPlaceholders();
            }
            else if (region == PlaceholderType.Left || region == PlaceholderType.Right)
            {
                plcs = LeftPlaceholders();
                List<Placeholder> plcs1 = RightPlaceholders();
                plcs.AddRange(plcs1);
            }
            else if (region == PlaceholderType.Top || region == PlaceholderType.Bottom)
            {
                plcs = TopPlaceholders();
                List<Placeholder> plcs1 = BottomPlaceholders();
                plcs.AddRange(plcs1);
            }
            #endregion

            #region Check if this placeholder already exists
            if (plcs.Find(delegate(Placeholder p) { return p.PlaceholderId == newPlaceholderId; }) != null)
            {
                return "Placeholder of type '" + Placeholder.GetLabelForForm(newPlaceholderId) + "' can occur only once in the region '" + region + "'";
            }
            #endregion 

            return "";
        }

        /// <summary>
        /// Get the region a placeholder (of type Global, Left, Right, Top, Bottom) falls in.
        /// If a placeholder falls outside any region or inside table placeholder region, this
        /// function returns an empty string
        /// </summary>
        /// <param name="plc"></param>
        /// <returns></returns>
        public string GetPlaceholderRegion(Placeholder plc)
        {
            // The checks run in this order, so the first match wins. A placeholder lying inside
            // the table, or touching none of the regions, falls through to the empty string.
            if (IsPlaceholderGlobal(plc))
                return PlaceholderType.Global;
            else if (IsPlaceholderHorizontal(plc) && plc.StartRow < TablePlaceholder.StartRow)
                return PlaceholderType.Top;
            else if (IsPlaceholderHorizontal(plc) && plc.StartRow > TablePlaceholder.EndRow)
                return PlaceholderType.Bottom;
            else if (IsPlaceholderVertical(plc) && plc.StartCol.Asc() < TablePlaceholder.StartCol.Asc())
                return PlaceholderType.Left;
            else if (IsPlaceholderVertical(plc) && plc.StartCol.Asc() > TablePlaceholder.EndCol.Asc())
                return PlaceholderType.Right;
            return "";

        }

        /// <summary>
        /// Checks if given placeholder is a global placeholder
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        /// 
        
        public Boolean IsPlaceholderGlobal(Placeholder p)
        {
            // Global means one of five global types placed in a single cell. For example, #GLDOM#
            // spanning two cells is not global, and is then judged as horizontal or vertical
            // instead.
            if (p == null)
                return false;
            else if ((p.PlaceholderId == "#GLUN#"
                || p.PlaceholderId == "#GLSCL#"
                || p.PlaceholderId == "#GLSTDT#"
                || p.PlaceholderId == "#GLENDT#"
                || p.PlaceholderId == "#GLDOM#"
                 ) && p.StartCol == p.EndCol && p.StartRow == p.EndRow)
                return true;
            return false;
        }

        /// <summary>
        /// Checks if given placeholder is a vertical dimension/item
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Boolean IsPlaceholderVertical(Placeholder p)
        {
            // Vertical means a single column whose StartRow equals the table's StartRow. It is not
            // checked against the table's columns here, which is why the left and right queries
            // add a column test.
            if ((IsPlaceholderGlobal(p) == false) && p.StartCol == p.EndCol && p.StartRow == TablePlaceholder.StartRow)
                return true;
            return false;
        }

        /// <summary>
        /// Checks if given placeholder is a horizontal dimension/item
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public Boolean IsPlaceholderHorizontal(Placeholder p)
        {
            // Horizontal means a single row whose StartCol equals the table's StartCol. The top
            // and bottom queries add the row test.
            if (IsPlaceholderGlobal(p) == false && p.StartRow == p.EndRow && p.StartCol == TablePlaceholder.StartCol)
                return true;
            return false;
        }

        /// <summary>
        /// Format an excel range on a layout (given a placeholder over that range)
        /// </summary>
        /// <param name="plc"></param>
        /// <param name="range"></param>
        public void FormatRange(Placeholder plc, ref Range range)
        {
            // Set hardlocks
            if (plc.PlaceholderId != "#TABLE#")
            {
                // The table placeholder is skipped here and in the alignment step, so it keeps its
                // own lock state, fill colour and alignment.
                range.Locked = plc.GetLocked();
                // Set Colors
                range.Interior.ColorIndex = Placeholder.GetColorForExcel(plc.PlaceholderId);
            }

            // Both branches set black, so every placeholder gets a black font.
            if (plc.PlaceholderId == "#GLDOM#"
                ||
                plc.PlaceholderId == "#DOM#"
                )
            {
                range.Font.ColorIndex = ExcelColor2003.Black;
            }
            else
            {
                range.Font.ColorIndex = ExcelColor2003.Black;
            }
            
            // Set borders
            range.Borders.LineStyle = XlLineStyle.xlDash;
            // Set Wrap text
            range.WrapText = true;
            // Shrink to fit
            range.ShrinkToFit = true;
            // Set cell alignment
            if (plc.PlaceholderId != "#TABLE#")
            {
                // Every non-table placeholder is top-aligned; left alignment is added only when
                // the project configuration is in Project mode.
                range.VerticalAlignment = XlVAlign.xlVAlignTop;
                if (CommonData._PROJECTCONFIG.ProjectMode == ProjectModeKeys.Project)
                    range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            }

            // Add other information
            if (plc.PlaceholderId == "#TABLE#")
            {
                // It is a table placeholder, no itemlabels to draw here
            }
            else
            {
                // The label is written only into an empty cell, so a label already typed on the
                // sheet is kept.
                Object label = null;
                // Add label
                if (IsPlaceholderGlobal(plc) || IsPlaceholderHorizontal(plc))
                {
                    // Global and horizontal placeholders carry their label in the cell just left
                    // of their first cell.
                    label = range.Worksheet.Range[(plc.StartCol.Asc() - 1).Chr() + plc.StartRow].Value2;
                    if (label == null)
                    {
                        range.Worksheet.Range[(plc.StartCol.Asc() - 1).Chr() + plc.StartRow].Value2 = Placeholder.GetLabelForExcel(plc.PlaceholderId);
                        range.Worksheet.Range[(plc.StartCol.Asc() - 1).Chr() + plc.StartRow].HorizontalAlignment = LngLbl.GetHorizontalAlignmentForLanguage(XlHAlign.xlHAlignRight);
                    }
                }
                else if (IsPlaceholderVertical(plc))
                {
                    // Vertical placeholders carry their label in the cell just above their first
                    // cell.
                    label = range.Worksheet.Range[plc.StartCol + (plc.StartRow - 1)].Value2;
                    if (label == null)
                    {
                        range.Worksheet.Range[plc.StartCol + (plc.StartRow - 1)].Value2 = Placeholder.GetLabelForExcel(plc.PlaceholderId);
                    }
                }
            }

            // Start and end date placeholders, local or global, get a date-format comment, the
            // General number format, no validation and a locked state. Failures while clearing
            // comments or validation are ignored.
            if (
                plc.PlaceholderId == "#STDT#"
                ||
                plc.PlaceholderId == "#ENDT#"
                ||
                plc.PlaceholderId == "#GLENDT#"
                ||
                plc.PlaceholderId == "#GLSTDT#"
                )
            {
                try
                {
                    range.ClearComments();
                }
                catch { }

                
                // A range of several cells gets one comment per cell, visiting rows then columns.
                // A single cell gets its comment on the passed range.
                if (plc.StartRow != plc.EndRow || plc.StartCol != plc.EndCol)
                {
                    for (int row = plc.StartRow; row <= plc.EndRow; row++)
                    {
                        for (int col = plc.StartCol.Asc(); col <= plc.EndCol.Asc(); col++)
                        {
                            Range r = range.Worksheet.Range[col.Chr() + row];
                            CommentData.AddDateFormatComment(ref r);
                        }
                    }
                }
                else
                {
                    CommentData.AddDateFormatComment(ref range);
                }
                range.NumberFormat = "General";
                try
                {
                    range.Validation.Delete();
                    range.Cells.Locked = true;
                }
                catch
                { }
            }

            // Unit placeholders drop any data validation and become locked; errors are ignored.
            if (plc.PlaceholderId == "#UN#" || plc.PlaceholderId == "#GLUN#")
            {
                try
                {
                    range.Validation.Delete();
                    range.Cells.Locked = true;
                }
                catch
                { }
            }

            // Scale placeholders are treated like units: validation is removed and the cells are
            // locked.
            if (plc.PlaceholderId == "#SCL#" || plc.PlaceholderId == "#GLSCL#")
            {
                try
                {
                    range.Validation.Delete();
                    range.Cells.Locked = true;
                }
                catch
                { }
            }

            // Runs last and for every placeholder: any cell in the span whose formula starts with
            // "=" is locked. This overrides the earlier GetLocked value for that cell.
            for (int row = plc.StartRow; row <= plc.EndRow; row++)
            {
                for (int col = plc.StartCol.Asc(); col <= plc.EndCol.Asc(); col++)
                {
                    Object val = range.Worksheet.Range[col.Chr() + row].Formula;
                    if (val != null)
                    {
                        if (val.ToString() != "" && val.ToString().StartsWith("="))
                        {
                            range.Worksheet.Range[col.Chr() + row].Locked = true;
                        }
                    }
                }
            }

        }


        /// <summary>
        /// Checks if this placeholder can be deleted from the region
        /// </summary>
        /// <param name="plcid"></param>
        public string ValidatePlaceholderToDelete(string plcid, string region)
        {
            // An empty result means the delete may go ahead. Only #PRIM# is restricted: with two
            // primary placeholders the delete is allowed, but with one the message is returned.
            string msg = "";
            if (plcid == "#PRIM#")
            {
                List<Placeholder> plc = this.Placeholders.FindAll(delegate(Placeholder p) { return p.PlaceholderId == "#PRIM#"; });
                if (plc == null)
                {
                    msg = "This layout has no primary element";
                    return msg;
                }
                else if (plc.Count <= 1)
                {
                    msg = "A layout must have atleast one primary element";
                    return msg;
                }
            }

            if (plcid == "#CustPlc#")
            {
                return msg;
            }

            return msg;
        }


        /// <summary>
        /// Returns a list of placeholders within a specified region on the layout
        /// </summary>
        /// <param name="placeholderId"></param>
        /// <returns>List<PlaceHolder></returns>
        public List<Placeholder> GetPlaceholderInRegion(string placeholderId, string placeholderType)
        {
            // An empty or null id gives null rather than an empty list. A region string that is
            // not left, right, top or bottom, including the global one, searches all placeholders.
            if (placeholderId == null || placeholderId == "")
                return null;

            List<Placeholder> plcs = null;
            if (placeholderType == PlaceholderType.Left)
            {
                plcs = LeftPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else if (placeholderType == PlaceholderType.Right)
            {
                plcs = RightPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else if (placeholderType == PlaceholderType.Top)
            {
                plcs = TopPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else if (placeholderType == PlaceholderType.Bottom)
            {
                plcs = BottomPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else
            {
                plcs = Placeholders.FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
        }

        /// <summary>
        /// Get the domain position of a domain placeholder on the layout. The order for this can be column b,c or b5,c5
        /// </summary>
        /// <param name="plc"></param>
        /// <returns></returns>
        public int GetCurrentDomainPosition(Placeholder plc)
        {
            // Gives the zero-based slot of this domain placeholder inside the tag strings. It
            // counts the #DOM# placeholders that start before it, in list order, and stops
            // counting on a side at the first one that does not. For example, left #DOM#
            // placeholders in columns D and E with plc in F give position 2.
            int position = 0;
            Placeholder lytPlc;

            if (IsPlaceholderVertical(plc) == true)
            {
                foreach (Placeholder p in this.LeftPlaceholders())
                {
                    lytPlc = p;
                    if (lytPlc.PlaceholderId == "#DOM#")
                    {
                        if (lytPlc.StartCol.Asc() < plc.StartCol.Asc())
                            position++;
                        else break;
                    }
                }

                // The break above only ends the left loop, so right-side domain placeholders are
                // still counted. For a right-side plc, every left #DOM# counts as earlier.
                foreach (Placeholder p in this.RightPlaceholders())
                {
                    lytPlc = p;
                    if (lytPlc.PlaceholderId == "#DOM#")
                    {
                        if (lytPlc.StartCol.Asc() < plc.StartCol.Asc())
                            position++;
                        else break;
                    }
                }
            }
            else if (IsPlaceholderHorizontal(plc) == true)
            {
                // Horizontal domain placeholders are ordered by row, top region first, then
                // bottom.
                foreach (Placeholder p in this.TopPlaceholders())
                {
                    lytPlc = p;
                    if (lytPlc.PlaceholderId == "#DOM#")
                    {
                        if (lytPlc.StartRow < plc.StartRow)
                            position++;
                        else break;
                    }
                }

                foreach (Placeholder p in this.BottomPlaceholders())
                {
                    lytPlc = p;
                    if (lytPlc.PlaceholderId == "#DOM#")
                    {
                        if (lytPlc.StartRow < plc.StartRow)
                            position++;
                        else break;
                    }
                }
            }

            return position;
        }

        /// <summary>
        /// Update the b5,c5,b1 for a domain placeholder. The order for this can be column b,c or b5,c5
        /// </summary>
        /// <param name="plc"></param>
        public void UpdateDomainTagPlaceholder(Placeholder plc, ref Worksheet currWs, bool isPlcAdd)
        {
            // The position counts only the domain placeholders before plc, so it is the same
            // whether or not plc is already in Placeholders. It must be at most the item count on
            // insert and below it on removal, otherwise List throws.
            int position = this.GetCurrentDomainPosition(plc);

            if (IsPlaceholderVertical(plc) == true)
            {
                string col = this.GetLeftDomainCol();
                for (int row = plc.StartRow; row <= plc.EndRow; row++)
                {
                    // Each row in the span of a vertical domain placeholder keeps its tag string
                    // in the left domain column. An empty cell starts as an empty list, so on an
                    // add the new slot becomes the only item.
                    string val = currWs.Range[col + row].Value2.ToNullString();
                    List<string> items = new List<string>();
                    if(val != null) items = Regex.Split(val, DomainElement.S_DimCom).ToList<string>();
                    if (isPlcAdd)
                    {
                        // A new domain gets the tag "0" in its slot. For example, items [a, b]
                        // with position 1 become [a, 0, b].
                        items.Insert(position, "0");
                    }
                    else
                    {
                        items.RemoveAt(position);
                    }
                    currWs.Range[col + row].Value2 = string.Join(DomainElement.S_DimCom, items.ToArray());
                }
            }
            else if (IsPlaceholderHorizontal(plc) == true)
            {
                // Horizontal domain placeholders keep their tag strings in the top domain row, one
                // cell per column of the span.
                int row = this.GetTopDomainRow();
                for (int col = plc.StartCol.Asc(); col <= plc.EndCol.Asc(); col++)
                {
                    string val = currWs.Range[col.Chr() + row].Value2.ToNullString();
                    List<string> items = new List<string>();
                    if (val != null) items = Regex.Split(val, DomainElement.S_DimCom).ToList<string>();
                    if (isPlcAdd)
                    {
                        items.Insert(position, "0");
                    }
                    else
                    {
                        items.RemoveAt(position);
                    }
                    currWs.Range[col.Chr() + row].Value2 = string.Join(DomainElement.S_DimCom, items.ToArray()); ;
                }
            }
        }

        /// <summary>
        /// Returns the hypercube related to a given domain placeholder
        /// </summary>
        /// <param name="plc"></param>
        /// <returns>HypercubeHref#DimensionHref</returns>
        public string GetHycDimensionForDomainPlaceholder(Placeholder plc, ref Worksheet currWs)
        {
            // Returns the raw tag cell, without parsing it. Vertical placeholders read their own
            // column in the top domain row, and any other #DOM# reads the left domain column in
            // its own row. An empty cell gives a null Value2, so the ToString call throws.
            if (plc.PlaceholderId != "#DOM#") return "";

            if (IsPlaceholderVertical(plc))
            {
                return currWs.Range[plc.StartCol + GetTopDomainRow()].Value2.ToString();
            }
            else
            {
                return currWs.Range[GetLeftDomainCol() + plc.StartRow].Value2.ToString();
            }
        }

        /// <summary>
        /// Returns the hypercube related to a given domain placeholder
        /// </summary>
        /// <param name="plc"></param>
        /// <returns>HypercubeHref#DimensionHref</returns>
        public string GetHycDimensionForDomainPlaceholder1(Placeholder plc, ref Worksheet currWs, bool checkAll)
        {
            // Parses the slot at this placeholder's position from each tag cell and returns
            // hypercube and dimension joined by DomainElement.S_HycDimDom. With checkAll false,
            // the first non-empty slot decides. With checkAll true, every non-empty slot must
            // agree, and any mismatch gives an empty result.
            if (plc.PlaceholderId != "#DOM#") return "";

            string hyc = "";
            string dim = "";
            int position = this.GetCurrentDomainPosition(plc);

            if (IsPlaceholderVertical(plc))
            {
                string val = "";
                string col = this.GetLeftDomainCol();
                for (int row = plc.StartRow; row <= plc.EndRow; row++)
                {
                    val = currWs.Range[col + row].Value2.ToNullString();
                    if (val != null)
                    {
                        DomainElement d = DomainElement.GetDomainElement(val, position);
                        if (d.IsDomainElementEmpty()) continue;
                        if (checkAll == false)
                        {
                            hyc = d.HycHref;
                            dim = d.DimHref;
                            break;
                        }
                        else
                        {
                            if (hyc == "") hyc = d.HycHref;
                            if (dim == "") dim = d.DimHref;
                            if (hyc != d.HycHref || dim != d.DimHref)
                            {
                                hyc = "";
                                dim = "";
                                break;
                            }

                        }
                    }
                }

                // An empty result means no tag was found, or the tags disagree when checkAll is
                // set.
                if (hyc == "" || dim == "")
                    return "";
                else
                    return hyc + DomainElement.S_HycDimDom + dim;
            }
            else if (IsPlaceholderHorizontal(plc))
            {
                // Same scan as the vertical case, but across the columns of the span in the top
                // domain row.
                string val = "";
                int row = this.GetTopDomainRow();
                for (int col = plc.StartCol.Asc(); col <= plc.EndCol.Asc(); col++)
                {
                    val = currWs.Range[col.Chr() + row].Value2.ToNullString();
                    if (val != null)
                    {
                        DomainElement d = DomainElement.GetDomainElement(val, position);
                        if (d.IsDomainElementEmpty()) continue;

                        if (checkAll == false)
                        {
                            hyc = d.HycHref;
                            dim = d.DimHref;
                            break;
                        }
                        else
                        {
                            if (hyc == "") hyc = d.HycHref;
                            if (dim == "") dim = d.DimHref;
                            if (hyc != d.HycHref || dim != d.DimHref)
                            {
                                hyc = "";
                                dim = "";
                                break;
                            }
                        }
                    }
                }

                if (hyc == "" || dim == "")
                    return "";
                else
                    return hyc + DomainElement.S_HycDimDom + dim;
            }
            return "";
        }

        /// <summary>
        /// updates the primary placeholders based on a deleted domain element
        /// </summary>
        /// <param name="plc"></param>
        /// <param name="ws"></param>
        public void ClearPrimaryTagPlaceholder(Placeholder plc, ref Worksheet ws)
        {
            if (IsPlaceholderHorizontal(plc))
            {
                // Clears the top primary row across the columns of a horizontal placeholder.
                ws.Range[plc.StartCol + GetTopPrimaryRow(), plc.EndCol + GetTopPrimaryRow()].Value2 = "";
            }
            else if (IsPlaceholderVertical(plc))
            {
                // For a vertical placeholder the clear runs from the placeholder's start row down
                // to the layout's EndRow, not the placeholder's own end row.
                ws.Range[GetLeftPrimaryCol() + plc.StartRow, GetLeftPrimaryCol() + this.EndRow].Value2 = "";
            }
        }

        /// <summary>
        /// Overwrites LayoutHyc element information
        /// </summary>
        /// <param name="lytAbsPrel"></param>
        public void SetLayoutAbsPrelHref(string lytAbsPrel)
        {
            // An unset href is simply taken. Once set, the href is only changed when the layout
            // has no domain-type placeholder of any kind.
            if (LayoutAbsPrHref == "" || LayoutAbsPrHref == null)
                LayoutAbsPrHref = lytAbsPrel;
            else
            {
                bool b = false;
                foreach (Placeholder p in this.Placeholders)
                {
                    if (p.PlaceholderId == "#DOM#" ||
                        p.PlaceholderId == "#EXTDOM#" ||
                        p.PlaceholderId == "#DYNDOM#" ||
                        p.PlaceholderId == "#GLDOM#")
                    {
                        b = true;
                        break;
                    }
                }
                if (!b)
                {
                    // Of two nested values, the shorter one is kept. For example, a current
                    // "x/y/z" with a new "x/y" becomes "x/y", while a current "x/y" with a new
                    // "x/y/z" stays unchanged.
                    if (LayoutAbsPrHref.Length > lytAbsPrel.Length && LayoutAbsPrHref.Contains(lytAbsPrel))
                    {
                        LayoutAbsPrHref = lytAbsPrel;
                    }
                    else if (lytAbsPrel.Length > LayoutAbsPrHref.Length && lytAbsPrel.Contains(LayoutAbsPrHref))
                    {
                    }
                    else
                    {
                        // Values that do not contain one another leave the current href in place
                        // and only show both to the user.
                        MessageBox.Show("Layout AbsPrehref setting error" + System.Environment.NewLine + LayoutAbsPrHref + System.Environment.NewLine + lytAbsPrel);
                    }
                }
            }
        }

        #region METHODS ADDED FOR GLOBAL DOMAIN
        /// <summary>
        /// Filters the same way as GetPlaceholderInRegion: null or empty ids give null, and an
        /// unknown region searches every placeholder.
        /// </summary>
        public List<Placeholder> GetPlaceholderOfType(string placeholderId, string placeholderType)
        {
            if (placeholderId == null || placeholderId == "")
                return null;

            List<Placeholder> plcs = null;
            if (placeholderType == PlaceholderType.Left)
            {
                plcs = LeftPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else if (placeholderType == PlaceholderType.Right)
            {
                plcs = RightPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else if (placeholderType == PlaceholderType.Top)
            {
                plcs = TopPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else if (placeholderType == PlaceholderType.Bottom)
            {
                plcs = BottomPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
            else
            {
                plcs = Placeholders.FindAll(delegate(Placeholder p) { return p.PlaceholderId == placeholderId; });
                return plcs;
            }
        }

        /// <summary>
        /// Returns the value held in the top primary row at the start column of an extendable/dynamic domain placeholder
        /// </summary>
        /// <param name="currentPosition"></param>
        /// <returns></returns>
        public string GetHycDimensionForExtDynDomainPlaceholder(Placeholder plc1, ref Worksheet curWs)
        {
            // Reads the top primary row at the placeholder's start column, whatever its
            // orientation, and returns null or the text found there.
            string val = curWs.Range[plc1.StartCol + GetTopPrimaryRow()].Value2.ToNullString();
            return val;
        }

        /// <summary>
        /// returns the layout hypercube relative href if the layout has domain tags else returns 
        /// empty string which means it cannot be a contextual template type layout
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public string GetLayoutHypercubeHref(ref Worksheet ws)
        {
            // Returns the hypercube part of the first domain placeholder whose tag splits into at
            // least two parts on DomainElement.S_HycDimDom. Placeholders whose tag has no
            // separator are passed over.
            string hyc = "";

            foreach (Placeholder p in this.Placeholders)
            {
                // Reset on each pass, so a non-domain placeholder never inherits the previous tag.
                hyc = "";
                if (p.PlaceholderId == "#DOM#")
                {
                    hyc = GetHycDimensionForDomainPlaceholder(p, ref ws);
                }
                else if (p.PlaceholderId == "#EXTDOM#" || p.PlaceholderId == "#DYNDOM#")
                {
                    hyc = GetHycDimensionForExtDynDomainPlaceholder(p, ref ws);
                }

                if (!string.IsNullOrEmpty(hyc))
                {
                    // S_HycDimDom is used as a regular expression pattern here.
                    string[] arr = System.Text.RegularExpressions.Regex.Split(hyc, DomainElement.S_HycDimDom);
                    if (arr.Length > 1)
                        // We are assuming that only one hyc is setup on the layout
                        return arr[0];
                }
            }
            return "";
        }


        /// <summary>
        /// Inside this method StartRow and EndRow are the out parameters, which hide the layout's
        /// own properties.
        /// </summary>
        public void GetActualDomainStartEndRow(Worksheet ws, out int StartRow, out int EndRow)
        {
            StartRow = 0;
            EndRow = 0;
            // Covers only the top-region #DOM# placeholders, taken in list order. The first one
            // sets both rows, and each later one moves EndRow. With none, both rows stay 0.
            List<Placeholder> plcs = this.TopPlaceholders().FindAll(delegate(Placeholder p) { return p.PlaceholderId == "#DOM#"; });
            foreach (Placeholder plc in plcs)
            {
                string val = ws.Range[GetLeftDomainCol() + plc.StartRow].Value2.ToNullString();
                if (plcs.Count != 0)
                {
                    if (StartRow == 0)
                    {
                        StartRow = plc.StartRow;
                        EndRow = plc.StartRow;
                    }
                    else
                    {
                        EndRow = plc.StartRow;
                    }
                }
            }
        }
        #endregion

        public Placeholder GetPrecedencePlaceholder(string plcIdentifier)
        {
            // Returns the first placeholder with this id in list order, or null when none exists.
            return this.Placeholders.Find(delegate(Placeholder p) { return p.PlaceholderId == plcIdentifier; } );

        }
    }
}
