using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Views;

namespace Windows4FendaToFileRepair
{
    public partial class MainWindow : Window
    {
        private static MainWindow _instance;

        private RepairType _currentRepairType;

        public MainWindow()
        {
            InitializeComponent();
            _instance = this;
            GlobalEvent.GoHome += GoHome;
            GlobalEvent.ShowAdvanceTip += ShowAdvanceTip;
        }

        public static MainWindow GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Opens the page of a repair type in the frame
        /// </summary>
        public void Navigate(RepairType repairType)
        {
            Page page = repairType switch
            {
                RepairType.VideoRepair => new VideoRepairPage(),
                RepairType.PhotoRepair => new PhotoRepairPage(),
                RepairType.PhotoEnhance => new PhotoEnhancePage(),
                RepairType.VideoEnhance => new VideoEnhancePage(),
                _ => null
            };
            if (page == null)
                return;
            _currentRepairType = repairType;
            ShowPage(page);
        }

        private void ShowPage(Page page)
        {
            HomePanel.Visibility = Visibility.Collapsed;
            MainFrame.Navigate(page);
        }

        private void GoHome()
        {
            MainFrame.Content = null;
            HomePanel.Visibility = Visibility.Visible;
        }

        private void ShowAdvanceTip()
        {
            new AdvanceRepairTipDialog(_currentRepairType) { Owner = this }.ShowDialog();
        }

        private void Menu_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender == HomeMenu)
                GoHome();
            else if (sender == VideoMenu)
                ShowPage(new VideoNavigationPage());
            else if (sender == PhotoMenu)
                ShowPage(new PhotoNavigationPage());
            else if (sender == EnhanceMenu)
                ShowPage(new FileEnhanceNavigationPage());
            else if (sender == AiMenu)
                ShowPage(new EnhanceNavigationPage());
        }

        private void Navigation_OnClickAddFile(object sender, RoutedEventArgs e)
        {
            Navigate(((AiOtherNavigationControl)sender).RepairType);
        }
    }
}
