// Stand-in for the host-item plumbing of Microsoft.Office.Tools.Common (VSTO runtime): IHostItemProvider,
// ICachedDataProvider and Ribbon.RibbonFactory, and for Microsoft.Office.Tools.Excel.NamedRange. The last two appear
// only in the signatures of 003_iFile's Factory interface (no ribbon, no named-range control is made).
using System;

namespace Microsoft.Office.Tools
{
    // Implemented by the host and handed out by its service provider: the host's object (Excel Application,
    // Workbook, Worksheet) of the given type that the cookie names ("Application", "ThisWorkbook", "Sheet10" ...).
    public interface IHostItemProvider
    {
        object GetHostObject(Type primaryType, string primaryCookie);
    }

    // The data a customization caches in its document; a host that caches none hands out no such service.
    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }

        void FillCachedData(object hostItem);

        void StartCaching(object hostItem, string memberName);

        void StopCaching(object hostItem, string memberName);

        bool IsCached(object hostItem, string memberName);

        bool NeedsFill(object hostItem, string memberName);
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public interface RibbonFactory
    {
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public interface NamedRange
    {
    }
}
