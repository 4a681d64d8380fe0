// Stand-in for Microsoft.Office.Interop.Excel (Excel's object model), kept in memory; see README.
// The interfaces the add-in names (Range, Name, Worksheet, Workbook, Application and their _X bases), with only the
// members it calls. Each is implemented by a public XClass in this assembly.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public interface Range : IEnumerable
    {
        Application Application { get; }
        Worksheet Worksheet { get; }
        object Value2 { get; set; }
        dynamic Value { get; set; }
        dynamic get_Value(object RangeValueDataType = null);
        void set_Value(object RangeValueDataType, object value);
        dynamic Text { get; }
        dynamic Formula { get; set; }
        dynamic HasFormula { get; }
        dynamic NumberFormat { get; set; }
        dynamic NumberFormatLocal { get; set; }
        int Row { get; }
        int Column { get; }
        int Count { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range EntireRow { get; }
        Range EntireColumn { get; }
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        dynamic this[object RowIndex, object ColumnIndex = null] { get; set; }
        RangeIndexer Item { get; }
        Range get_Item(object RowIndex, object ColumnIndex = null);
        RangeIndexer Range { get; }
        Range get_Range(object Cell1, object Cell2 = null);
        Range get_Offset(object RowOffset = null, object ColumnOffset = null);
        EndIndexer End { get; }
        Range MergeArea { get; }
        object MergeCells { get; }
        void Merge(object Across = null);
        void UnMerge();
        Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            XlSearchDirection SearchDirection = XlSearchDirection.xlNext, object MatchCase = null, object MatchByte = null,
            object SearchFormat = null);
        Range FindNext(object After = null);
        Range SpecialCells(XlCellType Type, object Value = null);
        object Insert(object Shift = null, object CopyOrigin = null);
        object Delete(object Shift = null);
        object Clear();
        object ClearContents();
        object ClearComments();
        object Copy(object Destination = null);
        object Cut(object Destination = null);
        object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll,
            XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null);
        object Select();
        object Activate();
        object AutoFit();
        dynamic Locked { get; set; }
        dynamic Hidden { get; set; }
        dynamic RowHeight { get; set; }
        dynamic ColumnWidth { get; set; }
        dynamic WrapText { get; set; }
        dynamic ShrinkToFit { get; set; }
        dynamic IndentLevel { get; set; }
        dynamic HorizontalAlignment { get; set; }
        dynamic VerticalAlignment { get; set; }
        Interior Interior { get; }
        Font Font { get; }
        Borders Borders { get; }
        Validation Validation { get; }
        Comment Comment { get; }
        Comment AddComment(object Text = null);
        CharactersIndexer Characters { get; }
        Characters get_Characters(object Start = null, object Length = null);
        Hyperlinks Hyperlinks { get; }
        dynamic Name { get; set; }
        dynamic Left { get; }
        dynamic Top { get; }
        dynamic Height { get; }
        dynamic Width { get; }
        string Address { get; }
        string get_Address(object RowAbsolute = null, object ColumnAbsolute = null,
            XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null);
    }

    public interface Name
    {
        string Name { get; set; }
        string NameLocal { get; set; }
        object RefersTo { get; set; }
        Range RefersToRange { get; }
        bool Visible { get; set; }
        void Delete();
    }

    public interface _Worksheet
    {
        Application Application { get; }
        Workbook Parent { get; }
        string Name { get; set; }
        int Index { get; }
        XlSheetVisibility Visible { get; set; }
        RangeIndexer Range { get; }
        Range get_Range(object Cell1, object Cell2 = null);
        Range Cells { get; }
        Range Rows { get; }
        Range Columns { get; }
        Range UsedRange { get; }
        Hyperlinks Hyperlinks { get; }
        Shapes Shapes { get; }
        Names Names { get; }
        ListObjects ListObjects { get; }
        void Select(object Replace = null);
        void Activate();
        void Delete();
        void Copy(object Before = null, object After = null);
        void Protect(object Password = null, object DrawingObjects = null, object Contents = null, object Scenarios = null,
            object UserInterfaceOnly = null, object AllowFormattingCells = null, object AllowFormattingColumns = null,
            object AllowFormattingRows = null, object AllowInsertingColumns = null, object AllowInsertingRows = null,
            object AllowInsertingHyperlinks = null, object AllowDeletingColumns = null, object AllowDeletingRows = null,
            object AllowSorting = null, object AllowFiltering = null, object AllowUsingPivotTables = null);
        void Unprotect(object Password = null);
        bool ProtectContents { get; }
        bool DisplayRightToLeft { get; set; }
        bool DisplayPageBreaks { get; set; }
        XlEnableSelection EnableSelection { get; set; }
        void PrintOut(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null,
            object PrintToFile = null, object Collate = null, object PrToFileName = null, object IgnorePrintAreas = null);
        void Paste(object Destination = null, object Link = null);
        void PasteSpecial(object Format = null, object Link = null, object DisplayAsIcon = null, object IconFileName = null,
            object IconIndex = null, object IconLabel = null, object NoHTMLFormatting = null);
    }

    public interface Worksheet : _Worksheet, DocEvents_Event
    {
        /// <summary>Not in Excel's type library: the add-in indexes a worksheet like its Range (mws["D5"], ws[address, Type.Missing]).</summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        Range this[object Cell1, object Cell2 = null] { get; }
    }

    public interface _Workbook
    {
        Application Application { get; }
        string Name { get; }
        string FullName { get; }
        string Path { get; }
        Sheets Sheets { get; }
        Sheets Worksheets { get; }
        dynamic ActiveSheet { get; }
        Names Names { get; }
        Windows Windows { get; }
        bool Saved { get; set; }
        bool PrecisionAsDisplayed { get; set; }
        bool ProtectStructure { get; }
        void Activate();
        void Save();
        void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null,
            XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlExclusive, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null);
        void SaveCopyAs(object Filename = null);
        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
        void Protect(object Password = null, object Structure = null, object Windows = null);
        void Unprotect(object Password = null);
    }

    public interface Workbook : _Workbook, WorkbookEvents_Event
    {
    }

    public interface _Application
    {
        Application Application { get; }
        Workbooks Workbooks { get; }
        Workbook ActiveWorkbook { get; }
        dynamic ActiveSheet { get; }
        Range ActiveCell { get; }
        dynamic Selection { get; }
        Window ActiveWindow { get; }
        Sheets Sheets { get; }
        Windows Windows { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        WorksheetFunction WorksheetFunction { get; }
        AutoCorrect AutoCorrect { get; }
        string Version { get; }
        string Path { get; }
        bool ScreenUpdating { get; set; }
        bool DisplayAlerts { get; set; }
        bool EnableEvents { get; set; }
        bool Visible { get; set; }
        bool UserControl { get; set; }
        bool CellDragAndDrop { get; set; }
        bool DisplayStatusBar { get; set; }
        bool DisplayFormulaBar { get; set; }
        bool DisplayDocumentActionTaskPane { get; set; }
        XlCommentDisplayMode DisplayCommentIndicator { get; set; }
        XlWindowState WindowState { get; set; }
        XlCalculation Calculation { get; set; }
        void Quit();
        void Undo();
        void OnKey(string Key, object Procedure = null);
        void SendKeys(object Keys, object Wait = null);
        object ExecuteExcel4Macro(string String);
    }

    /// <summary>
    /// For this interface, new Application() is compiled into new ApplicationClass(), so it builds
    /// this in-memory model, where Excel's library would start Excel through COM.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application : _Application, AppEvents_Event
    {
    }
}
