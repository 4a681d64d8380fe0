/*
 * Fills the form's TX Text Control editor in one of two ways: with the stored HTML footnote of one
 * worksheet cell, or with a full generated report for a final copy. For the report, it builds a
 * cover page, and for the review copy a contents table, from filing-information values. It inserts
 * them in front of the body held in RTF, then turns marker words in the text into page breaks,
 * section breaks, landscape sections, substituted text blocks and contents page numbers. The steps
 * share state with the rest of the form and with ActionReportGenerator: the fields note, toAdd,
 * ROW, COL, FootNoteFlag and RTF, and the static sheetList, textblockDict and fullSetTextblockDict
 * collections. A ProgressForm background worker, when one is active, gets progress reports between
 * stages, and a pending cancellation stops the build.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using FilingInformation;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using iFile.iFileCustom.Utility;
using Microsoft.Office.Interop.Excel;
using ProgressForm = iFile.iFileCore.UI.Forms.ProgressForm;
using ApplicationLog = iFile.iFileCustom.Utility.ApplicationLog;
using CommonData = iFile.iFileCore.Classes.CommonData;
using LngLbl = iFile.iFileCore.Classes.LngLbl;

namespace iFile.iFileCustom.UI.Forms
{
    public partial class FrmHtmlEditor : BaseForm
    {
        /// <summary>
        /// Returns false only when the progress worker reports a pending cancellation at one of the
        /// checkpoints, and true otherwise, including after an exception caught at the bottom.
        /// finalReport chooses report generation over footnote editing; wk is used only in footnote
        /// mode, to choose the worksheet.
        /// </summary>
        public bool BindTextControlData(bool finalReport, Worksheet wk)
        {
            // Undo stays off for the whole load and rebuild and is turned back on just before the
            // final return, so the programmatic loads and edits below are not kept as undo steps.
            EditorControl.AllowUndo = false;
            try
            {
                // Footnote mode: look up the note of the cell given by the form's ROW and COL
                // fields and show it in the editor.
                if (finalReport == false)
                {
                    Worksheet objActiveSheet;
                    // An explicit worksheet wins; otherwise the workbook's active sheet is used,
                    // and the as-cast yields null when the active sheet is not a Worksheet.
                    if (wk != null)
                        objActiveSheet = wk;
                    else
                        objActiveSheet = Globals.ThisWorkbook.ActiveSheet as Worksheet;
                    // The sheet reference is passed by ref, so the lookup may replace it; the note
                    // found is kept in the form field note for use elsewhere in the form.
                    note = new iFileCore.Classes.FootNotesBL(FootNoteFlag).GetFootNote(ROW, COL, ref objActiveSheet);
                    // Only a note with non-empty HTML counts as existing: then toAdd is cleared
                    // and that HTML is shown. Otherwise the editor keeps its current content and
                    // toAdd is left as it was.
                    if (note != null && note.HtmlText != null && note.HtmlText != "")
                    {
                        toAdd = false;
                        EditorControl.Load(note.HtmlText,
                            TXTextControl.StringStreamType.HTMLFormat);

                    }
                }
                else
                {
                    // Becomes true once the MYTEXTBLOCKNUMBER1 marker is found or any text block
                    // is substituted. It chooses the kind of break after the contents table, but
                    // it is not what the method returns.
                    bool result = false;

                    // May be null when no progress form is running; every progress and
                    // cancellation step below is guarded by this.
                    ProgressForm objCommon = ProgressForm.ActiveInstance();
                    // The body held in the RTF field is loaded as HTML in web layout; its marker
                    // words are handled by the later steps.
                    EditorControl.Load(RTF, TXTextControl.StringStreamType.HTMLFormat);
                    EditorControl.ViewMode = TXTextControl.ViewMode.WebLayout;
                    if (objCommon != null)
                    {
                        objCommon.SetActionName("Generating Review Copy", true);
                        // A pending cancellation ends the build at once with false and leaves the
                        // editor holding whatever has been loaded so far.
                        if (objCommon._bgWorker.CancellationPending)
                            return false;

                        // Each checkpoint adds a fixed step to the worker's current exact
                        // percentage (9, then 2, 3, 1, 2 and 3, 20 points in all); from 40 this
                        // one reports 49.
                        double d = objCommon._bgWorker.GetExactPercentage() + 9;
                        objCommon._bgWorker.ReportProgress(d);
                    }
                    // Collects the cover page HTML. Every variant ends with the literal
                    // INSERTPAGEBREAKHERE, which becomes a page break after the RTF conversion
                    // below.
                    string reviewstr = string.Empty;


                    // Read once and reused: it is shown in parentheses after the company number,
                    // and whether it is empty picks between the English cover layouts.
                    string companyType = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyIDElement);
                    // The form name drives the whole layout: frmReviewCopy gets package-specific
                    // headings plus a contents table, and any other form gets a fixed FINANCIAL
                    // STATEMENTS cover.
                    if (this.Name == "frmReviewCopy")
                    {

                        // engstr and s hold the English and Malay heading, Datestr the section
                        // line, Datestr1 the return or application title, Datestr2, Datestr3 and
                        // Datestr5 raw filing values used to choose them, and format the form
                        // description. Every fragment opens with a closing paragraph tag so it
                        // continues the company-number paragraph.
                        string s = string.Empty, engstr = string.Empty, Datestr = "", Datestr1 = "", Datestr2 = "", Datestr3 = "", Datestr5 = "", format = "";
                        string reportNameElement = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                        string TaxVersionElementId = FilingInformationElementData.GetValue(FilingInfoConstant.TaxVersionElementId);
                        // Form version details are looked up by report name and tax version; when
                        // none match, format stays empty.
                        FormVersiondetails FVddData = FormVersiondetails.GetFormVersionDetailsByVersion(reportNameElement, TaxVersionElementId);
                        if (FVddData != null)
                        {
                            // The form description passed through LngLbl.Get with "ms"; it is used
                            // only on the Malay cover for the EA package.
                            format = LngLbl.Get(FVddData.formDesc, "ms");
                        }

                        // The package name chooses the headings. FS and FS1965 differ only in the
                        // title suffix, and both end in "Year ended " or "Tahun berakhir " so that
                        // the end date appended later completes the line.
                        if (CommonData._PackageName == "FS")
                        {
                            engstr = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Year ended ";
                            s = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>PENYATA KEWANGAN</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Tahun berakhir ";

                        }
                        else if ((CommonData._PackageName == "FS1965"))
                        {
                            engstr = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Year ended ";
                            s = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>PENYATA KEWANGAN 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Tahun berakhir ";

                        }
                        else if ((CommonData._PackageName == "AR"))
                        {
                            engstr = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>Companies Act 2016</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Annual Return   ";
                            s = "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>Penyata Tahunan 2016</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Penyata Tahunan  ";
                            // AR package: the submission type picks the section line (AR1 and AR2
                            // share one) and the return title. Any other value leaves both empty.
                            Datestr5 = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei_TypeOfSubmission");
                            if (Datestr5 == "AR1" || Datestr5 == "AR2")
                            {
                                Datestr = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section 68</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "AR3")
                            {
                                Datestr = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section 576</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "AR4")
                            {
                                Datestr = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section68(6)</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            if (Datestr5 == "AR4")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return for Unchanged Particulars </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "AR3")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of Foreign Company</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "AR2")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company not Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "AR1")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                        }

                        else if ((CommonData._PackageName == "AR1965"))
                        {
                            engstr = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'><b>Companies Act 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Annual Return  ";
                            s = "</p><p style='font-size:28.0pt;text-align:left;font-family:\"Times New Roman\"'><b>Penyata Tahunan 1965</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Penyata Tahunan ";
                            // AR1965 package: the company's origin picks the section line. For a
                            // company incorporated in Malaysia the company type picks the title,
                            // so "Company limited by guarantee" gives the no-share-capital title;
                            // for one incorporated outside, the foreign-company title is used
                            // whatever the type.
                            Datestr2 = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei-1965_OriginOfCompany");
                            Datestr3 = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei-1965_TypeOfCompany");
                            if (Datestr2 == "Incorporated in Malaysia")
                            {
                                Datestr = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section165</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr2 == "Incorporated outside Malaysia")
                            {
                                Datestr = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Section 332</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            if (Datestr2 == "Incorporated in Malaysia")
                            {
                                if (Datestr3 == "Company limited by shares" || Datestr3 == "Unlimited company")
                                {
                                    Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                                }
                                else if (Datestr3 == "Company limited by guarantee")
                                {
                                    Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of a Company not Having a Share Capital </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                                }
                            }
                            else if (Datestr2 == "Incorporated outside Malaysia")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Annual Return of Foreign Company </p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }

                        }

                        else if ((CommonData._PackageName == "EA"))
                        {
                            // EA package: only the application title is set from the submission
                            // type, and engstr and s stay empty. The chain starting at EA4A is a
                            // separate if, but because all compared values differ, at most one
                            // title is assigned.
                            Datestr5 = FilingInformationExec.GetValueForFilingInfoElement("ssmt-dei_TypeOfSubmission");
                            if (Datestr5 == "EA1")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for exemption from coinciding foreign subsidiary financial year end with holding company</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "EA2")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for exemption from filing financial statements and reports in full XBRL format</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "EA3")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application to waive lodgment of financial statements by foreign company</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            if (Datestr5 == "EA4A")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for relief from requirements as to form and contents of directors' report</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "EA4B")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for relief from requirements as to form and contents of financial statements</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "EA5A")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time for circulation of financial statements and reports</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "EA5B")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time to lodge financial statements and reports</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "EA6")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time for circulation and holding annual general meeting</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                            else if (Datestr5 == "EA7")
                            {
                                Datestr1 = "</p><p style='font-size:28.0pt; font-family:\"Times New Roman\"'>Application for extension of time to lodge annual return</p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>";
                            }
                        }
                        // Malay cover. For EA, engstr is empty, so only the form description
                        // follows the company number; other packages get the Malay heading,
                        // section line, title and the current end date.
                        if (CommonData._ToolLanguage == "ms")
                        {
                            if (CommonData._PackageName == "EA")
                            {
                                reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Nama syarikat:  " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"'>Nombor syarikat: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + " (" + companyType + ")" + engstr + format + "</p></center>INSERTPAGEBREAKHERE";
                            }
                            else
                                reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Nama syarikat:  " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"'>Nombor syarikat: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + " (" + companyType + ")" + s + Datestr + Datestr1 + GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd MMMMM yyyy") + "</p></center>INSERTPAGEBREAKHERE";
                        }

                        else
                        {
                            // English cover with a company type shown in parentheses. The EA
                            // variant leaves out the end date, while the others put it straight
                            // after the heading's "Year ended " text.
                            if (!string.IsNullOrEmpty(companyType))
                            {
                                if (CommonData._PackageName == "EA")
                                {
                                    reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company Name:   " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company No: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + " (" + companyType + ")" + engstr + Datestr + Datestr1 + "</p></center>INSERTPAGEBREAKHERE";
                                }
                                else
                                    reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company Name:   " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company No: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + " (" + companyType + ")" + engstr + GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd MMMMM yyyy") + Datestr + Datestr1 + "</p></center>INSERTPAGEBREAKHERE";
                            }
                            else
                            {
                                // English cover without a company type: no parenthesised part
                                // follows the company number, and the remaining order matches the
                                // branch above.
                                if (CommonData._PackageName == "EA")
                                {
                                    reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company Name:   " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyIDElement) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company No: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + engstr + Datestr + Datestr1 + "</p></center>INSERTPAGEBREAKHERE";
                                }
                                else
                                    reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company Name:   " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyIDElement) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company No: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + engstr + GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd MMMMM yyyy") + Datestr + Datestr1 + "</p></center>INSERTPAGEBREAKHERE";
                            }
                        }
                    }
                    else
                    {
                        // Cover for forms other than the review copy. When a company type exists,
                        // an extra "Registration Number:" line carries the CompanyIDElement value;
                        // both variants end with the fixed title and the end date.
                        if (!string.IsNullOrEmpty(companyType))
                        {
                            reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company Name:   " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + "</b></p><p style='font-size:18.0pt;text-align:left;padding-left:0.0pt; margin-right:40.0pt; font-family:\"Times New Roman\"'>Registration Number: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyIDElement) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company No: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Year ended " + GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd MMMMM yyyy") + "</p></center>INSERTPAGEBREAKHERE";
                        }
                        else
                        {
                            reviewstr = "<center><br/><br/><br/><br/><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b></b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company Name:   " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.CompanyNameElementID) + "</b></p><p style='font-size:16.0pt;font-family:\"Times New Roman\"><b><b><b>'>Company No: " + FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + "</p><p style='font-size:28.0pt;font-family:\"Times New Roman\"'><b>FINANCIAL STATEMENTS</b></p><p style='font-size:18.0pt;font-family:\"Times New Roman\"'>Year ended " + GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd MMMMM yyyy") + "</p></center>INSERTPAGEBREAKHERE";
                        }
                    }

                    // A second TextControl is created in code and never shown; it holds the cover
                    // and contents so they can be converted to RTF separately. CreateControl is
                    // called first because the control is not placed on the form.
                    TXTextControl.TextControl objCommonTextControl = new TXTextControl.TextControl();
                    objCommonTextControl.CreateControl();
                    // Review copy: the contents table starts with a heading row. The Malay version
                    // changes only the title above the table.
                    if (this.Name == "frmReviewCopy")
                    {
                        var objReview = new System.Text.StringBuilder();
                        if (CommonData._ToolLanguage == "ms")
                        {
                            objReview.Append("<span style='font-size:18.0pt;font-family:\"Times New Roman\"'> Isi kandungan</span>" +
                                      "<br/>" +
                                      "<span style='font-size:12.0pt;font-family:\"Times New Roman\"'>" +
                                     "<table border=\"1\" width='100%' >" +
                                     "<tr><td style=\"border: 2px dotted;padding:5px;\"><b>Topic</b><br/></td><td style=\"border:dotted;padding:5px;\"><b>Page No." + "</b></br/></br/></td></tr>");
                        }
                        else
                        {
                            objReview.Append("<span style='font-size:18.0pt;font-family:\"Times New Roman\"'> Table of Contents</span>" +
                                       "<br/>" +
                                       "<span style='font-size:12.0pt;font-family:\"Times New Roman\"'>" +
                                        "<table border=\"1\" width='100%' >" +
                                        "<tr><td style=\"border: 2px dotted;padding:5px;\"><b>Topic</b><br/></td><td style=\"border:dotted;padding:5px;\"><b>Page No." + "</b></br/></br/></td></tr>");
                        }


                        // One row per sheetList entry, with asterisks removed. The page-number
                        // cell is left empty and filled near the end from the INSERTPAGENUMBER
                        // markers, so the order of these rows has to match the order of the
                        // markers in the body.
                        for (int i = 0; i < ActionReportGenerator.sheetList.Count; i++)
                        {

                            var strVariable = "<tr><td>  " + ActionReportGenerator.sheetList[i].ToString().Replace("*", string.Empty) + "</td><td></td></tr>";
                            objReview.Append(strVariable);
                        }
                        objReview.Append("</table>");
                        objReview.Append("<br/>");

                        // The StringBuilder is turned into text by the string concatenation.
                        reviewstr = reviewstr + objReview;
                        // The whole cover, plus the contents for the review copy, is wrapped in a
                        // Times New Roman font tag before loading.
                        reviewstr = "<font face='Times New Roman' >" + reviewstr + "</font> ";
                        objCommonTextControl.ViewMode = TXTextControl.ViewMode.WebLayout;
                        objCommonTextControl.Load(reviewstr,
                                        TXTextControl.StringStreamType.HTMLFormat);
                    }
                    else
                    {
                        reviewstr = "<font face='Times New Roman' >" + reviewstr + "</font> ";
                        objCommonTextControl.ViewMode = TXTextControl.ViewMode.WebLayout;
                        objCommonTextControl.Load(reviewstr,
                                        TXTextControl.StringStreamType.HTMLFormat);
                    }
                    if (objCommon != null)
                    {
                        // Second checkpoint, reached after the cover has been built, adding 2
                        // points.
                        if (objCommon._bgWorker.CancellationPending)
                            return false;
                        objCommon.SetActionName("Generating Review Copy", true);
                        double d = objCommon._bgWorker.GetExactPercentage() + 2;
                        objCommon._bgWorker.ReportProgress(d);
                    }
                    // Review copy only: round-trips the body through RTF and inserts the \trkeep
                    // control word before each \trftsWidth1, which asks that table rows are not
                    // split across pages. A failure here is logged and shown, but generation
                    // carries on.
                    if (this.Name == "frmReviewCopy")
                    {
                        try
                        {
                            reviewstr = string.Empty;
                            EditorControl.Save(out reviewstr, TXTextControl.StringStreamType.RichTextFormat, new TXTextControl.SaveSettings());
                            reviewstr = reviewstr.Replace(@"\trftsWidth1", @"\trkeep\trftsWidth1");
                            EditorControl.Load(reviewstr, TXTextControl.StringStreamType.RichTextFormat);
                        }
                        catch (Exception ex)
                        {
                            ApplicationLog.WriteLog(ex);
                            MsgBox.Show(MessageResource.GEN_02, ex);
                        }
                    }
                    // Page-break markers can only be swapped in the RTF text, so the body is
                    // saved, each INSERTPAGEBREAKHERE is replaced by a form-feed character, and
                    // the result is loaded back.
                    reviewstr = string.Empty;
                    EditorControl.Save(out reviewstr, TXTextControl.StringStreamType.RichTextFormat, new TXTextControl.SaveSettings());
                    reviewstr = reviewstr.Replace(@"INSERTPAGEBREAKHERE", "\f");
                    EditorControl.Load(reviewstr, TXTextControl.StringStreamType.RichTextFormat);
                    string strRichText = string.Empty;
                    // The same replacement is made in the hidden cover control, so its trailing
                    // marker becomes a form feed before the cover is copied over.
                    objCommonTextControl.Save(out strRichText, TXTextControl.StringStreamType.RichTextFormat, new TXTextControl.SaveSettings());
                    strRichText = strRichText.Replace(@"INSERTPAGEBREAKHERE", "\f");
                    objCommonTextControl.Load(strRichText, TXTextControl.StringStreamType.RichTextFormat);

                    // Loading into the selection at position 0 inserts the cover, and for the
                    // review copy the contents, in front of the report body.
                    EditorControl.Selection.Start = 0;
                    EditorControl.Selection.Load(strRichText, TXTextControl.StringStreamType.RichTextFormat);

                    EditorControl.Selection.Start = 0;

                    EditorControl.Selection.Load(@"", TXTextControl.StringStreamType.PlainText);
                    // A final round trip repeats the marker replacement over the combined
                    // document.
                    reviewstr = string.Empty;
                    EditorControl.Save(out reviewstr, TXTextControl.StringStreamType.RichTextFormat, new TXTextControl.SaveSettings());
                    reviewstr = reviewstr.Replace(@"INSERTPAGEBREAKHERE", "\f");
                    EditorControl.Load(reviewstr, TXTextControl.StringStreamType.RichTextFormat);

                    if (objCommon != null)
                    {
                        if (objCommon._bgWorker.CancellationPending)
                            return false;
                        // Third checkpoint, adding 3 points, reached once the cover is merged into
                        // the body.
                        double d = objCommon._bgWorker.GetExactPercentage() + 3;
                        objCommon._bgWorker.ReportProgress(d);
                    }
                    // Find returns -1 when the text is absent. The marker's presence alone sets
                    // result, before any substitution.
                    int blockNo = EditorControl.Find("MYTEXTBLOCKNUMBER1", 0, TXTextControl.FindOptions.NoMessageBox);
                    if (blockNo != -1)
                        result = true;
                    if (this.Name == "frmReviewCopy")
                    {

                        // Only the first table, the contents table placed at the top, is handled;
                        // the break ends the loop after it. A section break goes just after the
                        // text of its bottom-right cell: on a new page when result is true,
                        // otherwise on a new line. Errors are ignored.
                        foreach (TXTextControl.Table t in EditorControl.Tables)
                        {
                            try
                            {
                                int rows = t.Rows.Count;
                                int cols = t.Columns.Count;
                                // Cells are addressed by 1-based row and column, so (rows, cols)
                                // is the last cell. Adding its length to its start gives the
                                // position just after the table's text.
                                int end = t.Cells.GetItem(rows, cols).Start + t.Cells.GetItem(rows, cols).Length;
                                if (result)
                                {
                                    EditorControl.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewPage, end);
                                }
                                else
                                    EditorControl.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewLine, end);
                            }
                            catch
                            {
                            }
                            break;
                        }


                    }


                    if (this.Name == "frmReviewCopy")
                    {

                        // Every ADDLANDSCAPESECTION and INSERTSIMPLESECTION marker gets a section
                        // break at its position. Each search resumes past the marker's length, so
                        // the same occurrence is not found again; the marker text itself is
                        // removed later.
                        string strCheck = "ADDLANDSCAPESECTION";
                        int nextpos = EditorControl.Find(strCheck, 0, TXTextControl.FindOptions.NoMessageBox);
                        while (nextpos != -1)
                        {
                            EditorControl.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewLine, nextpos);
                            int count = nextpos + strCheck.Length;
                            nextpos = EditorControl.Find(strCheck, count, TXTextControl.FindOptions.NoMessageBox);
                        }

                        strCheck = "INSERTSIMPLESECTION";
                        nextpos = EditorControl.Find(strCheck, 0, TXTextControl.FindOptions.NoMessageBox);
                        while (nextpos != -1)
                        {
                            EditorControl.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewLine, nextpos);
                            int count = nextpos + strCheck.Length;
                            nextpos = EditorControl.Find(strCheck, count, TXTextControl.FindOptions.NoMessageBox);
                        }
                    }
                    if (this.Name == "frmReviewCopy")
                    {
                        // Only the first INSERTLANDSCAPE marker gets a section break, and it
                        // starts on a new page.
                        int blockLand = EditorControl.Find("INSERTLANDSCAPE", 0, TXTextControl.FindOptions.NoMessageBox);
                        if (blockLand != -1)
                        {

                            EditorControl.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewPage, blockLand);
                        }
                    }

                    // Merges every full-set text block into textblockDict. Dictionary.Add throws
                    // on a key already present, and the outer catch would then end the whole build
                    // at that point.
                    System.Collections.Generic.Dictionary<string, string>.Enumerator en = ActionReportGenerator.fullSetTextblockDict.GetEnumerator();
                    while (en.MoveNext())
                    {
                        ActionReportGenerator.textblockDict.Add(en.Current.Key, en.Current.Value);
                    }
                    // Find selects the text it matches, and each search starts one past the
                    // current selection. Markers are therefore found only when they appear in the
                    // document in the same order as the dictionary lists them; a marker before the
                    // last match is skipped.
                    EditorControl.Selection.Start = 0;
                    Dictionary<string, string> _var = ActionReportGenerator.textblockDict;
                    en = _var.GetEnumerator();
                    while (en.MoveNext())
                    {
                        KeyValuePair<string, string> var = en.Current;



                        int blockNo1 = EditorControl.Find(var.Key, EditorControl.Selection.Start + 1, TXTextControl.FindOptions.NoMessageBox);
                        if (blockNo1 != -1)
                        {
                            string s1 = var.Value;
                            // AGM copy: only MYTEXTBLOCKNUMBER1 is used. Its marker text is
                            // cleared and the block's HTML is appended at the end of the document
                            // in the destination's formatting, while other keys' markers are left
                            // in place.
                            if (this.Name == "frmAGMCopy")
                            {
                                if (var.Key == "MYTEXTBLOCKNUMBER1")
                                {
                                    EditorControl.Selection.Text = string.Empty;
                                    EditorControl.Append(s1, TXTextControl.StringStreamType.HTMLFormat, TXTextControl.AppendSettings.MatchDestination);
                                    result = true;
                                }
                            }

                            else
                            {
                                // Every other form replaces the selected marker with the block's
                                // HTML.
                                EditorControl.Selection.Load(s1, TXTextControl.StringStreamType.HTMLFormat);
                                result = true;
                            }
                        }
                    }


                    // The section breaks already exist, so the INSERTSIMPLESECTION marker text is
                    // deleted. Each search restarts from 0, which works because deleted markers
                    // cannot be found again; the loop ends when none remain.
                    string strCheckSimple = "INSERTSIMPLESECTION";
                    int nextposSimple = EditorControl.Find(strCheckSimple, 0, TXTextControl.FindOptions.NoMessageBox);
                    while (nextposSimple != -1)
                    {
                        EditorControl.Selection.Text = "";
                        nextposSimple = EditorControl.Find(strCheckSimple, 0, TXTextControl.FindOptions.NoMessageBox);
                    }

                    string strCheckL = "ADDLANDSCAPESECTION";
                    int nextpos1 = EditorControl.Find(strCheckL, 0, TXTextControl.FindOptions.NoMessageBox);
                    // Each ADDLANDSCAPESECTION marker is deleted, and the section holding the
                    // input position after the deletion is switched to landscape.
                    while (nextpos1 != -1)
                    {
                        EditorControl.Selection.Text = "";
                        EditorControl.Sections[EditorControl.InputPosition.Section].Format.Landscape = true;
                        nextpos1 = EditorControl.Find(strCheckL, 0, TXTextControl.FindOptions.NoMessageBox);
                    }

                    int blockLan = EditorControl.Find("INSERTLANDSCAPE", 0, TXTextControl.FindOptions.NoMessageBox);

                    // Removes the INSERTLANDSCAPE marker and switches every section from the one
                    // at the input position to the last one to landscape.
                    if (blockLan != -1)
                    {
                        EditorControl.Selection.Text = "";
                        int pos = EditorControl.Sections.Count;
                        for (int i = EditorControl.InputPosition.Section; i <= pos; i++)
                        {
                            EditorControl.Sections[i].Format.Landscape = true;
                        }
                    }

                    int length = 0;
                    int pageno1 = 0;
                    length = EditorControl.Find("INSERTLANDSCAPE", 0, TXTextControl.FindOptions.NoMessageBox);
                    // The marker's position from before its removal gives the page that is passed
                    // to AutofitToWindow.
                    EditorControl.Selection.Start = blockLan;
                    pageno1 = EditorControl.InputPosition.Page;
                    AutofitToWindow(EditorControl, pageno1);

                    if (objCommon != null)
                    {
                        if (objCommon._bgWorker.CancellationPending)
                            return false;
                        // Fourth checkpoint, adding 1 point, after the landscape sections are set.
                        double d = objCommon._bgWorker.GetExactPercentage() + 1;
                        objCommon._bgWorker.ReportProgress(d);
                    }
                    // AGM copy: a new-line section break is placed one character before the end of
                    // the text of page 1, taken as the length of its GetPages entry. Any error
                    // here is ignored.
                    if (this.Name == "frmAGMCopy")
                    {
                        try
                        {
                            int g1 = EditorControl.GetPages()[1].Length - 1;
                            EditorControl.Sections.Add(TXTextControl.SectionBreakKind.BeginAtNewLine, g1);
                        }
                        catch
                        {
                        }
                    }
                    // For each section: the header type given by the numeric cast is removed, a
                    // Header is added if missing, and numbering continues instead of restarting. A
                    // missing first-page footer is created with the company number and a
                    // right-aligned upper-case Roman page number starting at 1 (shown as I);
                    // sections that already have one keep it.
                    foreach (TXTextControl.Section sec in EditorControl.Sections)
                    {
                        sec.HeadersAndFooters.Remove((TXTextControl.HeaderFooterType)32911);
                        TXTextControl.HeaderFooter header = sec.HeadersAndFooters.GetItem(TXTextControl.HeaderFooterType.Header);
                        TXTextControl.HeaderFooter FOOTER = sec.HeadersAndFooters.GetItem(TXTextControl.HeaderFooterType.FooterFirstPage);

                        sec.Format.RestartPageNumbering = false;
                        if (header == null)
                        {
                            sec.HeadersAndFooters.Add(TXTextControl.HeaderFooterType.Header);
                            header = sec.HeadersAndFooters.GetItem(TXTextControl.HeaderFooterType.Header);
                        }
                        if (FOOTER == null)
                        {
                            sec.HeadersAndFooters.Add(TXTextControl.HeaderFooterType.FooterFirstPage);
                            FOOTER = sec.HeadersAndFooters.GetItem(TXTextControl.HeaderFooterType.FooterFirstPage);

                            TXTextControl.PageNumberField pgfield2 = new TXTextControl.PageNumberField(1, TXTextControl.NumberFormat.UppercaseRoman);
                            FOOTER.Selection.Text = FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.NewRegIDElement) + "     ";
                            FOOTER.PageNumberFields.Add(pgfield2);

                            FOOTER.Selection.ParagraphFormat.Alignment = TXTextControl.HorizontalAlignment.Right;



                        }

                    }

                    if (objCommon != null)
                    {
                        if (objCommon._bgWorker.CancellationPending)
                            return false;
                        // Fifth checkpoint, adding 2 points, after headers and footers are set.
                        double d = objCommon._bgWorker.GetExactPercentage() + 2;
                        objCommon._bgWorker.ReportProgress(d);
                    }
                    // The first section, which holds the cover, is set back to portrait even if a
                    // landscape step above reached it.
                    EditorControl.Sections[1].Format.Landscape = false;
                    // Table fitting and blank-page removal run before the INSERTPAGENUMBER markers
                    // are read below, so the page numbers collected come from the layout after
                    // these steps.
                    this.ExecuteCommand("AutoFitTable");
                    RemoveBlankPages();
                    if (objCommon != null)
                    {
                        if (objCommon._bgWorker.CancellationPending)
                            return false;
                        // Sixth checkpoint, adding 3 points, after table fitting and blank-page
                        // removal.
                        double d = objCommon._bgWorker.GetExactPercentage() + 3;
                        objCommon._bgWorker.ReportProgress(d);
                    }
                    //Remove auto generated headers and footers
                    foreach (TXTextControl.Section sec in EditorControl.Sections)
                    {
                        // The loop stops after the first section, so this removal touches only the
                        // first section.
                        sec.HeadersAndFooters.Remove((TXTextControl.HeaderFooterType)32911);
                        break;
                    }
                    if (this.Name == "frmReviewCopy")
                    {
                        // Collects, in document order, the page of each INSERTPAGENUMBER marker,
                        // then deletes the marker. The next search starts one past the last
                        // position found, and the first search starts at 1.
                        List<int> pageno2 = new List<int>();
                        int found = 0;
                        while ((found = EditorControl.Find("INSERTPAGENUMBER", found + 1, TXTextControl.FindOptions.NoMessageBox)) != -1)
                        {

                            EditorControl.Selection.Start = found;

                            pageno2.Add(EditorControl.InputPosition.Page);
                            EditorControl.Selection.Length = "INSERTPAGENUMBER".Length;
                            EditorControl.Selection.Text = "";
                        }
                        // Fills only the first table, the contents. Row r+2 starts at row 2
                        // because row 1 holds the header, and k indexes the collected page
                        // numbers. Heading rows, such as "Notes", "Pendedahan" or rows starting
                        // "Financial Statements" or "Completed Disclosure Notes", are bolded on
                        // grey and undo the k increment, so they use no page number.
                        TXTextControl.TableCollection alltab = EditorControl.Tables;
                        foreach (TXTextControl.Table tab in alltab)
                        {


                            int r = 0;
                            int k = 0;

                            // The loop ends after as many non-heading rows as there are page
                            // numbers. For example, with page numbers [5, 9] and rows "Financial
                            // Statements", "Statement A", "Notes", "Note - 1": row 2 is a heading,
                            // row 3 gets "   5", row 4 is a heading, and row 5 gets "   9".
                            while (k < pageno2.Count)
                            {

                                string as2 = tab.Cells.GetItem(r + 2, 1).Text;
                                if (as2 == "Notes" || as2 == "Disclosure" || as2 == "General" || as2 == "Statement" || as2 == "Text Block(s)" || as2 == "Nota-nota" || as2 == "Pendedahan" || as2 == "Am" || as2 == "Penyata-penyata" || as2 == "Blok Teks")
                                {
                                    string s = string.Empty;
                                    tab.Cells.GetItem(r + 2, 1).Text = s + tab.Cells.GetItem(r + 2, 1).Text;
                                    tab.Rows.GetItem(r + 2).CellFormat.BackColor = Color.LightGray;
                                    tab.Rows.GetItem(r + 2).Select();
                                    EditorControl.Selection.Bold = true;
                                    k = k - 1;

                                }
                                else
                                {
                                    // A content row is indented, by eight spaces for "Note - "
                                    // rows and three for the others, and gets the next page
                                    // number. A "Completed - Individual Text Blocks" row still
                                    // takes a page number but also gets a grey, bold first cell.
                                    if (!as2.StartsWith("Not Completed Disclosure Notes") && !as2.StartsWith("Completed Disclosure Notes") && !as2.StartsWith("Detailed Tagging") && !as2.StartsWith("Financial Statements"))
                                    {
                                        string space = "   ";
                                        if (as2.StartsWith("Note - "))
                                            space = "        ";
                                        tab.Cells.GetItem(r + 2, 1).Text = space + tab.Cells.GetItem(r + 2, 1).Text;
                                        tab.Cells.GetItem(r + 2, 2).Text = "   " + pageno2[k].ToString();

                                        if (as2.StartsWith("Completed - Individual Text Blocks"))
                                        {
                                            tab.Cells.GetItem(r + 2, 1).CellFormat.BackColor = Color.LightGray;
                                            tab.Cells.GetItem(r + 2, 1).Select();
                                            EditorControl.Selection.Bold = true;

                                            tab.Cells.GetItem(r + 2, 2).CellFormat.BackColor = Color.LightGray;
                                        }
                                    }
                                    else
                                    {
                                        string s = string.Empty;
                                        // Group headings starting "Financial Statements" or
                                        // "Detailed Tagging" stay flush left; the other group
                                        // headings are indented by three spaces.
                                        if (!as2.StartsWith("Financial Statements") && !as2.StartsWith("Detailed Tagging"))
                                            s = "   ";
                                        tab.Cells.GetItem(r + 2, 1).Text = s + tab.Cells.GetItem(r + 2, 1).Text;
                                        tab.Rows.GetItem(r + 2).CellFormat.BackColor = Color.LightGray;
                                        tab.Rows.GetItem(r + 2).Select();
                                        EditorControl.Selection.Bold = true;
                                        k = k - 1;
                                    }
                                }
                                r = r + 1;
                                k = k + 1;
                            }

                            // The header row is selected and then removed. Failures are ignored,
                            // and the break limits the work to the first table.
                            try
                            {
                                tab.Rows.GetItem(1).Select();
                                tab.Rows.Remove();
                            }
                            catch
                            {
                            }
                            break;
                        }
                    }


                    // Last cancellation check; no further progress is reported after it.
                    if (objCommon != null)
                    {
                        if (objCommon._bgWorker.CancellationPending)
                            return false;
                    }
                }
            }
            catch (Exception axEx)
            {
                // Any failure in either mode is logged and shown, and the method still goes on to
                // restore undo and return true.
                ApplicationLog.WriteLog(axEx);
                MsgBox.Show(MessageResource.GEN_02, axEx);
            }
            EditorControl.AllowUndo = true;
            return true;
        }

    }
}
