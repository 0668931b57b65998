/*
 * Finds running processes by exact name and kills them, with one method per target name taken from
 * ValueString. Each method scans the whole process list and kills every match, not just the first.
 * It waits for each killed process to exit, so callers continue only once the process is gone.
 */
using System;
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;

namespace Windows4FendaToFileRepair.Helper
{
    public static class ProcessHelper
    {
        public static void CloseWebSocket()
        {
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                // Any failure on one process, such as access denied or the process ending
                // mid-check, is swallowed so the scan moves on to the next.
                try
                {
                    // The comparison is binary, so a name that differs only in letter case is not
                    // matched.
                    if (Operators.CompareString(process.ProcessName, ValueString.LocalServerName(), false) == 0)
                    {
                        if (!process.HasExited)
                        {
                            process.Kill();
                            process.WaitForExit();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public static void CloseLocalVideoEnhanceProcess()
        {
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                try
                {
                    if (Operators.CompareString(process.ProcessName, ValueString.VideoEnhanceLocalServerName(), false) == 0)
                    {
                        if (!process.HasExited)
                        {
                            process.Kill();
                            process.WaitForExit();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
