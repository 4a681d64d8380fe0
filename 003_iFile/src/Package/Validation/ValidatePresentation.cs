/*
 * Checks each active template sheet of the open workbook against the presentation arcs of the
 * taxonomy role the sheet is bound to, and shows all findings in one ErrorWindow.
 * DoPresenationValidation unprotects and unlocks the workbook. For every layout it then reads the
 * primary element tags and labels, the domain placeholder tags, and the domain tag strings along
 * the top domain row and the left domain column, checking each href against the schema and against
 * the presentation. Every arc that a template entry matches is flagged in a per-sheet array shared
 * with ValidateDimTagString, and arcs left unflagged are reported afterwards as missing from the
 * template. The workbook is relocked and protected at the end, even after an exception has been
 * shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TaxonomyLoader;
using iFile.Classes;

using Ex = Microsoft.Office.Interop.Excel;
using Tv = TaxonomyLoader;
using System.Text.RegularExpressions;
using Placeholder = iFile.iFileCore.Classes.Placeholder;

namespace iFile.Package.Validation
{
    /// <summary>
    /// Compares template sheets with taxonomy presentation arcs; it holds no state besides the
    /// taxonomy lookup object.
    /// </summary>
    class ValidatePresentation
    {
        /// <summary>
        /// Single taxonomy accessor used for every schema lookup and arc list in both methods.
        /// </summary>
        private TaxonomyManaging txm = new TaxonomyManaging();
        public void DoPresenationValidation()
        {
            // All messages from every sheet are appended here, each followed by a blank line, and
            // shown together once the loop ends.
            string ErrString = "";
            
            // Unprotecting and unlocking come before the try block, so the matching lock and
            // protect calls after the catch undo them whether or not validation throws.
            Startup s = new Startup();
            Startup.UnProtect();
            s.UnlockAllSheets("");

            try {

                SheetEditorBL sedBL = new SheetEditorBL();
                
                foreach (Ex.Worksheet ws in CommonData._WORKBOOK.Sheets) {
                    // Skip sheet if it is a package sheet
                    if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper())) {
                        continue;
                    }

                    // Locked package sheets are skipped first; after that, only sheets recognised
                    // as iFile sheets are examined.
                    if (!SheetEditorBL.IsiFileSheet(ws.Name))
                        continue;
                    // The sheet is made visible before ws.Select below, because Excel cannot
                    // select a hidden sheet.
                    ws.Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible;
                    
                    
                    SheetDetails sd = sedBL.GetSheetDetails(ws.Name,true,true);
                    // Inactive sheets are left unvalidated, although the step above has already
                    // made them visible.
                    if (!sd.IsActive) {
                        continue;
                    }
                    string extLink = sd.ExtendedLink;
                    // Passed by ref to GetHycDimensionForDomainPlaceholder, which may replace it;
                    // its Name is then used in the domain tag messages, while other messages keep
                    // using ws.Name.
                    Ex.Worksheet curWs = ws;
                    // Make sheet selected to extract data
                    ws.Select();

                    // get taxonomy details
                    List<Tv.PresentationArc> pracs = txm.GetFlatPresentationArcs(extLink,true,true);
                    // Without arcs there is nothing to compare, so the whole sheet is skipped
                    // after a single message.
                    if (pracs == null) {
                        ErrString += "NO presentationarc found for " + extLink
                            + Environment.NewLine + Environment.NewLine;
                        continue;
                    }
                    // One flag per arc, in the same order as pracs. Primary matches, domain tags
                    // and layout abstracts set the flags; any arc still false after all layouts is
                    // reported as absent from the template.
                    bool[] foundIdxs = new bool[pracs.Count];

                    // Laydet an Layout an place holder
                    foreach (LayoutDetails ld in sd.Layouts) {
                        int topPrimRow = ld.GetTopPrimaryRow();
                        string leftPrimCol = ld.GetLeftPrimaryCol();
                        int topDomRow = ld.GetTopDomainRow();
                        string leftDomCol = ld.GetLeftDomainCol();

                        foreach (Placeholder ph in ld.Placeholders) {
                            bool isHor = ld.IsPlaceholderHorizontal(ph);
                            
                            // Primary tags are read from the layout's top primary row when the
                            // placeholder runs horizontally, or from its left primary column when
                            // it runs vertically, spanning the placeholder's start to end column
                            // or row.
                            if (ph.PlaceholderId == "#PRIM#") { // placeholder is Primary Placeholder
                                Ex.Range PlaceholderRng=null;
                                if (isHor) {
                                    PlaceholderRng = ws.get_Range(ph.StartCol + topPrimRow.ToString(),
                                        ph.EndCol + topPrimRow.ToString());   
                                }else{
                                    PlaceholderRng = ws.get_Range(leftPrimCol + ph.StartRow.ToString(),
                                        leftPrimCol + ph.EndRow.ToString());
                                }
                                List<string> primTags = CommonData.GetListValues(PlaceholderRng, isHor);                                
                                List<PrimaryElement> primElms = new List<PrimaryElement>();
                                // The j-th tag maps to the j-th cell of the placeholder itself.
                                // For example, a horizontal placeholder starting at C5 gives j = 2
                                // the cell E5, and a vertical one gives C7; the label value is
                                // read from that cell, not from the tag row.
                                for (int j = 0; j < primTags.Count; j++) {
                                    string primTag = primTags[j];
                                    PrimaryElement primElm = new PrimaryElement();
                                    //set the primary element details
                                    if (primTag != null && primTag!="") {
                                        primElm.SetElHrfLabRol(primTag);
                                    }else{
                                        // An empty tag gets an empty href, which also stops the
                                        // label read below, so LabelValue keeps its default.
                                        primElm.ElHref = "";
                                    }
                                    //set the Cell position
                                    if (isHor) {
                                        primElm.Row = ph.StartRow;
                                        primElm.Column = (ph.StartCol.Asc() + j).Chr();
                                    } else {
                                        primElm.Row = ph.StartRow + j;
                                        primElm.Column = ph.StartCol;
                                    }
                                    //set the label value of the priamry element from spreadsheet
                                    if (primElm.ElHref != "") {
                                        // Convert.ToString turns an empty cell (null Value2) into
                                        // an empty string, which then has to equal the arc's
                                        // DisplayLabel to match.
                                        primElm.LabelValue = Convert.ToString((object)ws.get_Range(primElm.Column + primElm.Row.ToString()).Value2);
                                    }
                                    primElms.Add(primElm);
                                }

                                foreach (PrimaryElement primElm in primElms) {
                                    // does xds have the primary elem
                                    Tv.XsdElement xsdElm = txm.GetElementDetailByHref(primElm.ElHref);
                                    if (xsdElm == null) {
                                        ErrString += "XSD ERR: Primary Element not found in schema, sheet: ["
                                            + ws.Name + ":" + primElm.Column + primElm.Row + "]" + Environment.NewLine + Environment.NewLine;
                                        continue;
                                    }
                                    
                                    // Get the Primary element index
                                    bool isPrimFound = false;
                                    // A match needs the href, the preferred label role and the
                                    // displayed label all to agree. The first matching arc is
                                    // flagged and the search stops, so a second arc with identical
                                    // values is not flagged by this element.
                                    for (int i = 0; i < pracs.Count; i++) {
                                        if(pracs[i].ToHref == primElm.ElHref
                                            && pracs[i].PreferredLabel == primElm.LabelRole
                                            && pracs[i].DisplayLabel == primElm.LabelValue) { 
                                            foundIdxs[i] = true;
                                            isPrimFound = true;
                                            break;
                                        }
                                    }
                                    if (!isPrimFound) {
                                        ErrString += "PRES ERR: Primary Element " + primElm.ElHref + " not found in presentation, sheet: ["
                                            + ws.Name + ":" + primElm.Column + primElm.Row + "]" + Environment.NewLine + Environment.NewLine;
                                        continue;
                                    }
                                }
                            }
                            // The placeholder's tag holds hypercube and dimension hrefs joined by
                            // DomainElement.S_HycDimDom; part 0 is the hypercube and part 1 the
                            // dimension.
                            if (ph.PlaceholderId == "#DOM#") {
                                //special case for domain hypercube placeholder                               
                                // in this case placeholder.startCol is parent HYC and startRow is parent DIM
                                string tag = ld.GetHycDimensionForDomainPlaceholder(ph, ref curWs);
                                string[] parts = Regex.Split(tag, DomainElement.S_HycDimDom);

                                // check for the hypercube within that
                                if (txm.GetElementDetailByHref(parts[0])==null) {
                                    ErrString += "XSDERR: Hypercube " + parts[0] 
                                        + " not found in schema, sheet [" + ws.Name
                                        + ":" + ph.StartCol + ph.StartRow 
                                        + Environment.NewLine + Environment.NewLine;
                                    // Moving to the next placeholder here means the dimension is
                                    // not checked when the hypercube is missing. Neither part is
                                    // looked up in the presentation, so no arc is flagged by this
                                    // branch.
                                    continue;
                                }
                                // check for the dimension within that
                                if (txm.GetElementDetailByHref(parts[1])==null) {
                                    ErrString += "XSDERR: Dimension " + parts[1]
                                        + " not found in schema, sheet [" + ws.Name
                                        + ":" + ph.StartCol + ph.StartRow 
                                        + Environment.NewLine + Environment.NewLine;
                                    continue;
                                }
                            }
                        }

                        // Retrieving hc and dim identification and domain tag strings in horizontal and vertical format
                        Ex.Range dmRngHor = ws.get_Range(ld.TablePlaceholder.StartCol+topDomRow,
                             ld.TablePlaceholder.EndCol+topDomRow);
                        // Both calls flag the arcs they match in the shared foundIdxs array and
                        // return their own messages for appending.
                        ErrString += ValidateDimTagString(dmRngHor, true, ld, curWs, ref foundIdxs, pracs);
                        
                        Ex.Range dmRngVer = ws.get_Range(leftDomCol + ld.TablePlaceholder.StartRow.ToString(),
                             leftDomCol + ld.TablePlaceholder.EndRow.ToString());
                        ErrString += ValidateDimTagString(dmRngVer, false, ld, curWs, ref foundIdxs, pracs);
                        
                        // Handle Abstract elements
                        string[] abss = Regex.Split(ld.LayoutAbsPrHref, "::");
                        foreach (string abs in abss) {
                            // Check the abstract details
                            if (txm.GetElementDetailByHref(abs)==null) {
                                ErrString += "XSDERR: Layout Abstract Element " + abs
                                        + " not found in schema, sheet [" + ws.Name
                                        + ":" + ld.StartCol + ld.StartRow
                                        + Environment.NewLine + Environment.NewLine;
                                continue;  
                            }
                            // check the abstract in pres
                            for (int i = 0; i < pracs.Count; i++) {
                                if(pracs[i].ToHref == abs) { 
                                    foundIdxs[i] = true;
                                    break;
                                }
                            }
                        }                                            
                    }
                    // check indexes missing
                    for (int i = 0; i < foundIdxs.Length; i++) {
                        // Unflagged arcs are reported only in two cases: concrete (non-abstract)
                        // items, and domain members typed domainItemType. Other unflagged arcs
                        // pass silently.
                        if(!foundIdxs[i]){ 
                            Tv.XsdElement xsdElm = txm.GetElementDetailByHref(pracs[i].ToHref);
                            
                            if (xsdElm.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item" && !xsdElm.IsAbstract) {
                                ErrString += "TMPLERR: PrimaryElement " + pracs[i].ToHref
                                    + " , index " + i + " not found in template, sheet [" + ws.Name
                                    + ":D5]"
                                    + Environment.NewLine + Environment.NewLine;
                            }
                            // A domain member whose preceding arc in the flat list is a dimension
                            // item (for example the domain head listed directly under its
                            // dimension) is tolerated. Any other unflagged domain member is
                            // reported.
                            if (xsdElm.SubstitutionGroup == "http://www.xbrl.org/2003/instance:item"
                                && xsdElm.Type == "http://www.xbrl.org/dtr/type/non-numeric:domainItemType") {
                                Tv.XsdElement xsdParElm = txm.GetElementDetailByHref(pracs[i-1].ToHref);
                                if (xsdParElm.SubstitutionGroup != "http://xbrl.org/2005/xbrldt:dimensionItem") {
                                    ErrString += "TMPLERR: DomainElement " + pracs[i].ToHref
                                        + " , index " + i + " not found in template, sheet [" + ws.Name
                                        + ":D5]"
                                        + Environment.NewLine + Environment.NewLine;
                                }
                                
                            }
                        }
                    }
                    
                }
                // The window is shown even when no error was collected, in which case it receives
                // an empty string.
                ErrorWindow eW = new ErrorWindow(ErrString);
                eW.Show();

            } catch (Exception e) {
                MessageBox.Show(e.ToString());
            }

            // Runs after the catch block, so the sheets are relocked and the workbook reprotected
            // even when validation stopped on an exception.
            s.LockAllSheets("");
            Startup.Protect();
        }

        /// <summary>
        /// Reads one tag per cell of the range and splits each tag into DomainElements. For every
        /// non-empty element, it checks the hypercube, dimension and domain hrefs in the schema and
        /// in the presentation, flagging matched arcs in foundIdxs, and returns the messages it
        /// built.
        /// </summary>
        private string ValidateDimTagString(Ex.Range dmRngHor, bool isPlcHor, LayoutDetails lytdet, Ex.Worksheet curWs
            , ref bool[] foundIdxs, List<Tv.PresentationArc> pracs) {
            string ErrString = "";
            List<string> dmTags = CommonData.GetListValues(dmRngHor, isPlcHor);
            for (int j = 0; j < dmTags.Count; j++) {
                // Check the hypercube,dimension in XSD..
                List<DomainElement> domElms = DomainElement.GetDomainList(dmTags[j]);

                foreach (DomainElement domElm in domElms) {
                    if (domElm.IsDomainElementEmpty())
                        continue;
                    // The three schema checks run independently, so one message can name every
                    // missing part, concatenated before the shared suffix.
                    string errpart1 = "";
                    if (txm.GetElementDetailByHref(domElm.HycHref)==null) {
                        errpart1 += "XSDERR: Hypercube " + domElm.HycHref;
                    }
                    if (txm.GetElementDetailByHref(domElm.DimHref) == null) {
                        errpart1 += "XSDERR: Dimension " + domElm.DimHref;
                    }
                    if (txm.GetElementDetailByHref(domElm.DomHref) == null) {
                        errpart1 += "XSDERR: Domain " + domElm.DomHref;
                    }
                    if (errpart1 != "") {
                        // The reported cell is offset from the table placeholder's start by j,
                        // across columns when horizontal and down rows when vertical. For example,
                        // with a start of D10 and j = 1, this gives E10 or D11.
                        if (isPlcHor)
                            ErrString += errpart1
                                + " not found in schema, sheet [" + curWs.Name
                                + ":" + (lytdet.TablePlaceholder.StartCol.Asc() + j).Chr()
                                + lytdet.TablePlaceholder.StartRow + "]"
                                + Environment.NewLine + Environment.NewLine;
                       else
                            ErrString += errpart1
                                + " not found in schema, sheet [" + curWs.Name
                                + ":" + lytdet.TablePlaceholder.StartCol
                                + (lytdet.TablePlaceholder.StartRow + j) + "]"
                                + Environment.NewLine + Environment.NewLine;
                    }

                    // If any the elemnt href is not found in presentation
                    bool isCurDomFound = false;
                    bool isCurDimFound = false;
                    bool isCurHycFound = false;
                    // Unlike the primary search, every arc with a matching href is flagged until
                    // all three parts have been seen. After that point, later arcs with the same
                    // hrefs stay unflagged.
                    for (int i = 0; i < pracs.Count; i++) {
                        if (domElm.DomHref == pracs[i].ToHref) {
                            foundIdxs[i] = true;
                            isCurDomFound = true;
                        }
                        if (domElm.DimHref == pracs[i].ToHref) {
                            foundIdxs[i] = true;
                            isCurDimFound = true;
                        }
                        if (domElm.HycHref == pracs[i].ToHref) {
                            foundIdxs[i] = true;
                            isCurHycFound = true;
                        }
                        if (isCurHycFound && isCurDimFound && isCurDomFound)
                            break;
                    }

                    string errpart3 = "";
                    // Only the first missing part is named, checking hypercube, then dimension,
                    // then domain, even when several are absent from the presentation.
                    if (!isCurHycFound) {
                        errpart3 += "HYCERR: Hypercube " + domElm.HycHref;
                    } else if (!isCurDimFound) {
                        errpart3 += "DIMERR: Dimension " + domElm.DimHref;
                    } else if (!isCurDomFound) {
                        errpart3 += "DOMERR: Domain " + domElm.DomHref;
                    }

                    if (!isCurDomFound || !isCurDimFound || !isCurHycFound)
                        if (isPlcHor)
                            ErrString += errpart3 
                                + " not found in presentation, sheet [" + curWs.Name
                                + ":" + (lytdet.TablePlaceholder.StartCol.Asc() + j).Chr()
                                + lytdet.TablePlaceholder.StartRow + "]"
                                + Environment.NewLine + Environment.NewLine;
                        else
                            ErrString += errpart3
                                + " not found in presentation, sheet [" + curWs.Name
                                + ":" + lytdet.TablePlaceholder.StartCol
                                + (lytdet.TablePlaceholder.StartRow + j) + "]"
                                + Environment.NewLine + Environment.NewLine;
                }
            }

            // An empty string means every domain tag in the range was found in both the schema and
            // the presentation.
            return ErrString;
        }
    }
}
