using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper;

public static class CmdHelper
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DelFile(string filePath)
    {
        Run($"del /f /q \"{filePath}\"").WaitForExit();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DelDir(string fullPath)
    {
        Run($"rd /s /q \"{fullPath}\"").WaitForExit();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DelDirFile(string fullPath)
    {
        Run($"del /f /s /q \"{fullPath}\\*\"").WaitForExit();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RedirectOutPut(string cmd, string redirectPath)
    {
        Run($"{cmd} > \"{redirectPath}\"").WaitForExit();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Process Run(string cmd)
    {
        return Process.Start(new ProcessStartInfo("cmd.exe", "/c " + cmd) { CreateNoWindow = true, UseShellExecute = false });
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int Run(string cmd, out string strOutput, out string strError, out int errorCode)
    {
        var process = Process.Start(new ProcessStartInfo("cmd.exe", "/c " + cmd) { CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        var error = process.StandardError.ReadToEndAsync();
        strOutput = process.StandardOutput.ReadToEnd();
        strError = error.Result;
        process.WaitForExit();
        errorCode = process.ExitCode;
        return errorCode;
    }
}
