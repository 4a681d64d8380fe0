/*
 * Keeps a set of formatting markers for Excel cells inside the cells' comment text, and reads them
 * back. CommentObject turns comment text into flags plus a unit and a scale by searching for
 * marker constants, and it writes them back out with one marker per line in a fixed order. Most of
 * the static helpers follow one cycle: read the top-left cell's comment through the private
 * GetCommentString, parse it into a CommentObject, change one field, clear the range's comments,
 * then write the rebuilt text to each cell through AddCommentForRange. CommonData._ToolLanguage
 * decides which wording of the footnote, negative and positive markers is written, while parsing
 * accepts both wordings.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Microsoft.Office.Core;
using iFile.iFileCustom.Classes;
using TreeViewDataGrid;
using TXTextControl;

namespace iFile.iFileCore.Classes
{
    partial class CommentData


    {
        #region Comments
        /// <summary>
        /// Parsed view of one comment string: each flag records whether its marker text occurs
        /// anywhere in the comment, and Unit and Scale hold the text found between their start and
        /// end markers.
        /// </summary>
        public class CommentObject
        {
            #region Definition
            public bool IsPrecedence = false;
            public bool IsFootnote = false;
            public bool IsDate = false;
            public bool IsNegComm = false;
            public bool IsCustomDate = false;
            /// <summary>
            /// Both stay null when their start marker is absent, and GetCommentString leaves out a
            /// null or empty value.
            /// </summary>
            public string Unit, Scale = null;
            public bool IsPositive = false;
            #endregion
            /// <summary>
            /// Every check is a plain substring search, so a marker is found wherever it sits and
            /// whatever text surrounds it. Comment text read through GetCommentString has had its
            /// line breaks removed by Clean, so the markers arrive run together, and the searches
            /// do not depend on line breaks.
            /// </summary>
            public CommentObject(string cmtStr)
            {
                #region HighPrecedence
                if (cmtStr.Contains(Constant.CommentData.HighPrecedence))
                {
                    IsPrecedence = true;
                }
                else
                {
                    IsPrecedence = false;
                }
                #endregion
                #region Negative

                // Both the base constant and its "ms" label are accepted, so a comment written
                // under either tool language parses to the same flag.
                if (cmtStr.Contains(Constant.CommentData.NegativeComment) || cmtStr.Contains(LngLbl.Get(Constant.CommentData.NegativeComment, "ms")))
                {
                    IsNegComm = true;
                }
                else
                {
                    IsNegComm = false;
                }
                #endregion
                #region Date Format
                if (cmtStr.Contains(Constant.CommentData.DateFormatComment))
                {
                    IsDate = true;
                }
                else
                {
                    IsDate = false;
                }
                #endregion

                #region Footnote
                // The footnote constants are searched with their "\n" characters stripped because
                // text read back through Clean no longer contains line breaks, so the raw
                // constants would not match.
                if (cmtStr.Contains(Constant.CommentData.FootnoteComment.Replace("\n", string.Empty)) || cmtStr.Contains(Constant.CommentData.FootnoteArComment.Replace("\n", string.Empty)))
                {
                    IsFootnote = true;
                }
                else
                {
                    IsFootnote = false;
                }
                #endregion
                #region Custom Date
                if (cmtStr.Contains(Constant.CommentData.CustomDate))
                {
                    IsCustomDate = true;
                }
                else
                {
                    IsCustomDate = false;
                }
                #endregion
                #region Unit
                if (cmtStr.Contains(Constant.CommentData.UnitStart))
                {
                    // sInd points just past the first UnitStart and eInd at the first UnitEnd
                    // after it. For example, with UnitStart starting at index 10 and 6 characters
                    // long, sInd is 16; if UnitEnd is found at 18, the unit is the 2 characters at
                    // 16 and 17. Only the first occurrence is read.
                    int sInd = cmtStr.IndexOf(Constant.CommentData.UnitStart) + Constant.CommentData.UnitStart.Length;
                    int eInd = cmtStr.IndexOf(Constant.CommentData.UnitEnd, sInd);
                    this.Unit = cmtStr.Substring(sInd, eInd - sInd);
                }
                #endregion
                #region Scale
                if (cmtStr.Contains(Constant.CommentData.ScaleStart))
                {
                    // Same extraction as Unit, using the scale markers; only the first ScaleStart
                    // and the ScaleEnd after it count.
                    int sInd = cmtStr.IndexOf(Constant.CommentData.ScaleStart) + Constant.CommentData.ScaleStart.Length;
                    int eInd = cmtStr.IndexOf(Constant.CommentData.ScaleEnd, sInd);
                    this.Scale = cmtStr.Substring(sInd, eInd - sInd);
                }
                #endregion
                #region Positive

                if (cmtStr.Contains(Constant.CommentData.PositiveComment) || cmtStr.Contains(LngLbl.Get(Constant.CommentData.PositiveComment, "ms")))
                {
                    IsPositive = true;
                }
                else
                {
                    IsPositive = false;
                }
                #endregion
            }
            /// <summary>
            /// Rebuilds the comment from the fields in a fixed order (precedence, footnote, date,
            /// negative, unit, scale, custom date, positive), whatever order the parsed text had,
            /// and ends each marker with "\n". It returns an empty string when nothing is set, and
            /// callers use that to skip adding a comment at all. Text in the original comment that
            /// is not a recognized marker is not reproduced.
            /// </summary>
            public string GetCommentString()
            {
                string strC = string.Empty;
                #region HighPrecedence
                if (IsPrecedence)
                {
                    strC = strC + Constant.CommentData.HighPrecedence + "\n";
                }
                #endregion
                #region Footnote Used
                if (IsFootnote)
                {

                    // The footnote wording written depends on the current tool language, and the
                    // constructor recognizes both wordings when the text is read back.
                    if (CommonData._ToolLanguage == "ms")
                    {
                        strC = strC + Constant.CommentData.FootnoteArComment + "\n";
                    }
                    else
                    {
                        strC = strC + Constant.CommentData.FootnoteComment + "\n";
                    }
                }
                #endregion
                #region Date
                if (IsDate)
                {
                    strC = strC + Constant.CommentData.DateFormatComment + "\n";
                }
                #endregion
                #region Negative
                if (IsNegComm)
                {

                    // Under "ms" the translated label is written; the constructor also accepts
                    // that label, so the flag survives a round trip.
                    if (CommonData._ToolLanguage == "ms")
                    {
                        string Ind = LngLbl.Get(Constant.CommentData.NegativeComment, "ms");
                        strC = strC + Ind + "\n";
                    }
                    else
                    {
                        strC = strC + Constant.CommentData.NegativeComment + "\n";
                    }
                }
                #endregion
                #region Unit
                // A null or empty unit writes nothing, which is how SetUnit with an empty value
                // and RemoveUnit drop the unit from the comment.
                if (this.Unit != null && this.Unit != string.Empty)
                {

                    strC = strC + Constant.CommentData.UnitStart + this.Unit + Constant.CommentData.UnitEnd + "\n";
                }
                #endregion
                #region Scale
                if (Scale != null && Scale != string.Empty)
                {
                    strC = strC + Constant.CommentData.ScaleStart + Scale + Constant.CommentData.ScaleEnd + "\n";
                }
                #endregion
                #region CustomDate
                if (IsCustomDate)
                {
                    strC = strC + Constant.CommentData.CustomDate + "\n";
                }
                #endregion
                #region Positive
                if (IsPositive)
                {
                    if (CommonData._ToolLanguage == "ms")
                    {
                        string Ind = LngLbl.Get(Constant.CommentData.PositiveComment, "ms");
                        strC = strC + Ind + "\n";
                    }
                    else
                    {
                        strC = strC + Constant.CommentData.PositiveComment + "\n";
                    }
                }
                #endregion


                return strC;
            }

        }
        #endregion

        /// <summary>
        /// Rewrites the comment only when the footnote flag is not yet set, so a second call leaves
        /// the cell alone. Only markers recognized by CommentObject are carried into the new
        /// comment.
        /// </summary>
        public static void AddFootnoteComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (!oCom.IsFootnote)
            {
                oCom.IsFootnote = true;
                // The existing comments are cleared before the rebuilt text is added, because
                // Excel's AddComment fails on a cell that already has a comment.
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// If the footnote was the only marker, the rebuilt string is empty and the range is left
        /// with no comment at all.
        /// </summary>
        public static void DeleteFootnoteComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsFootnote)
            {
                oCom.IsFootnote = false;
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }


        /// <summary>
        /// Looks only at the comment of the range's top-left cell, as read by GetCommentString.
        /// </summary>
        public static bool HasFootnoteComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsFootnote)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Same read, flag, clear and rewrite cycle as AddFootnoteComment, applied to the custom
        /// date marker.
        /// </summary>
        public static void AddCustomDateFormatComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (!oCom.IsCustomDate)
            {
                oCom.IsCustomDate = true;
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Returns false when the top-left cell has no comment, because GetCommentString then
        /// yields an empty string.
        /// </summary>
        public static bool HasCustomDateComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsCustomDate)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// When the custom date marker is absent nothing is cleared; otherwise the comment is
        /// rebuilt without it, or removed if nothing else remains.
        /// </summary>
        public static void DeleteCustomDateFormatComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsCustomDate)
            {
                oCom.IsCustomDate = false;
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }

        /// <summary>
        /// Adds the date format marker only when it is missing, keeping every other recognized
        /// marker.
        /// </summary>
        public static void AddDateFormatComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (!oCom.IsDate)
            {
                oCom.IsDate = true;
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Writes the same text as a separate comment on each cell of a single cell, a single row
        /// or a single column. A block that spans several rows and several columns matches neither
        /// branch and gets no comment.
        /// </summary>
        public static void AddCommentForRange(ref Microsoft.Office.Interop.Excel.Range oRng, string cmt)
        {
            Excel.Comment oComment;
            if (oRng.Rows.Count == 1)
            {
                if (oRng.Columns.Count == 1)
                {
                    // Unlike the loops below, the single-cell case is not wrapped in a try, so a
                    // failing AddComment propagates to the caller.
                    oComment = oRng.AddComment(cmt);
                    SetRangeCommentWidthHeight(oRng);
                    


                }
                else
                {
                    // Walks the columns of the row. For a range whose first column is 3 and which
                    // is 3 columns wide, i runs over 3, 4 and 5, and each cell address is built
                    // from ExtensionMethods.Chr(i) followed by the row number.
                    for (int i = (int)oRng.Column; i < ((int)oRng.Column + (int)oRng.Columns.Count); i++)
                    {
                        // A failure on one cell is swallowed so that the remaining cells in the
                        // row still get their comment.
                        try
                        {
                            Microsoft.Office.Interop.Excel.Range tmpRng = oRng.Worksheet.Range[ExtensionMethods.Chr(i) + oRng.Row, ExtensionMethods.Chr(i) + oRng.Row];
                            oComment = tmpRng.AddComment(cmt);
                            SetRangeCommentWidthHeight(tmpRng);
                            
                        }
                        catch
                        {

                        }
                    }
                }
            }
            else if (oRng.Columns.Count == 1)
            {
                // Walks the rows of a single column. For a range starting at row 5 with 4 rows, i
                // runs over 5 to 8, and the column part of each address comes from
                // ExtensionMethods.Chr of the fixed column.
                for (int i = (int)oRng.Row; i < ((int)oRng.Row + (int)oRng.Rows.Count); i++)
                {
                    try
                    {
                        Microsoft.Office.Interop.Excel.Range tmpRng = oRng.Worksheet.Range[ExtensionMethods.Chr((int)oRng.Column) + i, ExtensionMethods.Chr((int)oRng.Column) + i];
                        oComment = tmpRng.AddComment(cmt);
                        SetRangeCommentWidthHeight(tmpRng);
                        
                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Reads the comment text of the range's top-left cell only, passed through Excel's CLEAN,
        /// which strips non-printing characters such as line breaks. It returns an empty string
        /// when the cell has no comment (the Text call then fails and the catch keeps the initial
        /// value) and also for a block of several rows and columns.
        /// </summary>
        private static string GetCommentString(ref Microsoft.Office.Interop.Excel.Range oRng)
        {
            string strCmt = string.Empty;
            try
            {
                if (oRng.Rows.Count == 1)
                {
                    if (oRng.Columns.Count == 1)
                    {
                        // WorksheetFunction.Clean is why every later Contains check runs on text
                        // without line breaks.
                        strCmt = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(oRng.Comment.Text());
                    }
                    else
                    {
                        // For a multi-column row, the cell at the range's first column and row
                        // stands in for the whole range, matching how AddCommentForRange writes
                        // the same text to each cell.
                        Microsoft.Office.Interop.Excel.Range tmpRng = oRng.Worksheet.Range[ExtensionMethods.Chr((int)oRng.Column) + oRng.Row, ExtensionMethods.Chr((int)oRng.Column) + oRng.Row];
                        strCmt = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(tmpRng.Comment.Text());
                    }
                }
                else
                {
                    if (oRng.Columns.Count == 1)
                    {
                        Microsoft.Office.Interop.Excel.Range tmpRng = oRng.Worksheet.Range[ExtensionMethods.Chr((int)oRng.Column) + oRng.Row, ExtensionMethods.Chr((int)oRng.Column) + oRng.Row];
                        strCmt = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(tmpRng.Comment.Text());
                    }
                }
            }
            catch
            {

            }
            return strCmt;
        }

        /// <summary>
        /// Same cycle as DeleteFootnoteComment, applied to the date format marker.
        /// </summary>
        public static void DeleteDateFormatComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsDate)
            {
                oCom.IsDate = false;
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }

        /// <summary>
        /// The rebuilt string is computed before ClearComments here; that order does not matter
        /// because oCom already holds the parsed state.
        /// </summary>
        public static void AddPositiveValueComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (!oCom.IsPositive)
            {
                oCom.IsPositive = true;
                strC = oCom.GetCommentString();
                rng.ClearComments();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Adds the negative marker in the wording of the current tool language, keeping every
        /// other recognized marker.
        /// </summary>
        public static void AddNegativeValueComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (!oCom.IsNegComm)
            {
                oCom.IsNegComm = true;
                strC = oCom.GetCommentString();
                rng.ClearComments();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }


        /// <summary>
        /// The negative marker is recognized in either language wording, so it is removed whichever
        /// wording the comment was written in.
        /// </summary>
        public static void DeleteNegativeValueComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsNegComm)
            {
                oCom.IsNegComm = false;
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }


        /// <summary>
        /// Removes the positive marker, and removes the whole comment when nothing else remains.
        /// </summary>
        public static void DeletePositiveValueComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsPositive)
            {
                oCom.IsPositive = false;
                rng.ClearComments();
                strC = oCom.GetCommentString();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Reports whether the top-left cell's comment contains the positive marker in either
        /// wording.
        /// </summary>
        public static bool HasPositiveComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsPositive)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Reports whether the top-left cell's comment contains the negative marker in either
        /// wording.
        /// </summary>
        public static bool HasNegativeComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsNegComm)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Returns the text between the unit markers of the top-left cell's comment, or an empty
        /// string when there is no unit marker or no comment.
        /// </summary>
        public static string GetUnitFromComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if(oCom.Unit != null)
            {
                return oCom.Unit;
            }
            else
            {
                return string.Empty;
            }

        }
        /// <summary>
        /// Returns the text between the scale markers, or an empty string when there is none.
        /// </summary>
        public static string GetScaleFromComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.Scale != null)
            {
                return oCom.Scale;
            }
            else
            {
                return string.Empty;
            }
        
        }

        public static bool HasPriorityComment(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            return false;
        }
        /// <summary>
        /// Adds the high precedence marker, which GetCommentString always places first.
        /// </summary>
        public static void SetPriority(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (!oCom.IsPrecedence)
            {
                oCom.IsPrecedence = true;
                strC = oCom.GetCommentString();
                rng.ClearComments();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Removes the high precedence marker when present, rewriting or dropping the comment.
        /// </summary>
        public static void RemovePriority(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.IsPrecedence)
            {
                oCom.IsPrecedence = false;
                strC = oCom.GetCommentString();
                rng.ClearComments();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Rewrites the comment unconditionally, even when the unit is unchanged. Passing null or
        /// an empty string removes the unit, since GetCommentString skips an empty unit.
        /// </summary>
        public static void SetUnit(ref Microsoft.Office.Interop.Excel.Range rng, string unit)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);

            oCom.Unit = unit;
            strC = oCom.GetCommentString();
            rng.ClearComments();
            if (strC != string.Empty)
            {
                AddCommentForRange(ref rng, strC);
            }


        }
        /// <summary>
        /// Like SetUnit, this always rewrites; the inner braces only form a block and do not make
        /// the update conditional.
        /// </summary>
        public static void SetScale(ref Microsoft.Office.Interop.Excel.Range rng, string scale)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            {
                oCom.Scale = scale;
                strC = oCom.GetCommentString();
                rng.ClearComments();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Only rewrites when a non-empty unit exists, so a cell without a unit keeps its comment
        /// untouched.
        /// </summary>
        public static void RemoveUnit(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.Unit!= null && oCom.Unit != string.Empty)
            {
                oCom.Unit = null;
                strC = oCom.GetCommentString();
                rng.ClearComments();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }
        /// <summary>
        /// Only rewrites when a non-empty scale exists.
        /// </summary>
        public static void RemoveScale(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strC = GetCommentString(ref rng);

            CommentObject oCom = new CommentObject(strC);
            if (oCom.Scale != null && oCom.Scale != string.Empty)
            {
                oCom.Scale = null;
                strC = oCom.GetCommentString();
                rng.ClearComments();
                if (strC != string.Empty)
                {
                    AddCommentForRange(ref rng, strC);
                }

            }
        }

        /// <summary>
        /// Returns the cleaned comment text of the top-left cell without parsing it, so line breaks
        /// are already removed.
        /// </summary>
        public static string GetAllCommentText(ref Microsoft.Office.Interop.Excel.Range rng)
        {
            string strCmt = GetCommentString(ref rng);
            return strCmt;
        }

        /// <summary>
        /// RemoveCustomComment runs first so that the text is not added a second time, then the
        /// remaining comment is reread and the new text is appended after a line break. When the
        /// cell had no comment before, the result starts with that line break.
        /// </summary>
        public static void AddCustomComment(ref Microsoft.Office.Interop.Excel.Range rng, string cmt)
        {
            RemoveCustomComment(ref rng, cmt);
            string strC = GetCommentString(ref rng);

            rng.ClearComments();
            if (cmt != string.Empty || cmt != null)
            {
                strC = strC + Environment.NewLine + cmt;
            }
            else
            {
                strC = cmt;
            }
            if(strC != string.Empty)
            {
                AddCommentForRange(ref rng, strC);
            }
        }
        /// <summary>
        /// Every occurrence of cmt is removed from the cleaned comment text, and the remainder is
        /// written back. This happens even when cmt does not occur, so the rewritten comment loses
        /// its line breaks.
        /// </summary>
        public static void RemoveCustomComment(ref Microsoft.Office.Interop.Excel.Range rng, string cmt)
        {
            string strC = GetCommentString(ref rng);

            rng.ClearComments();
            strC = strC.Replace(cmt, string.Empty);
            if (strC != string.Empty)
            {
                AddCommentForRange(ref rng, strC);
            }
        }
        /// <summary>
        /// Never returns null: a cell without a comment yields a CommentObject built from an empty
        /// string, with all flags false and Unit and Scale null.
        /// </summary>
        public static CommentObject GetCommentObject(ref Microsoft.Office.Interop.Excel.Range oRng)
        {
            string strCmt = GetCommentString(ref oRng);

            if (strCmt != null && strCmt != "")
            {
                CommentObject oCom = new CommentObject(strCmt);
                return oCom;
            }

            else
            {
                return new CommentObject("");
            }

        }
        public static void SetRangeCommentWidthHeight(Microsoft.Office.Interop.Excel.Range tmpRng)
        {

          
        }
    }
}
