using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Windows4FendaToFileRepair.Behaviors
{
    /// <summary>
    /// Window messages that the window behaviours send.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public static bool PostMessage(Window window, int msg, IntPtr wParam, IntPtr lParam)
        {
            return PostMessage(new WindowInteropHelper(window).Handle, msg, wParam, lParam);
        }
    }
}
