using System;
using System.Windows;
using TS.MvvmLight.Common.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Properties;
using Windows4FendaToFileRepair.Views;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// SubscribeDialog.xaml 的交互逻辑
    /// </summary>
    public partial class SubscribeDialog : Window
    {
        private string Address { get; set; }

        private SubscribeType Type { get; set; }

        private string PremiumClickSceneLabel { get; set; }

        private string UserLabel { get; set; }

        private string Score { get; set; }

        public string CreditsKeyword { get { return AppLanguage.Instance.GetString(ResetConfiguration.DictionaryAppDefaultResourcesName, "Credits_Keyword", "credits"); } }

        public string CreditsInsufficientText { get { return AppLanguage.Instance.GetString(ResetConfiguration.DictionaryAppDefaultResourcesName, "Credits_Insufficient", "Due to current service demand, there are insufficient files repair credits now. Please subscribe and try later."); } }

        public bool IsLogined
        {
            get { return (bool)GetValue(IsLoginedProperty); }
            set { SetValue(IsLoginedProperty, value); }
        }

        public static readonly DependencyProperty IsLoginedProperty =
            DependencyProperty.Register(nameof(IsLogined), typeof(bool), typeof(SubscribeDialog), new PropertyMetadata(false));

        public SubscribeDialog()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        public static bool? ShowDialog(SubscribeType type, string address, string premiumClickSceneLabel, string userLabel = null, string score = null)
        {
            return null;
        }

        private void ShowChange(SubscribeType type)
        {
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ActiveButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SupplementActiveButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
