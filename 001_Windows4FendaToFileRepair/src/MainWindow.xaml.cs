using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Controls.View;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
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
            GlobalEvent.Command += OnCommand;
            NavigationBuyBorder.IsRegistered = UserHelper.IsProLicense;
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
            var locator = (ViewModelLocator)Application.Current.Resources["Locator"];
            object page = repairType switch
            {
                RepairType.VideoRepair => new VideoRepairPage(),
                RepairType.PhotoRepair => new PhotoRepairPage(),
                RepairType.DocRepair => new DocRepairPage(),
                RepairType.AudioRepair => new AudioRepairPage(),
                RepairType.PhotoEnhance => new PhotoEnhancePage(),
                RepairType.VideoEnhance => new VideoEnhancePage(),
                RepairType.PhotoColorizer => new PhotoEnhancePage { DataContext = locator.PhotoColorizer },
                RepairType.VideoColorizer => new VideoEnhancePage { DataContext = locator.VideoColorizer },
                RepairType.AiImage => new AiImagePage(),
                RepairType.AiGeneration => new AiGenerationPage(),
                RepairType.PdfEnhance => new PdfEnhanceView(),
                RepairType.PhotoTrans => new PhotoTransitionPreView(),
                RepairType.HistoryRepair => new HistoryRepairView(),
                _ => null
            };
            if (page == null)
                return;
            _currentRepairType = repairType;
            ShowPage(page);
        }

        private void ShowPage(object page)
        {
            HomePanel.Visibility = Visibility.Collapsed;
            MainFrame.Navigate(page);
        }

        private void GoHome()
        {
            MainFrame.Content = null;
            HomePanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Back or Forward to the empty entry that GoHome leaves in the journal shows home again
        /// </summary>
        private void MainFrame_OnNavigated(object sender, NavigationEventArgs e)
        {
            HomePanel.Visibility = MainFrame.Content == null ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ShowAdvanceTip()
        {
            new AdvanceRepairTipDialog(_currentRepairType) { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// The pages' requests: the formats a repair page takes, the export format box and its saved tip
        /// </summary>
        private void OnCommand(CommandKey key)
        {
            var vm = (MainFrame.Content as FrameworkElement)?.DataContext as RepairVMBase;
            switch (key)
            {
                case CommandKey.OnShowRepairTypeTip:
                    RepairTypeTipDialog.ShowDialog(vm?.SupportFormat, LanguageManager.Instance["Dialog_Ok"], null);
                    break;
                case CommandKey.OnShowExportConvertPop:
                    RepairExportBoxHelper.IsShowConvertFormatBox = true;
                    break;
                case CommandKey.OnShowConvertExportHpop:
                    MessageBox.Show(this, vm?.ExportConvertSaveTip);
                    break;
            }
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
            else if (sender == PdfMenu)
                Navigate(RepairType.PdfEnhance);
            else if (sender == TransitionMenu)
                Navigate(RepairType.PhotoTrans);
            else if (sender == HistoryMenu)
                Navigate(RepairType.HistoryRepair);
        }

        private void Navigation_OnClickAddFile(object sender, RoutedEventArgs e)
        {
            Navigate(((AiOtherNavigationControl)sender).RepairType);
        }
    }
}
