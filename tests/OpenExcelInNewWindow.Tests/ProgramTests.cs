/*
 * Runs the program's non-public static Main through reflection against a fresh temporary folder
 * that holds a workbook file and an executable shell script, which Main is given as the program to
 * start. The script writes its arguments to started.txt, so each test checks what Main started by
 * reading that file. The constructor builds the folder and Dispose deletes it. The expected
 * command line is "/x", then "/t" if it was passed, then the workbook path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace OpenExcelInNewWindow.Tests
{
    // Runs OpenExcelInNewWindow's Program.Main with a small shell script as the spreadsheet program;
    // the script writes the arguments it was started with to a file.
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the GUID gives every test its own folder
        /// and output file.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "oeinw-" + Guid.NewGuid().ToString("N"));
        readonly string book, program, output;

        public ProgramTests()
        {
            Directory.CreateDirectory(dir);
            // The space in the file name checks that the path reaches the script intact; echo
            // joins its arguments with single spaces, so the expected text is plain concatenation.
            book = Path.Combine(dir, "Filing 2026.xlsx");
            File.WriteAllText(book, "workbook");
            output = Path.Combine(dir, "started.txt");
            program = Path.Combine(dir, "excel.sh");
            File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > '" + output + "'\n");
            // The script can only be started once it is executable, and WaitForExit makes sure
            // chmod has finished before any test calls Main.
            System.Diagnostics.Process.Start("chmod", "+x '" + program + "'").WaitForExit();
        }

        public void Dispose() { Directory.Delete(dir, true); }

        static void RunMain(params string[] args)
        {
            var type = Assembly.Load("OpenExcelInNewWindow").GetType("OpenExcelInNewWindow.Program");
            // Main's parameter is one string array, so args is wrapped in an object array;
            // otherwise Invoke would take each string as a separate parameter.
            type.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void StartsProgramOnlyAfterTheWorkbookIsReleased()
        {
            // FileShare.None keeps any other opener, Main included, from getting the workbook
            // while this stream is open.
            var held = new FileStream(book, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            bool startedWhileHeld = false;
            var releaser = new Thread(() =>
            {
                // After 700 ms the thread records whether the script has already written its
                // output, then releases the lock so Main can go on.
                Thread.Sleep(700);
                startedWhileHeld = File.Exists(output);
                held.Close();
            });
            releaser.Start();
            // Main runs on the test thread, so this call returns only when Main does, and the
            // releaser has had its chance to look while the lock was held.
            RunMain(book, program);
            releaser.Join();

            Assert.False(startedWhileHeld);
            Assert.Equal("/x " + book, File.ReadAllText(output).Trim());
        }

        [Fact]
        public void PassesTheTSwitchThrough()
        {
            RunMain("/t", book, program);
            // "/t" comes first in Main's arguments but is expected after "/x" on the started
            // program's command line.
            Assert.Equal("/x /t " + book, File.ReadAllText(output).Trim());
        }

        [Fact]
        public void StartsNothingForAMissingFileOrAWrongArgumentCount()
        {
            // Three rejected cases: a workbook that does not exist, one argument only, and four
            // arguments with an unknown switch; none of them may start the script.
            RunMain(Path.Combine(dir, "missing.xlsx"), program);
            RunMain(book);
            RunMain("/q", "/t", book, program);
            Assert.False(File.Exists(output));
        }
    }
}
