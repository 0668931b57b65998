// Stand-in for TS.MvvmLight's messenger (the maker's MVVM library): text messages and the program's windows.
using System;
using System.Windows;

namespace TS.MvvmLight.Common.Messenger
{
    public static class MessengerInstance
    {
        public static event Action<string> MessageReceived;

        public static WindowService WindowManager { get; } = new WindowService();

        public static void Send(string message)
        {
            MessageReceived?.Invoke(message);
        }
    }

    public class WindowService
    {
        public Window MainWindow => Application.Current?.MainWindow;

        /// <summary>
        /// Shows the window with a new view model of the type as its data context.
        /// </summary>
        public void ShowWindow<TViewModel>(Window window) where TViewModel : new()
        {
            window.DataContext = new TViewModel();
            window.Show();
        }
    }
}
