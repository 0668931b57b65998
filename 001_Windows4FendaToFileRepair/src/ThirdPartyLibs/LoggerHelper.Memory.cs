using System.Runtime.InteropServices;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    public static partial class LoggerHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private class MemoryStatusEx
        {
            public uint DwLength = (uint)Marshal.SizeOf<MemoryStatusEx>();
            public uint DwMemoryLoad;
            public ulong UllTotalPhys;
            public ulong UllAvailPhys;
            public ulong UllTotalPageFile;
            public ulong UllAvailPageFile;
            public ulong UllTotalVirtual;
            public ulong UllAvailVirtual;
            public ulong UllAvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GlobalMemoryStatusEx([In, Out] MemoryStatusEx buffer);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetPhysicallyInstalledSystemMemory(out long totalMemoryInKilobytes);
    }

    public static class ConstStatus
    {
        public const string AppName = "Windows4FendaToFileRepair";

        /// <summary>
        /// The batch of files the enhance page works on (its cache folder)
        /// </summary>
        public static string BatchId { get; set; } = string.Empty;
    }

    // Stand-in for the maker's online error log: written to the program's log, nothing is sent.
    public static class OnlineLogHelper
    {
        private static readonly Logger Logger = LogManager.GetLogger("OnlineLog");

        public static void VersioningErrorLog(string message)
        {
            Logger.Error(message);
        }
    }
}
