// Stand-in for Microsoft.Office.Tools.Excel.WorkbookBase (VSTO runtime): the base of a workbook customization's host
// item (iFile.ThisWorkbook). It wraps the host's Excel Workbook and hands its members and events on to it.
//
// How the host starts a host item:
//   1. new ThisWorkbook(factory, hostContext): the factory is the host's Factory (003_iFile's interface, hence the
//      object parameter; the customization keeps it itself, in Globals.Factory); hostContext is the host's
//      IServiceProvider. Its GetService answers
//        typeof(Microsoft.Office.Tools.IHostItemProvider)   -> the host's objects by type and cookie:
//             (typeof(Excel.Application), "Application")     -> the Excel Application
//             (typeof(Excel.Workbook), primaryCookie)        -> the Workbook the customization belongs to
//        typeof(Microsoft.Office.Tools.ICachedDataProvider)  -> null when the document caches no data.
//   2. through IEntryPoint: Initialize, InitializeDataBindings, FinishInitialization (the customization raises
//      Startup from it by calling OnStartup); OnShutdown when the workbook closes, which raises Shutdown.
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public class WorkbookBase : IEntryPoint, ISupportInitialize
    {
        private readonly string primaryCookie;

        public WorkbookBase(object factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.HostContext = serviceProvider;
            this.primaryCookie = primaryCookie;
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        // The host's workbook, from Initialize on.
        public Excel.Workbook InnerObject { get; private set; }

        protected IServiceProvider HostContext { get; private set; }

        protected IHostItemProvider ItemProvider
        {
            get { return (IHostItemProvider)HostContext.GetService(typeof(IHostItemProvider)); }
        }

        // The host's ICachedDataProvider for this document, or null.
        public object DataHost
        {
            get { return HostContext.GetService(typeof(ICachedDataProvider)); }
        }

        protected virtual void Initialize()
        {
            InnerObject = GetHostItem<Excel.Workbook>(typeof(Excel.Workbook), primaryCookie);
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnStartup()
        {
            EventHandler startup = Startup;
            if (startup != null) startup(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            EventHandler shutdown = Shutdown;
            if (shutdown != null) shutdown(this, EventArgs.Empty);
        }

        protected T GetHostItem<T>(Type primaryType, string primaryCookie)
        {
            return (T)ItemProvider.GetHostObject(primaryType, primaryCookie);
        }

        // The host keeps no designer state to batch, so there is nothing to hold back between the two.
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        void IEntryPoint.Initialize(IServiceProvider hostContext)
        {
            if (hostContext != null) HostContext = hostContext;
            Initialize();
        }

        void IEntryPoint.InitializeDataBindings()
        {
            InitializeDataBindings();
        }

        void IEntryPoint.FinishInitialization()
        {
            FinishInitialization();
        }

        void IEntryPoint.OnShutdown()
        {
            OnShutdown();
        }

        // The workbook's members, answered by the host's workbook.

        public Excel.Application Application
        {
            get { return InnerObject.Application; }
        }

        public Excel.Sheets Sheets
        {
            get { return InnerObject.Sheets; }
        }

        public Excel.Sheets Worksheets
        {
            get { return InnerObject.Worksheets; }
        }

        public object ActiveSheet
        {
            get { return InnerObject.ActiveSheet; }
        }

        public string Name
        {
            get { return InnerObject.Name; }
        }

        public string FullName
        {
            get { return InnerObject.FullName; }
        }

        public Excel.Names Names
        {
            get { return InnerObject.Names; }
        }

        public Excel.Windows Windows
        {
            get { return InnerObject.Windows; }
        }

        public bool Saved
        {
            get { return InnerObject.Saved; }
            set { InnerObject.Saved = value; }
        }

        public bool PrecisionAsDisplayed
        {
            get { return InnerObject.PrecisionAsDisplayed; }
            set { InnerObject.PrecisionAsDisplayed = value; }
        }

        public void Activate()
        {
            InnerObject.Activate();
        }

        public void Protect(object Password = null, object Structure = null, object Windows = null)
        {
            InnerObject.Protect(Password, Structure, Windows);
        }

        public void Unprotect(object Password = null)
        {
            InnerObject.Unprotect(Password);
        }

        public void Save()
        {
            InnerObject.Save();
        }

        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null,
            object WriteResPassword = null, object ReadOnlyRecommended = null, object CreateBackup = null,
            Excel.XlSaveAsAccessMode AccessMode = Excel.XlSaveAsAccessMode.xlExclusive, object ConflictResolution = null,
            object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            InnerObject.SaveAs(Filename, FileFormat, Password, WriteResPassword, ReadOnlyRecommended, CreateBackup,
                AccessMode, ConflictResolution, AddToMru, TextCodepage, TextVisualLayout, Local);
        }

        public void SaveCopyAs(object Filename = null)
        {
            InnerObject.SaveCopyAs(Filename);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            InnerObject.Close(SaveChanges, Filename, RouteWorkbook);
        }

        // The workbook's events, subscribed on the host's workbook.

        public event Excel.WorkbookEvents_BeforeSaveEventHandler BeforeSave
        {
            add { InnerObject.BeforeSave += value; }
            remove { InnerObject.BeforeSave -= value; }
        }

        public event Excel.WorkbookEvents_SheetBeforeRightClickEventHandler SheetBeforeRightClick
        {
            add { InnerObject.SheetBeforeRightClick += value; }
            remove { InnerObject.SheetBeforeRightClick -= value; }
        }

        public event Excel.WorkbookEvents_SheetBeforeDoubleClickEventHandler SheetBeforeDoubleClick
        {
            add { InnerObject.SheetBeforeDoubleClick += value; }
            remove { InnerObject.SheetBeforeDoubleClick -= value; }
        }

        public event Excel.WorkbookEvents_SheetFollowHyperlinkEventHandler SheetFollowHyperlink
        {
            add { InnerObject.SheetFollowHyperlink += value; }
            remove { InnerObject.SheetFollowHyperlink -= value; }
        }
    }
}
