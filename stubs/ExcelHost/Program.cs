// Stand-in for Excel as the host of the iFile workbook customization (Excel and its VSTO runtime): the program's start.
// Like the VSTO runtime, it runs the customization in an AppDomain of its own whose base is the folder of iFile.dll and
// whose configuration file is iFile.dll.config, so that ConfigurationManager.AppSettings reads the add-in's settings.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace ExcelHost
{
    static class Program
    {
        // ExcelHost.exe [/x] [/t] [workbook.xlsx [more.xlsx ...]]: /x (new Excel instance) is accepted and ignored; with /t
        // (template) a new workbook is made from the file, otherwise the workbook is opened; a new one is made when none is
        // given. As in Excel, further files are opened in the same application once the first has started.
        [STAThread]
        static int Main(string[] args)
        {
            // Started as "folder\Excel.exe" (the add-in's path to Excel), Mono does not look beside the program for its
            // files: they are loaded from the folder that the path names.
            string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.Replace('\\', '/'));
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => Assembly.LoadFrom(Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll"));
            return Start(folder, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int Start(string folder, string[] args)
        {
            System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
            bool asTemplate = false;
            foreach (string arg in args)
            {
                if (arg == "/t") asTemplate = true;
                if (arg.Length == 2 && arg[0] == '/') continue;
                files.Add(Path.GetFullPath(arg.Replace('\\', '/')));
            }

            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = folder;
            setup.ConfigurationFile = Path.Combine(folder, "iFile.dll.config");
            AppDomain domain = AppDomain.CreateDomain("iFile", null, setup);
            HostRunner runner = (HostRunner)domain.CreateInstanceAndUnwrap(typeof(HostRunner).Assembly.FullName, typeof(HostRunner).FullName);
            int exitCode = runner.Run(files.Count > 0 ? files[0] : null, asTemplate, files.Skip(1).ToArray());
            AppDomain.Unload(domain);
            return exitCode;
        }
    }
}
