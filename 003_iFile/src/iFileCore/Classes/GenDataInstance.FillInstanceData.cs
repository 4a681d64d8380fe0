/*
 * Turns one worksheet into XBRL instance content. For each non-tuple layout it reads every visible
 * mapped cell and checks the value against its taxonomy element's data type. It then appends
 * contexts, units, facts and footnotes to the shared collections in _insd. Most failed checks add
 * an entry to lstErrtoFinalDisp, skip the cell and clear the caller's toFillLytList flag; while
 * that flag is true, a LayoutElementDetail per cell is recorded in lytEdList. A final pass,
 * switched on by the FixedsheetTypedTotalAdded setting, writes total facts for selected AR
 * sections, and the result tells whether any value was filled.
 */
using iFile.iFileCore.Utility;


using iFile.iFileCustom;




using iFile.iFileCustom.Utility;



using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using TaxonomyLoader;
using iFile.iFileCustom.Classes;
using TXTextControl;

using FilingInfoConstant = iFile.iFileCore.Classes.FilingInfoConstant;
using static iFile.iFileCore.Classes.FilingInformationElementData;

using System.Runtime.CompilerServices;

using iFile.iFileCore.Classes;
using Path = System.IO.Path;
using System.Xml.Schema;

namespace iFile.iFileCore.Classes
{
    partial class GenDataInstance
    {

