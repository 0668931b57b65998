using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// Before and after of the file in the preview dialog, with export
    /// </summary>
    public partial class ConfiguredPreviewControl : UserControl
    {
        private readonly PopupDialog _dialog;

        public ConfiguredPreviewControl(PopupDialog dialog)
        {
            _dialog = dialog;
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                var repairType = (DataContext as FileEnhance)?.RepairType;
                PhotoGrid.Visibility = repairType == RepairType.VideoEnhance || repairType == RepairType.VideoColorizer ? Visibility.Collapsed : Visibility.Visible;
                VideoEnhancePreView.Visibility = repairType == RepairType.VideoEnhance ? Visibility.Visible : Visibility.Collapsed;
                VideoColorizerPreView.Visibility = repairType == RepairType.VideoColorizer ? Visibility.Visible : Visibility.Collapsed;
            };
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            _dialog.Close(true);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            _dialog.Close(false);
        }
    }
}
