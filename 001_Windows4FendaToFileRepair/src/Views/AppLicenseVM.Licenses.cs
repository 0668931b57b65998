using System.Collections.Generic;
using System.Linq;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// The licence cards: month (left), year (right) and lifetime (middle), priced from the store's goods.
    /// </summary>
    public partial class AppLicenseVM
    {
        /// <summary>
        /// The "don't show again" box of the dialog.
        /// </summary>
        public bool CheckBoxSelection { get; set; }

        void Init()
        {
            LeftLicenseModel = NewLicenseModel(LicenseType.OneMonthLicense);
            RightLicenseModel = NewLicenseModel(LicenseType.OneYearLicense);
            MidLicenseModel = NewLicenseModel(LicenseType.LifeTimeLicense);
        }

        LicenseModel NewLicenseModel(LicenseType type)
        {
            var model = new LicenseModel { LicenseType = type, BuyAction = BuyLicense, UpdateAction = UpdateLicense };
            InitLicenseModel(model);
            return model;
        }

        void InitLicenseModel(LicenseModel model)
        {
            model.Title = model.LicenseType.ToString();
        }

        void SetGoodsCount(LicenseModel model, int count)
        {
            model.GoodsCopyCount = count;
        }

        string GetLicense(Dictionary<LicenseType, string> licenses, int licenseType)
        {
            return licenses.TryGetValue((LicenseType)licenseType, out var price) ? price : null;
        }

        string FormatLicense(string price)
        {
            return FormatPrice(price);
        }

        string FormatLicenseString(string price)
        {
            return string.IsNullOrEmpty(price) ? string.Empty : ResString.BuyNow;
        }

        string FormatPrice(string price)
        {
            return FormatPriceUtil.FormattingPrice(price, true, false);
        }

        GoodsInfo GetLeftGoodsInfo(LicenseModel model, int copyCount) => FindGoods(model, copyCount);

        GoodsInfo GetRightGoodsInfo(LicenseModel model, int copyCount) => FindGoods(model, copyCount);

        GoodsInfo GetMidGoodsInfo(LicenseModel model, int copyCount) => FindGoods(model, copyCount);

        GoodsInfo FindGoods(LicenseModel model, int copyCount)
        {
            return GoodsInfos.FirstOrDefault(g => g.Auth.ConvertToLicenseType() == model.LicenseType && (copyCount == 0 || g.GoodsCount == copyCount));
        }

        string GetDiscountBuyUrl(GoodsInfo goodsInfo)
        {
            return LicenseModel.GetBuyUrl(goodsInfo.Auth, goodsInfo.PayType);
        }

        void BuyLicense(object obj)
        {
            if (obj is LicenseModel model)
            {
                Utils.LoadTxFormSafeUrl(LicenseModel.GetBuyUrl(model.ConvertToGoodsAuth()));
                OnBuyClicked();
            }
        }

        void UpdateLicense(object obj)
        {
            UpdatePcInfo(GetLicensePcInfo(obj as LicenseModel ?? MidLicenseModel));
        }

        void OnBuyClicked()
        {
            RequestClose?.Invoke(true);
        }

        LicensePcOptionModel GetLicensePcInfo(LicenseModel model)
        {
            return model.PcOptions?.FirstOrDefault(o => o.PcCount == model.SelectedPcCount);
        }

        void UpdatePcInfo(LicensePcOptionModel option)
        {
            MidLicenseModel.SelectedGoodsInfo = option == null ? null : FindGoods(MidLicenseModel, option.PcCount);
        }

        void ResetDiscount()
        {
            DiscountLeftLicense = DiscountRightLicense = DiscountLifetimeLicense = null;
        }

        void LoadDiscountInfo()
        {
            TimerSpanText = TimeLimitSaleInfo.GetInstance().IsCanDiscount().Item2;
        }

        string GetTimeString(string timeString)
        {
            StartCountdown(timeString);
            return TimerSpanText;
        }

        void UpdateOtherLicense()
        {
            LeftString = FormatLicenseString(DiscountLeftLicense);
            RightString = FormatLicenseString(DiscountRightLicense);
            MidString = FormatLicenseString(DiscountLifetimeLicense);
        }

        void HideDiscountView()
        {
            IsShowDiscountView = false;
        }
    }
}
