// Stand-in for TX Text Control (TXTextControl.dll): the enumerations the code uses.
using System;

namespace TXTextControl
{
    /// <summary>File formats of TextControl.Load/Save with a file name.</summary>
    public enum StreamType
    {
        HTMLFormat,
        RichTextFormat,
        MSWord,
        WordprocessingML,
        AdobePDF
    }

    /// <summary>Formats of TextControl.Load/Save/Append and Selection.Load with a string.</summary>
    public enum StringStreamType
    {
        HTMLFormat,
        RichTextFormat,
        PlainText
    }

    public enum ViewMode
    {
        Normal,
        PageView,
        WebLayout,
        MultiPage,
        WebView,
        SimpleControl
    }

    public enum EditMode
    {
        Edit,
        ReadAndSelect,
        ReadOnly
    }

    public enum BorderStyle
    {
        None,
        FixedSingle,
        Fixed3D
    }

    [Flags]
    public enum FindOptions
    {
        None = 0,
        NoMessageBox = 1,
        Reverse = 2
    }

    [Flags]
    public enum HeaderFooterType
    {
        Header = 1,
        Footer = 2,
        FirstPage = 4,
        FooterFirstPage = 8,
        LinkToPrevious = 16,
        All = 0xffff
    }

    public enum SectionBreakKind
    {
        BeginAtNewPage,
        BeginAtNewLine
    }

    public enum TableAddPosition
    {
        Before,
        After
    }

    /// <summary>Unit of page sizes, margins and column widths.</summary>
    public enum MeasuringUnit
    {
        Twips,
        Inch,
        Centimeter
    }

    /// <summary>Underline of the selected text; Bold and Italic mark underlines combined with those styles.</summary>
    [Flags]
    public enum FontUnderlineStyle
    {
        None = 0,
        Single = 1,
        Double = 2,
        Bold = 4,
        Italic = 8
    }

    public enum BackgroundStyle
    {
        Flat,
        Printable
    }

    public enum InsertionMode
    {
        Insert,
        Overwrite,
        Overtype
    }

    public enum NumberFormat
    {
        General,
        UppercaseRoman
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    public enum AppendSettings
    {
        None,
        MatchDestination
    }

    public enum RulerBarAlignment
    {
        TopLeft,
        BottomRight
    }
}
