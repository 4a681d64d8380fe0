// Stand-in for Microsoft.VisualStudio.Tools.Applications.Runtime (VSTO runtime): the StartupObject attribute that marks
// a host item class, and IEntryPoint, through which the host drives a host item's start and end.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    // Marks a host item class of a customization; Index orders the host items of one document.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }

    // What the host calls on a host item, in this order: Initialize, InitializeDataBindings, FinishInitialization (which
    // raises Startup); OnShutdown (which raises Shutdown) when the document closes.
    public interface IEntryPoint
    {
        // hostContext: the host's services (see Microsoft.Office.Tools.Excel.WorkbookBase); null keeps the one given
        // to the constructor.
        void Initialize(IServiceProvider hostContext);

        void InitializeDataBindings();

        void FinishInitialization();

        void OnShutdown();
    }
}
