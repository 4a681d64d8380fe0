using iFile.iFileCore.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile
{
    public sealed partial class ThisWorkbook
    {
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        public ThisWorkbook(global::Microsoft.Office.Tools.Excel.Factory factory, global::System.IServiceProvider serviceProvider) :
            base(factory, serviceProvider, "ThisWorkbook", "ThisWorkbook")
        {
            Globals.Factory = factory;
        }

        /// <summary>
        /// Subscribes the workbook and application event handlers. A handler is removed before it
        /// is added, so calling this more than once never attaches it twice.
        /// </summary>
        public void LoadEvents()
        {
            UnloadEvents();

            this.SheetBeforeRightClick += ThisWorkbook_SheetBeforeRightClick;
            this.BeforeSave += workbook_BeforeSave;
            this.SheetFollowHyperlink += ThisWorkbook_SheetFollowHyperlink;
            this.Application.WorkbookOpen += Application_WorkbookOpen;
            this.Application.NewWorkbook += ThisWorkbook_NewWorkbook;

            // An annexure workbook edits its dropdown and date cells on double-click; any other
            // workbook opens the date editor on date cells and the list of values on dropdown cells.
            if (CommonData._PROJECTCONFIG != null && CommonData._PROJECTCONFIG.IsAnnexture)
            {
                this.SheetBeforeDoubleClick += ThisWorkbook_SheetBeforeDoubleClick_Annexture;
            }
            else
            {
                this.SheetBeforeDoubleClick += ThisWorkbook_SheetBeforeDoubleClick_Migration;
            }
        }

        /// <summary>
        /// Unsubscribes every handler that LoadEvents subscribes.
        /// </summary>
        public void UnloadEvents()
        {
            this.SheetBeforeRightClick -= ThisWorkbook_SheetBeforeRightClick;
            this.BeforeSave -= workbook_BeforeSave;
            this.SheetFollowHyperlink -= ThisWorkbook_SheetFollowHyperlink;
            this.Application.WorkbookOpen -= Application_WorkbookOpen;
            this.Application.NewWorkbook -= ThisWorkbook_NewWorkbook;
            this.SheetBeforeDoubleClick -= ThisWorkbook_SheetBeforeDoubleClick_Annexture;
            this.SheetBeforeDoubleClick -= ThisWorkbook_SheetBeforeDoubleClick_Migration;
        }

        /// <summary>
        /// Annexure sheet double click: hands the clicked cell to AnnextureDoubleClickEvent and
        /// keeps Excel out of in-cell edit mode.
        /// </summary>
        private void ThisWorkbook_SheetBeforeDoubleClick_Annexture(object Sh, Excel.Range Target, ref bool Cancel)
        {
            Excel.Worksheet ws = Target.Worksheet;
            AnnextureDoubleClickEvent(Target.Column.Chr(), Target.Row, ref ws);
            Cancel = true;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        private static ThisWorkbook _ThisWorkbook;

        private static global::Microsoft.Office.Tools.Excel.Factory _factory;

        internal static ThisWorkbook ThisWorkbook
        {
            get
            {
                return _ThisWorkbook;
            }
            set
            {
                if ((_ThisWorkbook == null))
                {
                    _ThisWorkbook = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static global::Microsoft.Office.Tools.Excel.Factory Factory
        {
            get
            {
                return _factory;
            }
            set
            {
                if ((_factory == null))
                {
                    _factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
    }
}
