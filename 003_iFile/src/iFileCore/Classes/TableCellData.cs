/*
 * Snapshots a table region of an Excel worksheet and writes it back later, matching rows or
 * columns by tag. SaveData walks the table placeholder one row at a time (vertical layout) or one
 * column at a time (horizontal layout). It keys each by the tag in the domain column or row and
 * stores its values, user label, dates and footnotes in this instance's allValues list, deleting
 * each footnote from the sheet as it goes. RestoreData must run afterwards on the same instance:
 * it rereads the domain tags, finds the saved entry for each by tag (and in horizontal layout by
 * dates), rewrites cells and footnotes, and blanks slots with no saved entry. It ends by reloading
 * user labels.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// An instance that runs SaveData acts as the container, and each entry it creates is itself a
    /// TableCellData holding one row or column of the table.
    /// </summary>
    class TableCellData
    {
        /// <summary>
        /// Null until SaveData fills it, and RestoreData does nothing while it is null. SaveData
        /// replaces the list on every call, so only the latest snapshot is kept.
        /// </summary>
        List<TableCellData> allValues = default;

        private string clc;
        /// <summary>
        /// Domain tag read from the left domain column or the top domain row. RestoreData matches
        /// saved entries to the current rows or columns by this value.
        /// </summary>
        public string Tag
        {
            get
            {
                string a = clc;
                return a;
            }
            set
            {
                clc = value;
            }
        }

        private Array cld;
        /// <summary>
        /// Values of one table row (vertical) or one table column (horizontal), as returned by
        /// CommonData.ReadAllValues and later handed back to CommonData.SetAllValues.
        /// </summary>
        public Array Data
        {
            get
            {
                Array a = cld;
                return a;
            }
            set
            {
                cld = value;
            }
        }

        private string cle;
        /// <summary>
        /// User label read from the #DIMUSRLBL# placeholder's column or row. It stays null when the
        /// layout has no such placeholder.
        /// </summary>
        public string DomUsrLbl
        {
            get
            {
                string a = cle;
                return a;
            }
            set
            {
                cle = value;
            }
        }

        private string clf;
        /// <summary>
        /// Set only in horizontal layout, from the #STDT# placeholder row. RestoreData compares it
        /// as text with the sheet's current value to choose between entries that share a tag.
        /// </summary>
        public string StartDate
        {
            get
            {
                string a = clf;
                return a;
            }
            set
            {
                clf = value;
            }
        }

        private string clg;
        /// <summary>
        /// Set only in horizontal layout, from the #ENDT# placeholder row, and matched together
        /// with StartDate on restore.
        /// </summary>
        public string EndDate
        {
            get
            {
                string a = clg;
                return a;
            }
            set
            {
                clg = value;
            }
        }

        private System.Collections.Generic.List<FootNoteInfo> clh;
        /// <summary>
        /// Footnotes lifted from this row or column. Each is tagged with the primary tag of its
        /// cell, so RestoreData can put it back beside the same primary item even if positions
        /// changed.
        /// </summary>
        public System.Collections.Generic.List<FootNoteInfo> fnInfo
        {
            get
            {
                System.Collections.Generic.List<FootNoteInfo> a = clh;
                return a;
            }
            set
            {
                clh = value;
            }
        }

        public void SaveData(ref Worksheet ws, ref LayoutDetails lytDet, bool isHorizontal, bool unlockSht)
        {
            allValues = new List<TableCellData>();
            Placeholder pHolder;
            int totalValues, count;
            TableCellData tblCellData;
            System.Collections.Generic.List<FootNoteInfo> lstFootnote;

            if (isHorizontal == false)
            {
                pHolder = lytDet.LeftPlaceholders().Find(delegate (Placeholder p) { return p.PlaceholderId == "#DIMUSRLBL#"; });
                // Inclusive count of table rows: StartRow 5 and EndRow 9 give 5 passes, one per
                // row.
                totalValues = lytDet.TablePlaceholder.EndRow - lytDet.TablePlaceholder.StartRow + 1;
                for (count = 0; count < totalValues; count++)
                {
                    tblCellData = new TableCellData();
                    lstFootnote = new List<FootNoteInfo>();

                    // Tag for row StartRow + count, read from the left domain column. A blank cell
                    // converts to an empty string, and that row gets no entry.
                    string tag = Convert.ToString(ws.Range[lytDet.GetLeftDomainCol() + (lytDet.TablePlaceholder.StartRow + count)].Value2);

                    if (string.IsNullOrEmpty(tag) == false)
                    {
                        tblCellData.Tag = tag;

                        if (pHolder != null)
                        {
                            tblCellData.DomUsrLbl = Convert.ToString(ws.Range[pHolder.StartCol + (lytDet.TablePlaceholder.StartRow + count)].Value2);
                        }
                        else
                        {
                            tblCellData.DomUsrLbl = null;
                        }

                        // The range spans the whole table width on this single row, e.g. C7:F7 for
                        // StartCol C, EndCol F and row 7.
                        Range rngCellData = ws.Range[lytDet.TablePlaceholder.StartCol + (count + lytDet.TablePlaceholder.StartRow), lytDet.TablePlaceholder.EndCol + (lytDet.TablePlaceholder.StartRow + count)];
                        System.Array tableData = CommonData.ReadAllValues(rngCellData);
                        tblCellData.Data = tableData;

                        // Column letters are turned into numbers with Asc so they can be stepped,
                        // then back into letters with Chr, visiting each table cell of the row.
                        for (var ascending = lytDet.TablePlaceholder.StartCol.Asc(); ascending <= (lytDet.TablePlaceholder.EndCol.Asc()); ascending++)
                        {
                            string localColumnAlphabet = ascending.Chr();
                            int localRow = (int)(lytDet.TablePlaceholder.StartRow + count);
                            Range rngComment = ws.Range[ascending.Chr() + (lytDet.TablePlaceholder.StartRow + count)];
                            if (CommentData.HasFootnoteComment(ref rngComment))
                            {
                                // The cell's dates are stored on the footnote because RestoreData
                                // later matches a footnote to a cell by primary tag plus these
                                // dates.
                                System.DateTime sDate = GetPlaceholderValue.GetLocalStartDate(localColumnAlphabet, localRow, ref ws, ref lytDet), eDate = GetPlaceholderValue.GetLocalEndDate(localColumnAlphabet, localRow, ref ws, ref lytDet);

                                FootNotesBL footNotesBL = new FootNotesBL(true);
                                FootNoteInfo fnInfo = new FootNoteInfo();
                                // The footnote must be read before DeleteFootNote removes it from
                                // the cell on the next line.
                                fnInfo.fn = footNotesBL.GetFootNote(localRow, localColumnAlphabet, ref ws);
                                footNotesBL.DeleteFootNote((int)(lytDet.TablePlaceholder.StartRow + count), ascending.Chr(), ref ws);
                                // The primary tag comes from the top primary row in the same
                                // column, so the footnote follows its column's primary item rather
                                // than its cell position.
                                fnInfo.prmTag = Convert.ToString(ws.Range[ascending.Chr() + lytDet.GetTopPrimaryRow()].Value2);

                                fnInfo.StartDate = sDate;
                                fnInfo.EndDate = eDate;

                                lstFootnote.Add(fnInfo);
                            }
                        }

                        // The list is empty when no cell in the row carried a footnote comment;
                        // the entry is still stored.
                        tblCellData.fnInfo = lstFootnote;
                        allValues.Add(tblCellData);
                    }
                }
            }
            else
            {
                pHolder = (lytDet.TopPlaceholders()).Find(delegate (Placeholder p) { return p.PlaceholderId == "#DIMUSRLBL#"; });
                // Inclusive count of table columns, from the numeric column values: C to F gives 4
                // passes.
                totalValues = lytDet.TablePlaceholder.EndCol.Asc() - lytDet.TablePlaceholder.StartCol.Asc() + 1;

                for (count = 0; count < totalValues; count++)
                {
                    // The column for this pass is StartCol shifted right by count, and its tag
                    // comes from the top domain row.
                    string tag = Convert.ToString(ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + count).Chr() + lytDet.GetTopDomainRow()].Value2);

                    if (string.IsNullOrEmpty(tag) == false)
                    {
                        tblCellData = new TableCellData();
                        lstFootnote = new List<FootNoteInfo>();
                        tblCellData.Tag = tag;

                        if (pHolder != null)
                        {
                            tblCellData.DomUsrLbl = Convert.ToString(ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + count).Chr() + pHolder.StartRow].Value2);
                        }
                        else
                        {
                            tblCellData.DomUsrLbl = null;
                        }

                        // The range covers this one column from the table's first to last row,
                        // e.g. D5:D9.
                        Range rngCellData = ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + count).Chr() + lytDet.TablePlaceholder.StartRow, (lytDet.TablePlaceholder.StartCol.Asc() + count).Chr() + lytDet.TablePlaceholder.EndRow];
                        System.Array tableData = CommonData.ReadAllValues(rngCellData);
                        tblCellData.Data = tableData;

                        // Date placeholders are looked up on the top side. The value for this pass
                        // is read count columns to the right of the placeholder's own start
                        // column, in the placeholder's row.
                        Placeholder stPHolder = (lytDet.TopPlaceholders()).Find(delegate (Placeholder p) { return p.PlaceholderId == "#STDT#"; }), enPHolder = (lytDet.TopPlaceholders()).Find(delegate (Placeholder p) { return p.PlaceholderId == "#ENDT#"; });
                        if (stPHolder != null)
                            tblCellData.StartDate = Convert.ToString(ws.Range[(stPHolder.StartCol.Asc() + count).Chr() + stPHolder.StartRow].Value2);
                        // The end-date column is anchored on the start-date placeholder when one
                        // exists, otherwise on the end-date placeholder itself.
                        if (enPHolder != null)
                            tblCellData.EndDate = Convert.ToString(ws.Range[((stPHolder ?? enPHolder).StartCol.Asc() + count).Chr() + enPHolder.StartRow].Value2);

                        // The entry is added before its footnotes are gathered. The list is
                        // attached to the same object afterwards, so the stored entry still ends
                        // up with them.
                        allValues.Add(tblCellData);

                        for (var ascending = lytDet.TablePlaceholder.StartRow; ascending <= lytDet.TablePlaceholder.EndRow; ascending++)
                        {
                            Range rngComment = ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + count).Chr() + ascending];
                            if (CommentData.HasFootnoteComment(ref rngComment))
                            {
                                FootNotesBL footNotesBL = new FootNotesBL(true);
                                FootNoteInfo fnInfo = new FootNoteInfo();
                                fnInfo.fn = footNotesBL.GetFootNote(ascending, (lytDet.TablePlaceholder.StartCol.Asc() + count).Chr(), ref ws);
                                footNotesBL.DeleteFootNote(ascending, (lytDet.TablePlaceholder.StartCol.Asc() + count).Chr(), ref ws);
                                // The primary tag comes from the left primary column on the same
                                // row. Footnotes get no dates in this layout, and RestoreData
                                // matches them by primary tag alone.
                                fnInfo.prmTag = Convert.ToString(ws.Range[lytDet.GetLeftPrimaryCol() + ascending].Value2);

                                lstFootnote.Add(fnInfo);
                            }
                        }

                        tblCellData.fnInfo = lstFootnote;
                    }
                }
            }
        }

        /// <summary>
        /// Writes saved entries back onto the current layout. The i-th tag from
        /// CommonData.GetListValues is written to the i-th row or column of the table, so that list
        /// is taken as ordered and aligned with the table. Does nothing when SaveData has not run
        /// on this instance.
        /// </summary>
        public void RestoreData(ref Worksheet ws, ref LayoutDetails lytDet, bool isHorizontal, bool unlockSht)
        {
            if (allValues != null)
            {
                if (isHorizontal == false)
                {
                    Range rngDomain = ws.Range[lytDet.GetLeftDomainCol() + lytDet.TablePlaceholder.StartRow, lytDet.GetLeftDomainCol() + lytDet.TablePlaceholder.EndRow];
                    System.Collections.Generic.List<string> tags = CommonData.GetListValues(rngDomain, false);

                    for (int cntTags = 0; cntTags < tags.Count; cntTags++)
                    {
                        string tag = tags[cntTags];
                        // The first saved entry with the same tag wins. If a tag appeared more
                        // than once when saving, later duplicates are never restored in vertical
                        // layout.
                        TableCellData tblCellData = allValues.Find(p => p.Tag == tag);
                        System.Collections.Generic.List<Placeholder> leftPlaceholders = lytDet.LeftPlaceholders();
                        Placeholder pHolder = leftPlaceholders.Find(delegate (Placeholder p) { return p.PlaceholderId == "#DIMUSRLBL#"; });

                        if (tblCellData != null)
                        {
                            int localRow = (int)(lytDet.TablePlaceholder.StartRow + cntTags);

                            if (pHolder != null)
                            {
                                // The label is written only when the layout has a #DIMUSRLBL#
                                // placeholder.
                                ws.Range[pHolder.StartCol + localRow].Value2 = tblCellData.DomUsrLbl;
                            }

                            Range rngCellData = ws.Range[lytDet.TablePlaceholder.StartCol + localRow, lytDet.TablePlaceholder.EndCol + localRow];
                            CommonData.SetAllValues(rngCellData, tblCellData.Data, isHorizontal);

                            // Footnotes for each cell are chosen by the primary tag now in the top
                            // primary row of its column. They are then narrowed to the one whose
                            // saved dates equal the cell's current dates. A footnote whose dates
                            // no longer match any cell is not put back.
                            for (var localColumn = lytDet.TablePlaceholder.StartCol.Asc(); localColumn <= lytDet.TablePlaceholder.EndCol.Asc(); localColumn++)
                            {
                                string localColumnAlphabet = localColumn.Chr();

                                Range rngFootnote = ws.Range[localColumnAlphabet + lytDet.GetTopPrimaryRow()];
                                string prmTag = Convert.ToString(rngFootnote.Value2);
                                System.Collections.Generic.List<FootNoteInfo> fnInfo = tblCellData.fnInfo.FindAll(p => p.prmTag == prmTag);

                                if (fnInfo != null)
                                {
                                    System.DateTime startDate = GetPlaceholderValue.GetLocalStartDate(localColumnAlphabet, localRow, ref ws, ref lytDet), endDate = GetPlaceholderValue.GetLocalEndDate(localColumnAlphabet, localRow, ref ws, ref lytDet);
                                    FootNoteInfo fnActualInfo = fnInfo.Find(p => p.StartDate == startDate && p.EndDate == endDate);

                                    if (fnActualInfo != null)
                                    {
                                        FootNotesBL footNotesBL = new FootNotesBL(true);
                                        footNotesBL.SetFootNote(ws, fnActualInfo.fn, localRow, localColumnAlphabet);
                                        footNotesBL = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (pHolder != null)
                            {
                                ws.Range[pHolder.StartCol + (lytDet.TablePlaceholder.StartRow + cntTags)].Value2 = string.Empty;
                            }

                            Range rngCellData = ws.Range[lytDet.TablePlaceholder.StartCol + (lytDet.TablePlaceholder.StartRow + cntTags), lytDet.TablePlaceholder.EndCol + (lytDet.TablePlaceholder.StartRow + cntTags)];
                            // Blank row: a 1-by-N object array with 1-based bounds matching the
                            // range's shape, e.g. 1 by 4 for a four-column table. It clears a row
                            // whose tag has no saved entry.
                            Array emptyData = Array.CreateInstance(typeof(object), new int[] { 1, rngCellData.Columns.Count }, new int[] { 1, 1 });
                            CommonData.SetAllValues(rngCellData, emptyData, isHorizontal);
                        }
                    }
                }
                else
                {
                    Range rngDomain = ws.Range[lytDet.TablePlaceholder.StartCol + lytDet.GetTopDomainRow(), lytDet.TablePlaceholder.EndCol + lytDet.GetTopDomainRow()];
                    System.Collections.Generic.List<string> tags = CommonData.GetListValues(rngDomain, true);

                    for (int cntTag = 0; cntTag < tags.Count; cntTag++)
                    {
                        string tag = tags[cntTag];
                        // All entries sharing the tag are kept so the dates below can choose
                        // between them.
                        System.Collections.Generic.List<TableCellData> tblCellData = allValues.FindAll(p => p.Tag == tag);
                        System.Collections.Generic.List<Placeholder> topPlaceHolders = lytDet.TopPlaceholders();
                        Placeholder stPHolder = topPlaceHolders.Find(delegate (Placeholder p) { return p.PlaceholderId == "#STDT#"; });
                        Placeholder enPHolder = lytDet.TopPlaceholders().Find(delegate (Placeholder p) { return p.PlaceholderId == "#ENDT#"; });
                        TableCellData tCellData = null;

                        // Dates are used only when both placeholders exist, and both are read from
                        // the start-date placeholder's column shifted by cntTag. Without them, the
                        // first entry with the tag is used.
                        if (stPHolder != null && enPHolder != null)
                        {
                            string startDate = Convert.ToString(ws.Range[(stPHolder.StartCol.Asc() + cntTag).Chr() + stPHolder.StartRow].Value2);
                            string endDate = Convert.ToString(ws.Range[(stPHolder.StartCol.Asc() + cntTag).Chr() + enPHolder.EndRow].Value2);
                            // This is a text comparison against the values saved as strings. If no
                            // saved entry matches both dates, tCellData stays null and the column
                            // is blanked below.
                            tCellData = tblCellData.Find(p => p.StartDate == startDate && p.EndDate == endDate);
                        }
                        else
                        {
                            tCellData = tblCellData.Find(p => p.Tag == tag);
                        }

                        Placeholder pHolder = topPlaceHolders.Find(delegate (Placeholder p) { return p.PlaceholderId == "#DIMUSRLBL#"; });

                        if (tCellData != null)
                        {
                            if (pHolder != null)
                            {
                                ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + cntTag).Chr() + pHolder.StartRow].Value2 = tCellData.DomUsrLbl;
                            }

                            Range rngCellData = ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + cntTag).Chr() + lytDet.TablePlaceholder.StartRow, (lytDet.TablePlaceholder.StartCol.Asc() + cntTag).Chr() + lytDet.TablePlaceholder.EndRow];
                            CommonData.SetAllValues(rngCellData, tCellData.Data, isHorizontal);

                            // Footnotes are matched by the primary tag now in the left primary
                            // column of each row, so each one lands beside the same primary item
                            // it was saved with.
                            for (var localRow = lytDet.TablePlaceholder.StartRow; localRow <= lytDet.TablePlaceholder.EndRow; localRow++)
                            {
                                Range rngFootnote = ws.Range[lytDet.GetLeftPrimaryCol() + localRow];
                                string prmTag = Convert.ToString(rngFootnote.Value2);
                                System.Collections.Generic.List<FootNoteInfo> fnInfo = tCellData.fnInfo.FindAll(p => p.prmTag == prmTag);

                                if (fnInfo != null)
                                {
                                    FootNoteInfo fnActualInfo = fnInfo.Find(p => p.prmTag == prmTag);

                                    if (fnActualInfo != null)
                                    {
                                        FootNotesBL footNotesBL = new FootNotesBL(true);
                                        footNotesBL.SetFootNote(ws, fnActualInfo.fn, localRow, (lytDet.TablePlaceholder.StartCol.Asc() + cntTag).Chr());
                                        footNotesBL = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (pHolder != null)
                            {
                                ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + cntTag).Chr() + pHolder.StartRow].Value2 = string.Empty;
                            }

                            Range rngCellData = ws.Range[(lytDet.TablePlaceholder.StartCol.Asc() + cntTag).Chr() + lytDet.TablePlaceholder.StartRow, (lytDet.TablePlaceholder.StartCol.Asc() + cntTag).Chr() + lytDet.TablePlaceholder.EndRow];
                            // Blank column: an N-by-1 object array with 1-based bounds sized to
                            // the table height, e.g. 5 by 1 for rows 5 to 9.
                            Array emptyData = Array.CreateInstance(typeof(object), new int[] { rngCellData.Rows.Count, 1 }, new int[] { 1, 1 });
                            CommonData.SetAllValues(rngCellData, emptyData, isHorizontal);
                        }
                    }
                }

                // Runs once, after every row or column has been written and only when a snapshot
                // exists, so labels are reloaded against the restored table.
                UserLabelsBL userLabelBL = new UserLabelsBL();
                userLabelBL.ReloadUserLabel(ws, lytDet, isHorizontal);
            }
        }
    }
}
