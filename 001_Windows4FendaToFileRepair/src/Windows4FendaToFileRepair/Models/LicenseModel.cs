/*
 * Describes one purchasable license offer for binding. It holds the license and promotion codes, a
 * title, a list of goods with the one selected, PC-count choices with the selected count, and buy
 * and update callbacks that the owner sets. Count and the two visibility flags are computed each
 * time they are read from the backing lists. The setters assign their fields directly and raise no
 * change notification here. ConvertToGoodsAuth turns the license term into a GoodsAuth.
 */
using System;
using System.Collections.Generic;
using TS.MvvmLight;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// The license terms, which ConvertToGoodsAuth maps onto GoodsAuth values.
    /// </summary>
    public enum LicenseType
    {
        Free,
        OneMonthLicense,
        OneYearLicense,
        LifeTimeLicense
    }

    public enum DiscountType
    {
        None,
        MoneyIsLessThanCopyCount,
        MoneyIsBiggerThanCopyCount
    }

    /// <summary>
    /// 购买软件License Code对象
    /// </summary>
    public class LicenseModel : BindBase
    {
        /// <summary>
        /// license code，兑换Code
        /// </summary>
        public string License
        {
            get;set;
        }

        /// <summary>
        /// 促销码，Promotion Code
        /// </summary>
        public string DiscountLicense
        {
            get;set;
        }

        /// <summary>
        /// License Code购买内容
        /// </summary>
        public string Title
        {
            get; set;
        }

        /// <summary>
        /// 购买商品字段名
        /// </summary>
        public string AuthFieldName
        {
            get;set;
        }

        private List<GoodsInfo> goodsInfos;

        /// <summary>
        /// 商品集合
        /// </summary>
        public List<GoodsInfo> GoodsInfos
        {
            get
            {
                return goodsInfos;
            }
            set
            {
                goodsInfos = value;
            }
        }

        /// <summary>
        /// 商品个数
        /// </summary>
        public int Count
        {
            get
            {
                // A null goods list counts as zero instead of throwing.
                return goodsInfos == null ? 0 : goodsInfos.Count;
            }
        }

        /// <summary>
        /// 是否显示下拉框
        /// </summary>
        public bool IsComboBoxVisible
        {
            get
            {
                // The drop-down appears only when there are at least two PC choices; a null list
                // or a single entry shows plain text instead.
                return pcOptions != null && pcOptions.Count > 1;
            }
        }

        /// <summary>
        /// 是否显示简单文本
        /// </summary>
        public bool IsSinglePcTextVisible
        {
            get
            {
                // Always the opposite of IsComboBoxVisible, so exactly one of the two views shows.
                return !IsComboBoxVisible;
            }
        }

        private List<LicensePcOptionModel> pcOptions;

        public List<LicensePcOptionModel> PcOptions
        {
            get
            {
                return pcOptions;
            }
            set
            {
                pcOptions = value;
            }
        }

        private int selectedPcCount;

        public int SelectedPcCount
        {
            get
            {
                return selectedPcCount;
            }
            set
            {
                selectedPcCount = value;
            }
        }

        private GoodsInfo selectedGoodsInfo;

        /// <summary>
        /// 选中的商品
        /// </summary>
        public GoodsInfo SelectedGoodsInfo
        {
            get
            {
                return selectedGoodsInfo;
            }
            set
            {
                selectedGoodsInfo = value;
            }
        }

        public Action<object> BuyAction { get; set; }

        public Action<object> UpdateAction { get; set; }

        public LicenseType LicenseType { get; set; }

        /// <summary>
        /// 购买份数
        /// </summary>
        public int GoodsCopyCount { get; set; }

        public DiscountType DiscountType { get; set; }

        public GoodsAuth ConvertToGoodsAuth()
        {
            // OneMonthLicense gives Month and OneYearLicense gives Year; every other value, Free
            // included, falls through to Lifetime.
            return LicenseType == LicenseType.OneMonthLicense ? GoodsAuth.Month : LicenseType == LicenseType.OneYearLicense ? GoodsAuth.Year : GoodsAuth.Lifetime;
        }

        /// <summary>
        /// The buy address from the settings; the store page there offers the goods.
        /// </summary>
        public static string GetBuyUrl(GoodsAuth auth, PayType payType = PayType.DEFAULT)
        {
            return AppConfigHelper.Instance.OpenRegisterAddress;
        }
    }
}
