/*
 * Builds reference data for the workbook's form and saves it as XML to a file picked in a save
 * dialog. GetElementMasterData reads the global start date, end date, unit and scale once, then
 * walks each visible, unlocked iFile sheet and each of its layouts. For every cell it gets the
 * XBRL properties from LayoutData.GetLayoutXbrlData and gathers deduplicated lists of units,
 * primary elements, dimension-domain pairs, dimension combinations and typed dimensions, with ids
 * and standard labels resolved through one TaxonomyManaging instance. GetLayoutCellPropertiesDump
 * instead writes the collected cell properties as they are, and puts any layout errors in a second
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenvaNia.Classes;
using TaxonomyLoader;
using System.Xml.Serialization;
using Microsoft.Office.Tools.Excel;
using System.Windows.Forms;
using iFile.Project;

namespace iFile.Classes
{
    public class ElementMasterProperties
    {
        public static void GetElementMasterData()
        {
            TaxonomyManaging taxonomyMan = new TaxonomyManaging();
            List<LayoutCellProperties> layutCellPropertiesList = new List<LayoutCellProperties>();
            List<ElementDetails> lstEle = new List<ElementDetails>();
            List<DimensionDetails> lstDim = new List<DimensionDetails>();
            List<TypedDimensionDetails> lstTypDim = new List<TypedDimensionDetails>();
            List<ContextDetails> lstContext = new List<ContextDetails>();
            List<Unit> lstFormUnit = new List<Unit>();
            // The full unit catalogue is loaded once and searched only for cells whose unit label
            // is not yet in lstFormUnit.
            List<Unit> units = Unit.GetUnits(true, true, true, true);
            // Get Start date and end Date from UI Data collection
            DateTime startdate = Project.GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime enddate = Project.GetPlaceholderValue.GlobalCurrentEndDate();
            string scale = Project.GetPlaceholderValue.GlobalScale();
            string unit = Project.GetPlaceholderValue.GlobalUnit();
            // A sheet is skipped when its upper-cased name is in the locked list, when
            // SheetEditorBL does not count it as an iFile sheet, or when it is hidden or very
            // hidden.
            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                if (CommonData._LOCKEDSHEETNAMES.Contains(ws.Name.ToUpper()))
                    continue;
                if (!SheetEditorBL.IsiFileSheet(ws.Name))
                    continue;
                if (ws.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                    continue;
                SheetEditorBL sheetEditorBL = new SheetEditorBL();
                SheetDetails sheetDetails = sheetEditorBL.GetSheetDetails(ws.Name, true, true);
                for (int Index = 0; Index < sheetDetails.Layouts.Count; Index++)
                {
                    List<ErrorResult> errors = null;
                    // Every layout is read with the same global period, unit and scale.
                    layutCellPropertiesList = LayoutData.GetLayoutXbrlData(ws, sheetDetails.Layouts[Index], startdate, enddate, unit, scale, false, false, out errors);
                    for (int rowIndex = 0; rowIndex < layutCellPropertiesList.Count; rowIndex++)
                    {
                        Unit unitOfx = new Unit();
                        ElementDetails eledetail = new ElementDetails();
                        DimensionDetails dimdetail = new DimensionDetails();
                        TypedDimensionDetails typdimdetail = new TypedDimensionDetails();
                        //Unit
                        unitOfx = lstFormUnit.Find(p => p.UnitLabel == layutCellPropertiesList[rowIndex].Unit);
                        if (unitOfx == null)
                        {
                            for (int i = 0; i < units.Count; i++)
                            {
                                if (units[i].UnitLabel == layutCellPropertiesList[rowIndex].Unit)
                                {
                                    lstFormUnit.Add(units[i]);
                                    break;
                                }
                            }

                        }
                        //Element
                        eledetail = lstEle.Find(p => p.PrimaryElementID == layutCellPropertiesList[rowIndex].PrimaryElement.ElHref.Split('#')[1]);
                        if (eledetail == null)
                        {
                            // On first sight the id, data type and period type come from the
                            // taxonomy element, and the label comes from the standard label role.
                            XsdElement xsdEl = taxonomyMan.GetElementDetailByHref(layutCellPropertiesList[rowIndex].PrimaryElement.ElHref);
                            lstEle.Add(new ElementDetails
                                        {
                                            PrimaryElementID = xsdEl.Id,
                                            PrimaryElementLabel = taxonomyMan.GetLabelValue(layutCellPropertiesList[rowIndex].PrimaryElement.ElHref, "http://www.xbrl.org/2003/role/label"),
                                            Datatype = xsdEl.Type,
                                            PeriodType = xsdEl.PeriodType
                                        });
                        }
                        //Context
                        if (layutCellPropertiesList[rowIndex].DomainElements != null)// if it is not break
                        {
                            // Looks for an existing context with the same number of dimensions in
                            // which every stored dimension-domain pair also occurs among this
                            // cell's domain elements. Because the counts are equal, the same pairs
                            // listed in another order still match.
                            int cIndex = 0;
                            bool existflag = false;
                            for (; cIndex < lstContext.Count; cIndex++)
                            {
                                if (lstContext[cIndex].DimensionCombinations.Count == layutCellPropertiesList[rowIndex].DomainElements.Count)
                                {//Dimension combinations Count matches
                                    List<DimensionDetails> existingDims = lstContext[cIndex].DimensionCombinations;
                                    List<DomainElement> newDomEle = layutCellPropertiesList[rowIndex].DomainElements;

                                    for (int j = 0; j < existingDims.Count; j++)
                                    {
                                        // existflag ends true only if every existing pair was
                                        // found; the first pair that is missing ends the check for
                                        // this context.
                                        existflag = false;
                                        for (int k = 0; k < newDomEle.Count; k++)
                                        {
                                            existflag = false;

                                            if (newDomEle[k].DimHref.Split('#')[1] == existingDims[j].DimensionID && newDomEle[k].DomHref.Split('#')[1] == existingDims[j].DomainID)
                                            {//Dimension and domain matches
                                                existflag = true;
                                                break;
                                            }
                                        }
                                        if (existflag == false)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // The search stops at the first matching context; existflag stays
                                // true, so no new context is added.
                                if (existflag == true)
                                {
                                    break;
                                }
                            }
                            // When nothing matched, a new context is built from the cell's pairs,
                            // and any pair whose dimension or domain the taxonomy cannot resolve
                            // is skipped.
                            if (existflag == false)
                            {
                                string contextStr = "";
                                List<DimensionDetails> temp_lstDim = new List<DimensionDetails>();
                                foreach (DomainElement dm in layutCellPropertiesList[rowIndex].DomainElements)
                                {
                                    XsdElement dimXsdEl = taxonomyMan.GetElementDetailByHref(dm.DimHref);
                                    XsdElement domXsdEl = taxonomyMan.GetElementDetailByHref(dm.DomHref);
                                    if (dimXsdEl == null || domXsdEl == null)
                                        continue;
                                    temp_lstDim.Add(new DimensionDetails
                                                    {
                                                        DimensionID = dimXsdEl.Id,
                                                        DimensionLabel = taxonomyMan.GetLabelValue(dm.DimHref, "http://www.xbrl.org/2003/role/label"),
                                                        DomainID = domXsdEl.Id,
                                                        DomainLabel = taxonomyMan.GetLabelValue(dm.DomHref, "http://www.xbrl.org/2003/role/label")
                                                    });
                                    // ContextString joins the domain names in the cell's order,
                                    // e.g. domains Abc and Xyz give "_Abc_Xyz", which the
                                    // TrimStart below turns into "Abc_Xyz".
                                    contextStr = contextStr + "_" + domXsdEl.Name;
                                    // DimensionList is kept apart from the contexts and holds each
                                    // dimension-domain pair once across all cells.
                                    dimdetail = lstDim.Find(p => p.DimensionID == dimXsdEl.Id && p.DomainID == domXsdEl.Id);
                                    if (dimdetail == null)
                                    {
                                        lstDim.Add(new DimensionDetails
                                        {
                                            DimensionID = dimXsdEl.Id,
                                            DimensionLabel = taxonomyMan.GetLabelValue(dm.DimHref, "http://www.xbrl.org/2003/role/label"),
                                            DomainID = domXsdEl.Id,
                                            DomainLabel = taxonomyMan.GetLabelValue(dm.DomHref, "http://www.xbrl.org/2003/role/label")
                                        });
                                    }
                                }
                                contextStr = contextStr.TrimStart('_');
                                lstContext.Add(new ContextDetails { DimensionCombinations = temp_lstDim, ContextString = contextStr });
                            }
                        }


                        //Typed Dims
                        if (layutCellPropertiesList[rowIndex].TypedDomainElements != null && layutCellPropertiesList[rowIndex].TypedDomainElements.Count > 0)
                        {
                            foreach (DomainElement dm in layutCellPropertiesList[rowIndex].TypedDomainElements)
                            {
                                XsdElement typdimXsdEl = taxonomyMan.GetElementDetailByHref(dm.DimHref);
                                // Typed dimensions that cannot be resolved are left out.
                                if (typdimXsdEl == null)
                                    continue;
                                typdimdetail = lstTypDim.Find(p => p.DimensionID == typdimXsdEl.Id);
                                if (typdimdetail == null)
                                {
                                    lstTypDim.Add(new TypedDimensionDetails
                                    {
                                        DimensionID = typdimXsdEl.Id,
                                        DimensionLabel = taxonomyMan.GetLabelValue(dm.DimHref, "http://www.xbrl.org/2003/role/label")
                                    });
                                }
                            }
                        }
                    }
                }
            }
            // The lists are stored even when empty, so a workbook with no qualifying sheets still
            // gives a document with the version and empty lists.
            FormMasterDetails masterObj = new FormMasterDetails()
            {
                FormVersionId = CommonData._PROJECTCONFIG.VersionNo,
                ElementList = lstEle,
                UnitList = lstFormUnit,
                DimensionList = lstDim,
                TypedDimensionList = lstTypDim,
                ContextList = lstContext
            };
            // Cancelling the dialog throws away everything collected above, and no file is
            // written.
            SaveFileDialog sd2 = new SaveFileDialog() { Filter = "Serialized XML File(*.xml)|*.xml" };
            sd2.FileName = "ElementMasterProperties.xml";
            if (sd2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(FormMasterDetails));
                    using (System.IO.TextWriter writer = new System.IO.StreamWriter(sd2.FileName))
                    {
                        ser.Serialize(writer, masterObj);
                    }
                    MessageBox.Show("Serialization Successful", "BRADENO iFile");
                }
                catch
                {
                    // A failed write removes whatever part of the file was already created before
                    // the error is reported.
                    if (System.IO.File.Exists(sd2.FileName))
                        System.IO.File.Delete(sd2.FileName);
                    MessageBox.Show("Error, Serialization Failed", "BRADENO iFile");
                }
            }
        }

        public static void GetLayoutCellPropertiesDump()
        {
            List<LayoutCellProperties> layutCellPropertiesList = new List<LayoutCellProperties>();
            List<ErrorResult> errorResList = new List<ErrorResult>();
            DateTime sDate = Project.GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime eDate = Project.GetPlaceholderValue.GlobalCurrentEndDate();
            string unit = Project.GetPlaceholderValue.GlobalUnit();
            string scale = Project.GetPlaceholderValue.GlobalScale();

            foreach (Microsoft.Office.Interop.Excel.Worksheet ws in CommonData._WORKBOOK.Sheets)
            {
                SheetDetails sheetDetails = null;
                SheetEditorBL sbl = new SheetEditorBL();
                sheetDetails = sbl.GetSheetDetails(ws.Name, true, true);
                // Sheets are picked here by the IsActive flag of their SheetDetails rather than by
                // the locked-name list; hidden sheets are still skipped.
                if (!sheetDetails.IsActive)
                    continue;
                if (ws.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible)
                    continue;
                foreach (var item in sheetDetails.Layouts)
                {
                    List<ErrorResult> eres = null;
                    // Results from all layouts of all sheets go into one flat list; eres must be
                    // non-null because its Count is read.
                    List<LayoutCellProperties> getRes = LayoutData.GetLayoutXbrlData(ws, item, sDate, eDate, unit, scale, false, true, out eres);
                    if (getRes.Count > 0)
                        layutCellPropertiesList.AddRange(getRes);
                    if (eres.Count > 0)
                        errorResList.AddRange(eres);
                }
            }
            SaveFileDialog sdg = new SaveFileDialog() { Filter = "Serialized XML File(*.xml)|*.xml" };
            sdg.FileName = "LayoutCellProperties.xml";
            if (sdg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<LayoutCellProperties>));
                using (System.IO.TextWriter writer = new System.IO.StreamWriter(sdg.FileName))
                {
                    ser.Serialize(writer, layutCellPropertiesList);
                }
                if (errorResList.Count > 0)
                {
                    // The error file goes in the same folder as the chosen file, with
                    // "_LayoutErrors" added to the name, e.g. Cells.xml gives
                    // Cells_LayoutErrors.xml. It is written only when errors were collected.
                    string spth = System.IO.Path.GetDirectoryName(sdg.FileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(sdg.FileName) + "_LayoutErrors.xml";
                    XmlSerializer seri = new XmlSerializer(typeof(List<ErrorResult>));
                    using (System.IO.TextWriter writer = new System.IO.StreamWriter(spth))
                    {
                        seri.Serialize(writer, errorResList);
                    }
                }
                MessageBox.Show("Serialization Successful", "BRADENO iFile");
            }
            catch
            {
                // Only the main file is removed on failure; an error file that was already written
                // stays.
                if (System.IO.File.Exists(sdg.FileName))
                    System.IO.File.Delete(sdg.FileName);
                MessageBox.Show("Error, Serialization Failed", "BRADENO iFile");
            }
        }
    }
}
