/*
 * Turns the filled cells of one Excel worksheet into XBRL instance data and validation errors.
 * FillInstanceData walks every layout of the sheet and every cell of that layout's table area. For
 * each cell it resolves the primary element, dimensions and unit through the taxonomy, then
 * converts the cell text according to the data type and scale. The resulting contexts, units,
 * facts and footnotes are appended to the InstanceData passed by reference. A cell problem is
 * recorded in the caller's error list and the cell is skipped, so one bad cell does not stop the
 * sheet. After the cells, sheet-level validations, rules and calculations run in a fixed order,
 * and the two public lookup helpers rebuild cell text and labels for duplicate-value errors from
 * the layout cell properties collected along the way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web;
using IC = ICSharpCode.SharpZipLib.Zip;
using System.Configuration;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using office = Microsoft.Office.Core;
using System.Xml;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using Microsoft.Win32;

using TaxonomyLoader;
using ExtensionMethods = iFile.Classes.ExtensionMethods;

using iFile.Project;
using iFile.Classes;

using ZenvaNia.Classes;
using iFile.Package.InsGen;
using InstanceData = TaxonomyLoader.InstanceData;

namespace iFile.Package.InsGen
{
    /// <summary>
    /// Holds only the taxonomy manager as state. All results flow back through the reference
    /// parameters of FillInstanceData and through the shared CommonData lists.
    /// </summary>
    class GenDataInstance
    {
        /// <summary>
        /// Fills tempinsd from worksheet ws. AllSheetsEmpty is only ever set to false here, so a
        /// caller that starts it true can run this over several sheets and learn whether any held
        /// data. dblId is a running counter raised once per non-empty cell and used in footnote
        /// ids, so reusing the same variable across sheets keeps those ids distinct. NamespacesUsed
        /// gains the namespace of each element, dimension, domain and typed domain used, each
        /// appended only if not already present.
        /// </summary>
        public void FillInstanceData(Excel.Worksheet ws, ref List<ErrorResult> errorList, ref bool AllSheetsEmpty, ref double dblId, ref List<String> NamespacesUsed, ref InstanceData tempinsd)
        {
            // toOverride decides what happens to a duplicate fact with a different value. It stays
            // true, and such a conflict is reported, unless both the AutoFillValues and
            // ToOverrideDuplicate settings are "true". In that case the conflict is ignored and
            // the first value is kept.
            bool toOverride = true;
            if (ConfigurationSettings.AppSettings["AutoFillValues"] == "true" && ConfigurationSettings.AppSettings["ToOverrideDuplicate"] == "true")
            {
                toOverride = false;
            }
            GenerationDetails generationDetail = new GenerationDetails();
            SheetEditorBL sheetBusinessLayer = new SheetEditorBL();
            bool isValuePresent = false;
            // Sheet details supply the layouts looped over below. Units and scales are loaded once
            // per sheet and searched by label for each cell through GetUnit and
            // GetScaleMultiplier.
            SheetDetails sheetDetails = sheetBusinessLayer.GetSheetDetails(ws.Name, true, true);
            List<Unit> units = Unit.GetUnits(true, true, true, true);
            List<ScaleDetails> scales = ScaleDetails.GetScales();
            // The entity identifier and the global periods, scale and unit are read once per
            // sheet. The current start and end dates, unit and scale are passed on to
            // GetLayoutXbrlData, and each cell then brings its own dates back for its context.
            string entityIdentifier = GetPlaceholderValue.GetIdentifier();
            DateTime currentStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
            DateTime currentEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
            DateTime previousStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
            DateTime previousEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
            string scale = GetPlaceholderValue.GlobalScale();
            string unit = GetPlaceholderValue.GlobalUnit();
            CustomValidation customVal = new CustomValidation();
            DataValidations objDataValidations = new DataValidations();
            List<FormulaRelation> formulaLayoutXml = new List<FormulaRelation>();
            // When the sheet's formulas need recalculating, the formula relation is generated
            // fresh from the sheet. Otherwise the relation stored under the sheet name is used.
            // Either list is handed to GetLayoutXbrlData for every layout of the sheet.
            bool IsFormulaToRecalculate = FormulaHelper.IsFormulaToRecalculate(ws);
            /*get the Formula Xml relation*/
            if (IsFormulaToRecalculate)
                formulaLayoutXml = FormulaHelper.GenerateFormulaXml(ws);
            else
                formulaLayoutXml = FormulaHelper.GetFormulaRelationForLayout(ws.Name);
            // Each layout is processed fully, cells first and then layout-level checks, before the
            // next one starts. Facts and contexts from earlier layouts stay in tempinsd and take
            // part in the duplicate detection for later cells.
            for (int i = 0; i <= sheetDetails.Layouts.Count - 1; i++)
            {
                // custSheet is reset for each layout and is looked up again inside the cell loop
                // for the dynamic dimension check.
                CustomSheetDetails custSheet = null; ;
                LayoutDetails lyt = sheetDetails.Layouts[i];
                bool isHyperCube = true;
                bool IsLayoutHasValues = false;
                string hycreflink = string.Empty;
                string contexttype = string.Empty;
                // The context type comes from the hypercube the layout links to. When the layout
                // has no hypercube href or the lookup returns nothing, the DefaultContextType
                // setting is used. Later only the value "scenario" matters: it sets isScenario on
                // every explicit and typed member built for this layout.
                hycreflink = lyt.LayoutHycHref;
                if (!string.IsNullOrEmpty(hycreflink))
                {
                    contexttype = txm.GetContextElementForHypercubeByHref(hycreflink);
                }
                if (string.IsNullOrEmpty(contexttype))
                {
                    contexttype = ConfigurationSettings.AppSettings["DefaultContextType"];
                }

                List<ErrorResult> layoutErrors = null;
                // GetLayoutXbrlData returns one properties record per mapped cell, with its
                // primary element, dimensions, unit, scale, dates and labels. It hands back its
                // own errors in layoutErrors. Those are merged into errorList only after the
                // layout's cells are done, together with the digit-limit and per-row custom errors
                // added to the same list.
                List<LayoutCellProperties> lytCellProp = LayoutData.GetLayoutXbrlData(ws, lyt, currentStartDate, currentEndDate, unit, scale, true, true, out layoutErrors, formulaLayoutXml);

                // Footnote element definitions are read from XML once and cached in CommonData.
                // Later layouts and sheets reuse the cache.
                if (CommonData.FootnoteElements == null)
                    CommonData.FootnoteElements = FootnoteElementValue.GetFootnoteElementsFromXml();

                // Footnote lookups below search only this sheet's footnote definitions and texts.
                // Both lists are filtered or loaded once per layout.
                List<FootnoteElement> lstFootnotes = CommonData.FootnoteElements.FindAll(p => p.SheetName == ws.Name);
                List<FootnoteText> lstFootnoteText = LayoutData.GetFootnoteTextList(ws.Name);
                // Rows and columns cover the layout's table placeholder inclusively. Column
                // letters are turned into numbers with Asc for the loop, and back into a name with
                // Chr to match the properties record.
                for (int rowNo = lyt.TablePlaceholder.StartRow; rowNo <= lyt.TablePlaceholder.EndRow; rowNo++)
                {
                    for (int colNo = ExtensionMethods.Asc(lyt.TablePlaceholder.StartCol); colNo <= ExtensionMethods.Asc(lyt.TablePlaceholder.EndCol); colNo++)
                    {
                        string colName = ExtensionMethods.Chr(colNo);
                        // Matches the properties record on column name and row. Each position is
                        // looked up in the whole list.
                        LayoutCellProperties lytCell = lytCellProp.Find(p => p.ColName == colName && p.RowNo == rowNo);

                        // Cells with no properties record, with an empty value, or with a value of
                        // only spaces are skipped without any error. tempval, the trimmed value,
                        // is where every later check and conversion starts; lytCell.CellText
                        // appears only in error reports.
                        if (lytCell == null) continue;
                        if (string.IsNullOrEmpty(lytCell.CellValue)) continue;
                        string tempval = lytCell.CellValue;
                        tempval = tempval.Trim();
                        if (string.IsNullOrEmpty(tempval)) continue;

                        #region Write scale transformation function to create instance data
                        string rawcellvalue = string.Empty;
                        // Reads the cell's displayed text, as Excel formats it, apart from the
                        // value in the properties record. A failure on this COM call is swallowed
                        // and leaves the text empty, which skips the cell. String facts, the
                        // scientific-notation handling and the error-value check use this raw
                        // text.
                        try
                        {
                            rawcellvalue = ((object)(ws.get_Range(colName + rowNo)).Text).ToNullString().Trim();
                        }
                        catch
                        {
                        }
                        if (string.IsNullOrEmpty(rawcellvalue)) continue;
                        // A value on any sheet other than the startup sheet or FilingInfo marks
                        // the filing as not empty. The flag is never set back to true here.
                        if (CommonData._PROJECTCONFIG.StartupSheet != ws.Name && ws.Name != "FilingInfo")
                        {
                            AllSheetsEmpty = false;
                        }
                        isValuePresent = true;
                        IsLayoutHasValues = true;


                        // The counter advances for every cell with displayed text, even when that
                        // cell is rejected later. Footnote ids built from it therefore stay unique
                        // but are not consecutive.
                        dblId = dblId + 1;
                        // References take the form Sheet!Col:Row. For example, cell C12 on a sheet
                        // named BS gives "BS!C:12". The error links below split on '!' to keep
                        // "C:12".
                        string cellReference = String.Concat(((Microsoft.Office.Interop.Excel._Worksheet)ws).Name, "!", colName, ":", rowNo);
                        string concept = string.Empty;
                        // The cell's scale label is mapped to its multiplier, or to 1 when no
                        // label matches. The multiplier later scales numeric values and lowers
                        // their decimals.
                        double elScaleValue = GetScaleMultiplier(scales, lytCell.Scale);

                        string ns = string.Empty;
                        // Resolves the primary element by its href; ns receives the element's
                        // namespace through the ref argument.
                        XsdElement element = txm.GetElementDetailByHref(lytCell.PrimaryElement.ElHref, ref ns);
                        #region region unknow element
                        // An unresolvable primary element is reported as a layout error and the
                        // cell produces no fact. Most rejections in this loop follow the same
                        // pattern: one ElementLink inside one ErrorElement inside one ErrorResult
                        // added to errorList, then continue to the next cell.
                        if (element == null)
                        {
                            ElementLink elLink = new ElementLink();
                            elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                            elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                            elLink.LinkText = string.Concat("Check Primary Element '", lytCell.PrimaryElement.ElHref, "' on cell");
                            ErrorElement errEle = new ErrorElement()
                            {
                                ElementId = string.Empty,
                                ElementContext = string.Empty,
                                ElementValue = lytCell.CellText,
                                IsPrecondElement = false,
                            };
                            errEle.ElementLinks.Add(elLink);

                            ErrorResult err = new ErrorResult()
                            {
                                ErrorId = "Layout Error",
                                DispRuleId = "Layout Error",
                                ErrorType = "Error",
                                ErrorMessage = "Invalid Primary Element",
                                ErrorQuest = string.Empty,
                                ExtendedLink = string.Empty
                            };
                            err.Elements.Add(errEle);
                            errorList.Add(err);
                            continue;
                        }
                        #endregion
                        if (!NamespacesUsed.Contains(ns)) NamespacesUsed.Add(ns);

                        string elName = string.Empty;
                        string dataType = string.Empty;
                        string periodType = string.Empty;
                        if (element != null)
                        {
                            elName = element.Name;
                            dataType = element.Type;
                            periodType = element.PeriodType;
                        }

                        #region region base type of unknown
                        // A data type missing from the known XBRL types is replaced by its known
                        // base type, while element.Type keeps the original. That difference later
                        // triggers a value check against the original type. A null base type
                        // rejects the cell.
                        if (!XbrlType.IsKnownXbrlType(dataType))
                        {
                            dataType = XbrlType.GetKnownBaseType(dataType);
                            if (dataType == null)
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = string.Concat("Unknown Datatype '", dataType, "' for Primary Element '", lytCell.PrimaryElement.ElHref, "' on cell");
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = string.Empty,
                                    ElementContext = string.Empty,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "Layout Error",
                                    DispRuleId = "Layout Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Invalid Datatype",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };
                                err.Elements.Add(errEle);
                                errorList.Add(err);

                                continue;
                            }
                        }
                        #endregion

                        List<ExplicitMember> explicitMembers = new List<ExplicitMember>();
                        #region get explicit members from layout details

                        // Each dimension and domain pair of the cell must resolve in the taxonomy.
                        // A pair that fails is reported and skipped. Its continue moves only to
                        // the next pair, so the fact can still be created with the remaining
                        // members.
                        if (lytCell.DomainElements != null && lytCell.DomainElements.Count > 0)
                        {

                            foreach (DomainElement dmeEl in lytCell.DomainElements)
                            {
                                string dimNs = string.Empty;
                                XsdElement dim = txm.GetElementDetailByHref(dmeEl.DimHref, ref dimNs);
                                #region region unknown dimension
                                if (dim == null)
                                {
                                    ElementLink elLink = new ElementLink();
                                    elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                    elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                    elLink.LinkText = string.Concat("Unknown Dimension '", dmeEl.DimHref, "' on cell");
                                    ErrorElement errEle = new ErrorElement()
                                    {
                                        ElementId = string.Empty,
                                        ElementContext = string.Empty,
                                        ElementValue = lytCell.CellText,
                                        IsPrecondElement = false,
                                    };
                                    errEle.ElementLinks.Add(elLink);

                                    ErrorResult err = new ErrorResult()
                                    {
                                        ErrorId = "Layout Error",
                                        DispRuleId = "Layout Error",
                                        ErrorType = "Error",
                                        ErrorMessage = "Invalid Dimension",
                                        ErrorQuest = string.Empty,
                                        ExtendedLink = string.Empty
                                    };
                                    err.Elements.Add(errEle);
                                    errorList.Add(err);
                                    continue;
                                }
                                #endregion
                                // Namespaces are recorded once each resolves, before the domain is
                                // checked. A dimension whose domain then fails still leaves its
                                // namespace in the list.
                                if (!NamespacesUsed.Contains(dimNs)) NamespacesUsed.Add(dimNs);

                                string domNs = string.Empty;
                                XsdElement dom = txm.GetElementDetailByHref(dmeEl.DomHref, ref domNs);
                                #region region unknown domain
                                if (dom == null)
                                {
                                    ElementLink elLink = new ElementLink();
                                    elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                    elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                    elLink.LinkText = string.Concat("Unknown Domain Member '", dmeEl.DomHref, "' on cell");
                                    ErrorElement errEle = new ErrorElement()
                                    {
                                        ElementId = string.Empty,
                                        ElementContext = string.Empty,
                                        ElementValue = lytCell.CellText,
                                        IsPrecondElement = false,
                                    };
                                    errEle.ElementLinks.Add(elLink);

                                    ErrorResult err = new ErrorResult()
                                    {
                                        ErrorId = "Layout Error",
                                        DispRuleId = "Layout Error",
                                        ErrorType = "Error",
                                        ErrorMessage = "Invalid Domain",
                                        ErrorQuest = string.Empty,
                                        ExtendedLink = string.Empty
                                    };
                                    err.Elements.Add(errEle);
                                    errorList.Add(err);
                                    continue;
                                }
                                #endregion
                                if (!NamespacesUsed.Contains(domNs)) NamespacesUsed.Add(domNs);

                                // Members carry element names and their namespaces separately.
                                // isScenario follows the layout's context type, so all members of
                                // one layout share the same placement.
                                explicitMembers.Add(new ExplicitMember()
                                {
                                    Dimension = dim.Name,
                                    DimensionNs = dimNs,
                                    Domain = dom.Name,
                                    DomainNs = domNs,
                                    isScenario = contexttype == "scenario"
                                });
                            } //foreach
                        }
                        #endregion

                        #region explicit typed members
                        // Typed dimensions are read only when the layout has a placeholder with id
                        // #TYPDIM#. A typed dimension whose href does not resolve is skipped
                        // silently.
                        if (lyt.Placeholders.Exists(p => p.PlaceholderId == "#TYPDIM#"))
                        {
                            if (lytCell.TypedDomainElements != null && lytCell.TypedDomainElements.Count > 0)
                            {
                                foreach (DomainElement dmeEl in lytCell.TypedDomainElements)
                                {
                                    string dimNs = string.Empty;
                                    XsdElement dim = txm.GetElementDetailByHref(dmeEl.DimHref, ref dimNs);
                                    if (dim == null) continue;

                                    if (!NamespacesUsed.Contains(dimNs)) NamespacesUsed.Add(dimNs);

                                    // The typed domain id is the part of the dimension's
                                    // TypedDomainRef after '#'. The type name is the segment after
                                    // the first '_' of that id. For a ref "x.xsd#pfx_Code", the id
                                    // is "pfx_Code" and the type name is "Code". A ref without
                                    // '#', or an id without '_', has no second part, and indexing
                                    // [1] then throws.
                                    string typDomId = dim.TypedDomainRef.Split(new char[] { '#' })[1];
                                    string typDtName = typDomId.Split(new char[] { '_' })[1];

                                    string typDomNs = txm.GetNameSpaceByhrefId(typDomId);
                                    if (!NamespacesUsed.Contains(typDomNs)) NamespacesUsed.Add(typDomNs);

                                    string errElNameDataType = string.Empty;

                                    // The typed value is the DomHref of the cell's typed domain
                                    // element, validated against the type name and its namespace.
                                    // On failure, the message from ValidateData is appended to the
                                    // link text and no member is added. There is no continue here,
                                    // so the cell still goes on to become a fact.
                                    if (!XbrlType.ValidateData(typDtName, typDomNs, dmeEl.DomHref, ref errElNameDataType))
                                    {
                                        ElementLink elLink = new ElementLink();
                                        elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                        elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                        elLink.LinkText = string.Concat("Check Typed Member '", typDtName, "' on cell.", errElNameDataType);
                                        ErrorElement errEle = new ErrorElement()
                                        {
                                            ElementId = string.Empty,
                                            ElementContext = string.Empty,
                                            ElementValue = lytCell.CellText,
                                            IsPrecondElement = false,
                                        };
                                        errEle.ElementLinks.Add(elLink);

                                        ErrorResult err = new ErrorResult()
                                        {
                                            ErrorId = "XBRL Error",
                                            DispRuleId = "XBRL Error",
                                            ErrorType = "Error",
                                            ErrorMessage = "Invalid Typed Value",
                                            ErrorQuest = string.Empty,
                                            ExtendedLink = string.Empty
                                        };
                                        err.Elements.Add(errEle);
                                        errorList.Add(err);
                                    }
                                    else
                                    {
                                        if (dim != null)
                                        {
                                            ExplicitMember typedmember = new ExplicitMember()
                                            {
                                                Dimension = dim.Name,
                                                DimensionNs = dimNs,
                                                TypedDomian = dmeEl.DomHref,
                                                TypedDtName = typDtName,

                                                TypedDtNs = typDomNs,
                                                isScenario = contexttype == "scenario"
                                            };

                                            explicitMembers.Add(typedmember);
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                        #region dynamic dimension check
                        // A DynamicDim customization entry names, per sheet and layout, a
                        // dimension axis that every cell of that layout must carry. It is looked
                        // up again for each cell. When no entry matches this sheet and layout, the
                        // whole check is skipped.
                        SheetCustomization dynamicDimCustomization = CommonData.listCustomSheetDetails.Find(p => p.Type == "DynamicDim");
                        custSheet = dynamicDimCustomization.listSheetRange.Find(p => p.SheetName == ws.Name && p.LayoutName == lyt.LayoutName);
                        if (custSheet != null)
                        {
                            // The configured axis id is turned into an href so it can be compared
                            // with each domain element's DimHref. A cell with no domain elements
                            // at all, or none on that axis, is rejected.
                            string dynamicDimHref = txm.GetHrefById(custSheet.DimensionAxis);
                            if (lytCell.DomainElements != null && lytCell.DomainElements.Count > 0)
                            {
                                bool isDynamicDimApplied = false;
                                foreach (DomainElement dmeEl in lytCell.DomainElements)
                                {
                                    if (dmeEl.DimHref == dynamicDimHref)
                                    {
                                        isDynamicDimApplied = true;
                                        break;
                                    }
                                }
                                if (!isDynamicDimApplied)
                                {
                                    ElementLink elLink = new ElementLink();
                                    elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                    elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                    elLink.LinkText = "Check Dynamic domain applied on cell.";
                                    ErrorElement errEle = new ErrorElement()
                                    {
                                        ElementId = string.Empty,
                                        ElementContext = string.Empty,
                                        ElementValue = lytCell.CellText,
                                        IsPrecondElement = false,
                                    };
                                    errEle.ElementLinks.Add(elLink);

                                    ErrorResult err = new ErrorResult()
                                    {
                                        ErrorId = "XBRL Error",
                                        DispRuleId = "XBRL Error",
                                        ErrorType = "Error",
                                        ErrorMessage = "Check Dynamic domain applied on cell.",
                                        ErrorQuest = string.Empty,
                                        ExtendedLink = string.Empty
                                    };
                                    err.Elements.Add(errEle);
                                    errorList.Add(err);
                                    continue;
                                }
                                // For the cell whose primary element id (the href part after '#')
                                // equals the configured primary element, the cell text itself must
                                // name a member of the dynamic dimension. The check passes when
                                // the dimension yields no domains.
                                if (custSheet.PrimaryElement == lytCell.PrimaryElement.ElHref.Split(new char[] { '#' })[1])
                                {
                                    List<DefinitionArc> domains = new List<DefinitionArc>();
                                    txm.GetAllDomainsForDimension(dynamicDimHref, ref domains);
                                    if (domains != null && domains.Count > 0)
                                    {
                                        bool isMemberFound = false;
                                        foreach (DefinitionArc domain in domains)
                                        {
                                            if (domain.Children != null && domain.Children.Count > 0)
                                            {
                                                foreach (DefinitionArc member in domain.Children)
                                                {
                                                    // Member labels are compared after removing
                                                    // "[member]" and trimming trailing spaces, ignoring
                                                    // case. A label "Region A [member]" therefore
                                                    // matches a cell text "region a". The break leaves
                                                    // only the inner loop, and a found match still ends
                                                    // with isMemberFound true.
                                                    string memberLabel = member.DisplayLabel;
                                                    memberLabel = memberLabel.Replace("[member]", string.Empty);
                                                    memberLabel = memberLabel.TrimEnd();
                                                    if (memberLabel.ToLower() == tempval.ToLower())
                                                    {
                                                        isMemberFound = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        if (!isMemberFound)
                                        {
                                            ElementLink elLink = new ElementLink();
                                            elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                            elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                            elLink.LinkText = "Check Dynamic domain applied on cell with primary value.";
                                            ErrorElement errEle = new ErrorElement()
                                            {
                                                ElementId = string.Empty,
                                                ElementContext = string.Empty,
                                                ElementValue = lytCell.CellText,
                                                IsPrecondElement = false,
                                            };
                                            errEle.ElementLinks.Add(elLink);

                                            ErrorResult err = new ErrorResult()
                                            {
                                                ErrorId = "XBRL Error",
                                                DispRuleId = "XBRL Error",
                                                ErrorType = "Error",
                                                ErrorMessage = "Check Dynamic domain applied on cell with primary value.",
                                                ErrorQuest = string.Empty,
                                                ExtendedLink = string.Empty
                                            };
                                            err.Elements.Add(errEle);
                                            errorList.Add(err);
                                            continue;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = "Check Dynamic domain applied on cell.";
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = string.Empty,
                                    ElementContext = string.Empty,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "XBRL Error",
                                    DispRuleId = "XBRL Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Check Dynamic domain applied on cell.",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };
                                err.Elements.Add(errEle);
                                errorList.Add(err);
                                continue;
                            }
                        }
                        #endregion

                        // A context is built for every accepted cell. It takes the entity
                        // identifier, the scheme from GenerationDetails, and the period from the
                        // cell's own dates. An instant takes only the end date and a duration
                        // takes both dates; any other period type leaves the period unset.
                        InstanceContext insCtx = new InstanceContext();

                        insCtx.EntityIdentifier = entityIdentifier;
                        insCtx.EntityScheme = generationDetail.Scheme;

                        if (periodType == "instant")
                        {
                            insCtx.IsInstant = true;
                            insCtx.InstanceDate = lytCell.EndDate;
                        }
                        else if (periodType == "duration")
                        {
                            insCtx.IsInstant = false;
                            insCtx.PeriodEndDate = lytCell.EndDate;
                            insCtx.PeriodStartDate = lytCell.StartDate;
                        }

                        insCtx.explicitMembers = explicitMembers;
                        #region region context id
                        // The new context is appended only when SetID sets IsContextIDSet.
                        // Otherwise the fact refers to insCtx.Id as SetID left it. An exception in
                        // SetID is swallowed and the flag keeps the value it had at that point.
                        bool IsContextIDSet = false;
                        try
                        {
                            insCtx.SetID(tempinsd.insCtxs, ref IsContextIDSet);
                        }
                        catch
                        {
                        }
                        if (IsContextIDSet)
                        {
                            tempinsd.insCtxs.Add(insCtx);
                        }
                        #endregion

                        InstanceFootNote insFn = null;
                        FootnoteElement grp = null;
                        // The footnote group for the cell is looked up first by exact cell address
                        // with an empty element label. If none is found, the lookup uses the
                        // element name that GetFootNoteDetail reports for the cell, with an empty
                        // cell address. Addresses here are column plus row, such as "C12", not the
                        // Sheet!Col:Row form of cellReference.
                        grp = lstFootnotes.Find(p => p.CellAddress == lytCell.ColName + lytCell.RowNo && p.ElementLabel == string.Empty);

                        if (grp == null)
                        {
                            string elementname = objDataValidations.GetFootNoteDetail(ws, lyt, lytCell.ColName, lytCell.RowNo);
                            if (!string.IsNullOrEmpty(elementname))
                                grp = lstFootnotes.Find(p => p.ElementLabel == elementname && p.CellAddress == string.Empty);
                        }

                        if (grp != null)
                        {
                            // With a group and footnote text for the cell, an InstanceFootNote is
                            // prepared whose three ids share the element name and the counter.
                            // Element Revenue at counter 42 gives id_Revenue_42,
                            // footnotelabel_Revenue_42 and footnote_Revenue_42. The footnote is
                            // attached only later, when the fact is added or merged.
                            FootnoteText ft = lstFootnoteText.Find(p => p.CellAddress == lytCell.ColName + lytCell.RowNo);
                            if (ft != null)
                            {
                                insFn = new InstanceFootNote();
                                insFn.Id = "id_" + elName + "_" + dblId;
                                insFn.FromFootnoteId = "footnotelabel_" + elName + "_" + dblId;
                                insFn.ToFootnoteId = "footnote_" + elName + "_" + dblId;

                                // HTML entities are replaced first. The text is then wrapped in an
                                // XML text node whose OuterXml escapes ampersands and angle
                                // brackets, ready to write into the instance.
                                insFn.FootnoteText = ft.FootnoteValue.ReplaceHtmlEntities();
                                //Handling gt, lt, ampersand, apostrophe, quote

                                insFn.FootnoteText = new XmlDocument().CreateTextNode(insFn.FootnoteText).OuterXml;

                            }
                            else
                            {
                                #region check footnote is requested or not

                                // A group without footnote text makes a footnote mandatory, with
                                // two exceptions. First, when the group lists column labels, only
                                // a cell whose column label (the last '~' segment of its top
                                // label) is in that comma-separated list needs one. Second, a
                                // value of exactly "0" never needs one. Top label "Assets~Current"
                                // with ColLabel "Current,Prior" requires a footnote. The list is
                                // not trimmed, so "Current, Prior" would hold " Prior" with a
                                // leading space.
                                bool CheckFootNoteIsMandatory = true;
                                if (grp != null && !string.IsNullOrEmpty(grp.ColLabel))
                                {
                                    string tempLabel = lytCell.TopCustomLabel.Split(new char[] { '~' }).ToList().Last().ToString();
                                    List<String> tempcollist = grp.ColLabel.Split(new char[] { ',' }).ToList();

                                    if (!tempcollist.Contains(tempLabel))
                                        CheckFootNoteIsMandatory = false;
                                }
                                if (tempval == "0")
                                    CheckFootNoteIsMandatory = false;


                                if (CheckFootNoteIsMandatory == true)
                                {
                                    ElementLink elLink = new ElementLink();
                                    elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                    elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                    elLink.LinkText = string.Concat("Footnote is requested if value is reported for this cell");
                                    ErrorElement errEle = new ErrorElement()
                                    {
                                        ElementId = string.Empty,
                                        ElementContext = string.Empty,
                                        ElementValue = lytCell.CellText,
                                        IsPrecondElement = false,
                                    };
                                    errEle.ElementLinks.Add(elLink);

                                    ErrorResult err = new ErrorResult()
                                    {
                                        ErrorId = "XBRL Error",
                                        DispRuleId = "XBRL Error",
                                        ErrorType = "Error",
                                        ErrorMessage = "Footnote Value Mandatory",
                                        ErrorQuest = string.Empty,
                                        ExtendedLink = string.Empty
                                    };
                                    err.Elements.Add(errEle);
                                    // This error goes to CommonData.FootnoteErrors, not errorList,
                                    // and the cell still produces its fact.
                                    CommonData.FootnoteErrors.Add(err);
                                }
                                #endregion
                            }
                        }
                        else
                        {
                            // Without a group, footnote text entered for the cell still produces a
                            // footnote. Only the mandatory check depends on a group existing.
                            FootnoteText ft = lstFootnoteText.Find(p => p.CellAddress == lytCell.ColName + lytCell.RowNo);
                            if (ft != null)
                            {
                                insFn = new InstanceFootNote();
                                insFn.Id = "id_" + elName + "_" + dblId;
                                insFn.FromFootnoteId = "footnotelabel_" + elName + "_" + dblId;
                                insFn.ToFootnoteId = "footnote_" + elName + "_" + dblId;
                                insFn.FootnoteText = ft.FootnoteValue.ReplaceHtmlEntities();
                                //Handling gt, lt, ampersand, apostrophe, quote
                                insFn.FootnoteText = new XmlDocument().CreateTextNode(insFn.FootnoteText).OuterXml;
                            }
                        }
                        #region check data type & append unit & decimals === based on data type and scale
                        // When the type was replaced by a base type, the value is also validated
                        // against the element's own type. That type is split at its last ':' into
                        // the namespace before it and the local name after. A type "ns:myType"
                        // gives n = 2, local name "myType" and namespace "ns".
                        int n = element.Type.LastIndexOf(':');
                        if (dataType != element.Type)
                        {
                            string errMsg = string.Empty;
                            bool datatypeValueValids = XbrlType.ValidateData(element.Type.Substring(n + 1), element.Type.Substring(0, n), tempval, ref errMsg);
                            if (!datatypeValueValids)
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = string.Concat("Left Label: ", lytCell.LeftCustomLabel, " Top Label: ", lytCell.TopCustomLabel);
                                // This error report uses the context id just assigned, unlike the
                                // earlier layout errors, which leave the element and context
                                // empty.
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = element.Name,
                                    ElementContext = insCtx.Id,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "XBRL Error",
                                    DispRuleId = "XBRL Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Invalid Data Value: Data entered in cell must be of type '" + element.Type.Substring(n + 1) + "'" + errMsg,
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };
                                err.Elements.Add(errEle);
                                errorList.Add(err);
                                continue;
                            }
                        }

                        // The fact carries the element name and namespace, the context id and the
                        // primary element href. The data type branch below fills in the value and,
                        // for numbers only, the unit and decimals.
                        InstanceElement insEl = new InstanceElement();
                        insEl.ElementNs = ns;
                        insEl.Element = elName;
                        insEl.contextRef = insCtx.Id;
                        insEl.ElementHref = lytCell.PrimaryElement.ElHref;
                        // For string types other than textBlockItemType, the cell's displayed text
                        // replaces the trimmed value, so the formatting shown in Excel is kept.
                        // For text blocks, a cell holding the rich text key is replaced with the
                        // stored text block for that sheet and cell when one exists and is not
                        // empty; otherwise the key text stays as the value.
                        if (XbrlType.IsStringType(dataType))
                        {
                            if (dataType != "http://www.xbrl.org/dtr/type/non-numeric:textBlockItemType")
                            {
                                tempval = rawcellvalue;
                            }
                            else
                            {
                                #region rich data handling
                                if (tempval == TextData.RichTextKey)
                                {
                                    TextblockText rt = LayoutData.GetSingleTextblockText(((Microsoft.Office.Interop.Excel._Worksheet)ws).Name, colName, rowNo);
                                    if (rt != null && rt.TextblockValue != "")
                                        tempval = rt.TextblockValue;
                                }
                                #endregion
                            }

                            #region added for Replacing Carriage return(ChrW(133)) and Vertical Tab(ChrW(10)) from string
                            // Character code 133 becomes "..." and character 10 becomes "<br />".
                            // TRUE and FALSE in any case are lowered to the XBRL boolean spelling.
                            // The result is XML-escaped in the same way as footnotes.
                            tempval = tempval.Replace(Convert.ToChar(133).ToString(), "...");

                            tempval = tempval.Replace(Convert.ToChar(10).ToString(), "<br />");

                            #endregion
                            if (tempval.ToUpper() == "FALSE")
                                tempval = "false";
                            if (tempval.ToUpper() == "TRUE")
                                tempval = "true";
                            tempval = tempval.ReplaceHtmlEntities();
                            insEl.value = new XmlDocument().CreateTextNode(tempval).OuterXml;

                        }
                        else if (dataType == "http://www.xbrl.org/2003/instance:dateTimeItemType" || dataType == "http://www.xbrl.org/2003/instance:dateItemType")
                        {
                            // The parse is exact and culture-invariant, so any other layout, extra
                            // text or a time part rejects the cell. Both date and dateTime items
                            // end up as a plain date.
                            DateTime parsedDate = DateTime.MinValue;
                            // Dates are accepted only as dd-MM-yyyy. The conversion below uses
                            // the date parsed with that format.
                            if (!DateTime.TryParseExact(tempval, "dd'-'MM'-'yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out parsedDate))
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = string.Concat("Left Label: ", lytCell.LeftCustomLabel, " Top Label: ", lytCell.TopCustomLabel);
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = insEl.Element,
                                    ElementContext = insEl.contextRef,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "XBRL Error",
                                    DispRuleId = "XBRL Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Invalid Data Value: Data entered in cell must be of type 'DATE , Format dd'-'MM'-'yyyy' only",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };
                                err.Elements.Add(errEle);
                                errorList.Add(err);
                                continue;
                            }
                            // An accepted value is written back as year-month-day with dashes, the
                            // lexical form of an XML Schema date.
                            insEl.value = parsedDate.ToString("yyyy'-'MM'-'dd", System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (dataType == "http://www.xbrl.org/2003/instance:booleanItemType")
                        {
                            // Booleans accept YES, NO, TRUE or FALSE in any case, mapped to
                            // lowercase true or false. Anything else, including 1 or 0, rejects
                            // the cell. Boolean facts get no unit or decimals.
                            if (tempval.ToUpper() == "NO")
                                tempval = "false";
                            else if (tempval.ToUpper() == "YES")
                                tempval = "true";
                            else if (tempval.ToUpper() == "FALSE")
                                tempval = "false";
                            else if (tempval.ToUpper() == "TRUE")
                                tempval = "true";
                            else
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = string.Concat("Left Label: ", lytCell.LeftCustomLabel, " Top Label: ", lytCell.TopCustomLabel);
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = insEl.Element,
                                    ElementContext = insEl.contextRef,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "XBRL Error",
                                    DispRuleId = "XBRL Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Invalid Data Value: Data entered in cell must be of type 'YES/NO' only",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty

                                };
                                err.Elements.Add(errEle);
                                errorList.Add(err);
                                continue;
                            }
                            insEl.value = tempval;
                        }
                        else
                        {
                            #region review added for handling (1.55E-09) value
                            // A value containing "E", such as 1.55E-09, is parsed. If it parses
                            // and is not negative, the displayed text replaces it. If it is
                            // negative and the displayed text is in parentheses, such as "(1.55)",
                            // the value becomes "-1.55". A negative value whose text has no
                            // leading parenthesis, or one that fails to parse, is left as it is.
                            if (tempval.Contains("E"))
                            {
                                double num = -1;
                                bool b = double.TryParse(tempval, out num);
                                if (b)
                                {
                                    if (num < 0)
                                    {
                                        if (rawcellvalue.StartsWith("("))
                                        {
                                            tempval = rawcellvalue.Replace("(", "").Replace(")", "");
                                            tempval = "-" + tempval;
                                        }

                                    }
                                    else
                                    {
                                        tempval = rawcellvalue;
                                    }
                                }
                            }
                            #endregion

                            // The value must now parse as a double, or the cell is rejected as
                            // non-numeric. Only values that parse reach the error-value check
                            // below.
                            double dd = -1;
                            bool c = double.TryParse(tempval, out dd);
                            if (!c)
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = string.Concat("Left Label: ", lytCell.LeftCustomLabel, " Top Label: ", lytCell.TopCustomLabel);
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = insEl.Element,
                                    ElementContext = insEl.contextRef,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "XBRL Error",
                                    DispRuleId = "XBRL Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Invalid Data Value: Data entered in cell must be of type 'NUMERIC' only",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };
                                err.Elements.Add(errEle);
                                errorList.Add(err);

                                continue;
                            }
                            bool isCVErrorSignPresent = false;
                            // A cell whose displayed text is one of the CV error strings or the
                            // division error string is skipped silently, with no fact and no
                            // error.
                            if (iFileConstants.CvErrorStringList.Contains(rawcellvalue) || rawcellvalue == iFileConstants.CvErrorDivString)// handling #DIV/0!, #VALUE! and n.a (CV)
                            {
                                continue;
                            }


                            // The integer part is counted for the digit limit. For example,
                            // "-1234.5" splits to "-1234", the minus is dropped because the value
                            // is negative, and 4 digits are compared with NoOfDigitsUpperLimit.
                            // Exceeding the limit adds an error to layoutErrors, but the fact is
                            // still created.
                            bool isRoundingSignPresent = false;
                            string rounding = tempval.Split(new char[] { '.' })[0];
                            if (Convert.ToDouble(tempval) < 0)
                            {
                                rounding = rounding.Replace("-", "");
                                isRoundingSignPresent = true;
                            }
                            if (rounding.Length > iFileConstants.NoOfDigitsUpperLimit)
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = string.Concat("Left Label: ", lytCell.LeftCustomLabel, " Top Label: ", lytCell.TopCustomLabel);
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = lytCell.PrimaryElement.ElHref,
                                    ElementContext = string.Empty,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "XBRL Error",
                                    DispRuleId = "XBRL Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Invalid Data Value: Please Enter a value between 0 to 999999999999999",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };
                                err.Elements.Add(errEle);
                                layoutErrors.Add(err);
                            }
                            InstanceUnit insUns = null;
                            // Numeric facts need a unit. The cell's unit label must match a unit
                            // from the list loaded at the start, or the cell is rejected as an
                            // invalid unit.
                            Unit unit1 = GetUnit(units, lytCell.Unit);
                            if (unit1 == null)
                            {
                                ElementLink elLink = new ElementLink();
                                elLink.CellReference = cellReference.Split(new char[] { '!' })[1];
                                elLink.SheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ws).Name;
                                elLink.LinkText = string.Concat("Missing unit ", lytCell.Unit, " at cell");
                                ErrorElement errEle = new ErrorElement()
                                {
                                    ElementId = string.Empty,
                                    ElementContext = string.Empty,
                                    ElementValue = lytCell.CellText,
                                    IsPrecondElement = false,
                                };
                                errEle.ElementLinks.Add(elLink);

                                ErrorResult err = new ErrorResult()
                                {
                                    ErrorId = "XBRL Error",
                                    DispRuleId = "XBRL Error",
                                    ErrorType = "Error",
                                    ErrorMessage = "Invalid Unit",
                                    ErrorQuest = string.Empty,
                                    ExtendedLink = string.Empty
                                };
                                err.Elements.Add(errEle);
                                errorList.Add(err);
                                continue;
                            }
                            // The instance unit is added to tempinsd only if no unit already there
                            // has the same Id, measure, numerator and denominator. The fact refers
                            // to it by Id either way.
                            insUns = Unit.GetInstanceUnit(unit1);
                            bool canNotAddUnit = false;
                            foreach (InstanceUnit insu in tempinsd.insUns)
                            {
                                if (insu.Id == insUns.Id && insu.Measure == insUns.Measure &&
                                        insu.UnitDenominator == insUns.UnitDenominator && insu.UnitNumerator == insUns.UnitNumerator)
                                {
                                    canNotAddUnit = true; break;
                                }
                            }
                            if (!canNotAddUnit) tempinsd.insUns.Add(insUns);
                            insEl.unitRef = insUns.Id;

                            #region mapping with ElementDetailsForDecimal.xml file
                            // A per-element decimal setting from CommonData.lstEleDet, matched on
                            // the primary element id after '#', selects how the value is rounded
                            // before trailing zeros are cut. With a setting of "3", a percentage
                            // is formatted to 5 places and other numbers to 3. Any other setting
                            // gives 6 places and 4 places.
                            ElementDetailsForDecimal edfd = null;
                            if (CommonData.lstEleDet != null && CommonData.lstEleDet.Count > 0)
                            {
                                edfd = CommonData.lstEleDet.Find(p => p.Name == lytCell.PrimaryElement.ElHref.Split(new char[] { '#' })[1]);
                            }
                            if (edfd != null)
                            {
                                if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                {
                                    if (edfd.Decimal == "3")
                                    {
                                        tempval = Convert.ToDouble(tempval).ToString("0.00000");
                                    }
                                    else
                                    {
                                        tempval = Convert.ToDouble(tempval).ToString("0.000000");
                                    }
                                    // Zeros are then trimmed in stages. 0.125 with setting "3"
                                    // gives "0.12500", where only the "00" test matches, leaving
                                    // "0.125". A whole 5 gives "5.00000": the five-zero cut leaves
                                    // "5.", no later test matches, and the trailing point stays in
                                    // tempval.
                                    if (tempval.EndsWith("00000"))
                                        tempval = tempval.Substring(0, tempval.Length - 5);
                                    if (tempval.EndsWith("0000"))
                                        tempval = tempval.Substring(0, tempval.Length - 4);
                                    if (tempval.EndsWith("000"))
                                        tempval = tempval.Substring(0, tempval.Length - 3);
                                    if (tempval.EndsWith("00"))
                                        tempval = tempval.Substring(0, tempval.Length - 2);
                                    else if (tempval.EndsWith("0"))
                                        tempval = tempval.Substring(0, tempval.Length - 1);
                                }
                                else
                                {
                                    if (edfd.Decimal == "3")
                                    {
                                        tempval = Convert.ToDouble(tempval).ToString("0.000");
                                    }
                                    else
                                    {
                                        tempval = Convert.ToDouble(tempval).ToString("0.0000");
                                    }
                                    if (tempval.EndsWith("000"))
                                        tempval = tempval.Substring(0, tempval.Length - 3);
                                    if (tempval.EndsWith("00"))
                                        tempval = tempval.Substring(0, tempval.Length - 2);
                                    else if (tempval.EndsWith("0"))
                                        tempval = tempval.Substring(0, tempval.Length - 1);
                                }
                            }
                            else
                            {
                                // Without a per-element setting, percentages keep up to 4 places
                                // and other numbers 2. For 12, the "0.00" format gives "12.00",
                                // and cutting two characters leaves "12.". For 12.5 it gives
                                // "12.50", which becomes "12.5".
                                if (dataType == "http://www.xbrl.org/dtr/type/numeric:percentItemType")
                                {
                                    tempval = Convert.ToDouble(tempval).ToString("0.0000");
                                    if (tempval.EndsWith("000"))
                                        tempval = tempval.Substring(0, tempval.Length - 3);
                                    if (tempval.EndsWith("00"))
                                        tempval = tempval.Substring(0, tempval.Length - 2);
                                    else if (tempval.EndsWith("0"))
                                        tempval = tempval.Substring(0, tempval.Length - 1);
                                }
                                else
                                {
                                    tempval = Convert.ToDouble(tempval).ToString("0.00");
                                    if (tempval.EndsWith(".00"))
                                        tempval = tempval.Substring(0, tempval.Length - 2);
                                    else if (tempval.Contains(".") && tempval.EndsWith("0"))
                                        tempval = tempval.Substring(0, tempval.Length - 1);
                                }
                            }
                            #endregion

                            // Decimals is INF only for a value without a '.' at a multiplier of 1,
                            // for example 125 unscaled. Because "12." from the trimming above
                            // still contains a '.', it yields decimals 0 rather than INF.
                            bool decimalsValueFound = false;
                            if (!tempval.Contains('.'))
                            {
                                if (elScaleValue == 1)
                                {
                                    insEl.decimals = "INF";
                                    decimalsValueFound = true;
                                }
                            }

                            // Otherwise decimals starts at 0, falls by one for each power of ten
                            // in the multiplier, and rises by the digits after the point. For 12.5
                            // at a multiplier of 1000, the loop steps at 1000, 100 and 10, giving
                            // -3 + 1 = -2. A zero value keeps decimals 0.
                            if (!decimalsValueFound)
                            {
                                int decimals = 0;
                                if (Convert.ToDouble(tempval) != 0)
                                {
                                    for (double f = Math.Abs(elScaleValue); (int)(f / 1) >= 10; f = f / 10)
                                        decimals = decimals - 1;

                                    if (tempval.Contains('.'))
                                        decimals = decimals + tempval.Split(new char[] { '.' })[1].Length;
                                }
                                insEl.decimals = decimals.ToString();
                            }
                            // The stored value is the entered number times the multiplier, for
                            // example 12.5 * 1000 = 12500. Text in exponent form is expanded with
                            // ToLongString. The decimal format then writes up to 15 fractional
                            // digits without trailing zeros and drops any trailing point.
                            insEl.value = (Convert.ToDouble(tempval.Trim()) * elScaleValue).ToString();

                            if (insEl.value.Contains("E"))
                                insEl.value = Utility.ToLongString(insEl.value);

                            insEl.value = Convert.ToDecimal(insEl.value).ToString("#0.###############").TrimEnd(new char[] { '.' });
                        }
                        #endregion
                        #endregion
                        // The full Sheet!Col:Row reference is kept on the fact, so a later
                        // duplicate can point back at this cell.
                        insEl.ExcelAddress = cellReference;
                        // A fact already in tempinsd with the same prefixElement and contextRef
                        // counts as the same fact, whether it came from this layout or from
                        // earlier work on the same InstanceData. Equal values only merge
                        // footnotes. Different values raise an error when toOverride is true and
                        // are ignored otherwise. In every duplicate case the new fact itself is
                        // not added.
                        InstanceElement ExistElement = GetExistingElement(tempinsd.insEls, insEl);
                        if (ExistElement != null)
                        {
                            if (ExistElement.value != insEl.value)
                            {
                                if (toOverride)
                                {
                                    // For string types, a conflict is not reported when both cells
                                    // hold the rich text key. Any failure while reading the two
                                    // cells is swallowed and leaves the conflict reported,
                                    // including an empty cell whose Value2 is null and so cannot
                                    // be turned into a string.
                                    if (XbrlType.IsStringType(dataType))
                                    {
                                        bool isValid = true;
                                        try
                                        {
                                            string tempExAdd = ExistElement.ExcelAddress;
                                            // ExcelAddress has the form "Sheet!Col:Row", so a
                                            // split on '!' gives "Sheet" and "Col:Row", and the
                                            // ':' is removed to form the range "ColRow".
                                            // Sheets[...] is then indexed with that first part as
                                            // the sheet name.
                                            string[] shtAndRange = ExistElement.ExcelAddress.Split('!');
                                            string shtNameOnly = shtAndRange[0].Trim(new char[] { '[' }).Trim();
                                            string rangeReferences = shtAndRange[1].Replace(":", string.Empty).Trim(new char[] { ']' }).Trim();

                                            Excel.Range c = (CommonData._WORKBOOK.Sheets[shtNameOnly] as Excel.Worksheet).get_Range(rangeReferences, Type.Missing);
                                            if (((Microsoft.Office.Interop.Excel._Worksheet)ws).get_Range(colName + rowNo).Value2.ToString() == c.Value2.ToString() && c.Value2.ToString() == TextData.RichTextKey)
                                                isValid = false;
                                        }
                                        catch
                                        {
                                        }
                                        // The error lists both facts: the current cell with its
                                        // own labels, and the existing one with text and labels
                                        // recovered from the collected layout cell properties.
                                        if (isValid)
                                        {
                                            ElementLink elLink = new ElementLink();
                                            elLink.CellReference = insEl.ExcelAddress.Split(new char[] { '!' })[1];
                                            elLink.SheetName = insEl.ExcelAddress.Split(new char[] { '!' })[0];
                                            elLink.LinkText = "Left Label: " + lytCell.LeftCustomLabel + " Top Label: " + lytCell.TopCustomLabel;
                                            ErrorElement currentElement = new ErrorElement()
                                            {
                                                ElementId = insEl.Element,
                                                ElementContext = insEl.contextRef,
                                                ElementValue = lytCell.CellText,
                                                IsPrecondElement = false,
                                            };
                                            currentElement.ElementLinks.Add(elLink);

                                            ElementLink exisElLink = new ElementLink();
                                            exisElLink.CellReference = ExistElement.ExcelAddress.Split(new char[] { '!' })[1];
                                            exisElLink.SheetName = ExistElement.ExcelAddress.Split(new char[] { '!' })[0];
                                            exisElLink.LinkText = GetLinkTextFromLayoutCellProperties(ExistElement.ExcelAddress, ref lytCellProp);
                                            ErrorElement existingElement = new ErrorElement()
                                            {
                                                ElementId = ExistElement.Element,
                                                ElementContext = ExistElement.contextRef,
                                                ElementValue = GetCellTextFromLayoutCellProperties(ExistElement.ExcelAddress, ref lytCellProp),
                                                IsPrecondElement = false,
                                            };
                                            existingElement.ElementLinks.Add(exisElLink);

                                            ErrorResult err = new ErrorResult()
                                            {
                                                ErrorId = "XBRL Error",
                                                DispRuleId = "XBRL Error",
                                                ErrorType = "Error",
                                                ErrorMessage = "Data values in the Elements below must be Equal",
                                                ErrorQuest = string.Empty,
                                                ExtendedLink = string.Empty
                                            };
                                            err.Elements.Add(currentElement);
                                            err.Elements.Add(existingElement);
                                            errorList.Add(err);
                                        }
                                    }
                                    else
                                    {
                                        // For numbers, both values are divided by the current
                                        // cell's multiplier so they appear as entered. With a
                                        // multiplier of 1000, stored values 12500 and 13000 are
                                        // shown as 12.5 and 13. The existing fact's value is
                                        // divided by this cell's multiplier as well.
                                        string currentItemvalue = insEl.value;
                                        string existingItemvalue = ExistElement.value;
                                        double divideValue = 0;
                                        if (double.TryParse(currentItemvalue, out divideValue))
                                        {
                                            divideValue = divideValue / elScaleValue;
                                            currentItemvalue = divideValue.ToString();
                                        }

                                        if (double.TryParse(existingItemvalue, out divideValue))
                                        {
                                            divideValue = divideValue / elScaleValue;
                                            existingItemvalue = divideValue.ToString();
                                        }

                                        ElementLink elLink = new ElementLink();
                                        elLink.CellReference = insEl.ExcelAddress.Split(new char[] { '!' })[1];
                                        elLink.SheetName = insEl.ExcelAddress.Split(new char[] { '!' })[0];
                                        elLink.LinkText = "Left Label: " + lytCell.LeftCustomLabel + " Top Label: " + lytCell.TopCustomLabel;
                                        ErrorElement currentElement = new ErrorElement()
                                        {
                                            ElementId = insEl.Element,
                                            ElementContext = insEl.contextRef,
                                            ElementValue = lytCell.CellText,
                                            IsPrecondElement = false,
                                        };
                                        currentElement.ElementLinks.Add(elLink);

                                        ElementLink exisElLink = new ElementLink();
                                        exisElLink.CellReference = ExistElement.ExcelAddress.Split(new char[] { '!' })[1];
                                        exisElLink.SheetName = ExistElement.ExcelAddress.Split(new char[] { '!' })[0];
                                        exisElLink.LinkText = GetLinkTextFromLayoutCellProperties(ExistElement.ExcelAddress, ref lytCellProp);
                                        ErrorElement existingElement = new ErrorElement()
                                        {
                                            ElementId = ExistElement.Element,
                                            ElementContext = ExistElement.contextRef,
                                            ElementValue = GetCellTextFromLayoutCellProperties(ExistElement.ExcelAddress, ref lytCellProp),
                                            IsPrecondElement = false,
                                        };
                                        existingElement.ElementLinks.Add(exisElLink);

                                        ErrorResult err = new ErrorResult()
                                        {
                                            ErrorId = "XBRL Error",
                                            DispRuleId = "XBRL Error",
                                            ErrorType = "Error",
                                            ErrorMessage = "Data values in the Elements below must be Equal",
                                            ErrorQuest = string.Empty,
                                            ExtendedLink = string.Empty
                                        };
                                        err.Elements.Add(currentElement);
                                        err.Elements.Add(existingElement);
                                        errorList.Add(err);
                                    }
                                }

                            }

                            else if (insFn != null)
                            {
                                // With equal values only footnotes are merged. An existing fact
                                // without a footnote takes this one, and the footnote is added to
                                // tempinsd. Otherwise the new text is appended to the footnote
                                // that fact already references, and this footnote object is not
                                // added.
                                if (ExistElement.footnoteId == null)
                                {
                                    ExistElement.footnoteId = insFn.Id;
                                    tempinsd.insFns.Add(insFn);
                                }
                                else
                                {
                                    for (int fnIndex = 0; fnIndex < tempinsd.insFns.Count; fnIndex++)
                                    {
                                        if (tempinsd.insFns[fnIndex].Id == ExistElement.footnoteId)
                                        {
                                            tempinsd.insFns[fnIndex].FootnoteText += insFn.FootnoteText;
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // A new fact is added together with its footnote, if any, linked
                            // through the footnote's id.
                            if (insFn != null)
                            {
                                insEl.footnoteId = insFn.Id;
                                tempinsd.insFns.Add(insFn);
                            }
                            tempinsd.insEls.Add(insEl);
                        }


                    }
                    // Custom validation runs once per row of the table area, after all of that
                    // row's columns, including rows with no values. It writes to layoutErrors and
                    // receives the facts collected so far.
                    customVal.GetCustomValidation(ws, rowNo, lyt, lytCellProp, ref layoutErrors, tempinsd);
                }

                // The layout's cell properties are kept globally so that
                // GetCellTextFromLayoutCellProperties and GetLinkTextFromLayoutCellProperties can
                // describe a duplicate found in a later layout or sheet.
                CommonData.LayoutCellPropertiesList.AddRange(lytCellProp);


                if (layoutErrors.Count > 0)
                    errorList.AddRange(layoutErrors);

                // Checks this one layout for having at least one value, after its errors have been
                // merged.
                customVal.CheckIfLayoutHasAtlerstOneValue(lyt, ws, ref errorList);

            }
            // After all layouts, sheet-level checks run in this order: the sheet's
            // at-least-one-value check, the transitioned feature rule, the general validation
            // rules, the memorandum rule, and finally the calculations. Each one adds to
            // errorList.
            customVal.CheckIfLayoutHasAtlerstOneValue(ws, ref errorList);

            #region rule for transition feature
            customVal.ExecuteNonCompliantTransitionedFeatureRule(ws, ref errorList);
            #endregion

            #region apply validation rules
            objDataValidations.Applyvalidation(ws, ref errorList);
            #endregion

            #region checking if all Layouts of a Sheet have no Value with column O Summary

            customVal.ExecutePSC0300MemorandumRule(ws, ref errorList);

            #endregion
            #region perform calculation and mark them in submission.csv
            Calculations objCalculations = new Calculations();
            objCalculations.performcalculations(ref errorList, ws);
            #endregion
        }

        #region generic methods

        /// <summary>
        /// The taxonomy manager used for every href, namespace and domain lookup above. It is
        /// created with each GenDataInstance, so each instance has its own.
        /// </summary>
        private TaxonomyManaging txm = new TaxonomyManaging();

        /// <summary>
        /// Returns the text of the cell named by an address of the form Sheet!Col:Row; "BS!C:12"
        /// gives sheet BS, column C and row 12. The global CommonData list, which gains each
        /// finished layout's properties, is searched first. Then comes the current layout's list,
        /// which is not yet in the global one. Returns "No Link Found" when the global list is null
        /// or neither list holds the cell. An address without '!' or ':', or with a non-numeric
        /// row, throws.
        /// </summary>
        public string GetCellTextFromLayoutCellProperties(string excelAddress, ref List<LayoutCellProperties> lytCellProp)
        {
            if (CommonData.LayoutCellPropertiesList == null)
                return "No Link Found";
            string shtName = excelAddress.Split(new char[] { '!' })[0];
            string tempcellRef = excelAddress.Split(new char[] { '!' })[1];
            string column = tempcellRef.Split(new char[] { ':' })[0];
            int row = Convert.ToInt32(tempcellRef.Split(new char[] { ':' })[1]);
            LayoutCellProperties lytcllprop = CommonData.LayoutCellPropertiesList.Find(p => p.SheetName == shtName && p.ColName == column && p.RowNo == row);
            if (lytcllprop == null)
            {
                lytcllprop = lytCellProp.Find(p => p.SheetName == shtName && p.ColName == column && p.RowNo == row);
                if (lytcllprop == null) return "No Link Found";
            }
            return lytcllprop.CellText;
        }

        /// <summary>
        /// Uses the same address parsing and two-list lookup as
        /// GetCellTextFromLayoutCellProperties, but returns the left and top labels in the "Left
        /// Label: ... Top Label: ..." form used for the current cell's links.
        /// </summary>
        public string GetLinkTextFromLayoutCellProperties(string excelAddress, ref List<LayoutCellProperties> lytCellProp)
        {
            if (CommonData.LayoutCellPropertiesList == null)
                return "No Link Found";
            string shtName = excelAddress.Split(new char[] { '!' })[0];
            string tempcellRef = excelAddress.Split(new char[] { '!' })[1];
            string column = tempcellRef.Split(new char[] { ':' })[0];
            int row = Convert.ToInt32(tempcellRef.Split(new char[] { ':' })[1]);
            LayoutCellProperties lytcllprop = CommonData.LayoutCellPropertiesList.Find(p => p.SheetName == shtName && p.ColName == column && p.RowNo == row);
            if (lytcllprop == null)
            {
                lytcllprop = lytCellProp.Find(p => p.SheetName == shtName && p.ColName == column && p.RowNo == row);
                if (lytcllprop == null) return "No Link Found";
            }
            return "Left Label: " + lytcllprop.LeftCustomLabel + " Top Label: " + lytcllprop.TopCustomLabel;
        }

        #endregion

        #region helper methods

        private double GetScaleMultiplier(List<ScaleDetails> scales, string scale)
        {
            foreach (ScaleDetails scaleDetail in scales)
            {
                if (scaleDetail.ScaleLabel == scale)
                    return Convert.ToDouble(scaleDetail.ScaleMultiplier);
            }

            return 1;
        }

        /// <summary>
        /// Linear search for the first fact with the same prefixElement and contextRef, or null
        /// when none matches. The cost grows with the number of facts already collected.
        /// </summary>
        private InstanceElement GetExistingElement(List<InstanceElement> list, InstanceElement insEl)
        {
            foreach (InstanceElement e in list)
            {
                if (e.prefixElement == insEl.prefixElement && e.contextRef == insEl.contextRef)
                    return e;
            }
            return null;
        }

        /// <summary>
        /// Returns the first unit whose label equals the given label exactly, or null, which makes
        /// the caller reject the numeric cell.
        /// </summary>
        private Unit GetUnit(List<Unit> units, string unit)
        {
            foreach (Unit u in units)
            {
                if (u.UnitLabel == unit)
                    return u;
            }
            return null;
        }


        #endregion



    }
}
