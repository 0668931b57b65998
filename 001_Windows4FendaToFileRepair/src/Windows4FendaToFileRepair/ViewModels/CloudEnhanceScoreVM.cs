/*
 * Builds the data for a cloud-enhance purchase dialog from a list of goods offers. The constructor
 * drops one legacy yearly offer, maps yearly, half-year and monthly offers to the left, middle and
 * right slots, and fills each offer's login flag, auth info and bonus score according to the
 * repair type and login state. Buy and leave commands start a purchase and raise RequestClose. A
 * purchase goes straight to the web helper when the user is logged in, or through a modal sign-in
 * window otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Window = System.Windows.Window;

namespace Windows4FendaToFileRepair.ViewModels;

public class CloudEnhanceScoreVM : ViewModelBase
{
    /// <summary>
    /// Raised with false by both the buy and the leave handlers so the hosting view can close the
    /// dialog.
    /// </summary>
    public event Action<bool?> RequestClose;

    private bool _isLightTheme = true;
    public bool IsLightTheme
    {
        get => _isLightTheme;
        set
        {

        }
    }

    private List<GoodsInfo> _goodsInfos { get; set; }
    public int VideoTime { get; set; }
    public int CurrentScore { get; set; }
    public int TaskScore { get; set; }
    public int AddScore { get; set; }
    public bool IsAiImageCredits { get; }
    public RepairType RepairType { get; }

    /// <summary>
    /// True only for photo repair that is not paid with AI image credits; the register entry is
    /// shown in every other case.
    /// </summary>
    public bool IsAiImageRepairType => RepairType == RepairType.PhotoRepair && !IsAiImageCredits;
    public bool IsShowRegisterEntry => !IsAiImageRepairType;
    public CloudEnhanceScoreModel LeftLicenseModel { get; set; }
    public CloudEnhanceScoreModel MidLicenseModel { get; set; }

    public CloudEnhanceScoreModel RightLicenseModel { get; set; }

    public CloudEnhanceScoreModel SelectedLicenseModel { get; set; }

    public bool IsLogined { get; set; }

    public bool IsSelectMonthly { get; set; }

    /// <summary>
    /// The taskScore argument becomes VideoTime for video repair, or TaskScore when paying with AI
    /// image credits, and is ignored otherwise.
    /// </summary>
    public CloudEnhanceScoreVM(List<GoodsInfo> goodsInfos, int taskScore, bool isAiImageCredits = false,
        RepairType repairType = RepairType.None)
    {
        _goodsInfos = goodsInfos;
        IsAiImageCredits = isAiImageCredits;
        RepairType = repairType;
        if (RepairType == RepairType.VideoRepair)
        {
            VideoTime = taskScore;
        }
        else if (isAiImageCredits)
        {
            TaskScore = taskScore;
        }

        // A legacy yearly offer that carries the AI image credits feature is removed from the
        // caller's own list instance, so that caller sees the removal as well.
        var buyGoodsInfo = _goodsInfos.Where(p => string.Equals(p.GoodsType, "upgrade_legacy_yearly")).FirstOrDefault();
        if (buyGoodsInfo != null)
        {
            var aiImageCredits = buyGoodsInfo.GoodsAuthses?.FirstOrDefault(p => p.FeatureValue == "ai_image_credits");
            if (aiImageCredits != null)
            {
                _goodsInfos.Remove(buyGoodsInfo);
            }
        }
        var yearlyGoodsInfo = _goodsInfos.Where(p => string.Equals(p.GoodsType, "upgrade_cp_cloudenhance_yearly")).FirstOrDefault();
        if (yearlyGoodsInfo != null)
        {
            LeftLicenseModel = new CloudEnhanceScoreModel(yearlyGoodsInfo, RepairType);
        }

        var halfYearlyGoodsInfo = _goodsInfos.Where(p => string.Equals(p.GoodsType, "upgrade_cp_cloudenhance_halfYear")).FirstOrDefault();
        if (halfYearlyGoodsInfo != null)
        {
            // Only the half-year slot passes true as the extra constructor argument; any slot
            // whose goods type is absent stays null.
            MidLicenseModel = new CloudEnhanceScoreModel(halfYearlyGoodsInfo, RepairType, true);
        }

        var monthlyGoodsInfo = _goodsInfos.Where(p => string.Equals(p.GoodsType, "upgrade_cp_cloudenhance_monthly")).FirstOrDefault();
        if (monthlyGoodsInfo != null)
        {
            RightLicenseModel = new CloudEnhanceScoreModel(monthlyGoodsInfo, RepairType);
        }
        // The yearly offer is the default selection, and it is null if no yearly offer exists.
        SelectedLicenseModel = LeftLicenseModel;

        if (UserHelper.IsLogin())
        {
            InitLoginedScores();
        }
        else
        {
            InitLoggedOutScores();
        }
    }

    /// <summary>
    /// Unlike the logged-in variant, this clears IsLogined on every entry it reaches, including one
    /// that has no matching auth.
    /// </summary>
    private void InitLoggedOutScores()
    {
        IsLogined = false;
        foreach (var model in _goodsInfos)
        {
            model.IsLogined = false;
            GoodsAuths? goodAuths = null;
            if (RepairType == RepairType.VideoRepair)
            {
                // For video, an entry with feature 3 or 13 is taken when it is the only match;
                // with both present, feature 3 wins; with neither, the result is null.
                var videoAuths = model.GoodsAuthses?.FindAll(p => p.FeatureId == 3 || p.FeatureId == 13);
                goodAuths = videoAuths?.Count == 1 ? videoAuths[0] : videoAuths?.Find(p => p.FeatureId == 3);
            }
            else if (RepairType == RepairType.PhotoRepair || IsAiImageCredits)
            {
                goodAuths = model.GoodsAuthses.Where(a => a.FeatureValue == "ai_image_credits").FirstOrDefault();
            }

            if (goodAuths != null)
            {
                model.AuthInfo = JsonUtil.deserializeObject<AuthInfo>(goodAuths.AuthInfo ?? "null");
                // Yearly plans get 1.2 times the base score: with a quota of 100 the base is 100 /
                // 5 = 20 and the yearly bonus is 24, and with credits and TaskScore 10 it is 12.
                if (model.AuthInfo.EnumGoodsType == EnumGoodsType.GoodsTypeYearlySubscription)
                {
                    if (IsAiImageCredits)
                    {
                        model.AddScore = Convert.ToInt32(TaskScore * 1.2);
                    }
                    else
                    {
                        model.AddScore = Convert.ToInt32(model.AuthInfo.Quota / 5 * 1.2);
                    }

                }
                else
                {
                    if (IsAiImageCredits)
                    {
                        model.AddScore = TaskScore;
                    }
                    else
                    {
                        model.AddScore = model.AuthInfo.Quota / 5;
                    }
                }
            }
            else
            {
                // The first entry without a matching auth resets CurrentScore and ends the loop,
                // so later entries keep their previous scores.
                CurrentScore = 0;
                return;
            }
        }

    }

    #region  command

    /// <summary>
    /// Each read of these expression-bodied properties creates a new command instance.
    /// </summary>
    public DelegateCommand<object> ExecuteBuyCommand => new DelegateCommand<object>(OnBuy);

    public DelegateCommand<object> ExecuteLeaveCommand => new DelegateCommand<object>(OnLeave);
    #endregion

    #region Method

    /// <summary>
    /// Sets IsLogined on an entry only when a matching auth is found; otherwise it computes the
    /// same scores as the logged-out path.
    /// </summary>
    private void InitLoginedScores()
    {
        IsLogined = true;
        foreach (var model in _goodsInfos)
        {
            GoodsAuths? goodAuths = null;
            if (RepairType == RepairType.VideoRepair)
            {
                var videoAuths = model.GoodsAuthses?.FindAll(p => p.FeatureId == 3 || p.FeatureId == 13);
                goodAuths = videoAuths?.Count == 1 ? videoAuths[0] : videoAuths?.Find(p => p.FeatureId == 3);
            }
            else if (RepairType == RepairType.PhotoRepair || IsAiImageCredits)
            {
                goodAuths = model.GoodsAuthses.Where(a => a.FeatureValue == "ai_image_credits").FirstOrDefault();
            }
            if (goodAuths != null)
            {
                model.IsLogined = IsLogined;
                model.AuthInfo = JsonUtil.deserializeObject<AuthInfo>(goodAuths.AuthInfo ?? "null");
                if (model.AuthInfo.EnumGoodsType == EnumGoodsType.GoodsTypeYearlySubscription)
                {
                    if (IsAiImageCredits)
                    {
                        model.AddScore = Convert.ToInt32(TaskScore * 1.2);
                    }
                    else
                    {
                        model.AddScore = Convert.ToInt32(model.AuthInfo.Quota / 5 * 1.2);
                    }
                }
                else
                {
                    if (IsAiImageCredits)
                    {
                        model.AddScore = TaskScore;
                    }
                    else
                    {
                        model.AddScore = model.AuthInfo.Quota / 5;
                    }
                }
            }
            else
            {
                CurrentScore = 0;
                return;
            }
        }
    }

    /// <summary>
    /// When logged out, the purchase runs only from the sign-in success callback, so closing the
    /// sign-in window without signing in buys nothing.
    /// </summary>
    private void Buy(string goodsType)
    {
        if (UserHelper.IsLogin())
        {
            WebRequestHelper.CpBuy(goodsType);
        }
        else
        {
            var loginVm = new SignInVM();
            loginVm.SignInSuccessAction = delegate (UserModel model)
            {
                WebRequestHelper.CpBuy(goodsType);
            };
            // Placing the sign-in window over the main window's exact bounds makes it cover that
            // window; ShowDialog blocks until it closes.
            var owner = Application.Current?.MainWindow;
            var win = new SignInV
            {
                DataContext = loginVm
            };
            if (owner != null)
            {
                win.Left = owner.Left;
                win.Top = owner.Top;
                win.Width = owner.Width;
                win.Height = owner.Height;
                win.Owner = Window.GetWindow(owner);
            }
            win.ShowDialog();
        }
    }

    /// <summary>
    /// Always marks the yearly slot as buying, whatever the user selected. A purchase starts only
    /// when the parameter is a goods-type string, but the dialog closes in every case.
    /// </summary>
    private void OnBuy(object? a)
    {
        SelectedLicenseModel = LeftLicenseModel;
        SelectedLicenseModel.IsBuying = true;
        if (a is string str)
        {
            Buy(str);
        }
        RequestClose?.Invoke(false);
    }

    /// <summary>
    /// Selects the monthly plan or the yearly one.
    /// </summary>
    public void UpdateSelection(bool userSelect)
    {
        // Switches only between the monthly and yearly slots, never the half-year one, and raises
        // the change by hand because the property setter does not.
        SelectedLicenseModel = IsSelectMonthly ? RightLicenseModel : LeftLicenseModel;
        RaisePropertyChanged(nameof(SelectedLicenseModel));
    }

    private void OnLeave(object? a)
    {
        RequestClose?.Invoke(false);
    }

    #endregion
}
