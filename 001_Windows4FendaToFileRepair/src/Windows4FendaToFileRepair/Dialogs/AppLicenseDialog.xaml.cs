/*
 * Drives a license purchase dialog whose view model is built from the given goods list, and
 * records the user's choice as analytics events plus small state files under RegUtils paths. A
 * first-record file holds the date of the first interaction. Two counter files count confirmations
 * with the checkbox selected and unselected within three days of that date. HandleDialogResult is
 * the common exit: a cancel sends a cancel event and may open a discount dialog, while any other
 * result is classified by checkbox state and elapsed days. FinishDialog closes the window at most
 * once, so buttons, the view model's RequestClose and the Closed handler can all call it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Dialogs;

/// <summary>
///     AppLicenseDialog.xaml 的交互逻辑
/// </summary>
public partial class AppLicenseDialog
{
    private readonly AppLicenseVM _viewModel;

    public AppLicenseDialog(List<GoodsInfo> goodsInfos, bool isOpenDialog)
    {
        InitializeComponent();

        DataContext = _viewModel = new AppLicenseVM(goodsInfos, isOpenDialog);
        // The result passed by the view model is ignored; the request only ends the dialog.
        _viewModel.RequestClose += result => FinishDialog();
    }

    /// <summary>
    /// Set by the first FinishDialog call. Close raises Closed, whose handler calls FinishDialog
    /// again, and this flag turns that second call into a no-op.
    /// </summary>
    private bool _isFinished;

    private void FinishDialog()
    {
        if (_isFinished)
        {
            return;
        }

        _isFinished = true;
        if (IsVisible)
        {
            Close();
        }
    }

    private void SendCancelEvent(bool isOpenDialog)
    {
        var today = DateTime.Now.Date;
        var firstRecordKey = "PurchaseLicense_IsFirst";
        // RegUtils.Get maps the key to a file path; the file's presence marks that a first
        // interaction was already recorded.
        var hasFirstRecord = File.Exists(RegUtils.Get[firstRecordKey]);
        if (hasFirstRecord)
        {
            // If parsing fails, firstDate stays DateTime.MinValue, so the elapsed time is far
            // beyond three days.
            DateTime.TryParse(File.ReadAllText(RegUtils.Get[firstRecordKey]), out var firstDate);
            if (today - firstDate.Date >= TimeSpan.FromDays(3))
            {
                // In both elapsed-time branches the event depends only on isOpenDialog: the
                // in-free cancel event when true, the plain cancel event otherwise.
                if (isOpenDialog)
                {
                    GAManager.SendGAEvent(Helper.GAPageCategory.Toolbox, GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseUserCanceledInFree);
                }
                else
                {
                    GAManager.SendGAEvent(Helper.GAPageCategory.Toolbox, GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseUserCanceled);
                }
            }
            else
            {
                if (isOpenDialog)
                {
                    GAManager.SendGAEvent(Helper.GAPageCategory.Toolbox, GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseUserCanceledInFree);
                }
                else
                {
                    GAManager.SendGAEvent(Helper.GAPageCategory.Toolbox, GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseUserCanceled);
                }
            }
        }
        else
        {
            // The first cancel creates the record with today's date and zeroes both counters.
            // Later confirmations in HandleDialogResult then take the dated branch instead of the
            // first-record branch.
            File.WriteAllText(RegUtils.Get[firstRecordKey], DateTime.Now.ToString("yyyy-MM-dd"));
            File.WriteAllText(RegUtils.Get["PurchaseLicense_CF_Clk"], "0");
            File.WriteAllText(RegUtils.Get["PurchaseLicense_CF_noClk"], "0");

            GAManager.SendGAEvent(
                category: Helper.GAPageCategory.Home,
                coreFuncName: Helper.AppCoreFuncName.Purchase.ToGACoreFuncName(),
                action: Helper.GAPageAction.ActivePurchaseEffective,
                label: "New"
            );
            if (isOpenDialog)
            {
                GAManager.SendGAEvent(Helper.GAPageCategory.Toolbox, GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseUserCanceledInFree);
            }
            else
            {
                GAManager.SendGAEvent(Helper.GAPageCategory.Toolbox, GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseUserCanceled);
            }
        }
    }

    public static bool? ShowDialog(List<GoodsInfo> goodsInfos, bool isOpenDialog)
    {
        var dialog = new AppLicenseDialog(goodsInfos, isOpenDialog);

        if (dialog.IsVisible == false)
        {
            return dialog.ShowDialog();
        }

        return null;
    }

    private void HandleDialogResult(bool? result)
    {
        // Only false counts as a cancel; null, passed by the close button, takes the else branch
        // just like true.
        if (false == result)
        {
            SendCancelEvent(_viewModel.IsOpenDialog);


            // When the discount dialog is not shown, the method returns before its own
            // FinishDialog. The cancel button handler still calls FinishDialog afterwards.
            var isShown = WindowManager.ShowWindow(WindowManager.WindowType.AppDiscountDialog, true);
            if (false == isShown)
            {
                return;
            }
        }
        else
        {
            var CheckBoxSelection = _viewModel.CheckBoxSelection;

            var today = DateTime.Now.Date;

            // Unlike SendCancelEvent, a file holding only whitespace also counts as having no
            // record here.
            if (File.Exists(RegUtils.Get["PurchaseLicense_IsFirst"]) && !string.IsNullOrWhiteSpace(File.ReadAllText(RegUtils.Get["PurchaseLicense_IsFirst"])))
            {
                DateTime.TryParse(File.ReadAllText(RegUtils.Get["PurchaseLicense_IsFirst"]), out var firstDate);
                // Example: a first date two days before today gives 2, which takes the counter
                // branch. A missing or unparseable date takes the timeout branch.
                var elapsedDays = (today - firstDate.Date).TotalDays;
                if (elapsedDays >= 3)
                {
                    if (CheckBoxSelection)
                    {
                        GAManager.SendGAEvent(category: Helper.GAPageCategory.Toolbox, coreFuncName: GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseCheckboxSelectedWith3DayTimeout);
                    }
                    else
                    {
                        GAManager.SendGAEvent(category: Helper.GAPageCategory.Toolbox, coreFuncName: GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseCheckboxNoSelectedWith3DayTimeout);
                    }
                }
                else
                {
                    if (CheckBoxSelection)
                    {
                        // Reads, increments and rewrites the counter, so "0" becomes "1". The file
                        // must hold integer text, as written by the first-record branches, because
                        // int.Parse throws otherwise.
                        File.WriteAllText(RegUtils.Get["PurchaseLicense_CF_Clk"], (int.Parse(File.ReadAllText(RegUtils.Get["PurchaseLicense_CF_Clk"])) + 1).ToString());
                        GAManager.SendGAEvent(category: Helper.GAPageCategory.Toolbox, coreFuncName: GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseCheckboxSelected);
                    }
                    else
                    {
                        File.WriteAllText(RegUtils.Get["PurchaseLicense_CF_noClk"], (int.Parse(File.ReadAllText(RegUtils.Get["PurchaseLicense_CF_noClk"])) + 1).ToString());
                        GAManager.SendGAEvent(category: Helper.GAPageCategory.Toolbox, coreFuncName: GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseCheckboxNoSelected);
                    }
                }
            }
            else
            {
                //首次记录所有信息 并写入一个txt中变为已操作 之后的弹窗不再弹出此GA
                File.WriteAllText(RegUtils.Get["PurchaseLicense_IsFirst"], DateTime.Now.ToString("yyyy-MM-dd"));
                File.WriteAllText(RegUtils.Get["PurchaseLicense_CF_Clk"], "0");
                File.WriteAllText(RegUtils.Get["PurchaseLicense_CF_noClk"], "0");
                if (CheckBoxSelection)
                {
                    GAManager.SendGAEvent(category: Helper.GAPageCategory.Toolbox, coreFuncName: GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseCheckboxSelectedWithNoTimeout);
                }
                else
                {
                    GAManager.SendGAEvent(category: Helper.GAPageCategory.Toolbox, coreFuncName: GAPageCoreFuncName.PurchaseLicense, action: Helper.GAPageAction.BuyLicenseCheckboxNoSelectedWithNoTimeout);
                }
            }
        }

        FinishDialog();
    }

    private void Dialog_Closed(object sender, EventArgs e)
    {
        FinishDialog();
    }

    /// <summary>
    /// Closes first, then records the result with null. The FinishDialog call inside
    /// HandleDialogResult then returns at once.
    /// </summary>
    private void CloseButton_MouseUp(object sender, MouseEventArgs e)
    {
        FinishDialog();
        HandleDialogResult(null);
    }

    private void CancelButton_MouseUp(object sender, MouseEventArgs e)
    {
        HandleDialogResult(false);
        FinishDialog();
    }

    private void BuyButton_MouseUp(object sender, MouseEventArgs e)
    {
        HandleDialogResult(true);
        FinishDialog();
    }
}
