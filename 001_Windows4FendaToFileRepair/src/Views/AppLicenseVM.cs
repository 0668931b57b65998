/*
 * Backs a license purchase view with three tiers: one month (goods with ExpireDays 31), one year
 * (365) and lifetime (1825). The constructor keeps only goods of those three lengths, gets license
 * data from the Lic17Json singleton and fills the price and label text for each tier. Each buy
 * command turns the view's parameter into a copy count and looks up matching goods. If goods are
 * found, it asks the user whether to use the discount, opens the chosen purchase URL and then
 * calls OnBuyClicked. The time-limited sale path resets the discount state, checks
 * TimeLimitSaleInfo, and either shows discounted prices read from the filtered goods or hides the
 * discount view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    public partial class AppLicenseVM : ViewModelBase
    {
        #region defin
        public event Action<bool?> RequestClose;
        bool isShowDiscountView;
        string timerSpanText;
        string leftLicense;
        string discountLeftLicense;
        string leftString;
        string rightLicense;
        string discountRightLicense;
        string rightString;
        string midtimeLicense;
        string discountLifetimeLicense;
        string midString;
        bool isLightTheme;
        bool isOpenDialog;
        List<GoodsInfo> goodsInfoList;
        LicenseModel leftLicenseModel;
        LicenseModel midLicenseModel;
        LicenseModel rightLicenseModel;
        #endregion
        #region prop
        public bool IsShowDiscountView
        {
            // Only this property raises PropertyChanged; the others below are plain wrappers
            // around their backing fields.
            get => isShowDiscountView; set
            {
                isShowDiscountView = value;
                RaisePropertyChanged(() => IsShowDiscountView);
            }
        }
        public string TimerSpanText { get => timerSpanText; set => timerSpanText = value; }
        public string LeftLicense { get => leftLicense; set => leftLicense = value; }
        public string DiscountLeftLicense { get => discountLeftLicense; set => discountLeftLicense = value; }
        public string LeftString { get => leftString; set => leftString = value; }
        public string RightLicense { get => rightLicense; set => rightLicense = value; }
        public string DiscountRightLicense { get => discountRightLicense; set => discountRightLicense = value; }
        public string RightString { get => rightString; set => rightString = value; }
        public string MidtimeLicense { get => midtimeLicense; set => midtimeLicense = value; }
        public string DiscountLifetimeLicense { get => discountLifetimeLicense; set => discountLifetimeLicense = value; }
        public string MidString { get => midString; set => midString = value; }
        public bool IsLightTheme { get => isLightTheme; set => isLightTheme = value; }
        public bool IsOpenDialog { get => isOpenDialog; set => isOpenDialog = value; }
        List<GoodsInfo> GoodsInfos { get => goodsInfoList; set => goodsInfoList = value; }
        public LicenseModel LeftLicenseModel { get => leftLicenseModel; set => leftLicenseModel = value; }
        public LicenseModel MidLicenseModel { get => midLicenseModel; set => midLicenseModel = value; }
        public LicenseModel RightLicenseModel { get => rightLicenseModel; set => rightLicenseModel = value; }
        /// <summary>
        /// Each read of these getters builds a new DelegateCommand that passes the view's command
        /// parameter straight to the matching buy method.
        /// </summary>
        public DelegateCommand<object> ExecuteBuyLeftMonth { get => new DelegateCommand<object>((o) => BuyLeftMonth(o)); }
        public DelegateCommand<object> ExecuteBuyRightYear { get => new DelegateCommand<object>((o) => BuyRightYear(o)); }
        public DelegateCommand<object> ExecuteBuyMidLifetime { get => new DelegateCommand<object>((o) => BuyMidLifetime(o)); }
        public DelegateCommand<object> ExecuteLicensePcChanged { get => new DelegateCommand<object>((o) => LicensePcChanged(o)); }
        #endregion
        #region command
        public DelegateCommand<object> ExecuteLeaveCommand => new DelegateCommand<object>((p) => Leave(p));
        #endregion

        /// <summary>
        /// Init runs before any field is assigned here, so it cannot rely on IsOpenDialog or
        /// GoodsInfos being set.
        /// </summary>
        public AppLicenseVM(List<GoodsInfo> goodsInfos, bool isOpenDialog)
        {
            Init();
            IsOpenDialog = isOpenDialog;
            GoodsInfos = goodsInfos;
            // Keeps only the three tier lengths; for example, goods with ExpireDays 7, 31 and 365
            // leave two entries (31 and 365), and the 7-day one never reaches pricing.
            GoodsInfos = goodsInfos.Where(x => x.ExpireDays == 31 ||
            x.ExpireDays == 365 || x.ExpireDays == 1825).ToList();
            // For each tier, the license for that LicenseType is looked up twice from the same
            // result: once for the formatted license text and once for the label string.
            var app_license = Lic17Json.GetInstance().AppLicenseVMGetLic(GoodsInfos);
            LeftLicense = FormatLicense(GetLicense(app_license, (int)LicenseType.OneMonthLicense));
            LeftString = FormatLicenseString(GetLicense(app_license, (int)LicenseType.OneMonthLicense));
            RightLicense = FormatLicense(GetLicense(app_license, (int)LicenseType.OneYearLicense));
            RightString = FormatLicenseString(GetLicense(app_license, (int)LicenseType.OneYearLicense));
            MidtimeLicense = FormatLicense(GetLicense(app_license, (int)LicenseType.LifeTimeLicense));
            MidString = FormatLicenseString(GetLicense(app_license, (int)LicenseType.LifeTimeLicense));
        }
        /// <summary>
        /// Builds one model per GoodsAuth group, with buy and update callbacks that route back to
        /// this view model, and the group's key converted to a LicenseType.
        /// </summary>
        LicenseModel CreateLicenseModel(IGrouping<GoodsAuth, GoodsInfo> a)
        {
            var model = new LicenseModel()
            {
                BuyAction = (p) => BuyLicense(p),
                UpdateAction = (p) => UpdateLicense(p),
                LicenseType = a.Key.ConvertToLicenseType()
            };
            InitLicenseModel(model);
            // The GoodsCount of all goods in the group is summed before it is handed to
            // SetGoodsCount.
            SetGoodsCount(model, a.Sum(o => o.GoodsCount));
            // A DiscountType is chosen only when GoodsCopyCount is positive; at zero, the model
            // keeps whatever InitLicenseModel set.
            if (model.GoodsCopyCount > 0)
            {
                // Compares copies with the summed CurrencyCount. For example, 3 copies against a
                // sum of 2 gives MoneyIsLessThanCopyCount, and 3 against 5 gives
                // MoneyIsBiggerThanCopyCount; an equal sum also falls to
                // MoneyIsBiggerThanCopyCount.
                if (model.GoodsCopyCount > a.Sum(o => o.CurrencyCount))
                    model.DiscountType = DiscountType.MoneyIsLessThanCopyCount;
                else
                    model.DiscountType = DiscountType.MoneyIsBiggerThanCopyCount;
            }
            return model;
        }
        #region middle method
        /// <summary>
        /// A boxed int parameter becomes the copy count; null or any other type leaves it at 0
        /// before the lookup.
        /// </summary>
        void BuyLeftMonth(object obj)
        {
            int copyCount = 0;
            if (obj != null && obj is int)
            {
                copyCount = (int)obj;
            }
            GoodsInfo goodsInfo = GetLeftGoodsInfo(LeftLicenseModel, copyCount);
            if (goodsInfo != null)
            {
                // Answering Yes opens the discount URL. Answering No opens the regular buy URL
                // built from the goods' auth (through AuthNoUpdate) and its PayType.
                if (MessageBox.Show(ResString.MainWindowBuyDiscount, ResString.DialogMessagebox, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    Utils.LoadTxFormSafeUrl(GetDiscountBuyUrl(goodsInfo));
                else
                    Utils.LoadTxFormSafeUrl(LicenseModel.GetBuyUrl(goodsInfo.Auth.AuthNoUpdate(), goodsInfo.PayType));
            }
            else
            {
                // When no goods match, the URL is built from the tier model's own auth without a
                // pay type.
                Utils.LoadTxFormSafeUrl(LicenseModel.GetBuyUrl(LeftLicenseModel.ConvertToGoodsAuth()));
            }
            // Runs on every path, whichever URL was opened.
            OnBuyClicked();
        }
        /// <summary>
        /// Same flow as the monthly purchase, using the year model and GetRightGoodsInfo.
        /// </summary>
        void BuyRightYear(object obj)
        {
            int copyCount = 0;
            if (obj != null && obj is int)
            {
                copyCount = (int)obj;
            }
            GoodsInfo goodsInfo = GetRightGoodsInfo(RightLicenseModel, copyCount);
            if (goodsInfo != null)
            {
                if (MessageBox.Show(ResString.MainWindowBuyDiscount, ResString.DialogMessagebox, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    Utils.LoadTxFormSafeUrl(GetDiscountBuyUrl(goodsInfo));
                else
                    Utils.LoadTxFormSafeUrl(LicenseModel.GetBuyUrl(goodsInfo.Auth.AuthNoUpdate(), goodsInfo.PayType));
            }
            else
            {
                Utils.LoadTxFormSafeUrl(LicenseModel.GetBuyUrl(RightLicenseModel.ConvertToGoodsAuth()));
            }
            OnBuyClicked();
        }
        /// <summary>
        /// Same flow again, using the lifetime model and GetMidGoodsInfo.
        /// </summary>
        void BuyMidLifetime(object obj)
        {
            int copyCount = 0;
            if (obj != null && obj is int)
            {
                copyCount = (int)obj;
            }
            GoodsInfo goodsInfo = GetMidGoodsInfo(MidLicenseModel, copyCount);
            if (goodsInfo != null)
            {
                if (MessageBox.Show(ResString.MainWindowBuyDiscount, ResString.DialogMessagebox, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    Utils.LoadTxFormSafeUrl(GetDiscountBuyUrl(goodsInfo));
                else
                    Utils.LoadTxFormSafeUrl(LicenseModel.GetBuyUrl(goodsInfo.Auth.AuthNoUpdate(), goodsInfo.PayType));
            }
            else
            {
                Utils.LoadTxFormSafeUrl(LicenseModel.GetBuyUrl(MidLicenseModel.ConvertToGoodsAuth()));
            }
            OnBuyClicked();
        }
        void LicensePcChanged(object obj)
        {
            // The PC info always comes from the lifetime (mid) model, whichever tier the view
            // raised this from.
            UpdatePcInfo(GetLicensePcInfo(MidLicenseModel));
        }
        #endregion

        void Leave(object obj) { }
        void StartTimeLimitSale(string TimeString)
        {
            // Discount state is cleared first, so a sale that is no longer allowed leaves nothing
            // from an earlier run once the view is hidden.
            ResetDiscount();
            // Only Item1 of the IsCanDiscount tuple decides the branch.
            if (TimeLimitSaleInfo.GetInstance().IsCanDiscount().Item1 == true)
            {
                LoadDiscountInfo();
                if (string.IsNullOrEmpty(TimeString))
                {
                    TimeString = GetTimeString(TimeString);
                }
                // The discount view is shown before the prices are filled, and the other tiers are
                // updated last.
                IsShowDiscountView = true;
                UpdateDiscountLicense();
                UpdateOtherLicense();
            }
            else
            {
                HideDiscountView();
            }
        }
        void StartCountdown(string TimeString)
        {
            // Time left until 23:59:59 today; at 22:00:00 this is 1:59:59.
            var t2 = DateTime.Now.Date.AddDays(1).AddSeconds(-1) - DateTime.Now;
            DispatcherTimer timer2 = new DispatcherTimer();
            timer2.Interval = new TimeSpan(TimeSpan.TicksPerSecond);
            timer2.Tick += delegate (object sender, EventArgs e)
            {
                // Once the span reaches zero or below, the timer stops and no further text is
                // written.
                if (t2 <= new TimeSpan(0))
                {
                    timer2.Stop();
                    return;
                }
                t2 -= new TimeSpan(TimeSpan.TicksPerSecond);
                // The span is rendered through a DateTime built from its ticks. Because it stays
                // under one day, HH:mm:ss shows it directly, for example 01:59:58.
                string str = new DateTime(t2.Ticks).ToString("HH:mm:ss");
                TimerSpanText = str;
            };
            timer2.Start();
        }
        void UpdateDiscountLicense()
        {
            // Each tier takes the first goods with its ExpireDays. A tier with no match keeps its
            // previous discount text, since nothing is assigned for it.
            if (GoodsInfos.Any(gi => gi.ExpireDays == 31))
            {
                var goodsInfo = GoodsInfos.Find(gi => gi.ExpireDays == 31);
                if (goodsInfo != null)
                {
                    DiscountLeftLicense = GetDiscountPrice(goodsInfo);
                }
            }
            if (GoodsInfos.Any(gi => gi.ExpireDays == 365))
            {
                var goodsInfo = GoodsInfos.Find(gi => gi.ExpireDays == 365);
                if (goodsInfo != null)
                {
                    DiscountRightLicense = GetDiscountPrice(goodsInfo);
                }
            }
            if (GoodsInfos.Any(gi => gi.ExpireDays == 1825))
            {
                var goodsInfo = GoodsInfos.Find(gi => gi.ExpireDays == 1825);
                if (goodsInfo != null)
                {
                    DiscountLifetimeLicense = GetDiscountPrice(goodsInfo);
                }
            }
        }
        string GetDiscountPrice(GoodsInfo goodsInfo)
        {
            // The default deal price is read first and replaced by the Stripe deal price when
            // PayType is STRIPE; either value then goes through FormatPrice.
            string text = ((DefaultDealInfo)goodsInfo.DealInfo).Price;
            if (goodsInfo.PayType == PayType.STRIPE)
            {
                text = ((StripeDealInfo)goodsInfo.DealInfo).Price;
            }
            return FormatPrice(text);
        }
    }
}
