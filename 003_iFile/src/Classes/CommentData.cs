/*
 * Stores flags and values for an Excel cell as bracketed markers inside the cell's comment, and
 * lets callers add, remove and query them. Every public method first reads the comment text
 * through the worksheet CLEAN function; if the read fails, the text is taken as an empty string.
 * Methods that change a marker parse that text into a CommentObject, change one flag or value,
 * clear the cell's comment and write back the rebuilt string. If the rebuilt string is empty, the
 * cell is left with no comment. Free text is handled apart, by plain append and replace, and is
 * kept through marker edits as CustomText.
 */
using System;
using System.Configuration;
using Microsoft.Office.Interop.Excel;


namespace iFile.Classes
{
    /// <summary>
    /// Holds only static helpers and keeps no state between calls. All state lives in the comment
    /// of the range passed in, which is passed by ref though no method here assigns it.
    /// </summary>
    class CommentData
    {
        #region CommentsText

        /// <summary>
        /// Parsing finds these marker texts with Contains, and rebuilding writes them verbatim. If
        /// any of them is changed, comments written with the old text are no longer recognised, and
        /// that old text stays behind in CustomText.
        /// </summary>
        private static String HighPrecedence = "[High Precedence]";
        private static String FootnoteComment = "[This value has footnote]";
        /// <summary>
        /// Built once when the class is first used, from the dateFormat app setting; a missing
        /// setting yields "[Date Format: ]". Because the whole string must match, a comment written
        /// under another setting value no longer counts as a date comment.
        /// </summary>
        public static string DateFormatComment = "[Date Format: " + ConfigurationSettings.AppSettings["dateFormat"]+"]";
        /// <summary>
        /// Unit, scale and primary values are bounded by a start text and the first ']' after it. A
        /// value that itself contains ']' is therefore read back cut short.
        /// </summary>
        private static string UnitStart = "[Unit: ";
        private static string UnitEnd = "]";
        private static string ScaleStart = "[Scale: ";
        private static string ScaleEnd = "]";
        private static string NegativeComment = "[This value is subtracted from Total]";
        private static string CustomDate = "[User-Added Date]";
        private static string PrimaryStart = "[Primary: ";
        private static string PrimaryEnd = "]";
        #endregion CommentsText

        /// <summary>
        /// Parsed form of a comment's markers. GetCommentString writes them back in a fixed order,
        /// whatever order they were in before, followed by any other text of the comment.
        /// </summary>
        private class CommentObject
        {
            /// <summary>
            /// Each flag comes from an exact Contains match on its marker. Unit, Scale and
            /// PrimElement stay null when their marker is absent.
            /// </summary>
            public bool IsPrecedence;
            public bool IsFootnote;
            public bool IsDate;
            public bool IsNegComm;
            public bool IsCustomDate;
            public string Unit;
            public string Scale;
            public string PrimElement;
            public string CustomText;
            /// <summary>
            /// cmtStr must not be null. Callers pass "" when no comment could be read, which gives
            /// all flags false, null values and an empty CustomText.
            /// </summary>
            public CommentObject(String cmtStr)
            {
                if (cmtStr.Contains(HighPrecedence)) IsPrecedence = true;
                else IsPrecedence = false;
                if (cmtStr.Contains(NegativeComment)) IsNegComm = true;
                else IsNegComm = false;
                if (cmtStr.Contains(DateFormatComment)) IsDate = true;
                else IsDate = false;
                if (cmtStr.Contains(FootnoteComment)) IsFootnote = true;
                else IsFootnote = false;
                if (cmtStr.Contains(CustomDate)) IsCustomDate = true;
                else IsCustomDate = false;

                int startIndex, endIndex; 
                // Takes the text between the first "[Unit: " and the next ']'. Example: "[Scale:
                // 1000][Unit: USD]" sets startIndex just past "[Unit: " and gives Unit "USD". If
                // no ']' follows the start, IndexOf returns -1 and Substring throws.
                if (cmtStr.Contains(UnitStart))
                {
                    startIndex = cmtStr.IndexOf(UnitStart) + UnitStart.Length;
                    endIndex = cmtStr.IndexOf(UnitEnd, startIndex);
                    this.Unit = cmtStr.Substring(startIndex, endIndex - startIndex);
                }
                // Same extraction for scale. Only the first occurrence of each start text is read.
                if (cmtStr.Contains(ScaleStart))
                {
                    startIndex = cmtStr.IndexOf(ScaleStart) + ScaleStart.Length;
                    endIndex = cmtStr.IndexOf(ScaleEnd, startIndex);
                    Scale = cmtStr.Substring(startIndex, endIndex - startIndex);
                }

                // Same extraction for the primary element, read up to the first ']' after its
                // start text.
                if (cmtStr.Contains(PrimaryStart))
                {
                    startIndex = cmtStr.IndexOf(PrimaryStart) + PrimaryStart.Length;
                    endIndex = cmtStr.IndexOf(PrimaryEnd, startIndex);
                    PrimElement = cmtStr.Substring(startIndex, endIndex - startIndex);
                }

                // What is left once every marker and the date prompt are taken out is free text,
                // such as a note added by AddCustomComment, and is kept for GetCommentString.
                CustomText = cmtStr.Replace(HighPrecedence, "").Replace(FootnoteComment, "").Replace(DateFormatComment, "")
                    .Replace("Please double click to show the popup", "").Replace(NegativeComment, "").Replace(CustomDate, "")
                    .Replace(UnitStart + Unit + UnitEnd, "").Replace(ScaleStart + Scale + ScaleEnd, "").Replace(PrimaryStart + PrimElement + PrimaryEnd, "");
            }

