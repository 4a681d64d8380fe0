// Stand-in for Microsoft.Office.Tools.Excel.Workbook, the older (VSTO 3.0) workbook host item class (ZenvaNia.ThisWorkbook):
// a WorkbookBase made without a factory; the host hands its services to IEntryPoint.Initialize.
namespace Microsoft.Office.Tools.Excel
{
    public class Workbook : WorkbookBase
    {
        public Workbook(string primaryCookie, string identifier)
            : base(null, null, primaryCookie, identifier)
        {
        }

        public new ICachedDataProvider DataHost
        {
            get { return (ICachedDataProvider)base.DataHost; }
        }
    }
}
