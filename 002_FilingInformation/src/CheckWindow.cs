/*
 * Kills the first other running process whose name matches the current one, then stops; any
 * failure is ignored.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace FilingInformation
{
    class CheckWindow
    {
        public static void KillExistingApp()
        {
            try
            {
                var allProcess = Process.GetProcesses();
                for (int i = 0; i < allProcess.Length; i++)
                {
                    if (allProcess[i].ProcessName == Process.GetCurrentProcess().ProcessName)
                    {
                        if (allProcess[i].Id != Process.GetCurrentProcess().Id)
                        {
                            allProcess[i].Kill();
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
