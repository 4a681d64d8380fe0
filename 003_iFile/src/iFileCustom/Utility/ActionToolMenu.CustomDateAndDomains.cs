/*
 * Runs the worksheet-menu actions that edit or delete a custom date column, set or clear the
 * restated domain, and add or delete the consolidated (nature of report) domain in a table layout
 * on the active Excel sheet. Each handler follows the same path: it passes the CheckDoubleClick
 * gate, resolves the active cell's placeholder and layout through
 * GetPlaceholderLayoutForActiveCell, and checks that the sheet's extended link allows the
 * attribute. The period handlers also read the column's local start and end dates and compare them
 * with the global periods. Changes that alter the sheet are wrapped in Startup.UnlockAllSheets and
 * Startup.LockAllSheets; after a column or dimension is removed or added, sheet details are
 * reloaded and table placeholders resized. Shared state comes from CommonData (workbook, report
 * nature, restated flag, app config) and from the static CustomDateEditor.prevStDt and prevEndDt
 * fields.
 */
namespace iFile.iFileCustom.Utility
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using iFile.iFileCore.Classes;
    using iFile.iFileCore.UI.Forms;
    using Microsoft.Office.Interop.Excel;

    public partial class ActionToolMenu
    {
        #region Custom Date

        /// <summary>
        /// Lets the user edit the period of a custom date column but refuses the global current and
        /// previous periods, and on a default sheet the previous-to-previous period too. When the
        /// column passes these checks, its period is handed to the AddCustomdate dialog.
        /// </summary>
        private void EditCustomDate()
        {
            // Every action in this handler depends on CheckDoubleClick returning true; otherwise
            // the method does nothing and shows no message.
            if (CheckDoubleClick())
            {
                Worksheet exlSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                // These locals are filled by reference in the next checks; they keep these empty
                // defaults if the lookup fails, which is why a failed lookup returns at once.
                string placeholderName = string.Empty; int index = 0; Placeholder placeholder = null; LayoutDetails layoutDetails = null;
                SheetDetails sheetDetails = new SheetDetails(exlSheet.Name);
                // The attribute check runs before the cell lookup, so a sheet whose extended link
                // does not allow "Custom Date" gets EM15 even when the active cell is outside any
                // layout.
                if (!CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Custom Date")) { _ = MsgBox.Show(MessageResource.BP03_01_EM15, MessageBoxIcon.Error); return; }
                if (!GetPlaceholderLayoutForActiveCell(ref placeholderName, ref index, ref placeholder, ref layoutDetails)) { _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error); return; }
                // A lookup can succeed yet yield index 0; that case is refused with the same
                // message as a failed lookup, because the index is needed below to form the cell
                // reference.
                if (index == 0) { _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error); return; }
                // Tuple layouts and the "LytTxb" layout type are refused, the latter with its own
                // message (EM11) so the user can tell the two cases apart.
                if (layoutDetails.isTupleLayout()) { _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error); return; }
                if (layoutDetails.LayoutType == "LytTxb") { _ = MsgBox.Show(MessageResource.BP03_01_EM11, MessageBoxIcon.Error); return; }
                SheetDetails sheetDetails1 = new SheetDetails(exlSheet.Name);
                // A second, separate attribute check for "Date" follows the layout checks, so its
                // message only appears once the cell is known to sit in a usable layout.
                if (!CommonData.IsAttributeAllowed(sheetDetails1.ExtendedLink, "Date")) { _ = MsgBox.Show(MessageResource.BP06_10_EM05, MessageBoxIcon.Error); return; }
                // The reference text is the placeholder name followed by the index digits, so name
                // "Col" with index 3 gives "Col3".
                Range range = (Range)exlSheet.Range[placeholderName + index.ToString()];
                DateTime currentStartDate, currentEndDate;
                currentStartDate = DateTime.MinValue;
                // The dates are resolved from the table placeholder's start row, so they describe
                // the column's period rather than the active cell's own value.
                currentStartDate = GetPlaceholderValue.GetLocalStartDate(placeholderName, layoutDetails.TablePlaceholder.StartRow, ref exlSheet, ref layoutDetails);
                // Dates are compared as dd/MM/yyyy text, which drops the time of day: two values
                // on the same day at different times give the same string and count as the same
                // period.
                String StartDate = currentStartDate.ToString("dd/MM/yyyy");
                currentEndDate = DateTime.MinValue;
                currentEndDate = GetPlaceholderValue.GetLocalEndDate(placeholderName, layoutDetails.TablePlaceholder.StartRow, ref exlSheet, ref layoutDetails);
                String EndDate = currentEndDate.ToString("dd/MM/yyyy");
                // Both dates must be found (not DateTime.MinValue) before any period comparison;
                // if either is missing the else branch reports EM04 and stops.
                if (((currentEndDate != DateTime.MinValue) && (currentStartDate != DateTime.MinValue)))
                {
                    // A period matches only when both the start and the end strings equal the
                    // global pair; a column sharing only its start date with the current period
                    // passes this test.
                    if ((StartDate == GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy")) && (EndDate == GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy")))
                    {
                        _ = MsgBox.Show(MessageResource.BP03_01_EM06, MessageBoxIcon.Error);
                        return;
                    }
                    else if ((StartDate == GetPlaceholderValue.GlobalPreviousStartDate().ToString("dd/MM/yyyy")) && (EndDate == GetPlaceholderValue.GlobalPreviousEndDate().ToString("dd/MM/yyyy")))
                    {
                        _ = MsgBox.Show(MessageResource.BP03_01_EM07, MessageBoxIcon.Error);
                        return;
                    }
                    Boolean isSheetDefault = false;
                    // The decision uses the isSheetDefault value set through the ref argument, not
                    // the method's return value.
                    Boolean isDefaultSheet = SheetEditorBL.IsDefaultSheet(exlSheet.Name, ref isSheetDefault);
                    if (isSheetDefault)
                    {
                        // The previous-to-previous period is protected only on default sheets; on
                        // other sheets a column with that period can be edited.
                        if ((StartDate == GetPlaceholderValue.GlobalPreviousToPreviousStartDate().ToString("dd/MM/yyyy")) && (EndDate == GetPlaceholderValue.GlobalPreviousToPreviousEndDate().ToString("dd/MM/yyyy")))
                        {
                            _ = MsgBox.Show(MessageResource.BP03_01_EM08, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
                else
                {
                    _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error);
                    return;
                }
                if (((currentEndDate != DateTime.MinValue) && (currentStartDate != DateTime.MinValue)))
                {
                    // The column's existing period is stored in static fields before the dialog
                    // opens, so CustomDateEditor can read it while the modal dialog runs; the
                    // values stay set after this method returns.
                    CustomDateEditor.prevStDt = StartDate;
                    CustomDateEditor.prevEndDt = EndDate;
                    AddCustomdate addCustomdateObj = new AddCustomdate(ref exlSheet, placeholderName, index, true, false);
                    // ShowDialog is modal, so this method resumes only after the dialog closes and
                    // does no further work afterwards.
                    addCustomdateObj.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Deletes a custom date column after confirmation; unlike editing, only the global current
        /// period is protected, so previous periods can be removed.
        /// </summary>
        private void DeleteCustomDate()
        {
            if (CheckDoubleClick())
            {
                Worksheet exlSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                string placeholderName = string.Empty; int index = 0; Placeholder placeholder = null; LayoutDetails layoutDetails = null;
                SheetDetails sheetDetails = new SheetDetails(exlSheet.Name);
                if (!CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Custom Date")) { _ = MsgBox.Show(MessageResource.BP03_01_EM15, MessageBoxIcon.Error); return; }
                if (!GetPlaceholderLayoutForActiveCell(ref placeholderName, ref index, ref placeholder, ref layoutDetails)) { _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error); return; }
                if (index == 0) { _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error); return; }
                if (layoutDetails.isTupleLayout()) { _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error); return; }
                if (layoutDetails.LayoutType == "LytTxb") { _ = MsgBox.Show(MessageResource.BP03_01_EM11, MessageBoxIcon.Error); return; }
                SheetDetails sheetDetails1 = new SheetDetails(exlSheet.Name);
                // Here a failed "Date" attribute check reports EM04, not the BP06_10 message the
                // edit handler uses.
                if (!CommonData.IsAttributeAllowed(sheetDetails1.ExtendedLink, "Date")) { _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error); return; }
                DateTime currentStartDate, currentEndDate;
                currentStartDate = DateTime.MinValue;
                currentStartDate = GetPlaceholderValue.GetLocalStartDate(placeholderName, layoutDetails.TablePlaceholder.StartRow, ref exlSheet, ref layoutDetails);
                String StartDate = currentStartDate.ToString("dd/MM/yyyy");
                currentEndDate = DateTime.MinValue;
                currentEndDate = GetPlaceholderValue.GetLocalEndDate(placeholderName, layoutDetails.TablePlaceholder.StartRow, ref exlSheet, ref layoutDetails);
                String EndDate = currentEndDate.ToString("dd/MM/yyyy");
                // The current-period test runs before the MinValue test, so a missing date is only
                // reported by the later else branch unless its formatted text equals the global
                // current dates.
                if ((StartDate == GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy")) && (EndDate == GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy")))
                {
                    _ = MsgBox.Show(MessageResource.BP03_01_EM05, MessageBoxIcon.Error);
                    return;
                }
                // Both dates must be found for deletion; if either is DateTime.MinValue the user
                // gets EM04 and no confirmation prompt.
                if (((currentStartDate != DateTime.MinValue) && (currentEndDate != DateTime.MinValue)))
                {
                    // Nothing is changed unless the user answers Yes; any other answer leaves the
                    // sheet untouched and locked.
                    if (MsgBox.Show(MessageResource.BP03_01_EM03, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Sheets are unlocked before the layout is modified and relocked as the
                        // final step, so every change between these two calls happens on unlocked
                        // sheets.
                        Startup.UnlockAllSheets(exlSheet.Name);
                        CustomDateEditor customDateObj = new CustomDateEditor();
                        // The group type is worked out from the layout and sheet before the
                        // deletion and passed to DeleteDateFromLayout.
                        string strGrouptype = GroupCompanyEditor.GetLayoutTypeGroupCompany(placeholderName, layoutDetails, exlSheet);
                        customDateObj.DeleteDateFromLayout(StartDate, EndDate, layoutDetails, exlSheet, strGrouptype);

                        SheetEditorBL obj = new SheetEditorBL();
                        // Sheet details are read again after the deletion, so the resize below
                        // works from the layout as it now stands and not from the sheetDetails1
                        // built before the change.
                        sheetDetails1 = obj.GetSheetDetails(exlSheet.Name, true, true);
                        CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(sheetDetails1, exlSheet);

                        Startup.LockAllSheets(exlSheet.Name);
                    }
                }
                else
                {
                    _ = MsgBox.Show(MessageResource.BP03_01_EM04, MessageBoxIcon.Error);
                    return;
                }
            }
        }

        #endregion Custom Date

        #region Restated Domain

        /// <summary>
        /// Sets the restated domain on the column's period, but only when CommonData._IsRestated is
        /// true; otherwise it returns silently. Layouts whose names end in "_TBLYT" and columns
        /// with the global current period are refused.
        /// </summary>
        private void SetRestatedDomain()
        {
            if (CheckDoubleClick())
            {
                Worksheet exlSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                string phName = string.Empty; int index = 0; Placeholder ph = null; LayoutDetails lytDetails = null;
                SheetDetails sheetDetails = new SheetDetails(exlSheet.Name);
                if (!CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Restated")) { _ = MsgBox.Show(MessageResource.BP03_07_EM03, MessageBoxIcon.Error); return; }
                if (!GetPlaceholderLayoutForActiveCell(ref phName, ref index, ref ph, ref lytDetails)) { _ = MsgBox.Show(MessageResource.BP03_07_EM04, MessageBoxIcon.Error); return; }
                if (index == 0) { _ = MsgBox.Show(MessageResource.BP03_07_EM04, MessageBoxIcon.Error); return; }
                // When the restated flag is false, the method does nothing and shows no message.
                Boolean Nature = CommonData._IsRestated;
                if (Nature == true)
                {
                    if (lytDetails.LayoutName.EndsWith("_TBLYT")) { _ = MsgBox.Show(MessageResource.BP03_07_EM03, MessageBoxIcon.Error); return; }
                    SheetDetails sheetDetails1 = new SheetDetails(exlSheet.Name);
                    if (!CommonData.IsAttributeAllowed(sheetDetails1.ExtendedLink, "Restated")) { _ = MsgBox.Show(MessageResource.BP06_10_EM05, MessageBoxIcon.Error); return; }
                    DateTime currentStartDate, currentEndDate;
                    currentStartDate = DateTime.MinValue;
                    currentStartDate = GetPlaceholderValue.GetLocalStartDate(phName, lytDetails.TablePlaceholder.StartRow, ref exlSheet, ref lytDetails);
                    String StartDate = currentStartDate.ToString("dd/MM/yyyy");
                    currentEndDate = DateTime.MinValue;
                    currentEndDate = GetPlaceholderValue.GetLocalEndDate(phName, lytDetails.TablePlaceholder.StartRow, ref exlSheet, ref lytDetails);
                    String EndDate = currentEndDate.ToString("dd/MM/yyyy");
                    // Unlike the custom date handlers, one found date is enough here: a found
                    // start with a MinValue end still proceeds, and then formats the end as the
                    // MinValue day.
                    if ((currentStartDate != DateTime.MinValue || currentEndDate != DateTime.MinValue))
                    {
                        // The current period cannot be marked restated; this branch shows EM01 and
                        // changes nothing.
                        if ((StartDate == GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy")) && (EndDate == GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy")))
                            _ = MsgBox.Show(MessageResource.BP03_07_EM01, MessageBoxIcon.Error);
                        else
                        {
                            Startup.UnlockAllSheets(exlSheet.Name);
                            string strGrouptype = null;
                            strGrouptype = GroupCompanyEditor.GetLayoutTypeGroupCompany(phName, lytDetails, exlSheet);

                            CustomDateEditor customDateObj = new CustomDateEditor();
                            // SetRestatedInLayout gets the period strings, the sheet and the
                            // layout, with null and false as its last two arguments; no
                            // confirmation is asked before the change.
                            customDateObj.SetRestatedInLayout(StartDate, EndDate, exlSheet, lytDetails, null, false);

                            Startup.LockAllSheets(exlSheet.Name);
                        }
                    }
                    else
                        _ = MsgBox.Show(MessageResource.BP03_07_EM04, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Clears the restated domain from a column after confirmation, using the same gates as
        /// SetRestatedDomain. It also requires the restated dimension to be present in the layout
        /// and the restated domain to be present in this column.
        /// </summary>
        private void ClearRestatedDomain()
        {
            if (CheckDoubleClick())
            {
                Worksheet exlSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                string phName = string.Empty; int index = 0; Placeholder ph = null; LayoutDetails lytDetails = null;
                SheetDetails sheetDetails = new SheetDetails(exlSheet.Name);
                if (!CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Restated")) { _ = MsgBox.Show(MessageResource.BP03_07_EM03, MessageBoxIcon.Error); return; }
                if (!GetPlaceholderLayoutForActiveCell(ref phName, ref index, ref ph, ref lytDetails)) { _ = MsgBox.Show(MessageResource.BP03_07_EM04, MessageBoxIcon.Error); return; }
                if (index == 0) { _ = MsgBox.Show(MessageResource.BP03_07_EM04, MessageBoxIcon.Error); return; }
                Boolean Nature = CommonData._IsRestated;
                if (Nature == true)
                {
                    if (lytDetails.LayoutName.EndsWith("_TBLYT")) { _ = MsgBox.Show(MessageResource.BP03_07_EM03, MessageBoxIcon.Error); return; }
                    SheetDetails sheetDetails1 = new SheetDetails(exlSheet.Name);
                    if (!CommonData.IsAttributeAllowed(sheetDetails1.ExtendedLink, "Restated")) { _ = MsgBox.Show(MessageResource.BP06_10_EM05, MessageBoxIcon.Error); return; }
                    DateTime currentStartDate, currentEndDate;
                    currentStartDate = DateTime.MinValue;
                    currentStartDate = GetPlaceholderValue.GetLocalStartDate(phName, lytDetails.TablePlaceholder.StartRow, ref exlSheet, ref lytDetails);
                    String StartDate = currentStartDate.ToString("dd/MM/yyyy");
                    currentEndDate = DateTime.MinValue;
                    currentEndDate = GetPlaceholderValue.GetLocalEndDate(phName, lytDetails.TablePlaceholder.StartRow, ref exlSheet, ref lytDetails);
                    String EndDate = currentEndDate.ToString("dd/MM/yyyy");
                    if ((currentStartDate != DateTime.MinValue || currentEndDate != DateTime.MinValue))
                    {
                        if ((StartDate == GetPlaceholderValue.GlobalCurrentStartDate().ToString("dd/MM/yyyy")) && (EndDate == GetPlaceholderValue.GlobalCurrentEndDate().ToString("dd/MM/yyyy")))
                            _ = MsgBox.Show(MessageResource.BP03_07_EM01, MessageBoxIcon.Error);
                        else
                        {
                            // If the restated dimension or the column's restated domain is absent,
                            // the method ends silently with no message, since there is nothing to
                            // clear.
                            if (CustomDateEditor.IsRestatedDimensionPresent(lytDetails, exlSheet, out int restatedDefDmIndex) == true)
                            {
                                if (CustomDateEditor.IsRestatedDomainPresentInColumn(lytDetails, phName, exlSheet) == true)
                                {
                                    if (MsgBox.Show(MessageResource.BP03_07_EM02, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        Startup.UnlockAllSheets(exlSheet.Name);
                                        string strGrouptype = null;
                                        strGrouptype = GroupCompanyEditor.GetLayoutTypeGroupCompany(phName, lytDetails, exlSheet);
                                        CustomDateEditor customDateObj = new CustomDateEditor();
                                        // Unlike the set handler, the computed group type is
                                        // passed to ClearRestatedInLayout.
                                        customDateObj.ClearRestatedInLayout(StartDate, EndDate, exlSheet, lytDetails, strGrouptype, false);
                                        Startup.LockAllSheets(exlSheet.Name);
                                    }
                                }
                            }
                        }
                    }
                    else
                        _ = MsgBox.Show(MessageResource.BP03_07_EM04, MessageBoxIcon.Error);
                }
            }
        }

        #endregion Restated Domain

        #region Consolidated Domain

        #region BP06.10 Nature Of Report

        /// <summary>
        /// Adds the nature-of-report dimension to the layout when the report nature is
        /// "Consolidated" and the dimension is not there yet; if it already exists, the user is
        /// told and nothing changes. No confirmation is asked.
        /// </summary>
        private void AddConsoilidatedDomain()
        {
            if (CheckDoubleClick())
            {
                Worksheet exlSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                string phName = string.Empty; int index = 0; Placeholder ph = null; LayoutDetails lytDetails = null;
                if (!GetPlaceholderLayoutForActiveCell(ref phName, ref index, ref ph, ref lytDetails)) { _ = MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Error); return; }
                if (index == 0) { _ = MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Error); return; }
                // String != is an exact, case-sensitive comparison, so any value other than
                // "Consolidated" (for example "consolidated") goes to the empty block and the
                // action does nothing, with no message.
                if (CommonData._NatureofReport != "Consolidated") { }
                else
                {
                    // In this handler the layout name and attribute checks come after the
                    // report-nature test, so their messages only appear for consolidated reports.
                    if (lytDetails.LayoutName.EndsWith("_TBLYT")) { _ = MsgBox.Show(MessageResource.BP06_10_EM05, MessageBoxIcon.Error); return; }
                    SheetDetails sheetDetails = new SheetDetails(exlSheet.Name);
                    if (!CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Consolidated")) { _ = MsgBox.Show(MessageResource.BP06_10_EM05, MessageBoxIcon.Error); return; }
                    // The dimension is added only when it is absent; otherwise the else branch
                    // shows EM07 as information.
                    if (!GroupCompanyEditor.IsNatureOfReportDimensionPresent(lytDetails, exlSheet, out int restatedDefDmIndex))
                    {
                        Startup.UnlockAllSheets(exlSheet.Name);
                        GroupCompanyEditor obj = new GroupCompanyEditor();
                        obj.AddCompanyToLayout(lytDetails, exlSheet, out int NatureOfReportDimensionIndex, false);

                        SheetEditorBL obj1 = new SheetEditorBL();
                        // Sheet details are reloaded after the dimension is added, so the
                        // placeholder resize reflects the layout's new dimension.
                        sheetDetails = obj1.GetSheetDetails(exlSheet.Name, true, true);
                        CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(sheetDetails, exlSheet);
                        Startup.LockAllSheets(exlSheet.Name);
                    }
                    else
                        _ = MsgBox.Show(MessageResource.BP06_10_EM07, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Removes the nature-of-report dimension from a consolidated report's layout after
        /// confirmation. It refuses when the dimension is absent, and also when the sheet's link is
        /// one listed as company-only in configuration.
        /// </summary>
        private void DeleteConsolidatedDomain()
        {
            if (CheckDoubleClick())
            {
                Worksheet exlSheet = CommonData._WORKBOOK.ActiveSheet as Worksheet;
                string phName = string.Empty; int index = 0; Placeholder ph = null; LayoutDetails lytDetails = null;
                if (!GetPlaceholderLayoutForActiveCell(ref phName, ref index, ref ph, ref lytDetails)) { _ = MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Error); return; }
                if (index == 0) { _ = MsgBox.Show(MessageResource.BP06_10_EM01, MessageBoxIcon.Error); return; }
                if (CommonData._NatureofReport != "Consolidated") { }
                else
                {
                    if (lytDetails.LayoutName.EndsWith("_TBLYT")) { _ = MsgBox.Show(MessageResource.BP06_10_EM05, MessageBoxIcon.Error); return; }
                    SheetDetails sheetDetails = new SheetDetails(exlSheet.Name);
                    if (!CommonData.IsAttributeAllowed(sheetDetails.ExtendedLink, "Consolidated")) { _ = MsgBox.Show(MessageResource.BP06_10_EM05, MessageBoxIcon.Error); return; }
                    // The company-only and confirmation steps run only when the dimension is
                    // present; when it is absent EM09 is shown as information.
                    if (GroupCompanyEditor.IsNatureOfReportDimensionPresent(lytDetails, exlSheet, out int NatureOfReportDimensionIndex))
                    {
                        // The ELR part of the sheet's extended link is looked up in the configured
                        // OnlyCompanyElr collection; any match stops the deletion with EM33 before
                        // the user is asked.
                        if (CommonData._APPCONFIG.OnlyCompanyElr.Contains(sheetDetails.ExtendedLink.ElrPart())) { _ = MsgBox.Show(MessageResource.BP06_10_EM33, MessageBoxIcon.Error); return; }
                        if (MsgBox.Show(MessageResource.BP06_10_EM08, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Startup.UnlockAllSheets(exlSheet.Name);
                            GroupCompanyEditor obj = new GroupCompanyEditor();
                            obj.DeleteCompanyFromLayout(lytDetails, exlSheet);

                            SheetEditorBL obj2 = new SheetEditorBL();
                            sheetDetails = obj2.GetSheetDetails(exlSheet.Name, true, true);
                            // After deletion, details are read again and placeholders resized
                            // before the sheets are relocked, as in the add handler.
                            CommonData.ResizeTablePlaceholdersWithLinkDataInstructions(sheetDetails, exlSheet);
                            Startup.LockAllSheets(exlSheet.Name);
                        }
                        else { return; }
                    }
                    else
                        _ = MsgBox.Show(MessageResource.BP06_10_EM09, MessageBoxIcon.Information);
                }
            }
        }

        #endregion BP06.10 Nature Of Report

        #endregion Consolidated Domain

    }
}
