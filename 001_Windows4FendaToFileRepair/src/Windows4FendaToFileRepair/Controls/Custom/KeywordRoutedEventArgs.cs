using System.Windows;

namespace Windows4FendaToFileRepair.Controls.Custom
{
    public delegate void KeywordRoutedEventHandler(object sender, KeywordRoutedEventArgs e);

    /// <summary>
    /// Raised when a highlighted keyword is clicked; Tag names the keyword.
    /// </summary>
    public class KeywordRoutedEventArgs : RoutedEventArgs
    {
        public KeywordRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }

        public string Tag { get; set; }
    }
}
