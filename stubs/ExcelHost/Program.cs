// Stand-in for Excel as the host of the iFile workbook customization (Excel and its VSTO runtime): the program's start.
// Like the VSTO runtime, it runs the customization in an AppDomain of its own whose base is the folder of iFile.dll and
// whose configuration file is iFile.dll.config, so that ConfigurationManager.AppSettings reads the add-in's settings.
using System;
using System.IO;

namespace ExcelHost
{
    static class Program
    {
        // ExcelHost.exe [/x] [/t] [workbook.xlsx]: /x (new Excel instance) is accepted and ignored; with /t (template) a new
        // workbook is made from the file, otherwise the workbook is opened; a new one is made when none is given.
        [STAThread]
        static int Main(string[] args)
        {
            string file = null;
            bool asTemplate = false;
            foreach (string arg in args)
            {
                if (arg == "/t") asTemplate = true;
                if (arg.Length == 2 && arg[0] == '/') continue;
                file = Path.GetFullPath(arg.Replace('\\', '/'));
            }

            string folder = Path.GetDirectoryName(typeof(Microsoft.Office.Tools.Excel.Factory).Assembly.Location);
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = folder;
            setup.ConfigurationFile = Path.Combine(folder, "iFile.dll.config");
            AppDomain domain = AppDomain.CreateDomain("iFile", null, setup);
            HostRunner runner = (HostRunner)domain.CreateInstanceAndUnwrap(typeof(HostRunner).Assembly.FullName, typeof(HostRunner).FullName);
            int exitCode = runner.Run(file, asTemplate);
            AppDomain.Unload(domain);
            return exitCode;
        }
    }
}
