// Stand-in for Excel as the host of the iFile workbook customization (Excel and its VSTO runtime): what runs inside the
// add-in's AppDomain. It makes the Excel application and the workbook, the window, and, for a workbook that carries the
// customization, its host item iFile.ThisWorkbook through its VSTO constructor (factory, service provider), then runs the window.
using System;
using System.Reflection;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;
using VstoExcel = Microsoft.Office.Tools.Excel;

namespace ExcelHost
{
    public class HostRunner : MarshalByRefObject
    {
        public int Run(string file, bool asTemplate, string[] more = null)
        {
            // Mono's HttpUtility, once used, replaces this domain's configuration (every appSetting then reads null); setting
            // the encoder first keeps the add-in's iFile.dll.config in force.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            // Windows gives every account its ApplicationData folder, where the add-in and FilingInformation write their label
            // copy and error log; Mono takes it as ~/.config, which a new home lacks (the first label written then throws).
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            Excel.Application app = new Excel.Application();
            Excel.Workbook workbook = file == null ? app.Workbooks.Add() : asTemplate ? app.Workbooks.Add(file) : app.Workbooks.Open(file);
            WorkbookForm form = new WorkbookForm(app, workbook) { MoreFiles = more };
            if (IsCustomized(workbook))
                form.Customization = CreateCustomization(new HostFactory(form), new HostServices(app, workbook));
            System.Windows.Forms.Application.Run(form);
            return 0;
        }

        // VSTO runs a document-level customization only in a document that carries it: the template and the workbooks
        // made or saved from it bear the custom document properties _AssemblyName and _AssemblyLocation. Any other
        // workbook opens as a plain one.
        internal static bool IsCustomized(Excel.Workbook workbook)
        {
            Excel.WorkbookClass book = (Excel.WorkbookClass)workbook;
            return book.CustomProperties.ContainsKey("_AssemblyName") && book.CustomProperties.ContainsKey("_AssemblyLocation");
        }

        // The host item class is found by name, as the VSTO runtime finds it from the deployment manifest.
        internal static IEntryPoint CreateCustomization(VstoExcel.Factory factory, IServiceProvider services)
        {
            Type type = typeof(VstoExcel.Factory).Assembly.GetType("iFile.ThisWorkbook");
            if (type == null)
            {
                Console.Error.WriteLine("ExcelHost: the add-in's ThisWorkbook is not in iFile.dll; showing the workbook alone.");
                return null;
            }
            try
            {
                return (IEntryPoint)Activator.CreateInstance(type, factory, services);
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine("ExcelHost: iFile.ThisWorkbook could not be created: " + ex.InnerException);
                return null;
            }
        }
    }

    // The host's services, as the VSTO runtime hands them to a host item: its objects by type and cookie. The workbook
    // caches no data, so there is no ICachedDataProvider.
    class HostServices : IServiceProvider, IHostItemProvider
    {
        readonly Excel.Application app;
        readonly Excel.Workbook workbook;

        public HostServices(Excel.Application app, Excel.Workbook workbook)
        {
            this.app = app;
            this.workbook = workbook;
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        // (Application, "Application") is the Excel application; (Workbook, "ThisWorkbook") the customization's workbook.
        public object GetHostObject(Type primaryType, string primaryCookie)
        {
            if (primaryType == typeof(Excel.Application)) return app;
            if (primaryType == typeof(Excel.Workbook)) return workbook;
            return null;
        }
    }

    // 003_iFile's Factory interface: the ActionsPane it creates is docked in the host's window.
    class HostFactory : VstoExcel.Factory
    {
        readonly WorkbookForm form;

        public HostFactory(WorkbookForm form)
        {
            this.form = form;
        }

        public ActionsPane CreateActionsPane(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            HostActionsPane pane = new HostActionsPane();
            pane.Name = identifier;
            form.AddActionsPane(pane);
            return pane;
        }

        // The host shows no ribbon and no named-range controls: the customization asks for neither.
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return null;
        }

        public VstoExcel.NamedRange CreateNamedRange(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return null;
        }
    }
}
