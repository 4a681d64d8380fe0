/*
 * Gathers help details for the active cell of the workbook's active sheet: taxonomy element
 * properties, reference parts, labels, dimension/domain members and synonyms, each as rows of
 * property and value. The constructor captures the active sheet, the active cell's column and row,
 * and the last path segment of the sheet's extended link. CreateHelpTabObject must then be called
 * to fill helpTabObject from that state. The taxonomy-based parts are filled only when the
 * taxonomy DTS is loaded, and synonyms only when the synonym rule master is loaded or can be
 * loaded. Layout cell properties are cached in a static list shared by all instances, and that
 * list is rebuilt for the whole layout when the active cell is not found in it.
 */
using iFile.iFileCore.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using iFile.iFileCustom.Classes;
using iFile.iFileCore.UI.UserControls;
using TaxonomyLoader;
using DimensionDomain = iFile.iFileCustom.Classes.DimDomProperties;

namespace iFile.iFileCustom.Utility
{
    /// <summary>
    /// Builds the help data for one cell, identified by its element tag and its displayed label,
    /// against whatever sheet and cell are active when the object is constructed.
    /// </summary>
    public class ActionHelpTab
    {
        #region variables
        /// <summary>
        /// Cache of layout cell properties shared by every instance because it is static.
        /// ReadLayoutCellProperties replaces it wholesale, so it only holds the cells of the last
        /// layout that was read. Lookups therefore match on sheet name as well as column and row.
        /// </summary>
        public static List<LayoutCellProperties> lstLytCellProp = null;
        /// <summary>
        /// Result object. The constructor gives it empty lists, so a caller sees empty sections
        /// rather than nulls for any part that CreateHelpTabObject skips.
        /// </summary>
        public HelpTab helpTabObject = null;
        /// <summary>
        /// Element tag of the cell, trimmed in the constructor. Every taxonomy and synonym lookup
        /// compares against it case-insensitively.
        /// </summary>
        public string Tag = null;
        public string CellLabel = null;
        /// <summary>
        /// Last '/'-separated segment of the active sheet's extended link. CheckExtendedLinkID
        /// compares each synonym group against it, so only groups for this sheet's template
        /// contribute synonyms.
        /// </summary>
        string templateExtendedLinkID = null;

        public Worksheet helpws = null;
        /// <summary>
        /// Column of the active cell, in the string form produced by Chr() from the numeric column.
        /// GetDimensionDomainForCell passes it by ref to the placeholder lookup, so that call may
        /// change it.
        /// </summary>
        public string helpactCol = string.Empty;
        public int helpactRow = 0;
        /// <summary>
        /// Active cell captured at construction. Its interior colour later decides whether layout
        /// properties are looked up for it.
        /// </summary>
        Microsoft.Office.Interop.Excel.Range actRng = null;
        #endregion variables

        #region Constructor
        /// <summary>
        /// Captures everything later lookups depend on: the trimmed tag, the label, the active
        /// sheet and cell, and the template's extended link ID. A null tag leaves Tag null. The
        /// lookup methods then call ToLower on it, and GetSynonymRules is the only one that catches
        /// the resulting exception.
        /// </summary>
        public ActionHelpTab(string tag, string cellLabel)
        {
            helpTabObject = new HelpTab();
            helpTabObject.ElementLabel = new List< ElementLabels>();
            helpTabObject.ElementProperty = new List<ElementProperties>();
            helpTabObject.ElementReference = new List<ElementReferences>();
            helpTabObject.Synonyms = new List<Synonym>();
            helpTabObject.lstDimensionDomain = new List<DimensionDomain>();

            if (tag != null)
            {
                this.Tag = tag.Trim();
            }
            this.CellLabel = cellLabel;

            // Reads the active sheet from the shared workbook, so the object describes whichever
            // sheet is active at construction, not at CreateHelpTabObject time.
            this.helpws = iFile.iFileCore.Classes.CommonData._WORKBOOK.ActiveSheet as Worksheet;
            this.actRng = this.helpws.Application.ActiveCell;

            SheetEditorBL objSheetBL = new SheetEditorBL();
            // Sheet details are looked up by the active sheet's name. The two false flags are
            // passed exactly as given to GetSheetDetails.
            SheetDetails objSheetDetails = objSheetBL.GetSheetDetails(this.helpws.Name, false, false);

            // Keeps only the text after the last '/'. For example, "a/b/T01" gives "T01", which is
            // the form CheckExtendedLinkID compares against.
            this.templateExtendedLinkID = objSheetDetails.ExtendedLink.Split('/').Last();

            // With no active cell, helpactCol stays empty and helpactRow stays 0. A cell at that
            // position cannot fall inside a placeholder table.
            if (this.actRng != null)
            {
                this.helpactCol = this.actRng.Column.Chr();
                this.helpactRow = this.actRng.Row;
            }

            objSheetBL = null;
            objSheetDetails = null;
        }
        #endregion Constructor

