using System;
using System.Collections.Generic;
using System.Linq;
using iFile.iFileCore.Classes;
using Microsoft.Office.Interop.Excel;
using TaxonomyLoader;

namespace iFile.iFileCustom.Classes
{
    /// <summary>
    /// A cell of the source document's table that the auto-tagging coloured, with the element
    /// it was tagged with. HighlightCellsList holds the cells of the open document.
    /// </summary>
    public class HighlightCell
    {
        public static List<HighlightCell> HighlightCellsList { get; set; }

        public TXTextControl.TableCell TxTableCell { get; set; }
        public int TxtCellRow { get; set; }
        public int TxtCellCol { get; set; }
        public int ResultantTableRowID { get; set; }
        public string ElementID { get; set; }
        public string ItemName { get; set; }
    }

    /// <summary>
    /// One value of a source document table row matched for a dimensional layout: the primary
    /// element, the domain members and the cells it came from.
    /// </summary>
    public class DimensionDataAutoTag
    {
        public string PrimaryTag { get; set; }
        public string PrimaryLabel { get; set; }
        public string DomainTag { get; set; }
        public string Tags { get; set; }
        public List<DomainMemberAutoTag> DomainMembers { get; set; }
        public string Data { get; set; }
        public string NotesData { get; set; }
        public int DataRowIndex { get; set; }
        public int DataColIndex { get; set; }
        public int DataIndex { get; set; }
        public int TableRowCount { get; set; }
        public int TableColCount { get; set; }
        public bool IsNoteColumnExist { get; set; }
        public TXTextControl.TableCell DataCell { get; set; }
        public TXTextControl.TableCell LabelCell { get; set; }
        public TXTextControl.TableCell NoteCell { get; set; }
    }

    /// <summary>
    /// A domain member of a DimensionDataAutoTag.
    /// </summary>
    public class DomainMemberAutoTag
    {
        public string DomainMemberTag { get; set; }
        public bool Highlighted { get; set; }
    }

    /// <summary>
    /// A row of the duplicate label list (FrmAutoTagDuplicateLabel): several company labels
    /// auto-tagged with the same element, of which the user keeps the checked ones.
    /// </summary>
    public class RemoveDuplicateLabelAutoTag
    {
        public string ELRName { get; set; }
        public string Elementlabel { get; set; }
        public string CompanyLabel { get; set; }
        public bool IsChecked { get; set; }
        public string ElementID { get; set; }
    }

    /// <summary>
    /// One term of an aggregation footnote: "Label [value]".
    /// </summary>
    public class FootnoteAggregateText
    {
        public const string ValueFormat = "#,##0.############################";

        public string Label { get; set; }
        public decimal Value { get; set; }
        public decimal TotalValue { get; set; }
        public string ParentFootnoteText { get; set; }
        public Range RangeCell { get; set; }

        public string FootnoteText
        {
            get { return Label + " [" + Value.ToString(ValueFormat) + "]"; }
        }
    }

    /// <summary>
    /// The footnote of a cell whose value is the sum of several source rows: the parent label
    /// and total, then each child term. Child values are shown multiplied by the scale.
    /// </summary>
    public class AggregateFootnote
    {
        public AggregateFootnote()
        {
            ScaleMultiplier = 1;
            FootnoteChildText = new List<FootnoteAggregateText>();
        }

        public string ParentLabelText { get; set; }
        public string FootnoteParentLabelText { get; set; }
        public List<FootnoteAggregateText> FootnoteChildText { get; set; }
        public long ScaleMultiplier { get; set; }
        public int Year { get; set; }

        /// <summary>
        /// The total of the child values, in the scale of the sheet.
        /// </summary>
        public decimal FootnoteParentValue
        {
            get { return FootnoteChildText == null ? 0 : FootnoteChildText.Sum(p => p.Value); }
        }

        /// <summary>
        /// The total of the child values multiplied by the scale.
        /// </summary>
        public decimal ParentValueWithNoScale
        {
            get { return FootnoteParentValue * ScaleMultiplier; }
        }

        /// <summary>
        /// "Parent label [total] + Child label [value] + ...".
        /// </summary>
        public string GetFinalFootnoteValue()
        {
            System.Text.StringBuilder footnote = new System.Text.StringBuilder();
            footnote.Append(FootnoteParentLabelText);
            footnote.Append(" [");
            footnote.Append(FootnoteParentValue.ToString(FootnoteAggregateText.ValueFormat));
            footnote.Append("]");
            if (FootnoteChildText != null)
            {
                foreach (FootnoteAggregateText child in FootnoteChildText)
                {
                    footnote.Append(" + ");
                    footnote.Append(child.Label);
                    footnote.Append(" [");
                    footnote.Append((child.Value * ScaleMultiplier).ToString(FootnoteAggregateText.ValueFormat));
                    footnote.Append("]");
                }
            }
            return footnote.ToString();
        }

        /// <summary>
        /// 1 when the cell's primary element is a shares item (shares are not scaled), otherwise
        /// the scale multiplier.
        /// </summary>
        public long GetScaleForShare(string col, int row, Worksheet ws)
        {
            SheetDetails sheetDetails = new SheetEditorBL().GetSheetDetails(ws.Name, true, true);
            List<LayoutDetails> layouts = sheetDetails.Layouts;
            LayoutDetails layoutDetails = new LayoutEditorBL().GetLayoutForCell(col, row, ref layouts);
            if (layoutDetails != null)
            {
                Placeholder primaryPlaceholder = layoutDetails.Placeholders.Find(p => p.PlaceholderId == "#PRIM#");
                if (primaryPlaceholder != null)
                {
                    PrimaryElement element = layoutDetails.IsPlaceholderVertical(primaryPlaceholder)
                        ? GetPlaceholderValue.GetPrimaryElementForCell(primaryPlaceholder.StartCol, row, ref ws, ref layoutDetails, primaryPlaceholder, false)
                        : GetPlaceholderValue.GetPrimaryElementForCell(col, primaryPlaceholder.StartRow, ref ws, ref layoutDetails, primaryPlaceholder, false);
                    if (element != null)
                    {
                        XsdElement xsdElement = new TaxonomyManaging().GetElementDetailByHref(element.ElHref);
                        if (xsdElement != null && xsdElement.Type == "http://www.xbrl.org/2003/instance:sharesItemType")
                        {
                            return 1;
                        }
                    }
                }
            }
            return ScaleMultiplier;
        }
    }
}
