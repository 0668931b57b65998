/*
 * Shows a plan-selection dialog for cloud enhancement credits with three cards: left monthly,
 * middle quarterly and right yearly. It is built over a CloudEnhanceScoreVM that receives the
 * goods list, task score, AI-credits flag and repair type. The selected card is held in the UI
 * itself: SetCardSelected makes a card's overlay visible, and the click handlers and
 * HandleSelection read overlay visibility to set the view model's IsSelectMonthly. Card clicks,
 * confirmations and cancels send GAManager events on the thread pool, with the function name taken
 * from the credit core current when each task runs. The buy button opens a purchase UI, reports
 * which pop variant applies and ends the dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Dialogs;

/// <summary>
///     CloudEnhanceScoreDialog.xaml 的交互逻辑
/// </summary>
public partial class CloudEnhanceScoreDialog
{
    /// <summary>
    /// Created in the constructor and also set as DataContext, so bindings and code-behind work on
    /// the same instance.
    /// </summary>
    private readonly CloudEnhanceScoreVM _viewModel;

    /// <summary>
    /// The optional arguments default to false and RepairType.None; the OK path of AiEnhanceDialog
    /// passes task score 0, true and its own repair type.
    /// </summary>
    public CloudEnhanceScoreDialog(List<GoodsInfo> goodsInfos, int taskScore, bool isAiImageCredits = false, Models.RepairType repairType = Models.RepairType.None)
    {
        InitializeComponent();
        // Created after InitializeComponent, so the named borders and overlays exist before any
        // handler reads them.
        DataContext = _viewModel = new CloudEnhanceScoreVM(goodsInfos, taskScore, isAiImageCredits, repairType);
        // Any RequestClose from the view model closes the window; the result it passes is not
        // used.
        _viewModel.RequestClose += result => Close();
    }

    /// <summary>
    /// Returns the modal result, which is true after BuyButton_Click, or null if the window is
    /// already visible.
    /// </summary>
    public static bool? ShowDialog(List<GoodsInfo> goodsInfos, int taskScore, bool isAiImageCredits = false, Models.RepairType repairType = Models.RepairType.None)
    {
        var dialog = new CloudEnhanceScoreDialog(goodsInfos, taskScore, isAiImageCredits, repairType);
        if (dialog.IsVisible == false)
        {
            return dialog.ShowDialog();
        }

        return null;
    }

    #region Event

    /// <summary>
    /// True confirms the card whose overlay is visible. Any other value, including the null sent by
    /// Dialog_Closed, only reports a cancel event.
    /// </summary>
    private void HandleSelection(bool? confirmed)
    {
        if (confirmed == true)
        {
            // The three overlay checks are independent, and only the left card sets
            // IsSelectMonthly to true. If several overlays were visible, the last one checked
            // decides the flag.
            if (LeftCardOverlay.Visibility == Visibility.Visible)
            {
                _viewModel.IsSelectMonthly = true;

                // Fire-and-forget on the thread pool, so the UI handler does not wait for the
                // analytics call. The credit core is read inside the task, not at the moment of
                // the click.
                Task.Run(async () =>
                {
                    //发送埋点 选中月付
                    switch (CreditsManager.GetInstance().CreditCore)
                    {
                        // Credit cores other than the five listed cases send no event.
                        case CreditCore.ErrorReportEliminationAnalysis:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                            break;
                        case CreditCore.ImageEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                            break;
                        case CreditCore.VideoEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                            break;
                        case CreditCore.AudioEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                            break;
                        case CreditCore.PhotoColorize:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                            break;
                    }
                });
            }

            // Each visible overlay sends its own event, so one confirmation can produce more than
            // one selection event.
            if (MidCardOverlay.Visibility == Visibility.Visible)
            {
                // Quarterly and yearly both leave IsSelectMonthly false, so this flag alone does
                // not separate them.
                _viewModel.IsSelectMonthly = false;
                Task.Run(async () =>
                {
                    //发送埋点 选中季付
                    switch (CreditsManager.GetInstance().CreditCore)
                    {
                        case CreditCore.ErrorReportEliminationAnalysis:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                            break;
                        case CreditCore.ImageEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                            break;
                        case CreditCore.VideoEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                            break;
                        case CreditCore.AudioEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                            break;
                        case CreditCore.PhotoColorize:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                            break;
                    }
                });
            }

            // Checked after the middle card, so this branch runs last and its yearly event is sent
            // as well if both overlays are visible.
            if (RightCardOverlay.Visibility == Visibility.Visible)
            {
                _viewModel.IsSelectMonthly = false;
                Task.Run(async () =>
                {
                    //发送埋点 选中年付
                    switch (CreditsManager.GetInstance().CreditCore)
                    {
                        case CreditCore.ErrorReportEliminationAnalysis:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                            break;
                        case CreditCore.ImageEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                            break;
                        case CreditCore.VideoEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                            break;
                        case CreditCore.AudioEnhance:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                            break;
                        case CreditCore.PhotoColorize:
                            GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                            break;
                    }
                });
            }

            // Called only after IsSelectMonthly is updated, so the view model sees the confirmed
            // choice together with the user-selection flag.
            _viewModel.UpdateSelection(userSelect: true);
        }
        else
        {
            // The cancel event uses the same credit-core mapping as the selection events.
            Task.Run(async () =>
            {
                //发送埋点 取消选中
                switch (CreditsManager.GetInstance().CreditCore)
                {
                    case CreditCore.ErrorReportEliminationAnalysis:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanCanceled);
                        break;
                    case CreditCore.ImageEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanCanceled);
                        break;
                    case CreditCore.VideoEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanCanceled);
                        break;
                    case CreditCore.AudioEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanCanceled);
                        break;
                    case CreditCore.PhotoColorize:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanCanceled);
                        break;
                }
            });
        }
    }

    private void Dialog_Closed(object sender, EventArgs e)
    {
        // Passing null takes the cancel branch of HandleSelection, so each call here reports a
        // cancel event.
        HandleSelection(null);
    }

    /// <summary>
    /// A click reports something only when the left overlay is already visible. The handler sets
    /// the monthly flag but does not change which overlay is shown.
    /// </summary>
    private void LeftCard_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (LeftCardOverlay.Visibility == Visibility.Visible)
        {
            _viewModel.IsSelectMonthly = true;
            Task.Run(async () =>
            {
                //发送埋点 选中月付
                switch (CreditsManager.GetInstance().CreditCore)
                {
                    case CreditCore.ErrorReportEliminationAnalysis:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                        break;
                    case CreditCore.ImageEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                        break;
                    case CreditCore.VideoEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                        break;
                    case CreditCore.AudioEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                        break;
                    case CreditCore.PhotoColorize:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanSelectedMonthly);
                        break;
                }
            });
        }
    }

    /// <summary>
    /// Same pattern as the left card, but for the quarterly card, and it leaves IsSelectMonthly
    /// false.
    /// </summary>
    private void MidCard_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (MidCardOverlay.Visibility == Visibility.Visible)
        {
            _viewModel.IsSelectMonthly = false;
            Task.Run(async () =>
            {
                //发送埋点 选中季付
                switch (CreditsManager.GetInstance().CreditCore)
                {
                    case CreditCore.ErrorReportEliminationAnalysis:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                        break;
                    case CreditCore.ImageEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                        break;
                    case CreditCore.VideoEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                        break;
                    case CreditCore.AudioEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                        break;
                    case CreditCore.PhotoColorize:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanSelectedQuarterly);
                        break;
                }
            });
        }
    }

    /// <summary>
    /// Yearly counterpart of the middle card handler. It also leaves IsSelectMonthly false, so only
    /// the event action tells the two apart.
    /// </summary>
    private void RightCard_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        if (RightCardOverlay.Visibility == Visibility.Visible)
        {
            _viewModel.IsSelectMonthly = false;
            Task.Run(async () =>
            {
                //发送埋点 选中年付
                switch (CreditsManager.GetInstance().CreditCore)
                {
                    case CreditCore.ErrorReportEliminationAnalysis:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                        break;
                    case CreditCore.ImageEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                        break;
                    case CreditCore.VideoEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                        break;
                    case CreditCore.AudioEnhance:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                        break;
                    case CreditCore.PhotoColorize:
                        GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanSelectedYearly);
                        break;
                }
            });
        }
    }

    #endregion

    /// <summary>
    /// Has no member for the middle card. Left is 0 and Right is 2, so any other value, such as
    /// (CardPosition)1, selects the middle card through the default branch of SelectCard.
    /// </summary>
    private enum CardPosition
    {
        Left,
        Right = 2
    }

    /// <summary>
    /// Marks exactly one card as selected per call. Afterwards one overlay is visible and the other
    /// two are collapsed, so the overlay checks in the handlers see a single choice.
    /// </summary>
    private void SelectCard(CardPosition position)
    {
        switch (position)
        {
            // Left highlights the monthly card and collapses the other two overlays.
            case CardPosition.Left:
                SetCardSelected(LeftCardBorder, LeftCardOverlay, true);
                SetCardSelected(MidCardBorder, MidCardOverlay, false);
                SetCardSelected(RightCardBorder, RightCardOverlay, false);
                break;
            case CardPosition.Right:
                SetCardSelected(LeftCardBorder, LeftCardOverlay, false);
                SetCardSelected(MidCardBorder, MidCardOverlay, false);
                SetCardSelected(RightCardBorder, RightCardOverlay, true);
                break;
            default:
                SetCardSelected(LeftCardBorder, LeftCardOverlay, false);
                SetCardSelected(MidCardBorder, MidCardOverlay, true);
                SetCardSelected(RightCardBorder, RightCardOverlay, false);
                break;
        }
    }

    /// <summary>
    /// Opens the purchase UI, reports the click and the pop variant, then ends the dialog with a
    /// true result.
    /// </summary>
    private void BuyButton_Click(object sender, RoutedEventArgs e)
    {
        // With embedded purchase enabled, a PurchaseWindow built from the first open MainWindow is
        // shown. Otherwise the main window's purchase page opens with the cloud-enhance source and
        // this dialog as sender.
        if (MainWindow.Instance.IsProductItemEnabled(ProductItemType.EmbeddedPurchase))
        {
            var mainWindow = Application.Current.Windows.OfType<MainWindow>().FirstOrDefault();
            var purchaseWindow = new PurchaseWindow(mainWindow, PurchaseUISelectType.WindowMain);
            // ShowPurchase is called before any analytics are sent and before this dialog closes.
            purchaseWindow.ShowPurchase();
        }
        else
        {
            MainWindow.Instance.OpenPurchasePage(currentPurchaseExtentSource: PurchaseExtentSource.CloudEnhance, sender: this);
        }

        // Runs in the background while the pop-variant event below is sent on the calling thread,
        // so the two events may reach GAManager in either order.
        Task.Run(async () =>
        {
            //发送埋点 点击购买按钮
            switch (CreditsManager.GetInstance().CreditCore)
            {
                case CreditCore.ErrorReportEliminationAnalysis:

                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanToBuyClicked);
                    break;
                case CreditCore.ImageEnhance:
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanToBuyClicked);
                    break;
                case CreditCore.VideoEnhance:
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanToBuyClicked);
                    break;
                case CreditCore.AudioEnhance:
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanToBuyClicked);
                    break;
                case CreditCore.PhotoColorize:
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanToBuyClicked);
                    break;
            }
        });

        switch (CreditsManager.GetInstance().CreditCore)
        {
            case CreditCore.ErrorReportEliminationAnalysis: //除了IAP和免费订阅
                // Since && binds tighter than ||, the test is nonIap > 0 || (nonIap == 0 && iap ==
                // 0), counting only AI products. Pop2 is sent only when AI products exist and all
                // of them are IAP. Example: 0 non-IAP and 2 IAP gives Pop2, 1 non-IAP and 2 IAP
                // gives Pop1, and none of either gives Pop1. This is the same IAP-only split that
                // AiEnhanceDialog uses to choose its view model.
                if (AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count > 0 || AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count == 0 && AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType == ProductLinkType.IAP).ToList().Count == 0)
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanPop1);
                }
                else
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiFileRepair, GAPageAction.AiEnhanceGuideViewPlanPop2);
                }

                break;
            case CreditCore.ImageEnhance:
                // Same condition as above, repeated for each credit core so that only the function
                // name changes.
                if (AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count > 0 || AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count == 0 && AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType == ProductLinkType.IAP).ToList().Count == 0)
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanPop1);
                }
                else
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiImageEnhance, GAPageAction.AiEnhanceGuideViewPlanPop2);
                }

                break;
            case CreditCore.VideoEnhance:
                if (AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count > 0 || AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count == 0 && AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType == ProductLinkType.IAP).ToList().Count == 0)
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanPop1);
                }
                else
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiVideoEnhance, GAPageAction.AiEnhanceGuideViewPlanPop2);
                }

                break;
            case CreditCore.AudioEnhance:
                if (AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count > 0 || AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count == 0 && AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType == ProductLinkType.IAP).ToList().Count == 0)
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanPop1);
                }
                else
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiAudioEnhance, GAPageAction.AiEnhanceGuideViewPlanPop2);
                }

                break;
            case CreditCore.PhotoColorize:
                if (AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count > 0 || AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType != ProductLinkType.IAP).ToList().Count == 0 && AppConfigModelLAN.Ins.ProductInfos.Where(product => product.MainProduct.ProductType == ProductKeyType.AI && product.MainProduct.LinkType == ProductLinkType.IAP).ToList().Count == 0)
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanPop1);
                }
                else
                {
                    GAManager.SendGAEvent(GAPageCategory.Main, GAPageCoreFuncName.AiPhotoColorize, GAPageAction.AiEnhanceGuideViewPlanPop2);
                }
                break;
        }

        // A true DialogResult makes ShowDialog return true to the caller.
        DialogResult = true;
        Close();
    }

    /// <summary>
    /// Selected: both borders get the highlight brush, the overlay gets rounded corners and no
    /// background, and it becomes visible. Unselected: only the outer border brush changes and the
    /// overlay is collapsed, keeping its corners and background as they were.
    /// </summary>
    private void SetCardSelected(Border cardBorder, Border cardOverlay, bool isSelected)
    {
        if (isSelected)
        {
            // BrushConverter parses the hex colour string into a new brush on each call.
            cardBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#00A4FF");
            cardOverlay.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#00A4FF");
            cardOverlay.CornerRadius = new CornerRadius(10);
            cardOverlay.Background = null;
            cardOverlay.Visibility = Visibility.Visible;
        }
        else
        {
            // Collapsed rather than hidden, so the overlay takes no layout space and the click
            // handlers treat the card as unselected.
            cardBorder.BorderBrush = (Brush)new BrushConverter().ConvertFromString("#470052CC");
            cardOverlay.Visibility = Visibility.Collapsed;
        }
    }

    private void LoadLocalizedImages()
    {
    }
}
