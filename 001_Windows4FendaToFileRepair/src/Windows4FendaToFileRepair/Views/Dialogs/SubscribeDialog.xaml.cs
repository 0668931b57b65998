/*
 * Presents a modal subscription or top-up prompt, owned by the main window, and reports whether
 * the user chose to act. The static ShowDialog fills the private properties from its arguments,
 * stores the current login state in a dependency property and picks one of three grids from the
 * SubscribeType before blocking. The activate buttons send an analytics event tagged with the
 * scene label, open the stored address and close with true. The close button closes with false.
 */
using System;
using System.Windows;
using CYSAREX.Language;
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

        /// <summary>
        /// Read on each access, so the text follows whatever language LanguageManager currently
        /// holds.
        /// </summary>
        public string CreditsKeyword { get { return LanguageManager.Instance["Credits_Keyword"]; } }

        public string CreditsInsufficientText { get { return LanguageManager.Instance["Credits_Insufficient"]; } }

        public bool IsLogined
        {
            get { return (bool)GetValue(IsLoginedProperty); }
            set { SetValue(IsLoginedProperty, value); }
        }

        /// <summary>
        /// A dependency property defaulting to false, so XAML bindings can react to the login state
        /// set in ShowDialog.
        /// </summary>
        public static readonly DependencyProperty IsLoginedProperty =
            DependencyProperty.Register(nameof(IsLogined), typeof(bool), typeof(SubscribeDialog), new PropertyMetadata(false));

        public SubscribeDialog()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        public static bool? ShowDialog(SubscribeType type, string address, string premiumClickSceneLabel, string userLabel = null, string score = null)
        {
            var dialog = new SubscribeDialog
            {
                Owner = MainWindow.Instance,
                Address = address,
                Type = type,
                PremiumClickSceneLabel = premiumClickSceneLabel,
                UserLabel = userLabel,
                Score = score,
                IsLogined = UserHelper.IsLogin()
            };
            // Runs after the initializer and before blocking. Each of the three enum values shows
            // one grid, and any other value leaves all three collapsed.
            dialog.ShowChange(type);
            return dialog.ShowDialog();
        }

        private void ShowChange(SubscribeType type)
        {
            SubscribeGrid.Visibility = type == SubscribeType.Subscribe ? Visibility.Visible : Visibility.Collapsed;
            SupplementGrid.Visibility = type == SubscribeType.Supplement ? Visibility.Visible : Visibility.Collapsed;
            SubscribeAndSupplementGrid.Visibility = type == SubscribeType.SubscribeAndSupplement ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modally shown window closes it, so no Close call is
            // needed, and ShowDialog returns false.
            DialogResult = false;
        }

        private void ActiveButton_Click(object sender, RoutedEventArgs e)
        {
            // The event is sent before the address is opened, using the scene label passed to
            // ShowDialog.
            GAManager.SendGAEvent(GAPageCategory.Subscribe, GAPageCoreFuncName.Buy, GAPageAction.Click_Activate, PremiumClickSceneLabel);
            Utils.LoadTxFormSafeUrl(Address);
            DialogResult = true;
        }

        private void SupplementActiveButton_Click(object sender, RoutedEventArgs e)
        {
            // The supplement grid's button reuses the activate handler, so it sends the same
            // event, opens the same address and returns true.
            ActiveButton_Click(sender, e);
        }
    }
}
