/*
 * Lets the user drag the main window by holding the left mouse button over the element. On each
 * mouse move while the button is down, it posts message 161 to the main window with HT_CAPTION as
 * wParam.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TS.MvvmLight.Interactivity;

namespace Windows4FendaToFileRepair.Behaviors
{
    public class WinMoveBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseMove += _mouseMove;
        }

        protected override void OnDetaching()
        {

            AssociatedObject.PreviewMouseMove -= _mouseMove;
        }


        void _mouseMove(object sender,MouseEventArgs e)
        {
            // Scrollbars are excluded so that dragging a scrollbar thumb still scrolls instead of
            // moving the window.
            if (AssociatedObject is ScrollBar || e.OriginalSource is ScrollBar)
                return;

            if (e.LeftButton == MouseButtonState.Pressed)
                NativeMethods.PostMessage(Application.Current.MainWindow, 161, new System.IntPtr(2), (System.IntPtr)0); // 2 = HT_CAPTION
        }
    }
}
