/*
 * Window behavior that adds a Win32 message hook to the window's HwndSource once the window has
 * loaded, and also listens for key presses on the window. The hook returns zero without setting
 * handled, so every message continues on to normal WPF processing.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using TS.MvvmLight.Interactivity;

namespace Windows4FendaToFileRepair.Behaviors
{
    public class MainWinHookBehavior : Behavior<Window>
    {
         [SecuritySafeCritical]
        [HandleProcessCorruptedStateExceptions]
        private IntPtr _hWndHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            return IntPtr.Zero;
        }

        /// <summary>
        /// Asks the window to minimize itself by sending WM_SYSCOMMAND with SC_MINIMIZE, the same
        /// system-command route that the title bar's minimize button uses.
        /// </summary>
        [SecuritySafeCritical]
        [HandleProcessCorruptedStateExceptions]
        private static void SendMinimizeCommand(IntPtr hWnd, IntPtr lParam)
        {
            const int WM_SYSCOMMAND = 0x112;
            const int SC_MINIMIZE = 61472;
            // x and Y coordinates go in the hi and lo word of lParam

            NativeMethods.SendMessage(hWnd, WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, lParam);
         }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += _wnd_Loaded;
            AssociatedObject.KeyDown += _wnd_KeyDown;
        }

        void _wnd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1 && Keyboard.Modifiers == ModifierKeys.Control && Keyboard.GetKeyStates(Key.LeftShift) == KeyStates.Down)
            {
            }
        }



        void _wnd_Loaded(object sender,EventArgs e)
        {
            // The HwndSource exists only once the window has a native handle, so the hook is added
            // in Loaded rather than in OnAttached. If the presentation source is not an
            // HwndSource, no hook is added.
            if (PresentationSource.FromVisual(AssociatedObject) is HwndSource winHandle)
                winHandle.AddHook(_hWndHook);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= _wnd_Loaded;
        }
    }
}