        #region public methods
        /// <summary>
        /// Fills helpTabObject from the state captured in the constructor. The four taxonomy
        /// lookups run only while TaxonomyManaging._DTS is loaded. Otherwise their sections keep
        /// the empty lists from the constructor.
        /// </summary>
        public void CreateHelpTabObject()
        {
            if (helpTabObject != null)
            {
                if (TaxonomyManaging._DTS != null)
                {
                   
                    this.helpTabObject.ElementProperty = GetElementProperties(Tag);
                    this.helpTabObject.ElementReference = GetElementReferences(Tag, CellLabel);
                    this.helpTabObject.ElementLabel = GetElementLabel(Tag, CellLabel);
                    this.helpTabObject.lstDimensionDomain = GetDimensionDomainForCell(Tag);
                }
                // The synonym rule master is loaded on first need. The second check then covers
                // the case where loading did not produce an object, leaving Synonyms empty.
                if (DataStructure.SynonymsRuleMasterObject == null)
                {
                    CommonUtil.LoadSynonymRulemaster();
                }
                if (DataStructure.SynonymsRuleMasterObject != null)
                {
                    this.helpTabObject.Synonyms = GetSynonymRules(Tag);
                }
            }
        }
        /// <summary>
        /// Returns the dimension/domain rows for the active cell. The list is empty unless the cell
        /// lies inside the layout's table placeholder, its interior ColorIndex is not 15, and
        /// layout properties exist for it. When members exist, a header row comes first, followed
        /// by one row per explicit member and then one row per typed member.
        /// </summary>
        private List<DimensionDomain> GetDimensionDomainForCell(string Tag)
        {
            List<DimensionDomain> lstDimensionDomain = new List<DimensionDomain>();

            Placeholder objPlaceholder = null;
            LayoutDetails Lyt = null;
            // Resolves the placeholder and layout for the active cell. Column and row are passed
            // by ref, so the bounds check and cache lookups below use whatever values this call
            // leaves in them.
            Toolbox.GetPlaceholderLayoutForActiveCell(ref helpactCol, ref helpactRow, ref objPlaceholder, ref Lyt);
            string sheetName = helpws.Name;
            LayoutCellProperties lytCellProp = null;

            if (Lyt != null)
            {
                // Bounds check on the table placeholder. Columns are compared through Asc() on
                // both sides, rows directly, and both ends are inclusive.
                if (helpactCol.Asc() >= Lyt.TablePlaceholder.StartCol.Asc() &&
                    helpactCol.Asc() <= Lyt.TablePlaceholder.EndCol.Asc() &&
                    helpactRow >= Lyt.TablePlaceholder.StartRow &&
                    helpactRow <= Lyt.TablePlaceholder.EndRow)
                {
                    // Cells with ColorIndex 15 skip the lookup entirely. lytCellProp then stays
                    // null and the method returns an empty list.
                    if ((int)actRng.Interior.ColorIndex != 15)
                    {
                        if (lstLytCellProp != null)
                        {
                            // The cache is tried first. Only a miss triggers the more expensive
                            // re-read of the whole layout, after which the same lookup is repeated
                            // once. If the cell is still missing, the result stays empty.
                            lytCellProp = lstLytCellProp.Find(p => p.ColName == helpactCol && p.RowNo == helpactRow && p.SheetName == sheetName);
                            if (lytCellProp == null)
                            {
                                //readlayoutcell properties
                                ReadLayoutCellProperties(Lyt, helpws);
                                lytCellProp = lstLytCellProp.Find(p => p.ColName == helpactCol && p.RowNo == helpactRow && p.SheetName == sheetName);
                            }
                        }
                        else
                        {
                            //readlayoutcell properties
                            ReadLayoutCellProperties(Lyt, helpws);
                            lytCellProp = lstLytCellProp.Find(p => p.ColName == helpactCol && p.RowNo == helpactRow && p.SheetName == sheetName);
                        }
                    }
                    if (lytCellProp != null)
                    {
                        // Makes sure the single header row is added only once when a cell has both
                        // explicit and typed members.
                        bool DomValueAdded = false;
                        DimensionDomain dimDom = null;
                        if (lytCellProp.DomainElements != null && lytCellProp.DomainElements.Count > 0)
                        {
                            dimDom = new DimensionDomain();
                            dimDom.Property = "Dimension ID ";
                            dimDom.Value = "Domain ID ";
                            lstDimensionDomain.Add(dimDom);
                            DomValueAdded = true;

                            for (int i = 0; i < lytCellProp.DomainElements.Count; i++)
                            {
                                dimDom = new DimensionDomain();
                                // Both dimension and domain show only the part after '#' of their
                                // href. For example, "s.xsd#dim_A" becomes "dim_A". An href with
                                // no '#' makes index 1 throw.
                                dimDom.Property = Convert.ToString(lytCellProp.DomainElements[i].DimHref.Split('#')[1]);
                                dimDom.Value = Convert.ToString(lytCellProp.DomainElements[i].DomHref.Split('#')[1]);
                                lstDimensionDomain.Add(dimDom);
                            }
                        }
                        if (lytCellProp.TypedDomainElements != null && lytCellProp.TypedDomainElements.Count > 0)
                        {
                            if (!DomValueAdded)
                            {
                                dimDom = new DimensionDomain();
                                dimDom.Property = "Dimension ID ";
                                dimDom.Value = "Domain ID ";
                                lstDimensionDomain.Add(dimDom);
                            }
                            for (int i = 0; i < lytCellProp.TypedDomainElements.Count; i++)
                            {
                                dimDom = new DimensionDomain();
                                // Typed members show the dimension's fragment after '#', but the
                                // domain href is shown in full. The value is left unset when the
                                // domain href is empty.
                                dimDom.Property = Convert.ToString(lytCellProp.TypedDomainElements[i].DimHref.Split('#')[1]);
                                if (!string.IsNullOrEmpty(lytCellProp.TypedDomainElements[i].DomHref))
                                {
                                    dimDom.Value = Convert.ToString(lytCellProp.TypedDomainElements[i].DomHref);
                                }
                                lstDimensionDomain.Add(dimDom);
                            }
                        }
                    }
                }
            }

            return lstDimensionDomain;
        }
        /// <summary>
        /// Rebuilds the static cache for the whole layout on the given sheet. It uses the global
        /// current start and end dates, unit and scale, an empty suffix list, and the "yyyy-MM-dd"
        /// date format. Errors collected in lstErrors stay local and are not returned. Exceptions
        /// propagate to the caller.
        /// </summary>
        public void ReadLayoutCellProperties(iFile.iFileCore.Classes.LayoutDetails lyt, Worksheet ws)
        {
            try
            {
                List<ErrorsToDisplay> lstErrors = null;
                List<string> lstValidSuffixes = new List<string>();
                lstLytCellProp = new List<LayoutCellProperties>();
                lstLytCellProp = LayoutData.GetLayoutData(ws, lyt, iFile.iFileCore.Classes.GetPlaceholderValue.GlobalCurrentStartDate(),
                iFile.iFileCore.Classes.GetPlaceholderValue.GlobalCurrentEndDate(), iFile.iFileCore.Classes.GetPlaceholderValue.GlobalUnit(),
                iFile.iFileCore.Classes.GetPlaceholderValue.GlobalScale(), lstValidSuffixes, ref lstErrors, "yyyy-MM-dd", true, null);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the schema properties of the element whose Id matches the tag
        /// case-insensitively, with the Id side trimmed. The outer and inner Exists calls stop at
        /// the first match, so only the first matching element across the schemas is described.
        /// Text properties are added only when non-empty, in a fixed order: Id, Balance, Period
        /// Type, Data Type, Substitution Group, Nillable, Abstract.
        /// </summary>
        private List<ElementProperties> GetElementProperties(string Tag)
        {
            List<ElementProperties> elementPropList = new List<ElementProperties>();
            TaxonomyManaging._DTS.XsdSchemas.Exists(xsdItem =>
            {
                bool isElement = xsdItem.Elements.Exists(eleItem =>
                {
                    ElementProperties addItem = null;
                    if (eleItem.Id != null && eleItem.Id.ToLower().Trim().Equals(Tag.ToLower()))
                    {
                        if (!string.IsNullOrEmpty(eleItem.Id))
                        {
                            addItem = new ElementProperties();
                            addItem.Property = "Element Id";
                            addItem.Value = eleItem.Id;
                            elementPropList.Add(addItem);
                        }
                        if (!string.IsNullOrEmpty(eleItem.Balance))
                        {
                            addItem = new ElementProperties();
                            addItem.Property = "Balance Type";
                            addItem.Value = eleItem.Balance;
                            elementPropList.Add(addItem);
                        }
                        if (!string.IsNullOrEmpty(eleItem.PeriodType))
                        {
                            addItem = new ElementProperties();
                            addItem.Property = "Period Type";
                            addItem.Value = eleItem.PeriodType;
                            elementPropList.Add(addItem);
                        }
                        if (!string.IsNullOrEmpty(eleItem.Type))
                        {
                            addItem = new ElementProperties();
                            addItem.Property = "Data Type";
                            addItem.Value = eleItem.Type;
                            elementPropList.Add(addItem);
                        }
                        if (!string.IsNullOrEmpty(eleItem.SubstitutionGroup))
                        {
                            addItem = new ElementProperties();
                            addItem.Property = "Substitution Group";
                            addItem.Value = eleItem.SubstitutionGroup;
                            elementPropList.Add(addItem);
                        }
                        // Nillable and Abstract rows are added whenever their string form is
                        // non-empty, using Convert.ToString of the stored value.
                        if (!string.IsNullOrEmpty(Convert.ToString(eleItem.Nillable)))
                        {
                            addItem = new ElementProperties();
                            addItem.Property = "Nillable";
                            addItem.Value = Convert.ToString(eleItem.Nillable);
                            elementPropList.Add(addItem);
                        }
                        if (!string.IsNullOrEmpty(Convert.ToString(eleItem.IsAbstract)))
                        {
                            addItem = new ElementProperties();
                            addItem.Property = "Abstract";
                            addItem.Value = Convert.ToString(eleItem.IsAbstract);
                            elementPropList.Add(addItem);
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                });
                return isElement;
            });
            return elementPropList;
        }
        /// <summary>
        /// Converts the tag to its href and lists every reference attached to it. Each reference
        /// contributes a "Details for" row (when a cell label is given), followed by one row per
        /// non-empty part in a fixed order. Duplicate property/value pairs are then removed.
        /// </summary>
        public static List<ElementReferences> GetElementReferences(string Tag, string cellLbl)
        {
            List<ElementReferences> elementPropList = new List<ElementReferences>();

            TaxonomyManaging taxObject = new TaxonomyManaging();
            // The Tag parameter is reused to hold the href returned for the ID. From here on it is
            // an href, not an element ID.
            Tag = taxObject.GetHrefById(Tag);
            List<ReferenceNode> FilterByRef = taxObject.GetReferenceDetailListByHref(Tag);

            if (FilterByRef != null && FilterByRef.Count > 0)
            {
                for (int i = 0; i < FilterByRef.Count; i++)
                {
                    ReferenceNode currItem = FilterByRef[i];
                    ElementReferences newItem = null;

                    // Added once per reference node. The de-duplication pass below then drops
                    // every repeat, so only the first reference keeps this header row.
                    if (!string.IsNullOrEmpty(cellLbl))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Details for";
                        newItem.Value = cellLbl;
                        elementPropList.Add(newItem);
                    }

                    if (!string.IsNullOrEmpty(currItem.Publisher))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Publisher";
                        newItem.Value = currItem.Publisher;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Name))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Name";
                        newItem.Value = currItem.Name;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Number))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Number";
                        newItem.Value = currItem.Number;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.IssueDate))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Issue Date";
                        newItem.Value = currItem.IssueDate;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Chapter))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Chapter";
                        newItem.Value = currItem.Chapter;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Article))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Article";
                        newItem.Value = currItem.Article;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Note))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Note";
                        newItem.Value = currItem.Note;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Section))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Section";
                        newItem.Value = currItem.Section;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.SubSection))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "SubSection";
                        newItem.Value = currItem.SubSection;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Paragraph))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Paragraph";
                        newItem.Value = currItem.Paragraph;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.SubParagraph))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "SubParagraph";
                        newItem.Value = currItem.SubParagraph;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Clause))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Clause";
                        newItem.Value = currItem.Clause;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.SubClause))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "SubClause";
                        newItem.Value = currItem.SubClause;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Appendix))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Appendix";
                        newItem.Value = currItem.Appendix;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Example))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Example";
                        newItem.Value = currItem.Example;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Page))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Page";
                        newItem.Value = currItem.Page;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Exhibit))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Exhibit";
                        newItem.Value = currItem.Exhibit;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Footnote))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Footnote";
                        newItem.Value = currItem.Footnote;
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Sentence))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Sentence";
                        newItem.Value = currItem.Sentence;
                        elementPropList.Add(newItem);
                    }

                    if (!string.IsNullOrEmpty(currItem.URI))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "URI";
                        newItem.Value = currItem.URI;
                        elementPropList.Add(newItem);
                    }
                    // Unset DateTime fields have year 1, so a year of 1 means the date is absent
                    // and no row is added. Present dates are shown with ToShortDateString, which
                    // depends on the current culture.
                    DateTime dtDate = currItem.URIDate;
                    if (dtDate.Year != 1)
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "URIDate";
                        newItem.Value = currItem.URIDate.ToShortDateString();
                        elementPropList.Add(newItem);
                    }

                    dtDate = currItem.EffectiveDate;
                    if (dtDate.Year != 1)
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "EffectiveDate";
                        newItem.Value = currItem.EffectiveDate.ToShortDateString();
                        elementPropList.Add(newItem);
                    }
                    dtDate = currItem.ExpiryDate;
                    if (dtDate.Year != 1)
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "ExpiryDate";
                        newItem.Value = currItem.ExpiryDate.ToShortDateString();
                        elementPropList.Add(newItem);
                    }
                    if (!string.IsNullOrEmpty(currItem.Role))
                    {
                        newItem = new ElementReferences();
                        newItem.Property = "Role";
                        newItem.Value = currItem.Role;
                        elementPropList.Add(newItem);
                    }
                }
            }

            // Keeps the first occurrence of each property/value pair and removes later ones, in
            // O(n²). After RemoveAt, the j-- and j++ cancel out, so the element shifted into slot
            // j is checked next. For example, [Publisher=A, Name=X, Publisher=A] becomes
            // [Publisher=A, Name=X].
            for (int i = 0; i < elementPropList.Count; i++)
            {
                for (int j = i + 1; j < elementPropList.Count;)
                {
                    if ((elementPropList[i].Property == elementPropList[j].Property) &&
                        (elementPropList[i].Value == elementPropList[j].Value))
                    {
                        elementPropList.RemoveAt(j);
                        j--;
                    }
                    j++;
                }
            }
            return elementPropList;
        }
        /// <summary>
        /// Finds the first label arc, across the label linkbases, whose from-href element ID
        /// matches the tag. For that element it returns the preferred label, the standard label,
        /// and at most one documentation label. When no arc matches, the list is empty even if
        /// labels exist elsewhere.
        /// </summary>
        public static List<ElementLabels> GetElementLabel(string Tag, string cellLbl)
        {
            List<ElementLabels> elementPropList = new List<ElementLabels>();
            TaxonomyManaging._DTS.LabelLinkbaseData.Exists(labItem =>
            {

                bool isElement = labItem.LabelArcs.Exists(labEle =>
                {
                    ElementLabels addItem = null;
                    if (labEle.FromHref != null && labEle.FromHref.ElId().ToLower().Trim().Equals(Tag.ToLower()))
                    {
                        string Elelabel = string.Empty;


                        // The preferred-label row is added before the standard label is known. The
                        // next block fills it in when no cell label was supplied.
                        addItem = new ElementLabels();
                        addItem.Property = "Preferred Label";
                        addItem.Value = cellLbl;
                        elementPropList.Add(addItem);

                        // Fetches the label under the standard XBRL label role.
                        Elelabel = CommonUtil.GetLabel(Tag, "http://www.xbrl.org/2003/role/label");

                        if (!string.IsNullOrEmpty(Elelabel))
                        {
                            // addItem still points to the preferred-label row at this point. An
                            // empty cell label therefore makes that row show the standard label.
                            // This must happen before addItem is reassigned below.
                            if (string.IsNullOrEmpty(cellLbl))
                            {
                                addItem.Value = Elelabel;
                            }

                            addItem = new ElementLabels();
                            addItem.Property = "Standard Label";
                            addItem.Value = Elelabel;
                            elementPropList.Add(addItem);
                        }

                        bool isDocDisplayed = false;

                        if (!isDocDisplayed)
                        {
                            // The standard XBRL documentation role is tried first.
                            Elelabel = CommonUtil.GetDoumentationLabel(Tag, "http://www.xbrl.org/2003/role/documentation");
                            if (!string.IsNullOrEmpty(Elelabel))
                            {
                                addItem = new ElementLabels();
                                addItem.Property = "Documentation Label";
                                addItem.Value = Elelabel;
                                elementPropList.Add(addItem);
                                isDocDisplayed = true;
                            }
                        }
                        // The second documentation role is consulted only when the first returned
                        // nothing. This keeps at most one "Documentation Label" row.
                        if (!isDocDisplayed)
                        {
                            Elelabel = CommonUtil.GetDoumentationLabel(Tag, "http://xbrl.ssm.com.my/role/ssm/fs/mfrs/lab_rol_ssmt-fs-mfrs_2017-12-31/ReportingDocumentation");
                            if (!string.IsNullOrEmpty(Elelabel))
                            {
                                addItem = new ElementLabels();
                                addItem.Property = "Documentation Label";
                                addItem.Value = Elelabel;
                                elementPropList.Add(addItem);
                                isDocDisplayed = true;
                            }
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                });
                return isElement;
            });
            return elementPropList;
        }
        /// <summary>
        /// Collects the synonym labels for the tag from every rule group whose extended link ID
        /// matches this sheet's template. Each predicate returns false on purpose, so Exists, Find
        /// and FindAll scan every group, element and label instead of stopping at the first hit.
        /// Labels are de-duplicated case-insensitively after trimming, keeping the first spelling
        /// seen.
        /// </summary>
        private List<Synonym> GetSynonymRules(string Tag)
        {
            List<Synonym> labels = new List<Synonym>();
            try
            {
                // Any exception, for example a null ElementTag or label value, is swallowed by the
                // empty catch. The method then returns the labels gathered up to that point.
                DataStructure.SynonymsRuleMasterObject.Group.Exists(grpItem =>
                {
                    if (!CheckExtendedLinkID(grpItem.ExtendedLinkID))
                    {
                        return false;
                    }

                    grpItem.Element.Find(item =>
                    {
                       if (item.ElementTag.ToLower().Trim().Equals(Tag.ToLower().Trim()))
                        {
                            var itemsLab = item.Label.FindAll(itemLab =>
                            {
                                bool isLabelValue = labels.Exists(checkSyn =>
                                {
                                    if (checkSyn.Label.Trim().ToLower().Equals(itemLab.Value.Trim().ToLower()))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                });
                                if (!isLabelValue)
                                {
                                    Synonym synonymObject = new Synonym();
                                    if (itemLab.Value != null)
                                    {
                                        // Trims the label inside the shared rule master itself,
                                        // not just in the copy added here. Later readers of
                                        // SynonymsRuleMasterObject therefore see the trimmed
                                        // value.
                                        itemLab.Value = itemLab.Value.Trim();
                                    }
                                    synonymObject.Label = itemLab.Value;
                                    labels.Add(synonymObject);
                                }
                                return false;
                            });
                        }
                        return false;
                    });
                    return false;
                });
            }
            catch
            { }
            return labels;
        }
        /// <summary>
        /// Compares the last '/' segment of a group's extended link ID with the template's,
        /// ignoring case. For example, "x/y/T01" matches a template ID of "t01". The method returns
        /// false if either value is null or empty.
        /// </summary>
        private bool CheckExtendedLinkID(string extendedLinkID)
        {
            if (!string.IsNullOrEmpty(templateExtendedLinkID) && !string.IsNullOrEmpty(extendedLinkID))
            {
                extendedLinkID = extendedLinkID.Split('/').Last();
                if (templateExtendedLinkID.ToLower().Equals(extendedLinkID.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion public methods
    }
}
