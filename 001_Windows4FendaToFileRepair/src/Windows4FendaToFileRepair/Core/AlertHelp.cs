using System.Net.NetworkInformation;
using System.Windows;
using CYSAREX.Language;

namespace Windows4FendaToFileRepair.Core
{
    /// <summary>
    /// Message boxes of the AI pages
    /// </summary>
    public class AlertHelp
    {
        public static AlertHelp Instance { get; } = new AlertHelp();

        public void ShowSimpleAlert(string message)
        {
            MessageBox.Show(message);
        }

        public void ShowNetworkException()
        {
            MessageBox.Show(LanguageManager.Instance["NetworkException"]);
        }
    }

    /// <summary>
    /// The state of the network connection
    /// </summary>
    public class Network
    {
        public static Network Instance { get; } = new Network();

        public bool IsOnLine => NetworkInterface.GetIsNetworkAvailable();
    }
}