            /// <summary>
            /// Runs once per worksheet and appends to or updates instance state held in fields:
            /// _insd, lstErrtoFinalDisp, lytEdList, _NamespacesUsed, dblId and AllSheetsEmpty.
            /// toFillLytList is read at every cell and set to false whenever a cell or layout error
            /// is recorded, so later cells add no LayoutElementDetail and the caller learns that
            /// errors occurred. toGetRtf only relaxes text validation for one startup element.
            /// IsOnlyValidate only enables the footnote aggregation rewrite. Any exception is
            /// rethrown, and whatever was added before it stays in place.
            /// </summary>
            public bool FillInstanceData(Excel.Worksheet ws, ref bool toFillLytList, bool toGetRtf, bool IsOnlyValidate)
            {

                // Assigned from ret_bln only after the whole body finishes; because the catch
                // rethrows, the method either returns that flag or throws.
                bool retVal = false;
            try
            {
                // GenerationDetails supplies the entity scheme for every context built below, both
                // for cell facts and for totals; sheetEditor supplies the sheet's layouts.
                GenerationDetails generationDetails = new GenerationDetails();
                SheetEditorBL sheetEditor = new SheetEditorBL();
                NewElementRep newElementRep = new NewElementRep();
                CalculationSheetHelper calculationHelper = new CalculationSheetHelper();


                // Builds the context-id suffix from the third ':'-separated part of
                // RestatedDimDom. When the setting contains '_', only the text between the first
                // and second '_' of that part is kept, so 'a:b:pre_Name' gives '_Name' and
                // 'a:b:Name' also gives '_Name'. A setting with fewer than three parts throws
                // here, and the exception is rethrown by the catch at the end.
                if (CommonData._APPCONFIG.RestatedDimDom.Contains('_'))
                {
                    restatedDomainContextRefPart = "_" + CommonData._APPCONFIG.RestatedDimDom.Split(':')[2].Split('_')[1];
                }
                else
                {
                    restatedDomainContextRefPart = "_" + CommonData._APPCONFIG.RestatedDimDom.Split(':')[2];
                }

                TaxonomyLoader.ExplicitMember nocMember = null;
                // nocMember is built only for a 'Separate' filing that has
                // NatureOfReportConsolidated configured. The setting is split on ':' so that part
                // [1] is the dimension id and part [2] the member id. Each id is resolved through
                // txm.GetXsdElementById, which also returns the namespace through its ref
                // argument. The member is later copied into a cell's context only when the layout
                // allows standalone facts, and the copy gets its isScenario from that layout's
                // hypercube.
                if (FilingInformationExec.GetValueForFilingInfoElement(FilingInfoConstant.ConsolidatedElementId) == "Separate" && !string.IsNullOrEmpty(CommonData._APPCONFIG.NatureOfReportConsolidated))
                {
                    string[] s = CommonData._APPCONFIG.NatureOfReportConsolidated.Split(':');
                    string n = string.Empty;
                    TaxonomyLoader.XsdElement dim = txm.GetXsdElementById(s[1], ref n);
                    string m = string.Empty;
                    TaxonomyLoader.XsdElement val = txm.GetXsdElementById(s[2], ref m);
                    nocMember = new TaxonomyLoader.ExplicitMember();
                    nocMember.Dimension = dim.Name;
                    nocMember.DimensionNs = n;
                    nocMember.Domain = val.Name;
                    nocMember.DomainNs = m;
                    nocMember.isScenario = true;
                }

                // Typed-axis default line items, handed unchanged to LayoutData.GetLayoutData for
                // every layout of the sheet.
                List<string> lstTyped = txm.GetTypedAxisDefaultLineItems();
                Dictionary<string, string> typedPlaceholderMergeCells = new Dictionary<string, string>();


                // Maps the top-left address of each worksheet-level name to the part of the name
                // after '!': a name 'Sheet1!Note3' on C12 gives 'C12' -> 'Note3'. Names without
                // '!' fail on index [1], names whose range cannot be read fail too, and a second
                // name on the same address makes Add throw. The empty catch skips all of these, so
                // the first name for an address wins. The map links rich-text and footnote cells
                // to FootNotes entries by RangeName.
                foreach (Excel.Name name in ws.Names)
                {
                    if (name != null)
                    {
                        try
                        {
                            typedPlaceholderMergeCells.Add(name.RefersToRange.Column.Chr() + name.RefersToRange.Row, name.Name.Split('!')[1]);


                        }
                        catch { }
                    }
                }

                // curWs holds the sheet for the GetPlaceholderValue layout calls below, which take
                // it by ref.
                curWs = ws;
                // ret_bln becomes the return value. It turns true at the first filled cell, or
                // when an AR section E(ii) layout is met under customized validation. It also
                // gates the totals pass at the end.
                bool ret_bln = false;
                SheetDetails _SHEET = sheetEditor.GetSheetDetails(ws.Name, true, true);

                // Units, scales, the entity identifier and the workbook-wide dates, scale and unit
                // are read once per sheet. Layout placeholders override the scale and unit per
                // layout, cell data supplies the periods, and the totals pass uses these globals
                // directly.
                List<Unit> units = Unit.GetUnits(true, true, true, true);
                List<ScaleDetails> scales = ScaleDetails.GetScales();
                string identifier = GetPlaceholderValue.GetIdentifier();
                DateTime globalCurrentStartDate = GetPlaceholderValue.GlobalCurrentStartDate();
                DateTime globalCurrentEndDate = GetPlaceholderValue.GlobalCurrentEndDate();
                DateTime globalPreviousStartDate = GetPlaceholderValue.GlobalPreviousStartDate();
                DateTime globalPreviousEndDate = GetPlaceholderValue.GlobalPreviousEndDate();
                string globalScale = GetPlaceholderValue.GlobalScale();
                string globalUnit = GetPlaceholderValue.GlobalUnit();
                // The report name selects customized validation for layouts and picks the AR sheet
                // and report pairs that get totals.
                string repName = FilingInformationElementData.GetValue(FilingInfoConstant.ReportNameElement);

                // Each layout is handled on its own. It gets its own orientation, zero-formula
                // map, hypercube choice and cell data, and its mandatory-value errors are raised
                // once its rows are done.
                for (int lytI = 0; lytI < _SHEET.Layouts.Count; lytI++)
                {

                    LayoutDetails _LAYOUT = _SHEET.Layouts[lytI];

                    // Under customized validation for this sheet and report, only the AR1 section
                    // E(i) layout 2 goes on to cell processing and every other layout is skipped.
                    // The section E(ii) layout first sets ret_bln, which lets the totals pass run
                    // for that sheet even when no cell was filled.
                    if (CommonData.ISCustomizedValidationApplicable(_SHEET.SheetName, repName))
                    {
                        if (!CommonData.isAR1SectionE_i_layout2(_LAYOUT))
                        {
                            if (CommonData.isARSectionE_ii(_LAYOUT))
                            {
                                ret_bln = true;
                            }
                            continue;
                        }

                    }
                    // Tuple layouts produce no facts in this method.
                    if (_LAYOUT.isTupleLayout())
                    {
                        continue;
                    }

                    // dataFill turns false when an unlocked mapped cell is empty and feeds the
                    // 'AllValues' check. anyElementFilled turns true at the first non-empty mapped
                    // cell and feeds the 'AtleastOneValueInTheLayout' check.
                    bool dataFill = true;
                    bool anyElementFilled = false;



                    string leftPrimaryCol = _LAYOUT.GetLeftPrimaryCol();
                    string leftDomainCol = _LAYOUT.GetLeftDomainCol();
                    int topPrimRow = _LAYOUT.GetTopPrimaryRow();
                    int topDomainRow = _LAYOUT.GetTopDomainRow();

                    // Each layout placeholder value falls back to its workbook-wide counterpart
                    // when absent: a MinValue date or an empty scale or unit means the layout has
                    // none. The resulting scale and unit become the starting pickScale and
                    // pickUnit of every cell in the layout.
                    DateTime startDate = GetPlaceholderValue.GetLayoutStartDate(ref curWs, ref _LAYOUT);
                    if (startDate == DateTime.MinValue)
                    {
                        startDate = globalCurrentStartDate;
                    }
                    DateTime endDate = GetPlaceholderValue.GetLayoutEndDate(ref curWs, ref _LAYOUT);
                    if (endDate == DateTime.MinValue)
                    {
                        endDate = globalCurrentEndDate;
                    }
                    string scale = GetPlaceholderValue.GetLayoutScale(ref curWs, ref _LAYOUT);
                    if (string.IsNullOrEmpty(scale))
                    {
                        scale = globalScale;
                    }
                    string unit = GetPlaceholderValue.GetLayoutUnit(ref curWs, ref _LAYOUT);
                    if (string.IsNullOrEmpty(unit))
                    {
                        unit = globalUnit;
                    }

                    // The '#PRIM#' placeholder fixes the orientation. bRow is true when it runs
                    // horizontally, so that primary elements sit across columns. bRow chooses how
                    // the zero-formula map is keyed, which header cell gives a label, and how
                    // referenced cells are checked for zeros.
                    Placeholder precedencePlaceholder = _LAYOUT.GetPrecedencePlaceholder("#PRIM#");
                    bool bRow = _LAYOUT.IsPlaceholderHorizontal(precedencePlaceholder);

                    // For sheets not in ListFixSheets, the formula of the table's first row (one
                    // per column) or first column (one per row) is read once. The cells it
                    // references are stored under the column letter or under the row number as a
                    // string, and a cell without a formula gets an empty list. Locked formula
                    // cells showing 0 later look up this map instead of parsing their own formula.
                    Dictionary<string, List<string>> zeroFormulaDict = new Dictionary<string, List<string>>();
                    List<string> listOfZeroCells = null;
                    Excel.Range currentCell = null;
                    // Sheets in ListFixSheets get no map, so their zero-valued formula cells
                    // always parse their own formula further down.
                    if (!CommonData.ListFixSheets.Contains(_SHEET.SheetName))
                    {
                        if (bRow)
                        {
                            for (int colNumber = _LAYOUT.TablePlaceholder.StartCol.Asc(); colNumber <= _LAYOUT.TablePlaceholder.EndCol.Asc(); colNumber++)
                            {
                                string colAdd = colNumber.Chr();
                                // Child and child-copy columns get no map entry, so a zero cell in
                                // such a column later passes a null list to
                                // CheckIfChildCellContains0.
                                if (SheetCustomization.IsChildColumnCheck(_SHEET.SheetName, _LAYOUT.LayoutName, colAdd)
                                    || SheetCustomization.IsChildCopyColumnCheck(_SHEET.SheetName, _LAYOUT.LayoutName, colAdd))
                                {
                                    continue;
                                }
                                currentCell = ws.Range[colAdd + _LAYOUT.TablePlaceholder.StartRow];
                                listOfZeroCells = new List<string>();
                                string formula = ZeroFormulaCalculation.GetFormulaForCell(ref currentCell);
                                if (!string.IsNullOrEmpty(formula))
                                {
                                    // Drops the first character, the leading '=', before the
                                    // referenced cells are collected.
                                    formula = formula.Substring(1);
                                    ZeroFormulaCalculation.GetRelatedFormula(formula, ws, ref listOfZeroCells, bRow, _LAYOUT.TablePlaceholder.StartRow.ToString());
                                }
                                zeroFormulaDict.Add(colAdd, listOfZeroCells);
                            }
                        }
                        else
                        {
                            // In a vertical layout every table row gets an entry, including rows
                            // that are hidden and later skipped.
                            for (int rowNumber = _LAYOUT.TablePlaceholder.StartRow; rowNumber <= _LAYOUT.TablePlaceholder.EndRow; rowNumber++)
                            {
                                currentCell = ws.Range[_LAYOUT.TablePlaceholder.StartCol + rowNumber];
                                listOfZeroCells = new List<string>();
                                string formula = ZeroFormulaCalculation.GetFormulaForCell(ref currentCell);
                                if (!string.IsNullOrEmpty(formula))
                                {
                                    formula = formula.Substring(1);
                                    ZeroFormulaCalculation.GetRelatedFormula(formula, ws, ref listOfZeroCells, bRow, _LAYOUT.TablePlaceholder.StartCol);
                                }
                                zeroFormulaDict.Add(rowNumber.ToString(), listOfZeroCells);
                            }
                        }



                    }

                    // globalHypercube decides where dimension members go, because each member's
                    // isScenario is set only when it equals 'scenario'. A company or
                    // restated-domain placeholder in the layout wins first, then the layout's own
                    // hypercube href; when txm finds no context element for the href, 'scenario'
                    // is used. With neither, AR-package sheets other than FilingInformation use
                    // 'scenario', and all other sheets keep it empty.
                    string globalPrimaryElHref = string.Empty;
                    string globalHypercube = string.Empty;
                    string companyId = string.Empty;
                    // Either placeholder switches the hypercube to the default that
                    // GroupCompanyEditor chooses for the combination found.
                    bool isCompanyIdPresent = GroupCompanyEditor.IsComapanyPlaceholderPresent(_LAYOUT, ws, out companyId);
                    bool isRestatedDimPresent = CustomDateEditor.IsRestatedDomainPresentInLayout(_LAYOUT, ws, out companyId);
                    if (isCompanyIdPresent || isRestatedDimPresent)
                    {
                        string defaultHyperCubeRefFromExcel = GroupCompanyEditor.GetDefaultHypercube(isCompanyIdPresent, isRestatedDimPresent);

                        globalHypercube = txm.GetContextElementForHypercubeByHref(defaultHyperCubeRefFromExcel);
                        if (globalHypercube == null)
                        {
                            globalHypercube = "scenario";
                        }

                    }

                    else if (!string.IsNullOrEmpty(_LAYOUT.LayoutHycHref))
                    {
                        globalPrimaryElHref = _LAYOUT.LayoutHycHref;
                        globalHypercube = txm.GetContextElementForHypercubeByHref(globalPrimaryElHref);
                        if (globalHypercube == null)
                        {
                            globalHypercube = "scenario";
                        }

                    }
                    else
                    {
                        if (CommonData._PackageName == "AR")
                        {
                            if (ws.Name != iFile.iFileCustom.Classes.Constant.WorkBookSheetNames.FilingInformation)
                            {
                                globalHypercube = "scenario";
                            }
                        }

                    }

                    Placeholder firstStartDatePlaceholder = _LAYOUT.GetPrecedencePlaceholder("#STDT#");
                    Placeholder firstEndDatePlaceholder = _LAYOUT.GetPrecedencePlaceholder("#ENDT#");
                    // Only the unit and scale placeholders are checked later. When the layout has
                    // them, a cell's own Unit or Scale from the layout data replaces the layout
                    // default for types that have no fixed unit or scale.
                    Placeholder firstUnitPlaceholder = _LAYOUT.GetPrecedencePlaceholder("#UN#");
                    Placeholder firstScalePlaceholder = _LAYOUT.GetPrecedencePlaceholder("#SCL#");

                    

                    // The log lines bracket the GetLayoutData call with the current time, so the
                    // application log shows how long each layout takes.
                    string _l = _LAYOUT.LayoutName+" GetLayoutData() starts "+DateTime.Now;
                    iFile.iFileCustom.Utility.ApplicationLog.WriteEvent(_l);
                     List<ErrorsToDisplay> _ERRLST = null;
                    // GetLayoutData yields one LayoutCellProperties per mapped cell, carrying
                    // column, row, primary element, period, static and typed domain members, unit
                    // and scale. The cell loop below finds each cell's entry by column and row.
                    // Problems it finds are gathered in _ERRLST.
                    List<LayoutCellProperties> layout2DataList = LayoutData.GetLayoutData(ws, _LAYOUT, globalCurrentStartDate, globalCurrentEndDate, globalUnit, globalScale, lstTyped, ref _ERRLST, "yyyy-MM-dd", false, null);
                    _l = _LAYOUT.LayoutName+" GetLayoutData() Ends " + DateTime.Now;
                    iFile.iFileCustom.Utility.ApplicationLog.WriteEvent(_l);

                    // Errors from GetLayoutData go into the final list but, unlike the cell checks
                    // below, do not clear toFillLytList.
                    if(_ERRLST!=null && _ERRLST.Count>0)
                    {
                        lstErrtoFinalDisp.AddRange(_ERRLST);
                    }

                    // The table's first column may be a child column whose permitted values come
                    // from SheetCustomization. Each value is cut to the text between the first and
                    // second '~', then to the text before the first ' - ', so '2~ABC - Some text'
                    // becomes 'ABC'. lstCellValueIsAvail keeps one flag per value, set when a cell
                    // matches it.
                    string typedDimensionCol = _LAYOUT.TablePlaceholder.StartCol;
                    bool IsSpeicalChildColumn = SheetCustomization.IsChildColumnCheck(ws.Name, _LAYOUT.LayoutName, typedDimensionCol);
                    List<int> lst_LstIndex = new List<int>();
                    List<string> lstSpeicalChildColumn = new List<string>();
                    List<bool> lstCellValueIsAvail = new List<bool>();
                    List<int> lstRowsCovered = new List<int>();
                    if (IsSpeicalChildColumn)
                    {
                        lstSpeicalChildColumn = SheetCustomization.GetChildColumnValues(ws.Name, _LAYOUT.LayoutName, typedDimensionCol, ref lst_LstIndex);
                        for (int li = 0; li < lstSpeicalChildColumn.Count; li++)
                        {
                            lstSpeicalChildColumn[li] = lstSpeicalChildColumn[li].Split('~')[1];

                            if (lstSpeicalChildColumn[li].Contains(" - "))
                            {
                                lstSpeicalChildColumn[li] = Regex.Split(lstSpeicalChildColumn[li], " - ")[0];
                            }
                            lstCellValueIsAvail.Add(false);
                        }
                    }
                    // stanAlone gates whether nocMember is added to each cell's context members.
                    bool stanAlone = txm.IsStandaloneAllowed(_LAYOUT.LayoutHycHref, _SHEET.ExtendedLink);
                    bool IsArIndebtednessLayout1 = CommonData.IsARIndebtednessLayout1(_LAYOUT);
                    bool IsARSectionE_ii= CommonData.isARSectionE_ii(_LAYOUT);

                    // Inclusive upper bound of the column loop. Asc and Chr convert between a
                    // column letter and its number, so the loop walks from StartCol up to this
                    // number and rebuilds each address as letter plus row.
                    int maxColumnForTypedPlaceHolderRow = _LAYOUT.TablePlaceholder.EndCol.Asc();
                    //if AR-1 and Layout1 and Section C, for spanned currency columns
                    if (IsArIndebtednessLayout1)
                    {
                        maxColumnForTypedPlaceHolderRow = CommonData.getLastColumnOfCurrencyForSectionCLayout1(_LAYOUT, ws);

                    }

                    // Holds the label read for each column when the layout is column-typed, so
                    // every later cell of that column reuses the first label found.
                    Dictionary<string, string> cellDynamicValue = new Dictionary<string, string>();

                    Dictionary<string, TaxonomyLoader.XsdElement> dynamicElements = new Dictionary<string, TaxonomyLoader.XsdElement>();

                    bool isColumnTyped = false;

                    // A typed dimension placed on the Left makes the layout column-typed and
                    // switches on the per-column label cache.
                    string typedDimensionPosition = TypedMembers.GetTypedDimensionPositionInLayout(ws, _LAYOUT);
                    if (typedDimensionPosition == PlaceholderType.Left)
                    {
                        isColumnTyped = true;
                    }
                    // Rows are filtered before any cell is read. The AR section E(ii) layout drops
                    // its last table row, the AR indebtedness layout 1 drops its first, and the
                    // AR1 section E(i) layout 2 keeps only its last row.
                    for (int rowNumber = _LAYOUT.TablePlaceholder.StartRow
                        ; rowNumber <= _LAYOUT.TablePlaceholder.EndRow; rowNumber++)
                    {
                        if (IsARSectionE_ii)
                        {
                            if (rowNumber == _LAYOUT.TablePlaceholder.EndRow)
                            {
                                continue;
                            }
                        }

                        if (IsArIndebtednessLayout1)
                        {
                            if (rowNumber == _LAYOUT.TablePlaceholder.StartRow)
                            {
                                continue;
                            }
                        }

                        if (CommonData.isAR1SectionE_i_layout2(_LAYOUT))
                        {
                            if (rowNumber != _LAYOUT.TablePlaceholder.EndRow)
                            {
                                continue;
                            }
                        }
                        // The first-column cell is fetched once per row. It serves the hidden-row
                        // test and is reused as the cell of the first column, and hidden rows
                        // never count against dataFill.
                        currentCell = ws.Range[_LAYOUT.TablePlaceholder.StartCol + rowNumber];
                        if (Convert.ToBoolean(currentCell.EntireRow.Hidden))
                        {
                            continue;
                        }

                        for (int colNumber = _LAYOUT.TablePlaceholder.StartCol.Asc();
                            colNumber <= maxColumnForTypedPlaceHolderRow; colNumber += 1)
                        {
                            string colAdd = colNumber.Chr();
                            Excel.Range cell = null;
                            
                            if (colNumber == _LAYOUT.TablePlaceholder.StartCol.Asc())
                            {
                                cell = currentCell;
                            }
                            else
                            {
                                cell = ws.Range[colAdd + rowNumber];
                            }

                            // Hidden columns are skipped in the same way as hidden rows, so their
                            // cells add no facts and no dataFill failures.
                            if (Convert.ToBoolean(cell.EntireColumn.Hidden))
                            {
                                continue;
                            }

                            LayoutCellProperties currentCellProperty = null;

                            // Linear search of the layout data for this address; a cell with no
                            // entry maps to no element and is ignored. The scan repeats for every
                            // cell, so its cost grows with rows times columns times entries.
                            foreach (LayoutCellProperties lp in layout2DataList)
                            {
                                if (lp.ColName == colAdd && lp.RowNo == rowNumber)
                                {
                                    currentCellProperty = lp;
                                    break;
                                }

                            }
                            if (currentCellProperty == null)
                            {
                                continue;
                            }

                            TaxonomyLoader.XsdElement cellElement = null;
                            string _href = string.Empty;
                            PrimaryElement primaryElement = null;
                            string primaryElLabel = string.Empty;
                            List<DomainElement> staticDomains = null;
                            List<DomainElement> typedDomains = null;
                            // Period dates start from the cell's layout data and may be shifted
                            // back a year below for elements in DurationPreviousElements.
                            DateTime cellStartDate = currentCellProperty.StartDate;
                            DateTime cellEndDate = currentCellProperty.EndDate;
                            primaryElement = currentCellProperty.PrimaryElement;

                            // Builds the LayoutElementDetail for this cell while toFillLytList is
                            // true, before the value is checked. Once any error clears the flag,
                            // no further entries are made for this sheet or later ones.
                            if (toFillLytList)
                            {
                                LayoutElementDetail lyed = new LayoutElementDetail();
                                lyed.SheetName = ws.Name;
                                lyed.CellAddress = ws.Name + ":" + colAdd + rowNumber;
                                if (primaryElement != null)
                                {
                                    lyed.PrimaryElementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                    lyed.LabelRole = primaryElement.LabelRole;
                                    // Label lookup order: first the cached column label of a
                                    // column-typed layout; else the header cell on the '#PRIM#'
                                    // placeholder's row (horizontal) or column (vertical); else
                                    // the taxonomy's standard label. Leading '*' characters are
                                    // trimmed, and for column-typed layouts the result is cached
                                    // for the column.
                                    if (isColumnTyped && cellDynamicValue.ContainsKey(colAdd))
                                    {
                                        primaryElLabel = cellDynamicValue[colAdd];
                                    }
                                    else
                                    {
                                        if (_LAYOUT.IsPlaceholderHorizontal(precedencePlaceholder))
                                        {
                                            primaryElLabel = Convert.ToString(ws.Range[colAdd + precedencePlaceholder.StartRow].Value2);
                                        }
                                        else if (_LAYOUT.IsPlaceholderVertical(precedencePlaceholder))
                                        {
                                            primaryElLabel = Convert.ToString(ws.Range[precedencePlaceholder.StartCol + rowNumber].Value2);
                                        }
                                        if (primaryElLabel == null || primaryElLabel == string.Empty)
                                        {
                                            primaryElLabel = txm.GetLabelValue(primaryElement.ElHref, "http://www.xbrl.org/2003/role/label");
                                        }
                                        primaryElLabel = primaryElLabel.TrimStart('*');
                                        if (isColumnTyped)
                                        {
                                            cellDynamicValue.Add(colAdd, primaryElLabel);
                                        }
                                    }
                                    lyed.PreferredLabel = primaryElLabel;
                                    // Period strings use yyyy-MM-dd. Elements listed in
                                    // DurationPreviousElements report the period one year earlier,
                                    // matching the shift applied to the fact's context further
                                    // down.
                                    lyed.FromDate = cellStartDate.ToString("yyyy-MM-dd");
                                    lyed.ToDate = cellEndDate.ToString("yyyy-MM-dd");
                                    if (CommonData._APPCONFIG.DurationPreviousElements.Contains(ExtensionMethods.ElementId(primaryElement.ElHref)))
                                    {
                                        lyed.FromDate = cellStartDate.AddYears(-1).ToString("yyyy-MM-dd");
                                        lyed.ToDate = cellEndDate.AddYears(-1).ToString("yyyy-MM-dd");
                                    }
                                    // cellElement is kept so that the fact path below reuses it
                                    // instead of looking the element up a second time.
                                    cellElement = txm.GetElementDetailByHref(primaryElement.ElHref, ref _href);
                                    // actualContextId is a readable id: 'fromto_' with both dates
                                    // for duration elements, or 'asof_' with the end date, each
                                    // with the dateFormatSeperator setting removed. With '-' as
                                    // separator, an end date written as yyyy-MM-dd becomes
                                    // 'asof_yyyyMMdd'. Once a fact is created, this id is replaced
                                    // by the real context id.
                                    string dateSeparator = ConfigurationManager.AppSettings["dateFormatSeperator"];
                                    if (cellElement.PeriodType == "duration")
                                    {
                                        lyed.actualContextId = "fromto_" + lyed.FromDate.Replace(dateSeparator, string.Empty) + "_" + lyed.ToDate.Replace(dateSeparator, string.Empty);
                                    }
                                    else
                                    {
                                        lyed.actualContextId = "asof_" + lyed.ToDate.Replace(dateSeparator, string.Empty);
                                    }
                                    // Each static member appends '_' plus the text between the
                                    // first and second '_' of its member id, so 'p_Name' adds
                                    // '_Name'. Each typed member appends its typed value
                                    // unchanged. Both kinds are also listed in DimDomList.
                                    staticDomains = currentCellProperty.DomainElements;
                                    if (staticDomains != null && staticDomains.Count > 0)
                                    {
                                        foreach (DomainElement hdr in staticDomains)
                                        {
                                            DimensionDomainStr dimDom = new DimensionDomainStr();
                                            dimDom.DimensionId = ExtensionMethods.ElementId(hdr.DimHref);
                                            dimDom.DomainId = ExtensionMethods.ElementId(hdr.DomHref);
                                            lyed.DimDomList.Add(dimDom);
                                            lyed.actualContextId = lyed.actualContextId + '_' + ExtensionMethods.ElementId(hdr.DomHref).Split('_')[1];
                                        }
                                    }
                                    typedDomains = currentCellProperty.TypedDomainElements;
                                    if (typedDomains != null && typedDomains.Count > 0)
                                    {
                                        foreach (DomainElement hdr in typedDomains)
                                        {
                                            DimensionDomainStr dimDom = new DimensionDomainStr();
                                            dimDom.DimensionId = ExtensionMethods.ElementId(hdr.DimHref);
                                            dimDom.DomainId = hdr.DomHref;
                                            lyed.DimDomList.Add(dimDom);
                                            lyed.actualContextId = lyed.actualContextId + '_' + hdr.DomHref;
                                        }
                                    }
                                    // IsReportedValue starts true for any non-empty cell text; the
                                    // zero-formula check below can reset it to false.
                                    string elementVal = CommonData.GetExcelTextVal(cell);
                                    lyed.ElementVal = elementVal;
                                    if (!string.IsNullOrEmpty(elementVal))
                                    {
                                        lyed.IsReportedValue = true;
                                    }
                                    // Each address is recorded once; a later visit to the same
                                    // address keeps the first entry.
                                    if (lytEdList.Find(ld => ld.CellAddress == lyed.CellAddress) == null)
                                    {
                                        lytEdList.Add(lyed);
                                    }
                                }
                            }

                            // cVal1 is the raw value used for the empty test and for textVal;
                            // cellVal is the display text shown in error links.
                            object cVal1 = cell.Value2;
                            string cellVal = CommonData.GetExcelTextVal(cell);
                            // An empty cell adds no fact. Only unlocked empty cells count against
                            // the 'AllValues' option; locked empty cells leave dataFill unchanged.
                            if (cVal1 == null)
                            {

                                if (!Convert.ToBoolean(cell.Locked))
                                {
                                    dataFill = false;
                                }

                            }
                            else
                            {

                                // textVal is the trimmed raw value. It is rewritten step by step
                                // below by entity replacement, rich text, dropdown codes,
                                // enumerations, booleans, dates or scaled numbers before it
                                // becomes the fact value.
                                string textVal = cVal1.ToString().Trim();
                                string pageDetails = string.Empty;

                                string cellFormula = string.Empty;
                                // Reading Formula can fail for some cells; the empty catch leaves
                                // cellFormula empty, which skips the zero check.
                                try
                                {
                                    cellFormula = Convert.ToString(cell.Formula);
                                }
                                catch { }

                                // A locked formula cell showing 0 is reported only when
                                // CheckIfChildCellContains0 finds a zero among the cells its
                                // formula references. Otherwise the cell is skipped and the latest
                                // lytEdList entry is marked as not reported.
                                if (cellFormula.StartsWith("=") && Convert.ToBoolean(cell.Locked))
                                {
                                    if (textVal == "0")
                                    {


                                        List<string> lst_formulaCells = null;
                                        bool iscontains0 = false;
                                        // On non-fixed sheets, with a formula that names no other
                                        // sheet, the precomputed list is used: keyed by column
                                        // with the row number passed when horizontal, or keyed by
                                        // row with the column letter passed when vertical. In
                                        // every other case this cell's own formula is parsed and
                                        // no coordinate is passed.
                                        if (!CommonData.ListFixSheets.Contains(_SHEET.SheetName) && !cellFormula.Contains("!"))
                                        {
                                            string cellAdd = string.Empty;
                                            if (bRow)
                                            {
                                                if (zeroFormulaDict.ContainsKey(colAdd))
                                                {
                                                    lst_formulaCells = zeroFormulaDict[colAdd];
                                                }
                                                cellAdd = rowNumber.ToString();
                                            }
                                            else
                                            {
                                                if (zeroFormulaDict.ContainsKey(rowNumber.ToString()))
                                                {
                                                    lst_formulaCells = zeroFormulaDict[rowNumber.ToString()];
                                                }
                                                cellAdd = colAdd;
                                            }


                                            iscontains0 = ZeroFormulaCalculation.CheckIfChildCellContains0(ws, lst_formulaCells, cellAdd, bRow);
                                        }
                                        else
                                        {
                                            List<string> listofChildCells = new List<string>();
                                            string formula = cellFormula;
                                            if (!string.IsNullOrEmpty(formula))
                                            {
                                                formula = formula.Substring(1);
                                                ZeroFormulaCalculation.GetRelatedFormula(formula, ws, ref listofChildCells, bRow, _LAYOUT.TablePlaceholder.StartCol);
                                            }
                                            iscontains0 = ZeroFormulaCalculation.CheckIfChildCellContains0(ws, listofChildCells, null, bRow);
                                        }
                                        if (!iscontains0)
                                        {
                                            if (toFillLytList)
                                            {
                                                if (lytEdList.Count > 0)
                                                {
                                                    lytEdList[lytEdList.Count - 1].IsReportedValue = false;
                                                }
                                            }
                                                continue;
                                        }
                                    }
                                }

                               

                                // Dropdown text is kept exactly as chosen; any other text is
                                // passed through ReplaceHtmlEntities.
                                bool isCurrentCellTextDropDown = CheckPrimaryElement.IsCurrentCellTextDropDown(cell);

                              
                                // A value made only of whitespace adds no fact and does not affect
                                // dataFill.
                                if (string.IsNullOrEmpty(textVal))
                                {
                                    continue;
                                }

                                if (isCurrentCellTextDropDown == false)
                                {
                                    textVal = textVal.ReplaceHtmlEntities();
                                }

                                // From here on the cell counts as filled, even if a later check
                                // rejects it. AllSheetsEmpty is cleared on any sheet except the
                                // startup sheet. dblId grows by one per filled cell across calls
                                // and makes footnote ids unique.
                                if (ws.Name != CommonData._PROJECTCONFIG.StartupSheet)
                                {
                                    AllSheetsEmpty = false;
                                }
                                ret_bln = true;
                                anyElementFilled = true;
                                dblId = dblId + 1;

                                // Two forms of the address: 'Sheet:C12' for error links and
                                // ExcelAddress, and 'C12' as the key into
                                // typedPlaceholderMergeCells.
                                string addForTypedFootNotes = ws.Name + ":" + colAdd + rowNumber;
                                string addForRTFFootNotes = colAdd + rowNumber;
                                // A cell holding the rich-text key gets its real text from the
                                // footnote store. The cell's named range selects an entry of
                                // txtsWithoutText for this sheet, and GetFootnote reloads it. Its
                                // HtmlText, escaped once as XML text, replaces the key. Without a
                                // named range, a matching entry or any HTML text, the cell is
                                // skipped.
                                if (textVal == TextData.RichTextKey)
                                {
                                    FootNotes fn = null;
                                    

                                    if ( typedPlaceholderMergeCells.ContainsKey(addForRTFFootNotes))
                                    {
                                        string prevCellPh = typedPlaceholderMergeCells[addForRTFFootNotes];
                                         fn = null;
                                        foreach (FootNotes f in txtsWithoutText)
                                        {
                                            if (f.SheetID == _SHEET.SheetName && f.RangeName == prevCellPh)
                                            {
                                                fn = f;
                                                break;
                                            }

                                        }

                                        if (fn!=null)

                                        {
                                            fn = FootNotes.GetFootnote(fn.SheetID, fn.RangeName, fn.RowNo, false);
                                        }
                                    }
                                 

                                    if (fn != null && !string.IsNullOrEmpty(fn.HtmlText))
                                    {
                                        textVal = new XmlDocument().CreateTextNode(fn.HtmlText).OuterXml;
                                    }
                                    else
                                    {
                                        continue;
                                    }

                                }





                                if (!toFillLytList)
                                {
                                    primaryElement = currentCellProperty.PrimaryElement;
                                }

                                // A filled cell with no primary element raises an error on every
                                // sheet except the startup sheet, where it is skipped without a
                                // message.
                                if (primaryElement == null)

                                {
                                        if (ws.Name != CommonData._PROJECTCONFIG.StartupSheet)
                                        {

                                            ErrorsToDisplay _err = new ErrorsToDisplay();
                                            _err.errorId = XbrlErrorStr;
                                            _err.errorType = ErrorStr;
                                            _err.errorMesg = NoPrimaryElStr;
                                            _err.errorMesgar = LngLbl.Get(NoPrimaryElStr, "ms");
                                            List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                            ErrorElementLinks linkel;
                                            linkel = new ErrorElementLinks();
                                            linkel.linkelementExcelAddr = addForTypedFootNotes;
                                            linkel.linkelementId = string.Empty;
                                            linkel.linkelementLabel = string.Empty;
                                            links.Add(linkel);
                                            _err.lstEleLink = links;

                                            if (cell.Value2 != null)
                                            {

                                                lstErrtoFinalDisp.Add(_err);
                                                toFillLytList = false;
                                            }
                                        }
                                        continue;

                                }
                                else
                                {
                                    // Without the layout-list pass, the label and domain lists
                                    // were not taken above, so they are read here. The
                                    // taxonomy-label fallback and the '*' trimming for this path
                                    // happen later, when the fact is built.
                                    if (!toFillLytList)
                                    {
                                        if (isColumnTyped && cellDynamicValue.ContainsKey(colAdd))
                                        {
                                            primaryElLabel = cellDynamicValue[colAdd];
                                        }
                                        else
                                        {
                                            if (_LAYOUT.IsPlaceholderHorizontal(precedencePlaceholder))
                                            {
                                                primaryElLabel = Convert.ToString(ws.Range[colAdd + precedencePlaceholder.StartRow].Value2);
                                            }
                                            else if (_LAYOUT.IsPlaceholderVertical(precedencePlaceholder))
                                            {
                                                primaryElLabel = Convert.ToString(ws.Range[precedencePlaceholder.StartCol + rowNumber].Value2);
                                            }

                                            if (isColumnTyped)
                                            {
                                                cellDynamicValue.Add(colAdd, primaryElLabel);
                                            }
                                        }
                                        staticDomains = currentCellProperty.DomainElements;
                                        typedDomains = currentCellProperty.TypedDomainElements;
                                    }


                                    // pickUnit and pickScale start from the layout values and may
                                    // be replaced below by type defaults or cell values.
                                    string pickUnit = unit;
                                    string pickScale = scale;

                                    // cellElement is reused when the layout-list pass already
                                    // resolved the element; otherwise it is looked up here.
                                    TaxonomyLoader.XsdElement _element = null;
                                    if (cellElement != null)
                                    {
                                        _element = cellElement;
                                    }
                                    else
                                    {
                                        _element = txm.GetElementDetailByHref(primaryElement.ElHref, ref _href);
                                    }

                                    // An unknown element is reported and nothing else is done for
                                    // the cell, since all further work sits in the else branch.
                                    if (_element == null)
                                    {

                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                        _err.errorId = XbrlErrorStr;
                                        _err.errorType = ErrorStr;
                                        _err.errorMesg = ChkPrElStr;
                                        _err.errorMesgar = LngLbl.Get(ChkPrElStr, "ms");
                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                        ErrorElementLinks linkel;
                                        linkel = new ErrorElementLinks();
                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                        linkel.linkelementLabel = primaryElLabel;
                                        linkel.linkelementVal = cellVal;
                                        links.Add(linkel);
                                        _err.lstEleLink = links;
                                        if (cell.Value2 != null)
                                        {
                                            lstErrtoFinalDisp.Add(_err);
                                            toFillLytList = false;
                                        }
                                    }
                                    else
                                    {

                                        // _NamespacesUsed gathers, without duplicates, the
                                        // namespace of each element, dimension, member,
                                        // typed-domain type and enumeration value written by this
                                        // method.
                                        if (!_NamespacesUsed.Contains(_href))
                                        {
                                            _NamespacesUsed.Add(_href);
                                        }


                                        string primaryElId = _element.Name;
                                        string dataType = _element.Type;
                                        string primaryElPeriodType = _element.PeriodType;


                                        // A custom type is mapped to its known XBRL base type.
                                        // When there is none, dataType is empty and the
                                        // missing-datatype error follows.
                                        if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(dataType))
                                        {
                                            dataType = TaxonomyLoader.XbrlType.GetKnownBaseType(dataType);
                                        }

                                        if (string.IsNullOrEmpty(dataType))
                                        {
                                            ErrorsToDisplay _err = new ErrorsToDisplay();
                                            _err.errorId = XbrlErrorStr;
                                            _err.errorType = ErrorStr;
                                            _err.errorMesg = MissingDatatypeStr;
                                            _err.errorMesgar = LngLbl.Get(MissingDatatypeStr, "ms");
                                            List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                            ErrorElementLinks linkel = new ErrorElementLinks();
                                            linkel.linkelementExcelAddr = addForTypedFootNotes;
                                            linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                            linkel.linkelementLabel = primaryElLabel;
                                            linkel.linkelementVal = cellVal;
                                            links.Add(linkel);
                                            _err.lstEleLink = links;

                                            if (cell.Value2 != null)
                                            {
                                                lstErrtoFinalDisp.Add(_err);
                                                toFillLytList = false;
                                            }
                                            continue;
                                        }

                                        // Fixed unit and scale by type: shares use UnitShares,
                                        // per-share types use UnitPerShare, and every other
                                        // non-monetary type, including strings, dates and
                                        // booleans, uses UnitPure. All of these use ScaleActual.
                                        // Monetary items get no default and keep the layout
                                        // values.
                                        string defaultUnit = string.Empty;
                                        string defaultScale = string.Empty;

                                        if (dataType != "http://www.xbrl.org/2003/instance:monetaryItemType")
                                        {
                                            if (dataType == "http://www.xbrl.org/2003/instance:sharesItemType")
                                            {
                                                defaultUnit = UnitShares;

                                                defaultScale = ScaleActual;
                                            }
                                            else if (dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                                            {
                                                defaultUnit = UnitPerShare;

                                                defaultScale = ScaleActual;
                                            }
                                            else
                                            {
                                                defaultUnit = UnitPure;

                                                defaultScale = ScaleActual;
                                            }

                                        }



                                        // Unit precedence: the type default; else the cell's Unit
                                        // from the layout data when the layout has a '#UN#'
                                        // placeholder and that Unit is not empty; else the layout
                                        // or global unit. Scale follows the same order with the
                                        // '#SCL#' placeholder.
                                        if (!string.IsNullOrEmpty(defaultUnit))
                                        {
                                            pickUnit = defaultUnit;
                                        }
                                        else
                                        {
                                            if (firstUnitPlaceholder != null)
                                            {
                                                defaultUnit = currentCellProperty.Unit;
                                                if (!string.IsNullOrEmpty(defaultUnit))
                                                    pickUnit = defaultUnit;
                                            }
                                        }

                                        if (!string.IsNullOrEmpty(defaultScale))
                                        {
                                            pickScale = defaultScale;
                                        }
                                        else
                                        {
                                            if (firstScalePlaceholder != null)
                                            {
                                                defaultScale = currentCellProperty.Scale;
                                                if (!string.IsNullOrEmpty(defaultScale))
                                                    pickScale = defaultScale;
                                            }
                                        }

                                        // The multiplier for pickScale comes from the scale list.
                                        // It later multiplies numeric values and sets the decimals
                                        // attribute.
                                        double scaleMultiplier = GetScaleMultiplier(scales, pickScale);

                                        // Date cells use the displayed Text, because Value2 holds
                                        // Excel's serial number for a date.
                                        if (dataType == "http://www.xbrl.org/2003/instance:dateItemType" || dataType == "http://www.xbrl.org/2003/instance:dateTimeItemType")
                                        {
                                            textVal = Convert.ToString(cell.Text);
                                        }

                                        // Elements listed in DurationPreviousElements move both
                                        // period ends back one year before the context is built,
                                        // the same shift recorded for the layout list above.
                                        if(CommonData._APPCONFIG.DurationPreviousElements.Contains(ExtensionMethods.ElementId(primaryElement.ElHref)))
                                        {
                                            cellEndDate = cellEndDate.AddYears(-1);
                                            cellStartDate = cellStartDate.AddYears(-1);
                                        }
                                        // Set when a static member's id is listed in
                                        // NegatedDomainMember; a numeric fact is then multiplied
                                        // by -1 after scaling.
                                        bool isNegatedMember = false;

                                        // nocMember comes first in the member list when the layout
                                        // allows standalone facts. A fresh copy is made so its
                                        // isScenario follows this layout's hypercube.
                                        List<TaxonomyLoader.ExplicitMember> explicitMembers = new List<TaxonomyLoader.ExplicitMember>();

                                        if (nocMember != null && stanAlone)
                                        {
                                            explicitMembers.Add(new TaxonomyLoader.ExplicitMember()
                                            {
                                                Dimension = nocMember.Dimension,
                                                DimensionNs = nocMember.DimensionNs,
                                                Domain = nocMember.Domain,
                                                DomainNs = nocMember.DomainNs,
                                                isScenario = globalHypercube == "scenario" ? true : false
                                            });
                                        }

                                        // Each static member is resolved to its dimension and
                                        // member elements. A missing dimension is always reported,
                                        // a missing member only when the cell has a value. Either
                                        // one ends the loop, and dimensionsValid then skips the
                                        // cell.
                                        if (staticDomains != null)
                                        {
                                            if (staticDomains.Count > 0)
                                            {
                                                bool dimensionsValid = true;
                                                foreach (DomainElement domainElement in staticDomains)
                                                {

                                                    string dimNs = string.Empty;
                                                    TaxonomyLoader.XsdElement dim = txm.GetElementDetailByHref(domainElement.DimHref, ref dimNs);
                                                    if (dim == null)
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = ChkDimStr;
                                                        _err.errorMesgar = LngLbl.Get(ChkDimStr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        lstErrtoFinalDisp.Add(_err);
                                                        toFillLytList = false;
                                                        dimensionsValid = false;
                                                        break;
                                                    }
                                                    if (!_NamespacesUsed.Contains(dimNs))
                                                    {
                                                        _NamespacesUsed.Add(dimNs);
                                                    }
                                                    string domNs = string.Empty;

                                                    TaxonomyLoader.XsdElement dom = txm.GetElementDetailByHref(domainElement.DomHref, ref domNs);
                                                    // The negation check runs only for members that were
                                                    // found; a missing member falls into the error just
                                                    // below.
                                                    if (dom != null && CommonData._APPCONFIG.NegatedDomainMember.Contains(dom.Id))
                                                    {
                                                        isNegatedMember = true;
                                                    }
                                                    if (dom == null)
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = ChkDomStr;
                                                        _err.errorMesgar = LngLbl.Get(ChkDomStr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }
                                                        dimensionsValid = false;
                                                        break;
                                                    }

                                                    if (!_NamespacesUsed.Contains(domNs))
                                                    {
                                                        _NamespacesUsed.Add(domNs);
                                                    }

                                                    explicitMembers.Add(new TaxonomyLoader.ExplicitMember()
                                                    {
                                                        Dimension = dim.Name,
                                                        DimensionNs = dimNs,
                                                        Domain = dom.Name,
                                                        DomainNs = domNs,
                                                        isScenario = globalHypercube == "scenario" ? true : false
                                                    });
                                                }

                                                if (!dimensionsValid)
                                                {
                                                    continue;
                                                }
                                            }
                                        }
                                        // Typed members carry the typed value itself in DomHref.
                                        // The dimension must exist, the value must be present, and
                                        // it must validate against the type of the dimension's
                                        // typed domain element. Each failure is reported and skips
                                        // the cell.
                                        if (typedDomains != null)
                                        {

                                            if (typedDomains.Count > 0)
                                            {
                                                bool typedDimensionIsValid = true;
                                                foreach (DomainElement typedDimensionElement in typedDomains)
                                                {
                                                    string dimNs = "";

                                                    TaxonomyLoader.XsdElement dim = txm.GetElementDetailByHref(typedDimensionElement.DimHref, ref dimNs);
                                                    if (dim == null)
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = ChkDimStr;
                                                        _err.errorMesgar = LngLbl.Get(ChkDimStr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        lstErrtoFinalDisp.Add(_err);
                                                        toFillLytList = false;
                                                        typedDimensionIsValid = false;
                                                        break;
                                                    }
                                                    if (!_NamespacesUsed.Contains(dimNs))
                                                    {
                                                        _NamespacesUsed.Add(dimNs);
                                                    }
                                                    // An empty typed value is reported with the
                                                    // dimension's standard label placed between the two
                                                    // message parts.
                                                    if (string.IsNullOrEmpty(typedDimensionElement.DomHref))
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = TypedDomStr1 + txm.GetLabelValue(typedDimensionElement.DimHref, "http://www.xbrl.org/2003/role/label") + TypedDomStr3;
                                                        _err.errorMesgar = LngLbl.Get(TypedDomStr1, "ms") + txm.GetLabelValue(typedDimensionElement.DimHref, "http://www.xbrl.org/2003/role/label") + LngLbl.Get(TypedDomStr3, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = ws.Name + ":" + colAdd + rowNumber;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = txm.GetLabelValue(primaryElement.ElHref, primaryElement.LabelRole);
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        lstErrtoFinalDisp.Add(_err);
                                                        toFillLytList = false;
                                                        typedDimensionIsValid = false;
                                                        break;
                                                    }
                                                    string domType = string.Empty;

                                                    string domType_ns = string.Empty;
                                                    // Resolves the typed domain's name and namespace
                                                    // through the ref arguments; they become TypedDtName
                                                    // and TypedDtNs of the member.
                                                    string domName = txm.GetNamespaceNameForHref(dim.TypedDomainRef, ref domType_ns, ref domType);


                                                    TaxonomyLoader.XsdElement domTypeEl = txm.GetElementDetailByHref(dim.TypedDomainRef);

                                                    List<string> domTypeList = domTypeEl.Type.Split(':').ToList();

                                                    if (!string.IsNullOrEmpty(typedDimensionElement.DomHref))
                                                    {

                                                        if (!TaxonomyLoader.XbrlType.ValidateStringData(domTypeList[2], domTypeList[0] + ":" + domTypeList[1], typedDimensionElement.DomHref))
                                                        {
                                                            ErrorsToDisplay _err = new ErrorsToDisplay();
                                                            _err.errorId = XbrlErrorStr;
                                                            _err.errorType = ErrorStr;
                                                            _err.errorMesg = TypedDomStr1 + txm.GetLabelValue(typedDimensionElement.DimHref, "http://www.xbrl.org/2003/role/label") + TypedDomStr4;
                                                            _err.errorMesgar = LngLbl.Get(TypedDomStr1, "ms") + txm.GetLabelValue(typedDimensionElement.DimHref, "http://www.xbrl.org/2003/role/label") + LngLbl.Get(TypedDomStr4, "ms");
                                                            List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                            ErrorElementLinks linkel = new ErrorElementLinks();
                                                            linkel.linkelementExcelAddr = ws.Name + ":" + colAdd + rowNumber;
                                                            linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                            linkel.linkelementLabel = txm.GetLabelValue(primaryElement.ElHref, primaryElement.LabelRole);
                                                            linkel.linkelementVal = cellVal;
                                                            links.Add(linkel);
                                                            _err.lstEleLink = links;
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                            typedDimensionIsValid = false;
                                                            break;
                                                        }
                                                    }

                                                    // The typed member keeps the raw typed value as
                                                    // TypedDomian, and its isScenario follows the
                                                    // layout's hypercube like the static members.
                                                    explicitMembers.Add(new TaxonomyLoader.ExplicitMember()
                                                    {
                                                        Dimension = dim.Name,
                                                        DimensionNs = dimNs,
                                                        TypedDomian = typedDimensionElement.DomHref,
                                                        TypedDtName = domType,
                                                        TypedDtNs = domType_ns,
                                                        isScenario = globalHypercube == "scenario" ? true : false
                                                    });

                                                    if (!_NamespacesUsed.Contains(domType_ns))
                                                    {
                                                        _NamespacesUsed.Add(domType_ns);
                                                    }

                                                }

                                                if (!typedDimensionIsValid)
                                                {
                                                    continue;
                                                }

                                            }
                                        }

                                        // The context carries the identifier and the scheme from
                                        // GenerationDetails. An instant element uses the end date
                                        // and a duration element uses both dates; any other period
                                        // type leaves the period unset.
                                        TaxonomyLoader.InstanceContext context = new TaxonomyLoader.InstanceContext();

                                        context.EntityIdentifier = identifier;
                                        context.EntityScheme = generationDetails.Scheme;
                                        if (primaryElPeriodType == "instant")
                                        {
                                            context.IsInstant = true;
                                            context.InstanceDate = cellEndDate;
                                        }
                                        else if (primaryElPeriodType == "duration")
                                        {
                                            context.IsInstant = false;
                                            context.PeriodEndDate = cellEndDate;
                                            context.PeriodStartDate = cellStartDate;
                                        }

                                        context.explicitMembers = explicitMembers;

                                       
                                        // SetID gives the context its Id against the collected
                                        // contexts and reports through isSameCtxPresent whether an
                                        // equal one is already there. Only when it is not is the
                                        // context appended.
                                        bool isSameCtxPresent = false;
                                        context.SetID(_insd.insCtxs, ref isSameCtxPresent);
                                        if (isSameCtxPresent == false)
                                        {
                                            _insd.insCtxs.Add(context);
                                        }
                                        // The readable id recorded for this cell is replaced by
                                        // the context's real Id.
                                        if (toFillLytList)
                                        {
                                            lytEdList[lytEdList.Count - 1].actualContextId = context.Id;
                                        }

                                        // Footnotes come from fnsWithoutText through the same
                                        // named-range lookup as rich text. Their ids join ElId,
                                        // FootnoteLabel or FootnoteStr with the element name, '_'
                                        // and dblId, so element 'Revenue' with dblId 7 gives ElId
                                        // + 'Revenue_7'. An entry with empty HTML text gives no
                                        // footnote.
                                        TaxonomyLoader.InstanceFootNote currentInstFn = null;
                                        if (typedPlaceholderMergeCells.ContainsKey(addForRTFFootNotes))
                                        {
                                            string prevCellPh = typedPlaceholderMergeCells[addForRTFFootNotes];
                                            FootNotes currentFn = null;
                                            foreach (FootNotes f in fnsWithoutText)
                                            {
                                                if (f.SheetID == _SHEET.SheetName && f.RangeName == prevCellPh)
                                                {
                                                    currentFn = f;
                                                    break;
                                                }

                                            }

                                            if(currentFn!=null)
                                            {
                                                FootNotes fn = FootNotes.GetFootnote(currentFn.SheetID, currentFn.RangeName, currentFn.RowNo, true);
                                                if(!string.IsNullOrEmpty(fn.HtmlText))
                                                {
                                                    currentInstFn = new TaxonomyLoader.InstanceFootNote();
                                                    currentInstFn.Id = ElId + primaryElId + "_" + dblId;
                                                    currentInstFn.FromFootnoteId = FootnoteLabel + primaryElId + "_" + dblId;
                                                    currentInstFn.ToFootnoteId = FootnoteStr + primaryElId + "_" + dblId;
                                                    string instfntTxt = fn.HtmlText;
                                                    // Decoding three times undoes up to three levels of
                                                    // entity encoding: "&amp;amp;lt;" becomes
                                                    // "&amp;lt;", then "&lt;", then "<".
                                                    // CreateTextNode(...).OuterXml then escapes the text
                                                    // exactly once for output.
                                                    instfntTxt = HttpUtility.HtmlDecode(instfntTxt);
                                                    instfntTxt = HttpUtility.HtmlDecode(instfntTxt);
                                                    instfntTxt = HttpUtility.HtmlDecode(instfntTxt);
                                                    currentInstFn.FootnoteText = new XmlDocument().CreateTextNode(instfntTxt).OuterXml;
                                                }
                                            }

                                            
                                        }
                                            
                                        // Only the value in the typed dimension column is checked
                                        // against the permitted list, and only for cells that
                                        // passed every earlier check. A match sets its flag. A
                                        // non-match records the row once, for a GenErr_Typ_03
                                        // error after the layout.
                                        if(IsSpeicalChildColumn && lstSpeicalChildColumn.Count>0 && typedDimensionCol==colAdd)
                                        {
                                            int index = lstSpeicalChildColumn.IndexOf(textVal);
                                            if (index >= 0)
                                            {
                                                lstCellValueIsAvail[index] = true;
                                            }
                                            else
                                            {
                                                if(!lstRowsCovered.Contains(rowNumber))
                                                {
                                                    lstRowsCovered.Add( rowNumber);
                                                }
                                                
                                            }
                                        }

                                        // The fact gets the element namespace, name and context
                                        // Id. An empty label falls back to the taxonomy's standard
                                        // label, and leading '*' characters are trimmed.
                                        TaxonomyLoader.InstanceElement ele3 = new TaxonomyLoader.InstanceElement();
                                        ele3.ElementNs = _href;
                                        ele3.Element = primaryElId;
                                        ele3.contextRef = context.Id;
                                        if (primaryElLabel == null || primaryElLabel == string.Empty)
                                        {
                                            primaryElLabel = txm.GetLabelValue(primaryElement.ElHref, "http://www.xbrl.org/2003/role/label");
                                        }
                                        primaryElLabel = primaryElLabel.TrimStart('*');
                                        ele3.PreffereLabel = primaryElLabel;
                                        // String-typed facts get validated and escaped text; all
                                        // other types go to the else branch for dates, booleans
                                        // and numbers.
                                        if (TaxonomyLoader.XbrlType.IsStringType(dataType))
                                        {
                                            // For a non-dropdown rich-text cell, textVal is taken
                                            // again from GetExcelTextVal with entities replaced; a
                                            // failure keeps the earlier value.
                                            if (Convert.ToString(cell.Value2) == TextData.RichTextKey && !isCurrentCellTextDropDown)
                                            {
                                                try
                                                {
                                                    textVal = CommonData.GetExcelTextVal(cell).ReplaceHtmlEntities();
                                                }
                                                catch { }
                                            }

                                            // With toGetRtf set, the element bound to the
                                            // '_CurrTaxonomyVersion' startup key skips the
                                            // dropdown, type, list and year checks below.
                                            bool validateText = true;
                                            if (toGetRtf && ExtensionMethods.ElementId(primaryElement.ElHref) == StartupElementKeys.GetElementNameForStartupKey("_CurrTaxonomyVersion"))
                                            {
                                                validateText = false;
                                            }

                                            if (validateText)
                                            {
                                                string[] typeParts = _element.Type.Split(':');
                                                string elementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                // A custom dropdown maps the shown text to a code,
                                                // which becomes the value; text with no code is
                                                // reported with the dropdown type in the message.
                                                // Other string elements are validated against their
                                                // declared type, split on ':' as for typed domains.
                                                if (global::FilingInformation.CustomDropdown.IsCustomDropdown(elementId))
                                                {
                                                    string dropdownCode = global::FilingInformation.CustomDropdown.GetCode(elementId, textVal);
                                                    if (string.IsNullOrEmpty(dropdownCode))
                                                    {
                                                        string dropdownType = global::FilingInformation.CustomDropdown.GetDropdownType(elementId);
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = DataTypeError + dropdownType;
                                                        _err.errorMesgar = LngLbl.Get(DataTypeError, "ms") + dropdownType;
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }
                                                        continue;
                                                    }
                                                    textVal = dropdownCode;
                                                }
                                                else
                                                {
                                                    if (!TaxonomyLoader.XbrlType.ValidateStringData(typeParts[2], typeParts[0] + ":" + typeParts[1], textVal))
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = DataTypeError + typeParts[2];
                                                        _err.errorMesgar = LngLbl.Get(DataTypeError, "ms") + typeParts[2];
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }
                                                        continue;
                                                    }
                                                }

                                                List<string> listValues = null;
                                                string listName = string.Empty;
                                                // Country and currency elements must match a value
                                                // from the workbook names 'CountryList' and
                                                // 'NewCurrencyList'; the element id is the href text
                                                // after '#'. If the name is not found, listValues
                                                // stays null and the check is skipped.
                                                if (CommonData._COUNTRYELEMENT.Contains(primaryElement.ElHref.Split('#')[1]))
                                                {
                                                    listName = "Country";
                                                    foreach (Excel.Name workbookName in CommonData._WORKBOOK.Names)
                                                    {
                                                        if (workbookName != null && workbookName.NameLocal == "CountryList")
                                                        {
                                                            Excel.Range listRange = workbookName.RefersToRange;
                                                            listValues = CommonData.GetListValues(listRange, false);
                                                            break;
                                                        }
                                                    }
                                                }
                                                else if (CommonData._CURRENCYELEMENT.Contains(primaryElement.ElHref.Split('#')[1]))
                                                {
                                                    listName = typeParts[2];
                                                    foreach (Excel.Name workbookName in CommonData._WORKBOOK.Names)
                                                    {
                                                        if (workbookName != null && workbookName.NameLocal == "NewCurrencyList")
                                                        {
                                                            Excel.Range listRange = workbookName.RefersToRange;
                                                            listValues = CommonData.GetListValues(listRange, false);
                                                            break;
                                                        }
                                                    }
                                                }

                                                if (listValues != null && !listValues.Contains(textVal))
                                                {
                                                    ErrorsToDisplay _err = new ErrorsToDisplay();
                                                    _err.errorId = XbrlErrorStr;
                                                    _err.errorType = ErrorStr;
                                                    _err.errorMesg = DataTypeError + listName;
                                                    _err.errorMesgar = LngLbl.Get(DataTypeError, "ms") + listName;
                                                    List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                    ErrorElementLinks linkel = new ErrorElementLinks();
                                                    linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                    linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                    linkel.linkelementLabel = primaryElLabel;
                                                    linkel.linkelementVal = cellVal;
                                                    links.Add(linkel);
                                                    _err.lstEleLink = links;
                                                    if (cell.Value2 != null)
                                                    {
                                                        lstErrtoFinalDisp.Add(_err);
                                                        toFillLytList = false;
                                                    }
                                                    continue;
                                                }

                                                // A gYear must parse as an integer between 1900 and
                                                // 2050 inclusive: '2050' passes, while '1899' and
                                                // '20x0' fail.
                                                if (dataType == "http://www.xbrl.org/2003/instance:gYearItemType")
                                                {
                                                    int year = 0;
                                                    if (!int.TryParse(textVal, out year) || !(year <= 2050 && year >= 1900))
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = InValYr;
                                                        _err.errorMesgar = LngLbl.Get(InValYr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }
                                                        continue;
                                                    }
                                                }
                                            }

                                            // An enumeration value is entered as a label. Its
                                            // position among the labels from
                                            // GetExtensionEnumerationsFromDefinition picks the
                                            // matching href. That href is resolved to an element
                                            // name and written as prefix:name, using the prefix
                                            // registered for its namespace. A label not in the
                                            // list is reported.
                                            if (dataType == "http://xbrl.org/2014/extensible-enumerations:enumerationItemType")
                                            {
                                                string enumDomainHref = txm.GetHrefByPrefixName(_element.Enum_DomainPrefNs, _element.Enum_DomainName);
                                                List<string> enumHrefs = new List<string>();
                                                List<string> enumLabels = txm.GetExtensionEnumerationsFromDefinition(enumDomainHref, _element.Enum_LinkRole, _element.Enum_HeadUsable, ref enumHrefs);
                                                if (enumLabels.IndexOf(textVal) >= 0)
                                                {
                                                    textVal = enumHrefs[enumLabels.IndexOf(textVal)];
                                                    string enumNs = string.Empty;
                                                    textVal = txm.GetElementDetailByHref(textVal, ref enumNs).Name;
                                                    if (!_NamespacesUsed.Contains(enumNs))
                                                    {
                                                        _NamespacesUsed.Add(enumNs);
                                                    }
                                                    textVal = TaxonomyLoader.InstanceClass.NamespacesPrefix[enumNs] + ":" + textVal;
                                                }
                                                else
                                                {
                                                    ErrorsToDisplay _err = new ErrorsToDisplay();
                                                    _err.errorId = XbrlErrorStr;
                                                    _err.errorType = ErrorStr;
                                                    _err.errorMesg = ExtEnumErr;
                                                    _err.errorMesgar = LngLbl.Get(ExtEnumErr, "ms");
                                                    List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                    ErrorElementLinks linkel = new ErrorElementLinks();
                                                    linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                    linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                    linkel.linkelementLabel = primaryElLabel;
                                                    linkel.linkelementVal = cellVal;
                                                    links.Add(linkel);
                                                    _err.lstEleLink = links;
                                                    if (cell.Value2 != null)
                                                    {
                                                        lstErrtoFinalDisp.Add(_err);
                                                        toFillLytList = false;
                                                    }
                                                    continue;
                                                }
                                            }

                                            // Text already starting with the CDATA marker is
                                            // written as it stands. Other text has character 133
                                            // replaced by ThreeDots, is decoded three times and is
                                            // escaped once as XML text, as is done for footnotes
                                            // above.
                                            if (!textVal.StartsWith(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataStart))
                                            {
                                                textVal = textVal.Replace(Convert.ToChar(133).ToString(), ThreeDots);
                                                string decodedText = HttpUtility.HtmlDecode(textVal);
                                                decodedText = HttpUtility.HtmlDecode(decodedText);
                                                decodedText = HttpUtility.HtmlDecode(decodedText);
                                                ele3.value = new XmlDocument().CreateTextNode(decodedText).OuterXml;
                                            }
                                            else
                                            {
                                                ele3.value = textVal;
                                            }

                                        }
                                        else
                                        {
                                                // Dates must parse with DateTime.TryParse and lie
                                                // between MinDate and MaxDate inclusive; they are
                                                // written as yyyy-MM-dd. An out-of-range date is
                                                // skipped even when its error is not recorded.
                                                if (dataType == "http://www.xbrl.org/2003/instance:dateTimeItemType" || dataType == "http://www.xbrl.org/2003/instance:dateItemType")
                                                {
                                                    DateTime res_DAte = DateTime.MinValue;
                                                    if (!DateTime.TryParse(textVal, out res_DAte))
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = InValDate;
                                                        _err.errorMesgar = LngLbl.Get(InValDate, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;

                                                        if (cell.Value2 != null)
                                                        {

                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }

                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        DateTime minDate = (Convert.ToDateTime(MinDate));
                                                        DateTime maxDate = (Convert.ToDateTime(MaxDate));
                                                        if (!(res_DAte >= minDate && res_DAte <= maxDate))
                                                        {

                                                            if (cell.Value2 != null)
                                                            {
                                                                ErrorsToDisplay _err = new ErrorsToDisplay();
                                                                _err.errorId = XbrlErrorStr;
                                                                _err.errorType = ErrorStr;
                                                                _err.errorMesg = DateRangeStr;
                                                                _err.errorMesgar = LngLbl.Get(DateRangeStr, "ms");
                                                                List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                                ErrorElementLinks linkel = new ErrorElementLinks();
                                                                linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                                linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                                linkel.linkelementLabel = primaryElLabel;
                                                                linkel.linkelementVal = cellVal;
                                                                links.Add(linkel);
                                                                _err.lstEleLink = links;
                                                                lstErrtoFinalDisp.Add(_err);
                                                                toFillLytList = false;
                                                            }
                                                            continue;
                                                        }

                                                        ele3.value = res_DAte.ToString("yyyy-MM-dd");
                                                    }

                                                }
                                                else if (dataType == "http://www.xbrl.org/2003/instance:booleanItemType")
                                                {
                                                    // The upper-cased text is compared with TemplateNo,
                                                    // TemplateYes, TemplateFalse and TemplateTrue and
                                                    // written as InstantFalse or InstantTrue. Any other
                                                    // text is reported.
                                                    if (Convert.ToString(textVal).ToUpper() == TemplateNo)
                                                    {
                                                        textVal = InstantFalse;

                                                    }
                                                    else if (Convert.ToString(textVal).ToUpper() == TemplateYes)
                                                    {
                                                        textVal = InstantTrue;

                                                    }
                                                    else if (Convert.ToString(textVal).ToUpper() == TemplateFalse)
                                                    {
                                                        textVal = InstantFalse;

                                                    }
                                                    else if (Convert.ToString(textVal).ToUpper() == TemplateTrue)
                                                    {
                                                        textVal = InstantTrue;

                                                    }

                                                    else
                                                    {

                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = BoolErrStr;
                                                        _err.errorMesgar = LngLbl.Get(BoolErrStr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;

                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }

                                                        continue;
                                                    }
                                                    ele3.value = textVal;



                                                }
                                                else
                                                {
                                                    // Every remaining type is treated as numeric. The
                                                    // text must parse as a double and lie within plus or
                                                    // minus 999999999999999, the same bounds the range
                                                    // error message prints.
                                                    double decimalDataValue = -1;

                                                    if (!double.TryParse(textVal, out decimalDataValue))
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = NumericErrStr;
                                                        _err.errorMesgar = LngLbl.Get(NumericErrStr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;

                                                        if (cell.Value2 != null)
                                                        {

                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }

                                                        continue;
                                                    }

                                                    if (!(decimalDataValue >= -999999999999999 && decimalDataValue <= 999999999999999))
                                                    {

                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = MismatchErr1 + (-999999999999999d).ToString(NumericFullValue) + MismatchErr2 + (999999999999999d).ToString(NumericFullValue);

                                                        _err.errorMesgar = LngLbl.Get(MismatchErr1, "ms") + (-999999999999999d).ToString(NumericFullValue) + LngLbl.Get(MismatchErr2, "ms") + (999999999999999d).ToString(NumericFullValue);
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;

                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }

                                                        continue;
                                                    }

                                                    // Exponent notation is expanded by ToLongString,
                                                    // because Convert.ToDecimal on a string does not
                                                    // accept an exponent and the decimals count needs
                                                    // plain digits.
                                                    if (textVal.ToUpper().Contains("E"))
                                                    {
                                                        textVal = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(textVal);

                                                    }
                                                    TaxonomyLoader.InstanceUnit instanceUnit = null;

                                                    // An empty unit becomes UnitPure, and UnitPerShare
                                                    // becomes the global unit plus UnitPerShareApp,
                                                    // before the unit is looked up in the unit list.
                                                    if (string.IsNullOrEmpty(pickUnit))
                                                        pickUnit = UnitPure;

                                                    if (pickUnit == UnitPerShare)
                                                        pickUnit = globalUnit + UnitPerShareApp;

                                                    // A unit name missing from the unit list is
                                                    // reported, and the cell adds no fact.
                                                    Unit _unit = GetUnit(units, pickUnit);

                                                    if (_unit == null)
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = MissingUnitStr;
                                                        _err.errorMesgar = LngLbl.Get(MissingUnitStr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = addForTypedFootNotes;
                                                        linkel.linkelementId = ExtensionMethods.ElementId(primaryElement.ElHref);
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementVal = cellVal;

                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }
                                                        continue;
                                                    }


                                                    // The instance unit is added only when no collected
                                                    // unit has the same Id, Measure, numerator and
                                                    // denominator.
                                                    instanceUnit = Unit.GetInstanceUnit(_unit);
                                                    bool isUniqueUnit = true;

                                                    foreach (TaxonomyLoader.InstanceUnit un in _insd.insUns)
                                                    {
                                                        if (un.Id == instanceUnit.Id && un.Measure == instanceUnit.Measure && un.UnitDenominator == instanceUnit.UnitDenominator && un.UnitNumerator == instanceUnit.UnitNumerator)
                                                        {
                                                            isUniqueUnit = false;
                                                            break;
                                                        }
                                                    }
                                                    if (isUniqueUnit == true)
                                                    {
                                                        _insd.insUns.Add(instanceUnit);
                                                    }

                                                    ele3.unitRef = instanceUnit.Id;

                                                    // decimals starts at minus the power of ten of the
                                                    // scale multiplier: 1000 divides down to 100, 10 and
                                                    // then 1, giving -3, and a multiplier of 1 gives 0.
                                                    // Each digit after the point in the entered text
                                                    // adds one, so '12.5' at a scale of 1000 gives -2.
                                                    int decimalPoint = 0;
                                                    double PickValue = Math.Abs(scaleMultiplier);
                                                    while ((int)(PickValue / 1) >= 10)
                                                    {
                                                        decimalPoint = decimalPoint - 1;
                                                        PickValue = PickValue / 10;
                                                    }

                                                    #region bigvalues
                                                    if (textVal.ToUpper().Contains("E"))
                                                    {
                                                        textVal = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(textVal);

                                                    }
                                                    if (textVal.Contains('.'))
                                                    {
                                                        decimalPoint += textVal.Split('.')[1].Length;
                                                    }

                                                    // Pure and share units use DecimalInf when the count
                                                    // is 0; all other units, and non-zero counts, use
                                                    // the count itself.
                                                    if (ele3.unitRef.ToUpper() == UnitPure || ele3.unitRef.ToUpper() == UnitShareId)
                                                    {
                                                        if (decimalPoint == 0)
                                                        {
                                                            ele3.decimals = DecimalInf;
                                                        }
                                                        else
                                                        {
                                                            ele3.decimals = Convert.ToString(decimalPoint);
                                                        }


                                                    }
                                                    else
                                                    {
                                                        ele3.decimals = Convert.ToString(decimalPoint);
                                                    }

                                                    // The value is the entered number times the
                                                    // multiplier, in decimal arithmetic: '12.5' at 1000
                                                    // gives 12500.0, which the final format below turns
                                                    // into '12500'.
                                                    ele3.value = (Convert.ToDecimal(textVal.Trim()) * (decimal)scaleMultiplier).ToString();

                                                    if (ele3.value.ToUpper().Contains("E"))
                                                    {
                                                        ele3.value = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(ele3.value);
                                                    }
                                                    #endregion

                                                    double footValue = 1;
                                                    // A negated member flips the sign after scaling, so
                                                    // the stored value is the negated scaled number.
                                                    if (isNegatedMember)
                                                    {
                                                        ele3.value = (Convert.ToDecimal(ele3.value) * -1).ToString();
                                                    }

                                                    // Only when validating, a footnote built from an
                                                    // aggregation template gets the template's value
                                                    // written back into its text at the index that the
                                                    // template reports.
                                                    if (currentInstFn != null && !string.IsNullOrEmpty(currentInstFn.FootnoteText))
                                                    {
                                                        if (FootnoteAggregation.IsFootnoteAggregatedTemplate(currentInstFn.FootnoteText) && IsOnlyValidate)
                                                        {
                                                            int templateIndex = 0;
                                                            double? footnoteTemplateValue = FootnoteAggregation.GetFootnoteValueTemplate(currentInstFn.FootnoteText, ref templateIndex);
                                                            if (footnoteTemplateValue.HasValue)
                                                            {
                                                                footnoteTemplateValue = footnoteTemplateValue.Value * footValue;
                                                                currentInstFn.FootnoteText = FootnoteAggregation.AddFootnoteValueInstance(currentInstFn.FootnoteText, footnoteTemplateValue.Value, templateIndex);
                                                            }
                                                        }
                                                    }

                                                    // The final format keeps up to 15 fraction digits
                                                    // and drops trailing zeros, so '12500.0' becomes
                                                    // '12500' and '0.50' becomes '0.5'.
                                                    if (ele3.value.Contains("E"))
                                                    {
                                                        ele3.value = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(ele3.value);
                                                    }
                                                    ele3.value = Convert.ToDecimal(ele3.value).ToString("#0.###############").TrimEnd('.');
                                                }
                                        }

                                        ValidationWindowHelper validationHelper = new ValidationWindowHelper();
                                        // GetExistingElement looks for an already collected fact
                                        // that matches this one; when it finds one, this fact is
                                        // never added a second time.
                                        ele3.ExcelAddress = addForTypedFootNotes;
                                        ele3.PageDetails = pageDetails;
                                        TaxonomyLoader.InstanceElement existingElement = GetExistingElement(_insd.insEls, ele3);
                                        if (existingElement != null)
                                        {
                                            // Differing values for a matching fact raise a
                                            // mismatch error naming both addresses, and the new
                                            // fact is dropped. For strings, two cells that both
                                            // hold the rich-text key are not a mismatch, and a
                                            // failure reading the earlier cell counts as a
                                            // mismatch.
                                            if (existingElement.value != ele3.value)
                                            {
                                                if (TaxonomyLoader.XbrlType.IsStringType(dataType))
                                                {
                                                    bool isMismatch = true;
                                                    try
                                                    {
                                                        // ExcelAddress has the form 'Sheet:C12', so the
                                                        // earlier cell is read back from the workbook by
                                                        // splitting on ':'.
                                                        string[] existingParts = existingElement.ExcelAddress.Split(':');
                                                        Excel.Range existingCell = (CommonData._WORKBOOK.Sheets[existingParts[0]] as Excel.Worksheet).Range[existingParts[1]];
                                                        if (cell.Value2.ToString() == existingCell.Value2.ToString() && existingCell.Value2.ToString() == TextData.RichTextKey)
                                                        {
                                                            isMismatch = false;
                                                        }
                                                    }
                                                    catch { }

                                                    if (isMismatch)
                                                    {
                                                        ErrorsToDisplay _err = new ErrorsToDisplay();
                                                        _err.errorId = XbrlErrorStr;
                                                        _err.errorType = ErrorStr;
                                                        _err.errorMesg = MisMatchErr;
                                                        _err.errorMesgar = LngLbl.Get(MisMatchErr, "ms");
                                                        List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                        ErrorElementLinks linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = ele3.ExcelAddress;
                                                        linkel.linkelementId = ele3.Element;
                                                        linkel.linkelementLabel = primaryElLabel;
                                                        linkel.linkelementContext = ele3.contextRef;
                                                        links.Add(linkel);
                                                        linkel = new ErrorElementLinks();
                                                        linkel.linkelementExcelAddr = existingElement.ExcelAddress;
                                                        linkel.linkelementId = ele3.Element;
                                                        linkel.linkelementLabel = existingElement.PreffereLabel;
                                                        linkel.linkelementContext = ele3.contextRef;
                                                        links.Add(linkel);
                                                        _err.lstEleLink = links;
                                                        if (cell.Value2 != null)
                                                        {
                                                            lstErrtoFinalDisp.Add(_err);
                                                            toFillLytList = false;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    ErrorsToDisplay _err = new ErrorsToDisplay();
                                                    _err.errorId = XbrlErrorStr;
                                                    _err.errorType = ErrorStr;
                                                    _err.errorMesg = MisMatchErr;
                                                    _err.errorMesgar = LngLbl.Get(MisMatchErr, "ms");
                                                    List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                                    ErrorElementLinks linkel = new ErrorElementLinks();
                                                    linkel.linkelementExcelAddr = ele3.ExcelAddress;
                                                    linkel.linkelementId = ele3.Element;
                                                    linkel.linkelementLabel = primaryElLabel;
                                                    linkel.linkelementContext = ele3.contextRef;
                                                    linkel.linkelementVal = Convert.ToString(cell.Value2);
                                                    links.Add(linkel);
                                                    linkel = new ErrorElementLinks();
                                                    linkel.linkelementExcelAddr = existingElement.ExcelAddress;
                                                    linkel.linkelementId = ele3.Element;
                                                    linkel.linkelementLabel = existingElement.PreffereLabel;
                                                    linkel.linkelementContext = existingElement.contextRef;
                                                    string[] existingParts = existingElement.ExcelAddress.Split(':');
                                                    linkel.linkelementVal = (CommonData._WORKBOOK.Sheets[existingParts[0]] as Excel.Worksheet).Range[existingParts[1]].Value2.ToString();
                                                    links.Add(linkel);
                                                    _err.lstEleLink = links;
                                                    if (cell.Value2 != null)
                                                    {
                                                        lstErrtoFinalDisp.Add(_err);
                                                        toFillLytList = false;
                                                    }
                                                }
                                                continue;
                                            }

                                            // With equal values the new fact is still dropped, but
                                            // its footnote is kept. It is attached when the
                                            // existing fact had none; otherwise it is appended to
                                            // the existing footnote when the plain texts differ.
                                            if (currentInstFn != null)
                                            {
                                                if (existingElement.footnoteId == null)
                                                {
                                                    existingElement.footnoteId = currentInstFn.Id;
                                                    _insd.insFns.Add(currentInstFn);
                                                }
                                                else
                                                {
                                                    int l = 0;
                                                    while (l < _insd.insFns.Count)
                                                    {
                                                        if (_insd.insFns[l].Id == existingElement.footnoteId)
                                                        {
                                                            sOrgFoot = string.Empty;
                                                            sDupFoot = string.Empty;
                                                            // Both footnotes are loaded into a TX Text Control
                                                            // as HTML, with the CDATA markers removed. Their
                                                            // plain texts are compared with line breaks and
                                                            // spaces removed, so ' A b' and 'Ab' count as equal
                                                            // and nothing is appended. A new control is made for
                                                            // each comparison.
                                                            txFootNote = new TXTextControl.TextControl();
                                                            txFootNote.CreateControl();
                                                            txFootNote.ViewMode = TXTextControl.ViewMode.MultiPage;

                                                            sOrgFoot = _insd.insFns[l].FootnoteText;
                                                            sOrgFoot = sOrgFoot.Replace(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataStart, string.Empty).Replace(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataEnd, string.Empty);

                                                            txFootNote.Load(sOrgFoot, StringStreamType.HTMLFormat);
                                                            if (!string.IsNullOrEmpty(txFootNote.Text))
                                                            {
                                                                sOrgFoot = txFootNote.Text.Replace("\r\n", string.Empty).Replace(" ", string.Empty).Trim();
                                                            }

                                                            sDupFoot = currentInstFn.FootnoteText;
                                                            sDupFoot = sDupFoot.Replace(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataStart, string.Empty).Replace(iFile.iFileCustom.Classes.Constant.PriorYearData.CDataEnd, string.Empty);
                                                            txFootNote.Load(sDupFoot, StringStreamType.HTMLFormat);
                                                            if (!string.IsNullOrEmpty(txFootNote.Text))
                                                            {
                                                                sDupFoot = txFootNote.Text.Replace("\r\n", string.Empty).Replace(" ", string.Empty).Trim();
                                                            }
                                                            if (sOrgFoot != sDupFoot)
                                                            {
                                                                _insd.insFns[l].FootnoteText += currentInstFn.FootnoteText;
                                                            }
                                                            break;
                                                        }

                                                        l++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A new fact is stored together with its footnote, if
                                            // any, linked through footnoteId.
                                            if (currentInstFn != null)
                                            {
                                                ele3.footnoteId = currentInstFn.Id;
                                                _insd.insFns.Add(currentInstFn);
                                            }
                                            _insd.insEls.Add(ele3);
                                        }

                                        cell = null;

                                    }
                                }
                            }
                        }
                    }

                    // With a permitted list, each row whose first-column value matched none is
                    // reported as GenErr_Typ_03. With an empty list, any non-empty value in that
                    // column is reported as GenErr_Typ_02. Neither error clears toFillLytList.
                    if (IsSpeicalChildColumn)
                    {
                        if (lstSpeicalChildColumn.Count > 0)
                        {
                            for (int rc = 0; rc < lstRowsCovered.Count; rc++)
                            {
                                ErrorsToDisplay _err = new ErrorsToDisplay();

                                _err.errorId = XbrlErrorStr;
                                _err.errorType = ErrorStr;
                                _err.errorMesg = MessageResource.GenErr_Typ_03;
                                _err.errorMesgar = LngLbl.Get(MessageResource.GenErr_Typ_03, "ms");
                                List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                ErrorElementLinks linkel;
                                linkel = new ErrorElementLinks();
                                // The link shows the typed column cell's address, with its current
                                // value as both label and value.
                                linkel.linkelementExcelAddr = ws.Name + ":" + typedDimensionCol + lstRowsCovered[rc];
                                linkel.linkelementId = string.Empty;
                                linkel.linkelementLabel = Convert.ToString(ws.Range[typedDimensionCol + lstRowsCovered[rc]].Value2);
                                linkel.linkelementVal = Convert.ToString(ws.Range[typedDimensionCol + lstRowsCovered[rc]].Value2);
                                links.Add(linkel);
                                _err.lstEleLink = links;

                                lstErrtoFinalDisp.Add(_err);
                            }
                        }
                        else
                        {
                            for (int vr = _LAYOUT.TablePlaceholder.StartRow; vr <= _LAYOUT.TablePlaceholder.EndRow; vr++)
                            {
                                string val = Convert.ToString(ws.Range[typedDimensionCol + vr].Value2);
                                if (!string.IsNullOrEmpty(val))
                                {
                                    ErrorsToDisplay _err = new ErrorsToDisplay();
                                    _err.errorId = XbrlErrorStr;
                                    _err.errorType = ErrorStr;
                                    _err.errorMesg = MessageResource.GenErr_Typ_02;
                                    _err.errorMesgar = LngLbl.Get(MessageResource.GenErr_Typ_02, "ms");
                                    List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                    ErrorElementLinks linkel = new ErrorElementLinks();
                                    linkel.linkelementExcelAddr = ws.Name + ":" + _LAYOUT.TablePlaceholder.StartCol + vr;
                                    linkel.linkelementId = string.Empty;
                                    linkel.linkelementLabel = "NA";
                                    linkel.linkelementVal = "NA";
                                    links.Add(linkel);
                                    _err.lstEleLink = links;
                                    lstErrtoFinalDisp.Add(_err);
                                }
                            }
                        }

                    }

                    // Mandatory options are checked once per layout, and the error points at the
                    // layout's start cell. 'AtleastOneValueInTheLayout' fails when no mapped cell
                    // had a non-empty value. Otherwise 'AllValues' fails when any unlocked mapped
                    // cell was empty. Cells rejected by a check still count as filled here.
                    if (!anyElementFilled && _LAYOUT.MandatoryOption == "AtleastOneValueInTheLayout")
                    {
                            ErrorsToDisplay _err = new ErrorsToDisplay();
                            _err.errorId = XbrlErrorStr;
                            _err.errorType = ErrorStr;
                            _err.errorMesg = AtleastOneValueErr;
                            _err.errorMesgar = LngLbl.Get(AtleastOneValueErr, "ms");
                            List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                            ErrorElementLinks linkel;
                            linkel = new ErrorElementLinks();
                            linkel.linkelementExcelAddr = ws.Name + ":" + _LAYOUT.StartCol + _LAYOUT.StartRow;
                            linkel.linkelementId = string.Empty;
                            linkel.linkelementLabel = string.Empty;
                            linkel.linkelementVal = string.Empty;
                            links.Add(linkel);
                            _err.lstEleLink = links;

                            lstErrtoFinalDisp.Add(_err);
                            toFillLytList = false;

                    }
                    else
                    {
                            if (!dataFill && _LAYOUT.MandatoryOption == "AllValues")
                            {

                                    ErrorsToDisplay _err = new ErrorsToDisplay();
                                    _err.errorId = XbrlErrorStr;
                                    _err.errorType = ErrorStr;
                                    _err.errorMesg = AllValueErr;
                                    _err.errorMesgar = LngLbl.Get(AllValueErr, "ms");
                                    List<ErrorElementLinks> links = new List<ErrorElementLinks>();
                                    ErrorElementLinks linkel;
                                    linkel = new ErrorElementLinks();
                                    linkel.linkelementExcelAddr = ws.Name + ":" + _LAYOUT.StartCol + _LAYOUT.StartRow;
                                    linkel.linkelementId = string.Empty;
                                    linkel.linkelementLabel = string.Empty;
                                    linkel.linkelementVal = string.Empty;
                                    links.Add(linkel);
                                    _err.lstEleLink = links;
                                    lstErrtoFinalDisp.Add(_err);
                                    toFillLytList = false;

                            }
                    }



                }

