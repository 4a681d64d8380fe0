using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// One test at a time: Mono 6.8 crashes now and then (SIGSEGV in strcasecmp under mono_assembly_load_reference) when
// test threads of several classes start together and load and JIT the program's assemblies at the same time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FilingInformation.Tests
{
    /// <summary>
    /// Runs test bodies one at a time on a single STA thread, as the program runs its forms, and
    /// answers the dialogs the program opens (message boxes, the prior-period dates) the way a user
    /// would. Each run works in a fresh copy of the program's folder (settings, Data, Taxonomy).
    /// </summary>
    public static class UiThread
    {
        static readonly object gate = new object();
        static string pristine = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>Texts of the message boxes closed during the current run (Run returns them).</summary>
        public static List<string> Messages = new List<string>();
        /// <summary>What to do with a dialog other than a message box; null leaves it open.</summary>
        public static Action<Form> OnDialog;
        static HashSet<Form> answered = new HashSet<Form>();

        public static string WorkDir { get; private set; }

        static UiThread()
        {
            // In the test host's AppDomain, Mono's System.Web would take the encoder from a web
            // configuration and replace the appSettings the program reads; the program's own
            // process is not affected.
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
        }

        static System.Collections.Concurrent.BlockingCollection<Action> queue = new System.Collections.Concurrent.BlockingCollection<Action>();
        static Thread thread;

        /// <summary>
        /// The program keeps forms that belong to the thread that made them (the wait window's
        /// invoke target), so every run goes to the same thread.
        /// </summary>
        public static List<string> Run(Action body, Action<Form> onDialog = null)
        {
            lock (gate)
            {
                Messages = new List<string>();
                OnDialog = onDialog;
                if (thread == null)
                {
                    thread = new Thread(() =>
                    {
                        System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
                        closer.Tick += (s, e) => AnswerDialogs();
                        closer.Start();
                        foreach (Action a in queue.GetConsumingEnumerable())
                            a();
                    });
                    thread.IsBackground = true;
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                }
                Exception error = null;
                WorkDir = Path.Combine(Path.GetTempPath(), "FilingInformationTests_" + Guid.NewGuid().ToString("N"));
                foreach (string folder in new[] { "Data", "Taxonomy", "Validator" })
                    CopyFolder(Path.Combine(pristine, folder), Path.Combine(WorkDir, folder));
                ManualResetEvent done = new ManualResetEvent(false);
                queue.Add(() =>
                {
                    try
                    {
                        Directory.SetCurrentDirectory(WorkDir);
                        body();
                    }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                bool finished = done.WaitOne(TimeSpan.FromSeconds(60));
                if (!finished)
                {
                    string open = string.Empty;
                    foreach (Form f in Application.OpenForms)
                        open += f.GetType().Name + (f.Visible ? "(shown) " : " ");
                    throw new TimeoutException("The program did not finish: " + string.Join(" | ", Messages) + " Open: " + open);
                }
                if (error != null)
                    throw new Exception("Run failed", error);
                return new List<string>(Messages);
            }
        }

        static void AnswerDialogs()
        {
            foreach (Form f in new List<Form>(EnumerateForms()))
            {
                if (!f.Visible || !f.Modal)
                    continue;
                if (f.GetType().Name.Contains("MessageBox"))
                {
                    string text = string.Empty;
                    foreach (FieldInfo fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    {
                        if (fi.FieldType == typeof(string) && fi.Name.Contains("text"))
                            text += (string)fi.GetValue(f);
                    }
                    Messages.Add(text);
                    f.DialogResult = DialogResult.OK;
                    f.Close();
                }
                else if (OnDialog != null && !(f is BackgroundForm) && !answered.Contains(f))
                {
                    answered.Add(f);
                    OnDialog(f);
                }
            }
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            if (!Directory.Exists(from))
                return;
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
