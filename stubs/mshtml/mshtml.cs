// Stand-in for the mshtml interop assembly (Microsoft.mshtml.dll): the HTML document interfaces the code
// uses. Only a browser that hosts an HTML document provides objects with them.
namespace mshtml
{
    public interface IHTMLDocument2
    {
        IHTMLElement body { get; }
        string designMode { get; set; }
        string readyState { get; }
        IHTMLSelectionObject selection { get; }
        bool execCommand(string cmdID, bool showUI, object value);
        object queryCommandValue(string cmdID);
        void write(params object[] psarray);
    }

    public interface IHTMLElement
    {
        string innerHTML { get; set; }
        string innerText { get; set; }
    }

    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    public interface IHTMLTxtRange
    {
        string text { get; set; }
        string htmlText { get; }
        bool findText(string String, int count, int Flags);
        void select();
    }
}
