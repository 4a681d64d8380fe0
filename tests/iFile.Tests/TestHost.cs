using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;
using VstoExcel = Microsoft.Office.Tools.Excel;

// The add-in keeps its state in statics: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace iFile.Tests
{
    // The host's part, as stubs/ExcelHost plays it: a window whose docked pane is the workbook's ActionsPane,
    // the host's objects by type for the workbook, and the user's answer to the add-in's dialogs.
    class TestHost : IServiceProvider, IHostItemProvider, VstoExcel.Factory
    {
        public readonly Excel.Application App;
        public readonly Excel.Workbook Workbook;
        public readonly Form Window = new Form { Width = 1000, Height = 700 };
        public Pane ActionsPane;
        public readonly List<string> Dialogs = new List<string>();
        readonly Timer dialogCloser = new Timer { Interval = 200 };

        public TestHost(string template)
        {
            // Mono's System.Web, the first time it encodes or decodes HTML, reads its encoder from the web configuration
            // and with that takes over ConfigurationManager, which then no longer reads the add-in's configuration
            // file in an AppDomain of its own (the test's, the host's). The default encoder, set beforehand, is what
            // that configuration would give.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            App = new Excel.Application();
            Workbook = template.EndsWith(".xltx") ? App.Workbooks.Add(template) : App.Workbooks.Open(template);
            Window.Show();
            // The add-in's own progress windows run their work and close themselves; any other dialog (a message,
            // the save prompt) is noted and dismissed, as a user pressing Cancel or OK. It is dismissed on the tick after
            // the one that first saw it, so a test's own timer that answers or reads that window gets there first.
            var seen = new HashSet<Form>();
            dialogCloser.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || f.GetType().FullName.StartsWith("iFile.") || seen.Add(f)) continue;
                    var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    Dialogs.Add(f.Text + ": " + (text == null ? "" : text.GetValue(f)));
                    f.Close();
                }
            };
            dialogCloser.Start();
        }

        string baseFolder;

        // A new filing, as the host starts it from the add-in's template (iFile.xltx, or an annexure's template): the
        // program's Data and Taxonomy folders (with the filing answers FilingInformation.exe left) copied to a folder of
        // the test's own, which is the add-in's BaseFolder ".", then the add-in's VSTO start. Finish puts the test's
        // folder back. Given a saved filing's path instead, the host opens that workbook. Given answers (a folder of
        // Data, e.g. "AR"), the files there, with their folders, are the ones left in Data for this start. Given a patch folder of the
        // test output, it is the program's Patch folder (the sheets of each taxonomy).
        public static TestHost StartNewFiling(string template = "iFile.xltx", string answers = null, string patch = null)
        {
            string output = AppDomain.CurrentDomain.BaseDirectory;
            string baseFolder = Path.Combine(Path.GetTempPath(), "ifile-tests-" + Guid.NewGuid().ToString("N"));
            foreach (string folder in new[] { "Data", "Taxonomy" })
            {
                CopyFolder(Path.Combine(output, folder), Path.Combine(baseFolder, folder));
            }
            if (patch != null) CopyFolder(Path.Combine(output, patch), Path.Combine(baseFolder, "Patch"));
            if (answers != null) CopyFolder(Path.Combine(baseFolder, "Data", answers), Path.Combine(baseFolder, "Data"));
            Environment.CurrentDirectory = baseFolder;
            // A new Excel process: no window of an earlier start (a report, a dialog a failed test left) is open.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }

            // Nor does a timer of an earlier start tick on in this one: the add-in's auto-save (its interval set by a test)
            // and the dialog closer of a host a failed test left unfinished end with their process.
            if (last != null) last.StopTimers();

            TestHost host = new TestHost(Path.Combine(output, template)) { baseFolder = baseFolder };
            if (started) ResetStatics();
            // A new Excel process has no range of an earlier one on its clipboard (the stand-in keeps one for all instances).
            typeof(Excel.ApplicationClass).GetField("clipboard", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            started = true;
            ThisWorkbook addIn = new ThisWorkbook(host, host);
            host.addIn = addIn;
            last = host;
            IEntryPoint workbook = addIn;
            workbook.Initialize(host);
            workbook.InitializeDataBindings();
            workbook.FinishInitialization();
            return host;
        }

        public void Finish()
        {
            StopTimers();
            Window.Close();
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.Delete(baseFolder, true);
        }

        static TestHost last;
        ThisWorkbook addIn;

        void StopTimers()
        {
            dialogCloser.Stop();
            if (addIn.timer != null) addIn.timer.Stop();
        }

        // Each start is that of a new Excel process: the add-in keeps its state (and VSTO its Globals, set once a
        // process) in statics, so those of the program's assemblies go back to their start values.
        static bool started;

        static void ResetStatics()
        {
            const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            IEnumerable<Type> types = new[] { typeof(ThisWorkbook), typeof(TaxonomyLoader.TaxonomyLoading), typeof(FilingInformation.Constant) }
                .SelectMany(a => a.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"));
            foreach (Type type in types)
            {
                FieldInfo[] fields = type.GetFields(statics).Where(f => !f.IsLiteral).ToArray();
                object[] values = fields.Select(f => f.GetValue(null)).ToArray();
                foreach (FieldInfo field in fields)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
                try
                {
                    type.TypeInitializer?.Invoke(null, null);
                }
                catch (TargetInvocationException)
                {
                    // A type whose start values come from the running add-in (its files) keeps the values it has.
                    for (int i = 0; i < fields.Length; i++) fields[i].SetValue(null, values[i]);
                }
            }
        }

        internal static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        public object GetHostObject(Type primaryType, string primaryCookie)
        {
            if (primaryType == typeof(Excel.Application)) return App;
            if (primaryType == typeof(Excel.Workbook)) return Workbook;
            return null;
        }

        public ActionsPane CreateActionsPane(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            ActionsPane = new Pane { Name = identifier, Dock = DockStyle.Right, Width = 350 };
            Window.Controls.Add(ActionsPane);
            return ActionsPane;
        }

        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return null;
        }

        public VstoExcel.NamedRange CreateNamedRange(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return null;
        }

        public class Pane : UserControl, ActionsPane
        {
            public bool AutoRecover { get; set; }

            public void BeginInit()
            {
            }

            public void EndInit()
            {
            }

            public void Clear()
            {
                Controls.Clear();
            }
        }

        // A click on the control named under parent, as the user gives it: a toolbox button of the task pane, a
        // dialog's button.
        public static void Click(Control parent, string name)
        {
            Control control = parent.Controls.Find(name, true).Single();
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        public static void Click(TestHost host, string name)
        {
            Click(host.ActionsPane, name);
        }

        // The user answers a file dialog: opens the Personal folder, types the file's path in the file name box and
        // presses Save or Open. Mono's dialog starts in the folder it last used or in the Desktop, both taken from the
        // home folder, and refuses the answer while its folder does not exist (its message box then waits for an
        // answer); the home folder itself exists.
        public static void AnswerFileDialog(Form dialog, string path)
        {
            Control personal = Controls(dialog).Single(c => c.Text == "Personal");
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(personal, new object[] { EventArgs.Empty });
            Controls(dialog).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Controls(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        // The control and every control under it.
        public static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        // The values of one row of the sheet, from column to column ("" for an empty cell).
        public static string[] Row(Excel.Worksheet ws, int row, string from, string to)
        {
            return Enumerable.Range(from[0], to[0] - from[0] + 1).Select(c => Convert.ToString(ws.Range[(char)c + row.ToString()].Value2) ?? "").ToArray();
        }
    }
}
