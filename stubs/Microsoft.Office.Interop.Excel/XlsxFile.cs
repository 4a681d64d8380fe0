// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// Opening and saving a workbook file (.xlsx/.xlsm) through the NuGet package DocumentFormat.OpenXml: sheet names, order
// and visibility, cell values, formula text, number formats (as text), row heights, column widths, hidden rows and
// columns, merges, list validations, hyperlinks (a link inside the workbook by its location, another by its address; with
// the text shown and the screen tip), tables (list objects: name and area), defined names and the custom document properties
// (text); on opening also cell fills (pattern and palette or RGB colours)
// and unlocked cells, which a template's typed cells carry. Other parts of a file are not kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    internal static class XlsxFile
    {
        static string Native(string path) => path.Replace('\\', '/');

        public static WorkbookClass Load(ApplicationClass app, string path)
        {
            string file = Path.GetFullPath(Native(path));
            if (!File.Exists(file)) throw Errors.Com("'" + path + "' could not be found.");
            var wb = new WorkbookClass(app, file);
            using (var doc = SpreadsheetDocument.Open(file, false))
            {
                var part = doc.WorkbookPart;
                var shared = part.SharedStringTablePart?.SharedStringTable.Elements<X.SharedStringItem>().Select(i => i.InnerText).ToList() ?? new List<string>();
                var formats = CellFormats(part);
                var sheetsBySheetId = new List<KeyValuePair<X.Sheet, WorksheetClass>>();
                foreach (var sh in part.Workbook.Sheets.Elements<X.Sheet>())
                {
                    var ws = wb.AddSheet(sh.Name, null, null);
                    if (sh.State != null)
                        ws.Visible = sh.State.Value == X.SheetStateValues.VeryHidden ? XlSheetVisibility.xlSheetVeryHidden
                            : sh.State.Value == X.SheetStateValues.Hidden ? XlSheetVisibility.xlSheetHidden : XlSheetVisibility.xlSheetVisible;
                    sheetsBySheetId.Add(new KeyValuePair<X.Sheet, WorksheetClass>(sh, ws));
                    var wsPart = part.GetPartById(sh.Id) as WorksheetPart;
                    if (wsPart != null) ReadSheet(wsPart.Worksheet, ws, shared, formats);
                    if (wsPart != null) ReadHyperlinks(wsPart, ws);
                    if (wsPart != null)
                        foreach (var tp in wsPart.TableDefinitionParts)
                        {
                            Area a;
                            if (CellAddress.TryParse(tp.Table.Reference.Value, out a)) ws.ListObjects.items.Add(new ListObject { Name = tp.Table.Name, Area = a });
                        }
                }
                var dn = part.Workbook.DefinedNames;
                if (dn != null)
                    foreach (var d in dn.Elements<X.DefinedName>())
                    {
                        WorksheetClass scope = d.LocalSheetId != null && d.LocalSheetId.Value < wb.SheetList.Count ? wb.SheetList[(int)d.LocalSheetId.Value] : null;
                        var n = wb.AddName(d.Name, scope, null, "=" + d.Text);
                        n.Visible = d.Hidden == null || !d.Hidden.Value;
                    }
                var view = part.Workbook.BookViews?.Elements<X.WorkbookView>().FirstOrDefault();
                int active = view?.ActiveTab != null ? (int)view.ActiveTab.Value : 0;
                if (active < wb.SheetList.Count) wb.Active = wb.SheetList[active];
                var custom = doc.CustomFilePropertiesPart?.Properties;
                if (custom != null)
                    foreach (var cp in custom.Elements<DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty>())
                        wb.CustomProperties[cp.Name] = cp.InnerText;
            }
            wb.Saved = true;
            return wb;
        }

        static Dictionary<uint, CellStyle> CellFormats(WorkbookPart part)
        {
            var result = new Dictionary<uint, CellStyle>();
            var ss = part.WorkbookStylesPart?.Stylesheet;
            if (ss == null || ss.CellFormats == null) return result;
            var custom = new Dictionary<uint, string>();
            if (ss.NumberingFormats != null)
                foreach (var nf in ss.NumberingFormats.Elements<X.NumberingFormat>()) custom[nf.NumberFormatId.Value] = nf.FormatCode.Value;
            // Only these built-in number format ids are known here, so a cell that uses any other
            // built-in id (for example one of the other date or time formats) gets no NumberFormat
            // from this table, whereas Excel knows every built-in format id.
            var builtIn = new Dictionary<uint, string> { { 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" }, { 9, "0%" }, { 10, "0.00%" }, { 14, "m/d/yyyy" }, { 49, "@" } };
            var fills = ss.Fills?.Elements<X.Fill>().Select(f => f.PatternFill).ToList() ?? new List<X.PatternFill>();
            // Only these four pattern types are read, so a fill with any other pattern (darkGray
            // or gray125, for example) gives the cell no pattern or colour here, while Excel shows
            // and keeps it.
            var patterns = new Dictionary<string, XlPattern> { { "solid", XlPattern.xlPatternSolid }, { "lightHorizontal", XlPattern.xlPatternLightHorizontal }, { "lightUp", XlPattern.xlPatternLightUp }, { "lightDown", XlPattern.xlPatternLightDown } };
            uint i = 0;
            foreach (var cf in ss.CellFormats.Elements<X.CellFormat>())
            {
                uint id = cf.NumberFormatId?.Value ?? 0;
                string f;
                var style = new CellStyle();
                bool styled = false;
                if (custom.TryGetValue(id, out f) || builtIn.TryGetValue(id, out f)) { style.NumberFormat = f; styled = true; }
                var pf = cf.FillId != null && cf.FillId.Value < fills.Count ? fills[(int)cf.FillId.Value] : null;
                XlPattern pattern;
                if (pf?.PatternType != null && patterns.TryGetValue(pf.PatternType.InnerText, out pattern))
                {
                    // A solid fill's colour is its foreground; a pattern is drawn in the foreground colour over the background.
                    style.Pattern = (int)pattern;
                    if (pattern == XlPattern.xlPatternSolid) style.InteriorColor = Color(pf.ForegroundColor) ?? style.InteriorColor;
                    else
                    {
                        style.InteriorColor = Color(pf.BackgroundColor) ?? style.InteriorColor;
                        int? fg = Color(pf.ForegroundColor);
                        if (fg != null) style.PatternColorIndex = Palette.ToIndex(fg.Value);
                    }
                    styled = true;
                }
                if (cf.Protection?.Locked != null && !cf.Protection.Locked.Value) { style.Locked = false; styled = true; }
                if (styled) result[i] = style;
                i++;
            }
            return result;
        }

        /// <summary>Excel colour value (R + G*256 + B*65536) of a file's colour: a palette index (8 = the palette's first) or ARGB.</summary>
        static int? Color(X.ColorType c)
        {
            // Theme colours and tints are not read, so a colour given by theme gets null here and
            // the cell keeps its default interior colour, whereas Excel works such a colour out
            // from the workbook's theme.
            if (c?.Indexed != null && c.Indexed.Value >= 8 && c.Indexed.Value < 64) return Palette.ToColor((int)c.Indexed.Value - 7);
            if (c?.Rgb?.Value == null || c.Rgb.Value.Length != 8) return null;
            int rgb = Convert.ToInt32(c.Rgb.Value.Substring(2), 16);
            return ((rgb >> 16) & 0xFF) + (rgb & 0xFF00) + ((rgb & 0xFF) << 16);
        }

        /// <summary>A sheet's hyperlinks, each on the first cell of its reference: a location is the SubAddress, an external
        /// target (a relationship of the sheet) the Address.</summary>
        static void ReadHyperlinks(WorksheetPart wsPart, WorksheetClass ws)
        {
            var links = wsPart.Worksheet.GetFirstChild<X.Hyperlinks>();
            if (links == null) return;
            foreach (var h in links.Elements<X.Hyperlink>())
            {
                Area a;
                if (h.Reference == null || !CellAddress.TryParse(h.Reference.Value, out a)) continue;
                var target = h.Id == null ? null : wsPart.HyperlinkRelationships.FirstOrDefault(r => r.Id == h.Id.Value);
                ws.CellAt(a.Row1, a.Col1).Hyperlink = new Hyperlink(ws)
                {
                    Address = target == null ? "" : target.Uri.OriginalString,
                    SubAddress = h.Location?.Value ?? "",
                    ScreenTip = h.Tooltip?.Value,
                    TextToDisplay = h.Display?.Value
                };
            }
        }

        static void ReadSheet(X.Worksheet xws, WorksheetClass ws, List<string> shared, Dictionary<uint, CellStyle> formats)
        {
            var cols = xws.GetFirstChild<X.Columns>();
            if (cols != null)
                foreach (var c in cols.Elements<X.Column>())
                    for (uint i = c.Min.Value; i <= c.Max.Value && i <= Area.MaxColumns; i++)
                    {
                        if (c.Width != null && c.CustomWidth != null && c.CustomWidth.Value) ws.ColumnWidths[(int)i] = c.Width.Value;
                        if (c.Hidden != null && c.Hidden.Value) ws.HiddenColumns.Add((int)i);
                    }
            var data = xws.GetFirstChild<X.SheetData>();
            if (data != null)
                foreach (var row in data.Elements<X.Row>())
                {
                    int r = (int)row.RowIndex.Value;
                    if (row.Height != null && row.CustomHeight != null && row.CustomHeight.Value) ws.RowHeights[r] = row.Height.Value;
                    if (row.Hidden != null && row.Hidden.Value) ws.HiddenRows.Add(r);
                    foreach (var c in row.Elements<X.Cell>())
                    {
                        Area a;
                        if (c.CellReference == null || !CellAddress.TryParse(c.CellReference.Value, out a)) continue;
                        object value = null;
                        string text = c.CellValue?.Text;
                        var type = c.DataType?.Value;
                        // An error cell keeps its text as its value (such as #DIV/0!), whereas
                        // Excel's Range.Value gives an Int32 error code for it.
                        if (type == X.CellValues.SharedString) { int k; if (int.TryParse(text, out k) && k < shared.Count) value = shared[k]; }
                        else if (type == X.CellValues.InlineString) value = c.InlineString?.InnerText;
                        else if (type == X.CellValues.Boolean) value = text == "1";
                        else if (type == X.CellValues.String || type == X.CellValues.Error) value = text;
                        else if (text != null)
                        {
                            double d;
                            value = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : text;
                        }
                        string formula = c.CellFormula?.Text;
                        CellStyle fmt;
                        bool styled = c.StyleIndex != null && formats.TryGetValue(c.StyleIndex.Value, out fmt);
                        if (value == null && formula == null && !styled) continue;
                        var cell = ws.CellAt(a.Row1, a.Col1);
                        cell.Value = value;
                        if (!string.IsNullOrEmpty(formula)) cell.Formula = "=" + formula;
                        if (c.StyleIndex != null && formats.TryGetValue(c.StyleIndex.Value, out fmt))
                            cell.Style = fmt.Clone();
                    }
                }
            var merges = xws.GetFirstChild<X.MergeCells>();
            if (merges != null)
                foreach (var m in merges.Elements<X.MergeCell>())
                {
                    Area a;
                    if (CellAddress.TryParse(m.Reference.Value, out a)) ws.Merges.Add(a);
                }
            var dvs = xws.GetFirstChild<X.DataValidations>();
            if (dvs != null)
                foreach (var dv in dvs.Elements<X.DataValidation>())
                {
                    if (dv.Type == null || dv.Type.Value != X.DataValidationValues.List || dv.SequenceOfReferences == null) continue;
                    string f1 = dv.Formula1?.Text ?? "";
                    f1 = f1.StartsWith("\"") && f1.EndsWith("\"") && f1.Length >= 2 ? f1.Substring(1, f1.Length - 2) : "=" + f1;
                    foreach (var reference in dv.SequenceOfReferences.Items)
                    {
                        Area a;
                        if (!CellAddress.TryParse(reference.Value.Replace(' ', ','), out a)) continue;
                        ws.Validations.Add(new ValidationRule
                        {
                            Area = a, Type = XlDVType.xlValidateList, Formula1 = f1,
                            InCellDropdown = dv.ShowDropDown == null || !dv.ShowDropDown.Value,
                            ShowError = dv.ShowErrorMessage != null && dv.ShowErrorMessage.Value,
                            ErrorMessage = dv.Error?.Value ?? "", ErrorTitle = dv.ErrorTitle?.Value ?? ""
                        });
                    }
                }
        }

        /// <summary>
        /// The only cell formatting written is the number format, so fills, pattern colours and
        /// unlocked cells read on opening are lost on saving, unlike Excel, which saves each cell's
        /// whole format.
        /// </summary>
        public static void Save(WorkbookClass wb, string path)
        {
            string file = Path.GetFullPath(Native(path));
            bool macro = file.EndsWith(".xlsm", StringComparison.OrdinalIgnoreCase);
            string tmp = file + ".tmp" + Guid.NewGuid().ToString("N");
            using (var doc = SpreadsheetDocument.Create(tmp, macro ? SpreadsheetDocumentType.MacroEnabledWorkbook : SpreadsheetDocumentType.Workbook))
            {
                var part = doc.AddWorkbookPart();
                part.Workbook = new X.Workbook();
                var formats = new List<string>();
                var sheets = new X.Sheets();
                uint id = 1, tableId = 1;
                foreach (var ws in wb.SheetList)
                {
                    var wsPart = part.AddNewPart<WorksheetPart>();
                    wsPart.Worksheet = WriteSheet(ws, formats);
                    var links = new X.Hyperlinks();
                    foreach (var kv in ws.Grid.Where(kv => kv.Value.Hyperlink != null).OrderBy(kv => kv.Key))
                    {
                        var h = kv.Value.Hyperlink;
                        var xh = new X.Hyperlink { Reference = CellAddress.ColumnName(WorksheetClass.KeyCol(kv.Key)) + WorksheetClass.KeyRow(kv.Key) };
                        if (!string.IsNullOrEmpty(h.Address)) xh.Id = wsPart.AddHyperlinkRelationship(new Uri(h.Address, UriKind.RelativeOrAbsolute), true).Id;
                        if (!string.IsNullOrEmpty(h.SubAddress)) xh.Location = h.SubAddress;
                        if (h.ScreenTip != null) xh.Tooltip = h.ScreenTip;
                        if (h.TextToDisplay != null) xh.Display = h.TextToDisplay;
                        links.Append(xh);
                    }
                    if (links.HasChildren) wsPart.Worksheet.Append(links);
                    var tableParts = new X.TableParts();
                    foreach (ListObject lo in ws.ListObjects)
                    {
                        var tp = wsPart.AddNewPart<TableDefinitionPart>();
                        int n = lo.Area.Col2 - lo.Area.Col1 + 1;
                        var columns = new X.TableColumns(Enumerable.Range(1, n).Select(i => new X.TableColumn { Id = (uint)i, Name = "Column" + i })) { Count = (uint)n };
                        tp.Table = new X.Table(columns) { Id = tableId++, Name = lo.Name, DisplayName = lo.Name, HeaderRowCount = 0, Reference = CellAddress.Format(lo.Area, false, false, XlReferenceStyle.xlA1) };
                        tableParts.Append(new X.TablePart { Id = wsPart.GetIdOfPart(tp) });
                    }
                    if (tableParts.HasChildren) wsPart.Worksheet.Append(tableParts);
                    var sh = new X.Sheet { Name = ws.Name, SheetId = id++, Id = part.GetIdOfPart(wsPart) };
                    if (ws.Visible == XlSheetVisibility.xlSheetHidden) sh.State = X.SheetStateValues.Hidden;
                    if (ws.Visible == XlSheetVisibility.xlSheetVeryHidden) sh.State = X.SheetStateValues.VeryHidden;
                    sheets.Append(sh);
                }
                int active = Math.Max(0, wb.SheetList.IndexOf(wb.Active));
                part.Workbook.Append(new X.BookViews(new X.WorkbookView { ActiveTab = (uint)active }));
                part.Workbook.Append(sheets);
                var names = new X.DefinedNames();
                foreach (var n in wb.NameList)
                {
                    string refersTo = Convert.ToString(n.RefersTo) ?? "";
                    var d = new X.DefinedName(refersTo.StartsWith("=") ? refersTo.Substring(1) : refersTo) { Name = n.LocalName };
                    if (n.Scope != null) d.LocalSheetId = (uint)wb.SheetList.IndexOf(n.Scope);
                    if (!n.Visible) d.Hidden = true;
                    names.Append(d);
                }
                if (names.HasChildren) part.Workbook.Append(names);
                var styles = part.AddNewPart<WorkbookStylesPart>();
                styles.Stylesheet = Stylesheet(formats);
                if (wb.CustomProperties.Count > 0)
                {
                    var custom = new DocumentFormat.OpenXml.CustomProperties.Properties();
                    int pid = 2;
                    foreach (var kv in wb.CustomProperties)
                        custom.Append(new DocumentFormat.OpenXml.CustomProperties.CustomDocumentProperty(new DocumentFormat.OpenXml.VariantTypes.VTLPWSTR(kv.Value))
                        {
                            FormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}", PropertyId = pid++, Name = kv.Key
                        });
                    doc.AddCustomFilePropertiesPart().Properties = custom;
                }
            }
            if (File.Exists(file)) File.Delete(file);
            File.Move(tmp, file);
        }

        static X.Worksheet WriteSheet(WorksheetClass ws, List<string> formats)
        {
            var xws = new X.Worksheet();
            var widths = ws.ColumnWidths.Keys.Union(ws.HiddenColumns).OrderBy(k => k).ToList();
            if (widths.Count > 0)
            {
                var cols = new X.Columns();
                foreach (int c in widths)
                {
                    var col = new X.Column { Min = (uint)c, Max = (uint)c, Width = ws.ColumnWidthOf(c), CustomWidth = ws.ColumnWidths.ContainsKey(c) };
                    if (ws.HiddenColumns.Contains(c)) col.Hidden = true;
                    cols.Append(col);
                }
                xws.Append(cols);
            }
            var data = new X.SheetData();
            var rows = ws.Grid.Keys.Select(WorksheetClass.KeyRow).Union(ws.RowHeights.Keys).Union(ws.HiddenRows).Distinct().OrderBy(r => r);
            foreach (int r in rows)
            {
                var row = new X.Row { RowIndex = (uint)r };
                if (ws.RowHeights.ContainsKey(r)) { row.Height = ws.RowHeights[r]; row.CustomHeight = true; }
                if (ws.HiddenRows.Contains(r)) row.Hidden = true;
                foreach (var kv in ws.CellsIn(new Area(r, 1, r, Area.MaxColumns)))
                {
                    int c = WorksheetClass.KeyCol(kv.Key);
                    var cell = kv.Value;
                    var xc = new X.Cell { CellReference = CellAddress.ColumnName(c) + r };
                    if (cell.Formula != null) xc.CellFormula = new X.CellFormula(cell.Formula.Substring(1));
                    var v = cell.Value;
                    if (v is DateTime) v = ((DateTime)v).ToOADate();
                    if (v is double) xc.CellValue = new X.CellValue(((double)v).ToString("R", CultureInfo.InvariantCulture));
                    else if (v is bool) { xc.DataType = X.CellValues.Boolean; xc.CellValue = new X.CellValue((bool)v ? "1" : "0"); }
                    else if (v != null)
                    {
                        if (cell.Formula != null) { xc.DataType = X.CellValues.String; xc.CellValue = new X.CellValue(Convert.ToString(v)); }
                        else { xc.DataType = X.CellValues.InlineString; xc.InlineString = new X.InlineString(new X.Text(Convert.ToString(v)) { Space = SpaceProcessingModeValues.Preserve }); }
                    }
                    string fmt = cell.Style?.NumberFormat;
                    if (fmt != null && fmt != "General")
                    {
                        int i = formats.IndexOf(fmt);
                        if (i < 0) { formats.Add(fmt); i = formats.Count - 1; }
                        xc.StyleIndex = (uint)(i + 1);
                    }
                    row.Append(xc);
                }
                data.Append(row);
            }
            xws.Append(data);
            if (ws.Merges.Count > 0)
            {
                var merges = new X.MergeCells();
                foreach (var m in ws.Merges) merges.Append(new X.MergeCell { Reference = CellAddress.Format(m, false, false, XlReferenceStyle.xlA1) });
                xws.Append(merges);
            }
            var lists = ws.Validations.Where(v => v.Type == XlDVType.xlValidateList && v.Formula1 != null).ToList();
            if (lists.Count > 0)
            {
                var dvs = new X.DataValidations();
                foreach (var v in lists)
                {
                    string f1 = v.Formula1.StartsWith("=") ? v.Formula1.Substring(1) : "\"" + v.Formula1 + "\"";
                    dvs.Append(new X.DataValidation(new X.Formula1(f1))
                    {
                        Type = X.DataValidationValues.List,
                        AllowBlank = v.IgnoreBlank,
                        ShowDropDown = !v.InCellDropdown,
                        ShowErrorMessage = v.ShowError,
                        Error = v.ErrorMessage,
                        ErrorTitle = v.ErrorTitle,
                        SequenceOfReferences = new ListValue<StringValue> { InnerText = CellAddress.Format(v.Area, false, false, XlReferenceStyle.xlA1) }
                    });
                }
                dvs.Count = (uint)lists.Count;
                xws.Append(dvs);
            }
            return xws;
        }

        static X.Stylesheet Stylesheet(List<string> formats)
        {
            var numFmts = new X.NumberingFormats();
            var cellFormats = new X.CellFormats(new X.CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 });
            for (int i = 0; i < formats.Count; i++)
            {
                uint id = (uint)(164 + i);
                numFmts.Append(new X.NumberingFormat { NumberFormatId = id, FormatCode = formats[i] });
                cellFormats.Append(new X.CellFormat { NumberFormatId = id, FontId = 0, FillId = 0, BorderId = 0, ApplyNumberFormat = true });
            }
            numFmts.Count = (uint)formats.Count;
            cellFormats.Count = (uint)(formats.Count + 1);
            var ss = new X.Stylesheet();
            if (formats.Count > 0) ss.Append(numFmts);
            ss.Append(new X.Fonts(new X.Font()) { Count = 1 });
            ss.Append(new X.Fills(new X.Fill(new X.PatternFill { PatternType = X.PatternValues.None }), new X.Fill(new X.PatternFill { PatternType = X.PatternValues.Gray125 })) { Count = 2 });
            ss.Append(new X.Borders(new X.Border()) { Count = 1 });
            ss.Append(new X.CellStyleFormats(new X.CellFormat()) { Count = 1 });
            ss.Append(cellFormats);
            return ss;
        }
    }
}
