/*
 * Gives a window keyboard shortcuts for its caption buttons: Ctrl+W closes it, F11 toggles between
 * maximized and normal, and F9 minimizes it. Each shortcut is a new RoutedCommand that carries its
 * own key gesture, and its CommandBinding is registered on the window, so the window handles the
 * command when that key input reaches it.
 */
using System.Windows;
using System.Windows.Input;
using TS.MvvmLight.Interactivity;

namespace Windows4FendaToFileRepair.Behaviors
{
    /// <remarks>
    /// 窗体命令绑定器
    /// </remarks>
    public class WinCmdAttachBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            //新建关闭、最大化、最小化三个命令
            var closeCommand = new RoutedCommand();
            closeCommand.InputGestures.Add(new KeyGesture(Key.W, ModifierKeys.Control));
            AssociatedObject.CommandBindings.Add(new CommandBinding(closeCommand, CloseCommand));

            var maxCommand = new RoutedCommand();
            maxCommand.InputGestures.Add(new KeyGesture(Key.F11, ModifierKeys.None));
            AssociatedObject.CommandBindings.Add(new CommandBinding(maxCommand, MaxCommand));

            var miniCommand = new RoutedCommand();
            miniCommand.InputGestures.Add(new KeyGesture(Key.F9, ModifierKeys.None));
            AssociatedObject.CommandBindings.Add(new CommandBinding(miniCommand, MiniCommand));
        }

        protected override void OnDetaching()
        {
            // Clear removes every command binding on the window, including any added elsewhere,
            // not only the three created in OnAttached.
            AssociatedObject.CommandBindings.Clear();
        }

        static void CloseCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The sender is the window that owns the command binding.
            var wind = sender as Window;
            wind.Close();
        }

        static void MaxCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var wind = sender as Window;
            // Maximized goes to Normal; Normal or Minimized goes to Maximized.
            if (wind.WindowState == WindowState.Maximized)
            {
                wind.WindowState = WindowState.Normal;
            }
            else
            {
                wind.WindowState = WindowState.Maximized;
            }
        }

        static void MiniCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var wind = sender as Window;
            wind.WindowState = WindowState.Minimized;
        }
    }
}
