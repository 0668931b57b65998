using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper;

public static class CmdHelper
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DelFile(string filePath)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DelDir(string fullPath)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DelDirFile(string fullPath)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void RedirectOutPut(string cmd, string redirectPath)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Process Run(string cmd)
    {
        return null!;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int Run(string cmd, out string strOutput, out string strError, out int errorCode)
    {
        strOutput = null;
        strError = null;
        errorCode = 0;
        return 0;
    }
}
