using System;
using System.Runtime.InteropServices;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;

namespace iFile.iFileCore.Classes
{
    /// <summary>
    /// Brings the Excel window, or a dialog opened over it, in front of the other windows.
    /// </summary>
    internal static class BringExcelToFront
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Shows the Excel application, brings it back maximised when minimised and activates its
        /// window.
        /// </summary>
        public static void Get(Excel.Application application)
        {
            application.Visible = true;
            if (application.WindowState == Excel.XlWindowState.xlMinimized)
            {
                application.WindowState = Excel.XlWindowState.xlMaximized;
            }
            application.ActiveWindow.Activate();
        }

        /// <summary>
        /// Called just before a dialog with this title is shown: waits in the background (up to
        /// five seconds) for the window to appear and then brings it to the front.
        /// </summary>
        public static void BringWindowToFront(string windowTitle)
        {
            Thread waitThread = new Thread(() =>
            {
                try
                {
                    for (int i = 0; i < 50; i++)
                    {
                        IntPtr handle = FindWindow(null, windowTitle);
                        if (handle != IntPtr.Zero)
                        {
                            SetForegroundWindow(handle);
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }
                catch
                {
                    // No window manager call available: the dialog keeps its own place.
                }
            });
            waitThread.IsBackground = true;
            waitThread.Start();
        }
    }
}
