/*
 * Handles the buttons of a prompt tied to one repair type. OK sends the user either to the main
 * window's upgrade prompt or to a modal credit-plan dialog. Cancel closes the window through
 * WindowManager and sends a cancel event to GAManager. Both buttons end with SaveNoTipRecord.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Resources;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;


namespace Windows4FendaToFileRepair.Dialogs;

/// <summary>
///     AiEnhanceDialog.xaml 的交互逻辑
/// </summary>
public partial class AiEnhanceDialog
{
    private Models.RepairType _repairType;

    public AiEnhanceDialog(Models.RepairType type)
    {
        InitializeComponent();

        _repairType = type;
    }

    public static bool? ShowAiEnhanceDialog(Models.RepairType type)
    {
        var dialog = new AiEnhanceDialog(type);
        if (dialog.IsVisible == false)
        {
            return dialog.ShowDialog();
        }

        return null;
    }

    #region 事件

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        var nonIapProducts = AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList();
        var iapProducts = AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType == ProductLinkType.IAP).ToList();
        // Counts every configured product, not only AI ones. With two or fewer products, the main
        // window's upgrade prompt is used instead of the plan dialog: a buy button for users
        // without a pro license, a sign-in text otherwise.
        if (AppConfigModelLAN.Ins.ProductInfos.Count() <= 2)
        {
            var mainWindow = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
            if (mainWindow != null)
            {
                mainWindow.ShowUpgradeService(!UserHelper.IsProLicense ? UpgradeServiceType.BuyButton : UpgradeServiceType.SignInTextBlock, sender);
            }
        }
        else
        {
            //弹出购买页面
            UpgradeEnhanceVM upgradeVm;
            // Example: one AI IAP product and no AI non-IAP product gives the IAP-only view model.
            // Zero AI products of either kind takes the else branch.
            if (iapProducts.Count > 0 && nonIapProducts.Count == 0)
            {
                // 仅IAP
                upgradeVm = new UpgradeEnhanceVM(UpgradeServiceType.Credit, true);
            }
            else
            {
                // 所有价格 除了IAP和免费订阅外
                upgradeVm = new UpgradeEnhanceVM(UpgradeServiceType.Credit);
            }


            var goodsInfos = upgradeVm.GoodsInfos;
            // This dialog is modal, so SaveNoTipRecord below runs only after it closes.
            CloudEnhanceScoreDialog.ShowDialog(goodsInfos, 0, true, _repairType);
        }


        SaveNoTipRecord();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        WindowManager.CloseWindow(WindowManager.WindowType.AiEnhanceDialog);
        // The label joins the repair type name and the credit core's integer value. For example,
        // RepairType.None with a core whose value is 3 gives "None_3".
        GAManager.SendGAEvent(category: Helper.GAPageCategory.Toolbox, coreFuncName: _repairType.ToGACoreFuncName(), action: Helper.GAPageAction.BuyCreditGuidePopupCancelClked, label: _repairType.ToString() + "_" + (int)CreditsManager.GetInstance().CreditCore);
        SaveNoTipRecord();
    }

    #endregion

    private void SaveNoTipRecord()
    {
        // Only an explicit false skips the record; a null toggle state still writes it.
        if (IsNeedTipToggleButton.IsChecked == false)
        {
            return;
        }

        var aiEnhanceDialog = "ai_enhance_dialog";
        if (File.Exists(RegUtils.Get["LastAuth"]))
        {
            aiEnhanceDialog += "_" + SimpleAES.MD5(File.ReadAllText(RegUtils.Get["LastAuth"]));
        }

        // The name has the form ai_enhance_dialog[_hash]_<repairType>_<yyyyMMdd>.txt, giving one
        // empty marker file per repair type per day. It is a relative path, so it resolves against
        // the process's current directory.
        aiEnhanceDialog += $"_{_repairType}_{DateTime.Now:yyyyMMdd}.txt";
        File.WriteAllText(aiEnhanceDialog, "");
    }


    private void LoadGuideImages(string targetFolderPath, string fileLan)
    {
    }
}
