/*
 * Handles the buttons of an exit prompt. Buy asks the open main window's purchase view model to
 * load IAP goods for the exit-dialog source. Buy and close both reset the configured discount to 0
 * before closing, while later and OK end the modal dialog by setting DialogResult to false.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Dialogs;

/// <summary>
///     CloseDialog.xaml 的交互逻辑
/// </summary>
public partial class CloseDialog
{
    private bool? _result;

    public CloseDialog()
    {
        InitializeComponent();
    }

    public static bool? ShowDialog(string title, string text, ImageSource icon)
    {
        var dialog = new CloseDialog();
        if (dialog.IsVisible == false)
        {
            return dialog.ShowDialog();
        }

        return null;
    }

    #region Handler

    private void BuyButton_Click(object? sender, RoutedEventArgs e)
    {
        var mainWindow = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
        if (mainWindow != null)
        {
            mainWindow.PurchaseViewModel.InitGoodsInfos(ProductLinkType.IAP, UpgradeServiceType.ExitDialog);
        }

        AppConfigModelLAN.Ins.Discount = 0;

        Close();
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        AppConfigModelLAN.Ins.Discount = 0;
        Close();
    }

    private void LaterButton_Click(object sender, RoutedEventArgs e)
    {
        // Setting DialogResult on a window shown with ShowDialog closes it and makes ShowDialog
        // return false.
        DialogResult = false;
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }

    #endregion
}
