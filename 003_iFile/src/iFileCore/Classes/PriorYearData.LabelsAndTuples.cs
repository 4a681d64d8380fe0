/*
 * Fills an Excel worksheet with labels and serial notes taken from the taxonomy and prior-year
 * data, and writes tuple facts into tuple table rows. SetElementUserLabelAndSerialNo walks the
 * sheet's root, non-tuple layouts and finds the primary and domain elements of each table. It
 * writes their standard labels and matched serial notes into dedicated placeholder cells, or
 * collects them for back-end storage, which can cause the layout list to be reloaded mid-loop.
 * FillTupleInstance loads the relation row into relList and resets tplRow, and
 * FillTupleInstanceRec relies on both fields when it places each fact. isDateMatchTuple keeps only
 * facts of the current reporting period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;

namespace iFile.iFileCore.Classes
{
    internal partial class PriorYearData
    {
        /// <summary>
        /// For each table it supplies a standard label to every primary and domain element that has
        /// no user label yet. On import it also supplies the serial note matched from serialXmlDoc
        /// to elements that have no note. Cells already filled on the sheet are never overwritten.
        /// </summary>
        private void SetElementUserLabelAndSerialNo(Worksheet ws, ImportPriorYearArgs args)
        {
            UserLabelsBL userLblBL = new UserLabelsBL();
            UserLabels usrLbs = new UserLabels();
            SerialNotes srNote = new SerialNotes();
            string slctdSheet = ws.Name;
            // The sheet details carry both the extended link used to read serial notes and the
            // list of layouts processed below.
            SheetDetails details = shtBl.GetSheetDetails(ws.Name, true, true);
            List<PrimaryElement> contextNote;
            // Serial notes are read only for a prior-year import; otherwise the empty list makes
            // every note-matching loop below do nothing.
            if (ImportPriorYear || args.flagImportPrior)
                contextNote = srNoteBl.ReadSerialToNote(serialXmlDoc, details.ExtendedLink);
            else
                contextNote = new List<PrimaryElement>();
            List<LayoutDetails> lyts = details.Layouts;
            // Reverse works in place on the list held by details, so layouts are visited in the
            // opposite order to the stored one.
            lyts.Reverse();
            for (int k = 0; k < lyts.Count; k++)
            {
                List<PrimaryElement> lstPriLbs = new List<PrimaryElement>();
                List<DomainElement> lstDomLbs = new List<DomainElement>();
                List<PrimaryElement> lstSerialToNotes = new List<PrimaryElement>();
                Dictionary<string, List<DomainElement>> dictDomScrbBl = new Dictionary<string, List<DomainElement>>();
                LayoutDetails lyt = lyts[k];
                // These three lookups capture the domain labels, primary labels and serial notes
                // already on the sheet for this layout. Each element found in them is skipped, so
                // a repeat run keeps what the user typed.
                dictDomScrbBl = usrLbs.GetLytUserDefDomLabel(ws, lyt);
                List<PrimaryElement> userLbsPrim = usrLbs.GetLytUserDefPrimLabel(ws, lyt);
                List<PrimaryElement> scBLs = srNote.GetLytSerialToNotes(ws, lyt);
                // Tuple layouts and non-root layouts still have their existing labels read above,
                // but get nothing written.
                if (!lyt.isTupleLayout())
                {
                    if (lyt.IsRoot)
                    {
                        // Find returns null for a tag the layout lacks; a null label, note or
                        // domain placeholder switches that kind of value from cell writing to list
                        // collection.
                        Placeholder pchPriMem = lyt.Placeholders.Find(x => x.Tag == "mem" || x.Tag == "tuple");
                        Placeholder pchPreferredLbBl = lyt.Placeholders.Find(x => x.Tag == "pri-lb-bl");
                        Placeholder pchScrptdBl = lyt.Placeholders.Find(x => x.Tag == "ser-scr-bl");
                        Placeholder pchDomBl = lyt.Placeholders.Find(x => x.Tag == "dom-mem-bl");
                        // Vertical means primary elements run down the rows while dimension
                        // domains sit across the top row of the table.
                        if (lyt.IsPlaceholderVertical(pchPriMem))
                        {
                            for (int colAscii = lyt.TablePlaceholder.StartCol.Asc(); colAscii <= lyt.TablePlaceholder.EndCol.Asc(); colAscii++)
                            {
                                // Each table column is asked for the domains of the top dimension
                                // header above StartRow; null means the column has none.
                                List<DomainElement> domForCel = GetPlaceholderValue.GetTopDimensionDomainForCell(colAscii.Chr(), lyt.TablePlaceholder.StartRow, ref ws, ref lyt);
                                if (domForCel != null)
                                {
                                    foreach (DomainElement dmEle in domForCel)
                                    {
                                        // Only the standard label role is used as the label text;
                                        // an empty label leaves the domain untouched.
                                        string usrLbl = ImpLblLinkBase.GetLabelValue(dmEle.DomHref, "http://www.xbrl.org/2003/role/label");
                                        if (!string.IsNullOrEmpty(usrLbl))
                                        {
                                            bool adddomsc = false;
                                            // adddomsc turns true when the sheet already holds a
                                            // user label for this domain under the same dimension,
                                            // which blocks a second one.
                                            foreach (var it in dictDomScrbBl)
                                            {
                                                if (it.Key == dmEle.DimHref)
                                                {
                                                    if (it.Value.Find(x => x.DomHref == dmEle.DomHref) != null)
                                                        adddomsc = true;
                                                }
                                            }
                                            if (!adddomsc)
                                            {
                                                // With a domain label placeholder the label is
                                                // written straight to the sheet; without one it is
                                                // queued in lstDomLbs for back-end storage after the
                                                // layout is scanned.
                                                if (pchDomBl != null)
                                                    userLblBL.SetUserLabel(ws, lyt, dmEle.DomHref, usrLbl, pchDomBl);
                                                else
                                                {
                                                    dmEle.UserLabel = usrLbl;
                                                    lstDomLbs.Add(dmEle);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //get primary elements for each row in loop and generate User label
                            for (int rwIndex = lyt.TablePlaceholder.StartRow; rwIndex <= lyt.TablePlaceholder.EndRow; rwIndex++)
                            {
                                PrimaryElement prmEle = null;
                                // Hidden rows are skipped, so elements on collapsed rows get
                                // neither a label nor a note.
                                if (ws.get_Range(lyt.TablePlaceholder.StartCol + rwIndex, System.Type.Missing).EntireRow.Hidden)
                                    continue;
                                prmEle = GetPlaceholderValue.GetPrimaryElementForCell(lyt.TablePlaceholder.StartCol, rwIndex, ref ws, ref lyt, pchPriMem, true);
                                if (prmEle != null)
                                {
                                    string usrLbl = ImpLblLinkBase.GetLabelValue(prmEle);
                                    if (!string.IsNullOrEmpty(usrLbl))
                                    {
                                        // ElHref equality is the test for an existing user label;
                                        // a match leaves the row as it is.
                                        if (userLbsPrim.Find(x => x.ElHref == prmEle.ElHref) == null)
                                        {
                                            // The label goes into the placeholder's column on the
                                            // same row as the element.
                                            if (pchPreferredLbBl != null)
                                                ws.get_Range(pchPreferredLbBl.StartCol + rwIndex, System.Type.Missing).Value2 = usrLbl;
                                            else
                                            {
                                                prmEle.UserLabel = usrLbl;
                                                lstPriLbs.Add(prmEle);
                                            }
                                        }
                                    }
                                    // contxmLbl is set once per row and is not cleared between
                                    // notes of the same row.
                                    string contxmLbl = string.Empty;
                                    if (contextNote != null)
                                    {
                                        foreach (var item in contextNote)
                                        {
                                            // Notes are matched by element id alone, so an id
                                            // appearing under several hrefs still matches.
                                            if (item.ElHref.ElementId() == prmEle.ElHref.ElementId())
                                            {
                                                // With equal roles the note is taken as is.
                                                // Otherwise the taxonomy label under the note's role
                                                // is compared with the text the element shows, so a
                                                // note recorded under another role still attaches
                                                // when both texts agree.
                                                if (item.LabelRole == prmEle.LabelRole)
                                                {
                                                    contxmLbl = Convert.ToString(item.SerialNote);
                                                }
                                                else
                                                {
                                                    string lblVal = txm.GetLabelValue(item.ElHref, item.LabelRole);
                                                    if (lblVal == prmEle.LabelValue)
                                                    {
                                                        contxmLbl = Convert.ToString(item.SerialNote);
                                                    }
                                                }
                                                if (!string.IsNullOrEmpty(contxmLbl))
                                                {
                                                    // A note already on the sheet for the same element
                                                    // and domain combination is kept, and the scan goes
                                                    // on to the next note.
                                                    if (scBLs.Find(x => x.ElHref == prmEle.ElHref && x.DomElHref == prmEle.DomElHref) == null)
                                                    {
                                                        if (pchScrptdBl != null)
                                                            ws.get_Range(pchScrptdBl.StartCol + rwIndex, System.Type.Missing).Value2 = contxmLbl;
                                                        else
                                                        {
                                                            prmEle.SerialNote = contxmLbl;
                                                            lstSerialToNotes.Add(prmEle);
                                                        }
                                                        // Only the first note written for a row counts; the
                                                        // loop stops there.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Horizontal layouts place primary elements across the columns of
                            // StartRow. Labels and notes then go into the placeholder's row in the
                            // same column, instead of the same row.
                            for (int rowAscii = lyt.TablePlaceholder.StartCol.Asc(); rowAscii <= lyt.TablePlaceholder.EndCol.Asc(); rowAscii++)
                            {
                                PrimaryElement prmEle = GetPlaceholderValue.GetPrimaryElementForCell(rowAscii.Chr(), lyt.TablePlaceholder.StartRow, ref ws, ref lyt, pchPriMem, true);
                                if (prmEle != null)
                                {
                                    string usrLbl = ImpLblLinkBase.GetLabelValue(prmEle);
                                    if (!string.IsNullOrEmpty(usrLbl))
                                    {
                                        if (userLbsPrim.Find(x => x.ElHref == prmEle.ElHref) == null)
                                        {
                                            if (pchPreferredLbBl != null)
                                                ws.get_Range(rowAscii.Chr() + pchPreferredLbBl.StartRow, System.Type.Missing).Value2 = usrLbl;
                                            else
                                            {
                                                prmEle.UserLabel = usrLbl;
                                                lstPriLbs.Add(prmEle);
                                            }
                                        }
                                    }
                                    string contxmLbl = string.Empty;
                                    if (contextNote != null)
                                    {
                                        foreach (var item in contextNote)
                                        {
                                            if (item.ElHref.ElementId() == prmEle.ElHref.ElementId())
                                            {
                                                if (item.LabelRole == prmEle.LabelRole)
                                                {
                                                    contxmLbl = Convert.ToString(item.SerialNote);
                                                }
                                                else
                                                {
                                                    string lblVal = txm.GetLabelValue(item.ElHref, item.LabelRole);
                                                    if (lblVal == prmEle.LabelValue)
                                                    {
                                                        contxmLbl = Convert.ToString(item.SerialNote);
                                                    }
                                                }
                                                if (!string.IsNullOrEmpty(contxmLbl))
                                                {
                                                    if (scBLs.Find(x => x.ElHref == prmEle.ElHref && x.DomElHref == prmEle.DomElHref) == null)
                                                    {
                                                        if (pchScrptdBl != null)
                                                            ws.get_Range(rowAscii.Chr() + pchScrptdBl.StartRow, System.Type.Missing).Value2 = contxmLbl;
                                                        else
                                                        {
                                                            prmEle.SerialNote = contxmLbl;
                                                            lstSerialToNotes.Add(prmEle);
                                                        }
                                                    }
                                                    // Here the scan stops at the first non-empty match,
                                                    // whether or not it was written.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Left dimension domains are read per visible row and take the same
                            // duplicate check and write-or-queue choice as the top dimension
                            // above.
                            for (int rwIndex = lyt.TablePlaceholder.StartRow; rwIndex <= lyt.TablePlaceholder.EndRow; rwIndex++)
                            {
                                if (Convert.ToBoolean(ws.get_Range(lyt.TablePlaceholder.StartCol + rwIndex, System.Type.Missing).EntireRow.Hidden) == true)
                                    continue;
                                List<DomainElement> domForCel = GetPlaceholderValue.GetLftDimenstionDomainForCell(lyt.TablePlaceholder.StartCol, rwIndex, ref ws, ref lyt);
                                if (domForCel != null)
                                {
                                    foreach (DomainElement dmEle in domForCel)
                                    {
                                        string usrLbl = ImpLblLinkBase.GetLabelValue(dmEle.DomHref, "http://www.xbrl.org/2003/role/label");
                                        if (!string.IsNullOrEmpty(usrLbl))
                                        {
                                            bool adddomsc = false;
                                            foreach (var it in dictDomScrbBl)
                                            {
                                                if (it.Key == dmEle.DimHref)
                                                {
                                                    if (it.Value.Find(x => x.DomHref == dmEle.DomHref) != null)
                                                        adddomsc = true;
                                                }
                                            }
                                            if (!adddomsc)
                                            {
                                                if (pchDomBl != null)
                                                    userLblBL.SetUserLabel(ws, lyt, dmEle.DomHref, usrLbl, pchDomBl);
                                                else
                                                {
                                                    dmEle.UserLabel = usrLbl;
                                                    lstDomLbs.Add(dmEle);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Each list is filled only when its own placeholder is missing, so this
                        // block runs whenever either list could hold entries.
                        if (pchPreferredLbBl == null || pchDomBl == null)
                        {
                            if (lstPriLbs.Count > 0 || lstDomLbs.Count > 0)
                            {
                                // Queued labels are stored in the back end. If ShowUserLabel then
                                // reports a change to the sheet, the layouts are read again and
                                // reversed as before. Index k then carries on through the reloaded
                                // list.
                                usrLbs.SetUserLabelsInBackEnd(ws, lyt, lstPriLbs, lstDomLbs);
                                UserLabelsBL loadUserLab = new UserLabelsBL();
                                if (loadUserLab.ShowUserLabel(ws, false))
                                {
                                    var lyts2 = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
                                    if (lyts2 != null)
                                    {
                                        lyts2.Reverse();
                                        lyts = lyts2;
                                    }
                                }
                            }
                        }
                        // Queued serial notes get the same treatment: stored in the back end, then
                        // layouts reloaded when ShowSerialToNote reports a change.
                        if (pchScrptdBl == null)
                        {
                            if (lstSerialToNotes.Count > 0)
                            {
                                srNote.SetSerialNoteInBackEnd(ws, lyt, lstSerialToNotes);
                                SerialToNotesBL loadSerBl = new SerialToNotesBL();
                                if (loadSerBl.ShowSerialToNote(ws, false))
                                {
                                    var lyts2 = lytBl.GetLayoutDetailsFromSheet(ws.Name, true);
                                    if (lyts2 != null)
                                    {
                                        lyts2.Reverse();
                                        lyts = lyts2;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes every top-level tuple instance of insData.TplTnst into consecutive rows, starting
        /// at the table's first row.
        /// </summary>
        private void FillTupleInstance(Worksheet ws, LayoutDetails lyt)
        {
            // relList is appended left to right, so FillTupleInstanceRec can turn an entry's index
            // into a column offset from StartCol.
            for (int i = lyt.TablePlaceholder.StartCol.Asc(); i <= lyt.TablePlaceholder.EndCol.Asc(); i++)
            {
                string s = Convert.ToString(ws.get_Range(i.Chr() + lyt.GetTupleRelationRow(), System.Type.Missing).Value2);
                relList.Add(s);
            }
            // tplRow is shared with FillTupleInstanceRec and names the sheet row that nested calls
            // write into.
            tplRow = lyt.TablePlaceholder.StartRow;
            foreach (TupleInstance sInst in insData.TplTnst)
            {
                StringBuilder Rel = new StringBuilder();
                // Each top-level tuple starts with an empty path builder.
                FillTupleInstanceRec(ws, lyt, sInst, Rel);
                // Only top-level tuples advance the row, so nested tuples share their parent's
                // row.
                tplRow += 1;
            }
        }

        /// <summary>
        /// Writes the facts of a tuple instance (and of its nested tuples) into row tplRow, each in the column whose
        /// relation is the tuple path down to its element, ':'-joined as the relation row holds it; only facts of the
        /// current period are written.
        /// </summary>
        private void FillTupleInstanceRec(Worksheet ws, LayoutDetails lyt, TupleInstance tupleIns, StringBuilder tupleRel)
        {
            // The separator goes only between parts. The first call gives the path "t1", and a
            // nested tuple t2 extends a copy of it to "t1:t2".
            tupleRel.Append(tupleRel.Length == 0 ? "" : ":").Append(tupleIns.ElementHref);
            foreach (InstanceElement ie in tupleIns.ChildElements)
            {
                // Suppose StartCol is B and the relation row holds "t1:e1", "t1:e2" and
                // "t1:t2:e3". Then "t1:e2" is found at index 1 and is written to column C. -1
                // means no column holds this path.
                int col = relList.IndexOf(tupleRel + ":" + ie.ElementHref);
                InstanceContext insCntx = insData.insCtxs.Find(c => c.Id == ie.contextRef);
                // Facts with no table column, an unknown context or a context outside the current
                // period are skipped; prmTag is null, so instants must fall on the period end.
                if (col < 0 || insCntx == null || !isDateMatchTuple(ws, lyt, insCntx, null))
                    continue;
                LayoutCellProperties lytcellp = new LayoutCellProperties();
                lytcellp.ColName = (lyt.TablePlaceholder.StartCol.Asc() + col).Chr();
                lytcellp.RowNo = tplRow;
                // SetElementValues takes the target cell from lytcellp, built from the column
                // offset and the shared tplRow.
                SetElementValues(ws, lyt, ie, null, lytcellp);
            }
            foreach (TupleInstance childTuple in tupleIns.ChildTuples)
            {
                // Each child receives a copy of the path, so its additions do not leak into the
                // paths of its siblings.
                FillTupleInstanceRec(ws, lyt, childTuple, new StringBuilder(tupleRel.ToString()));
            }
        }

        /// <summary>
        /// Tests whether a context belongs to the current global period. prmTag decides which
        /// instant date counts: the opening date for period-start labels, the closing date
        /// otherwise.
        /// </summary>
        private bool isDateMatchTuple(Worksheet ws, LayoutDetails lyt, InstanceContext insCntx, string prmTag)
        {
            DateTime globStartDt = GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime globEndDt = GetPlaceholderValue.GlobalCurrentEndDate();
            bool retVal = false;
            if (insCntx.IsInstant)
            {
                // An instant tagged with the period start label role is an opening balance and
                // must fall on the day before the current start. For example, a period starting on
                // day S needs an instant dated S minus one day.
                if (prmTag != null && prmTag.Contains("@http://www.xbrl.org/2003/role/periodStartLabel"))
                {
                    if (insCntx.InstanceDate == globStartDt.AddDays(-1))
                        retVal = true;
                }
                else
                {
                    // All other instants must equal the current end date exactly, time included,
                    // since DateTime equality compares ticks.
                    if (insCntx.InstanceDate == globEndDt)
                        retVal = true;
                }
            }
            else
            {
                // Duration contexts match only when both ends equal the current period exactly; an
                // overlapping or partial period returns false.
                if (insCntx.PeriodStartDate == globStartDt && insCntx.PeriodEndDate == globEndDt)
                    retVal = true;
            }
            return retVal;
        }

    }
}