                // The totals pass runs only when the FixedsheetTypedTotalAdded setting is true;
                // the key must be present, since ToString on a missing setting throws. It also
                // needs ret_bln, the AR package and one of the sheet and report pairs listed next.
                if (Convert.ToBoolean(ConfigurationManager.AppSettings["FixedsheetTypedTotalAdded"].ToString()))
                {
                    if(ret_bln && ((ws.Name == "SectionC" && (repName == "AR1" || repName == "AR3"))
                        || (ws.Name == "SectionB" && repName == "AR2") || (ws.Name == "SectionE_ii" && repName == "AR1")) && CommonData._PackageName == "AR")
                    {
                        // Totals always come from the sheet's first layout, using the first table
                        // row for SectionC and SectionB and the last table row for SectionE_ii.
                        LayoutDetails _LAYOUT = _SHEET.Layouts[0];

                        int rowNum=-1;

                        if(ws.Name == "SectionC"
                            || ws.Name == "SectionB")
                        {
                            rowNum = _LAYOUT.TablePlaceholder.StartRow;
                        }
                        else
                        {
                            rowNum = _LAYOUT.TablePlaceholder.EndRow;
                        }

                        int topPrimRow = _LAYOUT.GetTopPrimaryRow();
                        int topDomainRow = _LAYOUT.GetTopDomainRow();
                        List<string> elements = new List<string>();
                        List<string> widthValues = new List<string>();
                        List<string> domainMembers = new List<string>();

                        // The totals unit follows the layout unit, then the global unit, then
                        // UnitPure, with UnitPerShare expanded by the global unit. It applies only
                        // to totals whose type has no fixed unit.
                        string unit = GetPlaceholderValue.GetLayoutUnit(ref ws, ref _LAYOUT);
                        if (string.IsNullOrEmpty(unit))
                        {
                            unit = globalUnit;
                        }
                        string defaultUnit = unit;
                        TaxonomyLoader.InstanceUnit unit2 = null;
                        if (string.IsNullOrEmpty(defaultUnit))
                        {
                            defaultUnit = UnitPure;
                        }

                        if (defaultUnit == UnitPerShare)
                        {
                            defaultUnit = globalUnit + UnitPerShareApp;

                        }

                        // Only cells whose interior ColorIndex is 37 become totals. For each, the
                        // value comes from the totals row, the element href from the top primary
                        // row, and the member text from the top domain row. domainMembers holds
                        // the hrefs and widthValues holds the member text.
                        for (int colNumber = _LAYOUT.TablePlaceholder.StartCol.Asc(); colNumber <= _LAYOUT.TablePlaceholder.EndCol.Asc(); colNumber++)
                        {
                            if (Convert.ToInt32(ws.Range[colNumber.Chr() + rowNum].Interior.ColorIndex) != 37)
                            {
                                continue;
                            }

                            string val = Convert.ToString(ws.Range[colNumber.Chr() + rowNum].Value2);
                            elements.Add(val);
                            widthValues.Add(Convert.ToString(ws.Range[colNumber.Chr() + topDomainRow].Value2));
                            domainMembers.Add(Convert.ToString(ws.Range[colNumber.Chr() + topPrimRow].Value2));
                        }
                        // For SectionE_ii in AR1, the first total uses a fixed element href and no
                        // members.
                        if(ws.Name == "SectionE_ii" && repName == "AR1")
                        {
                            if(domainMembers.Count>0)
                            {
                                domainMembers[0] = "ssmt-cor_2022-12-31.xsd#ssmt_NumberOfSharesHeldOfCompanyWithEqualToOrLessThanFiveHundredMembers";
                                widthValues[0] = "";
                            }
                        }
                        

                        // Monetary totals use the sheet-wide scale, and all totals use the
                        // sheet-wide dates, never the layout's own values.
                        double scaleMultiplier = GetScaleMultiplier(scales, globalScale);

                        // Each non-empty total becomes a fact without the type checks applied to
                        // layout cells. A value that Convert.ToDecimal cannot read throws, and the
                        // catch below rethrows it. Non-monetary types use their fixed unit, as in
                        // the cell path.
                        for (int v = 0; v <= elements.Count - 1; v++)
                        {
                            string valu = elements[v];
                            string domeValue = domainMembers[v];

                            if (string.IsNullOrEmpty(valu))
                            {
                                continue;
                            }

                            string primaryElUri = string.Empty;
                            TaxonomyLoader.XsdElement _element = txm.GetElementDetailByHref(domeValue, ref primaryElUri);

                            TaxonomyLoader.InstanceElement ele3 = new TaxonomyLoader.InstanceElement();
                            ele3.Element = _element.Name;
                            ele3.ElementHref = domeValue;
                            ele3.ElementNs = primaryElUri;
                            string dataType = _element.Type;
                            if (!TaxonomyLoader.XbrlType.IsKnownXbrlType(dataType))
                            {
                                dataType = TaxonomyLoader.XbrlType.GetKnownBaseType(dataType);
                            }

                            string defaultUnitVal = string.Empty;
                            if (dataType != "http://www.xbrl.org/2003/instance:monetaryItemType")
                            {
                                if (dataType == "http://www.xbrl.org/2003/instance:sharesItemType")
                                {
                                    defaultUnitVal = UnitShares;

                                    
                                }
                                else if (dataType == "http://www.xbrl.org/dtr/type/numeric:perShareItemType")
                                {
                                    defaultUnitVal = UnitPerShare;

                                    
                                }
                                else
                                {
                                    defaultUnitVal = UnitPure;

                                    
                                }

                            }

                            // A per-share type expands to the global unit plus UnitPerShareApp;
                            // other fixed units are used as they stand.
                            string totalUnit = defaultUnit;
                            if (!string.IsNullOrEmpty(defaultUnitVal))
                            {
                                totalUnit = defaultUnitVal == UnitPerShare ? globalUnit + UnitPerShareApp : defaultUnitVal;
                               
                            }

                            // The unit is added only when no collected unit has the same Id,
                            // Measure, numerator and denominator.
                            unit2 = Unit.GetInstanceUnit(GetUnit(units, totalUnit));
                            if (!_insd.insUns.Any(un => un.Id == unit2.Id && un.Measure == unit2.Measure && un.UnitDenominator == unit2.UnitDenominator && un.UnitNumerator == unit2.UnitNumerator))
                            {
                                _insd.insUns.Add(unit2);
                            }
                            ele3.unitRef = unit2.Id;
                            // Totals whose type has a fixed unit are scaled by ScaleActual's
                            // multiplier instead of the sheet-wide one.
                            double totalScaleMultiplier = string.IsNullOrEmpty(defaultUnitVal) ? scaleMultiplier : GetScaleMultiplier(scales, ScaleActual);
                            
                            // Total contexts use the global current period and put every member in
                            // the scenario, whatever the layout's hypercube is.
                            TaxonomyLoader.InstanceContext context = new TaxonomyLoader.InstanceContext();
                            context.EntityIdentifier = identifier;
                            context.EntityScheme = generationDetails.Scheme;
                            if (_element.PeriodType == "instant")
                            {
                                context.IsInstant = true;
                                context.InstanceDate = globalCurrentEndDate;
                            }
                            else if (_element.PeriodType == "duration")
                            {
                                context.IsInstant = false;
                                context.PeriodEndDate = globalCurrentEndDate;
                                context.PeriodStartDate = globalCurrentStartDate;
                            }
                            context.explicitMembers = new List<TaxonomyLoader.ExplicitMember>();

                            // The member text is parsed by DomainElement.GetDomainList into
                            // dimension and member pairs, each resolved in the taxonomy, and the
                            // namespaces are recorded.
                            if (!string.IsNullOrEmpty(widthValues[v]))
                            {
                                List<DomainElement> domainElements = DomainElement.GetDomainList(widthValues[v]);
                                foreach (DomainElement hdr in domainElements)
                                {
                                    string dimNs = string.Empty;
                                    TaxonomyLoader.XsdElement dim = txm.GetElementDetailByHref(hdr.DimHref, ref dimNs);
                                    if (!_NamespacesUsed.Contains(dimNs))
                                    {
                                        _NamespacesUsed.Add(dimNs);
                                    }

                                    string domNs = string.Empty;
                                    TaxonomyLoader.XsdElement dom = txm.GetElementDetailByHref(hdr.DomHref, ref domNs);
                                    if (!_NamespacesUsed.Contains(domNs))
                                    {
                                        _NamespacesUsed.Add(domNs);
                                    }

                                    context.explicitMembers.Add(new TaxonomyLoader.ExplicitMember()
                                    {
                                        Dimension = dim.Name,
                                        DimensionNs = dimNs,
                                        Domain = dom.Name,
                                        DomainNs = domNs,
                                        isScenario = true
                                    });

                                }
                            }
                            // Contexts of totals are de-duplicated through SetID in the same way
                            // as contexts of cell facts.
                            bool isSameCtxPresent = false;
                            context.SetID(_insd.insCtxs, ref isSameCtxPresent);
                            if (isSameCtxPresent == false)
                            {
                                _insd.insCtxs.Add(context);
                            }

                            ele3.contextRef = context.Id;


                            // decimals follows the same rule as for cell facts, for example -3 for
                            // a multiplier of 1000, plus one for each fraction digit in the
                            // total's text.
                            int decimalPoint = 0;
                            double PickValue = Math.Abs(totalScaleMultiplier);
                            
                            while ((int)(PickValue / 1) >= 10)
                            {
                                decimalPoint -= 1;
                                PickValue = PickValue / 10;
                            }

                            if (valu.ToUpper().Contains("E"))
                            {
                                valu = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(valu);

                            }
                            if (valu.Contains('.'))
                            {
                                decimalPoint += valu.Split('.')[1].Length;
                            }
                            if (ele3.unitRef.ToUpper() == UnitPure || ele3.unitRef.ToUpper() == UnitShareId)
                            {
                                if (decimalPoint == 0)
                                {
                                    ele3.decimals = DecimalInf;
                                }
                                else
                                {
                                    ele3.decimals = Convert.ToString(decimalPoint);
                                }


                            }
                            else
                            {
                                ele3.decimals = Convert.ToString(decimalPoint);
                            }
                            // Unlike cell facts, totals keep the plain decimal ToString form
                            // without the final trimming format, and they are added without the
                            // existing-fact check.
                            ele3.value = (Convert.ToDecimal(valu.Trim()) * (decimal)totalScaleMultiplier).ToString();

                            if (ele3.value.ToUpper().Contains("E"))
                            {
                                ele3.value = iFile.iFileCore.Utility.FormatDecimalToString.ToLongString(ele3.value);
                            }
                            _insd.insEls.Add(ele3);

                        }



                    }
                  


                }


                // Reached only when every layout and the totals pass have finished.
                retVal = ret_bln;
            }
            catch (Exception ex)
            {

                throw ex;
            }

                return retVal;
            }

        
    }

   
}