            /// <summary>
            /// Rebuilds the comment in a fixed order: precedence, footnote, date format with its
            /// prompt, negative, unit, scale, custom date, primary, then the free text. Each marker
            /// ends with a line feed, except the date format text, which runs straight into the
            /// prompt. Null or empty values write no marker. Returns "" when nothing is set and
            /// there is no free text.
            /// </summary>
            public String GetCommentString()
            {
                String cmtStr = "";
                if (IsPrecedence)
                {
                    cmtStr += HighPrecedence + "\n";
                }
                if (IsFootnote)
                {
                    cmtStr += FootnoteComment + "\n";
                }
                if (IsDate)
                {
                    cmtStr += DateFormatComment;
                    cmtStr += "Please double click to show the popup\n" ;
                }
                if (IsNegComm)
                {
                    cmtStr += NegativeComment + "\n" ;
                }
                if (this.Unit != null && this.Unit != "")
                {
                    cmtStr += UnitStart + this.Unit + UnitEnd + "\n";
                }
                if (Scale != null  && Scale != "")
                {
                    cmtStr += ScaleStart + Scale + ScaleEnd + "\n";
                }

                if (IsCustomDate)
                {
                    cmtStr += CustomDate + "\n";
                }
                if (PrimElement != null && PrimElement != "")
                {
                    cmtStr += PrimaryStart + PrimElement + PrimaryEnd + "\n";
                }
                // Free text is always appended last, so on every rewrite it ends up after all the
                // markers.
                cmtStr += CustomText;
                return cmtStr;
            }
        }

        //Deletes the comment if it is not empty.
        public static void DeleteComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                // CLEAN strips non-printing characters, including the line feeds that
                // GetCommentString puts between markers, so markers read back run together.
                // Parsing relies only on Contains and IndexOf, not on those separators. Any
                // failure of the read, such as when the cell has no comment object, is swallowed,
                // and cmtStr stays "".
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            // Only a comment with readable text is cleared; a comment whose cleaned text is empty
            // stays on the cell.
            if (cmtStr != "")
            {
                rng.ClearComments();
            }            
        }

