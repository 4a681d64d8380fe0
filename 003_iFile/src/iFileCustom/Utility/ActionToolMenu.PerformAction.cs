/*
 * Runs one workbook menu command, chosen by a key string. Before the command it detaches
 * source-document events, may ask the user to confirm leaving switch validation, stops the formula
 * processor and sets run flags. Most commands first check the active sheet's name and show an
 * error message instead of acting on certain sheets. Heavier commands call
 * CommonData.LoadOptimizedSettings before the work and CommonData.RestoreSettings after it, with
 * ApplyLoadRestoreSettings set to true around each of those calls, and often run the work through
 * a ProgressForm. Afterwards the shared finally clears the flags, reselects the sheet that was
 * active at the start and brings a Review or AGM report window to the front.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCore.Classes;
using iFile.iFileCore.UI.Forms;
using Microsoft.Office.Core;
using Microsoft.VisualBasic;

using Excel = Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using iFile.iFileCustom.Classes;
using iFile.iFileCore.UI.UserControls;
using iFile.iFileCustom.UI.UserControls;
using iFile.iFileCustom.UI.Forms;
using CMenu = iFile.iFileCustom.Classes.Constant.Menu.MenuKey;
using System.Runtime.Remoting.Lifetime;

namespace iFile.iFileCustom.Utility
{
    public partial class ActionToolMenu
    {

        /// <summary>
        /// Dispatches one menu action key to its handler. Any exception that reaches the outer
        /// catch is logged and reported to the user, not passed to the caller. The one exception is
        /// the ChangeLanguage case, which rethrows inside the switch, but that rethrow is still
        /// caught by the outer catch.
        /// </summary>
        public void PerformAction(string ActionKey)
        {

            // Detaching the source-document events is best effort, and a failure here is ignored
            // so the chosen action still runs.
            try
            {
                ActionAutoTag.UnLoadEventsOfSourceDocument();
            }
            catch
            {
            }
            // When switch validation has not been cleared to continue, the user is asked through
            // the validation window. A false answer returns here, before the try block, so no
            // flags are set and the shared finally is not reached.
            if (!iFile.iFileCore.UI.UserControls.SwitchValidationUserControl.IsSwitchValidationContinue)
            {
                if (!iFile.iFileCore.UI.UserControls.SwitchValidationUserControl.ToContinueFromSwitchViewValidationWindow())
                {
                    return;
                }
            }
            // The formula processor is stopped before any action runs, whichever key was passed.
            iFile.iFileCore.Classes.CommonData.KillFormulaProcessor();
            // Starts as null. It also stays null when the active sheet is not an Excel Worksheet,
            // because an "as" cast gives null on a mismatch. A null value makes the finally skip
            // reselecting a sheet.
            Excel.Worksheet xlWorkSheet = null;
            // Marks an action as in progress. It is reset to false as the last step of the outer
            // finally.
            flagIsStart = true;
            // Reset on every call. Only the ViewAGMReport case sets it, when the taxonomy version
            // is an fsh one. The finally reads it to skip bringing a report window forward.
            isAgmFsh = false;
            try
            {
                // Stays true for the whole dispatch and is set back to false first thing in the
                // outer finally, including after early returns.
                Startup.IssAppRun = true;
                // The sheet is captured so the finally can reselect it by name once the action has
                // run and may have moved to another sheet.
                xlWorkSheet = CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet;
                // A key that matches no case does nothing here. Only the setup steps before the
                // switch and the shared finally run for it.
                switch (ActionKey)
                {
                    // Shows the custom right-click popup. No sheet check is made for this key.
                    case CMenu.RightClick_Popup:
                        ShowRightClickPopUp();
                        break;

                    // The actions pane's first control is taken to be the StandardToolBox, and the
                    // viewer is opened by command name. C# switch sections share one scope, so
                    // this declaration of toolBox is reused, and assigned again, by the later
                    // cases.
                    case CMenu.TaxonmyViewer:
                        StandardToolBox toolBox = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                        toolBox.ExecuteCommand("TaxonomyViewer");
                        break;

                    case CMenu.PreviewNotes:
                        toolBox = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                        toolBox.ExecuteCommand("NotesPreview");

                        break;

                    case CMenu.PreviewFootNotes:
                        toolBox = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                        toolBox.ExecuteCommand("PreviewFootNotes");

                        break;

                    // Runs only when a taxonomy (_DTS) is loaded; otherwise nothing happens. For
                    // an entry path P the arguments are "P" "1": the path in quotes, a space, then
                    // a quoted 1.
                    case CMenu.AdvanceTaxonomyViewer:
                        if (TaxonomyManaging._DTS != null)
                        {
                            string arg = "\"" + TaxonomyManaging._DTS.EntryPath + "\" ";
                            arg += "\"1\"";
                            // The external editor lives in the AdvancedTaxonomyEditor subfolder of
                            // the settings folder. Process.Start returns without waiting for the
                            // editor to exit.
                            System.Diagnostics.Process.Start(CommonData.FolderSettingsPath + @"\" + @"AdvancedTaxonomyEditor\" + "Taxonomy Editor.exe", arg);

                        }
                        break;

                    // If CheckForRuleRepository returns true, the method returns at once. The
                    // inner finally and the outer finally both still run.
                    case CMenu.GenerateDocument:
                        try
                        {
                            if (CheckForRuleRepository())
                            {
                                return;
                            }
                            // The flag stays true from this load until the RestoreSettings call in
                            // the finally below, so both calls run with it set.
                            CommonData.ApplyLoadRestoreSettings = true;
                            CommonData.LoadOptimizedSettings();
                            // GenerateDocument is passed as the work delegate, and RunProgressForm
                            // runs it while the progress window shows the given captions.
                            ProgressForm f = new ProgressForm(GenerateDocument, "Generating XBRL", "Generating XBRL File", "Please wait...", "Generating XBRL data", true);
                            f.RunProgressForm();
                        }
                        catch { }
                        finally
                        {
                            // Runs whether generation succeeds, throws or returns early. Errors
                            // from the generation itself were already swallowed by the empty catch
                            // above.
                            CommonData.RestoreSettings();
                            CommonData.ApplyLoadRestoreSettings = false;
                        }
                        break;

                    // The instance is created outside the try so its ShowSaveFilePrompt result can
                    // still be read after the finally has restored settings.
                    case CMenu.ValidateInstance:
                        GenerateInstance instance = new GenerateInstance(true, true);
                        try
                        {
                            CommonData.ApplyLoadRestoreSettings = true;

                            // If a validation window already exists and holds results from an
                            // earlier validation (IsFromValidate), the user gets a message and
                            // that window is shown again. No new validation runs in that case.
                            // Otherwise, or when no window exists, settings are optimized and the
                            // document is validated.
                            if (CommonData.newvalWindow != null)
                            {
                                NewValidationWindow nvf = (NewValidationWindow)CommonData.newvalWindow;
                                if (nvf != null)
                                {
                                    BaseForm.IntializeValuesCommon(nvf);

                                    if (NewValidationWindow.IsFromValidate)
                                    {
                                        MsgBox.Show(MessageResource.BP02_09_EM03, MessageBoxIcon.Information);
                                        nvf.Show();

                                        // The button text is compared in two ways: with the
                                        // English "Detach" ignoring case, and with the label
                                        // LngLbl returns for "Detach" under ToolLanguage.ms.
                                        // Either match calls AttachForm; any other text puts back
                                        // the window state saved in frmStoreWindowState.
                                        string s1 = LngLbl.Get("Detach", ToolLanguage.ms.ToString());
                                        if (nvf.btnAttachDetach.Text.ToLower().Equals("Detach".ToLower()) || nvf.btnAttachDetach.Text.Equals(s1))
                                        {
                                            nvf.AttachForm();
                                        }
                                        else
                                        {
                                            nvf.WindowState = nvf.frmStoreWindowState;
                                        }
                                        nvf.Activate();
                                    }
                                    else
                                    {
                                        // This is the fresh-validation path for a validation
                                        // window that exists but is not in the IsFromValidate
                                        // state.
                                        CommonData.LoadOptimizedSettings();
                                        ValidateDocument(instance);
                                    }
                                }
                            }
                            else
                            {
                                CommonData.LoadOptimizedSettings();
                                ValidateDocument(instance);
                            }

                        }
                        catch { }
                        finally
                        {
                            // After validation, a NotesPreview that is currently shown in the tool
                            // box is refreshed by running its command again. This block has its
                            // own try so a failed control lookup cannot stop RestoreSettings
                            // below.
                            try
                            {
                                toolBox = CommonData._WORKBOOK.ActionsPane.Controls[0] as StandardToolBox;
                                if ((toolBox != null) && (toolBox.PanelContainer.Tag != null))
                                {
                                    // NotesPreview is recognised only as the first control three
                                    // levels down (Controls[0].Controls[0].Controls[0]) and only
                                    // when that level has any children. PanelContainer.Tag must
                                    // also be non-null, as checked above.
                                    if ((toolBox.Controls[0] != null) && (toolBox.Controls[0].Controls[0].Controls.Count > 0) && (toolBox.Controls[0].Controls[0].Controls[0].GetType().Equals(typeof(NotesPreview))))
                                    {
                                        toolBox.ExecuteCommand("NotesPreview");

                                    }
                                }
                            }
                            catch { }
                            // Runs on every path out of the try, including after the NotesPreview
                            // refresh fails.
                            CommonData.RestoreSettings();
                            CommonData.ApplyLoadRestoreSettings = false;
                        }
                        // The validation run sets ShowSaveFilePrompt; when it is true, the
                        // instance is saved to the temporary instance folder. The folder path is
                        // passed through DirectoryInfo so the save receives an absolute path.
                        // IsFormCloseEvent is cleared before the save.
                        if (instance.ShowSaveFilePrompt)
                        {
                            NewValidationWindow.IsFormCloseEvent = false;
                            DirectoryInfo dir = new DirectoryInfo(TempFolderPath.GetTempInstanceFolderPath());
                            iFile.iFileCore.Classes.CommonData.SaveInstanceDocument(dir.FullName, null);
                        }
                        break;
                    // Follows the same steps as ValidateInstance but works on a
                    // GenerateAnnextureCSV and ValidateAnnextureDocument. There is no NotesPreview
                    // refresh, and the output is saved to the TXT temp folder.
                    case CMenu.ValidateTXT:
                        GenerateAnnextureCSV csvAnnexture = new GenerateAnnextureCSV();
                        try
                        {
                            CommonData.ApplyLoadRestoreSettings = true;

                            if (CommonData.newvalWindow != null)
                            {
                                NewValidationWindow nvf = (NewValidationWindow)CommonData.newvalWindow;
                                if (nvf != null)
                                {
                                    BaseForm.IntializeValuesCommon(nvf);

                                    if (NewValidationWindow.IsFromValidate)
                                    {
                                        // The existing validation window is shown again instead of
                                        // validating, and attach state or window state is handled
                                        // by the same rule as in ValidateInstance.
                                        MsgBox.Show(MessageResource.BP02_09_EM03, MessageBoxIcon.Information);
                                        nvf.Show();

                                        string s1 = LngLbl.Get("Detach", ToolLanguage.ms.ToString());
                                        if (nvf.btnAttachDetach.Text.ToLower().Equals("Detach".ToLower()) || nvf.btnAttachDetach.Text.Equals(s1))
                                        {
                                            nvf.AttachForm();
                                        }
                                        else
                                        {
                                            nvf.WindowState = nvf.frmStoreWindowState;
                                        }
                                        nvf.Activate();
                                    }
                                    else
                                    {
                                        CommonData.LoadOptimizedSettings();
                                        ValidateAnnextureDocument(csvAnnexture);
                                    }
                                }
                            }
                            else
                            {
                                CommonData.LoadOptimizedSettings();
                                ValidateAnnextureDocument(csvAnnexture);
                            }
                        }
                        catch { }
                        finally
                        {
                            CommonData.RestoreSettings();
                            CommonData.ApplyLoadRestoreSettings = false;
                        }
                        // A TXT file is saved only when the annexture validation reports success.
                        // The check runs after settings have been restored.
                        if (csvAnnexture.IsValidatedSuccessfully)
                        {
                            NewValidationWindow.IsFormCloseEvent = false;
                            DirectoryInfo dir = new DirectoryInfo(TempFolderPath.GetTempTXTFolderPath());
                            iFile.iFileCore.Classes.CommonData.SaveTXTDocument(dir.FullName, null);
                        }
                        break;

                    // The About dialog is modal, so the dispatch waits here until the user closes
                    // it.
                    case CMenu.About_iFile:
                        AboutiFile aboutiFile = new AboutiFile();
                        aboutiFile.ShowDialog();

                        break;

                    // Before a new Review copy is generated, the first open form titled "Human
                    // Readable Output" is closed. Its isNewTextWindow is set first. The break also
                    // ends the foreach right after Close, so enumeration does not go on over
                    // OpenForms once closing the form has changed it.
                    case CMenu.ViewReport:
                        foreach (Form frm in System.Windows.Forms.Application.OpenForms)
                        {
                            if (frm.Text == "Human Readable Output")
                            {
                                FrmHtmlEditor reportFrm = frm as FrmHtmlEditor;
                                reportFrm.isNewTextWindow = true;
                                frm.Close();
                                break;
                            }
                        }
                        try
                        {
                            // Here the flag is on only around LoadOptimizedSettings and is off
                            // while the review copy is generated. The finally sets it on again
                            // just before RestoreSettings.
                            CommonData.ApplyLoadRestoreSettings = true;
                            CommonData.LoadOptimizedSettings();
                            CommonData.ApplyLoadRestoreSettings = false;
                            // The work runs through GenerateReviewCopy with an empty title. The
                            // report form it opens is brought forward later by the outer finally.
                            ProgressForm f = new ProgressForm(GenerateReviewCopy, string.Empty, "Generating Review Copy", "Please wait...", "Generating Review Copy", true);
                            f.RunProgressForm();
                        }
                        catch { }
                        finally
                        {
                            CommonData.ApplyLoadRestoreSettings = true;
                            CommonData.RestoreSettings();
                        }
                        break;

                    // Only a report generator is constructed here, so whatever this entry does
                    // happens inside the ActionReportGenerator constructor.
                    case CMenu.ViewNotes:
                        ActionReportGenerator aReportGenerator = new ActionReportGenerator();
                        break;

                    // Taxonomy versions that start with "fsh", in any case, get an information
                    // message and no AGM copy. isAgmFsh is set so the outer finally does not
                    // activate a report window for this call.
                    case CMenu.ViewAGMReport:
                        if (CommonData._CurrTaxonomyVersion.ToLower().StartsWith("fsh"))
                        {
                            MsgBox.Show(MessageResource.BP04_01_EM02, MessageBoxIcon.Information);
                            isAgmFsh = true;
                            break;
                        }

                        // An open "Human Readable Output" form is closed first, as in ViewReport,
                        // so that only the new AGM copy window remains.
                        foreach (Form frm in System.Windows.Forms.Application.OpenForms)
                        {
                            if (frm.Text == "Human Readable Output")
                            {
                                FrmHtmlEditor reportFrm = frm as FrmHtmlEditor;
                                reportFrm.isNewTextWindow = true;
                                frm.Close();
                                break;
                            }
                        }
                        try
                        {
                            // The flag is handled as in ViewReport: on for the load, off during
                            // generation, and on again in the finally for the restore.
                            CommonData.ApplyLoadRestoreSettings = true;
                            CommonData.LoadOptimizedSettings();
                            CommonData.ApplyLoadRestoreSettings = false;
                            ProgressForm f = new ProgressForm(GenerateAGMCopy, string.Empty, "Generating AGM Copy", string.Empty, "Generating AGM Copy", true);
                            f.RunProgressForm();
                        }
                        catch { }
                        finally
                        {
                            CommonData.ApplyLoadRestoreSettings = true;
                            CommonData.RestoreSettings();
                        }
                        break;

                    // Clearing xlWorkSheet makes the outer finally skip reselecting the starting
                    // sheet, so the view stays wherever the source-document import leaves it.
                    // Errors from the import are ignored.
                    case CMenu.SourceDocument:
                        try
                        {
                            xlWorkSheet = null;
                            ActionAutoTag objActionAutoTag = new ActionAutoTag();
                            objActionAutoTag.LaunchImportSourceDcument();
                        }
                        catch { }
                        break;

                    // Rich text cannot be cleared on the content page or introduction sheets.
                    // Those sheets get error BP06_10_EM31 instead.
                    case CMenu.ClearRichText:
                        if (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET || xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        // After the clear, the NotesPreview panel, if it is showing, is redrawn so
                        // it matches the changed text. A failure in that refresh is ignored.
                        ClearSelectedRichText();
                        try
                        {
                            // The panel is found by the control name "PanelContainer" two levels
                            // below the first actions-pane control. If no control has that name
                            // the lookup gives null, and the resulting exception is caught below.
                            System.Windows.Forms.Control control = CommonData._WORKBOOK.ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"];
                            if (control.Controls.Count > 0)
                            {
                                if (control.Controls[0].GetType().Equals(typeof(NotesPreview)))
                                {
                                    NotesPreview notesPreview = control.Controls[0] as NotesPreview;

                                    // The preview redraws in its current mode. When the toggle
                                    // button's Tag equals FootNoteText, footnote text is shown
                                    // (isDisplayNote false); a null Tag or any other value redraws
                                    // note text.
                                    bool isDisplayNote = true;
                                    if ((notesPreview.btnTextToggle.Tag != null) && (notesPreview.btnTextToggle.Tag.ToString().Equals(Constant.NotesPreview.FootNoteText)))
                                        isDisplayNote = false;

                                    (control.Controls[0] as NotesPreview).DisplayCurrentText(isDisplayNote);

                                }
                            }
                        }
                        catch
                        {
                        }
                        break;

                    // Footnote editing is also blocked on the general info sheet, so three sheet
                    // names are refused here.
                    case CMenu.ShowFootNoteEditor:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        ShowFootNoteEditor();
                        break;

                    // The same three sheets are refused. After deleting, the NotesPreview panel is
                    // refreshed in the same way as after ClearRichText.
                    case CMenu.DeleteSelectedFootnote:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        DeleteSelectedFootNote();
                        try
                        {
                            System.Windows.Forms.Control control = CommonData._WORKBOOK.ActionsPane.Controls[0].Controls[0].Controls["PanelContainer"];
                            if (control.Controls.Count > 0)
                            {
                                if (control.Controls[0].GetType().Equals(typeof(NotesPreview)))
                                {
                                    NotesPreview notesPreview = control.Controls[0] as NotesPreview;

                                    bool isDisplayNote = true;
                                    if ((notesPreview.btnTextToggle.Tag != null) && (notesPreview.btnTextToggle.Tag.ToString().Equals(Constant.NotesPreview.FootNoteText)))
                                        isDisplayNote = false;
                                    (control.Controls[0] as NotesPreview).DisplayCurrentText(isDisplayNote);

                                }
                            }
                        }
                        catch
                        {
                        }
                        break;

                    // Only the introduction and content page sheets are refused. The general info
                    // sheet is allowed for the rich text editor.
                    case CMenu.ShowRichTextEditor:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        ShowRichTextEditor();
                        break;

                    // Moving elements up or down is refused on the introduction, content page and
                    // general info sheets.
                    case CMenu.MoveUpElements:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        MoveUpElements();
                        break;

                    case CMenu.MoveDownElements:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        MoveDownElements();
                        break;

                    // The domain commands below run without any check on the active sheet's name.
                    case CMenu.ShowXbrlDetails:
                        ShowXbrlDetails();
                        break;

                    case CMenu.DeleteCurrentDomain:
                        DeleteCurrentDomain();
                        break;

                    case CMenu.AddDom:
                        AddDom();
                        break;

                    case CMenu.SaveDomainCombination:
                        SaveDomainCombination();
                        break;

                    // The custom-date commands refuse the introduction and content page sheets
                    // with message BP03_01_EM15 rather than BP06_10_EM31.
                    case CMenu.AddCustomDate:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET))
                        {
                            MsgBox.Show(MessageResource.BP03_01_EM15, MessageBoxIcon.Error);
                            break;
                        }
                        AddCustomDate();
                        break;

                    case CMenu.EditCustomDate:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET))
                        {
                            MsgBox.Show(MessageResource.BP03_01_EM15, MessageBoxIcon.Error);
                            break;
                        }
                        EditCustomDate();
                        break;

                    case CMenu.DeleteCustomDate:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET))
                        {
                            MsgBox.Show(MessageResource.BP03_01_EM15, MessageBoxIcon.Error);
                            break;
                        }
                        DeleteCustomDate();
                        break;

                    // Restated and consolidated domain commands refuse only the introduction and
                    // content page sheets.
                    case CMenu.SetRestatedDomain:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        SetRestatedDomain();
                        break;

                    case CMenu.ClearRestatedDomain:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        ClearRestatedDomain();
                        break;

                    case CMenu.AddConsoilidatedDomain:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        AddConsoilidatedDomain();
                        break;

                    case CMenu.DeleteConsolidatedDomain:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        DeleteConsolidatedDomain();
                        break;

                    // The tuple commands run without any sheet check.
                    case CMenu.AddTuple:
                        AddTuple();
                        break;

                    case CMenu.DeleteTuple:
                        DeleteTuple();
                        break;

                    // User labels are refused on six sheet names. Three of them are literal
                    // spellings of an audit report sheet, and the comparison is exact and
                    // case-sensitive.
                    case CMenu.ShowUserLabel:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET || xlWorkSheet.Name == Constant.WorkBookSheetNames.FilingInformation || xlWorkSheet.Name == "AuditReport" || xlWorkSheet.Name == "AuditorReport" || xlWorkSheet.Name == "Auditorsreport")
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        try
                        {
                            // Screen updating is turned off while labels change and turned back on
                            // in the finally, even after an error. The labels are shown only when
                            // CheckAtleastOneLayoutIsHidden, called for the current active sheet,
                            // returns false.
                            CommonData._WORKBOOK.Application.ScreenUpdating = false;
                            if (!CheckAtleastOneLayoutIsHidden(CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet))
                            {
                                ShowUserLabel();
                            }
                        }
                        catch { }
                        finally
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = true;
                        }
                        break;

                    // Follows the same guard, screen-updating and layout check as ShowUserLabel,
                    // but hides the labels.
                    case CMenu.HideUserLabel:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET || xlWorkSheet.Name == Constant.WorkBookSheetNames.FilingInformation || xlWorkSheet.Name == "AuditReport" || xlWorkSheet.Name == "AuditorReport" || xlWorkSheet.Name == "Auditorsreport")
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        try
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = false;
                            if (!CheckAtleastOneLayoutIsHidden(CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet))
                            {
                                HideUserLabel();
                            }
                        }
                        catch { }
                        finally
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = true;
                        }
                        break;

                    // Deleting a user label refuses only the introduction and content page sheets,
                    // unlike show and hide.
                    case CMenu.DeleteUserLabel:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        DeleteSelectedCompanyLabel();
                        break;

                    // Serial-to-note display refuses the introduction, content page and filing
                    // information sheets. The audit report names are allowed here.
                    case CMenu.ShowSerialToNote:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET || xlWorkSheet.Name == Constant.WorkBookSheetNames.FilingInformation)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        try
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = false;
                            if (!CheckAtleastOneLayoutIsHidden(CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet))
                            {
                                ShowSerialToNote();
                            }
                        }
                        catch { }
                        finally
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = true;
                        }
                        break;

                    // Follows the same guard, screen-updating and layout check as
                    // ShowSerialToNote, but hides the serials.
                    case CMenu.HideSerialToNote:
                        if (xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET || xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET || xlWorkSheet.Name == Constant.WorkBookSheetNames.FilingInformation)
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        try
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = false;
                            if (!CheckAtleastOneLayoutIsHidden(CommonData._WORKBOOK.ActiveSheet as Excel.Worksheet))
                            {
                                HideSerialToNote();
                            }
                        }
                        catch { }
                        finally
                        {
                            CommonData._WORKBOOK.Application.ScreenUpdating = true;
                        }
                        break;

                    // The decimal commands refuse the introduction, content page and general info
                    // sheets.
                    case CMenu.IncDecimal:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        IncDecimal();
                        break;

                    case CMenu.DecDecimal:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        DecDecimal();
                        break;

                    // Refused on the same three sheets. After that, a confirmation question is
                    // asked, and only a No answer cancels the clear.
                    case CMenu.ClearSheetData:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        if (MsgBox.Show(MessageResource.BP06_10_EM02, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            break;
                        }
                        // These steps are not inside a try. An exception from the progress run
                        // goes straight to the outer catch, and the RestoreSettings call below is
                        // not reached.
                        CommonData.ApplyLoadRestoreSettings = true;
                        CommonData.LoadOptimizedSettings();
                        CommonData.ApplyLoadRestoreSettings = false;
                        // This ProgressForm call passes no final boolean, unlike the generation
                        // and report calls above.
                        ProgressForm f2 = new ProgressForm(ClearSheetData, string.Empty, "Clearing statement data", string.Empty, "Clearing statement data");
                        f2.RunProgressForm();
                        CommonData.ApplyLoadRestoreSettings = true;
                        CommonData.RestoreSettings();

                        break;

                    // The untagged-row commands refuse the introduction, content page and general
                    // info sheets.
                    case CMenu.HideSelectedUntaggedRows:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        HideSelectedUntaggedRows();
                        break;

                    case CMenu.HideUntaggedRows:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        HideUntaggedRows();
                        break;

                    case CMenu.ShowUntaggedRows:
                        if ((xlWorkSheet.Name == BP61_14.CONST_INTRODUCTION_SHEET) || (xlWorkSheet.Name == BP61_14.CONST_CONTENTPAGE_SHEET) || (xlWorkSheet.Name == Constant.ControlsUI.GeneralInfoSheet))
                        {
                            MsgBox.Show(MessageResource.BP06_10_EM31, MessageBoxIcon.Error);
                            break;
                        }
                        ShowUntaggedRows();
                        break;

                    case CMenu.EditRuleRepository:
                        EditRuleRepository();
                        break;

                    // Importing a rule repository first calls CheckForRuleRepository, and a true
                    // result returns at once. Exporting has no such check and reuses the
                    // importExportRepo variable declared here.
                    case CMenu.ImportRuleRepo:
                        if (CheckForRuleRepository())
                        {
                            return;
                        }
                        ActionImportExportRepo importExportRepo = new ActionImportExportRepo();
                        importExportRepo.ImportRuleRepo();
                        break;

                    case CMenu.ExportRuleRepo:
                        importExportRepo = new ActionImportExportRepo();
                        importExportRepo.ExportRuleRepo();
                        break;

                    case CMenu.Print:
                        PrintTemplate();
                        break;
                    case CMenu.AutoSaveWorkBook:
                        SetAutoSaveTime();
                        break;

                    // The task pane's visibility is recorded before the freeze is changed, so it
                    // is restored only if it was visible to begin with.
                    case CMenu.FreezePane:
                        bool isTaskPaneVisible = false;
                        if (CommonData._WORKBOOK.ActionsPane.Visible)
                        {
                            isTaskPaneVisible = true;
                        }
                        CommonData._WORKBOOK.Application.ActiveWindow.Activate();
                            // If panes are already frozen, they are unfrozen and frozen again at
                            // the active cell, which moves the freeze to the current position.
                            // Around this, the task pane is hidden and shown again unless the
                            // sheet is the content page. The break here leaves the switch.
                            if (CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes)
                            {
                                if (isTaskPaneVisible && xlWorkSheet.Name != BP61_14.CONST_CONTENTPAGE_SHEET)
                                {
                                    xlWorkSheet.Application.DisplayDocumentActionTaskPane = false;


                                }
                                CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = false;
                                Range oldCell = CommonData._WORKBOOK.Application.ActiveWindow.ActiveCell;
                                oldCell.Activate();
                                oldCell.Application.ActiveWindow.FreezePanes = true;
                                if (isTaskPaneVisible && xlWorkSheet.Name != BP61_14.CONST_CONTENTPAGE_SHEET)
                                {
                                    xlWorkSheet.Application.DisplayDocumentActionTaskPane = true;
                                }
                                break;
                            }
                            // If panes were not frozen, the unfreeze changes nothing and the
                            // freeze then applies at the current selection.
                            CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = false;
                            CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = true;

                        break;

                    // The window is activated before unfreezing so the change applies to the
                    // active workbook window.
                    case CMenu.UnfreezePane:
                        iFile.iFileCore.Classes.CommonData._WORKBOOK.Application.ActiveWindow.Activate();
                        iFile.iFileCore.Classes.CommonData._WORKBOOK.Application.ActiveWindow.FreezePanes = false;
                        break;
                    case CMenu.AddParentDom:
                        CalculateParentDomain();
                        break;
                     // If CheckForRuleRepository returns true, the method returns and the finally
                     // still turns screen updating back on. An error from ChangeLanguage is logged
                     // here and rethrown; the outer catch then logs it again and shows GEN_02.
                     case CMenu.ChangeLanguage:
                        try
                        {
                            if (CheckForRuleRepository())
                            {
                                return;
                            }
                            iFile.iFileCore.Classes.CommonData._WORKBOOK.Application.ScreenUpdating = false;
                            ChangeLanguage();

                         }
                         catch (Exception ex)
                         {
                             ApplicationLog.WriteLog(ex);
                             throw ex;
                         }
                         finally
                         {
                            iFile.iFileCore.Classes.CommonData._WORKBOOK.Application.ScreenUpdating = true;
                         }
                        break;
                     // This key is matched as a literal string rather than a CMenu constant.
                     case "EditFiling":
                        iFile.iFileCore.Classes.CommonData.EditFilingInformation();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every exception that escapes a case ends here and is logged and shown with the
                // GEN_02 message. None reaches the caller.
                ApplicationLog.WriteLog(ex);
                MsgBox.Show(MessageResource.GEN_02, ex);
            }
            finally
            {
                Startup.IssAppRun = false;
                // The starting sheet is looked up again by its saved name and selected. If the
                // action renamed or removed it, the failure is ignored.
                if (xlWorkSheet != null)
                {
                    try
                    {
                        (CommonData._WORKBOOK.Worksheets[xlWorkSheet.Name] as Excel.Worksheet).Select();
                    }
                    catch { }
                }
                // An index loop over OpenForms is used, and every form that matches is restored to
                // normal size and activated. The loop does not stop at the first match.
                for (int i = 0; i < System.Windows.Forms.Application.OpenForms.Count; ++i)
                {
                    Form frm = System.Windows.Forms.Application.OpenForms[i];
                    if (frm != null && !frm.IsDisposed)
                    {
                        // A report window is activated only when all of these hold: it is titled
                        // "Human Readable Output", it is named frmAGMCopy or frmReviewCopy, the
                        // key was ViewReport or ViewAGMReport, and the fsh case did not set
                        // isAgmFsh.
                        if (frm.Text == "Human Readable Output")
                        {
                            if (!isAgmFsh)
                            {
                                if (ActionKey.Equals(CMenu.ViewReport) || ActionKey.Equals(CMenu.ViewAGMReport))
                                {
                                    if (frm.Name.Equals("frmAGMCopy") || frm.Name.Equals("frmReviewCopy"))
                                    {
                                        frm.WindowState = FormWindowState.Normal;
                                        frm.Activate();
                                    }
                                }

                            }
                        }
                    }
                }
                // Cleared last, after the sheet has been reselected and the report window handled.
                flagIsStart = false;

            }

        }
    }
}
