// Stand-in for Microsoft.Office.Tools.Excel.Worksheet, the older (VSTO 3.0) worksheet host item class (ZenvaNia.Sheet10):
// its start and end (see WorkbookBase for the order the host follows) and the host's services.
using System;
using System.ComponentModel;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools.Excel
{
    public class Worksheet : IEntryPoint, ISupportInitialize
    {
        public Worksheet(string primaryCookie, string identifier)
        {
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected IServiceProvider HostContext { get; private set; }

        // The host's ICachedDataProvider for this document, or null.
        public ICachedDataProvider DataHost
        {
            get { return (ICachedDataProvider)HostContext.GetService(typeof(ICachedDataProvider)); }
        }

        protected virtual void Initialize()
        {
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

        // The host keeps no designer state to batch, so there is nothing to hold back between the two.
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        void IEntryPoint.Initialize(IServiceProvider hostContext)
        {
            HostContext = hostContext;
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
    }
}