        #region Footnote queries
         /// <summary>
         /// Rewrites only when the footnote marker is missing, so repeated calls add it once.
         /// Clearing and adding back also puts every other marker into GetCommentString's order and
         /// drops the line feeds from the free text.
         /// </summary>
         public static void AddFootnoteComment(ref Range rng)
         {
             String cmtStr = "";
             try
             {
                 cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
             }
             catch { }
             CommentObject cmtObj = new CommentObject(cmtStr);
             if (!cmtObj.IsFootnote)
             {
                 cmtObj.IsFootnote = true;
                 rng.ClearComments();
                 cmtStr = cmtObj.GetCommentString();
                 // If no markers or other text are left, nothing is added, so the cell ends up
                 // with no comment at all.
                 if (cmtStr != "")
                     rng.AddComment((object)cmtStr);
             }
            
         }
        /// <summary>
        /// Does nothing unless the footnote marker is present. Otherwise the remaining markers and
        /// text are written back, or the cell is left without a comment if nothing remains.
        /// </summary>
        public static void DeleteFootnoteComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsFootnote)
            {
                cmtObj.IsFootnote = false;
                rng.ClearComments();
                cmtStr = cmtObj.GetCommentString();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
            
        }
        /// <summary>
        /// Only reads; a missing or unreadable comment counts as having no footnote.
        /// </summary>
        public static Boolean HasFootnoteComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsFootnote) return true;
            else return false;
        }
        #endregion Footnote queries
        #region Date Format Comment Queries
        /// <summary>
        /// Sets the user-added date marker, which is separate from the date format marker handled
        /// by AddDateFormatComment; one cell may carry both.
        /// </summary>
        public static void AddCustomDateFormatComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (!cmtObj.IsCustomDate)
            {
                cmtObj.IsCustomDate = true;
                rng.ClearComments();
                cmtStr = cmtObj.GetCommentString();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
            
        }       
        /// <summary>
        /// Only reads; true only when the user-added date marker is present in the cleaned text.
        /// </summary>
        public static Boolean HasCustomDateComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsCustomDate) return true;
            else return false;
        }
        /// <summary>
        /// Mirrors DeleteFootnoteComment for the user-added date marker; the date format marker, if
        /// any, is kept.
        /// </summary>
        public static void DeleteCustomDateFormatComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsCustomDate)
            {
                cmtObj.IsCustomDate = false;
                rng.ClearComments();
                cmtStr = cmtObj.GetCommentString();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
            
        }
        /// <summary>
        /// Writes the configured date format text followed by the double-click prompt. The
        /// constructor strips that prompt when reading, so it never builds up in CustomText however
        /// often the comment is rewritten.
        /// </summary>
        public static void AddDateFormatComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (!cmtObj.IsDate)
            {
                cmtObj.IsDate= true;
                rng.ClearComments();
                cmtStr = cmtObj.GetCommentString();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
            
        }
        /// <summary>
        /// Clearing IsDate also drops the prompt, because GetCommentString writes the prompt only
        /// together with the date format text.
        /// </summary>
        public static void DeleteDateFormatComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsDate)
            {
                cmtObj.IsDate = false;
                rng.ClearComments();
                cmtStr = cmtObj.GetCommentString();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
            
        }
        #endregion Date Format Comment Queries
        #region Negative data comment queries (e.g. stock repurchases)
        /// <summary>
        /// Adds the marker showing the value is subtracted from the total. As with the other flag
        /// setters, the comment is rewritten only when the marker is not there yet.
        /// </summary>
        public static void AddNegativeValueComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (!cmtObj.IsNegComm)
            {
                cmtObj.IsNegComm = true;
                rng.ClearComments();
                cmtStr = cmtObj.GetCommentString();
                if(cmtStr!="")
                rng.AddComment((object)cmtStr);
            }
           
        }
        /// <summary>
        /// Does nothing unless the negative marker is present; any other markers and the free text
        /// are kept.
        /// </summary>
        public static void DeleteNegativeValueComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsNegComm)
            {
                cmtObj.IsNegComm = false;
                rng.ClearComments();
                cmtStr = cmtObj.GetCommentString();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
            
        }
        #endregion Negative data comment queries 
        /// <summary>
        /// Returns the text between the primary start text and the next ']'. Returns "" when there
        /// is no such marker, and an empty value also comes back as "".
        /// </summary>
        public static String GetPrimaryTagFromComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.PrimElement != null)
            {
                return cmtObj.PrimElement;
            }
            
            return "";
        }
        /// <summary>
        /// Same pattern for the unit: the parsed value, or "" when it is absent.
        /// </summary>
        public static String GetUnitFromComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.Unit != null)
            {
                return cmtObj.Unit;
            }           
            return "";
        }
        /// <summary>
        /// Same pattern for the scale: the parsed value, or "" when it is absent.
        /// </summary>
        public static String GetScaleFromComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.Scale != null)
            {
                return cmtObj.Scale;
            }
            return "";
        }
        #region High Precedence
        /// <summary>
        /// Only reads; true when the high precedence marker appears anywhere in the cleaned text.
        /// </summary>
        public static Boolean HasPriorityComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsPrecedence) return true;
            return false;
        }
        /// <summary>
        /// Only reads; true only when the date format text built from the current setting is
        /// present.
        /// </summary>
        public static Boolean HasDateComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsDate) return true;
            return false;
        }
        /// <summary>
        /// Here the string is rebuilt before ClearComments rather than after; the result is the
        /// same because cmtObj already holds everything that was parsed.
        /// </summary>
        public static void SetPriority(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (!cmtObj.IsPrecedence)
            {
                cmtObj.IsPrecedence = true;                
                cmtStr = cmtObj.GetCommentString();
                rng.ClearComments();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
            
        }
        /// <summary>
        /// Does nothing unless the precedence marker is present; otherwise the comment is written
        /// back without it.
        /// </summary>
        public static void RemovePriority(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.IsPrecedence)
            {
                cmtObj.IsPrecedence = false;
                cmtStr = cmtObj.GetCommentString();
                rng.ClearComments();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
        }
        #endregion Priority
        #region Unit/Scale
        /// <summary>
        /// Unlike the flag setters, this always rewrites the comment and replaces any earlier unit.
        /// Passing null or "" removes the unit marker, since GetCommentString skips empty values.
        /// </summary>
        public static void SetUnit(ref Range rng, string unit)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);            
            cmtObj.Unit = unit;
            cmtStr = cmtObj.GetCommentString();
            rng.ClearComments();
            if (cmtStr != "")
                rng.AddComment((object)cmtStr);  
           
        }
        /// <summary>
        /// Always rewrites, as SetUnit does; a null or empty scale removes the scale marker.
        /// </summary>
        public static void SetScale(ref Range rng,string scale)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
          
            CommentObject cmtObj = new CommentObject(cmtStr);

            cmtObj.Scale = scale;
            cmtStr = cmtObj.GetCommentString();
            rng.ClearComments();
            if (cmtStr != "")
                rng.AddComment((object)cmtStr);
        }
        /// <summary>
        /// Rewrites only when a non-empty unit is present. Setting it to null makes
        /// GetCommentString leave the unit marker out.
        /// </summary>
        public static void RemoveUnit(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.Unit != null && cmtObj.Unit != "")
            {
                cmtObj.Unit = null;
                cmtStr = cmtObj.GetCommentString();
                rng.ClearComments();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
        }
        /// <summary>
        /// Rewrites only when a non-empty scale is present.
        /// </summary>
        public static void RemoveScale(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.Scale != null && cmtObj.Scale != "")
            {
                cmtObj.Scale = null;
                cmtStr = cmtObj.GetCommentString();
                rng.ClearComments();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }          
        }
        #endregion Unit/Scale
        /// <summary>
        /// Returns the cleaned text, with markers included and line feeds removed, or "" when the
        /// text cannot be read.
        /// </summary>
        public static string GetAllCommentText(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            return cmtStr;
        }
        #region Add/Remove custom comment
        /// <summary>
        /// Removing cmt first keeps a single copy. With existing text "[Unit: USD]note", adding
        /// "note" first strips it to "[Unit: USD]", then appends a line break and "note" again. The
        /// comment is read a second time because RemoveCustomComment has just rewritten it. On a
        /// cell with no comment, the result starts with a line break.
        /// </summary>
        public static void AddCustomComment(ref Range rng, String cmt)
        {
            RemoveCustomComment(ref rng, cmt);
            
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
           
            rng.ClearComments();
            if(cmt!="" || cmt != null )
                cmtStr = cmtStr + Environment.NewLine + cmt;
            else
                cmtStr = cmt;
            if (cmtStr != "")
            {
                rng.AddComment((object)cmtStr);
            }
            
        }
        /// <summary>
        /// Removes every occurrence of cmt anywhere in the text, including inside marker text if it
        /// matches there. cmt must be neither null nor empty, since String.Replace throws for
        /// those. The comment is always cleared and written back, so the stored text loses the line
        /// feeds that CLEAN removed.
        /// </summary>
        public static void RemoveCustomComment(ref Range rng, String cmt)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            rng.ClearComments();
            cmtStr = cmtStr.Replace(cmt, "");
            if (cmtStr != "")
            {
                rng.AddComment((object)cmtStr); 
            }            
        }
        #endregion
        /// <summary>
        /// Lets the comment shape fit its text. If it comes out wider than 300, the width is set to
        /// 200 and the height raised so the area grows by 20 percent. Example: 400 by 30 gives an
        /// area of 12000 and a height of 12000 / 200 * 1.2 = 72.
        /// </summary>
        private static void SetCommentSize(ref Range rng)
        {
            rng.Comment.Shape.TextFrame.AutoSize = true;
            if (rng.Comment.Shape.Width > 300)
            {
                float surface = rng.Comment.Shape.Width * rng.Comment.Shape.Height;
                surface = rng.Comment.Shape.Width * rng.Comment.Shape.Height;
                rng.Comment.Shape.Width = 200;
                rng.Comment.Shape.Height = (float)(surface / 200 * 1.2);
            }
        }
        #region Primary Element
        /// <summary>
        /// Always rewrites and replaces any earlier primary element; null or "" removes the marker.
        /// </summary>
        public static void SetPrimaryElement(ref Range rng, String PrimELe)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }

            CommentObject cmtObj = new CommentObject(cmtStr);

            cmtObj.PrimElement = PrimELe;
            cmtStr = cmtObj.GetCommentString();
            rng.ClearComments();
            if (cmtStr != "")
                rng.AddComment((object)cmtStr);
        }
        /// <summary>
        /// Rewrites only when a non-empty primary element is present.
        /// </summary>
        public static void RemovePrimaryElement(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            CommentObject cmtObj = new CommentObject(cmtStr);
            if (cmtObj.PrimElement != null && cmtObj.PrimElement != "")
            {
                cmtObj.PrimElement = null;
                cmtStr = cmtObj.GetCommentString();
                rng.ClearComments();
                if (cmtStr != "")
                    rng.AddComment((object)cmtStr);
            }
        }
        #endregion Primary Element
        #region Line item queries
        /// <summary>
        /// Checks the raw text for the primary start text without parsing. Unlike
        /// GetPrimaryTagFromComment, it needs no closing ']' and returns true even when the value
        /// is empty.
        /// </summary>
        public static Boolean HasCustomLineItemComment(ref Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            if(cmtStr.Contains(PrimaryStart)) return true;
            return false;
        }

        /// <summary>
        /// Same test as HasCustomLineItemComment, but the range is passed by value.
        /// </summary>
        public static bool HasLineItemComment(Range rng)
        {
            String cmtStr = "";
            try
            {
                cmtStr = CommonData._WORKBOOK.Application.WorksheetFunction.Clean(rng.Comment.Text(System.Type.Missing, System.Type.Missing, System.Type.Missing));
            }
            catch { }
            if (cmtStr.Contains(PrimaryStart)) return true;
            return false;
        }
        #endregion Line item queries
    }
}
